/*
 * Runs the single-player song selection popup. SetPopup stores the music item and callbacks, then
 * fills labels, thumbnail, difficulty toggles, note speed and the play/buy/update buttons, and
 * starts the preview audio. OnEnable finishes any deferred thumbnail load, starts the LoadAsyncBGA
 * coroutine for the background movie and fills the medals. OnDisable stops those coroutines and
 * fades the main BGM back in unless a play has started. Play buttons share the per-popup
 * m_bPreventDoubleClick flag, which the play path, the server reply handlers or the lack-of-GP
 * popup clear again. Credit and GP deductions are server requests whose replies run a stored
 * continuation that ends in OnEventPlay, while purchase buttons use the global double-click guard
 * and end in Refresh.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TsUIOutGamePopupManager_SelectMusic : TsUIOutGamePopupManager_Base
{
	#region EventHandler
	/// <summary>
	/// Raised by OnRecv_BuyGP and OnRecv_BuyCP after the user tables have been updated and before
	/// Refresh. It is static, so subscribers hear about purchases from any instance of this popup
	/// without holding a reference to it.
	/// </summary>
	public delegate void OnClickNewMusicDelegate();
	public static event OnClickNewMusicDelegate OnClickNewMusicEvent;
	#endregion

	#region SerializeField Data
	/// <summary>
	/// Receives the background movie image. OnMessageMovieState swaps its mainTexture between the
	/// video manager's render texture and its default texture.
	/// </summary>
	[SerializeField]
	private UITexture	m_movieTexture = null;

	/// <summary>
	/// There is one medal controller per difficulty. SetMedalInfo fills each from the matching
	/// _1.._4 grade fields of UserMusicData and the best score for that difficulty.
	/// </summary>
	[SerializeField]
	private UIMedalControllerBase	m_uiMedalBasic = null;
	[SerializeField]
	private UIMedalControllerBase	m_uiMedalPro = null;
	[SerializeField]
	private UIMedalControllerBase	m_uiMedalLegend = null;
	[SerializeField]
	private UIMedalControllerBase	m_uiMedalExtra = null;
	#endregion

	#region Public Data
	public		UITexture				m_textureAlbum			= null;
	public		UILabel					m_labelTitle			= null;
	public		UILabel					m_labelMusician			= null;
	public		UILabel					m_labelLevel			= null;
	/// <summary>
	/// Each difficulty has a background label and a checkmark label. SetLevel(TsMusicItemData)
	/// always writes identical text to both labels of a pair.
	/// </summary>
	public		UILabel					m_labelLevel_Basic_Background	= null;
	public		UILabel					m_labelLevel_Basic_Checkmark	= null;
	public		UILabel					m_labelLevel_Pro_Background		= null;
	public		UILabel					m_labelLevel_Pro_Checkmark		= null;
	public		UILabel					m_labelLevel_Legend_Background	= null;
	public		UILabel					m_labelLevel_Legend_Checkmark	= null;
	public		UILabel					m_labelLevel_Extra_Background	= null;
	public		UILabel					m_labelLevel_Extra_Checkmark	= null;
	/// <summary>
	/// ActiveNoticeNormal and ActiveNoticeLocked always set these two notices to opposite states.
	/// DoNotice and ActivateNotice touch only the normal one.
	/// </summary>
	public		GameObject				m_goNotice_Normal		= null;
	public		GameObject				m_goNotice_Locked		= null;
	public		UIToggle				m_toggleBasic			= null;
	public		UIToggle				m_togglePro				= null;
	/// <summary>
	/// ActivateLock_Pro, ActivateLock_Legend and ActivateLock_Extra show a lock object and hide the
	/// matching toggle, or the reverse, so each lock and its toggle are never visible together.
	/// </summary>
	public		GameObject				m_goProLock				= null;
	public		UIToggle				m_toggleLegend			= null;
	public		GameObject				m_goLegendLock			= null;
	public		UIToggle				m_toggleExtra			= null;
	public		GameObject				m_goExtraLock			= null;
	public		GameObject				m_goExtra_Active		= null;
	public		GameObject				m_goExtra_InActive		= null;
	public		GameObject				m_goButton_NoteSpeed	= null;
	public		UILabel					m_labelNoteSpeed		= null;
	/// <summary>
	/// SetButton and SetButton_AD toggle this group of play, buy, free and update buttons. Both
	/// methods first hide the buttons they own and then show the ones that fit the song's goods
	/// type and the user's purchase state.
	/// </summary>
	public		GameObject				m_goButton_Play			= null;
	public		GameObject				m_goButton_Credit_Play	= null;
	public		GameObject				m_goButton_Play_AD		= null;
	public		UILabel					m_labelSubGP			= null;
	public		GameObject				m_goButton_Credit_Play_AD	= null;
	public		UILabel					m_labelSubGP_Credit		= null;
	public		GameObject				m_goADFree_AD_Active	= null;
	public		GameObject				m_goADFree_AD_Inactive	= null;
	public		GameObject				m_goButton_BuyGP		= null;
	public		UILabel					m_labelPriceGP			= null;
	public		GameObject				m_goButton_BuyCP		= null;
	public		UILabel					m_labelPriceCP			= null;
	public		GameObject				m_goButton_Free			= null;
	public		GameObject				m_goButton_Update		= null;
	public		GameObject				m_goButton_Update_AD	= null;
	public		UIToggle				m_toggleMirror			= null;
	public		UIToggle				m_toggleChallenge		= null;
	public		UIToggle				m_toggleCredit			= null;
	public		UISprite				m_spriteCredit_Backgorund	= null;
    public      GameObject              m_BGA = null;
    public      GameObject              m_goDownloadBGA = null;
    #region Tooltip
    public      GameObject              m_goTooltip_Pro = null;
    /// <summary>
    /// Each of the three tooltip tweens is hidden by InitTooltip and started by the matching
    /// CheckTooltip_* method.
    /// </summary>
    public      TsUITweenPingPongAlpha  m_cTsUITweenPingPongAlpha_Tooltip_Pro = null;
    public      GameObject              m_goTooltip_Legend = null;
    public      TsUITweenPingPongAlpha  m_cTsUITweenPingPongAlpha_Tooltip_Legend = null;
    public      GameObject              m_goTooltip_Extra = null;
    public      TsUITweenPingPongAlpha  m_cTsUITweenPingPongAlpha_Tooltip_Extra = null;
    /// <summary>
    /// InitTooltip_UseCredit resets this tween. OnSetUseCredit starts it only when the user holds
    /// at least one credit.
    /// </summary>
    public      TsUITweenPingPongAlpha  m_cTsUITweenPingPongAlpha_Tooltip_UseCredit = null;
    #endregion

    /// <summary>
    /// Not referenced by any of the methods here. LoadAsyncBGA_Old takes its player from
    /// TsOutGameMovieManagerSGT instead.
    /// </summary>
    public		MediaPlayerCtrl			m_cMediaPlayerCtrl	= null;

	/// <summary>
	/// Set by the OnEvent_Select_* methods. It is copied into m_cMusicItemData.m_eDifficulty just
	/// before m_onOK runs, and it is cast to eRankingType for the ranking popup.
	/// </summary>
	private		eDifficulty				m_eDifficult		= eDifficulty.BASIC;
	/// <summary>
	/// SetNoteSpeed keeps this value within 1.0 to 3.0 by wrapping to the opposite end instead of
	/// clamping.
	/// </summary>
	private		float					m_fNoteSpeed		= 1.0f;
	private		TsMusicItemData			m_cMusicItemData	= null;
	/// <summary>
	/// Initialize overwrites this with the album widget's width on every enable. TweenPlay snaps
	/// the album back to this size before tweening it to m_iTweenAlbumSize, for example from 180 to
	/// 220.
	/// </summary>
	private		int						m_iOriginalAlbumSize	= 180;
	public		int						m_iTweenAlbumSize	= 220;
	/// <summary>
	/// LoadAsyncBGA sets this to true for each new movie, so the first RealStart state message
	/// seeks exactly once.
	/// </summary>
	private		bool					m_firstPlay			= true;
	/// <summary>
	/// Set when SetThumbnail runs while the popup is inactive, because coroutine-based loading
	/// needs an active object. OnEnable retries the load, and a completed load or OnDisable clears
	/// the flag.
	/// </summary>
	private		bool					m_bDelayedLoadTexture	= false;

	/// <summary>
	/// Set once a play has started, so that OnDisable does not fade the main BGM back in over the
	/// game. Initialize clears it on each enable.
	/// </summary>
	private		bool					m_bIgnorePlayMainBGM	= false;
	/// <summary>
	/// Guard for the play buttons of this popup only. The purchase, update, ranking and download
	/// buttons use SGT.Global.bPreventDoubleClick instead.
	/// </summary>
	private		bool					m_bPreventDoubleClick	= false;

    /// <summary>
    /// These continuations are kept across a server round trip and are invoked and nulled in the
    /// reply handler. Only one request of each kind can be pending, because a new request
    /// overwrites the stored action.
    /// </summary>
    private     System.Action           m_onPlay_UseCredit = null;
    private     System.Action           m_onPlay_SubtractUserGP = null;

    /// <summary>
    /// Rebuilt by CheckPossibleDownloadList_BGA on each download attempt. It holds either no item
    /// or only the current music item, and is handed to the BGA download popup.
    /// </summary>
    protected   List<TsMusicItemData>   m_listPossibleDownloadList_BGA = new List<TsMusicItemData>();
    #endregion

    #region Unity
    /// <summary>
    /// Initialize must run first, so the album size is captured before anything can tween it. The
    /// thumbnail retry and the medal fill both use the item from the last SetPopup call.
    /// </summary>
    private void OnEnable()
    {
        Initialize();
		if (m_bDelayedLoadTexture == true)
		{
			SetThumbnail(m_cMusicItemData);
		}

        // Started by name, because OnDisable and OnOK_DownloadBGA can stop the coroutine only by
        // that same string.
        StartCoroutine("LoadAsyncBGA");
        SetMedalInfo();
    }

    /// <summary>
    /// StopCoroutine with a string stops only coroutines that were started with the same string
    /// form.
    /// </summary>
    private void OnDisable()
    {
        StopCoroutine("DoNotice");
        StopCoroutine("TweenPlay");
        StopCoroutine("LoadAsyncBGA");

		m_bDelayedLoadTexture	= false;

		if (TsMonoSingleton<SoundManagerSGT>.Exists == true)
		{
			// While the popup is closing without a play, the main BGM that SetPopup faded out is
			// faded back in. The preview track is stopped in either case.
			if (m_bIgnorePlayMainBGM == false)
			{
				SGT.Sound.FadeInVolume_MainBGM();
			}
			
			SGT.Sound.StopPreListening();
		}
    }
    #endregion

    #region Initialize
    /// <summary>
    /// Resets per-open state. The in-game credit flag goes back to false here, and only the
    /// useCreditReturn reply handler sets it to true again.
    /// </summary>
    private void Initialize()
    {
		m_iOriginalAlbumSize		= m_textureAlbum.width;
		m_bIgnorePlayMainBGM		= false;
        SGT.Global.InGameBridge.UseCredit_InGame_Single = false;
        SGT.Global.InitPreventDoubleClick();
    }
	#endregion

	#region Refresh
	/// <summary>
	/// Full redraw after a purchase or download. The thumbnail is reloaded and the MySong list is
	/// refreshed along with both button sets.
	/// </summary>
	private void Refresh()
	{
		InitTooltip();

		SetThumbnail(m_cMusicItemData);
		SetButton(m_cMusicItemData);
		SetButton_AD(m_cMusicItemData);
		SGT.UIOutGame.Refresh_MySong();
	}

	/// <summary>
	/// Used when the credit toggle changes. Only the button sets depend on the credit choice, so
	/// the thumbnail and MySong list are left alone.
	/// </summary>
	private void Refresh_Credit()
	{
		InitTooltip();

		SetButton(m_cMusicItemData);
		SetButton_AD(m_cMusicItemData);
	}
	#endregion

	#region Public Funcs
	/// <summary>
	/// The popup stays hidden through ActivateMine(false) until every widget is filled. The toggles
	/// for mirror, challenge and credit are set before the music item is stored, and the item must
	/// be stored before SetDifficult and SetNoteSpeed, which dereference m_cMusicItemData.
	/// </summary>
	public override void SetPopup(ref TsMusicItemData _cMusicItemData
		, System.Action _onOK = null, System.Action _onCancel = null, System.Action _onExtend_1 = null)
	{
		ActivateMine(false);

		SGT.Global.InGameBridge.MODE = InGameBridgeData.ePlayMode.SINGLE;

		PLAYER_DATA.isMultiMode	= false;
		PLAYER_DATA.isSingleRetryGame = false;

		InitTooltip();
		InitTooltip_UseCredit();

		SetMirror();
		SetChallenge();
		SetCredit();

		// SetLevel, SetDifficult, SetNoteSpeed and the button setters below all read this field
		// rather than the parameter, so it has to be assigned first.
		m_cMusicItemData	= _cMusicItemData;
		m_onOK				= _onOK;
		m_onCancel			= _onCancel;
		m_onExtend_1		= _onExtend_1;

		SetThumbnail(m_cMusicItemData);
		SetTitle(m_cMusicItemData.m_strTitle);
		SetMusician(m_cMusicItemData.m_strMusician);
		SetLevel(m_cMusicItemData);

		ActiveNoticeNormal();
		ActivateLock_Pro(false);
		ActivateLock_Legend(false);
		ActivateLock_Extra(false);
		SetExtra(m_cMusicItemData);

		// A saved EXTRA difficulty falls back to LEGEND when the song has no extra chart or the
		// user does not own it. For example, with bIsExtra true and bIsHaveExtra false, LEGEND is
		// chosen, and SetDifficult then also writes LEGEND back to the global setting.
		if (SGT.Global.Difficulty == eDifficulty.EXTRA)
		{
			if ((m_cMusicItemData.bIsExtra == false)
				|| (m_cMusicItemData.bIsHaveExtra == false))
			{
				SGT.Global.Difficulty	= eDifficulty.LEGEND;
			}
		}

		SetDifficult(SGT.Global.Difficulty);
		// An out-of-range saved speed is wrapped by SetNoteSpeed. For example, 0.5 becomes 3.0 and
		// 3.5 becomes 1.0.
		SetNoteSpeed(SGT.Global.NoteSpeed);
		SetButton(m_cMusicItemData);
		SetButton_AD(m_cMusicItemData);

		ActivateMine(true);

		// The preview starts only after the popup is active, and the main BGM is faded out first
		// so the two do not overlap.
		if (TsMonoSingleton<SoundManagerSGT>.Exists)
		{
			SGT.Sound.FadeOutVolume_MainBGM();
			SGT.Sound.PlayPreListening(m_cMusicItemData, true);
		}
	}
	#endregion

	#region Tooltip
	private void InitTooltip_UseCredit()
	{
		Debug.Assert(null != m_cTsUITweenPingPongAlpha_Tooltip_UseCredit);
		m_cTsUITweenPingPongAlpha_Tooltip_UseCredit.InitTweenAlpha();
	}

    /// <summary>
    /// Picks either the song's own movie bundle (m_bUseMovie) or the common BGA bundle, and pauses
    /// every other movie. Online, the file must exist and pass the validity check, and otherwise
    /// the download button is shown. Offline, existence alone is checked and the download button
    /// stays hidden. The movie plays only when UseOutGameBGA is on; otherwise only the state
    /// callback is registered and BGA mode is turned off.
    /// </summary>
    private IEnumerator LoadAsyncBGA()
    {
        if (m_cMusicItemData == null)
        {
            yield break;
		}

		string strBGAPath = m_cMusicItemData.GetBGAPath();

		string strAbsolutePath_BGA = string.Empty;
		if (true == m_cMusicItemData.m_bUseMovie)
		{
			strAbsolutePath_BGA = string.Format("{0}/{1}", TsPath.GetPathOfLocalAssetBundles(), strBGAPath);
		}
		else
		{
			strAbsolutePath_BGA = string.Format("{0}/{1}", TsPath.GetPathOfLocalAssetBundles(), TsPath.GetCommonBGAPath());
		}

		// Reset for each load, so the newly started movie receives its one initial seek in
		// OnMessageMovieState.
		m_firstPlay = true;

		TsMonoSingleton<TsVideoManagerSGT>.Instance.PauseMovieAll();

		// The online branch adds the download-validity check, because a stale or partial file can
		// be replaced by downloading again.
		if (false == SGT.Global.UseOfflineMode)
		{
			if (m_cMusicItemData.m_bUseMovie == true)
			{
				if (true == SGT.File.ExistsFile(m_cMusicItemData.m_strMusicName, eAssetBundleType.music, TsMusicAssetType.BGA)
					&& true == TsUtil.IsValidDownloadFileByMusicBGA(m_cMusicItemData))
				{
					ActivateDownloadBGA(false);

					if (true == SGT.Global.UseOutGameBGA)
					{
						TsMonoSingleton<TsVideoManagerSGT>.Instance.PlayMovie(TsVideoManagerSGT.eMovieType.OutGame_MusicSelectBG, strAbsolutePath_BGA, true, OnMessageMovieState);
						TsMonoSingleton<TsVideoManagerSGT>.Instance.BGAMode(TsVideoManagerSGT.eMovieType.OutGame_MusicSelectBG, true);
					}
					else
					{
						TsMonoSingleton<TsVideoManagerSGT>.Instance.RegisterMessageCallBack(TsVideoManagerSGT.eMovieType.OutGame_MusicSelectBG, OnMessageMovieState);
						TsMonoSingleton<TsVideoManagerSGT>.Instance.BGAMode(TsVideoManagerSGT.eMovieType.OutGame_MusicSelectBG, false);
					}
				}
				else
				{
					ActivateDownloadBGA(true);

					TsMonoSingleton<TsVideoManagerSGT>.Instance.RegisterMessageCallBack(TsVideoManagerSGT.eMovieType.OutGame_MusicSelectBG, OnMessageMovieState);
					TsMonoSingleton<TsVideoManagerSGT>.Instance.BGAMode(TsVideoManagerSGT.eMovieType.OutGame_MusicSelectBG, false);
				}
			}
			else
			{
				if (true == SGT.File.ExistsFile(TsPath.m_strCommonBGAName, eAssetBundleType.bga, TsMusicAssetType.BGA)
					&& true == TsUtil.IsValidDownloadFileByBGA(m_cMusicItemData))
				{
					ActivateDownloadBGA(false);

					if (true == SGT.Global.UseOutGameBGA)
					{
						TsMonoSingleton<TsVideoManagerSGT>.Instance.PlayMovie(TsVideoManagerSGT.eMovieType.OutGame_MusicSelectBG, strAbsolutePath_BGA, true, OnMessageMovieState);
						TsMonoSingleton<TsVideoManagerSGT>.Instance.BGAMode(TsVideoManagerSGT.eMovieType.OutGame_MusicSelectBG, true);
					}
					else
					{
						TsMonoSingleton<TsVideoManagerSGT>.Instance.RegisterMessageCallBack(TsVideoManagerSGT.eMovieType.OutGame_MusicSelectBG, OnMessageMovieState);
						TsMonoSingleton<TsVideoManagerSGT>.Instance.BGAMode(TsVideoManagerSGT.eMovieType.OutGame_MusicSelectBG, false);
					}
				}
				else
				{
					ActivateDownloadBGA(true);
					
					TsMonoSingleton<TsVideoManagerSGT>.Instance.RegisterMessageCallBack(TsVideoManagerSGT.eMovieType.OutGame_MusicSelectBG, OnMessageMovieState);
					TsMonoSingleton<TsVideoManagerSGT>.Instance.BGAMode(TsVideoManagerSGT.eMovieType.OutGame_MusicSelectBG, false);
				}
			}
		}
		else
		{
			// Offline, a missing file still hides the download button and simply leaves BGA mode
			// off.
			if (m_cMusicItemData.m_bUseMovie == true)
			{
				if (true == SGT.File.ExistsFile(m_cMusicItemData.m_strMusicName, eAssetBundleType.music, TsMusicAssetType.BGA))
				{
					ActivateDownloadBGA(false);

					if (true == SGT.Global.UseOutGameBGA)
					{
						TsMonoSingleton<TsVideoManagerSGT>.Instance.PlayMovie(TsVideoManagerSGT.eMovieType.OutGame_MusicSelectBG, strAbsolutePath_BGA, true, OnMessageMovieState);
						TsMonoSingleton<TsVideoManagerSGT>.Instance.BGAMode(TsVideoManagerSGT.eMovieType.OutGame_MusicSelectBG, true);
					}
					else
					{
						TsMonoSingleton<TsVideoManagerSGT>.Instance.RegisterMessageCallBack(TsVideoManagerSGT.eMovieType.OutGame_MusicSelectBG, OnMessageMovieState);
						TsMonoSingleton<TsVideoManagerSGT>.Instance.BGAMode(TsVideoManagerSGT.eMovieType.OutGame_MusicSelectBG, false);
					}
				}
				else
				{
					ActivateDownloadBGA(false);

					TsMonoSingleton<TsVideoManagerSGT>.Instance.RegisterMessageCallBack(TsVideoManagerSGT.eMovieType.OutGame_MusicSelectBG, OnMessageMovieState);
					TsMonoSingleton<TsVideoManagerSGT>.Instance.BGAMode(TsVideoManagerSGT.eMovieType.OutGame_MusicSelectBG, false);
				}
			}
			else
			{
				if (true == SGT.File.ExistsFile(TsPath.m_strCommonBGAName, eAssetBundleType.bga, TsMusicAssetType.BGA))
				{
					ActivateDownloadBGA(false);

					if (true == SGT.Global.UseOutGameBGA)
					{
						TsMonoSingleton<TsVideoManagerSGT>.Instance.PlayMovie(TsVideoManagerSGT.eMovieType.OutGame_MusicSelectBG, strAbsolutePath_BGA, true, OnMessageMovieState);
						TsMonoSingleton<TsVideoManagerSGT>.Instance.BGAMode(TsVideoManagerSGT.eMovieType.OutGame_MusicSelectBG, true);
					}
					else
					{
						TsMonoSingleton<TsVideoManagerSGT>.Instance.RegisterMessageCallBack(TsVideoManagerSGT.eMovieType.OutGame_MusicSelectBG, OnMessageMovieState);
						TsMonoSingleton<TsVideoManagerSGT>.Instance.BGAMode(TsVideoManagerSGT.eMovieType.OutGame_MusicSelectBG, false);
					}
				}
				else
				{
					ActivateDownloadBGA(false);

					TsMonoSingleton<TsVideoManagerSGT>.Instance.RegisterMessageCallBack(TsVideoManagerSGT.eMovieType.OutGame_MusicSelectBG, OnMessageMovieState);
					TsMonoSingleton<TsVideoManagerSGT>.Instance.BGAMode(TsVideoManagerSGT.eMovieType.OutGame_MusicSelectBG, false);
				}
			}
		}

        // The coroutine yields one frame and then ends. Playback continues under the video
        // manager, not under this coroutine.
        yield return null;
    }

	/// <summary>
	/// Callback from the video manager. BGAMode shows the live render texture and NoBGAMode shows
	/// the default texture. RealStart seeks to 30000 only on the first start after each
	/// LoadAsyncBGA, tracked by m_firstPlay.
	/// </summary>
	private void OnMessageMovieState(MoviePlayer.eCurrentState state)
	{
		switch (state)
		{
			case MoviePlayer.eCurrentState.BGAMode:
				m_movieTexture.mainTexture	= TsMonoSingleton<TsVideoManagerSGT>.Instance.GetRenderTexture(TsVideoManagerSGT.eMovieType.OutGame_MusicSelectBG);
			break;

			case MoviePlayer.eCurrentState.NoBGAMode:
				m_movieTexture.mainTexture	= TsMonoSingleton<TsVideoManagerSGT>.Instance.GetDefaultTexture(TsVideoManagerSGT.eMovieType.OutGame_MusicSelectBG);
			break;

			case MoviePlayer.eCurrentState.RealStart:

				if (m_firstPlay == true)
				{
					m_firstPlay	= false;
					TsMonoSingleton<TsVideoManagerSGT>.Instance.SeekTo(TsVideoManagerSGT.eMovieType.OutGame_MusicSelectBG, 30000);
				}
			break;
		}
	}

	private void OnReady()
	{
	}

    /// <summary>
    /// Shows or hides the button that starts a BGA download through OnUIEventDownloadBGA.
    /// </summary>
    private void ActivateDownloadBGA(bool _bActive)
    {
        Debug.Assert(null != m_goDownloadBGA);

        TsUtil.Activate(m_goDownloadBGA, _bActive);
    }

    /// <summary>
    /// Resolves the movie path by load type and loads it through TsOutGameMovieManagerSGT. It waits
    /// for the load callback, then loops forever, restarting playback from 0 each time the player
    /// is READY and pausing 30 seconds between checks. It ends only when it is stopped or the
    /// object is disabled.
    /// </summary>
    private IEnumerator LoadAsyncBGA_Old()
    {
        if (m_cMusicItemData == null)
        {
            yield break;
        }

        MediaPlayerCtrl moviePlayer = TsMonoSingleton<TsOutGameMovieManagerSGT>.Instance.m_cMediaPlayerCtrl;
        string bgaPath = m_cMusicItemData.GetBGAPath();

        string strAbsolutePath_BGA = string.Empty;
        if (m_cMusicItemData.m_eMusicLoadType == eMusicLoadType.Resource)
        {
            strAbsolutePath_BGA = string.Format("{0}", bgaPath);
        }
        else
        {
            switch (SGT.Global.ResourceLoadType)
            {
                case eResourceLoadType.Local_Resource:
                    strAbsolutePath_BGA = string.Format("{0}", bgaPath);
                    break;
                case eResourceLoadType.Local_AssetBundle:
                    strAbsolutePath_BGA = string.Format("{0}/{1}", TsPath.GetPathOfLocalAssetBundles(), bgaPath);
                    break;
                case eResourceLoadType.Server_AssetBundle:
                    strAbsolutePath_BGA = string.Format("{0}/{1}", TsPath.GetPathOfLocalAssetBundles(), bgaPath);
                    break;
                default:
                    break;
            }
        }

        // The load callback can fire more than once, and this flag makes the loop and seek setup
        // run only the first time. The flag also releases the waiting loop below.
        bool bWait = false;
        TsMonoSingleton<TsOutGameMovieManagerSGT>.Instance.LoadMovieURL(
            strAbsolutePath_BGA
            , null
            , delegate()
            {
                if (bWait == false)
                {
                    moviePlayer.m_bLoop = true;
                    moviePlayer.SeekTo(30000);
                    bWait = true;
                }
            }
            , null);

        while (bWait != true)
        {
            yield return null;
        }

        while (true)
        {
            yield return null;
            if (moviePlayer.GetCurrentState() == MediaPlayerCtrl.MEDIAPLAYER_STATE.READY)
            {
                moviePlayer.SeekTo(0);
                moviePlayer.Play();

                yield return new WaitForSeconds(30);
            }
        }
    }

    /// <summary>
    /// Returns silently when the item, the user table or the user's record for this song is
    /// missing, which leaves the medals as they were. The grade fields _1 to _4 are paired with
    /// BASIC, PRO, LEGEND and EXTRA in that order.
    /// </summary>
    private void SetMedalInfo()
    {
        Debug.Assert(null != m_uiMedalBasic);
        Debug.Assert(null != m_uiMedalPro);
        Debug.Assert(null != m_uiMedalLegend);
        Debug.Assert(null != m_uiMedalExtra);

        if (m_cMusicItemData == null)
        {
            return;
        }

        UserMusicTable cUserMusicTable = SGT.Table.GetTable<UserMusicTable>();
        if (cUserMusicTable == null)
        {
            return;
        }

        UserMusicData cUserMusicData = cUserMusicTable.GetUserMusicData(m_cMusicItemData.m_iMusicIndex);
        if (cUserMusicData == null)
        {
            return;
        }

        m_uiMedalBasic.SetMedal(cUserMusicData.eMusicCompleteGrade_1, cUserMusicData.eMusicComboGrade_1);
        m_uiMedalBasic.SetValue(cUserMusicTable.GetBestScore(m_cMusicItemData.m_iMusicIndex, eDifficulty.BASIC));

        m_uiMedalPro.SetMedal(cUserMusicData.eMusicCompleteGrade_2, cUserMusicData.eMusicComboGrade_2);
        m_uiMedalPro.SetValue(cUserMusicTable.GetBestScore(m_cMusicItemData.m_iMusicIndex, eDifficulty.PRO));

        m_uiMedalLegend.SetMedal(cUserMusicData.eMusicCompleteGrade_3, cUserMusicData.eMusicComboGrade_3);
        m_uiMedalLegend.SetValue(cUserMusicTable.GetBestScore(m_cMusicItemData.m_iMusicIndex, eDifficulty.LEGEND));

        m_uiMedalExtra.SetMedal(cUserMusicData.eMusicCompleteGrade_4, cUserMusicData.eMusicComboGrade_4);
        m_uiMedalExtra.SetValue(cUserMusicTable.GetBestScore(m_cMusicItemData.m_iMusicIndex, eDifficulty.EXTRA));
    }
    #endregion

    #region Tooltip
    /// <summary>
    /// Hides all three difficulty tooltips. Each CheckTooltip_* calls this first, so at most one
    /// tooltip is ever visible.
    /// </summary>
    private void InitTooltip()
    {
        TsUtil.Activate(m_cTsUITweenPingPongAlpha_Tooltip_Pro.gameObject, false);

        TsUtil.Activate(m_cTsUITweenPingPongAlpha_Tooltip_Legend.gameObject, false);

        TsUtil.Activate(m_cTsUITweenPingPongAlpha_Tooltip_Extra.gameObject, false);
    }

    /// <summary>
    /// Shows the PRO tooltip only when neither BASIC nor PRO has a complete grade of S, A or B. For
    /// example, BASIC None with PRO None shows it, while BASIC A hides it. Any other grade value,
    /// including None, counts as not cleared.
    /// </summary>
    private void CheckTooltip_Pro()
    {
        InitTooltip();

        eGrade eBasicCompleteGrade = GetCompleteGrade(ref m_cMusicItemData, eDifficulty.BASIC);
        switch (eBasicCompleteGrade)
        {
            case eGrade.S:
            case eGrade.A:
            case eGrade.B:
                return;
        }

        eGrade eCompleteGrade = GetCompleteGrade(ref m_cMusicItemData, eDifficulty.PRO);
        switch (eCompleteGrade)
        {
            case eGrade.S:
            case eGrade.A:
            case eGrade.B:
                return;
        }

        TsUtil.Activate(m_cTsUITweenPingPongAlpha_Tooltip_Pro.gameObject, true);
        m_cTsUITweenPingPongAlpha_Tooltip_Pro.StartTweenPingPongAlpha();
        TsUtil.Activate(m_cTsUITweenPingPongAlpha_Tooltip_Legend.gameObject, false);
        TsUtil.Activate(m_cTsUITweenPingPongAlpha_Tooltip_Extra.gameObject, false);
    }

    /// <summary>
    /// Same rule as CheckTooltip_Pro, one step up: the LEGEND tooltip appears only when neither PRO
    /// nor LEGEND has reached grade B or better.
    /// </summary>
    private void CheckTooltip_Legend()
    {
        InitTooltip();

        eGrade eBasicCompleteGrade = GetCompleteGrade(ref m_cMusicItemData, eDifficulty.PRO);
        switch (eBasicCompleteGrade)
        {
            case eGrade.S:
            case eGrade.A:
            case eGrade.B:
                return;
        }

        eGrade eCompleteGrade = GetCompleteGrade(ref m_cMusicItemData, eDifficulty.LEGEND);
        switch (eCompleteGrade)
        {
            case eGrade.S:
            case eGrade.A:
            case eGrade.B:
                return;
        }

        TsUtil.Activate(m_cTsUITweenPingPongAlpha_Tooltip_Pro.gameObject, false);
        TsUtil.Activate(m_cTsUITweenPingPongAlpha_Tooltip_Legend.gameObject, true);
        m_cTsUITweenPingPongAlpha_Tooltip_Legend.StartTweenPingPongAlpha();
        TsUtil.Activate(m_cTsUITweenPingPongAlpha_Tooltip_Extra.gameObject, false);
    }

    /// <summary>
    /// Same rule again: the EXTRA tooltip appears only when neither LEGEND nor EXTRA has a complete
    /// grade of S, A or B.
    /// </summary>
    private void CheckTooltip_Extra()
    {
        InitTooltip();

        eGrade eLegendCompleteGrade = GetCompleteGrade(ref m_cMusicItemData, eDifficulty.LEGEND);
        switch (eLegendCompleteGrade)
        {
            case eGrade.S:
            case eGrade.A:
            case eGrade.B:
                return;
        }

        eGrade eExtraCompleteGrade = GetCompleteGrade(ref m_cMusicItemData, eDifficulty.EXTRA);
        switch (eExtraCompleteGrade)
        {
            case eGrade.S:
            case eGrade.A:
            case eGrade.B:
                return;
        }

        TsUtil.Activate(m_cTsUITweenPingPongAlpha_Tooltip_Pro.gameObject, false);
        TsUtil.Activate(m_cTsUITweenPingPongAlpha_Tooltip_Legend.gameObject, false);
        TsUtil.Activate(m_cTsUITweenPingPongAlpha_Tooltip_Extra.gameObject, true);
        m_cTsUITweenPingPongAlpha_Tooltip_Extra.StartTweenPingPongAlpha();
    }
    #endregion

    #region Data Func
    /// <summary>
    /// Returns eGrade.None when the item or the user table is missing, so callers treat the
    /// difficulty as not cleared.
    /// </summary>
    private eGrade GetCompleteGrade(ref TsMusicItemData _cMusicItemData, eDifficulty eDifficulty)
    {
        eGrade eCompleteGrade = eGrade.None;

        if (_cMusicItemData == null)
        {
            return eCompleteGrade;
        }

        UserMusicTable cUserMusicTable = SGT.Table.GetTable<UserMusicTable>();
        if (cUserMusicTable == null)
        {
            return eCompleteGrade;
        }

        return cUserMusicTable.GetCompleteGrade(_cMusicItemData.m_iMusicIndex, eDifficulty);
    }

    /// <summary>
    /// Publishes the item as the globally selected music and redraws the MySong list.
    /// </summary>
    private void SetSelectedMusic(ref TsMusicItemData _cMusicItemData)
    {
        SGT.Global.MusicItemData = _cMusicItemData;

        SGT.UIOutGame.Refresh_MySong();
    }
	#endregion

	#region Util
	private void SetTitle(string _strTitle)
	{
		Debug.Assert(null != m_labelTitle);
		m_labelTitle.text	= _strTitle;
	}

	private void SetMusician(string _strMusician)
	{
		Debug.Assert(null != m_labelMusician);
		m_labelMusician.text	= _strMusician;
	}

	/// <summary>
	/// The texts come from m_cMusicItemData, so SetPopup assigns that field before calling this.
	/// The format is "[b]{level}.{user level}[/b]", so level 7 with user level 3 gives
	/// "[b]7.3[/b]".
	/// </summary>
	private void SetLevel(TsMusicItemData _cMusicItemData)
	{
		Debug.Assert(null != _cMusicItemData);

		Debug.Assert(null != m_labelLevel_Basic_Background);
		Debug.Assert(null != m_labelLevel_Basic_Checkmark);
		Debug.Assert(null != m_labelLevel_Pro_Background);
		Debug.Assert(null != m_labelLevel_Pro_Checkmark);
		Debug.Assert(null != m_labelLevel_Legend_Background);
		Debug.Assert(null != m_labelLevel_Legend_Checkmark);
		Debug.Assert(null != m_labelLevel_Extra_Background);
		Debug.Assert(null != m_labelLevel_Extra_Checkmark);

		m_labelLevel_Basic_Background.text		= string.Format("[b]{0}.{1}[/b]", m_cMusicItemData.m_iDifficulty_1, m_cMusicItemData.m_iUserDifficulty_1);
		m_labelLevel_Basic_Checkmark.text		= string.Format("[b]{0}.{1}[/b]", m_cMusicItemData.m_iDifficulty_1, m_cMusicItemData.m_iUserDifficulty_1);
		m_labelLevel_Pro_Background.text		= string.Format("[b]{0}.{1}[/b]", m_cMusicItemData.m_iDifficulty_2, m_cMusicItemData.m_iUserDifficulty_2);
		m_labelLevel_Pro_Checkmark.text		= string.Format("[b]{0}.{1}[/b]", m_cMusicItemData.m_iDifficulty_2, m_cMusicItemData.m_iUserDifficulty_2);
		m_labelLevel_Legend_Background.text	= string.Format("[b]{0}.{1}[/b]", m_cMusicItemData.m_iDifficulty_3, m_cMusicItemData.m_iUserDifficulty_3);
		m_labelLevel_Legend_Checkmark.text	= string.Format("[b]{0}.{1}[/b]", m_cMusicItemData.m_iDifficulty_3, m_cMusicItemData.m_iUserDifficulty_3);
		m_labelLevel_Extra_Background.text		= string.Format("[b]{0}.{1}[/b]", m_cMusicItemData.m_iDifficulty_4, m_cMusicItemData.m_iUserDifficulty_4);
		m_labelLevel_Extra_Checkmark.text		= string.Format("[b]{0}.{1}[/b]", m_cMusicItemData.m_iDifficulty_4, m_cMusicItemData.m_iUserDifficulty_4);
	}

	/// <summary>
	/// Maps the difficulty to m_iDifficulty_1 through m_iDifficulty_4. A value outside the four
	/// cases leaves the level at 0, which displays "Lv.0".
	/// </summary>
	private void SetLevel(eDifficulty _eDifficulty)
	{
		Debug.Assert(null != m_labelLevel);
		Debug.Assert(null != m_cMusicItemData);

		int iLevel = 0;

		switch (_eDifficulty)
		{
			case eDifficulty.BASIC:		iLevel	= m_cMusicItemData.m_iDifficulty_1;		break;
			case eDifficulty.PRO:		iLevel	= m_cMusicItemData.m_iDifficulty_2;		break;
			case eDifficulty.LEGEND:	iLevel	= m_cMusicItemData.m_iDifficulty_3;		break;
			case eDifficulty.EXTRA:		iLevel	= m_cMusicItemData.m_iDifficulty_4;		break;
		}

		m_labelLevel.text		= string.Format("[b]Lv.{0}[/b]", iLevel);
	}

	/// <summary>
	/// The album is hidden first so an older cover is not shown while the new one loads.
	/// OnCompleteThumbnail shows it again. Resource-type music always loads from StreamingAssets,
	/// and other songs follow the global load type. A load type not listed leaves the album hidden.
	/// </summary>
	private void SetThumbnail(TsMusicItemData _cMusicItemData)
	{
		Debug.Assert(null != m_textureAlbum);

		TsUtil.Activate(m_textureAlbum.gameObject, false);

		if (gameObject.activeInHierarchy == false)
		{
			m_bDelayedLoadTexture	= true;
			return;
		}

		if (_cMusicItemData.m_eMusicLoadType == eMusicLoadType.Resource)
		{
			LoadAsyncTexture_StreamingAssetsAssetBundle(_cMusicItemData);
			return;
		}

		switch (SGT.Global.ResourceLoadType)
		{
			case eResourceLoadType.Local_Resource:
				LoadAsyncTexture_StreamingAssetsAssetBundle(_cMusicItemData);
				break;
			case eResourceLoadType.Local_AssetBundle:
			case eResourceLoadType.Server_AssetBundle:
				LoadAsyncTexture_LocalAssetBundle(_cMusicItemData);
				break;
		}
	}

	/// <summary>
	/// Builds the bundle and asset names from the thumbnail name and loads from the StreamingAssets
	/// bundles. OnCompleteThumbnail receives the texture.
	/// </summary>
	private void LoadAsyncTexture_StreamingAssetsAssetBundle(TsMusicItemData _cMusicItemData)
	{
		string strAssetName	= TsPath.GetAssetName(eAssetBundleType.music, TsMusicAssetType.Image, _cMusicItemData.m_strThumbnail);
		string strBundleName	= TsPath.GetBundleName(eAssetBundleType.music, TsMusicAssetType.Image, _cMusicItemData.m_strThumbnail);

		SGT.Data.LoadAsync_AssetBundleByStreamingAssets<Texture>(strBundleName, strAssetName, OnCompleteThumbnail);
	}

	/// <summary>
	/// Same names as the StreamingAssets path, but it forces the downloaded local asset bundle.
	/// </summary>
	private void LoadAsyncTexture_LocalAssetBundle(TsMusicItemData _cMusicItemData)
	{
		string strAssetName	= TsPath.GetAssetName(eAssetBundleType.music, TsMusicAssetType.Image, _cMusicItemData.m_strThumbnail);
		string strBundleName	= TsPath.GetBundleName(eAssetBundleType.music, TsMusicAssetType.Image, _cMusicItemData.m_strThumbnail);

		SGT.Data.LoadAsync_ForceLocalAssetBundle<Texture>(strBundleName, strAssetName, OnCompleteThumbnail);
	}

	/// <summary>
	/// Waits until the server asset bundle manager has initialized. The asset name is then the
	/// image prefix plus the thumbnail name, and the bundle name is {music path}/{thumbnail}/{asset
	/// name}.
	/// </summary>
	IEnumerator LoadAsyncTexture_Server(string _strThumbnailName)
	{
		yield return StartCoroutine(TsMonoSingleton<TsAssetBundleManagerSGT>.Instance.Initialize_Server());

		string strAssetName	= string.Format("{0}{1}", TsPath.GetPrefixInMusic(TsMusicAssetType.Image), _strThumbnailName);
		string strBundleName	= string.Format("{0}/{1}/{2}", TsPath.GetPathOfMusic(), _strThumbnailName, strAssetName);
		
		SGT.Data.LoadAsync_ForceServerAssetBundle<Texture>(strBundleName, strAssetName, OnCompleteThumbnail);
	}

	/// <summary>
	/// Returns if the album widget is gone, because a destroyed Unity object compares equal to
	/// null. Otherwise it shows the texture and clears the deferred-load flag.
	/// </summary>
	private void OnCompleteThumbnail(Texture _cTexture)
	{
		if (null == m_textureAlbum)
		{
			return;
		}

		m_textureAlbum.mainTexture	= _cTexture;
		TsUtil.Activate(m_textureAlbum.gameObject, true);

		m_bDelayedLoadTexture	= false;
	}

	/// <summary>
	/// Sets the toggles and tooltips through OnEvent_Select_*, stores the choice globally, then
	/// asks the server for the challenge mission list of this song and difficulty. m_cMusicItemData
	/// must already be set.
	/// </summary>
	private void SetDifficult(eDifficulty _eDifficulty)
	{
		Debug.Assert(null != m_toggleBasic);
		Debug.Assert(null != m_togglePro);
		Debug.Assert(null != m_toggleLegend);
		Debug.Assert(null != m_toggleExtra);

		switch (_eDifficulty)
		{
			case eDifficulty.BASIC:		OnEvent_Select_Basic();		break;
			case eDifficulty.PRO:		OnEvent_Select_Pro();		break;
			case eDifficulty.LEGEND:	OnEvent_Select_Legend();	break;
			case eDifficulty.EXTRA:		OnEvent_Select_Extra();		break;
		}

		SGT.Global.Difficulty	= _eDifficulty;

		CheckChallengeMissionList(m_cMusicItemData.m_iMusicIndex, _eDifficulty);
	}

	/// <summary>
	/// Truncates to the whole number and adds 1. For example, 1.7 becomes 2.0, and 3.0 becomes 4,
	/// which SetNoteSpeed wraps back to 1.0.
	/// </summary>
	private void IncreaseNoteSpeed()
	{
		SetNoteSpeed((int)m_fNoteSpeed + 1);
	}

	/// <summary>
	/// Fine step upward; for example, 3.0 + 0.1 = 3.1 wraps to 1.0.
	/// </summary>
	private void AddNoteSpeed()
	{
		SetNoteSpeed(m_fNoteSpeed + 0.1f);
	}

	/// <summary>
	/// Fine step downward; for example, 1.0 - 0.1 = 0.9 wraps to 3.0.
	/// </summary>
	private void SubtractNoteSpeed()
	{
		SetNoteSpeed(m_fNoteSpeed - 0.1f);
	}

	/// <summary>
	/// Values above 3.0 wrap to 1.0 and values below 1.0 wrap to 3.0. The result is written to this
	/// popup, the global setting and the music item, and the label shows one decimal, so 1.5
	/// appears as "[b]X1.5[/b]".
	/// </summary>
	private void SetNoteSpeed(float _fNoteSpeed)
	{
		Debug.Assert(null != m_goButton_NoteSpeed);
		Debug.Assert(null != m_labelNoteSpeed);

		if (_fNoteSpeed > 3.0f)
		{
			_fNoteSpeed = 1.0f;
		}

		if (_fNoteSpeed < 1.0f)
		{
			_fNoteSpeed = 3.0f;
		}

		m_fNoteSpeed = _fNoteSpeed;
		SGT.Global.NoteSpeed = _fNoteSpeed;
		m_cMusicItemData.m_fNoteSpeed = _fNoteSpeed;

		m_labelNoteSpeed.text	= string.Format("[b]X{0:0.0}[/b]", _fNoteSpeed);
	}

	/// <summary>
	/// Stops any running "TweenNoteSpeed" iTween event, jumps the button to the given scale, then
	/// replays the event. The upward whole-step button uses 1.5 and the fine-step buttons use 1.1.
	/// </summary>
	private void TweenNoteSpeedButton(float _fTweenScale = 1.5f)
	{
		TsUtil.SafeStopiTweenEvent(m_goButton_NoteSpeed, "TweenNoteSpeed");
		m_goButton_NoteSpeed.transform.localScale = new Vector3(_fTweenScale, _fTweenScale, _fTweenScale);
		TsUtil.SafePlayiTweenEvent(m_goButton_NoteSpeed, "TweenNoteSpeed");
	}

	/// <summary>
	/// Reuses the "TweenNoteSpeed" event on any target button. It does nothing while this object is
	/// not active itself.
	/// </summary>
	private void TweenDifficultyButton(GameObject goTarget, float _fTweenScale = 1.5f)
	{
		if (gameObject.activeSelf == true)
		{
			TsUtil.SafeStopiTweenEvent(goTarget, "TweenNoteSpeed");
			goTarget.transform.localScale = new Vector3(_fTweenScale, _fTweenScale, _fTweenScale);
			TsUtil.SafePlayiTweenEvent(goTarget, "TweenNoteSpeed");
		}
	}

	/// <summary>
	/// Credit play applies when UseCredit is on and the user has at least 1 credit. If the user
	/// table or record is missing, it logs and returns before hiding anything. Otherwise it hides
	/// every button and shows one path: Default plays; Free plays or updates; GP and CP types play
	/// when the purchase type is at or above Infinite, or offer a buy button when online; AD types
	/// show AD play plus a buy button for Limit, and normal play for Infinite or Purchased.
	/// </summary>
	private void SetButton(TsMusicItemData _cMusicItemData)
	{
		Debug.Assert(null != m_goButton_Play);
		Debug.Assert(null != m_goButton_Credit_Play);
		Debug.Assert(null != m_goButton_Play_AD);
		Debug.Assert(null != m_goButton_Credit_Play_AD);
		Debug.Assert(null != m_goADFree_AD_Active);
		Debug.Assert(null != m_goADFree_AD_Inactive);
		Debug.Assert(null != m_goButton_BuyGP);
		Debug.Assert(null != m_labelPriceGP);
		Debug.Assert(null != m_goButton_BuyCP);
		Debug.Assert(null != m_labelPriceCP);
		Debug.Assert(null != m_goButton_Free);
		Debug.Assert(null != m_goButton_Update);
		Debug.Assert(null != m_goButton_Update_AD);

		bool bUseCredit	= false;

		if (true == SGT.Global.UseCredit)
		{
			UserInfoTable cUserInfoTable	= SGT.Table.GetTable<UserInfoTable>();
			if (null != cUserInfoTable)
			{
				if (cUserInfoTable.GetUserCredit() >= 1)
				{
					bUseCredit = true;
				}
			}
		}

		UserMusicTable cUserMusicTable = SGT.Table.GetTable<UserMusicTable>();
		if (cUserMusicTable == null)
		{
			Debug.LogError("UserMusicTable is null");
			return;
		}

		UserMusicData cUserMusicData = cUserMusicTable.GetUserMusicData(_cMusicItemData.m_iMusicIndex);
		if (cUserMusicData == null)
		{
			Debug.LogErrorFormat("[MusicIndex: {0} ] cUserMusicData is null", _cMusicItemData.m_iMusicIndex);
			return;
		}

		ePurchaseType ePurchase	= cUserMusicData.purchaseType;

		TsUtil.Activate(m_goButton_Play, false);
		TsUtil.Activate(m_goButton_Credit_Play, false);
		TsUtil.Activate(m_goButton_Play_AD, false);
		TsUtil.Activate(m_goButton_Credit_Play_AD, false);
		TsUtil.Activate(m_goButton_BuyGP, false);
		TsUtil.Activate(m_goButton_BuyCP, false);
		TsUtil.Activate(m_goButton_Free, false);
		TsUtil.Activate(m_goButton_Update, false);
		TsUtil.Activate(m_goButton_Update_AD, false);

		switch (_cMusicItemData.m_eGoodsBuyType)
		{
			case eGoodsBuyType.Default:

				if (bUseCredit == true)
				{
					TsUtil.Activate(m_goButton_Credit_Play, true);
				}
				else
				{
					TsUtil.Activate(m_goButton_Play, true);
				}
				break;

			case eGoodsBuyType.Free:

				// Offline mode skips the update requirement, because a download cannot happen
				// offline and the local copy is played instead.
				if (m_cMusicItemData.m_bNeedUpdate == false
					|| SGT.Global.UseOfflineMode == true)
				{
					TsUtil.Activate(m_goButton_Free, true);
				}
				else
				{
					TsUtil.Activate(m_goButton_Update, true);
				}
				break;

			case eGoodsBuyType.GP:

				// The comparison relies on enum order, so every purchase type at or above Infinite
				// counts as owned here.
				if (ePurchase >= ePurchaseType.Infinite)
				{
					if (m_cMusicItemData.m_bNeedUpdate == false
						|| SGT.Global.UseOfflineMode == true)
					{
						if (bUseCredit == true)
						{
							TsUtil.Activate(m_goButton_Credit_Play, true);
						}
						else
						{
							TsUtil.Activate(m_goButton_Play, true);
						}
					}
					else
					{
						TsUtil.Activate(m_goButton_Update, true);
					}
				}
				else
				{
					// Offline, an unowned GP song shows no button at all, because buying needs the
					// server.
					if (SGT.Global.UseOfflineMode == false)
					{
						TsUtil.Activate(m_goButton_BuyGP, true);
						// The price is formatted into a localized system string. The CP path uses
						// a different string with the same m_fPrice.
						m_labelPriceGP.text	= string.Format(TsUtil.GetSystemString(eSystemStringType.OutGame_4000084), _cMusicItemData.m_fPrice);
					}
				}
				break;

			case eGoodsBuyType.CP:
			case eGoodsBuyType.Package:
			case eGoodsBuyType.CP_Package:

				if (ePurchase >= ePurchaseType.Infinite)
				{
					if (m_cMusicItemData.m_bNeedUpdate == false
						|| SGT.Global.UseOfflineMode == true)
					{
						if (bUseCredit == true)
						{
							TsUtil.Activate(m_goButton_Credit_Play, true);
						}
						else
						{
							TsUtil.Activate(m_goButton_Play, true);
						}
					}
					else
					{
						TsUtil.Activate(m_goButton_Update, true);
					}
				}
				else
				{
					if (SGT.Global.UseOfflineMode == false)
					{
						TsUtil.Activate(m_goButton_BuyCP, true);
						m_labelPriceCP.text	= string.Format(TsUtil.GetSystemString(eSystemStringType.OutGame_4000085), _cMusicItemData.m_fPrice);
					}
				}
				break;

			case eGoodsBuyType.AD_GP:

				switch (ePurchase)
				{
					// A Limit song offers both the ad-based play and a permanent buy button.
					// SetButton_AD, which always runs after this in Refresh and SetPopup, decides
					// the final state of the AD buttons.
					case ePurchaseType.Limit:

						if (m_cMusicItemData.m_bNeedUpdate == false
							|| SGT.Global.UseOfflineMode == true)
						{
							if (bUseCredit == true)
							{
								TsUtil.Activate(m_goButton_Credit_Play_AD, true);
								SetSubtractGP(m_labelSubGP_Credit);
							}
							else
							{
								TsUtil.Activate(m_goButton_Play_AD, true);
								SetSubtractGP(m_labelSubGP);
							}
						}
						else
						{
							TsUtil.Activate(m_goButton_Update, true);
						}

						if (SGT.Global.UseOfflineMode == false)
						{
							TsUtil.Activate(m_goButton_BuyGP, true);
							m_labelPriceGP.text	= string.Format(TsUtil.GetSystemString(eSystemStringType.OutGame_4000084), _cMusicItemData.m_fPrice);
						}
						break;

					case ePurchaseType.Infinite:
					case ePurchaseType.Purchased:

						if (m_cMusicItemData.m_bNeedUpdate == false
							|| SGT.Global.UseOfflineMode == true)
						{
							if (bUseCredit == true)
							{
								TsUtil.Activate(m_goButton_Credit_Play, true);
							}
							else
							{
								TsUtil.Activate(m_goButton_Play, true);
							}
						}
						else
						{
							TsUtil.Activate(m_goButton_Update, true);
						}
						break;
				}
				break;

			case eGoodsBuyType.AD_CP:
			case eGoodsBuyType.AD_CP_Package:

				switch (ePurchase)
				{
					case ePurchaseType.Limit:

						if (m_cMusicItemData.m_bNeedUpdate == false
							|| SGT.Global.UseOfflineMode == true)
						{
							if (bUseCredit == true)
							{
								TsUtil.Activate(m_goButton_Credit_Play_AD, true);
								SetSubtractGP(m_labelSubGP_Credit);
							}
							else
							{
								TsUtil.Activate(m_goButton_Play_AD, true);
								SetSubtractGP(m_labelSubGP);
							}
						}
						else
						{
							TsUtil.Activate(m_goButton_Update, true);
						}

						if (SGT.Global.UseOfflineMode == false)
						{
							TsUtil.Activate(m_goButton_BuyCP, true);
							m_labelPriceCP.text	= string.Format(TsUtil.GetSystemString(eSystemStringType.OutGame_4000085), _cMusicItemData.m_fPrice);
						}
						break;

					case ePurchaseType.Infinite:
					case ePurchaseType.Purchased:

						if (m_cMusicItemData.m_bNeedUpdate == false
							|| SGT.Global.UseOfflineMode == true)
						{
							if (bUseCredit == true)
							{
								TsUtil.Activate(m_goButton_Credit_Play, true);
							}
							else
							{
								TsUtil.Activate(m_goButton_Play, true);
							}
						}
						else
						{
							TsUtil.Activate(m_goButton_Update, true);
						}
						break;
				}
				break;
		}
	}

	/// <summary>
	/// Hides the AD play, credit AD play and AD update buttons, then shows one of them only when
	/// the user's record exists with purchase type Limit, the goods type is AD_GP, AD_CP or
	/// AD_CP_Package, and all music files exist. Every other case ends with the three buttons
	/// hidden, which overrides what SetButton showed for them.
	/// </summary>
	private void SetButton_AD(TsMusicItemData _cMusicItemData)
	{
		TsUtil.Activate(m_goButton_Play_AD, false);
		TsUtil.Activate(m_goButton_Credit_Play_AD, false);
		TsUtil.Activate(m_goButton_Update_AD, false);

		bool bUseCredit	= false;

		if (true == SGT.Global.UseCredit)
		{
			UserInfoTable cUserInfoTable	= SGT.Table.GetTable<UserInfoTable>();
			if (null != cUserInfoTable)
			{
				if (cUserInfoTable.GetUserCredit() >= 1)
				{
					bUseCredit = true;
				}
			}
		}


		bool bPossibleADType	= false;

		switch (_cMusicItemData.m_eGoodsBuyType)
		{
			case eGoodsBuyType.AD_GP:

				UserMusicTable cUserMusicTable = SGT.Table.GetTable<UserMusicTable>();
				if (cUserMusicTable != null)
				{
					UserMusicData cUserMusicData = cUserMusicTable.GetUserMusicData(_cMusicItemData.m_iMusicIndex);
					if (cUserMusicData != null)
					{
						// For AD_GP, any purchase type other than Infinite passes this first
						// check, and a missing record passes too. The switch below still acts only
						// on Limit.
						if (cUserMusicData.purchaseType != ePurchaseType.Infinite)
						{
							bPossibleADType = true;
						}
					}
					else
					{
						bPossibleADType = true;
					}
				}
				
				break;

			case eGoodsBuyType.AD_CP:
			case eGoodsBuyType.AD_CP_Package:

				UserMusicTable cUserMusicTable_AD_CP = SGT.Table.GetTable<UserMusicTable>();
				if (cUserMusicTable_AD_CP != null)
				{
					UserMusicData cUserMusicData = cUserMusicTable_AD_CP.GetUserMusicData(_cMusicItemData.m_iMusicIndex);
					if (cUserMusicData != null)
					{
						if (cUserMusicData.purchaseType < ePurchaseType.Infinite)
						{
							bPossibleADType = true;
						}
					}
					else
					{
						bPossibleADType = true;
					}
				}

				break;

			default:

				bPossibleADType		= false;
				break;
		}

		if (bPossibleADType == true)
		{
			UserMusicTable cUserMusicTable	= SGT.Table.GetTable<UserMusicTable>();
			if (cUserMusicTable != null)
			{
				UserMusicData cUserMusicData = cUserMusicTable.GetUserMusicData(_cMusicItemData.m_iMusicIndex);
				if (cUserMusicData != null)
				{
					switch (cUserMusicData.purchaseType)
					{
						case ePurchaseType.Limit:

							// If the music files are not all present, no AD button is offered,
							// because an ad play would have nothing to load.
							if (SGT.File.ExistsMusicAllType(ref m_cMusicItemData,false) == true)
							{
								if (m_cMusicItemData.m_bNeedUpdate == false
									|| SGT.Global.UseOfflineMode == true)
								{
									if (bUseCredit == true)
									{
										TsUtil.Activate(m_goButton_Credit_Play_AD, true);
										SetSubtractGP(m_labelSubGP_Credit);
									}
									else
									{
										TsUtil.Activate(m_goButton_Play_AD, true);
										SetSubtractGP(m_labelSubGP);
									}
								}
								else
								{
									TsUtil.Activate(m_goButton_Update_AD, true);
								}
							}
							else
							{
								TsUtil.Activate(m_goButton_Play_AD, false);
								TsUtil.Activate(m_goButton_Credit_Play_AD, false);
								TsUtil.Activate(m_goButton_Update_AD, false);
							}

							break;

						case ePurchaseType.Infinite:
						case ePurchaseType.Purchased:

							// Do Nothing!!!

							break;
					}
				}
				else
				{
					// Do Nothing!!!
				}
			}
		}
	}

	/// <summary>
	/// Both markers are hidden first. "Inactive" is shown while the record's expiration time has
	/// not passed, and "Active" once it has. A missing item, table or record leaves both hidden.
	/// </summary>
	private void Check1DayFreeAD()
	{
		Debug.Assert(null != m_goADFree_AD_Active);
		Debug.Assert(null != m_goADFree_AD_Inactive);

		TsUtil.Activate(m_goADFree_AD_Active, false);
		TsUtil.Activate(m_goADFree_AD_Inactive, false);

		if (m_cMusicItemData == null)
		{
			return;
		}

		UserMusicTable cUserMusicTable = SGT.Table.GetTable<UserMusicTable>();
		if (cUserMusicTable == null)
		{
			return;
		}

		UserMusicData cUserMusicData = cUserMusicTable.GetUserMusicData(m_cMusicItemData.m_iMusicIndex);
		if (cUserMusicData == null)
		{
			return;
		}

		if (TsUtil.IsExpiration(cUserMusicData.strExpirationTime) == false)
		{
			TsUtil.Activate(m_goADFree_AD_Inactive, true);
		}
		else
		{
			TsUtil.Activate(m_goADFree_AD_Active, true);
		}
	}
	#endregion

	#region UI Event
    /// <summary>
    /// Works as a manual radio group: exactly one of the four toggles is set on. BASIC clears all
    /// tooltips, and each other difficulty runs its CheckTooltip_* method.
    /// </summary>
    private void OnEvent_Select_Basic()
    {
        TweenDifficultyButton(m_toggleBasic.gameObject, 1.1f);

        m_eDifficult			= eDifficulty.BASIC;
        m_toggleBasic.value		= true;
        m_togglePro.value		= false;
        m_toggleLegend.value	= false;
        m_toggleExtra.value		= false;

        InitTooltip();
    }

    private void OnEvent_Select_Pro()
    {
        TweenDifficultyButton(m_togglePro.gameObject, 1.1f);

        m_eDifficult			= eDifficulty.PRO;
        m_toggleBasic.value		= false;
        m_togglePro.value		= true;
        m_toggleLegend.value	= false;
        m_toggleExtra.value		= false;

        CheckTooltip_Pro();
    }

    private void OnEvent_Select_Legend()
    {
        TweenDifficultyButton(m_toggleLegend.gameObject, 1.1f);

        m_eDifficult			= eDifficulty.LEGEND;
        m_toggleBasic.value		= false;
        m_togglePro.value		= false;
        m_toggleLegend.value	= true;
        m_toggleExtra.value		= false;

        CheckTooltip_Legend();
    }

    private void OnEvent_Select_Extra()
    {
        TweenDifficultyButton(m_toggleExtra.gameObject, 1.1f);

        m_eDifficult			= eDifficulty.EXTRA;
        m_toggleBasic.value		= false;
        m_togglePro.value		= false;
        m_toggleLegend.value	= false;
        m_toggleExtra.value		= true;

        CheckTooltip_Extra();
    }

    /// <summary>
    /// Shows the lock object and hides the toggle together, so a locked difficulty cannot be
    /// selected.
    /// </summary>
    private void ActivateLock_Pro(bool _bActive)
    {
        TsUtil.Activate(m_goProLock, _bActive);
        TsUtil.Activate(m_togglePro.gameObject, !_bActive);
    }

    private void ActivateLock_Legend(bool _bActive)
    {
        TsUtil.Activate(m_goLegendLock, _bActive);
        TsUtil.Activate(m_toggleLegend.gameObject, !_bActive);
    }

    private void ActivateLock_Extra(bool _bActive)
    {
        TsUtil.Activate(m_goExtraLock, _bActive);
        TsUtil.Activate(m_toggleExtra.gameObject, !_bActive);
    }

    /// <summary>
    /// Extra markers have three states: both hidden when the song has no extra chart, "InActive"
    /// when it has one the user does not own, and "Active" when it is owned.
    /// </summary>
    private void SetExtra(TsMusicItemData _cMusicItemData)
    {
        Debug.Assert(null != m_goExtra_Active);
        Debug.Assert(null != m_goExtra_InActive);

        TsUtil.Activate(m_goExtra_Active, false);
        TsUtil.Activate(m_goExtra_InActive, false);

        if (_cMusicItemData.bIsExtra == false)
        {
            return;
        }

        if (_cMusicItemData.bIsHaveExtra == false)
        {
            TsUtil.Activate(m_goExtra_InActive, true);
        }
        else
        {
            TsUtil.Activate(m_goExtra_Active, true);
        }
    }

    private void ActiveNoticeNormal()
    {
		TsUtil.Activate(m_goNotice_Normal, true);
		TsUtil.Activate(m_goNotice_Locked, false);
    }

    private void ActiveNoticeLocked()
    {
		TsUtil.Activate(m_goNotice_Normal, false);
		TsUtil.Activate(m_goNotice_Locked, true);
	}

	/// <summary>
	/// Shows the normal notice for _fDelay seconds. OnDisable stops it by name, so it has to be
	/// started with the string form of StartCoroutine.
	/// </summary>
	private IEnumerator DoNotice(float _fDelay)
	{
		ActivateNotice(true);

		yield return new WaitForSeconds(_fDelay);

		ActivateNotice(false);
	}

	private void ActivateNotice(bool _bActive)
	{
		TsUtil.Activate(m_goNotice_Normal, _bActive);
	}

	/// <summary>
	/// Buys with GP by requesting purchase type Infinite. The waiting indicator turned on here is
	/// turned off by OnRecv_BuyGP or OnError_BuyGP.
	/// </summary>
	private void ReqRegMusic_BuyGP(int _iMusicIndex)
	{
		SGT.UIMain.ActivateWaiting(true);
		SGT.API.ReqBuyMusic(eBuyType.Single, _iMusicIndex, ePurchaseType.Infinite, OnRecv_BuyGP, OnError_BuyGP, true);
	}

	/// <summary>
	/// The user music, goods and new-status tables are updated before the event and Refresh, so
	/// that SetButton reads the new purchase type and shows the play button instead of the buy
	/// button.
	/// </summary>
	private void OnRecv_BuyGP(user.buyMusicReturn data)
	{
		SGT.UIMain.ActivateWaiting(false);

		OnAddUserMusic_GP(data);
		OnUpdateUserGoods(data);
		OnCheckNewStatus(data);

		if (OnClickNewMusicEvent != null)
		{
			OnClickNewMusicEvent();
		}

        UploadInfoIfHasRenewal();

        Refresh();

        LogPurchase(m_cMusicItemData);

        string strMessage = TsUtil.GetSystemString(eSystemStringType.Store_Purchase_Complete);
        SGT.UIOutGame.OpenPopup(TsUIOutGamePopupManager.eOutGamePopup.Ok, strMessage, () =>
        {
        }, null, null);
	}

	private void OnError_BuyGP(common.errorRetCode _errorRetCode, bool _bUseOpenPopup)
	{
		SGT.UIMain.ActivateWaiting(false);

		SGT.UIMain.OnErrorCommon(_errorRetCode, _bUseOpenPopup);
	}

	/// <summary>
	/// Buys with CP by requesting purchase type Purchased, unlike the GP path, which requests
	/// Infinite.
	/// </summary>
	private void ReqRegMusic_BuyCP(int _iMusicIndex)
	{
		SGT.UIMain.ActivateWaiting(true);
		SGT.API.ReqBuyMusic(eBuyType.Single, _iMusicIndex, ePurchaseType.Purchased, OnRecv_BuyCP, OnError_BuyCP, true);
	}

	private void OnRecv_BuyCP(user.buyMusicReturn data)
	{
		SGT.UIMain.ActivateWaiting(false);

		OnAddUserMusic_CP(data);
		OnUpdateUserGoods(data);
		OnCheckNewStatus(data);

		if (OnClickNewMusicEvent != null)
		{
			OnClickNewMusicEvent();
		}

        UploadInfoIfHasRenewal();

        Refresh();

        LogPurchase(m_cMusicItemData);

        string strMessage = TsUtil.GetSystemString(eSystemStringType.Store_Purchase_Complete);
        SGT.UIOutGame.OpenPopup(TsUIOutGamePopupManager.eOutGamePopup.Ok, strMessage, () =>
        {
        }, null, null);
	}

	void OnError_BuyCP(common.errorRetCode _errorRetCode, bool _bUseOpenPopup)
	{
        // Error code 11 gets its own popup whose confirm button opens the CP store tab and cancels
        // this popup. Every other code goes to the common error handler, and the waiting indicator
        // is cleared in both cases.
        if (_errorRetCode.Code == 11)
        {
            SGT.UIOutGame.OpenPopup(TsUIOutGamePopupManager.eOutGamePopup.CancelPurchase, _errorRetCode.Errmsg, () =>
            {
                SGT.UIOutGame.OpenStore(TsUIOutGameStoreManager2.eMenu.CP);
                OnUIEventCancel();

            }, () =>
            {
            }, null);
        }
        else
        {
            SGT.UIMain.OnErrorCommon(_errorRetCode, _bUseOpenPopup);
        }

        SGT.UIMain.ActivateWaiting(false);
	}

    //================================================================================
    // IAP 구입 처리
    //================================================================================
    private void ReqCheckBuyProduct(string _strProductID)
	{
		// The ownership check runs before any store purchase. The product ID passed in is
		// m_iProductID, while the store purchase later uses m_strIAPID.
		SGT.UIMain.ActivateWaiting(true);
        SGT.API.ReqCheckBuyProduct(_strProductID, OnRecv_CheckBuyProduct, OnError_CheckBuyProduct, true);
	}

    /// <summary>
    /// Is_owner 0 starts a store purchase. Any other value means the item is already owned, and
    /// both buttons of the popup register the song locally without buying again.
    /// </summary>
    private void OnRecv_CheckBuyProduct(user.checkBuyProductReturn data)
    {
		SGT.UIMain.ActivateWaiting(false);

        if (data.Data.Is_owner == 0)
        {
			PurchaseMusic(m_cMusicItemData.m_strIAPID);
		}
        else
        {
            string strMessage    = TsUtil.GetSystemString(eSystemStringType.Store_Already_Purchased_Items);
            SGT.UIOutGame.OpenPopup(TsUIOutGamePopupManager.eOutGamePopup.Ok, strMessage, OnPurhased_Local, OnPurhased_Local, null);
		}
    }

    private void OnError_CheckBuyProduct(common.errorRetCode _errorRetCode, bool _bUseOpenPopup)
    {
		SGT.UIMain.ActivateWaiting(false);

        SGT.UIMain.OnErrorCommon(_errorRetCode, _bUseOpenPopup);
    }

    private void PurchaseMusic(string _strStoreInAppId)
    {
        SGT.UIMain.ActivateWaiting(true);
        // The waiting indicator stays on until OnIAPResult. The current music item is passed along
        // with the store ID.
        TsMonoSingleton<TsPPIAPManager>.Instance.PurchaseMusic(_strStoreInAppId, new EventHandlerPurchaseMusic(OnIAPResult), m_cMusicItemData);
	}

    /// <summary>
    /// Only EffectuateSucceeded counts as success and registers the song. Any other result shows
    /// the failure popup and leaves ownership unchanged.
    /// </summary>
    private void OnIAPResult(TsPurchaseResult resultStatus, string productId)
    {
        SGT.UIMain.ActivateWaiting(false);

        Debug.LogFormat("#iap IAP Result: productId({0}), resultStatus({1}) ", productId, resultStatus);


        if (resultStatus == TsPurchaseResult.EffectuateSucceeded)
        {
            string strMessage    = TsUtil.GetSystemString(eSystemStringType.Store_Purchase_Complete);
            SGT.UIOutGame.OpenPopup(TsUIOutGamePopupManager.eOutGamePopup.Ok, strMessage, () =>
            {
            }, null, null);

            OnPurhased();
        }
        else
        {
            string strMessage    = TsUtil.GetSystemString(eSystemStringType.Store_Purchase_Failed);
            SGT.UIOutGame.OpenPopup(TsUIOutGamePopupManager.eOutGamePopup.Ok, strMessage, () =>
            {
            }, null, null);
        }
    }

    /// <summary>
    /// Registers ownership from the server's stored purchase reply, then redraws. If the user table
    /// is missing, neither step happens.
    /// </summary>
    private void OnPurhased()
    {
        UserMusicTable cUserMusicTable = SGT.Table.GetTable<UserMusicTable>();
        if (cUserMusicTable != null)
        {
            cUserMusicTable.RegMusicForIAP(SGT.API.UserPurchaseReturn);

            Refresh();
        }
    }

    /// <summary>
    /// Used when the server reports the product as already owned. It registers the current song by
    /// index and redraws.
    /// </summary>
    private void OnPurhased_Local()
    {
        if (m_cMusicItemData == null)
        {
            return;
        }

        UserMusicTable cUserMusicTable = SGT.Table.GetTable<UserMusicTable>();
        if (cUserMusicTable != null)
        {
            cUserMusicTable.RegMusicForIAP(m_cMusicItemData.m_iMusicIndex);

            Refresh();
        }
    }

	/// <summary>
	/// Sets the flag and restarts a 0.2-second timer that clears it. CancelInvoke keeps only one
	/// timer pending, so rapid calls extend the lock.
	/// </summary>
	private void PreventDoubleClick()
	{
		EnablePreventDoubleClick();

		CancelInvoke("DisablePreventDoubleClick");
		Invoke("DisablePreventDoubleClick", 0.2f);
	}

	private void EnablePreventDoubleClick()
	{
		m_bPreventDoubleClick	= true;
	}

	private void DisablePreventDoubleClick()
	{
		m_bPreventDoubleClick	= false;
	}

	/// <summary>
	/// Shows the GP cost as a negative number; for example, a cost of 50 displays as "[b]-50[/b]".
	/// </summary>
	private void SetSubtractGP(UILabel _labelSubGP)
	{
		_labelSubGP.text	= string.Format("[b]-{0}[/b]", SGT.Table.DefaultSetting.GetSubtractGP());
	}

	#endregion

	#region Server Logic
	private void ReqMain()
	{
		SGT.API.ReqMain(OnRecv_Main, OnError_Main, false);
	}

	/// <summary>
	/// The reply argument is not read. LoadTableForServer_Main takes the data from
	/// SGT.API.MainReturn.
	/// </summary>
	private void OnRecv_Main(main.mainReturn data)
	{
		LoadTableForServer_Main();
	}

	private void OnError_Main(common.errorRetCode _errorRetCode, bool _bUseOpenPopup)
	{
	}

	/// <summary>
	/// Loads the album info, album, music info and music tables in that order from the stored main
	/// reply. A table that fails to load only logs a warning, and the rest are still loaded.
	/// </summary>
	private void LoadTableForServer_Main()
	{
		main.mainReturn cRecvData	= SGT.API.MainReturn;
		if (cRecvData == null)
		{
			Debug.LogWarning("[Single.API.MainReturn] is null");
			return;
		}

		// AlbumInfo
		AlbumInfoTable cAlbumInfoTable	= SGT.Table.GetTable<AlbumInfoTable>();
		if (false == cAlbumInfoTable.LoadServerData(cRecvData.Data.GameInfo.Album_language))
		{
			Debug.LogWarning("[AlbumInfoTable] Load Fail.");
		}

		// Album
		AlbumTable cAlbumTable	= SGT.Table.GetTable<AlbumTable>();
		if (false == cAlbumTable.LoadServerData(cRecvData.Data.GameInfo.Album_list))
		{
			Debug.LogWarning("[AlbumTable] Load Fail.");
		}

		// MusicInfo
		MusicInfoTable cMusicInfoTable	= SGT.Table.GetTable<MusicInfoTable>();
		if (false == cMusicInfoTable.LoadServerData(cRecvData.Data.GameInfo.Music_language))
		{
			Debug.LogWarning("[MusicInfoTable] Load Fail.");
		}

		// Music
		MusicTable cMusicTable	= SGT.Table.GetTable<MusicTable>();
		if (false == cMusicTable.LoadServerData(cRecvData.Data.GameInfo.Music_list))
		{
			Debug.LogWarning("[MusicTable] Load Fail.");
		}
	}
	#endregion

	#region UI Event
	/// <summary>
	/// The toggle state argument is not read, so every change event selects this difficulty.
	/// </summary>
	public void OnUIEvent_Select_Basic(bool _bActive)
	{
		SetDifficult(eDifficulty.BASIC);
	}


	public void OnUIEvent_Select_Pro(bool _bActive)
	{
		SetDifficult(eDifficulty.PRO);
	}


	public void OnUIEvent_Select_Legend(bool _bActive)
	{
		SetDifficult(eDifficulty.LEGEND);
	}


	public void OnUIEvent_Select_Extra(bool _bActive)
	{
		SetDifficult(eDifficulty.EXTRA);
	}
	

	/// <summary>
	/// The whole-step button uses the larger 1.5 bounce, and the fine-step buttons below use 1.1.
	/// </summary>
	public void OnUIEvent_IncreaseNoteSpeed()
	{
		TweenNoteSpeedButton(1.5f);
		IncreaseNoteSpeed();
	}

	public void OnUIEvent_AddNoteSpeed()
	{
		TweenNoteSpeedButton(1.1f);
		AddNoteSpeed();
	}

	public void OnUIEvent_SubtractNoteSpeed()
	{
		TweenNoteSpeedButton(1.1f);
		SubtractNoteSpeed();
	}

	/// <summary>
	/// The guard is set before playing, and OnEventPlay clears it at its end.
	/// </summary>
	public void OnUIEventPlay()
	{
		if (m_bPreventDoubleClick == true)
		{
            return;
		}

		m_bPreventDoubleClick	= true;

		OnEventPlay();
	}

	/// <summary>
	/// Spends one credit first. The useCreditReturn reply runs OnEventPlay and clears the guard,
	/// while a failed request clears the guard without playing.
	/// </summary>
	public void OnUIEventPlay_UseCredit()
	{
		if (m_bPreventDoubleClick == true)
		{
			return;
		}

		m_bPreventDoubleClick	= true;

		int iUseCredit	= 1;
		ReqUseCredit(iUseCredit, OnEventPlay);
	}

	/// <summary>
	/// Stops the preview and marks the main BGM as not to be restored. Before m_onOK runs, it
	/// copies the chosen difficulty into the item and picks the challenge mission, so the callback
	/// sees both. It then starts the music, records the play for the ad-skip count, and releases
	/// the guard.
	/// </summary>
	private void OnEventPlay()
	{
		if (TsMonoSingleton<SoundManagerSGT>.Exists)
		{
			SGT.Sound.StopPreListening();
		}

		m_bIgnorePlayMainBGM	= true;

		if (m_onOK != null)
		{
			m_cMusicItemData.m_eDifficulty	= m_eDifficult;
			ComputeUseChallengeMission(ref m_cMusicItemData);
			m_onOK();
		}

		OnEventPlayMusic();

		SGT.Data.Save_AddPlayTimeAfterInstall();

		m_bPreventDoubleClick	= false;
	}

	/// <summary>
	/// Nothing starts when the item is missing or its title is empty, so a blank item never reaches
	/// the game.
	/// </summary>
	private void OnEventPlayMusic()
	{
		if (m_cMusicItemData == null
			|| string.IsNullOrEmpty(m_cMusicItemData.m_strTitle) == true)
		{
			return;
		}

		SGT.Global.MusicItemData = m_cMusicItemData;
		SGT.UIOutGame.OnEventPlayMusic(SGT.Global.MusicItemData);
	}

    /// <summary>
    /// Clears the challenge globals, then sets the flag from the challenge toggle. It first picks a
    /// random mission for this song and difficulty; if none is found, it uses a default mission at
    /// least at the song's level, for example m_iDifficulty_2 = 8 for PRO. When still nothing is
    /// found, the flag is turned off, so the flag is only on while a mission is set.
    /// </summary>
    private void ComputeUseChallengeMission(ref TsMusicItemData _cMusicItemData)
	{
		DefaultSettingTable cDefaultSettingTable = SGT.Table.GetTable<DefaultSettingTable>();
		bool bUseChallengeMission	= TsUtil.RandomTrue(cDefaultSettingTable.GetChallengeMissionRate());

		SGT.Global.UseChallengeMission		= false;
		SGT.Global.ChallengeMission			= null;

		if (_cMusicItemData == null)
		{
			return;
		}

		SGT.Global.UseChallengeMission = bUseChallengeMission;
		SGT.Global.UseChallengeMission = SGT.Global.UseChallenge;

		if (SGT.Global.UseChallengeMission == false)
		{
			return;
		}

		ChallengeMissionListTable cChallengeMissionListTable = SGT.Table.GetTable<ChallengeMissionListTable>();
		if (SGT.Global.UseChallengeMission == true && cChallengeMissionListTable != null)
		{
			SGT.Global.ChallengeMission	= cChallengeMissionListTable.GetRandomChallengeMissionData(_cMusicItemData.m_eDifficulty, _cMusicItemData.m_iMusicIndex);
		}
			
		if (SGT.Global.ChallengeMission == null
			&& cChallengeMissionListTable != null)
		{
            int iUsableMinLevel = 1;
			switch (_cMusicItemData.m_eDifficulty)
			{
                case eDifficulty.BASIC:
                    iUsableMinLevel = _cMusicItemData.m_iDifficulty_1;
                    break;
                case eDifficulty.PRO:
                    iUsableMinLevel = _cMusicItemData.m_iDifficulty_2;
                    break;
                case eDifficulty.LEGEND:
                    iUsableMinLevel = _cMusicItemData.m_iDifficulty_3;
                    break;
                case eDifficulty.EXTRA:
                    iUsableMinLevel = _cMusicItemData.m_iDifficulty_4;
                    break;
			}

			SGT.Global.ChallengeMission	= cChallengeMissionListTable.GetRandomChallengeMissionData_Default(_cMusicItemData.m_eDifficulty, 
                                                                                                                iUsableMinLevel, _cMusicItemData.m_iMusicIndex);
		}

		if (SGT.Global.ChallengeMission == null)
		{
			SGT.Global.UseChallengeMission = false;
		}
	}

    /// <summary>
    /// Equal amounts are allowed; for example, 50 GP against a cost of 50 returns true.
    /// </summary>
    private bool IsPossibleSubGPPlay(int _iSubtractGP)
    {
        int iGP = SGT.Table.UserInfo.GetUserGP();

        if (iGP < _iSubtractGP)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// The balance is checked locally before any request. A shortfall shows the lack-of-GP popup,
    /// which also releases the guard.
    /// </summary>
    private void OnEventSubGPPlay()
	{
		int iSubtractGP		= SGT.Table.DefaultSetting.GetSubtractGP();

        if (IsPossibleSubGPPlay(iSubtractGP) == false)
        {
            OnLackGP();

            return;
		}

		ReqSubtractUserGP(iSubtractGP, OnEventPlay);
	}

	/// <summary>
	/// Chains two server calls: first GP is subtracted, then its reply uses one credit, and that
	/// reply plays. Each step stores its continuation in its own field.
	/// </summary>
	private void OnEventSubGPPlay_UseCredit()
	{
		int iSubtractGP		= SGT.Table.DefaultSetting.GetSubtractGP();

		if (IsPossibleSubGPPlay(iSubtractGP) == false)
		{
			OnLackGP();

			return;
		}

		ReqSubtractUserGP(iSubtractGP, OnEventSubGPPlay_UseCredit_AfterSubGP);
	}

	private void OnEventSubGPPlay_UseCredit_AfterSubGP()
	{
		int iUseCredit	= 1;
		ReqUseCredit(iUseCredit, OnEventPlay);
	}

	/// <summary>
	/// While the song's expiration time has not passed, it plays at once; after that, it goes
	/// through the ad path. A missing item or record does nothing.
	/// </summary>
	private void OnEvent1DayFree()
	{
		if (m_cMusicItemData == null)
		{
			return;
		}

		UserMusicTable cUserMusicTable = SGT.Table.GetTable<UserMusicTable>();
		if (cUserMusicTable == null)
		{
			return;
		}

		UserMusicData cUserMusicData = cUserMusicTable.GetUserMusicData(m_cMusicItemData.m_iMusicIndex);
		if (cUserMusicData == null)
		{
			return;
		}

		if (TsUtil.IsExpiration(cUserMusicData.strExpirationTime) == false)
		{
			OnEventPlay();
		}
		else
		{
			OnRequestAD();
		}
	}

	/// <summary>
	/// Plays without an ad while the install play count is below the ad-skip count, when the
	/// ad-rate roll fails, or when there is no network. For example, with a skip count of 3 and a
	/// play count of 2, it plays at once.
	/// </summary>
	private void OnEventFreePlay()
	{
		if (m_cMusicItemData == null)
		{
			return;
		}

		UserMusicTable cUserMusicTable = SGT.Table.GetTable<UserMusicTable>();
		if (cUserMusicTable == null)
		{
			return;
		}

		UserMusicData cUserMusicData = cUserMusicTable.GetUserMusicData(m_cMusicItemData.m_iMusicIndex);
		if (cUserMusicData == null)
		{
			return;
		}

		DefaultSettingTable cDefaultSettingTable = SGT.Table.GetTable<DefaultSettingTable>();
		bool bAdCall	= TsUtil.RandomTrue(cDefaultSettingTable.GetADRate());

		if (SGT.Data.Load_PlayTimeAfterInstall() < cDefaultSettingTable.GetADSkipCount() || bAdCall == false)
		{
			OnEventPlay();
		}
        else if (TsUtil.GetInternetReachability() == NetworkReachability.NotReachable)
        {
            OnEventPlay();
		}
		else
		{
			OnRequestAD();
		}
	}

	/// <summary>
	/// Stops the preview and shows the waiting indicator, then schedules DelayedRequestAD one
	/// second later. CancelInvoke keeps repeated taps from queuing several calls.
	/// </summary>
	private void OnRequestAD()
	{
		if (TsMonoSingleton<SoundManagerSGT>.Exists)
		{
			SGT.Sound.StopPreListening();
		}

		SGT.UIMain.ActivateWaiting(true);
		CancelInvoke("DelayedRequestAD");
		Invoke("DelayedRequestAD", 1.0f);
	}

	private void DelayedRequestAD()
	{
    }

	/// <summary>
	/// If no ad is available, the song's expiration is renewed and it plays anyway.
	/// </summary>
	private void OnAdRequestCallback(bool isAvailable)
	{
        if( isAvailable == true )
        {
            OnPlayAD();
        }
        else
        {
            OnRenewalExpirationTime();
        }
	}

	/// <summary>
	/// With no network, it renews the expiration and plays. In every case the play guard is
	/// released here.
	/// </summary>
	private void OnPlayAD()
	{
        if (TsUtil.GetInternetReachability() == NetworkReachability.NotReachable)
        {
            OnRenewalExpirationTime();
        }
        else
        {
			Debug.Log("TsUIOutGamePopupManager_SelectMusic-OnPlayAD()");
        }
		
		m_bPreventDoubleClick	= false;
	}

	private void OnAdNotAvailable()
	{
		SGT.UIMain.OpenPopup(eSystemStringType.Common_CancelDownload_with_AdNotAvailable, OnEvent_Close);
	}

	private void OnUserCanceled()
	{
		SGT.UIMain.OpenPopup(eSystemStringType.Common_Cancel_Play_with_UserCanceled, OnEvent_Close);
	}

	private void OnUserCompleted()
	{
	}

	private void OnEvent_Close()
	{

	}

	/// <summary>
	/// Renews the play window for the current song, then plays. With no item, nothing happens.
	/// </summary>
	private void OnRenewalExpirationTime()
	{
		if (m_cMusicItemData == null)
		{
			return;
		}

		SGT.Data.RenewalExpirationTime(m_cMusicItemData.m_iMusicIndex);
		OnEventPlay();
	}

    /// <summary>
    /// Pays GP for this play. OnEventSubGPPlay or the deduction reply releases the guard.
    /// </summary>
    public void OnUIEventPlaySubGP()
    {
        if (m_bPreventDoubleClick == true)
        {
            return;
        }

        m_bPreventDoubleClick = true;

        OnEventSubGPPlay();
    }

    public void OnUIEventPlaySubGP_UseCredit()
    {
        if (m_bPreventDoubleClick == true)
        {
            return;
        }

        m_bPreventDoubleClick = true;

        OnEventSubGPPlay_UseCredit();
    }

    /// <summary>
    /// Goes through OnEventFreePlay, which decides whether an ad is shown first.
    /// </summary>
    public void OnUIEventPlayAD()
	{
		if (m_bPreventDoubleClick == true)
		{
			return;
		}

		m_bPreventDoubleClick	= true;

		OnEventFreePlay();
	}


    /// <summary>
    /// The credit is spent before the ad decision, and then the useCreditReturn reply runs
    /// OnEventFreePlay.
    /// </summary>
    public void OnUIEventPlayAD_UseCredit()
    {
		if (m_bPreventDoubleClick == true)
		{
			return;
		}

		m_bPreventDoubleClick	= true;

		int iUseCredit	= 1;
		ReqUseCredit(iUseCredit, OnEventFreePlay);
    }

    /// <summary>
    /// Uses the global double-click guard. The purchase request is sent only from the confirmation
    /// popup's OK button.
    /// </summary>
    public void OnUIEventBuyGP()
	{
		if (SGT.Global.bPreventDoubleClick == true)
		{
			return;
		}

		SGT.Global.PreventDoubleClick();

		SGT.UIOutGame.OpenPopup(TsUIOutGamePopupManager.eOutGamePopup.OkCancel, eSystemStringType.Store_5000025, OnEventBuyGP);
	}

	private void OnEventBuyGP()
	{
		ReqRegMusic_BuyGP(m_cMusicItemData.m_iMusicIndex);
	}

	public void OnUIEventBuyCP()
	{
		if (SGT.Global.bPreventDoubleClick == true)
		{
			return;
		}

		SGT.Global.PreventDoubleClick();

		SGT.UIOutGame.OpenPopup(TsUIOutGamePopupManager.eOutGamePopup.OkCancel, eSystemStringType.Store_5000025, OnEventBuyCP);
	}

	void OnEventBuyCP()
	{
		ReqRegMusic_BuyCP(m_cMusicItemData.m_iMusicIndex);
	}

    public void OnUIEventBuyIAP()
    {
        if (SGT.Global.bPreventDoubleClick == true)
        {
            return;
        }

        SGT.Global.PreventDoubleClick();

        SGT.UIOutGame.OpenPopup(TsUIOutGamePopupManager.eOutGamePopup.OkCancel, eSystemStringType.Store_5000025, OnEventBuyIAP);
	}

	/// <summary>
	/// Checks ownership of m_iProductID on the server before any store purchase begins.
	/// </summary>
	void OnEventBuyIAP()
	{
        ReqCheckBuyProduct(m_cMusicItemData.m_iProductID.ToString());
	}

	/// <summary>
	/// The update button and the AD update button both lead to the same download flow.
	/// </summary>
	public void OnUIEventUpdate()
	{
		if (SGT.Global.bPreventDoubleClick == true)
		{
			return;
		}

		SGT.Global.PreventDoubleClick();

		OnEventUpdate();
	}

	public void OnUIEventUpdate_AD()
	{
		if (SGT.Global.bPreventDoubleClick == true)
		{
			return;
		}

		SGT.Global.PreventDoubleClick();

		OnEventUpdate();
	}

	/// <summary>
	/// A locked difficulty only swaps the notice to its locked version. The lock handlers for PRO,
	/// LEGEND and EXTRA behave the same way.
	/// </summary>
	public void OnUIEventProLocked()
	{
		ActiveNoticeLocked();
	}

	public void OnUIEventLegendLocked()
	{
		ActiveNoticeLocked();
	}

	public void OnUIEventExtraLocked()
	{
		ActiveNoticeLocked();
	}

	public void OnUIEventRanking()
	{
		if (SGT.Global.bPreventDoubleClick == true)
		{
			return;
		}

		SGT.Global.PreventDoubleClick();

		// m_eDifficult is cast to eRankingType by numeric value, so the two enums' values have to
		// line up.
		SGT.UIOutGame.OpenPopup(TsUIOutGamePopupManager.eOutGamePopup.Ranking, ref m_cMusicItemData, (eRankingType)m_eDifficult, () =>
		{
		}, null, null);
	}

	/// <summary>
	/// The choice is saved globally and persisted every time. The button bounces only when the
	/// toggle is switched on.
	/// </summary>
	public void OnUIEventToggleMirror(bool _bActive)
	{
		OnSetUseMirror(_bActive);

		if (_bActive == true)
		{
			TweenDifficultyButton(m_toggleMirror.gameObject, 1.1f);
		}
	}

	public void OnUIEventToggleChallenge(bool _bActive)
	{
		OnSetUseChallenge(_bActive);

		if (_bActive == true)
		{
			TweenDifficultyButton(m_toggleChallenge.gameObject, 1.1f);
		}
	}

	public void OnUIEventToggleCredit(bool _bActive)
	{
		OnSetUseCredit(_bActive);

		if (_bActive == true)
		{
			TweenDifficultyButton(m_toggleCredit.gameObject, 1.1f);
		}
	}

	/// <summary>
	/// Without network, it shows a message and does not open the download popup.
	/// </summary>
	void OnEventUpdate()
	{
        if (TsUtil.GetInternetReachability() == NetworkReachability.NotReachable)
        {
            string strMessage = TsUtil.GetSystemString(eSystemStringType.Network_Check_Network_Common);
            SGT.UIMain.OpenPopup(strMessage, OnEvent_Close);
        }
        else
        {
		    OnEventUpdate(OnComplete_Update, OnCancel_Update);
        }
    }

	/// <summary>
	/// Stops the preview before the download popup opens. OnComplete_Update and OnCancel_Update
	/// both restart it.
	/// </summary>
	void OnEventUpdate(System.Action _onOK, System.Action _onCancel)
	{
		if(TsMonoSingleton<SoundManagerSGT>.Exists)
		{
			SGT.Sound.StopPreListening();
		}

		SGT.UIOutGame.OpenPopup(TsUIOutGamePopupManager.eOutGamePopup.StoreMusic_Download, ref m_cMusicItemData, _onOK, _onCancel);
	}

	/// <summary>
	/// The old local bundle is unloaded before the song is marked as downloaded and new, and
	/// CheckNeedUpdate runs after m_bHasMusicFile is set, so Refresh sees the updated state. The
	/// preview restarts last.
	/// </summary>
	void OnComplete_Update()
	{
		if (m_cMusicItemData == null)
		{
			return;
		}

		TsUtil.UnloadLocalAssetBundle(ref m_cMusicItemData);

		MusicTable cMusicTable = SGT.Table.GetTable<MusicTable>();
		cMusicTable.ActivateMySongNewStatus(m_cMusicItemData.m_iMusicIndex, true);
		m_cMusicItemData.m_bMySongNewStatus		= true;

		UserMusicTable cUserMusicTable = SGT.Table.GetTable<UserMusicTable>();
		cUserMusicTable.RemarkDownloadIndex(m_cMusicItemData.m_iMusicIndex);
		m_cMusicItemData.m_bHasMusicFile		= true;
		m_cMusicItemData.CheckNeedUpdate();

		SGT.Global.MusicItemData	= m_cMusicItemData;

		Refresh();

		if (TsMonoSingleton<SoundManagerSGT>.Exists)
		{
			SGT.Sound.PlayPreListening(m_cMusicItemData, true);
		}
	}

	void OnCancel_Update()
	{
		if (TsMonoSingleton<SoundManagerSGT>.Exists)
		{
			SGT.Sound.PlayPreListening(m_cMusicItemData, true);
		}
	}

	/// <summary>
	/// Stops the preview and blocks the BGM restore. It resets the album to its original size,
	/// tweens it to m_iTweenAlbumSize over 0.2 seconds, and then after 0.5 seconds hands the chosen
	/// difficulty to m_onOK.
	/// </summary>
	private IEnumerator TweenPlay()
	{
		if (TsMonoSingleton<SoundManagerSGT>.Exists)
		{
			SGT.Sound.StopPreListening();
		}

		m_bIgnorePlayMainBGM	= true;
		m_textureAlbum.width		= m_iOriginalAlbumSize;
		m_textureAlbum.height		= m_iOriginalAlbumSize;
		TweenWidth.Begin(m_textureAlbum, 0.2f, m_iTweenAlbumSize);
		TweenHeight.Begin(m_textureAlbum, 0.2f, m_iTweenAlbumSize);

		yield return new WaitForSeconds(0.5f);

		if (m_onOK != null)
		{
			m_cMusicItemData.m_eDifficulty	= m_eDifficult;
			m_onOK();
		}
	}
	#endregion

	#region Util - New Renew Logic
	/// <summary>
	/// Every song in the reply's Music map is recorded as bought with GP. A reply without Data or
	/// Music leaves the table unchanged.
	/// </summary>
	private void OnAddUserMusic_GP(user.buyMusicReturn _buyMusicReturn)
	{
		// UserMusic
		if (_buyMusicReturn.Data == null)
		{
			return;
		}

		if (_buyMusicReturn.Data.Music == null)
		{
			return;
		}

		UserMusicTable cUserMusicTable	= SGT.Table.GetTable<UserMusicTable>();

		foreach (KeyValuePair< int, user.musicData > data in _buyMusicReturn.Data.Music)
		{
			cUserMusicTable.BuyMusicForGP(data.Value.Music_idx);
		}
	}

	/// <summary>
	/// Same as the GP variant, but records each returned song as bought with CP.
	/// </summary>
	private void OnAddUserMusic_CP(user.buyMusicReturn _buyMusicReturn)
	{
		// UserMusic
		if (_buyMusicReturn.Data == null)
		{
			return;
		}

		if (_buyMusicReturn.Data.Music == null)
		{
			return;
		}

		UserMusicTable cUserMusicTable	= SGT.Table.GetTable<UserMusicTable>();

		foreach (KeyValuePair< int, user.musicData > data in _buyMusicReturn.Data.Music)
		{
			cUserMusicTable.BuyMusicForCP(data.Value.Music_idx);
		}
	}

	private void OnRefreshUserGP(int _iGP)
	{
		UserInfoTable cUserInfoTable	= SGT.Table.GetTable<UserInfoTable>();
		cUserInfoTable.SetUserGP(_iGP);
	}

	private void OnRefreshUserCP(int _iCP)
	{
		UserInfoTable cUserInfoTable	= SGT.Table.GetTable<UserInfoTable>();
		cUserInfoTable.SetUserCP(_iCP);
	}

	/// <summary>
	/// The user's currencies are updated from the purchase reply. If the user info table is
	/// missing, nothing changes.
	/// </summary>
	private void OnUpdateUserGoods(user.buyMusicReturn _buyMusicReturn)
	{
		UserInfoTable cUserInfoTable	= SGT.Table.GetTable<UserInfoTable>();
		if (cUserInfoTable != null)
		{
            cUserInfoTable.UpdateServerData_BuyMusic(_buyMusicReturn);
		}
	}

	/// <summary>
	/// Flags each returned song as new in the MySong list. A reply without Data or Music flags
	/// nothing.
	/// </summary>
	private void OnCheckNewStatus(user.buyMusicReturn _buyMusicReturn)
	{
		MusicTable cMusicTable	= SGT.Table.GetTable<MusicTable>();

		if (_buyMusicReturn.Data == null)
		{
			return;
		}

		if (_buyMusicReturn.Data.Music == null)
		{
			return;
		}

		UserMusicTable cUserMusicTable	= SGT.Table.GetTable<UserMusicTable>();

		foreach (KeyValuePair< int, user.musicData > data in _buyMusicReturn.Data.Music)
		{
			cMusicTable.ActivateMySongNewStatus(data.Value.Music_idx, true);
		}
	}

	private void UploadInfoIfHasRenewal()
	{
        SGT.Data.UploadInfoIfHasRenewal();
	}
	#endregion

	#region Challenge
	/// <summary>
	/// Skipped when offline, when there is no network, when the table is missing, or when this song
	/// and difficulty are cached and the list was already fetched today. The rank limits 10 and 90
	/// apply only if the settings table is missing. A song with no best score sends 0 for both
	/// limits.
	/// </summary>
	private void CheckChallengeMissionList(int _iMusicIndex, eDifficulty _eDifficulty)
	{
		if (SGT.Global.UseOfflineMode)
		{
			return;
		}

		if (TsUtil.GetInternetReachability() == NetworkReachability.NotReachable)
		{
			return;
		}

		ChallengeMissionListTable cChallengeMissionListTable = SGT.Table.GetTable<ChallengeMissionListTable>();
		if (cChallengeMissionListTable == null)
		{
			return;
		}

		if (cChallengeMissionListTable.ContainsChallengeMissionData(_eDifficulty, _iMusicIndex) == true
			&& EqualsUpdateChallengeMissionListDay() == true)
		{
			return;
		}

		int		iUpRankLimit	= 10;
		int		iDownRankLimit	= 90;

		DefaultSettingTable cDefaultSettingTable = SGT.Table.GetTable<DefaultSettingTable>();
		if (cDefaultSettingTable != null)
		{
			iUpRankLimit	= cDefaultSettingTable.GetChallengeMission_UpRankLimit();
			iDownRankLimit	= cDefaultSettingTable.GetChallengeMission_DownRankLimit();
		}

		UserMusicTable cUserMusicTable = SGT.Table.GetTable<UserMusicTable>();
		if (cUserMusicTable != null)
		{
			if (cUserMusicTable.GetBestScore(_iMusicIndex, _eDifficulty) <= 0)
			{
				iUpRankLimit	= 0;
				iDownRankLimit	= 0;
			}
		}

		ReqChallengeMissionList(_iMusicIndex, _eDifficulty, iUpRankLimit, iDownRankLimit);
	}

	/// <summary>
	/// Compares today's date string with the last saved fetch date. A missing saved date simply
	/// fails to match, so the list is fetched.
	/// </summary>
	private bool EqualsUpdateChallengeMissionListDay()
	{
		string strToday			= TsUtil.GetNowYearMonthDay();
		string strUpdateDay	= SGT.Data.Load_UpdateChallengeMissionListDay();

		return strToday.Equals(strUpdateDay);
	}

	/// <summary>
	/// Called only from the challenge list reply, so a failed request leaves the date unchanged and
	/// the next selection tries again.
	/// </summary>
	private void Save_UpdateChallengeMissionListDay()
	{
		string strToday		= TsUtil.GetNowYearMonthDay();
		SGT.Data.Save_UpdateChallengeMissionListDay(strToday);
	}

    #endregion

    #region MusicRankType
    /// <summary>
    /// Returns null when the rank table is missing. The overload below also returns null when there
    /// is no current item.
    /// </summary>
    private MusicRankData GetMusicRankData(eMusicRankType _eMusicRankType, int _iMusicIndex)
    {
        MusicRankTable cMusicRankTable = SGT.Table.GetTable<MusicRankTable>();
        if (cMusicRankTable == null)
        {
            return null;
        }

        return cMusicRankTable.GetMusicRankData(_eMusicRankType, _iMusicIndex);
    }

    private MusicRankData GetMusicRankData(eMusicRankType _eMusicRankType)
    {
        if (m_cMusicItemData == null)
        {
            return null;
        }

        return GetMusicRankData(_eMusicRankType, m_cMusicItemData.m_iMusicIndex);
    }
	#endregion

	#region Mirror & Challenge & Credit
	/// <summary>
	/// Copies the saved mirror setting onto the toggle. OnSetUseMirror writes changes back.
	/// </summary>
	private void SetMirror()
	{
		Debug.Assert(null != m_toggleMirror);
		m_toggleMirror.value	= SGT.Global.UseMirror;
	}

	private void OnSetUseMirror(bool _bActive)
	{
		SGT.Global.UseMirror	= _bActive;
		SGT.Data.Save_UseMirror(_bActive);

		if (_bActive == true)
		{

		}
	}

	private void SetChallenge()
	{
		Debug.Assert(null != m_toggleChallenge);
		m_toggleChallenge.value	= SGT.Global.UseChallenge;
	}

	/// <summary>
	/// Saves the choice both to the global setting read by ComputeUseChallengeMission and to
	/// persistent data.
	/// </summary>
	private void OnSetUseChallenge(bool _bActive)
	{
		SGT.Global.UseChallenge	= _bActive;
		SGT.Data.Save_UseChallenge(_bActive);

		if (_bActive == true)
		{

		}
	}

	/// <summary>
	/// Online, the toggle is fully opaque, its collider is on, and it shows the saved setting.
	/// Offline, it is dimmed to 0.4 alpha and unchecked, and its BoxCollider is turned off 0.1
	/// seconds later through Invoke.
	/// </summary>
	private void SetCredit()
	{
		Debug.Assert(null != m_toggleCredit);

		if (SGT.Global.UseOfflineMode == false)
		{
			m_spriteCredit_Backgorund.alpha	= 1.0f;

            ActiveCreditCollider();
			m_toggleCredit.value	= SGT.Global.UseCredit;
		}
		else
		{
			m_spriteCredit_Backgorund.alpha	= 0.4f;
			m_toggleCredit.value	= false;

            Invoke("InActiveCreditCollider", 0.1f);
		}
	}

    private void ActiveCreditCollider()
    {
        Debug.Assert(null != m_toggleCredit);
        m_toggleCredit.GetComponent<BoxCollider>().enabled  = true;
    }

    private void InActiveCreditCollider()
    {
        Debug.Assert(null != m_toggleCredit);
        m_toggleCredit.GetComponent<BoxCollider>().enabled  = false;
    }

	/// <summary>
	/// Saves the choice. When credit is turned on, it restarts the tooltip tween and runs it only
	/// if the user holds at least one credit. Refresh_Credit then swaps between the normal and
	/// credit versions of the play buttons.
	/// </summary>
	private void OnSetUseCredit(bool _bActive)
	{
		Debug.Assert(null != m_cTsUITweenPingPongAlpha_Tooltip_UseCredit);

		SGT.Global.UseCredit	= _bActive;
		SGT.Data.Save_UseCredit(_bActive);

		if (_bActive == true)
		{
			m_cTsUITweenPingPongAlpha_Tooltip_UseCredit.InitTweenAlpha();

			if (TsUtil.GetUserCredit() >= 1)
			{
				m_cTsUITweenPingPongAlpha_Tooltip_UseCredit.StartTweenPingPongAlpha();
			}
		}

		Refresh_Credit();
	}

	/// <summary>
	/// Stops the song-select background movie and resumes the movies that LoadAsyncBGA paused. It
	/// does nothing if the video manager does not exist.
	/// </summary>
	private void Close()
	{
		if (TsMonoSingleton<TsVideoManagerSGT>.Exists == true)
		{
			TsMonoSingleton<TsVideoManagerSGT>.Instance.StopMovie(TsVideoManagerSGT.eMovieType.OutGame_MusicSelectBG);
			TsMonoSingleton<TsVideoManagerSGT>.Instance.ResumeMovieAll();
		}
	}
	#endregion

	#region Extra Music
	/// <summary>
	/// Uses the global double-click guard, then opens the extra-pattern release popup.
	/// </summary>
	public void OnUIEventBuyExtra()
	{
		if (SGT.Global.bPreventDoubleClick == true)
		{
			return;
		}

		SGT.Global.PreventDoubleClick();

		Debug.Log("OnUIEventBuyExtra()");
		OnEventBuyExtra();
	}

	void OnEventBuyExtra()
	{
		SGT.UIOutGame.OpenPopup(TsUIOutGamePopupManager.eOutGamePopup.Release_ExtraPattern, ref m_cMusicItemData, OnOK_BuyExtra);
	}

	/// <summary>
	/// After the release popup confirms, it re-reads extra ownership from the user table and
	/// redraws the extra markers.
	/// </summary>
	void OnOK_BuyExtra()
	{
		UserMusicTable cUserMusicTable = SGT.Table.GetTable<UserMusicTable>();
		if (cUserMusicTable != null)
		{
			m_cMusicItemData.bIsHaveExtra = cUserMusicTable.IsHaveExtra(m_cMusicItemData.m_iMusicIndex);
		}

		SetExtra(m_cMusicItemData);
	}
    #endregion

	#region BGA Loading

	public void OnUIEventDownloadBGA()
	{
		if (SGT.Global.bPreventDoubleClick == true)
		{
			return;
		}

		SGT.Global.PreventDoubleClick();

		Debug.Log("OnUIEventDownloadBGA()");
		OnEventDownloadBGA();
	}

	/// <summary>
	/// Goes ahead only with network, a non-empty download list and a known file size greater than
	/// 0. It picks the size of the song's own BGA or the common BGA to match LoadAsyncBGA, and
	/// opens the download popup only if that many bytes of disk space are free.
	/// </summary>
	void OnEventDownloadBGA()
	{
		if (TsUtil.GetInternetReachability() == NetworkReachability.NotReachable)
		{
			string strMessage = TsUtil.GetSystemString(eSystemStringType.Network_Check_Network_Common);
			SGT.UIMain.OpenPopup(strMessage, null);
			return;
		}

		if (CheckPossibleDownloadList_BGA(m_cMusicItemData, ref m_listPossibleDownloadList_BGA) == false)
		{
			return;
		}

		long lTotalCapacity = 0;

		if (m_cMusicItemData.m_bUseMovie == true)
		{
			lTotalCapacity	= TsUtil.GetDownloadFileSize(m_cMusicItemData.m_strMusicName, eAssetBundleType.music, TsMusicAssetType.BGA);
		}
		else
		{
			lTotalCapacity	= TsUtil.GetDownloadFileSize(TsPath.m_strCommonBGAName, eAssetBundleType.bga, TsMusicAssetType.BGA);
		}

		if (lTotalCapacity <= 0)
		{
			return;
		}

		if (SGT.File.IsAvailableDiskMemory_Bytes(lTotalCapacity) == true)
		{
			SGT.UIOutGame.OpenPopup(TsUIOutGamePopupManager.eOutGamePopup.StoreMusic_DownloadAll_BGA, m_listPossibleDownloadList_BGA, OnOK_DownloadBGA, OnCancel_DownloadBGA);
		}
		else
		{
			OnLowDiskCapacity();
		}
	}

	/// <summary>
	/// Hides the download button and restarts LoadAsyncBGA by name, so the newly downloaded file is
	/// found and played.
	/// </summary>
	void OnOK_DownloadBGA()
	{
		ActivateDownloadBGA(false);

		StopCoroutine("LoadAsyncBGA");
		StartCoroutine("LoadAsyncBGA");
	}

	void OnCancel_DownloadBGA()
	{
	}


	/// <summary>
	/// Clears the list, creating it if it is null, then adds the item when its BGA file is missing
	/// or fails the validity check. Returns true only when the item was added, and false for a null
	/// item.
	/// </summary>
	bool CheckPossibleDownloadList_BGA(TsMusicItemData _cMusicItemData, ref List<TsMusicItemData> _listPossibleDownloadList_BGA)
	{
		if (null == _listPossibleDownloadList_BGA)
			_listPossibleDownloadList_BGA	= new List<TsMusicItemData>();

		_listPossibleDownloadList_BGA.Clear();

		if (null == _cMusicItemData)
			return false;

		if (_cMusicItemData.m_bUseMovie == true)
		{
			if (false == SGT.File.ExistsFile(_cMusicItemData.m_strMusicName, eAssetBundleType.music, TsMusicAssetType.BGA) 
				|| false == TsUtil.IsValidDownloadFileByMusicBGA(_cMusicItemData))
			{
				_listPossibleDownloadList_BGA.Add(_cMusicItemData);	// 다운로드 가능한 리스트에 추가.
			}
		}
		else
		{
			if (false == SGT.File.ExistsFile(TsPath.m_strCommonBGAName, eAssetBundleType.bga, TsMusicAssetType.BGA) 
				|| false == TsUtil.IsValidDownloadFileByBGA(_cMusicItemData))
			{
				_listPossibleDownloadList_BGA.Add(_cMusicItemData);	// 다운로드 가능한 리스트에 추가.
			}
		}

		if (null == _listPossibleDownloadList_BGA || 0 >= _listPossibleDownloadList_BGA.Count)
			return false;

		return true;
	}

	/// <summary>
	/// Releases the per-popup play guard as well as showing the low-disk popup.
	/// </summary>
	void OnLowDiskCapacity()
	{
		SGT.UIOutGame.OpenPopup(TsUIOutGamePopupManager.eOutGamePopup.Ok, eSystemStringType.Store_Download_LowDiskCapacity, () => { });
		m_bPreventDoubleClick = false;
	}
    #endregion

    #region Lack GP
    private void OnLackGP()
    {
        SGT.UIOutGame.OpenPopup(TsUIOutGamePopupManager.eOutGamePopup.Ok, eSystemStringType.Store_Lack_GP, () => { });
        m_bPreventDoubleClick = false;
    }
    #endregion

	#region Challenge
	
	void ReqChallengeMissionList(int _iMusicIndex, eDifficulty _eDifficulty, int _iUpLimit, int _iDownLimit)
	{
		// OnRecv here resolves to the challengeMissionListReturn overload by delegate type, so a
		// successful reply records today as the last fetch date.
		SGT.API.ReqChallengeMissionList(_iMusicIndex, _eDifficulty, _iUpLimit, _iDownLimit, OnRecv, SGT.UIMain.OnErrorCommon, false);
	}

	private void OnRecv(user.challengeMissionListReturn data)
	{
		Save_UpdateChallengeMissionListDay();
	}
	#endregion

    #region Use Credit

    /// <summary>
    /// Stores the continuation that the reply will run, and shows the waiting indicator until the
    /// reply arrives.
    /// </summary>
    void ReqUseCredit(int _iUseCredit, System.Action _onPlay)
    {
        m_onPlay_UseCredit = _onPlay;

        SGT.UIMain.ActivateWaiting(true);
        SGT.API.ReqUseCredit(_iUseCredit, OnRecv, OnError, true);

    }

    /// <summary>
    /// Marks the credit as used for the coming in-game session, runs the stored continuation once
    /// and clears it, then releases the play guard.
    /// </summary>
    private void OnRecv(user.useCreditReturn data)
    {
        SGT.UIMain.ActivateWaiting(false);

        SGT.Global.InGameBridge.UseCredit_InGame_Single = true;

        if (m_onPlay_UseCredit != null)
        {
            m_onPlay_UseCredit.Invoke();
            m_onPlay_UseCredit = null;
        }

		m_bPreventDoubleClick = false;
    }

    /// <summary>
    /// Reports the error and releases the play guard. The stored continuation is not run, so no
    /// play starts.
    /// </summary>
    private void OnError(common.errorRetCode _errorRetCode, bool _bUseOpenPopup)
    {
        SGT.UIMain.OnErrorCommon(_errorRetCode, _bUseOpenPopup);

		m_bPreventDoubleClick = false;
    }
	#endregion

	#region Subtract User GP
	/// <summary>
	/// The balance is checked again just before sending. If the check fails, the lack-of-GP popup
	/// appears and the stored continuation is never invoked.
	/// </summary>
	private void ReqSubtractUserGP(int _iSubtractGP, System.Action _onPlay)
	{
		m_onPlay_SubtractUserGP	= _onPlay;

		SGT.UIMain.ActivateWaiting(true);

		// 혹시 모를 상황을 대비함.
		if (false == IsPossibleSubGPPlay(_iSubtractGP))
		{
			OnLackGP();
			return;
		}

		SGT.API.ReqSubtractUserGP(_iSubtractGP, OnRecv, OnError_SubtractUserGP, false);
	}

    /// <summary>
    /// The server's new GP total replaces the local balance before the continuation runs, so later
    /// cost checks see the deducted amount.
    /// </summary>
    private void OnRecv(user.subtractUserGPReturn data)
    {
        SGT.UIMain.ActivateWaiting(false);

        UserInfoTable cUserInfoTable = SGT.Table.GetTable<UserInfoTable>();
        cUserInfoTable.SetUserGP(data.Data.Gp);

		if (m_onPlay_SubtractUserGP != null)
		{
            m_onPlay_SubtractUserGP.Invoke();
            m_onPlay_SubtractUserGP = null;
		}

		m_bPreventDoubleClick	= false;
    }

	/// <summary>
	/// Any deduction error is shown as the lack-of-GP popup, and the guard is released without
	/// playing.
	/// </summary>
	private void OnError_SubtractUserGP(common.errorRetCode _errorRetCode, bool _bUseOpenPopup)
	{
        SGT.UIMain.ActivateWaiting(false);

        OnLackGP();

		m_bPreventDoubleClick	= false;
	}
    #endregion

    #region Log
    private void LogPurchase(TsMusicItemData _cMusicItemData)
    {
        if (_cMusicItemData == null)
        {
            return;
        }
    }
    #endregion
}
