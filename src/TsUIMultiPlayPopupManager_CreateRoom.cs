/*
 * Form for creating a multiplayer room. It holds a room name, a password and a member count that
 * OnEnable resets each time the popup is shown. The plus and minus buttons keep the count between
 * MinUser and MaxUser and refresh its label. The create button sends the trimmed name and the
 * encoded password to CoreAsync as one comma-separated command.
 */
using UnityEngine;
using System;

public class TsUIMultiPlayPopupManager_CreateRoom : TsUIOutGamePopupManager_Base, ITsPopupInputInterface<string> {
    private const int MaxUser = 6;
    private const int MinUser = 2;
    [SerializeField]
    UILabel m_lbRoomName;
    [SerializeField]
    UILabel m_lbRoomPassword;
    [SerializeField]
    UILabel m_lbMaxUser;

    [SerializeField]
    UIInput m_inputRoomName;
    [SerializeField]
    UIInput m_inputRoomPass;

    string m_roomName;
    string m_roomPassword;

    int m_curUserCount;

    void OnEnable() {
        m_roomName = string.Empty;
        m_roomPassword = string.Empty;
        m_inputRoomName.value = string.Empty;
        m_inputRoomPass.value = string.Empty;
        // Each opening starts at the upper limit, MaxUser (6).
        m_curUserCount = 6;
        m_lbMaxUser.text = m_curUserCount.ToString();
    }

    public void SetInfo(string info) {
    }

    public override void SetPopup(Action _onOK = null, Action _onCancel = null, Action _onExtend_1 = null) {
        m_onOK = _onOK;
        m_onCancel = _onCancel;
        m_onExtend_1 = _onExtend_1;

        ActivateMine(true);
    }

    /// <summary>
    /// Clamped at the lower bound. At 2, the decrement gives 1 and Mathf.Max(2, 1) brings it back
    /// to 2.
    /// </summary>
    public void OnMessageClickDecreaseMember() {
        m_curUserCount--;
        m_curUserCount = Mathf.Max(MinUser, m_curUserCount);
        m_lbMaxUser.text = m_curUserCount.ToString();
    }

    /// <summary>
    /// Clamped at the upper bound. At 6, the increment gives 7 and Mathf.Min(6, 7) brings it back
    /// to 6.
    /// </summary>
    public void OnMessageClickIncreaseMember() {
        m_curUserCount++;
        m_curUserCount = Mathf.Min(MaxUser, m_curUserCount);
        m_lbMaxUser.text = m_curUserCount.ToString();
    }

    public void OnMessageClickCreateRoom() {
        string roomName = m_inputRoomName.value;
        string roomPass = m_inputRoomPass.value;
        // Only the name is trimmed. The password is sent exactly as typed.
        roomName = roomName.Trim();
        Debug.LogFormat("[strRoomName] \"{0}\", [RoomPass] \"{1}\"", roomName, "***");
        // A name that is empty or only whitespace ends the click without a message, and the popup
        // stays open.
        if (string.IsNullOrEmpty(roomName))
            return;

        TsUtil.Log("Click_RoomCreate -> " + roomName + " ***");
        // Difficulty is set to Normal before the create command is sent.
        PLAYER_DATA.difficulty = (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)(int)eDifficulty.Normal;
        // Builds "createroom,<name>,<encoded password>". An empty password is still encoded and
        // sent.
        TsMonoSingleton<CoreAsync>.Instance.Enter(string.Format("createroom,{0},{1}", roomName, TsUtil.Base64Encoding(roomPass)));
    }
}
