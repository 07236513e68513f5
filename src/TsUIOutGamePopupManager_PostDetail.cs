/*
 * A popup that shows one post: its memo in the reader's language, and its attached items in a list
 * view whose rows are TsUIItemPostDetail widgets sharing one AssetLoader. SetInfo stores the post
 * and copies its item list, and the list view pulls rows through OnGetItemCount and OnUpdateItem.
 * Receive is shown for status 0 and Delete for status 1. While the popup is enabled, a coroutine
 * repeats this check every 0.1 seconds, so a later change to the stored post's status updates the
 * buttons. Button clicks call back through the actions stored by SetPopup.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TsUIOutGamePopupManager_PostDetail : TsUIOutGamePopupManager_Base, ITsPopupInputInterface<post.getPostList>
{
    [SerializeField]
    private CUIListView m_uiListView;

    [SerializeField]
    private UIScrollView m_memoSv;

    [SerializeField]
    private UILabel m_labelDesc;

    /// <summary>
    /// This is the popup's own copy of the post's items. SetInfo clears and refills it and never
    /// replaces it, so it is not null.
    /// </summary>
    private List<post.itemList> m_listItemInfo = new List<post.itemList>();

    private AssetLoader m_assetLoader = new AssetLoader();

    [SerializeField]
    private GameObject m_btnDelete;

    [SerializeField]
    private GameObject m_btnReceive;

    private post.getPostList m_postList;

    void OnEnable()
    {
        InitListView();
        // Polling runs only while the popup is enabled, and OnDisable stops it.
        StartCoroutine(CorCheckUpdate());
    }

    void OnDisable()
    {
        StopAllCoroutines();
    }

    private IEnumerator CorCheckUpdate()
    {
        var wfs = new WaitForSeconds(0.1f);
        while (true)
        {
            if (m_postList != null)
            {
                m_btnReceive.SetActive(m_postList.Status == 0);
                // Any status other than 0 or 1 hides both buttons.
                m_btnDelete.SetActive(m_postList.Status == 1);
            }
            yield return wfs;
        }
    }


    public void SetInfo(post.getPostList info)
    {
        this.m_postList = info;
        m_labelDesc.text = TsUtil.SelectLanguage(info.Memo_cn, info.Memo_en, info.Memo_jp);
        m_listItemInfo.Clear();
        if (info.Item_list != null)
        {
            m_listItemInfo.AddRange(info.Item_list);
        }

        m_btnReceive.SetActive(info.Status == 0);
        m_btnDelete.SetActive(info.Status == 1);
    }

    public override void SetPopup(Action _onOK = null, Action _onCancel = null, Action _onExtend_1 = null)
    {
        ActivateMine(false);

        m_onOK = _onOK;
        m_onCancel = _onCancel;
        m_onExtend_1 = _onExtend_1;

        ActivateMine(true);
    }

    public void SetItemList()
    {

    }

    public void InitListView()
    {
        m_uiListView.OnUpdateItem = OnUpdateItem;
        m_uiListView.OnGetItemCount = OnGetItemCount;
        m_uiListView.OnUpdateScrollViewDragging = (tt) => { };
        m_uiListView.Init();
        m_uiListView.SetFocus(0, null);
        m_memoSv.ResetPosition();
    }

    public void OnUpdateItem(int index, GameObject go)
    {
        if (m_listItemInfo == null)
        {
            return;
        }
        TsUIItemPostDetail ctrl = go.GetComponent<TsUIItemPostDetail>();
        if (ctrl != null)
        {
            // The index is used directly, so it must stay below the count returned by
            // OnGetItemCount for the current list. Null entries leave the row unchanged.
            var itemInfo = m_listItemInfo[index];
            if (itemInfo != null)
            {
                ctrl.SetItemInfo(m_listItemInfo[index], m_assetLoader);
            }
        }
    }

    public int OnGetItemCount()
    {
        if (m_listItemInfo == null)
        {
            return 0;
        }

        return m_listItemInfo.Count;
    }

    public void OnClickMessageOK()
    {
        ClosePopup();
    }

    public void OnClickMessageDelete()
    {
        // Delete and Receive both invoke the same callback, so the caller must tell them apart,
        // for example by the post's status.
        if (m_onExtend_1 != null)
        {
            m_onExtend_1();
        }
    }

    public void OnClickMessageReceive()
    {
        if (m_onExtend_1 != null)
        {
            m_onExtend_1();
        }
    }

    public void OnClickMessateClose()
    {
        if (m_onCancel != null)
        {
            m_onCancel();
        }
    }



}
