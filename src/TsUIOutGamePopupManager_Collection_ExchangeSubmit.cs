using UnityEngine;

/// <summary>
/// Confirms exchanging collected parts for one reward of a special collection. The parts popup sets
/// AssetLoader and Index (the reward's row) before opening this with the collection data; OK sends
/// the exchange through the caller's callback.
/// </summary>
public class TsUIOutGamePopupManager_Collection_ExchangeSubmit : TsUIOutGamePopupManager_Base, ITsPopupInputInterface<TsDataSpecial>
{
	[SerializeField]
	private TsUIItemCollectionSpecialDetail m_cItem = null;
	[SerializeField]
	private UILabel m_lbPartsCount = null;
	[SerializeField]
	private UILabel m_lbRequireCount = null;

	private TsDataSpecial m_info = null;

	public AssetLoader AssetLoader { get; set; }

	public int Index { get; set; }

	void OnEnable()
	{
		if (m_info == null || Index < 0 || Index >= m_info.m_items.Count)
		{
			return;
		}

		main.getCollectionItem item = m_info.m_items[Index];
		m_cItem.AssetLoader = AssetLoader;
		m_cItem.Index = Index;
		m_cItem.SetInfo(item);

		m_lbPartsCount.text = m_info.m_myPartsCount.ToString();
		m_lbRequireCount.text = item.Buy_cnt.ToString();
	}

	public void SetInfo(TsDataSpecial info)
	{
		this.m_info = info;
	}

	public override void SetPopup(System.Action _onOK = null, System.Action _onCancel = null, System.Action _onExtend_1 = null)
	{
		// Re-enabling runs OnEnable with the reward chosen for this opening.
		ActivateMine(false);

		this.m_onOK = _onOK;
		this.m_onCancel = _onCancel;
		this.m_onExtend_1 = _onExtend_1;

		ActivateMine(true);
	}

	public void OnMessageClickBack()
	{
		OnUIEventCancel();
	}
}
