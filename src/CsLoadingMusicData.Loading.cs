/*
 * Runs the loading phase of an in-game music scene and also handles touch mapping, score reporting
 * and image loads for the versus and multiplayer screens. The MusicDataLoading coroutine works in
 * a fixed order: background movie, audio clip with a muted warm-up play, pattern text load and
 * parse, scene notification, an optional challenge versus animation, then
 * MusicDataLoadingCompleted. Loader coroutines and their callbacks talk to it through shared flags
 * (m_bMRFileLoaded, m_bPatternFileLoaded, VsImageReady), which it polls once per frame.
 * TouchUpdate stays inactive until mrReady is set after the music loads. It converts screen
 * touches into game space using the offset and ratio that CoordinateSetting computes.
 */
using UnityEngine;
using System.Collections;
using static SGT;

public partial class CsLoadingMusicData : MonoBehaviour
{
	/// <summary>
	/// Reads at most six touches per frame and ignores the rest. Each touch is normalized into game
	/// space, and only newly began touches are passed to TouchInput. Only the first three touches
	/// fill NowTouching, pushLineX and pushLineY, and add to movementY.
	/// </summary>
	protected void TouchUpdate() {
		if(!mrReady) {
			return;
		}
		// -100 marks a slot as untouched this frame, since it lies far outside the normalized 0..1
		// range a real touch produces.
		for(int i = 0; i < 3; i++) {
			NowTouching[i] = -100f;
		}
		int _touchCount = Input.touchCount;
		if(_touchCount > 0)
		{
			Tcs = Input.touches;
			for(int i = 0; i < _touchCount; i++)
			{
				if( i >= 6) {
					break;
				}
				// Removes the letterbox offset, scales screen pixels to game pixels, then divides
				// by the game size to get a roughly 0..1 value. For example, with minusX 0, a
				// ratio of 0.5 and a game width of 1080, a touch at screen x 1080 maps to
				// 1080*0.5/1080 = 0.5.
				float TouchX = ( Tcs[ i ].position.x - minusX ) * (float)originByGameSizeRatio / gameOriginX;
				float TouchY = ( Tcs[ i ].position.y - minusY ) * (float)originByGameSizeRatio / gameOriginY;
				
				// Only the Began phase calls TouchInput, so a held or sliding finger produces one
				// input, not one per frame.
				if(Tcs[i].phase == TouchPhase.Began) {
					TouchInput (TouchX, TouchY);
				}
				
				if( i < 3) {
					NowTouching[i] = TouchX;
				}
				
				if( i < 3 ) {
					// Near the bottom edge (normalized Y below 0.16), X is clamped into the
					// 0.17..0.83 band, so touches beside that band count as its nearest edge.
					if( TouchY < 0.16 ) {
						if(NowTouching[i] < 0.17f ) {
							NowTouching[i] = 0.17f;
						} else if(NowTouching[i] > 0.83f ) {
							NowTouching[i] = 0.83f;
						}
					}
				}
				
				
				
				if(i < 3) {
					if( !multiGameOver ) {
					// Began, Moved and Stationary all count as holding, so a finger still down
					// keeps adding its vertical delta to movementY.
					if(Tcs[i].phase == TouchPhase.Began || Tcs[i].phase == TouchPhase.Moved ||
							Tcs[i].phase == TouchPhase.Stationary ) {
							movementY += Tcs[i].deltaPosition.y;
							// Touches in the bottom quarter set a push line. Touches between 0.16
							// and 0.25 were not clamped above, so the branches below handle
							// out-of-band X values themselves.
							if( TouchY < 0.25f) {
							
								pushLineY[i] = 1.11f;
								
								if(NowTouching[i] < 0.17f ) {
									pushLineX[i] = -1.1f;
								} else if(NowTouching[i] > 0.83f ) {
									pushLineX[i] = 1.1f;
								} else {
									// Maps 0.17..0.83 linearly onto -1.1..1.1, because 0.66 *
									// 3.3333 ≈ 2.2. For example, NowTouching 0.5 gives -1.1 +
									// 0.33*3.3333 ≈ 0.0, the center.
									pushLineX[i] = -1.1f + ( NowTouching[i] - 0.17f) * 3.3333f;
								}
							}
					}
					}
				}
				
			}
		}
	}
	
	/// <summary>
	/// Must run before TouchUpdate, which divides by gameOriginX/Y and subtracts minusX/minusY. A
	/// screen wider than the game aspect by more than 0.01 is fit to height with side margins. A
	/// taller one is fit to width with top and bottom margins. Anything within the tolerance is
	/// treated as matching. For example, with a 720x1280 game on a 1440x2160 screen: scale
	/// 2160/1280 = 1.6875, scaled width 1215, minusX = (1440-1215)/2 = 112, ratio 1280/2160 ≈
	/// 0.593.
	/// </summary>
	protected void CoordinateSetting() {
		screenOriginX = Screen.width;
		screenOriginY = Screen.height;
		
		
		double gameSizeRatio = (double)gameOriginX / (double)gameOriginY;
		
		if(( (double)screenOriginX / screenOriginY) > gameSizeRatio+0.01){
			// 세로에 맞춘다.
			double screenRatio = (double)screenOriginY/(double)gameOriginY;
			double changeGameOrigixnX = gameOriginX * screenRatio;
			
			minusX = (int)((screenOriginX-changeGameOrigixnX) / 2);
			
			originByGameSizeRatio = ((double)gameOriginY/(double)screenOriginY);
		} else if(( (double)screenOriginX / screenOriginY) < gameSizeRatio-0.01) {
			// 가로에 맞춘다.
			int screenSizeYtoScreenSizeXbyRate = (int)System.Math.Round(screenOriginX / gameSizeRatio);
			// Integer division, so an odd leftover pixel is dropped from the top margin.
			minusY = (screenOriginY - screenSizeYtoScreenSizeXbyRate) / 2 ;
			
			
			originByGameSizeRatio = ((double)gameOriginX/(double)screenOriginX);
		} else {
			originByGameSizeRatio = ((double)gameOriginX/(double)screenOriginX);
		}
	}
	
