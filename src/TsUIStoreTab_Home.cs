/*
 * Shows one randomly chosen store notice on the store home tab: its texts, the title of its linked
 * package, and a foreground and a background image loaded through an AssetLoader. Init runs 0.1 s
 * after each enable. It picks a notice, finds the package whose Store_idx equals the notice's
 * platform product id, and starts both image loads. The foreground swaps with a fade: the load
 * callback fades the old image out, and the tween-finished handler registered in Awake sets the
 * new texture and fades it back in. The detail button opens the package detail panel for the same
 * notice.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.Video;

public class TsUIStoreTab_Home : TsUIOutGameStoreManager_Base
{
	[SerializeField] private GameObject m_goRules_JP;

	[SerializeField] private GameObject m_goDetailBtn;

	[SerializeField] private UILabel m_lbMainDesc;
	[SerializeField] private UILabel m_lbSubDesc;
	[SerializeField] private UILabel m_lbFeaturedItem;

	[SerializeField] private UITexture[] m_texFeaturedBackground;
	[SerializeField] private UITexture m_texFeaturedForeground;
	[SerializeField] private TweenAlpha m_twFeaturedForeground;

	/// <summary>
	/// Texture waiting for the fade-out to finish. It is null once applied, so when the fade-in
	/// finishes the handler does nothing.
	/// </summary>
	private Texture m_loadedTexture;

	[SerializeField] private TsUIOutGameStoreManager_Package_Detail m_cTsUIOutGameStoreManager_Package_Detail;
	private TsMusicItemData m_cMusicItemData;

	/// <summary>
	/// A single loader for the tab, so ReleaseForceAll in Init frees what earlier Init calls
	/// loaded.
	/// </summary>
	private AssetLoader m_assetLoader = new AssetLoader();

	/// <summary>
	/// Null when the server list is empty, and then OnMessageDetail returns at once.
	/// </summary>
	private store.storeNoticeRetDataInfo m_selectedNotice = null;

	private void Awake()
	{
		m_twFeaturedForeground.AddOnFinished(OnFinishedTweenAlpha);
	}
	void OnEnable()
	{
		// Cancelling first means that quick disable and enable cycles leave only one pending Init.
		CancelInvoke("Init");
		Invoke("Init", 0.1f);
	}

	public void Init()
	{
		m_selectedNotice = GetRandomNotice();

		// When there is no notice, the texts, images and detail button keep their previous state
		// and only the JP rules object is updated.
		if(m_selectedNotice != null)
		{
			// The platform-specific id is cast to int and compared with Store_idx by
			// GetPakageInfo, not with Product_id.
			int productID = (int)TsUtil.GetStringByPlatform(m_selectedNotice.Product_id_aos, m_selectedNotice.Product_id_ios);
			TsStorePackageItemData packageInfo = GetPakageInfo(productID);
			m_lbMainDesc.text = m_selectedNotice.Main_desc;
			m_lbSubDesc.text = m_selectedNotice.Sub_desc;
			m_lbFeaturedItem.text = packageInfo == null ? string.Empty : packageInfo.m_strTitle;
			
			// Releases the previous notice's images before the two new loads start.
			m_assetLoader.ReleaseForceAll();
			m_assetLoader.ResoruceLoadAssetName(
				AssetLoader.AssetBundleType.Store_Notice,
				m_selectedNotice.Front_img_url,
				SetCharacterTexture,
				SGT.Global.ResourceLoadType);

			m_assetLoader.ResoruceLoadAssetName(
				AssetLoader.AssetBundleType.Store_Notice,
				m_selectedNotice.Back_img_url,
				SetBackgroundTexture,
				SGT.Global.ResourceLoadType);

			// The button is shown only when a package matches, because OnMessageDetail needs one.
			m_goDetailBtn.SetActive(packageInfo != null);
		}

		CheckRules_JP();
	}

	store.storeNoticeRetDataInfo GetRandomNotice()
	{
		List<store.storeNoticeRetDataInfo> noticeDefineList = SGT.API.StoreNoticeReturn.Data;
		if (noticeDefineList != null
			&& noticeDefineList.Count > 0)
		{
			// The int overload of Range excludes its maximum, so for Count 3 idx is 0, 1 or 2.
			int idx = UnityEngine.Random.Range(0, noticeDefineList.Count);
			return noticeDefineList[idx];
		}

		return null;
	}

	TsStorePackageItemData GetPakageInfo(int packageIdx)
	{
		main.newStoreListRetDataInfo data = null;
		// Linear scan over the store entries. The first entry whose Store_idx matches wins, and
		// each call wraps it in a new item object with packageIdx as its index.
		foreach (var dataPair in SGT.API.NewStoreListReturn.Data)
		{
            data = dataPair.Value;
			if (data.Store_idx == packageIdx)
			{
				return new TsStorePackageItemData(packageIdx, data);
			}
		}

		return null;
	}

	void CheckRules_JP()
	{
		Debug.Assert(null != m_goRules_JP);

		TsUtil.Activate(m_goRules_JP, false);

		// The rules object ends up active only when the geo-IP country is JP.
		eCountry geoCountry = SGT.Global.GeoIPCountry;

		if (eCountry.JP != geoCountry)
		{
			TsUtil.Activate(m_goRules_JP, false);
		}
		else
		{
			TsUtil.Activate(m_goRules_JP, true);
		}
	}

	private void SetCharacterTexture(string assetName, Texture loadedTexture)
	{
		// A load that returns the texture already shown is ignored, so reloading the same notice
		// does not fade.
		if (null != loadedTexture
			&& m_texFeaturedForeground.mainTexture != loadedTexture)
		{
			// Fades from the current alpha down to 0. For example, clicking at alpha 0.6 during a
			// fade-in fades from 0.6 to 0.
			m_twFeaturedForeground.SetStartToCurrentValue();
			m_twFeaturedForeground.to = 0;
			m_twFeaturedForeground.PlayWithReset(true);
			
			m_loadedTexture = loadedTexture;
		}
	}

	private void OnFinishedTweenAlpha()
	{
		// Unity's bool check is false for a null or destroyed texture, so only a pending texture
		// is applied.
		if (m_loadedTexture)
		{
			m_texFeaturedForeground.mainTexture = m_loadedTexture;
			m_texFeaturedForeground.MakePixelPerfect();

			m_twFeaturedForeground.SetStartToCurrentValue();
			m_twFeaturedForeground.to = 1;
			m_twFeaturedForeground.PlayWithReset(true);

			m_loadedTexture = null;
		}
	}

	private void SetBackgroundTexture(string assetName, Texture loadedTexture)
	{
		if (null != loadedTexture
			&& null != m_texFeaturedBackground)
		{
			// The same background texture goes into every slot of the array.
			for (int idx = 0; idx < m_texFeaturedBackground.Length; ++idx)
			{
				m_texFeaturedBackground[idx].mainTexture = loadedTexture;
			}
		}
	}

	public void OnMessageDetail()
	{
		if(m_selectedNotice == null)
		{
			return;
		}

		int productID = (int)TsUtil.GetStringByPlatform(m_selectedNotice.Product_id_aos, m_selectedNotice.Product_id_ios);
		// Looks the package up again at click time, so the current store list is used rather than
		// the one from Init.
		TsStorePackageItemData cPackageInfo = GetPakageInfo(productID);
		if(cPackageInfo != null)
		{
			m_cTsUIOutGameStoreManager_Package_Detail.SetPackage(ref cPackageInfo);
		}
	}

	public void OpenLegalResponseURL_JP()
	{
		SGT.Global.OpenLegalResponseURL_JP();
	}

	void OnMessgePopupOK()
	{
		SGT.UIOutGame.RefreshStore(ref m_cMusicItemData);
	}

	void Update()
	{
		if (null == gameObject || !gameObject.activeInHierarchy)
			return;

		// Escape is ignored while any popup or the package detail panel is open; otherwise it
		// closes the store.
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			if (SGT.UIOutGame.IsActiveAnyPopup())
				return;

			if (IsActivePackageDetailPopup())
			{
				return;
			}

			OnForceCloseStore();
		}
	}
}
