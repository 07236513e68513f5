//-----------------------------------------------------------
// TsUITourPopupManager_SelectMusic.cs
//-----------------------------------------------------------
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

using common;

/// <summary>
/// Popup for one track in tour mode. SetPopup fills the title, musician, levels, locks and album
/// art, picks a difficulty and starts a preview. The owner also feeds SetPlayCount, SetMyRankInfo
/// and UpdateTick. Tapping tour play asks the server first. On success the play path stores the
/// difficulty, calls the OK callback and hands the track to the tour manager.
/// </summary>
public class TsUITourPopupManager_SelectMusic : TsUIOutGamePopupManager_Base
{
    //-----------------------------------------------------------
    // Public
    //-----------------------------------------------------------
    #region Public
    public delegate void OnClickNewMusicDelegate();
    /// <summary>
    /// Raised in OnRecv_BuyGP after the purchase result is applied and before the popup refreshes.
    /// Being static, handlers stay attached across popup instances until they are removed.
    /// </summary>
    public static event OnClickNewMusicDelegate OnClickNewMusicEvent;
    #endregion

    //-----------------------------------------------------------
    // Private
    //-----------------------------------------------------------
    #region Private
    [SerializeField]
    UIMyTourInfo m_myDailyTourInfo;
    
    [SerializeField]
    UILabel m_remainTime;

    [SerializeField]
    GameObject m_goButton_TourPlay  = null;
    
    [SerializeField]
    UIButton m_btn_TourPlay         = null;
    
    [SerializeField]
    GameObject m_goLabel_TourPlay    = null;

    /// <summary>
    /// Difficulty chosen by the OnEvent_Select_* handlers. It is written into the track data before
    /// m_onOK runs and is cast to the ranking type for the ranking popup.
    /// </summary>
    eDifficulty m_eDifficult = eDifficulty.BASIC;
    /// <summary>
    /// Last note speed applied by SetNoteSpeed, which keeps it within 1.0 to 3.0.
    /// </summary>
    float       m_fNoteSpeed = 1.0f;
    #endregion

    //-----------------------------------------------------------
    // Public
    //-----------------------------------------------------------
    #region Public
    public UITexture    m_textureAlbum              = null;

    public UILabel      m_labelTitle                = null;
    public UILabel      m_labelMusician             = null;
    public UILabel      m_labelLevel                = null;

    public UILabel      m_labelLevel_Basic_Background   = null;
    public UILabel      m_labelLevel_Basic_Checkmark    = null;
    public UILabel      m_labelLevel_Pro_Background     = null;
    public UILabel      m_labelLevel_Pro_Checkmark      = null;
    public UILabel      m_labelLevel_Legend_Background  = null;
    public UILabel      m_labelLevel_Legend_Checkmark   = null;
    public UILabel      m_labelLevel_Extra_Background   = null;
    public UILabel      m_labelLevel_Extra_Checkmark    = null;
    
    public GameObject   m_goNotice_Normal           = null;
    public GameObject   m_goNotice_Locked           = null;
    
    public UIToggle     m_toggleBasic               = null;
    public UIToggle     m_togglePro                 = null;
    public UIToggle     m_toggleLegend              = null;
    public UIToggle     m_toggleExtra               = null;
    
    [SerializeField]
    GameObject          m_goBasicLock;
    
    [SerializeField]
    GameObject          m_goProLock;

    [SerializeField]
    GameObject          m_goLegendLock;

    [SerializeField]
    GameObject          m_goExtraLock;

    [SerializeField]
    GameObject          m_goExtraNotExist;

    public GameObject   m_goButton_NoteSpeed        = null;
    public UILabel      m_labelNoteSpeed            = null;
    public GameObject   m_goButton_Play             = null;
    public GameObject   m_goButton_Play_AD          = null;
    public GameObject   m_goADFree_AD_Active        = null;
    public GameObject   m_goADFree_AD_Inactive      = null;
    public GameObject   m_goButton_BuyGP            = null;
    public UILabel      m_labelPriceGP              = null;
    public GameObject   m_goButton_BuyIAP           = null;
    public UILabel      m_labelPriceIAP             = null;
    public GameObject   m_goButton_Free             = null;
    public GameObject   m_goButton_Update           = null;
    public GameObject   m_goButton_Update_AD        = null;
    public UIToggle     m_toggleMirror              = null;

    // Pro
    public GameObject   m_goTooltip_Pro                 = null;
    public TsUITweenPingPongAlpha m_cTsUITweenPingPongAlpha_Tootip_Pro  = null;

    // Legend
    public GameObject   m_goTooltip_Legend              = null;
    public TsUITweenPingPongAlpha m_cTsUITweenPingPongAlpha_Tootip_Legend = null;

    public GameObject   m_goTooltip_Extra               = null;
    public TsUITweenPingPongAlpha m_cTsUITweenPingPongAlpha_Tootip_Extra = null;
    #endregion

    //-----------------------------------------------------------
    // private
    //-----------------------------------------------------------
    private TsMusicItemData m_cMusicItemData            = null;

    /// <summary>
    /// Album size used as the tween start. Initialize overwrites this 180 with the texture's width
    /// on each enable, and TweenPlay snaps back to it before enlarging.
    /// </summary>
    private int             m_iOriginalAlbumSize        = 180;
    
    /// <summary>
    /// Width and height that TweenPlay grows the album texture to over 0.2 seconds.
    /// </summary>
    public int              m_iTweenAlbumSize           = 220;

    /// <summary>
    /// Set when SetThumbnail runs while the popup is inactive, so that OnEnable retries the load.
    /// Cleared when a texture arrives and on disable.
    /// </summary>
    bool m_bDelayedLoadTexture                  = false;
    /// <summary>
    /// Set once play starts so that OnDisable leaves the main BGM faded out. Initialize clears it
    /// on every enable.
    /// </summary>
    bool m_bIgnorePlayMainBGM                   = false;
    bool m_bPreventDoubleClick                  = false;
    int m_musicIndex                            = -1;
    /// <summary>
    /// Per-difficulty play counts from SetPlayCount. SetDifficult enables the tour play button only
    /// when the selected difficulty's count is zero.
    /// </summary>
    int m_playCountBasic = 0;
    int m_playCountPro = 0;
    int m_playCountLegend = 0;
    int m_playCountExtra = 0;
    /// <summary>
    /// Difficulty last settled by SetDifficult and sent with the tour play request. It equals
    /// m_eDifficult whenever SetDifficult lands on one of the four difficulties.
    /// </summary>
    eDifficulty m_eDifficulty;
    /// <summary>
    /// Open difficulties of the current track. SetPopup fills it in the order EXTRA, LEGEND, PRO,
    /// BASIC, and SetDifficult's fallback search depends on that order. Stays empty for non-tour
    /// data.
    /// </summary>
    List<eDifficulty> m_listActiveDifficulty = new List<eDifficulty>();

    
    #region on/off
    /// <summary>
    /// Runs on every activation. A thumbnail requested while the popup was inactive is loaded here
    /// from the track data kept by SetPopup.
    /// </summary>
    void OnEnable()
    {
        Initialize();

        if (m_bDelayedLoadTexture)
        {
            SetThumbnail(m_cMusicItemData);
        }

        SGT.Analytics.LogScreen( "ChampionsTour", "SelectMusic");
    }

    void OnDisable()
    {
        // Stops the notice and album-tween coroutines by name so they don't carry on after the
        // popup closes.
        StopCoroutine("DoNotice");
        StopCoroutine("TweenPlay");

        // A pending deferred load is dropped here. It is only retried if SetThumbnail is called
        // again while the popup is inactive.
        m_bDelayedLoadTexture = false;

        if (TsMonoSingleton<SoundManagerSGT>.Exists)
        {
            // Restores the main BGM that SetPopup faded out, unless a play is starting. The
            // preview track is stopped either way.
            if (!m_bIgnorePlayMainBGM)
            {
                SGT.Sound.FadeInVolume_MainBGM();
            }
            SGT.Sound.StopPreListening();
        }
    }
    #endregion

    //-----------------------------------------------------------
    // Initialize.
    //-----------------------------------------------------------
    void Initialize()
    {
        // Captures the album width on each enable so that TweenPlay can reset the texture to it.
        m_iOriginalAlbumSize        = m_textureAlbum.width;

        m_bIgnorePlayMainBGM        = false;

        SGT.Global.InitPreventDoubleClick();
    }

    //-----------------------------------------------------------
    // Refresh.
    //-----------------------------------------------------------
    void Refresh()
    {
        // Redraws tooltips, thumbnail and buttons after a purchase or download changes the track's
        // state, then calls Refresh_MySong on the out-game UI.
        InitTooltip();
        SetThumbnail(m_cMusicItemData);
        SetButton(m_cMusicItemData);
        SetButton_AD(m_cMusicItemData);
        SGT.UIOutGame.Refresh_MySong();
    }

