/*
 * Builds the store genre list each time the component is enabled. It clears its list, adds the
 * server store entries whose Store_type matches a fixed value, and binds a CUIListView to the
 * result. The list view reads data through the OnGetItemCount and OnUpdateItem callbacks. Each row
 * gets its TsStoreGenreItemData through a SendMessage call to SetInfo. Refresh repeats the same
 * rebuild, and a static event relays scroll-bar values to listeners.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using static SGT;

public class TsUIOutGameStoreGenreListManager : MonoBehaviour
{
	public CUIListView m_listViewMusicList;

	public delegate void OnValueChangeScrollBarDelegate(float _fValue);
	/// <summary>
	/// Static, so subscribers get values from every instance and keep receiving them until they
	/// unsubscribe.
	/// </summary>
	public static event OnValueChangeScrollBarDelegate OnValueChangeScrollBarEvent;

	/// <summary>
	/// Rebuilt from scratch on each enable or Refresh; the row index passed to OnUpdateItem indexes
	/// straight into this list.
	/// </summary>
	protected List<TsStoreGenreItemData> m_listStoreGenreItemDataList = new List<TsStoreGenreItemData>();

//===============================================================
#region Application
//===============================================================
	private void Start()
	{
	}

	private void OnEnable()
	{
		AddEvent();
		// Runs on every enable, not only the first, so re-showing the screen reloads the server
		// data and resets the list view.
		Initialize();
	}

	private void OnDisable()
	{
		RemoveEvent();
		// Ends pending Invoke calls and coroutines on this component so none run while it is
		// disabled.
		CancelInvoke();
		StopAllCoroutines();
	}
	#endregion

//===============================================================
#region Event
//===============================================================

	void AddEvent()
	{
	}

	void RemoveEvent()
	{
	}

#endregion
	
//===============================================================
#region Custom
//===============================================================
	private void Initialize()
	{
		InitMusicList();
	}

	
	private void InitMusicList()
	{
		// Cleared first so that repeated enables or Refresh calls do not append duplicate entries.
		m_listStoreGenreItemDataList.Clear();
		SetMusicList_Server();
		ExcuteCustomSort();

		// Binding happens after the data is filled, so the list view sees the new item count.
		InitListView();
	}
	
	public void Refresh()
	{
		InitMusicList();
	}

	
	protected void SetMusicList_Server()
	{
		MusicTable oMusicTable	= SGT.Table.GetTable<MusicTable>();
		MusicInfoTable oMusicInfoTable = SGT.Table.GetTable<MusicInfoTable>();

		Debug.Assert(null != oMusicTable);
		Debug.Assert(null != oMusicInfoTable);

		int iMusicIndex = 0;
		int iCount = 0;

		MusicData oMusicData = null;
		MusicInfoData oMusicInfoData = null;

		// Only entries with this Store_type value become genre items; all other entries in
		// NewStoreListReturn.Data are skipped.
		short sStoreType = 99;


		main.newStoreListRetDataInfo newStore = null;
		foreach (var pair in SGT.API.NewStoreListReturn.Data)
		{
			if(pair.Value.Store_type == sStoreType)
			{
				// iCount grows only for entries that are kept, so indices run 0, 1, 2 in
				// dictionary enumeration order with no gaps.
				m_listStoreGenreItemDataList.Add(new TsStoreGenreItemData(iCount++, pair.Value));
			}
		}
	}

	protected void SetMusicList()
	{
		MusicTable oMusicTable	= SGT.Table.GetTable<MusicTable>();
		MusicInfoTable oMusicInfoTable = SGT.Table.GetTable<MusicInfoTable>();
		MusicListTable oStoreListTable = SGT.Table.GetTable<MusicListTable>();

		Debug.Assert(null != oMusicTable);
		Debug.Assert(null != oMusicInfoTable);
		Debug.Assert(null != oStoreListTable);

		Dictionary<int, MusicListData> dicMusicListData = null;
		// Logs an error and stops when the FreeSong tab has no data.
		if (!oStoreListTable.GetMusicListData(MusicListTable.eTab.FreeSong, out dicMusicListData))
		{
			Debug.LogError("dicMusicListData is null");
			return;
		}

		int iMusicIndex = 0;
		MusicData oMusicData = null;
		MusicInfoData oMusicInfoData = null;
				
		foreach(KeyValuePair<int, MusicListData> iter in dicMusicListData)
		{
			iMusicIndex = iter.Key;
			
			oMusicData = oMusicTable.GetMusicData(iMusicIndex);

			if (eGoodsBuyType.None == oMusicData.goodsBuyType && oMusicData.bBuyAD)
			{
				oMusicInfoData = oMusicInfoTable.GetMusicInfoData(SGT.Global.Language, iMusicIndex);
			}
		}
	}

	
	/// <summary>
	/// Adds eight default entries with genre type None, which rows display as their empty
	/// placeholder.
	/// </summary>
	protected void SetTempMusicList()
	{
		m_listStoreGenreItemDataList.Add(new TsStoreGenreItemData());
		m_listStoreGenreItemDataList.Add(new TsStoreGenreItemData());
		m_listStoreGenreItemDataList.Add(new TsStoreGenreItemData());
		m_listStoreGenreItemDataList.Add(new TsStoreGenreItemData());
		m_listStoreGenreItemDataList.Add(new TsStoreGenreItemData());
		m_listStoreGenreItemDataList.Add(new TsStoreGenreItemData());
		m_listStoreGenreItemDataList.Add(new TsStoreGenreItemData());
		m_listStoreGenreItemDataList.Add(new TsStoreGenreItemData());
	}
	
	private void ExcuteCustomSort()
	{
	}
	
	
	private void ExcuteCustomSort(Comparison<TsStoreGenreItemData> _onCustomSort)
	{
		if (null == m_listStoreGenreItemDataList)
		{
			return;
		}
		
		// List.Sort is not stable, so entries the comparison treats as equal may change order.
		m_listStoreGenreItemDataList.Sort(_onCustomSort);
	}
	
	private void RefreshListView()
	{
		TsUtil.Assert(null != m_listStoreGenreItemDataList, "m_listStoreMusicItemDataList is null");
		m_listViewMusicList.Refresh();
	}
	
	private void SetFocusSavedPosition()
	{
	}

#endregion

//===============================================================
#region Custom_UIEvent
//===============================================================
	public void InitListView()
	{
		m_listViewMusicList.OnUpdateItem = OnUpdateItem;
		m_listViewMusicList.OnGetItemCount = OnGetItemCount;
		m_listViewMusicList.OnUpdateScrollViewDragging = OnUpdateScrollViewDragging;
		
		m_listViewMusicList.Init();
		// Focus returns to index 0 on every rebuild.
		m_listViewMusicList.SetFocus(0, null);
	}

	public void OnUpdateItem(int index, GameObject go)
	{
		if (null == m_listStoreGenreItemDataList)
		{
			return;
		}		
		
		// DontRequireReceiver means a row object without a SetInfo method is skipped silently. An
		// index outside the list throws ArgumentOutOfRangeException.
		go.SendMessage("SetInfo", m_listStoreGenreItemDataList[index], SendMessageOptions.DontRequireReceiver);
	}
	
	public int OnGetItemCount()
	{
		if (null == m_listStoreGenreItemDataList)
		{
			return 0;
		}
		
		return m_listStoreGenreItemDataList.Count;
	}
	
	public void OnUpdateScrollViewDragging(int _iIndex)
	{
	}

	public void OnValueChangeScrollBar(float _fValue)
	{
		// The null check is needed because invoking an event with no subscribers throws.
		if(OnValueChangeScrollBarEvent != null)
		{
			OnValueChangeScrollBarEvent(_fValue);
		}
	}
#endregion
}
