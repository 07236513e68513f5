/*
 * Drives the settings panel: each time it is enabled it fills the scroll view's sliders, toggles,
 * language list and platform-dependent rows from the values held in SGT.Global. UI event handlers
 * write the changed value back to SGT.Global, persist it through SGT.Data, and send an analytics
 * event, mostly only when a feature is switched on. Account, purchase-restore, cache and deletion
 * actions first show confirmation popups, then make asynchronous API or store calls whose
 * callbacks turn the shared waiting indicator on and off. When the panel is disabled, the current
 * sync offsets are sent to analytics.
 */
using UnityEngine;
using System;


using user;
using ZenvaLorSDK;


public class TsUIOutGameSettingManager : TSUIOutGameBase
{
	public UIScrollView				m_scrollView_Settings;

	public UISlider_Ex				m_sliderDefaultSync;
	public UILabel					m_labelDefaultSync;

	public UIToggle					m_toggleBluetooth;
	/// <summary>
	/// The enable and disable Bluetooth sliders and their labels all show the single
	/// SGT.Global.Sync_Bluetooth value, so both pairs are refreshed from the same source.
	/// </summary>
	public UISlider_Ex				m_sliderBluetoothSync_Enable;
	public UILabel					m_labelBluetoothSync_Enable;
	public UISlider_Ex				m_sliderBluetoothSync_Disable;
	public UILabel					m_labelBluetoothSync_Disable;

	public UISlider					m_sliderSoundGameMusic;
	public UISlider					m_sliderSoundFx;
	public UISlider					m_sliderSoundBGM;

	public UIPopupList				m_popupListLanguage;

	public UIToggle					m_toggleJudgementGuide;
	public UIToggle					m_toggleHigherJudgementLine;
	public UIToggle					m_toggleCymbalsGuide;

	public UIToggle					m_toggleBGA;
	public UIToggle					m_toggleSimplizedInGameUI;

	public GameObject				m_goVibration;
	public UIToggle					m_toggleVibration;

	public UIToggle					m_toggleOutGameBGA;

	public UIToggle					m_toggleAutoRotationLock;

	public UIToggle					m_toggleGameNotifications;

	/// <summary>
	/// While true, the four notification toggle handlers return at once. Toggle value changes made
	/// while this is set are ignored instead of being saved as user choices.
	/// </summary>
	bool							m_bInitializingNotifications = false;

	public GameObject				m_goNotifications_Online;

	public GameObject				m_goNotifications_GO;
	public UIToggle					m_toggleNotifications_GO;

	public GameObject				m_goNotifications_KR;
	public UIToggle					m_toggleNotifications_Day_KR;
	public UIToggle					m_toggleNotifications_Night_KR;
	public BoxCollider				m_colliderNotifications_Night_KR;
	public UISprite					m_spriteNotificationsIcon_Night_KR;
	public UILabel					m_labelNotificationsTitle_Night_KR;
	public UISprite					m_spriteNotificationsBackgroundHandle_Night_KR;
	public TsUIToggleBackgroundController
									m_cTsUIToggleBackgroundController_Night_KR;
	public UISprite					m_spriteNotificationsCheckmark_Night_KR;

	public GameObject				m_goNotifications_Offline;

	public GameObject				m_goNotifications_GO_Offline;
	public UIToggle					m_toggleNotifications_GO_Offline;

	public GameObject				m_goNotifications_KR_Offline;
	public UIToggle					m_toggleNotifications_Day_KR_Offline;
	public UIToggle					m_toggleNotifications_Night_KR_Offline;

	public GameObject				m_goAccountTitle;
	public GameObject				m_goLoginButton;
	public GameObject				m_goLogoutButton;
	public GameObject				m_goAccount;
	public GameObject				m_goRestorePurchase;
	public GameObject				m_goUseCoupon;
	public GameObject				m_goDeleteAccount;

	public GameObject				m_goHelp;

	public GameObject				m_goUserCenter;

	int								m_syncValueOnEnable = -1;
	int								m_syncValueOnDisable = -1;

	/// <summary>
	/// Single pending-success slot shared by ReqNELogin and ReqPPLogin. A second request made
	/// before the first response overwrites it, so only the newest callback runs.
	/// </summary>
	Action							m_onRecv = null;

//------------------------------------------------------
#region LifeCycle

	void Start()
	{
	}

	void OnEnable()
	{
		// Controls are filled before the screen view is logged, so the panel already shows current
		// values when it becomes visible.
		Initialize();
		SGT.Analytics.LogScreen( "OutGame", "Settings", string.Empty );
	}

	void OnDisable()
	{
		// Runs on every disable, whether the panel closed by Escape, the close button or
		// deactivation of a parent.
		LogSync();
	}

	#endregion

	void Update()
	{
		// Escape is ignored while the panel or any parent is inactive, so a hidden settings panel
		// never closes itself.
		if( null == gameObject || false == gameObject.activeInHierarchy ) {
			return;
		}

		if( Input.GetKeyDown( KeyCode.Escape ) ) {
			// Escape closes settings only when no popup is open and the Edit My Songs panel is not
			// in front; otherwise the key is left for those screens.
			if( false == SGT.UIOutGame.IsActiveAnyPopup() && false == SGT.UIOutGame.IsActivePanel( ePanelOutGame.EditMySongs ) ) {
				OnClose();
			}
		}
	}


//------------------------------------------------------
#region Initialize

