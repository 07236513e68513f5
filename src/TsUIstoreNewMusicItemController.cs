/*
 * Shows one song in the store's new-music strip: title, musician and an album jacket loaded
 * asynchronously from an asset bundle. SetInfo stores the item data, starts the jacket load and
 * writes a button type into that shared TsMusicItemData. The load coroutine runs on SGT.Data, and
 * its handle is kept so a newer load or disabling the item can stop it; a load requested while the
 * item is inactive is deferred to OnEnable. Each press locks drags to one axis, and the drags are
 * broadcast through static events; a tap opens the detail popup.
 */
using UnityEngine;
using System.Collections;

public class TsUIStoreNewMusicItemController : MonoBehaviour {

    public delegate void OnDragDelegate( Vector2 _v2Delta );
    
    public delegate void OnDragEndDelegate( Vector2 _v2Delta );

    public static event OnDragDelegate OnDragEvent = null;

    public static event OnDragEndDelegate OnDragEndEvent = null;

    public UITexture m_textureAlbum = null;

    public UILabel m_labelTitle = null;

    public UILabel m_labelMusician = null;

    public UnityEngine.GameObject m_goNew = null;

    public UIButton m_buttonGoAlbum = null;

    public UnityEngine.GameObject m_goEmpty = null;

    public UnityEngine.GameObject m_goLoaded = null;

    /// <summary>
    /// Passed by ref to the detail popup and to RefreshStore, so either can change or replace it.
    /// </summary>
    TsMusicItemData m_cMusicItemData = null;

    bool m_bDelayedLoadTexture = false;

    Vector2 m_v2ScrollDelta = Vector2.zero;

    /// <summary>
    /// Axis lock for the current press: chosen on its first drag and reset on press down.
    /// </summary>
    eScrollLockType m_eScrollLockType = eScrollLockType.None;

    /// <summary>
    /// Handle to the jacket load, which runs on SGT.Data rather than on this behaviour; null when
    /// no load is pending.
    /// </summary>
    Coroutine m_coLoadTexture = null;

    void Start()
    {
    }

    void OnEnable()
    {
        if( m_bDelayedLoadTexture )
        {
            SetAlbumJacket( m_cMusicItemData );
        }
    }

    void OnDisable()
    {
        // Stops only coroutines owned by this behaviour, such as Initialize_Server; the jacket
        // load on SGT.Data is stopped separately below.
        StopAllCoroutines();

        CancelInvoke( "OnDelayedDragEnd" );

        // The item data is kept, so OnEnable can resume a load that was cut short here.
        m_bDelayedLoadTexture = m_bDelayedLoadTexture || null != m_coLoadTexture;

        if( null != m_coLoadTexture && 
            TsMonoSingleton<TsDataManagerSGT>.Exists )
        {
            SGT.Data.StopCoroutine( m_coLoadTexture );
        }

        m_coLoadTexture = null;
    }

    public void SetInfo( TsMusicItemData _cMusicItemData )
    {
        // The empty view stays up until OnCompleteThumbnail switches the item to loaded.
        ActivateLoaded( false );

        Debug.Assert( false == (null == _cMusicItemData) );

        m_cMusicItemData = _cMusicItemData;

        SetAlbumJacket( m_cMusicItemData );

        SetTitle( m_cMusicItemData.m_strTitle );

        SetMusician( m_cMusicItemData.m_strMusician );

		ComputeButtonType( ref m_cMusicItemData );
    }

	/// <summary>
	/// Maps the buy type to a button type, and buy types not listed keep the previous value. Any
	/// song present in the user music table becomes Downloaded, whatever its buy type. The result
	/// is written into the item data object itself.
	/// </summary>
	void ComputeButtonType( ref TsMusicItemData _cMusicItemData )
	{
        UserMusicTable uerMusicTable = SGT.Table.GetTable<UserMusicTable>();

		switch( _cMusicItemData.m_eGoodsBuyType )
		{
		case eGoodsBuyType.Free:
			_cMusicItemData.m_eButtonType = TsMusicItemData.eButtonType.Free;
			break;
		case eGoodsBuyType.GP:
			_cMusicItemData.m_eButtonType = TsMusicItemData.eButtonType.Buy_GP;
			break;
		case eGoodsBuyType.CP:
			_cMusicItemData.m_eButtonType = TsMusicItemData.eButtonType.Buy_CP;
			break;
		case eGoodsBuyType.NotForSale:
			_cMusicItemData.m_eButtonType = TsMusicItemData.eButtonType.None;
			break;
		}

        if( uerMusicTable.ContainsKey( _cMusicItemData.m_iMusicIndex ) )
        {
            _cMusicItemData.m_eButtonType = TsMusicItemData.eButtonType.Downloaded;
        }
	}
        