    //-----------------------------------------------------------
    // SetPopup.
    //-----------------------------------------------------------
    public override void SetPopup(ref TsMusicItemData _cMusicItemData, System.Action _onOK = null, System.Action _onCancel = null, System.Action _onExtend_1 = null)
    {
        // Entry point. It switches the global play mode to tour single play, stores the track and
        // callbacks, fills the labels and locks, then chooses the difficulty. The order matters:
        // m_cMusicItemData must be set before SetLevel, SetNoteSpeed and SetDifficult read it, and
        // m_listActiveDifficulty must be built before SetDifficult searches it.
        SGT.Global.InGameBridge.MODE = InGameBridgeData.ePlayMode.TOUR;
        PLAYER_DATA.isMultiMode = false;
        PLAYER_DATA.isSingleRetryGame = false;

        SetMirror();
        InitTooltip();

        m_cMusicItemData            = _cMusicItemData;
        m_onOK                      = _onOK;
        m_onCancel                  = _onCancel;
        m_onExtend_1                = _onExtend_1;

        SetThumbnail(m_cMusicItemData);

        SetTitle(m_cMusicItemData.m_strTitle);
        SetMusician(m_cMusicItemData.m_strMusician);
        SetLevel(m_cMusicItemData);

        ActiveNoticeNormal();

        // Only tour track data carries open flags. Any other TsMusicItemData leaves every
        // difficulty locked and the active list empty, so SetDifficult keeps the global difficulty
        // as it is.
        TsMusicItemData_Tour music = null;
        if( m_cMusicItemData is TsMusicItemData_Tour ) {
            music = (TsMusicItemData_Tour)m_cMusicItemData;
        }
        Open_Basic( music != null ? music.m_openBasic : false);
        Open_Pro( music != null ? music.m_openPro : false );
        Open_Legend( music != null ? music.m_openLegend : false );
        // Extra needs both its open flag and bIsExtra to be selectable. Without bIsExtra the
        // not-exist marker shows instead of the lock.
        Open_Extra( music != null ? music.m_openExtra : false, music != null ? music.bIsExtra : false );

        // Cleared on each call so a popup reused for another track starts from that track's open
        // set.
        m_listActiveDifficulty.Clear();
        if( music != null )
        {
            if( music.m_openExtra && music.bIsExtra ) { m_listActiveDifficulty.Add( eDifficulty.EXTRA ); }
            if( music.m_openLegend ) { m_listActiveDifficulty.Add( eDifficulty.LEGEND ); }
            if( music.m_openPro ) { m_listActiveDifficulty.Add( eDifficulty.PRO ); }
            if( music.m_openBasic ) { m_listActiveDifficulty.Add( eDifficulty.BASIC ); }
        }

        // default
        SetDifficult(SGT.Global.Difficulty);
        // Restores the last global note speed. SetNoteSpeed wraps it into range and copies it into
        // the track data.
        SetNoteSpeed(SGT.Global.NoteSpeed);

        SetButton(m_cMusicItemData);
        SetButton_AD(m_cMusicItemData);

        ActivateMine(true);

        if (TsMonoSingleton<SoundManagerSGT>.Exists)
        {
            // The main BGM is faded out while the track preview plays, and OnDisable fades it back
            // in.
            SGT.Sound.FadeOutVolume_MainBGM();
            SGT.Sound.PlayPreListening(m_cMusicItemData, true);
        }
    }

    //-----------------------------------------------------------
    // ExtraPattern.
    //-----------------------------------------------------------
    void SetExtraPattern(TsMusicItemData _cMusicItemData)
    {
        // Without an extra pattern, the three remaining toggles and locks shift right by 122 units
        // and the extra toggle and lock are hidden. With one, they sit at x 0 and extra shows.
        // Medal slot 3 is shown only for tracks that have extra.
        int nX = 0;
        if (!_cMusicItemData.bIsExtra)
        {
            nX = 122;
        }

        m_toggleBasic.transform.localPosition       = new Vector3(nX, 0.0f, 0.0f);
        m_togglePro.transform.localPosition         = new Vector3(nX, 0.0f, 0.0f);
        m_toggleLegend.transform.localPosition      = new Vector3(nX, 0.0f, 0.0f);
        m_toggleExtra.gameObject.SetActive( nX == 0 );

        m_goBasicLock.transform.localPosition       = new Vector3(nX, 0.0f, 0.0f);
        m_goProLock.transform.localPosition         = new Vector3(nX, 0.0f, 0.0f);
        m_goLegendLock.transform.localPosition      = new Vector3(nX, 0.0f, 0.0f);
        m_goExtraLock.gameObject.SetActive( nX == 0 );


        m_myDailyTourInfo.SetMadalsShow( 3, _cMusicItemData.bIsExtra, 1.0f, false);
    }

    //-----------------------------------------------------------
    // InitTooltip.
    //-----------------------------------------------------------
    void InitTooltip()
    {
        // Hides all three tooltips. Each tooltip check starts here, so at most one tooltip is
        // visible afterwards.
        TsUtil.Activate(m_cTsUITweenPingPongAlpha_Tootip_Pro.gameObject, false);
        TsUtil.Activate(m_cTsUITweenPingPongAlpha_Tootip_Legend.gameObject, false);
        TsUtil.Activate(m_cTsUITweenPingPongAlpha_Tootip_Extra.gameObject, false);
    }

    //-----------------------------------------------------------
    // CheckTooltip_Pro.
    //-----------------------------------------------------------
    void CheckTooltip_Pro()
    {
        // Shows the pro tooltip only while the player has no S, A or B clear on either BASIC or
        // PRO. Any such grade on either returns with all tooltips hidden. A None grade from a
        // missing table or track counts as no clear, so the tooltip shows.
        InitTooltip();

        eGrade eBasicCompleteGrade = GetCompleteGrade(ref m_cMusicItemData, eDifficulty.BASIC);
        switch (eBasicCompleteGrade)
        {
        case eGrade.S:
        case eGrade.A:
        case eGrade.B:
            {
                return;
            }
        }

        eGrade eCompleteGrade = GetCompleteGrade(ref m_cMusicItemData, eDifficulty.PRO);
        switch (eCompleteGrade)
        {
        case eGrade.S:
        case eGrade.A:
        case eGrade.B:
            {
                return;
            }
        }

        TsUtil.Activate(m_cTsUITweenPingPongAlpha_Tootip_Pro.gameObject, true);
        m_cTsUITweenPingPongAlpha_Tootip_Pro.StartTweenPingPongAlpha();

        TsUtil.Activate(m_cTsUITweenPingPongAlpha_Tootip_Legend.gameObject, false);
        TsUtil.Activate(m_cTsUITweenPingPongAlpha_Tootip_Extra.gameObject, false);
    }

    //-----------------------------------------------------------
    // CheckTooltip_Legend.
    //-----------------------------------------------------------
    void CheckTooltip_Legend()
    {
        // Same rule one step up: the legend tooltip shows only when neither PRO nor LEGEND has an
        // S, A or B grade.
        InitTooltip();

        eGrade eProCompleteGrade = GetCompleteGrade(ref m_cMusicItemData, eDifficulty.PRO);
        switch (eProCompleteGrade)
        {
        case eGrade.S:
        case eGrade.A:
        case eGrade.B:
            {
                return;
            }
        }

        eGrade eLegendCompleteGrade = GetCompleteGrade(ref m_cMusicItemData, eDifficulty.LEGEND);
        switch (eLegendCompleteGrade)
        {
        case eGrade.S:
        case eGrade.A:
        case eGrade.B:
            {
                return;
            }
        }

        TsUtil.Activate(m_cTsUITweenPingPongAlpha_Tootip_Pro.gameObject, false);
        TsUtil.Activate(m_cTsUITweenPingPongAlpha_Tootip_Legend.gameObject, true);
        TsUtil.Activate(m_cTsUITweenPingPongAlpha_Tootip_Extra.gameObject, false);

        m_cTsUITweenPingPongAlpha_Tootip_Legend.StartTweenPingPongAlpha();
    }

    /// <summary>
    /// Shows the extra tooltip only when neither LEGEND nor EXTRA has an S, A or B complete grade.
    /// Otherwise all three stay hidden from the InitTooltip call.
    /// </summary>
    void CheckTooltip_Extra()
    {
        InitTooltip();

        eGrade eLegendCompleteGrade = GetCompleteGrade(ref m_cMusicItemData, eDifficulty.LEGEND);
        switch (eLegendCompleteGrade)
        {
        case eGrade.S:
        case eGrade.A:
        case eGrade.B:
            {
                return;
            }
        }

        eGrade eExtraCompleteGrade = GetCompleteGrade(ref m_cMusicItemData, eDifficulty.EXTRA);
        switch (eExtraCompleteGrade)
        {
        case eGrade.S:
        case eGrade.A:
        case eGrade.B:
            {
                return;
            }
        }


        TsUtil.Activate(m_cTsUITweenPingPongAlpha_Tootip_Pro.gameObject, false);
        TsUtil.Activate(m_cTsUITweenPingPongAlpha_Tootip_Legend.gameObject, false);
        TsUtil.Activate(m_cTsUITweenPingPongAlpha_Tootip_Extra.gameObject, true);

        m_cTsUITweenPingPongAlpha_Tootip_Extra.StartTweenPingPongAlpha();
    }

    /// <summary>
    /// Looks up the player's complete grade for this track at one difficulty. Returns eGrade.None
    /// when the track or the user music table is missing. The ref parameter is only read.
    /// </summary>
    eGrade GetCompleteGrade(ref TsMusicItemData _cMusicItemData, eDifficulty _eDifficulty)
    {
        eGrade eResult = eGrade.None;

        if (_cMusicItemData == null)
            return eResult;

        UserMusicTable cUserMusicTable = SGT.Table.GetTable<UserMusicTable>();
        if (cUserMusicTable == null)
            return eResult;

        eResult = cUserMusicTable.GetCompleteGrade(_cMusicItemData.m_iMusicIndex, _eDifficulty);

        return eResult;
    }

