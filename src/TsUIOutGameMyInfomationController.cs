/*
 * Fills the player's info panel: avatar, country flag, name, medal counts, GP/CP/credit,
 * offline-mode dimming and the credit tooltip. OnEnable subscribes to avatar selection, avatar
 * purchase, credit and point events, then Initialize reads the user info table; OnDisable cancels
 * pending Invokes and unsubscribes. An avatar load requested while the object is inactive is
 * deferred and retried on the next enable, and a failed load falls back to avatar 0. The profile
 * button chains a GetProfile request, then a GetProfileMusic request, then the profile popup,
 * keeping the waiting indicator on between steps.
 */
using UnityEngine;
using System.Xml.Serialization;

//-------------------------------------------------------------------------------------------------
// 나의정보 Controller

public class TsUIOutGameMyInfomationController : MonoBehaviour
{
	//---------------------------------------------------------------------
	// Public Member Variables

	#region Old Layout(Unity 5.3)
	[SerializeField]
	private GameObject m_goCountryPlus;
    /// <summary>
    /// Hidden while an avatar loads and shown again only by a successful OnCompleteAvatar.
    /// </summary>
    public UITexture m_textureAvatar;
	public UISprite m_spriteCountryFlag;
	public UILabel m_labelName;
	public UILabel m_labelAllPerfectPlusCount;
	public UILabel m_labelAllComboCount;
	public UILabel m_labelGoldCount;
	public UILabel m_labelSilverCount;
	public UILabel m_labelBronzeCount;
	public UILabel m_labelCount_GP;
	public UILabel m_labelCount_CP;
	public UILabel m_labelCount_Credit;
	public GameObject m_goButtonChangeNickname;
	/// <summary>
	/// Active only in offline mode; see InitSelectMode.
	/// </summary>
	public GameObject m_goOfflineMode;
	/// <summary>
	/// The goods and medals widgets are dimmed to alpha 0.4 in offline mode and shown at 1.0
	/// otherwise.
	/// </summary>
	public UIWidget m_widgetGoods;
	public UIWidget m_widgetMedals;

	// Credit 툴팁
	public GameObject m_goTooltip_Credit;
	/// <summary>
	/// Its m_fTime sets how long the credit tooltip stays visible after it opens.
	/// </summary>
	public TsUITweenPingPongAlpha m_cTsUITweenPingPongAlpha_Tooltip_Credit;

    #endregion Old Layout(Unity 5.3)

    //---------------------------------------------------------------------
    // Private Member Variables

    private UserInfoData m_cUserInfoData = null;
	/// <summary>
	/// Set when SetAvatar runs while the object is inactive; cleared only when an avatar texture
	/// loads successfully.
	/// </summary>
	private bool m_bDelayedLoadTexture = false;
	/// <summary>
	/// Toggled by failed loads so that the avatar-0 fallback is attempted once per failure chain.
	/// </summary>
	private bool m_bLoadingDefaultAvatar = false;

	//---------------------------------------------------------------------
	// Commands
	#region Commands
	#endregion Commands

	//---------------------------------------------------------------------
	// Built-in function
	#region Built-in function
	void Start()
	{
	}
	
	void OnEnable()
	{
        // Subscribing before Initialize lets point and credit updates raised during setup reach
        // this panel.
        AddEvent();

        Initialize();

        if (true == m_bDelayedLoadTexture)
        {
            // Retries a deferred avatar load with the user data cached by InitMyInfomation; if
            // that data is null, SetAvatar returns without doing anything.
            SetAvatar(m_cUserInfoData);
        }
    }
	
	void OnDisable()
	{
		// Cancels a pending InactiveToastCredit, so the tooltip hide timer does not carry over to
		// the next enable.
		CancelInvoke();

        RemoveEvent();
    }

    #region Event
    void AddEvent()
    {
        // These are static events, so each subscription here must be matched in RemoveEvent, or
        // the handlers keep being called after this panel is disabled.
        TsUIOutGamePopupManager_AvatarList.OnSelectAvatarEvent += OnSelectAvatar;
        TsUIOutGamePopupManager_AvatarList.OnCompleteBuyAvatarEvent += OnCompleteBuyAvatar;

        TsCreditManagerSGT.OnUpdateCreditEvent += OnUpdateCredit;

        UserInfoTable.OnUpdateAllPointEvent += OnUpdateAllPoint;
    }

