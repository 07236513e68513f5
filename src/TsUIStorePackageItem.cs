/*
 * Fills one package tile in the store list from a TsStorePackageItemData. SetInfo shows a blank
 * placeholder when m_firstItem is -1. Otherwise it takes the Store_list entry at position
 * m_firstItem, feeds that song's table data to the embedded music controller, then sets the
 * currency badges with SetBuyType and the package buttons with SetButton. The big banner loads
 * asynchronously through TextureLoader, which must be assigned before a tile with m_firstItem of 0
 * is shown. Button presses go to the OnMesssage handler as MSG_BUY_PACKAGE or MSG_DOWNLOAD_ALL,
 * tagged with the tile's Index.
 */
using UnityEngine;

public class TsUIStorePackageItem : TsUIItemBase<TsStorePackageItemData> {

    [SerializeField] TsUIStoreMusicItemController m_uiMusicController = null;
    
    [SerializeField] GameObject m_goFirstItem = null;
    
    [SerializeField] GameObject m_goEmptyItem = null;
    
    [SerializeField] UISprite m_spLastItem = null;

    [SerializeField] GameObject m_goSale = null;

    [SerializeField] GameObject m_goPurchased = null;

    [SerializeField] UILabel m_packageTitle = null;

    [SerializeField] UILabel m_packageSubTitle = null;

    [SerializeField] UITexture m_packageTexture = null;
    
    [SerializeField] GameObject m_goButton_BuyPackage = null;
    [SerializeField] GameObject m_goButton_DownloadAll = null;
    [SerializeField] GameObject m_goButton_DownloadedAll = null;

    [SerializeField] GameObject m_goPurchaseByCP = null;
    [SerializeField] GameObject m_goPurchaseByGP = null;
    [SerializeField] GameObject m_goPurchaseByMP = null;

    [SerializeField] GameObject m_goSaleCP = null;
    [SerializeField] GameObject m_goSaleGP = null;
    [SerializeField] GameObject m_goSaleMP = null;


    [SerializeField] UILabel m_labelPrevPriceCP = null;
    [SerializeField] UILabel m_labelSalePriceCP = null;

    [SerializeField] UILabel m_labelPrevPriceGP = null;
    [SerializeField] UILabel m_labelSalePriceGP = null;

    [SerializeField] UILabel m_labelPrevPriceMP = null;
    [SerializeField] UILabel m_labelSalePriceMP = null;


    /// <summary>
    /// Message keys passed to the OnMesssage handler, so a listener can tell the two button presses
    /// apart by string.
    /// </summary>
    public const string MSG_BUY_PACKAGE = "buypackage";

    public const string MSG_DOWNLOAD_ALL = "downloadall";

    public AssetLoader TextureLoader { get; set; }

    void OnDisable()
    {
        // Drops the banner reference while the tile is disabled; the banner returns only when
        // SetPackageBanner's load callback assigns it again.
        m_packageTexture.mainTexture = null;
    }