    /// <summary>
    /// Publishes the track as the global selected music and refreshes the song list through the
    /// out-game UI.
    /// </summary>
    void SetSelectedMusic(ref TsMusicItemData _cMusicItemData)
    {
        SGT.Global.MusicItemData = _cMusicItemData;
        SGT.UIOutGame.Refresh_MySong();
    }

    void SetTitle(string _strTitle)
    {
        Debug.Assert(null != m_labelTitle);

        m_labelTitle.text               = _strTitle;
    }

    void SetMusician(string _strMusician)
    {
        Debug.Assert(null != m_labelMusician);

        m_labelMusician.text            = _strMusician;
    }

    /// <summary>
    /// Fills both the background and the checkmark label of every difficulty toggle with the level
    /// and user level, read from m_cMusicItemData. For level 7 and user level 2 the text is Lv.7.2
    /// wrapped in NGUI bold tags.
    /// </summary>
    void SetLevel(TsMusicItemData _cMusicItemData)
    {
        Debug.Assert(null != _cMusicItemData);
        Debug.Assert(null != m_labelLevel_Basic_Background);
        Debug.Assert(null != m_labelLevel_Basic_Checkmark);
        Debug.Assert(null != m_labelLevel_Pro_Background);
        Debug.Assert(null != m_labelLevel_Pro_Checkmark);
        Debug.Assert(null != m_labelLevel_Legend_Background);
        Debug.Assert(null != m_labelLevel_Legend_Checkmark);
        Debug.Assert(null != m_labelLevel_Extra_Background);
        Debug.Assert(null != m_labelLevel_Extra_Checkmark);

        m_labelLevel_Basic_Background.text          = string.Format("[b]Lv.{0}.{1}[/b]", m_cMusicItemData.m_iDifficulty_1, m_cMusicItemData.m_iUserDifficulty_1);
        m_labelLevel_Basic_Checkmark.text           = string.Format("[b]Lv.{0}.{1}[/b]", m_cMusicItemData.m_iDifficulty_1, m_cMusicItemData.m_iUserDifficulty_1);
        m_labelLevel_Pro_Background.text            = string.Format("[b]Lv.{0}.{1}[/b]", m_cMusicItemData.m_iDifficulty_2, m_cMusicItemData.m_iUserDifficulty_2);
        m_labelLevel_Pro_Checkmark.text             = string.Format("[b]Lv.{0}.{1}[/b]", m_cMusicItemData.m_iDifficulty_2, m_cMusicItemData.m_iUserDifficulty_2);
        m_labelLevel_Legend_Background.text         = string.Format("[b]Lv.{0}.{1}[/b]", m_cMusicItemData.m_iDifficulty_3, m_cMusicItemData.m_iUserDifficulty_3);
        m_labelLevel_Legend_Checkmark.text          = string.Format("[b]Lv.{0}.{1}[/b]", m_cMusicItemData.m_iDifficulty_3, m_cMusicItemData.m_iUserDifficulty_3);
        m_labelLevel_Extra_Background.text          = string.Format("[b]Lv.{0}.{1}[/b]", m_cMusicItemData.m_iDifficulty_4, m_cMusicItemData.m_iUserDifficulty_4);
        m_labelLevel_Extra_Checkmark.text           = string.Format("[b]Lv.{0}.{1}[/b]", m_cMusicItemData.m_iDifficulty_4, m_cMusicItemData.m_iUserDifficulty_4);
    }

    /// <summary>
    /// Writes the single level label for one difficulty. BASIC, PRO and LEGEND map to level fields
    /// 1 to 3. Any other value leaves both numbers at 0, giving Lv.0.0.
    /// </summary>
    void SetLevel(eDifficulty _eDifficulty)
    {
        Debug.Assert(null != m_labelLevel);
        Debug.Assert(null != m_cMusicItemData);

        int nLevel = 0;
        int nUserLevel = 0;

        switch (_eDifficulty)
        {
        case eDifficulty.BASIC:
            {
                nLevel = m_cMusicItemData.m_iDifficulty_1;
                nUserLevel = m_cMusicItemData.m_iUserDifficulty_1;
            }
            break;
        case eDifficulty.PRO:
            {
                nLevel = m_cMusicItemData.m_iDifficulty_2;
                nUserLevel = m_cMusicItemData.m_iUserDifficulty_2;
            }
            break;
        case eDifficulty.LEGEND:
            {
                nLevel = m_cMusicItemData.m_iDifficulty_3;
                nUserLevel = m_cMusicItemData.m_iUserDifficulty_3;
            }
            break;
        }

        m_labelLevel.text               = string.Format("[b]Lv.{0}.{1}[/b]", nLevel, nUserLevel);
    }

    /// <summary>
    /// Hides the album until the new texture arrives so the previous track's art does not linger.
    /// While the object is inactive, the load is deferred to OnEnable. Streaming-asset tracks and
    /// the Local_Resource mode load from streaming assets. The local and server bundle modes load
    /// from the local bundle. Any other mode loads nothing, and the album stays hidden.
    /// </summary>
    void SetThumbnail(TsMusicItemData _cMusicItemData)
    {
        Debug.Assert(null != m_textureAlbum);
        TsUtil.Activate(m_textureAlbum.gameObject, false);

        if (false == gameObject.activeInHierarchy)
        {
            m_bDelayedLoadTexture = true;
            return;
        }

        if (eMusicLoadType.StreamingAssets == _cMusicItemData.m_eMusicLoadType)
        {
            LoadAsyncTexture_StreamingAssetsAssetBundle(_cMusicItemData);
        }
        else
        {
            switch (SGT.Global.ResourceLoadType)
            {
            case eResourceLoadType.Local_Resource:
                {
                    LoadAsyncTexture_StreamingAssetsAssetBundle(_cMusicItemData);
                }
                break;
            case eResourceLoadType.Local_AssetBundle:
            case eResourceLoadType.Server_AssetBundle:
                {
                    LoadAsyncTexture_LocalAssetBundle(_cMusicItemData);
                }
                break;
            }
        }
    }

    /// <summary>
    /// Builds the bundle name and asset name from the track's thumbnail key and loads the texture
    /// from streaming assets. The load completes in OnCompleteThumbnail.
    /// </summary>
    void LoadAsyncTexture_StreamingAssetsAssetBundle(TsMusicItemData _cMusicItemData)
    {
        string strFilePath = TsPath.GetAssetName(eAssetBundleType.music, TsMusicAssetType.Image, _cMusicItemData.m_strThumbnail);
        string strFileNameWithExtension = TsPath.GetBundleName(eAssetBundleType.music, TsMusicAssetType.Image, _cMusicItemData.m_strThumbnail);
        SGT.Data.LoadAsync_AssetBundleByStreamingAssets<Texture>(strFileNameWithExtension, strFilePath, OnCompleteThumbnail);
    }

    /// <summary>
    /// Uses the same names as the streaming variant but forces the load from the local asset bundle
    /// store.
    /// </summary>
    void LoadAsyncTexture_LocalAssetBundle(TsMusicItemData _cMusicItemData)
    {
        string strFilePath = TsPath.GetAssetName(eAssetBundleType.music, TsMusicAssetType.Image, _cMusicItemData.m_strThumbnail);
        string strFileNameWithExtension = TsPath.GetBundleName(eAssetBundleType.music, TsMusicAssetType.Image, _cMusicItemData.m_strThumbnail);
        SGT.Data.LoadAsync_ForceLocalAssetBundle<Texture>(strFileNameWithExtension, strFilePath, OnCompleteThumbnail);
    }

    /// <summary>
    /// Coroutine that first waits for the server bundle manager to initialise, then builds the
    /// names by hand. The asset name is the image prefix plus the thumbnail key, and the bundle
    /// path is the music path, then the key, then that asset name.
    /// </summary>
    IEnumerator LoadAsyncTexture_Server(string _strThumbnailName)
    {
        yield return StartCoroutine( TsMonoSingleton<TsAssetBundleManagerSGT>.Instance.Initialize_Server() );

        string strAssetName = string.Format("{0}{1}", TsPath.GetPrefixInMusic(TsMusicAssetType.Image), _strThumbnailName);
        string strBundleName = string.Format("{0}/{1}/{2}", TsPath.GetPathOfMusic(), _strThumbnailName, strAssetName);

        SGT.Data.LoadAsync_ForceServerAssetBundle<Texture>(strBundleName, strAssetName, OnCompleteThumbnail);
    }

    /// <summary>
    /// Shared completion for every thumbnail load. The null check covers a callback that arrives
    /// after the texture widget is gone, and clearing the flag stops OnEnable from loading again.
    /// </summary>
    void OnCompleteThumbnail(Texture _cTexture)
    {
        if (null == m_textureAlbum)
            return;

        m_textureAlbum.mainTexture = _cTexture;

        TsUtil.Activate(m_textureAlbum.gameObject, true);
        m_bDelayedLoadTexture = false;
    }