    void RemoveEvent()
    {
        TsUIOutGamePopupManager_AvatarList.OnSelectAvatarEvent -= OnSelectAvatar;
        TsUIOutGamePopupManager_AvatarList.OnCompleteBuyAvatarEvent -= OnCompleteBuyAvatar;

        if (true == TsMonoSingleton<TsCreditManagerSGT>.Exists)
        {
            // Unsubscribes from the credit event only while the credit manager singleton exists.
            TsCreditManagerSGT.OnUpdateCreditEvent -= OnUpdateCredit;
        }

        UserInfoTable.OnUpdateAllPointEvent -= OnUpdateAllPoint;
    }
    #endregion Event
    #endregion Built-in function

    //---------------------------------------------------------------------
    // Private Member Functions

    // 초기화
    private void Initialize()
    {
        // Profile data comes first, then the point labels. The point labels read the table
        // directly and show 0 for all three values when the table is missing.
        InitMyInfomation();

        UserInfoTable userInfoTable = SGT.Table.GetTable<UserInfoTable>();
        if (null != userInfoTable)
        {
            SetMyGP(userInfoTable.GetUserGP());
            SetMyCP(userInfoTable.GetUserCP());
            SetMyCredit(userInfoTable.GetUserCredit());
        }
        else
        {
            SetMyGP(0);
            SetMyCP(0);
            SetMyCredit(0);
        }

        InitSelectMode();

        InitTooltip_Credit();
    }

    // 선택모드에 상황에 따른 초기화
    private void InitSelectMode()
    {
        Debug.Assert(null != m_widgetGoods);
        Debug.Assert(null != m_widgetMedals);

        // The offline-mode marker follows the global flag, and the alpha branch below matches it.
        TsUtil.Activate(m_goOfflineMode, SGT.Global.UseOfflineMode);

        // 오프라인모드
        if (false == SGT.Global.UseOfflineMode)
        {
            m_widgetGoods.alpha = 1.0f;
            m_widgetMedals.alpha = 1.0f;
        }
        else
        {
            m_widgetGoods.alpha = 0.4f;
            m_widgetMedals.alpha = 0.4f;
        }
    }

    // Credit 툴팁 초기화
    private void InitTooltip_Credit()
    {
        Debug.Assert(null != m_cTsUITweenPingPongAlpha_Tooltip_Credit);

        //재화 Toast 비활성화 및 Tween 초기화
        CancelInvoke("InactiveToastCredit");
        // Cancels any pending hide, resets the tween and hides the tooltip at once, so each
        // Initialize starts with the tooltip closed.
        m_cTsUITweenPingPongAlpha_Tooltip_Credit.InitTweenAlpha();
        InactiveToastCredit();
    }

    // 갱신
    public void Refresh()
    {
        Initialize();
    }

    //================================================

    #region 정보 갱신

    // 내정보 갱신
    private void InitMyInfomation()
    {
        UserInfoTable userInfoTable = SGT.Table.GetTable<UserInfoTable>();
        if (null == userInfoTable)
        {
            // A missing table leaves both the display and the cached data unchanged.
            return;
        }

        // A null result from the table replaces the cached data with null, so a later deferred
        // avatar retry does nothing.
        m_cUserInfoData = userInfoTable.GetUserInfoData();
        if (null == m_cUserInfoData)
        {
            return;
        }

        SetInfomation(m_cUserInfoData);
    }

    // GoldPoint
    private void SetMyGP(int _iGP)
    {
        Debug.Assert(null != m_labelCount_GP);
        // Plain decimal text: 1500 becomes "1500".
        m_labelCount_GP.text = string.Format("{0}", _iGP);
    }

    // ClearPoint
    private void SetMyCP(int _iCP)
    {
        Debug.Assert(null != m_labelCount_CP);
        m_labelCount_CP.text = string.Format("{0}", _iCP);
    }