    public override void SetInfo( TsStorePackageItemData _cStorePackageItemData )
    {
        // The sale marker is reset on every call, and nothing else in this class turns it back on.
        m_goSale.SetActive( false );

        // A value of -1 marks a placeholder tile: every content part is hidden, the empty view is
        // shown and no table lookups are done.
        if( -1 == _cStorePackageItemData.m_firstItem )
        {
            m_uiMusicController.gameObject.SetActive( false );
            m_goFirstItem.SetActive( false );
            m_spLastItem.gameObject.SetActive( false );
            m_goEmptyItem.gameObject.SetActive( true );

            m_packageTexture.mainTexture = null;
            return;
        }
        else
        {
            m_uiMusicController.gameObject.SetActive( true );
            m_goEmptyItem.gameObject.SetActive( false );
        }

        // Title, subtitle, purchased marker and banner are set only when the title label is wired,
        // and the subtitle label is then expected to be wired too.
        if( null != m_packageTitle )
        {
            m_packageTitle.text = _cStorePackageItemData.m_strTitle;
            m_packageSubTitle.text = _cStorePackageItemData.m_strSubTitle;

            m_goPurchased.SetActive( _cStorePackageItemData.IsPurchased );

            SetPackageBanner( _cStorePackageItemData );
        }

        // An m_firstItem of 0 means the tile shows the package's first song, which also gets the
        // first-item decoration and the big banner.
        m_goFirstItem.SetActive( 0 == _cStorePackageItemData.m_firstItem );

        m_spLastItem.gameObject.SetActive( false );

        main.newStoreListData cNewStoreListData = null;

        // Store_list is walked in enumeration order, and the entry at position m_firstItem is
        // taken; for m_firstItem 2 the loop skips two entries and stops on the third.
        int iFirstItemIndex = 0;
        foreach( var data in _cStorePackageItemData.m_newStoreListRetDataInfo.Store_list )
        {
            if( _cStorePackageItemData.m_firstItem == iFirstItemIndex )
            {
                cNewStoreListData = data.Value;
                break;
            }

            ++iFirstItemIndex;
        }

        // All four lookups use the selected song's Music_idx, so the embedded controller shows
        // that song only.
        MusicData sMusicData = TsUtil.GetMusicData( cNewStoreListData.Music_idx );
        MusicInfoData sMusicInfoData = TsUtil.GetMusicInfoData( cNewStoreListData.Music_idx );
        UserMusicData sUserMusicData = TsUtil.GetUserMusicData( cNewStoreListData.Music_idx );
        MusicReviewPoint sMusicReviewPoint = TsUtil.GetMusicReviewPoint( cNewStoreListData.Music_idx );

        // Without a user record for the song, the music item is built from the catalog data alone.
        if( null != sUserMusicData )
        {
            m_uiMusicController.SetInfo( new TsMusicItemData( ref sMusicData, ref sMusicInfoData, ref sMusicReviewPoint, sUserMusicData ) );        
        }
        else
        {
            m_uiMusicController.SetInfo( new TsMusicItemData( ref sMusicData, ref sMusicInfoData, ref sMusicReviewPoint ) );        
        }

        // Both calls read the whole package record, not just the song selected above.
        SetBuyType( _cStorePackageItemData.m_newStoreListRetDataInfo );

        SetButton ( _cStorePackageItemData.m_newStoreListRetDataInfo );
    }

    /// <summary>
    /// Picks which of the three package buttons is visible. All three are hidden first. If any song
    /// has no user record or a purchaseType below 1, only the buy button is shown. Otherwise each
    /// song is checked with SGT.File.ExistsMusicAllType: DownloadAll appears when one lacks files,
    /// DownloadedAll when none do. Example: three owned songs, the second missing a file, give
    /// DownloadAll.
    /// </summary>
    void SetButton( main.newStoreListRetDataInfo _newStoreListRetDataInfo )
    {
        Debug.Assert( null != m_goButton_BuyPackage );
        Debug.Assert( null != m_goButton_DownloadAll );
        Debug.Assert( null != m_goButton_DownloadedAll );

        TsUtil.Activate( m_goButton_BuyPackage, false );
        TsUtil.Activate( m_goButton_DownloadAll, false );
        TsUtil.Activate( m_goButton_DownloadedAll, false );

        // A missing record or song list leaves all three buttons hidden.
        if((null == _newStoreListRetDataInfo) || 
            (null == _newStoreListRetDataInfo.Store_list))
        {
            return;
        }

        UserMusicTable userMusicTable = SGT.Table.GetTable<UserMusicTable>();
        
        UserMusicData userMusicData = null;

        bool isComplete = true;

        foreach( var val in _newStoreListRetDataInfo.Store_list )
        {
            userMusicData = userMusicTable.GetUserMusicData( val.Value.Music_idx );

            if(null != userMusicData)
            {
                // purchaseType is compared as an integer; values below 1 count as not bought, and
                // the first such song ends the loop.
                if( 1 > (int)userMusicData.purchaseType )
                {
                    isComplete = false;
                    break;
                }
            }
            else
            {
                isComplete = false;
                break;
            }
        }

        if( false == isComplete )
        {
            TsUtil.Activate( m_goButton_BuyPackage, 
                            !isComplete
                           );

            return;
        }

        MusicTable musicTable = SGT.Table.GetTable<MusicTable>();
        MusicData  musicData = null;

        bool isCompleteDownload = true;

        foreach( var val in _newStoreListRetDataInfo.Store_list )
        {
            musicData = musicTable.GetMusicData( val.Value.Music_idx );

            // Songs absent from the music table are skipped, so they count as downloaded.
            if(( null != musicData ) &&
               ( false == SGT.File.ExistsMusicAllType( ref musicData ) ))
            {
                isCompleteDownload = false;
                break;
            }
        }
    
        TsUtil.Activate( m_goButton_DownloadAll, 
                        !isCompleteDownload
                        );

        TsUtil.Activate( m_goButton_DownloadedAll, 
                         isCompleteDownload
                      );
    }

