/*
 * Help popup that shows a title and description set through SetText. SetPopup stores the button
 * callbacks and shows the popup, and OnClick closes it through the base ClosePopup.
 */
using System;
using UnityEngine;

public class TsUITourPopupManager_TourHelp : TsUIOutGamePopupManager_Base
{
    [SerializeField] UILabel m_lbTitle;
    [SerializeField] UILabel m_lbDesc;

    public void SetText(string title, string desc)
    {
        m_lbTitle.text = title;
        m_lbDesc.text = desc;
    }

    public override void SetPopup(Action _onOK = null, Action _onCancel = null, Action _onExtend_1 = null)
    {
        m_onOK = _onOK;
        m_onCancel = _onCancel;
        m_onExtend_1 = _onExtend_1;

        ActivateMine(true);
    }

    public void OnClick()
    {
        ClosePopup();
    }
}
