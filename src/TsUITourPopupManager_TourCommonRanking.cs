/*
 * Shows a paged tour ranking popup. SetRankData stores the first page and the paging values, and
 * OnEnable schedules Initialize 0.1 s later. Initialize copies the rows into
 * m_listRankingItemDataList, fills the player's own rank labels and binds the ranking and
 * tour-list views. Dragging past the bottom of the ranking list requests the next page from
 * m_startRank, at most once every 0.2 s. Picking a tour in the dropdown restarts paging at rank 1
 * for that tour. OnRecvTourRank replaces or appends rows and advances m_startRank. Row avatars
 * load asynchronously and are shared through a reference-counted dictionary keyed by resource
 * path.
 */
using System;
using System.Collections.Generic;
using tour;
using static TsApiServerSGT;
using UnityEngine;


public class TsUITourPopupManager_TourCommonRanking : TsUIOutGamePopupManager_Base
{
    /// <summary>
    /// One cached avatar texture and how many holders use it. ReleaseAvatar removes the entry when
    /// the count falls back to zero.
    /// </summary>
    private class LoadedTexture
    {
        public int m_refCount = 0;
        public Texture m_texture = null;
    }

    [SerializeField] private UILabel m_labelDescription;
    [SerializeField] private UILabel m_lbRank;
    [SerializeField] private UILabel m_lbScore;
    [SerializeField] private UILabel m_lbTourListSelected;
    [SerializeField] private GameObject m_popupTourList;
    [SerializeField] private GameObject m_popupDropDown;
    [SerializeField] private CUIListView m_listViewRankingList;
    [SerializeField] private CUIListView m_listViewTourList;
    [SerializeField] private TsUIItemTourRankingController m_uiMyRank;
    private List<getTourListRetDataInfo> m_listTourList;
    public List<getTourListRetDataInfo> ListTourList { 
        get { return m_listTourList; } 
        // The setter sorts the list in place by Tour_idx, highest first: indices 3, 7, 5 become 7,
        // 5, 3. It then labels the dropdown with entry 0, which matches the selection of 0 set in
        // InitListView. A null or empty list leaves the label unchanged.
        set 
        {
            m_listTourList = value; 
            if (m_listTourList != null)
            {
                m_listTourList.Sort((getTourListRetDataInfo a, getTourListRetDataInfo b) =>
                {
                    return (a.Tour_idx.CompareTo(b.Tour_idx) * -1);
                } );
            }
            if (m_listTourList != null &&
                m_listTourList.Count > 0)
            {
                m_lbTourListSelected.text = m_listTourList[0].Title;
            }
        } 
    }
    
    /// <summary>
    /// The next rank to request. OnRecvTourRank advances it by each page's row count, and a value
    /// of 1 marks the next reply as a fresh list.
    /// </summary>
    private int m_startRank = 1;
    private int m_requireCount = 20;
    /// <summary>
    /// Non-zero only between a dropdown selection and its reply or error. It lets a reply without
    /// rows clear the list.
    /// </summary>
    private int m_refreshCallTourIdx = 0;
    private int m_tourIndex = 0;
    private int m_dailyIdx = 0;

    private List<getTourRankData> m_listRankingItemDataList = new List<getTourRankData>();
    private float m_startCallTime = 0;

    /// <summary>
    /// Maps an avatar resource path to its shared texture and reference count.
    /// </summary>
    private Dictionary<string, LoadedTexture> m_dicAvatar = new Dictionary<string, LoadedTexture>();
    private int m_selectedTourArrayIdx = 0;
    private getTourRankRetDataInfo m_rankData;
    private eTour_RankType m_rankType;
    /// <summary>
    /// The listener that OnComplete_LoadTexture reports loaded textures to.
    /// </summary>
    private Action<string, Texture> m_callBack;