	/// <summary>
	/// 1, 2 and 3 select light, medium and heavy haptic impact; any other value does nothing.
	/// </summary>
	void TapTic(int strong = 1) {
		if( strong == 1) {
			Global.DoiOSHaptic(eiOSHapticType.TriggerImpactLight);
		} else if( strong == 2) {
			Global.DoiOSHaptic(eiOSHapticType.TriggerImpactMedium);
		} else if( strong == 3) {
			Global.DoiOSHaptic(eiOSHapticType.TriggerImpactHeavy);
		}
	}
	
	
	#region StartDataSetting	
	/// <summary>
	/// Each stage finishes before the next starts, because later steps read what earlier ones set
	/// (audio clip, pattern string, mission data). The final call to MusicDataLoadingCompleted is
	/// what ends NowLoading.
	/// </summary>
	private IEnumerator MusicDataLoading() {
		PLAYER_DATA.missionCompleted = false;
		GetMyBestScore();
		mobileSync = (int)Global.GetSyncOffsetBySettings ( );
		// 인밤에는 오디오리스너가 필요 없음.
		Destroy(audioListener.gameObject);
		audioListener = null;
		SetBGAOpacity(Global.MusicItemData.m_iBGAOpacity);
		
		// noteSpeed is the inverse of the item's speed times 100, and noteDisplayTime truncates it
		// before multiplying. For example, speed 3 gives noteSpeed 33.33 and noteDisplayTime 330,
		// not 333.
		noteSpeed = 100 / Global.MusicItemData.m_fNoteSpeed;
		noteDisplayTime = (int)noteSpeed * 10;
		
		yield return StartCoroutine(LoadAsyncBGA());
		
		// Cleared before the request so the wait loop below can only end through SetAudioClip
		// receiving a real clip.
		m_bMRFileLoaded = false;
		
		yield return StartCoroutine(LoadAsyncMusic());
		
		// If the callback never delivers a non-null clip, loading stays here and never continues
		// without music.
		while(!m_bMRFileLoaded) {
			yield return null;
		}
		
		// Enables TouchUpdate, which returns immediately until this is true.
		mrReady = true;
		
		//다음은 비트 데이터임.
		m_bPatternFileLoaded = false;
		// Emptied so that text from an earlier pattern can never be parsed if the new load fails.
		m_strBmsString = string.Empty;
		
		// The pattern coroutines only issue the request and do not wait for it, so this polling
		// loop is what waits for OnCompletePatternData.
		yield return StartCoroutine(LoadAsyncPattern());
		
		while(!m_bPatternFileLoaded) {
			yield return null;
		}
		
		//리소스에 포함된 패턴파일은 한씬 늦게 만들어지므로 아예 BMS String 처리를 밖에서 한 후에 파싱한다.
		yield return null;
		// A parse or decrypt exception is logged and swallowed. ptParsingReady then stays false,
		// but loading still goes on to completion.
		try
		{
			if( string.IsNullOrEmpty ( m_strBmsString ) ) {
				Debug.LogWarning ( "Pattern is NULL" );
			} else {
				if( decryptMode ) {
					// AES로 암호화된 상태임 - 복호화 처리가 필요하다.
					ParserXml(AES_decrypt(m_strBmsString));
				} else {
					ParserXml(m_strBmsString);
				}
				ptParsingReady = true;
			}
		}
		catch (System.Exception e)
		{
			Debug.LogWarning("not found BuildIn Pattern (or Parser Error) by RMNS. " + e);
		}
		
		yield return null;
		// Notifies the scene manager only when its singleton exists.
		if (TsMonoSingleton<TsSceneManagerSGT>.Exists)
		{
			Scene.OnCompleteDataLoad_InGame ();
		}
		yield return null;
		
		
		if( Global.UseChallengeMission) {
			// 챌린지맨 미션을 사용함.
			useChallengeMission = true;
			
			// The enemy score is set only when mission data is actually present, even if the
			// mission feature is on.
			if( null != Global.ChallengeMission) {
				// 챌린저맨 세팅.
				SetEnemyScore();
			}
		}
		
		// One-shot flag, cleared first so the versus animation plays at most once, and only in
		// single-player challenge mode.
		if( VsAniYet) {
			VsAniYet = false;
			
			if( useChallengeMission) {
				if( PLAYER_DATA.isMultiMode == false) {
					VsImageReady = 0;
					StartCoroutine(VsAni());
					// The flag and face loaders below each add one to VsImageReady when they
					// finish or give up early. This wait ends once four such completions have
					// arrived.
					while(VsImageReady < 4) {
						yield return null;
					}
				}
			}
		}
		
		yield return new WaitForSeconds(1.0f);
		
		
		Main.ActivateUIMain(false);
		
		yield return new WaitForSeconds(0.1f);
		
		
		MusicDataLoadingCompleted();
	}
	#endregion
	
