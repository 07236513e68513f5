/*
 * A cell for one special collection entry that shows the music title and artist, the acquisition
 * time and the owned versus required parts counts. SetInfo keeps the data, fills the labels and,
 * on each call, leaves only the purchase-parts object visible. The album and parts textures are
 * not loaded here; callers push them in through SetTexture and SetTextureParts. A click is
 * forwarded to the base click message.
 */
using UnityEngine;

public class TsUIItemCollectionSpecial : TsUIItemBase<TsDataSpecial>
{
	[SerializeField]
	private UITexture m_txMusicAlbum;
	[SerializeField]
	private UITexture m_txParts;
	[SerializeField]
	private UILabel m_lbTitle;
	[SerializeField]
	private UILabel m_lbArtist;
	[SerializeField]
	private UILabel m_lbPartsCurrent;
	[SerializeField]
	private UILabel m_lbPartsRequire;
	[SerializeField]
	private GameObject m_goGetEvent;
	[SerializeField]
	private GameObject m_goGetCollect;
	[SerializeField]
	private GameObject m_goDisCollectNFS;
	[SerializeField]
	private GameObject m_goPurchaseParts;
	[SerializeField]
	private GameObject m_goPurchaseMusic;
	[SerializeField]
	private UILabel m_lbGetEventDate;
	[SerializeField]
	private UILabel m_lbGetCollectDate;
	private TsDataSpecial m_info;
	public AssetLoader AssetLoader
	{
		get;
		set;
	}
	public override void SetInfo(TsDataSpecial info)
	{
		this.m_info = info;
		// If the music index is unknown, the title and artist labels keep whatever text they had
		// before.
		this.SetMusicInfo(info.m_musicIdx);
		// The same time is written, in bold markup, to both the event and collect labels, although
		// both of those objects are hidden below.
		this.m_lbGetEventDate.text = string.Format("[b]{0}[/b]", info.m_getTime);
		this.m_lbGetCollectDate.text = string.Format("[b]{0}[/b]", info.m_getTime);
		// For example, 2 owned of 5 required shows "2" and "5" in separate labels.
		this.m_lbPartsCurrent.text = info.m_myPartsCount.ToString();
		this.m_lbPartsRequire.text = info.m_requirePartsCount.ToString();
		this.m_goGetEvent.SetActive(false);
		this.m_goGetCollect.SetActive(false);
		this.m_goPurchaseParts.SetActive(true);
		this.m_goPurchaseMusic.SetActive(false);
		this.m_goDisCollectNFS.SetActive(false);
	}
	public void SetMusicInfo(int musicIdx)
	{
		MusicInfoData musicInfoData = TsUtil.GetMusicInfoData(musicIdx);
		if (musicInfoData == null)
		{
			return;
		}
		this.m_lbTitle.text = musicInfoData.strMusicTitle;
		this.m_lbArtist.text = musicInfoData.strArtist;
	}
	public override void SetTexture(string name, Texture texture)
	{
		base.SetTexture(name, texture);
		this.m_txMusicAlbum.mainTexture = texture;
	}
	public void SetTextureParts(string name, Texture texture)
	{
		// The name argument is ignored, and the texture is assigned directly.
		this.m_txParts.mainTexture = texture;
	}
	public void OnClick()
	{
		base.OnClickMessage();
	}
}
