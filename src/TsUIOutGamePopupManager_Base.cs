/*
 * Base for out-game popups: it holds the callbacks for the OK, string OK, cancel and extra
 * buttons, and offers virtual SetPopup overloads with empty bodies that a derived popup overrides
 * for the kind of data it shows. The button handlers run their stored callback at most once, by
 * clearing it after the call, and then close through ClosePopup. ClosePopup sends a Close message
 * to the popup's own object, but only while that object is active.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using AnimationOrTween;

public class TsUIOutGamePopupManager_Base : MonoBehaviour
{
    protected System.Action m_onOK;
    /// <summary>
    /// None of the handlers in this class invokes this string callback; a derived popup invokes it
    /// itself.
    /// </summary>
    protected System.Action<string> m_onOK_String;
    protected System.Action m_onCancel;
    protected System.Action m_onExtend_1;

    protected bool m_bPreventDuplicationCall = false;

    void Start() 
    {
    }

    #region [ Base Function ]

    /// <summary>
    /// These defaults do nothing, so calling an overload that a derived popup has not overridden
    /// shows nothing and stores no callbacks.
    /// </summary>
    public virtual void SetPopup(System.Action _onOK = null, System.Action _onCancel = null, System.Action _onExtend_1 = null)
    {
    }

    public virtual void SetPopup(System.Action<string> _onOK = null, System.Action _onCancel = null, System.Action _onExtend_1 = null)
    {
    }  

    public virtual void SetPopup(string _strMessage, System.Action _onOK = null, System.Action _onCancel = null, System.Action _onExtend_1 = null)
    {
    }

    public virtual void SetPopup(string _strTitle, string _strDescription, System.Action _onOK = null, System.Action _onCancel = null, System.Action _onExtend_1 = null)
    {
    }

    public virtual void SetPopup(ref TsMusicItemData _cMusicItemData, System.Action _onOK = null, System.Action _onCancel = null, System.Action _onExtend_1 = null)
    {
    }

    public virtual void SetPopup(ref TsMusicItemData _cMusicItemData, eRankingType type, System.Action _onOK = null, System.Action _onCancel = null, System.Action _onExtend_1 = null)
    {
    }

    public virtual void SetPopup(ref TsStoreMusicItemData _cStoreMusicItemData, System.Action _onOK = null, System.Action _onCancel = null, System.Action _onExtend_1 = null)
    {
    }

    public virtual void SetPopup(List<TsMusicItemData> _listMusicItemDataList, System.Action _onOK = null, System.Action _onCancel = null, System.Action _onExtend_1 = null)
    {
    }

    public virtual void SetPopup(List<string> _listDownloadMovieList, System.Action _onOK = null, System.Action _onCancel = null, System.Action _onExtend_1 = null)
    {
    }

	public virtual void SetPopup(ref TsStorePackageItemData _cStorePackageItemData, System.Action _onOK = null, System.Action _onCancel = null, System.Action _onExtend_1 = null)
	{
	}

    public virtual void OpenWebView(string _strURL, System.Action _onOK = null, System.Action _onCancel = null, System.Action _onExtend_1 = null)
    {
    }

	public virtual void SetPopup(ref TsAvatarItemData _cAvatarItemData, System.Action _onOK = null, System.Action _onCancel = null, System.Action _onExtend_1 = null)
	{
	}

    public virtual void SetPopup(int _iMusicCount, System.Action _onOK = null, System.Action _onCancel = null, System.Action _onExtend_1 = null)
    {
    }

    protected void ActivateMine(bool _bActive)
    {
        // Shared show/hide helper that derived popups call from their SetPopup overrides.
        TsUtil.Activate(this.gameObject, _bActive);
    }

	protected virtual void ClosePopup()
	{
		// While the object is inactive, closing does nothing; SendMessage with Unity's default
		// options logs an error if no component on the object has a Close method.
		if( true == this.gameObject.activeSelf )
		{
			this.gameObject.SendMessage( "Close" );
		}
	}

    #endregion

    #region [ On Event UI ]

    // NGUI-UI클릭 이벤트 : 확인 버튼
    public void OnUIEventOK()
    {
        if (null != (m_onOK))
        {
            m_onOK();
            // Clearing the callback after the call means a second click before the popup has
            // closed still closes it but does not run the callback again.
            m_onOK = null;
        }

        ClosePopup();
    }

    // NGUI-UI클릭 이벤트 : 취소 버튼
    public virtual void OnUIEventCancel()
    {
        if (null != (m_onCancel))
        {
            m_onCancel();
            m_onCancel = null;
        }

        ClosePopup();
    }

    // NGUI-UI클릭 이벤트 : 확장 버튼 1
    public void OnUIEventExtend_1()
    {
        if (null != (m_onExtend_1))
        {
            m_onExtend_1();
            m_onExtend_1 = null;
        }

        ClosePopup();
    }

    #endregion

}
