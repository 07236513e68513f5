/*
 * Runs the game's audio as a singleton component. Initialize builds a root object with child
 * AudioSources: two slots each for main BGM, sub BGM and effects, four each for key and miss
 * effects, and one looping preview source. Per-channel levels in m_dicInternalVolumeList come from
 * the global settings, and most play calls multiply the requested volume by them. Playable flags,
 * refreshed by GetVolume, SetSoundMute and SetMainBGMVolume, decide whether a play call runs. A
 * BGM change starts the new clip on the stand-by slot, cross-fades it against the playing slot,
 * then swaps the two roles. Table-driven plays look up SoundData, wait its delay in a coroutine
 * and load the clip through CheckAudioClip, so Initialize must run before any play, volume or
 * pause call.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class SoundManagerSGT : TsMonoSingleton<SoundManagerSGT>
{
	/// <summary>
	/// Slot keys for the two-source rotations. None means no slot has been chosen yet, and Max is
	/// both the loop bound and the wrap point, so only Sequence_1 and Sequence_2 get real sources.
	/// </summary>
	public enum ePlaySequence
	{
		None = 0,
		Sequence_1,
		Sequence_2,
		Max
	}
	/// <summary>
	/// Slot keys for the four-source key and miss rotations, with the same None and Max rules as
	/// ePlaySequence, so Sequence_1 to Sequence_4 get sources.
	/// </summary>
	public enum eSoundEffectPlaySequence
	{
		None = 0,
		Sequence_1,
		Sequence_2,
		Sequence_3,
		Sequence_4,
		Max
	}

	/// <summary>
	/// Parent of every source Initialize creates. It is kept across scene loads and destroyed in
	/// OnFinalize, which removes all the child sources with it.
	/// </summary>
	GameObject					m_goAudioSourceList = null;

	/// <summary>
	/// The stand-by field names the slot the next clip goes to, and the playing field names the
	/// slot that last started. After each play, the old stand-by becomes playing and the stand-by
	/// moves one slot on, wrapping at Max back to Sequence_1.
	/// </summary>
	ePlaySequence				m_eStandByMainBGMSequence = ePlaySequence.None;
	ePlaySequence				m_ePlayingMainBGMSequence = ePlaySequence.None;
	ePlaySequence				m_eStandBySubBGMSequence = ePlaySequence.None;
	ePlaySequence				m_ePlayingSubBGMSequence = ePlaySequence.None;
	ePlaySequence				m_eStandBySoundEffectSequence = ePlaySequence.None;
	ePlaySequence				m_ePlayingSoundEffectSequence = ePlaySequence.None;
	/// <summary>
	/// Key and miss effects rotate through four slots by the same stand-by and playing scheme, for
	/// example Sequence_4 then Sequence_1.
	/// </summary>
	eSoundEffectPlaySequence	m_eStandBySoundEffectKeySequence = eSoundEffectPlaySequence.None;
	eSoundEffectPlaySequence	m_ePlayingSoundEffectKeySequence = eSoundEffectPlaySequence.None;
	eSoundEffectPlaySequence	m_eStandBySoundEffectMissSequence = eSoundEffectPlaySequence.None;
	eSoundEffectPlaySequence	m_ePlayingSoundEffectMissSequence = eSoundEffectPlaySequence.None;

	/// <summary>
	/// Stored level per channel. SetVolume writes it, play calls multiply by it, and GetVolume
	/// turns it into a playable flag that is false only when the level is exactly 0.
	/// </summary>
	Dictionary<eSoundType, float>		m_dicInternalVolumeList					= new Dictionary<eSoundType, float>();
	/// <summary>
	/// State for the frame-driven crossfades in Update_FadeMainBGM and Update_FadeSubBGM: seconds
	/// since the fade began, whether a fade is running, and a ducking rate kept between 0.7 and 1
	/// by Update_AdjustBGMRate.
	/// </summary>
	Dictionary<eSoundType, float>		m_dicElapsedTimeList					= new Dictionary<eSoundType, float>();
	Dictionary<eSoundType, bool>		m_dicInProgressFadeList					= new Dictionary<eSoundType, bool>();
	Dictionary<eSoundType, float>		m_dicVolumeRateList						= new Dictionary<eSoundType, float>();
	/// <summary>
	/// Each rotation keeps its sources in a dictionary keyed by slot. Initialize fills every slot,
	/// and most callers index these dictionaries directly, so a missing key throws.
	/// </summary>
	Dictionary<ePlaySequence, AudioSource>	m_dicMainBGMAudioSourceList			= new Dictionary<ePlaySequence, AudioSource>();
	Dictionary<ePlaySequence, AudioSource>	m_dicSubBGMAudioSourceList			= new Dictionary<ePlaySequence, AudioSource>();
	Dictionary<ePlaySequence, AudioSource>	m_dicSoundEffectAudioSourceList		= new Dictionary<ePlaySequence, AudioSource>();
	Dictionary<eSoundEffectPlaySequence, AudioSource>	m_dicSoundEffectKeyAudioSourceList = new Dictionary<eSoundEffectPlaySequence, AudioSource>();
	Dictionary<eSoundEffectPlaySequence, AudioSource>	m_dicSoundEffectMissAudioSourceList = new Dictionary<eSoundEffectPlaySequence, AudioSource>();

	/// <summary>
	/// Round-robin position in the Android native-audio ID lists. Key and miss playback share it,
	/// and it wraps to 0 when it reaches the count of whichever list was just played.
	/// </summary>
	int			m_iCurrentANASound			= 0;
	/// <summary>
	/// Size of the native Android audio pool, and also how many copies of the miss sound
	/// InitSoundEffect loads into it.
	/// </summary>
	int			m_iMaxChannel				= 16;
	/// <summary>
	/// True during the m_fInterval window after a key sound, and further key sounds are dropped
	/// until it clears. The miss flag does the same for miss sounds.
	/// </summary>
	bool		m_bUsedSoundEffect_Key		= false;
	/// <summary>
	/// Seconds a key or miss sound blocks repeats. At 0.1, no more than about ten of each can play
	/// per second.
	/// </summary>
	float		m_fInterval					= 0.1f;
	int			m_iANASoundID_Miss			= 0;
	bool		m_bUsedSoundEffect_Miss		= false;

	/// <summary>
	/// Sound IDs returned by AndroidNativeAudio.load, played in turn through m_iCurrentANASound.
	/// </summary>
	List<int>	m_listANASoundKeyIDlist		= new List<int>();
	List<int>	m_listANASoundMissIDlist	= new List<int>();

	/// <summary>
	/// When true, the frame-driven fade updates return early, and the time-based fade coroutines
	/// leave their loop early and jump to their final volume.
	/// </summary>
	bool				m_bIsStop					= false;

	/// <summary>
	/// The item whose preview is being loaded or played. The loaders read its path, name and load
	/// type.
	/// </summary>
	TsMusicItemData		m_cMusicItemData			= null;
	/// <summary>
	/// Handle to a preview load coroutine that runs on the data manager rather than on this object,
	/// so it has to be stopped through SGT.Data. SetPreListeningAudioClip clears it when the load
	/// calls back.
	/// </summary>
	Coroutine			m_coLoadPreListening		= null;
	/// <summary>
	/// Initialize replaces this with a looping 2D source on a child of the source root, and that
	/// child source is the one used afterwards.
	/// </summary>
	AudioSource			m_asPreListening			= new AudioSource();

	/// <summary>
	/// Flags that play calls check. GetVolume sets each one from its level, and SetSoundMute
	/// overwrites all of them except the game-music flag.
	/// </summary>
	bool		m_bPlayableSoundMainBGM				= true;
	bool		m_bPlayableSoundSubBGM				= true;
	bool		m_bPlayableSoundEffect				= true;
	bool		m_bPlayableSoundEffect_Key			= true;
	bool		m_bPlayableSoundEffect_Miss			= true;
	bool		m_bPlayableSoundGameMusic			= true;
	bool		m_bPlayableSoundUI					= true;
	/// <summary>
	/// Length in seconds of the BGM crossfades, used by the frame-driven fades, the *MainBGM and
	/// *SubBGM coroutines and as the duration passed to FadeIn and FadeOut.
	/// </summary>
	float		m_fCrossFadeTime					= 0.5f;

	readonly string	m_strAudioListener				= "AudioLintener";
	readonly string	m_strAudioSouceList				= "AudioSouceList";

	/// <summary>
	/// Asset paths for the Android native loader.
	/// </summary>
	readonly string	m_strSoundKeyFilePath			= "Sound/Key/Key002.wav";
	readonly string	m_strSoundMissFilePath			= "Sound/Key/item_fail.wav";

	/// <summary>
	/// Scratch values for the frame-driven fades. Main and sub updates overwrite them on every
	/// call, so they hold only the most recent computation.
	/// </summary>
	AudioSource	m_cFadeInAudioSource				= null;
	AudioSource m_cFadeOutAudioSource				= null;
	float		m_fDestVolume						= 1f;
	float		m_fCurrentRate						= 0f;
	bool		m_bSoundManagerInitialized			= false;

	/// <summary>
	/// Main BGM level captured by FadeOutVolume_MainBGM and used as the target by
	/// FadeInVolume_MainBGM. It starts at 1, so a fade-in with no earlier fade-out ramps to full
	/// volume.
	/// </summary>
	float		m_fReservedVolume_MainBGM			= 1f;

	/// <summary>
	/// Handles to the FadeIn and FadeOut started by the last BGM change. The next change stops them
	/// before starting its own, so two crossfades never write to the same slots at once.
	/// </summary>
	Coroutine	m_coMainBGMFadeIn					= null;
	Coroutine	m_coMainBGMFadeOut					= null;
	Coroutine	m_coSubBGMFadeIn					= null;
	Coroutine	m_coSubBGMFadeOut					= null;

	/// <summary>
	/// Sources must exist before anything reads or writes volumes, so Initialize runs here.
	/// Initialize also calls CheckAllVolume before returning.
	/// </summary>
	public override void OnInitialize()
	{
		Debug.Log(this.ToString() + " # OnInitialize");

		SetDontDestroy();

		Initialize();

		InitListener();
	}

	public override void OnFinalize()
	{
		Debug.Log(this.ToString() + " # OnFinalize");

		// The load coroutine was started on the data manager, so it has to be stopped there, and
		// only while that singleton still exists during teardown.
		if( m_coLoadPreListening != null && TsMonoSingleton<TsDataManagerSGT>.Exists )
		{
			SGT.Data.StopCoroutine( m_coLoadPreListening );
		}

		// Stops only the coroutines owned by this object, which include the fades, the delayed
		// plays and the streaming preview load.
		StopAllCoroutines();

		// Destroying the root also destroys every child source, including the preview source.
		Destroy( m_goAudioSourceList );
	}

	/// <summary>
	/// Reads the live volume of main slot 1, which may be partway through a fade, rather than the
	/// stored main BGM level.
	/// </summary>
	public void SetNGUIToolsSoundVolume()
	{
		NGUITools.soundVolume	= GetVolumeToAudioResource(eSoundType.SoundMainBGM);
	}

	/// <summary>
	/// Applies the global mute setting to the playable flags, overriding the flags that
	/// CheckAllVolume derived from the levels.
	/// </summary>
	void Start()
	{
		CheckSoundMute();
	}

	void Reset()
	{
	}

	/// <summary>
	/// On pause, every main, sub and effect source whose slot matches one of the three playing
	/// slots is paused. Resuming undoes the same set, and key, miss and preview sources are left
	/// alone.
	/// </summary>
	void OnApplicationPause(bool isPaused)
	{
		if (isPaused)
		{
			Debug.Log("PauseAll()");
			PauseAll();
		}
		else
		{
			Debug.Log("UnPauseAll()");
			UnPauseAll();
		}
	}

	public void Initialize()
	{
		// Repeat calls return here, so the source objects and volume tables are built only once.
		if (m_bSoundManagerInitialized == true)
		{
			return;
		}

		//	Create AudioSourceList
		m_goAudioSourceList	= new GameObject(m_strAudioSouceList);
		if (null != m_goAudioSourceList)
		{
			DontDestroyOnLoad(m_goAudioSourceList);
		}

		//	Create MainBGM AudioSourceList
		{
			m_dicMainBGMAudioSourceList.Clear();
			// The loop runs from Sequence_1 up to but not including Max, which gives one source
			// per real slot: two for each ePlaySequence rotation.
			for (int i = (int)ePlaySequence.Sequence_1; i < (int)ePlaySequence.Max; i++)
			{
				GameObject	goAudioSource	= new GameObject(TsUtil.Format("{0}_{1}", "MainBGM", ((ePlaySequence)i).ToString()));
				if (null != goAudioSource)
				{
					goAudioSource.transform.parent		= m_goAudioSourceList.transform;
					goAudioSource.transform.localPosition	= Vector3.zero;
					// spatialBlend 0 makes the source 2D, so its level does not depend on where
					// the listener is.
					AudioSource	cAudioSource = goAudioSource.AddComponent<AudioSource>();
					cAudioSource.playOnAwake	= false;
					cAudioSource.spatialBlend	= 0f;
					cAudioSource.spread		= 180f;
					m_dicMainBGMAudioSourceList.Add((ePlaySequence)i, cAudioSource);
				}
			}
		}

		//	Create SubBGM AudioSourceList
		{
			m_dicSubBGMAudioSourceList.Clear();
			for (int i = (int)ePlaySequence.Sequence_1; i < (int)ePlaySequence.Max; i++)
			{
				GameObject	goAudioSource	= new GameObject(TsUtil.Format("{0}_{1}", "SubBGM", ((ePlaySequence)i).ToString()));
				if (null != goAudioSource)
				{
					goAudioSource.transform.parent		= m_goAudioSourceList.transform;
					goAudioSource.transform.localPosition	= Vector3.zero;
					AudioSource	cAudioSource = goAudioSource.AddComponent<AudioSource>();
					cAudioSource.playOnAwake	= false;
					cAudioSource.spatialBlend	= 0f;
					cAudioSource.spread		= 180f;
					m_dicSubBGMAudioSourceList.Add((ePlaySequence)i, cAudioSource);
				}
			}
		}

		//	Create SoundEffect AudioSourceList
		{
			m_dicSoundEffectAudioSourceList.Clear();
			for (int i = (int)ePlaySequence.Sequence_1; i < (int)ePlaySequence.Max; i++)
			{
				GameObject	goAudioSource	= new GameObject(TsUtil.Format("{0}_{1}", "SoundEffect", ((ePlaySequence)i).ToString()));
				if (null != goAudioSource)
				{
					goAudioSource.transform.parent		= m_goAudioSourceList.transform;
					goAudioSource.transform.localPosition	= Vector3.zero;
					AudioSource	cAudioSource	= goAudioSource.AddComponent<AudioSource>();
					cAudioSource.playOnAwake	= false;
					cAudioSource.spatialBlend	= 0f;
					cAudioSource.spread		= 180f;
					m_dicSoundEffectAudioSourceList.Add((ePlaySequence)i, cAudioSource);
				}
			}
		}

		//	Create SoundEffectKey AudioSourceList
		{
			m_dicSoundEffectKeyAudioSourceList.Clear();
			// The key and miss rotations use eSoundEffectPlaySequence, so this loop and the next
			// create four sources each.
			for (int i = (int)eSoundEffectPlaySequence.Sequence_1; i < (int)eSoundEffectPlaySequence.Max; i++)
			{
				GameObject	goAudioSource	= new GameObject(TsUtil.Format("{0}_{1}", "SoundEffectKey", ((eSoundEffectPlaySequence)i).ToString()));
				if (null != goAudioSource)
				{
					goAudioSource.transform.parent		= m_goAudioSourceList.transform;
					goAudioSource.transform.localPosition	= Vector3.zero;
					AudioSource	cAudioSource	= goAudioSource.AddComponent<AudioSource>();
					cAudioSource.playOnAwake	= false;
					cAudioSource.spatialBlend	= 0f;
					cAudioSource.spread		= 180f;
					m_dicSoundEffectKeyAudioSourceList.Add((eSoundEffectPlaySequence)i, cAudioSource);
				}
			}
		}

		//	Create SoundEffectMiss AudioSourceList
		{
			m_dicSoundEffectMissAudioSourceList.Clear();
			for (int i = (int)eSoundEffectPlaySequence.Sequence_1; i < (int)eSoundEffectPlaySequence.Max; i++)
			{
				GameObject	goAudioSource	= new GameObject(TsUtil.Format("{0}_{1}", "SoundEffectMiss", ((eSoundEffectPlaySequence)i).ToString()));
				if (null != goAudioSource)
				{
					goAudioSource.transform.parent		= m_goAudioSourceList.transform;
					goAudioSource.transform.localPosition	= Vector3.zero;
					AudioSource	cAudioSource	= goAudioSource.AddComponent<AudioSource>();
					cAudioSource.playOnAwake	= false;
					cAudioSource.spatialBlend	= 0f;
					cAudioSource.spread		= 180f;
					m_dicSoundEffectMissAudioSourceList.Add((eSoundEffectPlaySequence)i, cAudioSource);
				}
			}
		}

		//	Volume Initialize
		{
			m_dicInternalVolumeList.Clear();
			// Every channel from SoundMainBGM up to Max starts at level 1, so channels the global
			// settings do not cover, such as key and miss, stay at 1.
			for (int i = (int)eSoundType.SoundMainBGM; i < (int)eSoundType.Max; i++)
			{
				m_dicInternalVolumeList.Add((eSoundType)i, 1f);
			}

			// Both BGM channels take Sound_BGM, the effect and UI channels take Sound_FX, and game
			// music takes Sound_GameMusic.
			if(TsMonoSingleton<TsGlobalManagerSGT>.Exists)
			{
				m_dicInternalVolumeList[eSoundType.SoundMainBGM]	= SGT.Global.Sound_BGM;
				m_dicInternalVolumeList[eSoundType.SoundSubBGM]		= SGT.Global.Sound_BGM;
				m_dicInternalVolumeList[eSoundType.SoundEffect]		= SGT.Global.Sound_FX;
				m_dicInternalVolumeList[eSoundType.SoundGameMusic]	= SGT.Global.Sound_GameMusic;
				m_dicInternalVolumeList[eSoundType.SoundUI] = SGT.Global.Sound_FX;
			}

			m_dicElapsedTimeList.Clear();
			for (int i = (int)eSoundType.SoundMainBGM; i < (int)eSoundType.Max; i++)
			{
				m_dicElapsedTimeList.Add((eSoundType)i, 0.0f);
			}

			m_dicInProgressFadeList.Clear();
			for (int i = (int)eSoundType.SoundMainBGM; i < (int)eSoundType.Max; i++)
			{
				m_dicInProgressFadeList.Add((eSoundType)i, false);
			}

			// A rate of 1 means no ducking. Update_AdjustBGMRate lowers it to 0.7 while a sub BGM
			// crossfade runs.
			m_dicVolumeRateList.Clear();
			for (int i = (int)eSoundType.SoundMainBGM; i < (int)eSoundType.Max; i++)
			{
				m_dicVolumeRateList.Add((eSoundType)i, 1f);
			}

			// Derives the playable flags and the NGUI volume from the levels just loaded.
			CheckAllVolume();
		}

		//	Create PreListening AudioSource
		{
			GameObject go = new GameObject( TsUtil.Format( "PreListening" ) );
			if( null != go )
			{
				go.transform.parent			= m_goAudioSourceList.transform;
				go.transform.localPosition	= Vector3.zero;

				m_asPreListening			= go.AddComponent<AudioSource>();
				m_asPreListening.playOnAwake = false;
				m_asPreListening.spatialBlend = 0f;
				m_asPreListening.spread		= 180f;
				// The preview source loops, so a preview repeats until StopPreListening or
				// ForceStopPreListening ends it.
				m_asPreListening.loop = true;
				m_asPreListening.rolloffMode = AudioRolloffMode.Linear;
			}
		}
		m_bSoundManagerInitialized			= true;
	}

	/// <summary>
	/// Reuses the first AudioListener found in the scene, or creates one, and parents it under this
	/// object at zero offset, so listening happens at this object's position.
	/// </summary>
	void InitListener()
	{
		AudioListener	cAudioListener	= FindObjectOfType<AudioListener>();
		if (null != cAudioListener)
		{
			cAudioListener.transform.parent	= this.transform;
			cAudioListener.transform.localPosition = Vector3.zero;
		}
		else
		{
			GameObject	goAudioListener	= new GameObject(m_strAudioListener);
			if (null != goAudioListener)
			{
				goAudioListener.transform.parent = this.transform;
				goAudioListener.transform.localPosition = Vector3.zero;
				cAudioListener = goAudioListener.AddComponent<AudioListener>();
			}
		}
	}

	/// <summary>
	/// Clears both repeat-interval flags, then prepares the miss sound. On Android it creates a
	/// native pool of m_iMaxChannel channels and loads the miss clip that many times. On other
	/// platforms it assigns the effect clip found under eSoundID.None to every miss source.
	/// </summary>
	void InitSoundEffect()
	{
		m_bUsedSoundEffect_Key	= false;
		m_bUsedSoundEffect_Miss	= false;

		if(Application.platform == RuntimePlatform.Android)
		{
			AndroidNativeAudio.makePool(m_iMaxChannel);

			// With m_iMaxChannel at 16, the list gains 16 IDs. The list is not cleared first, so
			// each further call appends another 16.
			for (int i = 0; i < m_iMaxChannel; i++)
			{
				int iANAID	= AndroidNativeAudio.load(m_strSoundMissFilePath, false);

				Debug.LogWarningFormat("[ANA SoundID] {0}", iANAID);
				m_listANASoundMissIDlist.Add(iANAID);
			}
		} 
		else
		{
			eSoundID	eID		= eSoundID.None;
			
			SoundTable	cSoundTable	= TsMonoSingleton<TsTableManagerSGT>.Instance.GetTable<SoundTable>();
			if (null == cSoundTable)
			{
				return;
			}

			SoundData	cSoundData = cSoundTable.GetSoundData(eSoundType.SoundEffect, eID);
			if (null == cSoundData)
			{
				Debug.LogError("Can't Find SoundEffectData~!!");
				return;
			}

			// Loads and caches the clip if needed. Without a clip the miss sources keep whatever
			// clip they had.
			if(CheckAudioClip(ref cSoundData) == false)
			{
				return;
			}

			// Loop is cleared so a miss sound plays once per trigger.
			foreach( KeyValuePair<eSoundEffectPlaySequence, AudioSource> kvp in m_dicSoundEffectMissAudioSourceList )
			{
				kvp.Value.loop				= false;
				kvp.Value.clip				= cSoundData.cResource;
			}
		}
	}

	/// <summary>
	/// Returns the stored level of a channel, or 0 for a channel with no entry. As a side effect it
	/// refreshes that channel's playable flag, and the effect and UI channels also push their level
	/// into NGUITools.soundVolume.
	/// </summary>
	public float GetVolume(eSoundType _eSoundType)
	{
		if (false == m_dicInternalVolumeList.ContainsKey(_eSoundType))
		{
			return 0f;
		}

		switch (_eSoundType)
		{
			case eSoundType.SoundMainBGM:
				{
					// Only an exact 0 disables playback. A level of 0.01 still counts as playable.
					m_bPlayableSoundMainBGM	= (m_dicInternalVolumeList[_eSoundType] == 0f) ? false : true;
				}
				break;

			case eSoundType.SoundSubBGM:
				{
					m_bPlayableSoundSubBGM = (m_dicInternalVolumeList[_eSoundType] == 0f) ? false : true;
				}
				break;

			case eSoundType.SoundEffect:
				{
					m_bPlayableSoundEffect = (m_dicInternalVolumeList[_eSoundType] == 0f) ? false : true;
					NGUITools.soundVolume = m_dicInternalVolumeList[_eSoundType];
				}
				break;

			case eSoundType.SoundEffect_Key:
				{
					m_bPlayableSoundEffect_Key = (m_dicInternalVolumeList[_eSoundType] == 0f) ? false : true;
				}
				break;

			case eSoundType.SoundEffect_Miss:
				{
					m_bPlayableSoundEffect_Miss	= (m_dicInternalVolumeList[_eSoundType] == 0f) ? false : true;
				}
				break;

			case eSoundType.SoundGameMusic:
				{
					m_bPlayableSoundGameMusic = (m_dicInternalVolumeList[_eSoundType] == 0f) ? false : true;
				}
				break;
			// The UI channel has no playable flag of its own here; it only updates the NGUI
			// volume.
			case eSoundType.SoundUI:
				{
					NGUITools.soundVolume	= m_dicInternalVolumeList[_eSoundType];
				}
				break;
		}

		return m_dicInternalVolumeList[_eSoundType];
	}

	/// <summary>
	/// Calls GetVolume for each channel in enum order. NGUITools.soundVolume therefore ends up
	/// holding the level of whichever of the effect and UI channels comes later in the enum.
	/// </summary>
	public void CheckAllVolume()
	{
		for (int i = (int)eSoundType.SoundMainBGM; i < (int)eSoundType.Max; i++)
		{
			GetVolume((eSoundType)i);
		}
	}

	/// <summary>
	/// Stores the new level and writes it straight to every source of the channel, including any
	/// that are fading. It does not refresh the playable flag, so a channel set to 0 stays playable
	/// until GetVolume runs.
	/// </summary>
	public void SetVolume(eSoundType _eSoundType, float _fVolume)
	{
		if (false == m_dicInternalVolumeList.ContainsKey(_eSoundType))
		{
			return;
		}

		m_dicInternalVolumeList[_eSoundType] = _fVolume;

		SetVolumeToAudioResource(_eSoundType, _fVolume);
	}

	/// <summary>
	/// Writes one volume to all slots of a channel. Game music goes to the preview source, UI goes
	/// to NGUI, and any other enum value does nothing.
	/// </summary>
	void SetVolumeToAudioResource(eSoundType _eSoundType, float fVolume)
	{
		switch (_eSoundType)
		{
			case eSoundType.SoundMainBGM:
				{
					m_dicMainBGMAudioSourceList[ePlaySequence.Sequence_1].volume = fVolume;
					m_dicMainBGMAudioSourceList[ePlaySequence.Sequence_2].volume = fVolume;
				}
				break;

			case eSoundType.SoundSubBGM:
				{
					m_dicSubBGMAudioSourceList[ePlaySequence.Sequence_1].volume = fVolume;
					m_dicSubBGMAudioSourceList[ePlaySequence.Sequence_2].volume = fVolume;
				}
				break;

			case eSoundType.SoundEffect:
				{
					m_dicSoundEffectAudioSourceList[ePlaySequence.Sequence_1].volume = fVolume;
					m_dicSoundEffectAudioSourceList[ePlaySequence.Sequence_2].volume = fVolume;
				}
				break;

			case eSoundType.SoundEffect_Key:
				{
					m_dicSoundEffectKeyAudioSourceList[eSoundEffectPlaySequence.Sequence_1].volume = fVolume;
					m_dicSoundEffectKeyAudioSourceList[eSoundEffectPlaySequence.Sequence_2].volume = fVolume;
					m_dicSoundEffectKeyAudioSourceList[eSoundEffectPlaySequence.Sequence_3].volume = fVolume;
					m_dicSoundEffectKeyAudioSourceList[eSoundEffectPlaySequence.Sequence_4].volume = fVolume;
				}
				break;

			case eSoundType.SoundEffect_Miss:
				{
					m_dicSoundEffectMissAudioSourceList[eSoundEffectPlaySequence.Sequence_1].volume	= fVolume;
					m_dicSoundEffectMissAudioSourceList[eSoundEffectPlaySequence.Sequence_2].volume	= fVolume;
					m_dicSoundEffectMissAudioSourceList[eSoundEffectPlaySequence.Sequence_3].volume	= fVolume;
					m_dicSoundEffectMissAudioSourceList[eSoundEffectPlaySequence.Sequence_4].volume	= fVolume;
				}
				break;

			case eSoundType.SoundGameMusic:
				{
					if( null != m_asPreListening )
					{
						m_asPreListening.volume = fVolume;
					}
				}
				break;

			case eSoundType.SoundUI:
				{
					NGUITools.soundVolume	= fVolume;
				}
				break;
		}
	}

	/// <summary>
	/// Reads back from slot 1 only, because SetVolumeToAudioResource gives every slot the same
	/// value. Game music comes from the global settings, and UI or any unlisted channel returns 0.
	/// </summary>
	public float GetVolumeToAudioResource(eSoundType _eSoundType)
	{
		float	fVolume	= 0f;

		switch (_eSoundType)
		{
			case eSoundType.SoundMainBGM:
				{
					fVolume	= m_dicMainBGMAudioSourceList[ePlaySequence.Sequence_1].volume;
				}
				break;

			case eSoundType.SoundSubBGM:
				{
					fVolume	= m_dicSubBGMAudioSourceList[ePlaySequence.Sequence_1].volume;
				}
				break;

			case eSoundType.SoundEffect:
				{
					fVolume	= m_dicSoundEffectAudioSourceList[ePlaySequence.Sequence_1].volume;
				}
				break;

			case eSoundType.SoundEffect_Key:
				{
					fVolume	= m_dicSoundEffectKeyAudioSourceList[eSoundEffectPlaySequence.Sequence_1].volume;
				}
				break;

			case eSoundType.SoundEffect_Miss:
				{
					fVolume	= m_dicSoundEffectMissAudioSourceList[eSoundEffectPlaySequence.Sequence_1].volume;
				}
				break;

			case eSoundType.SoundGameMusic:
				{
					fVolume	= SGT.Global.Sound_GameMusic;
				}
				break;
		}

		return fVolume;
	}

	/// <summary>
	/// Sets every channel to the same level. For example, 0 silences every pooled source, the
	/// preview source and NGUI.
	/// </summary>
	public void SetAllVolume(float _fVolume)
	{
		for (int i = (int)eSoundType.SoundMainBGM; i < (int)eSoundType.Max; i++)
		{
			SetVolume((eSoundType)i, _fVolume);
		}
	}

	/// <summary>
	/// Captures the current level first so the later fade-in knows its target, then restarts the
	/// tween. The tweens are started by name because the string form of StopCoroutine only stops
	/// coroutines that were started by name.
	/// </summary>
	public void FadeOutVolume_MainBGM()
	{
		m_fReservedVolume_MainBGM = GetVolume( eSoundType.SoundMainBGM );

		StopCoroutine("TweenFadeOutVolume_MainBGM");
		StopCoroutine("TweenFadeInVolume_MainBGM");

		StartCoroutine("TweenFadeOutVolume_MainBGM");
	}

	/// <summary>
	/// The Lerp factor grows by twice the frame time, so the fade lasts about 0.5 s whatever the
	/// starting level. For example, from 0.8, after 0.25 s the factor is 0.5 and the volume is 0.4.
	/// Only the sources change; the stored level keeps its value, and a start of 0 skips the loop.
	/// </summary>
	IEnumerator TweenFadeOutVolume_MainBGM()
	{
		float	fAccum		= 0f;
		float	fVolume		= m_fReservedVolume_MainBGM;
		while (0f < fVolume)
		{
			fAccum			+= Time.deltaTime * 2f;
			fVolume			= Mathf.Lerp(m_fReservedVolume_MainBGM, 0f, fAccum);
			SetVolumeToAudioResource(eSoundType.SoundMainBGM, fVolume);
			yield return null;
		}
	}

	public void FadeInVolume_MainBGM()
	{
		StopCoroutine("TweenFadeOutVolume_MainBGM");
		StopCoroutine("TweenFadeInVolume_MainBGM");

		StartCoroutine("TweenFadeInVolume_MainBGM");
	}

	/// <summary>
	/// Ramps from 0 to the reserved level over about 0.5 s. For example, a reserved level of 0.6
	/// reaches 0.3 after 0.25 s. A reserved level of 0 never enters the loop and leaves the sources
	/// as they are.
	/// </summary>
	IEnumerator TweenFadeInVolume_MainBGM()
	{
		float	fAccum		= 0f;
		float	fVolume		= 0f;
		while (fVolume < m_fReservedVolume_MainBGM)
		{
			fAccum			+= Time.deltaTime * 2f;
			fVolume			= Mathf.Lerp(0f, m_fReservedVolume_MainBGM, fAccum);
			SetVolumeToAudioResource(eSoundType.SoundMainBGM, fVolume);
			yield return null;
		}
	}

	/// <summary>
	/// Stops every coroutine on this object first, so no fade or delayed play changes a source
	/// afterwards. It then stops the playing slots and the preview.
	/// </summary>
	public void AllStop()
	{
		StopAllCoroutines();

		AllStop(m_ePlayingMainBGMSequence);
		AllStop(m_ePlayingSubBGMSequence);
		AllStop(m_ePlayingSoundEffectSequence);

		ForceStopPreListening();
	}

	/// <summary>
	/// Stops the main, sub and effect sources of one slot. A None slot matches no key, so it does
	/// nothing.
	/// </summary>
	public void AllStop(ePlaySequence eSequence)
	{
		if (true == m_dicMainBGMAudioSourceList.ContainsKey(eSequence))
		{
			m_dicMainBGMAudioSourceList[eSequence].Stop();
		}

		if (true == m_dicSubBGMAudioSourceList.ContainsKey(eSequence))
		{
			m_dicSubBGMAudioSourceList[eSequence].Stop();
		}

		if (true == m_dicSoundEffectAudioSourceList.ContainsKey(eSequence))
		{
			m_dicSoundEffectAudioSourceList[eSequence].Stop();
		}
	}

	public void PauseAll()
	{
		PauseAll(m_ePlayingMainBGMSequence);
		PauseAll(m_ePlayingSubBGMSequence);
		PauseAll(m_ePlayingSoundEffectSequence);
	}

	public void PauseAll(ePlaySequence eSequence)
	{
		if (true == m_dicMainBGMAudioSourceList.ContainsKey(eSequence))
		{
			m_dicMainBGMAudioSourceList[eSequence].Pause();
		}

		if (true == m_dicSubBGMAudioSourceList.ContainsKey(eSequence))
		{
			m_dicSubBGMAudioSourceList[eSequence].Pause();
		}

		if (true == m_dicSoundEffectAudioSourceList.ContainsKey(eSequence))
		{
			m_dicSoundEffectAudioSourceList[eSequence].Pause();
		}
	}

	public void UnPauseAll()
	{
		UnPauseAll(m_ePlayingMainBGMSequence);
		UnPauseAll(m_ePlayingSubBGMSequence);
		UnPauseAll(m_ePlayingSoundEffectSequence);
	}

	public void UnPauseAll(ePlaySequence eSequence)
	{
		if (true == m_dicMainBGMAudioSourceList.ContainsKey(eSequence))
		{
			m_dicMainBGMAudioSourceList[eSequence].UnPause();
		}

		if (true == m_dicSubBGMAudioSourceList.ContainsKey(eSequence))
		{
			m_dicSubBGMAudioSourceList[eSequence].UnPause();
		}

		if (true == m_dicSoundEffectAudioSourceList.ContainsKey(eSequence))
		{
			m_dicSoundEffectAudioSourceList[eSequence].UnPause();
		}
	}

	/// <summary>
	/// Moves both BGM rates by the frame time per second: toward 0.7 while a sub BGM crossfade is
	/// in progress, and back toward 1 otherwise. For example, from 1 it reaches 0.7 after about 0.3
	/// s. Main and sub move together, and a value that passes a bound snaps to it on the next call.
	/// </summary>
	void Update_AdjustBGMRate()
	{
		if (false == m_dicInProgressFadeList[eSoundType.SoundSubBGM])
		{
			if (1f > m_dicVolumeRateList[eSoundType.SoundMainBGM])
			{
				m_dicVolumeRateList[eSoundType.SoundMainBGM] += Time.deltaTime;
				m_dicVolumeRateList[eSoundType.SoundSubBGM] += Time.deltaTime;
			}
			else
			{
				m_dicVolumeRateList[eSoundType.SoundMainBGM] = 1f;
				m_dicVolumeRateList[eSoundType.SoundSubBGM] = 1f;
			}
		}
		else
		{
			if (0.7f < m_dicVolumeRateList[eSoundType.SoundMainBGM])
			{
				m_dicVolumeRateList[eSoundType.SoundMainBGM] -= Time.deltaTime;
				m_dicVolumeRateList[eSoundType.SoundSubBGM] -= Time.deltaTime;
			}
			else
			{
				m_dicVolumeRateList[eSoundType.SoundMainBGM] = 0.7f;
				m_dicVolumeRateList[eSoundType.SoundSubBGM] = 0.7f;
			}
		}
	}

	/// <summary>
	/// Frame-driven crossfade. Each call adds the frame time and sets the playing slot to target ×
	/// elapsed / m_fCrossFadeTime and the stand-by slot to target × (1 − that fraction). For
	/// example, with level 0.8, rate 1 and 0.25 of 0.5 s elapsed, both slots sit at 0.4. When time
	/// runs out it pins the volumes, stops the old slot and clears the flag.
	/// </summary>
	void Update_FadeMainBGM()
	{
		if (false == m_dicInProgressFadeList.ContainsKey(eSoundType.SoundMainBGM) || false == m_dicInProgressFadeList[eSoundType.SoundMainBGM])
		{
			return;
		}

		if (true == m_bIsStop)
		{
			return;
		}

		m_dicElapsedTimeList[eSoundType.SoundMainBGM] += Time.deltaTime;
		m_fDestVolume = m_dicInternalVolumeList[eSoundType.SoundMainBGM] * m_dicVolumeRateList[eSoundType.SoundMainBGM];
		m_fCurrentRate = m_dicElapsedTimeList[eSoundType.SoundMainBGM] / m_fCrossFadeTime;

		// With two slots, the stand-by slot after a swap is the one that was playing, so it is the
		// slot faded out here. Both playing and stand-by must name real slots, since indexing with
		// None throws.
		m_cFadeInAudioSource = m_dicMainBGMAudioSourceList[m_ePlayingMainBGMSequence];
		if (null == m_cFadeInAudioSource)
		{
			return;
		}
		m_cFadeInAudioSource.volume = m_fDestVolume * m_fCurrentRate;

		m_cFadeOutAudioSource = m_dicMainBGMAudioSourceList[m_eStandByMainBGMSequence];
		if (null == m_cFadeOutAudioSource)
		{
			return;
		}
		m_cFadeOutAudioSource.volume = m_fDestVolume * (1 - m_fCurrentRate);

		// On the last frame the fraction can exceed 1, so the volumes are pinned to the exact
		// target and 0 before the old slot stops.
		if (m_dicElapsedTimeList[eSoundType.SoundMainBGM] >= m_fCrossFadeTime)
		{
			m_cFadeInAudioSource.volume = m_fDestVolume;
			m_cFadeOutAudioSource.volume = 0f;

			m_cFadeOutAudioSource.Stop();

			m_dicInProgressFadeList[eSoundType.SoundMainBGM] = false;
		}
	}

	void Update_FadeSubBGM()
	{
		if (false == m_dicInProgressFadeList.ContainsKey(eSoundType.SoundMainBGM) || false == m_dicInProgressFadeList[eSoundType.SoundSubBGM])
		{
			return;
		}

		if (true == m_bIsStop)
		{
			return;
		}

		// Sub BGM counterpart of Update_FadeMainBGM, using the sub level, rate, elapsed time and
		// slots.
		m_dicElapsedTimeList[eSoundType.SoundSubBGM] += Time.deltaTime;
		m_fDestVolume = m_dicInternalVolumeList[eSoundType.SoundSubBGM] * m_dicVolumeRateList[eSoundType.SoundSubBGM];
		m_fCurrentRate = m_dicElapsedTimeList[eSoundType.SoundSubBGM] / m_fCrossFadeTime;

		m_cFadeInAudioSource = m_dicSubBGMAudioSourceList[m_ePlayingSubBGMSequence];
		if (null == m_cFadeInAudioSource)
		{
			return;
		}
		m_cFadeInAudioSource.volume = m_fDestVolume * m_fCurrentRate;

		m_cFadeOutAudioSource = m_dicSubBGMAudioSourceList[m_eStandBySubBGMSequence];
		if (null == m_cFadeOutAudioSource)
		{
			return;
		}
		m_cFadeOutAudioSource.volume = m_fDestVolume * (1 - m_fCurrentRate);

		if (m_dicElapsedTimeList[eSoundType.SoundSubBGM] >= m_fCrossFadeTime)
		{
			m_cFadeInAudioSource.volume = m_fDestVolume;
			m_cFadeOutAudioSource.volume = 0f;

			m_cFadeOutAudioSource.Stop();

			m_dicInProgressFadeList[eSoundType.SoundSubBGM] = false;
		}
	}

	/// <summary>
	/// Time-based ramp from 0 to the target over _fTimeToFade seconds, measured with Time.time. The
	/// do-while writes at least once, and the final assignment pins the exact target even if
	/// m_bIsStop ended the loop early. For example, fading to 0.6 over 0.5 s gives 0.3 at 0.25 s.
	/// </summary>
	IEnumerator FadeIn(AudioSource _cAudioSource, float _fTimeToFade, float _fInternalVolume)
	{
		if (null == _cAudioSource)
		{
			yield break;
		}

		float	fStartTime		= Time.time;
		float	fElapsedTime	= 0f;

		do
		{
			fElapsedTime = Time.time - fStartTime;
			_cAudioSource.volume = _fInternalVolume * (fElapsedTime / _fTimeToFade);
			yield return null;
		} while (fElapsedTime < _fTimeToFade && false == m_bIsStop);

		_cAudioSource.volume = _fInternalVolume;
	}

	/// <summary>
	/// Mirror of FadeIn, going from the target down to 0. It then stops the source, so the
	/// faded-out slot is silent and free for the next change.
	/// </summary>
	IEnumerator FadeOut(AudioSource _cAudioSource, float _fTimeToFade, float _fInternalVolume)
	{
		if (null == _cAudioSource)
		{
			yield break;
		}

		float fStartTime = Time.time;
		float fElapsedTime = 0f;

		do
		{
			fElapsedTime = Time.time - fStartTime;
			_cAudioSource.volume = _fInternalVolume * (1 - (fElapsedTime / _fTimeToFade));
			yield return null;
		} while (fElapsedTime < _fTimeToFade && false == m_bIsStop);

		_cAudioSource.volume = 0;
		_cAudioSource.Stop();
	}

	/// <summary>
	/// Same ramp as FadeIn, but it reads the main BGM level again every frame, so a level change
	/// during the fade takes effect. DelayedPlaySoundMainBGM starts it by name on the same source
	/// as FadeIn, so both write that source's volume each frame.
	/// </summary>
	IEnumerator FadeInMainBGM(AudioSource _cAudioSource)
	{
		if (null == _cAudioSource)
		{
			yield break;
		}

		float	fStartTime		= Time.time;
		float	fElapsedTime	= 0f;
		float	fDestVolume		= 1f;
		do
		{
			fElapsedTime = Time.time - fStartTime;
			_cAudioSource.volume = m_dicInternalVolumeList[eSoundType.SoundMainBGM] * (fDestVolume * (fElapsedTime / m_fCrossFadeTime));
			yield return null;
		} while (fElapsedTime < m_fCrossFadeTime && false == m_bIsStop);

		_cAudioSource.volume = m_dicInternalVolumeList[eSoundType.SoundMainBGM];
	}

	/// <summary>
	/// Fades the given source out against the main BGM level read every frame, then stops it.
	/// </summary>
	IEnumerator FadeOutMainBGM(AudioSource _cAudioSource)
	{
		if (null == _cAudioSource)
		{
			yield break;
		}

		float	fStartTime		= Time.time;
		float	fElapsedTime	= 0f;
		do
		{
			fElapsedTime = Time.time - fStartTime;
			_cAudioSource.volume = m_dicInternalVolumeList[eSoundType.SoundMainBGM] * (1 - (fElapsedTime / m_fCrossFadeTime));
			yield return null;
		} while (fElapsedTime < m_fCrossFadeTime && false == m_bIsStop);

		_cAudioSource.volume = 0;
		_cAudioSource.Stop();
	}

	/// <summary>
	/// Sub BGM counterpart started by name from DelayedPlaySoundSubBGM. Like FadeInMainBGM, it
	/// reads its level from m_dicInternalVolumeList every frame.
	/// </summary>
	IEnumerator FadeInSubBGM(AudioSource _cAudioSource)
	{
		if (null == _cAudioSource)
		{
			yield break;
		}

		float	fStartTime		= Time.time;
		float	fElapsedTime	= 0f;
		float	fDestVolume		= 1f;
		do
		{
			fElapsedTime = Time.time - fStartTime;
			_cAudioSource.volume = m_dicInternalVolumeList[eSoundType.SoundMainBGM] * (fDestVolume * (fElapsedTime / m_fCrossFadeTime));
			yield return null;
		} while (fElapsedTime < m_fCrossFadeTime && false == m_bIsStop);

		_cAudioSource.volume = m_dicInternalVolumeList[eSoundType.SoundMainBGM];
	}

	IEnumerator FadeOutSubBGM(AudioSource _cAudioSource)
	{
		if (null == _cAudioSource)
		{
			yield break;
		}


		float	fStartTime		= Time.time;
		float	fElapsedTime	= 0f;
		do
		{
			fElapsedTime = Time.time - fStartTime;
			_cAudioSource.volume = m_dicInternalVolumeList[eSoundType.SoundMainBGM] * (1 - (fElapsedTime / m_fCrossFadeTime));
			yield return null;
		} while (fElapsedTime < m_fCrossFadeTime && false == m_bIsStop);

		_cAudioSource.volume = 0;
		_cAudioSource.Stop();
	}

	/// <summary>
	/// Ramps volume as _fSourcelVolume × _fDestVolume × elapsed / _fTimeToFade. For example, 1 ×
	/// 0.5 at half the time gives 0.25.
	/// </summary>
	IEnumerator FadeInBGM(AudioSource _cAudioSource, float _fTimeToFade, float _fSourcelVolume, float _fDestVolume)
	{
		if (null == _cAudioSource)
		{
			yield break;
		}

		float	fStartTime		= Time.time;
		float	fElapsedTime	= 0f;
		float	fDestVolume		= _fDestVolume;
		do
		{
			fElapsedTime = Time.time - fStartTime;
			_cAudioSource.volume = _fSourcelVolume * (fDestVolume * (fElapsedTime / _fTimeToFade));
			yield return null;
		} while (fElapsedTime < _fTimeToFade && false == m_bIsStop);

		_cAudioSource.volume = m_dicInternalVolumeList[eSoundType.SoundMainBGM];
	}

	/// <summary>
	/// Ramps from _fSourcelVolume down to 0 over the given time, then stops the source.
	/// </summary>
	IEnumerator FadeOutBGM(AudioSource _cAudioSource, float _fTimeToFade, float _fSourcelVolume, float _fDestVolume)
	{
		if (null == _cAudioSource)
		{
			yield break;
		}


		float	fStartTime		= Time.time;
		float	fElapsedTime	= 0f;
		float	fDestVolume		= _fDestVolume;
		do
		{
			fElapsedTime = Time.time - fStartTime;
			_cAudioSource.volume = _fSourcelVolume * (1 - (fElapsedTime / _fTimeToFade));
			yield return null;
		} while (fElapsedTime < _fTimeToFade && false == m_bIsStop);

		_cAudioSource.volume = 0;
		_cAudioSource.Stop();
	}

	/// <summary>
	/// Requires the global manager singleton, whose mute setting is read here.
	/// </summary>
	void CheckSoundMute()
	{
		SetSoundMute(TsMonoSingleton<TsGlobalManagerSGT>.Instance.IsSoundMute);
	}

	/// <summary>
	/// Only flips the gates. Sources already playing keep their current volume, so muting affects
	/// later play calls rather than sound already heard. The game-music flag is left unchanged.
	/// </summary>
	public void SetSoundMute(bool bIsMute)
	{
		m_bPlayableSoundMainBGM	= !bIsMute;
		m_bPlayableSoundSubBGM	= !bIsMute;
		m_bPlayableSoundEffect	= !bIsMute;
		m_bPlayableSoundEffect_Key	= !bIsMute;
		m_bPlayableSoundEffect_Miss = !bIsMute;
		m_bPlayableSoundUI			= !bIsMute;
	}

	/// <summary>
	/// Writes the volume to both main slots and, when slot 1 exists, sets the playable flag and
	/// saves an on/off option (1 unless the volume is exactly 0). The stored main level is not
	/// changed, so later plays still scale by the old level.
	/// </summary>
	public void SetMainBGMVolume(float _fVolume)
	{
		if (null != m_dicMainBGMAudioSourceList[ePlaySequence.Sequence_1])
		{
			m_dicMainBGMAudioSourceList[ePlaySequence.Sequence_1].volume = _fVolume;
			m_bPlayableSoundMainBGM = (_fVolume == 0f) ? false : true;
			TsMonoSingleton<TsGlobalManagerSGT>.Instance.SaveOption("SoundMainBGM", (m_bPlayableSoundMainBGM) ? 1 : 0);
		}

		if (null != m_dicMainBGMAudioSourceList[ePlaySequence.Sequence_2])
		{
			m_dicMainBGMAudioSourceList[ePlaySequence.Sequence_2].volume = _fVolume;
		}
	}

	/// <summary>
	/// Game music and any unlisted channel report false.
	/// </summary>
	public bool IsPlayableSound(eSoundType _eSoundType)
	{
		bool	bIsPlayable = false;

		switch (_eSoundType)
		{
			case eSoundType.SoundMainBGM:
				{
					bIsPlayable = m_bPlayableSoundMainBGM;
				}
				break;

			case eSoundType.SoundSubBGM:
				{
					bIsPlayable = m_bPlayableSoundSubBGM;
				}
				break;

			case eSoundType.SoundEffect:
				{
					bIsPlayable = m_bPlayableSoundEffect;
				}
				break;

			case eSoundType.SoundEffect_Key:
				{
					bIsPlayable = m_bPlayableSoundEffect_Key;
				}
				break;

			case eSoundType.SoundEffect_Miss:
				{
					bIsPlayable = m_bPlayableSoundEffect_Miss;
				}
				break;

			case eSoundType.SoundUI:
				{
					bIsPlayable = m_bPlayableSoundUI;
				}
				break;
		}

		return bIsPlayable;
	}

	/// <summary>
	/// Lazy clip loader. It returns true at once if the SoundData already holds a clip. Otherwise
	/// it loads the clip from Resources by strResourcePath and stores it in cResource, so later
	/// plays skip the load. It returns false for null data, an empty path or a failed load.
	/// </summary>
	bool CheckAudioClip(ref SoundData _cSoundData)
	{
		if (null == _cSoundData)
		{
			return false;
		}

		if (null != _cSoundData.cResource)
		{
			return true;
		}

		if (true == string.IsNullOrEmpty(_cSoundData.strResourcePath))
		{
			return false;
		}

		AudioClip	cAudioClip = Resources.Load(_cSoundData.strResourcePath, typeof(AudioClip)) as AudioClip;
		if (null == cAudioClip)
		{
			return false;
		}

		_cSoundData.cResource	= cAudioClip;
		return true;
	}

	/// <summary>
	/// Table-driven main BGM change. It picks the stand-by slot (Sequence_1 on first use), scales
	/// the volume by the main level and hands the switch to DelayedPlaySoundMainBGM. The slot is
	/// fixed now, before the table delay, and the playable flag is only consulted later, for the
	/// volume in the no-fade path.
	/// </summary>
	public void PlaySoundMainBGM(eSoundID _eSoundID, bool _bIsFade = true, float _fVolume = 1f)
	{
		if (eSoundID.None == _eSoundID)
		{
			return;
		}

		if (ePlaySequence.None == m_eStandByMainBGMSequence)
		{
			m_eStandByMainBGMSequence = ePlaySequence.Sequence_1;
		}

		if (false == m_dicMainBGMAudioSourceList.ContainsKey(m_eStandByMainBGMSequence))
		{
			Debug.LogError("Can't Find SoundMainBGM AudioSource~!!");
			return;
		}

		SoundTable	cSoundTable	= TsMonoSingleton<TsTableManagerSGT>.Instance.GetTable<SoundTable>();
		if (null == cSoundTable)
		{
			return;
		}

		SoundData	cSoundMainBGMData = cSoundTable.GetSoundData(eSoundType.SoundMainBGM, _eSoundID);
		if (null == cSoundMainBGMData)
		{
			Debug.LogError("Can't Find SoundBGMData~!!");
			return;
		}

		// For example, a requested 1 at a main level of 0.6 becomes 0.6.
		_fVolume *= m_dicInternalVolumeList[eSoundType.SoundMainBGM];
		StartCoroutine(DelayedPlaySoundMainBGM(m_eStandByMainBGMSequence, cSoundMainBGMData, _bIsFade, _fVolume));
	}

	/// <summary>
	/// After the table delay, loads the clip, configures and starts the stand-by slot, then either
	/// crossfades against the playing slot or stops it outright, and finally swaps the slot roles.
	/// </summary>
	IEnumerator DelayedPlaySoundMainBGM(ePlaySequence _eStandByBGMSequence, SoundData _cSoundBGMData, bool _bIsFade = true, float _fVolume = 1f)
	{
		yield return new WaitForSeconds(_cSoundBGMData.fDelayTime);

		if (false == m_dicMainBGMAudioSourceList.ContainsKey(_eStandByBGMSequence) || false == CheckAudioClip(ref _cSoundBGMData))
		{
			yield break;
		}

		m_dicMainBGMAudioSourceList[_eStandByBGMSequence].rolloffMode	= AudioRolloffMode.Linear;
		m_dicMainBGMAudioSourceList[_eStandByBGMSequence].loop			= _cSoundBGMData.bLoop;
		m_dicMainBGMAudioSourceList[_eStandByBGMSequence].clip			= _cSoundBGMData.cResource;

		// Starting at 0 when fading keeps the new clip from sounding at full volume before the
		// first fade frame.
		if (true == _bIsFade)
		{
			m_dicMainBGMAudioSourceList[_eStandByBGMSequence].volume	= 0f;
		}
		else
		{
			m_dicMainBGMAudioSourceList[_eStandByBGMSequence].volume		= (m_bPlayableSoundMainBGM == true) ? _fVolume : 0f;
		}

		m_dicMainBGMAudioSourceList[_eStandByBGMSequence].Play();

		if (true == _bIsFade)
		{
			// Only the fades started by an earlier main BGM change are stopped here; pending
			// delayed effects, the key and miss interval timers and any preview fade keep running.
			if (null != m_coMainBGMFadeIn)
			{
				StopCoroutine(m_coMainBGMFadeIn);
			}
			if (null != m_coMainBGMFadeOut)
			{
				StopCoroutine(m_coMainBGMFadeOut);
			}

			StopCoroutine("FadeInMainBGM");
			StopCoroutine("FadeOutMainBGM");

			// The range check skips None, so on the very first play there is no playing slot to
			// fade out.
			if (ePlaySequence.None < _eStandByBGMSequence && _eStandByBGMSequence < ePlaySequence.Max)
			{
				m_coMainBGMFadeIn = StartCoroutine(FadeIn(m_dicMainBGMAudioSourceList[_eStandByBGMSequence], m_fCrossFadeTime, _fVolume));
				StartCoroutine("FadeInMainBGM", m_dicMainBGMAudioSourceList[_eStandByBGMSequence]);
			}

			if (ePlaySequence.None < m_ePlayingMainBGMSequence && m_ePlayingMainBGMSequence < ePlaySequence.Max)
			{
				m_coMainBGMFadeOut = StartCoroutine(FadeOut(m_dicMainBGMAudioSourceList[m_ePlayingMainBGMSequence], m_fCrossFadeTime, _fVolume));
				StartCoroutine("FadeOutMainBGM", m_dicMainBGMAudioSourceList[m_ePlayingMainBGMSequence]);
			}
		}
		else
		{
			if (ePlaySequence.None < m_ePlayingMainBGMSequence && m_ePlayingMainBGMSequence < ePlaySequence.Max)
			{
				m_dicMainBGMAudioSourceList[m_ePlayingMainBGMSequence].Stop();
			}
		}

		// For example, if stand-by Sequence_2 starts, it becomes the playing slot, and stand-by
		// becomes 2 + 1 = Max, which wraps to Sequence_1.
		m_ePlayingMainBGMSequence = _eStandByBGMSequence;

		m_eStandByMainBGMSequence = _eStandByBGMSequence + 1;
		if (ePlaySequence.Max <= m_eStandByMainBGMSequence)
		{
			m_eStandByMainBGMSequence = ePlaySequence.Sequence_1;
		}
	
		// Elapsed time is reset only if the previous frame-driven fade had finished. A change made
		// during a running fade keeps its elapsed time.
		if (m_dicElapsedTimeList[eSoundType.SoundMainBGM] >= m_fCrossFadeTime)
		{
			m_dicElapsedTimeList[eSoundType.SoundMainBGM] = 0;
		}

		// Turns on the frame-driven crossfade in Update_FadeMainBGM for this change.
		m_dicInProgressFadeList[eSoundType.SoundMainBGM] = true;
	}

	/// <summary>
	/// Direct play on a chosen slot with no delay, crossfade or slot rotation, always looping.
	/// Nothing happens while main BGM is not playable.
	/// </summary>
	public void PlaySoundMainBGM(AudioClip _cAudioClip, ePlaySequence _ePlaySequence = ePlaySequence.Sequence_1, float _fVolume = 1f)
	{
		if (false == m_bPlayableSoundMainBGM)
		{
			return;
		}

		// If the slot's source compares equal to null, for example after its object was destroyed,
		// a bare source is created on a new object outside the source root. A slot with no
		// dictionary entry throws here.
		if (m_dicMainBGMAudioSourceList[_ePlaySequence] == null)
		{
			GameObject goMainBGM = new GameObject("MainBGM");
			m_dicMainBGMAudioSourceList[_ePlaySequence] = goMainBGM.AddComponent<AudioSource>();
		}

		// The volume is scaled by the channel level here; the string overload passes its volume
		// unscaled, so the channel level applies once.
		_fVolume *= m_dicInternalVolumeList[eSoundType.SoundMainBGM];

		m_dicMainBGMAudioSourceList[_ePlaySequence].rolloffMode		= AudioRolloffMode.Linear;
		m_dicMainBGMAudioSourceList[_ePlaySequence].loop			= true;
		m_dicMainBGMAudioSourceList[_ePlaySequence].volume			= (m_bPlayableSoundMainBGM == true) ? _fVolume : 0f;
		m_dicMainBGMAudioSourceList[_ePlaySequence].clip			= _cAudioClip;
		m_dicMainBGMAudioSourceList[_ePlaySequence].Play();
	}

	public void PlaySoundMainBGM(uint _uiFieldID, ePlaySequence _ePlaySequence = ePlaySequence.Sequence_1, float _fVolume = 1f)
	{
		_fVolume *= m_dicInternalVolumeList[eSoundType.SoundMainBGM];
	}

	/// <summary>
	/// Loads the clip from Resources under Sound/BGM/ and delegates to the clip overload. For
	/// example, "Title" loads Sound/BGM/Title.
	/// </summary>
	public void PlaySoundMainBGM(string _strSoundPath, ePlaySequence _eBGMType = ePlaySequence.Sequence_1, float _fVolume = 1f)
	{
		if (false == m_bPlayableSoundMainBGM)
		{
			return;
		}

		AudioClip	cAudioClip = Resources.Load("Sound/BGM/" + _strSoundPath, typeof(AudioClip)) as AudioClip;
		if (null == cAudioClip)
		{
			Debug.LogError("Can't Find BGM Sound Resource~!! : " + _strSoundPath);
			return;
		}

		PlaySoundMainBGM(cAudioClip, _eBGMType, _fVolume);
	}

	/// <summary>
	/// Stops both main slots at once. Slot fields, the in-progress flag and any running fade
	/// coroutines are left unchanged.
	/// </summary>
	public void StopMainBGM()
	{
		if (null != m_dicMainBGMAudioSourceList[ePlaySequence.Sequence_1])
		{
			m_dicMainBGMAudioSourceList[ePlaySequence.Sequence_1].Stop();
		}

		if (null != m_dicMainBGMAudioSourceList[ePlaySequence.Sequence_2])
		{
			m_dicMainBGMAudioSourceList[ePlaySequence.Sequence_2].Stop();
		}
	}

	/// <summary>
	/// Same flow as the main BGM version, except it returns at once when sub BGM is not playable.
	/// </summary>
	public void PlaySoundSubBGM(eSoundID _eSoundID, bool _bIsFade = true, float _fVolume = 1f)
	{
		if (false == m_bPlayableSoundSubBGM)
		{
			return;
		}

		if (eSoundID.None == _eSoundID)
		{
			return;
		}

		if (ePlaySequence.None == m_eStandBySubBGMSequence)
		{
			m_eStandBySubBGMSequence = ePlaySequence.Sequence_1;
		}

		if (false == m_dicSubBGMAudioSourceList.ContainsKey(m_eStandBySubBGMSequence))
		{
			Debug.LogError("Can't Find SoundSubBGM AudioSource~!!");
			return;
		}

		SoundTable	cSoundTable	= TsMonoSingleton<TsTableManagerSGT>.Instance.GetTable<SoundTable>();
		if (null == cSoundTable)
		{
			return;
		}

		SoundData	cSoundSubBGMData = cSoundTable.GetSoundData(eSoundType.SoundSubBGM, _eSoundID);
		if (null == cSoundSubBGMData)
		{
			Debug.LogError("Can't Find SoundBGMData~!!");
			return;
		}
		// Scales the request by the sub level, for example 0.5 at level 0.8 gives 0.4.
		_fVolume *= m_dicInternalVolumeList[eSoundType.SoundSubBGM];

		StartCoroutine(DelayedPlaySoundSubBGM(m_eStandBySubBGMSequence, cSoundSubBGMData, _bIsFade,_fVolume));
	}

	/// <summary>
	/// Sub BGM counterpart of DelayedPlaySoundMainBGM: same slot preparation, crossfade and swap,
	/// but with the sub slots, handles and fade flag.
	/// </summary>
	IEnumerator DelayedPlaySoundSubBGM(ePlaySequence _eStandByBGMSequence, SoundData _cSoundBGMData, bool _bIsFade = false, float _fVolume = 1f)
	{
		yield return new WaitForSeconds(_cSoundBGMData.fDelayTime);

		if ( false == m_dicSubBGMAudioSourceList.ContainsKey(_eStandByBGMSequence) || false == CheckAudioClip(ref _cSoundBGMData))
		{
			yield break;
		}

		m_dicSubBGMAudioSourceList[_eStandByBGMSequence].rolloffMode	= AudioRolloffMode.Linear;
		m_dicSubBGMAudioSourceList[_eStandByBGMSequence].loop			= _cSoundBGMData.bLoop;
		m_dicSubBGMAudioSourceList[_eStandByBGMSequence].clip			= _cSoundBGMData.cResource;

		if (true == _bIsFade)
		{
			m_dicSubBGMAudioSourceList[_eStandByBGMSequence].volume	= 0f;
		}
		else
		{
			m_dicSubBGMAudioSourceList[_eStandByBGMSequence].volume		= (m_bPlayableSoundSubBGM == true) ? _fVolume : 0;
		}

		m_dicSubBGMAudioSourceList[_eStandByBGMSequence].Play();

		if (true == _bIsFade)
		{
			if (null != m_coSubBGMFadeIn)
			{
				StopCoroutine(m_coSubBGMFadeIn);
			}
			if (null != m_coSubBGMFadeOut)
			{
				StopCoroutine(m_coSubBGMFadeOut);
			}

			StopCoroutine("FadeInSubBGM");
			StopCoroutine("FadeOutSubBGM");

			if (ePlaySequence.None < _eStandByBGMSequence && _eStandByBGMSequence < ePlaySequence.Max)
			{
				m_coSubBGMFadeIn = StartCoroutine(FadeIn(m_dicSubBGMAudioSourceList[_eStandByBGMSequence], m_fCrossFadeTime,_fVolume));
				StartCoroutine("FadeInSubBGM", m_dicSubBGMAudioSourceList[_eStandByBGMSequence]);
			}
			if (ePlaySequence.None < m_ePlayingSubBGMSequence && m_ePlayingSubBGMSequence < ePlaySequence.Max)
			{
				m_coSubBGMFadeOut = StartCoroutine(FadeOut(m_dicSubBGMAudioSourceList[m_ePlayingSubBGMSequence], m_fCrossFadeTime,_fVolume));
				StartCoroutine("FadeOutSubBGM", m_dicSubBGMAudioSourceList[m_ePlayingSubBGMSequence]);
			}
		}
		else
		{
			if (ePlaySequence.None < m_ePlayingSubBGMSequence && m_ePlayingSubBGMSequence < ePlaySequence.Max)
			{
				m_dicSubBGMAudioSourceList[m_ePlayingSubBGMSequence].Stop();
			}
		}

		m_ePlayingSubBGMSequence = _eStandByBGMSequence;

		m_eStandBySubBGMSequence = _eStandByBGMSequence + 1;
		if (ePlaySequence.Max <= m_eStandBySubBGMSequence)
		{
			m_eStandBySubBGMSequence = ePlaySequence.Sequence_1;
		}

		// As for main BGM, elapsed time resets only after the previous sub fade has finished.
		if (m_dicElapsedTimeList[eSoundType.SoundSubBGM] >= m_fCrossFadeTime)
		{
			m_dicElapsedTimeList[eSoundType.SoundSubBGM] = 0;
		}

		// Setting this also makes Update_AdjustBGMRate start ducking both BGM rates toward 0.7.
		m_dicInProgressFadeList[eSoundType.SoundSubBGM] = true;
	}

	/// <summary>
	/// Direct looping play on a chosen sub slot with no delay, fade or slot rotation, with the
	/// volume scaled by the sub level.
	/// </summary>
	public void PlaySoundSubBGM(AudioClip _cAudioClip, ePlaySequence _ePlaySequence = ePlaySequence.Sequence_1, float _fVolume = 1f)
	{
		if (false == m_bPlayableSoundMainBGM)
		{
			return;
		}

		if (m_dicSubBGMAudioSourceList[_ePlaySequence] == null)
		{
			GameObject goSubBGM = new GameObject("SubBGM");
			m_dicSubBGMAudioSourceList[_ePlaySequence] = goSubBGM.AddComponent<AudioSource>();
		}

		_fVolume *= m_dicInternalVolumeList[eSoundType.SoundSubBGM];

		m_dicSubBGMAudioSourceList[_ePlaySequence].rolloffMode		= AudioRolloffMode.Linear;
		m_dicSubBGMAudioSourceList[_ePlaySequence].loop				= true;
		m_dicSubBGMAudioSourceList[_ePlaySequence].volume			= (m_bPlayableSoundMainBGM == true) ? _fVolume : 0;
		m_dicSubBGMAudioSourceList[_ePlaySequence].clip				= _cAudioClip;
		m_dicSubBGMAudioSourceList[_ePlaySequence].Play();
	}

	public void PlaySoundSubBGM(uint _uiFieldID, ePlaySequence _ePlaySequence = ePlaySequence.Sequence_1, float _fVolume = 1f)
	{
		_fVolume *= m_dicInternalVolumeList[eSoundType.SoundSubBGM];
	}

	/// <summary>
	/// Loads the clip from Resources under Sound/BGM/, the same folder the main BGM string overload
	/// uses, then delegates to the clip overload.
	/// </summary>
	public void PlaySoundSubBGM(string _strSoundPath, ePlaySequence _eBGMType = ePlaySequence.Sequence_1, float _fVolume = 1f)
	{
		if (false == m_bPlayableSoundMainBGM)
		{
			return;
		}

		AudioClip	cAudioClip = Resources.Load("Sound/BGM/" + _strSoundPath, typeof(AudioClip)) as AudioClip;
		if (null == cAudioClip)
		{
			Debug.LogError("Can't Find BGM Sound Resource~!! : " + _strSoundPath);
			return;
		}

		PlaySoundSubBGM(cAudioClip, _eBGMType, _fVolume);
	}

	/// <summary>
	/// Stops both sub slots. Slot fields and any running fades are left unchanged.
	/// </summary>
	public void StopSubBGM()
	{
		if (null != m_dicSubBGMAudioSourceList[ePlaySequence.Sequence_1])
		{
			m_dicSubBGMAudioSourceList[ePlaySequence.Sequence_1].Stop();
		}

		if (null != m_dicSubBGMAudioSourceList[ePlaySequence.Sequence_2])
		{
			m_dicSubBGMAudioSourceList[ePlaySequence.Sequence_2].Stop();
		}
	}

	/// <summary>
	/// Opens one repeat-block window: sets the flag, waits m_fInterval, then clears it. Callers
	/// start it only while the flag is clear, so at most one window is open at a time.
	/// </summary>
	IEnumerator CheckIntervalSoundEffect_Key()
	{
		m_bUsedSoundEffect_Key	= true;

		yield return new WaitForSeconds(m_fInterval);

		m_bUsedSoundEffect_Key	= false;
	}

	IEnumerator CheckIntervalSoundEffect_Miss()
	{
		m_bUsedSoundEffect_Miss = true;

		yield return new WaitForSeconds(m_fInterval);

		m_bUsedSoundEffect_Miss = false;
	}

	/// <summary>
	/// Throttled miss sound, ignored while effects are not playable or within m_fInterval of the
	/// previous one. On Android it plays the next native ID in turn at volume 1. Elsewhere it plays
	/// the item_fail effect through the table path.
	/// </summary>
	public void PlayOneShotSoundEffect_Miss(float _fVolume = 1f)
	{
		if (false == m_bPlayableSoundEffect)
		{
			return;
		}

		if (true == m_bUsedSoundEffect_Miss)
		{
			return;
		}

		StopCoroutine("CheckIntervalSoundEffect_Miss");
		StartCoroutine("CheckIntervalSoundEffect_Miss");

		if(Application.platform == RuntimePlatform.Android)
		{
			// Requires InitSoundEffect to have filled the list. The post-increment plays the
			// current index and then advances it; for example, with 16 IDs, index 15 plays and the
			// counter wraps to 0.
			AndroidNativeAudio.play(m_listANASoundMissIDlist[m_iCurrentANASound++], 1f);

			if (m_iCurrentANASound >= m_listANASoundMissIDlist.Count)
			{
				m_iCurrentANASound = 0;
			}
		}
		else
		{
			PlayOneShotSoundEffect(eSoundID.SoundEffect_item_fail, 1f);
		}
	}

	/// <summary>
	/// Throttled key sound, skipped entirely in the TSBeat_Tool scene. Off Android it plays
	/// whatever clip the stand-by key source already holds, at the effect level, and then rotates
	/// through the four key slots.
	/// </summary>
	public void PlayOneShotSoundEffect_Key(float _fVolume = 1f)
	{
		if( SceneManager.GetActiveScene().name.Equals( "TSBeat_Tool" ) == true )
		{
			return;
		}

		if ( false == m_bPlayableSoundEffect)
		{
			return;
		}

		if (true == m_bUsedSoundEffect_Key)
		{
			return;
		}

		StopCoroutine("CheckIntervalSoundEffect_Key");
		StartCoroutine("CheckIntervalSoundEffect_Key");

		if(Application.platform == RuntimePlatform.Android)
		{
			AndroidNativeAudio.play(m_listANASoundKeyIDlist[m_iCurrentANASound++], 1f);

			if (m_iCurrentANASound >= m_listANASoundKeyIDlist.Count)
			{
				m_iCurrentANASound = 0;
			}
		}
		else
		{
			eSoundID	eID		= eSoundID.None;

			if (eSoundEffectPlaySequence.None == m_eStandBySoundEffectKeySequence)
			{
				m_eStandBySoundEffectKeySequence = eSoundEffectPlaySequence.Sequence_1;
			}

			// Slots normally exist from Initialize. This fallback creates a source on a new object
			// outside the source root.
			if (false == m_dicSoundEffectKeyAudioSourceList.ContainsKey(m_eStandBySoundEffectKeySequence))
			{
				GameObject	goSoundEffectKey	= new GameObject(m_eStandBySoundEffectKeySequence.ToString());
				if (null == goSoundEffectKey)
				{
					return;
				}

				m_dicSoundEffectKeyAudioSourceList.Add(m_eStandBySoundEffectKeySequence, goSoundEffectKey.AddComponent<AudioSource>());
			}

			_fVolume	*= m_dicInternalVolumeList[eSoundType.SoundEffect];

			if (false == m_dicSoundEffectKeyAudioSourceList.ContainsKey(m_eStandBySoundEffectKeySequence))
			{
				return;
			}

			m_dicSoundEffectKeyAudioSourceList[m_eStandBySoundEffectKeySequence].volume		= _fVolume;
			m_dicSoundEffectKeyAudioSourceList[m_eStandBySoundEffectKeySequence].Play();

			// The previous slot is muted rather than stopped, so only the newest key sound is
			// heard while the older one keeps running silently.
			if (eSoundEffectPlaySequence.None < m_ePlayingSoundEffectKeySequence && m_ePlayingSoundEffectKeySequence < eSoundEffectPlaySequence.Max)
			{
				m_dicSoundEffectKeyAudioSourceList[m_ePlayingSoundEffectKeySequence].volume	= 0;
			}

			m_ePlayingSoundEffectKeySequence = m_eStandBySoundEffectKeySequence;

			// For example, Sequence_4 + 1 reaches Max and wraps to Sequence_1.
			m_eStandBySoundEffectKeySequence = m_eStandBySoundEffectKeySequence + 1;

			if (eSoundEffectPlaySequence.Max <= m_eStandBySoundEffectKeySequence)
			{
				m_eStandBySoundEffectKeySequence	= eSoundEffectPlaySequence.Sequence_1;
			}
		}
	}

	/// <summary>
	/// Pauses a key slot once one length of its clip has passed, so the slot must have a clip when
	/// this starts.
	/// </summary>
	IEnumerator PauseSoundEffectKeyAudioSurce(eSoundEffectPlaySequence _eSoundEffectSequence)
	{
		yield return new WaitForSeconds(m_dicSoundEffectKeyAudioSourceList[_eSoundEffectSequence].clip.length);
		m_dicSoundEffectKeyAudioSourceList[_eSoundEffectSequence].Pause();
	}

	/// <summary>
	/// Table-driven key effect into the stand-by key slot, with an optional crossfade against the
	/// playing key slot. The slot is chosen at call time, and the rotation advances only after the
	/// delay.
	/// </summary>
	public void PlayOneShotSoundEffect_Key(eSoundID _eSoundID, bool _bIsFade = false, float _fVolume = 1f)
	{
		if (false == m_bPlayableSoundEffect)
		{
			return;
		}

		if (eSoundID.None == _eSoundID)
		{
			return;
		}

		if (eSoundEffectPlaySequence.None == m_eStandBySoundEffectKeySequence)
		{
			m_eStandBySoundEffectKeySequence = eSoundEffectPlaySequence.Sequence_1;
		}

		if (false == m_dicSoundEffectKeyAudioSourceList.ContainsKey(m_eStandBySoundEffectKeySequence))
		{
			GameObject	goSoundEffectKey	= new GameObject(m_eStandBySoundEffectKeySequence.ToString());
			if (null == goSoundEffectKey)
			{
				return;
			}

			m_dicSoundEffectKeyAudioSourceList.Add(m_eStandBySoundEffectKeySequence, goSoundEffectKey.AddComponent<AudioSource>());
		}

		SoundTable	cSoundTable	= TsMonoSingleton<TsTableManagerSGT>.Instance.GetTable<SoundTable>();
		if (null == cSoundTable)
		{
			return;
		}

		SoundData	cSoundEffectData = cSoundTable.GetSoundData(eSoundType.SoundEffect, _eSoundID);
		if (null == cSoundEffectData)
		{
			Debug.LogError("Can't Find SoundEffectData~!!");
			return;
		}

		_fVolume *= m_dicInternalVolumeList[eSoundType.SoundEffect];

		StartCoroutine(DelayedPlayOneShotSoundEffect_Key(m_eStandBySoundEffectKeySequence, cSoundEffectData, _bIsFade, _fVolume));
	}

	/// <summary>
	/// Same steps as DelayedPlaySoundMainBGM, applied to the four key slots, without fade handles
	/// or a frame-driven fade flag.
	/// </summary>
	IEnumerator DelayedPlayOneShotSoundEffect_Key(eSoundEffectPlaySequence _eStandBySoundEffectSequence, SoundData _cSoundEffectData, bool _bIsFade, float _fVolume)
	{
		if (null == _cSoundEffectData)
		{
			yield break;
		}

		yield return new WaitForSeconds(_cSoundEffectData.fDelayTime);

		if (false == m_dicSoundEffectKeyAudioSourceList.ContainsKey(_eStandBySoundEffectSequence) || false == CheckAudioClip(ref _cSoundEffectData))
		{
			yield break;
		}

		m_dicSoundEffectKeyAudioSourceList[_eStandBySoundEffectSequence].rolloffMode	= AudioRolloffMode.Linear;
		m_dicSoundEffectKeyAudioSourceList[_eStandBySoundEffectSequence].loop			= _cSoundEffectData.bLoop;
		m_dicSoundEffectKeyAudioSourceList[_eStandBySoundEffectSequence].clip			= _cSoundEffectData.cResource;
		if (true == _bIsFade)
		{
			m_dicSoundEffectKeyAudioSourceList[_eStandBySoundEffectSequence].volume	= 0;
		}
		else
		{
			m_dicSoundEffectKeyAudioSourceList[_eStandBySoundEffectSequence].volume	= _fVolume;
		}

		m_dicSoundEffectKeyAudioSourceList[_eStandBySoundEffectSequence].Play();

		if (_bIsFade)
		{
			if (eSoundEffectPlaySequence.None < _eStandBySoundEffectSequence && _eStandBySoundEffectSequence < eSoundEffectPlaySequence.Max)
			{
				StartCoroutine(FadeIn(m_dicSoundEffectKeyAudioSourceList[_eStandBySoundEffectSequence], m_fCrossFadeTime, _fVolume));
			}
			if (eSoundEffectPlaySequence.None < m_ePlayingSoundEffectKeySequence && m_ePlayingSoundEffectKeySequence < eSoundEffectPlaySequence.Max)
			{
				StartCoroutine(FadeOut(m_dicSoundEffectKeyAudioSourceList[m_ePlayingSoundEffectKeySequence], m_fCrossFadeTime, _fVolume));
			}
		}
		else
		{
			if (eSoundEffectPlaySequence.None < m_ePlayingSoundEffectKeySequence && m_ePlayingSoundEffectKeySequence < eSoundEffectPlaySequence.Max)
			{
				m_dicSoundEffectKeyAudioSourceList[m_ePlayingSoundEffectKeySequence].Stop();
			}
		}

		m_ePlayingSoundEffectKeySequence = _eStandBySoundEffectSequence;

		m_eStandBySoundEffectKeySequence = _eStandBySoundEffectSequence + 1;

		if (eSoundEffectPlaySequence.Max <= m_eStandBySoundEffectKeySequence)
		{
			m_eStandBySoundEffectKeySequence	= eSoundEffectPlaySequence.Sequence_1;
		}
	}

	/// <summary>
	/// Plays on the target object's own AudioSource, added if absent, instead of a pooled slot.
	/// With no table delay it plays at once through PlayOneShot, which lets overlapping calls layer
	/// on one source. Otherwise the coroutine below plays it after fDelayTime.
	/// </summary>
	public void PlayOneShotSoundEffect_Key(eSoundID _eSoundID, GameObject _goTarget, float _fVolume = 1f)
	{
		if (false == m_bPlayableSoundEffect)
		{
			return;
		}

		if (eSoundID.None == _eSoundID)
		{
			return;
		}

		if (null == _goTarget)
		{
			Debug.LogError("[SoundEffect] Target is null..");
			return;
		}

		SoundTable	cSoundTable	= TsMonoSingleton<TsTableManagerSGT>.Instance.GetTable<SoundTable>();
		if (null == cSoundTable)
		{
			return;
		}

		SoundData	cSoundEffectData = cSoundTable.GetSoundData(eSoundType.SoundEffect, _eSoundID);
		if (null == cSoundEffectData)
		{
			Debug.LogError("Can't Find SoundEffectData~!!");
			return;
		}

		if(CheckAudioClip(ref cSoundEffectData) == false)
		{
			return;
		}

		AudioClip	cAudioClip = cSoundEffectData.cResource;
		if( null == cAudioClip)
		{
			Debug.LogError("Can't Find Sound Resource~!! : " + cSoundEffectData.strResourcePath);
			return;
		}

		AudioSource	cAudioSource = _goTarget.GetComponent<AudioSource>();
		if ( null == cAudioSource )
		{
			cAudioSource = _goTarget.AddComponent<AudioSource>();
		}
		cAudioSource.rolloffMode = AudioRolloffMode.Linear;
		_fVolume *= m_dicInternalVolumeList[eSoundType.SoundEffect];

		if (0f >= cSoundEffectData.fDelayTime)
		{
			cAudioSource.PlayOneShot(cAudioClip, _fVolume);
		}
		else
		{
			StartCoroutine(DelayedPlayOneShotSoundEffect_Key(cSoundEffectData.fDelayTime, cAudioSource, cAudioClip, _fVolume));
		}
	}

	IEnumerator DelayedPlayOneShotSoundEffect_Key(float _fDelay, AudioSource _cTargetAudioSource, AudioClip _cAudioClip, float _fVolume)
	{
		yield return new WaitForSeconds(_fDelay);

		_cTargetAudioSource.PlayOneShot(_cAudioClip, _fVolume);
	}

	/// <summary>
	/// Uses the target's first AudioSource, added if absent, and replaces its clip with a looping
	/// one. Any sound that source was already playing is cut off.
	/// </summary>
	public void PlayLoopSoundEffect_Key(eSoundID _eSoundID, GameObject _goTarget, float _fVolume = 1f)
	{
		if (false == m_bPlayableSoundEffect)
		{
			return;
		}

		if (eSoundID.None == _eSoundID)
		{
			return;
		}

		if (null == _goTarget)
		{
			Debug.LogError("[SoundEffect] Target is null..");
			return;
		}

		SoundTable	cSoundTable	= TsMonoSingleton<TsTableManagerSGT>.Instance.GetTable<SoundTable>();
		if (null == cSoundTable)
		{
			return;
		}

		SoundData	cSoundEffectData = cSoundTable.GetSoundData(eSoundType.SoundEffect, _eSoundID);
		if (null == cSoundEffectData)
		{
			Debug.LogError("Can't Find SoundEffectData~!!");
			return;
		}

		if(CheckAudioClip(ref cSoundEffectData) == false)
		{
			return;
		}

		AudioClip	cAudioClip = cSoundEffectData.cResource;
		if( null == cAudioClip )
		{
			Debug.LogError("Can't Find Sound Resource~!! : " + cSoundEffectData.strResourcePath);
			return;
		}

		AudioSource	cAudioSource = _goTarget.GetComponent<AudioSource>();
		if ( null == cAudioSource )
		{
			cAudioSource = _goTarget.AddComponent<AudioSource>();
		}
		_fVolume *= m_dicInternalVolumeList[eSoundType.SoundEffect];

		cAudioSource.rolloffMode = AudioRolloffMode.Linear;
		cAudioSource.loop		= true;
		cAudioSource.volume		= _fVolume;
		cAudioSource.clip		= cAudioClip;
		cAudioSource.playOnAwake	= false;
		cAudioSource.Play();
	}

	/// <summary>
	/// Adds a source if the target has none, so the calls below always have a source to act on.
	/// Loop is cleared before Stop.
	/// </summary>
	public void StopLoopSoundEffect_Key(GameObject _goTarget)
	{
		if (null == _goTarget.GetComponent<AudioSource>())
		{
			_goTarget.AddComponent<AudioSource>();
			Debug.LogWarning("Audio Source 생성");
		}

		AudioSource	cAudioSource = _goTarget.GetComponent<AudioSource>();
		if (null == cAudioSource)
		{
			Debug.LogWarning("AudioSource is Null");
		}

		cAudioSource.loop = false;
		cAudioSource.Stop();
	}

	/// <summary>
	/// Stops every key slot, including slots that were only muted by the key rotation.
	/// </summary>
	public void StopSoundEffect_Key()
	{
		foreach (KeyValuePair<eSoundEffectPlaySequence, AudioSource> kvp in m_dicSoundEffectKeyAudioSourceList)
		{
			kvp.Value.Stop();
		}
	}

	/// <summary>
	/// Table-driven one-shot on a target object, played after the table delay.
	/// </summary>
	public void PlayOneShotSoundEffect(eSoundID _eSoundID, GameObject _goTarget, float _fVolume = 1f)
	{
		if (false == m_bPlayableSoundEffect)
		{
			return;
		}

		if (eSoundID.None == _eSoundID)
		{
			return;
		}

		if (null == _goTarget)
		{
			Debug.LogError("[SoundEffect] Target is null..");
			return;
		}

		SoundTable	cSoundTable	= TsMonoSingleton<TsTableManagerSGT>.Instance.GetTable<SoundTable>();
		if (null == cSoundTable)
		{
			return;
		}

		SoundData	cSoundEffectData = cSoundTable.GetSoundData(eSoundType.SoundEffect, _eSoundID);
		if (null == cSoundEffectData)
		{
			Debug.LogError("Can't Find SoundEffectData~!!");
			return;
		}
		_fVolume *= m_dicInternalVolumeList[eSoundType.SoundEffect];

		StartCoroutine(DelaydPlayOneShotSoundEffect(cSoundEffectData, _goTarget, _fVolume));
	}

	/// <summary>
	/// Reuses the first AudioSource on the target that is not playing, or adds a new one if all are
	/// busy, so an effect is not placed on a source that is already playing.
	/// </summary>
	IEnumerator DelaydPlayOneShotSoundEffect(SoundData _cSoundData, GameObject _goTarget, float _fVolume)
	{
		yield return new WaitForSeconds(_cSoundData.fDelayTime);

		if (false == CheckAudioClip(ref _cSoundData))
		{
			yield break;
		}

		AudioClip	cAudioClip = _cSoundData.cResource;
		if( null != cAudioClip)
		{
			AudioSource cAudioSource = null;
			AudioSource[]	arrAudioSource = _goTarget.GetComponents<AudioSource>();
			if (0 < arrAudioSource.Length)
			{
				for (int i = 0; i < arrAudioSource.Length; i++)
				{
					if (false == arrAudioSource[i].isPlaying)
					{
						cAudioSource = arrAudioSource[i];
						break;
					}
				}
			}

			if (null == cAudioSource)
			{
				cAudioSource = _goTarget.AddComponent<AudioSource>();
			}

			cAudioSource.rolloffMode	= AudioRolloffMode.Linear;
			// Linear rolloff reaches silence at 500 units when the source is spatial.
			cAudioSource.maxDistance	= 500f;

			cAudioSource.PlayOneShot(cAudioClip, _fVolume);
		}
		else
		{
			Debug.LogError("Can't Find Sound Resource~!! : " + _cSoundData.strResourcePath);
		}
	}

	/// <summary>
	/// Table-driven looping effect on a target object, started after the table delay on an idle or
	/// new source of that object.
	/// </summary>
	public void PlayLoopSoundEffect(eSoundID _eSoundID, GameObject _goTarget, float _fVolume = 1f)
	{
		if (false == m_bPlayableSoundEffect)
		{
			return;
		}

		if (eSoundID.None == _eSoundID)
		{
			return;
		}

		if (null == _goTarget)
		{
			Debug.LogError("[SoundEffect] Target is null..");
			return;
		}

		SoundTable	cSoundTable	= TsMonoSingleton<TsTableManagerSGT>.Instance.GetTable<SoundTable>();
		if (null == cSoundTable)
		{
			return;
		}

		SoundData	cSoundEffectData = cSoundTable.GetSoundData(eSoundType.SoundEffect, _eSoundID);
		if (null == cSoundEffectData)
		{
			Debug.LogError("Can't Find SoundEffectData~!!");
			return;
		}
		_fVolume *= m_dicInternalVolumeList[eSoundType.SoundEffect];

		StartCoroutine(DelayedPlayLoopSoundEffect(cSoundEffectData, _goTarget, _fVolume));
	}

	IEnumerator DelayedPlayLoopSoundEffect(SoundData _cSoundData, GameObject _goTarget, float _fVolume)
	{
		yield return new WaitForSeconds(_cSoundData.fDelayTime);

		if (false == CheckAudioClip(ref _cSoundData))
		{
			yield break;
		}

		AudioClip	cAudioClip = _cSoundData.cResource;
		if( null != cAudioClip )
		{
			AudioSource cAudioSource = null;
			AudioSource[]	arrAudioSource = _goTarget.GetComponents<AudioSource>();
			if (0 < arrAudioSource.Length)
			{
				for (int i = 0; i < arrAudioSource.Length; i++)
				{
					if (false == arrAudioSource[i].isPlaying)
					{
						cAudioSource = arrAudioSource[i];
						break;
					}
				}
			}

			if (null == cAudioSource)
			{
				cAudioSource = _goTarget.AddComponent<AudioSource>();
			}

			cAudioSource.rolloffMode = AudioRolloffMode.Linear;
			cAudioSource.loop		= true;
			cAudioSource.volume		= _fVolume;
			cAudioSource.clip		= cAudioClip;
			cAudioSource.playOnAwake	= false;
			cAudioSource.Play();
		}
		else
		{
			Debug.LogError("Can't Find Sound Resource~!! : " + _cSoundData.strResourcePath);
		}
	}

	/// <summary>
	/// Stops only sources that are both playing and looping, so one-shots on the same object finish
	/// normally.
	/// </summary>
	public void StopLoopSoundEffect(GameObject _goTarget)
	{
		if (null == _goTarget)
		{
			return;
		}

		AudioSource[]	arrAudioSource = _goTarget.GetComponents<AudioSource>();
		if (0 >= arrAudioSource.Length)
		{
			Debug.LogWarning("AudioSource is Null");
			return;
		}

		for (int i = 0; i < arrAudioSource.Length; i++)
		{
			if (true == arrAudioSource[i].isPlaying && true == arrAudioSource[i].loop)
			{
				arrAudioSource[i].loop	= false;
				arrAudioSource[i].Stop();
			}
		}
	}

	/// <summary>
	/// Plays at the world origin.
	/// </summary>
	public void PlayOneShotSoundEffect(eSoundID _eSoundID, float _fVolume = 1f)
	{
		PlayOneShotSoundEffect(_eSoundID, Vector3.zero, _fVolume);
	}

	/// <summary>
	/// Table-driven one-shot that does not need a target object and plays after the table delay.
	/// </summary>
	public void PlayOneShotSoundEffect(eSoundID _eSoundID, Vector3 _v3Point, float _fVolume = 1f)
	{
		if (false == m_bPlayableSoundEffect)
		{
			return;
		}

		if (eSoundID.None == _eSoundID)
		{
			return;
		}

		SoundTable	cSoundTable	= TsMonoSingleton<TsTableManagerSGT>.Instance.GetTable<SoundTable>();
		if (null == cSoundTable)
		{
			return;
		}

		SoundData	cSoundEffectData = cSoundTable.GetSoundData(eSoundType.SoundEffect, _eSoundID);
		if (null == cSoundEffectData)
		{
			Debug.LogError("Can't Find SoundEffectData~!!");
			return;
		}
		_fVolume *= m_dicInternalVolumeList[eSoundType.SoundEffect];

		StartCoroutine(DelaydPlayOneShotSoundEffect(cSoundEffectData, _v3Point, _fVolume));
	}

	/// <summary>
	/// AudioSource.PlayClipAtPoint creates a temporary object at the point that removes itself once
	/// the clip ends, so no pooled slot is used.
	/// </summary>
	IEnumerator DelaydPlayOneShotSoundEffect(SoundData _cSoundEffectData, Vector3 _v3Point, float _fVolume)
	{
		yield return new WaitForSeconds(_cSoundEffectData.fDelayTime);

		if (false == CheckAudioClip(ref _cSoundEffectData))
		{
			yield break;
		}

		AudioClip	cAudioClip = _cSoundEffectData.cResource;
		if( null != cAudioClip )
		{
			AudioSource.PlayClipAtPoint(cAudioClip, _v3Point, _fVolume);
		}
		else
		{
			Debug.LogError("Can't Find Sound Resource~!! : " + _cSoundEffectData.strResourcePath);
		}
	}

	/// <summary>
	/// Plays on a caller-owned source at once, without the table delay or CheckAudioClip caching.
	/// If the load fails, the source is left with a null clip.
	/// </summary>
	public void PlaySoundEffect(AudioSource source, eSoundID _eSoundID, float _fVolume = 1f)
	{
		if (false == m_bPlayableSoundEffect)
		{
			return;
		}

		if (eSoundID.None == _eSoundID)
		{
			return;
		}

		SoundTable	cSoundTable	= TsMonoSingleton<TsTableManagerSGT>.Instance.GetTable<SoundTable>();
		if (null == cSoundTable)
		{
			return;
		}

		SoundData cSoundEffectData = cSoundTable.GetSoundData(eSoundType.SoundEffect, _eSoundID);
		if (null == cSoundEffectData)
		{
			Debug.LogError("Can't Find SoundEffectData~!!");
			return;
		}
		_fVolume *= m_dicInternalVolumeList[eSoundType.SoundEffect];

		AudioClip cAudioClip = source.clip;
		// The clip is loaded only when the source has none or the path does not contain the
		// current clip's name; otherwise the source keeps its current clip.
		if (null == source.clip || false == cSoundEffectData.strResourcePath.Contains(source.clip.name))
		{
			cAudioClip = Resources.Load(cSoundEffectData.strResourcePath, typeof(AudioClip)) as AudioClip;
		}
		source.clip = cAudioClip;
		source.volume = _fVolume;
		source.Play();
	}

	/// <summary>
	/// Chooses a loader: local Mobile items load from StreamingAssets bundles, other local items
	/// from local bundles, and remote items stream as OGG on this object when the geo-IP country is
	/// JP or load from a server bundle otherwise. Bundle loaders run on the data manager and call
	/// SetPreListeningAudioClip when they finish.
	/// </summary>
	public void LoadPreListening( TsMusicItemData _cMusicItemData, bool _bIsLocal )
	{
		m_cMusicItemData = _cMusicItemData;

		if( m_cMusicItemData == null )
		{
			Debug.LogWarning( "m_cMusicItemData is null" );
			return;
		}

		// Cancels a pending bundle load first, so its callback cannot replace the clip of this
		// newer request.
		if( m_coLoadPreListening != null && TsMonoSingleton<TsDataManagerSGT>.Exists )
		{
			SGT.Data.StopCoroutine( m_coLoadPreListening );
		}

		if( _bIsLocal == true )
		{
			if( _cMusicItemData.m_eMusicLoadType == eMusicLoadType.Mobile )
			{
				LoadPreListening_AssetBundle_StreamingAssets();
			}
			else
			{
				LoadPreListening_AssetBundle_Local();
			}
		}
		else
		{
			if( SGT.Global.GeoIPCountry == eCountry.JP )
			{
				StopCoroutine( "LoadPreListening_Streaming_Server" );
				StartCoroutine( "LoadPreListening_Streaming_Server" );
			}
			else
			{
				StopCoroutine( "LoadPreListening_Streaming_Server" );
				LoadPreListening_AssetBundle_Server();
			}
		}
	}

	public void PlayPreListening( TsMusicItemData _cMusicItemData, bool _bIsLocal = false )
	{
		LoadPreListening( _cMusicItemData, _bIsLocal );
	}

	/// <summary>
	/// Fades the preview out over frames and then stops it. The fade-in is cancelled first so the
	/// two do not fight over the volume.
	/// </summary>
	public void StopPreListening()
	{
		StopCoroutine("FadeInPreListening");
		StopCoroutine("FadeOutPreListening");

		StartCoroutine("FadeOutPreListening");
	}

	/// <summary>
	/// Restarts the fade-in by name, cancelling any fade-out still running.
	/// </summary>
	void PlayPreListeningCoroutine()
	{
		StopCoroutine("FadeInPreListening");
		StopCoroutine("FadeOutPreListening");

		StartCoroutine("FadeInPreListening");
	}

	/// <summary>
	/// Builds the path as path/prefix+name; for example, path Music, prefix P_ and name Song give
	/// Music/P_Song.
	/// </summary>
	void LoadPreListening_Resource()
	{
		string _strFolderPath = string.Format( "{0}/{1}{2}", m_cMusicItemData.m_strMusicPath, TsPath.GetPrefixInMusic( TsMusicAssetType.PreListening ), m_cMusicItemData.m_strMusicName );

		SGT.Data.LoadAsync_ForceResources<AudioClip>( _strFolderPath, SetPreListeningAudioClip );
	}

	void LoadPreListening_AssetBundle_StreamingAssets()
	{
		string _strAssetName = TsPath.GetAssetName( eAssetBundleType.music, TsMusicAssetType.PreListening, m_cMusicItemData.m_strMusicName );

		string _strAssetBundleName = TsPath.GetBundleName( eAssetBundleType.music, TsMusicAssetType.PreListening, m_cMusicItemData.m_strMusicName );

		m_coLoadPreListening = SGT.Data.LoadAsync_AssetBundleByStreamingAssetsCoroutine<AudioClip>( _strAssetBundleName, _strAssetName, SetPreListeningAudioClip );
	}

	void LoadPreListening_AssetBundle_Local()
	{
		string _strAssetName = TsPath.GetAssetName( eAssetBundleType.music, TsMusicAssetType.PreListening, m_cMusicItemData.m_strMusicName );

		string _strAssetBundleName = TsPath.GetBundleName( eAssetBundleType.music, TsMusicAssetType.PreListening, m_cMusicItemData.m_strMusicName );

		m_coLoadPreListening = SGT.Data.LoadAsync_ForceLocalAssetBundleCoroutine<AudioClip>( _strAssetBundleName, _strAssetName, SetPreListeningAudioClip );
	}

	void LoadPreListening_AssetBundle_Server()
	{
		string _strAssetName = TsPath.GetAssetName( eAssetBundleType.music, TsMusicAssetType.PreListening, m_cMusicItemData.m_strMusicName );

		string _strAssetBundleName = TsPath.GetBundleName( eAssetBundleType.music, TsMusicAssetType.PreListening, m_cMusicItemData.m_strMusicName );

		m_coLoadPreListening = SGT.Data.LoadAsync_ForceServerAssetBundleCoroutine<AudioClip>( _strAssetBundleName, _strAssetName, SetPreListeningAudioClip );
	}

	/// <summary>
	/// Waits until the download reports at least 1% progress, then gives up on an error. Otherwise
	/// it takes a streamed OGG clip and waits until the clip's load state is no longer Loading,
	/// Unloaded or Unloading. Only a clip that ends up Loaded starts the fade-in.
	/// </summary>
	IEnumerator LoadPreListening_Streaming_Server()
	{
		string _strAssetName = TsPath.GetAssetName( eAssetBundleType.music, TsMusicAssetType.PreListening, m_cMusicItemData.m_strMusicName );

		string strURL = string.Format( "{0}/music/{1}/{2}.ogg", TsPath.GetURL_AssetBundlesWithPlatform(), m_cMusicItemData.m_strMusicName, _strAssetName );
		WWW www = new WWW(strURL);
		while( www.progress < 0.01f  )
		{
			Debug.Log( www.progress );
			yield return null;
		}

		if( string.IsNullOrEmpty( www.error ) == false )
		{
			Debug.Log( www.error );
			yield break;
		}

		yield return null;

		m_asPreListening.clip = www.GetAudioClip( false, true, AudioType.OGGVORBIS );

		while( m_asPreListening.clip.loadState == AudioDataLoadState.Loading ||
				m_asPreListening.clip.loadState == AudioDataLoadState.Unloaded ||
				m_asPreListening.clip.loadState == AudioDataLoadState.Unloading )
		{
			yield return null;
		}

		if( m_asPreListening.clip.loadState == AudioDataLoadState.Loaded )
		{
			PlayPreListeningCoroutine();
		}
	}

	/// <summary>
	/// Load callback. It clears the pending handle, then installs the clip. A null clip leaves the
	/// preview silent.
	/// </summary>
	void SetPreListeningAudioClip( AudioClip _cAudioClip )
	{
		if( null != m_coLoadPreListening )
		{
			m_coLoadPreListening = null;
		}

		m_asPreListening.clip = _cAudioClip;

		if( m_asPreListening.clip == null )
		{
			Debug.LogWarning( "_cAudioClip is null" );
			return;
		}

		PlayPreListeningCoroutine();
	}

	/// <summary>
	/// Restarts the preview from the beginning and raises its volume by 2 per second until it
	/// reaches the BGM level; for example, 0.8 is reached in 0.4 s. The last frame can overshoot
	/// the target by one step.
	/// </summary>
	IEnumerator FadeInPreListening()
	{
		m_asPreListening.time = 0f;
		m_asPreListening.volume = 0f;
		m_asPreListening.loop = true;
		m_asPreListening.Play();

		while (m_asPreListening.volume < SGT.Global.Sound_BGM)
		{
			m_asPreListening.volume += Time.deltaTime * 2.0f;
			yield return null;
		}
	}

	/// <summary>
	/// Lowers the volume by 2 per second until it is at or below 0, then stops the preview. From 1
	/// this takes about 0.5 s.
	/// </summary>
	IEnumerator FadeOutPreListening()
	{
		while (0f < m_asPreListening.volume)
		{
			m_asPreListening.volume -= Time.deltaTime * 2.0f;
			yield return null;
		}

		m_asPreListening.Stop();
	}

	/// <summary>
	/// Immediate stop with no fade, which also cancels a streaming download run by this object.
	/// Bundle loads running on the data manager are not stopped here.
	/// </summary>
	public void ForceStopPreListening()
	{
		StopCoroutine( "LoadPreListening_Streaming_Server" );
		StopCoroutine("FadeInPreListening");
		StopCoroutine("FadeOutPreListening");

		m_asPreListening.Stop();
	}
}