    /// <summary>
    /// Resolves the avatar path either from avatarIndex or from the current user's avatar. On a
    /// cache hit it bumps the reference count and returns the cached texture immediately. On a miss
    /// it loads the texture by the table's download type. A failed load falls back to the
    /// empty-avatar resource, cached under its own path. The callback always receives the path
    /// under which the texture was counted, so the caller can later release exactly that entry.
    /// </summary>
    private void SetAvatar(bool isMine, int avatarIndex, Action<string, Texture> callBack)
    {
        AvatarListTable cAvatarListTable = SGT.Table.GetTable<AvatarListTable>();

        if (cAvatarListTable == null)
        {
            return;
        }

        int _iAvatarIndex = 0;
        string strAvatarPath = string.Empty;

        if (false == isMine)
        {
            _iAvatarIndex = avatarIndex;
            strAvatarPath = TsPath.GetPathOfAvatarResourceName(avatarIndex);
        }
        else
        {
            UserInfoTable cUserInfoTable = SGT.Table.GetTable<UserInfoTable>();
            if(cUserInfoTable != null)
            {
                _iAvatarIndex = cUserInfoTable.GetAvatarIndex();
                strAvatarPath = TsPath.GetPathOfAvatarResourceName(_iAvatarIndex);
            }
        }

        LoadedTexture loadedTexture = null;
        if (m_dicAvatar.TryGetValue(strAvatarPath, out loadedTexture))
        {
            // Each request adds one reference, so every callback must be matched by one
            // ReleaseAvatar.
            loadedTexture.m_refCount++;
            if(callBack != null)
            {
                callBack(strAvatarPath, loadedTexture.m_texture);
            }
            return;
        }
        

        AvatarListData cAvatarListData = null;
       
        if (false == isMine)
        {
            cAvatarListData = cAvatarListTable.GetAvatarListData(avatarIndex);
        }
        else
        {
            UserInfoTable cUserInfoTable = SGT.Table.GetTable<UserInfoTable>();
            if (cUserInfoTable != null)
            {
                cAvatarListData = cAvatarListTable.GetAvatarListData(cUserInfoTable.GetAvatarIndex());
            }
        }

        // With no table row for the index, nothing loads and the callback never runs, so the row
        // keeps its previous image.
        if (cAvatarListData != null)
        {
            switch (cAvatarListData.downloadType)
            {
                // Default avatars load from Resources. Download avatars load from a local asset
                // bundle whose names come from TsPath.
                case eDownloadType.Default:
                    {
                        string loadedAvatarPath = TsPath.GetPathOfAvatarResourceName(_iAvatarIndex);
                        SGT.Data.LoadAsync_ForceResources<Texture>(loadedAvatarPath,
                            (string loadedAvatarPath_, Texture _cTexture) =>
                            {
                                // A null texture means the load failed, so the empty-avatar
                                // resource is loaded instead.
                                if (null == _cTexture)
                                {
                                    SGT.Data.LoadAsync_ForceResources<Texture>(cAvatarListTable.GetEmptyAvatarResourceName(),
                                    (string loadedAvatarPath_default, Texture _cTexture_default) =>
                                    {
                                        // The lambdas share the method's loadedTexture variable.
                                        // Each callback reassigns it before use, so a stale value
                                        // from the cache lookup is never read.
                                        if (false == m_dicAvatar.TryGetValue(loadedAvatarPath_default, out loadedTexture))
                                        {
                                            loadedTexture = new LoadedTexture();
                                         }
                                     
                                         loadedTexture.m_refCount++;
                                         loadedTexture.m_texture = _cTexture_default;

                                         // The indexer adds the entry or replaces it. Two loads of
                                         // the same path that finish before either is cached
                                         // therefore end on one entry with both counts added.
                                         m_dicAvatar[loadedAvatarPath_default] = loadedTexture;
                                     
                                         if (callBack != null)
                                         {
                                             callBack(loadedAvatarPath_default, loadedTexture.m_texture);
                                         }
                                    });
                                    return;
                                }

                                if (false == m_dicAvatar.TryGetValue(loadedAvatarPath_, out loadedTexture))
                                {
                                    loadedTexture = new LoadedTexture();
                                }
                                
                                loadedTexture.m_refCount++;
                                loadedTexture.m_texture = _cTexture;

                                m_dicAvatar[loadedAvatarPath_] = loadedTexture;
                                
                                if (callBack != null)
                                {
                                    callBack(loadedAvatarPath_, loadedTexture.m_texture);
                                }
                            });
                    }
                    break;
                case eDownloadType.Download:
                    {
                        // The asset name is built from the avatar's table resource name, and the
                        // bundle name is built from that asset name.
                        string strAssetName = TsPath.GetAssetName(eAssetBundleType.avatar, TsMusicAssetType.None, cAvatarListTable.GetAvatarResourceName(_iAvatarIndex));
                        string strBundleName = TsPath.GetBundleName(eAssetBundleType.avatar, TsMusicAssetType.None, strAssetName);
                        SGT.Data.LoadAsync_ForceLocalAssetBundle_GetName<Texture>(strBundleName, strAssetName,
                            (string loadedAvatarPath_, Texture _cTexture) =>
                            {
                                if (null == _cTexture)
                                {
                                    SGT.Data.LoadAsync_ForceResources<Texture>(cAvatarListTable.GetEmptyAvatarResourceName(),
                                        (string loadedAvatarPath_default, Texture _cTexture_default) =>
                                        {
                                            if (false == m_dicAvatar.TryGetValue(loadedAvatarPath_default, out loadedTexture))
                                            {
                                                loadedTexture = new LoadedTexture();
                                            }

                                            loadedTexture.m_refCount++;
                                            loadedTexture.m_texture = _cTexture_default;

                                            m_dicAvatar[loadedAvatarPath_default] = loadedTexture;

                                            if (callBack != null)
                                            {
                                                callBack(loadedAvatarPath_default, loadedTexture.m_texture);
                                            }
                                        });
                                    return;
                                }

                                // From here on this mirrors the Default branch: count the texture,
                                // cache it under the loaded path, and notify.
                                if (false == m_dicAvatar.TryGetValue(loadedAvatarPath_, out loadedTexture))
                                {
                                    loadedTexture = new LoadedTexture();
                                }

                                loadedTexture.m_refCount++;
                                loadedTexture.m_texture = _cTexture;

                                m_dicAvatar[loadedAvatarPath_] = loadedTexture;

                                if (callBack != null)
                                {
                                    callBack(loadedAvatarPath_, loadedTexture.m_texture);
                                }
                            });
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Loads without touching the cache. A completion handler such as OnComplete_LoadTexture adds
    /// the counting.
    /// </summary>
    void LoadAsyncTexture_Resource_withPath(int _iAvatarIndex, Action<string, Texture> _onComplete)
    {
        string loadedAvatarPath = TsPath.GetPathOfAvatarResourceName(_iAvatarIndex);
        SGT.Data.LoadAsync_ForceResources<Texture>(loadedAvatarPath, _onComplete);
    }

    void LoadAsyncTexture_LocalAssetBundle_withPath(int _iAvatarIndex, Action<string, Texture> _onComplete)
    {
        AvatarListTable cAvatarListTable = SGT.Table.GetTable<AvatarListTable>();
        if (cAvatarListTable == null)
        {
            return;
        }

        string strAssetName = cAvatarListTable.GetAvatarResourceName(_iAvatarIndex);
        // The bundle name is the avatar folder path, a slash, and the table's resource name for
        // the index.
        string strBundleName = string.Format("{0}/{1}", TsPath.GetPathOfAvatar(), strAssetName);

        SGT.Data.LoadAsync_ForceLocalAssetBundle_GetName<Texture>(strBundleName, strAssetName, _onComplete);
    }

    /// <summary>
    /// A null texture retries with avatar index 0 from Resources, using this same handler. A
    /// success is counted, cached under the loaded path and forwarded to m_callBack.
    /// </summary>
    void OnComplete_LoadTexture(string _strLoadedAvatarPath, Texture _cTexture)
    {
        if (null == _cTexture)
        {
            LoadAsyncTexture_Resource_withPath(0, OnComplete_LoadTexture);
            return;
        }

        LoadedTexture cLoadedTexture = null;
        if (false == m_dicAvatar.TryGetValue(_strLoadedAvatarPath, out cLoadedTexture))
        {
            cLoadedTexture = new LoadedTexture();
        }

        cLoadedTexture.m_refCount++;
        cLoadedTexture.m_texture = _cTexture;

        m_dicAvatar[_strLoadedAvatarPath] = cLoadedTexture;

        if (m_callBack != null)
        {
            m_callBack(_strLoadedAvatarPath, cLoadedTexture.m_texture);
        }
    }

    /// <summary>
    /// Undoes one SetAvatar reference. Example: two rows sharing a path give a count of 2; one
    /// release leaves 1 and keeps the texture, and the second removes the entry, so the next
    /// request loads it again.
    /// </summary>
    void ReleaseAvatar(string strAvatarPath)
    {
        if (strAvatarPath == string.Empty)
        {
            return;
        }
        LoadedTexture loadedTexture = null;
        if (m_dicAvatar.TryGetValue(strAvatarPath, out loadedTexture))
        {
            loadedTexture.m_refCount--;
            if (loadedTexture.m_refCount == 0)
            {
                loadedTexture.m_texture = null;
                m_dicAvatar.Remove(strAvatarPath);
            }
        }
    }




    /// <summary>
    /// CancelInvoke first keeps repeated enables from queuing Initialize twice. The 0.1 s delay
    /// means the list is built after SetRankData calls made right after activation.
    /// </summary>
    private void OnEnable()
    {
        AddEvent();
        m_popupDropDown.SetActive(false);
        CancelInvoke("Initialize");
        Invoke("Initialize", 0.1f);
        SGT.Analytics.LogScreen("ChampionsTour", "Ranking", string.Empty);

    }

    /// <summary>
    /// Cancels a pending Initialize and unhooks the drag handler, so a hidden popup neither builds
    /// its list nor requests pages.
    /// </summary>
    private void OnDisable()
    {
        CancelInvoke("Initialize");
        RemoveEvent();
        StopAllCoroutines();
    }

    private void AddEvent()
    {
        if (m_listViewRankingList != null)
        {
            // This subscription is paired with the unsubscribe in RemoveEvent, so enable and
            // disable cycles do not stack handlers.
            m_listViewRankingList.onDragFinished += OnDragFinished;
        }
    }

    private void RemoveEvent()
    {
        if (m_listViewRankingList != null)
        {
            m_listViewRankingList.onDragFinished -= OnDragFinished;
        }
    }

    /// <summary>
    /// startRank is the next rank to fetch when paging, not the first rank in rankData. Resetting
    /// m_startCallTime also makes ReqTourRank_Add ignore drags in the first 0.2 s.
    /// </summary>
    public void SetRankData(eTour_RankType rankType, int tourIndex, int dailyIdx, int startRank, int requireCount, getTourRankRetDataInfo rankData)
    {
        m_startRank = startRank;
        m_requireCount = requireCount;
        m_rankType = rankType;
        m_rankData = rankData;
        m_dailyIdx = dailyIdx;
        m_tourIndex = tourIndex;
        m_startCallTime = Time.realtimeSinceStartup;
    }

    public void SetTitle(string title, bool popupList = false)
    {
        m_labelDescription.text = title;
        m_popupTourList.SetActive(popupList);
    }

    private void Initialize()
    {
        InitRankingList();
    }

    /// <summary>
    /// Stores the button callbacks for the base popup and shows this popup.
    /// </summary>
    public override void SetPopup(Action _onOK = null, Action _onCancel = null, Action _onExtend_1 = null)
    {
        m_onOK = _onOK;
        m_onCancel = _onCancel;
        m_onExtend_1 = _onExtend_1;

        ActivateMine(true);
    }

    private void InitRankingList()
    {
        // Clearing first keeps a reopened popup from showing the old rows twice. The order
        // matters: data first, then the player's rank, then the views, which read the row count
        // during Init.
        Debug.Assert(null != (System.Object)m_listRankingItemDataList);
        m_listRankingItemDataList.Clear();

        SetRankingList_Server();
        SetMyRank();
        InitListView();
    }

    private void AddRankingList()
    {
        // Appends the rows of m_rankData, which OnRecvTourRank has just replaced with the newest
        // page only.
        SetRankingList_Server();
        if(m_listViewRankingList != null)
        {
            m_listViewRankingList.Refresh();
        }

        if (m_listViewTourList != null)
        {
            m_listViewTourList.Refresh();
        }
    }

    protected void SetRankingList_Server()
    {
        // AddRange appends rows as received, with no check for ranks already in the list.
        if (m_rankData != null && m_rankData.Rank != null)
        {
            m_listRankingItemDataList.AddRange(m_rankData.Rank);
        }
    }

    private void SetMyRank()
    {
        // The UserInfoTable and UserInfoData lookups only act as guards. The labels come from
        // m_rankData.My_rank, with the rank in bold tags and its suffix added by TsUtil.
        if(m_rankData != null)
        {
    
            UserInfoTable cUserInfoTable = SGT.Table.GetTable<UserInfoTable>();
            if(cUserInfoTable == null)
            {
                return;
            }


            UserInfoData cUserInfoData = cUserInfoTable.GetUserInfoData();
            if(cUserInfoData == null)
            {
                return;
            }

            m_lbRank.text = string.Format( "[b]{0}[/b]", TsUtil.GetRankWithSuffix(m_rankData.My_rank.Rank));
            m_lbScore.text = m_rankData.My_rank.Score.ToString("N0");
        }
    }

    public void InitListView()
    {
        // Callbacks must be assigned before Init, which presumably queries the item count. The
        // dropdown selection resets to 0, matching the label set by the ListTourList setter.
        Debug.Assert(null != m_listViewRankingList);
        m_listViewRankingList.OnUpdateItem = OnUpdateItem;
        m_listViewRankingList.OnGetItemCount = OnGetItemCount;
        m_listViewRankingList.Init();
        m_listViewRankingList.SetFocus(0);

        m_listViewTourList.OnUpdateItem = OnUpdateTourItem;
        m_listViewTourList.OnGetItemCount = OnGetTourItemCount;
        m_listViewTourList.Init();
        m_listViewTourList.SetFocus(0);
        m_selectedTourArrayIdx = 0;
    }

    public void OnUpdateTourItem(int index, GameObject go)
    {
        if(ListTourList == null)
        {
            return;
        }
        TsUIItemTourListController item = go.GetComponent<TsUIItemTourListController>();
        if (null != item)
        {
            // The index comes from the view and is expected to stay below OnGetTourItemCount.
            var tourItem = ListTourList[index];
            if (tourItem != null)
            {
                item.SetInfo(index, tourItem.Title);
                item.OnMessageItem = OnMessageItemTourList;
            }
        }
    }

    private void OnMessageItemTourList(int index, string message)
    {
        // Choosing a tour restarts paging for it: rank 1, 20 rows, daily index 0, dropdown closed.
        // Because m_startRank is 1, the reply replaces the list instead of appending.
        m_refreshCallTourIdx = (int)ListTourList[index].Tour_idx;
        m_startRank = 1;
        m_requireCount = 20;
        m_tourIndex = (int)ListTourList[index].Tour_idx;
        m_dailyIdx = 0;
        m_startCallTime = Time.realtimeSinceStartup;
        m_selectedTourArrayIdx = index;
        m_popupDropDown.SetActive(false);
        SGT.API.ReqTourRank(m_rankType, m_tourIndex, 0, m_startRank, m_requireCount, OnRecvTourRank, OnErroTourRank, true);
    }

    public int OnGetTourItemCount()
    {
        if (ListTourList == null)
        {
            return 0;
        }
        return ListTourList.Count;
    }

    /// <summary>
    /// Binds one visible row. The avatar index is clamped to at least 1, so 0 or -3 load avatar 1.
    /// In the callback the row swaps in the new texture and returns its previous path, which is
    /// released so reused rows do not leak references.
    /// </summary>
    public void OnUpdateItem(int index, GameObject go)
    {
        if(m_listRankingItemDataList == null)
        {
            return;
        }

        TsUIItemTourRankingController tourRank = go.GetComponent<TsUIItemTourRankingController>();
        if (tourRank != null)
        {
            var item = m_listRankingItemDataList[index];
            if (item != null)
            {
                tourRank.Index = index;
                
                tourRank.SetInfo(item.Rank, TourUtils.GetCountry(item.U_country), TourUtils.GetDisPlayName(item.U_id, item.U_nick), true, (int)item.Score);

                SetAvatar(false, Math.Max(1, item.U_avatar), (string path, Texture texture) =>
                    {
                        var pre = tourRank.SetAvatar(path, texture);
                        ReleaseAvatar(pre);
                    });
            }
        }
    }

    public int OnGetItemCount()
    {
        if (m_listRankingItemDataList == null)
        {
            return 0;
        }
        return m_listRankingItemDataList.Count;
    }

    private void OnDragFinished()
    {
        Debug.LogWarningFormat("[[[[ OnDragFinished() ]]]]");
        // The constrain offset is negative in y when the content is dragged past its bottom edge.
        // Only that case requests another page; a positive offset does nothing.
        Vector3 vOffset = m_listViewRankingList.Panel.CalculateConstrainOffset(m_listViewRankingList.ScrollView.bounds.min, m_listViewRankingList.ScrollView.bounds.max);

        if (vOffset.y > 0f)
        {
        }
        else if (vOffset.y < 0f)
        {
            ReqTourRank_Add(m_startRank, m_requireCount);
        }
    }
    
    private void ReqTourRank_Add(int startRank, int requireCount)
    {
        // Throttles paging. If the last call was at 10.0 s, a drag at 10.15 s is ignored and one
        // at 10.25 s sends a request.
        if (Time.realtimeSinceStartup - m_startCallTime < 0.2f)
        {
            return;
        }
        m_startCallTime = Time.realtimeSinceStartup;
        // Sends the current paging fields; the method's own arguments are not used here.
        SGT.API.ReqTourRank(m_rankType, m_tourIndex, m_dailyIdx, m_startRank, m_requireCount, OnRecvTourRank, OnErroTourRank, true);
    }

    /// <summary>
    /// Example: m_startRank is 1 and 20 rows arrive, so the list is cleared, 20 rows are added and
    /// m_startRank becomes 21. The next drag then asks from rank 21, and that reply is appended.
    /// </summary>
    private void OnRecvTourRank(getTourRankReturn response)
    {
        if (response.Data.Rank != null)
        {        
            bool listReset = false;
            if (m_startRank == 1)
            {
                m_listRankingItemDataList.Clear();
                listReset = true;
            }
    
            // Replacing m_rankData with just this page lets AddRankingList append only the new
            // rows.
            m_rankData = response.Data;
            m_startRank += response.Data.Rank.Count;

            SetMyRank();
            AddRankingList();
            if(listReset)
            {
                // On a fresh list the view is reset and scrolled to the top instead of only
                // refreshed.
                m_listViewRankingList.Reset();
                m_listViewRankingList.SetFocus(0);
            }
        }
        else if (m_refreshCallTourIdx > 0)
        {      
            // A reply without rows after a dropdown selection clears the list, so the previous
            // tour's ranks are not shown under the new title.
            m_listRankingItemDataList.Clear();
            m_listViewRankingList.Refresh();
        }

        // Updates the dropdown label to the selected tour, guarded so an index beyond the list is
        // skipped.
        if(m_listTourList != null && m_selectedTourArrayIdx < ListTourList.Count)
        {
            m_lbTourListSelected.text = ListTourList[m_selectedTourArrayIdx].Title;
        }
        m_refreshCallTourIdx = 0;
    }

    private void OnErroTourRank(common.errorRetCode _onError, bool _isOpenPopup)
    {
        // On error the list is left unchanged and only the selection flag is cleared.
        m_refreshCallTourIdx = 0;
    }

    public void OnMessageClickPopupList()
    {
        // Toggles the dropdown and scrolls the tour list to the currently selected entry.
        m_popupDropDown.SetActive(!m_popupDropDown.activeSelf);
        m_listViewTourList.SetFocus(m_selectedTourArrayIdx);
    }
}
