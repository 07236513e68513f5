using UnityEngine;

/// <summary>
/// One package banner of the store home and package tab. A tap opens the package (through
/// OnMesssage with its Index, and the static click event); presses and drags are passed on through
/// static events so the home screen can move its header.
/// </summary>
public class TsUIStorePackageItemController : TsUIItemBase<TsStorePackageItemData>
{
	public delegate void OnPressDelegate(bool _isPress);
	public delegate void OnDragDelegate(Vector2 _v2Delta);
	public delegate void OnDragEndDelegate(Vector2 _v2Delta);
	public delegate void OnClickPackageDelegate(ref TsStorePackageItemData _cStorePackageItemData);

	/// <summary>
	/// Static: every subscriber hears every banner and must unsubscribe.
	/// </summary>
	public static event OnPressDelegate OnPressEvent;
	public static event OnDragDelegate OnDragEvent;
	public static event OnDragEndDelegate OnDragEndEvent;
	public static event OnClickPackageDelegate OnClickPackageEvent;

	[SerializeField] UITexture	m_packageTexture = null;
	[SerializeField] UILabel	m_packageTitle = null;
	[SerializeField] UILabel	m_packageSubTitle = null;
	[SerializeField] GameObject	m_goSale = null;
	[SerializeField] GameObject	m_goPurchased = null;
	[SerializeField] GameObject	m_goEmptyItem = null;

	TsStorePackageItemData m_cStorePackageItemData = null;
	Vector2 m_v2ScrollDelta = Vector2.zero;

	public AssetLoader TextureLoader { get; set; }

	void OnDisable()
	{
		// Released so a recycled banner does not show another package.
		m_packageTexture.mainTexture = null;
	}

	public override void SetInfo(TsStorePackageItemData _cStorePackageItemData)
	{
		m_cStorePackageItemData = _cStorePackageItemData;

		// Padding entries have no store data and show the empty banner.
		bool bEmpty = (null == _cStorePackageItemData || null == _cStorePackageItemData.m_newStoreListRetDataInfo);
		TsUtil.Activate(m_goEmptyItem, bEmpty);
		TsUtil.Activate(m_packageTexture.gameObject, false);
		if (bEmpty)
		{
			m_packageTitle.text = string.Empty;
			m_packageSubTitle.text = string.Empty;
			TsUtil.Activate(m_goSale, false);
			TsUtil.Activate(m_goPurchased, false);
			return;
		}

		m_packageTitle.text = _cStorePackageItemData.m_strTitle;
		m_packageSubTitle.text = _cStorePackageItemData.m_strSubTitle;
		TsUtil.Activate(m_goSale, _cStorePackageItemData.m_bIsSale);
		TsUtil.Activate(m_goPurchased, _cStorePackageItemData.IsPurchased);

		SetPackageBanner(_cStorePackageItemData);
	}

	void SetPackageBanner(TsStorePackageItemData _cStorePackageItemData)
	{
		if (null == TextureLoader)
		{
			return;
		}

		TextureLoader.ResoruceLoadAssetName(AssetLoader.AssetBundleType.Package, _cStorePackageItemData.m_strBannerURL, (str, _cTexture) =>
		{
			// The load is asynchronous; a banner reused meanwhile for another package drops it.
			if (_cStorePackageItemData != m_cStorePackageItemData || null == m_packageTexture)
			{
				return;
			}

			m_packageTexture.mainTexture = _cTexture;
			TsUtil.Activate(m_packageTexture.gameObject, null != _cTexture);
		}, SGT.Global.ResourceLoadType);
	}

	public override void OnClickMessage()
	{
		if (null == m_cStorePackageItemData || null == m_cStorePackageItemData.m_newStoreListRetDataInfo)
		{
			return;
		}

		base.OnClickMessage();

		if (null != OnClickPackageEvent)
		{
			OnClickPackageEvent(ref m_cStorePackageItemData);
		}
	}

	void OnClick()
	{
		OnClickMessage();
	}

	void OnPress(bool _isDown)
	{
		if (_isDown)
		{
			m_v2ScrollDelta = Vector2.zero;
		}

		if (null != OnPressEvent)
		{
			OnPressEvent(_isDown);
		}
	}

	void OnDrag(Vector2 _v2Delta)
	{
		// Kept so that OnDragEnd can report the last delta as the release speed.
		m_v2ScrollDelta = _v2Delta;

		if (null != OnDragEvent)
		{
			OnDragEvent(_v2Delta);
		}
	}

	void OnDragEnd()
	{
		if (null != OnDragEndEvent)
		{
			OnDragEndEvent(m_v2ScrollDelta);
		}
	}
}
