/*
 * Popup that unlocks a song's extra patterns by buying them with the player's points, and shows
 * the player's GP and MP along with the two extra prices. SetPopup stores the song and the
 * callbacks, and every enable then refreshes the point labels, the description and the
 * double-click guard. A button press goes through the guard and sends ReqBuyExtraMode while the
 * waiting indicator is shown. On success, the song is marked as owning its extra, the OK callback
 * runs once, the points are refreshed and a confirmation popup is opened whose OK closes this
 * popup.
 */
using UnityEngine;

public class TsUIOutGamePopupManager_ReleaseExtraPattern : TsUIOutGamePopupManager_Base
{
	#region Attribute

	public UILabel		m_labelMP = null;
	public UILabel		m_labelGP = null;
	public UILabel		m_labelDescription = null;

	/// <summary>
	/// Prices copied from the song in SetDescription; they are zero until a song has been
	/// described.
	/// </summary>
	private int			m_iNeedExtraPrice_1;
	private int			m_iNeedExtraPrice_2;

	private int			m_iUserGP = 0;
	private int			m_iUserMP = 0;

	private TsMusicItemData	m_cMusicItemData;

	#endregion

	#region Unity Events

	private void OnEnable ()
	{
		// This runs on every enable, so SetPopup has to store the song before the popup is
		// activated for the description to use it.
		Initialize ();
	}

	private void OnDisable ()
	{
	}

	#endregion

	#region Initialize

	private void Initialize ()
	{
		CheckGoods ();
		
		SetDescription ( m_cMusicItemData );
		
		SGT.Global.InitPreventDoubleClick();
	}

	#endregion

	#region Public Method

	public override void SetPopup ( ref TsMusicItemData _cMusicItemData, System.Action _onOK=null, System.Action _onCancel=null, System.Action _onExtend_1=null )
	{
		ActivateMine ( false );

		m_cMusicItemData = _cMusicItemData;

		m_onOK = _onOK;
		m_onCancel = _onCancel;
		m_onExtend_1 = _onExtend_1;

		ActivateMine ( true );
	}

	#endregion

	#region Method

	private void CheckGoods ()
	{
		m_iUserGP = 0;
		m_iUserMP = 0;

		UserInfoTable cUserInfoTable = SGT.Table.GetTable <UserInfoTable> ();
		// Without a user table both labels show 0 instead of keeping old values.
		if ( null == cUserInfoTable )
		{
			SetUserGP ( m_iUserGP );
			SetUserMP ( m_iUserMP );
			return;
		}

		m_iUserGP = cUserInfoTable.GetUserGP ();
		m_iUserMP = cUserInfoTable.GetUserMP ();

		SetUserGP ( m_iUserGP );
		SetUserMP ( m_iUserMP );
	}

	private void SetUserMP ( int _iUserMP )
	{
		Debug.Assert ( null != m_labelMP );
		m_labelMP.text = string.Format ( "{0}", _iUserMP );
	}

	private void SetUserGP ( int _iUserGP )
	{
		Debug.Assert ( null != m_labelGP );
		m_labelGP.text = string.Format ( "{0}", _iUserGP );
	}

	private void SetDescription ( TsMusicItemData _cMusicItemData )
	{
		Debug.Assert ( null != m_labelDescription );

		// With no song, the description label and the stored prices keep their previous values.
		if ( null == _cMusicItemData )	return;

		m_iNeedExtraPrice_1 = _cMusicItemData.iExtraPrice_1;
		m_iNeedExtraPrice_2 = _cMusicItemData.iExtraPrice_2;

		// The system string receives four arguments in this order: the first price, the name of
		// the first buy type, the second price, and the name of the second buy type.
		m_labelDescription.text = string.Format (
			TsUtil.GetSystemString ( eSystemStringType.OutGame_4000092 ),
			m_iNeedExtraPrice_1, _cMusicItemData.extraBuyType_1.ToString (), m_iNeedExtraPrice_2, _cMusicItemData.extraBuyType_2.ToString ()
			);
	}

	#endregion

	#region API


	/// <summary>
	/// 악곡 확장 정보 요청 커넥션
	/// </summary>
	/// <param name="_iMusicIndex">악곡 인덱스</param>
	private void ReqBuyExtraMode ( int _iMusicIndex, int _iKeyFlag = 0 )
	{
		SGT.UIMain.ActivateWaiting ( true );
		SGT.API.ReqBuyExtraMode ( _iMusicIndex, _iKeyFlag, OnRecv_BuyExtraMode, OnError_BuyExtraMode );
	}

	/// <summary>
	/// 악곡 확장 정보 요청 응답
	/// </summary>
	/// <param name="data">Data.</param>
	private void OnRecv_BuyExtraMode ( user.buyExtraModeReturn data )
	{
		SGT.UIMain.ActivateWaiting ( false );
		
		UserMusicTable cUserMusicTable = SGT.Table.GetTable <UserMusicTable> ();
		// A null response or a missing table skips the ownership update, but the OK callback and
		// the confirmation still follow.
		if ( null != data && null != cUserMusicTable )
		{
			cUserMusicTable.UpdateHaveExtra ( data.Data.Music_idx, true );
		}
		
		if ( null != m_onOK )
		{
			m_onOK ();
			// The callback is cleared after it runs, so a repeated response cannot invoke it a
			// second time.
			m_onOK = null;
		}
		
		if ( TsMonoSingleton <TsUIOutGameManagerSGT>.Exists )
		{
			SGT.UIOutGame.ReqGetAllPoint ();
		}

		OnEventConfirmReleaseExtraPattern ();
	}

	/// <summary>
	/// 악곡 확장 정보 얻기 커넥션 에러
	/// </summary>
	/// <param name="_errorRetCode">에러 반환</param>
	/// <param name="_bUseOpenPopup">true : 팝업창의 예 누르면 재접속. false : 에러코드 출력</param>
	private void OnError_BuyExtraMode ( common.errorRetCode _errorRetCode, bool _bUseOpenPopup )
	{
		SGT.UIMain.ActivateWaiting ( false );
		// The common error handler always receives true here, whatever value _bUseOpenPopup has.
		SGT.UIMain.OnErrorCommon ( _errorRetCode, true );
	}
	#endregion
	

	#region SGUI Event


	private void OnEventReleaseExtraPattern ()
	{
		if ( null == m_cMusicItemData ) 
		{
			return;
		}

		ReqBuyExtraMode (	m_cMusicItemData.m_iMusicIndex, 0 );
	}

	private void OnEventConfirmReleaseExtraPattern ()
	{
		SGT.UIOutGame.OpenPopup ( TsUIOutGamePopupManager.eOutGamePopup.Ok, eSystemStringType.OutGame_4000093, OnOK_ConfirmReleaseExtraPattern, null, null );
	}

	private void OnOK_ConfirmReleaseExtraPattern ()
	{
		// 팝업 닫기
		OnUIEventCancel ();
	}
	#endregion
	#region SGUI

	public void OnUIEventReleaseExtraPattern ()
	{
		Debug.Log ( "OnUIEventReleaseExtraPattern()" );

		// Presses are ignored while the global guard is set; Initialize resets the guard each time
		// the popup is enabled.
		if ( SGT.Global.bPreventDoubleClick )						return;
		SGT.Global.PreventDoubleClick ();

		OnEventReleaseExtraPattern ();
	}

	#endregion
}