    void SetNew( bool _bNewStatus )
    {
        TsUtil.Activate( m_goNew, _bNewStatus );
    }

    void SetAlbumJacket( TsMusicItemData _cMusicItemData )
    {
        // A pending load from an earlier SetInfo is stopped first, so its texture cannot land on
        // this item after the song has changed.
        if( null != m_coLoadTexture && 
            TsMonoSingleton<TsDataManagerSGT>.Exists )
        {
            SGT.Data.StopCoroutine( m_coLoadTexture );
        }

        Debug.Assert( null != m_textureAlbum );
        TsUtil.Activate( m_textureAlbum.gameObject, false );

        // The flag is cleared only in OnCompleteThumbnail, so OnEnable keeps retrying
        // until a texture arrives.
        if( false == gameObject.activeInHierarchy )
        {
            m_bDelayedLoadTexture = true;
            return;
        }

        // Items flagged StreamingAssets always load from the streaming-assets bundle. Otherwise
        // the global load type decides: Local_Resource also uses streaming assets, and both
        // asset-bundle types use the server path. Any other type starts no load, so the jacket
        // stays hidden.
        if( eMusicLoadType.StreamingAssets == _cMusicItemData.m_eMusicLoadType )
        {
            LoadAsyncTexture_StreamingAssetsAssetBundle( _cMusicItemData );
            return;
        }

        switch( SGT.Global.ResourceLoadType )
        {
        case eResourceLoadType.Local_Resource:
            LoadAsyncTexture_StreamingAssetsAssetBundle( _cMusicItemData );
            break;
        case eResourceLoadType.Local_AssetBundle:
        case eResourceLoadType.Server_AssetBundle:
            LoadAsyncTexture_Server( _cMusicItemData.m_strThumbnail );
            break;
        }
    }
        
    /// <summary>
    /// Waits for Initialize_Server to finish before requesting the bundle; no handle is stored for
    /// this load.
    /// </summary>
    IEnumerator LoadAsyncTexture_ServerCoroutine( string _strThumbnailName )
    {
        yield return StartCoroutine( TsMonoSingleton<TsAssetBundleManagerSGT>.Instance.Initialize_Server() );

        string strAssetName = TsPath.GetAssetName( eAssetBundleType.music, TsMusicAssetType.Image, _strThumbnailName );
        string strBundleName = TsPath.GetBundleName( eAssetBundleType.music, TsMusicAssetType.Image, _strThumbnailName );
        
        SGT.Data.LoadAsync_ForceServerAssetBundle<Texture>( strBundleName, strAssetName, OnCompleteThumbnail );
    }

    void LoadAsyncTexture_StreamingAssetsAssetBundle( TsMusicItemData _cMusicItemData )
    {
        // Initialize_Server is started here but not waited for; the load request follows at once.
        StartCoroutine( TsMonoSingleton<TsAssetBundleManagerSGT>.Instance.Initialize_Server() );
        
        string strAssetName = TsPath.GetAssetName( eAssetBundleType.music, TsMusicAssetType.Image, _cMusicItemData.m_strThumbnail );
        string strBundleName = TsPath.GetBundleName( eAssetBundleType.music, TsMusicAssetType.Image, _cMusicItemData.m_strThumbnail );
        
        m_coLoadTexture = SGT.Data.LoadAsync_AssetBundleByStreamingAssetsCoroutine<Texture>( strBundleName, strAssetName, OnCompleteThumbnail );
    }