	#region BGAOpacity
	/// <summary>
	/// Converts a 0..255 opacity to alpha; for example, 128 gives about 0.502. Does nothing when
	/// there is no gradation renderer.
	/// </summary>
	void SetBGAOpacity(int _iBGAOpacity) {
		if( null == m_srBGA_gradation) return;
		
		Color _kColor = m_srBGA_gradation.color;
		_kColor.a = _iBGAOpacity / 255f;
		
		m_srBGA_gradation.color = _kColor;
	}
	#endregion
	

	#region MusicDataLoadingCompleted
	/// <summary>
	/// Clears the loading and pause flags and starts the start-confirmation coroutine. In
	/// playerFirstDebugMode, the track-play report and start log are skipped.
	/// </summary>
	public  void MusicDataLoadingCompleted()
	{
		musicDataLoadingCompleted = true;
		
		NowLoading = false;
		nowPause = false;
		
		StartCoroutine(GameStartConfirmIEnum());
		
		if(!playerFirstDebugMode) {
			UpdateScore_TrackPlay();			
			Log_PlayStart();
		}
	}
	#endregion
	
	#region LoadAsyncBGA
	/// <summary>
	/// PLAYER_DATA is filled from the music item before the UseBGA check, so those fields are set
	/// even when backgrounds are disabled. The path is the song's own movie or the common
	/// background, and a missing file stops without loading. The player's state is then polled once
	/// per frame until READY or ERROR.
	/// </summary>
	IEnumerator LoadAsyncBGA()
	{
		string strAbsolutePath_BGA = string.Empty;
		
		TsMusicItemData cMusicItemData = Global.MusicItemData;
		
		useMovieTimming = cMusicItemData.m_iMovieTiming;
		
		PLAYER_DATA.bgaMovieUse = cMusicItemData.m_bUseMovie;
		PLAYER_DATA.goodsBuyType = cMusicItemData.m_eGoodsBuyType;
		PLAYER_DATA.musicLoadType = cMusicItemData.m_eMusicLoadType;
		PLAYER_DATA.bgaMoviePath = cMusicItemData.GetBGAPath();
		
		if(Global.UseBGA == false) {
			yield break;
		}
		
		if (PLAYER_DATA.bgaMovieUse == true)
		{
			strAbsolutePath_BGA = string.Format("{0}/{1}", TsPath.GetPathOfLocalAssetBundles(), 
				PLAYER_DATA.bgaMoviePath);
		}
		else if (PLAYER_DATA.bgaMovieUse == false)
		{
			strAbsolutePath_BGA = string.Format("{0}/{1}", TsPath.GetPathOfLocalAssetBundles(), TsPath.GetCommonBGAPath());
		}
		Debug.LogWarning("strAbsolutePath_BGA : " + strAbsolutePath_BGA);
		
		if (cMusicItemData.m_bUseMovie == true)
		{
			if (File.ExistsFile(cMusicItemData.m_strMusicName, eAssetBundleType.music, TsMusicAssetType.BGA) == false)
				yield break;
		}
		else
		{
			if (File.ExistsFile(TsPath.m_strCommonBGAName, eAssetBundleType.bga, TsMusicAssetType.BGA) == false)
				yield break;
		}
		
		
		MPC.Load(strAbsolutePath_BGA);
		
		SetMovieBright();
		
		while (true)
		{
			yield return null;
			if (MPC.GetCurrentState() == MediaPlayerCtrl_Ex.MEDIAPLAYER_STATE.READY)
				break;
			
			if (MPC.GetCurrentState() == MediaPlayerCtrl_Ex.MEDIAPLAYER_STATE.ERROR)
			{
				Debug.LogWarning("MPC ERROR");
				// Nulling MPC is how the error reaches the check after the loop, which then exits
				// without setting loop mode.
				MPC = null;
				break;
			}
		}
		
		yield return null;
		if (null == MPC)
			yield break;
		
		// The common background, or a movie shorter than 60000 in the player's duration units, is
		// set to loop.
		if (cMusicItemData.m_bUseMovie == false || MPC.GetDuration() < 60000)
			MPC.m_bLoop = true;
		else
			MPC.m_bLoop = false;
		
	}
	#endregion
	
	#region LoadAsyncMusic
	/// <summary>
	/// The Resource music type always uses the streaming-assets bundle. Otherwise, the global load
	/// type chooses: both asset-bundle types read the local bundle. Any other value loads nothing,
	/// leaving m_bMRFileLoaded false.
	/// </summary>
	IEnumerator LoadAsyncMusic()
	{
		yield return null;
		
		TsMusicItemData cMusicItemData = Global.MusicItemData;
		if (cMusicItemData.m_eMusicLoadType == eMusicLoadType.Resource)
		{
			yield return StartCoroutine(LoadAsyncMusic_StreamingAssetsAssetBundle());
		}
		else
		{
			switch (Global.ResourceLoadType)
			{
			case eResourceLoadType.Local_Resource:
				yield return StartCoroutine(LoadAsyncMusic_StreamingAssetsAssetBundle());
				break;
				
			case eResourceLoadType.Local_AssetBundle:
				yield return StartCoroutine(LoadAsyncMusic_AssetBundle());
				break;
				
			case eResourceLoadType.Server_AssetBundle:
				yield return StartCoroutine(LoadAsyncMusic_AssetBundle());
				break;
			}
		}
	}
	