    // Credit
    private void SetMyCredit(int _iCredit)
    {
        Debug.Assert(null != m_labelCount_Credit);
        m_labelCount_Credit.text = string.Format("{0}", _iCredit);
    }

    #endregion 정보 갱신

    #region 국가정보 갱신

    // 시작화면(메뉴화면)의 나의정보 갱신
    public void SetInfomation(UserInfoData _cUserInfoData)
    {
        // _cUserInfoData must not be null. SetAvatar tolerates null, but the eCountrySymbol read
        // on the next line does not.
        SetAvatar(_cUserInfoData);
        SetCountryFlag(_cUserInfoData.eCountrySymbol);
        SetNicknameOrID(_cUserInfoData);
        ComputeMyMedalToMyCountry();
    }

    // 초기화
    public void InitInfomation()
    {
        // Resets the flag to NONE, which also shows the plus icon, and sets the gold, silver and
        // bronze counts to 0; the all-perfect-plus and all-combo labels keep their text.
        SetCountryFlag(eCountry.NONE);
        SetGoldCount(0);
        SetSilverCount(0);
        SetBronzeCount(0);
    }

    // 국가정보 갱신
    public void SetInfomation(CountryData _cCountryData)
    {
        // Updates only the flag and the medal totals; the name label keeps its text.
        SetCountryFlag(_cCountryData.eCountryType);  
        ComputeMyMedalToMyCountry();
    }

    #endregion 국가정보 갱신

    #region Avatar

    // 아바타
    private void SetAvatar(UserInfoData _cUserInfoData)
    {
        Debug.Assert(null != m_textureAvatar);
        if (null == _cUserInfoData)
        {
            return;
        }
        
        // Hides the avatar before any load begins, so a stale image never stays visible; only
        // OnCompleteAvatar shows it again.
        TsUtil.Activate(m_textureAvatar.gameObject, false);

        // 비활성화 상태에서는 로드하지 않는다.
        if (false == gameObject.activeInHierarchy)
        {
            // activeInHierarchy is false here, so the load is postponed until OnEnable sees this
            // flag.
            m_bDelayedLoadTexture = true;
            return;
        }
        
        AvatarListTable avatarListTable = SGT.Table.GetTable<AvatarListTable>();
        if (null == avatarListTable)
        {
            return;
        }

        AvatarListData avatarListData = avatarListTable.GetAvatarListData(_cUserInfoData.iAvatarIndex);
        if (null == avatarListData)
        {
            return;
        }

        // Default loads from Resources and Download loads from a local asset bundle; any other
        // download type loads nothing and leaves the avatar hidden.
        switch (avatarListData.downloadType)
        {
            case eDownloadType.Default:
                {
                    LoadAsyncTexture_Resource(avatarListData.iIndex);
                }
                break;
            case eDownloadType.Download:
                {
                    LoadAsyncTexture_LocalAssetBundle(avatarListData.iIndex);
                }
                break;
        }   
    }

    // 번들적용: Resource폴더
    private void LoadAsyncTexture_Resource(int _iAvatarIndex)
    {
        string strResourceName = TsPath.GetPathOfAvatarResourceName(_iAvatarIndex);
        SGT.Data.LoadAsync_ForceResources<Texture>(strResourceName, OnCompleteAvatar);
    }

    // 번들 적용: AssetBundle
    private void LoadAsyncTexture_LocalAssetBundle(int _iAvatarIndex)
    {
        AvatarListTable avatarListTable = SGT.Table.GetTable<AvatarListTable>();
        if (null == avatarListTable)
        {
            return;
        }

        // The asset name is built from the avatar's resource name, and the bundle name is built
        // from that asset name.
        string strAssetName = TsPath.GetAssetName(eAssetBundleType.avatar, TsMusicAssetType.None, avatarListTable.GetAvatarResourceName(_iAvatarIndex));
        string strBundleName = TsPath.GetBundleName(eAssetBundleType.avatar, TsMusicAssetType.None, strAssetName);

        SGT.Data.LoadAsync_ForceLocalAssetBundle<Texture>(strBundleName, strAssetName, OnCompleteAvatar);
    }

