/*
 * Fills the more-games panel with the entries from the cached server response followed by one
 * fixed local entry, shows them through a preassigned pool of item controllers and keeps a
 * navigator in step with the centered item. OnEnable rebuilds the list and fades the main BGM out;
 * OnDisable fades it back in. The class also exposes callbacks for a list view and relays
 * scrollbar values through a static event.
 */
using System.Collections.Generic;
using UnityEngine;

public class TsUIOutGameMainManager_MoreGame : TsUIOutGameMainManager_Base
{
	public CUIListView				m_listViewMoreGameList;
	public UIPanel 					m_panelScrollView;
	public Transform				m_trTweenPosition;
	public UICenterOnChild			m_cUICenterOnChild;
	public UIGrid					m_gridMoreGameList;
	public TsUIMoreGameListNavigatorManager	m_cTsUIMoreGameListNavigatorManager;
	/// <summary>
	/// Server entries come first and the local entry last; a list position matches the controller
	/// at the same position in m_listUIMoreGameItemControllerList.
	/// </summary>
	protected List<TsMoreGameItemData>	m_listMoreGameItemDataList = new List<TsMoreGameItemData>();

	public	float 				m_fMaxTweenPosition	= 400.0f;
	/// <summary>
	/// Fixed controller pool: entries beyond its size are not shown, and surplus controllers are
	/// hidden.
	/// </summary>
	public List<TsUIMoreGameItemController>	m_listUIMoreGameItemControllerList	= new List<TsUIMoreGameItemController>();

	//==============================================================//
	//!! Event-Function.
	//==============================================================//
	public delegate void OnValueChangeScrollBarDelegate( float _fValue );
	/// <summary>
	/// Static, so subscribers receive values from any instance's OnValueChangeScrollBar.
	/// </summary>
	public static event TsUIOutGameMainManager_MoreGame.OnValueChangeScrollBarDelegate OnValueChangeScrollBarEvent;

	//==============================================================//
	//!! Base-Function.
	//==============================================================//
	private void OnEnable()
	{
		this.AddEvent();
		this.Initialize();
		// Volume changes are skipped when the sound manager singleton does not exist.
		if ( TsMonoSingleton<SoundManagerSGT>.Exists )
		{
			SGT.Sound.FadeOutVolume_MainBGM();
		}

		OnPPLog_IMP();
	}

	private void	OnPPLog_IMP()
	{
	}

	private void OnDisable()
	{
		this.RemoveEvent();
		if ( TsMonoSingleton<SoundManagerSGT>.Exists )
		{
			SGT.Sound.FadeInVolume_MainBGM();
		}
	}

	//==============================================================//
	//!! Base-Function.
	//==============================================================//
	private void	AddEvent()
	{
	}

	private void	RemoveEvent()
	{
	}


	//==============================================================//
	//!!	Main-Function.
	//==============================================================//

	//!!
	//!! Init
	//!!
	private void Initialize()
	{
		// Plain assignment replaces any earlier onCenter handler, so repeated OnEnable calls do
		// not stack callbacks.
		m_cUICenterOnChild.onCenter = OnCenterMoreGameList;
		InitMoreGameList();
	}

	private void InitMoreGameList()
	{
		// Cleared on each enable so that reopening the panel does not append the entries again.
		m_listMoreGameItemDataList.Clear();
		SetServerMoreGameList();
		SetLocalMoreGameList();
		SetMoreGameList();
	}

	private void SetLocalMoreGameList()
	{
		int id = 0;		//MORE GAMES 리스트에 중복된 앱 아이디가 존재하는 경우 뷰어에서 리스트에 출력하지 않는다. 따라서 양수값은 사용하지 못한다.
		m_listMoreGameItemDataList.Add(
			new TsMoreGameItemData(
				id,
				"DJMaxGlobal",
				"https://www.social.example/moregames_official",
				"https://www.social.example/moregames_official",
				TsMoreGameItemData.eMoreGameType.img,
				string.Empty,
				"DJMaxGlobal",
				"moregames_04",
				false,
				false,
				false,
				false,
				true
			)
		);
	}