    /// <summary>
    /// Selects a difficulty, falling back to an open one when the request is locked. The request is
    /// kept if it is in the active list or the list is empty. Otherwise the first listed entry
    /// below it becomes the left candidate and the last listed entry above it the right one. Left
    /// wins when both exist. If the enum rises from BASIC to EXTRA, requesting PRO with list
    /// LEGEND, BASIC gives left BASIC and right LEGEND, so BASIC is chosen.
    /// </summary>
    void SetDifficult(eDifficulty _eDifficulty)
    {
        Debug.Assert(null != m_toggleBasic);
        Debug.Assert(null != m_togglePro);
        Debug.Assert(null != m_toggleLegend);

        eDifficulty leftDifficult = eDifficulty.None;
        eDifficulty rightDifficult = eDifficulty.None;
        for (int i=0; i<m_listActiveDifficulty.Count; i++)
        {
            // A match clears any candidates collected from earlier entries, so an open request is
            // never replaced.
            if (m_listActiveDifficulty[i] == _eDifficulty)
            {
                leftDifficult = eDifficulty.None;
                rightDifficult = eDifficulty.None;
                break;
            }
            if (leftDifficult == eDifficulty.None && m_listActiveDifficulty[i] < _eDifficulty)
                leftDifficult = m_listActiveDifficulty[i];
            if (m_listActiveDifficulty[i] > _eDifficulty)
                rightDifficult = m_listActiveDifficulty[i];
        }
        if (rightDifficult != eDifficulty.None)
            _eDifficulty = rightDifficult;
        if (leftDifficult != eDifficulty.None)
            _eDifficulty = leftDifficult;

        // Updates the toggles and tooltips. A value outside the four difficulties selects nothing
        // but is still stored below.
        switch (_eDifficulty)
        {
        case eDifficulty.BASIC:
            OnEvent_Select_Basic();
            break;
        case eDifficulty.PRO:
            OnEvent_Select_Pro();
            break;
        case eDifficulty.LEGEND:
            OnEvent_Select_Legend();
            break;
        case eDifficulty.EXTRA:
            OnEvent_Select_Extra();
            break;
        default:
            break;
        }

        // Stored globally so the next SetPopup opens on this difficulty.
        SGT.Global.Difficulty = _eDifficulty;

        // Refreshes the challenge mission list for this track and difficulty. This reads
        // m_cMusicItemData, so SetPopup must have set it first.
        CheckChallengeMissionList(m_cMusicItemData.m_iMusicIndex, _eDifficulty);

        int playCount = 0;

        switch( _eDifficulty )
        {
        case eDifficulty.BASIC:     { playCount = m_playCountBasic; } break;
        case eDifficulty.PRO:       { playCount = m_playCountPro; } break;
        case eDifficulty.LEGEND:    { playCount = m_playCountLegend; } break;
        case eDifficulty.EXTRA:     { playCount = m_playCountExtra; } break;
        }

        m_eDifficulty           = _eDifficulty;

        // Tour play is enabled only when the selected difficulty has no recorded plays. Counts set
        // through SetPlayCount after this call only take effect at the next selection.
        m_btn_TourPlay.isEnabled = playCount == 0;
        TsUtil.Activate( m_goLabel_TourPlay, playCount == 0);
    }

    //-----------------------------------------------------------
    // BPM_n
    //-----------------------------------------------------------
    void IncreaseNoteSpeed()
    {
        // Jumps to the next whole speed. 1.4 becomes 2.0 and 2.9 becomes 3.0, while 3.0 becomes
        // 4.0, which SetNoteSpeed wraps to 1.0.
        SetNoteSpeed((int)m_fNoteSpeed + 1);
    }

    //-----------------------------------------------------------
    // BMP+
    //-----------------------------------------------------------
    void AddNoteSpeed()
    {
        // Steps up by 0.1. From 3.0 the result exceeds 3.0 and wraps to 1.0.
        SetNoteSpeed(m_fNoteSpeed + 0.1f);
    }

    //-----------------------------------------------------------
    // BMP-
    //-----------------------------------------------------------
    void SubtractNoteSpeed()
    {
        // Steps down by 0.1. From 1.0 the result 0.9 wraps to 3.0.
        SetNoteSpeed(m_fNoteSpeed - 0.1f);
    }

    /// <summary>
    /// Wraps rather than clamps: above 3.0 becomes 1.0 and below 1.0 becomes 3.0, so the range is
    /// cyclic. The value goes to the field, the global setting and the track data. The label shows
    /// one decimal, so 2.5 appears as X2.5.
    /// </summary>
    void SetNoteSpeed(float _fNoteSpeed)
    {
        Debug.Assert(null != m_goButton_NoteSpeed);
        Debug.Assert(null != m_labelNoteSpeed);

        if (3.0f < _fNoteSpeed)
        {
            _fNoteSpeed             = 1.0f;
        }

        if (_fNoteSpeed < 1.0f)
        {
            _fNoteSpeed             = 3.0f;
        }

        m_fNoteSpeed                = _fNoteSpeed;

        SGT.Global.NoteSpeed        = _fNoteSpeed;

        m_cMusicItemData.m_fNoteSpeed   = _fNoteSpeed;


        m_labelNoteSpeed.text       = string.Format("[b]X{0:0.0}[/b]", _fNoteSpeed);
    }

    /// <summary>
    /// Stops any running TweenNoteSpeed iTween event, sets the button to the given scale and
    /// replays the event, so rapid taps restart the pop from that scale.
    /// </summary>
    void TweenNoteSpeedButton(float _fTweenScale = 1.5f)
    {
        TsUtil.SafeStopiTweenEvent(m_goButton_NoteSpeed, "TweenNoteSpeed");

        m_goButton_NoteSpeed.transform.localScale = new Vector3(_fTweenScale, _fTweenScale, _fTweenScale);

        TsUtil.SafePlayiTweenEvent(m_goButton_NoteSpeed, "TweenNoteSpeed");
    }

    //-----------------------------------------------------------
    // SetButton.
    //-----------------------------------------------------------
    void SetButton(TsMusicItemData _cMusicItemData)
    {
        // Hides the play, AD, GP, IAP, free and update buttons and shows only the tour play
        // button. If the user music table or this track's entry is missing, it logs and returns
        // before touching any button, so the previous state stays.
        Debug.Assert(null != m_goButton_Play);
        Debug.Assert(null != m_goButton_Play_AD);
        Debug.Assert(null != m_goADFree_AD_Active);
        Debug.Assert(null != m_goADFree_AD_Inactive);
        Debug.Assert(null != m_goButton_BuyGP);
        Debug.Assert(null != m_labelPriceGP);
        Debug.Assert(null != m_goButton_BuyIAP);
        Debug.Assert(null != m_goButton_Free);
        Debug.Assert(null != m_goButton_Update);
        Debug.Assert(null != m_goButton_Update_AD);

        UserMusicTable cUserMusicTable = SGT.Table.GetTable<UserMusicTable>();
        if (null == cUserMusicTable)
        {
            Debug.LogError("UserMusicTable is null");
            return;
        }

        UserMusicData cUserMusicData = cUserMusicTable.GetUserMusicData(_cMusicItemData.m_iMusicIndex);
        if (null == cUserMusicData)
        {
            Debug.LogErrorFormat("[MusicIndex: {0} ] cUserMusicData is null", _cMusicItemData.m_iMusicIndex);
            return;
        }

        ePurchaseType ePurchaseType = cUserMusicData.purchaseType;

        TsUtil.Activate(m_goButton_Play, false);
        TsUtil.Activate(m_goButton_Play_AD, false);
        TsUtil.Activate(m_goButton_BuyGP, false);
        TsUtil.Activate(m_goButton_BuyIAP, false);
        TsUtil.Activate(m_goButton_Free, false);
        TsUtil.Activate(m_goButton_Update, false);
        TsUtil.Activate(m_goButton_Update_AD, false);

        TsUtil.Activate( m_goButton_TourPlay, true );
    }

    /// <summary>
    /// Hides the AD variants of the play and update buttons without consulting the track data.
    /// </summary>
    void SetButton_AD(TsMusicItemData _cMusicItemData)
    {
        TsUtil.Activate(m_goButton_Play_AD, false);
        TsUtil.Activate(m_goButton_Update_AD, false);
    }

    /// <summary>
    /// Stores per-difficulty play counts that SetDifficult checks to enable tour play. Call this
    /// before SetPopup so the first selection sees them.
    /// </summary>
    public void SetPlayCount(int basicGP, int proGP, int legendGP, int extraGP )
    {
        m_playCountBasic    = basicGP;
        m_playCountPro      = proGP;
        m_playCountLegend   = legendGP;
        m_playCountExtra    = extraGP;
    }

    /// <summary>
    /// Shows one of two free-play markers: the inactive one while the track's expiration time has
    /// not passed, and the active one once it has. Both stay hidden when the track, table or user
    /// entry is missing.
    /// </summary>
    void Check1DayFreeAD()
    {
        Debug.Assert(null != m_goADFree_AD_Active);
        Debug.Assert(null != m_goADFree_AD_Inactive);

        TsUtil.Activate(m_goADFree_AD_Active, false);
        TsUtil.Activate(m_goADFree_AD_Inactive, false);

        if (null == m_cMusicItemData)
            return;

        UserMusicTable cUserMusicTable = SGT.Table.GetTable<UserMusicTable>();
        if (null == cUserMusicTable)
            return;

        UserMusicData cUserMusicData = cUserMusicTable.GetUserMusicData(m_cMusicItemData.m_iMusicIndex);
        if (null == cUserMusicData)
            return;

        if (false == TsUtil.IsExpiration(cUserMusicData.strExpirationTime))
        {
            TsUtil.Activate(m_goADFree_AD_Inactive, true);
        }
        else
        {
            TsUtil.Activate(m_goADFree_AD_Active, true);
        }
    }

