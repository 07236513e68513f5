/*
 * Drives one avatar slot in a list: it shows the avatar's texture and at most one action button,
 * and sends select and buy requests for that avatar. SetInfo stores the item data, starts an
 * asynchronous texture load and picks the button. The load reports back through OnCompleteAvatar,
 * which falls back to avatar 0 from Resources on failure. UI events open confirmation popups whose
 * callbacks issue ReqUpdateAvatar or ReqBuyAvatar, and the server replies switch off the waiting
 * indicator and raise static events carrying the avatar index. Every request path reads
 * m_cTsAvatarItemData, so requests do nothing until SetInfo has stored data.
 */
using UnityEngine;

public class TsUIAvatarItemController : MonoBehaviour
{
    public delegate void OnSelectAvatarDelegate( int _iAvatarIndex );
    public delegate void OnCompleteBuyAvatarDelegate( int _iAvatarIndex );
    /// <summary>
    /// Static, so every subscriber hears every controller's selection or purchase; listeners
    /// receive only the avatar index.
    /// </summary>
    public static event OnSelectAvatarDelegate OnSelectAvatarEvent = null;
    public static event OnCompleteBuyAvatarDelegate OnCompleteBuyAvatarEvent = null;

	public UITexture		m_textureAvatar							= null;
	public GameObject		m_goButton_Select						= null;
	public GameObject		m_goButton_Selected						= null;
	public GameObject		m_goButton_SelectBuyFree				= null;
	public GameObject		m_goButton_SelectBuyGP					= null;
	public UILabel			m_labelBuyGP_Price						= null;
	public GameObject		m_goButton_SelectBuyCP					= null;
	public UILabel			m_labelBuyCP_Price						= null;
	public GameObject		m_goButton_SelectBuyIAP					= null;
	public GameObject		m_goButton_SelectBuyPackage				= null;
	public GameObject		m_goButton_SelectNotForSale				= null;

	private TsAvatarItemData	m_cTsAvatarItemData					= null;
	/// <summary>
	/// OnEnable reloads the texture only while this is true, and a successful load clears it.
	/// </summary>
	private bool			m_bDelayedLoadTexture					= false;
	/// <summary>
	/// Tracks whether the pending load is the avatar 0 fallback, so a failing fallback is not
	/// retried endlessly.
	/// </summary>
	private bool			m_bLoadingDefaultAvatar					= false;

    private void Start()
	{
	}

	void OnEnable()
	{
		if ( true == m_bDelayedLoadTexture )
		{
			SetAvatar( ref m_cTsAvatarItemData );
		}
	}

	private void OnDisable()
	{
	}

	public void SetInfo( TsAvatarItemData _cTsAvatarItemData )
	{
		// Null input is ignored and leaves the previous data and display in place.
		if ( null == _cTsAvatarItemData )
		{
			return;
		}

		m_cTsAvatarItemData = _cTsAvatarItemData;
		SetAvatar( ref m_cTsAvatarItemData );
		SetButton( ref m_cTsAvatarItemData );
	}

	private void SetAvatar( ref TsAvatarItemData _cTsAvatarItemData )
	{
		Debug.Assert( null != m_textureAvatar );

		// The texture stays hidden until OnCompleteAvatar receives a texture, so a failed or
		// skipped load leaves the slot blank; a downloadType other than the two cases loads
		// nothing.
		TsUtil.Activate( m_textureAvatar.gameObject, false );
		switch ( _cTsAvatarItemData.downloadType )
		{
			case eDownloadType.Default:
			{
                LoadAsyncTexture_Resource( _cTsAvatarItemData.iIndex );
            }
			break;

			case eDownloadType.Download:
			{
				LoadAsyncTexture_LocalAssetBundle( _cTsAvatarItemData.iIndex );
			}
			break;
		}
	}