	void Initialize()
	{
		// The scroll view goes back to its start on each open, before the rows below are shown or
		// hidden and can change its content.
		ResetPosition();

		SetDefaultSync_Slider();
		SetDefaultSync_Label();

		SetUseBluetooth();
		SetBluetoothSync_Slider_Enable();
		SetBluetoothSync_Label_Enable();
		SetBluetoothSync_Slider_Disable();
		SetBluetoothSync_Label_Disable();

		SetSoundGameMusic();
		SetSoundFx();
		SetSoundBGM();

		// The list is rebuilt with its two items before SetLanguage picks the current one;
		// reversing the calls would select a value in a list that was just cleared.
		InitLanguage();
		SetLanguage();

		SetJudgementGuide();
		SetHigherJudgementLine();
		SetCymbalsGuide();

		SetBGA();
		SetSimplizedInGameUI();
		// SetVibration currently hides the vibration row; see its body.
		SetVibration();
		SetOutGameBGA();

		SetAutoRotationLock();

		SetGameNotifications();
		SetNotifications();

		SetRestorePurchase();
		SetUseCoupon();

		SetHelp();

		// The user center row is shown only when the ZenvaLor controller reports a center to open.
		m_goUserCenter.SetActive( TsMonoSingleton<ZenvaLorController>.Instance.IsCenterExist() );
	}

	void ResetPosition()
	{
		Debug.Assert( null != m_scrollView_Settings );

		m_scrollView_Settings.ResetPosition();
	}

#endregion


//------------------------------------------------------
#region Log

	void LogSync()
	{
		LogDefaultSync();

		// Bluetooth sync is logged only while Bluetooth is in use. The Exists check comes first so
		// that SGT.Global is not read when the global manager is gone.
		if( true == TsMonoSingleton<TsGlobalManagerSGT>.Exists && SGT.Global.UseBluetooth ) {
			LogBluetoothSync();
		}
	}

	void LogDefaultSync()
	{
		// Both guards return silently, so a missing global or analytics manager skips the event
		// instead of throwing during teardown.
		if( false == TsMonoSingleton<TsGlobalManagerSGT>.Exists ) {
			return;
		}

		if( null == TsMonoSingleton<TsAnalyticsManager>.Instance ) {
			return;
		}

		// The raw stored float is turned into the integer shown on the label before it is logged.
		// The event carries the same number the player saw, together with the device model.
		int iDefaultSyncValue = SGT.Global.ComputeSyncDefaultUIValue( SGT.Global.Sync_Default );

		SGT.Analytics.LogEventSync( "Default_Sync(ms)", TsUtil.GetDeviceModel(), iDefaultSyncValue );
	}

	void LogBluetoothSync()
	{
		if( false == TsMonoSingleton<TsGlobalManagerSGT>.Exists ) {
			return;
		}

		if( null == TsMonoSingleton<TsAnalyticsManager>.Instance ) {
			return;
		}

		int iSyncBluetoothValue = SGT.Global.ComputeSyncBluetoothUIValue( SGT.Global.Sync_Bluetooth );

		SGT.Analytics.LogEventSync( "Bluetooth_Sync(ms)", TsUtil.GetDeviceModel(), iSyncBluetoothValue );
	}

#endregion


//------------------------------------------------------
#region Slider & Label

	void SetDefaultSync_Slider()
	{
		Debug.Assert( null != m_sliderDefaultSync );

		// The slider holds the raw stored float; only the label uses the converted UI value.
		float fSyncValue = SGT.Global.Sync_Default;

		m_sliderDefaultSync.value = fSyncValue;
	}

	void SetDefaultSync_Label()
	{
		Debug.Assert( null != m_labelDefaultSync );

		// The label shows the integer from ComputeSyncDefaultUIValue, not the slider's float, so
		// the two displays use different units of the same setting.
		int iSyncValue = SGT.Global.ComputeSyncDefaultUIValue( SGT.Global.Sync_Default );

		m_labelDefaultSync.text = string.Format( "{0}", iSyncValue );
	}

	void SetUseBluetooth()
	{
		Debug.Assert( null != m_toggleBluetooth );

		m_toggleBluetooth.value = SGT.Global.UseBluetooth;
	}

	void SetBluetoothSync_Slider_Enable()
	{
		Debug.Assert( null != m_sliderBluetoothSync_Enable );

		float fSyncValue = SGT.Global.Sync_Bluetooth;

		m_sliderBluetoothSync_Enable.value = fSyncValue;
	}

	void SetBluetoothSync_Label_Enable()
	{
		Debug.Assert( null != m_labelBluetoothSync_Enable );

		int iSyncValue = SGT.Global.ComputeSyncBluetoothUIValue( SGT.Global.Sync_Bluetooth );

		m_labelBluetoothSync_Enable.text = string.Format( "{0}", iSyncValue );
	}

	void SetBluetoothSync_Slider_Disable()
	{
		Debug.Assert( null != m_sliderBluetoothSync_Disable );

		// The disable slider mirrors the same Bluetooth value as the enable slider, so it is
		// refreshed whenever that value changes.
		float fSyncValue = SGT.Global.Sync_Bluetooth;

		m_sliderBluetoothSync_Disable.value = fSyncValue;
	}