	/// <summary>
	/// Loads from a Resources path of the form musicPath/musicName, then waits for the callback and
	/// warms up like the bundle variants.
	/// </summary>
	IEnumerator LoadAsyncMusic_Resource()
	{
		yield return null;
		
		TsMusicItemData cMusicItemData = Global.MusicItemData;
		string strPath = string.Format("{0}/{1}", cMusicItemData.m_strMusicPath, cMusicItemData.m_strMusicName);
		
		Data.LoadAsync_ForceResources<AudioClip>(strPath, SetAudioClip);
		yield return new WaitWhile(() => audio.clip == null);
		
		yield return PrePlayMusic();
	}
	
	IEnumerator LoadAsyncMusic_StreamingAssetsAssetBundle()
	{
		yield return null;
		
		TsMusicItemData cMusicItemData = Global.MusicItemData;
		string strAssetName = TsPath.GetAssetName(eAssetBundleType.music, TsMusicAssetType.PlayData, cMusicItemData.m_strMusicName);
		string strBundleName = TsPath.GetBundleName(eAssetBundleType.music, TsMusicAssetType.PlayData, cMusicItemData.m_strMusicName);
		
		Data.LoadAsync_AssetBundleByStreamingAssets<AudioClip>(strBundleName, strAssetName, SetAudioClip, 0);
		// Polls each frame until SetAudioClip assigns a clip. A null result never assigns one, so
		// this wait does not end.
		yield return new WaitWhile(() => audio.clip == null);
		
		yield return PrePlayMusic();
	}
	
	IEnumerator LoadAsyncMusic_AssetBundle()
	{
		yield return null;
		
		TsMusicItemData cMusicItemData = Global.MusicItemData;
		string strAssetName = TsPath.GetAssetName(eAssetBundleType.music, TsMusicAssetType.PlayData, cMusicItemData.m_strMusicName);
		string strBundleName = TsPath.GetBundleName(eAssetBundleType.music, TsMusicAssetType.PlayData, cMusicItemData.m_strMusicName);
		
		Data.LoadAsync_ForceLocalAssetBundle<AudioClip>(strBundleName, strAssetName, SetAudioClip, 0);
		yield return new WaitWhile(() => audio.clip == null);
		
		yield return PrePlayMusic();
	}
	
	/// <summary>
	/// Plays the clip muted for one second, stops it, rewinds to 0, then restores the saved volume.
	/// The clip has then been played once before gameplay, with no audible output. A frame passes
	/// between each step.
	/// </summary>
	IEnumerator PrePlayMusic()
	{
		if (null == audio)
			yield break;
		
		yield return null;
		m_fPrevVolume = audio.volume;
		audio.volume = 0.0f;
		yield return null;
		audio.Play();
		yield return new WaitForSeconds(1.0f);
		audio.Stop();
		yield return null;
		audio.time = 0f;
		yield return null;
		audio.volume = m_fPrevVolume;
	}
	
	/// <summary>
	/// A null clip is ignored, so m_bMRFileLoaded only becomes true when a real clip is assigned.
	/// </summary>
	void SetAudioClip(AudioClip _cAudioClip)
	{
		if (null == _cAudioClip)
			return;
		
		audio.clip = _cAudioClip;
		m_bMRFileLoaded = true;
	}
	#endregion
	
	#region LoadAsyncPattern
	/// <summary>
	/// Chooses the source with the same rules as LoadAsyncMusic, but only starts the request.
	/// </summary>
	IEnumerator LoadAsyncPattern()
	{
		yield return null;
		
		TsMusicItemData cMusicItemData = Global.MusicItemData;
		if (cMusicItemData.m_eMusicLoadType == eMusicLoadType.Resource)
		{
			yield return StartCoroutine(LoadAsyncPattern_StreamingAssetsAssetBundle(cMusicItemData));
		}
		else
		{
			switch (Global.ResourceLoadType)
			{
			case eResourceLoadType.Local_Resource:
				yield return StartCoroutine(LoadAsyncPattern_StreamingAssetsAssetBundle(cMusicItemData));
				break;
				
			case eResourceLoadType.Local_AssetBundle:
				yield return StartCoroutine(LoadAsyncPattern_LocalAssetBundle(cMusicItemData));
				break;
				
			case eResourceLoadType.Server_AssetBundle:
				yield return StartCoroutine(LoadAsyncPattern_LocalAssetBundle(cMusicItemData));
				break;
			}
		}
	}
	
	IEnumerator LoadAsyncPattern_Resource(TsMusicItemData _cMusicItemData)
	{
		yield return null;
		
		string strNotePath = GetPatternPath(_cMusicItemData);
		Data.LoadAsync_ForceResources<TextAsset>(strNotePath, OnCompletePatternData);
	}
	
	IEnumerator LoadAsyncPattern_StreamingAssetsAssetBundle(TsMusicItemData _cMusicItemData)
	{
		yield return null;
		
		string strAssetName = GetPatternName(_cMusicItemData);
		string strBundleName = TsPath.GetBundleName(eAssetBundleType.music, TsMusicAssetType.PlayData, _cMusicItemData.m_strMusicName);

		Data.LoadAsync_AssetBundleByStreamingAssets<TextAsset>(strBundleName, strAssetName, OnCompletePatternData, 0);
	}
	