	private void LoadAsyncTexture_LocalAssetBundle( ref TsAvatarItemData _cTsAvatarItemData )
	{
		string strAssetName		= _cTsAvatarItemData.strResourceName;
		string strPath			= _cTsAvatarItemData.GetAvatarPath();

		SGT.Data.LoadAsync_ForceLocalAssetBundle<Texture>( strPath, strAssetName, OnCompleteAvatar, 0 );
	}

	private void LoadAsyncTexture_Resource( int _iAvatarIndex )
	{
		string strAssetName = TsPath.GetPathOfAvatarResourceName(_iAvatarIndex);
        SGT.Data.LoadAsync_ForceResources<Texture>(strAssetName, OnCompleteAvatar);
	}

	private void LoadAsyncTexture_LocalAssetBundle( int _iAvatarIndex )
	{
		// Without the avatar table no name can be resolved, so the method returns and the texture
		// remains hidden.
		AvatarListTable cAvatarListTable = SGT.Table.GetTable< AvatarListTable >();
		if ( null == cAvatarListTable )
		{
			return;
		}

		// The asset name is derived from the table's resource name for this index, and the bundle
		// name from that asset name.
		string strAssetName		= TsPath.GetAssetName( eAssetBundleType.avatar, TsMusicAssetType.None, cAvatarListTable.GetAvatarResourceName( _iAvatarIndex ) );
		string strPath			= TsPath.GetBundleName( eAssetBundleType.avatar, TsMusicAssetType.None, strAssetName );

		SGT.Data.LoadAsync_ForceLocalAssetBundle<Texture>( strPath, strAssetName, OnCompleteAvatar, 0 );
	}

    private void OnCompleteAvatar(Texture _cTexture)
    {
		if ( null == m_textureAvatar )
		{
			return;
		}

		if ( null == _cTexture )
		{
			// Avatar 0 is tried once; if it fails too, no further load is issued.
			m_bLoadingDefaultAvatar = !m_bLoadingDefaultAvatar;
			// Trace: the first failure flips false to true and loads avatar 0; if that load also
			// fails, the flag flips back to false and nothing more is loaded.
			if (m_bLoadingDefaultAvatar)
				LoadAsyncTexture_Resource( 0 );
			return;
		}

		m_textureAvatar.mainTexture = _cTexture;
		// Resetting the flag here lets a later failure start the fallback again.
		m_bLoadingDefaultAvatar = false;
		TsUtil.Activate( m_textureAvatar.gameObject, true );
		m_bDelayedLoadTexture		= false;
	}

	private void SetButton( ref TsAvatarItemData _cTsAvatarItemData )
	{
		Debug.Assert( null != m_goButton_Select );
		Debug.Assert( null != m_goButton_Selected );
		Debug.Assert( null != m_goButton_SelectBuyFree );
		Debug.Assert( null != m_goButton_SelectBuyGP );
		Debug.Assert( null != m_labelBuyGP_Price );
		Debug.Assert( null != m_goButton_SelectBuyCP );
		Debug.Assert( null != m_labelBuyCP_Price );
		Debug.Assert( null != m_goButton_SelectBuyIAP );
		Debug.Assert( null != m_goButton_SelectBuyPackage );
		Debug.Assert( null != m_goButton_SelectNotForSale );

		// base
		TsUtil.Activate( m_goButton_Select,				false );
		TsUtil.Activate( m_goButton_Selected,			false );
		TsUtil.Activate( m_goButton_SelectBuyFree,		false );
		TsUtil.Activate( m_goButton_SelectBuyGP,		false );
		TsUtil.Activate( m_goButton_SelectBuyCP,		false );
		TsUtil.Activate( m_goButton_SelectBuyIAP,		false );
		TsUtil.Activate( m_goButton_SelectBuyPackage,	false );
		TsUtil.Activate( m_goButton_SelectNotForSale,	false );

		// All buttons were hidden first, so exactly one is shown for a retained avatar, and at
		// most one for a purchase type, none when the type has no case.
		if ( true == _cTsAvatarItemData.bRetainAvatar )
		{
			CheckButtonWithRetainAvatar( ref _cTsAvatarItemData );
		}
		else
		{
			CheckButtonWithBuyType( ref _cTsAvatarItemData );
		}
	}