    /// <summary>
    /// Shows the badge of the currency named by Buy_type and fills that currency's price labels.
    /// bIsSale holds when Prev_price exceeds Price, for example 300 against 200, and it switches
    /// all three sale markers together. A Buy_type other than CP, GP or MP hides every badge and
    /// leaves all price labels unchanged.
    /// </summary>
    void SetBuyType( main.newStoreListRetDataInfo newStoreListRetDataInfo )
    {
        TsUtil.eItemBuyType eType = (TsUtil.eItemBuyType)newStoreListRetDataInfo.Buy_type;

        m_goPurchaseByCP.SetActive( TsUtil.eItemBuyType.CP == eType );
        m_goPurchaseByGP.SetActive( TsUtil.eItemBuyType.GP == eType );
        m_goPurchaseByMP.SetActive( TsUtil.eItemBuyType.MP == eType );

        UILabel cPrevPriceLabel = null;
        UILabel cSalePriceLabel = null;

        bool bIsSale = ( newStoreListRetDataInfo.Prev_price > newStoreListRetDataInfo.Price );

        switch( eType )
        {
        case TsUtil.eItemBuyType.CP:
            cPrevPriceLabel = m_labelPrevPriceCP;
            cSalePriceLabel = m_labelSalePriceCP;
            break;
        case TsUtil.eItemBuyType.GP:
            cPrevPriceLabel = m_labelPrevPriceGP;
            cSalePriceLabel = m_labelSalePriceGP;
            break;
        case TsUtil.eItemBuyType.MP:
            cPrevPriceLabel = m_labelPrevPriceMP;
            cSalePriceLabel = m_labelSalePriceMP;
            break;
        }

        m_goSaleCP.SetActive( bIsSale );
        m_goSaleGP.SetActive( bIsSale );
        m_goSaleMP.SetActive( bIsSale );


        if( ( null != cPrevPriceLabel ) &&
            ( null != cSalePriceLabel ) )
        {
            // NGUI markup: the previous price is drawn bold and struck through, the current price
            // bold.
            cPrevPriceLabel.text = string.Format( "[b][s]{0}[/s][/b]", newStoreListRetDataInfo.Prev_price );
            cSalePriceLabel.text = string.Format( "[b]{0}[/b]", newStoreListRetDataInfo.Price );
        }
    }
    

    /// <summary>
    /// Only the package's first tile loads a banner. Its asset name comes from GetPackageBigBanner,
    /// which appends the big suffix to the banner name.
    /// </summary>
    void SetPackageBanner( TsStorePackageItemData _cStorePackageItemData )
    {
        if( 0 != _cStorePackageItemData.m_firstItem )
        {
            return;
        }
        
        if( null == m_packageTexture ||
            null == m_packageTexture.gameObject )
        {
            return;
        }
        
        TextureLoader.ResoruceLoadAssetName( AssetLoader.AssetBundleType.Package, 
                                             _cStorePackageItemData.GetPackageBigBanner(), 
                                             ( str, _cTexture ) =>
                                             {
                                                // The load completes later, so the texture is
                                                // checked again; Unity's null comparison is also
                                                // true for a component that has since been
                                                // destroyed.
                                                if( null != m_packageTexture &&
                                                    null != m_packageTexture.gameObject )
                                                {
                                                    m_packageTexture.mainTexture = _cTexture;
                                                    TsUtil.Activate( m_packageTexture.gameObject, true );
                                                }
                                             },
                                             SGT.Global.ResourceLoadType
                                           );
    }

    /// <summary>
    /// Forwards the tile's Index with MSG_BUY_PACKAGE to the subscribed handler; with no subscriber
    /// the press does nothing.
    /// </summary>
    public void OnEventBuyPackage()
    {
        if( null != OnMesssage )
        {
            OnMesssage( Index, MSG_BUY_PACKAGE, string.Empty );
        }
    }

    /// <summary>
    /// Forwards the tile's Index with MSG_DOWNLOAD_ALL to the subscribed handler; with no
    /// subscriber the press does nothing.
    /// </summary>
    public void OnEventDownloadAll()
    {
        if( null != OnMesssage )
        {
            OnMesssage( Index, MSG_DOWNLOAD_ALL, string.Empty );
        }
    }
}
