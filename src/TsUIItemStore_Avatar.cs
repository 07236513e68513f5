using UnityEngine;

/// <summary>
/// One avatar of the store: the picture, an owned or in-use mark, or the price with its currency
/// icon, and the event point bonus. A tap on an avatar not owned reports its Index through
/// OnMesssage; the tab opens the purchase.
/// </summary>
public class TsUIItemStore_Avatar : TsUIItemBase<TsAvatarItemData>
{
	[SerializeField] UITexture	m_textureAvatar = null;
	[SerializeField] GameObject	m_goRetain = null;
	[SerializeField] GameObject	m_goSelected = null;
	[SerializeField] GameObject	m_goBuy = null;
	[SerializeField] UISprite	m_spGoodsIcon = null;
	[SerializeField] UILabel	m_lbPrice = null;
	[SerializeField] UILabel	m_lbEffect = null;

	TsAvatarItemData m_cTsAvatarItemData = null;
	AssetLoader m_assetLoader = new AssetLoader();

	public override void SetInfo(TsAvatarItemData _cTsAvatarItemData)
	{
		SetInfo(_cTsAvatarItemData, false);
	}

	/// <summary>
	/// With _bStateOnly the picture is kept and only the owned, in-use and price marks are redrawn,
	/// as after a purchase.
	/// </summary>
	public void SetInfo(TsAvatarItemData _cTsAvatarItemData, bool _bStateOnly)
	{
		if (_cTsAvatarItemData == null)
		{
			return;
		}

		m_cTsAvatarItemData = _cTsAvatarItemData;

		if (false == _bStateOnly)
		{
			SetAvatar(m_cTsAvatarItemData.iIndex);
		}

		SetState(m_cTsAvatarItemData);
	}

	void SetAvatar(int _iAvatarIndex)
	{
		// Hidden until the load completes, so a recycled row never shows the previous avatar.
		TsUtil.Activate(m_textureAvatar.gameObject, false);

		m_assetLoader.SetAvatar(false, _iAvatarIndex, (string path, Texture texture) =>
		{
			// A late load for an avatar this row no longer shows is dropped.
			if (null == texture || null == m_cTsAvatarItemData || _iAvatarIndex != m_cTsAvatarItemData.iIndex)
			{
				return;
			}

			m_textureAvatar.mainTexture = texture;
			TsUtil.Activate(m_textureAvatar.gameObject, true);
		});
	}

	void SetState(TsAvatarItemData _cTsAvatarItemData)
	{
		TsUtil.Activate(m_goRetain, _cTsAvatarItemData.bRetainAvatar && !_cTsAvatarItemData.bSelectedAvatar);
		TsUtil.Activate(m_goSelected, _cTsAvatarItemData.bRetainAvatar && _cTsAvatarItemData.bSelectedAvatar);
		TsUtil.Activate(m_goBuy, !_cTsAvatarItemData.bRetainAvatar);

		m_spGoodsIcon.spriteName = GetGoodsIconName(_cTsAvatarItemData.avatarPurchaseType);
		// Zero or negative prices show an empty label.
		m_lbPrice.text = (0 < _cTsAvatarItemData.iPrice) ? string.Format("{0}", _cTsAvatarItemData.iPrice) : string.Empty;
		m_lbEffect.text = (_cTsAvatarItemData.iEventPoint != 0) ? string.Format("+ {0} {1}", TsUtil.GetSystemString(eSystemStringType.ZenvaLor_13000094), _cTsAvatarItemData.iEventPoint) : string.Empty;
	}

	/// <summary>
	/// Same icon names as the avatar purchase popup.
	/// </summary>
	string GetGoodsIconName(eAvatarPurchaseType _avatarPurchaseType)
	{
		switch (_avatarPurchaseType)
		{
			case eAvatarPurchaseType.GP:			return "goods_gp";
			case eAvatarPurchaseType.CP:			return "Cash_Icon";
			case eAvatarPurchaseType.MP:			return "Multipoint";
			case eAvatarPurchaseType.IAP:			return "goods_iap";
			case eAvatarPurchaseType.Package:		return "goods_package";
			case eAvatarPurchaseType.NotForSale:	return "goods_notforsale";
		}
		return "goods_";
	}

	public void OnClick()
	{
		// Owned avatars are not bought again.
		if (null == m_cTsAvatarItemData || m_cTsAvatarItemData.bRetainAvatar)
		{
			return;
		}

		OnClickMessage();
	}
}