	private void SetServerMoreGameList()
	{
		// Null check.
		if ( null == SGT.API.MoreGamesReturn || null == SGT.API.MoreGamesReturn.Data )
		{
			return;
		}

		Dictionary<short, main.moreGamesRetDataInfo> minfo = SGT.API.MoreGamesReturn.Data;
		foreach ( KeyValuePair<short, main.moreGamesRetDataInfo> v in minfo )
		{
			Debug.LogFormat( "[moreGamesRetDataInfo] {0}:{1}", v.Key, v.Value );
			m_listMoreGameItemDataList.Add( new TsMoreGameItemData(
				v.Value.App_id,
				v.Value.Material_id,
				v.Value.Material_name,
				v.Value.Link_url_aos,
				v.Value.Link_url_ios,
				TsUtil.StringToEnum<TsMoreGameItemData.eMoreGameType>( v.Value.Material_type ),
				v.Value.Material_link,
				v.Value.Link_text,
				v.Value.Thumbnail_url,
				v.Value.Material_category,
				v.Value.Icon_url,
				v.Value.Update_date
			));
		}
	}

	private void SetMoreGameList()
	{
		Debug.Assert( false == ( null == m_listMoreGameItemDataList ) );
		Debug.Assert( false == ( null == m_listUIMoreGameItemControllerList ) );

		int iMoreGameInfoCount = m_listMoreGameItemDataList.Count;
		// E.g. 5 controllers and 3 entries: controllers 0 to 2 are shown and filled, 3 and 4 are
		// hidden, and the navigator is set up for 3.
		for ( int i = 0; i < m_listUIMoreGameItemControllerList.Count; ++i )
		{
			if ( i < iMoreGameInfoCount )
			{
				TsUtil.Activate( m_listUIMoreGameItemControllerList[i].gameObject, true );
				m_listUIMoreGameItemControllerList[i].SetInfo( m_listMoreGameItemDataList[i] );
			}
			else
			{
				TsUtil.Activate( m_listUIMoreGameItemControllerList[i].gameObject, false );
			}
		}

		//	Init navigator
		InitNavigator( iMoreGameInfoCount );

		// Reposition
		Debug.Assert( null != m_gridMoreGameList );
		// The grid is repositioned after the activations so that hidden controllers leave no gaps.
		m_gridMoreGameList.Reposition();
	}

	private void InitNavigator( int _iCount )
	{
		Debug.Assert( null != m_cTsUIMoreGameListNavigatorManager );
		m_cTsUIMoreGameListNavigatorManager.InitNavigator( _iCount );
	}

	private void SetNavigator( int _iIndex )
	{
		Debug.Assert( null != m_cTsUIMoreGameListNavigatorManager );
		m_cTsUIMoreGameListNavigatorManager.SetNavigator( _iIndex );
	}

	private void	OnCenterMoreGameList( GameObject _goCenterObject )
	{
		TsUIMoreGameItemController cUIController = _goCenterObject.GetComponent<TsUIMoreGameItemController>();

		// The navigator index comes from the controller's own m_iIndex, not from its place among
		// the grid children.
		this.SetNavigator( cUIController.m_iIndex );
	}

	private void	ExcuteCustomSort()
	{
	}

	private void	RefreshListView()
	{
		TsUtil.Assert( null != m_listMoreGameItemDataList, "m_listMusicItemDataList is null" );
		m_listViewMoreGameList.Refresh();
	}

	public void	InitListView()
	{
		// All callbacks are assigned before Init, which may query the item count and update items.
		m_listViewMoreGameList.OnUpdateItem = OnUpdateItem;
		m_listViewMoreGameList.OnGetItemCount = OnGetItemCount;
		m_listViewMoreGameList.OnUpdateScrollViewDragging = OnUpdateScrollViewDragging;

		m_listViewMoreGameList.Init();
		m_listViewMoreGameList.SetFocus( 0 );
	}

	public void	OnUpdateItem( int index, GameObject go )
	{
		if ( null == m_listMoreGameItemDataList )
			return;

		TsUIMoreGameItemController	cUIController = go.GetComponent<TsUIMoreGameItemController>();
		if ( null != cUIController )
		{
			// The index is expected to lie below the count that OnGetItemCount reports.
			cUIController.SetInfo( m_listMoreGameItemDataList[index] );
		}
	}

	public int	OnGetItemCount()
	{
		if ( null == m_listMoreGameItemDataList )
			return 0;

		return m_listMoreGameItemDataList.Count;
	}

	public void	OnUpdateScrollViewDragging(int _iIndex )
	{
	}

	public void	OnValueChangeScrollBar( float _fValue )
	{
		// The check avoids invoking the event when nothing is subscribed.
		if ( null != OnValueChangeScrollBarEvent )
		{
			OnValueChangeScrollBarEvent( _fValue );
		}
	}
}
