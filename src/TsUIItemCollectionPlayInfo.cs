/*
 * A row in the per-song play list that extends the play-count labels with a song title, an album
 * texture and a background colour. SetInfo fills the counters through the base class, greys the
 * background when any counter is nonzero, and hides the album until a texture is delivered.
 * EnableContent fades the row to full alpha for played songs and to 0.6 for unplayed ones.
 */
using UnityEngine;

public class TsUIItemCollectionPlayInfo : TsUIPlayInfo, ITsItemSetting<user.getProfileMusicRetDataInfo, string>
{
	[SerializeField]
	private UIWidget m_ActiveRow;
	[SerializeField]
	private UITexture m_txMusicAlbum;
	[SerializeField]
	private UILabel m_lbSongTitle;
	[SerializeField]
	private UISprite m_spBottomBack;
	public AssetLoader AssetLoader
	{
		get;
		set;
	}
	public void SetInfo(user.getProfileMusicRetDataInfo info, string title)
	{
		base.SetInfo(info);
		// m_isPlayed is set by base.SetInfo just above, so this call must come after it.
		this.m_spBottomBack.color = (this.m_isPlayed ? new Color(0.15294118f, 0.15294118f, 0.15294118f) : Color.black);
		this.m_lbSongTitle.text = title;
		this.m_txMusicAlbum.gameObject.SetActive(false);
	}
	public override void EnableContent(float from = 0f, float to = 1f, float duration = 1f)
	{
		if (this.m_widget != null)
		{
			if (this.m_twAlpha == null)
			{
				this.m_twAlpha = base.gameObject.AddComponent<TweenAlpha>();
			}
			// The fade starts from 0 whatever from value is passed, and the target depends on
			// m_isPlayed.
			this.m_twAlpha.@from = 0f;
			this.m_twAlpha.to = (this.m_isPlayed ? 1f : 0.6f);
			this.m_twAlpha.duration = duration;
			this.m_twAlpha.PlayWithReset(true);
		}
	}
	public override void SetTexture(string name, Texture texture)
	{
		base.SetTexture(name, texture);
		this.m_txMusicAlbum.gameObject.SetActive(true);
		this.m_txMusicAlbum.mainTexture = texture;
	}
	public void SetTexture(int musicIdx)
	{
		// An unknown music index leaves the album hidden.
		MusicData musicData = TsUtil.GetMusicData(musicIdx);
		if (musicData == null)
		{
			return;
		}
		string assetName = TsPath.GetAssetName(eAssetBundleType.music, TsMusicAssetType.Image, musicData.strCDNPath);
		string bundleName = TsPath.GetBundleName(eAssetBundleType.music, TsMusicAssetType.Image, musicData.strCDNPath);
		// AssetLoader has no default and must be assigned before this call.
		this.AssetLoader.ResoruceLoadAssetName(bundleName, assetName, delegate(string str, Texture texture)
		{
			this.m_txMusicAlbum.gameObject.SetActive(true);
			this.m_txMusicAlbum.mainTexture = texture;
		}, SGT.Global.ResourceLoadType);
	}
}
