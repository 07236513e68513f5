/*
 * Shows the account migration code from the cached SGT.API.GetTransferIdReturn response and lets
 * the player open a second popup to send that code by email. SetPopup stores the callbacks and the
 * code, and it activates the popup only when a non-empty code is present; OnEnable then writes the
 * stored code into the label. Choosing send email opens the Migration_SendEmail popup, whose OK
 * callback is this popup's OnUIEventOK.
 */
using UnityEngine;
using System;

public class TsUIOutGamePopupManager_Migration : TsUIOutGamePopupManager_Base
{
    public UILabel m_labelMigrationCodeTitle;
    public UILabel m_labelMigrationCode;
    public UILabel m_labelSendEmail;

    /// <summary>
    /// Set by SetPopup and shown by OnEnable; remains string.Empty until a response with a
    /// non-empty Transfer_id has been read.
    /// </summary>
    private string m_strMigrationCode = string.Empty;


    #region Public Function
    public override void SetPopup(Action _onOK = null, Action _onCancel = null, Action _onExtend_1 = null)
    {
        m_onOK = _onOK;
        m_onCancel = _onCancel;
        m_onExtend_1 = _onExtend_1;


        // 마이그레이션 코드 정보
        if (null == SGT.API.GetTransferIdReturn || null == SGT.API.GetTransferIdReturn.Data)
        {
            // With no response, or an empty code below, the popup is not activated, though the
            // callbacks are already stored.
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


    #region Unity Function
    /// <summary>
    /// 첫 활성화 전에는 동작하지 않으니 유의
    /// </summary>
    private void OnEnable()
    {
        AddEvent();
        Initialize();

        SGT.Analytics.LogScreen("OutGame", "Migration", string.Empty);
    }

    /// <summary>
    /// 작동 종료시 삭제 등록된 이벤트
    /// </summary>
    private void OnDisable()
    {
        RemoveEvent();
    }
    #endregion Unity Function


    #region Event Function
    /// <summary>
    /// 이벤트 등록
    /// </summary>
    private void AddEvent()
    {
    }

    /// <summary>
    /// 이벤트 삭제
    /// </summary>
    private void RemoveEvent()
    {
    }
    #endregion Event Function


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
        // Wraps the code in [b] tags, the NGUI label markup for bold text.
        m_labelMigrationCode.text = string.Format("[b]{0}[/b]", _strMigrationCode);
    }
    #endregion Init Function


    #region UI Event Handler
    /// <summary>
    /// 취소
    /// </summary>
    private void OnEventClose()
    {
        // Hides the popup by deactivating its GameObject directly rather than through ClosePopup.
        TsUtil.Activate(gameObject, false);
    }
    #endregion UI Event Handler


    #region UI Event
    /// <summary>
    /// 취소
    /// </summary>
    public void OnUIEventClose()
    {
        ClosePopup();
    }

    /// <summary>
    /// 이메일 전송하기
    /// </summary>
    public void OnUIEventSendEmail()
    {
        OnEventSendEmail();
    }
    #endregion UI Event


    #region UI Event Hanlder
    /// <summary>
    /// 이메일 전송하기
    /// </summary>
    private void OnEventSendEmail()
    {
        // OnUIEventOK is passed as the child popup's OK callback, so confirming there runs this
        // popup's OK handling.
        SGT.UIOutGame.OpenPopup(
            TsUIOutGamePopupManager.eOutGamePopup.Migration_SendEmail
          , OnUIEventOK
          , null
          , null
          );
    }
    #endregion UI Event Hanlder
}