	IEnumerator LoadAsyncPattern_LocalAssetBundle(TsMusicItemData _cMusicItemData)
	{
		yield return null;
		
		string strAssetName = GetPatternName(_cMusicItemData);
		string strBundleName = TsPath.GetBundleName(eAssetBundleType.music, TsMusicAssetType.PlayData, _cMusicItemData.m_strMusicName);

		Data.LoadAsync_ForceLocalAssetBundle<TextAsset>(strBundleName, strAssetName, OnCompletePatternData, 0);
	}
	
	/// <summary>
	/// A null asset is ignored, leaving m_bPatternFileLoaded false and MusicDataLoading waiting.
	/// </summary>
	void OnCompletePatternData(TextAsset _cTextAsset)
	{
		if (null == _cTextAsset)
			return;
		
		m_strBmsString = _cTextAsset.text;
		m_bPatternFileLoaded = true;
	}
	
	/// <summary>
	/// Builds musicPath/musicName_difficulty. For example, path "m", name "song" and difficulty
	/// value 2 give "m/song_2". The null check is on Global.MusicItemData, and it returns an empty
	/// string when that is null.
	/// </summary>
	string GetPatternPath(TsMusicItemData _cMusicItemData)
	{
		string _strReturn = string.Empty;
		if ( null != Global.MusicItemData )
		{
			_strReturn = string.Format("{0}/{1}_{2}", _cMusicItemData.m_strMusicPath, _cMusicItemData.m_strMusicName, (int)Global.MusicItemData.m_eDifficulty );
		}
		return _strReturn;
	}
	
	/// <summary>
	/// Builds musicName_difficulty as the asset name inside the song's bundle. For example, "song"
	/// at difficulty 2 gives "song_2". It returns an empty string for a null item.
	/// </summary>
	string GetPatternName(TsMusicItemData _cMusicItemData)
	{
		string _strReturn = string.Empty;
		if ( null != _cMusicItemData )
		{
			_strReturn = string.Format("{0}_{1}", _cMusicItemData.m_strMusicName, (int)_cMusicItemData.m_eDifficulty );
		}
		return _strReturn;
	}
	#endregion
	
	#region ScoreUpdate
	#region UpdateScore_TrackPlay
	/// <summary>
	/// 곡을 시작하면 플레이 횟수를 추가한다.
	/// 곡을 시작하면 곡의 id와 난이도를 저장한다.
	/// </summary>
	void UpdateScore_TrackPlay()
	{
		// Returns before the server call when offline, in multiplayer or tour mode, with no music
		// item, or on an EXTRA difficulty the song does not have.
		if(Global.UseOfflineMode) {
			return;
		}
		
		if(PLAYER_DATA.isMultiMode) return;
		
		if(Global.InGameBridge.MODE == InGameBridgeData.ePlayMode.TOUR)
		{
			return;
		}
		if (null == Global.MusicItemData)
			return;
		
		if(Global.MusicItemData.m_eDifficulty == eDifficulty.EXTRA && !Global.MusicItemData.bIsHaveExtra) {
			return;
		}
		
		Data.UpdateScore_TrackPlay(Global.MusicItemData.m_iMusicIndex, Global.MusicItemData.m_eDifficulty);
	}
	#endregion
	
	#region UpdateScore_GameOver
	/// <summary>
	/// Uses the same guards as the track-play report before sending the game-over result.
	/// </summary>
	void UpdateScore_GameOver()
	{
		if(Global.UseOfflineMode) {
			return;
		}
		if(PLAYER_DATA.isMultiMode) return;
		
		if(Global.InGameBridge.MODE == InGameBridgeData.ePlayMode.TOUR)
		{
			return;
		}
		if (null == Global.MusicItemData)
			return;
		
		if(Global.MusicItemData.m_eDifficulty == eDifficulty.EXTRA && !Global.MusicItemData.bIsHaveExtra) {
			return;
		}
		
		Data.UpdateScore_GameOver(Global.MusicItemData.m_iMusicIndex, Global.MusicItemData.m_eDifficulty);
	}
	#endregion
	
	#region UpdateScore_GameClear
	/// <summary>
	/// Multiplayer and tour return immediately. The offline check only happens inside the SINGLE
	/// case, so offline clears still reach the completion log.
	/// </summary>
	void UpdateScore_GameClear()
	{
		if(PLAYER_DATA.isMultiMode) return;
		
		if(Global.InGameBridge.MODE == InGameBridgeData.ePlayMode.TOUR)
		{
			return;
		}
		if (null == Global.MusicItemData)
			return;
		
		
		// 0 means no challenge mission, 1 means the mission was not completed, and 2 means it was
		// completed.
		int iChallengeState = 0;
		if (Global.UseChallengeMission == true)
		{
			if( PLAYER_DATA.missionCompleted == false) {
				iChallengeState = 1;
			} else {
				iChallengeState = 2;
			}
			
		}
		
		//점수 저장...
		
		
		eComboGrade _eComboGrade = eComboGrade.None;
		// No P, G or B judgements gives AllPerfectPlus. Only B at zero gives AllCombo, and
		// otherwise the grade stays None. For example, P=0, G=3, B=0 gives AllCombo.
		if (PLAYER_DATA.judgementCount[(int)eJudgement.P] == 0 &&
				PLAYER_DATA.judgementCount[(int)eJudgement.G] == 0 &&
				PLAYER_DATA.judgementCount[(int)eJudgement.B] == 0)
		{
			_eComboGrade = eComboGrade.AllPerfectPlus;
		}
		else if (PLAYER_DATA.judgementCount[(int)eJudgement.B] == 0)
		{
			_eComboGrade = eComboGrade.AllCombo;
		}
				
		switch (Global.InGameBridge.MODE)
		{
		case InGameBridgeData.ePlayMode.SINGLE:
			if (Global.UseOfflineMode == false) {
				// The credit flag is sent as 1 or 0, then cleared after reporting so it applies to
				// one clear only.
				int iUseCredit = Global.InGameBridge.UseCredit_InGame_Single == true ? 1 : 0;
				
				if (null == Global.MusicItemData)
					return;
				
				if(Global.MusicItemData.m_eDifficulty == eDifficulty.EXTRA && !Global.MusicItemData.bIsHaveExtra)
					return;
				
				Data.UpdateScore_GameClear(Global.MusicItemData.m_iMusicIndex, Global.MusicItemData.m_eDifficulty
				, GetAesScore(), (eGrade)(int)PLAYER_DATA.grade, _eComboGrade, (int)PLAYER_DATA.getGp
				, iChallengeState, iUseCredit, 1.0f);
				
				// The earned GP is added to the user separately from the score record.
				Data.AdditiveUserGP((int)PLAYER_DATA.getGp);
				
				Global.InGameBridge.UseCredit_InGame_Single = false;
			}
			
			Log_PlayComplete((int)PLAYER_DATA.grade);
			break;
			
		case InGameBridgeData.ePlayMode.TOUR:
			break;
		}
		
	}
	
