/*
 * Collects an email address and asks the server to send the player's migration code to it.
 * SetPopup deactivates the popup, stores the callbacks and the code from the cached
 * SGT.API.GetTransferIdReturn, and reactivates it only when that code is non-empty; OnEnable then
 * shows the code. On send, the input is copied into m_strEmail and checked. An invalid address
 * opens an error popup; a valid one makes ReqTransferUser start a request with a waiting
 * indicator, which both the success and the error callback turn off.
 */
using UnityEngine;
using System;


public class TsUIOutGamePopupManager_Migration_SendEmail : TsUIOutGamePopupManager_Base
{
    public UILabel m_labelMigrationCodeTitle;
    public UILabel m_labelMigrationCode;    
    public UIInput m_inputEmail;

    private string m_strMigrationCode = string.Empty;


    #region params
    /// <summary>
    /// Address last read from m_inputEmail; used both for the request and in the result message
    /// text.
    /// </summary>
    private string m_strEmail = string.Empty;
    #endregion params


    #region Unity Function
    /// <summary>
    /// 첫 활성화 전에는 동작하지 않으니 유의
    /// </summary>
    private void OnEnable()
    {
        Initialize();
    }

    private void OnDisable()
    {
    }
    #endregion Unity Function


    #region Public Function
    public override void SetPopup(Action _onOK = null, Action _onCancel = null, Action _onExtend_1 = null)
    {
        // Deactivated first, so if the code is missing the popup stays inactive.
        ActivateMine(false);

        m_onOK = _onOK;
        m_onCancel = _onCancel;
        m_onExtend_1 = _onExtend_1;


        // 마이그레이션 코드 정보
        if (null == SGT.API.GetTransferIdReturn || null == SGT.API.GetTransferIdReturn.Data)
        {
            return;
        }

        m_strMigrationCode = SGT.API.GetTransferIdReturn.Data.Transfer_id;
        if (string.IsNullOrEmpty(m_strMigrationCode))
        {
            return;
        }

        ActivateMine(true);
    }
    #endregion Public Function


    #region Init Function

    /// <summary>
    /// 초기화 함수 모음
    /// </summary>
    private void Initialize()
    {
        SetMigrationCode(m_strMigrationCode);
    }



    /// <summary>
    /// 마이그레이션코드 설정
    /// </summary>
    /// <param name="_strMigrationCode"></param>
    private void SetMigrationCode(string _strMigrationCode)
    {
        Debug.Assert(null != m_labelMigrationCode);
        m_labelMigrationCode.text = string.Format("[b]{0}[/b]", _strMigrationCode);
    }


    /// <summary>
    /// 이메일 정보 설정
    /// </summary>
    private void SetEmail()
    {
        Debug.Assert(null != m_inputEmail);
        m_strEmail = m_inputEmail.value;
    }

    /// <summary>
    /// 유효한 이메일인지 확인
    /// </summary>
    private void CheckValidate()
    {
        // An empty string or one rejected by TsUtil.IsValidEmail opens an Ok popup and sends
        // nothing.
        if (string.IsNullOrEmpty(m_strEmail)
            || (false == TsUtil.IsValidEmail(m_strEmail)))
        {
            // The message is taken in the ZH_CHS language and formatted with the entered address.
            string strText = string.Format(TsUtil.GetSystemString(eLanguage.ZH_CHS, eSystemStringType.Migration_China_12000006), m_strEmail);
            SGT.UIOutGame.OpenPopup(TsUIOutGamePopupManager.eOutGamePopup.Ok, strText
                                    , null
                                    , null
                                    , null
                                    );
            return;
        }

        ReqTransferUser(m_strEmail);
    }
    #endregion Init Function


    #region REQ
    /// <summary>
    /// 입력된 이메일로 마이그레이션 코드 전송
    /// </summary>
    /// <param name="_strEmail"></param>
    private void ReqTransferUser(string _strEmail)
    {
        // The waiting indicator stays on until OnRecv_TransferUser or OnError_TransferUser turns
        // it off.
        SGT.UIMain.ActivateWaiting(true);
        SGT.API.ReqTransferUser(_strEmail, this.OnRecv_TransferUser, this.OnError_TransferUser, false);
    }


    private void OnRecv_TransferUser(user.transferUserReturn data)
    {
        SGT.UIMain.ActivateWaiting(false);

        string strText = string.Format(TsUtil.GetSystemString(eLanguage.ZH_CHS, eSystemStringType.Migration_China_12000005), m_strEmail);
        // The success popup's OK runs this popup's OnUIEventOK.
        SGT.UIOutGame.OpenPopup(TsUIOutGamePopupManager.eOutGamePopup.Ok, strText
                             , OnUIEventOK
                             , null
                             , null
                             );
    }


    private void OnError_TransferUser(common.errorRetCode err, bool _isOpenPopup = false)
    {
        SGT.UIMain.ActivateWaiting(false);

        // Error display is left to the common handler.
        SGT.UIMain.OnErrorCommon(err, true);
    }
    #endregion REQ


    #region UI Event Handler
    /// <summary>
    /// 이메일 전송하기
    /// </summary>
    private void OnEventSendEmail()
    {
        // The input is copied before validation because CheckValidate reads only m_strEmail.
        SetEmail();
        CheckValidate();
    }
    #endregion UI Event Handler


    #region UI Event
    /// <summary>
    /// 이메일 전송하기
    /// </summary>
    public void OnUIEventSendEmail()
    {
        OnEventSendEmail();
    }
    #endregion UI Event
}
