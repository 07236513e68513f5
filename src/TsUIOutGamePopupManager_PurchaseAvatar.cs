/*
 * Shows a purchase confirmation for one avatar. The caller hands the item to SetPopup, which keeps
 * it only when it is non-null. Enabling the popup then runs Initialize, which reads the stored
 * item. It starts an asynchronous texture load, from Resources or from a local asset bundle
 * depending on downloadType. It also fills either a single-price row or a two-button layout with
 * one price per currency. The texture stays hidden until OnCompleteAvatar receives a texture; a
 * failed load retries once with avatar resource 0.
 */
using UnityEngine;


public class TsUIOutGamePopupManager_PurchaseAvatar : TsUIOutGamePopupManager_Base
{
	public UILabel		m_labelTitle;
	public UILabel		m_labelDescription;
	public UITexture	m_textureAvatar;
	public UISprite		m_spriteGoodsIcon;
	public UILabel		m_labelPriceCount;

	[SerializeField]
	private GameObject m_goTypeOne;
	[SerializeField]		
	private GameObject m_goTypeTwo;

	[SerializeField]
	private UISprite m_lbButton_SelectBuy_icon1;
	[SerializeField]
	private UILabel m_lbButton_SelectBuy_Price1;

	[SerializeField]
	private UISprite m_lbButton_SelectBuy_icon2;
	[SerializeField]
	private UILabel m_lbButton_SelectBuy_Price2;

	private TsAvatarItemData	m_cAvatarItemData;		// 현재 구매할 아바타 정보
	private bool				m_bDelayedLoadTexture	= false;
	/// <summary>
	/// True while the fallback load of avatar 0 is pending; OnCompleteAvatar uses it to stop after
	/// one retry.
	/// </summary>
	private bool				m_bLoadingDefaultAvatar	= false;

