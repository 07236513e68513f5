/*
 * Intro screen that runs each time it is enabled: it hides the album art, plays the start sound,
 * and fills the thumbnail, title, musician and best score from SGT.Global.MusicItemData. The
 * thumbnail loads asynchronously and is shown only once OnCompleteThumbnail receives the texture.
 * A caller drives the loading bar through SetProgress or SetTimeProgress, which both move the
 * slider and a whole-percent label.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TsUIIntroManager : MonoBehaviour
{
	public UISlider      m_sliderLoading;
	public UILabel       m_labelProgress;

	public UITexture     m_textureAlbum;
	public UILabel       m_labelTitle;
	public UILabel       m_labelMusician;
	public UILabel       m_labelBestScore;

	/// <summary>
	/// Set when a thumbnail request arrives while this object is inactive in the hierarchy, so
	/// OnEnable requests it again; a finished load or OnDisable clears it.
	/// </summary>
	bool m_bDelayedLoadTexture = false;

	void Start()
	{
	}

	void OnEnable()
	{
		Initialize();

		if(m_bDelayedLoadTexture)
		{
			SetThumbnail(SGT.Global.MusicItemData);
		}
	}

	void OnDisable()
	{
		m_bDelayedLoadTexture = false;
	}

	private void Initialize()
	{
		ActivateThumbnail(false);
		PlaySound();
		SetMusicInfo();
	}

	private void ActivateThumbnail(bool _bActive)
	{
		Debug.Assert(null != m_textureAlbum);
		TsUtil.Activate(m_textureAlbum.gameObject, _bActive);
	}

	private void SetMusicInfo()
	{
		var pItem = SGT.Global.MusicItemData;
		if (pItem != null)
		{
			SetThumbnail(pItem);
			SetTitle(pItem.m_strTitle);
			SetMusician(pItem.m_strMusician);
			SetBestScore(pItem.m_iMusicIndex, pItem.m_eDifficulty);
		}
	}

	private void SetThumbnail(TsMusicItemData _cMusicItemData)
	{
        Debug.Assert(null != _cMusicItemData);
        Debug.Assert(null != m_textureAlbum);

		// The texture stays hidden until OnCompleteThumbnail runs, so an earlier texture is not
		// visible during the load.
		TsUtil.Activate(m_textureAlbum.gameObject, false);

        if (!gameObject.activeInHierarchy)
        {
            m_bDelayedLoadTexture = true;
            return;
        }

        // Client-loaded songs always read from the StreamingAssets bundle. Otherwise the global
        // resource load type decides, and a type not listed below requests nothing, which leaves
        // the thumbnail hidden.
        if (eMusicLoadType.e_Client == _cMusicItemData.m_eMusicLoadType)
        {
            LoadAsyncTexture_StreamingAssetsAssetBundle(_cMusicItemData);
        }
        else
        {
            switch (SGT.Global.ResourceLoadType)
            {
                case eResourceLoadType.Local_Resource    : LoadAsyncTexture_StreamingAssetsAssetBundle(_cMusicItemData); break;
                case eResourceLoadType.Local_AssetBundle : 
                case eResourceLoadType.Server_AssetBundle: LoadAsyncTexture_LocalAssetBundle(_cMusicItemData); break;
            }
        }
	}

    private void LoadAsyncTexture_StreamingAssetsAssetBundle(TsMusicItemData _cMusicItemData)
    {
        string strAssetName = TsPath.GetAssetName(eAssetBundleType.music, TsMusicAssetType.Image, _cMusicItemData.m_strThumbnail);
        string strBundleName = TsPath.GetBundleName(eAssetBundleType.music, TsMusicAssetType.Image, _cMusicItemData.m_strThumbnail);
        SGT.Data.LoadAsync_AssetBundleByStreamingAssets<Texture>(strBundleName, strAssetName, OnCompleteThumbnail);
    }

    private void LoadAsyncTexture_LocalAssetBundle(TsMusicItemData _cMusicItemData)
    {
        string strAssetName = TsPath.GetAssetName(eAssetBundleType.music, TsMusicAssetType.Image, _cMusicItemData.m_strThumbnail);
        string strBundleName = TsPath.GetBundleName(eAssetBundleType.music, TsMusicAssetType.Image, _cMusicItemData.m_strThumbnail);
        SGT.Data.LoadAsync_ForceLocalAssetBundle<Texture>(strBundleName, strAssetName, OnCompleteThumbnail);
    }

    /// <summary>
    /// Waits for the server asset bundle manager to initialise before building the names and
    /// requesting the texture from the server.
    /// </summary>
    private IEnumerator LoadAsyncTexture_Server(TsMusicItemData _cMusicItemData)
	{
		yield return StartCoroutine(TsAssetBundleManagerSGT.Instance.Initialize_Server());

		string strAssetName = string.Format("{0}{1}", TsPath.GetPrefixInMusic(TsMusicAssetType.Image), _cMusicItemData.m_strThumbnail);
		string strBundleName = string.Format("{0}/{1}/{2}", TsPath.GetPathOfMusic(), _cMusicItemData.m_strThumbnail, strAssetName);

		SGT.Data.LoadAsync_ForceServerAssetBundle<Texture>(strBundleName, strAssetName, OnCompleteThumbnail);
	}

	private void OnCompleteThumbnail(Texture _cTexture)
	{
        // The UITexture may have been destroyed before the async load finished, and Unity's null
        // check then stops the callback.
        if (null == m_textureAlbum)
        {
            return;
        }

		m_textureAlbum.mainTexture = _cTexture;

		TsUtil.Activate(m_textureAlbum.gameObject, true);

        m_bDelayedLoadTexture = false;
	}

	private void SetTitle(string _strTitle)
	{
		m_labelTitle.text = _strTitle;
	}

	private void SetMusician(string _strMusician)
	{
		m_labelMusician.text = _strMusician;
	}

	private void SetBestScore(int _iMusicIndex, eDifficulty _eDifficulty)
	{
		var pTableUserMusic = SGT.Table.GetTable<UserMusicTable>();
		// Without the user music table, the best score label keeps its previous text.
		if (pTableUserMusic == null)
		{
			return;
		}
		// Multiplayer mode reads the separate multi best score for the same song and difficulty.
		int iBestScore = PLAYER_DATA.isMultiMode ? pTableUserMusic.GetMultiBestScore(_iMusicIndex, _eDifficulty) : pTableUserMusic.GetBestScore(_iMusicIndex, _eDifficulty);
		m_labelBestScore.text = iBestScore.ToString();
	}

	private void PlaySound()
	{
		SGT.Sound.PlayOneShotSoundEffect(eSoundID.SoundEffect_game_start, 1f);
	}

	public void SetProgress(float _fValue)
	{
		SetLoading(_fValue);
	}

	/// <summary>
	/// Returns true once the value reaches 1; for example, 0.99 gives false and 1.0 gives true.
	/// </summary>
	public bool SetTimeProgress(float _fValue)
	{
		SetLoading(_fValue);

		if(_fValue < 1.0f)	return false;

		return true;
	}

	private void SetLoading(float _fValue)
	{
        m_sliderLoading.value = _fValue;

        SetProgressLabel(_fValue);
	}

    private void SetProgressLabel(float _fValue)
    {
        // The cast truncates, so 0.456 shows as 45% and 0.999 as 99%.
        m_labelProgress.text = string.Format("{0}%", (int)(_fValue * 100.0f));
    }

    public void OnCompleteLoadScene()
    {
    }
}
