using UnityEngine;

/// <summary>
/// One credit product of the store, bought with CP or MP: title, amount and the price with its
/// currency icon. A tap reports the row's Index through OnMesssage; the tab opens the purchase.
/// </summary>
public class TsUIItemStore_Credit : TsUIItemBase<store.itemStoreListRetDataInfo>
{
	[SerializeField] UITexture	m_txItem = null;
	[SerializeField] UILabel	m_lbTitle = null;
	[SerializeField] UILabel	m_lbCount = null;
	[SerializeField] UISprite	m_spGoodsIcon = null;
	[SerializeField] UILabel	m_lbPrice = null;

	public override void SetInfo(store.itemStoreListRetDataInfo info)
	{
		if (info == null)
		{
			return;
		}

		TsUtil.eItemBuyType eBuyType = (TsUtil.eItemBuyType)info.Buy_type;

		m_lbTitle.text = (SGT.Global.Language == eLanguage.ZH_CHS) ? info.Title_cn : info.Title_en;
		m_lbCount.text = string.Format("x{0:N0}", info.Item_value);
		m_spGoodsIcon.spriteName = TsUtil.GetAssetSpriteName(eBuyType);
		m_lbPrice.color = TsUtil.GetAssetLabelColor(eBuyType);
		m_lbPrice.text = string.Format("{0}", info.Price);
		// The picture stays hidden until SetTexture brings this item's image.
		TsUtil.Activate(m_txItem.gameObject, false);
	}

	public override void SetTexture(string name, Texture texture)
	{
		base.SetTexture(name, texture);
		m_txItem.mainTexture = texture;
		TsUtil.Activate(m_txItem.gameObject, null != texture);
	}

	public void OnClick()
	{
		OnClickMessage();
	}
}
