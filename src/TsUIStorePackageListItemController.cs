using UnityEngine;

/// <summary>
/// One row of the package list holding three package banners, filled left to right. The row
/// loads the banners through its own texture loader.
/// </summary>
public class TsUIStorePackageListItemController : MonoBehaviour
{
	public TsUIStorePackageItemController m_cItem_1 = null;
	public TsUIStorePackageItemController m_cItem_2 = null;
	public TsUIStorePackageItemController m_cItem_3 = null;

	AssetLoader m_assetLoader = new AssetLoader();

	public void SetInfo(TsStorePackageItemData _cItem_1, TsStorePackageItemData _cItem_2, TsStorePackageItemData _cItem_3)
	{
		SetItem(m_cItem_1, _cItem_1);
		SetItem(m_cItem_2, _cItem_2);
		SetItem(m_cItem_3, _cItem_3);
	}

	void SetItem(TsUIStorePackageItemController _cController, TsStorePackageItemData _cData)
	{
		_cController.Index = (null == _cData) ? -1 : _cData.m_iIndex;
		_cController.TextureLoader = m_assetLoader;
		_cController.SetInfo(_cData);
	}
}
