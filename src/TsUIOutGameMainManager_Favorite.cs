/*
 * Shows every song from the music tables in a scrolling list each time the object is enabled.
 * SetMusicList refills the shared list and binds the list view through count and item callbacks.
 * It focuses row 0, then half a second later moves focus to the song stored in
 * SGT.Global.MusicItemData and clears that value. Scroll-bar changes are passed on to listeners
 * through a static event.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 사용자가 즐겨쓰는 음악 메뉴 스크립트
/// </summary>
public class TsUIOutGameMainManager_Favorite : TsUIOutGameMainManager_Base
{
	public delegate void OnValueChangeScrollBarDelegate(float _fValue);
	
	/// <summary>
	/// Static, so handlers receive scroll values from any instance and stay referenced until they
	/// unsubscribe.
	/// </summary>
	public static event OnValueChangeScrollBarDelegate OnValueChangeScrollBarEvent;

	public CUIListView	m_listViewMusicList;
	
	public UIPanel m_panelScrollView;
	
	public Transform m_trTweenPosition;
	
	public float m_fMaxTweenPosition = 400f;

	/// <summary>
	/// Set to true for one second by BlockCheckDragging. If the object is disabled during that
	/// second, StopAllCoroutines leaves it true until the coroutine runs again.
	/// </summary>
	private bool m_bBlockDrag = false;

	private void Start()
	{
	}
	
	/// <summary>
	/// Runs on every activation, so the list is rebuilt from the tables each time the menu is
	/// shown.
	/// </summary>
	private void OnEnable()
	{
		AddEvent();
		Initialize();
	}
	
	private void OnDisable()
	{
		RemoveEvent();
		
		// Cancels a pending SetFocusSavedPosition, so a menu closed within half a second of
		// opening does not apply or clear the saved song.
		CancelInvoke();
		StopAllCoroutines();
	}
	
	private void AddEvent()
	{
	}
	
	private void RemoveEvent()
	{
	}
	
	private void Initialize()
	{
		SetMusicList();
	}
	
	private void SetMusicList()
	{
		// The list is cleared, refilled from the tables, sorted and bound.
		m_listMusicItemDataList.Clear();
		SetMusicList_Favorite();
		ExcuteCustomSort();
		InitListView();

        // Invoke looks the method up by its name string, so renaming SetFocusSavedPosition
        // silently stops it from running. The delay makes it run after InitListView's SetFocus(0),
        // replacing that focus.
        Invoke("SetFocusSavedPosition", 0.5f);
	}
	
	/// <summary>
	/// Same table walk as the base InitLocalMusicList, appending one item per music row. It relies
	/// on SetMusicList having cleared the list first.
	/// </summary>
	protected void SetMusicList_Favorite()
	{
        int t_index = 1000;
        MusicTable t_MusicTable = SGT.Table.GetTable<MusicTable>();
		MusicInfoTable t_MusicInfoTable = SGT.Table.GetTable<MusicInfoTable>();
		
		AlbumTable t_AlbumTable = SGT.Table.GetTable<AlbumTable>();
		AlbumInfoTable t_AlbumInfoTable = SGT.Table.GetTable<AlbumInfoTable>();

		Debug.Assert(null != t_MusicTable);
		Debug.Assert(null != t_MusicInfoTable);
		Debug.Assert(null != t_AlbumTable);
		Debug.Assert(null != t_AlbumInfoTable);
		
		int t_iKey = 0;
		MusicData t_MusicData = null;
		MusicInfoData t_MusicInfoData = null;
		AlbumData t_AlbumData = null;
		AlbumInfoData t_AlbumInfoData = null;
		
		foreach (KeyValuePair<int, MusicData> t_kvp in t_MusicTable.DicMusicTable)
		{
			t_iKey = t_kvp.Key;
			t_MusicData = t_kvp.Value;
			t_MusicInfoData = t_MusicInfoTable.GetMusicInfoData(SGT.Global.Language, t_iKey);
			t_AlbumData = t_AlbumTable.GetAlbumData(t_kvp.Value.iAlbumIndex);
			t_AlbumInfoData = t_AlbumInfoTable.GetAlbumInfoData(SGT.Global.Language, t_MusicData.iAlbumIndex);
            
			m_listMusicItemDataList.Add(new TsMusicItemData(ref t_MusicData, ref t_MusicInfoData));
		}
	}

	protected void SetTempMusicList_Favorite()
	{
		int t_index = 0;
	}

	private void ExcuteCustomSort()
	{

	}
	
	/// <summary>
	/// List.Sort is not stable, so items that the comparison treats as equal may swap order between
	/// sorts.
	/// </summary>
	private void ExcuteCustomSort(Comparison<TsMusicItemData> _onCustomSort)
	{
		if(null != m_listMusicItemDataList)
		{
			m_listMusicItemDataList.Sort(_onCustomSort);
		}
	}

	private void RefreshListView()
	{         
        TsUtil.Assert(null != m_listMusicItemDataList, "m_listMusicItemDataList is null");
		m_listViewMusicList.Refresh();
	}

	#region For InitListView
    private void SetFocusSavedPosition()
    {
        // With no saved song, the focus set by InitListView stays on row 0.
        if (SGT.Global.MusicItemData == null)
            return;

        TsMusicItemData t_itemData = SGT.Global.MusicItemData;

        // Stays 0 when no item matches. For example, a saved song missing from the table focuses
        // row 0, the same as a match in the first row.
        int t_indexFocus = 0;
        for (int i = 0; i < m_listMusicItemDataList.Count; i++)
        {
            if (m_listMusicItemDataList[i].m_iMusicIndex == t_itemData.m_iMusicIndex)
            {
                t_indexFocus = i;
                break;
            }
        }

        m_listViewMusicList.SetFocus(t_indexFocus);
        // Cleared after use, so the saved position is applied only once and not on later
        // activations.
        SGT.Global.MusicItemData = null;
    }

	/// <summary>
	/// The callbacks are assigned before Init so they are already in place when Init runs.
	/// SetFocus(0) then starts the view at the top until the delayed saved-position focus runs.
	/// </summary>
	public void InitListView()
	{
		m_listViewMusicList.OnUpdateItem = OnUpdateItem;
		m_listViewMusicList.OnGetItemCount = OnGetItemCount;
		m_listViewMusicList.OnUpdateScrollViewDragging = OnUpdateScrollViewDragging;
		m_listViewMusicList.Init();
        m_listViewMusicList.SetFocus(0);
	}

	/// <summary>
	/// index comes from the list view and must be below OnGetItemCount. Otherwise the list indexer
	/// throws ArgumentOutOfRangeException. A row without a TsUIMusicItemController is left
	/// unchanged.
	/// </summary>
	public void OnUpdateItem(int index, GameObject go)
	{
		if(null == m_listMusicItemDataList)
		{
			return;
		}
		TsUIMusicItemController t_MusicItemController = go.GetComponent<TsUIMusicItemController>();
		if(null != t_MusicItemController)
		{
			t_MusicItemController.SetInfo(m_listMusicItemDataList[index]);
		}
	}
	
	/// <summary>
	/// Tells the list view how many rows to create, and returns 0 if the list reference is null.
	/// </summary>
	public int OnGetItemCount()
	{
		if(null == m_listMusicItemDataList)
		{
			return 0;
		}
	    return m_listMusicItemDataList.Count;
	}

	public void OnUpdateScrollViewDragging(int _iIndex)
	{
	}
	
	#endregion
	
	/// <summary>
	/// Linear scan that returns the first item with the given character. It returns 0 when none
	/// matches, so "no match" and "match at row 0" look the same.
	/// </summary>
	private int GetFirstIndexByCharacter(eCharacter _eCharacter)
	{
		int t_iIndex = 0;
		
		for(int i=0; i < m_listMusicItemDataList.Count; i++)
		{
			if(_eCharacter == m_listMusicItemDataList[i].m_eCharacter)
			{
				t_iIndex = i;
				break;
			}
		}
		
		return t_iIndex;
	}
	
	// 스크롤바 수동 제어 이벤트
	public void OnValueChangeScrollBar(float _fValue)
	{
        // Forwards the value unchanged, and does nothing when no handler is attached.
        if(OnValueChangeScrollBarEvent != null)
        {
            OnValueChangeScrollBarEvent(_fValue);
        }
	}

	private void OnSetFocusByCharacter(eCharacter _eCharacter)
	{
		Debug.Assert(null != m_listViewMusicList);

		int t_iSelectIndex = GetFirstIndexByCharacter(_eCharacter);
		
		// Focuses the found index, so a character whose first song is at 3 focuses 3.
		m_listViewMusicList.SetFocus(t_iSelectIndex);
	}

	/// <summary>
	/// WaitForSeconds uses scaled time, so with Time.timeScale at 0.5 the block lasts two real
	/// seconds, and with a time scale of 0 it never ends.
	/// </summary>
	private IEnumerator BlockCheckDragging()
	{
		m_bBlockDrag = true;

		yield return new WaitForSeconds(1f);

		m_bBlockDrag = false;
	}

}