	//---------------------------------------------------
	//---------------------------------------------------
	//---------------------------------------------------
	private void OnEnable()
	{
		Initialize();
	}
	private void OnDisable()
	{
		
	}
	//---------------------------------------------------
	//---------------------------------------------------
	//---------------------------------------------------
	private void Initialize()
	{
		// 현재 이미지
		SetAvatar(ref m_cAvatarItemData);
		// 구매 정보
		SetGoods(ref m_cAvatarItemData);

	}
	//---------------------------------------------------
	//---------------------------------------------------
	//---------------------------------------------------
	public override void SetPopup(ref TsAvatarItemData _cAvatarItemData, System.Action _onOK = null, System.Action _onCancel = null, System.Action _onExtend_1 = null)
	{
		ActivateMine(false);

		m_cAvatarItemData = _cAvatarItemData;
		// With null data the method returns after deactivating, so the callbacks stay unchanged
		// and the popup is not shown again.
		if (null == m_cAvatarItemData)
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
	//---------------------------------------------------
	//---------------------------------------------------
	//---------------------------------------------------
	private void SetAvatar(ref TsAvatarItemData _cTsAvatarItemData)
	{
		Debug.Assert(null != m_textureAvatar);

		// 텍스쳐 꺼버리기
		TsUtil.Activate(m_textureAvatar.gameObject, false);


		// The texture is hidden before any load so a previous avatar is not visible while the new
		// one loads.
		if (null == _cTsAvatarItemData)
			return;



		// Download types other than Default and Download start no load, leaving the texture
		// hidden.
		switch (_cTsAvatarItemData.downloadType)
		{
		case eDownloadType.Default:
			{
				LoadAsyncTexture_Resource(_cTsAvatarItemData.iIndex);
			}
			break;

		case eDownloadType.Download:
			{
				LoadAsyncTexture_LocalAssetBundle(_cTsAvatarItemData.iIndex);
			}
			break;
		}
	}
	//---------------------------------------------------
	private void LoadAsyncTexture_Resource(int _iAvatarIndex)
	{
		string strFilePath = TsPath.GetPathOfAvatarResourceName(_iAvatarIndex);

		SGT.Data.LoadAsync_ForceResources<Texture>(strFilePath, OnCompleteAvatar);
	}
	//---------------------------------------------------
	private void LoadAsyncTexture_LocalAssetBundle(int _iAvatarIndex)
	{
		AvatarListTable cAvatarListTable = SGT.Table.GetTable<AvatarListTable>();
		if (null == cAvatarListTable)
			return;

		// The avatar index becomes a resource name, then an asset name, then a bundle name; both
		// of the last two are needed for the bundle load.
		string strResourceName = cAvatarListTable.GetAvatarResourceName(_iAvatarIndex);
		string strAssetName = TsPath.GetAssetName(eAssetBundleType.avatar, TsMusicAssetType.None, strResourceName);
		string strBundleName = TsPath.GetBundleName(eAssetBundleType.avatar, TsMusicAssetType.None, strAssetName);

		SGT.Data.LoadAsync_ForceLocalAssetBundle<Texture>(strBundleName, strAssetName, OnCompleteAvatar);
	}
	//---------------------------------------------------
	private void OnCompleteAvatar(Texture _cTexture)
	{
		if (null == m_textureAvatar)
			return;


		if (null == _cTexture)
		{
			// A failed load falls back to avatar resource 0. If that also yields null, no further
			// load is issued.
			m_bLoadingDefaultAvatar = !m_bLoadingDefaultAvatar;
			if (m_bLoadingDefaultAvatar)
				LoadAsyncTexture_Resource(0);
		}
		else
		{
			// On success both flags are cleared, so a later failed load again gets one fallback.
			// Trace: the first failure flips the flag to true and loads 0; if that fails too, it
			// flips back to false and stops.
			m_textureAvatar.mainTexture = _cTexture;
			
			TsUtil.Activate(m_textureAvatar.gameObject, true);

			m_bDelayedLoadTexture = false;
			m_bLoadingDefaultAvatar = false;
		}
	}

	//---------------------------------------------------
	//---------------------------------------------------
	//---------------------------------------------------
	//---------------------------------------------------
	//---------------------------------------------------
	//---------------------------------------------------
	private void InitGoods()
	{
		// Resets to the Free icon and price 0, which shows an empty price label.
		SetGoodsIcon(eAvatarPurchaseType.Free);
		SetGoodsPrice(0);
	}
	//---------------------------------------------------
	private void SetGoods(ref TsAvatarItemData _cTsAvatarItemData)
	{
		InitGoods();

		if (null == _cTsAvatarItemData)
			return;

		// Both layouts are hidden before one is chosen. With null data the method returns earlier
		// and the layouts keep their previous state.
		TsUtil.Activate(m_goTypeOne, false);
		TsUtil.Activate(m_goTypeTwo, false);

		// The single-price layout is used only when both the second currency and the second price
		// are zero. A non-zero value in either one switches to two buttons.
		if (_cTsAvatarItemData.avatarPurchaseType2 == 0 &&
			_cTsAvatarItemData.iPrice2 == 0)
		{
			TsUtil.Activate(m_goTypeOne, true);

			SetGoodsIcon(_cTsAvatarItemData.avatarPurchaseType);
			SetGoodsPrice(_cTsAvatarItemData.iPrice);

			m_labelPriceCount.color = GetAssetLabelColor(_cTsAvatarItemData.avatarPurchaseType);
		}
		else
		{
			TsUtil.Activate(m_goTypeTwo, true);

			m_lbButton_SelectBuy_icon1.spriteName = GetAssetSpriteName(_cTsAvatarItemData.avatarPurchaseType);
			m_lbButton_SelectBuy_Price1.color = GetAssetLabelColor(_cTsAvatarItemData.avatarPurchaseType);
			m_lbButton_SelectBuy_Price1.text = string.Format("{0}", _cTsAvatarItemData.iPrice);

			m_lbButton_SelectBuy_icon2.spriteName = GetAssetSpriteName(_cTsAvatarItemData.avatarPurchaseType2);
			m_lbButton_SelectBuy_Price2.color = GetAssetLabelColor(_cTsAvatarItemData.avatarPurchaseType2);
			m_lbButton_SelectBuy_Price2.text = string.Format("{0}", _cTsAvatarItemData.iPrice2);

		}
	}

	/// <summary>
	/// Maps GP, CP and MP to sprite names; any other type gets an empty name.
	/// </summary>
	private string GetAssetSpriteName(eAvatarPurchaseType purcahseType)
	{
		switch (purcahseType)
		{
		case eAvatarPurchaseType.GP:
			return "goods_gp";
		case eAvatarPurchaseType.CP:
			return "Cash_Icon";
		case eAvatarPurchaseType.MP:
			return "Multipoint";
		}

		return string.Empty;
	}
	/// <summary>
	/// Each of GP, CP and MP has a fixed label colour; all other types share the final fallback
	/// colour.
	/// </summary>
	private Color GetAssetLabelColor(eAvatarPurchaseType purcahseType)
	{
		switch (purcahseType)
		{
		case eAvatarPurchaseType.GP:
			return new Color(223/255f, 119/255f, 0f);
		case eAvatarPurchaseType.CP:
			return new Color(1f, 75/255f, 129/255f);
		case eAvatarPurchaseType.MP:
			return new Color(64/255f, 88/255f, 174/255f);
		}

		return new Color(128/255f, 128/255f, 128/255f);
	}

	//---------------------------------------------------
	private void SetGoodsIcon(eAvatarPurchaseType _avatarPurchaseType)
	{
		Debug.Assert(null != m_spriteGoodsIcon);


		string strIconName = string.Empty;
		// Most types are turned into "goods_" plus a suffix. CP and MP set a full sprite name and
		// return early because their names lack that prefix. Free and any unlisted type end up as
		// plain "goods_".
		switch (_avatarPurchaseType)
		{
		case eAvatarPurchaseType.Free:
			strIconName = string.Empty;
			break;

		case eAvatarPurchaseType.GP:
			strIconName = "gp";
			break;

		case eAvatarPurchaseType.CP:
			m_spriteGoodsIcon.spriteName = "Cash_Icon";
			return;

		case eAvatarPurchaseType.MP:
			m_spriteGoodsIcon.spriteName = "Multipoint";
			return;

		case eAvatarPurchaseType.IAP:
			strIconName = "iap";
			break;

		case eAvatarPurchaseType.Package:
			strIconName = "package";
			break;

		case eAvatarPurchaseType.NotForSale:
			strIconName = "notforsale";
			break;
		}

		m_spriteGoodsIcon.spriteName = string.Format("goods_{0}", strIconName);
	}
	//---------------------------------------------------
	private void SetGoodsPrice(int _iPrice)
	{
		Debug.Assert(null != m_labelPriceCount);

		// Only positive prices are printed; zero or negative leaves the label empty.
		if (0 < _iPrice)
		{
			m_labelPriceCount.text = string.Format("{0}", _iPrice);
		}
		else
		{
			m_labelPriceCount.text = string.Format(string.Empty);
		}
	}
}
