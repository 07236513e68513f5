using UnityEngine;

/// <summary>
/// One title the player owns in the Title tab: name, event point and the mark of the title in use.
/// </summary>
public class TsUIItemCollectionTitle : TsUIItemBase<TitleListData>
{
	[SerializeField]
	private UILabel m_lbTitle;
	[SerializeField]
	private UILabel m_lbEventPoint;
	[SerializeField]
	private GameObject m_goSelected;
	[SerializeField]
	private UITexture m_txTitle;
	public AssetLoader AssetLoader
	{
		get;
		set;
	}
	public override void SetInfo(TitleListData info)
	{
		UserInfoTable userInfoTable = SGT.Table.GetTable<UserInfoTable>();
		this.m_goSelected.SetActive(userInfoTable != null && userInfoTable.GetTitleIndex() == info.iIndex);
		this.m_lbTitle.text = info.GetTitle();
		this.m_lbEventPoint.text = string.Format("+ EVENT POINT {0}", info.iEventPoint);
		if (this.AssetLoader != null && !string.IsNullOrEmpty(info.strResourceName))
		{
			this.AssetLoader.ResoruceLoadAssetName(global::AssetLoader.AssetBundleType.Title, info.strResourceName, delegate(string str, Texture texture)
			{
				this.m_txTitle.mainTexture = texture;
			}, SGT.Global.ResourceLoadType);
		}
	}
	public void OnClick()
	{
		base.OnClickMessage();
	}
}