    // Avatar 생성 완료
    private void OnCompleteAvatar(Texture _cTexture)
    {
        // The component may be gone by the time the asynchronous load calls back, so the result is
        // ignored in that case.
        if (null == m_textureAvatar)
        {
            return;
        }

        // On a failed load the code falls back to the index-0 avatar from Resources.
        if (null == _cTexture)
        {
            // Avatar 0 is tried once; if it fails too, no further load is issued.
            m_bLoadingDefaultAvatar = !m_bLoadingDefaultAvatar;
            if (m_bLoadingDefaultAvatar)
                LoadAsyncTexture_Resource(0);
            return;
        }

        m_textureAvatar.mainTexture = _cTexture;
        // Resetting the fallback toggle on success lets a later failure try avatar 0 again.
        m_bLoadingDefaultAvatar = false;
        TsUtil.Activate(m_textureAvatar.gameObject, true);

        m_bDelayedLoadTexture = false;
    }

    #endregion Avatar

    // 국기
    private void SetCountryFlag(eCountry _eCountryType)
    {
        Debug.Assert(null != m_spriteCountryFlag);
        // The sprite is looked up by the enum member's name, so eCountry.NONE selects a sprite
        // named "NONE".
        m_spriteCountryFlag.spriteName = _eCountryType.ToString();

        if (m_goCountryPlus != null)
        {
            // The plus icon is shown only when no country is set.
            m_goCountryPlus.SetActive(_eCountryType == eCountry.NONE);
        }
    }

    //---------------------------
    // 국가 랭킹 정보

    // 닉네임
    private void SetNicknameOrID(UserInfoData _cUserInfoData)
    {
        Debug.Assert(null != m_labelName);

        string strName = string.Empty;
        // A set nickname hides the change-nickname button; an empty nickname falls back to showing
        // the user ID and shows the button.
        if (string.IsNullOrEmpty(_cUserInfoData.strUserNickname) == false)
        {
            strName = _cUserInfoData.strUserNickname;
            ActivateChangeNickname(false);
        }
        else
        {
            strName = _cUserInfoData.strUserID;
            ActivateChangeNickname(true);
        }

        m_labelName.text = string.Format("[b]{0}[/b]", strName);
    }

    // 국가명
    private void SetName(CountryData _cCountryData)
    {
        Debug.Assert(null != m_labelName);

        string strName = string.Empty;
        // Only EN, KO and ID have their own name fields; every other language falls back to the
        // English name.
        switch(SGT.Global.Language)
        {
            case eLanguage.EN:
                strName = _cCountryData.strCountryFullName_EN;
                break;
            case eLanguage.KO:
                strName = _cCountryData.strCountryFullName_KR;
                break;
            case eLanguage.ID:
                strName = _cCountryData.strCountryFullName_ID;
                break;
            default:
                strName = _cCountryData.strCountryFullName_EN;
                break;
        }

        m_labelName.text = string.Format("[b]{0}[/b]", strName);
    }

    private void SetNickname(string _strNickname)
    {
        Debug.Assert(null != m_labelName);
        m_labelName.text = string.Format("[b]{0}[/b]", _strNickname);
    }

    //---------------------------
    // 국가 메달 점수 정보

    // 국가 메달 정보 자동계산
    private void ComputeMyMedalToMyCountry()
    {
        // Assumes UserMusicTable exists, since it is not null-checked. The medal totals are
        // recomputed from that table on every call.
        UserMusicTable userMusicTable = SGT.Table.GetTable<UserMusicTable>();
        TotalMedals totalMedals = userMusicTable.ComputeMyMedals();

        SetAllPerfectPlusCount(totalMedals.iTotal_AllPerfectPlus);
        SetAllCombodCount(totalMedals.iTotal_AllCombo);
        SetGoldCount(totalMedals.iTotal_Gold);
        SetSilverCount(totalMedals.iTotal_Silver);
        SetBronzeCount(totalMedals.iTotal_Bronze);
    }

    // AllPerfect 개수
    private void SetAllPerfectPlusCount(int _iCount)
    {
        Debug.Assert(null != m_labelAllPerfectPlusCount);
        m_labelAllPerfectPlusCount.text = _iCount.ToString();
    }

