/*
 * Drives the mailbox popup from the post list held in SGT.API.PostReturn: on enable it copies the
 * unexpired mails into m_listMail and feeds them to a CUIListView through count and per-row
 * callbacks. Rows send messages back through OnMessageItem ("detail", "delete", "receive"), which
 * become read, delete, provide or extra-mode purchase requests. m_apiCallIndex remembers which row
 * the pending request concerns, and the response callbacks use it to update m_listMail and refresh
 * the view. Every request turns the waiting indicator on, and its success and error callbacks turn
 * it off. A coroutine pushes the server time to the visible rows every half second.
 */
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using post;
using common;
using user;

/// <summary>   
/// 6.4.	우편함
///1.	서버타임: 파라메타로 입력된 날짜의 날짜 변화시간 UTC 타임스탬프
///2.	우편상세정보(Idx): 우편내용 조회를 위해서는 우편정보 request 에서 받은 Idx 를 이용하여야만함.확인 request 시 본문 내용까지 나감.
///6.4.1.	우편함정보 리스트 리퀘스트
/// </summary>
public class TsUIOutGamePostManager : MonoBehaviour {
    /// <summary>
    /// Row order here is the list view's index space: OnUpdateItem and m_apiCallIndex index into it
    /// directly, so any removal shifts the rows that follow it.
    /// </summary>
    List<post.getPostList> m_listMail = new List<post.getPostList>();
    [SerializeField] private CUIListView m_listView;
    [SerializeField] private UILabel m_lbRefreshRemainTime;

    [SerializeField] private UIButton m_btnDeleteAll;
    [SerializeField] private UIButton m_btnReceiveAll;

	#region MONO
    /// <summary>
    /// Nothing happens until a post-list response has been cached. On the first enable the list
    /// view is wired after a 0.1 s delay, and later enables wire it immediately.
    /// </summary>
    void OnEnable ()
    {
        if(SGT.API.PostReturn == null)
            return;

        // m_svrTick is assigned only here, so every tick after this passes the same server time
        // that was captured at enable.
        m_svrTick = SGT.API.PostReturn.Data.Server_time;
        AddData();

        if(m_init == false) {
            CancelInvoke ("InitListView");
            Invoke ("InitListView", 0.1f);
        } else {
            InitListView ();
        }
        StartCoroutine(UpdateTick());
    }
    void OnDisable ()
    {
        CancelInvoke ("Initialize");
        // This stops the UpdateTick loop, and the next OnEnable starts a fresh one.
        this.StopAllCoroutines();
    }

    void Update() {
        if ( ( this.gameObject == null ) || ( this.gameObject.activeInHierarchy == false ) ) {
            return;
        }
        // Escape closes the mailbox only when no other out-game popup is open, so the popup on top
        // gets the key first.
        if ( Input.GetKeyDown( KeyCode.Escape ) && ( SGT.UIOutGame.IsActiveAnyPopup() == false ) ) {
            OnClickClose();
        }
    }
    #endregion
    #region List Method
    bool m_init = false;
    List<TsUIItemPostController> m_listItemUpdate = new List<TsUIItemPostController>();
    /// <summary>
    /// Runs until the coroutine is stopped. One WaitForSeconds instance is reused on every pass,
    /// and rows that have been destroyed compare equal to null, so they are skipped.
    /// </summary>
    IEnumerator UpdateTick()
    {
        WaitForSeconds wfs = new WaitForSeconds(0.5f);
        while(true)
        {
            for(int i = 0; i < m_listItemUpdate.Count; i++)
            {
                if(m_listItemUpdate[i] != null)
                {
                    m_listItemUpdate[i].UpdateTick(m_svrTick);
                }
            }
            yield return wfs;
        }
    }
    /// <summary>
    /// FindAll returns a new list, so Clear only empties the previous one. A mail is kept only if
    /// Del_time is strictly after Server_time: for example, Del_time 1000 with Server_time 1000 is
    /// dropped. The elements are the same objects the API response holds, so edits made here and
    /// later (Item_list, Status, Flg) show there too.
    /// </summary>
    void AddData()
    {
        m_listMail.Clear();

        if(SGT.API.PostReturn.Data != null && SGT.API.PostReturn.Data.Post_list != null) {
            m_listMail = SGT.API.PostReturn.Data.Post_list.FindAll(x => x.Del_time > SGT.API.PostReturn.Data.Server_time);
            for(int i = 0; i < m_listMail.Count; ++i) {
                var item = TsUtil.ConvertItemType(m_listMail[i].Item_type);
                // For single-item mails, the top-level type and value are wrapped into a
                // one-element Item_list, which replaces any list the mail already had, so later
                // code can read every mail through Item_list.
                if(item != TsUtil.eTypeItem.Package && item != TsUtil.eTypeItem.NONE) {
                    m_listMail[i].Item_list = new List<post.itemList>();
                    m_listMail[i].Item_list.Add(new post.itemList(){
                        Item_type = m_listMail[i].Item_type,
                        Item_value = m_listMail[i].Item_value
                    });
                }
            }
        }
    }
    void InitListView()
    {
        if(!m_init)
        {
            // The callbacks must be set before Init, and this block runs once per component
            // lifetime because m_init stays true.
            m_listView.OnUpdateItem = this.OnUpdateItem;
            m_listView.OnGetItemCount = this.OnGameItemCount;
            m_listView.Init();
            m_init = true;
        }

        RefreshList();
        // Once the view is focused on row 0, the tick list is rebuilt from every row object the
        // view currently holds, so UpdateTick reaches only existing rows.
        m_listView.SetFocus(0, () => {
            m_listItemUpdate.Clear();
            m_listView.GetAllObject((GameObject goObj) => {
                var itemComp = goObj.GetComponent<TsUIItemPostController>();
                if(itemComp != null) {
                    m_listItemUpdate.Add(itemComp);
                }
            });
        });
    }