    /// <summary>
    /// Each OnEvent_Select_* handler sets m_eDifficult, turns on only its own toggle and runs the
    /// matching tooltip check. BASIC has no tooltip, so it only hides them.
    /// </summary>
    void OnEvent_Select_Basic()
    {
        m_eDifficult                = eDifficulty.BASIC;

        m_toggleBasic.value         = true;
        m_togglePro.value           = false;
        m_toggleLegend.value        = false;
        m_toggleExtra.value         = false;

        InitTooltip();
    }

    void OnEvent_Select_Pro()
    {
        m_eDifficult                = eDifficulty.PRO;

        m_toggleBasic.value         = false;
        m_togglePro.value           = true;
        m_toggleLegend.value        = false;
        m_toggleExtra.value         = false;

        CheckTooltip_Pro();
    }

    void OnEvent_Select_Legend()
    {
        m_eDifficult                = eDifficulty.LEGEND;

        m_toggleBasic.value         = false;
        m_togglePro.value           = false;
        m_toggleLegend.value        = true;
        m_toggleExtra.value         = false;

        CheckTooltip_Legend();
    }

    void OnEvent_Select_Extra()
    {
        m_eDifficult                = eDifficulty.EXTRA;

        m_toggleBasic.value         = false;
        m_togglePro.value           = false;
        m_toggleLegend.value        = false;
        m_toggleExtra.value         = true;

        CheckTooltip_Extra();
    }

    #region Open
    /// <summary>
    /// An open difficulty hides its lock, enables the toggle's collider so it can be tapped, and
    /// shows medal slot 0 at full alpha. A locked one dims the slot to 0.2.
    /// </summary>
    void Open_Basic(bool bOpen)
    {
        TsUtil.Activate(m_goBasicLock, !bOpen);
        m_toggleBasic.GetComponent<BoxCollider>().enabled = bOpen;
        m_myDailyTourInfo.SetMadalsShow( 0, true, bOpen ? 1.0f : 0.2f, bOpen );
    }

    void Open_Pro(bool bOpen)
    {
        TsUtil.Activate(m_goProLock, !bOpen);
        m_togglePro.GetComponent<BoxCollider>().enabled = bOpen;
        m_myDailyTourInfo.SetMadalsShow(1, true,  bOpen ? 1.0f : 0.2f, bOpen);
    }

    void Open_Legend(bool bOpen)
    {
        TsUtil.Activate(m_goLegendLock, !bOpen);
        m_toggleLegend.GetComponent<BoxCollider>().enabled = bOpen;
        m_myDailyTourInfo.SetMadalsShow(2, true, bOpen ? 1.0f : 0.2f, bOpen);
    }


    /// <summary>
    /// The lock shows only for an extra that exists but is closed. The not-exist marker shows
    /// whenever the track has no extra, and the collider needs both flags. Medal slot 3 is shown
    /// only when the track has extra.
    /// </summary>
    void Open_Extra(bool bOpen, bool haveExtra )
    {
        TsUtil.Activate(m_goExtraLock, !bOpen && haveExtra );
        TsUtil.Activate(m_goExtraNotExist, !haveExtra);
        m_toggleExtra.GetComponent<BoxCollider>().enabled = bOpen && haveExtra;
        m_myDailyTourInfo.SetMadalsShow(3, haveExtra, bOpen ? 1.0f : 0.2f, bOpen);
    }
    #endregion

    #region Notice
    /// <summary>
    /// The normal and locked notices are shown one at a time. SetPopup starts on the normal one,
    /// and the locked handlers swap to the other.
    /// </summary>
    void ActiveNoticeNormal()
    {
        TsUtil.Activate(m_goNotice_Normal, true);
        TsUtil.Activate(m_goNotice_Locked, false);
    }

    void ActiveNoticeLocked()
    {
        TsUtil.Activate(m_goNotice_Normal, false);
        TsUtil.Activate(m_goNotice_Locked, true);
    }

    /// <summary>
    /// Shows the normal notice for the given number of seconds, then hides it. OnDisable stops this
    /// coroutine by name.
    /// </summary>
    IEnumerator DoNotice(float _fDelay)
    {
        ActivateNotice(true);
        yield return new WaitForSeconds(_fDelay);
        ActivateNotice(false);
    }

    /// <summary>
    /// Toggles only the normal notice and leaves the locked notice as it is.
    /// </summary>
    void ActivateNotice(bool _bActive)
    {
        TsUtil.Activate(m_goNotice_Normal, _bActive);
    }
    #endregion

    //-----------------------------------------------------------
    // Buy GP.
    //-----------------------------------------------------------
    void ReqRegMusic_BuyGP(int _iMusicIndex)
    {
        // Shows the waiting overlay and asks the server to buy this single track with GP as
        // purchase type Infinite. Both callbacks clear the overlay.
        SGT.UIMain.ActivateWaiting(true);
        SGT.API.ReqBuyMusic(eBuyType.Single, _iMusicIndex, ePurchaseType.Infinite, OnRecv_BuyGP, OnError_BuyGP, true);
    }

    /// <summary>
    /// Applies the purchase to the local tables in order: owned music, user goods, then new flags.
    /// It then notifies listeners, uploads renewals, refreshes the popup and confirms.
    /// </summary>
    void OnRecv_BuyGP(user.buyMusicReturn data)
    {
        SGT.UIMain.ActivateWaiting(false);

        OnAddUserMusic(data);
        OnUpdateUserGoods(data);
        OnCheckNewStatus(data);

        if (OnClickNewMusicEvent != null)
        {
            OnClickNewMusicEvent();
        }

        UploadInfoIfHasRenewal();
        Refresh();

        string strMessage = TsUtil.GetSystemString(eSystemStringType.Store_Purchase_Complete);
        SGT.UIOutGame.OpenPopup(TsUIOutGamePopupManager.eOutGamePopup.Ok, strMessage, null, null, null);
    }

    /// <summary>
    /// Hands the error to the shared handler, which uses the flag to decide whether to show a
    /// popup.
    /// </summary>
    void OnError_BuyGP(common.errorRetCode _errorRetCode, bool _bUseOpenPopup)
    {
        SGT.UIMain.ActivateWaiting(false);
        SGT.UIMain.OnErrorCommon(_errorRetCode, _bUseOpenPopup);
    }

    //-----------------------------------------------------------
    // Buy IAP.
    //-----------------------------------------------------------
    void ReqCheckBuyProduct(string _strProductID)
    {
        // Asks the server whether the player already owns the store product before starting a
        // store purchase.
        SGT.UIMain.ActivateWaiting(true);
        SGT.API.ReqCheckBuyProduct(_strProductID, OnRecv_CheckBuyProduct, OnError_CheckBuyProduct, true);
    }

    /// <summary>
    /// An Is_owner of 0 starts the real purchase with the track's IAP id. Any other value shows the
    /// already-purchased message and registers the track locally whether the popup is confirmed or
    /// cancelled.
    /// </summary>
    void OnRecv_CheckBuyProduct(user.checkBuyProductReturn data)
    {
        SGT.UIMain.ActivateWaiting(false);

        if (0 == data.Data.Is_owner)
        {
            PurchaseMusic(m_cMusicItemData.m_strIAPID);
        }
        else
        {
            string strMessage = TsUtil.GetSystemString(eSystemStringType.Store_Already_Purchased_Items);
            SGT.UIOutGame.OpenPopup(TsUIOutGamePopupManager.eOutGamePopup.Ok, strMessage, OnPurhased_Local, OnPurhased_Local, null);
        }
    }

    void OnError_CheckBuyProduct(common.errorRetCode _errorRetCode, bool _bUseOpenPopup)
    {
        SGT.UIMain.ActivateWaiting(false);
        SGT.UIMain.OnErrorCommon(_errorRetCode, _bUseOpenPopup);
    }

    /// <summary>
    /// Keeps the overlay up while the store purchase runs; OnIAPResult clears it.
    /// </summary>
    void PurchaseMusic(string _strStoreInAppId)
    {
        SGT.UIMain.ActivateWaiting(true);
        TsMonoSingleton<TsPPIAPManager>.Instance.PurchaseMusic(_strStoreInAppId, OnIAPResult, m_cMusicItemData);
    }

    /// <summary>
    /// Only EffectuateSucceeded counts as success. Every other result shows the failure message and
    /// leaves ownership untouched.
    /// </summary>
    void OnIAPResult(TsPurchaseResult resultStatus, string productId)
    {
        SGT.UIMain.ActivateWaiting(false);

        Debug.LogFormat("#iap IAP Result: productId({0}), resultStatus({1}) ", productId, resultStatus);

        bool bSucceeded = resultStatus == TsPurchaseResult.EffectuateSucceeded;
        if (bSucceeded)
        {
            string strMessage = TsUtil.GetSystemString(eSystemStringType.Store_Purchase_Complete);
            SGT.UIOutGame.OpenPopup(TsUIOutGamePopupManager.eOutGamePopup.Ok, strMessage, null, null, null);

            OnPurhased();
        }
        else
        {
            string strMessage = TsUtil.GetSystemString(eSystemStringType.Store_Purchase_Failed);
            SGT.UIOutGame.OpenPopup(TsUIOutGamePopupManager.eOutGamePopup.Ok, strMessage, null, null, null);
        }
    }