    void LoadAsyncTexture_Server( string _strThumbnailName )
    {
        StartCoroutine( TsMonoSingleton<TsAssetBundleManagerSGT>.Instance.Initialize_Server() );

        string strAssetName = TsPath.GetAssetName( eAssetBundleType.music, TsMusicAssetType.Image, _strThumbnailName );
        string strBundleName = TsPath.GetBundleName( eAssetBundleType.music, TsMusicAssetType.Image, _strThumbnailName );

        m_coLoadTexture = SGT.Data.LoadAsync_ForceServerAssetBundleCoroutine<Texture>( strBundleName, strAssetName, OnCompleteThumbnail );
    }

    /// <summary>
    /// The handle is cleared on completion, so OnDisable no longer counts this as an interrupted
    /// load.
    /// </summary>
    void OnCompleteThumbnail( Texture _cTexture )
    {
        if( null != m_coLoadTexture )
        {
            m_coLoadTexture = null;
        }

        if( null == m_textureAlbum )
        {
            return;
        }

        m_textureAlbum.mainTexture = _cTexture;

        TsUtil.Activate( m_textureAlbum.gameObject, true );
        ActivateLoaded( true );
        // Clearing the flag ends OnEnable's retries now that a texture is shown.
        m_bDelayedLoadTexture = false;
    }

    void ActivateLoaded( bool _bActive )
    {
        TsUtil.Activate( m_goLoaded, _bActive );
        TsUtil.Activate( m_goEmpty, false == _bActive );
    }

    void SetTitle( string _strTitle )
    {
        Debug.Assert( null != m_labelTitle );
        
        m_labelTitle.text = string.Format( "{0}", _strTitle );
    }

    void SetMusician( string _strMusician )
    {
        Debug.Assert( null != m_labelMusician );
        
        m_labelMusician.text = string.Format( "{0}", _strMusician );
    }
   
    void OnEventShowDetail()
    {
        // OnOK refreshes the store with this item's data once the popup is confirmed; cancelling
        // changes nothing.
        SGT.UIOutGame.OpenPopup( TsUIOutGamePopupManager.eOutGamePopup.StoreMusic_Detail,
                                ref m_cMusicItemData,
                                OnOK,
                                OnCancel,
                                null );
    }

    void OnOK()
    {
        SGT.UIOutGame.RefreshStore( ref m_cMusicItemData );
    }

    void OnCancel()
    {
    }

    void OnPress( bool _isDown )
    {
        if( _isDown )
        {
            // Each press starts a new gesture, so the stored delta and the axis lock are reset.
            m_v2ScrollDelta = Vector2.zero;
            m_eScrollLockType = eScrollLockType.None;
        }
    }

    void OnDrag( Vector2 _v2Delta )
    {
        // The first drag of a press sets the lock. When vertical movement is at least as large as
        // horizontal, the mode is Horizontal, which zeroes x: (3, 5) and then (10, 1) are sent as
        // (0, 5) and (0, 1). Otherwise y is zeroed.
        if( eScrollLockType.None == m_eScrollLockType )
        {
            if( Mathf.Abs( _v2Delta.x ) <= Mathf.Abs( _v2Delta.y ) )
            {
                m_eScrollLockType = eScrollLockType.Horizontal;
            }
            else
            {
                m_eScrollLockType = eScrollLockType.Vertical;
            }
        }

        switch( m_eScrollLockType )
        {
        case eScrollLockType.Horizontal:
            _v2Delta.x = 0f;
            break;
        case eScrollLockType.Vertical:
            _v2Delta.y = 0f;
            break;
        }

        // Only the latest filtered delta is kept, and OnDragEnd reports that value rather than a
        // sum.
        m_v2ScrollDelta = _v2Delta;

        if( null != OnDragEvent )
        {
            OnDragEvent( _v2Delta );
        }
    }

    void OnDragEnd()
    {
        if( null != OnDragEndEvent )
        {
            OnDragEndEvent( m_v2ScrollDelta );
        }
    }
	
	public void OnUIEventShowDetail(){
		Debug.Log( "OnUIEventShowDetail()" );
		// The common button sound plays before the detail popup opens.
		SGT.Sound.PlayOneShotSoundEffect( eSoundID.SoundEffect_btn_common );
		OnEventShowDetail();
	}

}
