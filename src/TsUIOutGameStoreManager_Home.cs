/*
 * Drives the store home screen: once enabled, it subscribes to the music list view and to the
 * static press, drag and click events of package, genre and new-music item controllers, then, a
 * tenth of a second later, rebuilds the music list from the server store data and binds it to the
 * list view. A shared offset, m_fOffsetHomeList_Current, is kept between zero and
 * m_fMaxTweenPosition and copied into the y position of m_trTweenPosition. That offset is set from
 * the list's clip offset, from accumulated item drag deltas, from a damping coroutine that runs
 * after a drag ends, and from roll coroutines. Each change also sorts the offset into an eRoll
 * direction by comparing it with m_fRollDicisionValue. Package and genre clicks are passed to the
 * detail popups, and Escape closes the store when no popup is open.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class TsUIOutGameStoreManager_Home : TsUIOutGameStoreManager_Base
{
    public delegate void OnValueChangeScrollBarDelegate( float _fValue );

    /// <summary>
    /// Classification of the current offset: with the defaults, Down covers offsets in (0, 350], Up
    /// covers (350, 710), and None covers exactly 0 or the maximum.
    /// </summary>
    public enum eRoll
    {
        None = 0,
        Up,
        Down
    };

    public CUIListView            m_listViewMusicList = null;
    public UIPanel                m_panelScrollView   = null;
    public Transform              m_trTweenPosition   = null;

    /// <summary>
    /// Upper bound of the offset in the local units of m_trTweenPosition; every path that changes
    /// the offset clamps it to the range zero to this value.
    /// </summary>
    public float                  m_fMaxTweenPosition = 710.0f;
    /// <summary>
    /// Split point between Down and Up; with the defaults an offset of 200 is classed Down and 500
    /// is classed Up.
    /// </summary>
    public float                  m_fRollDicisionValue = 350.0f;
    /// <summary>
    /// Holds the offset as it was before TweenHomePosition last recomputed it.
    /// </summary>
    float                         m_fOffsetHomeList_Old;          
    float                         m_fOffsetHomeList_Current;      
    bool                          m_bRunRollUp;
    bool                          m_bRunRollDown;
    /// <summary>
    /// Rate of the roll tweens: the lerp parameter grows by deltaTime * 8 per frame, so a roll
    /// finishes after about 0.125 s whatever distance it covers.
    /// </summary>
    float                         m_fRollSensitivity = 8.0f;       
    eRoll                         m_eRoll = eRoll.None;

    /// <summary>
    /// Clip offset y of the scroll panel at rest, captured by Initialize; TweenHomePosition
    /// measures the pull relative to it.
    /// </summary>
    float                         m_fBasePanelOffset;
    public TsUIOutGameStorePackageListManager  m_cTsUIOutGameStorePackageListManager = null;
    public TsUIOutGameStoreNewMusicListManager m_cTsUIOutGameStoreNewMusicListManager = null;
    public TsUIOutGameStoreManager_Package_Detail m_cTsUIOutGameStoreManager_Package_Detail = null;
    public TsUIOutGameStoreManager_Genre_Detail m_cTsUIOutGameStoreManager_Genre_Detail = null;

    /// <summary>
    /// Last drag delta seen by OnDrag; OnDragEnd uses its y as the starting speed for damping, and
    /// OnPress zeroes it so a tap without a drag damps from nothing.
    /// </summary>
    Vector2 m_v2ScrollDelta = Vector2.zero;


    /// <summary>
    /// Static, so a subscriber hears scroll bar changes raised by any instance of this class.
    /// </summary>
    public static event OnValueChangeScrollBarDelegate OnValueChangeScrollBarEvent;

   
    // Use this for initialization
    void Start()
    {

    }
    /// <summary>
    /// Subscriptions are made at once, while Initialize is deferred by 0.1 s through Invoke by
    /// name.
    /// </summary>
    void OnEnable()
    {
        AddEvent();
        Invoke("Initialize", 0.1f);
    }
    /// <summary>
    /// Detaches from the static events so they stop calling into a disabled instance, cancels an
    /// Initialize still pending within its 0.1 s delay, and ends any roll, damping or delayed-focus
    /// coroutine.
    /// </summary>
    void OnDisable()
    {
        RemoveEvent();
        CancelInvoke();
        CancelInvoke("OnDelayedDragEnd");
        StopAllCoroutines();
    }
    // Update is called once per frame
    void Update()
    {
        if (null == gameObject || false == gameObject.activeInHierarchy) return;
        // close
        if (Input.GetKeyDown(KeyCode.Escape)
            && false == SGT.UIOutGame.IsActiveAnyPopup()
            && false == IsActivePackageDetailPopup()
            && false == IsActiveGenreDetailPopup()
            ) OnForceCloseStore();
    }
    /// <summary>
    /// Each += here has a matching -= in RemoveEvent, and OnEnable and OnDisable pair the two
    /// calls, so each handler is attached once per enabled period. Drags on all three item kinds
    /// feed the same offset handlers, while only package items report presses, which stop the
    /// damping.
    /// </summary>
    void AddEvent()
    {
        if (null != m_listViewMusicList)
        {
            m_listViewMusicList.onDragStarted += this.OnDragStarted;
            m_listViewMusicList.onStoppedMoving += this.OnStoppedMoving;
            m_listViewMusicList.onDragFinished += this.OnDragFinished;
        }
        TsUIStorePackageItemController.OnPressEvent += OnTweenStart;
        TsUIStorePackageItemController.OnDragEvent += OnTweenHomePosition;
        TsUIStorePackageItemController.OnDragEndEvent += OnDampingHomePosition;
        TsUIStorePackageItemController.OnClickPackageEvent += OnClickPackage;

        TsUIStoreGenreItemController.OnDragEvent += OnTweenHomePosition;
        TsUIStoreGenreItemController.OnDragEndEvent += OnDampingHomePosition;
        TsUIStoreGenreItemController.OnClickGenreEvent += OnClickGenre;

        TsUIStoreNewMusicItemController.OnDragEvent += OnTweenHomePosition;
        TsUIStoreNewMusicItemController.OnDragEndEvent += OnDampingHomePosition;
    }
    void RemoveEvent()
    {
        if (null != m_listViewMusicList)
        {
            m_listViewMusicList.onDragStarted -= this.OnDragStarted;
            m_listViewMusicList.onStoppedMoving -= this.OnStoppedMoving;
            m_listViewMusicList.onDragFinished -= this.OnDragFinished;
        }
        TsUIStorePackageItemController.OnPressEvent -= OnTweenStart;
        TsUIStorePackageItemController.OnDragEvent -= OnTweenHomePosition;
        TsUIStorePackageItemController.OnDragEndEvent -= OnDampingHomePosition;
        TsUIStorePackageItemController.OnClickPackageEvent -= OnClickPackage;

        TsUIStoreGenreItemController.OnDragEvent -= OnTweenHomePosition;
        TsUIStoreGenreItemController.OnDragEndEvent -= OnDampingHomePosition;
        TsUIStoreGenreItemController.OnClickGenreEvent -= OnClickGenre;

        TsUIStoreNewMusicItemController.OnDragEvent -= OnTweenHomePosition;
        TsUIStoreNewMusicItemController.OnDragEndEvent -= OnDampingHomePosition;
    }
    /// <summary>
    /// Hands the clicked package data, by reference, to the package detail manager when one is
    /// assigned.
    /// </summary>
    void OnClickPackage(ref TsStorePackageItemData _cStorePackageItemData)
    {
        if (null != m_cTsUIOutGameStoreManager_Package_Detail)
        {
            m_cTsUIOutGameStoreManager_Package_Detail.SetPackage(ref _cStorePackageItemData);
        }
    }
    void OnClickGenre(ref TsStoreGenreItemData _cStoreGenreItemData)
    {
        if (null != m_cTsUIOutGameStoreManager_Genre_Detail)
        {
            m_cTsUIOutGameStoreManager_Genre_Detail.SetGenre(ref _cStoreGenreItemData);
        }
    }
    /// <summary>
    /// Order matters: both detail popups are hidden, the offset and the transform are zeroed, and
    /// the list is rebuilt and bound before the base clip offset is read.
    /// </summary>
    void Initialize()
    {
        ActivatePackageDetail(false);
        ActivateGenreDetail(false);
        
        m_fOffsetHomeList_Current = 0.0f;
        m_trTweenPosition.localPosition = Vector3.zero;


        InitMusicList();
        // The list's clip offset at rest (InitMusicList sets the list back to its top) is recorded
        // as the zero point that TweenHomePosition measures the pull against.
        m_fBasePanelOffset = m_panelScrollView.clipOffset.y;
    }
    /// <summary>
    /// Fills the list from server data after clearing it; the parameterless sort it calls does
    /// nothing, so items keep the server order with the footer last.
    /// </summary>
    void InitMusicList()
    {
        Debug.Assert(false == (null == m_listStoreMusicItemDataList));
        m_listStoreMusicItemDataList.Clear();

        SetMusicList_Server();
        

        ExcuteCustomSort();
        InitListView();
    }
    /// <summary>
    /// Repeats the rebuild done by InitMusicList but refreshes the existing list view instead of
    /// initialising it again, so the callbacks set by InitListView stay in place. The detail popups
    /// are refreshed only while they are active in the hierarchy.
    /// </summary>
    public override void Refresh(ref TsMusicItemData _cMusicItemData)
    {
        Debug.Assert( false == (null == m_listStoreMusicItemDataList) );
        m_listStoreMusicItemDataList.Clear();

        SetMusicList_Server();

        ExcuteCustomSort();

        m_listViewMusicList.Refresh();

        if (null != m_cTsUIOutGameStorePackageListManager) m_cTsUIOutGameStorePackageListManager.Refresh();
        if (null != m_cTsUIOutGameStoreNewMusicListManager) m_cTsUIOutGameStoreNewMusicListManager.Refresh();
        if (null != m_cTsUIOutGameStoreManager_Package_Detail && m_cTsUIOutGameStoreManager_Package_Detail.gameObject.activeInHierarchy ) m_cTsUIOutGameStoreManager_Package_Detail.Refresh(ref _cMusicItemData);
        if (null != m_cTsUIOutGameStoreManager_Genre_Detail && m_cTsUIOutGameStoreManager_Genre_Detail.gameObject.activeInHierarchy) m_cTsUIOutGameStoreManager_Genre_Detail.Refresh(ref _cMusicItemData);
    }
    protected void SetMusicList_Server()
    {
        // first release list

        var tMusicTable = SGT.Table.GetTable<MusicTable>();
        var tMusicInfoTable = SGT.Table.GetTable<MusicInfoTable>();
        
        Debug.Assert(false == (null == tMusicTable));
        Debug.Assert(false == (null == tMusicInfoTable));

        int iMusicIndex = 0;
        MusicData tMusicData = null;
        MusicInfoData tMusicInfoData = null;

        // Store_type value searched for; only the first entry in NewStoreListReturn.Data that has
        // it is used.
        short sFirstReleaseType = 0;

        main.newStoreListRetDataInfo newStoreListData = null;

        foreach (var element in SGT.API.NewStoreListReturn.Data)
        {
            if ( element.Value.Store_type == sFirstReleaseType )
            {
                newStoreListData = element.Value;
                break;
            }
        }

        // When no entry matches, the error is logged and nothing is added, not even the footer;
        // after the callers' Clear the list is then empty and OnGetItemCount reports 0.
        if ( newStoreListData == null )
        {
            Debug.LogError( "cstoreListRetDataInfo[eStoreType.RecentReleases] is null" );
            return;
        }

        foreach (var element in newStoreListData.Store_list)
        {
            iMusicIndex = element.Value.Music_idx;
            tMusicData = tMusicTable.GetMusicData(iMusicIndex);
            // Music whose goodsBuyType is Default is left out of the store list.
            if (tMusicData.goodsBuyType == eGoodsBuyType.Default)
                continue;

            tMusicInfoData = tMusicInfoTable.GetMusicInfoData(SGT.Global.Language, iMusicIndex);
            m_listStoreMusicItemDataList.Add(new TsMusicItemData(ref tMusicData, ref tMusicInfoData));
        }

        // last footer
        m_listStoreMusicItemDataList.Add(new TsMusicItemData(TsMusicItemData.eType.Footer));     // footer
    }
    /// <summary>
    /// Builds the list from the RecentRelease tab of the local MusicListTable instead of server
    /// data, with the same Default filter and no footer. It logs an error and adds nothing if the
    /// tab lookup fails.
    /// </summary>
    protected void SetMusicList()
    {
        int iMusicIndex = 0;

        var cMusicTable = SGT.Table.GetTable<MusicTable>();
        var cMusicInfoTable = SGT.Table.GetTable<MusicInfoTable>();
        var cAlbumTable = SGT.Table.GetTable<AlbumTable>();
        var cAlbumInfoTable = SGT.Table.GetTable<AlbumInfoTable>();
        var cStoreListTable = SGT.Table.GetTable<MusicListTable>();

        Debug.Assert(false == (null == cMusicTable));
        Debug.Assert(false == (null == cMusicInfoTable));
        Debug.Assert(false == (null == cAlbumTable));
        Debug.Assert(false == (null == cAlbumInfoTable));
        Debug.Assert(false == (null == cStoreListTable));

        iMusicIndex = 0;
        MusicData tMusicData = null;
        MusicInfoData tMusicInfoData = null;
        AlbumData tAlbumData = null;
        AlbumInfoData tAlbumInfoData = null;

        Dictionary<int, MusicListData> dicMusicListData = null;
        if (false == cStoreListTable.GetMusicListData(MusicListTable.eTab.RecentRelease, out dicMusicListData))
        {
            Debug.LogError("dicMusicListData is null");
            return;
        }

        foreach (KeyValuePair<int, MusicListData> element in dicMusicListData)
        {
            iMusicIndex         = element.Value.iMusicIndex;
            tMusicData          = cMusicTable.GetMusicData(iMusicIndex);
            if (tMusicData.goodsBuyType == eGoodsBuyType.Default) continue;
            
            tMusicInfoData      = cMusicInfoTable.GetMusicInfoData(SGT.Global.Language, iMusicIndex);
            tAlbumData          = cAlbumTable.GetAlbumData(tMusicData.iAlbumIndex);
            tAlbumInfoData      = cAlbumInfoTable.GetAlbumInfoData(SGT.Global.Language, tMusicData.iAlbumIndex);

            m_listStoreMusicItemDataList.Add(new TsMusicItemData(ref tMusicData, ref tMusicInfoData));
        }
    } 
    /// <summary>
    /// Appends eleven default-constructed items.
    /// </summary>
    protected void SetTempMusicList()
    {
        m_listStoreMusicItemDataList.Add(new TsMusicItemData());
        m_listStoreMusicItemDataList.Add(new TsMusicItemData());
        m_listStoreMusicItemDataList.Add(new TsMusicItemData());
        m_listStoreMusicItemDataList.Add(new TsMusicItemData());
        m_listStoreMusicItemDataList.Add(new TsMusicItemData());
        m_listStoreMusicItemDataList.Add(new TsMusicItemData());
        m_listStoreMusicItemDataList.Add(new TsMusicItemData());
        m_listStoreMusicItemDataList.Add(new TsMusicItemData());
        m_listStoreMusicItemDataList.Add(new TsMusicItemData());
        m_listStoreMusicItemDataList.Add(new TsMusicItemData());
        m_listStoreMusicItemDataList.Add(new TsMusicItemData());
    }
    void ExcuteCustomSort()
    {
    }
    /// <summary>
    /// Sorts the list in place with the given comparison and does nothing while the list is null.
    /// </summary>
    void ExcuteCustomSort(System.Comparison<TsMusicItemData> _onCustomSort)
    {
        if (null != m_listStoreMusicItemDataList)
        {
            m_listStoreMusicItemDataList.Sort(_onCustomSort);
        }
    }
    void RefreshListView()
    {
        TsUtil.Assert(false == (null == m_listStoreMusicItemDataList), "m_listMusicItemDataList is null");
        m_listViewMusicList.Refresh();
    }
    /// <summary>
    /// Looks for the saved global item by m_iMusicIndex and falls back to row 0 when it is not
    /// found. It focuses that row at once and again 0.5 s later, then clears the global so the
    /// saved position is applied only once.
    /// </summary>
    void SetFocusSavedPosition()
    {
        if (null == SGT.Global.MusicItemData) return;
        TsMusicItemData cTsMusicItemData = SGT.Global.MusicItemData;

        int iIndex = 0;
        for (int i = 0; i < m_listStoreMusicItemDataList.Count; ++i)
        {
            if (m_listStoreMusicItemDataList[i].m_iMusicIndex == cTsMusicItemData.m_iMusicIndex)
            {
                iIndex = i;
                break;
            }
        }
        m_listViewMusicList.SetFocus(iIndex, null);
        StartCoroutine(DelayedSetFocusSavedPosition(0.5f, iIndex));
        SGT.Global.MusicItemData = null;
    }
    /// <summary>
    /// After the delay it focuses the row again and recomputes the offset from the resulting clip
    /// offset, then waits one frame before calling OnStoppedMoving.
    /// </summary>
    IEnumerator DelayedSetFocusSavedPosition(float _fDelay, int _iSavedIndex)
    {
        yield return new WaitForSeconds(_fDelay);
        m_listViewMusicList.SetFocus(_iSavedIndex, null);
        TweenHomePosition();
        yield return null;
        OnStoppedMoving();
    }
    /// <summary>
    /// Assigns the item, count and dragging callbacks, then initialises the list view and focuses
    /// row 0.
    /// </summary>
    public void InitListView()
    {
        Debug.Assert(false == (null == m_listViewMusicList));
        m_listViewMusicList.OnUpdateItem = OnUpdateItem;
        m_listViewMusicList.OnGetItemCount = OnGetItemCount;
        m_listViewMusicList.OnUpdateScrollViewDragging = OnUpdateScrollViewDragging;
        m_listViewMusicList.Init();
        m_listViewMusicList.SetFocus(0, null);
    }
    public void OnUpdateItem(int index, GameObject go)
    {
        if (null == m_listStoreMusicItemDataList) return;
        // DontRequireReceiver means a row object without a SetInfo handler raises no error; index
        // must be below the list Count.
        go.SendMessage("SetInfo", m_listStoreMusicItemDataList[index], SendMessageOptions.DontRequireReceiver);
    }
    public int OnGetItemCount()
    {
        if (null == m_listStoreMusicItemDataList) return 0;
        return m_listStoreMusicItemDataList.Count;
    }
    /// <summary>
    /// The index is ignored; each dragging update recomputes the offset from the panel's clip
    /// offset.
    /// </summary>
    public void OnUpdateScrollViewDragging( int _iIndex )
    {
        TweenHomePosition();
    }
    /// <summary>
    /// Stops both roll coroutines and clears their flags, so the user's drag alone sets the offset
    /// from here on.
    /// </summary>
    void OnDragStarted()
    {
        StopCoroutine("TweenRollUp");
        StopCoroutine("TweenRollDown");
        m_bRunRollUp = false;
        m_bRunRollDown = false;
    }
    void OnStoppedMoving()
    {
        if (true == m_bRunRollUp) return;

        switch (m_eRoll)
        {
            case eRoll.Up: 
                break;
            case eRoll.Down:
                break;
        }
    }
    void OnDragFinished()
    {

    }
    /// <summary>
    /// Both roll coroutines are stopped by name before one is started, so at most one roll runs at
    /// a time.
    /// </summary>
    void RollUpHomeList()
    {
        m_bRunRollUp = true;
        StopCoroutine("TweenRollUp");
        StopCoroutine("TweenRollDown");
        StartCoroutine("TweenRollUp");
    }
    void RollDownHomeList()
    {
        m_bRunRollDown = true;
        StopCoroutine("TweenRollUp");
        StopCoroutine("TweenRollDown");
        StartCoroutine("TweenRollDown");
    }
    /// <summary>
    /// Example at 60 fps: starting from 200, fAccum is about 0.133 after one frame, giving 200 +
    /// 0.133 * 510 ≈ 268. Lerp clamps its parameter, so the offset reaches 710 after about 8
    /// frames. The next pass then sees the maximum, resets the list, clears the flag and ends.
    /// </summary>
    IEnumerator TweenRollUp()
    {
        Debug.Assert(null != m_trTweenPosition);
        float fAccum = 0.0f;
        float fTemp = m_fOffsetHomeList_Current;

        while (true)
        {
            if ( m_fMaxTweenPosition <= m_fOffsetHomeList_Current )
            {
                m_listViewMusicList.Reset();
                m_bRunRollUp = false;
                yield break;
            }
            fAccum += Time.deltaTime * m_fRollSensitivity;
            m_fOffsetHomeList_Current = Mathf.Lerp(fTemp, m_fMaxTweenPosition, fAccum);
            if (m_fMaxTweenPosition <= m_fOffsetHomeList_Current)
            {
                m_fOffsetHomeList_Current = m_fMaxTweenPosition;
            }
            m_trTweenPosition.localPosition = new Vector3(0.0f, m_fOffsetHomeList_Current, 0.0f);
            m_listViewMusicList.Reset();
            yield return null;
        }
    }
    /// <summary>
    /// Mirror of TweenRollUp: it lerps from the starting offset down to 0 at the same rate, then
    /// resets the list and clears m_bRunRollDown.
    /// </summary>
    IEnumerator TweenRollDown()
    {
        Debug.Assert(null != m_trTweenPosition);
        float fAccum = 0.0f;
        float fTemp = m_fOffsetHomeList_Current;

        while (true)
        {
            if (m_fOffsetHomeList_Current <= 0.0f)
            {
                m_listViewMusicList.Reset();
                m_bRunRollDown = false;
                yield break;
            }
            fAccum += Time.deltaTime * m_fRollSensitivity;
            m_fOffsetHomeList_Current = Mathf.Lerp(fTemp, 0.0f, fAccum);
            if (m_fOffsetHomeList_Current <= 0.0f)
            {
                m_fOffsetHomeList_Current = 0.0f;
            }
            m_trTweenPosition.localPosition = new Vector3(0.0f, m_fOffsetHomeList_Current, 0.0f);
            m_listViewMusicList.Reset();
            yield return null;
        }
    }
    void TweenHomePosition()
    {
        Debug.Assert(null != m_panelScrollView);
        m_fOffsetHomeList_Old = m_fOffsetHomeList_Current;

        // Example: with a base of -100 and a clip offset y of -500, the difference is -400, which
        // gives an offset of 400 and an Up classification. A positive difference, meaning the list
        // has moved past its rest point the other way, gives 0 and None.
        float fCurrentOffset = m_panelScrollView.clipOffset.y - m_fBasePanelOffset;
        float fCalculateValue = fCurrentOffset <= 0.0f ? Mathf.Abs(fCurrentOffset) : 0.0f;

        m_fOffsetHomeList_Current = Mathf.Clamp(fCalculateValue, 0.0f, m_fMaxTweenPosition);
        // Neither range includes 0, and Up excludes the maximum, so a fully closed or fully open
        // position is classed None.
        if (0.0f < m_fOffsetHomeList_Current && m_fOffsetHomeList_Current <= m_fRollDicisionValue)
        {
            m_eRoll = eRoll.Down;
        }
        else if (m_fRollDicisionValue < m_fOffsetHomeList_Current && m_fOffsetHomeList_Current < m_fMaxTweenPosition)
        {
            m_eRoll = eRoll.Up;
        }
        else
        {
            m_eRoll = eRoll.None;
        }
        Debug.Assert(null != m_trTweenPosition);
        m_trTweenPosition.localPosition = new Vector3(0.0f, m_fOffsetHomeList_Current, 0.0f);
    }
    void ActivatePackageDetail(bool _bActive)
    {
        Debug.Assert(null != m_cTsUIOutGameStoreManager_Package_Detail);
        TsUtil.Activate(m_cTsUIOutGameStoreManager_Package_Detail.gameObject, _bActive);
    }
    bool IsActivePackageDetailPopup()
    {
        Debug.Assert(null != m_cTsUIOutGameStoreManager_Package_Detail);
        return m_cTsUIOutGameStoreManager_Package_Detail.gameObject.activeInHierarchy;
    }
    void ActivateGenreDetail(bool _bActive)
    {
        Debug.Assert(null != m_cTsUIOutGameStoreManager_Genre_Detail);
        TsUtil.Activate(m_cTsUIOutGameStoreManager_Genre_Detail.gameObject, _bActive);
    }
    bool IsActiveGenreDetailPopup()
    {
        Debug.Assert(null != m_cTsUIOutGameStoreManager_Genre_Detail);
        return m_cTsUIOutGameStoreManager_Genre_Detail.gameObject.activeInHierarchy;
    }

    public void OnValueChangeScrollBar( float _fValue )
    {
        if (null != OnValueChangeScrollBarEvent) OnValueChangeScrollBarEvent(_fValue);
    }

    #region scroll ¿öÇÁ
    /// <summary>
    /// Handles the press sent to this object: a press clears the remembered delta and stops any
    /// damping in progress.
    /// </summary>
    void OnPress(bool _isDown)
    {
        if( _isDown )
        {
            m_v2ScrollDelta = Vector2.zero;
            OnTweenStart( _isDown );
        }
    }

    void OnDrag(Vector2 _v2Delta)
    {
        m_v2ScrollDelta = _v2Delta;
        OnTweenHomePosition(_v2Delta);
    }

    void OnDragEnd()
    {
        OnDampingHomePosition(m_v2ScrollDelta);
    }

    /// <summary>
    /// Same as OnDragEnd; OnDisable cancels any pending invoke of this method by name.
    /// </summary>
    void OnDelayedDragEnd()
    {
        OnDampingHomePosition(m_v2ScrollDelta);
    }

    void OnTweenStart(bool _isPress)
    {
        if (_isPress)
        {
            StopCoroutine("TweenDampingPosition");
        }
    }

    /// <summary>
    /// Example: an Android drag of 40 is halved to 20, taking an offset of 340 to 360, which is
    /// classed Up. A delta of -30 from 10 gives -20, which is clamped to 0 and classed None. At
    /// either bound, a delta pushing further only resets the scroll view position and returns,
    /// leaving the offset and transform as they are. The roll flags are cleared first, but running
    /// roll coroutines are not stopped here.
    /// </summary>
    void OnTweenHomePosition(Vector2 _v2Delta)
    {
        Debug.Assert(null != m_trTweenPosition);

        m_bRunRollUp = false;
        m_bRunRollDown = false;

        float fDelta = _v2Delta.y;

        if (Application.platform == RuntimePlatform.Android)
        {
            fDelta *= 0.5f;
        }

        if (0.0f <= fDelta)
        {
            if ( m_fMaxTweenPosition <= m_fOffsetHomeList_Current )
            {
                m_listViewMusicList.ScrollView.ResetPosition();
                m_bRunRollUp = false;
                return;
            }
            m_fOffsetHomeList_Current = m_fOffsetHomeList_Current + fDelta;
            if (m_fMaxTweenPosition <= m_fOffsetHomeList_Current)
            {
                m_fOffsetHomeList_Current = m_fMaxTweenPosition;
            }
        }
        else
        {
            if (m_fOffsetHomeList_Current <= 0.0f)
            {
                m_listViewMusicList.ScrollView.ResetPosition();
                m_bRunRollDown = false;
                return;
            }

            m_fOffsetHomeList_Current = m_fOffsetHomeList_Current + fDelta;

            if (m_fOffsetHomeList_Current <= 0.0f)
            {
                m_fOffsetHomeList_Current = 0.0f;
            }
        }

        if (0.0f < m_fOffsetHomeList_Current && m_fOffsetHomeList_Current <= m_fRollDicisionValue)
        {
            m_eRoll = eRoll.Down;
        }
        else if (m_fRollDicisionValue < m_fOffsetHomeList_Current && m_fOffsetHomeList_Current < m_fMaxTweenPosition)
        {
            m_eRoll = eRoll.Up;
        }
        else
        {
            m_eRoll = eRoll.None;
        }
        m_trTweenPosition.localPosition = new Vector3(0.0f, m_fOffsetHomeList_Current, 0.0f);
        m_listViewMusicList.ScrollView.ResetPosition();
    }

    /// <summary>
    /// Restarts damping from the given delta's y, so only one damping coroutine runs at a time.
    /// </summary>
    void OnDampingHomePosition(Vector2 _v2Delta)
    {
        StopCoroutine("TweenDampingPosition");
        StartCoroutine("TweenDampingPosition", _v2Delta.y);
    }

    /// <summary>
    /// The lerp parameter grows by twice deltaTime, so with _fY = 30 the value is 15 after 0.25 s
    /// and exactly 0 after 0.5 s, because Lerp clamps, which ends the loop. Each frame's value is
    /// fed to OnTweenHomePosition as a drag delta, so the offset keeps drifting in the same
    /// direction with shrinking steps. A start value of 0 skips the loop.
    /// </summary>
    IEnumerator TweenDampingPosition(float _fY)
    {
        float fDampY = _fY;
        float fDeltaTime = 0.0f;

        while (fDampY != 0.0f)
        {
            fDeltaTime += (Time.deltaTime * 2.0f);
            fDampY = Mathf.Lerp(_fY, 0.0f, fDeltaTime);

            OnTweenHomePosition(new Vector2(0.0f, fDampY));
            yield return null;

        }
        yield return null;
    }
    #endregion
}
