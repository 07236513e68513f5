/*
 * Collects a new nickname, validates it, asks for confirmation, sends it to the server and hands
 * the accepted name back through the string OK callback. A click on OK runs four checks in turn:
 * empty, character pattern, the Crosstales bad-word filter and the bad-words table. Any failure
 * shows the same error popup and stops there. When all checks pass, the name is stored and an
 * OK/Cancel confirmation opens, and only its OK sends the request. On success the stored name goes
 * to the callback and the popup closes; on error a message is shown and the popup stays open.
 */
using UnityEngine;
using Crosstales.BWF;
using System.Text.RegularExpressions;

public class TsUIOutGamePopupManager_ChangeNickname : TsUIOutGamePopupManager_Base
{
    public UILabel  m_labelTitle = null;
    public UILabel  m_labelDescription = null;
    public UIInput  m_inputChangeNickname = null;

    /// <summary>
    /// Holds the name only after every check has passed; this stored copy, not the input field, is
    /// what gets sent and returned, so editing the field while the confirmation is open changes
    /// nothing.
    /// </summary>
    string          m_strChangedNickname = string.Empty;

    #region [ Base Function ]
    
    void OnEnable()
    {
        Initialize();
    }

    void OnDisable()
    {
    }

    void Initialize()
    {
    }

    public override void SetPopup(System.Action<string> _onOK= null, System.Action _onCancel = null, System.Action _onExtend_1 = null)
    {
        ActivateMine(false);

        this.m_onOK_String = _onOK;
        this.m_onCancel = _onCancel;
        this.m_onExtend_1 = _onExtend_1;

        // Cleared so that a value from a previous opening cannot be reported for this one.
        m_strChangedNickname = string.Empty;

        ActivateMine(true);
    }

    void SetTitle(string _strTitle)
    {
        if (null == (m_labelTitle))
        {
            return;
        }

        m_labelTitle.text = string.Format("{0}", _strTitle);
    }

    void SetDescription(string _strDescription)
    {
        Debug.Assert(null != (m_labelDescription));

        m_labelDescription.text = string.Format("{0}", _strDescription);
    }

    void OpenPopupConfirmChangeNickname()
    {
        string confirm = TsUtil.GetSystemString(eSystemStringType.Network_Confirm_Change_Nickname);
        SGT.UIOutGame.OpenPopup(TsUIOutGamePopupManager.eOutGamePopup.OkCancel
            , confirm
            , () => 
            {
                // The server request happens only from the confirmation's OK; cancelling leaves
                // the nickname popup open with the name stored.
                ReqUpdateNickname();
            }
            , null
            , null
        );
    }

    void OpenPopupErrorMessage(string _strError)
    {
        SGT.UIMain.OpenPopup(_strError, null);
    }

    bool IsValidNickname(string _strInputNickname)
    {
        // Accepts 1 to 8 characters, each a CJK ideograph in U+4E00 to U+9FFF, an ASCII digit or
        // an ASCII letter. For example, "abc123" passes, "ab_c" fails on the underscore, and
        // "abcdefghi" fails on length 9.
        Regex regex = new Regex(@"^[\u4e00-\u9fff0-9a-zA-Z]{1,8}$");
        bool bCheck = regex.IsMatch(_strInputNickname);

        if (false == bCheck)
        {
            Debug.LogWarning("중국어, 숫자, 영문 대/소문자만 입력가능합니다.(글자제한1~8)");
        }

        return bCheck;
    }
    void OnEventOK_String()
    {
        // This check comes before the regex because Regex.IsMatch throws ArgumentNullException on
        // a null input.
        if (string.IsNullOrEmpty(m_inputChangeNickname.value) )
        {
            string error = TsUtil.GetSystemString(eSystemStringType.Network_CanNotUse_Nickname);
            SGT.UIOutGame.OpenPopup(TsUIOutGamePopupManager.eOutGamePopup.Ok, error, () => { }, null, null);
            return;
        }

        if (false == IsValidNickname(m_inputChangeNickname.value))
        {
            string error = TsUtil.GetSystemString(eSystemStringType.Network_CanNotUse_Nickname);
            SGT.UIOutGame.OpenPopup(TsUIOutGamePopupManager.eOutGamePopup.Ok, error , () => { }, null, null);
            return;
        }

        // Checks the name against the BadWord manager of the Crosstales bad-word filter.
        if (BWFManager.Contains(m_inputChangeNickname.value, Crosstales.BWF.Model.ManagerMask.BadWord, new string[0]))
        {
            string error = TsUtil.GetSystemString(eSystemStringType.Network_CanNotUse_Nickname);
            SGT.UIOutGame.OpenPopup(TsUIOutGamePopupManager.eOutGamePopup.Ok, error, () => { }, null, null);
            return;
        }

        BadWordsTable badWords = SGT.Table.GetTable<BadWordsTable>();
        // When the table is not loaded, this step is skipped and the name passes it.
        if (badWords != null && badWords.Contains(m_inputChangeNickname.value))
        {
            string error = TsUtil.GetSystemString(eSystemStringType.Network_CanNotUse_Nickname);
            SGT.UIOutGame.OpenPopup(TsUIOutGamePopupManager.eOutGamePopup.Ok, error, () => { }, null, null);
            return;
        }

        m_strChangedNickname = m_inputChangeNickname.value;

        OpenPopupConfirmChangeNickname();
    }

    void OnUpdateNickname()
    {
        if (null != (m_onOK_String))
        {
            m_onOK_String(m_strChangedNickname);
            // Cleared after the call so a repeated server success cannot deliver the name twice.
            m_onOK_String = null;
        }

        ClosePopup();
    }

    void ReqUpdateNickname()
    {
        SGT.API.ReqUpdateNickName( m_strChangedNickname
            , new System.Action<user.updateNickNameReturn>(OnRecv)
		    , new System.Action<common.errorRetCode, bool>(OnError)
		    , false);
    }

    void OnRecv(user.updateNickNameReturn data)
    {
        OnUpdateNickname();
    }

    /// <summary>
    /// The popup is not closed on error, so the user can correct the name; an empty server message
    /// is replaced by a generic network message.
    /// </summary>
    void OnError(common.errorRetCode error, bool _isOpenPopup)
    {
		if (!string.IsNullOrEmpty(error.Errmsg))
		{
			SGT.UIMain.OpenPopup(error.Errmsg, null);
		}
		else
		{
			SGT.UIMain.OpenPopup(TsUtil.GetSystemString (eSystemStringType.Network_Check_Network_Common), null);
		}
    }	

    #endregion

    #region [ On Event UI ]
      
    // NGUI-UI클릭 이벤트 : 확인 버튼
    public void OnUIEventOK_String()
    {
        Debug.Log("OnUIEventOK_String()");
        OnEventOK_String();
    }

    #endregion
}
