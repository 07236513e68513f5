/*
 * Downloads background-video (BGA) bundles for the songs handed in through SetPopup. On each
 * enable, it keeps only the songs whose BGA is missing or fails validation. Songs that use a movie
 * need their own BGA inside the music bundle; the others need the shared bundle named by
 * TsPath.m_strCommonBGAName. A coroutine downloads each kept song in order, polling
 * m_callbackEvent, which OnDownloadEvent_BGA updates, while the bar fills from 0 to 100% for every
 * song. A failed song has its BGA deleted and its flag cleared, and the loop moves on to the next
 * song. After the last song, OK is raised.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

//	설명 :
// 인게임에 필요한 리소스를 받는 인터페이스 UI제어( DownloadAll_BGA )
public class TsUIOutGamePopupManager_StoreMusic_DownloadAll_BGA : TsUIOutGamePopupManager_Base
{
	//  UI에 관련된 변수들...
	public	UILabel						m_labelTitle;
	public	UILabel						m_labelMusicTitle;
	public	UISlider					m_sliderProgress;
	public	UILabel						m_labelDownloading;
	public	UILabel						m_labelProgress;
	public	UILabel						m_labelDownloadCount;




	/// <summary>
	/// The caller's list, set in SetPopup; it is only read here, never modified.
	/// </summary>
	private	List< TsMusicItemData >		m_listMusicItemDataList_Original;
	/// <summary>
	/// Filtered copy holding only songs that need a BGA download, rebuilt on every enable.
	/// </summary>
	private	List< TsMusicItemData >		m_listMusicItemDataList = new List< TsMusicItemData >();

	private	TsMusicItemData				m_cCurrentMusicItemData;
	private	float						m_fProgress;
	/// <summary>
	/// Shared with OnDownloadEvent_BGA; the coroutine waits while it stays InProgress.
	/// </summary>
	private	TsDownloadEvents			m_callbackEvent;

	//	다운로드 속도를 체크하는 변수
	public float						m_fMaxStandByTime = 10.0f;		 
	private	float						m_fMaxStandByDummyTime	= 2.0f;


	private	float						m_fDownLoadStartTime;
	private	float						m_fDownLoadEndTime;
	private	float						m_fDownloadTerm;

	//	여러 텍스트를 관리 한다.
	private string						m_strDownloading = "Downloading..";
	private string						m_strDownloaded = "Downloaded.";
	private string						m_strDownload_Failed = "Download Failed.";




	/// <summary>
	/// Fetched lazily by ConfirmBGAFile.
	/// </summary>
	MusicTable							m_cMusicTable;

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
		// The filter and the download run on every enable, so SetPopup must supply the list before
		// the popup is enabled.
		Initialize();
	}

	void OnDisable()
	{
		StopAllCoroutines();
	}


	//========================================================================================================================
	//                                                              Function
	//========================================================================================================================

	//  초기화....
	private void Initialize()
	{
		InitSystemString();

		InitDownloadMusicItemList();
		SetProgress( 0.0f );
		// The filtered list must exist before its count is shown, e.g. "0/3".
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

	void InitDownloadMusicItemList()
	{
		Debug.Assert( null != m_listMusicItemDataList );
		//      m_listMusicItemDataList_Original에서 다운 받아야할 리스트를 다시만든다.
		//      여기의 배열에는 다운 받아야 하는 곡의 MusicItemData가 들어 있다.
		m_listMusicItemDataList.Clear();
		m_cCurrentMusicItemData = null;


		//      해당 곡의 BGA가 없으므로 BGA없는 곡 리스트를 만든다.
		SetBGAList();
	}

	//  BGA가 없는 리스트를 만들어 준둥.
	void SetBGAList()
	{
		//  원본이 없으므로 걍 리턴.
		if( null == m_listMusicItemDataList_Original ) {
			// Without an original list, nothing is queued; the coroutine waits 0.5 s, then 1 s,
			// then raises OK.
			return;	
		}

		MusicTable			cMusicTable		= SGT.Table.GetTable< MusicTable >();				//	곡 정보 테이블
		MusicInfoTable		cMusicInfoTable		= SGT.Table.GetTable< MusicInfoTable >();	

		if( null == cMusicTable ) {
			return;	
		}
		if( null == cMusicInfoTable ) {
			return;	
		}

		int			iMusicIndex				= 0;
		MusicData	cMusicData				= null;
		MusicInfoData cMusicInfoData		= null;

		for( int __i = 0; __i < m_listMusicItemDataList_Original.Count; ++__i ) {


			iMusicIndex			= m_listMusicItemDataList_Original[ __i ].m_iMusicIndex;

			// Each queued item is rebuilt from table data instead of reusing the caller's object.
			cMusicData			= cMusicTable.GetMusicData( iMusicIndex ); 
			cMusicInfoData		= cMusicInfoTable.GetMusicInfoData( SGT.Global.Language, iMusicIndex ); 

			//  BGA 다운로드일 경우.
			if( m_listMusicItemDataList_Original[ __i ].m_bUseMovie ) {
				// Movie songs are queued when their own BGA file is absent or fails validation.
				if( (!SGT.File.ExistsFile( m_listMusicItemDataList_Original[ __i].m_strMusicName, eAssetBundleType.music, TsMusicAssetType.BGA )) || (!TsUtil.IsValidDownloadFileByMusicBGA( m_listMusicItemDataList_Original[ __i ] )) ) {
					m_listMusicItemDataList.Add( new TsMusicItemData( ref cMusicData, ref cMusicInfoData ) );		
				}	
			}
			//  태조마을의 BGA 다운로드일 경우.
			else {
				// Non-movie songs all depend on the same shared bundle, so this test gives the
				// same result for each of them, and each one is queued when it fails.
				if( (!SGT.File.ExistsFile( TsPath.m_strCommonBGAName, eAssetBundleType.bga, TsMusicAssetType.BGA ) ) || (!TsUtil.IsValidDownloadFile( TsPath.m_strCommonBGAName, eAssetBundleType.bga, TsMusicAssetType.BGA ) ) ) {
					m_listMusicItemDataList.Add( new TsMusicItemData( ref cMusicData, ref cMusicInfoData ) );		
				}	

			}

		}


	}


	void	CheckStartTime()
	{
		m_fDownLoadStartTime	= Time.realtimeSinceStartup;
	}

	void	CheckEndTime()
	{
		m_fDownLoadEndTime		= Time.realtimeSinceStartup;
		m_fDownloadTerm			= m_fDownLoadEndTime - m_fDownLoadStartTime;
	}

	//  TestUpdate_Normal용
	public override void SetPopup( List< TsMusicItemData > _listMusicItemDataList, Action _onOK = null, Action _onCancel = null, Action _onExtend_1 = null )
	{
		ActivateMine( false );
		// Must be set before the enable that builds the filtered list, or the list stays empty.
		m_listMusicItemDataList_Original	= _listMusicItemDataList;
		m_onOK								= _onOK;
		m_onCancel							= _onCancel;
		m_onExtend_1						= _onExtend_1;

		SetProgress( 0.0f );
		ActivateMine( true );
	}


	//  제목
	void SetTitle( string _strTitle )
	{
		Debug.Assert( null != m_labelTitle );

		m_labelTitle.text	= string.Format( "[b]{0}[/b]", _strTitle );
	}

	//  곡 제목
	void SetMusicTitle( string _strMusicTitle )
	{
		Debug.Assert( null != m_labelMusicTitle );

		m_labelMusicTitle.text	= string.Format( "{0}", _strMusicTitle );
	}

	//  다운로드 중인 곡
	void SetDownloadCount( int _iCurrentCount, int _iMaxCount )
	{
		Debug.Assert( null != m_labelDownloadCount );

		m_labelDownloadCount.text	= string.Format( "{0}/{1}", _iCurrentCount, _iMaxCount );
	}

	// 다운로드 중, 다운로드 완료, 다운로드 실패
	void SetDownloading( string _strDownloading )
	{
		Debug.Assert( null != m_labelDownloading );

		m_labelDownloading.text		= _strDownloading;
	}

	//  다운 로딩 프로그레스바( BGA )
	void	RunDownLoadingProgress()
	{
		SetTitle( m_strDownloading );
		SetMusicTitle( string.Empty );

		StartCoroutine( RunDownLoadingProgress_BGA() );
	}

	// BGA에 대한 처리..
	IEnumerator													RunDownLoadingProgress_BGA()
	{
		// 일단 잠깐 보이도록 0.5초
		yield return new WaitForSeconds( 0.5f );

		UserMusicTable		cUserMusicTable	= SGT.Table.GetTable< UserMusicTable >();


		for( int __i = 0; __i < m_listMusicItemDataList.Count; ++__i ) {
			SetTitle( m_strDownloading );
			SetDownloadCount( __i + 1, m_listMusicItemDataList.Count );

			m_cCurrentMusicItemData	= m_listMusicItemDataList[ __i ];
			m_fProgress				= 0.0f;


			//  현재 곡을 표시해줌
			SetMusicTitle( m_cCurrentMusicItemData.m_strTitle );
			m_callbackEvent			= TsDownloadEvents.InProgress;


			//  다운로드에 앞서 신한 곡일짐낭 Bga파일이 있다면 지움
			if( m_cCurrentMusicItemData.m_bUseMovie ) {
				// Old BGA data is removed and the flag cleared before a movie song is downloaded
				// again.
				if( SGT.File.ExistsFile( m_cCurrentMusicItemData.m_strMusicName, eAssetBundleType.music, TsMusicAssetType.BGA ) ) {
					SGT.File.DeleteMusicBGA( m_cCurrentMusicItemData.m_strMusicName );

					//              태초마을에서는 BGA가 없으므로 거짓
					if( m_cCurrentMusicItemData.m_bUseMovie )  {
						ConfirmBGAFile( m_cCurrentMusicItemData.m_iMusicIndex, false );
					}
				}
			}
			yield return null;

			CheckStartTime();
			// Reset so the bar starts at 0% for this song rather than at the previous song's final
			// value.
			m_fProgress				= 0.0f;
			m_callbackEvent			= TsDownloadEvents.InProgress;
			//  다운로드
			if( m_cCurrentMusicItemData.m_bUseMovie ) {
				// Movie songs fetch the BGA from their own music bundle.
				SGT.File.DownloadAssetBundle( OnDownloadEvent_BGA, m_cCurrentMusicItemData.m_strMusicName, eAssetBundleType.music, TsMusicAssetType.BGA );
			}
			else {
				// Non-movie songs fetch the shared BGA bundle; each such song in the list requests
				// it again.
				SGT.File.DownloadAssetBundle( OnDownloadEvent_BGA, TsPath.m_strCommonBGAName, eAssetBundleType.bga, TsMusicAssetType.BGA );
			}

			// Ends on Succeeded or Failed alike; the validity check below decides the outcome.
			while( TsDownloadEvents.InProgress == m_callbackEvent ) {

				// Each song uses the whole bar: 30 from the callback becomes 0.3, shown as 30%.
				SetProgress( Mathf.Lerp( 0.0f, 1.0f, m_fProgress ) );
				yield return null;
			}
			CheckEndTime();

			//	100%만들어줌.
			SetProgress( 1.0f );
			yield return null;

			//	정상적으로 다운로드 받았나 체크하여 문구 출력.
			if( m_cCurrentMusicItemData.m_bUseMovie ) {
				// Only a BGA that passes validation marks the song's BGA flag as present.
				if( TsUtil.IsValidDownloadFileByMusicBGA( m_cCurrentMusicItemData ) ) {
					ConfirmBGAFile( m_cCurrentMusicItemData.m_iMusicIndex, true );

					SetTitle( m_strDownloaded );
					yield return null;
				}
				else {
					SetTitle( m_strDownload_Failed );
					yield return null;

					//	덜 받은 곡 Bga는 다운로드 실패 표시 후 지움.

					if( SGT.File.ExistsFile( m_cCurrentMusicItemData.m_strMusicName, eAssetBundleType.music, TsMusicAssetType.BGA ) ) {
						// An incomplete BGA is deleted after the failure title is shown, and the
						// flag is cleared.
						SGT.File.DeleteMusicBGA( m_cCurrentMusicItemData.m_strMusicName );
						ConfirmBGAFile( m_cCurrentMusicItemData.m_iMusicIndex, false );

					}
					yield return null;

				}
			}
			else {
				// The shared bundle is checked, so every non-movie song gets the same result.
				if( TsUtil.IsValidDownloadFile( TsPath.m_strCommonBGAName, eAssetBundleType.bga, TsMusicAssetType.BGA  ) ) {
					SetTitle( m_strDownloaded );
					ConfirmBGAFile( m_cCurrentMusicItemData.m_iMusicIndex, true );
					yield return null;
				}
				else {
					yield return null;
					SetTitle( m_strDownload_Failed );
					yield return null;

					//	덜 받은 곡 Bga는 다운로드 실패 표시 후 지움.
					if( SGT.File.ExistsFile( TsPath.m_strCommonBGAName, eAssetBundleType.bga, TsMusicAssetType.BGA ) ) {
						SGT.File.DeleteBGA( TsPath.m_strCommonBGAName );
						// Deleting the shared bundle clears only this song's flag.
						ConfirmBGAFile( m_cCurrentMusicItemData.m_iMusicIndex, false );
					}
					yield return null;

				}
			}

		}

		// Failures do not stop the loop; OK is raised after the last song whether or not each song
		// succeeded.
		yield return new WaitForSeconds( 1.0f );
		OnEvent_OK();
	}

	//  곡 파일이 있는지 무무 체크하여 태초마을에서 Bga 곡 테두리선 체크함?
	void	ConfirmBGAFile( int _iMusicIndex, bool _bActive )	
	{
		if( null == m_cMusicTable )		m_cMusicTable	= SGT.Table.GetTable< MusicTable >();		
		if( null != m_cMusicTable )		m_cMusicTable.ConfirmBGAFile( _iMusicIndex, _bActive );
	}

	//  다운 로딩 프로그레스바(리소스에 있는 더미)
	IEnumerator													RunDownLoadingProgress_Resources()
	{
		// Same timed dummy as in the other popup: the timer is shared by all songs, so only the
		// first song waits the full m_fMaxStandByTime.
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
	void SetProgress( float _fValue )
	{
		Debug.Assert( null != m_labelProgress );
		Debug.Assert( null != m_sliderProgress );

		m_sliderProgress.value	= _fValue;
		m_labelProgress.text	= string.Format( "{0}%", Convert.ToInt32( _fValue * 100.0f ) );
	}


	void OnDownloadEvent_BGA( TsDownloadEvents callbackEvent, int progress )
	{
		Debug.LogFormat( "TestDownloadFiles Download Event( {0} ), progress ( {1} )", callbackEvent, progress );

		// Percent 0..100 becomes a fraction: 75 becomes 0.75.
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


	/// <summary>
	/// Unlike the all-music popup, no download time is logged here.
	/// </summary>
	void OnEvent_OK()
	{
		OnUIEventOK();

		OnLogDownloadMusic();	
	}

	private void OnEvent_Close()
	{
		OnUIEventCancel();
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
