/*
 * Shows a player's profile popup, either the local user's or another player's, filling labels and
 * textures from a profile response and a best-songs response. SetInfoMulti switches to another
 * player's data, while SetPopup otherwise pulls the local user's data from SGT.API. One of them
 * must run before the object is enabled, because OnEnable goes straight into Initialize and reads
 * both responses. Initialize fills the profile fields, then hands up to three best-song entries to
 * the ranking controllers. Avatar and title images load asynchronously and stay hidden until their
 * completion callbacks run, the event-point total is computed only for the local user, and the
 * nickname-change button is hidden outside the out-game scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// TsUIOutGamePopupManager_UserProfile
/// 
/// Popup_UserProfile
/// </summary>
public class TsUIOutGamePopupManager_UserProfile : TsUIOutGamePopupManager_Base
{
    // 멤버 변수 ( Inspector에서 설정 )
    // ----------------------------------------------------------------------------------
    public UITexture m_textureAvatar; // 아바타 이미지

    public UILabel m_labelAvatarOption; // 아바타 옵션

    public UILabel m_labelUserNicknameOrID; // 닉네임 또는 ID

    /// <summary>
    /// Shows the equipped title image; SetTitle hides it and OnCompleteTitle shows it again.
    /// </summary>
    public UITexture m_textureTitle; // 상점 이미지

    public UILabel m_labelTitleOption; // 상점 옵션

    public UILabel m_labelCountryName; // 국가
    public UISprite m_spriteCountryFlag; // 국기 이미지

    public UILabel m_labelPerpectPlusCount; // 퍼펙트 플러스 횟수
    public UILabel m_labelAllComboCount; // 올 콤보 횟수

    public UILabel m_labelGoldCount; // 금메달 수
    public UILabel m_labelSilverCount; // 은메달 수
    public UILabel m_labelBronzeCount; // 동메달 수

    public UILabel m_labelMyLocalRank; // 자신의 지역 랭킹
    public UILabel m_labelMyIndividualRank; // 자신의 개인 랭킹

    public UILabel m_labelTotalEventPoint; // 전체 이벤트 포인트

    /// <summary>
    /// Nickname-change button, shown only when the profile has no nickname but has an ID and the
    /// out-game scene is loaded.
    /// </summary>
    public GameObject m_goButtonChangeNickname;

    /// <summary>
    /// The three slots take the first three entries of the best-songs list in list order; each is
    /// asserted non-null and then called directly.
    /// </summary>
    public TsUIUserProfileBestRankingController m_cUserProfileBestRankingController_1st; // 자기 베스트 랭킹 テスト
    public TsUIUserProfileBestRankingController m_cUserProfileBestRankingController_2nd; // 자기 베스트 랭킹 テスト
    public TsUIUserProfileBestRankingController m_cUserProfileBestRankingController_3rd; // 자기 베스트 랭킹 テスト

    // 멤버 변수
    // ----------------------------------------------------------------------------------
    private user.getProfileReturn m_profileReturn = null;
    /// <summary>
    /// Both responses are dereferenced without a null check when Initialize runs, so they must be
    /// set before OnEnable.
    /// </summary>
    private user.getProfileMusicReturn m_profileMusicReturn = null;
    /// <summary>
    /// Only SetInfoMulti changes this, to false; it decides whether SetPopup reloads from SGT.API,
    /// which analytics screen category is logged and whether CheckTotalEventPoint runs.
    /// </summary>
    private bool m_isUserProfile = true;    // 내 정보인지.. 상대의 정보인지..
    /// <summary>
    /// True only between a failed avatar load and the result of the fallback load of avatar 0 that
    /// the failure starts.
    /// </summary>
    private bool m_bLoadingDefaultAvatar = false;

    // 기본 메서드
    // ------------------------------------------------------------------------------------
    private void OnEnable()
    {
        AddEvent();

        // Initialize runs on every enable, so the popup is rebuilt from whatever responses are
        // stored at that moment.
        Initialize();

        // 레벨 플로우 수집 : 팝업/페이지
        SGT.Analytics.LogScreen(m_isUserProfile ? "OutGame" : "MultiPlay", "UserProfile", string.Empty);
    }

    private void OnDisable()
    {
        RemoveEvent();
    }

    // 기본 메서드
    // ------------------------------------------------------------------------------------
    /// <summary>
    /// 이벤트 추가
    /// </summary>
    private void AddEvent()
    {
    }

    /// <summary>
    /// 이벤트 삭제
    /// </summary>
    private void RemoveEvent()
    {
    }

    /// <summary>
    /// 플레이 정보 설정
    /// </summary>
    public void SetInfoMulti(user.getProfileReturn profile, user.getProfileMusicReturn profileMusic)
    {
        // Must be called before the popup is enabled; SetPopup then keeps these responses instead
        // of replacing them with the local user's.
        m_isUserProfile = false;
        m_profileReturn = profile;
        m_profileMusicReturn = profileMusic;
    }

    // 멤버 메서드
    // ----------------------------------------------------------------------------------
    /// <summary>
    /// 팝업 설정
    /// </summary>
    public override void SetPopup(System.Action _onOK = null, System.Action _onCancel = null, System.Action _onExtend_1 = null)
    {
        m_onOK = _onOK;
        m_onCancel = _onCancel;
        m_onExtend_1 = _onExtend_1;

        // For the local user the responses are fetched again from SGT.API on every SetPopup; for
        // another player the ones from SetInfoMulti are kept.
        if (m_isUserProfile)
        {
            m_profileReturn = SGT.API.GetProfileReturn;
            m_profileMusicReturn = SGT.API.GetProfileMusicReturn;
        }

        // With no profile response the callbacks are still stored, but ActivateMine is not called.
        if (null == m_profileReturn)
        {
            return;
        }

        ActivateMine(true);
    }

    /// <summary>
    /// 초기화
    /// </summary>
    private void Initialize()
    {
        // Profile fields first, then the best-songs slots; both read the stored responses.
        SetInfomation();

        SetBestRankInfomation();
    }

    /// <summary>
    /// Fills every widget with placeholder values: empty name and country, the NONE flag, zero
    /// counts and points, rank -1, and all three best-ranking slots cleared.
    /// </summary>
    private void SetInfomation_Temp()
    {
        SetAvatar(null);
        SetAvatarOption(0);

        SetNicknameOrID(null);

        SetTitle(null);
        SetTitleOption(0);

        SetCountryName(string.Empty);
        SetCountryFlag(eCountry.NONE);

        SetPerpectPlusCount(0);
        SetAllComboCount(0);

        SetGoldCount(0);
        SetSilverCount(0);
        SetBronzeCount(0);

        SetMyLocalRank(-1);
        SetMyIndividualRank(-1);

        m_cUserProfileBestRankingController_1st.InitInfomation();
        m_cUserProfileBestRankingController_2nd.InitInfomation();
        m_cUserProfileBestRankingController_3rd.InitInfomation();

        SetTotalEventPoint(0);
    }

    private void SetInfomation()
    {
        // Returns before touching any widget when the response has no data, so whatever the
        // previous profile showed stays on screen.
        user.getProfileRetDataInfo cUserProfile = m_profileReturn.Data;
        if (null == cUserProfile)
        {
            return;
        }

        // 아바타 이미지/옵션
        SetAvatar(null);
        SetAvatarOption(0);

        // 상점 이미지/옵션
        SetTitle(null);
        SetTitleOption(0);

        // 이벤트 포인트
        SetTotalEventPoint(0);

        // The resets above leave avatar 0 loading and zero points; the lookups below replace them
        // only when both the table and the entry for the profile's avatar index exist.
        AvatarListTable cAvatarListTable = SGT.Table.GetTable<AvatarListTable>();
        if ( null != cAvatarListTable)
        {
            AvatarListData cAvatarListData = cAvatarListTable.GetAvatarListData(cUserProfile.U_avatar);
            if (null != cAvatarListData)
            {
                SetAvatar(cAvatarListData);
                SetAvatarOption(cAvatarListData.iEventPoint);
            }
        }

        // 닉네임 orID
        SetNicknameOrID(cUserProfile);

        TitleListTable cTitleListTable = SGT.Table.GetTable<TitleListTable>();
        if (null != cTitleListTable)
        {
            // Same pattern for the title: without a table or entry the title image stays hidden
            // and its option shows 0.
            TitleListData cTitleListData = cTitleListTable.GetTitleListData(cUserProfile.U_title);
            if (null != cTitleListData)
            {
                SetTitle(cTitleListData);
                SetTitleOption(cTitleListData.iEventPoint);
            }
        }

        CountryTable cCountryTable = SGT.Table.GetTable<CountryTable>();
        if (null != cCountryTable)
        {
            // The country code is upper-cased and parsed into eCountry; the name is always looked
            // up in simplified Chinese, while the flag uses the parsed enum.
            eCountry type = TsUtil.StringToEnum<eCountry>(cUserProfile.U_country.ToUpper());
            string s = cCountryTable.GetCountryName(type, eLanguage.ZH_CHS);
            SetCountryName(s);

            SetCountryFlag(type);
        }

        // 퍼펙트 플러스 횟수
        SetPerpectPlusCount(cUserProfile.Allper);
        // 올 콤보 횟수
        SetAllComboCount(cUserProfile.Allcom);

        // 골드 횟수
        SetGoldCount(cUserProfile.Gold);
        // 실버 횟수
        SetSilverCount(cUserProfile.Silver);
        // 브론즈 횟수
        SetBronzeCount(cUserProfile.Bronze);

        // 자신의 지역 랭킹
        SetMyLocalRank(cUserProfile.Local_rank);
        // 자신의 개인 랭킹
        SetMyIndividualRank(cUserProfile.Individual_rank);

        // 이벤트 포인트 계산
        CheckTotalEventPoint();
    }

    private void SetBestRankInfomation()
    {
        // The slot controllers are used directly after these checks, with no further null test.
        Debug.Assert(null != m_cUserProfileBestRankingController_1st);
        Debug.Assert(null != m_cUserProfileBestRankingController_2nd);
        Debug.Assert(null != m_cUserProfileBestRankingController_3rd);

        // With null data all three slots keep their previous contents; otherwise each slot past
        // the list's length is cleared. Example: two entries fill the first and second slots and
        // clear the third.
        List<user.getProfileMusicRetDataInfo> listProfileMusicRetDataInfo = m_profileMusicReturn.Data;
        if (null == listProfileMusicRetDataInfo)
        {
            return;
        }

        // 1st
        if(1 <= listProfileMusicRetDataInfo.Count)
            m_cUserProfileBestRankingController_1st.SetInfomation(listProfileMusicRetDataInfo[0]);
        else
            m_cUserProfileBestRankingController_1st.InitInfomation();

        // 2nd
        if (2 <= listProfileMusicRetDataInfo.Count)
            m_cUserProfileBestRankingController_2nd.SetInfomation(listProfileMusicRetDataInfo[1]);
        else
            m_cUserProfileBestRankingController_2nd.InitInfomation();

        // 3rd
        if (3 <= listProfileMusicRetDataInfo.Count)
            m_cUserProfileBestRankingController_3rd.SetInfomation(listProfileMusicRetDataInfo[2]);
        else
            m_cUserProfileBestRankingController_3rd.InitInfomation();
    }

    /// <summary>
    /// 아바타 세팅
    /// </summary>
    private void SetAvatar(AvatarListData _cAvatarListData)
    {
        Debug.Assert(null != m_textureAvatar);
        // The texture stays hidden until OnCompleteAvatar receives a loaded texture.
        TsUtil.Activate(m_textureAvatar.gameObject, false);

        if (null == _cAvatarListData)
        {
            // No table entry means the default avatar, index 0, loaded from Resources.
            LoadAsyncAvatarTexture_Resource(0);
            return;
        }

        // Default entries load from Resources and Download entries from a local asset bundle; any
        // other type starts no load and leaves the texture hidden.
        switch (_cAvatarListData.downloadType)
        {
            case eDownloadType.Default:
                LoadAsyncAvatarTexture_Resource(_cAvatarListData.iIndex);
                break;
            case eDownloadType.Download:
                LoadAsyncAvatarTexture_LocalAssetBundle(_cAvatarListData.iIndex);
                break;
        }
    }

    /// <summary>
    /// Avatar Resource 로드
    /// </summary>
    private void LoadAsyncAvatarTexture_Resource(int _iAvatarIndex)
    {
        string strPathOfResource = TsPath.GetPathOfAvatarResourceName(_iAvatarIndex);

        // Success and failure both report to OnCompleteAvatar, which treats a null texture as a
        // failed load.
        SGT.Data.LoadAsync_ForceResources<Texture>(strPathOfResource, OnCompleteAvatar);
    }

    /// <summary>
    /// Avatar로컬 에셋번들 로드
    /// </summary>
    private void LoadAsyncAvatarTexture_LocalAssetBundle(int _iAvatarIndex)
    {
        // Without the avatar table no load starts and the avatar stays hidden, with no fallback.
        AvatarListTable cAvatarListTable = SGT.Table.GetTable<AvatarListTable>();
        if (null == cAvatarListTable)
        {
            return;
        }

        // The asset name comes from the table's resource name for the index, and the bundle name
        // is derived from that asset name.
        string strAssetName = TsPath.GetAssetName(eAssetBundleType.avatar, TsMusicAssetType.None, cAvatarListTable.GetAvatarResourceName(_iAvatarIndex));
        string strBundleName = TsPath.GetBundleName(eAssetBundleType.avatar, TsMusicAssetType.None, strAssetName);

        SGT.Data.LoadAsync_ForceLocalAssetBundle<Texture>(strBundleName, strAssetName, OnCompleteAvatar);
    }

    /// <summary>
    /// Avatar 로드 완료
    /// </summary>
    private void OnCompleteAvatar(Texture _cTexture)
    {
        if (null == m_textureAvatar)
            return;

        // 로드에 실패하는 경우 디폴트로 로드
        if (null == _cTexture)
        {
            // Avatar 0 is tried once; if it fails too, no further load is issued.
            m_bLoadingDefaultAvatar = !m_bLoadingDefaultAvatar;
            if (m_bLoadingDefaultAvatar)
                LoadAsyncAvatarTexture_Resource(0);
            return;
        }

        // Success clears the flag, so the next failed load again gets one fallback attempt.
        m_textureAvatar.mainTexture = _cTexture;
        m_bLoadingDefaultAvatar = false;

        TsUtil.Activate(m_textureAvatar.gameObject, true);
    }

    /// <summary>
    /// 닉네임 또는 아이디 세팅
    /// </summary>
    private void SetNicknameOrID(user.getProfileRetDataInfo _cProfileRetDataInfo)
    {
        Debug.Assert(null != m_labelUserNicknameOrID);

        string strNickNameOrID = string.Empty;
        // A nickname wins over the ID. With a nickname the change button is hidden, and with only
        // an ID it is shown; with neither, the label is empty and the button keeps its previous
        // state.
        if (false == string.IsNullOrEmpty(_cProfileRetDataInfo.U_nick)) // 닉네임
        {
            strNickNameOrID = _cProfileRetDataInfo.U_nick;

            ActivateChangeNickname(false);
        }
        else if (false == string.IsNullOrEmpty(_cProfileRetDataInfo.U_id)) // ID (닉네임이 없다면..)
        {
            strNickNameOrID = _cProfileRetDataInfo.U_id;

            ActivateChangeNickname(true);
        }

        m_labelUserNicknameOrID.text = string.Format("{0}", strNickNameOrID);

        // Outside the out-game scene the button is hidden regardless of the checks above.
        if (eScene.OutGame != SGT.Scene.LoadedCurrentScene)
        {
            ActivateChangeNickname(false);
        }
    }

    private void SetNickname(string _strNickname)
    {
        Debug.Assert(null != m_labelUserNicknameOrID);

        // Used after the nickname popup reports back; unlike SetNicknameOrID, it leaves the button
        // to its caller.
        m_labelUserNicknameOrID.text = string.Format("{0}", _strNickname);
    }

    /// <summary>
    /// 닉네임 바꾸기 보이기/숨기기
    /// </summary>
    private void ActivateChangeNickname(bool _bActive)
    {
        TsUtil.Activate(m_goButtonChangeNickname, _bActive);
    }

    /// <summary>
    /// 상점(타이틀) 세팅
    /// </summary>
    private void SetTitle(TitleListData _cTitleListData)
    {
        Debug.Assert(null != m_textureTitle);
        // Hidden until OnCompleteTitle runs; a null entry leaves it hidden, with no default image
        // as the avatar has.
        TsUtil.Activate(m_textureTitle.gameObject, false);

        if (null == _cTitleListData)
        {
            return;
        }

        // 타입에 따라서 로드할 Texture가 다르다.
        switch (_cTitleListData.downloadType)
        {
            case eDownloadType.Default:
                LoadAsyncTitleTexture_Resource(_cTitleListData.iIndex);
                break;
            case eDownloadType.Download:
                // The server load runs as a coroutine on this component, so deactivating the popup
                // while it still waits for initialization stops it before the texture is
                // requested.
                StartCoroutine( LoadAsyncTitleTexture_Server(_cTitleListData.iIndex) );
                break;
        }
    }

    /// <summary>
    /// Title Resource 로드
    /// </summary>
    private void LoadAsyncTitleTexture_Resource(int _iTitleIndex)
    {
        string strPathOfResource = TsPath.GetPathOfTitleResourceName(_iTitleIndex);
        SGT.Data.LoadAsync_ForceResources<Texture>(strPathOfResource, OnCompleteTitle);
    }

    /// <summary>
    /// Title로컬 에셋번들 로드
    /// </summary>
    private void LoadAsyncTitleTexture_LocalAssetBundle(int _iTitleIndex)
    {
        TitleListTable cTitleListTable = SGT.Table.GetTable<TitleListTable>();
        if (null == cTitleListTable)
        {
            return;
        }

        // Names are built as for avatars, but with the title bundle type and the title table's
        // resource name.
        string strAssetName = TsPath.GetAssetName(eAssetBundleType.title, TsMusicAssetType.None, cTitleListTable.GetTitleResourceName(_iTitleIndex));
        string strBundleName = TsPath.GetBundleName(eAssetBundleType.title, TsMusicAssetType.None, strAssetName);

        SGT.Data.LoadAsync_ForceLocalAssetBundle<Texture>(strBundleName, strAssetName, OnCompleteTitle);
    }

    /// <summary>
    /// Title Server에서 로드
    /// </summary>
    private IEnumerator LoadAsyncTitleTexture_Server(int _iTitleIndex)
    {
        // Waits for the asset bundle manager's server setup before building names and requesting
        // the texture.
        yield return StartCoroutine( TsMonoSingleton<TsAssetBundleManagerSGT>.Instance.Initialize_Server() );

        TitleListTable cTitleListTable = SGT.Table.GetTable<TitleListTable>();
        // Without the title table the coroutine ends and the title stays hidden.
        if (null == cTitleListTable)
        {
            yield break;
        }

        string strAssetName = TsPath.GetAssetName(eAssetBundleType.title, TsMusicAssetType.None, cTitleListTable.GetTitleResourceName(_iTitleIndex));
        string strBundleName = TsPath.GetBundleName(eAssetBundleType.title, TsMusicAssetType.None, strAssetName);

        SGT.Data.LoadAsync_ForceServerAssetBundle<Texture>(strBundleName, strAssetName, OnCompleteTitle);
    }

    /// <summary>
    /// Title 로드 완료
    /// </summary>
    private void OnCompleteTitle(Texture _cTexture)
    {
        if (null == m_textureAvatar)
            return;

        m_textureTitle.mainTexture = _cTexture;

        TsUtil.Activate(m_textureTitle.gameObject, true);
    }

    /// <summary>
    /// 상점(타이틀) 옵션 텍스트 세팅
    /// </summary>
    private void SetTitleOption(int _iEventPoint)
    {
        Debug.Assert(null != m_labelTitleOption);

        // Example: 5 gives "+ EVENT POINT 5"; SetInfomation passes 0 when no title entry is found.
        m_labelTitleOption.text = string.Format("+ EVENT POINT {0}", _iEventPoint);
    }

    /// <summary>
    /// 아바타 옵션 텍스트 세팅
    /// </summary>
    private void SetAvatarOption(int _iEventPoint)
    {
        Debug.Assert(null != m_labelAvatarOption);

        // Same format as the title option, using the avatar entry's event points.
        m_labelAvatarOption.text = string.Format("+ EVENT POINT {0}", _iEventPoint);
    }

    /// <summary>
    /// 국가명 세팅
    /// </summary>
    private void SetCountryName(string _strCountryName)
    {
        Debug.Assert(null != m_labelCountryName);

        m_labelCountryName.text = string.Format("{0}", _strCountryName);
    }

    /// <summary>
    /// 국기 이미지 세팅
    /// </summary>
    private void SetCountryFlag(eCountry _eCountryType)
    {
        Debug.Assert(null != m_spriteCountryFlag);

        // Flag sprites are looked up by the enum member's name; for example, eCountry.NONE looks
        // up the sprite "NONE".
        m_spriteCountryFlag.spriteName = _eCountryType.ToString();
    }

    /// <summary>
    /// 퍼펙트 플러스 횟수 세팅
    /// </summary>
    private void SetPerpectPlusCount(int _iCount)
    {
        Debug.Assert(null != m_labelGoldCount);

        m_labelPerpectPlusCount.text = string.Format("{0}", _iCount);
    }

    /// <summary>
    /// 올 콤보 횟수 세팅
    /// </summary>
    private void SetAllComboCount(int _iCount)
    {
        Debug.Assert(null != m_labelGoldCount);

        m_labelAllComboCount.text = string.Format("{0}", _iCount);
    }

    /// <summary>
    /// 골드 횟수 세팅
    /// </summary>
    private void SetGoldCount(int _iCount)
    {
        Debug.Assert(null != m_labelGoldCount);

        m_labelGoldCount.text = string.Format("{0}", _iCount);
    }

    /// <summary>
    /// 실버 횟수 세팅
    /// </summary>
    private void SetSilverCount(int _iCount)
    {
        Debug.Assert(null != m_labelSilverCount);

        m_labelSilverCount.text = string.Format("{0}", _iCount);
    }

    /// <summary>
    /// 브론즈 횟수 세팅
    /// </summary>
    private void SetBronzeCount(int _iCount)
    {
        Debug.Assert(null != m_labelBronzeCount);

        m_labelBronzeCount.text = string.Format("{0}", _iCount);
    }

    /// <summary>
    /// 자신의 지역 랭킹 세팅
    /// </summary>
    private void SetMyLocalRank(long _lMyLocalRank)
    {
        Debug.Assert(null != m_labelMyLocalRank);

        // Ranks arrive as long and are formatted by TsUtil.GetRankWithSuffix; SetInfomation_Temp
        // passes -1 here.
        m_labelMyLocalRank.text = TsUtil.GetRankWithSuffix(_lMyLocalRank);
    }

    /// <summary>
    /// 자신의 개인 랭킹 세팅
    /// </summary>
    private void SetMyIndividualRank(long _lMyIndividualRank)
    {
        Debug.Assert(null != m_labelMyIndividualRank);

        m_labelMyIndividualRank.text = TsUtil.GetRankWithSuffix(_lMyIndividualRank);
    }

    /// <summary>
    /// 이벤트 포인트 체크 후 적용
    /// </summary>
    private void CheckTotalEventPoint()
    {
        // Only the local user's total is computed; for another player the label keeps the "+ 0"
        // set at the start of SetInfomation.
        if (false == m_isUserProfile)
            return;

        int iAvatarEventPoint = 0;
        int iTitleEventPoint = 0;

        AvatarListTable cAvatarListTable = SGT.Table.GetTable<AvatarListTable>();
        UserAvatarTable cUserAvatarTable = SGT.Table.GetTable<UserAvatarTable>();
        if (null != cAvatarListTable && null != cUserAvatarTable)
        {
            // Adds the event points of every avatar in the user's avatar table, each looked up by
            // its index in the avatar list.
            foreach (KeyValuePair<int, UserAvatarData> kepPair in cUserAvatarTable.DicUserAvatarTable)
            {
                iAvatarEventPoint += cAvatarListTable.GetEventPoint((int)kepPair.Value.iIndex);
            }
        }

        TitleListTable cTitleListTable = SGT.Table.GetTable<TitleListTable>();
        // Title points come from the title indices in SGT.API's user title list and are skipped
        // when that response is null.
        if (null != cTitleListTable && null != SGT.API.UserTitleListReturn)
        {
            for (int i = 0; i < SGT.API.UserTitleListReturn.Data.Title.Count; i++)
            {
                iTitleEventPoint += cTitleListTable.GetEventPoint(SGT.API.UserTitleListReturn.Data.Title[i]);
            }
        }

        // Example: two avatars worth 5 and 10 plus one title worth 3 give 18, shown as "+ 18".
        SetTotalEventPoint(iAvatarEventPoint + iTitleEventPoint);
    }

    /// <summary>
    /// 전체 이벤트 포인트 세팅
    /// </summary>
    private void SetTotalEventPoint(int _iTotalEventPoint)
    {
        // Unlike the other setters, this returns quietly when the label is unassigned instead of
        // asserting.
        if (null == m_labelTotalEventPoint)
            return;

        m_labelTotalEventPoint.text = string.Format("+ {0}", _iTotalEventPoint);
    }

    /// <summary>
    /// 닫기 이벤트
    /// </summary>
    private void OnEventClose()
    {
        TsUtil.Activate(gameObject, false);
    }

    /// <summary>
    /// 닉네임 변경
    /// </summary>
    private void OnEventChangeNickname()
    {
        // OnChangeNickname receives the new nickname when the change-nickname popup calls back.
        SGT.UIOutGame.OpenPopup(TsUIOutGamePopupManager.eOutGamePopup.ChangeNickname, OnChangeNickname);
    }

    /// <summary>
    /// Runs as the change-nickname popup's callback; unlike SetNicknameOrID, it does not check
    /// which scene is loaded before showing the button.
    /// </summary>
    private void OnChangeNickname(string _strChangedNickname)
    {
        SetNickname(_strChangedNickname);

        // 닉네임이 있을 경우
        if (false == string.IsNullOrEmpty(_strChangedNickname))
        {
            // 닉네임 변경 숨기기
            ActivateChangeNickname(false);
        }
        else
        {
            // 닉네임 변경 보여주기
            ActivateChangeNickname(true);
        }

        // 아웃게임 내정보 갱신
        SGT.UIOutGame.RefreshMyInfomation();
    }

    // UICallback
    /// <summary>
    /// 닫기
    /// </summary>
    public void OnUIEventClose()
    {
        // Closes through the base popup's ClosePopup rather than OnEventClose.
        ClosePopup();
    }

    /// <summary>
    /// 닉네임 바꾸기
    /// </summary>
    public void OnUIEventChangeNickname()
    {
        Debug.Log("OnUIEventChangeNickname()");
        OnEventChangeNickname();
    }

    /// <summary>
    /// 아바타 바로가기
    /// </summary>
    public void OnUIEventCollection_Avatar()
    {
        // Each collection shortcut first opens the collection at its menu and then closes this
        // popup.
        Debug.Log("OnUIEventCollection_Avatar()");

        // 컬렉션 열기 ( 아바타 상태 )
        SGT.UIOutGame.OpenCollection(TsUIOutGameMainManager_Collection.eMenu.Avatar);

        // 팝업 닫기
        ClosePopup();
    }

    /// <summary>
    /// 타이틀 바로가기
    /// </summary>
    public void OnUIEventCollection_Title()
    {
        Debug.Log("OnUIEventCollection_Title()");

        // 컬렉션 열기 ( 타이틀 상태 )
        SGT.UIOutGame.OpenCollection(TsUIOutGameMainManager_Collection.eMenu.Title);

        // 팝업 닫기
        ClosePopup();
    }

    /// <summary>
    /// 게임 기록 바로가기
    /// </summary>
    public void OnUIEventCollection_PlayInfo()
    {
        Debug.Log("OnUIEventCollection_PlayInfo()");

        // 컬렉션 열기 ( 게임 기록 상태 )
        SGT.UIOutGame.OpenCollection(TsUIOutGameMainManager_Collection.eMenu.PlayInfo);

        // 팝업 닫기
        ClosePopup();
    }
}