    /// <summary>
    /// Called by the list view with a row index into m_listMail. It starts an asynchronous texture
    /// load for avatar or music items, then fills the text, pushes the current server time and
    /// routes the row's messages to OnMessageItem.
    /// </summary>
    void OnUpdateItem(int index, GameObject goObj)
    {
        TsUIItemPostController itemComp = goObj.GetComponent<TsUIItemPostController>();
        if(itemComp != null)
        {
			var postData = m_listMail[index];
			if (postData == null)
				return;

			var item = TsUtil.GetItemData(postData);

            if(item.m_displayType == TsUtil.eTypeItem.Avatar) {
                SetAvatar(itemComp, (int)item.m_displayIndex);

            } else if(item.m_displayType == TsUtil.eTypeItem.Music) {
                SetMusic(itemComp, (int)item.m_displayIndex);

            }

            string strTitle = TsUtil.SelectLanguage(postData.Title_cn, postData.Title_en, postData.Title_jp);
			itemComp.SetInfo (index, strTitle, ref item, postData.Del_time, postData.Notice_type == 1);
            itemComp.UpdateTick(m_svrTick);
            itemComp.DelegateTest = OnMessageItem;
        }
    }

    /// <summary>
    /// One loader is shared by avatar and music loads for every row.
    /// </summary>
    AssetLoader m_avLoader = new AssetLoader();
    void SetAvatar(TsUIItemPostController itemChar, int avatarIdx) {
        m_avLoader.SetAvatar(false, avatarIdx, (string str, Texture texture) =>
        {
            // The texture can arrive after the row has been destroyed, so a missing row is skipped
            // instead of being written to.
            if(itemChar != null && itemChar.gameObject != null)
            {
                itemChar.SetTexture(texture);
            }
        });
    }
    /// <summary>
    /// The load is abandoned without a texture if the music table or the entry for musicIdx is
    /// missing.
    /// </summary>
    void SetMusic(TsUIItemPostController itemChar, int musicIdx) {
        MusicTable musicTable = SGT.Table.GetTable<MusicTable>();
        if(musicTable == null)
            return;

        MusicData musicData = musicTable.GetMusicData(musicIdx);
        if(musicData == null)
            return;

        string assetName = TsPath.GetAssetName(eAssetBundleType.music, TsMusicAssetType.Image, musicData.strCDNPath);
        string bundleName = TsPath.GetBundleName(eAssetBundleType.music, TsMusicAssetType.Image, musicData.strCDNPath);
        m_avLoader.ResoruceLoadAssetName(bundleName, assetName, (string str, Texture texture) =>
        {
            if(itemChar != null && itemChar.gameObject != null)
            {
                itemChar.SetTextureMusic(texture);
            }
        }, SGT.Global.ResourceLoadType);
    }

    int OnGameItemCount()
    {
        if(m_listMail == null)
            return 0;
        return m_listMail.Count;
    }
    void RefreshList()
    {
        m_listView.Refresh();
        // Both bulk buttons depend only on the row count, so they stay enabled while
        // already-received mails remain listed.
        m_btnDeleteAll.isEnabled = (m_listMail.Count > 0);
        m_btnReceiveAll.isEnabled = (m_listMail.Count > 0);
    }


    #endregion