	/// <summary>
	/// Runs only in multiplayer before a multiplayer game over. It writes to the local
	/// UserMusicTable instead of the server call that single play uses.
	/// </summary>
	void UpdateScore_GameClear_MultiPlay()
	{
		if(!PLAYER_DATA.isMultiMode) return;
		if(multiGameOver) return;
		
		if(null == Global.MusicItemData)
			return;
		
		eComboGrade _eComboGrade = eComboGrade.None;
		if (PLAYER_DATA.judgementCount[(int)eJudgement.P] == 0 &&
				PLAYER_DATA.judgementCount[(int)eJudgement.G] == 0 &&
				PLAYER_DATA.judgementCount[(int)eJudgement.B] == 0)
		{
			_eComboGrade = eComboGrade.AllPerfectPlus;
		}
		else if (PLAYER_DATA.judgementCount[(int)eJudgement.B] == 0)
		{
			_eComboGrade = eComboGrade.AllCombo;
		}
		
		MusicTable cMusicTable = Table.GetTable<MusicTable>();
		UserMusicTable cUserMusicTable = Table.GetTable<UserMusicTable>();
		if(cMusicTable != null && cUserMusicTable != null)
		{
			ePurchaseType ePurchaseType_ = cUserMusicTable.GetPurchaseType(Global.MusicItemData.m_iMusicIndex);
			// Songs with no purchase record are skipped. Ad-based buy types are accepted whatever
			// the purchase type, while other types need a purchase type value of at least 1.
			if(ePurchaseType_ == ePurchaseType.None) return;
			switch (cMusicTable.GetGoodsBuyType(Global.MusicItemData.m_iMusicIndex))
			{
			case (eGoodsBuyType.AD_GP):
			case (eGoodsBuyType.AD_CP):
			case (eGoodsBuyType.AD_CP_Package):
				break;
				
			default:
				if( (int)ePurchaseType_ < 1) {
					return;
				}	
				break;
			}
			
			cUserMusicTable.UpdateScore_GameClear(Global.MusicItemData.m_iMusicIndex, Global.MusicItemData.m_eDifficulty
				, GetAesScore(), (eGrade)(int)PLAYER_DATA.grade, _eComboGrade);
		}
	}
	#endregion
	#endregion	
	
	
	#region Log
	void Log_InGame()
	{
	}
	
	void Log_PlayStart()
	{
	}
	
	void Log_PlayGameOver()
	{
	}
	
	void Log_PlayCancel()
	{
	}

	void Log_PlayComplete(int _iGrade)
	{
	}
	
	void Log_PlayPause()
	{
	}
	
	/// <summary>
	/// Offline mode takes priority over tour and multiplayer when picking the name.
	/// </summary>
	string GetSceneName()
	{
		string sceneName = "InGame";
		
		if(Global.UseOfflineMode == false) {
			if(Global.InGameBridge.MODE == InGameBridgeData.ePlayMode.TOUR)
			{
				sceneName = "InGame_ChampionsTour";
			}
			else
			{
				sceneName = PLAYER_DATA.isMultiMode ? "InGame_MultiPlay" : "InGame";
			}
		} else {
			sceneName = "InGame_Offline";
		}
		
		return sceneName;
	}
	
	/// <summary>
	/// Unlike GetSceneName and GetCategoryName, this ignores offline mode.
	/// </summary>
	string GetSubTypeByMode()
	{
		string subTypeByMode = "Single";
		if(Global.InGameBridge.MODE == InGameBridgeData.ePlayMode.TOUR)
		{
			subTypeByMode = "ChampionsTour";
		}
		else
		{
			subTypeByMode = PLAYER_DATA.isMultiMode ? "MultiPlay" : "Single";
		}
		return subTypeByMode;
	}
	
	string GetCategoryName()
	{
		string categoryName = "InGame";
		if(Global.UseOfflineMode == false) {
			if(Global.InGameBridge.MODE == InGameBridgeData.ePlayMode.TOUR)
			{
				categoryName = "InGame_ChampionsTour";
			}
			else
			{
				categoryName = PLAYER_DATA.isMultiMode ? "InGame_MultiPlay" : "InGame";
			}
		} else {
			categoryName = "InGame_Offline";
		}
		return categoryName;
	}
	
