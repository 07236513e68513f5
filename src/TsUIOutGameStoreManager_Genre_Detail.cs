/*
 * Shows one genre's song list opened from a store tab. SetGenre takes the genre item and its
 * server list, sets the title, rebuilds the item list and switches the object on. The list view
 * pulls rows through OnGetItemCount and OnUpdateItem, which read the inherited item list, so that
 * list must be rebuilt before the view refreshes. Escape or the close button asks the popup
 * component to close with a callback that deactivates the object. Disabling the object drops the
 * server data.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class TsUIOutGameStoreManager_Genre_Detail : TsUIOutGameStoreManager_Base
{
	public delegate void OnValueChangeScrollBarDelegate(float _fValue);
	public static event OnValueChangeScrollBarDelegate OnValueChangeScrollBarEvent;

	public CUIListView											m_listViewMusicList			  = null;
	public UILabel												m_labelTitle				  = null;

	TsStoreGenreItemData										m_cStoreGenreItemData		  = null;
	main.newStoreListRetDataInfo								m_newStoreListRetDataInfo	  = null;


	void Start()
    {
	}
	
	void OnEnable()
	{
		AddEvent ();
	}

	void OnDisable()
	{
		// With the server data dropped, a Refresh after the next enable but before SetGenre runs
		// again produces an empty list.
		m_newStoreListRetDataInfo = null;

		RemoveEvent ();
	}

    void Update()
    {
		// Skips input while hidden. The activeInHierarchy check also covers the case where a
		// parent is switched off.
		if (this.gameObject == null || this.gameObject.activeInHierarchy == false)
		{
			return;
		}

		// Escape closes this view only when no out-game popup is open.
		if (Input.GetKeyDown (KeyCode.Escape) && SGT.UIOutGame.IsActiveAnyPopup() == false )
		{	OnUIEventClose ();	}
	}

	private void AddEvent()
	{
	}

    private void RemoveEvent()
    {
    }

	private void Initialize()
	{
		SetTitle (m_cStoreGenreItemData.m_strTitle);
		
		InitMusicList ();
	}

	public void SetGenre (ref TsStoreGenreItemData _cStoreGenreItemData)
	{
		m_cStoreGenreItemData = _cStoreGenreItemData;
		// This must be set before Initialize, because Initialize builds the list from it.
		m_newStoreListRetDataInfo = m_cStoreGenreItemData.m_newStoreListRetDataInfo;
		
		Initialize ();
		
		Activate(true);
	}

	private void SetTitle(string _strTitle)
	{
		Debug.Assert (null != m_labelTitle);
		// Wraps the title in [b] markup so the label renders it bold.
		m_labelTitle.text = string.Format ("[b]{0}[/b]", _strTitle);			
	}

	private void InitMusicList()
	{	
		Debug.Assert (null != m_listStoreMusicItemDataList);
		// The list is cleared first because SetMusicList_Server only appends. Without this, a
		// second SetGenre would show every song twice.
		m_listStoreMusicItemDataList.Clear ();
		
		SetMusicList_Server();
		
		// 사용자 정의 정렬
		ExcuteCustomSort();
		
		InitListView ();
	}

	public override void Refresh (ref TsMusicItemData _cMusicItemData)
	{
		Debug.Assert (null != m_listStoreMusicItemDataList);
		m_listStoreMusicItemDataList.Clear ();

		SetMusicList_Server();
	
		// 사용자 정의 정렬
		ExcuteCustomSort();

		// 리스트 리프레쉬
		m_listViewMusicList.Refresh();
	}

	protected void SetMusicList_Server()
	{
		if (m_newStoreListRetDataInfo == null)
		{
			return;
		}
		
		MusicTable						cMusicTable				= SGT.Table.GetTable<MusicTable>();
		MusicInfoTable					cMusicInfoTable			= SGT.Table.GetTable<MusicInfoTable>();
		Debug.Assert (null != cMusicTable);
		Debug.Assert (null != cMusicInfoTable);
		
		int								iMusicIndex				= 0;
		MusicData						cMusicData				= null;
		MusicInfoData					cMusicInfoData			= null;
		
		// Entries are visited in the dictionary's enumeration order, and the item list keeps that
		// order.
		Dictionary<Int16/*Idx*/, main.newStoreListData> dicGenreDetailList = m_newStoreListRetDataInfo.Store_list;
		if (dicGenreDetailList == null)
		{
			Debug.LogError("dicGenreDetailList is null");
			return;
		}
		foreach(KeyValuePair<Int16/*Idx*/, main.newStoreListData> element in dicGenreDetailList)
		{
			iMusicIndex			= element.Value.Music_idx;
			cMusicData			= cMusicTable.GetMusicData(iMusicIndex);
			cMusicInfoData		= cMusicInfoTable.GetMusicInfoData(SGT.Global.Language, iMusicIndex);
			
			// Songs whose buy type is Default are left out, so the list can be shorter than the
			// server list. For example, 10 entries with 3 Default give 7 rows.
			if (cMusicData.goodsBuyType == eGoodsBuyType.Default)
			{
				continue;
			}
			
			m_listStoreMusicItemDataList.Add(new TsMusicItemData (ref cMusicData, ref cMusicInfoData));
		}
	}
	
	protected void SetMusicList()
	{
		MusicTable					cMusicTable				= SGT.Table.GetTable<MusicTable>();
		MusicInfoTable				cMusicInfoTable			= SGT.Table.GetTable<MusicInfoTable>();
		MusicListTable				cStoreListTable			= SGT.Table.GetTable<MusicListTable>();
			
		Debug.Assert (null != cMusicTable);
		Debug.Assert (null != cMusicInfoTable);
		Debug.Assert (null != cStoreListTable);
		
		int							iMusicIndex				= 0;
		MusicData					cMusicData				= null;
		MusicInfoData				cMusicInfoData			= null;
		Dictionary<int, MusicListData>	    dicStoreListData		= null;
		
		// A failed lookup is only logged. The null check below then stops the build and leaves the
		// list as it was.
		if (false == cStoreListTable.GetMusicListData(MusicListTable.eTab.TopChart, out dicStoreListData))
		{
			Debug.LogError("dicStoreListData is null");
		}

		if (dicStoreListData == null)
		{
			return;
		}
		
		foreach(KeyValuePair<int, MusicListData> element in dicStoreListData)
		{
			iMusicIndex			= element.Value.iMusicIndex;
			cMusicData			= cMusicTable.GetMusicData(iMusicIndex);
			cMusicInfoData		= cMusicInfoTable.GetMusicInfoData(SGT.Global.Language, iMusicIndex);
			
			m_listStoreMusicItemDataList.Add(new TsMusicItemData (ref cMusicData, ref cMusicInfoData));
		}
	}
	
	protected void SetTempMusicList ()
	{
		m_listStoreMusicItemDataList.Add(new TsMusicItemData ());
		m_listStoreMusicItemDataList.Add(new TsMusicItemData ());
		m_listStoreMusicItemDataList.Add(new TsMusicItemData ());
		m_listStoreMusicItemDataList.Add(new TsMusicItemData ());
		m_listStoreMusicItemDataList.Add(new TsMusicItemData ());
		m_listStoreMusicItemDataList.Add(new TsMusicItemData ());
		m_listStoreMusicItemDataList.Add(new TsMusicItemData ());
		m_listStoreMusicItemDataList.Add(new TsMusicItemData ());
		m_listStoreMusicItemDataList.Add(new TsMusicItemData ());
		m_listStoreMusicItemDataList.Add(new TsMusicItemData ());
		m_listStoreMusicItemDataList.Add(new TsMusicItemData ());
	}

	private void ExcuteCustomSort()
	{
	}
	
	private void ExcuteCustomSort(Comparison<TsMusicItemData> _onCustomSort)
	{
		if (m_listStoreMusicItemDataList != null)
		{
			// Sorts in place with the given comparison. List.Sort is not stable, so items that
			// compare equal may swap places.
			m_listStoreMusicItemDataList.Sort (_onCustomSort);
		}
	}
	
	private void RefreshListView()
	{
		TsUtil.Assert (null != m_listStoreMusicItemDataList, "m_listMusicItemDataList is null");
	
		// 리스트 리프레쉬
		m_listViewMusicList.Refresh();
	}

	private void SetFocusSavedPosition()
	{
	}

	/// <summary>
    /// 리스트뷰를 초기화합니다.
    /// </summary>
    public void InitListView()
    {
		Debug.Assert (null != m_listViewMusicList);

		// These are assigned before Init runs, so the view already has its data sources when it
		// starts.
		m_listViewMusicList.OnUpdateItem             = this.OnUpdateItem;
		m_listViewMusicList.OnGetItemCount           = this.OnGetItemCount;
		m_listViewMusicList.OnUpdateScrollViewDragging = this.OnUpdateScrollViewDragging;
		
		m_listViewMusicList.Init();
		m_listViewMusicList.SetFocus(0, null);
    }
	
    public void OnUpdateItem(int index, GameObject go) 
	{
		if (m_listStoreMusicItemDataList == null)
		{
			return;
		}
		
		TsUIStoreMusicItemController cItemController = go.GetComponent<TsUIStoreMusicItemController>();
		if (null != cItemController)
		{
			// The list view supplies index and it is used directly, so it must stay below the
			// value OnGetItemCount returned.
			cItemController.SetInfo(m_listStoreMusicItemDataList[index]);
		}
	}
	
	public int OnGetItemCount() 
	{		
		// A null list reports zero rows rather than throwing.
		if (m_listStoreMusicItemDataList == null)
		{
			return 0;
		}
		
		return m_listStoreMusicItemDataList.Count;
	}
	
	public void OnUpdateScrollViewDragging(int _iIndex)
	{
	}
	
	private void Activate(bool _bActive)
	{	TsUtil.Activate(this.gameObject, _bActive);	}

	private void Close()
	{
		// Passes OnClose, which deactivates the object, as the callback for
		// TsUIPopupInOutPosition's Close.
		this.gameObject.GetComponent<TsUIPopupInOutPosition>().Close(this.OnClose);
	}

	public void OnValueChangeScrollBar(float _fValue)
	{
		if (null != OnValueChangeScrollBarEvent)
		{
			// Forwards the value to any static subscribers. With none, it does nothing.
			OnValueChangeScrollBarEvent(_fValue);
		}
	}
	
	private void OnClose()
	{
		Activate(false);
	}

	public void OnUIEventClose()
	{
		Close();
	}
}
