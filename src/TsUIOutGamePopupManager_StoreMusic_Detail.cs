/*
 * Shows one song's store details (album jacket, title, artist, difficulty text, description and
 * linked avatar) and picks which buy, download, update or play buttons to show from the song's
 * sale type and the user's owned-music record. SetPopup is the entry point: it stores the item
 * data and the OK/Cancel/Extend callbacks, fills the labels, runs SetButtonType then
 * SetButtonType_AD, and starts async texture loads, which wait for OnEnable while the object is
 * inactive. Button handlers send server requests or open the download popup. Their completion path
 * updates the user tables, raises OnClickNewMusicEvent, uploads changed user info, calls Refresh
 * and fires the stored OK callback once.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 상점 - 음악 팝업
/// </summary>
public class TsUIOutGamePopupManager_StoreMusic_Detail : TsUIOutGamePopupManager_Base
{

    //////////////////////////////////////////////////////////////////////////
    // Delegate
    //////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// NEW 제거 등록된 콜백 함수 삭제 시 주의!
    /// 외부에서 등록하고 받아보는 이벤트
    /// 현재는 TsUIOutGameStoreTab.cs에서 사용하고 있음
    /// </summary>
    /// <param name="_iMusicIndex"></param>
    public delegate void OnClickNewMusicDelegate(int _iMusicIndex);


    //////////////////////////////////////////////////////////////////////////
    // Event
    //////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// NEW 제거 등록된 콜백 함수 삭제 시 주의!
    /// 외부에서 등록하고 받아보는 이벤트
    /// 현재는 TsUIOutGameStoreTab.cs에서 사용하고 있음
    /// </summary>
    public static event OnClickNewMusicDelegate OnClickNewMusicEvent;

    /// <summary>
    /// 갱신 콜백 함수 삭제 시 주의!
    /// 현재 사용하고 있는 외부 함수는 없음
    /// </summary>
    public static event OnRefreshDelegate OnRefreshEvent;
    /// <summary>
    /// 갱신 콜백 함수 델리게이트(리프레쉬일때만)
    /// </summary>
    public delegate void OnRefreshDelegate();


    //////////////////////////////////////////////////////////////////////////
    // Member Variable
    //////////////////////////////////////////////////////////////////////////
    // 앨범 이미지
    public UITexture m_textureAlbum;

    // 곡 제목
    public UILabel m_labelTitle;
    // 가수
    public UILabel m_labelMusician;
    // 난이도
    public UILabel m_labelDifficulty;
    /// <summary>
    /// 프리 스트리밍 기호
    /// </summary>
    public GameObject m_goStreaming;

    // 버튼 타입 - 무료
    public GameObject m_goButtonFree;
    /// <summary>
    /// These four objects are driven only by SetButtonType_AD, which hides all of them and then
    /// shows at most one. SetButtonType never touches them, so both methods must run to get the
    /// full button state.
    /// </summary>
    public GameObject m_goButton1DayFree;
    public GameObject m_goButtonDownloaded_AD;
    public GameObject m_goButtonPlay_AD;
    public GameObject m_goButtonUpdate_AD;

    // 버튼 타입 - GP 구매
    public GameObject m_goButtonBuy_GP;
    /// <summary>
    /// Written only when SetButtonType settles on Buy_GP, with the item's m_fPrice formatted by
    /// string.Format("{0}").
    /// </summary>
    public UILabel m_labelBuyPrice_GP;

    // 버튼 타입 - CP 구매
    public GameObject m_goButtonBuy_CP;
    /// <summary>
    /// Written only when SetButtonType settles on Buy_CP, in the same format as the GP price label.
    /// </summary>
    public UILabel m_labelBuyPrice_CP;

    // 버튼 타입 - 앱인앱 구매
    public GameObject m_goButtonBuy_IAP;
    public UILabel m_labelBuyPrice_IAP;

    // 버튼 타입 - 다운로드
    public GameObject m_goButtonDownload;

    // 버튼 타입 - 다운로드 완료
    public GameObject m_goButtonDownloaded;

    // 버튼 타입 - 플레이
    public GameObject m_goButtonPlay;

    // 버튼 타입 - 업적
    public GameObject m_goButtonAchievement;

    // 버튼 타입 - 업데이트
    public GameObject m_goButtonUpdate;

    // 음악 상세 내용
    public UILabel m_labelDecriptionDetail_01;

    // 음악 상세 내용 2
    public UILabel m_labelDecriptionDetail_02;

    // 다른 앱 슬롯
    public UIButton m_buttonMoreGamesSlot_01;
    public UIButton m_buttonMoreGamesSlot_02;
    public UIButton m_buttonMoreGamesSlot_03;

    // 다른 앱 슬롯 아이콘
    public UISprite m_spriteMoreGameIcon_Slot01;
    public UISprite m_spriteMoreGameIcon_Slot02;
    public UISprite m_spriteMoreGameIcon_Slot03;

    // 미리듣기 버튼
    public GameObject m_goButton_PlayPreListening;
    /// <summary>
    /// ActivatePlayPreListening shows exactly one of this pair: the play button when idle and the
    /// pause button while a preview is playing.
    /// </summary>
    public GameObject m_goButton_PausePreListening;

    // 아바타
    public GameObject m_goAvatar;

    /// <summary>
    /// The texture child of m_goAvatar. SetAvatar hides it before each load, and OnCompleteAvatar
    /// shows both it and m_goAvatar only once a texture has arrived.
    /// </summary>
    public UITexture m_textureAvatar;

    // 음악 아이템 데이터
    TsMusicItemData m_cMusicItemData;

    // 텍스쳐 지연 설정(음악)
    bool m_bDelayedLoadTexture_MusicItemData = false;

    // 텍스쳐 지연 설정(아바타)
    bool m_bDelayedLoadTexture_AvatarItemData = false;
    /// <summary>
    /// Set to true only while the fallback load of avatar 0 is pending. OnCompleteAvatar flips it
    /// on each null result and clears it on success.
    /// </summary>
    bool m_bLoadingDefaultAvatar = false;

    // 아바타 데이터
    TsAvatarItemData m_cAvatarItemData = new TsAvatarItemData();


    //////////////////////////////////////////////////////////////////////////
    // Cycle
    //////////////////////////////////////////////////////////////////////////
    #region Cycle
    private void OnEnable()
    {
        // Runs each time the popup becomes active. SetAlbumJacket and SetAvatar set the deferred
        // flags when they were called while inactive, and the loads are replayed here, now that
        // async loading can run.
        Initialize();

        // OnEnable시 초기화에 대한 처리
        if (m_bDelayedLoadTexture_MusicItemData)
            SetAlbumJacket(ref m_cMusicItemData);

        // The avatar flag is also cleared by CheckAvatar at the start of each SetPopup, so only a
        // SetAvatar call that was deferred after that point causes a reload here.
        if (m_bDelayedLoadTexture_AvatarItemData)
            SetAvatar(ref m_cAvatarItemData);

        // 광고 미리 요청
        PreRequestAD();

        // Logs the screen view on every enable, not once per SetPopup.
        SGT.Analytics.LogScreen("OutGame", "Store", "MusicDetail");
    }

    /// <summary>
    /// Clearing both flags means a later OnEnable reloads textures only if SetPopup or SetAvatar
    /// deferred them again. Stopping the preview here also resets the preview buttons to their play
    /// state.
    /// </summary>
    private void OnDisable()
    {
        m_bDelayedLoadTexture_MusicItemData = false;
        m_bDelayedLoadTexture_AvatarItemData = false;

        // 음악 미리 듣기 중지
        OnPausePreListening();
    }
    #endregion

    // 광고 사용 데이터 미리 작업
    void PreRequestAD()
    {
        if (m_cMusicItemData == null)
            return;

        switch (m_cMusicItemData.m_eGoodsBuyType)
        {
            case eGoodsBuyType.AD_GP:      // 광고->GP 구매
            case eGoodsBuyType.AD_CP:      // 광고->CP 구매
            case eGoodsBuyType.AD_CP_Package:   // 광고->CP구매, 패키지구매
            case eGoodsBuyType.Free:
                break;
            default:
                break;
        }
    }

    // 광고 사용 데이터 요청
    void HandleOnAdRequest(bool isAvailable)
    {
        if (!isAvailable)
        {
            ClosePopup();
        }
    }

    // 광고 사용 데이터 콜백
    void OnAdRequestCallback(bool isAvailable)
    {
    }

    // 초기화
    void Initialize()
    {
    }

    //////////////////////////////////////////////////////////////////////////
    // Set Method
    //////////////////////////////////////////////////////////////////////////
    #region Set Method
    /// <summary>
    /// 음악 팝업 초기화
    /// </summary>
    /// <param name="_cMusicItemData"></param>
    /// <param name="_onOK"></param>
    /// <param name="_onCancel"></param>
    /// <param name="_onExtend_1"></param>
    public override void SetPopup(
                                  ref TsMusicItemData _cMusicItemData
                                  , System.Action _onOK = null
                                  , System.Action _onCancel = null
                                  , System.Action _onExtend_1 = null)
    {
        // All labels, buttons and loads are set up between ActivateMine(false) and
        // ActivateMine(true). The texture loaders test activeInHierarchy, so whether they load now
        // or defer to OnEnable depends on the active state at this point.
        ActivateMine(false);

        // 음악 아이템 데이터
        m_cMusicItemData = _cMusicItemData;
        // OK 버튼 이벤트
        m_onOK = _onOK;
        // Cancel 버튼 이벤트
        m_onCancel = _onCancel;
        // 확장 1번 버튼 이벤트
        m_onExtend_1 = _onExtend_1;

        // 앨범 재킷 썸네일
        SetAlbumJacket(ref m_cMusicItemData);
        // 음악 제목
        SetTitle(m_cMusicItemData.m_strTitle);
        // 가수 이름
        SetMusician(m_cMusicItemData.m_strMusician);
        // 난이도
        SetDifficulty(ref m_cMusicItemData);
        // 음악 설명
        SetDescription(m_cMusicItemData.m_strDescription);
        // 버튼 타입 초기화
        SetButtonType(ref m_cMusicItemData);
        // 광고 버튼 타입 초기화
        SetButtonType_AD(ref m_cMusicItemData);

        // Each new SetPopup starts with the preview button in its play state, whatever state the
        // previous song left it in.
        ActivatePlayPreListening(true);

        // Runs after the music data is stored because CheckAvatar looks up the avatar by
        // m_cMusicItemData.m_iMusicIndex.
        CheckAvatar();

        ActivateMine(true);
    }

    /// <summary>
    /// 팝업 창 강제 새로 고침 처리(외부 호출용)
    /// </summary>
    void Refresh()
    {
        // Needs both the UserMusicTable and m_cMusicItemData to be present, because both are used
        // directly. Only songs already in the user table get m_eButtonType rewritten: Stream songs
        // become Downloaded whatever files exist; other load types become Download when no file
        // exists, otherwise Downloaded or Update from m_bNeedUpdate.
        UserMusicTable cUserMusicTable = SGT.Table.GetTable<UserMusicTable>();

        // 보유 하고 있을 때만
        if (cUserMusicTable.ContainsKey(m_cMusicItemData.m_iMusicIndex))
        {
            switch (m_cMusicItemData.m_eMusicLoadType)
            {
                case eMusicLoadType.Stream:
                    m_cMusicItemData.m_eButtonType = TsMusicItemData.eButtonType.Downloaded;
                    break;
                default:
                    {
                        if (!SGT.File.ExistsMusicAllType(ref m_cMusicItemData)) // 파일 없음
                        {
                            m_cMusicItemData.m_eButtonType = TsMusicItemData.eButtonType.Download;
                        }
                        else // 파일 있음
                        {
                            if (!m_cMusicItemData.m_bNeedUpdate)
                                m_cMusicItemData.m_eButtonType = TsMusicItemData.eButtonType.Downloaded;
                            else
                                m_cMusicItemData.m_eButtonType = TsMusicItemData.eButtonType.Update;
                        }

                    }
                    break;
            }
        }

        // SetButtonType does not read m_eButtonType. It recomputes the visible button from the
        // user table and the file state, so the value written above is kept only on the item data.
        SetButtonType(ref m_cMusicItemData);
        SetButtonType_AD(ref m_cMusicItemData);

        // 이벤트 발생
        if (OnRefreshEvent != null)
            OnRefreshEvent();
    }

    /// <summary>
    /// 앨범 재킷 이미지 세팅
    /// </summary>
    /// <param name="_cMusicItemData"></param>
    void SetAlbumJacket( ref TsMusicItemData _cMusicItemData )
    {
        // The size is reset to 180 before every load, and the widget stays hidden until
        // OnCompleteThumbnail assigns the texture and activates it.
        Debug.Assert(null != m_textureAlbum);

        // 260x260 이미지 사이즈 침범 방지(썸네일 이미지 사이즈에 따라 달라질 수 있다.)
        m_textureAlbum.width = 180;
        m_textureAlbum.height = 180;

        TsUtil.Activate(m_textureAlbum.gameObject, false);

        // 액티브 아닐때는 지연 로딩 저장후 return
        if (!gameObject.activeInHierarchy)
        {
            // OnEnable sees this flag and calls SetAlbumJacket again with m_cMusicItemData. The
            // callback clears the flag once a texture arrives.
            m_bDelayedLoadTexture_MusicItemData = true;
            return;
        }

        // 미리듣기 로딩의 경우 AssetBundle로 로딩
        if (eMusicLoadType.Stream == _cMusicItemData.m_eMusicLoadType)
        {
            // Stream items always load from the streaming-assets bundle, whatever the global load
            // type. For other items, Local_Resource also uses streaming assets, while
            // Local_AssetBundle and Server_AssetBundle use the forced local bundle. Any other load
            // type starts no load, and the album widget stays hidden.
            LoadAsyncTexture_StreamingAssetsAssetBundle(_cMusicItemData);
        }
        else
        {
            switch (SGT.Global.ResourceLoadType)
            {
                case eResourceLoadType.Local_Resource:
                    LoadAsyncTexture_StreamingAssetsAssetBundle(_cMusicItemData);
                    break;
                case eResourceLoadType.Local_AssetBundle:
                case eResourceLoadType.Server_AssetBundle:
                    LoadAsyncTexture_LocalAssetBundle(_cMusicItemData);
                    break;
            }
        }
    }

    void LoadAsyncTexture_StreamingAssetsAssetBundle(TsMusicItemData _cMusicItemData)
    {
        // The asset name and the bundle name both come from m_strThumbnail with the music/Image
        // asset type. The local-bundle loader below builds the same pair and differs only in where
        // it loads from.
        string assetName = TsPath.GetAssetName(eAssetBundleType.music, TsMusicAssetType.Image, _cMusicItemData.m_strThumbnail);
        string bundleName = TsPath.GetBundleName(eAssetBundleType.music, TsMusicAssetType.Image, _cMusicItemData.m_strThumbnail);

        SGT.Data.LoadAsync_AssetBundleByStreamingAssets<Texture>(bundleName, assetName, OnCompleteThumbnail);
    }

    void LoadAsyncTexture_LocalAssetBundle(TsMusicItemData _cMusicItemData)
    {
        string assetName = TsPath.GetAssetName(eAssetBundleType.music, TsMusicAssetType.Image, _cMusicItemData.m_strThumbnail);
        string bundleName = TsPath.GetBundleName(eAssetBundleType.music, TsMusicAssetType.Image, _cMusicItemData.m_strThumbnail);

        // Completion goes to the same OnCompleteThumbnail callback as the streaming-assets path,
        // so both sources end in identical widget handling.
        SGT.Data.LoadAsync_ForceLocalAssetBundle<Texture>(bundleName, assetName, OnCompleteThumbnail);
    }

    IEnumerator LoadAsyncTexture_Server(TsMusicItemData _cMusicItemData)
    {
        yield return StartCoroutine(TsMonoSingleton<TsAssetBundleManagerSGT>.Instance.Initialize_Server());

        string strAssetName = TsPath.GetAssetName(eAssetBundleType.music, TsMusicAssetType.Image, _cMusicItemData.m_strThumbnail);
        string strBundleName = TsPath.GetBundleName(eAssetBundleType.music, TsMusicAssetType.Image, _cMusicItemData.m_strThumbnail);

        SGT.Data.LoadAsync_ForceServerAssetBundle<Texture>(strBundleName, strAssetName, OnCompleteThumbnail);
    }

    void OnCompleteThumbnail(Texture _cTexture)
    {
        // The async load can return after the popup's widget is gone. In that case nothing is
        // assigned and the deferred flag is left as it was.
        if (null == m_textureAlbum)
            return;

        m_textureAlbum.mainTexture = _cTexture;

        TsUtil.Activate(m_textureAlbum.gameObject, true);

        // Clearing the flag here stops a later OnEnable from starting the same load again.
        m_bDelayedLoadTexture_MusicItemData = false;
    }

    /// <summary>
    /// 타이틀 설정
    /// 음악 제목
    /// </summary>
    /// <param name="_strTitle"></param>
    void SetTitle(string _strTitle)
    {
        Debug.Assert(null != m_labelTitle);

        // SetPopup passes m_strTitle straight through, so whatever text the item holds, an empty
        // string included, replaces the previous song's title.
        m_labelTitle.text = _strTitle;
    }

    /// <summary>
    /// 가수 이름
    /// </summary>
    /// <param name="_strMusician"></param>
    void SetMusician(string _strMusician)
    {
        Debug.Assert(null != m_labelMusician);

        m_labelMusician.text = _strMusician;
    }

    /// <summary>
    /// 디스크립션
    /// </summary>
    /// <param name="_strDescription"></param>
    void SetDescription(string _strDescription)
    {
        Debug.Assert(null != m_labelMusician);

        // Only the first description label is written. m_labelDecriptionDetail_02 keeps whatever
        // text it already has.
        m_labelDecriptionDetail_01.text = _strDescription;
    }

    /// <summary>
    /// 난이도 정보
    /// </summary>
    /// <param name="_cMusicItemData"></param>
    void SetDifficulty(ref TsMusicItemData _cMusicItemData)
    {
        Debug.Assert(null != m_labelDifficulty);

        // A null item returns early and leaves the previous song's difficulty text on the label.
        if (_cMusicItemData == null)
            return;

        // Each pair is printed as level, dot, user value, which joins the two numbers as text and
        // is not a decimal. For example, levels 3, 5 and 8 with user values 1, 2 and 0 give "3.1 /
        // 5.2 / 8.0". Extra songs append a fourth pair in the same form.
        string strDifficulty = string.Empty;

        if (false == _cMusicItemData.bIsExtra)
        {
            strDifficulty = string.Format("{0}.{1} / {2}.{3} / {4}.{5}"
                                        , _cMusicItemData.m_iDifficulty_1, _cMusicItemData.m_iUserDifficulty_1
                                        , _cMusicItemData.m_iDifficulty_2, _cMusicItemData.m_iUserDifficulty_2
                                        , _cMusicItemData.m_iDifficulty_3, _cMusicItemData.m_iUserDifficulty_3
                                    );
        }
        else
        {
            strDifficulty = string.Format("{0}.{1} / {2}.{3} / {4}.{5} / {6}.{7}"
                                        , _cMusicItemData.m_iDifficulty_1, _cMusicItemData.m_iUserDifficulty_1
                                        , _cMusicItemData.m_iDifficulty_2, _cMusicItemData.m_iUserDifficulty_2
                                        , _cMusicItemData.m_iDifficulty_3, _cMusicItemData.m_iUserDifficulty_3
                                        , _cMusicItemData.m_iDifficulty_4, _cMusicItemData.m_iUserDifficulty_4
                                    );
        }

        // Both branches overwrite the whole label, so switching between a normal song and an extra
        // song never leaves a stale fourth pair.
        m_labelDifficulty.text = strDifficulty;
    }

    /// <summary>
    /// 버튼 타입
    /// </summary>
    /// <param name="_cMusicItemData"></param>
    void SetButtonType(ref TsMusicItemData _cMusicItemData)
    {
        // 버튼 타입 - 무료
        TsUtil.Activate(m_goButtonFree, false);

        // 버튼 타입 - GP 구매
        TsUtil.Activate(m_goButtonBuy_GP, false);

        // 버튼 타입 - CP 구매
        TsUtil.Activate(m_goButtonBuy_CP, false);

        // 버튼 타입 - 앱인앱 구매
        TsUtil.Activate(m_goButtonBuy_IAP, false);

        // 버튼 타입 - 다운로드
        TsUtil.Activate(m_goButtonDownload, false);

        // 버튼 타입 - 다운로드 완료
        TsUtil.Activate(m_goButtonDownloaded, false);

        // 버튼 타입 - 업적
        TsUtil.Activate(m_goButtonAchievement, false);

        // 버튼 타입 - 플레이
        TsUtil.Activate(m_goButtonPlay, false);

        // 버튼 타입 - 업데이트
        TsUtil.Activate(m_goButtonUpdate, false);

        // All nine normal buttons were hidden above, so at most one ends up visible. The first
        // switch gives a default from the sale type alone. The second switch overrides it from the
        // user's record and files, but only when the user table exists; a null table leaves the
        // default in place.
        UserMusicTable cUserMusicTable = SGT.Table.GetTable<UserMusicTable>();
        TsMusicItemData.eButtonType eButtonType = TsMusicItemData.eButtonType.None;

        // 상점 구매 타입별로 버튼 타입 결정
        switch (_cMusicItemData.m_eGoodsBuyType)
        {
            // Package maps to Buy_CP here, but the Package branch below replaces that with None or
            // a file state whenever the user table exists. NotForSale has no later branch, so it
            // always ends with no button.
            case eGoodsBuyType.Free:
                eButtonType = TsMusicItemData.eButtonType.Free;
                break;
            case eGoodsBuyType.GP:
                eButtonType = TsMusicItemData.eButtonType.Buy_GP;
                break;
            case eGoodsBuyType.CP:          // CP 구매( 싱글로 구매할 수 있는 음악 )
            case eGoodsBuyType.Package:     // 패키지 구매
            case eGoodsBuyType.CP_Package:  // CP, 패키지 구매
                eButtonType = TsMusicItemData.eButtonType.Buy_CP;
                break;
            case eGoodsBuyType.AD_GP:
                eButtonType = TsMusicItemData.eButtonType.Buy_GP;
                break;
            case eGoodsBuyType.AD_CP:       // 광고 -> CP 구매
            case eGoodsBuyType.AD_CP_Package:   // 광고->CP구매, 패키지구매
                eButtonType = TsMusicItemData.eButtonType.Buy_CP;
                break;
            case eGoodsBuyType.NotForSale:
                eButtonType = TsMusicItemData.eButtonType.None;
                break;
        }

        // 서버 데이터 체크
        switch (_cMusicItemData.m_eGoodsBuyType)
        {
            case eGoodsBuyType.Free:
                {
                    // An owned Free song with no files shows the Free button again when m_bBuyAD
                    // is set, otherwise Download. With files present it shows Downloaded or
                    // Update. A Free song not in the table keeps Free.
                    if (cUserMusicTable != null)
                    {
                        if (cUserMusicTable.ContainsKey(_cMusicItemData.m_iMusicIndex))
                        {
                            // 가지고 있는데 파일이 없으면 광고 보고 받은 리워드인지 확인 후 무료 or 다운로드
                            if (!SGT.File.ExistsMusicAllType(ref m_cMusicItemData))
                            {
                                if (_cMusicItemData.m_bBuyAD)
                                    eButtonType = TsMusicItemData.eButtonType.Free;
                                else
                                    eButtonType = TsMusicItemData.eButtonType.Download;
                            }
                            else
                            {
                                if (!m_cMusicItemData.m_bNeedUpdate)
                                    eButtonType = TsMusicItemData.eButtonType.Downloaded;
                                else
                                    eButtonType = TsMusicItemData.eButtonType.Update;
                            }
                        }
                    }
                }
                break;
            case eGoodsBuyType.GP:
                {
                    if (cUserMusicTable != null)
                    {
                        // A GP song with a Limit record still shows Buy_GP, and so does a song
                        // with no record. Only an Infinite record leads to the file states. A
                        // Purchased or any other record falls through the default case and keeps
                        // the Buy_GP default from the first switch.
                        UserMusicData cUserMusicData = cUserMusicTable.GetUserMusicData(_cMusicItemData.m_iMusicIndex);
                        if (cUserMusicData != null)
                        {
                            switch (cUserMusicData.purchaseType)
                            {
                                case ePurchaseType.Limit:
                                    eButtonType = TsMusicItemData.eButtonType.Buy_GP;
                                    break;
                                case ePurchaseType.Infinite:
                                    if (!SGT.File.ExistsMusicAllType(ref m_cMusicItemData))
                                    {
                                        eButtonType = TsMusicItemData.eButtonType.Download;
                                    }
                                    else
                                    {
                                        if (!m_cMusicItemData.m_bNeedUpdate)
                                            eButtonType = TsMusicItemData.eButtonType.Downloaded;
                                        else
                                            eButtonType = TsMusicItemData.eButtonType.Update;
                                    }

                                    break;
                                default:
                                    break;
                            }
                        }
                        else
                        {
                            eButtonType = TsMusicItemData.eButtonType.Buy_GP;
                        }


                    }
                }
                break;
            case eGoodsBuyType.AD_GP:
                {
                    if (cUserMusicTable != null)
                    {
                        // AD_GP follows exactly the same rules as GP. For example, an Infinite
                        // record with files present and m_bNeedUpdate false yields Downloaded,
                        // which later shows m_goButtonPlay.
                        UserMusicData cUserMusicData = cUserMusicTable.GetUserMusicData(_cMusicItemData.m_iMusicIndex);
                        if (cUserMusicData != null)
                        {
                            switch (cUserMusicData.purchaseType)
                            {
                                case ePurchaseType.Limit:
                                    eButtonType = TsMusicItemData.eButtonType.Buy_GP;
                                    break;
                                case ePurchaseType.Infinite:
                                    if (!SGT.File.ExistsMusicAllType(ref m_cMusicItemData))
                                    {
                                        eButtonType = TsMusicItemData.eButtonType.Download;
                                    }
                                    else
                                    {
                                        if (!m_cMusicItemData.m_bNeedUpdate)
                                            eButtonType = TsMusicItemData.eButtonType.Downloaded;
                                        else
                                            eButtonType = TsMusicItemData.eButtonType.Update;
                                    }
                                    break;
                                default:
                                    break;
                            }

                        }
                        else
                        {
                            eButtonType = TsMusicItemData.eButtonType.Buy_GP;
                        }
                    }
                }
                break;
            case eGoodsBuyType.AD_CP:       // 광고 -> CP 구매
            case eGoodsBuyType.AD_CP_Package:   // 광고->CP구매, 패키지구매
                {
                    if (cUserMusicTable != null)
                    {
                        // For the AD CP types, Limit and Infinite records both still show Buy_CP.
                        // Only a Purchased record, the type ReqRegMusic_BuyCP requests, leads to
                        // Download, Downloaded or Update.
                        UserMusicData cUserMusicData = cUserMusicTable.GetUserMusicData(_cMusicItemData.m_iMusicIndex);
                        if (cUserMusicData != null)
                        {
                            switch (cUserMusicData.purchaseType)
                            {
                                case ePurchaseType.Limit:
                                case ePurchaseType.Infinite:
                                    eButtonType = TsMusicItemData.eButtonType.Buy_CP;
                                    break;
                                case ePurchaseType.Purchased:
                                    if (!SGT.File.ExistsMusicAllType(ref m_cMusicItemData))
                                    {
                                        eButtonType = TsMusicItemData.eButtonType.Download;
                                    }
                                    else
                                    {
                                        if (!m_cMusicItemData.m_bNeedUpdate)
                                            eButtonType = TsMusicItemData.eButtonType.Downloaded;
                                        else
                                            eButtonType = TsMusicItemData.eButtonType.Update;
                                    }
                                    break;
                                default:
                                    break;
                            }
                        }
                        else
                        {
                            eButtonType = TsMusicItemData.eButtonType.Buy_CP;
                        }
                    }
                }
                break;
            case eGoodsBuyType.CP:          // CP 구매( 싱글로 구매할 수 있는 음악 )
            case eGoodsBuyType.CP_Package:  // CP, 패키지 구매
                {
                    if (cUserMusicTable != null)
                    {
                        // Same rules as the AD CP branch: a missing record or a Limit or Infinite
                        // one shows Buy_CP, and Purchased moves on to the file check.
                        UserMusicData cUserMusicData = cUserMusicTable.GetUserMusicData(_cMusicItemData.m_iMusicIndex);
                        if (cUserMusicData != null)
                        {
                            switch (cUserMusicData.purchaseType)
                            {
                                case ePurchaseType.Limit:
                                case ePurchaseType.Infinite:
                                    eButtonType = TsMusicItemData.eButtonType.Buy_CP;
                                    break;
                                case ePurchaseType.Purchased:
                                    if (!SGT.File.ExistsMusicAllType(ref m_cMusicItemData))
                                    {
                                        eButtonType = TsMusicItemData.eButtonType.Download;
                                    }
                                    else
                                    {
                                        if (!m_cMusicItemData.m_bNeedUpdate)
                                            eButtonType = TsMusicItemData.eButtonType.Downloaded;
                                        else
                                            eButtonType = TsMusicItemData.eButtonType.Update;
                                    }
                                    break;
                                default:
                                    break;
                            }
                        }
                        else
                        {
                            eButtonType = TsMusicItemData.eButtonType.Buy_CP;
                        }
                    }
                }
                break;
            case eGoodsBuyType.Package:     // 패키지 구매
                {
                    if (cUserMusicTable != null)
                    {
                        // For a Package song, a record that is not Purchased gives None, and so
                        // does a missing record. Either way, no normal button is shown.
                        UserMusicData cUserMusicData = cUserMusicTable.GetUserMusicData(_cMusicItemData.m_iMusicIndex);
                        if (cUserMusicData != null)
                        {
                            // 패키지 구매한건 PURCHASED 만 있음
                            if (ePurchaseType.Purchased == cUserMusicData.purchaseType)
                            {
                                if (!SGT.File.ExistsMusicAllType(ref m_cMusicItemData))
                                {
                                    eButtonType = TsMusicItemData.eButtonType.Download;
                                }
                                else
                                {
                                    if (!m_cMusicItemData.m_bNeedUpdate)
                                        eButtonType = TsMusicItemData.eButtonType.Downloaded;
                                    else
                                        eButtonType = TsMusicItemData.eButtonType.Update;
                                }
                            }
                            else
                            {
                                // 데이터 있는데 구매 아님
                                eButtonType = TsMusicItemData.eButtonType.None;
                            }
                        }
                        else
                        {
                            // 가진게 없고 패키지는 구입 불가
                            eButtonType = TsMusicItemData.eButtonType.None;
                        }
                    }
                }
                break;
        }

        // 버튼 갱신
        switch (eButtonType)
        {
            case TsMusicItemData.eButtonType.Free:
                TsUtil.Activate(m_goButtonFree, true);
                break;
            case TsMusicItemData.eButtonType.Buy_GP:
                TsUtil.Activate(m_goButtonBuy_GP, true);
                // For example, m_fPrice 300 shows "300" and 1.5 shows "1.5". The decimal separator
                // follows the current culture's float formatting.
                m_labelBuyPrice_GP.text = string.Format("{0}", _cMusicItemData.m_fPrice);
                break;
            case TsMusicItemData.eButtonType.Buy_CP:
                TsUtil.Activate(m_goButtonBuy_CP, true);
                m_labelBuyPrice_CP.text = string.Format("{0}", _cMusicItemData.m_fPrice);
                break;
            case TsMusicItemData.eButtonType.Download:
                TsUtil.Activate(m_goButtonDownload, true);
                break;

            // Downloaded and Play both show m_goButtonPlay. None and any value not listed here
            // leave every normal button hidden.
            case TsMusicItemData.eButtonType.Downloaded:
                TsUtil.Activate(m_goButtonPlay, true);
                break;
            case TsMusicItemData.eButtonType.Play:
                TsUtil.Activate(m_goButtonPlay, true);
                break;
            case TsMusicItemData.eButtonType.Update:
                TsUtil.Activate(m_goButtonUpdate, true);
                break;
        }
    }

    /// <summary>
    /// 광고로 가능한지 판단하여 버튼 출력
    /// </summary>
    /// <param name="_cMusicItemData"></param>
    void SetButtonType_AD(ref TsMusicItemData _cMusicItemData)
    {
        // Every AD button is hidden first, so the rest of this method can show at most one of
        // them.
        TsUtil.Activate(m_goButton1DayFree, false);
        TsUtil.Activate(m_goButtonDownloaded_AD, false);
        TsUtil.Activate(m_goButtonPlay_AD, false);
        TsUtil.Activate(m_goButtonUpdate_AD, false);

        // bCheckAD becomes true only for the AD sale types and Free, when the user table exists
        // and the record is either missing or Limit. Infinite and Purchased records leave it
        // false, and no AD button is shown.
        bool bCheckAD = false;

        switch (_cMusicItemData.m_eGoodsBuyType)
        {
            case eGoodsBuyType.AD_GP:   // 광고->GP 구매
            case eGoodsBuyType.AD_CP:   // 광고->CP 구매
            case eGoodsBuyType.AD_CP_Package:   // 광고->CP구매, 패키지구매
            case eGoodsBuyType.Free:   // 무료
                {
                    // 유저에게 없는 상태인지 체크해야함
                    UserMusicTable cUserMusicTable = SGT.Table.GetTable<UserMusicTable>();
                    if (cUserMusicTable != null)
                    {
                        UserMusicData cUserMusicData = cUserMusicTable.GetUserMusicData(_cMusicItemData.m_iMusicIndex);
                        if (cUserMusicData != null)
                        {
                            switch (cUserMusicData.purchaseType)
                            {
                                // 1일 사용 중
                                case ePurchaseType.Limit:
                                    bCheckAD = true;
                                    break;
                            }
                        }
                        else
                        {
                            // 기간 만료 --> 다시 1일 사용 버튼 출력 가능
                            bCheckAD = true;
                        }
                    }
                }
                break;
            default:
                bCheckAD = false;
                break;
        }

        // 체크가 끝난 곡은 세팅한다.
        if(bCheckAD)
        {
            // The table is looked up again here. Limit with no files shows the one-day free
            // button; Limit with files shows Play_AD or Update_AD from m_bNeedUpdate. For example,
            // a Free song absent from the table shows m_goButton1DayFree here, while SetButtonType
            // also shows m_goButtonFree for the same song.
            UserMusicTable cUserMusicTable = SGT.Table.GetTable<UserMusicTable>();
            if (cUserMusicTable != null)
            {
                UserMusicData cUserMusicData = cUserMusicTable.GetUserMusicData(_cMusicItemData.m_iMusicIndex);
                if (cUserMusicData != null)
                {
                    switch (cUserMusicData.purchaseType)
                    {
                        // 사용 중
                        case ePurchaseType.Limit:
                            if (!SGT.File.ExistsMusicAllType(ref m_cMusicItemData))
                            {
                                TsUtil.Activate(m_goButton1DayFree, true);
                            }
                            else
                            {
                                if (!m_cMusicItemData.m_bNeedUpdate)
                                    TsUtil.Activate(m_goButtonPlay_AD, true);
                                else
                                    TsUtil.Activate(m_goButtonUpdate_AD, true);
                            }

                            break;
                        case ePurchaseType.Infinite:
                        case ePurchaseType.Purchased:
                            break;
                        default:
                            break;
                    }

                }
                else
                {
                    TsUtil.Activate(m_goButton1DayFree, true);
                }
            }
        }
    }
    #endregion


    //////////////////////////////////////////////////////////////////////////
    // 아바타 함수
    //////////////////////////////////////////////////////////////////////////
    #region AvatarSetting
    // 아바타 체크
    void CheckAvatar()
    {
        // 아바타 텍스쳐 미로딩 상태로 변경
        m_bDelayedLoadTexture_AvatarItemData = false;

        // 이미지 비활성화
        TsUtil.Activate(m_goAvatar, false);

        // 리스트 테이블 체크
        AvatarListTable cAvatarListTable = SGT.Table.GetTable<AvatarListTable>();
        // Every early return leaves m_goAvatar hidden and the deferred flag false, so OnEnable
        // will not try to load an avatar for this song.
        if (cAvatarListTable == null)
            return;

        // 음악 정보 체크
        if (m_cMusicItemData == null)
            return;

        // 해당 곡에 포함된 avatar Index를 가져온다.
        AvatarListData cAvatarListData = cAvatarListTable.GetMusicIncludeAvatarData(m_cMusicItemData.m_iMusicIndex);
        // A song with no linked avatar entry stops here, and the avatar area stays hidden.
        if (cAvatarListData == null)
            return;

        // 서버 데이터가 없을 경우 테이블의 정보만으로 데이터 설정(new)
        if (m_cAvatarItemData == null)
            m_cAvatarItemData = new TsAvatarItemData();

        // 데이터 세팅
        m_cAvatarItemData.SetData(cAvatarListData);
        // m_cAvatarItemData is the same object that OnEnable passes to SetAvatar when a load was
        // deferred, so the data set here is what a later reload uses.
        SetAvatar(ref m_cAvatarItemData);
    }

    void SetAvatar(ref TsAvatarItemData _cTsAvatarItemData)
    {
        Debug.Assert(null != m_textureAvatar);

        // The texture child is hidden before every load. OnCompleteAvatar shows it again once a
        // texture arrives.
        TsUtil.Activate(m_textureAvatar.gameObject, false);

        // 액티브 아닐때는 지연 로딩 저장후 return
        if (!gameObject.activeInHierarchy)
        {
            // The flag is set before the null check below, so a deferred call is replayed in
            // OnEnable even when the data is null.
            m_bDelayedLoadTexture_AvatarItemData = true;
            return;
        }

        if (_cTsAvatarItemData == null)
            return;

        // Default avatars load from Resources by index. Download avatars load from the local asset
        // bundle named through AvatarListTable. Any other download type starts no load, and the
        // avatar stays hidden.
        switch (_cTsAvatarItemData.downloadType)
        {
            case eDownloadType.Default:
                LoadAsyncTexture_Resource(_cTsAvatarItemData.iIndex);
                break;
            case eDownloadType.Download:
                LoadAsyncTexture_LocalAssetBundle(_cTsAvatarItemData.iIndex);
                break;
        }

        return;
    }

    void LoadAsyncTexture_Resource(int _iAvatarIndex)
    {
        // The resource path comes from the index alone. OnCompleteAvatar also uses this loader
        // with index 0 as its fallback.
        string avatarBaseName = TsPath.GetPathOfAvatarResourceName(_iAvatarIndex);

        SGT.Data.LoadAsync_ForceResources<Texture>(avatarBaseName, OnCompleteAvatar);
    }

    void LoadAsyncTexture_LocalAssetBundle(int _iAvatarIndex)
    {
        // AvatarListTable 에 아바타의 리소스명을 얻어오는 함수
        AvatarListTable cTable = SGT.Table.GetTable<AvatarListTable>();
        if (null == cTable)
            return;

        // The asset name comes from the table's resource name, and the bundle name is then derived
        // from that asset name. The album loaders instead derive both from the raw thumbnail name.
        string strAssetName = TsPath.GetAssetName(eAssetBundleType.avatar, TsMusicAssetType.None, cTable.GetAvatarResourceName(_iAvatarIndex));
        string strBundleName = TsPath.GetBundleName(eAssetBundleType.avatar, TsMusicAssetType.None, strAssetName);

        // A missing table returns before this call, so no callback fires and the avatar stays
        // hidden.
        SGT.Data.LoadAsync_ForceLocalAssetBundle<Texture>(strBundleName, strAssetName, OnCompleteAvatar);
    }

    void OnCompleteAvatar(Texture _cTexture)
    {
        // The load can finish after the widget is gone. Returning here skips both the fallback
        // logic and the flag reset.
        if (null == m_textureAvatar)
            return;

        // 텍스쳐가 없을 경우 index 0번으로 로딩
        if (null == _cTexture)
        {
            // Avatar 0 is tried once; if it fails too, no further load is issued.
            m_bLoadingDefaultAvatar = !m_bLoadingDefaultAvatar;
            // Trace: the first null flips the flag to true and requests avatar 0. A second null
            // flips it back to false, and nothing more is requested. A successful texture clears
            // it below, so the next failed load starts the fallback fresh.
            if (m_bLoadingDefaultAvatar)
                LoadAsyncTexture_Resource(0);
            return;
        }

        m_textureAvatar.mainTexture = _cTexture;
        m_bLoadingDefaultAvatar = false;

        // The parent object is shown only here, so an avatar area never appears without a loaded
        // texture.
        TsUtil.Activate(m_goAvatar, true);
        TsUtil.Activate(m_textureAvatar.gameObject, true);

        m_bDelayedLoadTexture_AvatarItemData = false;
    }
    #endregion


    //////////////////////////////////////////////////////////////////////////
    // 공통 버튼 처리 함수 (UIEvent가 아닌 곳에 넣을 것)
    //////////////////////////////////////////////////////////////////////////
    #region OutGamePopupManager_StoreMusic_Detail Event Methods
    void OnEventDownload(System.Action _onOK, System.Action _onCancel)
    {
        // 스트림 모드는 그냥 통과
        if (eMusicLoadType.Stream == m_cMusicItemData.m_eMusicLoadType)
        {
            // Stream songs skip the download popup, and _onOK runs at once, inside this call.
            // Other songs open the StoreMusic_Download popup, which receives the item data and
            // both callbacks.
            if (null != _onOK)
                _onOK();
            return;
        }

        SGT.UIOutGame.OpenPopup(TsUIOutGamePopupManager.eOutGamePopup.StoreMusic_Download, ref m_cMusicItemData, _onOK, _onCancel, null);
    }

    void OnComplete()
    {
        if (null != m_cMusicItemData)
        {
            // 유저 음악 테이블에서 NEW 표시 제거(또는 추가)
            MusicTable cMusicTable = SGT.Table.GetTable<MusicTable>();
            // The song's new-status mark is set, and the mirror field on the item data is updated
            // to match, before the tables are saved below.
            cMusicTable.ActivateMySongNewStatus(m_cMusicItemData.m_iMusicIndex, true);
            m_cMusicItemData.m_bMySongNewStatus = true;

            // 유저 음악 테이블에서 다운로드 표시 제거(또는 추가)
            UserMusicTable cUserMusicTable = SGT.Table.GetTable<UserMusicTable>();
            cUserMusicTable.RemarkDownloadIndex(m_cMusicItemData.m_iMusicIndex);
            // Setting m_bHasMusicFile before CheckNeedUpdate lets that check run against the state
            // after the download.
            m_cMusicItemData.m_bHasMusicFile = true;
            m_cMusicItemData.CheckNeedUpdate();

            // Play를 바로할 수 있도록 GlobalData에 MusicItemData에 갱신
            SGT.Global.MusicItemData = m_cMusicItemData;

#region 외부에 NEW제거 이벤트 전달
            // NEW 제거등록된 callback함수 삭제시 영향 있음!!!
            if (OnClickNewMusicEvent != null)
                OnClickNewMusicEvent(m_cMusicItemData.m_iMusicIndex);
#endregion
        }

        // 유저 서버 정보 업로드
        UploadInfoIfHasRenewal();

        // (새로)초기화
        Refresh();

        OnEvent_OK();
    }

    void OnComplete_Update()
    {
        if (null != m_cMusicItemData)
        {
            // Differs from OnComplete only in this first step, which unloads the item's local
            // asset bundle before the updated files are marked as present. The rest of the
            // sequence is identical.
            TsUtil.UnloadLocalAssetBundle(ref m_cMusicItemData);

            // 유저 음악 테이블에서 NEW 표시 제거(또는 추가)
            MusicTable cMusicTable = SGT.Table.GetTable<MusicTable>();
            cMusicTable.ActivateMySongNewStatus(m_cMusicItemData.m_iMusicIndex, true);
            m_cMusicItemData.m_bMySongNewStatus = true;

            // 유저 음악 테이블에서 다운로드 표시 제거(또는 추가)
            UserMusicTable cUserMusicTable = SGT.Table.GetTable<UserMusicTable>();
            cUserMusicTable.RemarkDownloadIndex(m_cMusicItemData.m_iMusicIndex);
            m_cMusicItemData.m_bHasMusicFile = true;
            m_cMusicItemData.CheckNeedUpdate();

            // Play를 바로할 수 있도록 GlobalData에 MusicItemData에 갱신
            SGT.Global.MusicItemData = m_cMusicItemData;

            #region 외부에 NEW제거 이벤트 전달
            // NEW 제거등록된 callback함수 삭제시 영향 있음!!!
            if (OnClickNewMusicEvent != null)
                OnClickNewMusicEvent(m_cMusicItemData.m_iMusicIndex);
            #endregion
        }

        // 유저 서버 정보 업로드
        UploadInfoIfHasRenewal();

        // (새로)초기화
        Refresh();

        OnEvent_OK();
    }

    /// <summary>
    /// OK 버튼이 있다는 전제로
    /// </summary>
    void OnEvent_OK()
    {
        // The callback is cleared after its first call, so it fires at most once per SetPopup even
        // when several completion paths each reach here.
        if (null != m_onOK)
        {
            m_onOK();

            // 2중 호출 방지
            m_onOK = null;
        }
    }

    /// <summary>
    /// Cancel 버튼이 있다는 전제로
    /// </summary>
    void OnEvent_Cancel()
    {
        // Cleared after its first call, like m_onOK. Every _Cancel handler below ends here.
        if (null != m_onCancel)
        {
            m_onCancel();

            // 2중 호출 방지
            m_onCancel = null;
        }
    }

    void OnEvent_Free()
    {
        if (m_cMusicItemData != null)
        {
            // Sends the ad registration request. The reply, or error code 12, continues in
            // OnEvent_RegAD.
            ReqRegMusic_RegAD( m_cMusicItemData.m_iMusicIndex );
        }
    }

    /// <summary>
    /// 광고 사용
    /// </summary>
    void OnEvent_RegAD()
    {
        // Records the ad use in local data, then goes through the download step. Its OK path runs
        // OnComplete, and its cancel path runs the stored Cancel callback.
        SGT.Data.BuyMusicForAD( m_cMusicItemData.m_iMusicIndex );

        // 광고 미리 요청
        PreRequestAD();

        OnEventDownload(OnEvent_Free_Ok, OnEvent_Free_Cancel);
    }

    void OnEvent_Free_Ok()
    {
        // Each _Ok handler ends in OnComplete, which redraws the popup and fires the stored OK
        // callback.
        OnComplete();
    }

    void OnEvent_Free_Cancel()
    {
        OnEvent_Cancel();
    }

    /// <summary>
    /// GP로 구매
    /// </summary>
    void OnEvent_Buy_GP()
    {
        #region GP 구매 처리
        // 구매하고 OnComplete 호출 필수!!
        ReqRegMusic_BuyGP(m_cMusicItemData.m_iMusicIndex);
        #endregion
    }

    /// <summary>
    /// Reached from the download popup started by OnRecv_BuyGP, after the GP purchase has already
    /// been stored.
    /// </summary>
    void OnEvent_Buy_GP_Ok()
    {
        OnComplete();
    }

    void OnEvent_Buy_GP_Cancel()
    {
        OnEvent_Cancel();
    }

    /// <summary>
    /// CP로 바로 결재
    ///  : 구매 후 곧바로 결제 되는 음악(IAP 1회 결제 비활성화)
    /// </summary>
    void OnEvent_Buy_CP()
    {
        #region 구매 처리
        // Opens a confirmation popup first. The purchase request is sent only when the user
        // confirms there.
        ReqRegMusic_BuyCP(m_cMusicItemData.m_iMusicIndex);
        #endregion
    }

    void OnEvent_Buy_IAP()
    {
        // The IAP button takes the same confirm-and-request path as the CP button.
        OnEvent_Buy_CP();
    }

    void OnEvent_Buy_CP_Ok()
    {
        OnComplete();
    }

    void OnEvent_Buy_CP_Cancel()
    {
        OnEvent_Cancel();
    }

    /// <summary>
    /// Needs enough free disk space for a NORMAL block size. When space is short, the user sees a
    /// message, the buttons are recomputed, and the stored OK callback still runs once even though
    /// nothing was downloaded.
    /// </summary>
    void OnEvent_Download()
    {
        // 디스크 용량 체크 여부
        if (SGT.File.IsAvailableDiskMemory(BLOCKSIZE_TYPE.NORMAL))
        {
            OnEventDownload(OnEvent_Download_Ok, OnEvent_Download_Cancel);
        }
        else
        {
            string strErrorSpaceMsg = TsUtil.GetSystemString(eSystemStringType.Store_Download_LowDiskCapacity);

            SGT.UIOutGame.OpenPopup(TsUIOutGamePopupManager.eOutGamePopup.Ok, strErrorSpaceMsg, () => { }, null, null);
            Refresh();
            OnEvent_OK();
        }
    }

    void OnEvent_Download_Ok()
    {
        OnComplete();
    }

    void OnEvent_Download_Cancel()
    {
        OnEvent_Cancel();
    }

    /// <summary>
    /// Same disk check as OnEvent_Download, but a completed download goes to OnComplete_Update,
    /// which unloads the old bundle first.
    /// </summary>
    void OnEvent_Update()
    {
        // 디스크 용량 체크 여부
        if (SGT.File.IsAvailableDiskMemory(BLOCKSIZE_TYPE.NORMAL))
        {
            OnEventDownload(OnEvent_Update_Ok, OnEvent_Update_Cancel);
        }
        else
        {
            string strErrorSpaceMsg = TsUtil.GetSystemString(eSystemStringType.Store_Download_LowDiskCapacity);

            SGT.UIOutGame.OpenPopup(TsUIOutGamePopupManager.eOutGamePopup.Ok, strErrorSpaceMsg, () => { }, null, null);
            Refresh();
            OnEvent_OK();
        }
    }

    void OnEvent_Update_Ok()
    {
        OnComplete_Update();
    }

    void OnEvent_Update_Cancel()
    {
        OnEvent_Cancel();
    }

    void OnEvent_Downloaded()
    {
    }

    void OnEvent_Play()
    {
        // With no item data, the popup stays where it is. Otherwise the current item goes to the
        // select-music flow.
        if (null == m_cMusicItemData)
            return;

        // 선곡으로 보낸다.
        SGT.UIOutGame.MoveStoreToSelectMusic(m_cMusicItemData);
    }
   
    void OnGoTQ()
    {
        // The same ID goes to the server log request and, as text, to the analytics event, so
        // changing it here keeps the two in step.
        int iCampaignAppID = 576;

		string strAppLink = "https://store.example/apps/details?id=com.example.game.rhythmq";

        TsUtil.OpenAppLink(strAppLink);

        // 로그전송
        ReqMoreGamesLog(iCampaignAppID);

        SGT.Analytics.LogEvent("OutGame", "MoreGame_Download", iCampaignAppID.ToString());
    }


    void OnGoTapSonicOrigin()
    {
        // As in OnGoTQ, one ID feeds both the server log and the analytics label.
        int iCampaignAppID = 642;

        string strAppLink = "https://store.example/apps/details?id=com.example.game.origin";

        TsUtil.OpenAppLink(strAppLink);

        // 로그전송
        ReqMoreGamesLog(iCampaignAppID);

        SGT.Analytics.LogEvent("OutGame", "MoreGame_Download", iCampaignAppID.ToString());
    }

    void ReqMoreGamesLog(int _iAppID)
    {
        // The request passes true as its last argument, shown by the trailing parameter name.
        SGT.API.ReqMoreGamesLog(
                                _iAppID
                                , OnRecvMoreGamesLog
                                , OnErrorMoreGamesLog
                                , true
                                ); // _bUseOpenPopup
    }

    void OnRecvMoreGamesLog(user.MoreGamesLogReturn data)
    {
    }

    void OnErrorMoreGamesLog(common.errorRetCode onError, bool _bUseOpenPopup)
    {
    }

    void OnEventOpenURL_Slot1()
    {
        // Slot 1 and slot 2 each map to one of the two app-link handlers above.
        OnGoTQ();
    }

    void OnEventOpenURL_Slot2()
    {
        OnGoTapSonicOrigin();
    }

    void OnEventOpenURL_Slot3()
    {
        Debug.Assert(!(null == m_cMusicItemData));
        TsUtil.OpenURL("https://social.example/musicgame.official");
    }

    void OnAddUserMusic(user.buyMusicReturn _buyMusicReturn)
    {
        // A response without music data changes nothing. Otherwise every returned song is added to
        // the local user table through BuyMusicForGP. OnRecv_BuyGP and OnRecv_BuyCP both call
        // this.
        if (_buyMusicReturn.Data == null || _buyMusicReturn.Data.Music == null)
            return;

        UserMusicTable cUserMusicTable = SGT.Table.GetTable<UserMusicTable>();

        foreach (KeyValuePair<int, user.musicData> keyValue in _buyMusicReturn.Data.Music)
        {
            cUserMusicTable.BuyMusicForGP(keyValue.Value.Music_idx);
        }
    }

    void OnRefreshUserGP(int _iGP)
    {
        UserInfoTable cUserInfoTable = SGT.Table.GetTable<UserInfoTable>();
        cUserInfoTable.SetUserGP(_iGP);
    }

    void OnUpdateUserGoods(user.buyMusicReturn _buyMusicReturn)
    {
        UserInfoTable cUserInfoTable = SGT.Table.GetTable<UserInfoTable>();
        // The whole purchase response is handed to the user info table, and is skipped when that
        // table is absent.
        if (cUserInfoTable != null)
            cUserInfoTable.UpdateServerData_BuyMusic(_buyMusicReturn);
    }

    /// <summary>
    /// NEW 업데이트
    /// 현재는 음악 구매에 대한거만 처리
    /// </summary>
    /// <param name="_buyMusicReturn"></param>
    void OnCheckNewStatus(user.buyMusicReturn _buyMusicReturn)
    {
        // 유저 음악 테이블에서 NEW 표시 제거(또는 추가)
        MusicTable cMusicTable = SGT.Table.GetTable<MusicTable>();

        // 상태 체크
        if (_buyMusicReturn.Data == null || _buyMusicReturn.Data.Music == null)
            return;

        // 상태변경
        UserMusicTable cUserMusicTable = SGT.Table.GetTable<UserMusicTable>();

        // Every song in the response gets its new-status mark set in MusicTable. A response with
        // no music data returns before any change.
        foreach (KeyValuePair<int, user.musicData> keyValue in _buyMusicReturn.Data.Music)
        {
            cMusicTable.ActivateMySongNewStatus(keyValue.Value.Music_idx, true);
        }
    }

    /// <summary>
    /// 사용자 데이터가 변경되어 있으면 서버에 저장한다.
    /// </summary>
    void UploadInfoIfHasRenewal()
    {
        // Uploads only what SGT.Data treats as renewed. Each completion path calls this after its
        // table changes.
        SGT.Data.UploadInfoIfHasRenewal();
    }
    #endregion


    //////////////////////////////////////////////////////////////////////////
    // OutGamePopupManager_StoreMusic_Detail 서버 통신용 함수
    //////////////////////////////////////////////////////////////////////////
    #region Server Method
    void ReqRegMusic_RegAD(int _iMusicIndex)
    {
        // The waiting indicator turned on here is turned off first in both the reply and the error
        // handler. The request asks for a Limit record, the purchase type SetButtonType_AD checks
        // for its AD buttons.
        SGT.UIMain.ActivateWaiting(true);
        SGT.API.ReqBuyMusic(eBuyType.RegMusic, _iMusicIndex, ePurchaseType.Limit
                            , OnRecv_RegAD
                            , OnError_RegAD
                            , true); // _bUseOpenPopup
    }

    void OnRecv_RegAD(user.buyMusicReturn data)
    {
        SGT.UIMain.ActivateWaiting(false);
        OnEvent_RegAD();
    }

    void OnError_RegAD(common.errorRetCode _errorRetCode, bool _bUseOpenPopup)
    {
        SGT.UIMain.ActivateWaiting(false);

        // Code 12 takes the same path as a successful reply. Every other code goes to the shared
        // error handler, which receives the popup flag.
        if (12 == _errorRetCode.Code) // 이미 구매한 곡
        {
            OnEvent_RegAD();
        }		
        else
        {
            SGT.UIMain.OnErrorCommon(_errorRetCode, _bUseOpenPopup);
        }
    }

    void ReqRegMusic_BuyGP(int _iMusicIndex)
    {
        SGT.UIMain.ActivateWaiting(true);
        // Asks for an Infinite record, the purchase type the GP branches of SetButtonType treat as
        // owned.
        SGT.API.ReqBuyMusic(eBuyType.Single, _iMusicIndex, ePurchaseType.Infinite
                            , OnRecv_BuyGP
                            , OnError_BuyGP
                            , true); // _bUseOpenPopup
    }

    void OnRecv_BuyGP(user.buyMusicReturn data)
    {
        SGT.UIMain.ActivateWaiting(false);

        // The local tables are updated before the download step, so Refresh later sees the song as
        // bought. Subscribers get OnClickNewMusicEvent here and again from OnComplete once the
        // download finishes.
        OnAddUserMusic(data);
        OnUpdateUserGoods(data);
        OnCheckNewStatus(data);

#region 외부에 NEW제거 이벤트 전달
        // NEW 제거등록된 callback함수 삭제시 영향 있음!!!
        if (OnClickNewMusicEvent != null && m_cMusicItemData != null)
            OnClickNewMusicEvent(m_cMusicItemData.m_iMusicIndex);
#endregion

        // 유저 서버 정보 업로드
        UploadInfoIfHasRenewal();

        // Goes straight to the download step without the disk check that OnEvent_Download
        // performs.
        OnEventDownload(OnEvent_Buy_GP_Ok, OnEvent_Buy_GP_Cancel);
    }

    void OnError_BuyGP(common.errorRetCode _errorRetCode, bool _bUseOpenPopup)
    {
        SGT.UIMain.ActivateWaiting(false);

        // The indicator is turned off before the shared error handler runs, so any popup it opens
        // is not covered by the waiting screen.
        SGT.UIMain.OnErrorCommon(_errorRetCode, _bUseOpenPopup);
    }

    void ReqRegMusic_BuyCP(int _iMusicIndex)
    {
        // The request is built inside the confirm callback, so the waiting indicator appears only
        // after the user agrees. The cancel callback does nothing.
        SGT.UIOutGame.OpenPopup(TsUIOutGamePopupManager.eOutGamePopup.OkCancel_Store
            , TsUtil.GetSystemString(eSystemStringType.Store_5000025)
            , () =>
            {
                SGT.UIMain.ActivateWaiting(true);
                // Asks for a Purchased record, the purchase type the CP and Package branches of
                // SetButtonType treat as owned.
                SGT.API.ReqBuyMusic(eBuyType.Single, _iMusicIndex, ePurchaseType.Purchased
                                    , OnRecv_BuyCP
                                    , OnError_BuyCP
                                    , true); // _bUseOpenPopup
            }
            , () =>
            {
            }
            , null);
    }

    void OnRecv_BuyCP(user.buyMusicReturn data)
    {
        SGT.UIMain.ActivateWaiting(false);

        OnAddUserMusic(data);
        OnUpdateUserGoods(data);
        OnCheckNewStatus(data);

#region 외부에 NEW제거 이벤트 전달
        // NEW 제거등록된 callback함수 삭제시 영향 있음!!!
        if (OnClickNewMusicEvent != null && m_cMusicItemData != null)
            OnClickNewMusicEvent(m_cMusicItemData.m_iMusicIndex);
#endregion

        // 유저 서버 정보 업로드
        UploadInfoIfHasRenewal();

        UserMusicTable cUserMusicTable = SGT.Table.GetTable<UserMusicTable>();
        if (cUserMusicTable != null)
        {
            // Every song in the response is also registered through RegMusicForIAP. Each
            // enumerator entry's value is cast to the same musicData type that OnAddUserMusic
            // reads.
            System.Collections.IDictionaryEnumerator enumerator = data.Data.Music.GetEnumerator ();
			while (enumerator.MoveNext())
			{
				user.musicData cMusicData = (user.musicData)enumerator.Value;
                cUserMusicTable.RegMusicForIAP(cMusicData.Music_idx);
            }

            // 구매가 확인되면 다운로드 로직을 실행할 것
            OnEvent_Download();
        }
    }

    void OnError_BuyCP(common.errorRetCode _errorRetCode, bool _bUseOpenPopup)
    {
        // 취소처리에서만 재구매 팝업 처리
        if (_errorRetCode.Code == 11)
        {
            // Only code 11 offers a retry popup, whose confirm button calls OnUIEventExtend_1.
            // Other codes show the server's message in a single-button popup.
            SGT.UIOutGame.OpenPopup(TsUIOutGamePopupManager.eOutGamePopup.CancelPurchase_Store
                , _errorRetCode.Errmsg
                , () => {
                    OnUIEventExtend_1();
                }
                , () => {
                }
                , null);
        }
        else
        {
            SGT.UIOutGame.OpenPopup(TsUIOutGamePopupManager.eOutGamePopup.Ok_Store, _errorRetCode.Errmsg, null, null, null);
        }
        // Here the waiting indicator is turned off after the popup is opened, not before as in the
        // other error handlers.
        SGT.UIMain.ActivateWaiting(false);
    }

    void ReqCheckBuyProduct(string _strProductID)
    {
        SGT.UIMain.ActivateWaiting(true);
        // The reply decides the path: a product the user does not own goes to the store purchase
        // flow, and an owned one is registered locally.
        SGT.API.ReqCheckBuyProduct(
                                    _strProductID
                                    , OnRecv_CheckBuyProduct
                                    , OnError_CheckBuyProduct
                                    , true
                                    ); // _bUseOpenPopup
    }

    void OnRecv_CheckBuyProduct(user.checkBuyProductReturn data)
    {
        SGT.UIMain.ActivateWaiting(false);
        // Zero means not owned, so the store purchase runs with the item's m_strIAPID. Any other
        // value shows a notice whose OK and cancel both register the song locally.
        if (data.Data.Is_owner == 0)
        {
            // 스토어 연동 구매 프로세스 진행
            PurchaseMusic(m_cMusicItemData.m_strIAPID);
        }
        else
        {
            string strStoreNotify = TsUtil.GetSystemString(eSystemStringType.Store_Already_Purchased_Items);

            // 클라이언트 유저 테이블에 저장
            SGT.UIOutGame.OpenPopup(TsUIOutGamePopupManager.eOutGamePopup.Ok_Store, strStoreNotify, OnPurhased_Local, OnPurhased_Local, null);
        }
    }

    void OnError_CheckBuyProduct(common.errorRetCode _errorRetCode, bool _bUseOpenPopup)
    {
        SGT.UIMain.ActivateWaiting(false);

        SGT.UIMain.OnErrorCommon(_errorRetCode, _bUseOpenPopup);
    }

    /// <summary>
    /// 스토어 연동 구매 프로세스 진행
    /// </summary>
    /// <param name="_strStoreInAppId">스토어에 등록한 구매 항목의 ID</param>
    void PurchaseMusic( string _strStoreInAppId )
    {
        SGT.UIMain.ActivateWaiting( true );

        // The waiting indicator stays on until OnIAPResult is called with the store result.
        TsMonoSingleton<TsPPIAPManager>.Instance.PurchaseMusic(_strStoreInAppId, OnIAPResult, m_cMusicItemData);
    }

    /// <summary>
    /// 스토어 연동 구매에 대한 처리 완료
    /// </summary>
    /// <param name="resultStatus">구매 성공 여부 결과</param>
    /// <param name="productId">구매한 상품 ID</param>
    void OnIAPResult( TsPurchaseResult resultStatus, string productId )
    {
        SGT.UIMain.ActivateWaiting( false );

        Debug.LogFormat("#iap IAP Result: productId({0}), resultStatus({1}) ", productId, resultStatus);

        // Only EffectuateSucceeded counts as success. Every other result shows the purchase-failed
        // message and leaves the tables unchanged.
        bool bIsPurchaseSucceed = resultStatus == TsPurchaseResult.EffectuateSucceeded ? true : false;

        if (bIsPurchaseSucceed)
        {
            OnPurchased();
        }
        else
        {
            string strStoreNotify = TsUtil.GetSystemString(eSystemStringType.Store_Purchase_Failed);

            SGT.UIOutGame.OpenPopup(TsUIOutGamePopupManager.eOutGamePopup.Ok, strStoreNotify, null, null, null);
        }
    }

    void OnPurchased()
    {
        UserMusicTable cUserMusicTable = SGT.Table.GetTable<UserMusicTable>();
        if (cUserMusicTable != null)
        {
            // Registers the value SGT.API.UserPurchaseReturn holds at this moment, then starts the
            // download flow with its disk check.
            cUserMusicTable.RegMusicForIAP(SGT.API.UserPurchaseReturn);

            // 구매가 확인되면 다운로드 로직을 실행할 것
            OnEvent_Download();
        }
    }

    void OnPurhased_Local()
    {
        // With no item data, this returns without touching the table.
        if (m_cMusicItemData == null)
            return;

        UserMusicTable cUserMusicTable = SGT.Table.GetTable<UserMusicTable>();
        if (cUserMusicTable != null)
        {
            // 클라이언트에서 구매하기를 누른것은 그 결과와 상관 없이 저장 해놓아야, 재시도도 가능하게 된다.
            cUserMusicTable.RegMusicForIAP(m_cMusicItemData.m_iMusicIndex);

            // 구매가 확인되면 다운로드 로직을 실행할 것
            OnEvent_Download();
        }
    }
    #endregion

    #region Preview Listening


    /// <summary>
    /// 프리리스닝 플레이
    /// </summary>
    void OnPlayPreListening()
    {
        // The preview plays only when the sound manager singleton exists, but the buttons switch
        // to the pause state either way.
        if (TsMonoSingleton<SoundManagerSGT>.Exists)
            SGT.Sound.PlayPreListening(m_cMusicItemData);

        ActivatePlayPreListening(false);
    }

    /// <summary>
    /// 프리리스닝 정지
    /// </summary>
    void OnPausePreListening()
    {
        // OnDisable also calls this, so leaving the popup always stops the preview when a sound
        // manager exists.
        if (TsMonoSingleton<SoundManagerSGT>.Exists)
            SGT.Sound.StopPreListening();

        ActivatePlayPreListening(true);
    }

    void ActivatePlayPreListening(bool _bActive)
    {
        TsUtil.Activate(m_goButton_PlayPreListening, _bActive);
        // Both buttons are always set, so exactly one of them is visible after each call.
        TsUtil.Activate(m_goButton_PausePreListening, false == _bActive);
    }

    #endregion


    //////////////////////////////////////////////////////////////////////////
    // UI 이벤트 함수
    //////////////////////////////////////////////////////////////////////////
    #region UI Event Methods
    // 무료
    public void OnUIEvent_Free()
    {
        // The public UI entry points each log their own name and then call the matching private
        // handler.
        Debug.Log("OnUIEvent_Free()");
        OnEvent_Free();
    }

    // GP 구매
    public void OnUIEvent_Buy_GP()
    {
        Debug.Log("OnUIEvent_Buy_GP()");
        OnEvent_Buy_GP();
    }

    // CP 구매
    public void OnUIEvent_Buy_CP()
    {
        Debug.Log("OnUIEvent_Buy_CP()");
        OnEvent_Buy_CP();
    }

    // IAP 구매
    public void OnUIEvent_Buy_IAP()
    {
        Debug.Log("OnUIEvent_Buy_IAP()");
        OnEvent_Buy_IAP();
    }

    // 다운로드
    public void OnUIEvent_Download()
    {
        Debug.Log("OnUIEvent_Download()");
        OnEvent_Download();
    }

    // 다운로드 완료
    public void OnUIEvent_Downloaded()
    {
        Debug.Log("OnUIEvent_Downloaded()");
        // The downloaded button goes to OnEvent_Downloaded, which has no body here.
        OnEvent_Downloaded();
    }

    // 플레이 : 선곡화면으로 넘어가기
    public void OnUIEvent_Play()
    {
        Debug.Log("OnUIEvent_Play()");
        OnEvent_Play();
    }


    // 업데이트
    public void OnUIEvent_Update()
    {
        Debug.Log("OnUIEvent_Update()");
        OnEvent_Update();
    }

    // 업데이트(광고)
    public void OnUIEvent_Update_AD()
    {
        Debug.Log("OnUIEvent_Update_AD()");
        // The AD update button shares OnEvent_Update with the normal update button, including its
        // disk-space check.
        OnEvent_Update();
    }

    // 외부 URL 오픈
    public void OnUIEventOpenURL_Slot1()
    {
        Debug.Log("OnUIEventOpenURL_Slot1()");
        OnEventOpenURL_Slot1();
    }

    public void OnUIEventOpenURL_Slot2()
    {
        Debug.Log("OnUIEventOpenURL_Slot2()");
        OnEventOpenURL_Slot2();
    }

    public void OnUIEventOpenURL_Slot3()
    {
        Debug.Log("OnUIEventOpenURL_Slot3()");
        // Slot 3 opens a fixed address, unlike slots 1 and 2, which also send the click log.
        OnEventOpenURL_Slot3();
    }


    // 프리리스닝 플레이
    public void OnUIEventPlayPreListening()
    {
        Debug.Log("OnUIEventPlayPreListening()");
        OnPlayPreListening();
    }

    // 프리리스닝 일시정지
    public void OnUIEventPausePreListening()
    {
        Debug.Log("OnUIEventPausePreListening()");
        // Pausing calls the same stop routine that OnDisable uses.
        OnPausePreListening();
    }
    #endregion
}