    #region UI Events
    public void OnClickClose()
    {
        this.gameObject.GetComponent<TsUIPopupInOutAction>().Close();
    }

    void OnClose()
    {
        this.gameObject.SetActive(false);
    }

    long m_refreshTime;
    long m_svrTick;
    /// <summary>
    /// Throttles to one pass per 30 seconds using local ticks (100 ns units). The first call sees
    /// m_refreshTime 0 and passes. Math.Max clamps a backwards clock change to 0, which counts as
    /// inside the window.
    /// </summary>
    public void OnMessageClickRefresh()
    {
        var diff = new TimeSpan(Math.Max(0, DateTime.Now.Ticks - m_refreshTime));
        if(diff.TotalSeconds <= 30)
            return;

        m_refreshTime = DateTime.Now.Ticks;
    }
    public void OnClickMessageDeleteAll()
    {
        if(m_listMail.Count > 0)
        {
            // -1 is set before the confirmation, so onRecvDelete takes its delete-all branch. Idx
            // 0 with ePostProvideType.All addresses every mail.
            m_apiCallIndex = -1;
            SGT.UIOutGame.OpenPopup(TsUIOutGamePopupManager.eOutGamePopup.CancelDelete, TsUtil.GetSystemString(eSystemStringType.OutGame_POST_POPUP_WARNING_ALLDELETE), () => {
                SGT.UIMain.ActivateWaiting(true);
                SGT.API.ReqPostDeletePost(0, TsApiServerSGT.ePostProvideType.All, onRecvDelete, onErrorDelete);
            }, () => {
                // Noting
            });
        }
    }

    public void OnClickMessageReceiveAll()
    {
        if(m_listMail.Count > 0)
        {
            // -2 marks a receive-all in progress; onRecvReceiveAll does not read it, and
            // onErrorReceive resets it to -1.
            m_apiCallIndex = -2;
            SGT.UIMain.ActivateWaiting(true);
            SGT.API.ReqPostProvidePost(0, TsApiServerSGT.ePostProvideType.All, onRecvReceiveAll, onErrorReceive);
        }
    }

    /// <summary>
    /// The sender object's name serves as the message text.
    /// </summary>
    void OnMessageItem(int index, GameObject strMessage, string strCustom)
    {
        OnMessageItem(index, strMessage.name, strCustom);
    }
    /// <summary>
    /// Dispatches by substring, tested in the order detail, delete, receive. The detail branch
    /// indexes m_listMail without the range check that the other two branches apply.
    /// </summary>
    void OnMessageItem(int index, string strMessage, string strCustom)
    {
        if(strMessage.Contains("detail")) // 상세정보
        {
            // Flg 0 means unread: the read request goes out first, and OnRecvReadPost opens the
            // detail once Flg is set. Mails that are already read open at once.
            if(m_listMail[index].Flg == 0) { // 읽음처리만 할 것
                SGT.UIMain.ActivateWaiting(true);
                SGT.API.ReqPostReadPost(m_listMail[index].Idx, OnRecvReadPost, OnErrorReadPost);

            } else { // 상세정보 보여줄 것
                PopupDetail(index, m_listMail[index]);
            }

        } else if(strMessage.Contains("delete")) { // 삭제 
            if(index >= 0 && index < m_listMail.Count) {
                SGT.UIOutGame.OpenPopup(TsUIOutGamePopupManager.eOutGamePopup.CancelDelete, TsUtil.GetSystemString(eSystemStringType.OutGame_POST_POPUP_WARNING_ONEDELETE), () => {
                    // The index is recorded only when the user confirms, so cancelling leaves
                    // m_apiCallIndex untouched.
                    m_apiCallIndex = index;
                    SGT.UIMain.ActivateWaiting(true);
                    SGT.API.ReqPostDeletePost(m_listMail[index].Idx, TsApiServerSGT.ePostProvideType.Single, onRecvDelete, onErrorDelete);
                }, () => {
                    // Noting
                });
            }

        } else if(strMessage.Contains("receive")) { // 수령
            if(index >= 0 && index < m_listMail.Count) {

                var item = TsUtil.GetItemData(m_listMail[index]);
                // Pattern items skip the post provide call. A non-extra song returns silently. A
                // song the user has no purchase record for, or has purchaseType None for, gets an
                // explanatory popup naming the title. Otherwise the extra mode is bought through
                // ReqBuyExtraMode.
                if(item.m_type == TsUtil.eTypeItem.PATTERN) {
                    // 기간정보는 예외처리
                    // 패턴잠금 정보 있는지...
                    
                    MusicData musicData = TsUtil.GetMusicData((int)item.m_index);
                    if(musicData.bIsExtra == false)
                        return;

                    MusicInfoData musicInfo = TsUtil.GetMusicInfoData((int)item.m_index);
                    UserMusicData userMusicData = TsUtil.GetUserMusicData((int)item.m_index);
                    if(userMusicData == null || userMusicData.purchaseType == ePurchaseType.None)
                    {
                        var s = string.Format(TsUtil.GetSystemString(eSystemStringType.OutGame_4000095), musicInfo == null ? string.Empty : musicInfo.strMusicTitle);
                        SGT.UIOutGame.OpenPopup(TsUIOutGamePopupManager.eOutGamePopup.Ok, s, () => {

                        }, ()=> {

                        });
                    }
                    else {

                        m_apiCallIndex = index;
                        SGT.UIMain.ActivateWaiting(true);
                        SGT.API.ReqBuyExtraMode((int)item.m_index, 1, OnRecvBuyExtraMode, onErrorReceive);
                    }
                }
                else {
                    // Every other item type is claimed through the single provide request, keyed
                    // by the mail's Idx.
                    m_apiCallIndex = index;
                    SGT.UIMain.ActivateWaiting(true);
                    SGT.API.ReqPostProvidePost(m_listMail[index].Idx, TsApiServerSGT.ePostProvideType.Single, onRecvReceive, onErrorReceive);
                }
            }
        }
    }

