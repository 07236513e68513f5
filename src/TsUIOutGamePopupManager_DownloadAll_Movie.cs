using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Downloads the listed movies (tour intro, tour background, event mode) one after another and
/// calls OK after the last one, or shows the failure popup and cancels on the first movie that
/// does not arrive intact.
/// </summary>
public class TsUIOutGamePopupManager_DownloadAll_Movie : TsUIOutGamePopupManager_Base
{
	public UILabel							m_labelTitle;
	public UISlider							m_sliderProgress;
	public UILabel							m_labelProgress;
	public UILabel							m_labelDownloadCount;

	/// <summary>
	/// The caller's list itself is kept, not a copy; the caller refills it only before opening.
	/// </summary>
	private List<string>					m_listDownloadMovieList						= null;

	private float							m_fProgress									= 0f;
	private TsDownloadEvents				m_callbackEvent								= TsDownloadEvents.InProgress;

	// --------------------------------------------------------------
	private void OnEnable()
	{
		// Nothing runs before SetPopup has given a list. Each enable starts the whole list again;
		// OnDisable stops a pass that is hidden partway.
		if( null == m_listDownloadMovieList )
			return;

		SetProgress( 0f );
		SetDownloadCount( 0, m_listDownloadMovieList.Count );

		StartCoroutine( RunDownLoadingProgress() );
	}

	// --------------------------------------------------------------
	private void OnDisable()
	{
		StopAllCoroutines();
	}

	// --------------------------------------------------------------
	public override void SetPopup(List<string> _listDownloadMovieList, System.Action _onOK = null, System.Action _onCancel = null, System.Action _onExtend_1 = null)
	{
		ActivateMine(false);

		m_listDownloadMovieList						= _listDownloadMovieList;
		m_onOK										= _onOK;
		m_onCancel									= _onCancel;
		m_onExtend_1								= _onExtend_1;

		ActivateMine(true);
	}

	// --------------------------------------------------------------
	private IEnumerator RunDownLoadingProgress()
	{
		m_labelTitle.text							= TsUtil.GetSystemString( eSystemStringType.OutGame_Downloading );

		int iCount									= m_listDownloadMovieList.Count;
		for( int i = 0; i < iCount; ++i )
		{
			string strMovieName						= m_listDownloadMovieList[i];
			SetDownloadCount( i + 1, iCount );

			m_fProgress								= 0f;
			m_callbackEvent							= TsDownloadEvents.InProgress;
			SGT.File.DownloadAssetBundle( OnDownloadEvent, strMovieName, eAssetBundleType.movie, TsMusicAssetType.BGA );

			// Each movie fills its own share of the bar: with 2 movies the second runs from 0.5 to 1.
			while( TsDownloadEvents.InProgress == m_callbackEvent )
			{
				SetProgress( ( i + m_fProgress ) / iCount );
				yield return null;
			}

			if( false == TsUtil.IsValidDownloadFile( strMovieName, eAssetBundleType.movie, TsMusicAssetType.BGA ) )
			{
				m_labelTitle.text					= TsUtil.GetSystemString( eSystemStringType.OutGame_Download_Failed );
				SGT.UIMain.OpenPopup( eSystemStringType.OutGame_Download_Failed, null );
				OnUIEventCancel();
				yield break;
			}
		}

		SetProgress( 1f );
		m_labelTitle.text							= TsUtil.GetSystemString( eSystemStringType.OutGame_Downloaded );
		yield return new WaitForSeconds( 0.5f );

		OnUIEventOK();
	}

	// --------------------------------------------------------------
	private void OnDownloadEvent(TsDownloadEvents callbackEvent, int progress)
	{
		// Progress arrives as 0 to 100.
		m_fProgress									= ((float)progress) * 0.01f;
		m_callbackEvent								= callbackEvent;
	}

	// --------------------------------------------------------------
	private void SetProgress(float _fValue)
	{
		m_sliderProgress.value						= _fValue;
		m_labelProgress.text						= string.Format( "{0}%", System.Convert.ToInt32(_fValue * 100f) );
	}

	// --------------------------------------------------------------
	private void SetDownloadCount(int _iCurrentCount, int _iMaxCount)
	{
		m_labelDownloadCount.text					= string.Format( "{0}/{1}", _iCurrentCount, _iMaxCount );
	}

	// --------------------------------------------------------------
	public void OnUIEvent_Close()
	{
		OnUIEventCancel();
	}
}
