/*
 * Drives one entry of a music list. SetInfo stores a TsMusicItemData, shows the child object that
 * matches the item's type and, for music items, fills in the title, artist, grade results,
 * favorite/new/selected markers and the one action button that fits the song's purchase and
 * download state. The thumbnail loads later through a loader coroutine whose handle is kept in
 * m_coLoadTexture. The source is the streaming assets, a local asset bundle or the server, chosen
 * from the item's load type and global settings, and any earlier load is stopped first. Favorite
 * and download clicks pass through a network check, and when the user music table lacks the song,
 * an ad-purchase request runs first and its success callback resumes the action. Static events
 * tell other listeners about new-status, play and favorite changes.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// A MonoBehaviour, so Unity calls OnEnable/OnDisable and can run its coroutines and Invoke timers;
/// subclasses may override SetButtons.
/// </summary>
public class TsUIMusicItemController : MonoBehaviour
{
	/// <summary>
	/// Favorite listeners receive the music index and the favorite state that was just stored.
	/// </summary>
	public delegate	void	OnClickFavoriteDelegate( int _iMusicIndex, bool _bActive );
	public delegate	void	OnClickNewMusicDelegate( int _iMusicIndex );
	public delegate	void	OnClickPlayMusicDelegate();

	/// <summary>
	/// These events are static, so every subscriber hears from every item instance; the new-music
	/// event is raised from Refresh and from CheckAndInActiveNewStatus with the item's music index.
	/// </summary>
	public static	event	OnClickNewMusicDelegate		OnClickNewMusicEvent;
	public static	event	OnClickPlayMusicDelegate	OnClickPlayMusicEvent;
	/// <summary>
	/// Raised from OnEventFavorite only after both favorite tables have been updated.
	/// </summary>
	public static	event	OnClickFavoriteDelegate		OnClickFavoriteEvent;
	
	/// <summary>
	/// Root widget whose alpha fades in; the tween methods dereference it without a null guard, so
	/// it must be assigned.
	/// </summary>
	public	UIWidget						m_widgetMusicItem				= null;
	
	/// <summary>
	/// ActivateType switches off all four type roots and then switches back on only the one
	/// matching the type; a type outside the four cases leaves all of them off.
	/// </summary>
	public	GameObject						m_goTypeMusic					= null;

	public	UnityEngine.GameObject			m_goTypeGoToStore				= null;
	public	UnityEngine.GameObject			m_goTypeLogin					= null;
	public	UnityEngine.GameObject			m_goTypeEvent_1					= null;
	
	public	GameObject						m_goSelected					= null;
	public	UnityEngine.GameObject			m_goResult						= null;
	public	UnityEngine.GameObject			m_goButtons						= null;
	public	UnityEngine.GameObject			m_goDifficulty					= null;

	public	UITexture						m_textureThumbnail				= null;
	public	UILabel							m_labelTitle					= null;
	public	UILabel							m_labelMusicion					= null;
	public	UILabel							m_labelDifficulty				= null;


	/// <summary>
	/// The four result controllers map to the 1..4 grade fields of UserMusicData, in the order
	/// Basic, Pro, Legend, Extra.
	/// </summary>
	public	TsUIMusicItemResultController	m_cTsUIMusicItemResultController_Basic			= null;
	public	TsUIMusicItemResultController	m_cTsUIMusicItemResultController_Pro			= null;
	public	TsUIMusicItemResultController	m_cTsUIMusicItemResultController_Legend			= null;
	public	TsUIMusicItemResultController	m_cTsUIMusicItemResultController_Extra			= null;
	public	UnityEngine.GameObject			m_goExtra										= null;
	public	UnityEngine.GameObject			m_goNew											= null;

	/// <summary>
	/// SetButtons hides all six buttons and then shows at most one of them.
	/// </summary>
	public	UIToggle						m_toggleFavorite			= null;
	public	UIButton						m_buttonDownload			= null;
	public	UIButton						m_buttonPlayable			= null;
	public	UIButton						m_buttonUpdate				= null;
	/// <summary>
	/// The _2 button and label pair with eButtonType.NeedGoods_GP, and the _3 pair with
	/// NeedGoods_CP.
	/// </summary>
	public	UIButton						m_buttonNeedGoods_2			= null;
	public	UILabel							m_labelNeedGoods_2_Count	= null;
	public	UIButton						m_buttonNeedGoods_3			= null;
	public	UILabel							m_labelNeedGoods_3_Count	= null;
	public	UIButton						m_buttonRequiredLevel		= null;
	public	UILabel							m_labelRequiredLevel_Count	= null;

    /// <summary>
    /// When assigned, thumbnails of songs without a local file get this material with _EffectAmount
    /// 1; when it is null, the thumbnail material is left untouched.
    /// </summary>
    public  Material                        m_materialGrayScale         = null;

	/// <summary>
	/// Null until SetInfo runs, and most methods dereference it without checking. It is passed by
	/// ref to the popup manager, so that call may reassign this field.
	/// </summary>
	protected TsMusicItemData				   m_cMusicItemData				   = null;
		
	// bool
	private	bool							m_bEnabled						= false;
	/// <summary>
	/// Set when a thumbnail load is asked for while the object is inactive; OnEnable retries the
	/// load, and completion or OnDisable clears the flag.
	/// </summary>
	private	bool							m_bDelayedLoadTexture			= false;
	
	// Coroutine
	private Coroutine m_coLoadTexture = null;

	// Action
	private	System.Action					m_onSuccess_BuyAD				= null;

	// Use this for initialization
	void Start () 
	{
	}
	/// <summary>
	/// Restarts the fade every time the item is shown, then retries a thumbnail load that was
	/// deferred while the object was inactive.
	/// </summary>
	void OnEnable()
	{
		// Tween Alpha
		this.StartTweenAlphaMusicItem();
		
		// Texture
		if( m_bDelayedLoadTexture )
		{
			this.SetThumbnail( m_cMusicItemData );
		}
	}
	
	/// <summary>
	/// Undoes the fade, drops any deferred load and stops pending loads both on this behaviour and
	/// on SGT.Data.
	/// </summary>
	void OnDisable()
	{
		// Tween Alpha
		this.StopTweenAlphaMusicItem();

		// Stops coroutines started on this behaviour, such as TweenAlphaThumnail and
		// LoadAsyncTexture_Server; the SGT.Data loader is handled below.
		this.StopAllCoroutines();
		
		// Texture
		m_bDelayedLoadTexture = false;

		if( null != m_coLoadTexture )
		{
			// The stop is attempted only while the TsDataManagerSGT singleton exists.
			if( TsMonoSingleton<TsDataManagerSGT>.Exists )
			{
				SGT.Data.StopCoroutine( m_coLoadTexture );
			}
		}
	}
	
	void StartTweenAlphaMusicItem()
	{
		// The tween is started by name because StopCoroutine(string) only stops coroutines that
		// were started with the string overload.
		this.StopCoroutine( "TweenAlphaMusicItem" );

		m_widgetMusicItem.alpha = 0.01f;
		this.StartCoroutine( "TweenAlphaMusicItem" );
	}
	void StopTweenAlphaMusicItem()
	{
		this.StopCoroutine( "TweenAlphaMusicItem" );
		
		m_widgetMusicItem.alpha = 1f;
	}
	
	/// <summary>
	/// Each frame adds deltaTime*2 to alpha, which is about 0.033 at 60 fps, so the fade from 0.01
	/// reaches 1 in roughly 30 frames, about half a second.
	/// </summary>
	IEnumerator TweenAlphaMusicItem()
	{
		Debug.Assert( null != m_widgetMusicItem );
		
		m_widgetMusicItem.alpha = 0.01f;
		
		while( m_widgetMusicItem.alpha < 1.0f )
		{
			m_widgetMusicItem.alpha += Time.deltaTime*2f;
			
			yield return null;
		}
		
		// Pins alpha to exactly 1 after the last step overshoots it.
		m_widgetMusicItem.alpha = 1f;
	}

	/// <summary>
	/// Re-applies the stored type, then announces this music index to new-music listeners; it needs
	/// m_cMusicItemData to be set.
	/// </summary>
	public	void	Refresh()
	{
		this.SetType( m_cMusicItemData.m_eType );

		if( null != OnClickNewMusicEvent )
		{
			OnClickNewMusicEvent( m_cMusicItemData.m_iMusicIndex );
		}
	}
	public	void	SetInfo( TsMusicItemData _cMusicItemData )
	{
		// The pending loader is stopped before the null check, so SetInfo(null) cancels the load
		// but keeps the previous data and visuals.
		if( null != m_coLoadTexture )
		{
			if( TsMonoSingleton<TsDataManagerSGT>.Exists )
			{
				SGT.Data.StopCoroutine( m_coLoadTexture );
			}
		}

		if( null == _cMusicItemData )
		{
			return;
		}
		
		// Each new data assignment fades the item in again.
		this.StartTweenAlphaMusicItem();

		m_cMusicItemData = _cMusicItemData;
		
		// Type
		this.SetType( m_cMusicItemData.m_eType );
	}

	/// <summary>
	/// Only the Music case does any setup; the other three type handlers have empty bodies, so for
	/// them only the activation step has an effect.
	/// </summary>
	void	SetType( TsMusicItemData.eType _eType )
	{
		// All inactive.
		this.ActivateType( _eType );

		// Type
		switch( _eType )
		{
		case TsMusicItemData.eType.Music:
			this.SetTypeMusic();
			 break;
				
		case TsMusicItemData.eType.GoToStore:
			this.SetTypeGoToStore();
			break;
				
		case TsMusicItemData.eType.Login:
			this.SetTypeLogin();
			break;
						
		case TsMusicItemData.eType.Event_1:
			this.SetTypeEvent_1();
			break;
		}
	}
		
	void	ActivateType( TsMusicItemData.eType _eType )
	{
		TsUtil.Activate( m_goTypeMusic, false );

		TsUtil.Activate( m_goTypeGoToStore, false );
		TsUtil.Activate( m_goTypeLogin, false );
		TsUtil.Activate( m_goTypeEvent_1, false );

		switch( _eType )
		{
		case TsMusicItemData.eType.Music:
			TsUtil.Activate( m_goTypeMusic, true );
			break;
						
		case TsMusicItemData.eType.GoToStore:
			TsUtil.Activate( m_goTypeGoToStore, true );
			break;
						
		case TsMusicItemData.eType.Login:
			TsUtil.Activate( m_goTypeLogin, true );
			break;
						
		case TsMusicItemData.eType.Event_1:
			TsUtil.Activate( m_goTypeEvent_1, true );
			break;
		}
	}

	/// <summary>
	/// Builds the whole music view from m_cMusicItemData; the selected marker is first cleared and
	/// later set from m_bSelected.
	/// </summary>
	void	SetTypeMusic()
	{
		Debug.Assert( null != m_cMusicItemData );

		// Selected
		this.SetSelected( false );

		// Result, Buttons, Difficulty
		TsUtil.Activate( m_goResult, true );
		TsUtil.Activate( m_goButtons, true );
		// The difficulty object stays hidden in the music view.
		TsUtil.Activate( m_goDifficulty, false );

		this.SetTitle( m_cMusicItemData.m_strTitle );
		this.SetMusician( m_cMusicItemData.m_strMusician );
		
		this.SetButtons( m_cMusicItemData.m_eButtonType, m_cMusicItemData.m_fPrice );
		
		this.SetNew( m_cMusicItemData.m_bMySongNewStatus );
        this.SetFavorite(m_cMusicItemData.m_bFavorite);
        this.SetSelected(m_cMusicItemData.m_bSelected);

        this.SetExtra(m_cMusicItemData.bIsExtra);

        // A missing user row is handled by SetResult, which shows None grades.
        UserMusicTable _cTable = SGT.Table.GetTable<UserMusicTable>();
        UserMusicData cUserMusicData = _cTable.GetUserMusicData( m_cMusicItemData.m_iMusicIndex );
        this.SetResult( cUserMusicData );

        // Invoke
        this.CancelInvoke( "SetThumbnail" );
        this.Invoke( "SetThumbnail", 0.01f );
	}

	/// <summary>
	/// Runs the same steps as SetTypeMusic and is reached from OnRefreshBySelectMusic.
	/// </summary>
	void	RefreshTypeMusic()
	{
		Debug.Assert( null != m_cMusicItemData );
		
		// Selected
		this.SetSelected( false );
		
		// Result, Buttons, Difficulty
		TsUtil.Activate( m_goResult, true );
		TsUtil.Activate( m_goButtons, true );
		TsUtil.Activate( m_goDifficulty, false );
		
		this.SetTitle( m_cMusicItemData.m_strTitle );
		this.SetMusician( m_cMusicItemData.m_strMusician );
		
		this.SetButtons( m_cMusicItemData.m_eButtonType, m_cMusicItemData.m_fPrice );
		
		this.SetNew( m_cMusicItemData.m_bMySongNewStatus );
		this.SetFavorite( m_cMusicItemData.m_bFavorite );
		this.SetSelected( m_cMusicItemData.m_bSelected );
		
		this.SetExtra( m_cMusicItemData.bIsExtra );
		
		UserMusicTable _cTable = SGT.Table.GetTable<UserMusicTable>();
		UserMusicData cUserMusicData = _cTable.GetUserMusicData( m_cMusicItemData.m_iMusicIndex );
		this.SetResult( cUserMusicData );
		
		// Invoke
		this.CancelInvoke( "SetThumbnail" );
		this.Invoke( "SetThumbnail", 0.01f );
	}

	void	SetTypeGoToStore()
	{
	}
	
	void	SetTypeLogin()
	{
	}
	
	void	SetTypeEvent_1()
	{
	}

	/// <summary>
	/// This parameterless overload exists so that Invoke("SetThumbnail") can reach it by name,
	/// since Invoke needs a method without parameters.
	/// </summary>
	void	SetThumbnail()
	{
		this.SetThumbnail( m_cMusicItemData );
	}
	/// <summary>
	/// The name check and the asset paths read m_cMusicItemData, while the load-type choice reads
	/// the argument; every caller passes that same field.
	/// </summary>
	void	SetThumbnail( TsMusicItemData _cMusicItemData )
	{
		Debug.Assert( null != m_textureThumbnail );

		if( null != m_coLoadTexture )
		{
			if( TsMonoSingleton<TsDataManagerSGT>.Exists )
			{
				SGT.Data.StopCoroutine( m_coLoadTexture );
			}
		}
		
		// Title NULL
		if( string.IsNullOrEmpty(  m_cMusicItemData.m_strMusicName ) ) 
		{
			return;
		}
		
		// Alpha
		this.StopCoroutine( "LoadAsyncTexture_Server" );
		this.StopCoroutine( "TweenAlphaThumnail" );
		m_textureThumbnail.alpha = 0.01f;

		// StartCoroutine fails on an inactive GameObject, so the load is deferred: OnEnable
		// retries it through the flag, and another try is scheduled after 0.1 s.
		if( false == this.gameObject.activeInHierarchy )
		{
			m_bDelayedLoadTexture = true;
			
			this.CancelInvoke( "SetThumbnail" );
			this.Invoke( "SetThumbnail", 0.1f );
			
			return;
		}
		
		// eMusicLoadType
		if( eMusicLoadType.StreamingAssets == _cMusicItemData.m_eMusicLoadType )
		{
			this.LoadAsyncTexture_StreamingAssetsAssetBundle();
		}
		else
		{
			switch( SGT.Global.ResourceLoadType )
			{
			case eResourceLoadType.Local_Resource:
				this.LoadAsyncTexture_StreamingAssetsAssetBundle();
					
				break;
					
			case eResourceLoadType.Local_AssetBundle:
			case eResourceLoadType.Server_AssetBundle:
				//Global,UseOfflineMode
				if( SGT.Global.UseOfflineMode == false )
				{
					//	서버연동 "Off", "On&로컬파일없음"
					if( m_cMusicItemData.m_bHasMusicFile == true )
					{
						//	서버연동 "On&로컬파일있음" -> LocalAssetFile
						this.LoadAsyncTexture_LocalAssetBundle();
					}
					else
					{
						//	서버연동 "On&로컬파일없음" -> Server, 완료 후 캐시에 저장
						this.StartCoroutine( "LoadAsyncTexture_Server", _cMusicItemData );
					}
				}
				else
				{
					//	서버연동 "Off"
					//		로컬에 파일이 있거나 없거나 간에
					//		StreamingAssetAssetFile이 아니고, Resourse가 아니기 때문에 LocalAssetBundle과 동일한 방식으로 로드한다.
					this.LoadAsyncTexture_LocalAssetBundle();
				}
				break;
			}
		}
	}
	
	/// <summary>
	/// Waits for the asset bundle manager's server setup before requesting. Because this runs on
	/// this behaviour, OnDisable can stop it before the request is made; after that, the request
	/// handle is kept in m_coLoadTexture.
	/// </summary>
	IEnumerator LoadAsyncTexture_Server( TsMusicItemData _cMusicItemData )
	{
		yield return this.StartCoroutine( TsMonoSingleton<TsAssetBundleManagerSGT>.Instance.Initialize_Server() );
		
		// Asset and bundle names are both derived from the music bundle type, the WideImage asset
		// type and the item's music name.
		string strAssetName = TsPath.GetAssetName( eAssetBundleType.music, TsMusicAssetType.WideImage, m_cMusicItemData.m_strMusicName );
		string strBundleName = TsPath.GetBundleName( eAssetBundleType.music, TsMusicAssetType.WideImage, m_cMusicItemData.m_strMusicName );
		m_coLoadTexture = SGT.Data.LoadAsync_ForceServerAssetBundleCoroutine< Texture >( strBundleName, strAssetName, OnCompleteThumbnail );
	}
	
	// Local
	void	LoadAsyncTexture_StreamingAssetsAssetBundle()
	{
		string strAssetName = TsPath.GetAssetName( eAssetBundleType.music, TsMusicAssetType.WideImage, m_cMusicItemData.m_strMusicName );
		string strBundleName = TsPath.GetBundleName( eAssetBundleType.music, TsMusicAssetType.WideImage, m_cMusicItemData.m_strMusicName );
		m_coLoadTexture = SGT.Data.LoadAsync_AssetBundleByStreamingAssetsCoroutine< Texture >( strBundleName, strAssetName, OnCompleteThumbnail );
	}
	
	void	LoadAsyncTexture_LocalAssetBundle()
	{
		string strAssetName = TsPath.GetAssetName( eAssetBundleType.music, TsMusicAssetType.WideImage, m_cMusicItemData.m_strMusicName );
		string strBundleName = TsPath.GetBundleName( eAssetBundleType.music, TsMusicAssetType.WideImage, m_cMusicItemData.m_strMusicName );
		m_coLoadTexture = SGT.Data.LoadAsync_ForceLocalAssetBundleCoroutine< Texture >( strBundleName, strAssetName, OnCompleteThumbnail );
	}
	
	/// <summary>
	/// Called by the loader with the loaded texture. It clears the handle first so that later stop
	/// calls skip it; with no thumbnail widget it returns and leaves the deferred flag as it was.
	/// </summary>
	void	OnCompleteThumbnail( Texture _cTexture )
	{
		// Invoke
		if( null != m_coLoadTexture )
		{
			m_coLoadTexture = null;
		}
		if( null == m_textureThumbnail )
		{
			return;
		}

		m_textureThumbnail.mainTexture = _cTexture;
		m_bDelayedLoadTexture = false;

        // A song without a local file is shown grayscale at full effect, while a downloaded song
        // goes back to the default material.
        if (m_materialGrayScale != null)
        {
            // Local/Download
            if (false == m_cMusicItemData.m_bHasMusicFile)
            {
                if (null != m_materialGrayScale)
                {
                    m_textureThumbnail.material = m_materialGrayScale;
                    m_textureThumbnail.material.SetFloat("_EffectAmount", 1f);
                }
                else
                {
                    m_textureThumbnail.material = null;
                }
            }
            else
            {
                m_textureThumbnail.material = null;
            }
        }

		// Tween Alpha
		if( this.gameObject.activeInHierarchy )
		{
			this.StopCoroutine( "TweenAlphaThumnail" );
			this.StartCoroutine( "TweenAlphaThumnail" );
		}
		
		// Leaves the thumbnail fully opaque whenever no fade could start.
		m_textureThumbnail.alpha = 1f;
	}
	
	/// <summary>
	/// Same rate as the item fade: deltaTime*2 per frame from 0.01, finished by pinning alpha to 1.
	/// </summary>
	IEnumerator TweenAlphaThumnail()
	{
		Debug.Assert( null != m_textureThumbnail );
		
		m_textureThumbnail.alpha = 0.01f;
		
		while( m_textureThumbnail.alpha < 1.0f )
		{
			m_textureThumbnail.alpha += Time.deltaTime*2f;
			
			yield return null;
		}
		
		m_textureThumbnail.alpha = 1f;
	}
		
	/// <summary>
	/// Uses the label's markup codes: with no local file, "Song" becomes "[b][808080ff]Song[-][/b]"
	/// in gray, otherwise it is white; [-] ends the color. It reads m_cMusicItemData, so data must
	/// already be set.
	/// </summary>
	void	SetTitle( string _strTitle )
	{
		Debug.Assert( null != m_labelTitle );
		
        string strLabelTitle = string.Empty;
        if (m_cMusicItemData.m_bHasMusicFile)
        {
            strLabelTitle = string.Format("[b][ffffffff]{0}[-][/b]", _strTitle);
        }
        else
        {
            strLabelTitle = string.Format("[b][808080ff]{0}[-][/b]", _strTitle);
        }

		m_labelTitle.text = strLabelTitle;
	}
	
	void	SetMusician( string _strMusician )
	{
		Debug.Assert( null != m_labelMusicion );
		
		m_labelMusicion.text = string.Format( "[b]{0}[/b]", _strMusician );
	}
	
	/// <summary>
	/// Writes the bare integer, so 7 becomes "7".
	/// </summary>
	void	SetMusicLevel( int _iMusicLevel )
	{
		Debug.Assert( null != m_labelDifficulty );
		
		m_labelDifficulty.text = string.Format( "{0}", _iMusicLevel );
	}

	void	SetExtra( bool _bIsExtra )
	{
		Debug.Assert( null != m_goExtra );
		
		TsUtil.Activate( m_goExtra, _bIsExtra );
	}

	/// <summary>
	/// A null row resets all four slots to None for both grade and combo.
	/// </summary>
	void	SetResult( UserMusicData _cUserMusicData )
	{
		Debug.Assert( null != m_cTsUIMusicItemResultController_Basic );
		Debug.Assert( null != m_cTsUIMusicItemResultController_Pro );
		Debug.Assert( null != m_cTsUIMusicItemResultController_Legend );
		Debug.Assert( null != m_cTsUIMusicItemResultController_Extra );

        if (null != _cUserMusicData)
        {
            m_cTsUIMusicItemResultController_Basic.SetResult(_cUserMusicData.eMusicCompleteGrade_1, _cUserMusicData.eMusicComboGrade_1);
            m_cTsUIMusicItemResultController_Pro.SetResult(_cUserMusicData.eMusicCompleteGrade_2, _cUserMusicData.eMusicComboGrade_2);
            m_cTsUIMusicItemResultController_Legend.SetResult(_cUserMusicData.eMusicCompleteGrade_3, _cUserMusicData.eMusicComboGrade_3);
            m_cTsUIMusicItemResultController_Extra.SetResult(_cUserMusicData.eMusicCompleteGrade_4, _cUserMusicData.eMusicComboGrade_4);
        }
        else
        {
            m_cTsUIMusicItemResultController_Basic.SetResult(eGrade.None, eComboGrade.None);
            m_cTsUIMusicItemResultController_Pro.SetResult(eGrade.None, eComboGrade.None);
            m_cTsUIMusicItemResultController_Legend.SetResult(eGrade.None, eComboGrade.None);
            m_cTsUIMusicItemResultController_Extra.SetResult(eGrade.None, eComboGrade.None);
        }
	}
	
	void	SetNew( bool _bNewStatus )
	{
		TsUtil.Activate( m_goNew, _bNewStatus );
	}
	
	void	SetFavorite( bool _bActive )
	{
		Debug.Assert( null != m_toggleFavorite );
		
		m_toggleFavorite.value = _bActive;
	}
	
	/// <summary>
	/// Virtual, so subclasses can change the button choice. For Playable, the Default buy type
	/// always shows Play; otherwise the load type decides: Default shows Play, Download shows
	/// Download without a local file, Update if an update is needed, and Play if not, and any other
	/// load type shows Play. Button types outside the four cases leave every button hidden.
	/// </summary>
	protected virtual void	SetButtons( TsMusicItemData.eButtonType _eButtonType, float _fRequiredCount )
	{
		Debug.Assert( null != m_buttonPlayable );
		Debug.Assert( null != m_buttonUpdate );
		Debug.Assert( null != m_buttonDownload );
		Debug.Assert( null != m_buttonNeedGoods_2 );
		Debug.Assert( null != m_buttonNeedGoods_3 );
		Debug.Assert( null != m_buttonRequiredLevel );
		
		Debug.Assert( null != m_labelNeedGoods_2_Count );
		Debug.Assert( null != m_labelNeedGoods_3_Count );
		Debug.Assert( null != m_labelRequiredLevel_Count );
		
		TsUtil.Activate( m_buttonPlayable.gameObject, false );
		TsUtil.Activate( m_buttonUpdate.gameObject, false );
		TsUtil.Activate( m_buttonDownload.gameObject, false );
		TsUtil.Activate( m_buttonNeedGoods_2.gameObject, false );
		TsUtil.Activate( m_buttonNeedGoods_3.gameObject, false );
		TsUtil.Activate( m_buttonRequiredLevel.gameObject, false );
		
		switch( _eButtonType )
		{
		case TsMusicItemData.eButtonType.Playable:
			{
                // 구매타입 체크
                eGoodsBuyType cGoodsBuyType = m_cMusicItemData.m_eGoodsBuyType;
                switch (cGoodsBuyType)
                {
                    case eGoodsBuyType.Default:
                        // 구매타입 [COIN | FREE]
                        TsUtil.Activate(m_buttonPlayable.gameObject, true);
                        break;

                    default:
                        // m_eMusicLoadType
                        switch (m_cMusicItemData.m_eMusicLoadType)
                        {
                            case eMusicLoadType.Default:
                                // Inner
                                {
                                    TsUtil.Activate(m_buttonPlayable.gameObject, true);
                                }
                                break;

                            case eMusicLoadType.Download:
                                if (m_cMusicItemData.m_bHasMusicFile)
                                {
                                    if (m_cMusicItemData.m_bNeedUpdate == false)
                                    {
                                        // 재생가능
                                        TsUtil.Activate(m_buttonPlayable.gameObject, true);
                                    }
                                    else
                                    {
                                        // 업데이트가 필요함.
                                        TsUtil.Activate(m_buttonUpdate.gameObject, true);
                                    }
                                }
                                else
                                {
                                    // 다운로드 필요함.
                                    TsUtil.Activate(m_buttonDownload.gameObject, true);
                                }
                                break;

                            default:
                                TsUtil.Activate(m_buttonPlayable.gameObject, true);
                                break;
                        }
                        break;
                }
			}
			break;
				
		case TsMusicItemData.eButtonType.NeedGoods_GP:
			TsUtil.Activate( m_buttonNeedGoods_2.gameObject, true );
			// The float prints in its default format, so 150 gives "x150" and 2.5 gives "x2.5".
			m_labelNeedGoods_2_Count.text = string.Format( "x{0}", _fRequiredCount );
			break;
				
		case TsMusicItemData.eButtonType.NeedGoods_CP:
			TsUtil.Activate( m_buttonNeedGoods_3.gameObject, true );
			m_labelNeedGoods_3_Count.text = string.Format( "x{0}", _fRequiredCount );
			break;
				
		case TsMusicItemData.eButtonType.RequiredLevel:
			TsUtil.Activate( m_buttonRequiredLevel.gameObject, true );
			// For example, 10 gives "Level 10 required".
			m_labelRequiredLevel_Count.text = string.Format( "Level {0} required", _fRequiredCount );
			break;
		}
	}
	
	void	SetSelected( bool _bActive )
	{
		TsUtil.Activate( m_goSelected, _bActive );
	}
	
	/// <summary>
	/// OK callback of the SelectMusic popup; it has no body.
	/// </summary>
	void OnEventPlayMusic()
	{
	}
	
	/// <summary>
	/// Clears the new flag only once. It persists the cleared flag to MusicTable and raises the
	/// event only when the flag was set, so later plays do not raise it again.
	/// </summary>
	void CheckAndInActiveNewStatus()
	{
		if( null == m_cMusicItemData )
		{
			return;
		}

        if ( m_cMusicItemData.m_bMySongNewStatus == true)
        {
            m_cMusicItemData.m_bMySongNewStatus = false;
            this.SetNew(m_cMusicItemData.m_bMySongNewStatus);

            MusicTable _cMusicTable = SGT.Table.GetTable<MusicTable>();
            _cMusicTable.ActivateMySongNewStatus(m_cMusicItemData.m_iMusicIndex, m_cMusicItemData.m_bMySongNewStatus);

			// Refresh MyIndex Column
			if( null != OnClickNewMusicEvent )
			{
                OnClickNewMusicEvent.Invoke( m_cMusicItemData.m_iMusicIndex );
			}
        
        }
	}

	void	OnEventGoToStore()
	{
		SGT.UIOutGame.TryOpenStore( TsUIOutGameStoreManager2.eMenu.Home );
	}

	/// <summary>
	/// The global is cleared first, so a missing table or row leaves it null and not holding an
	/// earlier user's data.
	/// </summary>
	void CheckMyUserInfoData()
	{
		SGT.Global.MyUserInfoData = null;
		
		UserInfoTable _cUserInfoTable = SGT.Table.GetTable< UserInfoTable >();
		if( null == _cUserInfoTable )
		{
			return;
		}
		
		UserInfoData _cUserInfoData = _cUserInfoTable.GetUserInfoData();
		if( null == _cUserInfoData )
		{
			return;
		}
		
		SGT.Global.MyUserInfoData = _cUserInfoData;
	}
	
	/// <summary>
	/// The argument is not used; it plays the current item through OnUIEventPlay, which includes
	/// its double-click guard.
	/// </summary>
	public	void	OpenSelectMusicFromStore( TsMusicItemData _cMusicItemData )
	{
        this.OnUIEventPlay();
	}

    /// <summary>
    /// Stores the continuation and shows the waiting overlay before a single, Limit-type music
    /// purchase is requested; one of the two callbacks later hides the overlay.
    /// </summary>
    void ReqRegMusic_BuyAD(int _iMusicIndex, System.Action _onSuccess)
    {
        m_onSuccess_BuyAD = _onSuccess;

        SGT.UIMain.ActivateWaiting(true);
        SGT.API.ReqBuyMusic(eBuyType.Single, _iMusicIndex, ePurchaseType.Limit, OnRecv_BuyAD, OnError_BuyAD, false);
    }
    /// <summary>
    /// Hides the overlay, records the purchased songs, and then runs the stored continuation once.
    /// </summary>
    void OnRecv_BuyAD(user.buyMusicReturn data)
    {
        // Waring.
        SGT.UIMain.ActivateWaiting(false);

        OnAddUserMusic_AD(data);

        if (null != m_onSuccess_BuyAD)
        {
            m_onSuccess_BuyAD();
            m_onSuccess_BuyAD = null;
        }
    }
    /// <summary>
    /// Hides the overlay and passes the error to the common handler; the stored continuation is not
    /// run.
    /// </summary>
    void OnError_BuyAD(common.errorRetCode _errorRetCode, bool _bUseOpenPopup)
    {
        // Waring.
        SGT.UIMain.ActivateWaiting(false);

        SGT.UIMain.OnErrorCommon(_errorRetCode, _bUseOpenPopup);
    }
    /// <summary>
    /// Returns quietly when the payload has no music data; otherwise each returned entry is marked
    /// through its Music_idx value, and the dictionary key is not used.
    /// </summary>
    void OnAddUserMusic_AD(user.buyMusicReturn _buyMusicReturn)
    {
        // Top.Data(Music)
        if (null == _buyMusicReturn.Data || null == _buyMusicReturn.Data.Music)
        {
            return;
        }

        // UserMusic(Table)
        UserMusicTable _cUserMusicTable = SGT.Table.GetTable<UserMusicTable>();

        foreach (System.Collections.Generic.KeyValuePair<int, user.musicData> buyFavorite in _buyMusicReturn.Data.Music)
        {
            _cUserMusicTable.BuyMusicForAD(buyFavorite.Value.Music_idx);
        }
    }



    /// <summary>
    /// For another song's index it only re-syncs this item's selected marker; for its own index it
    /// rebuilds the music view.
    /// </summary>
    void OnRefreshBySelectMusic(int _iMusicIndex)
    {
		if( null == m_cMusicItemData )
		{
			return;
		}

		if( _iMusicIndex != m_cMusicItemData.m_iMusicIndex )
        {
            SetSelected(m_cMusicItemData.m_bSelected);
            return;
        }

		if( m_cMusicItemData.m_eType == TsMusicItemData.eType.Music )
		{
			RefreshTypeMusic();
		}
	}
    /// <summary>
    /// Same index filter as OnRefreshBySelectMusic, but its own index goes through SetTypeMusic.
    /// </summary>
    void OnResetBySelectMusic(int _iMusicIndex)
    {
		if( null == m_cMusicItemData )
		{
			return;
		}

		if( _iMusicIndex != m_cMusicItemData.m_iMusicIndex )
        {
            SetSelected(m_cMusicItemData.m_bSelected);
            return;
        }

		if( m_cMusicItemData.m_eType == TsMusicItemData.eType.Music )
		{
			SetTypeMusic();
		}
	}
		
	// OnClick_Favorite
	void OnEventClickFavorite( bool _bActive )
	{
        int iMusicIndex = m_cMusicItemData.m_iMusicIndex;
        m_cMusicItemData.m_bFavorite = _bActive;

        UserMusicTable _cUserMusicTable = SGT.Table.GetTable<UserMusicTable>();
        if( null != _cUserMusicTable )
        {
            if( _cUserMusicTable.ContainsKey( m_cMusicItemData.m_iMusicIndex ) == true )
            {
                OnEventFavorite();
            }
            else
            {
                if( TsUtil.GetInternetReachability() == NetworkReachability.NotReachable )
                {
                    SGT.UIMain.OpenPopup( eSystemStringType.Network_Check_Network_Common, OnEvent_Close );
                }
                else
                {
                    this.ReqRegMusic_BuyAD( m_cMusicItemData.m_iMusicIndex, OnEventFavorite );
                }
            }
        }
	}
	
    /// <summary>
    /// Reads the index and flag at call time, so on the purchase path it commits the value held
    /// when the purchase finishes. Both tables are updated before listeners are told, then the
    /// favorite renewal key is saved and the upload is triggered.
    /// </summary>
    void OnEventFavorite()
    {
        int iMusicIndex = m_cMusicItemData.m_iMusicIndex;
        bool bFavotite = m_cMusicItemData.m_bFavorite;

        // UserMusic
        UserMusicTable _cUserMusicTable = SGT.Table.GetTable<UserMusicTable>();
        if (null != _cUserMusicTable)
        {
            _cUserMusicTable.UpdateFavorite(iMusicIndex, bFavotite);
        }

        // FavoriteData
        FavoriteDataTable _cFavoriteDataTable = SGT.Table.GetTable<FavoriteDataTable>();
        if (null != _cFavoriteDataTable)
        {
            _cFavoriteDataTable.UpdateFavorite(iMusicIndex, bFavotite);
        }


        // Event
        if (OnClickFavoriteEvent != null)
        {
            OnClickFavoriteEvent.Invoke(iMusicIndex, bFavotite);
        }

        // Save.
        SGT.Data.Save_Renewal(TsDataManagerSGT.eKey.Key_Renewal_Favorite, true);

        SGT.Data.UploadInfoIfHasRenewal();
    }
		
	// OnClick_Download
	void OnEventDownload()
	{
		if( TsUtil.GetInternetReachability() == NetworkReachability.NotReachable )
		{
            SGT.UIMain.OpenPopup( eSystemStringType.Network_Check_Network_Common, OnEvent_Close );
		}
		else
		{
			UserMusicTable _cUserMusicTable = SGT.Table.GetTable<UserMusicTable>();
			if( null != _cUserMusicTable)
			{
				if( _cUserMusicTable.ContainsKey( m_cMusicItemData.m_iMusicIndex ) == true )
				{
					this.OnEventDownload(	OnComplete_Download,
					                     	OnCancel_Download );
				}
				else
				{
					this.ReqRegMusic_BuyAD( m_cMusicItemData.m_iMusicIndex, OnEventDownload );
                }
		    }
		}
	}

    /// <summary>
    /// Skips the ownership check and always requests the ad purchase before downloading.
    /// </summary>
    void OnEventBuyADAndDownload()
    {
        if (TsUtil.GetInternetReachability() == NetworkReachability.NotReachable)
        {
            SGT.UIMain.OpenPopup(eSystemStringType.Network_Check_Network_Common, OnEvent_Close);
        }
        else
        {
            this.ReqRegMusic_BuyAD( m_cMusicItemData.m_iMusicIndex, OnEventDownload );
        }
    }

	// OnClick_Update
	void OnEventUpdate()
	{
		if( TsUtil.GetInternetReachability() == NetworkReachability.NotReachable )
		{
            SGT.UIMain.OpenPopup( eSystemStringType.Network_Check_Network_Common, OnEvent_Close );
		}
		else
		{
			this.OnEventDownload(	OnComplete_Download,
			                     	OnCancel_Download );
				
		}
	}

	void OnEvent_Close()
	{
	}
		
	/// <summary>
	/// Opens the StoreMusic_Download popup for this item with the given OK and cancel callbacks.
	/// </summary>
	void OnEventDownload( System.Action _onOK, System.Action _onCancel )
	{
		SGT.UIOutGame.OpenPopup( TsUIOutGamePopupManager.eOutGamePopup.StoreMusic_Download, ref m_cMusicItemData, _onOK, _onCancel, null );

    }

	/// <summary>
	/// The flags are updated before Refresh, so SetButtons sees the local file and shows Play or
	/// Update, and SetTitle turns white.
	/// </summary>
	void OnComplete_Download()
	{
		if( null == m_cMusicItemData )
		{
			return;
		}

        // 로컬 에셋번들 캐시
        TsUtil.UnloadLocalAssetBundle( ref m_cMusicItemData );

        // Music( m_sMusicInfos )
        MusicTable _cMusicTable = SGT.Table.GetTable< MusicTable >();
        _cMusicTable.ActivateMySongNewStatus( m_cMusicItemData.m_iMusicIndex, true );
		m_cMusicItemData.m_bMySongNewStatus = true;
        
        // UserMusic( m_sUserMusicInfos )
		UserMusicTable _cUserMusicTable = SGT.Table.GetTable< UserMusicTable >();
		_cUserMusicTable.RemarkDownloadIndex( m_cMusicItemData.m_iMusicIndex );
        
		// Local
		m_cMusicItemData.m_bHasMusicFile = true;
		// Server
		m_cMusicItemData.CheckNeedUpdate();
        
		// GLOBAL.
		SGT.Global.MusicItemData = m_cMusicItemData;
		
		// Refresh
		this.Refresh();
    }
    void OnCancel_Download()
    {
    }

    /// <summary>
    /// The double-click guard is global, so it blocks clicks across all items. The item is
    /// published before the popup opens, the new flag is cleared afterwards, and play listeners are
    /// told last.
    /// </summary>
    public	void	OnUIEventPlay()
	{
        Debug.Log("OnUIEventPlay()");

		if( SGT.Global.bPreventDoubleClick )
		{
			return;
		}
		SGT.Global.PreventDoubleClick();
		
		SGT.Global.MusicItemData = m_cMusicItemData;
		
		CheckMyUserInfoData();
		SGT.UIOutGame.OpenPopup( TsUIOutGamePopupManager.eOutGamePopup.SelectMusic, ref m_cMusicItemData, OnEventPlayMusic, null, null );

		// NewMusic
		this.CheckAndInActiveNewStatus();

		// Event
		if( null != OnClickPlayMusicEvent )
		{
			OnClickPlayMusicEvent.Invoke();
		}
	}

	/// <summary>
	/// After the shared double-click guard, this goes to the parameterless OnEventDownload.
	/// </summary>
	public void OnUIEventDownload()
	{
		if( SGT.Global.bPreventDoubleClick )
		{
			return;
		}
		SGT.Global.PreventDoubleClick();
		
		this.OnEventDownload();
	}
	
	/// <summary>
	/// Also goes to the parameterless OnEventDownload after the same guard.
	/// </summary>
	public void OnUIEventUpdate()
	{
		if( SGT.Global.bPreventDoubleClick )
		{
			return;
		}
		SGT.Global.PreventDoubleClick();
		
		this.OnEventDownload();
	}
	
	public void OnUIEventGoToStore()
	{
		Debug.Log( "OnUIEventGoToStore()" );
		
		this.OnEventGoToStore();
	}

	public void	OnUIEventClickFavorite( bool _bActive )
	{
		Debug.Log( "OnUIEventClickFavorite()" + _bActive );
		
		this.OnEventClickFavorite( _bActive );
	}
	
	/// <summary>
	/// Only logs; no further action is taken.
	/// </summary>
	public void	OnUIEventReceive()
	{
		Debug.Log( "OnUIEventReceive()" );
	}

	public void OnUIEventLogin()
	{
		Debug.Log( "OnUIEventLogin()" );
	}
}