    /// <summary>
    /// The detail popup's third callback reuses OnMessageItem with a synthetic message: Status 0
    /// (not received) triggers a receive, and Status 1 triggers a delete, each with its own
    /// confirmation or checks.
    /// </summary>
    void PopupDetail(int index, post.getPostList postList)
    {
        int listIndex = index;
        SGT.UIOutGame.OpenPopup(TsUIOutGamePopupManager.eOutGamePopup.PostBoxDetail, postList, ()=> {

        }, ()=> {

        }, ()=> {
            if(postList.Status == 0) {
                // 수령 처리
                OnMessageItem(index, "receive", string.Empty);
            }
            else if(postList.Status == 1) {
                // 삭제 처리
                OnMessageItem(index, "delete", string.Empty);
            }
        });
    }
    #endregion

    #region Callback API
    /// <summary>
    /// Every mail with Item_type 8 and the bought music index is marked received, not only the row
    /// at m_apiCallIndex. The index reset, hiding the waiting indicator and the song refresh run
    /// even when the index is out of range.
    /// </summary>
    void OnRecvBuyExtraMode(user.buyExtraModeReturn response) {
        if(m_apiCallIndex >= 0 && m_apiCallIndex < m_listMail.Count) {
            bool modeCheck = false;
            for(int i=0; i<m_listMail.Count; ++i) {
                if(m_listMail[i].Item_type == 8 && m_listMail[i].Item_value == response.Data.Music_idx) {
                    m_listMail[i].Status = 1;
                    modeCheck = true;
                }
            }

            if(modeCheck == true) {
                RefreshList();
                SGT.UIOutGame.OpenPopup(
                    TsUIOutGamePopupManager.eOutGamePopup.GetItem,
                    TsUtil.GetItemData((short)8, response.Data.Music_idx, null),
                    ()=>{},
                    null,
                    null);
            }
        }

        m_apiCallIndex = -1;
        SGT.UIMain.ActivateWaiting(false);
		SGT.UIOutGame.Refresh_MySong ();
    }

    /// <summary>
    /// Reads record no row index, so the row is located by the Idx in the reply; a mail removed
    /// meanwhile yields -1, and nothing is shown.
    /// </summary>
    void OnRecvReadPost(post.readPostReturn retValue) {
        SGT.UIMain.ActivateWaiting(false);

        int index = m_listMail.FindIndex(x=> x.Idx == retValue.Data.Idx);
        if(index < 0)
            return;
        m_listMail[index].Flg = 1;

        RefreshList();
        PopupDetail(index, m_listMail[index]);
    }
    void OnErrorReadPost(common.errorRetCode errorCode, bool isPopup) {
        SGT.UIMain.ActivateWaiting(false);
        SGT.UIOutGame.OpenPopup(TsUIOutGamePopupManager.eOutGamePopup.Ok, errorCode.Errmsg, ()=> {

        }, ()=> {

        });
    }

