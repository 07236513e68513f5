/*
 * Drives one row of a music edit list. SetInfo stores a music item and fills in its title,
 * musician, extra marker, delete or update button, per-difficulty results from the user music
 * table, and selection toggle. It then starts an asynchronous thumbnail load that fades in once it
 * completes. The load's coroutine handle is kept in m_coLoadTexture, so a new SetInfo, a new
 * thumbnail request or a disable can stop a stale load. A load requested while the row is inactive
 * is deferred to OnEnable. UI callbacks update the item's selection flag and raise static events
 * that every row shares, passing the item so a list owner can react.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using static SGT;

public class TsUIEditMusicItemController : MonoBehaviour
{
	//! Managed parameter
	public GameObject m_goSelected;
	
	public UITexture m_textureThumbnail;
	public UILabel m_labelTitle;
	public UILabel m_labelMusicion;
	
	public TsUIMusicItemResultController m_cTsUIMusicItemResultController_Basic;
	public TsUIMusicItemResultController m_cTsUIMusicItemResultController_Pro;
	public TsUIMusicItemResultController m_cTsUIMusicItemResultController_Legend;
	public TsUIMusicItemResultController m_cTsUIMusicItemResultController_Extra;

	public GameObject m_goExtra;
	
	public UIToggle m_toggleSelect;
	
	public GameObject m_goButton_Delete;
	public GameObject m_goButton_Update;
	
	public delegate void OnToggleEventSelectDelegate( int _iMusicIndex, bool _bActive );
	public static event OnToggleEventSelectDelegate OnToggleEventSelect;
	
	public delegate void OnDeleteDelegate( TsMusicItemData _cMusicItemData );
	public static event OnDeleteDelegate OnDeleteEvent;
	
	public delegate void OnUpdateDelegate( TsMusicItemData _cMusicItemData );
	public static event OnUpdateDelegate OnUpdateEvent;
	
	//! Forbidden modify parameter
	private TsMusicItemData m_cMusicItemData = null;

	/// <summary>
	/// Set when SetThumbnail runs while the row is inactive, so OnEnable retries the load; cleared
	/// when a thumbnail arrives or the row is disabled.
	/// </summary>
	private bool m_bDelayedLoadTexture = false;
	/// <summary>
	/// This coroutine runs on Data, not on this behaviour, so StopAllCoroutines here does not stop
	/// it; it must be stopped through Data.
	/// </summary>
	private Coroutine m_coLoadTexture = null;
	
	void Start () 
	{
	}
	
	void OnEnable()
	{
		// Only a load deferred since the last disable is retried, because OnDisable clears both
		// the flag and the item.
		if (m_bDelayedLoadTexture)
		{
			SetThumbnail(m_cMusicItemData);
		}
	}
	
	void OnDisable()
	{
		// Stops only coroutines started on this behaviour, namely the server load and the fade;
		// the Data-owned load is handled below.
		StopAllCoroutines();
		
		// With the item cleared, Refresh does nothing until SetInfo is called again.
		m_cMusicItemData = null;
		
		m_bDelayedLoadTexture = false;
		
		if (m_coLoadTexture != null)
		{
			// Data is only touched while the TsDataManagerSGT singleton exists.
			if (TsMonoSingleton<TsDataManagerSGT>.Exists == true)
			{
				Data.StopCoroutine(m_coLoadTexture);
			}
		}
	}
	
	/// <summary>
	/// Re-syncs the toggle from the item's m_bSelected, which OnCheckSelect writes.
	/// </summary>
	public void Refresh()
	{
		if (m_cMusicItemData == null)
		{
			return;
		}
		
		SetCheckSelected(m_cMusicItemData.m_bSelected);
	}
	
	public void SetInfo( TsMusicItemData _cMusicItemData )
	{
		// Stops the previous item's load before swapping items, so its completion callback cannot
		// replace the new thumbnail.
		if (m_coLoadTexture != null)
		{
			if (TsMonoSingleton<TsDataManagerSGT>.Exists == true)
			{
				Data.StopCoroutine(m_coLoadTexture);
			}
		}
		
		m_cMusicItemData = _cMusicItemData;
		
		// A null item leaves the previous texts, buttons and results on screen.
		if (m_cMusicItemData == null)
		{
			return;
		}
		
		SetEditMusic();
	}
	
	private void SetEditMusic()
	{
		if( m_cMusicItemData == null )
		{
			return;
		}

		SetThumbnail( m_cMusicItemData );
		SetTitle( m_cMusicItemData.m_strTitle );
		SetMusician( m_cMusicItemData.m_strMusician );
		SetExtra( m_cMusicItemData.bIsExtra );
		SetButton( ref m_cMusicItemData );
		
		// Results are looked up by m_iMusicIndex; a null result resets all four slots to None in
		// SetResult.
		UserMusicTable cUserMusicTable = Table.GetTable<UserMusicTable>();
		UserMusicData cUserMusicData = cUserMusicTable.GetUserMusicData(m_cMusicItemData.m_iMusicIndex);
		SetResult( cUserMusicData );

		SetCheckSelected( m_cMusicItemData.m_bSelected );
	}
	
	private void SetThumbnail( TsMusicItemData _cMusicItemData )
	{
		Debug.Assert( null != m_textureThumbnail );
		
		if (m_coLoadTexture != null)
		{
			if (TsMonoSingleton<TsDataManagerSGT>.Exists == true)
			{
				Data.StopCoroutine(m_coLoadTexture);
			}
		}
		// String-based StopCoroutine only stops coroutines started by name, which is how both of
		// these are started.
		StopCoroutine( "LoadAsyncTexture_Server" );
		StopCoroutine( "TweenAlphaThumnail" );	
		// Near-zero alpha hides the old thumbnail while the new one loads; the fade starts from
		// the same value.
		m_textureThumbnail.alpha = 0.01f;
		
		// Coroutines cannot start on an inactive object, so the load waits for OnEnable.
		if( this.gameObject.activeInHierarchy == false )
		{
			m_bDelayedLoadTexture = true;
			return;
		}
		
		// Native items always load from streaming assets. Bundle modes online use the local bundle
		// when the file exists and otherwise the server; offline they always use the local bundle.
		// Other load types start nothing, leaving the thumbnail hidden.
		if( _cMusicItemData.m_eMusicLoadType == eMusicLoadType.Native )
		{			
			LoadAsyncTexture_StreamingAssetsAssetBundle();
		}
		else
		{
			switch( Global.ResourceLoadType )
			{
			case eResourceLoadType.Local_Resource:
						LoadAsyncTexture_StreamingAssetsAssetBundle();
						break;
			case eResourceLoadType.Local_AssetBundle:
			case eResourceLoadType.Server_AssetBundle:
						if (Global.UseOfflineMode == false)
						{
							if( File.ExistsMusicAllType(ref _cMusicItemData,false) == true )
							{
								LoadAsyncTexture_LocalAssetBundle();
							}
							else
							{
								// Started by name so that SetThumbnail can cancel it with
								// StopCoroutine("LoadAsyncTexture_Server").
								StartCoroutine("LoadAsyncTexture_Server", _cMusicItemData);
							}
						}
						else
						{
							LoadAsyncTexture_LocalAssetBundle();
						}
						
						break;
			}
		}
	}
	
	private void LoadAsyncTexture_StreamingAssetsAssetBundle()
	{
		string strAssetName = TsPath.GetAssetName(eAssetBundleType.music, TsMusicAssetType.WideImage, m_cMusicItemData.m_strThumbnail);
		string strBundleName = TsPath.GetBundleName(eAssetBundleType.music, TsMusicAssetType.WideImage, m_cMusicItemData.m_strThumbnail);
		m_coLoadTexture = Data.LoadAsync_AssetBundleByStreamingAssetsCoroutine<Texture>( strBundleName, strAssetName, OnCompleteThumbnail );
	}
	
	private void LoadAsyncTexture_LocalAssetBundle()
	{
		string strAssetName = TsPath.GetAssetName(eAssetBundleType.music, TsMusicAssetType.WideImage, m_cMusicItemData.m_strThumbnail);
		string strBundleName = TsPath.GetBundleName(eAssetBundleType.music, TsMusicAssetType.WideImage, m_cMusicItemData.m_strThumbnail);
		m_coLoadTexture = Data.LoadAsync_ForceLocalAssetBundleCoroutine<Texture>( strBundleName, strAssetName, OnCompleteThumbnail );
	}
	
	/// <summary>
	/// Waits for the asset bundle manager's server initialization, then builds the names itself:
	/// the asset name is the wide-image prefix plus the thumbnail name, and the bundle is the music
	/// path, the thumbnail name and that asset name joined by slashes. It reads m_cMusicItemData
	/// rather than the parameter.
	/// </summary>
	private IEnumerator LoadAsyncTexture_Server( TsMusicItemData _cMusicItemData )
	{		
		yield return StartCoroutine(TsMonoSingleton<TsAssetBundleManagerSGT>.Instance.Initialize_Server());
		
		string strAssetName = TsPath.GetPrefixInMusic(TsMusicAssetType.WideImage) + m_cMusicItemData.m_strThumbnail;
		string strBundleName = TsPath.GetPathOfMusic() + "/" + m_cMusicItemData.m_strThumbnail + "/" + strAssetName;
		m_coLoadTexture = Data.LoadAsync_ForceServerAssetBundleCoroutine<Texture>( strBundleName, strAssetName, OnCompleteThumbnail );
	}
	
	private void OnCompleteThumbnail( Texture _cTexture )
	{
		if (m_coLoadTexture != null)
		{
			// The load has finished, so there is nothing left to stop.
			m_coLoadTexture = null;
		}
		
		// If the texture widget is gone, the delayed-load flag stays set.
		if( null == m_textureThumbnail )
		{
			return;
		}
		
		m_textureThumbnail.mainTexture = _cTexture;
		
		m_bDelayedLoadTexture = false;
		StopCoroutine( "TweenAlphaThumnail" );
		StartCoroutine( "TweenAlphaThumnail" );
	}
	
	private IEnumerator TweenAlphaThumnail()
	{
		Debug.Assert( null != m_textureThumbnail );
		m_textureThumbnail.alpha = 0.01f;
		
		// Alpha rises by 2 × deltaTime per frame, so the fade takes about half a second; at 60 fps
		// each frame adds about 0.033, roughly 30 frames from 0.01 to 1.
		while (m_textureThumbnail.alpha < 1.0f)
		{
			m_textureThumbnail.alpha += Time.deltaTime * 2.0f;
			yield return null;
		}

		// Clamps the overshoot from the final step.
		m_textureThumbnail.alpha = 1.0f;
	}
	
	private void SetTitle( string _strTitle )
	{
		Debug.Assert( null != m_labelTitle );
		// NGUI bold markup around the title.
		m_labelTitle.text = "[b]" + _strTitle + "[/b]";
	}
	
	private void SetMusician( string _strMusician )
	{
		Debug.Assert( null != m_labelMusicion );
		m_labelMusicion.text = "[b]" + _strMusician + "[/b]";
	}
	
	private void SetExtra( bool _bIsExtra )
	{
		Debug.Assert( null != m_goExtra );
		
		TsUtil.Activate(m_goExtra,_bIsExtra);
	}
	
	void SetButton( ref TsMusicItemData _cMusicItemData )
	{
		Debug.Assert( null != m_goButton_Delete );
		Debug.Assert( null != m_goButton_Update );

		// Both buttons start hidden. An item with a music file shows Delete when no update is
		// needed, and Update otherwise. An item without a file shows neither.
		TsUtil.Activate(m_goButton_Delete,false);
		TsUtil.Activate(m_goButton_Update,false);
		
		if( true == _cMusicItemData.m_bHasMusicFile )
		{
			if( _cMusicItemData.m_bNeedUpdate == false )
			{
				TsUtil.Activate(m_goButton_Delete,true);
			}
			else
			{
				TsUtil.Activate(m_goButton_Update,true);
			}
		}
	}
	
	private void SetResult( UserMusicData _cUserMusicData )
	{
		Debug.Assert( null != m_cTsUIMusicItemResultController_Basic );
		Debug.Assert( null != m_cTsUIMusicItemResultController_Pro );
		Debug.Assert( null != m_cTsUIMusicItemResultController_Legend );
		Debug.Assert( null != m_cTsUIMusicItemResultController_Extra );
			
		// Slots 1 to 4 of the user data feed the Basic, Pro, Legend and Extra controllers in that
		// order.
		if( null != _cUserMusicData )
		{
			m_cTsUIMusicItemResultController_Basic.SetResult( _cUserMusicData.eMusicCompleteGrade_1, _cUserMusicData.eMusicComboGrade_1 );
			m_cTsUIMusicItemResultController_Pro.SetResult( _cUserMusicData.eMusicCompleteGrade_2, _cUserMusicData.eMusicComboGrade_2 );
			m_cTsUIMusicItemResultController_Legend.SetResult( _cUserMusicData.eMusicCompleteGrade_3, _cUserMusicData.eMusicComboGrade_3 );
			m_cTsUIMusicItemResultController_Extra.SetResult( _cUserMusicData.eMusicCompleteGrade_4, _cUserMusicData.eMusicComboGrade_4 );
		}
		else
		{
			m_cTsUIMusicItemResultController_Basic.SetResult( eGrade.None, eComboGrade.None );
			m_cTsUIMusicItemResultController_Pro.SetResult( eGrade.None, eComboGrade.None );
			m_cTsUIMusicItemResultController_Legend.SetResult( eGrade.None, eComboGrade.None );
			m_cTsUIMusicItemResultController_Extra.SetResult( eGrade.None, eComboGrade.None );
		}
	}
	
	private void SetCheckSelected( bool _bActive )
	{
		Debug.Assert( null != m_toggleSelect );
		m_toggleSelect.value = _bActive;
	}
	
	private void OnCheckSelect( bool _bActive )
	{
		Debug.Assert( null != m_toggleSelect );
		Debug.Assert( false == (null == m_cMusicItemData) );

		// Writes the choice into the item itself, so Refresh and anyone holding the same item see
		// it, then broadcasts the index and state.
		m_cMusicItemData.m_bSelected = _bActive;
		
		if( null != OnToggleEventSelect )
		{
			OnToggleEventSelect( m_cMusicItemData.m_iMusicIndex, m_cMusicItemData.m_bSelected );
		}
	}
	
	private void OnRefresh()
	{
		Debug.Assert( false == (null == m_cMusicItemData) );
		
		// Same as Refresh, except that it asserts an item exists instead of returning.
		SetCheckSelected(m_cMusicItemData.m_bSelected);
	}
	
	private void OnEventDelete()
	{
		if( null != OnDeleteEvent )
		{
			// Passes the current item as it stands, which is null after OnDisable.
			OnDeleteEvent( m_cMusicItemData );
		}
	}
	
	private void OnEventUpdate()
	{
		if( null != OnUpdateEvent )
		{
			OnUpdateEvent( m_cMusicItemData );
		}
	}
	
	public void OnUIEventSelect( bool _bActive )
	{
		// Public entry points for UI event hooks; each logs its call, then forwards to the private
		// handler.
		Debug.Log("OnUIEventSelect()");
		OnCheckSelect( _bActive );
	}
	
	public void OnUIEventDelete()
	{
		Debug.Log("OnUIEventDelete()");
		OnEventDelete();
	}
	
	public void OnUIEventUpdate()
	{
		Debug.Log("OnUIEventUpdate()");
		OnEventUpdate();
	}
}