	#endregion
	
	
	#region PlaySound
	void PlaySound_GameOver()
	{
		Sound.PlayOneShotSoundEffect(eSoundID.SoundEffect_game_over, 1f);
	}
	#endregion
	
	#region 국기 다운
	/// <summary>
	/// When the manager or mission data is missing, it counts as done by incrementing VsImageReady,
	/// so the versus wait can still reach four.
	/// </summary>
	void LoadAsyncCountryFlagEnemy()
	{
		if( TsMonoSingleton<TsGlobalManagerSGT>.Exists == false ||
				Global.ChallengeMission == null)
			{ VsImageReady++; return; }
		
		TsUtil.LoadAsyncCountryFlag_ForceResources(Global.ChallengeMission.eCountryType, OnCompleteCountryFlagEnemy);
	}
	void LoadAsyncCountryFlagPlayer()
	{
		if( TsMonoSingleton<TsGlobalManagerSGT>.Exists == false)
			{ VsImageReady++; return; }
		
		if (null == Global.MyUserInfoData)
			{ VsImageReady++; return; }
		
		TsUtil.LoadAsyncCountryFlag_ForceResources(Global.MyUserInfoData.eCountrySymbol, OnCompleteCountryFlagPlayer);
	}
	#endregion
	#region 콜렉션
	/// <summary>
	/// The counter goes up before the texture is assigned, and a null texture is assigned as given.
	/// </summary>
	void OnCompleteCountryFlagEnemy(Texture _cTexture)
	{
		VsImageReady++;
		m_VsEnemyFlagTexture.texture = _cTexture;
	}
	void OnCompleteCountryFlagPlayer(Texture _cTexture)
	{
		VsImageReady++;
		PLAYER_DATA.myFlagTexture = _cTexture;
		m_VsPlayerFlagTexture.texture = _cTexture;
	}
	#endregion
	