	void SetBluetoothSync_Label_Disable()
	{
		Debug.Assert( null != m_labelBluetoothSync_Disable );

		int iSyncValue = SGT.Global.ComputeSyncBluetoothUIValue( SGT.Global.Sync_Bluetooth );

		m_labelBluetoothSync_Disable.text = string.Format( "{0}", iSyncValue );
	}

	void SetSoundGameMusic()
	{
		Debug.Assert( null != m_sliderSoundGameMusic );

		m_sliderSoundGameMusic.value = SGT.Global.Sound_GameMusic;
	}

	void SetSoundFx()
	{
		Debug.Assert( null != m_sliderSoundFx );

		m_sliderSoundFx.value = SGT.Global.Sound_FX;
	}

	void SetSoundBGM()
	{
		Debug.Assert( null != m_sliderSoundBGM );

		m_sliderSoundBGM.value = SGT.Global.Sound_BGM;
	}

	void InitLanguage()
	{
		Debug.Assert( null != m_popupListLanguage );

		// Clearing first keeps items from piling up, since Initialize runs on every enable.
		m_popupListLanguage.Clear();
		m_popupListLanguage.AddItem( TsUtil.GetLanguageToString( eLanguage.ZH_CHS ) );
		m_popupListLanguage.AddItem( TsUtil.GetLanguageToString( eLanguage.EN ) );
	}

	void SetLanguage()
	{
		Debug.Assert( null != m_popupListLanguage );

		// The list value is set by display string. It matches an item only when the stored
		// language converts to one of the two strings added in InitLanguage.
		m_popupListLanguage.value = TsUtil.GetLanguageToString( SGT.Global.Language );
	}

	void SetVibration()
	{
		Debug.Assert( null != m_goVibration );
		Debug.Assert( null != m_toggleVibration );

		// bActive is fixed at false, so the vibration row is always hidden and the toggle is never
		// loaded from SGT.Global.UseVibration.
		bool	bActive = false;

		TsUtil.Activate( m_goVibration, bActive );

		if( bActive ) {
			m_toggleVibration.value = SGT.Global.UseVibration;
		}
	}

#endregion


//------------------------------------------------------
#region Toggle

	void SetJudgementGuide()
	{
		Debug.Assert( null != m_toggleJudgementGuide );

		m_toggleJudgementGuide.value = SGT.Global.UseJudgementGuide;
	}

	void SetHigherJudgementLine()
	{
		Debug.Assert( null != m_toggleHigherJudgementLine );

		m_toggleHigherJudgementLine.value = SGT.Global.HigherJudgementLine;
	}

	void SetCymbalsGuide()
	{
		Debug.Assert( null != m_toggleCymbalsGuide );

		m_toggleCymbalsGuide.value = SGT.Global.UseCymbalsGuide;
	}

	void SetBGA()
	{
		Debug.Assert( null != m_toggleBGA );

		m_toggleBGA.value = SGT.Global.UseBGA;
	}

	void SetSimplizedInGameUI()
	{
		Debug.Assert( null != m_toggleSimplizedInGameUI );

		m_toggleSimplizedInGameUI.value = SGT.Global.UseSimplizedInGameUI;
	}

	void SetOutGameBGA()
	{
		Debug.Assert( null != m_toggleOutGameBGA );

		m_toggleOutGameBGA.value = SGT.Global.UseOutGameBGA;
	}

	void SetAutoRotationLock()
	{
		Debug.Assert( null != m_toggleAutoRotationLock );

		m_toggleAutoRotationLock.value = SGT.Global.UseAutoRotationLock;
	}

	void SetGameNotifications()
	{
	}

	void SetNotifications()
	{
	}

	void ActiveInitializingNotifications()
	{
		m_bInitializingNotifications = true;
	}

	void InActiveInitializingNotifications()
	{
		m_bInitializingNotifications = false;
	}

	/// <summary>
	/// Enables or disables the night row's collider and shows its icon, title and handle in white
	/// or gray. A disabled row greys out and stops taking taps, but its toggle value is left
	/// unchanged.
	/// </summary>
	void ActivateNotifications_Night_KR( bool _bActive )
	{
		Debug.Assert( null != m_colliderNotifications_Night_KR );
		Debug.Assert( null != m_spriteNotificationsIcon_Night_KR );
		Debug.Assert( null != m_labelNotificationsTitle_Night_KR );
		Debug.Assert( null != m_spriteNotificationsBackgroundHandle_Night_KR );
		Debug.Assert( null != m_spriteNotificationsCheckmark_Night_KR );

		if( _bActive ) {
			m_colliderNotifications_Night_KR.enabled = true;
			m_spriteNotificationsIcon_Night_KR.color = Color.white;
			m_labelNotificationsTitle_Night_KR.color = Color.white;
			m_spriteNotificationsBackgroundHandle_Night_KR.color = Color.white;
		}
		else {
			m_colliderNotifications_Night_KR.enabled = false;
			m_spriteNotificationsIcon_Night_KR.color = Color.gray;
			m_labelNotificationsTitle_Night_KR.color = Color.gray;
			m_spriteNotificationsBackgroundHandle_Night_KR.color = Color.gray;
		}
	}

