/*
 * Downloads every purchased song whose files are missing or stale, one song after another, and
 * shows the progress in a popup. Enabling the popup builds the work list from the music tables and
 * starts a coroutine that walks it. For each song the coroutine runs five asset stages in a fixed
 * order: play data, BGA, image, wide image and pre-listening. Each stage starts an asynchronous
 * call whose callbacks write the shared fields m_callbackEvent and m_fProgress, and the coroutine
 * polls them every frame until the state leaves InProgress. A song that fails the final file check
 * ends the run with a failure popup and the cancel callback; finishing the list calls the OK event
 * and the logs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class TsUIOutGamePopupManager_StoreMusic_DownloadAll_AllMusic : TsUIOutGamePopupManager_Base
{
	public UILabel					        m_labelTitle;		            // Label 제목
	public UILabel					        m_labelMusicTitle;		        // Label 곡 제목
	public UISlider							m_sliderProgress;				// Progress
	public UILabel							m_labelDownloading;				// Label 다운로드 중
	public UILabel							m_labelProgress;				// Label 퍼센티지
	public UILabel							m_labelDownloadCount;           // Label 다운로드 카운트

	/// <summary>
	/// Seconds over which RunDownLoadingProgress_Resources fills the bar from 0 to 1; for example 5
	/// seconds in gives 5 / 10 = 0.5, shown as 50%.
	/// </summary>
	public float							m_fMaxStandByTime							= 10f;

	private float							m_fMaxStandByDummyTime						= 2f;

	// ----| Music Info |------
	private List<TsMusicItemData>			m_listMusicItemDataList_Original			= new List<TsMusicItemData>();
	/// <summary>
	/// Work list rebuilt on every enable by SetMusicList; the coroutine reads it by index, so it
	/// must not change while the coroutine runs.
	/// </summary>
	private List<TsMusicItemData>			m_listMusicItemDataList						= new List<TsMusicItemData>();
	/// <summary>
	/// Item being processed; the version-check callbacks read its music name, and after the loop it
	/// is left on the last item, which OnLogDownloadTime then uses. It is null when the list is
	/// empty.
	/// </summary>
	private TsMusicItemData					m_cCurrentMusicItemData						= null;

	/// <summary>
	/// Fraction 0..1 of the current stage, written by the download callbacks from their integer
	/// percent and mapped by the coroutine into that stage's slice of the bar.
	/// </summary>
	private float							m_fProgress									= 0f;

	/// <summary>
	/// Handshake between the asynchronous file callbacks and the coroutine: the coroutine sets
	/// InProgress before each stage and waits until a callback writes any other value.
	/// </summary>
	private TsDownloadEvents				m_callbackEvent								= TsDownloadEvents.InProgress;

	/// <summary>
	/// Defaults shown until InitSystemString replaces them with localized strings on enable.
	/// </summary>
	private string							m_strDownloading							= "Downloading..";
	private string							m_strDownloaded								= "Downloaded.";
	private string							m_strDownload_Failed						= "Download Failed.";

	/// <summary>
	/// Set around the play data stage only and overwritten for each song, so the term that is
	/// logged at the end belongs to the last song.
	/// </summary>
	private float							m_fDownLoadStartTime						= 0f;
	private float							m_fDownLoadEndTime							= 0f;
	private float							m_fDownloadTerm								= 0f;

	/// <summary>
	/// Cached on first use by ConfirmMusicAndBGAFile.
	/// </summary>
	private MusicTable						m_cMusicTable								= null;


	// --------------------------------------------------------------
	// Name : Awake
	// --------------------------------------------------------------
	private void Awake()
	{
	}
	// --------------------------------------------------------------
	// Name : Start
	// --------------------------------------------------------------
	private void Start()
	{
	}
	// --------------------------------------------------------------
	// Name : OnEnable
	// --------------------------------------------------------------
	private void OnEnable()
	{
		// Each enable rebuilds the list and restarts the download from the first song.
		Initialize();
	}
	// --------------------------------------------------------------
	// Name : OnDisable
	// --------------------------------------------------------------
	private void OnDisable()
	{
		// Stops the download coroutine, so a later enable starts over through Initialize.
		StopAllCoroutines();
	}
	// --------------------------------------------------------------
	// Name : SetPopup
	// Desc : 팝업창을 설정 한다.
	// --------------------------------------------------------------
	public override void SetPopup(System.Action _onOK = null, System.Action _onCancel = null, System.Action _onExtend_1 = null)
	{
		// The callbacks are stored and the bar is reset to 0 while the popup is deactivated, so it
		// reappears with the new callbacks and an empty bar.
		ActivateMine(false);

		m_onOK			                            = _onOK;
		m_onCancel		                            = _onCancel;
		m_onExtend_1	                            = _onExtend_1;

		SetProgress( 0f);

		ActivateMine(true);
    }
    // --------------------------------------------------------------
    // Name : Initialize
    // --------------------------------------------------------------
    private void Initialize()
	{
		// Order matters: strings before any title is set, the list before the counter, and both
		// before the coroutine starts reading them. For an empty list the counter shows 0/0 and
		// the coroutine reaches the OK event after its waits.
		InitSystemString();

		InitDownloadMusicItemList();

		SetProgress( 0f );
		SetDownloadCount( 0, m_listMusicItemDataList.Count );

		RunDownLoadingProgress();
	}
	// --------------------------------------------------------------
	// Name : InitSystemString
	// Desc : 텍스트 로컬라이제이션 시스템 스트링 초기화
	// --------------------------------------------------------------
	private void InitSystemString()
	{
		m_strDownloading		                    = TsUtil.GetSystemString( eSystemStringType.OutGame_Downloading );
		m_strDownloaded			                    = TsUtil.GetSystemString( eSystemStringType.OutGame_Downloaded );
		m_strDownload_Failed	                    = TsUtil.GetSystemString( eSystemStringType.OutGame_Download_Failed );
	}
	// --------------------------------------------------------------
	// Name : InitDownloadMusicItemList
	// --------------------------------------------------------------
	private void InitDownloadMusicItemList()
	{
		// Clears rather than reallocates; the current item is reset so an item from an earlier run
		// is not used for logging when the new list is empty.
		Debug.Assert( null != m_listMusicItemDataList );
		m_listMusicItemDataList.Clear();

		m_cCurrentMusicItemData				        = null;

		SetMusicList();
    }
    // --------------------------------------------------------------
    // Name : SetMusicList
    // --------------------------------------------------------------
    private void SetMusicList()
	{
        // If either table is missing, the list stays empty, which later reads as nothing to
        // download.
        MusicTable cMusicTable							= SGT.Table.GetTable<MusicTable>();
        if (cMusicTable == null)
        {
            return;
        }
		MusicInfoTable cMusicInfoTable					= SGT.Table.GetTable<MusicInfoTable>();
        if (cMusicInfoTable == null)
        {
            return;
        }

		int iMusicIndex                             	= 0;
		MusicData cMusicData                            = null;
		MusicInfoData cMusicInfoData                    = null;
		// Songs are added in the dictionary's enumeration order, which becomes the download order
		// and the n in the n/total counter.
		foreach (var item in cMusicTable.DicMusicTable)
		{
			iMusicIndex									= item.Key;
			cMusicData									= item.Value;
			cMusicInfoData								= cMusicInfoTable.GetMusicInfoData( SGT.Global.Language, iMusicIndex );

			// 구매하지 않은 곡은 다운로드 하지 않는다.
			if( (int)TsUIMainMusicShowType.None == cMusicData.iPurchaseLinkType )
			{
				continue;
			}

			// 최신인지 확인 한다.(최신이 아니면 다운로드 목록에 추가하고 최신이면 패스한다.)
			if( !SGT.File.ExistsMusicAllType( ref cMusicData, false, true) || true == TsUtil.CheckNeedUpdate( ref cMusicData ) )
			{
				// A purchased song is queued when its files are not all present or the update
				// check says it needs one; a present and current song is skipped.
				m_listMusicItemDataList.Add( new TsMusicItemData( ref cMusicData, ref cMusicInfoData ) );
			}
		}
	}
	// --------------------------------------------------------------
	// Name : CheckStartTime
	// Desc : 다운로드 시간 체킹
	// --------------------------------------------------------------
	private void CheckStartTime()
	{
		m_fDownLoadStartTime					= Time.realtimeSinceStartup;
	}
	// --------------------------------------------------------------
	// Name : CheckEndTime
	// Desc : 다운로드 시간 체킹
	// --------------------------------------------------------------
	private void CheckEndTime()
	{
		m_fDownLoadEndTime						= Time.realtimeSinceStartup;
		// Elapsed real time in seconds, not affected by Time.timeScale.
		m_fDownloadTerm							= m_fDownLoadEndTime - m_fDownLoadStartTime;
    }
    #region // Set //
    // --------------------------------------------------------------
    // Name : SetTitle
    // Desc : 타이틀을 설정 한다.
    // --------------------------------------------------------------
    private void SetTitle(string _strTitle)
	{
		Debug.Assert( null != m_labelTitle );
		// The [b] tags make the label render the title in bold.
		m_labelTitle.text							= string.Format( "[b]{0}[/b]", _strTitle );
	}
	// --------------------------------------------------------------
	// Name : SetMusicTitle
	// Desc : 타이틀(악곡제목)을 설정 한다.
	// --------------------------------------------------------------
	private void SetMusicTitle(string _strMusicTitle)
	{
		Debug.Assert( null != m_labelMusicTitle );
		m_labelMusicTitle.text						= string.Format( "{0}", _strMusicTitle );
	}
	// --------------------------------------------------------------
	// Name : SetDownloadCount
	// Desc : 다운 로드 카운트를 설정 한다.
	// --------------------------------------------------------------
	private void SetDownloadCount(int _iCurrentCount, int _iMaxCount)
	{
		Debug.Assert( null != m_labelDownloadCount );
		// The counter is 1-based: the third of eight songs reads "3/8".
		m_labelDownloadCount.text					= string.Format( "{0}/{1}", _iCurrentCount, _iMaxCount );
	}
	// --------------------------------------------------------------
	// Name : SetDownloading
	// Desc : 다운로드 중을 설정한다.
	// --------------------------------------------------------------
	private void SetDownloading(string _strDownloading)
	{
		Debug.Assert( null != m_labelDownloading );
		m_labelDownloading.text						= _strDownloading;
    }
    #endregion
    // --------------------------------------------------------------
    // Name : RunDownLoadingProgress
    // Desc : 다운로드 진행 상황을 실행 한다.
    // --------------------------------------------------------------
    private void RunDownLoadingProgress()
	{
		SetTitle( this.m_strDownloading );
		// Clears the previous song name before the coroutine fills it in.
		SetMusicTitle( string.Empty );

		// ----| 어셋번들 다운로드 |------
		StartCoroutine( RunDownLoadingProgress_AssetBundle() );
	}
	// --------------------------------------------------------------
	// Name : RunDownLoadingProgress_AssetBundle
	// Desc : 어셋번들 다운로드 진행 상황을 실행 한다.
	// --------------------------------------------------------------
	private IEnumerator RunDownLoadingProgress_AssetBundle()
	{
		//----| 일단 초기화 코루틴을 대기 한다. |-----
		yield return StartCoroutine( SGT.Bundle.Initialize_Server() );
		// The coroutine waits for the bundle server setup to finish, then half a second more,
		// before it touches any song.
		yield return new WaitForSeconds( 0.5f );

		//----| 내가 가진 악곡들 가져오기 -----
		UserMusicTable cUserMusicTable				= SGT.Table.GetTable<UserMusicTable>();

		// ----| 실제 진행 로직 시작 |-----
		for( int i=0; i<m_listMusicItemDataList.Count; ++i )
		{
			SetTitle( m_strDownloading );
			SetDownloadCount( i+1, m_listMusicItemDataList.Count );
			m_cCurrentMusicItemData				= m_listMusicItemDataList[i];

			// Resetting the progress and the state for each song keeps the previous song's final
			// values from ending the first wait early.
			m_fProgress							= 0f;
			SetMusicTitle( m_cCurrentMusicItemData.m_strTitle );
			m_callbackEvent						= TsDownloadEvents.InProgress;

			//----| 기존에 받았으면 지운다 |------
			if( true == m_cCurrentMusicItemData.m_bUseMovie )
			{
				if( SGT.File.ExistsMusicAnyOne( m_cCurrentMusicItemData.m_strMusicName, m_cCurrentMusicItemData.m_bUseMovie) )
				{
					// A song with its own movie has any existing files deleted and its table
					// entries marked inactive, so a full fresh set is fetched; songs using the
					// common BGA keep their files.
					SGT.File.DeleteMusic( m_cCurrentMusicItemData.m_strMusicName );

					// 악곡 BGA 설정을 셋팅 한다.
					ConfirmMusicAndBGAFile( m_cCurrentMusicItemData.m_iMusicIndex, false );
				}
			}
			// One frame passes between the delete and the first version check.
			yield return null;


			//----| Play Data |------
			CheckStartTime();

			m_callbackEvent							= TsDownloadEvents.InProgress;
			// The result comes back through m_callbackEvent. A download callback sets it when the
			// version check reports a stale file. If the file is already the latest, the version
			// check callback sets it to Succeeded and this wait ends.
			SGT.File.CheckLatestInMusic( OnVersionCheckCallback, m_cCurrentMusicItemData.m_strMusicName, TsMusicAssetType.PlayData );
			// Play data fills 0 to 0.9 of the bar for songs without their own movie and 0 to 0.5
			// for songs with one, leaving 0.5 to 0.9 for the BGA. Example: 50 percent reported for
			// a movie song gives m_fProgress 0.5, then Lerp(0, 0.5, 0.5) = 0.25, shown as 25%.
			while( TsDownloadEvents.InProgress == m_callbackEvent )
			{
				if( false == m_cCurrentMusicItemData.m_bUseMovie )
				{
					SetProgress( Mathf.Lerp( 0f, 0.9f, m_fProgress ) );
				}
				else
				{
					SetProgress( Mathf.Lerp( 0f, 0.5f, m_fProgress ) );
				}
				yield return null;
			}
			// A Failed play data stage does not stop the song here; the file checks after all
			// stages decide its outcome.
			CheckEndTime();


			//----| BGA |------
			m_fProgress								= 0f;

			// ----| 기존 악곡 전용 동영상 리소스 |------
			if( true == m_cCurrentMusicItemData.m_bUseMovie )
			{
				// Own movie: the BGA is taken from the song's own music bundle under its name.
				m_callbackEvent						= TsDownloadEvents.InProgress;
				SGT.File.DownloadAssetBundle(	OnDownloadEvent_BGA, m_cCurrentMusicItemData.m_strMusicName, eAssetBundleType.music, TsMusicAssetType.BGA );
			}
			
			// ----| 공통 BGA 리소스 |------
			else
			{
				// ----| 공통 BGA 를 받았는지 체킹 한다. ('true' == m_cCurrentMusicItemData.m_bUseCommonBGA 로 체킹하면 다른 BGA 인 악곡도 걸리게 된다.) |------
				if( false == TsUtil.IsValidDownloadFileByBGA( m_cCurrentMusicItemData ) )
				{
					// The shared common BGA is fetched only when the existing file is not valid.
					m_callbackEvent					= TsDownloadEvents.InProgress;
					SGT.File.DownloadAssetBundle(	OnDownloadEvent_BGA, TsPath.m_strCommonBGAName, eAssetBundleType.bga, TsMusicAssetType.BGA );
				}
				else
				{
					// No call is made here, so m_callbackEvent still holds the play data stage's
					// result and the wait below ends at once.
					m_fProgress						= 0.9f;
				}
			}

			// Every BGA download maps into the 0.5 to 0.9 slice of the bar.
			while( TsDownloadEvents.InProgress == m_callbackEvent )
			{
				// ----| BGA는 Play Data 가 완료 된 후부터 시작한다. |------
				SetProgress( Mathf.Lerp( 0.5f, 0.9f, m_fProgress ) );
				yield return null;
			}
			yield return new WaitForSeconds( 0.5f );


			//----| Image |------
			m_callbackEvent							= TsDownloadEvents.InProgress;
			// Image, wide image and pre-listening each start a version check and yield one frame
			// before polling. Their slices are 0.9–0.93, 0.93–0.97 and 0.97–1. Their download
			// callbacks do not write m_fProgress, so the position inside each slice comes from the
			// value m_fProgress already holds.
			SGT.File.CheckLatestInMusic( OnVersionCheckCallback_Image, m_cCurrentMusicItemData.m_strMusicName, TsMusicAssetType.Image );
			yield return null;
			while( TsDownloadEvents.InProgress == m_callbackEvent )
			{
				SetProgress( Mathf.Lerp( 0.9f, 0.93f, m_fProgress ) );
				yield return null;
			}

			//----| WideImage |------
			m_callbackEvent							= TsDownloadEvents.InProgress;
			SGT.File.CheckLatestInMusic( OnVersionCheckCallback_WideImage, m_cCurrentMusicItemData.m_strMusicName, TsMusicAssetType.WideImage );
			yield return null;
			while( TsDownloadEvents.InProgress == m_callbackEvent )
			{
				SetProgress( Mathf.Lerp( 0.93f, 0.97f, m_fProgress ) );
				yield return null;
			}

			//----| PreListening |------
			m_callbackEvent							= TsDownloadEvents.InProgress;
			SGT.File.CheckLatestInMusic( OnVersionCheckCallback_PreListening, m_cCurrentMusicItemData.m_strMusicName, TsMusicAssetType.PreListening );
			yield return null;
			while( TsDownloadEvents.InProgress == m_callbackEvent )
			{
				SetProgress( Mathf.Lerp( 0.97f, 1f, m_fProgress ) );
				yield return null;
			}



			// The bar is set to 100% whatever the stages reported; success is judged separately
			// below.
			SetProgress( 1f );
			yield return null;



			//----| 다운로드를 완료 했는지 확인한다. (4가지 모두 무조건 다운로드 한다.) |------
			bool									bSuccessDownloadFile		= false;
			// Success needs every music asset type to be valid, plus the right BGA: the song's own
			// bundle when it uses a movie, otherwise the shared common BGA file.
			if( TsUtil.IsValidDownloadFileByAllTypeInMusic( m_cCurrentMusicItemData, false ) )
			{
				// ----| 악곡 전용 동영상 |-----
				if( true == m_cCurrentMusicItemData.m_bUseMovie )
				{
					bSuccessDownloadFile			= TsUtil.IsValidDownloadFile( m_cCurrentMusicItemData.m_strMusicName, eAssetBundleType.music, TsMusicAssetType.BGA );
				}
				// ----| 공통 동영상 |-----
				else
				{
					bSuccessDownloadFile			= TsUtil.IsValidDownloadFile( TsPath.m_strCommonBGAName, eAssetBundleType.bga, TsMusicAssetType.BGA );
				}
			}
			//----| 패키지 다운로드 성공 |------
			if( true == bSuccessDownloadFile )
			{
				// Only on success is the version saved. The download is also remarked in the user
				// table when that table exists, the item is flagged as having its files, and its
				// music table entries are activated.
				SGT.File.SaveMusicVersion( m_cCurrentMusicItemData.m_strMusicName, m_cCurrentMusicItemData.m_iMusicVersion );

				// ----| 다운로드 완료를 Remark 한다. |-----
				if( null != cUserMusicTable )
				{
					cUserMusicTable.RemarkDownloadIndex( m_cCurrentMusicItemData.m_iMusicIndex );
				}

				//----| 포인터에 설정해 놓는다. |------
				m_cCurrentMusicItemData.m_bHasMusicFile												= true;

				yield return null;


				//----| 정보들 갱신 한다. |------
				SetTitle( m_strDownloaded );

				// 악곡 정보들을 바꾼다.
				ConfirmMusicAndBGAFile( m_cCurrentMusicItemData.m_iMusicIndex, true );

				yield return null;
			}
			//----| 패키지 다운로드 실패 |------
			else
			{

				yield return null;


				//----| 다운 실패 표시 |------
				SetTitle( this.m_strDownload_Failed );

				yield return null;


				//----| 다운에 실패했을경우 파일을 지운다. |------
				if( true == SGT.File.ExistsMusicAnyOne( m_cCurrentMusicItemData.m_strMusicName, false ) )
				{
					// On failure any leftover files of the song are deleted and its table entries
					// deactivated before the popup opens.
					SGT.File.DeleteMusic( m_cCurrentMusicItemData.m_strMusicName );

					// 악곡 정보들을 바꾼다.
					ConfirmMusicAndBGAFile( m_cCurrentMusicItemData.m_iMusicIndex, false );
				}

				yield return null;


				if( false == m_cCurrentMusicItemData.m_bUseMovie )
				{
				}

				yield return null;


				//----| 팝업창을 띄운다. |------
				OpenPopup_DownloadFailed();

				// Ends the whole run: songs after the failed one are not attempted and OnEvent_OK
				// is not called.
				yield break;
			}
		}

		// A one-second pause at 100% before the OK event closes out the run.
		yield return new WaitForSeconds( 1f );

		//----| OK 이벤트 호출 |------
		OnEvent_OK();
	}
	// --------------------------------------------------------------
	// Name : ConfirmMusicAndBGAFile
	// Desc : 악곡 BGA 파일을 체크 한다.
	// --------------------------------------------------------------
	private void ConfirmMusicAndBGAFile(int _iMusicIndex, bool _bActive)
	{
		// The music table is fetched once and cached; if it is not loaded, the call does nothing.
		if( null == m_cMusicTable )
		{
			m_cMusicTable						    = SGT.Table.GetTable<MusicTable>();
		}

		if( null != m_cMusicTable )
		{
			// The music file flag and the BGA file flag for the song are both set to the same
			// value.
			m_cMusicTable.ConfirmMusicFile( _iMusicIndex, _bActive );
			m_cMusicTable.ConfirmBGAFile( _iMusicIndex, _bActive );
		}
    }
    // --------------------------------------------------------------
    // Name : RunDownLoadingProgress_Resources
    // Desc : 리소스 로드 진행 상황을 실행 한다.
    // --------------------------------------------------------------
    private IEnumerator RunDownLoadingProgress_Resources()
	{
		// Timer-driven progress that downloads nothing: the bar fills over m_fMaxStandByTime
		// seconds of real time.
		float									fStartTime						= Time.realtimeSinceStartup;
		float									fCurrentTime					= 0f;
		float									fValue							= 0f;

		//-----| 악곡 리스트 체킹 |------
		Debug.Assert( null != m_listMusicItemDataList );

		for( int i=0; i<m_listMusicItemDataList.Count; ++i )
		{
			SetDownloadCount( i+1, m_listMusicItemDataList.Count );
			SetMusicTitle( m_listMusicItemDataList[i].m_strTitle );

			// fStartTime and fCurrentTime are set once for the whole loop, so only the first song
			// waits. Once fCurrentTime reaches m_fMaxStandByTime, later songs go straight to 100%.
			while( fCurrentTime < m_fMaxStandByTime )
			{
				fCurrentTime				= Time.realtimeSinceStartup - fStartTime;

				fValue						= fCurrentTime / m_fMaxStandByTime;
				// The last frame can overshoot, for example 10.02 s / 10 = 1.002, so the value is
				// clamped to 1.
				if( 1 < fValue )
				{
					fValue					= 1f;
				}

				SetProgress( fValue );
				yield return null;
			}



			SetProgress( 1 );
			yield return null;


			// Title switches to the downloaded string after each song's bar reaches 100%.
			SetTitle( this.m_strDownloaded );
		}

		//----| 잠시 기다린 후 OK 이벤트 호출 |------
		yield return new WaitForSeconds( 1f );

		//----| OK 이벤트 호출 |------
		OnEvent_OK();
	}
	// --------------------------------------------------------------
	// Name : SetProgress
	// Desc : 프로그레스 바를 설정 한다.
	// --------------------------------------------------------------
	private void SetProgress(float _fValue)
	{
		Debug.Assert( null != m_labelProgress );
		Debug.Assert( null != m_sliderProgress );

		m_sliderProgress.value						= _fValue;
        // Convert.ToInt32 rounds to the nearest integer and sends halves to the even one: 0.125
        // becomes 12.5, shown as 12%.
        m_labelProgress.text						= string.Format( "{0}%", System.Convert.ToInt32(_fValue * 100f) );
    }
    // --------------------------------------------------------------
    // Name : OnDownloadEvent
    // --------------------------------------------------------------
    private void OnDownloadEvent(TsDownloadEvents callbackEvent, int progress)
	{
		Debug.LogFormat("TestDownloadFiles Download Event( {0} ), progress ( {1} )", callbackEvent, progress);

		// Progress arrives as an integer percent; 37 becomes 0.37 for the coroutine's Lerp.
		m_fProgress							        = ((float)progress) * 0.01f;
		m_callbackEvent								= callbackEvent;


		switch (callbackEvent)
		{
		case TsDownloadEvents.InProgress:
            break;
		case TsDownloadEvents.Succeeded:
			break;
		case TsDownloadEvents.Failed:
			break;
		default:
			break;
		}
	}
	// --------------------------------------------------------------
	// Name : OnDownloadEvent_BGA
	// --------------------------------------------------------------
	private void OnDownloadEvent_BGA(TsDownloadEvents callbackEvent, int progress)
	{
		Debug.LogFormat("TestDownloadFiles Download Event( {0} ), progress ( {1} )", callbackEvent, progress);

		m_fProgress								    = ((float)progress) * 0.01f;
		m_callbackEvent								= callbackEvent;


		switch (callbackEvent)
		{
		case TsDownloadEvents.InProgress:
			break;
		case TsDownloadEvents.Succeeded:
			break;
		case TsDownloadEvents.Failed:
			break;
		default:
			break;
		}
	}
	// --------------------------------------------------------------
	// Name : OnDownloadEvent_Image
	// --------------------------------------------------------------
	private void OnDownloadEvent_Image(TsDownloadEvents callbackEvent, int progress)
	{
		Debug.LogFormat("TestDownloadFiles Download Event Image( {0} ), progress ( {1} )", callbackEvent, progress);

		// Only the state is recorded here; m_fProgress keeps its previous value.
		m_callbackEvent								= callbackEvent;


		switch (callbackEvent)
		{
		case TsDownloadEvents.InProgress:
			break;
		case TsDownloadEvents.Succeeded:
			break;
		case TsDownloadEvents.Failed:
			break;
		default:
			break;
		}
	}
	// --------------------------------------------------------------
	// Name : OnDownloadEvent_WideImage
	// --------------------------------------------------------------
	private void OnDownloadEvent_WideImage(TsDownloadEvents callbackEvent, int progress)
	{
		Debug.LogFormat("TestDownloadFiles Download Event WideImage( {0} ), progress ( {1} )", callbackEvent, progress);

		m_callbackEvent								= callbackEvent;


		switch (callbackEvent)
		{
		case TsDownloadEvents.InProgress:
			break;
		case TsDownloadEvents.Succeeded:
			break;
		case TsDownloadEvents.Failed:
			break;
		default:
			break;
		}
	}
	// --------------------------------------------------------------
	// Name : OnDownloadEvent_PreListening
	// --------------------------------------------------------------
	private void OnDownloadEvent_PreListening(TsDownloadEvents callbackEvent, int progress)
	{
		Debug.LogFormat("TestDownloadFiles Download Event PreListening ( {0} ), progress ( {1} )", callbackEvent, progress);

		m_callbackEvent								= callbackEvent;


		switch (callbackEvent)
		{
		case TsDownloadEvents.InProgress:
			break;
		case TsDownloadEvents.Succeeded:
			break;
		case TsDownloadEvents.Failed:
			break;
		default:
			break;
		}
	}
	// --------------------------------------------------------------
	// Name : OnVersionCheckCallback
	// --------------------------------------------------------------
	private void OnVersionCheckCallback(bool isLatest)
	{
		Debug.Assert( null != m_cCurrentMusicItemData );

		Debug.LogFormat("TestDownloadFiles OnVersionCheckCallback  IsLatest( {0} )", isLatest);

		// Only a stale file starts a download. When the file is already the latest, the callback
		// state is set to Succeeded.
		if( false == isLatest )
		{
			// Only this stale path logs an analytics event, once per song whose play data is
			// fetched.
			SGT.File.DownloadAssetBundleInMusic( OnDownloadEvent, m_cCurrentMusicItemData.m_strMusicName, TsMusicAssetType.PlayData );

			SGT.Analytics.LogEvent( "OutGame", "Download_Music", m_cCurrentMusicItemData.m_strTitle );
		}
		else
		{
			m_callbackEvent							= TsDownloadEvents.Succeeded;
		}
	}
	// --------------------------------------------------------------
	// Name : OnVersionCheckCallback_Image
	// --------------------------------------------------------------
	private void OnVersionCheckCallback_Image(bool isLatest)
	{
		Debug.Assert( null != m_cCurrentMusicItemData );

		Debug.LogFormat("TestDownloadFiles OnVersionCheckCallback_Image  IsLatest( {0} )", isLatest);

		// Same pattern as the play data check: a current file ends the stage at once, and a stale
		// one hands over to the matching download callback, whose state ends the wait.
		if( false == isLatest )
		{
			SGT.File.DownloadAssetBundleInMusic( OnDownloadEvent_Image, m_cCurrentMusicItemData.m_strMusicName, TsMusicAssetType.Image );
		}
		else
		{
			m_callbackEvent							= TsDownloadEvents.Succeeded;
		}
	}
	// --------------------------------------------------------------
	// Name : OnVersionCheckCallback_WideImage
	// --------------------------------------------------------------
	private void OnVersionCheckCallback_WideImage(bool isLatest)
	{
		Debug.Assert( null != m_cCurrentMusicItemData );

		Debug.LogFormat("TestDownloadFiles OnVersionCheckCallback_WideImage  IsLatest( {0} )", isLatest);

		if( false == isLatest )
		{
			SGT.File.DownloadAssetBundleInMusic( OnDownloadEvent_WideImage, m_cCurrentMusicItemData.m_strMusicName, TsMusicAssetType.WideImage );
		}
		else
		{
			m_callbackEvent							= TsDownloadEvents.Succeeded;
		}
	}
	// --------------------------------------------------------------
	// Name : OnVersionCheckCallback_PreListening
	// --------------------------------------------------------------
	private void OnVersionCheckCallback_PreListening(bool isLatest)
	{
		Debug.Assert( null != m_cCurrentMusicItemData );

		Debug.LogFormat("TestDownloadFiles OnVersionCheckCallback_PreListening  IsLatest( {0} )", isLatest);

		if( false == isLatest )
		{
			SGT.File.DownloadAssetBundleInMusic( OnDownloadEvent_PreListening, m_cCurrentMusicItemData.m_strMusicName, TsMusicAssetType.PreListening );
		}
		else
		{
			m_callbackEvent							= TsDownloadEvents.Succeeded;
		}
	}
	// --------------------------------------------------------------
	// Name : OpenPopup_DownloadFailed
	// Desc : 다운로드 실패시 다시 진행 하도록 팝업창을 띄운다.
	// --------------------------------------------------------------
	private void OpenPopup_DownloadFailed()
	{
		// The failure popup opens first, then this popup closes through the cancel callback.
		SGT.UIMain.OpenPopup( eSystemStringType.OutGame_Download_Failed, null );
		OnEvent_Close();
	}
	// --------------------------------------------------------------
	// Name : OnEvent_OK
	// Desc : 확인 버튼 이벤트
	// --------------------------------------------------------------
	private void OnEvent_OK()
	{
		// The OK callback runs before the download logs are written.
		OnUIEventOK();

		OnLogDownloadTime();
		OnLogDownloadMusic();
	}
	// --------------------------------------------------------------
	// Name : OnEvent_Close
	// Desc : 닫기(팝업창)
	// --------------------------------------------------------------
	private void OnEvent_Close()
	{
		OnUIEventCancel();
	}
	// --------------------------------------------------------------
	// Name : OnLogDownloadTime
	// Desc : 다운로드 시간을 로그로 남긴다.
	// --------------------------------------------------------------
	private void OnLogDownloadTime()
	{
		// Null only when the list was empty, so no song was processed.
		if( null == m_cCurrentMusicItemData )
		{
			return;
		}

        //----| 중간에 정지한 곡은 오류 메시지가 측정되므로 아예 체크를 하지 않는다. |------
        if (eMusicLoadType.Success == m_cCurrentMusicItemData.m_eMusicLoadType )
        {
            // The term is logged only when the last item's load type is anything other than
            // Success.
            return;
        }
        
        //----| 악곡을 다운로드한 시간의 로그를 남긴다. |-----
		TsUtil.LogDownloadMusicTerm( m_cCurrentMusicItemData.m_strMusicName, m_fDownloadTerm );
	}
	// --------------------------------------------------------------
	// Name : OnLogDownloadMusic
	// Desc : 다운로드받은 악곡에 대한 로그를 남긴다.
	// --------------------------------------------------------------
	private void OnLogDownloadMusic()
	{
	}
	
	// --------------------------------------------------------------
	// Name : OnUIEvent_Close
	// Desc : 닫기 이벤튼
	// --------------------------------------------------------------
	public void OnUIEvent_Close()
	{
		Debug.Log( "OnUIEvent_Close()" );
		// The close button and the failure path share OnEvent_Close, so both end in the cancel
		// callback.
		OnEvent_Close();
	}
}
