/*
 * Lists the avatars the user owns and lets the user switch the current one. On enable, it builds
 * the list from the avatar table filtered by the user's avatar table, sorts it by index and binds
 * the list view once. Tapping a cell other than the current avatar opens a change popup whose
 * confirm callback sends the update request. On success, the code updates the local user info,
 * rebuilds the data, rebinds all cells and sets a flag so that the next Refresh redraws without
 * the fade-in. m_cTsAvatarItemData holds the pending choice between the popup, the request and any
 * retry.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using static SGT;

public class TsUITabCollectionAvatar : MonoBehaviour, IMessageBase
{
    protected List<TsAvatarItemData> m_listAvatarItemDataList = new List<TsAvatarItemData>();
    [SerializeField] CUIListView m_listView;

    TsAvatarItemData m_cTsAvatarItemData;

   
    private bool m_init;
    int m_refreshCount;
    bool m_refeshSelf;
    void OnEnable()
    {
        InitAvatarList();
    }

    void InitAvatarList()
    {
        Debug.Assert(null != m_listAvatarItemDataList);
        m_listAvatarItemDataList.Clear();

        SetAvatarList_Local();

        ExcuteCustomSort();
        InitListView();
    }

    void ExcuteCustomSort()
    {
        // Sorting can be skipped, in which case the list keeps the table's enumeration order.
        ExcuteCustomSort( TsSortAvatarList.SortByIndex_AscendingOrder );
    }


    void ExcuteCustomSort( System.Comparison<TsAvatarItemData> _onCustomSort )
    {
        if (m_listView == null)
        {
            return;
        }

        m_listAvatarItemDataList.Sort( _onCustomSort );
    }

    /// <summary>
    /// ListView
    /// </summary>
    void InitListView()
    {
        m_refreshCount = 0;

        Debug.Assert(null != m_listView);

        // The callbacks and Init are wired once; later calls only refocus and refresh.
        if (!m_init)
        {
            m_listView.Truncate = true;
            m_listView.OnUpdateItem = OnUpdateItem;
            m_listView.OnGetItemCount = OnGetItemCount;

            m_listView.Init();
            m_init = true;
        }

        m_listView.SetFocus(0);
        m_listView.Refresh();
    }

    void OnUpdateItem(int index, GameObject go)
    {
        if (m_listAvatarItemDataList == null)
        {
            return;
        }

        TsUIITemCollectionAvatar itemAvatar = go.GetComponent<TsUIITemCollectionAvatar>();
        if( null != itemAvatar )
        {
            itemAvatar.Index      = index;
            itemAvatar.OnMesssage = OnItemMessage;
            itemAvatar.SetInfo(m_listAvatarItemDataList[index]);

            // After InitListView the count is 0, so every cell fades in. During a self refresh the
            // first N updates skip the fade: for example, with 6 active cells the count runs 6 to
            // 0 and the 7th update fades again.
            if (m_refreshCount == 0)
            {
                itemAvatar.DisableContent();
                itemAvatar.EnableContent(0f, 1f, 0.3f);
            }

            if (m_refreshCount > 0)
                m_refreshCount--;
        }
    }

    public int OnGetItemCount()
    {
        if (m_listAvatarItemDataList == null)
        {
            return 0;
        }

        return m_listAvatarItemDataList.Count;
    }

    protected void SetAvatarList_Local()
    {
        // The list is cleared first, so a missing table leaves it empty.
        m_listAvatarItemDataList.Clear();

        AvatarListTable avatarListTable = SGT.Table.GetTable<AvatarListTable>();
        if (avatarListTable == null)
        {
            return;
        }

        UserAvatarTable userAvatarTable = SGT.Table.GetTable<UserAvatarTable>();
        if (userAvatarTable == null)
        {
            return;
        }

        UserInfoTable userInfoTable = SGT.Table.GetTable<UserInfoTable>();
        if (userInfoTable == null)
        {
            return;
        }

        int curAvatarIndex = userInfoTable.GetAvatarIndex();
        bool bHaveUserAvatar = false;

        foreach (KeyValuePair<int, AvatarListData> itemKeyValue in avatarListTable.DicAvatarListTable)
        {
            // Only owned entries are added, so the flag passed to each new item is true.
            bHaveUserAvatar = userAvatarTable.ContainsKey( itemKeyValue.Key );

            if (bHaveUserAvatar)
            {
                m_listAvatarItemDataList.Add(new TsAvatarItemData(itemKeyValue.Value, curAvatarIndex, bHaveUserAvatar));
            }
        }
    }

    void OnItemMessage(int index, string value1, string value2)
    {
        if (m_listAvatarItemDataList == null || index < 0 || index >= m_listAvatarItemDataList.Count)
        {
            return;
        }

        UserInfoTable userInfoTable = SGT.Table.GetTable<UserInfoTable>();
        if (userInfoTable == null)
        {
            return;
        }

        // Tapping the avatar that is already current does nothing.
        if (userInfoTable.GetAvatarIndex() == m_listAvatarItemDataList[index].iIndex)
        {
            return;
        }

        // The choice is kept in a field because ReqUpdateAvatar and its retry read it later.
        m_cTsAvatarItemData = m_listAvatarItemDataList[index];
        SGT.UIOutGame.OpenPopup(TsUIOutGamePopupManager.eOutGamePopup.ChangeAvatar, ref m_cTsAvatarItemData, ReqUpdateAvatar, null, null);
    }

    void ListUpdate()
    {
        m_listView.GetAllObject((goObject) =>
            {
                var item = goObject.GetComponent<TsUIItemBase<TsAvatarItemData>>();
                if (item != null)
                {
                    // item.Index is used to index the rebuilt list, so each cell rebinds to
                    // whatever entry now sits at its position.
                    item.SetInfo(m_listAvatarItemDataList[item.Index]);
                }
            }
        );
    }

    void ReqUpdateAvatar()
    {
        if (TsUtil.GetInternetReachability() == NetworkReachability.NotReachable)
        {
            // When offline, a message is shown and no request is sent.
            SGT.UIOutGame.OpenPopup(TsUIOutGamePopupManager.eOutGamePopup.Ok, eSystemStringType.Store_5000019);
            return;
        }

        if (m_cTsAvatarItemData == null)
        {
            return;
        }

        SGT.UIMain.ActivateWaiting(true);
        SGT.API.ReqUpdateAvatar(m_cTsAvatarItemData.iIndex, OnRecv_UpdateAvatar, OnError_UpdateAvatar, true);
    }

    void OnRecv_UpdateAvatar(user.updateAvatarReturn data)
    {
        SGT.UIMain.ActivateWaiting(false);

        UserInfoTable userInfoTable = SGT.Table.GetTable<UserInfoTable>();
        if (userInfoTable != null)
        {
            // The server's avatar value is stored before OnSelected rebuilds the list, so the new
            // selected flags reflect the change.
            userInfoTable.UpdateAvatar_Server(data.Data.U_avatar);
            SGT.Data.Save_Renewal(TsDataManagerSGT.eKey.Key_Renewal_AvatarIndex, false);

            OnSelected();
        }

        ListUpdate();
    }

    void OnError_UpdateAvatar(common.errorRetCode _errorRetCode, bool _bUseOpenPopup)
    {
        SGT.UIMain.ActivateWaiting(false);
        // The Retry button calls ReqUpdateAvatar again with the same stored choice.
        SGT.UIMain.OpenPopup(TsUIMessageBoxManager.eByttonType.Retry, eSystemStringType.Network_Check_Network_Common, ReqUpdateAvatar);
    }

    void OnSelected()
    {
        if (m_cTsAvatarItemData == null)
        {
            return;
        }

        SetAvatarList_Local();
        m_refeshSelf = true;
        // The flag set just above makes this tab's next Refresh take the light path.
        SGT.UIOutGame.Refresh_MySong();
    }

    public void Refresh()
    {
        // An inactive tab skips the refresh; OnEnable rebuilds the list when it is shown.
        if (!gameObject.activeSelf) return;

        if (m_refeshSelf)
        {

            m_refeshSelf = false;
            m_listView.GetAllObject((goObject) =>
            {
                // Counts the active cells so that many updates in the coming refresh skip the
                // fade-in.
                m_refreshCount += ((goObject.activeSelf)?1:0) ;
            });

            m_listView.Refresh();
        }
        else
        {
            InitAvatarList();
        }
    }
}
