using UnityEngine;

/// <summary>
/// Picks how many parts of a special collection to buy. It opens with a Param whose paramA is the
/// collection and whose paramB it fills with the chosen count before OK runs, since the caller's
/// OK callback reads paramB as the amount to send. The count runs from 1 to the parts still
/// missing and starts at that maximum.
/// </summary>
public class TsUIOutGamePopupManager_Collection_PurchaseParts : TsUIOutGamePopupManager_Base, ITsPopupInputInterface<Param<TsDataSpecial, int>>
{
	[SerializeField]
	private UILabel m_lbBuyCount = null;
	[SerializeField]
	private UILabel m_lbPartsCount = null;
	[SerializeField]
	private UILabel m_lbPartsMaxCount = null;

	private Param<TsDataSpecial, int> m_param = null;
	private int m_iMaxCount = 1;

	void OnEnable()
	{
		if (m_param == null || m_param.paramA == null)
		{
			return;
		}

		m_lbPartsCount.text = m_param.paramA.m_myPartsCount.ToString();
		m_lbPartsMaxCount.text = m_param.paramA.m_requirePartsCount.ToString();

		m_iMaxCount = Mathf.Max(1, m_param.paramA.m_requirePartsCount - m_param.paramA.m_myPartsCount);
		SetBuyCount(m_iMaxCount);
	}

	public void SetInfo(Param<TsDataSpecial, int> info)
	{
		this.m_param = info;
	}

	public override void SetPopup(System.Action _onOK = null, System.Action _onCancel = null, System.Action _onExtend_1 = null)
	{
		ActivateMine(false);

		this.m_onOK = _onOK;
		this.m_onCancel = _onCancel;
		this.m_onExtend_1 = _onExtend_1;

		ActivateMine(true);
	}

	private void SetBuyCount(int _iCount)
	{
		m_param.paramB = Mathf.Clamp(_iCount, 1, m_iMaxCount);
		m_lbBuyCount.text = m_param.paramB.ToString();
	}

	#region [ On Event UI ]

	public void OnUIEventPlus()
	{
		if (m_param != null)
			SetBuyCount(m_param.paramB + 1);
	}

	public void OnUIEventMinus()
	{
		if (m_param != null)
			SetBuyCount(m_param.paramB - 1);
	}

	public void OnMessageClickBack()
	{
		OnUIEventCancel();
	}

	#endregion
}
