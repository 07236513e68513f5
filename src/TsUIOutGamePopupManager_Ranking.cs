/*
 * Shows a song's title, musician and album thumbnail along with a scrolling list of rank rows for
 * one ranking type, and lets callers show or hide the player's own rank row. SetPopup and Init
 * fill the labels, start the thumbnail load, select the ranking type and send a rank request.
 * Whether that request succeeds or fails, the rows are then read from the global MusicRankTable
 * entry for the selected type and the list view is refreshed. The list view reads its rows from
 * m_listRankinkg through the OnGetItemCount and OnUpdateItem delegates set in OnEnable. A
 * thumbnail requested while the object is inactive is deferred through m_bDelayedLoadTexture and
 * loaded on the next enable.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TsUIOutGamePopupManager_Ranking : TsUIOutGamePopupManager_Base
{
	#region SerializeField

	[SerializeField]
	private CUIListView m_listViewRanking;

	[SerializeField]
	private UILabel m_labelTitle;

	[SerializeField]
	private UILabel m_labelMusician;

	[SerializeField]
	private UITexture m_textureAlbum;

	[SerializeField]
	private GameObject[] m_goRankingType;


	[SerializeField]
	private GameObject m_goNoMyRanking;

	[SerializeField]
	private TsUIMySongRankingItemController m_myRanking;

	#endregion

	#region Variable

	/// <summary>
	/// Set by SetThumbnail when it is called while the object is inactive in the hierarchy, so that
	/// OnEnable loads the thumbnail later; OnCompleteThumbnail and OnDisable clear it.
	/// </summary>
	private bool				m_bDelayedLoadTexture = false;

	private TsMusicItemData		m_cMusicItemData;

	private eRankingType		m_eRankingType;

	/// <summary>
	/// Rows shown by the list view, indexed by item index. After a response it refers to the rank
	/// table's own list object rather than a copy.
	/// </summary>
	private List<MusicRank>		m_listRankinkg = new List<MusicRank> ();
	#endregion

	#region Unity Event

	private void OnEnable ()
	{
		// The delegates are set before Init so the list view asks for its item count and rows
		// through this popup.
		m_listViewRanking.OnUpdateItem	= OnUpdateItem;
		m_listViewRanking.OnGetItemCount= OnGetItemCount;
		m_listViewRanking.Init ();
		m_listViewRanking.SetFocus (0);

		// When Init ran while the popup was hidden, SetThumbnail only set the flag, so the load
		// actually starts here.
		if ( m_bDelayedLoadTexture )
		{
			SetThumbnail (m_cMusicItemData);
		}
	}

	/// <summary>
	/// Drops any pending deferred load; a later Init made while the popup is hidden sets the flag
	/// again.
	/// </summary>
	private void OnDisable ()
	{
		m_bDelayedLoadTexture = false;
	}

	#endregion

	#region Public

	public override void SetPopup ( ref TsMusicItemData _cMusicItemData, eRankingType _type, System.Action _onOK = null, System.Action _onCancel = null, System.Action _onExtend_1 = null )
	{
		m_onOK = _onOK;
		m_onCancel = _onCancel;
		ActivateMine (false);
		Init (_cMusicItemData, _type, null);
		ActivateMine (true);
	}

	public void Init( TsMusicItemData musicData, eRankingType type, Texture texture)
	{
		m_labelTitle.text 		= musicData.m_strTitle;
		m_labelMusician.text 	= musicData.m_strMusician;
		// The texture passed in is shown only briefly: SetThumbnail hides the album widget and
		// OnCompleteThumbnail replaces the texture once the asynchronous load finishes.
		m_textureAlbum.mainTexture = texture;
		m_cMusicItemData		= musicData;

		SetThumbnail ( m_cMusicItemData );
		SetRankingType ( type );

		// The rows arrive asynchronously, so the list keeps its earlier contents until OnRecv or
		// OnError refreshes it.
		ReqGetMusicRank ( type );
	}

	public void SetRankingType( eRankingType type )
	{
		// Needs at least four entries, in the order BASIC, PRO, LEGEND, TOTAL. At most one is
		// active. The rows follow the same type.
		m_eRankingType = type;
		m_goRankingType [0].SetActive (type == eRankingType.BASIC);
		m_goRankingType [1].SetActive (type == eRankingType.PRO);
		m_goRankingType [2].SetActive (type == eRankingType.LEGEND);
		m_goRankingType [3].SetActive (type == eRankingType.TOTAL);
	}

	public void SetMyRanking( MusicRank myRanking )
	{
		// With null, the placeholder object is shown and the row is hidden, but Init is still
		// called with the null value.
		m_goNoMyRanking.SetActive (myRanking == null);
		m_myRanking.gameObject.SetActive (myRanking != null);
		m_myRanking.Init (0, myRanking, true);
	}
	#endregion

	#region Private

	private void OnUpdateItem( int index, GameObject go )
	{
		if (m_listViewRanking == null) 
		{
			return;
		}

		TsUIMySongRankingItemController songRankingItemController = go.GetComponent<TsUIMySongRankingItemController>();

		if( null != songRankingItemController )
		{
			songRankingItemController.SetLineBG (index);
			// The index is used directly into m_listRankinkg, so it relies on the list view asking
			// only for indices below OnGetItemCount.
			songRankingItemController.Init ( index, m_listRankinkg[index], false );

			// Only ranks 1 to 3 are highlighted: a row with iRank 3 gets the highlight, while
			// iRank 4 or 0 does not.
			if ((m_listRankinkg [index].iRank >= 1) && (m_listRankinkg [index].iRank <= 3)) 
			{
				songRankingItemController.SetRankHighLight ( true );
			}
			else 
			{
				songRankingItemController.SetRankHighLight ( false );
			}
		}
	}

	private int OnGetItemCount()
	{
		if (m_listViewRanking == null)
		{
			return 0;
		}

		return m_listRankinkg.Count;
	}

	private void SetThumbnail ( TsMusicItemData _cMusicItemData )
	{
		Debug.Assert ( null != m_textureAlbum );
		// The album widget stays hidden until OnCompleteThumbnail has a texture, so a load that
		// never finishes leaves it hidden.
		TsUtil.Activate ( m_textureAlbum.gameObject, false );

		if ( !gameObject.activeInHierarchy )
		{
			m_bDelayedLoadTexture = true;
			return;
		}

		// Music loaded from the file system always uses the streaming-assets bundle, whatever the
		// global resource load type is.
		if ( eMusicLoadType.FILESYSTEM == _cMusicItemData.m_eMusicLoadType )
		{
			LoadAsyncTexture_StreamingAssetsAssetBundle ( _cMusicItemData );
		}
		else
		{
			// Any resource load type other than the three listed here starts no load, so the
			// thumbnail stays hidden.
			switch ( SGT.Global.ResourceLoadType )
			{
			case eResourceLoadType.Local_Resource:					LoadAsyncTexture_StreamingAssetsAssetBundle ( _cMusicItemData );	break;
			case eResourceLoadType.Local_AssetBundle:
			case eResourceLoadType.Server_AssetBundle:				LoadAsyncTexture_LocalAssetBundle ( _cMusicItemData );				break;
			}
		}
	}

	private void LoadAsyncTexture_StreamingAssetsAssetBundle ( TsMusicItemData _cMusicItemData )
	{
		// Both names are built from the thumbnail name alone, and the loader calls
		// OnCompleteThumbnail with the resulting Texture.
		string strAssetName	= TsPath.GetAssetName ( eAssetBundleType.music, TsMusicAssetType.Image, _cMusicItemData.m_strThumbnail );
		string strBundleName = TsPath.GetBundleName ( eAssetBundleType.music, TsMusicAssetType.Image, _cMusicItemData.m_strThumbnail );
		SGT.Data.LoadAsync_AssetBundleByStreamingAssets <Texture> ( strBundleName, strAssetName, OnCompleteThumbnail );
	}

	private void LoadAsyncTexture_LocalAssetBundle ( TsMusicItemData _cMusicItemData )
	{
		string strAssetName	= TsPath.GetAssetName ( eAssetBundleType.music, TsMusicAssetType.Image, _cMusicItemData.m_strThumbnail );
		string strBundleName = TsPath.GetBundleName ( eAssetBundleType.music, TsMusicAssetType.Image, _cMusicItemData.m_strThumbnail );
		SGT.Data.LoadAsync_ForceLocalAssetBundle <Texture> ( strBundleName, strAssetName, OnCompleteThumbnail );
	}

	private IEnumerator LoadAsyncTexture_Server ( TsMusicItemData _cMusicItemData )
	{
		// The server asset bundle manager has to finish initializing before the load is requested,
		// which is why this method is a coroutine.
		yield return StartCoroutine ( TsAssetBundleManagerSGT.Instance.Initialize_Server () );

		// For a thumbnail T, the asset name is the music image prefix followed by T, and the
		// bundle name is the music path, then T, then that asset name, joined with slashes.
		string strAssetName	= string.Format ( "{0}{1}" , TsPath.GetPrefixInMusic ( TsMusicAssetType.Image ), _cMusicItemData.m_strThumbnail );
		string strBundleName = string.Format ( "{0}/{1}/{2}",	TsPath.GetPathOfMusic (), _cMusicItemData.m_strThumbnail, strAssetName );
		SGT.Data.LoadAsync_ForceServerAssetBundle <Texture> ( strBundleName, strAssetName, OnCompleteThumbnail );
	}

	private void OnCompleteThumbnail ( Texture _cTexture )
	{
		// Returns early when the album widget is gone, for example when the load finishes after
		// this popup has been destroyed.
		if ( null == m_textureAlbum )	return;
		m_textureAlbum.mainTexture = _cTexture;
		TsUtil.Activate ( m_textureAlbum.gameObject, true );

		m_bDelayedLoadTexture = false;
	}

	/// <summary>
	/// 곡 랭킹 정보 요청 커넥션
	/// </summary>
	/// <param name="type">랭킹 타입(eRankingType).</param>
	private void ReqGetMusicRank( eRankingType type )
    {
		// 악곡 정보 얻기
		if (m_cMusicItemData == null) 
		{
			return;
		}

		// The request carries only the music index and the values 1 and 100; the ranking type is
		// applied afterwards through m_eRankingType when the table is read.
		SGT.API.ReqGetTotalMusicRank( m_cMusicItemData.m_iMusicIndex, 1, 100, OnRecv, OnError );
    }

	private void OnRecv ( rank.getTotalMusicRankReturn data )
    {
        Debug.LogFormat("[ReqGetTotalMusicRank-OnRecv] {0}",data);
				if (m_cMusicItemData == null) 
				{
					return;
				}

				// The response itself is only logged. The rows are read from the chosen type's
				// entry of the global rank table.
				MusicRankData cMusicRankData = GetMusicRankData ( TsUtil.StringToEnum<eMusicRankType> ( m_eRankingType.ToString () ) );
				if (cMusicRankData != null) 
				{
					// When the table has no entry for this type and song, the earlier rows are
					// kept and no refresh happens.
					m_listRankinkg = cMusicRankData.listMusicRank;
					m_listViewRanking.Refresh ();
				}
    }

	private void OnError ( common.errorRetCode error, bool _isOpenPopup )
    {
        Debug.LogFormat("[ReqGetTotalMusicRank-OnError] {0}",error);
				if (m_cMusicItemData == null) 
				{
					return;
				}

				// The error path fills the list the same way as OnRecv, so rows already in the
				// table are still shown when the request fails.
				MusicRankData cMusicRankData = GetMusicRankData ( TsUtil.StringToEnum<eMusicRankType> ( m_eRankingType.ToString () ) );
				if (cMusicRankData != null) 
				{
					m_listRankinkg = cMusicRankData.listMusicRank;
					m_listViewRanking.Refresh ();
				}
				Debug.LogFormat("[cMusicRankData] {0}", cMusicRankData);
		}

	#endregion

	#region Controll Data - Global ( MusicRankTable )

	private MusicRankData GetMusicRankData ( eMusicRankType _eMusicRankType, int _iMusicIndex )
	{
		MusicRankTable cMusicRankTable = SGT.Table.GetTable <MusicRankTable>();
		// Returns null when the table is not loaded, and the callers then leave the list
		// unchanged.
		if ( null == cMusicRankTable )		return null;
		
		return cMusicRankTable.GetMusicRankData ( _eMusicRankType, _iMusicIndex );
	}

	private MusicRankData GetMusicRankData ( eMusicRankType _eMusicRankType )
	{
		// Returns null until Init has stored a song, because the song's index is part of the
		// lookup key.
		if ( null == m_cMusicItemData )		return null;
		return GetMusicRankData ( _eMusicRankType, m_cMusicItemData.m_iMusicIndex );
	}

	#endregion

	#region Controll Data - Others ( MusicRanking )


	private void SetMyRank ( MusicRankData cMusicRankData )
	{
		if ( null == cMusicRankData )	return;
		
		UserInfoTable cUserInfoTable = SGT.Table.GetTable<UserInfoTable> ();
		if ( null == cUserInfoTable )	return;
		
		UserInfoData cUserInfoData = cUserInfoTable.GetUserInfoData ();
		if ( null == cUserInfoData )	return;
	}

	#endregion
}
