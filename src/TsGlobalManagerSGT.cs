/*
 * Holds app-wide settings and session state in one singleton and restores part of them at startup.
 * Start runs Init, which disables screen sleep and reads language, note speed, difficulty and
 * country from SGT.Data. Init then sets the OS to Android and compares the app version with the
 * saved one, clearing the track selection when it changed. The sound, sync, display and sort
 * settings load only when InitAllSettings is called. Language, NoteSpeed and Difficulty save on
 * assignment, and Sound_FX and Sound_BGM push volumes; most other setters just store the value.
 * The class also offers Base64 object serialization, store-page openers, rotation and vibration
 * helpers.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Runtime.Serialization.Formatters.Binary;




public class TsGlobalManagerSGT : TsMonoSingleton<TsGlobalManagerSGT> {


	/// <summary>
	/// Set true only after Init returns in Start, so it reads false while Init runs, and stays
	/// false if Init throws.
	/// </summary>
	private bool m_bInitialized = false;
	public bool Initialized {
		get {
			return m_bInitialized;
		}
	}

	private Coroutine m_coDelayedPlayAD = null;

	/// <summary>
	/// 270버전 이전의 트랙 선택 정보 Clear
	/// 
	/// [2018-01-12]
	/// 270버전 이전의 트랙 선택 정보는 유효하지 않으므로 
	/// 270버전부터 270버전 이전 트랙 선택 정보를 지우도록 한다.
	/// 270버전 이후는 set 값에 따라 처리된다.
	/// </summary>
	private bool m_bClearSelected_Before_270 = false;
	public bool bClearSelected_Before_270
	{
		get { return m_bClearSelected_Before_270; }
		set { m_bClearSelected_Before_270 = value; }
	}

	/// <summary>
	/// [Offline] 오프라인 모드로 진행.
	/// </summary>
	private bool m_bUseOfflineMode = false;
	public bool UseOfflineMode {
		get {
			return m_bUseOfflineMode;
		}
		set {
			m_bUseOfflineMode = value;
		}
	}

	/// <summary>
	/// Server Type(Web API Router Host)
	/// </summary>
	[SerializeField]
	TsServerRouterSGT.eRoutingServerType m_eServerType = TsServerRouterSGT.eRoutingServerType.real;
	public TsServerRouterSGT.eRoutingServerType ServerType {
		get {
			return m_eServerType;
		}
		set {
			m_eServerType = value;
		}
	}

	/// <summary>
	/// OS
	/// 
	/// default : android
	/// </summary>
	[SerializeField]
	eOS m_eOS = eOS.Android;
	public eOS OS {
		get {
			return m_eOS;
		}
		set {
			m_eOS = value;
		}
	}

	/// <summary>
	/// Resource Load Type
	/// </summary>
	[SerializeField]
	eResourceLoadType m_eResourceLoadType;
	public eResourceLoadType ResourceLoadType {
		get {
			return m_eResourceLoadType;
		}
		set {
			m_eResourceLoadType = value;
		}
	}

	/// <summary>
	/// Table Load Type
	/// </summary>
	[SerializeField]
	eTableLoadType m_eTableLoadType;
	public eTableLoadType TableLoadType {
		get {
			return m_eTableLoadType;
		}
		set {
			m_eTableLoadType = value;
		}
	}

	/// <summary>
	/// Current Language
	/// 
	/// default : eLanguage.ZH_CHS
	/// </summary>
	[SerializeField]
	eLanguage m_eLanguage = eLanguage.ZH_CHS;
	public eLanguage Language {
		get {
			return m_eLanguage;
		}
		set {
			m_eLanguage = value;
			// Assigning None replaces it with the system language and saves that, so a stored None
			// never survives LoadLanguage. Any other value is kept but not saved here.
			if (m_eLanguage == eLanguage.None) {
				m_eLanguage = TsUtil.GetSystemLanguage();
				SGT.Data.Save_Language(m_eLanguage);
			}
		}
	}

	/// <summary>
	/// Country
	/// </summary>
	[SerializeField]
	eCountry m_eCountry;         // 싱글/멀티/콜렉션(곡)
	public eCountry Country {
		get {
			return m_eCountry;
		}
		set {
			m_eCountry = value;
		}
	}

	/// <summary>
	///  현재 region 정보
	/// 
	/// default : US
	/// </summary>
	[SerializeField]
	eCountry m_eGeoIPCountry = eCountry.US;    
	public eCountry GeoIPCountry {
		get {
			// NONE is reported as US, so this getter never returns NONE.
			if (m_eGeoIPCountry == eCountry.NONE) {
				return eCountry.US;
			}
			return m_eGeoIPCountry;
		}
		set {
			m_eGeoIPCountry = value;
		}
	}

	/// <summary>
	/// 회원 등록 정보
	/// 
	/// default : US
	/// </summary>
	[SerializeField]
	eCountry m_eRegCountry = eCountry.US;       // 스토어 (구매, 구독, 선물, 이벤트, 등)
	public eCountry RegCountry {
		get {
			// Unlike the other two country getters, NONE maps to GO here rather than US.
			if (m_eRegCountry == eCountry.NONE) {
				return eCountry.GO;
			}
			return m_eRegCountry;
		}
		set {
			m_eRegCountry = value;
		}
	}

	/// <summary>
	/// iOS만..
	/// </summary>
	eCountry m_eStoreCountry_iOS = eCountry.US;        // iOS 스토어 국가 정보 region_code & wallet ID
	public eCountry StoreCountry_iOS {
		get {
			// NONE is reported as US.
			if (m_eStoreCountry_iOS == eCountry.NONE) {
				return eCountry.US;
			}
			return m_eStoreCountry_iOS;
		}
		set {
			m_eStoreCountry_iOS = value;
		}
	}


	/// <summary>
	/// Time Out
	/// 
	/// default : 7 seconds
	/// </summary>
	[SerializeField]
	float m_fTimeOut = 7;
	public float TimeOut {
		get {
			return m_fTimeOut;
		}
		set {
			m_fTimeOut = value;
		}
	}

	/// <summary>
	/// Client Version
	/// </summary>
	[SerializeField]
	int m_iVersion;
	public int Version {
		get {
			return m_iVersion;
		}
		set {
			m_iVersion = value;

		}
	}



	// [BGA]
	readonly string m_roCommonBGAName = "_bga_common_equalizer";
	public string CommonBGAName {
		get {
			return m_roCommonBGAName;
		}
	}
	// ~[BGA]

    /// <summary>
    /// 현재 선택중인 음악 및 Table 데이터
    /// </summary>
    TsMusicItemData m_cMusicItemData = null;
    public TsMusicItemData MusicItemData
    {
        get
        {
            return m_cMusicItemData;
        }
        set
        {
            m_cMusicItemData = value;
        }
    }


	/// <summary>
	/// User Info
	/// </summary>
	UserInfoData m_cMyUserInfoData = null;
	public UserInfoData MyUserInfoData {
		get {
			return m_cMyUserInfoData;
		}
		set {
			m_cMyUserInfoData = value;
		}
	}


	readonly string m_strTWCURL_ZenvaLor_iOS = "https://itunes.apple.com/app/idYOUR_APP_ID?mt=8";
	readonly string m_strTWCURL_ZenvaLor_AOS = "http://downloads.example/appdownload?subchan={0}";

	readonly string m_strBeatURL_iOS = "https://itunes.apple.com/app/idYOUR_APP_ID?mt=8";
	readonly string m_strBeatURL_AOS = "https://play.google.com/store/apps/details?id=YOUR_PACKAGE_ID";
    readonly string m_strLegalResponseURL_JP = "https://legal.example/musicgames/specificrule/twc.html";

    /// <summary>
    /// Challenge Mission(챌린지 미션 리소스)
    /// </summary>
    bool m_bUseChallengeMission = false;
	ChallengeMissionData m_cChallengeMission = null;
	public bool UseChallengeMission {
		get {
			return m_bUseChallengeMission;
		}
		set {
			m_bUseChallengeMission = value;
		}
	}
	public ChallengeMissionData ChallengeMission {
		get {
			return m_cChallengeMission;
		}
		set {
			m_cChallengeMission = value;
		}
	}



    /// <summary>
    /// 인 게임 설정 정보
    /// </summary>
    InGameBridgeData    m_cInGameBreidge        = new InGameBridgeData();
	/// <summary>
	/// The backing field starts as a new InGameBridgeData, so this is non-null until something
	/// assigns null.
	/// </summary>
	public InGameBridgeData InGameBridge {
		get {
			return m_cInGameBreidge;
		}
		set {
			m_cInGameBreidge = value;
		}
	}

	/// <summary>
	/// Note Speed
	/// </summary>
	float m_fNoteSpeed = 1;
	public float NoteSpeed {
		get {
			return m_fNoteSpeed;
		}
		set {
			m_fNoteSpeed = value;
			// Every assignment saves to SGT.Data, including the one in LoadNoteSpeed, which writes
			// the loaded value straight back.
			SGT.Data.Save_NoteSpeed(m_fNoteSpeed);
		}
	}

    /// <summary>
	/// Difficulty
	/// </summary>
	eDifficulty m_eDifficulty = eDifficulty.BASIC;
	public eDifficulty Difficulty {
		get {
			return m_eDifficulty;
		}
		set {
			m_eDifficulty = value;
			// Saves on every assignment, including the one in LoadDifficulty.
			SGT.Data.Save_Difficulty(m_eDifficulty);
		}
	}


	/// <summary>
	/// InGame Pause Flag
	/// </summary>
	public int availableContinueCount = 1;
	private bool m_bPaused = false;
	public bool bPaused {
		get {
			return m_bPaused;
		}
		set {
			m_bPaused = value;
			// Setting bPaused to false also clears bResumeCount, so bResumeCount is always false
			// when not paused.
			if (m_bPaused == false) {
                m_bResumeCount = false;
			}
		}
	}
    
	private bool m_bResumeCount = false;
	public bool bResumeCount {
		get {
			return m_bResumeCount;
		}
		set {
			m_bResumeCount = value;
		}
	}
    

	/// <summary>
	/// 최초 실행시 Tutorial Setting 항상 한번만 실행되는 플래그
	/// </summary>
	private bool m_bFirstRun = false;
	public bool bFirstRun {
		get {
			return m_bFirstRun;
		}
		set {
			m_bFirstRun = value;
		}
	}

	/// <summary>
	/// Kintouch Event 임시 방편
	/// </summary>
	private bool m_bPreventDoubleClick = false;
	public bool bPreventDoubleClick {
		get {
			return m_bPreventDoubleClick;
		}
		set {
			m_bPreventDoubleClick = value;
		}
	}
    

	/// <summary>
	/// Sets the flag and restarts a one-second timer. CancelInvoke drops any pending reset, so
	/// repeated calls extend the window instead of ending it early. Invoke finds
	/// DisablePreventDoubleClick by name, so renaming that method stops the reset without a compile
	/// error.
	/// </summary>
	public void PreventDoubleClick() {
		EnablePreventDoubleClick();
		CancelInvoke("DisablePreventDoubleClick");
		Invoke("DisablePreventDoubleClick", 1f);
	}
	/// <summary>
	/// Clears the flag at once but leaves any pending Invoke, which later sets it false again.
	/// </summary>
	public void InitPreventDoubleClick() {
		m_bPreventDoubleClick = false;
	}

	private void EnablePreventDoubleClick() {
		m_bPreventDoubleClick = true;
	}

	private void DisablePreventDoubleClick() {
		m_bPreventDoubleClick = false;
	}

	private void ResetPlayerPrefs() {
	}

    public override void OnInitialize()
    {
    }

    public override void OnFinalize()
    {

    }
    

	void Start() {
		// The order matters: Initialized is false during Init and true only after it completes.
		m_bInitialized = false;
		Init();
		m_bInitialized = true;
	}

	void Init() {
		SetDontDestroy();

		Initialize();
		CheckOS();
		CheckVersion();
	}

	/// <summary>
	/// Screen sleep is disabled first, then language, note speed, difficulty and country are read.
	/// Only the first three go through setters with side effects.
	/// </summary>
	void Initialize() {
		SetNeverSleep();

		LoadLanguage();

		LoadNoteSpeed();

        LoadDifficulty();

        LoadSelectedCounty();
	}

	void SetNeverSleep() {
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}

	void LoadLanguage() {
		// Goes through the Language setter, so a stored None is resolved to the system language
		// and saved.
		Language = SGT.Data.Load_Language();
	}

	void LoadNoteSpeed() {
		NoteSpeed = SGT.Data.Load_NoteSpeed();
	}

    void LoadDifficulty() {
        Difficulty = SGT.Data.Load_Difficulty();
    }

    public void LoadSelectedCounty() {
        var strLoadSelectedCountry = SGT.Data.Load_SelectedCountry();
        Country = TsUtil.StringToEnum<eCountry>(strLoadSelectedCountry);
    }


	/// <summary>
	/// Version
	/// 
	/// Protocol Buffer용 Version은 local과 server 표현하는 방식이 조금 다름(local은 Ex. 270을 1.6.0으로 표현)
	/// </summary>
	void CheckOS() {
		// Assigns Android on every run, overwriting whatever value the inspector gave m_eOS.
		m_eOS = eOS.Android;
    }

	void CheckVersion() {

		// Dots are removed and the rest is parsed as an int, so 1.6.0 becomes 160. int.Parse
		// throws if anything other than digits remains.
		string strGetBetaVersion = Application.version.Replace(".", string.Empty);
		m_iVersion = int.Parse(strGetBetaVersion);

		Debug.LogFormat("[Version Code] {0}", m_iVersion);

		// Save version / 버전 체크 하여 다를 경우 clear
		string strReservedVersion = SGT.Data.Load_Version();
		// The saved version goes through the same steps. The Split below needs at least two
		// dot-separated parts, or the [1] index throws.
		string strReservedCheckVersion = strReservedVersion.Replace(".", string.Empty);
		int iReservedCheckVersion = int.Parse(strReservedCheckVersion);

		// Joins major and minor, so 1.6.0 gives 16. These two-part values are only logged; the
		// clear below compares the full digit strings.
		string[] strResevedVersionSplite = strReservedVersion.Split('.');
		string strReservedAppVersion = string.Format("{0}{1}", strResevedVersionSplite[0], strResevedVersionSplite[1]);
		int iReservedAppVersion = int.Parse(strReservedAppVersion);

		Debug.LogFormat("[strReservedVersion] {0}, [iReservedCheckVersion] {1}", strReservedVersion, iReservedAppVersion);
		
		string strCurrentVersion = Application.version;
		string strCurrentCheckVersion = strCurrentVersion.Replace(".", string.Empty);
		int iCheckVersion = int.Parse(strCurrentCheckVersion);

		string[] strCurrentVersionSplite = strCurrentVersion.Split('.');
		string strCurrentAppVersion = string.Format("{0}{1}", strCurrentVersionSplite[0], strCurrentVersionSplite[1]); 
		int iAppVersion = int.Parse(strCurrentAppVersion);

		Debug.LogFormat("[strCurrentVersion] {0}, [iCheckVersion] {1}", strCurrentVersion, iAppVersion);

		// For example, a saved 1.5.2 (152) against a current 1.6.0 (160) clears the selection. The
		// current version is saved afterwards, so the next run compares against it.
		if (iReservedCheckVersion != iCheckVersion) { // 버전이 바뀔 경우 곡 정보 저장 플래그 클리어
			TsUtil.ClearSelected();
		}

		SGT.Data.Save_Version(Application.version);

	}

	public void SetTargetFrameRate_OutGame() {
		Application.targetFrameRate = 60;
	}

	public void SetTargetFrameRate_InGame() {
		Application.targetFrameRate = 60;
	}

	public void SaveOption(string key, int value) {
		// Each SaveOption overload writes one key and calls Save straight away rather than
		// batching writes.
		EncryptedPlayerPrefs.SetInt(key, value);
		EncryptedPlayerPrefs.Save();
	}

	public void SaveOption(string key, float value) {
		EncryptedPlayerPrefs.SetFloat(key, value);
		EncryptedPlayerPrefs.Save();
	}

	public void SaveOption(string key, string value) {
		EncryptedPlayerPrefs.SetString(key, value);
		EncryptedPlayerPrefs.Save();
	}

	/*=======================================================================================
	[InGame - Pause System] 추가
	=========================================================================================*/


	private bool m_bIsSoundMute = false;
	public bool IsSoundMute {
		get {
			return m_bIsSoundMute;
		}
		set {
			m_bIsSoundMute = value;
		}
	}



	/// <summary>
	/// In-Out Game 자동 회전 잠금 설정 True = 잠금
	/// </summary>
	public void CheckAutoRotation() {
		// When UseAutoRotationLock is true, rotation is disabled; when false, it is enabled.
		if (UseAutoRotationLock == false) {
			EnableAutoRotation();
		}
		else {
			DisableAutoRotation();
		}
	}

	public void EnableAutoRotation() {
		// Portrait stays off in both methods. With the lock off, only the two landscape
		// orientations are allowed.
		Screen.autorotateToPortrait = false;
		Screen.autorotateToPortraitUpsideDown = false;
		Screen.autorotateToLandscapeRight = true;
		Screen.autorotateToLandscapeLeft = true;
		Screen.orientation = ScreenOrientation.AutoRotation;
    }

	public void DisableAutoRotation() {
		Screen.autorotateToPortrait = false;
		Screen.autorotateToPortraitUpsideDown = false;
		Screen.autorotateToLandscapeRight = false;
		Screen.autorotateToLandscapeLeft = false;
		// Orientation is still set to AutoRotation; only the four autorotate flags differ from
		// EnableAutoRotation.
		Screen.orientation = ScreenOrientation.AutoRotation;
	}

	/// <summary>
	/// Objectify, Stringify
	/// </summary>
	public string ObjectToString(System.Object _cObject) {
		// Null in gives null out. Otherwise the object is written with BinaryFormatter and the
		// stream buffer is Base64-encoded. Serialize throws if the object's type is not
		// serializable.
		if (_cObject == null) {
			return null;
		}
		BinaryFormatter bf = new BinaryFormatter();
		MemoryStream ms = new MemoryStream();
		bf.Serialize(ms, _cObject);
		return Convert.ToBase64String(ms.GetBuffer());
	}

	public System.Object StringToObject(string _strValue) {
		// Reverses ObjectToString: null or empty gives null. An invalid Base64 string makes
		// FromBase64String throw a FormatException.
		if (string.IsNullOrEmpty(_strValue)) {
			return null;
		}
		BinaryFormatter bf = new BinaryFormatter();
		MemoryStream ms = new MemoryStream(Convert.FromBase64String(_strValue));
		System.Object _cObjectValue = (System.Object)bf.Deserialize(ms);
		return _cObjectValue;
	}

	/// <summary>
	/// Store Open Logic
	/// </summary>
	public void OpenStore_TWC_Zenvalor() {
		// The default settings table is loaded first so that GetTable below can read the update
		// URL template from it.
		SGT.Data.LoadTable_PlayerPrefs(TsDataManagerSGT.eKey.Key_DefaultSettingTable);
		string strTWCURL_ZenvaLor_AOS = SGT.Table.GetTable<DefaultSettingTable>().GetUpdateURL_Andriod();   // DefaultSettingTable 참조

		string strLastURL = string.Empty;

		// A template without {1} gets only the sub-channel id in {0}. A template with {1} gets the
		// channel id in {0} and the sub-channel id in {1}.
		if (false == strTWCURL_ZenvaLor_AOS.Contains("{1}")) {
			strLastURL = string.Format(strTWCURL_ZenvaLor_AOS, TsUtil.GetZenvaLorSubChannelId_Android());
		}
		else {
			strLastURL = string.Format(strTWCURL_ZenvaLor_AOS, TsUtil.GetZenvaLorChannelId_Android(), TsUtil.GetZenvaLorSubChannelId_Android());
		}

		Debug.LogWarningFormat("[strTWCURL_ZenvaLor_AOS] {0}", strLastURL);

		TsUtil.OpenURL(strLastURL);
		// Opens the URL and then quits the app, the same order OpenStore_TWC uses.
		TsUtil.Quit();
	}

	public void OpenStore_TWC() {
		TsUtil.OpenURL(m_strBeatURL_AOS);
		TsUtil.Quit();
	}


	public void OpenLegalResponseURL_JP() {
		TsUtil.OpenURL(m_strLegalResponseURL_JP);
	}

	/// <summary>
	/// TapticEngine/Haptic Logic
	/// </summary>
	public void DoVibrate() {
		// Vibrates only while UseVibration is on.
		if (false == UseVibration)
			return;

		Handheld.Vibrate();
	}


	public void DoiOSHaptic(eiOSHapticType _eiOSHapticType) {

		if (false == UseVibration)
			return;
	}

    /// <summary>
    /// This menu field and the ones below, along with iCurrentIndex, only hold state for other
    /// screens; nothing in this class reads them.
    /// </summary>
    TsUIOutGameBaseManager.eMenu m_eCurrentOutGameMenu = TsUIOutGameBaseManager.eMenu.Main;
    public TsUIOutGameBaseManager.eMenu eCurrentOutGameMenu
    {
        get
        {
            return m_eCurrentOutGameMenu;
        }
        set
        {
            m_eCurrentOutGameMenu = value;
        }
    }

	TsUIOutGameMainManager_MySongs.eMenu m_eCurrentMySongsMenu = TsUIOutGameMainManager_MySongs.eMenu.MySongs;
	public TsUIOutGameMainManager_MySongs.eMenu eCurrentMySongsMenu {
		get {
			return m_eCurrentMySongsMenu;
		}
		set {
			m_eCurrentMySongsMenu = value;
		}
	}

	int m_iCurrentIndex = 0;
	public int iCurrentIndex {
		get {
			return m_iCurrentIndex;
		}
		set {
			m_iCurrentIndex = value;
		}
	}

	TsUIMultiPlayMySongs.eMenu m_eCurrentMultiPlayMySongsMenu = TsUIMultiPlayMySongs.eMenu.MySongs;
	public TsUIMultiPlayMySongs.eMenu eCurrentMultiPlayMySongsMenu {
		get {
			return m_eCurrentMultiPlayMySongsMenu;
		}
		set {
			m_eCurrentMultiPlayMySongsMenu = value;
		}
	}

    TsUIOutGameStoreManager2.eMenu m_eCurrentStoreMenu = TsUIOutGameStoreManager2.eMenu.Home;
    public TsUIOutGameStoreManager2.eMenu eCurrentStoreMenu
    {
        get
        {
            return m_eCurrentStoreMenu;
        }
        set
        {
            m_eCurrentStoreMenu = value;
        }
    }

    private TsUIOutGameMainManager_Collection.eMenu m_eCurrentCollection;
    public TsUIOutGameMainManager_Collection.eMenu CurrentCollection
    {
        get
        {
            return m_eCurrentCollection;
        }
        set
        {
            m_eCurrentCollection = value;
        }
    }

    #region Settings
    public void InitAllSettings() {
		LoadAllSettings();

		// LoadAllSettings writes the fields directly, bypassing the Sound_FX and Sound_BGM
		// setters, so the volumes are pushed here. SoundUI shares the FX volume, matching the
		// Sound_FX setter.
		SGT.Sound.SetVolume(eSoundType.SoundMainBGM, m_fSound_BGM);
		SGT.Sound.SetVolume(eSoundType.SoundEffect, m_fSound_FX);
		SGT.Sound.SetVolume(eSoundType.SoundGameMusic, m_fSound_GameMusic);
		SGT.Sound.SetVolume(eSoundType.SoundUI, m_fSound_FX);
	}

	/// <summary>
	/// Fills the settings fields from SGT.Data with no side effects. In this class only
	/// InitAllSettings calls it, so these fields hold their defaults until that runs.
	/// </summary>
	void LoadAllSettings() {
		// Sync
		m_fSync_Default = SGT.Data.Load_SyncDefault();
		m_bUseBluetooth = SGT.Data.Load_UseBluetooth();
		m_fSync_Bluetooth = SGT.Data.Load_SyncBluetooth();
		// Sound
		m_fSound_GameMusic = SGT.Data.Load_SoundGameMusic();
		m_fSound_FX = SGT.Data.Load_SoundFx();
		m_fSound_BGM = SGT.Data.Load_SoundBGM();
		// Effect
        m_bUseJudgementGuide = SGT.Data.Load_UseJudgementGuide();
		m_bHigherJudgementLine = SGT.Data.Load_HigherJudgementLine();
		m_bUseBGA = SGT.Data.Load_UseBGA();
		// Misc
		m_bUseSimplizedInGameUI = SGT.Data.Load_UseSimplizedInGameUI();
		m_bUseVibration = SGT.Data.Load_UseVibration();
		m_bUseOutGameBGA = SGT.Data.Load_UseOutGameBGA();
		m_bUseAutoRotationLock = SGT.Data.Load_UseAutoRotationLock();
		m_bUseCymbalsGuide = SGT.Data.Load_UseCymbalsGuide();
		m_bUseMirror = SGT.Data.Load_UseMirror();
		m_bUseChallenge = SGT.Data.Load_UseChallenge();
		m_bUseCredit = SGT.Data.Load_UseCredit();
		// Misc
		m_eMusicSortType = SGT.Data.Load_MusicSortType();
        m_eEditMusicSortType = SGT.Data.Load_EditMusicSortType();
    }

	/// <summary>
	/// 싱크 조절
	/// </summary>
	private readonly float m_fSyncGap = 0.01f;
	/// <summary>
	/// Holds the step size for sync adjustment; nothing in this class reads it.
	/// </summary>
	public float SyncGap {
		get {
			return m_fSyncGap;
		}
	}

	private readonly float m_fSyncDefaultUIRate = 300f;
	public float SyncDefaultUIRate {
		get {
			return m_fSyncDefaultUIRate;
		}
	}

	private readonly float m_fSyncBluetoothUIRate = 500f;
	public float SyncBluetoothUIRate {
		get {
			return m_fSyncBluetoothUIRate;
		}
	}

	/// <summary>
	/// Multiplies by the rate and rounds to the nearest int; for example, 0.333334 × 300 = 100.0002
	/// gives 100.
	/// </summary>
	public int ComputeSyncDefaultUIValue(float _fValue) {
		return Mathf.RoundToInt(_fValue * SyncDefaultUIRate);
	}

	public int ComputeSyncBluetoothUIValue(float _fValue) {
		return Mathf.RoundToInt(_fValue * SyncBluetoothUIRate);
	}

	/// <summary>
	/// Adds the two UI values as an int and returns the sum as a float. For example, the default
	/// 0.333334 (100) plus Bluetooth 0.1 × 500 = 50 gives 150; with UseBluetooth off, only 100 is
	/// returned.
	/// </summary>
	public float GetSyncOffsetBySettings() {
		int _iSyncOffset = ComputeSyncDefaultUIValue(Sync_Default);
		if (UseBluetooth) {
			_iSyncOffset += ComputeSyncBluetoothUIValue(Sync_Bluetooth);
		}
		return _iSyncOffset;
	}

	/// <summary>
	/// With the default rate of 300, this rounds to 100 UI units.
	/// </summary>
	private  float m_fSync_Default = 0.333334f;
	public float Sync_Default {
		get {
			return m_fSync_Default;
		}
		set {
			m_fSync_Default = value;
		}
	}


	private  bool m_bUseBluetooth = false;
	public bool UseBluetooth {
		get {
			return m_bUseBluetooth;
		}
		set {
			m_bUseBluetooth = value;
		}
	}

	/// <summary>
	/// Added to the default offset only while UseBluetooth is on.
	/// </summary>
	private  float m_fSync_Bluetooth = 0f;
	public float Sync_Bluetooth {
		get {
			return m_fSync_Bluetooth;
		}
		set {
			m_fSync_Bluetooth = value;
		}
	}

	/// <summary>
	/// 볼륨 조절
	/// </summary>
	float m_fSound_GameMusic = 1f;
	public float Sound_GameMusic {
		get {
			return m_fSound_GameMusic;
		}
		set {
			m_fSound_GameMusic = value;
		}
	}


	private float m_fSound_FX = 1f;
	public float Sound_FX {
		get {
			return m_fSound_FX;
		}
		set {
			m_fSound_FX = value;
			// Setting the FX volume also sets the UI sound volume to the same value.
			SGT.Sound.SetVolume(eSoundType.SoundEffect, m_fSound_FX);
			SGT.Sound.SetVolume(eSoundType.SoundUI, m_fSound_FX);
		}
	}

	private float m_fSound_BGM = 1f;
	public float Sound_BGM {
		get {
			return m_fSound_BGM;
		}
		set {
			m_fSound_BGM = value;
			SGT.Sound.SetVolume(eSoundType.SoundMainBGM, m_fSound_BGM);
			// Sets both main and sub BGM, while InitAllSettings sets only main BGM.
			SGT.Sound.SetVolume(eSoundType.SoundSubBGM, m_fSound_BGM);
		}
	}


	/// <summary>
	/// Bluetooth, Effect, Misc, UseNotifications
	/// </summary>
	private bool m_bUseNotifications = false;
	public bool UseNotifications {
		get {
			return m_bUseNotifications;
		}
		set {
			m_bUseNotifications = value;
		}
	}

	public bool m_bUseKeySound;

	private bool m_bUseJudgementGuide = false;
	public bool UseJudgementGuide {
		get {
			return m_bUseJudgementGuide;
		}
		set {
			m_bUseJudgementGuide = value;
		}
	}

	private bool m_bHigherJudgementLine = true;
	public bool HigherJudgementLine {
		get {
			return m_bHigherJudgementLine;
		}
		set {
			m_bHigherJudgementLine = value;
		}
	}

	private  bool m_bUseCymbalsGuide = true;
	public bool UseCymbalsGuide {
		get {
			return m_bUseCymbalsGuide;
		}
		set {
			m_bUseCymbalsGuide = value;
		}
	}


	private bool m_bUseBGA = true;
	public bool UseBGA {
		get {
			return m_bUseBGA;
		}
		set {
			m_bUseBGA = value;
		}
	}

	private bool m_bUseSimplizedInGameUI = false;
	public bool UseSimplizedInGameUI {
		get {
			return m_bUseSimplizedInGameUI;
		}
		set {
			m_bUseSimplizedInGameUI = value;
		}
	}

	private bool m_bUseVibration = true;
	public bool UseVibration {
		get {
			return m_bUseVibration;
		}
		set {
			m_bUseVibration = value;
		}
	}

	/// <summary>
	///  Use OutGame BGA
	/// </summary>
	private bool m_bUseOutGameBGA = true;
	public bool UseOutGameBGA {
		get {
			return m_bUseOutGameBGA;
		}
		set {
			m_bUseOutGameBGA = value;
		}
	}

	/// <summary>
	/// Auto Rotation Lock
	/// </summary>
	private bool m_bUseAutoRotationLock = false;
	public bool UseAutoRotationLock {
		get {
			return m_bUseAutoRotationLock;
		}
		set {
			m_bUseAutoRotationLock = value;
		}
	}


	/// <summary>
	/// [BEAT2-604] 미러 모드 적용
	/// </summary>
	private bool m_bUseMirror = false;
	public bool UseMirror {
		get {
			return m_bUseMirror;
		}
		set {
			m_bUseMirror = value;
		}
	}


	private bool m_bUseChallenge = true;
	public bool UseChallenge {
		get {
			return m_bUseChallenge;
		}
		set {
			m_bUseChallenge = value;
		}
	}

	private bool m_bUseCredit = true;
	public bool UseCredit {
		get {
			return m_bUseCredit;
		}
		set {
			m_bUseCredit = value;
		}
	}

	/// <summary>
	/// Music Sort Type
	/// </summary>
	private eMusicSortType m_eMusicSortType = eMusicSortType.Download_AscendingOrder;
	/// <summary>
	/// Loaded in LoadAllSettings; this setter does not save.
	/// </summary>
	public eMusicSortType MusicSortType {
		get {
			return m_eMusicSortType;
		}
		set {
			m_eMusicSortType = value;
		}
	}

	private eMusicSortType m_eEditMusicSortType = eMusicSortType.Download_AscendingOrder;
	public eMusicSortType EditMusicSortType
	{
		get
		{
			return m_eEditMusicSortType;
		}
		set
		{
			m_eEditMusicSortType = value;
		}
	}

	#endregion

}
