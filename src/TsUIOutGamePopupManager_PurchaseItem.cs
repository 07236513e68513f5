/*
 * Shows a confirmation popup for buying a store item. The caller must pass the item through
 * SetInfo before SetPopup, because SetPopup leaves the popup deactivated when no item is stored.
 * Enabling the popup runs Initialize, which fills the price row and its currency icon and colour.
 * It then sets the description text for the currency type, the large item icon and the quantity.
 * Only the single-price layout is ever shown.
 */
using UnityEngine;
using store;

public class TsUIOutGamePopupManager_PurchaseItem : TsUIOutGamePopupManager_Base, ITsPopupInputInterface<itemStoreListRetDataInfo>
{
	[SerializeField] private UILabel		m_labelTitle;
	[SerializeField] private UILabel		m_labelDescription;
	[SerializeField] private UITexture	m_textureAvatar;
	[SerializeField] private UISprite		m_spriteItemIcon;
	[SerializeField] private UILabel		m_spriteItemCount;
	[SerializeField] private GameObject m_goTypeOne;
	[SerializeField] private UISprite		m_spriteGoodsIcon;
	[SerializeField] private UILabel		m_labelPriceCount;
	[SerializeField] private GameObject m_goTypeTwo;
	[SerializeField] private UISprite m_lbButton_SelectBuy_icon1;
	[SerializeField] private UILabel m_lbButton_SelectBuy_Price1;
	[SerializeField] private UISprite m_lbButton_SelectBuy_icon2;
	[SerializeField] private UILabel m_lbButton_SelectBuy_Price2;
	
	/// <summary>
	/// Set only through SetInfo; Initialize and SetPopup both read it.
	/// </summary>
	private itemStoreListRetDataInfo m_itemStoreInfo;						// 현재 구매할 아이템 정보

	//---------------------------------------------------
	//---------------------------------------------------
	//---------------------------------------------------
	private void OnEnable()
	{
		Initialize();
	}
	//---------------------------------------------------
	//---------------------------------------------------
	//---------------------------------------------------
	private void Initialize()
	{
		// 구매 정보
		SetBuyInfo(m_itemStoreInfo);


		// Buy_type is cast to the buy-type enum. CP and MP both use the same system string, and
		// other types leave the description empty.
		TsUtil.eItemBuyType e = (TsUtil.eItemBuyType)m_itemStoreInfo.Buy_type;
		string desc = "";
		switch (e)
		{
		case TsUtil.eItemBuyType.CP:
			desc = TsUtil.GetSystemString(eSystemStringType.Store_5000021);
			break;
		case TsUtil.eItemBuyType.MP:
			desc = TsUtil.GetSystemString(eSystemStringType.Store_5000021);
			break;
		}
		
		m_labelDescription.text = desc;
		m_spriteItemIcon.spriteName = TsUtil.GetAssetBigSpriteName((TsUtil.ePurchaseItem)m_itemStoreInfo.Item_type);
		// The quantity is shown as "x" plus the value, for example "x5" for 5; zero or less shows
		// nothing.
		m_spriteItemCount.text = m_itemStoreInfo.Item_value <= 0 ? string.Empty : string.Format("x{0}", m_itemStoreInfo.Item_value);
	}
	

	//---------------------------------------------------
	//---------------------------------------------------
	//---------------------------------------------------
	public virtual void SetInfo(itemStoreListRetDataInfo info)
	{
		// Stores the reference only; nothing is displayed until the popup is enabled.
		m_itemStoreInfo = info;
	}

	public override void SetPopup(System.Action _onOK = null, System.Action _onCancel = null, System.Action _onExtend_1 = null)
	{
		ActivateMine(false);

		if (null == m_itemStoreInfo)
			return;

		m_onOK = _onOK;
		m_onCancel = _onCancel;
		m_onExtend_1 = _onExtend_1;


		ActivateMine(true);
	}
	//---------------------------------------------------
	//---------------------------------------------------
	//---------------------------------------------------
	private void SetTitle(string _strTitle)
	{   
		if (null == m_labelTitle)
			return;

		m_labelTitle.text = string.Format("{0}", _strTitle);
	}
	//---------------------------------------------------
	private void SetDescription(string _strDescription)
	{
		Debug.Assert(null != m_labelDescription);

		m_labelDescription.text = string.Format("{0}", _strDescription);
	}
	//---------------------------------------------------
	//---------------------------------------------------
	//---------------------------------------------------
	private void InitGoods()
	{
		SetItemBuyIcon(TsUtil.eItemBuyType.IAP);
		SetItemBuyCount(0);
	}
	//---------------------------------------------------
	private void SetBuyInfo(itemStoreListRetDataInfo itemStoreInfo)
	{
		// The icon and price are reset to the IAP look with an empty price before the real values
		// are applied.
		InitGoods();

		
		if (null == itemStoreInfo)
			return;

		TsUtil.Activate(m_goTypeOne, false);
		TsUtil.Activate(m_goTypeTwo, false);


		// This popup always uses the single-price layout; m_goTypeTwo stays hidden.
		TsUtil.Activate(m_goTypeOne, true);
		SetItemBuyIcon((TsUtil.eItemBuyType)itemStoreInfo.Buy_type);
		SetItemBuyCount(itemStoreInfo.Price);
	}


	//---------------------------------------------------
	//---------------------------------------------------
	//---------------------------------------------------
	private void SetItemBuyIcon(TsUtil.eItemBuyType itemBuyType)
	{
		// The sprite name and label colour both come from TsUtil, keyed by the same buy type.
		m_spriteGoodsIcon.spriteName = TsUtil.GetAssetSpriteName(itemBuyType);
		m_labelPriceCount.color = TsUtil.GetAssetLabelColor(itemBuyType);
	}
	//---------------------------------------------------
	//---------------------------------------------------
	//---------------------------------------------------
	private void SetItemBuyCount(double count)
	{
		Debug.Assert(null != m_labelPriceCount);

		// A price above zero is printed with default formatting, for example 1500 gives "1500";
		// zero or a negative price leaves the label empty.
		if (0 < count)
		{
			m_labelPriceCount.text = string.Format("{0}", count);
		}
		else
		{
			m_labelPriceCount.text = string.Format(string.Empty);
		}
	}

}