    /// <summary>
    /// Registers the track from SGT.API.UserPurchaseReturn and refreshes. Without the user music
    /// table nothing changes.
    /// </summary>
    void OnPurhased()
    {
        UserMusicTable cUserMusicTable = SGT.Table.GetTable<UserMusicTable>();
        if (null != cUserMusicTable)
        {
            cUserMusicTable.RegMusicForIAP(SGT.API.UserPurchaseReturn);
            Refresh();
        }
    }

    /// <summary>
    /// Registers ownership from this track's index for a product the server reports the player
    /// already has.
    /// </summary>
    void OnPurhased_Local()
    {
        if (null == m_cMusicItemData)
            return;

        UserMusicTable cUserMusicTable = SGT.Table.GetTable<UserMusicTable>();
        if (null != cUserMusicTable)
        {
            cUserMusicTable.RegMusicForIAP(m_cMusicItemData.m_iMusicIndex);
            Refresh();
        }
    }

    //-----------------------------------------------------------
    // PreventDoubleClick.
    //-----------------------------------------------------------
    void PreventDoubleClick()
    {
        // Each call sets the flag and restarts a 0.2 second timer, so the flag clears 0.2 seconds
        // after the last call. The public handlers use the global guard instead.
        EnablePreventDoubleClick();

        CancelInvoke("DisablePreventDoubleClick");
        Invoke("DisablePreventDoubleClick", 0.2f);
    }

    void EnablePreventDoubleClick()
    {
        m_bPreventDoubleClick = true;
    }

    void DisablePreventDoubleClick()
    {
        m_bPreventDoubleClick = false;
    }

    //-----------------------------------------------------------
    // Play.
    //-----------------------------------------------------------
    void OnEventPlay()
    {
        // Starts the game for the current track. It stops the preview and keeps the main BGM off
        // on disable. When an OK callback exists, it writes the chosen difficulty into the track
        // and turns challenge missions off before calling it. OnEventPlayMusic and the play-count
        // save run even without a callback.
        if (TsMonoSingleton<SoundManagerSGT>.Exists)
        {
            SGT.Sound.StopPreListening();
        }

        m_bIgnorePlayMainBGM = true;

        if (null != m_onOK)
        {
            m_cMusicItemData.m_eDifficulty = m_eDifficult;

            SGT.Global.UseChallengeMission  = false;
            SGT.Global.ChallengeMission     = null;

            m_onOK();
        }

        OnEventPlayMusic();

        SGT.Data.Save_AddPlayTimeAfterInstall();
    }

    void OnEventPlayMusic()
    {
        // Nothing is started for a missing track or one with an empty title.
        if (null == m_cMusicItemData || string.IsNullOrEmpty(m_cMusicItemData.m_strTitle))
            return;

        SGT.Global.MusicItemData = m_cMusicItemData;
        // The track is published globally first, then passed to the tour manager to start.
        TsMonoSingleton<TsUITourManagerSGT>.Instance.OnEventPlayMusic(SGT.Global.MusicItemData);
    }

    /// <summary>
    /// Decides whether the next play has a challenge mission. A random roll at the configured rate
    /// comes first, then a mission for this track and difficulty, falling back to a default mission
    /// picked by level. The globals are reset first, and UseChallengeMission ends false whenever no
    /// mission was found.
    /// </summary>
    void ComputeUseChallengeMission(ref TsMusicItemData _cMusicItemData)
    {
        DefaultSettingTable cDefaultSettingTable = SGT.Table.GetTable<DefaultSettingTable>();
        bool bUseChallengeMission = TsUtil.RandomTrue(cDefaultSettingTable.GetChallengeMissionRate());

        SGT.Global.UseChallengeMission  = false;
        SGT.Global.ChallengeMission     = null;

        // The roll above has already run, but a missing track leaves missions off.
        if (null == _cMusicItemData)
            return;

        SGT.Global.UseChallengeMission = bUseChallengeMission;

        ChallengeMissionListTable cChallengeMissionListTable = SGT.Table.GetTable<ChallengeMissionListTable>();
        if (SGT.Global.UseChallengeMission && null != cChallengeMissionListTable)
        {
            SGT.Global.ChallengeMission = cChallengeMissionListTable.GetRandomChallengeMissionData(_cMusicItemData.m_eDifficulty, _cMusicItemData.m_iMusicIndex);
        }

        if (null == SGT.Global.ChallengeMission && null != cChallengeMissionListTable)
        {
            int nLevel = 1;

            // EXTRA and any other value keep level 1 for the default lookup.
            switch (_cMusicItemData.m_eDifficulty)
            {
            case eDifficulty.BASIC:     { nLevel = _cMusicItemData.m_iDifficulty_1; } break;
            case eDifficulty.PRO:       { nLevel = _cMusicItemData.m_iDifficulty_2; } break;
            case eDifficulty.LEGEND:    { nLevel = _cMusicItemData.m_iDifficulty_3; } break;
            }

            SGT.Global.ChallengeMission = cChallengeMissionListTable.GetRandomChallengeMissionData_Default(_cMusicItemData.m_eDifficulty, nLevel, _cMusicItemData.m_iMusicIndex);
        }

        if (null == SGT.Global.ChallengeMission)
        {
            SGT.Global.UseChallengeMission = false;
        }
    }

    //-----------------------------------------------------------
    // AD.
    //-----------------------------------------------------------
    void OnEvent1DayFree()
    {
        // While the track's free window has not expired, it plays straight away. Once the window
        // has expired, it goes to the ad request path. A missing track, table or entry does
        // nothing.
        if (null == m_cMusicItemData)
            return;

        UserMusicTable cUserMusicTable = SGT.Table.GetTable<UserMusicTable>();
        if (null == cUserMusicTable)
            return;

        UserMusicData cUserMusicData = cUserMusicTable.GetUserMusicData(m_cMusicItemData.m_iMusicIndex);
        if (null == cUserMusicData)
            return;

        if (false == TsUtil.IsExpiration(cUserMusicData.strExpirationTime))
        {
            OnEventPlay();
        }
        else
        {
            OnRequestAD();
        }
    }

    /// <summary>
    /// Plays without an ad when the count from Load_PlayTimeAfterInstall is below the configured
    /// skip count, when the ad roll fails, or when offline. Only online, with a successful roll and
    /// the count past the skip count, does it request an ad. With a skip count of 3 and 2 recorded,
    /// it plays directly.
    /// </summary>
    void OnEventFreePlay()
    {
        if (null == m_cMusicItemData)
            return;

        UserMusicTable cUserMusicTable = SGT.Table.GetTable<UserMusicTable>();
        if (null == cUserMusicTable)
            return;

        UserMusicData cUserMusicData = cUserMusicTable.GetUserMusicData(m_cMusicItemData.m_iMusicIndex);
        if (null == cUserMusicData)
            return;

        DefaultSettingTable cDefaultSettingTable = SGT.Table.GetTable<DefaultSettingTable>();
        bool bShowAD = TsUtil.RandomTrue(cDefaultSettingTable.GetADRate());

        if (SGT.Data.Load_PlayTimeAfterInstall() < cDefaultSettingTable.GetADSkipCount() || !bShowAD)
        {
            OnEventPlay();
        }
        else if (NetworkReachability.NotReachable == TsUtil.GetInternetReachability())
        {
            OnEventPlay();
        }
        else
        {
            OnRequestAD();
        }
    }

    /// <summary>
    /// Stops the preview and raises the waiting overlay, which OnAdRequestCallback clears.
    /// </summary>
    void OnRequestAD()
    {
        if (TsMonoSingleton<SoundManagerSGT>.Exists)
        {
            SGT.Sound.StopPreListening();
        }

        SGT.UIMain.ActivateWaiting(true);
    }

    /// <summary>
    /// An available ad goes to OnPlayAD. Otherwise the free window is renewed and play starts
    /// without an ad.
    /// </summary>
    void OnAdRequestCallback(bool isAvailable)
    {
        SGT.UIMain.ActivateWaiting(false);

        if (isAvailable)
        {
            OnPlayAD();
        }
        else
        {
            OnRenewalExpirationTime();
        }
    }

    /// <summary>
    /// When offline, the free window is renewed and play starts directly.
    /// </summary>
    void OnPlayAD()
    {
        if (NetworkReachability.NotReachable == TsUtil.GetInternetReachability())
        {
            OnRenewalExpirationTime();
        }
        else
        {
            Debug.Log("TsUIOutGamePopupManager_SelectMusic-OnPlayAD()");
        }
    }

    /// <summary>
    /// Empty close handler for the offline popup in OnEventUpdate.
    /// </summary>
    void OnEvent_Close()
    {
    }

    /// <summary>
    /// Renews the track's expiration time through the data layer, then plays.
    /// </summary>
    void OnRenewalExpirationTime()
    {
        if (null == m_cMusicItemData)
            return;

        SGT.Data.RenewalExpirationTime(m_cMusicItemData.m_iMusicIndex);

        OnEventPlay();
    }