    // AllCombo 개수
    private void SetAllCombodCount(int _iCount)
    {
        Debug.Assert(null != m_labelAllComboCount);
        m_labelAllComboCount.text = _iCount.ToString();
    }

    // Gold 메달 개수
    private void SetGoldCount(int _iCount)
    {
        Debug.Assert(null != m_labelGoldCount);
        m_labelGoldCount.text = _iCount.ToString();
    }

    // Silver 메달 개수
    private void SetSilverCount(int _iCount)
    {
        Debug.Assert(null != m_labelSilverCount);
        m_labelSilverCount.text = _iCount.ToString();
    }

    // Bronze 메달 개수
    private void SetBronzeCount(int _iCount)
    {
        Debug.Assert(null != m_labelBronzeCount);
        m_labelBronzeCount.text = _iCount.ToString();
    }

    //---------------------------
    // 닉네임 변경

    // 닉네임 변경
    private void OnChangeNickname(string _strChangedNickname)
    {
        // UI 갱신
        SetNickname(_strChangedNickname);

        // 닉네임의 경우 기본 국가 정보에 갱신이 된다.(테이블은 갱신하지 않음)
        string strName = string.Empty;
        // Called back by the change-nickname popup. The label is updated directly while the table
        // stays as it is, and the change button is shown again only when the new nickname is
        // empty.
        if (false == string.IsNullOrEmpty(_strChangedNickname))
        {
            ActivateChangeNickname(false);
        }
        else
        {
            ActivateChangeNickname(true);
        }
    }

    // 닉네임 변경 버튼 활성화
    private void ActivateChangeNickname(bool _bActive)
    {
        TsUtil.Activate(m_goButtonChangeNickname, _bActive);
    }

    //---------------------------
    // 이벤트

    // 재화정보 툴팁 활성화
    private void ActiveToastCredit()
    {
        Debug.Assert(null != m_goTooltip_Credit);
        TsUtil.Activate(m_goTooltip_Credit, true);
    }

    // 재화정보 툴팁 비활성화
    private void InactiveToastCredit()
    {
        Debug.Assert(null != m_goTooltip_Credit);
        TsUtil.Activate(m_goTooltip_Credit, false);
    }
    
    // 유저 프로필
    private void OpenUserProflie()
    {
        SGT.UIOutGame.OpenPopup(TsUIOutGamePopupManager.eOutGamePopup.UserProfile,
            delegate ()
            {
            },
            null,
            null);
    }

    //---------------------------
    // Request

    // Request: GetProfile
    private void ReqGetProfile()
    {
        SGT.UIMain.ActivateWaiting(true);
        // First step of the profile chain. Its response handler requests the profile music, and
        // only that second response opens the popup.
        SGT.API.ReqGetProfile_Mine(OnRecv_GetProfile, OnError_GetProfile, false);
    }

    // Response: GetProfile
    private void OnRecv_GetProfile(user.getProfileReturn data)
    {
        // Keeps the waiting indicator on across the chained GetProfileMusic request.
        SGT.UIMain.ActivateWaiting(true);
        ReqGetProfileMusic();
    }

    // Response: GetProfile 에러
    private void OnError_GetProfile(common.errorRetCode _errorRetCode, bool _bUseOpenPopup)
    {
        // An error ends the chain here and only clears the waiting indicator.
        SGT.UIMain.ActivateWaiting(false);
    }

    // Request: GetProfileMusic
    private void ReqGetProfileMusic()
    {
        SGT.UIMain.ActivateWaiting(true);
        SGT.API.ReqGetProfileMusic_Mine(0, 3, OnRecv_GetProfileMusic, OnError_GetProfileMusic, false);
    }

    // Response: GetProfileMusic
    private void OnRecv_GetProfileMusic(user.getProfileMusicReturn data)
    {
        // The waiting indicator is cleared before the popup opens; OpenUserProfile still returns
        // early in offline mode.
        SGT.UIMain.ActivateWaiting(false);
        OpenUserProfile();
    }

    // Response: GetProfileMusic 에러
    private void OnError_GetProfileMusic(common.errorRetCode _errorRetCode, bool _bUseOpenPopup)
    {
        SGT.UIMain.ActivateWaiting(false);
    }