	void ActiveNotifications_Night_KR()
	{
	}

	void InActiveNotifications_Night_KR()
	{
	}


	void SetLogInOutButtons()
	{
		Debug.Assert( null != m_goAccountTitle );
		Debug.Assert( null != m_goLoginButton );
		Debug.Assert( null != m_goLogoutButton );

		// All three account items are hidden first. Then at most one of login or logout is shown,
		// and only on Android, online and logged in: guests get the login button, other users get
		// the logout button.
		TsUtil.Activate( m_goAccountTitle, false );
		TsUtil.Activate( m_goLoginButton, false );
		TsUtil.Activate( m_goLogoutButton, false );

		if( RuntimePlatform.Android == Application.platform ) {
			if( !SGT.Global.UseOfflineMode ) {
				if( TsMonoSingleton<TsPPMembershipManager>.Instance.IsLoggedIn() ) {
					TsUtil.Activate( m_goAccountTitle, true );

					if( TsMonoSingleton<TsPPMembershipManager>.Instance.ppIsGuestLogin ) {
						TsUtil.Activate( m_goLoginButton, true );
					}
					else {
						TsUtil.Activate( m_goLogoutButton, true );
					}
				}
			}
		}	// if android
	}

	void SetRestorePurchase()
	{
		Debug.Assert( null != m_goRestorePurchase );

		// Restore Purchase is shown only on iPhone builds and hidden on every other platform.
		if( RuntimePlatform.IPhonePlayer == Application.platform ) {
			TsUtil.Activate( m_goRestorePurchase, true );
		}
		else {
			TsUtil.Activate( m_goRestorePurchase, false );
		}
	}

	void SetUseCoupon()
	{
		Debug.Assert( null != m_goUseCoupon );

		// The coupon row is always hidden here, whatever the platform or mode.
		TsUtil.Activate( m_goUseCoupon, false );
	}

	void SetDeleteAccount()
	{
		// The delete-account row is visible only when offline mode is off.
		if( !SGT.Global.UseOfflineMode ) {
			TsUtil.Activate( m_goDeleteAccount, true );
		}
		else {
			TsUtil.Activate( m_goDeleteAccount, false );
		}
	}

	void SetHelp()
	{
		// Help is shown only online, matching OnUIEventHelp, which needs a network login before it
		// opens anything.
		if( !SGT.Global.UseOfflineMode ) {
			TsUtil.Activate( m_goHelp, true );
		}
		else {
			TsUtil.Activate( m_goHelp, false );
		}
	}

#endregion


//------------------------------------------------------
#region Event

	void OnClose()
	{
		// Dispatches "Close" by name through Unity's SendMessage to the components on this
		// GameObject rather than deactivating the panel directly.
		gameObject.SendMessage( "Close" );
	}

	void OnSetDefaultSync( float _fValue )
	{
		// The global is set before the label refresh, because SetDefaultSync_Label reads
		// SGT.Global.Sync_Default and would otherwise show the previous value.
		SGT.Global.Sync_Default = _fValue;

		SetDefaultSync_Label();

		// Saving runs on every slider change event, not only when the drag ends.
		SGT.Data.Save_SyncDefault( _fValue );
	}

	void OnSetUseBluetooth( bool _bActive )
	{
		// Every On*Set handler follows the same order: update SGT.Global, persist, then log
		// analytics. Only turning a feature on is logged; turning it off sends nothing.
		SGT.Global.UseBluetooth = _bActive;

		SGT.Data.Save_UseBluetooth( _bActive );

		if( _bActive ) {
			SGT.Analytics.LogEvent( "OutGame", "Use_Bluetooth", string.Empty );
		}
	}

	void OnSetBluetoothSync( float _fValue )
	{
		// The global is set first, because the refresh calls below read it. The enabled slider is
		// not set again here; only its label and the disabled pair are updated.
		SGT.Global.Sync_Bluetooth = _fValue;

		SetBluetoothSync_Label_Enable();
		SetBluetoothSync_Slider_Disable();
		SetBluetoothSync_Label_Disable();

		SGT.Data.Save_SyncBluetooth( _fValue );
	}

	void OnSetSoundGameMusic( float _fValue )
	{
		SGT.Global.Sound_GameMusic = _fValue;

		SGT.Data.Save_SoundGameMusic( _fValue );
	}

	void OnSetSoundFx( float _fValue )
	{
		SGT.Global.Sound_FX = _fValue;

		SGT.Data.Save_SoundFx( _fValue );
	}

	void OnSetSoundBGM( float _fValue )
	{
		SGT.Global.Sound_BGM = _fValue;

		SGT.Data.Save_SoundBGM( _fValue );
	}

	void OnSetLanguage( string _strLanguage )
	{
		// The list's display string is turned back into the language value; this is the reverse of
		// the GetLanguageToString call used in InitLanguage and SetLanguage.
		SGT.Global.Language = TsUtil.GetStringToLanguage( _strLanguage );
		SGT.Data.Save_Language( SGT.Global.Language );

		// My Song is refreshed right after the language changes; the selected language is sent to
		// analytics whichever one it is.
		SGT.UIOutGame.Refresh_MySong();

		SGT.Analytics.LogEventLabel( "OutGame", "SelectLanguage", SGT.Global.Language.ToString() );
	}

