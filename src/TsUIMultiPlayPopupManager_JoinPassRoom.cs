/*
 * Password prompt shown before joining a room. SetInfo writes the room name into its label. The
 * join button stores the trimmed password, which PassWord exposes, and then runs the OK callback,
 * so that callback can read PassWord. The fields and input box are cleared each time the popup is
 * enabled.
 */
using UnityEngine;
using System;

public class TsUIMultiPlayPopupManager_JoinPassRoom : TsUIOutGamePopupManager_Base, ITsPopupInputInterface<string> {
    [SerializeField]
    UILabel m_lbRoomName;
    [SerializeField]
    UILabel m_lbRoomPassword;

    [SerializeField]
    UIInput m_inputRoomPass;

    string m_roomName;
    string m_roomPassword;

    int m_curUserCount;

    public string PassWord {
        get
        {
            return m_roomPassword;
        }
    }

    /// <summary>
    /// OpenPopup&lt;T&gt; calls SetInfo before SetPopup activates the panel, so this reset runs
    /// afterwards. It does not touch m_lbRoomName, so the name SetInfo wrote stays on screen.
    /// </summary>
    void OnEnable() {
        m_roomName = string.Empty;
        m_roomPassword = string.Empty;
        m_inputRoomPass.value = string.Empty;
    }

    public void SetInfo(string info) {
        m_lbRoomName.text = info;
    }

    public override void SetPopup(Action _onOK = null, Action _onCancel = null, Action _onExtend_1 = null) {
        m_onOK = _onOK;
        m_onCancel = _onCancel;
        m_onExtend_1 = _onExtend_1;

        ActivateMine(true);
    }

    public void OnMessageClickJoinRoom() {
        string roomPass = m_inputRoomPass.value;
        m_roomPassword = roomPass.Trim();

        // A blank or whitespace-only password does nothing. The popup stays open and no callback
        // runs.
        if (string.IsNullOrEmpty(m_roomPassword))
            return;

        if (m_onOK != null) {
            m_onOK();
        }
    }
}