    //---------------------------
    // Events

    // 아바타 선택시
    private void OnSelectAvatar(int _iAvatarIndex)
    {
        // Avatar selection and purchase both rerun the full Initialize, which reloads the avatar,
        // the labels and the tooltip state.
        Initialize();
    }

    // 아바타 구매시
    private void OnCompleteBuyAvatar(int _iAvatarIndex)
    {
        Initialize();
    }

    // 크레딧 갱신
    private void OnUpdateCredit(int _iCredit)
    {
        SetMyCredit(_iCredit);
    }

    // 포인트 갱신
    private void OnUpdateAllPoint(UserInfoData _cUserInfoData)
    {
        if (null == _cUserInfoData)
        {
            return;
        }

        // The point values are cast to int for the int-typed label setters.
        SetMyGP((int)_cUserInfoData.iUserGP);
        SetMyCP((int)_cUserInfoData.iUserCP);
        SetMyCredit((int)_cUserInfoData.iUserCredit);
    }

    // Credit 툴팁 이벤트
    private void OnEventOpenToastCredit()
    {
        Debug.Assert(null != m_cTsUITweenPingPongAlpha_Tooltip_Credit);

        // Cancelling first restarts the hide timer on each tap: with m_fTime = 3, taps at 0 s and
        // 2 s hide the tooltip at 5 s.
        CancelInvoke("InactiveToastCredit");

        //UI 점멸 효과
        ActiveToastCredit();
        Invoke("InactiveToastCredit", m_cTsUITweenPingPongAlpha_Tooltip_Credit.m_fTime);
        // The tween is reset and restarted so the blink begins fresh every time the tooltip opens.
        m_cTsUITweenPingPongAlpha_Tooltip_Credit.InitTweenAlpha();
        m_cTsUITweenPingPongAlpha_Tooltip_Credit.StartTweenPingPongAlpha();
    }

    // 상점 열기(Credit)
    private void OnEventOpenStore_Credit()
    {
        SGT.UIOutGame.OpenStore(TsUIOutGameStoreManager2.eMenu.Credit);
    }

    // 상점 열기(GP)
    private void OnEventOpenStore_GP()
    {
    }

    // 상점 열기(CP)
    private void OnEventOpenStore_CP()
    {
        SGT.UIOutGame.OpenStore(TsUIOutGameStoreManager2.eMenu.CP);
    }
    
    // 유저정보
    private void OnEventOpenUserInfomation()
    {
        // Profile requests are never sent in offline mode.
        if (SGT.Global.UseOfflineMode)
        {
            return;
        }
        
        ReqGetProfile();
    }

    // 유저 프로필
    private void OpenUserProfile()
    {
        if (SGT.Global.UseOfflineMode)
        {
            return;
        }

        SGT.UIOutGame.OpenPopup(TsUIOutGamePopupManager.eOutGamePopup.UserProfile, OnOK_UserProfile, null, null);
    }

    // 유저 프로필: [확인] 버튼 수신
    private void OnOK_UserProfile()
    {
    }

    #region UI Event Only

    // 닉네임 변경
    public void OnUIEventChangeNickname()
    {
        // OnChangeNickname receives the new nickname when the popup reports back.
        SGT.UIOutGame.OpenPopup(TsUIOutGamePopupManager.eOutGamePopup.ChangeNickname, OnChangeNickname, null, null);
    }

    // 유저정보
    public void OnUIEventOpenUserInfomation()
    {
        OnEventOpenUserInfomation();
    }

    // Credit 툴팁 이벤트
    public void OnUIEventOpenToastCredit()
    {
        OnEventOpenToastCredit();
    }

    // 상점 열기(Credit)
    public void OnUIEventOpenStore_Credit()
    {
        OnEventOpenStore_Credit();
    }

    // 상점 열기(GP)
    public void OnUIEventOpenStore_GP()
    {
        OnEventOpenStore_GP();
    }

    // 상점 열기(CP)
    public void OnUIEventOpenStore_CP()
    {
        OnEventOpenStore_CP();
    }
    #endregion UI Event Only
}