	void OnSetUseGameNotifications( bool _bActive )
	{
	}

	void OnSetUseNotifications_GO( bool _bActive )
	{
	}

	void OnSetUseNotifications_KR_Day( bool _bActive )
	{
	}

	void OnSetUseNotifications_KR_Night( bool _bActive )
	{
	}

	void OnSetUseVibration( bool _bActive )
	{
		SGT.Global.UseVibration = _bActive;

		SGT.Data.Save_UseVibration( _bActive );

		if( _bActive ) {
			SGT.Analytics.LogEvent( "OutGame", "Use_Vibration", string.Empty );
		}
	}

	void OnSetUseBGA( bool _bActive )
	{
		SGT.Global.UseBGA = _bActive;

		SGT.Data.Save_UseBGA( _bActive );

		if( _bActive ) {
			SGT.Analytics.LogEvent( "OutGame", "Use_BGA", string.Empty );
		}
	}

	void OnSetUseSimplizedInGameUI( bool _bActive )
	{
		SGT.Global.UseSimplizedInGameUI = _bActive;

		SGT.Data.Save_UseSimplizedInGameUI( _bActive );

		if( _bActive ) {
			SGT.Analytics.LogEvent( "OutGame", "Use_SimplizedInGameUI", string.Empty );
		}
	}

	void OnSetUseOutGameBGA( bool _bActive )
	{
		SGT.Global.UseOutGameBGA = _bActive;

		SGT.Data.Save_UseOutGameBGA( _bActive );

		if( _bActive ) {
			SGT.Analytics.LogEvent( "OutGame", "Use_OutGameBGA", string.Empty );
		}

		// Both out-game movie types are switched using the global just assigned, so the
		// backgrounds follow the toggle at once rather than on the next scene.
		TsMonoSingleton<TsVideoManagerSGT>.Instance.BGAMode( TsVideoManagerSGT.eMovieType.OutGame_BG, SGT.Global.UseOutGameBGA );
		TsMonoSingleton<TsVideoManagerSGT>.Instance.BGAMode( TsVideoManagerSGT.eMovieType.OutGame_MusicSelectBG, SGT.Global.UseOutGameBGA );
	}

	void OnSetUseJudgementGuide( bool _bActive )
	{
		SGT.Global.UseJudgementGuide = _bActive;

		SGT.Data.Save_UseJudgementGuide( _bActive );

		if( _bActive ) {
			SGT.Analytics.LogEvent( "OutGame", "Use_JudgementGuide", string.Empty );
		}
	}

	void OnSetUseAutoRotationLock( bool _bActive )
	{
		SGT.Global.UseAutoRotationLock = _bActive;

		SGT.Data.Save_UseAutoRotationLock( _bActive );

		// CheckAutoRotation runs after the global is set and saved, so it applies the new lock
		// state.
		SGT.Global.CheckAutoRotation();

		if( _bActive ) {
			SGT.Analytics.LogEvent( "OutGame", "Use_AutoRotationLock", string.Empty );
		}
	}

	void OnSetUseCymbalsGuide( bool _bActive )
	{
		SGT.Global.UseCymbalsGuide = _bActive;

		SGT.Data.Save_UseCymbalsGuide( _bActive );

		if( _bActive ) {
			SGT.Analytics.LogEvent( "OutGame", "Use_CymbalsGuide", string.Empty );
		}
	}

	void OnSetHigherJudgementLine( bool _bActive )
	{
		SGT.Global.HigherJudgementLine = _bActive;

		SGT.Data.Save_HigherJudgementLine( _bActive );

		if( _bActive ) {
			SGT.Analytics.LogEvent( "OutGame", "Higher_JudgementLine", string.Empty );
		}
	}

#endregion


//------------------------------------------------------
#region OnEvent

	void OnRateUsNow()
	{
	}

	void OnOpenUserCenter()
	{
		string		strURL = "https://shcc.qiyukf.com/client?k=YOUR_SERVICE_APP_KEY&wp=1&gid=YOUR_GROUP_ID&robotShuntSwitch=1&robotId=YOUR_ROBOT_ID&t=%E5%81%B6%E5%83%8F%E8%B6%85%E9%9F%B3%E9%80%9F&qtype=YOUR_QUESTION_TYPE&templateId=YOUR_TEMPLATE_ID";
		TsUtil.OpenURL( strURL );
	}

	void OnOpenCustomerCenter()
	{
		string strURL = "https://shcc.qiyukf.com/client?k=YOUR_SERVICE_APP_KEY&wp=1&gid=YOUR_GROUP_ID&robotShuntSwitch=1&robotId=YOUR_ROBOT_ID&t=%E5%81%B6%E5%83%8F%E8%B6%85%E9%9F%B3%E9%80%9F&qtype=YOUR_QUESTION_TYPE&templateId=YOUR_TEMPLATE_ID";
		TsUtil.OpenURL( strURL );
	}