	private void CheckButtonWithRetainAvatar( ref TsAvatarItemData _cTsAvatarItemData )
	{
		if ( true == _cTsAvatarItemData.bSelectedAvatar )
		{
			TsUtil.Activate( m_goButton_Selected, true );
		}
		else
		{
			TsUtil.Activate( m_goButton_Select, true );
		}
	}

	private void CheckButtonWithBuyType( ref TsAvatarItemData _cTsAvatarItemData )
	{
		switch ( _cTsAvatarItemData.avatarPurchaseType )
		{
			case eAvatarPurchaseType.Free:
			{
				TsUtil.Activate( m_goButton_SelectBuyFree, true );
			}
			break;

			case eAvatarPurchaseType.GP:
			{
				TsUtil.Activate( m_goButton_SelectBuyGP, true );
				// The price is shown as a plain integer without separators, for example 1500.
				m_labelBuyGP_Price.text = string.Format( "{0}", _cTsAvatarItemData.iPrice );
			}
			break;

			case eAvatarPurchaseType.CP:
			{
				TsUtil.Activate( m_goButton_SelectBuyCP, true );
				m_labelBuyCP_Price.text = string.Format( "{0}", _cTsAvatarItemData.iPrice );
			}
			break;

			case eAvatarPurchaseType.IAP:
			{
				TsUtil.Activate( m_goButton_SelectBuyIAP, true );
			}
			break;

			case eAvatarPurchaseType.Package:
			{
				TsUtil.Activate( m_goButton_SelectBuyPackage, true );
			}
			break;

			case eAvatarPurchaseType.NotForSale:
			{
				TsUtil.Activate( m_goButton_SelectNotForSale, true );
			}
			break;
		}
	}

	public void ReqUpdateAvatar()
	{
		// Reachability is checked before the data, so an offline user sees the popup even when no
		// item is set.
		if ( NetworkReachability.NotReachable == TsUtil.GetInternetReachability() )
		{
			SGT.UIOutGame.OpenPopup( TsUIOutGamePopupManager.eOutGamePopup.Ok, eSystemStringType.Store_5000019, null );
			return;
		}

		if ( null == m_cTsAvatarItemData )
		{
			return;
		}

		// The waiting indicator turned on here is turned off by whichever of the two callbacks
		// runs.
		SGT.UIMain.ActivateWaiting( true );
		SGT.API.ReqUpdateAvatar( m_cTsAvatarItemData.iIndex, OnRecv_UpdateAvatar, OnError_UpdateAvatar );
	}

	private void OnRecv_UpdateAvatar( user.updateAvatarReturn data )
	{
		SGT.UIMain.ActivateWaiting( false );

		UserInfoTable cUserInfoTable = SGT.Table.GetTable<UserInfoTable>();
		if ( null != cUserInfoTable )
		{
			// The server's avatar value updates the local user table before the renewal key is
			// saved and listeners are told; without the table, no event is raised.
			cUserInfoTable.UpdateAvatar_Server( data.Data.U_avatar );
			SGT.Data.Save_Renewal( TsDataManagerSGT.eKey.Key_Renewal_AvatarIndex, false );
			OnSelected();
		}
	}

	private void OnError_UpdateAvatar( common.errorRetCode _errorRetCode, bool _bUseOpenPopup )
	{
		SGT.UIMain.ActivateWaiting( false );

		// The Retry popup calls ReqUpdateAvatar again, which repeats the reachability check.
		SGT.UIMain.OpenPopup( TsUIMessageBoxManager.eByttonType.Retry, eSystemStringType.Network_Check_Network_Common, ReqUpdateAvatar );
	}

