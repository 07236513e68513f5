/*
 * Music picker for multiplayer. SetInfo stores a callback that receives the chosen track. SetPopup
 * routes item clicks from m_mySongs to OnMessageItem. When an item is clicked, the track goes to
 * that callback, and the popup closes and OK runs only when an OK callback was given. The credit
 * label is refreshed from UserInfoTable each time the popup is enabled.
 */
using UnityEngine;
using System;

public class TsUIMultiPlayPopupManager_SelectMusic : TsUIOutGamePopupManager_Base, ITsPopupInputInterface<Action<TsMusicItemData>>
{
    [SerializeField]
    TsUIMultiPlayMySongs m_mySongs;

    [SerializeField]
    UILabel m_lbCreditCount;

    Action<TsMusicItemData> m_callBackData;

    void OnEnable()
    {
        var uit = SGT.Table.GetTable<UserInfoTable>();
        // When the table is not available, the label keeps whatever text it had before.
        if (uit != null)
        {
            m_lbCreditCount.text = string.Format("[b]{0}[/b]", uit.GetUserCredit());
        }
    }

    public void SetInfo(Action<TsMusicItemData> callBack) {
        m_callBackData = callBack;
    }

    public override void SetPopup(Action _onOK = null, Action _onCancel = null, Action _onExtend_1 = null)
    {
        if (m_mySongs != null)
        {
            // Set on every SetPopup call, so the hook is assigned again whenever the picker is
            // opened.
            m_mySongs.OnMessageDelegate = OnMessageItem;
        }
        m_onOK = _onOK;
        m_onCancel = _onCancel;
        m_onExtend_1 = _onExtend_1;

        ActivateMine(true);
    }

    /// <summary>
    /// The data callback runs even when no OK callback was set. In that case the popup stays open.
    /// With an OK callback, the popup closes before m_onOK runs.
    /// </summary>
    public void OnMessageItem(string message, int index, TsMusicItemData musicData)
    {
        if (null != m_callBackData)
        {
            m_callBackData(musicData);
        }

        if (m_onOK != null)
        {
            ClosePopup();
            m_onOK();
        }
    }
}