	void OnCheckPurchaseHistory()
	{
		string strText = TsUtil.GetSystemString( eSystemStringType.Store_Check_Purchase_History );

		// Confirming the popup leads straight to ReqCheckPurchased. Unlike
		// OnUIEventRestoreProducts, this path does not check offline mode or reachability.
		SGT.UIOutGame.OpenPopup( TsUIOutGamePopupManager.eOutGamePopup.OkCancel, strText, ReqCheckPurchased, null, null );
	}

	void OnEventClearCache()
	{
		string strText = TsUtil.GetSystemString( eSystemStringType.OutGame_4000049 );

		// The cache is cleared only after the player confirms. A second Ok-only popup then reports
		// that it is done.
		SGT.UIOutGame.OpenPopup( TsUIOutGamePopupManager.eOutGamePopup.OkCancel, strText, OnOK_ClearCache, null, null );
	}

	void OnOK_ClearCache()
	{
		TsUtil.ClearCache();

		string strText = TsUtil.GetSystemString( eSystemStringType.OutGame_4000050 );

		SGT.UIOutGame.OpenPopup( TsUIOutGamePopupManager.eOutGamePopup.Ok, strText, null, null, null );
	}

	void OnEventLogout_ZenvaLor()
	{
		string strText = TsUtil.GetSystemString( eSystemStringType.ZenvaLor_13000205 );

		// The logout runs only from the popup's confirm callback; cancel does nothing.
		SGT.UIOutGame.OpenPopup( 
			TsUIOutGamePopupManager.eOutGamePopup.OkCancel, 
			strText, 
			delegate() {
				TsMonoSingleton<TsNEManagerSGT>.Instance.Logout();
			}, 
			null, 
			null );
	}

	void OnEventDeleteAccount()
	{
		string strText = TsUtil.GetSystemString( eSystemStringType.OutGame_4000054 );

		// Uses the CancelDelete popup type. On confirm it sends the server deletion request
		// through ReqUserDel.
		SGT.UIOutGame.OpenPopup(
			TsUIOutGamePopupManager.eOutGamePopup.CancelDelete,
			strText,
			OnOK_DeleteAccount,
			null,
			null );
	}

	void OnOK_DeleteAccount()
	{
		ReqUserDel();
	}

	void OnEventUseCoupon()
	{
		SGT.UIOutGame.OpenPopup(
			TsUIOutGamePopupManager.eOutGamePopup.Coupon,
			OnOK_UseCoupon,
			null,
			null );
	}

	void OnOK_UseCoupon()
	{
	}

#endregion


//------------------------------------------------------
#region Request

	void ReqNELogin( Action _onRecv )
	{
		Debug.LogFormat( "[{0}][ReqNELogin]", this );

		// The callback is stored before the request goes out, so OnRecvNELogin can find it when
		// the response arrives.
		m_onRecv = _onRecv;

		SGT.API.ReqNELogin( OnRecvNELogin, OnErrorNELogin, false );
	}

	void OnRecvNELogin()
	{
		Debug.LogFormat( "[{0}][OnRecvNELogin]", this );

		// The slot is cleared after it runs, so one response fires the stored action at most once.
		// A null slot is skipped.
		if( null != m_onRecv ) {
			m_onRecv();
			m_onRecv = null;
		}
	}

	void OnErrorNELogin()
	{
		Debug.LogFormat( "[{0}][OnErrorNELogin]", this );

		// On error the stored callback is neither run nor cleared; the player only sees the
		// cannot-open popup.
		OnOpenPopup_CannotOpen();
	}

	void ReqPPLogin( Action _onRecv )
	{
		Debug.LogFormat( "[{0}][ReqPPLogin]", this );

		// Shares m_onRecv with ReqNELogin, so the two login requests should not overlap.
		m_onRecv = _onRecv;

		SGT.API.ReqPPLogin( OnRecvPPLogin, OnErrorPPLogin, false );
	}

	void OnRecvPPLogin()
	{
		Debug.LogFormat( "[{0}][OnRecvPPLogin]", this );

		if( null != m_onRecv ) {
			m_onRecv();
			m_onRecv = null;
		}
	}

	void OnErrorPPLogin()
	{
		Debug.LogFormat( "[{0}][OnErrorPPLogin]", this );

		OnOpenPopup_CannotOpen();
	}

	void OnOpenPopup_CannotOpen()
	{
		string strText = "Can not Open!\nCheck Please Online.";

		// The message text is hard-coded rather than fetched through GetSystemString like the
		// other popups here.
		SGT.UIOutGame.OpenPopup( TsUIOutGamePopupManager.eOutGamePopup.Ok, strText, OnOK, null, null );
	}

	void OnOK()
	{
	}

	void ReqCheckPurchased()
	{
		// The waiting indicator goes on before the request. Both the success and error callbacks
		// turn it off.
		SGT.UIMain.ActivateWaiting( true );

		SGT.API.ReqCheckPurchased( OnRecv_CheckPurchased, OnError_CheckPurchased, false );
	}

	void OnRecv_CheckPurchased( checkPurchasedReturn data )
	{
		SGT.UIMain.ActivateWaiting( false );

		// The server's flag is an int. OnCheckPurchased acts only on 0 and 1.
		OnCheckPurchased( data.Data.Is_purchased );
	}