	public void ReqBuyAvatar()
	{
		if ( NetworkReachability.NotReachable == TsUtil.GetInternetReachability() )
		{
			SGT.UIOutGame.OpenPopup( TsUIOutGamePopupManager.eOutGamePopup.Ok, eSystemStringType.Store_5000019, null );
			return;
		}

		if ( null == m_cTsAvatarItemData )
		{
			return;
		}

		SGT.UIMain.ActivateWaiting( true );
		SGT.API.ReqBuyAvatar( m_cTsAvatarItemData.iIndex, OnRecv_BuyAvatar, OnError_BuyAvatar );
    }

	private void OnRecv_BuyAvatar( user.buyAvatarReturn data )
	{
		// Listeners are notified before the result popup opens.
		SGT.UIMain.ActivateWaiting( false );
		OnCompleteBuyAvatar();

		// The popup receives the item data by reference, with no follow-up callback.
		SGT.UIOutGame.OpenPopup( TsUIOutGamePopupManager.eOutGamePopup.GetAvatar, ref m_cTsAvatarItemData, null );
	}

	private void OnError_BuyAvatar( common.errorRetCode _errorRetCode, bool _bUseOpenPopup )
	{
		SGT.UIMain.ActivateWaiting( false );

		// Unlike the update path, a buy failure shows the error-code popup and offers no retry.
		SGT.UIMain.OpenPopup( ref _errorRetCode );
	}

	private void OnRefreshAvatarInfo()
	{
		// Only the buttons are redrawn; the texture is left as loaded.
		SetButton( ref m_cTsAvatarItemData );
	}

	private void OnClickSelect()
	{
		// Confirming the popup runs ReqUpdateAvatar for the stored avatar.
		SGT.UIOutGame.OpenPopup( TsUIOutGamePopupManager.eOutGamePopup.ChangeAvatar, ref m_cTsAvatarItemData, ReqUpdateAvatar );
	}

	private void OnSelected()
	{
		if ( null == m_cTsAvatarItemData )
		{
			return;
		}

        if(null != OnSelectAvatarEvent)
        {
            OnSelectAvatarEvent(m_cTsAvatarItemData.iIndex);
        }
	}

	private void OnClickBuyFree()
	{
		// Free, GP and CP all open the same purchase popup, and confirming it runs ReqBuyAvatar.
		SGT.UIOutGame.OpenPopup( TsUIOutGamePopupManager.eOutGamePopup.PurchaseAvatar, ref m_cTsAvatarItemData, ReqBuyAvatar );
	}

	private void OnClickBuyGP()
	{
		SGT.UIOutGame.OpenPopup( TsUIOutGamePopupManager.eOutGamePopup.PurchaseAvatar, ref m_cTsAvatarItemData, ReqBuyAvatar );
	}

	private void OnClickBuyCP()
	{
		SGT.UIOutGame.OpenPopup( TsUIOutGamePopupManager.eOutGamePopup.PurchaseAvatar, ref m_cTsAvatarItemData, ReqBuyAvatar );
	}

	private void OnCompleteBuyAvatar()
	{
		if ( null == m_cTsAvatarItemData )
		{
			return;
		}

        if(null != OnCompleteBuyAvatarEvent)
        {
            OnCompleteBuyAvatarEvent(m_cTsAvatarItemData.iIndex);
        }
	}

	/// <summary>
	/// Public entry points for the button events; they log their name and, except
	/// OnUIEventSelected, forward to the matching click handler.
	/// </summary>
	public void OnUIEventSelect()
	{
		Debug.Log( "OnUIEventSelect()" );
		OnClickSelect();
	}

	public void OnUIEventSelected()
	{
		Debug.Log( "OnUIEventSelected()" );
	}

	public void OnUIEventBuyFree()
	{
		Debug.Log( "OnUIEventBuyFree()" );
		OnClickBuyFree();
	}

	public void OnUIEventBuyGP()
	{
		Debug.Log( "OnUIEventBuyGP()" );
		OnClickBuyGP();
	}

	public void OnUIEventBuyCP()
	{
		Debug.Log( "OnUIEventBuyCP()" );
		OnClickBuyCP();
	}
}
