/*
 * Downloads the music files for every purchasable song whose files are missing or out of date,
 * showing per-song and overall progress in the popup. Each time the popup is enabled, the song
 * list is rebuilt and a coroutine processes the songs in order. For each song it clears any
 * existing files, then checks and fetches four asset types one after another: play data, image,
 * wide image and pre-listening. The coroutine and the version-check and download callbacks share
 * m_callbackEvent: the coroutine sets it to InProgress before each request and polls it every
 * frame until a callback changes it. If a song fails validation, its files are removed, a failure
 * popup opens, the popup closes through the cancel path and the remaining songs are skipped. If
 * every song passes, OK is raised and the download time is logged.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

//	설명 :
// 인게임에 필요한 리소스를 받는 인터페이스 UI제어( DownloadAll_AllMusic_WithoutBGA )
public class TsUIOutGamePopupManager_StoreMusic_DownloadAll_AllMusic_WithoutBGA : TsUIOutGamePopupManager_Base
{
	//  UI에 관련된 변수들...
	public	UILabel						m_labelTitle;
	public	UILabel						m_labelMusicTitle;
	public	UISlider					m_sliderProgress;
	public	UILabel						m_labelDownloading;
	public	UILabel						m_labelProgress;
	public	UILabel						m_labelDownloadCount;

	/// <summary>
	/// Song the coroutine is working on; the version-check callbacks read its name, and
	/// OnLogDownloadTime logs nothing while it is null.
	/// </summary>
	private	TsMusicItemData				m_cCurrentMusicItemData;
	private	List<TsMusicItemData>		m_listMusicItemDataList_Original															= new List<TsMusicItemData>();
	/// <summary>
	/// Songs still to download, cleared and refilled by SetMusicList on every enable; the coroutine
	/// walks it by index.
	/// </summary>
	private	List<TsMusicItemData>		m_listMusicItemDataList																		= new List<TsMusicItemData>();

	/// <summary>
	/// Fraction 0..1 of the current play-data download, set from the reported percent; the
	/// coroutine maps it into each stage's slice of the bar.
	/// </summary>
	private	float						m_fProgress;
	/// <summary>
	/// Handshake with the callbacks: any value other than InProgress ends the coroutine's current
	/// wait.
	/// </summary>
	private	TsDownloadEvents			m_callbackEvent;

	//	다운로드 속도를 체크하는 변수
	public float						m_fMaxStandByTime																			= 10.0f;
	private	float						m_fMaxStandByDummyTime																		= 2.0f;

	private	float						m_fDownLoadStartTime;
	private	float						m_fDownLoadEndTime;
	/// <summary>
	/// Real-time seconds of the play-data stage only; each song overwrites it, so the value logged
	/// on OK belongs to the last song processed.
	/// </summary>
	private	float						m_fDownloadTerm;

	//	여러 텍스트를 관리 한다.
	private string						m_strDownloading																			= "Downloading..";
	/// <summary>
	/// These defaults are replaced by localized system strings in InitSystemString each time the
	/// popup is enabled.
	/// </summary>
	private string						m_strDownloaded																				= "Downloaded.";
	private string						m_strDownload_Failed																		= "Download Failed.";

	/// <summary>
	/// Fetched lazily by ConfirmMusicFile and ConfirmBGAFile; if the lookup returns null, it is
	/// tried again on the next call.
	/// </summary>
	private MusicTable					m_cMusicTable;

	//========================================================================================================================
	//                                                              Unity Function
	//========================================================================================================================
	void Awake()
	{
	}

	void Start()
	{

	}

	void OnEnable()
	{
		// Everything is reset on every enable, so re-showing the popup starts a fresh pass over a
		// freshly built list.
		Initialize();
	}

	void OnDisable()
	{
		// Stopping the coroutine here abandons a song mid-stage; the next enable rebuilds the list
		// and starts over.
		StopAllCoroutines();
	}


	//========================================================================================================================
	//                                                              Function
	//========================================================================================================================
	public override void SetPopup( Action _onOK = null, Action _onCancel = null, Action _onExtend_1 = null )
	{


		// The callbacks and the 0% bar are set between deactivation and reactivation, so they are
		// in place before the popup shows again.
		ActivateMine( false );
		m_onOK			= _onOK;
		m_onCancel		= _onCancel;
		m_onExtend_1	= _onExtend_1;

		SetProgress( 0.0f );
		ActivateMine( true );
	}

	//  초기화....
	private void Initialize()
	{
		InitSystemString();

		// The list must be built before the next line, because SetDownloadCount reads its count:
		// with 5 songs the label shows "0/5" until the first song starts.
		InitDownloadMusicItemList();
		SetProgress( 0.0f );
		SetDownloadCount( 0, m_listMusicItemDataList.Count );

		//  다운로딩/준비 중..
		RunDownLoadingProgress();


	}

	// 다운로드 중, 다운로드 완료, 다운로드 실패
	private void InitSystemString()
	{
		m_strDownloading			= TsUtil.GetSystemString( eSystemStringType.OutGame_Downloading );
		m_strDownloaded				= TsUtil.GetSystemString( eSystemStringType.OutGame_Downloaded );
		m_strDownload_Failed		= TsUtil.GetSystemString( eSystemStringType.OutGame_Download_Failed );
	}

	private void InitDownloadMusicItemList()
	{
		Debug.Assert( null != m_listMusicItemDataList );

		m_listMusicItemDataList.Clear();
		m_cCurrentMusicItemData = null;

		SetMusicList();
	}


	//	해당 곡이 없으 곡 리스트
	void SetMusicList()
	{
		// If either table is missing, the list stays empty and the coroutine goes straight to OK
		// after its fixed waits.
		MusicTable	cMusicTable		= SGT.Table.GetTable< MusicTable >();			if( null == cMusicTable )	return;
		MusicInfoTable	cMusicInfoTable		= SGT.Table.GetTable< MusicInfoTable >();	if( null == cMusicInfoTable)return;
		int iMusicIndex						= 0;
		MusicData cMusicData				= null;
		MusicInfoData cMusicInfoData		= null;
		foreach ( KeyValuePair< int, MusicData >		_iter in cMusicTable.DicMusicTable ) {
			iMusicIndex		= _iter.Key;
			cMusicData		= _iter.Value;
			cMusicInfoData	= cMusicInfoTable.GetMusicInfoData( SGT.Global.Language, iMusicIndex ); 

			// Songs with purchase link type 0 are never queued.
			if( 0 == cMusicData.iPurchaseLinkType )	continue;

			// A song is queued when ExistsMusicAllType reports its files absent, or when
			// CheckNeedUpdate asks for an update.
			if( !SGT.File.ExistsMusicAllType( ref cMusicData, false, true ) || TsUtil.CheckNeedUpdate( ref cMusicData ) )		
				m_listMusicItemDataList.Add( new TsMusicItemData( ref cMusicData, ref cMusicInfoData ) );
		}


	}

	private	void	CheckStartTime()
	{
		m_fDownLoadStartTime	= Time.realtimeSinceStartup;
	}

	private	void	CheckEndTime()
	{
		m_fDownLoadEndTime		= Time.realtimeSinceStartup;
		// realtimeSinceStartup ignores time scale; a start of 12.5 and an end of 20.0 give a term
		// of 7.5 seconds.
		m_fDownloadTerm			= m_fDownLoadEndTime - m_fDownLoadStartTime;
	}

	//	제목
	private void SetTitle( string _strTitle )
	{
		Debug.Assert( null != m_labelTitle );

		// The [b] tags are NGUI bold markup.
		m_labelTitle.text	= string.Format( "[b]{0}[/b]", _strTitle );
	}

	//	곡 제목
	private void SetMusicTitle( string _strMusicTitle )
	{
		Debug.Assert( null != m_labelMusicTitle );

		m_labelMusicTitle.text	= string.Format( "{0}", _strMusicTitle );
	}

	//	다운로드 중인 곡
	private void SetDownloadCount( int _iCurrentCount, int _iMaxCount )
	{
		Debug.Assert( null != m_labelDownloadCount );

		m_labelDownloadCount.text	= string.Format( "{0}/{1}", _iCurrentCount, _iMaxCount );
	}

	//	 다운로드 중, 다운로드 완료, 다운로드 실패
	private void SetDownloading( string _strDownloading )
	{
		Debug.Assert( null != m_labelDownloading );

		m_labelDownloading.text		= _strDownloading;
	}

	//  다운 로딩 프로그레스바( 어셋번들 )
	private void RunDownLoadingProgress()
	{
		SetTitle( m_strDownloading );
		SetMusicTitle( string.Empty );

		// The work runs as a coroutine so the labels and bar redraw between frames while downloads
		// are pending.
		StartCoroutine( RunDownLoadingProgress_AssetBundle() );
	}

	//  다운 로딩 프로그레스바( 어셋번들 )
	private	IEnumerator													RunDownLoadingProgress_AssetBundle()
	{
		// Server bundle setup must finish before any per-song version check or download is
		// requested.
		yield return StartCoroutine( SGT.Bundle.Initialize_Server() );
		yield return new WaitForSeconds( 0.5f );

		// May be null; the download index is then not remarked, but the song still counts as
		// downloaded.
		UserMusicTable		cUserMusicTable	= SGT.Table.GetTable< UserMusicTable >();


		for( int __i = 0; __i < m_listMusicItemDataList.Count; ++__i ) {
			SetTitle( m_strDownloading );
			SetDownloadCount( __i + 1, m_listMusicItemDataList.Count );

			m_cCurrentMusicItemData	= m_listMusicItemDataList[ __i ];
			m_fProgress				= 0.0f;




			SetMusicTitle( m_cCurrentMusicItemData.m_strTitle );
			m_callbackEvent			= TsDownloadEvents.InProgress;

			//	다운로드 전 임시로 지움
			if( SGT.File.ExistsMusicAnyOne( m_cCurrentMusicItemData.m_strMusicName ) ) {
				SGT.File.DeleteMusic( m_cCurrentMusicItemData.m_strMusicName );
				ConfirmMusicFile( m_cCurrentMusicItemData.m_iMusicIndex, false );
				//              태초마을에서는 BGA가 없으므로 거짓
				if( m_cCurrentMusicItemData.m_bUseMovie )  {
					ConfirmBGAFile( m_cCurrentMusicItemData.m_iMusicIndex, false );
				}
			}
			yield return null;

			CheckStartTime();
			m_callbackEvent			= TsDownloadEvents.InProgress;
			// The callback either starts the play-data download or, if the data is already latest,
			// sets Succeeded directly.
			SGT.File.CheckLatestInMusic( OnVersionCheckCallback, m_cCurrentMusicItemData.m_strMusicName, TsMusicAssetType.PlayData );
			// The wait ends on Failed as well as Succeeded; whether the song actually succeeded is
			// decided later by the validity check.
			while( TsDownloadEvents.InProgress == m_callbackEvent ) {

				// Play data fills 0–90% of the bar: m_fProgress 0.5 gives 0.45, shown as 45%.
				SetProgress( Mathf.Lerp( 0.0f, 0.9f, m_fProgress ) );
				yield return null;
			}
			// Only the play-data stage is timed; the image stages are excluded from the term.
			CheckEndTime();



			yield return new WaitForSeconds( 0.5f );
			m_callbackEvent			= TsDownloadEvents.InProgress;
			// The image callbacks never touch m_fProgress, so this stage shows the play-data value
			// mapped into 90–93%. After a full download (1.0) it holds at 93%; if the play data
			// was already latest (0.0), it holds at 90%.
			SGT.File.CheckLatestInMusic( OnVersionCheckCallback_Image, m_cCurrentMusicItemData.m_strMusicName, TsMusicAssetType.Image );
			yield return null;
			while( TsDownloadEvents.InProgress == m_callbackEvent ) {
				SetProgress( Mathf.Lerp( 0.9f, 0.93f, m_fProgress ) );
				yield return null;
			}

			m_callbackEvent			= TsDownloadEvents.InProgress;
			SGT.File.CheckLatestInMusic( OnVersionCheckCallback_WideImage, m_cCurrentMusicItemData.m_strMusicName, TsMusicAssetType.WideImage );
			yield return null;
			while( TsDownloadEvents.InProgress == m_callbackEvent ) {
				SetProgress( Mathf.Lerp( 0.93f, 0.97f, m_fProgress ) );
				yield return null;
			}

			m_callbackEvent			= TsDownloadEvents.InProgress;
			SGT.File.CheckLatestInMusic( OnVersionCheckCallback_PreListening,	m_cCurrentMusicItemData.m_strMusicName, TsMusicAssetType.PreListening );
			yield return null;
			while( TsDownloadEvents.InProgress == m_callbackEvent ) {
				SetProgress( Mathf.Lerp( 0.97f, 1.0f, m_fProgress ) );
				yield return null;
			}

			//	100%만들어줌.
			SetProgress( 1.0f );
			yield return null;
			// The version is saved before validation, so it is written even when the check below
			// fails and the files are then deleted.
			SGT.File.SaveMusicVersion( m_cCurrentMusicItemData.m_strMusicName, m_cCurrentMusicItemData.m_iMusicVersion );
			//	정상적으로 다운로드 받았나 체크하여 문구 출력.

			if(	TsUtil.IsValidDownloadFileByAllTypeInMusic( m_cCurrentMusicItemData, false ) ) {
				if( null != cUserMusicTable )	cUserMusicTable.RemarkDownloadIndex( m_cCurrentMusicItemData.m_iMusicIndex );
				m_cCurrentMusicItemData.m_bHasMusicFile	= true;
				ConfirmMusicFile( m_cCurrentMusicItemData.m_iMusicIndex, true );


				yield return null;
				SetTitle( m_strDownloaded );
				yield return null;
			}
			else {
				yield return null;
				SetTitle( m_strDownload_Failed );
				yield return null;

				// Partial files from the failed song are removed and its table flags cleared.
				if( SGT.File.ExistsMusicAnyOne( m_cCurrentMusicItemData.m_strMusicName ) ) {
					SGT.File.DeleteMusic( m_cCurrentMusicItemData.m_strMusicName );

					ConfirmMusicFile( m_cCurrentMusicItemData.m_iMusicIndex, false );
					//              태초마을에서는 BGA가 없으므로 거짓
					if( m_cCurrentMusicItemData.m_bUseMovie )  {
						ConfirmBGAFile( m_cCurrentMusicItemData.m_iMusicIndex, false );
					}
				}
				yield return null;
				//  다운로드 실패 팝업을 띄운다.
				OpenPopup_DownloadFailed();
				// Ends the whole run on the first failure; OK is never raised, so no download time
				// is logged.
				yield break;

			}
		}

		// Reached only when every queued song validated; with an empty list, it comes right after
		// the initial waits.
		yield return new WaitForSeconds( 1.0f );
		OnEvent_OK();
	}

	//  곡 파일이 있는지 무무 체크하여 태초마을에서 파란 곡 테두리선 체크함?
	void	ConfirmMusicFile( int _iMusicIndex, bool _bActive )	
	{
		// Cache the table on first use.
		if( null == m_cMusicTable )		m_cMusicTable	= SGT.Table.GetTable< MusicTable >();		
		if( null != m_cMusicTable )		m_cMusicTable.ConfirmMusicFile( _iMusicIndex, _bActive );
	}

	//  곡 파일이 있는지 무무 체크하여 태초마을에서 Bga 곡 테두리선 체크함?
	void	ConfirmBGAFile( int _iMusicIndex, bool _bActive )	
	{
		if( null == m_cMusicTable )		m_cMusicTable	= SGT.Table.GetTable< MusicTable >();		
		if( null != m_cMusicTable )		m_cMusicTable.ConfirmBGAFile( _iMusicIndex, _bActive );
	}

	//  다운 로딩 프로그레스바(리소스에 있는 더미)
	private	IEnumerator													RunDownLoadingProgress_Resources()
	{
		// Timed dummy fill with no real download. Start time and elapsed time are set once before
		// the loop, so the first song fills over m_fMaxStandByTime (10 s by default). Every later
		// song finds the time already past and jumps straight to 100%.
		float	fStartTime		= Time.realtimeSinceStartup;
		float	fCurrentTime	= 0.0f;
		float	fValue			= 0.0f;



		Debug.Assert( null != m_listMusicItemDataList );

		for( int __i = 0; __i < m_listMusicItemDataList.Count; ++__i ) {
			SetDownloadCount( __i + 1, m_listMusicItemDataList.Count );
			SetMusicTitle( m_listMusicItemDataList[ __i ].m_strTitle );


			while( fCurrentTime < m_fMaxStandByTime ) {
				fCurrentTime		= Time.realtimeSinceStartup - fStartTime;

				fValue				= fCurrentTime / m_fMaxStandByTime;
				if( 1.0f < fValue ) {
					fValue = 1.0f;
				}

				SetProgress( fValue );

				yield return null;
			};

			//	100%만들어줌.
			SetProgress( 1.0f );
			yield return null;

			SetTitle( m_strDownloaded );
		}

		yield return new WaitForSeconds( 1.0f );
		OnEvent_OK();
	}

	//  프로그레스바.
	private void SetProgress( float _fValue )
	{
		Debug.Assert( null != m_labelProgress );
		Debug.Assert( null != m_sliderProgress );

		m_sliderProgress.value	= _fValue;
		// Convert.ToInt32 rounds instead of truncating: 0.996 shows as 100%, 0.93 as 93%.
		m_labelProgress.text	= string.Format( "{0}%", Convert.ToInt32( _fValue * 100.0f ) );
	}

	private void OnDownloadEvent( TsDownloadEvents callbackEvent, int progress ) {
		Debug.LogFormat( "TestDownloadFiles Download Event( {0} ), progress ( {1} )", callbackEvent, progress );

		// Percent 0..100 becomes a fraction: 45 becomes 0.45.
		m_fProgress				= progress * 0.01f;
		// Any event other than InProgress releases the coroutine's wait loop.
		m_callbackEvent			= callbackEvent;

		switch( callbackEvent ) {
		case TsDownloadEvents.InProgress:
			break;

		case TsDownloadEvents.Succeeded:
			break;

		case TsDownloadEvents.Failed:
			break;
		}
	}

	private void OnDownloadEvent_BGA( TsDownloadEvents callbackEvent, int progress ) {
		Debug.LogFormat( "TestDownloadFiles Download Event( {0} ), progress ( {1} )", callbackEvent, progress );

		m_fProgress				= progress * 0.01f;
		m_callbackEvent			= callbackEvent;

		switch( callbackEvent ) {
		case TsDownloadEvents.InProgress:
			break;

		case TsDownloadEvents.Succeeded:
			break;

		case TsDownloadEvents.Failed:
			break;
		}
	}

	private void OnDownloadEvent_Image( TsDownloadEvents callbackEvent, int progress ) {
		Debug.LogFormat( "TestDownloadFiles Download Event Image( {0} ), progress ( {1} )", callbackEvent, progress );

		// Only the event is recorded here; m_fProgress keeps its earlier value.
		m_callbackEvent			= callbackEvent;

		switch( callbackEvent ) {
		case TsDownloadEvents.InProgress:
			break;

		case TsDownloadEvents.Succeeded:
			break;

		case TsDownloadEvents.Failed:
			break;
		}
	}

	private void OnDownloadEvent_WideImage( TsDownloadEvents callbackEvent, int progress ) {
		Debug.LogFormat( "TestDownloadFiles Download Event WideImage( {0} ), progress ( {1} )", callbackEvent, progress );

		m_callbackEvent			= callbackEvent;

		switch( callbackEvent ) {
		case TsDownloadEvents.InProgress:
			break;

		case TsDownloadEvents.Succeeded:
			break;

		case TsDownloadEvents.Failed:
			break;
		}
	}

	private void OnDownloadEvent_PreListening( TsDownloadEvents callbackEvent, int progress ) {
		Debug.LogFormat( "TestDownloadFiles Download Event PreListening ( {0} ), progress ( {1} )", callbackEvent, progress );

		m_callbackEvent			= callbackEvent;

		switch( callbackEvent ) {
		case TsDownloadEvents.InProgress:
			break;

		case TsDownloadEvents.Succeeded:
			break;

		case TsDownloadEvents.Failed:
			break;
		}
	}

	private void OnVersionCheckCallback( bool isLatest ) {
		Debug.Assert( null != (object) m_cCurrentMusicItemData );
		Debug.LogFormat( "TestDownloadFiles OnVersionCheckCallback  IsLatest( {0} )", isLatest );



		if( !isLatest ) 	{
			// The download's events later end the wait through OnDownloadEvent; an analytics event
			// is logged only when a download is actually started.
			SGT.File.DownloadAssetBundleInMusic( OnDownloadEvent, m_cCurrentMusicItemData.m_strMusicName, TsMusicAssetType.PlayData );
			SGT.Analytics.LogEvent( "OutGame", "Download_Music", m_cCurrentMusicItemData.m_strTitle );
		}
		else {
			// Already latest: the wait ends without downloading, and m_fProgress stays 0.
			m_callbackEvent			= TsDownloadEvents.Succeeded;
		}
	}

	private void OnVersionCheckCallback_Image( bool isLatest ) {
		Debug.Assert( null != (object) m_cCurrentMusicItemData );
		Debug.LogFormat( "TestDownloadFiles OnVersionCheckCallback_Image  IsLatest( {0} )", isLatest );

		if( !isLatest ) {
			SGT.File.DownloadAssetBundleInMusic( OnDownloadEvent_Image, m_cCurrentMusicItemData.m_strMusicName, TsMusicAssetType.Image );
		}
		else {
			m_callbackEvent			= TsDownloadEvents.Succeeded;
		}
	}

	private void OnVersionCheckCallback_WideImage( bool isLatest ) {
		Debug.Assert( null != (object) m_cCurrentMusicItemData );
		Debug.LogFormat( "TestDownloadFiles OnVersionCheckCallback_WideImage  IsLatest( {0} )", isLatest );

		if( !isLatest ) {
			SGT.File.DownloadAssetBundleInMusic( OnDownloadEvent_WideImage, m_cCurrentMusicItemData.m_strMusicName, TsMusicAssetType.WideImage );
		}
		else {
			m_callbackEvent			= TsDownloadEvents.Succeeded;
		}
	}

	private void OnVersionCheckCallback_PreListening( bool isLatest ) {
		Debug.Assert( null != (object) m_cCurrentMusicItemData );
		Debug.LogFormat( "TestDownloadFiles OnVersionCheckCallback_PreListening  IsLatest( {0} )", isLatest );

		if( !isLatest ) {
			SGT.File.DownloadAssetBundleInMusic( OnDownloadEvent_PreListening, m_cCurrentMusicItemData.m_strMusicName, TsMusicAssetType.PreListening );
		}
		else {
			m_callbackEvent			= TsDownloadEvents.Succeeded;
		}
	}


	//  다운로드 실패 팝업을 띄운다.
	void	OpenPopup_DownloadFailed()
	{
		//  다운로드 실패 팝업을 띄우고...
		SGT.UIMain.OpenPopup( eSystemStringType.OutGame_Download_Failed, null );

		//  강제로 팝업을 닫는다.
		OnEvent_Close();


	}

	private void OnEvent_OK()
	{
		OnUIEventOK();

		// Logs the term and name of the last song processed.
		OnLogDownloadTime();
		OnLogDownloadMusic();
	}

	private void OnEvent_Close()
	{
		OnUIEventCancel();
	}

	//	다운로드 시간 Log
	void	OnLogDownloadTime()
	{
		// Nothing to log when no song was processed, as with an empty list.
		if( null == m_cCurrentMusicItemData ) {
		return;	
		}

		TsUtil.LogDownloadMusicTerm( m_cCurrentMusicItemData.m_strMusicName, m_fDownloadTerm );
	}

	void	OnLogDownloadMusic()
	{
	}

	// Test_NCP.prefabm UILocalize 사용.
	public void OnUIEvent_Close()
	{
		// Public entry for the close button; it goes through the cancel path.
		Debug.Log( "OnUIEvent_Close()" );
		OnEvent_Close();
	}
}