	void OnCheckPurchased( int _iIsPurchased )
	{
		// Example: 0 shows the no-history popup; 1 turns the waiting indicator back on and starts
		// a store restore; any other value does nothing, and the indicator stays off from
		// OnRecv_CheckPurchased.
		switch( _iIsPurchased ) {
		case 0:
			{
				string strText = TsUtil.GetSystemString( eSystemStringType.Store_No_Purchase_History );

				SGT.UIOutGame.OpenPopup( 
					TsUIOutGamePopupManager.eOutGamePopup.Ok,
					strText, 
					OnOK, 
					null, 
					null );
			}
			break;

		case 1:
			SGT.UIMain.ActivateWaiting( true );
			// OnFinishRestore turns the waiting indicator off again and reports success or failure
			// in an Ok popup.
			TsMonoSingleton<TsPPIAPManager>.Instance.RestoreCompletedPurchases( OnFinishRestore );
			break;
		}
	}

	/// <summary>
	/// The waiting indicator goes off before shared error handling, which opens a popup only when
	/// _isOpenPopup is true (false by default).
	/// </summary>
	void OnError_CheckPurchased( common.errorRetCode err, bool _isOpenPopup = false )
	{
		SGT.UIMain.ActivateWaiting( false );

		SGT.UIMain.OnErrorCommon( err, _isOpenPopup );
	}

	void PurchaseTestProduct( string productName )
	{
		Debug.Log( "#iap OnUIEventTestIAP" );

		// The product id gets a platform suffix. For example, "worldchampion_hardcore" becomes
		// "worldchampion_hardcore_and" on Android and "worldchampion_hardcore_ios" on iPhone; any
		// other platform sends no purchase call.
		if( RuntimePlatform.Android == Application.platform ) {
			TsMonoSingleton<TsPPIAPManager>.Instance.PurchaseMusic( productName + "_and", OnIAPResult );
		}
		else if( RuntimePlatform.IPhonePlayer == Application.platform ) {
			TsMonoSingleton<TsPPIAPManager>.Instance.PurchaseMusic( productName + "_ios", OnIAPResult );
		}
	}

	void OnIAPResult( TsPurchaseResult status, string productId )
	{
		Debug.LogFormat( "#iap IAP Result: productId({0}), status({1}) ", productId, status );
	}

	void OnFinishRestore( bool isSuccess )
	{
		// Whatever the result, the waiting indicator goes off first, then one of two Ok popups is
		// shown.
		SGT.UIMain.ActivateWaiting( false );

		Debug.LogFormat( "#iap OnFinishRestore Restore Result: {0} ", isSuccess );

		if( isSuccess ) {
			string strText = TsUtil.GetSystemString( eSystemStringType.Store_Purchase_Restoration_Completed );

			SGT.UIOutGame.OpenPopup( 
				TsUIOutGamePopupManager.eOutGamePopup.Ok,
				strText, 
				OnOK, 
				null, 
				null );
		}
		else {
			string strText = TsUtil.GetSystemString( eSystemStringType.Store_Purchase_Restoration_Failed );

			SGT.UIOutGame.OpenPopup( 
				TsUIOutGamePopupManager.eOutGamePopup.Ok,
				strText, 
				OnOK, 
				null, 
				null );
		}
	}

	void ReqUserDel()
	{
		// Starts the server deletion. Success wipes local data and quits; an error leaves local
		// data in place.
		SGT.UIMain.ActivateWaiting( true );

		SGT.API.ReqUserDel( OnRecv_UserDel, OnError_UserDel, false );
	}

	void OnRecv_UserDel( userDelReturn data )
	{
		SGT.UIMain.ActivateWaiting( false );

		// Local data, membership info and publisher policy are all reset before the popup opens,
		// so a user who leaves without tapping Ok has already lost the local session.
		TsUtil.ClearAll();
		SGT.PP.ResetMembershipInfo();
		SGT.PP.ResetPublisherPolicy();

		string strText = TsUtil.GetSystemString( eSystemStringType.OutGame_4000055 );

		// TsUtil.Quit is the Ok callback, so dismissing this popup closes the app.
		SGT.UIOutGame.OpenPopup( 
				TsUIOutGamePopupManager.eOutGamePopup.Ok,
				strText, 
				TsUtil.Quit, 
				null, 
				null );
	}

	void OnError_UserDel( common.errorRetCode err, bool _isOpenPopup = false )
	{
		SGT.UIMain.ActivateWaiting( false );

		SGT.UIMain.OnErrorCommon( err, _isOpenPopup );
	}
#endregion


//------------------------------------------------------
#region UIEvent

	public void OnUIEventClose()
	{
		OnClose();

		// Log
		{
			// The screen pop is logged only on the button path. Closing with Escape goes through
			// OnClose directly and does not log it.
			SGT.Analytics.LogScreenPop();
		}
	}

	public void OnUIEventUserCenter()
	{
		TsMonoSingleton<ZenvaLorController>.Instance.ShowCenter();
	}

	public void OnUIEventHelp()
	{
		// The customer center opens only after the login request succeeds; on failure the
		// cannot-open popup appears instead.
		ReqNELogin( OnOpenCustomerCenter );
	}

	public void OnUIEventPrivacyPolicy()
	{
	}