    void OnEventBuyGP()
    {
        ReqRegMusic_BuyGP(m_cMusicItemData.m_iMusicIndex);
    }

    void OnEventBuyIAP()
    {
        // The product id is sent as a string for the ownership check.
        ReqCheckBuyProduct(m_cMusicItemData.m_iProductID.ToString());
    }

    //-----------------------------------------------------------
    // Update.
    //-----------------------------------------------------------
    void OnEventUpdate()
    {
        // When offline, shows the network message. Otherwise it opens the download popup with
        // completion and cancel handlers.
        if (NetworkReachability.NotReachable == TsUtil.GetInternetReachability())
        {
            string strMessage = TsUtil.GetSystemString(eSystemStringType.Network_Check_Network_Common);
            SGT.UIMain.OpenPopup(strMessage, OnEvent_Close);
        }
        else
        {
            OnEventUpdate(OnComplete_Update, OnCancel_Update);
        }
    }

    /// <summary>
    /// Stops the preview before the download popup opens; both handlers restart it.
    /// </summary>
    void OnEventUpdate(System.Action _onOK, System.Action _onCancel)
    {
        if (TsMonoSingleton<SoundManagerSGT>.Exists)
        {
            SGT.Sound.StopPreListening();
        }

        SGT.UIOutGame.OpenPopup(TsUIOutGamePopupManager.eOutGamePopup.StoreMusic_Download, ref m_cMusicItemData, _onOK, _onCancel, null);
    }

    /// <summary>
    /// After a download, unloads the track's local asset bundle and flags the track as new in both
    /// the music table and the data. It then records the download index, marks the file present,
    /// republishes the track, refreshes the popup and restarts the preview.
    /// </summary>
    void OnComplete_Update()
    {
        if (null == m_cMusicItemData)
            return;

        TsUtil.UnloadLocalAssetBundle(ref m_cMusicItemData);

        MusicTable cMusicTable = SGT.Table.GetTable<MusicTable>();
        cMusicTable.ActivateMySongNewStatus(m_cMusicItemData.m_iMusicIndex, true);
        m_cMusicItemData.m_bMySongNewStatus = true;

        UserMusicTable cUserMusicTable = SGT.Table.GetTable<UserMusicTable>();
        cUserMusicTable.RemarkDownloadIndex(m_cMusicItemData.m_iMusicIndex);
        m_cMusicItemData.m_bHasMusicFile = true;

        SGT.Global.MusicItemData = m_cMusicItemData;

        Refresh();

        if (TsMonoSingleton<SoundManagerSGT>.Exists)
        {
            SGT.Sound.PlayPreListening(m_cMusicItemData, true);
        }
    }

    /// <summary>
    /// Restarts the preview that OnEventUpdate stopped.
    /// </summary>
    void OnCancel_Update()
    {
        if (TsMonoSingleton<SoundManagerSGT>.Exists)
        {
            SGT.Sound.PlayPreListening(m_cMusicItemData, true);
        }
    }

    /// <summary>
    /// Coroutine that snaps the album to its captured size and grows it to m_iTweenAlbumSize over
    /// 0.2 seconds. It then waits 0.5 seconds, past the tween's end, before the OK callback. Unlike
    /// OnEventPlay, it leaves the challenge mission globals unchanged.
    /// </summary>
    IEnumerator TweenPlay()
    {
        if (TsMonoSingleton<SoundManagerSGT>.Exists)
        {
            SGT.Sound.StopPreListening();
        }

        m_bIgnorePlayMainBGM = true;

        m_textureAlbum.width    = m_iOriginalAlbumSize;
        m_textureAlbum.height   = m_iOriginalAlbumSize;

        TweenWidth.Begin(m_textureAlbum, 0.2f, m_iTweenAlbumSize);
        TweenHeight.Begin(m_textureAlbum, 0.2f, m_iTweenAlbumSize);

        yield return new WaitForSeconds(0.5f);

        if (null != m_onOK)
        {
            m_cMusicItemData.m_eDifficulty = m_eDifficult;
            m_onOK();
        }
    }

    /// <summary>
    /// Marks every music in the purchase result as bought with GP. Nothing happens when the result
    /// has no data or no music map.
    /// </summary>
    void OnAddUserMusic(user.buyMusicReturn _buyMusicReturn)
    {
        if (null == _buyMusicReturn.Data || null == _buyMusicReturn.Data.Music)
            return;

        UserMusicTable cUserMusicTable = SGT.Table.GetTable<UserMusicTable>();
        foreach (KeyValuePair<int, user.musicData> kv in _buyMusicReturn.Data.Music)
        {
            cUserMusicTable.BuyMusicForGP(kv.Value.Music_idx);
        }
    }

    /// <summary>
    /// Applies the purchase result to the player's goods when the user info table exists.
    /// </summary>
    void OnUpdateUserGoods(user.buyMusicReturn _buyMusicReturn)
    {
        UserInfoTable cUserInfoTable = SGT.Table.GetTable<UserInfoTable>();
        if (null != cUserInfoTable)
        {
            cUserInfoTable.UpdateServerData_BuyMusic(_buyMusicReturn);
        }
    }

    /// <summary>
    /// Flags every music in the purchase result as new in the music table. The result's data and
    /// music map are checked before the loop.
    /// </summary>
    void OnCheckNewStatus(user.buyMusicReturn _buyMusicReturn)
    {
        MusicTable cMusicTable = SGT.Table.GetTable<MusicTable>();

        if (null == _buyMusicReturn.Data || null == _buyMusicReturn.Data.Music)
            return;

        UserMusicTable cUserMusicTable = SGT.Table.GetTable<UserMusicTable>();
        foreach (KeyValuePair<int, user.musicData> kv in _buyMusicReturn.Data.Music)
        {
            cMusicTable.ActivateMySongNewStatus(kv.Value.Music_idx, true);
        }
    }

    void UploadInfoIfHasRenewal()
    {
        SGT.Data.UploadInfoIfHasRenewal();
    }

    //-----------------------------------------------------------
    // ChallengeMission.
    //-----------------------------------------------------------
    void CheckChallengeMissionList(int _iMusicIndex, eDifficulty _eDifficulty)
    {
        // Requests a fresh challenge mission list unless the device is offline, the table is
        // missing, or this track and difficulty are cached and the list was already refreshed
        // today. Rank limits default to 10 up and 90 down. Configured limits replace them when
        // settings exist, and both drop to 0 when the player has no best score above zero.
        if (NetworkReachability.NotReachable == TsUtil.GetInternetReachability())
            return;

        ChallengeMissionListTable cChallengeMissionListTable = SGT.Table.GetTable<ChallengeMissionListTable>();
        if (null == cChallengeMissionListTable)
            return;

        // The day check uses one stored date for all tracks, so refreshing any track today also
        // counts for other cached tracks.
        if (cChallengeMissionListTable.ContainsChallengeMissionData(_eDifficulty, _iMusicIndex) && EqualsUpdateChallengeMissionListDay())
            return;

        int iUpLimit = 10;
        int iDownLimit = 90;

        DefaultSettingTable cDefaultSettingTable = SGT.Table.GetTable<DefaultSettingTable>();
        if (null != cDefaultSettingTable)
        {
            iUpLimit    = cDefaultSettingTable.GetChallengeMission_UpRankLimit();
            iDownLimit  = cDefaultSettingTable.GetChallengeMission_DownRankLimit();
        }

        UserMusicTable cUserMusicTable = SGT.Table.GetTable<UserMusicTable>();
        if (null != cUserMusicTable && cUserMusicTable.GetBestScore(_iMusicIndex, _eDifficulty) <= 0)
        {
            iUpLimit    = 0;
            iDownLimit  = 0;
        }

        ReqChallengeMissionList(_iMusicIndex, _eDifficulty, iUpLimit, iDownLimit);
    }

    /// <summary>
    /// Compares today's date string with the one saved after the last list response. The comparison
    /// is string equality, so both sides come from GetNowYearMonthDay.
    /// </summary>
    bool EqualsUpdateChallengeMissionListDay()
    {
        string strNow = TsUtil.GetNowYearMonthDay();
        string strSaved = SGT.Data.Load_UpdateChallengeMissionListDay();

        return strNow.Equals(strSaved);
    }

    /// <summary>
    /// Called from OnRecv, so the saved day only moves forward after a successful response.
    /// </summary>
    void Save_UpdateChallengeMissionListDay()
    {
        string strNow = TsUtil.GetNowYearMonthDay();
        SGT.Data.Save_UpdateChallengeMissionListDay(strNow);
    }

    /// <summary>
    /// Returns null when the rank table is missing.
    /// </summary>
    MusicRankData GetMusicRankData(eMusicRankType _eMusicRankType, int _iMusicIndex)
    {
        MusicRankTable cMusicRankTable = SGT.Table.GetTable<MusicRankTable>();
        if (null == cMusicRankTable)
            return null;

        return cMusicRankTable.GetMusicRankData(_eMusicRankType, _iMusicIndex);
    }

    /// <summary>
    /// Uses the current track's index and returns null without a track.
    /// </summary>
    MusicRankData GetMusicRankData(eMusicRankType _eMusicRankType)
    {
        if (null == m_cMusicItemData)
            return null;

        return GetMusicRankData(_eMusicRankType, m_cMusicItemData.m_iMusicIndex);
    }

