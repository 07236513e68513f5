/*
 * Shows a friend list in a CUIListView, rebuilt each time the component is enabled. OnEnable runs
 * Initialize, which clears this class's own TsFriendItemData list and fills it with seven fixed
 * entries. It then wires the list view's item and count callbacks to that list and focuses row 0.
 * OnDisable cancels pending Invokes and coroutines, and scroll bar values are passed on through a
 * static event.
 */
using System.Collections.Generic;
using UnityEngine;

public class TsUIOutGameMainManager_Friends : TsUIOutGameMainManager_Base
{
    public delegate void OnValueChangeScrollBarDelegate(float _fValue);
    /// <summary>
    /// Separate from the Free manager's event of the same name; static, so it carries values from
    /// every instance of this class.
    /// </summary>
    public static event OnValueChangeScrollBarDelegate OnValueChangeScrollBarEvent;

    public CUIListView m_listViewFriendList;
    public UIPanel m_panelScrollView;
    public Transform m_trTweenPosition;

    /// <summary>
    /// Created with the object, so the null checks below only matter if the field is later set to
    /// null.
    /// </summary>
    protected List<TsFriendItemData> m_listFriendItemDataList = new List<TsFriendItemData>();
    public float m_fMaxTweenPosition = 400f;

    void Start () 
    {
    }

    void OnEnable()
    {
        AddEvent();
        Initialize();
    }

    void OnDisable()
    {
        RemoveEvent();
        CancelInvoke();
        StopAllCoroutines();
    }

    void AddEvent()
    {
    }

    void RemoveEvent()
    {
    }

    void Initialize()
    {
        SetMusicList();
    }

    void SetMusicList()
    {
        // Clearing first keeps entries from doubling on each re-enable; the list must be filled
        // before InitListView gives the view its count.
        m_listFriendItemDataList.Clear();   
        SetTempFriendList();
        InitListView();
    }

    void SetTempFriendList()
    {
        // The pre-increment numbers the seven entries 1 to 7.
        int iFriendIndex = 0;
        m_listFriendItemDataList.Add(new TsFriendItemData(++iFriendIndex, "Thumbnail", "Tom Cruise", false));
        m_listFriendItemDataList.Add(new TsFriendItemData(++iFriendIndex, "Thumbnail", "Tom Cruise", false));
        m_listFriendItemDataList.Add(new TsFriendItemData(++iFriendIndex, "Thumbnail", "Tom Cruise", false));
        m_listFriendItemDataList.Add(new TsFriendItemData(++iFriendIndex, "Thumbnail", "Tom Cruise", false));
        m_listFriendItemDataList.Add(new TsFriendItemData(++iFriendIndex, "Thumbnail", "Tom Cruise", false));
        m_listFriendItemDataList.Add(new TsFriendItemData(++iFriendIndex, "Thumbnail", "Tom Cruise", false));
        m_listFriendItemDataList.Add(new TsFriendItemData(++iFriendIndex, "Thumbnail", "Tom Cruise", false));
    }

    void RefreshListView()
    {
        // Refresh Friend List View
        TsUtil.Assert(null != m_listFriendItemDataList, "m_listFriendItemDataList is null");
        m_listViewFriendList.Refresh(); 
    }

// UIMusicListView
    public void InitListView()
    {
        // Callbacks are set before Init so the view reads rows and count from this manager's
        // friend list.
        m_listViewFriendList.OnUpdateItem               = OnUpdateItem;
        m_listViewFriendList.OnGetItemCount             = OnGetItemCount;
        m_listViewFriendList.OnUpdateScrollViewDragging = OnUpdateScrollViewDragging;
        m_listViewFriendList.Init();
        m_listViewFriendList.SetFocus(0);
    }

    // CUIListView Callback 함수
    public void OnUpdateItem(int index, GameObject go)
    {
        // The index is used unchecked and must stay below OnGetItemCount's count; rows lacking
        // TsUIFriendItemController are skipped.
        if (null == m_listFriendItemDataList) return;

        // Reset UIListPanelDataContainerItem Correctly.
        TsUIFriendItemController uiFriendItemController = go.GetComponent<TsUIFriendItemController>();
        if (null != uiFriendItemController)
        {
            uiFriendItemController.SetInfo(m_listFriendItemDataList[index]);
        }
    }

    // CUIListView Callback 함수
    public int OnGetItemCount()
    {
        if (null == m_listFriendItemDataList) return 0;
        return m_listFriendItemDataList.Count;
    }

    public void OnUpdateScrollViewDragging(int _iIndex)
    {
    }

    public void OnValueChangeScrollBar(float _fValue)
    {
        // Without this check, raising the event with no subscribers would throw a
        // NullReferenceException.
        if (null != OnValueChangeScrollBarEvent)
        {
            OnValueChangeScrollBarEvent(_fValue);
        }
    }
}