    void onRecvDelete(post.deletePostReturn retValue)
    {
        SGT.UIMain.ActivateWaiting(false);
        // For a single delete, the row is removed only if the reply's Idx is still at
        // m_apiCallIndex; otherwise the list is left alone and the index is reset.
        if(m_apiCallIndex >= 0 && m_apiCallIndex < m_listMail.Count) {
            int index = m_listMail.FindIndex(x=> x.Idx == retValue.Data.Idx);
            if(index == m_apiCallIndex) {
                SGT.UIOutGame.m_cTsUIOutGamePopupManager.ClosePopup(TsUIOutGamePopupManager.eOutGamePopup.PostBoxDetail);
                SGT.UIOutGame.OpenPopup(TsUIOutGamePopupManager.eOutGamePopup.Ok, TsUtil.GetSystemString(eSystemStringType.OutGame_POST_POPUP_NOTIFY_DELETE), ()=> { }, ()=> { });

                // RemoveAt shifts every later row down by one, and RefreshList rebinds the rows to
                // their new indices.
                m_listMail.RemoveAt(m_apiCallIndex);
                RefreshList();
            }

            m_apiCallIndex = -1;

        } else if(m_apiCallIndex == -1) {
            // Delete-all removes locally the mails treated as finished: normal mails (Notice_type
            // 0) that were received, and notices (Notice_type 1) that were received and read. A
            // notice with Status 1 and Flg 0 stays.
            m_listMail.RemoveAll(x=> (x.Notice_type == 0 && x.Status == 1) || (x.Notice_type == 1 && x.Status == 1 && x.Flg == 1));
            RefreshList();
        }

        SGT.UIOutGame.Refresh_MySong();
    }
    void onErrorDelete(common.errorRetCode errorCode, bool isPopup)
    {
        SGT.UIMain.ActivateWaiting(false);
        SGT.UIOutGame.OpenPopup(TsUIOutGamePopupManager.eOutGamePopup.Ok, errorCode.Errmsg, ()=> { }, ()=> { });
        m_apiCallIndex = -1;
    }
     
    void onRecvReceiveAll(post.providePostReturn retValue)
    {
        SGT.UIMain.ActivateWaiting(false);

        if(retValue.Data != null) {
            // Each returned item is granted locally before the list is updated.
            for(int i = 0; i < retValue.Data.Count; ++i) {
                TsUtil.SetItem(TsUtil.GetItemData(retValue.Data[i].Item_type, retValue.Data[i].Item_value), true);
            }

            for(int i = 0; i < m_listMail.Count; ++i) {
                    // Item_type 8 mails keep their status here; OnRecvBuyExtraMode is the code
                    // that marks those.
                    if(m_listMail[i].Item_type != 8) {
                    m_listMail[i].Status = 1;
                    }
             }

            RefreshList();
            SGT.UIOutGame.OpenPopup(TsUIOutGamePopupManager.eOutGamePopup.Ok, TsUtil.GetSystemString(eSystemStringType.OutGame_POST_POPUP_NOTIFY_RECEIVE), ()=> { }, ()=> { });
        }

        SGT.UIOutGame.Refresh_MySong();
    }
    void onRecvReceive(post.providePostReturn retValue)
    {
        SGT.UIMain.ActivateWaiting(false);

        // The popup and the Status change happen only when the reply carries Data, but the index
        // is reset either way while it is in range.
        if(m_apiCallIndex >= 0 && m_apiCallIndex < m_listMail.Count) {
            if(retValue.Data != null) {
                for(int i=0; i<retValue.Data.Count; ++i) {
                    TsUtil.SetItem(TsUtil.GetItemData(retValue.Data[i].Item_type, retValue.Data[i].Item_value),true);
                }

                m_listMail[m_apiCallIndex].Status = 1; // 수령완료...
                RefreshList();
                SGT.UIOutGame.OpenPopup(TsUIOutGamePopupManager.eOutGamePopup.Ok, TsUtil.GetSystemString(eSystemStringType.OutGame_POST_POPUP_NOTIFY_RECEIVE), ()=> { }, ()=> { });
            }
            
            m_apiCallIndex = -1;
        }

        SGT.UIOutGame.Refresh_MySong();
    }
    void onErrorReceive(common.errorRetCode errorCode, bool isPopup)
    {
        SGT.UIMain.ActivateWaiting(false);
        SGT.UIOutGame.OpenPopup(TsUIOutGamePopupManager.eOutGamePopup.Ok, errorCode.Errmsg, ()=> { }, ()=> { });
        m_apiCallIndex = -1;
    }
    #endregion

    /// <summary>
    /// 0 or more is a row awaiting a reply, -2 is receive-all, and -1 means either nothing pending
    /// or delete-all, which onRecvDelete treats as delete-all.
    /// </summary>
    int m_apiCallIndex = -1;
}