    //-----------------------------------------------------------
    // Mirror.
    //-----------------------------------------------------------
    void SetMirror()
    {
        // Syncs the toggle with the global mirror setting each time the popup is set up.
        Debug.Assert(null != m_toggleMirror);

        m_toggleMirror.value = SGT.Global.UseMirror;
    }

    /// <summary>
    /// Applies the setting globally and persists it.
    /// </summary>
    void OnSetUseMirror(bool _bActive)
    {
        SGT.Global.UseMirror = _bActive;
        SGT.Data.Save_UseMirror(_bActive);
    }

    void ReqChallengeMissionList(int _iMusicIndex, eDifficulty _eDifficulty, int _iUpLimit, int _iDownLimit)
    {
        // Errors go to the shared handler with its popup flag false.
        SGT.API.ReqChallengeMissionList(_iMusicIndex, _eDifficulty, _iUpLimit, _iDownLimit, OnRecv, SGT.UIMain.OnErrorCommon, false);
    }

    void OnRecv(user.challengeMissionListReturn data)
    {
        // Only the refresh date is stored from the response.
        Save_UpdateChallengeMissionListDay();
    }

    //-----------------------------------------------------------
    // OnUIEvent_Select_Basic.
    //-----------------------------------------------------------
    public void OnUIEvent_Select_Basic( bool _bActive )
    {
        // The toggle's bool argument is ignored. Every call reselects, and SetDifficult falls back
        // if the difficulty is locked.
        SetDifficult(eDifficulty.BASIC);
    }

    //-----------------------------------------------------------
    // OnUIEvent_Select_Pro.
    //-----------------------------------------------------------
    public void OnUIEvent_Select_Pro( bool _bActive )
    {
        SetDifficult(eDifficulty.PRO);
    }

    //-----------------------------------------------------------
    // OnUIEvent_Select_Legend.
    //-----------------------------------------------------------
    public void OnUIEvent_Select_Legend( bool _bActive )
    {
        SetDifficult(eDifficulty.LEGEND);
    }

    //-----------------------------------------------------------
    // OnUIEvent_Select_Extra.
    //-----------------------------------------------------------
    public void OnUIEvent_Select_Extra(bool _bActive)
    {
        SetDifficult(eDifficulty.EXTRA);
    }

    //-----------------------------------------------------------
    // OnUIEvent_IncreaseNoteSpeed.
    //-----------------------------------------------------------
    public void OnUIEvent_IncreaseNoteSpeed()
    {
        // The whole-step change uses a bigger pop, 1.5, than the 1.1 used for 0.1 steps.
        TweenNoteSpeedButton(1.5f);
        IncreaseNoteSpeed();
    }

    //-----------------------------------------------------------
    // OnUIEvent_AddNoteSpeed.
    //-----------------------------------------------------------
    public void OnUIEvent_AddNoteSpeed()
    {
        TweenNoteSpeedButton(1.1f);
        AddNoteSpeed();
    }

    //-----------------------------------------------------------
    // OnUIEvent_SubtractNoteSpeed.
    //-----------------------------------------------------------
    public void OnUIEvent_SubtractNoteSpeed()
    {
        TweenNoteSpeedButton(1.1f);
        SubtractNoteSpeed();
    }

    /// <summary>
    /// Ignored while the global double-click guard is up; otherwise it sets the guard and plays.
    /// This is also the target of SendMessage after a tour play response.
    /// </summary>
    public void OnUIEventPlay()
    {
        if (SGT.Global.bPreventDoubleClick)
            return;
        SGT.Global.PreventDoubleClick();

        OnEventPlay();
    }

    /// <summary>
    /// Same guard as OnUIEventPlay, then the free-play path that may show an ad.
    /// </summary>
    public void OnUIEventADFree()
    {
        if (SGT.Global.bPreventDoubleClick)
            return;
        SGT.Global.PreventDoubleClick();

        OnEventFreePlay();
    }

    public void OnUIEventBuyGP()
    {
        if (SGT.Global.bPreventDoubleClick)
            return;
        SGT.Global.PreventDoubleClick();

        OnEventBuyGP();
    }

    public void OnUIEventBuyIAP()
    {
        if (SGT.Global.bPreventDoubleClick)
            return;
        SGT.Global.PreventDoubleClick();

        OnEventBuyIAP();
    }

    public void OnUIEventUpdate()
    {
        if (SGT.Global.bPreventDoubleClick)
            return;
        SGT.Global.PreventDoubleClick();

        OnEventUpdate();
    }

    /// <summary>
    /// The AD variant runs the same update flow as OnUIEventUpdate.
    /// </summary>
    public void OnUIEventUpdate_AD()
    {
        if (SGT.Global.bPreventDoubleClick)
            return;
        SGT.Global.PreventDoubleClick();

        OnEventUpdate();
    }

    /// <summary>
    /// Both locked handlers swap to the locked notice.
    /// </summary>
    public void OnUIEventProLocked()
    {
        ActiveNoticeLocked();
    }

    public void OnUIEventLegendLocked()
    {
        ActiveNoticeLocked();
    }

    public void OnUIEventRanking()
    {
        // The difficulty is cast by value to eRankingType, so the two enums' values must line up.
        // The close callback is empty.
        SGT.UIOutGame.OpenPopup(TsUIOutGamePopupManager.eOutGamePopup.Ranking, ref m_cMusicItemData, (eRankingType)m_eDifficult, delegate() { });
    }

    //-----------------------------------------------------------
    // OnUIEventToggleMirror.
    //-----------------------------------------------------------
    public void OnUIEventToggleMirror(bool _bActive)
    {
        OnSetUseMirror(_bActive);
    }

    //-----------------------------------------------------------
    // OnUIEventTourPlay.
    //-----------------------------------------------------------
    public void OnUIEventTourPlay()
    {
        // Raises the waiting overlay and tells the server the track and difficulty for a tour
        // play. It sends m_eDifficulty, as settled by SetDifficult.
        SGT.UIMain.ActivateWaiting(true);
        SGT.API.ReqTourPlayMusic( m_cMusicItemData.m_iMusicIndex, m_eDifficulty, OnRecvTourPlayMusic, OnErrorTourPlayMusic, false);
    }

    private void OnRecvTourPlayMusic(tour.playMusicReturn ret )
    {
        // On success, plays through OnUIEventPlay via SendMessage, which reaches each component on
        // this object with that method and passes its double-click guard. The overlay drops
        // afterwards.
        SendMessage("OnUIEventPlay");
        SGT.UIMain.ActivateWaiting(false);
    }

    private void OnErrorTourPlayMusic( common.errorRetCode errCode, bool isPopup )
    {
        string errorMsg = TsUtil.GetSystemString(eSystemStringType.Network_Check_Network_Common);
        // A code of -1 shows the generic network message; any other code shows the server's own
        // text.
        if ( errCode.Code != -1 ) { errorMsg = errCode.Errmsg; }

        SGT.UIMain.OpenPopup( errorMsg, delegate() { } );
        SGT.UIMain.ActivateWaiting(false);
    }
    //-----------------------------------------------------------
    // SetMyRankInfo.
    //-----------------------------------------------------------
    public void SetMyRankInfo(Dictionary<string, tour.trackMyScore> myRank)
    {
        // Fills the daily tour medals and total. Keys difficulty1 to difficulty4 map to medal
        // slots 0 to 3, and other keys are skipped. Scores are summed into a long, and each is
        // passed to its slot as an int. For difficulty1 at 1000 and difficulty3 at 2500, the total
        // is 3500. Returns early without user info.
        UserInfoTable cUserInfoTable = SGT.Table.GetTable<UserInfoTable>();
        if (null == cUserInfoTable)
        {
            return;
        }

        UserInfoData cUserInfoData = cUserInfoTable.GetUserInfoData();
        if (null == cUserInfoData)
        {
            return;
        }

        long Total = 0;
        IDictionaryEnumerator enumerator = myRank.GetEnumerator();
        while (enumerator.MoveNext())
        {
            tour.trackMyScore value = enumerator.Value as tour.trackMyScore;
            switch( enumerator.Key as string )
            {
                case "difficulty1": 
                    m_myDailyTourInfo.SetMadals( 0, (UIMedalController.MedalType)value.Medal, (int)value.Score ); 
                    Total += value.Score;
                    break;
                case "difficulty2": 
                    m_myDailyTourInfo.SetMadals( 1, (UIMedalController.MedalType)value.Medal, (int)value.Score ); 
                    Total += value.Score;
                    break;
                case "difficulty3": 
                    m_myDailyTourInfo.SetMadals( 2, (UIMedalController.MedalType)value.Medal, (int)value.Score ); 
                    Total += value.Score;
                    break;
                case "difficulty4": 
                    m_myDailyTourInfo.SetMadals( 3, (UIMedalController.MedalType)value.Medal, (int)value.Score ); 
                    Total += value.Score;
                    break;
            }
        }

        // Slot 0 of the info panel gets the player's country symbol, nickname and summed score.
        m_myDailyTourInfo.SetInfo(0, cUserInfoData.eCountrySymbol, TourState.GetNickName(cUserInfoData), Total);
    }

    public void UpdateTick( string remainTime )
    {
        // Shows the remaining-time text exactly as the caller formatted it.
        m_remainTime.text = remainTime;
    }
}
