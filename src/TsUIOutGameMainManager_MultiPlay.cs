/*
 * Drives the multiplayer channel screen of the out-game UI, from channel choice to the server
 * connection. Each time it is enabled, it shows the user's MP and fills six channel controllers
 * from the cached server list, then selects the first channel in service. The access button checks
 * the current channel's state and scans the music table for tracks that are missing or need an
 * update. If any are found, it runs a chain of download popups; otherwise it goes straight on.
 * Connecting sets the host and port, waits in a coroutine for CoreAsync to report through
 * SetUpCallback, then sends the player's details and switches scenes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TsUIOutGameMainManager_MultiPlay : TsUIOutGameMainManager_Base
{
    #region Private Variables
    /// <summary>
    /// The six controllers map one to one onto eMultiPlayChannel.Channel_1 to Channel_6, and every
    /// channel method below asserts they are all assigned.
    /// </summary>
    public TsUIMultiPlayChannelController m_cTsUIMultiPlayChannelController_1;
    public TsUIMultiPlayChannelController m_cTsUIMultiPlayChannelController_2;
    public TsUIMultiPlayChannelController m_cTsUIMultiPlayChannelController_3;
    public TsUIMultiPlayChannelController m_cTsUIMultiPlayChannelController_4;
    public TsUIMultiPlayChannelController m_cTsUIMultiPlayChannelController_5;
    public TsUIMultiPlayChannelController m_cTsUIMultiPlayChannelController_6;

    public UILabel m_labelUserMP = null;
	#region Multi
	/// <summary>
	/// Holds the server list last read from SGT.API in SetChannel.
	/// </summary>
	multi.getServerListReturn m_GetServerListReturn = null;
	#endregion
    #endregion

	#region MonoBehaviour Methods
    void Start()
    {

    }

    void OnEnable()
    {
        // Events are added before Initialize and removed in OnDisable, so each enable adds exactly
        // one subscription.
        AddEvent();
        Initialize();

        SGT.Analytics.LogScreen( "OutGame", "MultiPlay", string.Empty );
    }

    void OnDisable()
    {
        RemoveEvent();

        // Stopping coroutines ends any Connect polling loop still waiting when the screen is
        // hidden, so a late callback cannot trigger SvrCall.
        CancelInvoke();
        StopAllCoroutines();
    }

    void Update()
    {
        if (null == gameObject || !gameObject.activeInHierarchy)
            return;

        // Escape acts as the back key, but only when no popup or back-key panel is open to handle
        // it first.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (true == SGT.UIOutGame.IsActiveAnyPopup())
                return;

            if (true == SGT.UIOutGame.IsActiveAnyPanelWithHWBackKey())
                return;

            OnActiveMain();
        }
    }
	#endregion

	#region MultiPlay
	/// <summary>
	/// Set by SetUpCallback and polled by the Connect coroutine; ConnectSvr clears both before each
	/// attempt so an earlier result is not reused.
	/// </summary>
	bool m_startConnect = false;
	bool m_callSuccess = false;
	/// <summary>
	/// 1 reports success and 2 failure; any other value still ends the wait but keeps the last
	/// m_callSuccess, which ConnectSvr has set to false.
	/// </summary>
	public void SetUpCallback( int a )		{ m_startConnect = true; if( a == 1 ) m_callSuccess = true; else if( a == 2 ) m_callSuccess = false; }
	#endregion

	#region Event Methods
    private void AddEvent()
    {
        TsUIMultiPlayChannelController.OnClickChannelEvent += OnClickChannel;
    }

    private void RemoveEvent()
    {
        TsUIMultiPlayChannelController.OnClickChannelEvent -= OnClickChannel;
    }

    #endregion

    #region Public Methods
    /// <summary>
    /// Double clicks are blocked globally, so a second press while the guard is set does nothing.
    /// </summary>
    public void OnUIEventAccess()
    {
        if (true == SGT.Global.bPreventDoubleClick)
            return;
        SGT.Global.PreventDoubleClick();

        CheckChannelState();
    }
	#endregion

	#region Private Methods
    /// <summary>
    /// Controllers must be reset before SetChannel fills them, and filled before SelectChannel asks
    /// which of them are in service.
    /// </summary>
    private void Initialize()
    {
        SetUserMP();
        
        InitChannel();
        SetChannel();
        SelectChannel();
    }

    private void SetUserMP()
    {
        Debug.Assert(null != m_labelUserMP);

        int iMyDiamond = 0;
        UserInfoTable cUserInfoTable = SGT.Table.GetTable<UserInfoTable>();
        if (null != cUserInfoTable)
        {
            iMyDiamond = cUserInfoTable.GetUserMP();
        }

        // Shows 0 when the user info table is not loaded; the value is wrapped in bold markup for
        // the label.
        m_labelUserMP.text = string.Format("[b]{0}[/b]", iMyDiamond);
    }

    public override void ForceRefresh()
    {
        Initialize();
    }

    private void InitChannel()
    {
        Debug.Assert(null != m_cTsUIMultiPlayChannelController_1);
        Debug.Assert(null != m_cTsUIMultiPlayChannelController_2);
        Debug.Assert(null != m_cTsUIMultiPlayChannelController_3);
        Debug.Assert(null != m_cTsUIMultiPlayChannelController_4);
        Debug.Assert(null != m_cTsUIMultiPlayChannelController_5);
        Debug.Assert(null != m_cTsUIMultiPlayChannelController_6);

        m_cTsUIMultiPlayChannelController_1.InitData();
        m_cTsUIMultiPlayChannelController_2.InitData();
        m_cTsUIMultiPlayChannelController_3.InitData();
        m_cTsUIMultiPlayChannelController_4.InitData();
        m_cTsUIMultiPlayChannelController_5.InitData();
        m_cTsUIMultiPlayChannelController_6.InitData();
    }

    private void SetChannel()
    {
        Debug.Assert(null != m_cTsUIMultiPlayChannelController_1);
        Debug.Assert(null != m_cTsUIMultiPlayChannelController_2);
        Debug.Assert(null != m_cTsUIMultiPlayChannelController_3);
        Debug.Assert(null != m_cTsUIMultiPlayChannelController_4);
        Debug.Assert(null != m_cTsUIMultiPlayChannelController_5);
        Debug.Assert(null != m_cTsUIMultiPlayChannelController_6);

        m_GetServerListReturn = SGT.API.GetServerListReturn;

        // A missing or empty list leaves every controller in its InitData state.
        if (null == m_GetServerListReturn ||
            null == m_GetServerListReturn.Data ||
            null == m_GetServerListReturn.Data.Channel_list ||
            0 >= m_GetServerListReturn.Data.Channel_list.Count)
            return;

        for (int i = 0; i < m_GetServerListReturn.Data.Channel_list.Count; i++)
        {
            // Entries whose channel number matches none of the six cases are skipped, and each
            // entry calls SetData on its controller, so a repeated number calls it again.
            switch ((eMultiPlayChannel)m_GetServerListReturn.Data.Channel_list[i].Channel)
            {
                case eMultiPlayChannel.Channel_1:
                    m_cTsUIMultiPlayChannelController_1.SetData(m_GetServerListReturn.Data.Channel_list[i]);
                    break;
                case eMultiPlayChannel.Channel_2:
                    m_cTsUIMultiPlayChannelController_2.SetData(m_GetServerListReturn.Data.Channel_list[i]);
                    break;
                case eMultiPlayChannel.Channel_3:
                    m_cTsUIMultiPlayChannelController_3.SetData(m_GetServerListReturn.Data.Channel_list[i]);
                    break;
                case eMultiPlayChannel.Channel_4:
                    m_cTsUIMultiPlayChannelController_4.SetData(m_GetServerListReturn.Data.Channel_list[i]);
                    break;
                case eMultiPlayChannel.Channel_5:
                    m_cTsUIMultiPlayChannelController_5.SetData(m_GetServerListReturn.Data.Channel_list[i]);
                    break;
                case eMultiPlayChannel.Channel_6:
                    m_cTsUIMultiPlayChannelController_6.SetData(m_GetServerListReturn.Data.Channel_list[i]);
                    break;
            }
        }
    }

    private void SelectChannel()
    {
        Debug.Assert(null != m_cTsUIMultiPlayChannelController_1);
        Debug.Assert(null != m_cTsUIMultiPlayChannelController_2);
        Debug.Assert(null != m_cTsUIMultiPlayChannelController_3);
        Debug.Assert(null != m_cTsUIMultiPlayChannelController_4);
        Debug.Assert(null != m_cTsUIMultiPlayChannelController_5);
        Debug.Assert(null != m_cTsUIMultiPlayChannelController_6);
        
        // Priority runs from channel 1 to 6; if none is in service, nothing is selected.
        if (true == m_cTsUIMultiPlayChannelController_1.IsService())
        {
            m_cTsUIMultiPlayChannelController_1.SelectChannel();
        }
        else if (true == m_cTsUIMultiPlayChannelController_2.IsService())
        {
            m_cTsUIMultiPlayChannelController_2.SelectChannel();
        }
        else if (true == m_cTsUIMultiPlayChannelController_3.IsService())
        {
            m_cTsUIMultiPlayChannelController_3.SelectChannel();
        }
        else if (true == m_cTsUIMultiPlayChannelController_4.IsService())
        {
            m_cTsUIMultiPlayChannelController_4.SelectChannel();
        }
        else if (true == m_cTsUIMultiPlayChannelController_5.IsService())
        {
            m_cTsUIMultiPlayChannelController_5.SelectChannel();
        }
        else if (true == m_cTsUIMultiPlayChannelController_6.IsService())
        {
            m_cTsUIMultiPlayChannelController_6.SelectChannel();
        }
    }
    
    private void CheckChannelState()
    {
        if (null != SGT.API.CurrentChannelInfo)
        {
            // Flags other than Service and Maintenance do nothing, so the press has no visible
            // effect.
            switch ((eMultiPlayChannelState)SGT.API.CurrentChannelInfo.Flg)
            {
                case eMultiPlayChannelState.Service:
                    CheckDownloadedAllMusic();
                    break;
                case eMultiPlayChannelState.Maintenance:
                    OnOpenPopupMantenanceChannel();
                    break;
            }
        }
        else
        {
            OnOpenPopupNoChannelsSelected();
        }
    }
    #region 릴리즈 후 OST 상점 기능 진입시(상점 화면 갔다 오면 다음에도 덜 받은 곡이 한시적으로 나옴) 

    List<TsMusicItemData> m_listPossibleDownloadMusicList = new List<TsMusicItemData>();
    /// <summary>
    /// Collects every purchasable track whose files are absent or out of date; the list is reused
    /// and cleared on each call.
    /// </summary>
    private void CheckDownloadedAllMusic()
    {
        m_listPossibleDownloadMusicList.Clear();

        MusicTable cMusicTable = SGT.Table.GetTable<MusicTable>();
        if (null == cMusicTable)
            return;

        MusicInfoTable cMusicInfoTable = SGT.Table.GetTable<MusicInfoTable>();
        if (null == cMusicInfoTable)
            return;

        int iMusicKey = 0;
        MusicData cMusicData = null;
        MusicInfoData cMusicInfoData = null;
        foreach (var element in cMusicTable.DicMusicTable)
        {
            iMusicKey = element.Key;
            cMusicData = element.Value;
            cMusicInfoData = cMusicInfoTable.GetMusicInfoData(SGT.Global.Language, iMusicKey);

            // A purchase link type of 0 leaves the track out of the check.
            if (0 == cMusicData.iPurchaseLinkType)
                continue;

            if (false == SGT.File.ExistsMusicAllType(ref cMusicData, false, true))
            {
                m_listPossibleDownloadMusicList.Add(new TsMusicItemData(ref cMusicData, ref cMusicInfoData));
            }
            else
            {
                // An existing track that needs an update has its local asset bundle unloaded
                // before it is queued.
                bool bCheckNeedUpdate = TsUtil.CheckNeedUpdate(ref cMusicData);
                if (true == bCheckNeedUpdate)
                {
                    TsMusicItemData cTsMusicItemData = new TsMusicItemData(ref cMusicData, ref cMusicInfoData);
                    TsUtil.UnloadLocalAssetBundle(ref cTsMusicItemData);
                    
                    m_listPossibleDownloadMusicList.Add(cTsMusicItemData);
                }
            }
        }

        if (null != m_listPossibleDownloadMusicList && 0 < m_listPossibleDownloadMusicList.Count)
        {
            // The disk check gets the track count, not a byte size.
            bool bIsAvailableDiskMemory = SGT.File.IsAvailableDiskMemory(m_listPossibleDownloadMusicList.Count);
            if (true == bIsAvailableDiskMemory)
            {
                OnOpenPopupConfirmDownloadAll(m_listPossibleDownloadMusicList.Count);
            }
            else
            {
                string strSystemString = TsUtil.GetSystemString(eSystemStringType.Store_Download_LowDiskCapacity);
                // The low-space popup has an empty callback, so the flow stops here and multiplay
                // is not opened.
                SGT.UIOutGame.OpenPopup(TsUIOutGamePopupManager.eOutGamePopup.Ok, strSystemString, () => {
                } , null , null);
            }
        }
        else
        {
            // With nothing to download, the connection starts at once.
            OnOpenMultiPlay();
        }
    }
    #endregion //릴리즈 후 OST 상점 기능 진입시(상점 화면 갔다 오면 다음에도 덜 받은 곡이 한시적으로 나옴) 

    private void OnClickChannel(int _iChannel)
    {
    }

    #region 릴리즈 후 OST 상점 기능 진입시(상점 화면 갔다 오면 다음에도 덜 받은 곡이 한시적으로 나옴) 
    /// <summary>
    /// OK in this popup leads to the full download popup and Cancel to the version without BGA;
    /// both end in OnOK_Download_AllMusic.
    /// </summary>
    private void OnOpenPopupConfirmDownloadAll(int _iMusicCount)
    {
        SGT.UIOutGame.OpenPopup(TsUIOutGamePopupManager.eOutGamePopup.Confirm_DownloadAll, _iMusicCount, OnOK_Confirm_Download_AllMusic, OnCancel_Confirm_Download_AllMusic, null);
    }

    private void OnOK_Confirm_Download_AllMusic()
    {
        OnOpenPopupDownloadAll();
    }

    private void OnCancel_Confirm_Download_AllMusic()
    {
        OnOpenPopupDownloadAll_WithoutBGA();
    }

    private void OnOpenPopupDownloadAll()
    {
        SGT.UIOutGame.OpenPopup(TsUIOutGamePopupManager.eOutGamePopup.StoreMusic_DownloadAll_AllMusic, OnOK_Download_AllMusic, OnCancel_Download_AllMusic, null);
    }

    private void OnOpenPopupDownloadAll_WithoutBGA()
    {
        SGT.UIOutGame.OpenPopup(TsUIOutGamePopupManager.eOutGamePopup.StoreMusic_DownloadAll_AllMusic_WithoutBGA, OnOK_Download_AllMusic, OnCancel_Download_AllMusic, null);
    }

    private void OnOK_Download_AllMusic()
    {
        OnOpenMultiPlay();
    }

    /// <summary>
    /// Cancelling the download popup leaves the user on this screen without connecting.
    /// </summary>
    private void OnCancel_Download_AllMusic()
    {
    }
    #endregion //릴리즈 후 OST 상점 기능 진입시(상점 화면 갔다 오면 다음에도 덜 받은 곡이 한시적으로 나옴) 

    private void OnOpenMultiPlay()
    {
        // Needs both the API singleton and a chosen channel, since ConnectSvr reads the channel's
        // URL and port.
        if (false == TsMonoSingleton<TsApiServerSGT>.Exists || null == SGT.API.CurrentChannelInfo)
            return;

	    ConnectSvr();
    }

    private void OnOpenPopupMantenanceChannel()
    {
        if (null == SGT.API.CurrentChannelInfo)
            return;

        string strMaintenance = string.Empty;
        // Simplified Chinese and Japanese get their own text; every other language uses the
        // English text.
        switch (SGT.Global.Language)
        {
        case eLanguage.ZH_CHS:
            strMaintenance = SGT.API.CurrentChannelInfo.Maintenance_cn;
            break;
        case eLanguage.JA:
            strMaintenance = SGT.API.CurrentChannelInfo.Maintenance_jp;
            break;
        default:
            strMaintenance = SGT.API.CurrentChannelInfo.Maintenance_en;
            break;
        }

        // Falls back to a fixed English message when the server sent no text for that language.
        if (string.IsNullOrEmpty(strMaintenance))
        {
            strMaintenance = "Maintenance..";
        }

        SGT.UIMain.OpenPopup(strMaintenance, null);
    }

    private void OnOpenPopupNoChannelsSelected()
    {
        SGT.UIOutGame.OpenPopup(TsUIOutGamePopupManager.eOutGamePopup.Ok, eSystemStringType.OutGame_No_channels_selected, null , null , null);
    }

    private void ConnectSvr()
    {
	    // Room users are created and the connection target is stored in PLAYER_DATA before
	    // CoreAsync.SetUp is called from the coroutine.
	    PLAYER_DATA.CreateRoomUsers() ;
	    PLAYER_DATA.host = SGT.API.CurrentChannelInfo.Url;
	    PLAYER_DATA.port = (int)SGT.API.CurrentChannelInfo.Port;

	    m_callSuccess = false;
	    m_startConnect = false;

        StartCoroutine(Connect());
    }

    System.Collections.IEnumerator Connect()
    {
	    // Waits one frame before SetUp, then polls every frame until SetUpCallback sets
	    // m_startConnect.
	    yield return null;
	    TsMonoSingleton<CoreAsync>.Instance.SetUp( SetUpCallback );

	    while(true)
	    {
		    if(m_startConnect)
		    {
			    m_startConnect=false;
			    // On failure a network error popup is shown with empty callbacks, so the user
			    // stays on this screen.
			    if(m_callSuccess)
					SvrCall();
			    else
				    SGT.UIOutGame.OpenPopup(TsUIOutGamePopupManager.eOutGamePopup.Ok, TsUtil.GetSystemString(eSystemStringType.Network_9000012),
					    ()=>
					    {
					    } ,() =>
					    {
					    }, null);
			    // The loop ends after the first reported result.
			    break;
		    }
		    yield return null;
	    }
    }

    private void SvrCall()
    {
        // Defaults that are sent if the lookups below throw.
        string strMyNickname = "DevTempNic";
        string strMyID = "empty";
        int iMyPK = 0;
		int iMyAvata = 1;
		int iTitleIndex = 0;

        string strUdid = "";

        try     // 1. 값 불러오기
        {
            UserInfoTable cUserInfoTable = SGT.Table.GetTable<UserInfoTable>();
            if (null != cUserInfoTable)
            {
                iMyAvata = cUserInfoTable.GetAvatarIndex();
            }

            strMyNickname = TsUtil.GetMyNicknameOrID();
            strMyID = SGT.API.UserID;
            iMyPK = SGT.API.UserSeq;
            // If the user info table is null, this call throws and the catch keeps whatever values
            // were already set; for example, a null table with working API calls still sends the
            // real nickname, ID and PK, avatar 1 and title 0.
            iTitleIndex = cUserInfoTable.GetTitleIndex();
		}
		catch
        {
            Debug.Log("TsUtil & Single is not exist");
		}

        if (string.IsNullOrEmpty(strMyNickname))
        {
             strMyNickname = "NULLorEMPTY";
        }

		// Sends one comma-separated message, in this order: "firstset", nickname, user ID, user
		// seq, avatar index, country, title index.
		TsMonoSingleton<CoreAsync>.Instance.Enter("firstset,"+ strMyNickname +","+ strMyID +","+ iMyPK + "," + iMyAvata + "," + SGT.Global.Country + "," + iTitleIndex);	// send info to server

        // The scene changes right after the message is sent, without waiting for any reply.
        SGT.Scene.RunOutGameToMultiPlay();
    }
	#endregion
}