	#region 아바타 다운
	/// <summary>
	/// Default avatars load from Resources and Download avatars from the local bundle. Missing data
	/// or any other download type counts as done at once.
	/// </summary>
	void LoadAsyncFaceEnemy()
	{
		if( TsMonoSingleton<TsGlobalManagerSGT>.Exists == false ||
				Global.ChallengeMission == null)
			{ VsImageReady++; return; }
		
		AvatarListTable cAvatarListTable = Table.GetTable<AvatarListTable>();
		if (null == cAvatarListTable)
			{ VsImageReady++; return; }
		
		AvatarListData cAvatarListData = cAvatarListTable.GetAvatarListData(Global.ChallengeMission.iAvatarIndex);
		if (null == cAvatarListData)
			{ VsImageReady++; return; }
		
		switch (cAvatarListData.downloadType)
		{
		case eDownloadType.Default:
			LoadAsyncTexture_Resource(cAvatarListData.iIndex, OnCompleteFaceEnemy);
			break;
			
		case eDownloadType.Download:
			LoadAsyncTexture_LocalAssetBundle(cAvatarListData.iIndex, OnCompleteFaceEnemy);
			break;
			
		default:
			VsImageReady++;
			break;
		}
		
	}
	void LoadAsyncFacePlayer()
	{
		if( TsMonoSingleton<TsGlobalManagerSGT>.Exists == false)
			{ VsImageReady++; return; }
		
		if (null == Global.MyUserInfoData)
			{ VsImageReady++; return; }
		
		AvatarListTable cAvatarListTable = Table.GetTable<AvatarListTable>();
		if (null == cAvatarListTable)
			{ VsImageReady++; return; }
		
		AvatarListData cAvatarListData = cAvatarListTable.GetAvatarListData((int)Global.MyUserInfoData.iAvatarIndex);
		if (null == cAvatarListData)
			{ VsImageReady++; return; }
		
		switch (cAvatarListData.downloadType)
		{
		case eDownloadType.Default:
			LoadAsyncTexture_Resource(cAvatarListData.iIndex, OnCompleteFacePlayer);
			break;
			
		case eDownloadType.Download:
			LoadAsyncTexture_LocalAssetBundle(cAvatarListData.iIndex, OnCompleteFacePlayer);
			break;
			
		default:
			VsImageReady++;
			break;
		}
	}
	void LoadAsyncTexture_Resource(int _iAvatarIndex, System.Action<Texture> _onComplete)
	{
		string strPath = TsPath.GetPathOfAvatarResourceName(_iAvatarIndex);
		
		Data.LoadAsync_ForceResources<Texture>(strPath, _onComplete);
	}
	/// <summary>
	/// Returns without calling _onComplete when the avatar table is missing.
	/// </summary>
	void LoadAsyncTexture_LocalAssetBundle(int _iAvatarIndex, System.Action<Texture> _onComplete)
	{
		AvatarListTable cAvatarListTable = Table.GetTable<AvatarListTable>();
		if (null == cAvatarListTable)
			return;
		
		string strAssetName = TsPath.GetAssetName(eAssetBundleType.avatar, TsMusicAssetType.None, cAvatarListTable.GetAvatarResourceName(_iAvatarIndex));
		string strBundleName = TsPath.GetBundleName(eAssetBundleType.avatar, TsMusicAssetType.None, strAssetName);
		
		Data.LoadAsync_ForceLocalAssetBundle<Texture>(strBundleName, strAssetName, _onComplete, 0);
	}
	/// <summary>
	/// Every call increments VsImageReady. A null texture starts a fallback load of avatar 0 with
	/// this same callback, whose completion increments the counter again.
	/// </summary>
	void OnCompleteFaceEnemy(Texture _cTexture)
	{
		VsImageReady++;
		if (null == _cTexture)
		{
			LoadAsyncTexture_Resource(0, OnCompleteFaceEnemy);
			return;
		}
		m_VsEnemyFaceTexture.texture = _cTexture;
	}
	void OnCompleteFacePlayer(Texture _cTexture)
	{
		VsImageReady++;
		if (null == _cTexture)
		{
			LoadAsyncTexture_Resource(0, OnCompleteFacePlayer);
			return;
		}
		PLAYER_DATA.myAvatarTexture = _cTexture;

		m_VsPlayerFaceTexture.texture = _cTexture;
	}
	#endregion
	
	
	#region 아바타에 프레임 다운로드
	/// <summary>
	/// Destroys the multiplayer UI objects and every element of the three per-user arrays.
	/// </summary>
	void DestroyMultiObj() {
		Destroy ( m_FeverTypeSelectWindow );
		Destroy(m_CenterTextObj);
		Destroy(m_CenterText);
		Destroy(m_CenterTextObj_2);
		Destroy(m_CenterText_2);
		Destroy(m_FeverReadyObj);	
		
		for(int i = 0; i < ingameUserObj.Length; i++) {
			Destroy(ingameUserObj[i]);
		}
		
		for(int i = 0; i < ingameUserBox.Length; i++) {
			Destroy(ingameUserBox[i]);
		}
		
		for(int i = 0; i < m_FeverMultiFx_obj.Length; i++) {
			Destroy(m_FeverMultiFx_obj[i]);
		}	
	}
	/// <summary>
	/// The selection window opens and feverTypeSelectTime is set before the table check, so both
	/// happen even without avatar data. The loop always runs six times, so ingameUserObj,
	/// ingameUserBox and roomUser each need at least six entries.
	/// </summary>
	void SetUserBox() {
		// 6명까지 표시할수 있는 박스
		
		m_FeverTypeSelectWindow.SetActive(true);
		feverTypeSelectTime = true;
		
		AvatarListTable cAvatarListTable = Table.GetTable<AvatarListTable>();
		if (null == cAvatarListTable) {
			return;
		}
		
		for(int i = 0;i < 6; i++) {
			ingameUserObj[i].SetActive(true);
			if(isPc) {
				Debug.Log ( "SetUserBox -> PLAYER_DATA.roomUser["+i+"].nick : " + PLAYER_DATA.roomUser[i].nick );
			}
			// An empty nickname means the room slot is unused, so its object is hidden again.
			if(string.IsNullOrEmpty ( PLAYER_DATA.roomUser[i].nick ) ) {
				// 할당되지 않았음.
				ingameUserObj[i].SetActive(false);
			} else {
				// Slot numbers are shown starting at 1.
				ingameUserBox[i].m_Text_Number.text = (i+1).ToString();
				ingameUserBox[i].m_Text_Score.text = PLAYER_DATA.roomUser[i].nick;
				
				Debug.LogWarning ( "[[overrideSprite]]" );
				
				AvatarListData cAvatarListData = cAvatarListTable.GetAvatarListData((int)PLAYER_DATA.roomUser[i].iconNumber);
				if(cAvatarListData != null) {
					switch (cAvatarListData.downloadType)
					{
					case eDownloadType.Default:
						// The slot index is passed along so OnComplete_LoadTexture knows which box
						// the texture belongs to.
						LoadAsyncTexture_Resource_withTarget(cAvatarListData.iIndex, i, OnComplete_LoadTexture);
						break;
						
					case eDownloadType.Download:
						LoadAsyncTexture_LocalAssetBundle_withTarget(cAvatarListData.iIndex, i, OnComplete_LoadTexture);
						break;

					default:
						break;
					}
				}
				
				// Marks the local player's own slot.
				if(i == PLAYER_DATA.myRoomSlotNum) {
					ingameUserBox[i].m_ItsMeObj.SetActive(true);
				}
			}
		}
	}
	/// <summary>
	/// Same as the plain loaders, except that the target array index is passed through to the
	/// two-argument callback.
	/// </summary>
	void LoadAsyncTexture_Resource_withTarget(int _iAvatarIndex, int _iArrayIndex, System.Action<int, Texture> _onComplete)
	{
		string strPath = TsPath.GetPathOfAvatarResourceName(_iAvatarIndex);
		
		Data.LoadAsync_ForceResources<Texture>(strPath, _iArrayIndex, _onComplete);
	}
	void LoadAsyncTexture_LocalAssetBundle_withTarget(int _iAvatarIndex, int _iArrayIndex, System.Action<int, Texture> _onComplete)
	{
		AvatarListTable cAvatarListTable = Table.GetTable<AvatarListTable>();
		if (null == cAvatarListTable)
			return;
		
		string strAssetName = TsPath.GetAssetName(eAssetBundleType.avatar, TsMusicAssetType.None, cAvatarListTable.GetAvatarResourceName(_iAvatarIndex));
		string strBundleName = TsPath.GetBundleName(eAssetBundleType.avatar, TsMusicAssetType.None, strAssetName);
		
		Data.LoadAsync_ForceLocalAssetBundle<Texture>(strBundleName, strAssetName, _iArrayIndex, _onComplete, 0);
	}
	#endregion
	
}
