using UnityEngine;

/// <summary>
/// One song cell of the store lists and of a package's song list: cover, title, artist and an
/// owned mark. A tap opens the song's detail popup; after a purchase there the store is refreshed.
/// When the detail offers the CP store (a purchase refused for lack of CP), the owner hears
/// "GOSTORE" through OnMessage.
/// </summary>
public class TsUIStoreMusicItemController : MonoBehaviour
{
	public UITexture	m_textureAlbum = null;
	public UILabel		m_labelTitle = null;
	public UILabel		m_labelMusician = null;
	public GameObject	m_goPurchased = null;

	public System.Action<string> OnMessage { get; set; }

	TsMusicItemData m_cMusicItemData = null;
	AssetLoader m_assetLoader = new AssetLoader();

	public void SetInfo(TsMusicItemData _cMusicItemData)
	{
		if (null == _cMusicItemData)
			return;

		m_cMusicItemData = _cMusicItemData;

		m_labelTitle.text = string.Format("{0}", m_cMusicItemData.m_strTitle);
		m_labelMusician.text = string.Format("{0}", m_cMusicItemData.m_strMusician);

		// Any song in the user music table counts as owned.
		UserMusicTable cUserMusicTable = SGT.Table.GetTable<UserMusicTable>();
		TsUtil.Activate(m_goPurchased, null != cUserMusicTable && cUserMusicTable.ContainsKey(m_cMusicItemData.m_iMusicIndex));

		SetAlbumJacket(m_cMusicItemData);
	}

	void SetAlbumJacket(TsMusicItemData _cMusicItemData)
	{
		// Hidden until the cover of this song arrives, so a reused cell never shows the old one.
		TsUtil.Activate(m_textureAlbum.gameObject, false);

		m_assetLoader.ResoruceLoadAssetName(AssetLoader.AssetBundleType.Music_IMG, _cMusicItemData.m_strThumbnail, (string str, Texture texture) =>
		{
			if (_cMusicItemData != m_cMusicItemData || null == texture)
				return;

			m_textureAlbum.mainTexture = texture;
			TsUtil.Activate(m_textureAlbum.gameObject, true);
		}, SGT.Global.ResourceLoadType);
	}

	void OnOK()
	{
		SGT.UIOutGame.RefreshStore(ref m_cMusicItemData);
	}

	void OnGoStore()
	{
		if (null != OnMessage)
		{
			OnMessage(TsUIOutGameStoreManager2.DETAIL_MESSAGE_GOSTORE);
		}
	}

	public void OnUIEventShowDetail()
	{
		if (null == m_cMusicItemData)
			return;

		SGT.Sound.PlayOneShotSoundEffect(eSoundID.SoundEffect_btn_common);
		SGT.UIOutGame.OpenPopup(TsUIOutGamePopupManager.eOutGamePopup.StoreMusic_Detail, ref m_cMusicItemData, OnOK, null, OnGoStore);
	}
}
