/*
 * Runs the main out-game screen: a rotating notice carousel built from the notice table, two mode
 * banners (champions tour and event) whose textures load asynchronously, and an Escape-key exit
 * prompt. Awake subscribes to the notice items' static events and the centering callback. It then
 * builds the list, centers on index 0, enables or disables the banner colliders and loads the
 * banner textures; OnDestroy unsubscribes. Update advances the carousel every m_fNextNoticeGap
 * seconds, and the manual prev/next buttons restart that countdown. Tour and event entry first
 * look for missing movie files, offer a size confirmation and a download popup, then send network
 * requests whose callbacks clear the in-flight flags.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TsUIOutGameMainManager_Main : TsUIOutGameMainManager_Base
{
	/// <summary>
	/// Scroll view over the notice grid; ActivateScrollNoticeItem enables it only when the grid
	/// holds two or more notices.
	/// </summary>
	public UIScrollView		m_scNoticeList;
	/// <summary>
	/// Parent of the instantiated notice items; the order of its children defines the carousel
	/// index used by m_iCurrentIndex.
	/// </summary>
	public UIGrid			m_UIGrid;
	/// <summary>
	/// Centering helper whose onCenter callback keeps m_iCurrentIndex in step with whatever item
	/// the user or the timer centered.
	/// </summary>
	public UICenterOnChild	m_UICenterOnChild;
	public GameObject		m_pfNoticeItem;

	/// <summary>
	/// Prev/next arrows, shown together with scrolling only when there are at least two notices.
	/// </summary>
	public GameObject		m_goButtonPrev;
	public GameObject		m_goButtonNext;

	/// <summary>
	/// Tap colliders for the two mode banners; InitSelectMode turns both off in offline mode.
	/// </summary>
	public BoxCollider		m_colChampionsTour;
	public BoxCollider		m_colEvent;

	/// <summary>
	/// Banner textures, drawn at alpha 1.0 with a server asset online and dimmed to 0.4 with a
	/// local resource offline.
	/// </summary>
	public UITexture		m_textureChampionsTour;
	public UITexture		m_textureEvent;


	//==============================================================//
	//!! Field.
	//==============================================================//
	float			m_fNextNoticeGap = 10.0f;
	/// <summary>
	/// Time.time of the last carousel move; Update compares it with m_fNextNoticeGap, and every
	/// move resets it.
	/// </summary>
	float			m_fPrevTime;
	/// <summary>
	/// Index into m_UIGrid's child list. Prev/next may push it one past either end, and
	/// CenterOnNoticeItem wraps it back.
	/// </summary>
	int				m_iCurrentIndex;

	/// <summary>
	/// Set when a tour request starts and cleared by each outcome of the tour and follow-up main
	/// requests; while it is set, OnEventChampionsTour ignores further taps so ReqTourMain is not
	/// sent twice.
	/// </summary>
	bool			m_bClickedTour = false;
	/// <summary>
	/// Set by ReqGetEventMain and cleared by both event-main callbacks.
	/// </summary>
	bool			m_bClickedEventMode = false;


	//==============================================================//
	//!! Constants
	//==============================================================//
	readonly string m_roTextureName_ChampionsTour		= "texture_champions_tour_off";
	/// <summary>
	/// Offline texture names, loaded from local resources in place of the server-supplied names.
	/// </summary>
	readonly string m_roTextureName_Event				= "texture_event_off";
	/// <summary>
	/// Server asset requested when the cached event-main response has no title.
	/// </summary>
	readonly string m_roTextureName_Event_Coming_Soon	= "texture_event_off";


	//==============================================================//
	//!! ForUpdate
	//==============================================================//
	List<string>	m_listDownloadMovieList		= new List<string>();


	//==============================================================//
	//!! Base-Function.
	//==============================================================//
	private void Awake()
	{
		this.AddEvent();
		this.Initialize();
	}

	private void OnEnable()
	{
		// Runs on every activation, so each return to this panel is logged as a new screen view.
		SGT.Analytics.LogScreen("OutGame","Main","Main");
	}

	private void OnDestroy()
	{
		// The notice events are static, so they keep references to these handlers until removed
		// here; without this a destroyed screen would still receive notice clicks.
		this.RemoveEvent();
	}

	//==============================================================//
	//!! Event-Function.
	//==============================================================//
	private void	AddEvent()
	{
		// Static events raised by any notice item; the handlers receive its NoticeData by ref.
		TsUINoticeItemController.OnClickNoticeEvent += OnClickNotice;
		TsUINoticeItemController.OnLogNoticeViewEvent += OnLogNotice_View;
		TsUINoticeItemController.OnLogNoticeClickEvent += OnLogNotice_Click;
		m_UICenterOnChild.onCenter += OnCenterNoticeItem;
	}

	private void	RemoveEvent()
	{
		TsUINoticeItemController.OnClickNoticeEvent -= OnClickNotice;
		TsUINoticeItemController.OnLogNoticeViewEvent -= OnLogNotice_View;
		TsUINoticeItemController.OnLogNoticeClickEvent -= OnLogNotice_Click;
		m_UICenterOnChild.onCenter -= OnCenterNoticeItem;
	}

	//==============================================================//
	//!!	Main-Function.
	//==============================================================//

	//!!
	//!! Init
	//!!
	private void Initialize()
	{
		// init currnet index
		this.m_fPrevTime		= Time.time;
		// The countdown starts at Awake, so the first automatic advance comes m_fNextNoticeGap
		// (10) seconds after the screen is created.
		this.m_iCurrentIndex	= 0;

		this.InitNoticeList();
		// Centering must follow InitNoticeList because it reads the freshly built child list.
		this.CenterOnNoticeItem( this.m_iCurrentIndex );
		this.InitSelectMode();
		this.InitTexture();
	}

	private void InitSelectMode()
	{
		Debug.Assert( null != m_colChampionsTour );
		Debug.Assert( null != m_colEvent );

		// Both banners lead to server requests, so offline mode makes them untappable while they
		// stay visible.
		m_colChampionsTour.enabled = !SGT.Global.UseOfflineMode;
		m_colEvent.enabled = !SGT.Global.UseOfflineMode;
	}

	//!!
	//!! Life-Cycle
	//!!
	private void	Update()
	{
		// Automatic advance, e.g. with m_fPrevTime 5.0 and a gap of 10, OnEventNext fires once
		// Time.time reaches 15.0 and the countdown restarts from there. It runs even with one
		// notice, where index 1 wraps back to 0.
		if ( m_fNextNoticeGap <= Time.time - this.m_fPrevTime )
		{
			OnEventNext();
		}

		// if active me, view android back button
		if ( null == gameObject || !gameObject.activeInHierarchy )
			return;

		// Escape (the Android back key) opens an OK/Cancel exit popup only when no popup is open
		// and none of Store, MoreGames, Settings, EditMySongs or PostBox is active; OK calls
		// TsUtil.Quit.
		if ( Input.GetKeyDown( KeyCode.Escape ) )
		{
			if ( false == SGT.UIOutGame.IsActiveAnyPopup() )
			{
				if ( false == SGT.UIOutGame.IsActivePanel( ePanelOutGame.Store ) )
				{
					if ( false == SGT.UIOutGame.IsActivePanel( ePanelOutGame.MoreGames ) )
					{
						if ( false == SGT.UIOutGame.IsActivePanel( ePanelOutGame.Settings ) )
						{
							if ( false == SGT.UIOutGame.IsActivePanel( ePanelOutGame.EditMySongs ) )
							{
								if ( false == SGT.UIOutGame.IsActivePanel( ePanelOutGame.PostBox ) )
								{
									string strMessage = TsUtil.GetSystemString( eSystemStringType.Common_Exit );
									SGT.UIOutGame.OpenPopup( TsUIOutGamePopupManager.eOutGamePopup.OkCancel, strMessage, TsUtil.Quit );
								}
							}
						}
					}
				}
			}
		}
	}

	private void	InitTexture()
	{
		// Without the settings table neither banner gets a texture.
		DefaultSettingTable cDefaultSetting = SGT.Table.GetTable<DefaultSettingTable>();
		if ( null == cDefaultSetting )
		{
			return;
		}

		SetTexture_ChampionsTour( cDefaultSetting.GetChampionsTourTextureName() );
		SetTexture_Event( cDefaultSetting.GetEventTextureName() );
	}

	//!!
	//!! NoticeList
	//!!
	private void	InitNoticeList()
	{
		Debug.Assert( null != m_UIGrid );

		// Clear
		List<Transform> listChild = m_UIGrid.GetChildList();
		// Removes the previous items so that rebuilding does not add duplicates.
		for ( int i = 0; i < listChild.Count; i++ )
		{
			Destroy( listChild[i].gameObject );
		}
		m_UIGrid.repositionNow = true;

		// The table-driven list is used only when online mode is on and the device is reachable;
		// every other case falls back to one placeholder item.
		if ( false == SGT.Global.UseOfflineMode )
		{
			if ( NetworkReachability.NotReachable == TsUtil.GetInternetReachability() )
			{
				this.SetNoticeList_Offline();
			}
			else
			{
				this.SetNoticeList_Online();
			}
		}
		else
		{
			this.SetNoticeList_Offline();
		}

		m_UIGrid.repositionNow = true;
		listChild = m_UIGrid.GetChildList();

		// A single notice stays static: no drag scrolling and no arrows.
		if ( 2 <= listChild.Count )
			this.ActivateScrollNoticeItem( true );
		else
			this.ActivateScrollNoticeItem( false );
	}

	private void	SetNoticeList_Offline()
	{
		Debug.Assert( null != m_UIGrid );
		// One item with null data serves as the offline placeholder; its scale is reset to one
		// after parenting under the grid.
		GameObject goItem = Instantiate( m_pfNoticeItem, Vector3.zero, Quaternion.identity, m_UIGrid.transform ) as GameObject;
		if ( null != goItem )
		{
			goItem.transform.localScale = Vector3.one;
			TsUINoticeItemController cController = goItem.GetComponent<TsUINoticeItemController>();
			if ( null != cController )
				cController.SetData( null );
		}
	}

	private void	SetNoticeList_Online()
	{
		Debug.Assert( null != m_UIGrid );
		NoticeTable cNoticeTable = SGT.Table.GetTable<NoticeTable>();
		// A missing or empty notice table falls back to the single placeholder item.
		if ( (null == cNoticeTable || null == cNoticeTable.DicNoticeTable || 0 >= cNoticeTable.DicNoticeTable.Count) )
		{
			this.SetNoticeList_Offline();
			return;
		}

		foreach ( KeyValuePair<int,NoticeData> e in cNoticeTable.DicNoticeTable )
		{
			// Deactivated notices are skipped; the others appear in the dictionary's enumeration
			// order.
			if ( false == e.Value.bActivate )
				continue;

			GameObject goItem = Instantiate( m_pfNoticeItem, Vector3.zero, Quaternion.identity, m_UIGrid.transform ) as GameObject;
			if ( null != goItem )
			{
				goItem.transform.localScale = Vector3.one;
				TsUINoticeItemController cController = goItem.GetComponent<TsUINoticeItemController>();
				if ( null != cController )
					cController.SetData( e.Value );
			}
		}
	}

	//!!
	//!! Menu
	//!!
	private void	MoveMenu( string _strPanelOutGameMenu )
	{
		// The notice's location string is parsed into ePanelOutGame. Collection and
		// Collection_PlayInfo both open the PlayInfo tab, and EventMode goes through the
		// event-main request and does not open a panel directly. Enum values without a case do
		// nothing.
		switch ( TsUtil.StringToEnum<ePanelOutGame>( _strPanelOutGameMenu ) )
		{
			case ePanelOutGame.Store:		SGT.UIOutGame.OpenStore( TsUIOutGameStoreManager2.eMenu.Home );	break;
			case ePanelOutGame.MoreGames:	SGT.UIOutGame.OpenMoreGames();									break;
			case ePanelOutGame.Settings:	SGT.UIOutGame.OpenPanelSettings();								break;
			case ePanelOutGame.Ranking:		SGT.UIOutGame.OpenRanking();									break;
			case ePanelOutGame.ChampionsTour:	SGT.UIOutGame.OpenChampionsTour();								break;
			case ePanelOutGame.MultiPlay:	SGT.UIOutGame.OpenMultiPlay();									break;
			case ePanelOutGame.Collection:	SGT.UIOutGame.OpenCollection( TsUIOutGameMainManager_Collection.eMenu.PlayInfo );			break;
			case ePanelOutGame.PostBox:		SGT.UIOutGame.OpenPostBox();									break;
			case ePanelOutGame.MySongs:		SGT.UIOutGame.OpenMySongs();									break;
			case ePanelOutGame.EventMode:	OnEventOpenEventMode();											break;

			case ePanelOutGame.Collection_PlayInfo:	SGT.UIOutGame.OpenCollection( TsUIOutGameMainManager_Collection.eMenu.PlayInfo );	break;
			case ePanelOutGame.Collection_Title:	SGT.UIOutGame.OpenCollection( TsUIOutGameMainManager_Collection.eMenu.Title );		break;
			case ePanelOutGame.Collection_Special:	SGT.UIOutGame.OpenCollection( TsUIOutGameMainManager_Collection.eMenu.Special );		break;
			case ePanelOutGame.Collection_Avatar:	SGT.UIOutGame.OpenCollection( TsUIOutGameMainManager_Collection.eMenu.Avatar );		break;
		}
	}

	private void	CenterOnNoticeItem( int _iTargetIndex )
	{
		Debug.Assert( null != m_UIGrid );
		List<Transform> listChild = m_UIGrid.GetChildList();
		int iChildCount = listChild.Count;

		// Wraps both ends, e.g. with 3 children, -1 becomes 2 and 3 becomes 0, so prev/next and
		// the timer cycle without end.
		if ( 0 > _iTargetIndex )
		{
			_iTargetIndex = iChildCount  - 1;
		}

		if ( iChildCount <= _iTargetIndex )
		{
			_iTargetIndex = 0;
		}

		Transform tr = m_UIGrid.GetChild( _iTargetIndex );
		if ( null != tr )
			m_UICenterOnChild.CenterOn( tr );
	}

	private void	ActivateScrollNoticeItem( bool _bActive )
	{
		Debug.Assert( null != m_scNoticeList );
		Debug.Assert( null != m_goButtonPrev );
		Debug.Assert( null != m_goButtonNext );
		m_scNoticeList.enabled = _bActive;
		TsUtil.Activate( m_goButtonPrev, _bActive );
		TsUtil.Activate( m_goButtonNext, _bActive );
	}

	private void SetTexture_ChampionsTour( string _strTextureName )
	{
		Debug.Assert( null != m_textureChampionsTour );
		// Online loads the given name from a server asset bundle; offline ignores that name and
		// loads the fixed local resource.
		if ( !SGT.Global.UseOfflineMode )
		{
			m_textureChampionsTour.alpha = 1.0f;
			LoadAsyncTexture_Server( _strTextureName, OnComplete_ChampionsTour );
		}
		else
		{
			m_textureChampionsTour.alpha = 0.4f;
			LoadAsyncTexture_Resource( m_roTextureName_ChampionsTour, OnComplete_ChampionsTour );
		}
	}

	private void SetTexture_Event( string _strTextureName )
	{
		Debug.Assert( null != m_textureEvent );
		if ( !SGT.Global.UseOfflineMode )
		{
			m_textureEvent.alpha = 1.0f;
			// A cached event-main response with no title means there is no current event, so the
			// coming-soon asset is requested and the table's name is not used.
			if ( null == SGT.API.GetEventMainReturn || null == SGT.API.GetEventMainReturn.Data || String.IsNullOrEmpty( SGT.API.GetEventMainReturn.Data.Title ) )
			{
				LoadAsyncTexture_Server( m_roTextureName_Event_Coming_Soon, OnComplete_Event );
			}
			else
			{
				LoadAsyncTexture_Server( _strTextureName, OnComplete_Event );
			}
		}
		else
		{
			m_textureEvent.alpha = 0.4f;
			LoadAsyncTexture_Resource( m_roTextureName_Event, OnComplete_Event );
		}
	}

	private void LoadAsyncTexture_Resource( string _strTextureName, Action<Texture> _cOnAction )
	{
		// Resolves the name to a Resources path before the asynchronous load; the result arrives
		// through _cOnAction.
		string strResPath = TsPath.GetPathOfTexturePath_Resources( _strTextureName );
		SGT.Data.LoadAsync_ForceResources<Texture>( strResPath, _cOnAction );
	}

	private void LoadAsyncTexture_Server( string _strTextureName, Action<Texture> _cOnAction )
	{
		// The asset name is the texture name itself and the bundle is "<texture path>/<name>.ab",
		// e.g. name "x" gives bundle "<GetPathOfTexture()>/x.ab" holding asset "x".
		string strAssetFileName = string.Format( "{0}", _strTextureName );
		string strAssetBundleFileName = string.Format( "{0}/{1}.ab", TsPath.GetPathOfTexture(), strAssetFileName );
		SGT.Data.LoadAsync_ForceServerAssetBundle<Texture>( strAssetBundleFileName, strAssetFileName, _cOnAction );
	}

	private void	OnComplete_ChampionsTour( Texture _cTexture )
	{
		// The load finishes asynchronously, and Unity's null comparison also catches a UITexture
		// destroyed before the callback.
		if ( null == m_textureChampionsTour )
		{
			return;
		}
		m_textureChampionsTour.mainTexture = _cTexture;
	}

	private void	OnComplete_Event( Texture _cTexture )
	{
		if ( null == m_textureEvent )
		{
			return;
		}
		m_textureEvent.mainTexture = _cTexture;
	}


	//==============================================================//
	//!! Main-Function
	//==============================================================//
	private void LoadTableForServer_Main()
	{
		// Copies the server's album and music data into four tables in turn; a failed load only
		// logs a warning and the next table is still tried. OnRecv_Main calls it before switching
		// to the tour scene.
		main.mainReturn cMainReturn = SGT.API.MainReturn;
		if ( null == cMainReturn )
		{
			Debug.LogWarning( "[Single.API.MainReturn] is null" );
			return;
		}

		AlbumInfoTable albumInfoTable = SGT.Table.GetTable<AlbumInfoTable>();
		if ( albumInfoTable.LoadServerData( cMainReturn.Data.GameInfo.Album_language ) )
		{
		}
		else
		{
			Debug.LogWarning( "[" + typeof(AlbumInfoTable).Name + "] Load Fail." );
		}

		AlbumTable cAlbumTable = SGT.Table.GetTable<AlbumTable>();
		if ( cAlbumTable.LoadServerData( cMainReturn.Data.GameInfo.Album_list ) )
		{
		}
		else
		{
			Debug.LogWarning( "[" + typeof(AlbumTable).Name + "] Load Fail." );
		}

		MusicInfoTable musicInfoTable = SGT.Table.GetTable<MusicInfoTable>();
		if ( musicInfoTable.LoadServerData( cMainReturn.Data.GameInfo.Music_language ) )
		{
		}
		else
		{
			Debug.LogWarning( "[" + typeof(MusicInfoTable).Name + "] Load Fail." );
		}

		MusicTable cMusicTable = SGT.Table.GetTable<MusicTable>();
		if ( cMusicTable.LoadServerData( cMainReturn.Data.GameInfo.Music_list ) )
		{
		}
		else
		{
			Debug.LogWarning( "[" + typeof(MusicTable).Name + "] Load Fail." );
		}
	}

	private void OnRecv_TourMain( tour.tourMainReturn data )
	{
		SGT.UIMain.ActivateWaiting( false );

		// With no tour season the user sees a popup and the flag is released; otherwise the main
		// data is fetched before the tour scene starts.
		if ( TourUtils.eTourSeasonCategory.NoTour == TourUtils.GetSeasonCategory( data.Data.Mode ) )
		{
			SGT.UIOutGame.OpenPopup( TsUIOutGamePopupManager.eOutGamePopup.Ok, TsUtil.GetSystemString(eSystemStringType.Tour_POPUP_Data_NOTOUR) );
			m_bClickedTour = false;
		}
		else
		{
			this.ReqMain();
		}
	}

	private void	OnError_TourMain( common.errorRetCode errCode, bool result )
	{
		SGT.UIMain.ActivateWaiting( false );
		SGT.UIMain.OpenPopup( TsUtil.GetSystemString( eSystemStringType.Network_Check_Network_Common ) );
		m_bClickedTour = false;
	}

	private void	ReqMain()
	{
		SGT.UIMain.ActivateWaiting( true );
		SGT.API.ReqMain( OnRecv_Main, OnError_Main, false );
	}

	/// <summary>
	/// Tables are loaded first so that the tour scene started below finds them filled.
	/// </summary>
	private void OnRecv_Main( main.mainReturn data )
	{
		this.LoadTableForServer_Main();
		SGT.UIMain.ActivateWaiting(false);
		SGT.Sound.FadeOutVolume_MainBGM();
		SGT.Scene.RunOutGameToTour();
		m_bClickedTour = false;
	}

	private void OnError_Main( common.errorRetCode _errorRetCode, bool _bUseOpenPopup )
	{
		SGT.UIMain.ActivateWaiting( false );
		SGT.UIMain.OpenPopup( TsUtil.GetSystemString( eSystemStringType.Network_Check_Network_Common ) );
		m_bClickedTour = false;
	}

	private void	ReqGetEventMain()
	{
		SGT.UIMain.ActivateWaiting( true );
		m_bClickedEventMode = true;
		SGT.API.ReqGetEventMain( OnRecv_GetEventMain, OnError_GetEventMain );
	}

	private void	OnRecv_GetEventMain( eventMode.getEventMainReturn data )
	{
		SGT.UIMain.ActivateWaiting( false );
		m_bClickedEventMode = false;
		// A response without a title means no event is running; the spinner is hidden and nothing
		// opens.
		if ( null == data || null == data.Data || String.IsNullOrEmpty( data.Data.Title ) )
		{
			return;
		}
		//팝업 정상 처리
		OnEventConfirmMovie_EventMode( data );
	}

	private void	OnError_GetEventMain( common.errorRetCode _errorRetCode, bool _bUseOpenPopup )
	{
		SGT.UIMain.ActivateWaiting( false );
		m_bClickedEventMode = false;
	}


	//==============================================================//
	//!! Notice
	//==============================================================//
	private void	OnClickNotice( ref NoticeData _cNoticeData )
	{
		// Routes by location: http/https links open externally, the fixed store token opens the
		// store, and any other string is treated as a panel name for MoveMenu.
		if ( null == _cNoticeData )
			return;

		if ( String.IsNullOrEmpty( _cNoticeData.strLocationURL ) )
			return;

		if ( _cNoticeData.strLocationURL.StartsWith( "http://" ) ||
			 _cNoticeData.strLocationURL.StartsWith( "https://" ) )
		{
			TsUtil.OpenURL( _cNoticeData.strLocationURL );
		}
		else if ( _cNoticeData.strLocationURL.Equals( "AppStore_TWC" ) )
		{
			SGT.Global.OpenStore_TWC();
		}
		else
		{
			this.MoveMenu( _cNoticeData.strLocationURL );
		}
	}

	private void OnCenterNoticeItem( GameObject centeredObject )
	{
		// Finds the centered item's position among the grid children; if it is not found,
		// m_iCurrentIndex keeps its old value.
		Transform trCenterItem = centeredObject.transform;
		List<Transform> listChild = m_UIGrid.GetChildList();
		for ( int i = 0; i < listChild.Count; i++ )
		{
			if ( trCenterItem == listChild[i] )
			{
				m_iCurrentIndex = i;
				break;
			}
		}
	}

	private void OnEventPrev()
	{
		// Restarts the automatic countdown, so a manual move is not followed at once by a timer
		// move.
		CenterOnNoticeItem( m_iCurrentIndex - 1 );
		this.m_fPrevTime = Time.time;
	}

	private void OnEventNext()
	{
		CenterOnNoticeItem( m_iCurrentIndex + 1 );
		m_fPrevTime = Time.time;
	}


	//==============================================================//
	//!! TourMovie
	//==============================================================//
	long ConfirmMovie( string strMovieName, ref List<string> _listDownloadMovieList )
	{
		// Returns a movie's download size and adds its name to the list when the file is absent or
		// fails validation. An empty name or a present, valid file returns 0 and adds nothing.
		// Callers sum the results.
		if ( false == String.IsNullOrEmpty( strMovieName ) )
		{
			// 무비 파일 확인
			if ( false == SGT.File.ExistsFile( strMovieName, eAssetBundleType.movie, TsMusicAssetType.None ) ||
				 false == TsUtil.IsValidDownloadFile( strMovieName, eAssetBundleType.movie, TsMusicAssetType.BGA ) )
			{
				_listDownloadMovieList.Add( strMovieName );
				return TsUtil.GetDownloadFileSize( strMovieName, eAssetBundleType.movie, TsMusicAssetType.BGA );
			}
		}

		return 0;
	}

	//!!
	//!! ChampionsTour
	//!!
	void OnEventConfirmMovie_ChampionsTour()
	{
		if ( SGT.Global.UseOfflineMode )
			return;

		DefaultSettingTable cDefaultSetting = SGT.Table.GetTable<DefaultSettingTable>();
		if ( null == cDefaultSetting )
		{
			return;
		}

		// The shared list is cleared so that names from an earlier check do not carry over; the
		// popup closure below reads this field when OK is pressed.
		m_listDownloadMovieList.Clear();
		long iBGASize_Bytes = 0;

		// 인트로 무비
		iBGASize_Bytes = ConfirmMovie( cDefaultSetting.GetTourIntroMovieURL(), ref m_listDownloadMovieList );

		// 대기 실에서 발생 다운로드 용량
		iBGASize_Bytes += ConfirmMovie( cDefaultSetting.GetTourBGMovieURL(), ref m_listDownloadMovieList );

		// Download
		if ( 0 >= m_listDownloadMovieList.Count )
		{
			// Nothing to download goes straight to the tour request; otherwise the summed size is
			// confirmed first, and the download popup's OK continues to OnEventChampionsTour.
			OnEventChampionsTour();
		}
		else
		{
			OnOpenPopupConfirmDownloadBGA(
				iBGASize_Bytes,
				delegate() {
					OnOpenPopup_DownloadMovie( m_listDownloadMovieList, OnEventChampionsTour );
				}
			);
		}
	}

	//!!
	//!! ChampionsTour
	//!!
	void OnEventChampionsTour()
	{
		// Guards again because this is also reached as the download popup's OK callback.
		if ( SGT.Global.UseOfflineMode )
			return;

		if ( m_bClickedTour )
			return;

		m_bClickedTour = true;

		SGT.UIMain.ActivateWaiting( true );
		SGT.API.ReqTourMain( OnRecv_TourMain, OnError_TourMain );
	}

	//!!
	//!! EventMode
	//!!
	void OnEventConfirmMovie_EventMode( eventMode.getEventMainReturn data )
	{
		if ( SGT.Global.UseOfflineMode )
			return;

		// An event without a movie name stops here and opens no popup.
		if ( null == data || null == data.Data || String.IsNullOrEmpty( data.Data.Movie ) )
		{
			return;
		}

		// Same flow as the tour: the list is cleared, one movie is checked, and either the event
		// popup opens directly or it follows the size confirmation and download.
		m_listDownloadMovieList.Clear();
		long iBGASize_Bytes = 0;

		// 인트로 무비
		iBGASize_Bytes = ConfirmMovie( data.Data.Movie, ref m_listDownloadMovieList );

		// Download
		if ( 0 >= m_listDownloadMovieList.Count )
		{
			OnOpenPopup_EventMain();
		}
		else
		{
			OnOpenPopupConfirmDownloadBGA(
				iBGASize_Bytes,
				delegate() {
					OnOpenPopup_DownloadMovie( m_listDownloadMovieList, OnOpenPopup_EventMain );
				}
			);
		}
	}

	//!!
	//!! EventMode
	//!!
	void OnEventOpenEventMode()
	{
		if ( SGT.Global.UseOfflineMode )
			return;

		this.ReqGetEventMain();
	}



	//==============================================================//
	//!!	MoviePopup
	//==============================================================//
	/// <summary>
	/// Open Popup - Confirm Download BGA
	/// </summary>
	void	OnOpenPopupConfirmDownloadBGA( long _iBGASize_Bytes, Action _onOK )
	{
		// KB
		int iBGASize_KB = (int)( _iBGASize_Bytes / 1000 );
		// The KB figure above comes from integer division by 1000, e.g. 2,500,000 bytes shows 2500
		// and anything under 1000 bytes shows 0; the system string is expected to take it as {0}.
		string strFormat = TsUtil.GetSystemString( eSystemStringType.OutGame_4000104 );
		string strSizeKB = string.Format( strFormat, iBGASize_KB );
		SGT.UIOutGame.OpenPopup(
			TsUIOutGamePopupManager.eOutGamePopup.OkCancel_Big,
			strSizeKB,
			_onOK
		);
	}

	void	OnOpenPopup_EventMain()
	{
		SGT.UIOutGame
			.OpenPopup(
				TsUIOutGamePopupManager.eOutGamePopup.EventMode_Main,
				delegate() { OnOK_EventMain(); }
			);
	}

	void	OnOK_EventMain()
	{
	}

	/// <summary>
	/// Open Popup - Confirm All Movie.
	/// </summary>
	/// <param name="_listDownloadMovieList"></param>
	/// <param name="_onOK"></param>
	void	OnOpenPopup_DownloadMovie( List<string> _listDownloadMovieList, Action _onOK )
	{
		// The popup receives the list of missing movie names and calls _onOK after it closes.
		SGT.UIOutGame
			.OpenPopup( TsUIOutGamePopupManager.eOutGamePopup.DownloadAll_Movie, _listDownloadMovieList, _onOK );
	}

	//==============================================================//
	//!!	Protocol ( UnityEvent )
	//=============================================================//
	public void OnUIEventPrev()
	{
		// Public entry points bound to UI events in the scene; each forwards to the private
		// handler.
		OnEventPrev();
	}

	public void OnUIEventNext()
	{
		OnEventNext();
	}

	public void OnUIEventChampionsTour()
	{
		Debug.Log( "OnUIEventChampionsTour()" );
		this.OnEventConfirmMovie_ChampionsTour();
	}

	public void OnUIEventOpenEventMode()
	{
		Debug.Log( "OnUIEventOpenEventMode()" );
		this.OnEventOpenEventMode();
	}


	//==============================================================//
	//!! PP Log
	//==============================================================//
	private void OnLogNotice_View( ref NoticeData _cNoticeData )
	{
		if ( null == _cNoticeData )
			return;

		// The analytics label is "<notice name>_<GeoIP country>"; view and click differ only in
		// the event name.
		string strAddMessage = string.Format( "{0}_{1}", _cNoticeData.strNoticeName, SGT.Global.GeoIPCountry );
		SGT.Analytics.LogEvent( "OutGame", "Notice_View", strAddMessage );
	}

	private void OnLogNotice_Click( ref NoticeData _cNoticeData )
	{
		if ( null == _cNoticeData )
			return;

		string strAddMessage = string.Format( "{0}_{1}", _cNoticeData.strNoticeName, SGT.Global.GeoIPCountry );
		SGT.Analytics.LogEvent( "OutGame", "Notice_Click", strAddMessage );
	}
}
