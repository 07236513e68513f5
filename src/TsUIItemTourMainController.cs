/*
 * Drives a tour panel that shows either a scrollable track list or the top-three final ranking. On
 * enable it hooks the list view's item and count callbacks and gathers the row controllers,
 * binding each row's messages to DelegateMessage. SetTrackList supplies the data that rows read
 * through OnUpdateItem. SetTexture routes loaded thumbnails to rows by path, and UpdateTick
 * forwards time to every gathered row.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TsUIItemTourMainController : MonoBehaviour
{
    #region Instance Member
    [SerializeField]
    private CUIListView m_listViewMusicList;
    [SerializeField]
    private GameObject m_goRankRoot;
    [SerializeField]
    private TsUIItemTourRankingController[] m_finalResultRank;
    #endregion

    #region Member
    /// <summary>
    /// Set only through SetItemInfo; -1 until then.
    /// </summary>
    private int m_index = -1;
    public int Index { get { return m_index;} }
    #endregion

    #region UnityEngine Func.
    private List<TsMusicItemData_Tour> m_listMusicItemTourList = new List<TsMusicItemData_Tour>();
    private List<TsUIItemTourController> m_listController = new List<TsUIItemTourController>();
    #endregion

    private void OnEnable()
    {
        InitListCtrl();
    }

    #region CallBack Func
    public Action<int, string> DelegateMessage { get; set; }
    #endregion
    #region Instance Func
    /// <summary>
    /// Runs on every enable, so the row controllers are recollected each time.
    /// </summary>
    private void InitListCtrl()
    {
        m_listViewMusicList.OnUpdateItem = OnUpdateItem; // 리스트 초기화 이벤트 핸들러 할당
        m_listViewMusicList.OnGetItemCount = OnGetItemCount; // 리스트 초기화 이벤트 핸들러 할당
        m_listViewMusicList.Init();
        m_listController.Clear();

        UIScrollView findedSv = NGUITools.FindInParents<UIScrollView>(transform);
        m_listViewMusicList.GetAllObject(delegate (GameObject goItem)
        {
            // Each run adds another drag component to every row, tied to the nearest parent scroll
            // view.
            UIDragScrollView_ScrollLock dragCs = goItem.AddComponent<UIDragScrollView_ScrollLock>();
            if (dragCs != null)
                dragCs.scrollView = findedSv;

            var controller = goItem.GetComponent<TsUIItemTourController>();
            controller.DelegateMessage = OnMessageItem;
            m_listController.Add(controller);
        });
    }
    public void SetTrackList(List<TsMusicItemData_Tour> list)
    {
        // Shows the list and hides the ranking; rows pick up the new list on their next update,
        // which Refresh requests.
        m_listViewMusicList.m_scItemList.gameObject.SetActive(true);
        m_goRankRoot.SetActive(false);
        m_listMusicItemTourList = list;
    }
    public void SetRankList(List<tour.trackTopRank> list)
    {
        m_listViewMusicList.m_scItemList.gameObject.SetActive(false);
        m_goRankRoot.SetActive(true);
        SetFinalRank(list);
    }
    private void SetFinalRank(List<tour.trackTopRank> totalRank)
    {
        // A null list is treated as empty, so all three slots show placeholders.
        if (null == totalRank)
            totalRank = new List<tour.trackTopRank>();
        // Sorts the caller's list in place, ascending by Rank, so the top three are at indices
        // 0–2.
        totalRank.Sort(delegate (tour.trackTopRank x, tour.trackTopRank y)
        {
            return x.Rank.CompareTo(y.Rank);
        });
        // m_finalResultRank needs at least three entries. Example: two records with ranks 1 and 2
        // fill slots 0 and 1; slot 2 shows rank 3, country NONE and nickname "-", and with
        // medalPoint left at -1 its score is "-".
        for (int i = 0; i < 3; i++)
        {
            if (i < totalRank.Count)
            {
                // Score is cast to int for the points display.
                m_finalResultRank[i].SetInfo(totalRank[i].Rank, TourUtils.GetCountry(totalRank[i].U_country), 
                                                TourUtils.GetDisPlayName(totalRank[i].U_id, totalRank[i].U_nick) , true, (int)totalRank[i].Score);
            }
            else
                m_finalResultRank[i].SetInfo((i + 1), eCountry.NONE, "-", true);
        }
    }
    public void SetItemInfo(int index)
    {
        m_index = index;
    }

    /// <summary>
    /// Matches by LoadPath and gives the texture to the row controller that shows the found track.
    /// </summary>
    public void SetTexture(string path, Texture texture)
    {
        int index = m_listMusicItemTourList.FindIndex(x => x.LoadPath == path);
        // If no track has this path, or no gathered row currently shows that track, the texture is
        // not applied.
        TsUIItemTourController controller = index >= 0 ? m_listController.Find(x => x.Index == m_listMusicItemTourList[index].m_iMusicIndex) : null;
        if (controller != null)
            controller.SetTexture(texture);
    }
    
    public void Refresh()
    {
        m_listViewMusicList.Refresh();
    }

    private void OnUpdateItem(int index, GameObject go)
    {
        // With no data, rows are left as they are.
        if (m_listMusicItemTourList == null || m_listMusicItemTourList.Count <= 0) return;
        var c = go.GetComponent<TsUIItemTourController>();

        if (null != c)
        {
            // Rows the list view makes after InitListCtrl are bound here.
            c.DelegateMessage = OnMessageItem;
            // The Contains check keeps a row from being gathered twice.
            if (!m_listController.Contains(c)) m_listController.Add(c);
            // The row's Index becomes the music index, which SetTexture matches on.
            c.SetItemInfo(m_listMusicItemTourList[index].m_iMusicIndex);
            c.SetMusicInfo(m_listMusicItemTourList[index]);
        }
    }
    private int OnGetItemCount()
    {
        if (null == m_listMusicItemTourList)
            return 0;
        return m_listMusicItemTourList.Count;
    }
    public void UpdateTick(long svrTime, long prvTourEndTime, long tourStartTime, long tourExpireTime)
    {
        // Only rows gathered so far receive the tick.
        for (int i = 0; i < m_listController.Count; i++)
            m_listController[i].UpdateTick(svrTime, prvTourEndTime, tourStartTime, tourExpireTime);
    }

    /// <summary>
    /// The message is dropped when no DelegateMessage is set.
    /// </summary>
    private void OnMessageItem(int musicIndex, string message)
    {
        if (null != DelegateMessage)
            DelegateMessage(musicIndex, message);
    }
    #endregion
}