	public void OnUIEventToggleBluetooth( bool	_bActive )
	{
		OnSetUseBluetooth( _bActive );
	}

	public void OnUIEventValueChangeDefaultSync( float _fValue )
	{
		OnSetDefaultSync( _fValue );
	}

	public void OnUIEventValueChangeBluetoothtSync( float _fValue )
	{
		OnSetBluetoothSync( _fValue );
	}

	public void OnUIEventValueChangeGameMusic( float _fValue )
	{
		OnSetSoundGameMusic( _fValue );
	}

	public void OnUIEventValueChangeFx( float _fValue )
	{
		OnSetSoundFx( _fValue );
	}

	public void OnUIEventValueChangeBGM( float _fValue )
	{
		OnSetSoundBGM( _fValue );
	}

	public void OnUIEventValueChangeLanguage( string _strLanguage )
	{
		OnSetLanguage( _strLanguage );
	}

	public void OnUIEventToggleJudgementGuide( bool _bActive )
	{
		OnSetUseJudgementGuide( _bActive );
	}

	public void OnUIEventToggleHigherJudgementLine( bool _bActive )
	{
		OnSetHigherJudgementLine( _bActive );
	}

	public void OnUIEventToggleCymbalsGuide( bool _bActive )
	{
		OnSetUseCymbalsGuide( _bActive );
	}

	public void OnUIEventToggleBGA( bool _bActive )
	{
		OnSetUseBGA( _bActive );
	}

	public void OnUIEventToggleSimplizedInGameUI( bool _bActive )
	{
		OnSetUseSimplizedInGameUI( _bActive );
	}

	public void OnUIEventToggleOutGameBGA( bool _bActive )
	{
		OnSetUseOutGameBGA( _bActive );
	}

	public void OnUIEventToggleVibration( bool _bActive )
	{
		OnSetUseVibration( _bActive );
	}

	public void OnUIEventToggleAutoRotationLock( bool _bActive )
	{
		OnSetUseAutoRotationLock( _bActive );
	}

	public void OnUIEventToggleGameNotifications( bool _bActive )
	{
		// All four notification handlers share this guard. See m_bInitializingNotifications.
		if( m_bInitializingNotifications ) {
			return;
		}

		OnSetUseGameNotifications( _bActive );
	}

	public void OnUIEventToggleNotifications_GO( bool _bActive )
	{
		if( m_bInitializingNotifications ) {
			return;
		}

		OnSetUseNotifications_GO( _bActive );
	}

	public void OnUIEventToggleNotifications_KR_Day( bool _bActive )
	{
		if( m_bInitializingNotifications ) {
			return;
		}

		OnSetUseNotifications_KR_Day( _bActive );
	}

	public void OnUIEventToggleNotifications_KR_Night( bool _bActive )
	{
		if( m_bInitializingNotifications ) {
			return;
		}

		OnSetUseNotifications_KR_Night( _bActive );
	}

	public void OnUIEventEditMySongs()
	{
		SGT.UIOutGame.OpenPanelEditMySongs();
	}

	public void OnUIEventRateUsNow()
	{
		OnRateUsNow();
		PurchaseTestProduct( "worldchampion_hardcore" );
	}

	public void OnUIEventLogoutGooglePlay()
	{
		Debug.Log( "OnUIEventLogoutGooglePlay" );
	}

	public void OnUIEventRestoreProducts()
	{
		// Offline mode or no reachability shows the generic network popup and stops before any
		// request or waiting indicator.
		if( SGT.Global.UseOfflineMode || TsUtil.GetInternetReachability() == NetworkReachability.NotReachable ) {
			SGT.UIMain.OpenPopup( TsUtil.GetSystemString( eSystemStringType.Network_Check_Network_Common ), null );
			return;
		}

		ReqCheckPurchased();
	}

	public void OnUIEventLoginGooglePlay()
	{
		SGT.Scene.ForceRunSplash();
	}

	public void OnUIEventSelectLanguage( string _srtLanguage )
	{
		Debug.LogFormat( "[SelectLanguage] {0}", _srtLanguage );

		// Unlike OnUIEventValueChangeLanguage, this path also refreshes localized text after
		// saving the language.
		OnSetLanguage( _srtLanguage );

		TsUILocalize.Refresh();
	}

	public void OnUIEventClearCache()
	{
		OnEventClearCache();
	}

	public void OnUIEventUseCoupon()
	{
		OnEventUseCoupon();
	}

	public void OnUIEventLogout_ZenvaLor()
	{
		Debug.Log( "OnUIEventLogout_ZenvaLor" );

		OnEventLogout_ZenvaLor();
	}

	/// <summary>
	/// The delete button goes through this handler, which only logs out of the ZenvaLor session on
	/// confirm; the server deletion in OnEventDeleteAccount and ReqUserDel is not reached from
	/// here.
	/// </summary>
	public void OnUIEventDeleteAccount()
	{
		string strText = TsUtil.GetSystemString( eSystemStringType.OutGame_4000054 );

		SGT.UIOutGame.OpenPopup(
			TsUIOutGamePopupManager.eOutGamePopup.CancelDelete,
			strText,
			delegate() {
				TsMonoSingleton<TsNEManagerSGT>.Instance.Logout();
			},
			null,
			null );
	}

#endregion


}
