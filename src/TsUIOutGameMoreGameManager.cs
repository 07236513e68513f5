/*
 * Runs the more-games screen. Each time the object is enabled, it logs the screen, hooks the
 * centering callback and rebuilds the item list from server data plus one local entry. It then
 * fills the pre-placed item controllers and the page navigator. The main BGM fades out while the
 * screen is shown and back in when it is disabled. Centering an item updates the navigator, and
 * Escape closes the screen while no popup is active. InitListView and its callbacks wire the same
 * data list into a CUIListView when called.
 */
using UnityEngine;
using System.Collections.Generic;

public class TsUIOutGameMoreGameManager : MonoBehaviour {
	public delegate void OnValueChangeScrollBarDelegate( float _fValue );
	/// <summary>
	/// Static, so every listener receives values forwarded by any instance's
	/// OnValueChangeScrollBar.
	/// </summary>
	public static event OnValueChangeScrollBarDelegate OnValueChangeScrollBarEvent = null;

	public CUIListView m_listViewMoreGameList;
	public UIPanel m_panelScrollView;
	public Transform	m_trTweenPosition;
	public UICenterOnChild m_cUICenterOnChild;
	public UIGrid m_gridMoreGameList;
	public TsUIMoreGameListNavigatorManager m_cTsUIMoreGameListNavigatorManager;
	protected List<TsMoreGameItemData> m_listMoreGameItemDataList = new List<TsMoreGameItemData>();
	public float m_fMaxTweenPosition = 400f;
	public List<TsUIMoreGameItemController> m_listUIMoreGameItemControllerList = new List<TsUIMoreGameItemController>();

	void Start ()
	{

	}

	/// <summary>
	/// Initialize rebuilds the list on every enable; the BGM fade is skipped when no sound manager
	/// exists.
	/// </summary>
	void OnEnable()
	{
		AddEvent();
		Initialize();
		if( TsMonoSingleton<SoundManagerSGT>.Exists )
		{
			SGT.Sound.FadeOutVolume_MainBGM();
		}

		OnPPLog_IMP();
	}

	private void OnPPLog_IMP()
	{
	}

	void OnDisable()
	{
		RemoveEvent();
		if( TsMonoSingleton<SoundManagerSGT>.Exists )
		{
			SGT.Sound.FadeInVolume_MainBGM();
		}
	}

	void Update()
	{
		if( null == gameObject || false == gameObject.activeInHierarchy )
		{
			return;
		}

		// Escape closes the screen only while no out-game popup is active.
		if( Input.GetKeyDown(KeyCode.Escape) && false == SGT.UIOutGame.IsActiveAnyPopup() )
		{
			OnUIEventClose();
		}
	}
	private void AddEvent()
	{
		
	}

	private void RemoveEvent()
	{

	}

	private void Initialize()
	{
		SGT.Analytics.LogScreen ("OutGame", "MoreGames", string.Empty);
		// Assigned rather than added, so repeated enables replace the handler instead of stacking
		// it.
		m_cUICenterOnChild.onCenter = OnCenterMoreGameList;
		InitMoreGameList();
	}

	private void InitMoreGameList()
	{
		// Cleared first because this runs on every enable. Server items are added before the local
		// one, so the local entry ends up last.
		m_listMoreGameItemDataList.Clear();
		
		SetServerMoreGameList();
		SetLocalMoreGameList();

		SetMoreGameList();
	}

