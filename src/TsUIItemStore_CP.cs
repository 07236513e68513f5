using UnityEngine;

/// <summary>
/// One CP (premium currency) product of the store: title, amount, bonus and the in-app price.
/// A tap reports the row's Index through OnMesssage; the tab runs the payment.
/// </summary>
public class TsUIItemStore_CP : TsUIItemBase<store.itemStoreListRetDataInfo>
{
	[SerializeField] UITexture	m_txItem = null;
	[SerializeField] UILabel	m_lbTitle = null;
	[SerializeField] UILabel	m_lbCount = null;
	[SerializeField] UILabel	m_lbBonus = null;
	[SerializeField] GameObject	m_goBonus = null;
	[SerializeField] UILabel	m_lbPrice = null;

	public override void SetInfo(store.itemStoreListRetDataInfo info)
	{
		if (info == null)
		{
			return;
		}

		// Chinese shows the Chinese title, every other language the English one.
		m_lbTitle.text = (SGT.Global.Language == eLanguage.ZH_CHS) ? info.Title_cn : info.Title_en;
		m_lbCount.text = string.Format("{0:N0}", info.Item_value);
		// The bonus mark shows only for a positive bonus.
		TsUtil.Activate(m_goBonus, 0 < info.Bonus);
		m_lbBonus.text = string.Format("+{0:N0}", info.Bonus);
		m_lbPrice.text = string.Format("{0}", info.Price);
		// The picture stays hidden until SetTexture brings this item's image.
		TsUtil.Activate(m_txItem.gameObject, false);
	}

	public override void SetTexture(string name, Texture texture)
	{
		base.SetTexture(name, texture);
		// A null texture, as for an empty image name, hides the picture.
		m_txItem.mainTexture = texture;
		TsUtil.Activate(m_txItem.gameObject, null != texture);
	}

	public void OnClick()
	{
		OnClickMessage();
	}
}