	private void SetLocalMoreGameList()
	{
		// The local entry uses index 0 regardless of how many server items come before it.
		int _iIndex = 0;

		m_listMoreGameItemDataList.Add(
			new TsMoreGameItemData(
									_iIndex,
									"DJMaxGlobal",
									"https://social.example/moregames-official",
									"https://social.example/moregames-official",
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
		// With no server response or no data, only the local entry is listed.
		if( null == SGT.API.MoreGamesReturn || null == SGT.API.MoreGamesReturn.Data )
			return;

		Dictionary<short, main.moreGamesRetDataInfo> _cDic = SGT.API.MoreGamesReturn.Data;
		foreach( KeyValuePair<short, main.moreGamesRetDataInfo> _item in _cDic)
		{
			Debug.LogFormat("[moreGamesRetDataInfo] {0}:{1}", _item.Key, _item.Value);

			m_listMoreGameItemDataList.Add(
				new TsMoreGameItemData(
										_item.Value.App_id,
										_item.Value.Material_id,
										_item.Value.Material_name,
										_item.Value.Link_url_aos,
										_item.Value.Link_url_ios,
										TsUtil.StringToEnum<TsMoreGameItemData.eMoreGameType>(_item.Value.Material_type),
										_item.Value.Material_link,
										_item.Value.Link_text,
										_item.Value.Thumbnail_url,
										_item.Value.Material_category,
										_item.Value.Icon_url,
										_item.Value.Update_date
									   )

			);
		}
	}

	private void SetMoreGameList()
	{
		Debug.Assert( null != m_listMoreGameItemDataList );
		Debug.Assert( null != m_listUIMoreGameItemControllerList );
		
		int _iCount = m_listMoreGameItemDataList.Count;
		// Controllers are pre-placed: the first count are shown and filled in data order, and the
		// rest are hidden; data items beyond the controller count are not shown. E.g. 3 items and
		// 5 controllers show controllers 0 to 2.
		for( int idx = 0; idx < m_listUIMoreGameItemControllerList.Count; ++idx )
		{
			if( idx < _iCount )
			{
				TsUtil.Activate( m_listUIMoreGameItemControllerList[idx].gameObject, true );
				m_listUIMoreGameItemControllerList[idx].SetInfo(m_listMoreGameItemDataList[idx]);
			}
			else
			{
				TsUtil.Activate( m_listUIMoreGameItemControllerList[idx].gameObject, false );
			}
		}

		// The navigator receives the data count, not the number of controllers shown.
		InitNavigator(_iCount);
	
		Debug.Assert(null != m_gridMoreGameList );
		// Repositioned last, once the set of active controllers is final.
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

	#region ui event

	#region center_event

	/// <summary>
	/// Called by UICenterOnChild. The centered object must carry a TsUIMoreGameItemController, and
	/// the navigator treats its m_iIndex as 1-based.
	/// </summary>
	private void OnCenterMoreGameList(GameObject centeredObject) 
	{
		TsUIMoreGameItemController _cTsUIMoreGameItemController = centeredObject.GetComponent<TsUIMoreGameItemController>();

		SetNavigator(_cTsUIMoreGameItemController.m_iIndex);
	}

	#endregion center_event

	#region listview
	
	private void ExcuteCustomSort()
	{
	}

	private void RefreshListView()
	{
		TsUtil.Assert( null != m_listMoreGameItemDataList, "m_listMusicItemDataList is null" );
		
		m_listViewMoreGameList.Refresh();
	}
	
	/// <summary>
	/// The callbacks are set before Init; the list view then focuses the first item.
	/// </summary>
	public void InitListView()
	{
		m_listViewMoreGameList.OnUpdateItem = OnUpdateItem;
		m_listViewMoreGameList.OnGetItemCount = OnGetItemCount;
		m_listViewMoreGameList.OnUpdateScrollViewDragging = OnUpdateScrollViewDragging;
		m_listViewMoreGameList.Init();
		m_listViewMoreGameList.SetFocus(0);
	}
	
	public void OnUpdateItem(int index, GameObject go) 
	{
		if( null == m_listMoreGameItemDataList )
		{
			return;
		}

		TsUIMoreGameItemController _cTsUIMoreGameItemController = go.GetComponent<TsUIMoreGameItemController>();
		if( null != _cTsUIMoreGameItemController )
		{
			// The list view's index is used directly as a position in the data list.
			_cTsUIMoreGameItemController.SetInfo( m_listMoreGameItemDataList[index] );
		}
	}
	
	public int OnGetItemCount( )
	{
		// A null list reports zero items.
		if( null == m_listMoreGameItemDataList )
		{
			return 0;
		}
		
		return m_listMoreGameItemDataList.Count;
	}
	
	public void OnUpdateScrollViewDragging( int _iIndex )
	{
	}
		
	#endregion
	
	
	#region close
	
	protected void ClosePopup()
	{
		// SendMessage calls a method named Close on every component of this GameObject that has
		// one.
		gameObject.SendMessage("Close");
	}

	private void InActiveMoreGamePanel()
	{
		SGT.UIOutGame.ActivatePanel(ePanelOutGame.MoreGames, false);
	}

	#endregion	


	/// <summary>
	/// Forwards the scroll bar value to every subscriber of the static event, and does nothing when
	/// there are none.
	/// </summary>
	public void OnValueChangeScrollBar(float _fValue)
	{
		if( null != OnValueChangeScrollBarEvent )
		{
			OnValueChangeScrollBarEvent(_fValue);
		}
	}

	public void OnUIEventClose()
	{
		ClosePopup();
	}
	#endregion
}
