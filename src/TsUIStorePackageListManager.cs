/*
 * Builds the store's package list from the server store data and hands it to a list view. On each
 * enable the list is cleared and gets one TsStorePackageItemData for each record whose Store_type
 * is 100. The view receives OnGetItemCount and OnUpdateItem as callbacks and pushes entries by
 * index to row GameObjects through SendMessage("SetInfo"). TsStorePackageItemData wraps one server
 * record and derives the banner names. A second path pads the list to whole rows of placeholders
 * for fixed row controllers and a navigator; scroll helpers move and fade the title and relay
 * scroll-bar values through a static event.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Data for one package tile. Only the constructor taking a server record fills title, subtitle,
/// banner name and sale flag; the index-only constructor yields a placeholder with default values.
/// </summary>
public class TsStorePackageItemData
{
    public ePackageType m_ePackageType = ePackageType.None;

    public int m_iIndex = 0;

    public int m_iAlbumIndex = 0;

    public string m_strAlbum = "empty";

    public string m_strCompany = string.Empty;

    public string m_strMusician = string.Empty;

    public string m_strTitle = string.Empty;

    public string m_strSubTitle = string.Empty;

    public eGoodsBuyType m_eGoodsBuyType = eGoodsBuyType.None;

    public bool m_bBuyAD = false;

    public bool IsPurchased { get; set; }

    public bool m_bIsSale = false;

    public bool m_bNewStatus = false;

    public int m_iDiscount = 0;

    public float m_fPrice = 0;

    public string m_strBannerURL = "empty";

    public string m_strLocationURL = string.Empty;

    /// <summary>
    /// Position, within the package's Store_list, of the song a tile shows; the tile treats -1 as
    /// empty and 0 as the first song.
    /// </summary>
    public int m_firstItem = 0;

    public main.newStoreListRetDataInfo m_newStoreListRetDataInfo = null;

    readonly string m_roPackageBig_Postfix = "big";

    public TsStorePackageItemData()
    {
        
    }

    public TsStorePackageItemData( int _iIndex )
    {
        m_iIndex = _iIndex;
    }

    public TsStorePackageItemData( int _iIndex,
                                   string albumJacket,
                                   string company,
                                   string musician,
                                   bool isNew
                                 )
    {
        m_iIndex = _iIndex;

        m_strBannerURL = albumJacket;
        m_strCompany = company;
        m_strMusician = musician;
        m_bNewStatus = isNew;
    }

    public TsStorePackageItemData( int _iIndex,
                                   main.newStoreListRetDataInfo _newStoreListRetDataInfo )
    {
        m_iIndex = _iIndex;

        m_ePackageType = ePackageType.Album;

        m_newStoreListRetDataInfo = _newStoreListRetDataInfo;

        m_strBannerURL = m_newStoreListRetDataInfo.Img_url;

        m_strTitle = m_newStoreListRetDataInfo.Title;

        m_strSubTitle = m_newStoreListRetDataInfo.Sub_title;

        // Any nonzero Is_sale counts as on sale.
        m_bIsSale = ( 0 == m_newStoreListRetDataInfo.Is_sale ) ? false : true;
    }

    /// <summary>
    /// Joins the package folder from TsPath with the banner name, so a banner named pkg01 gives the
    /// package path, a slash, then pkg01.
    /// </summary>
    public string GetPackage_BannerURL()
    {
        return string.Format( "{0}/{1}", TsPath.GetPathOfPackage(), m_strBannerURL );
    }

    /// <summary>
    /// Appends "_big" to the banner name, so pkg01 becomes pkg01_big; the tile passes this name to
    /// the asset loader.
    /// </summary>
    public string GetPackageBigBanner()
    {
        return string.Format( "{0}_{1}", m_strBannerURL, m_roPackageBig_Postfix );
    }

    public string GetPackageBigBannerURL()
    {
        return string.Format( "{0}/{1}", TsPath.GetPathOfPackage(), GetPackageBigBanner() );
    }
}

public class TsUIOutGameStorePackageListManager : MonoBehaviour
{
    public delegate void OnValueChangeScrollBarDelegate( float _fValue );

    /// <summary>
    /// Being static, the event is shared by every manager instance and holds its subscribers beyond
    /// any one of them.
    /// </summary>
    public static event OnValueChangeScrollBarDelegate OnValueChangeScrollBarEvent = null;

    public CUIListView m_listViewMusicList = null;

    public UIPanel m_panelScrollView = null;

    public Transform m_trTweenPosition = null;

    public UILabel m_labelTitle = null;

    public UILabel m_labelSubTitle = null;

    public UILabel m_labelStarCount = null;

    public UILabel m_labelCrownCount = null;

    public Transform m_trTweenPackageList = null;

    public UICenterOnChild m_cUICenterOnChild = null;

    public UIGrid m_gridPackageList = null;

    public TsUIStorePackageListNavigatorManager m_cTsUIStorePackageListNavigatorManager = null;

    /// <summary>
    /// Upper bound, in local units, for the title offset used by TweenTitle and TweenTitlePosition.
    /// </summary>
    public float m_fMaxTweenPosition = 200f;

    float m_fPrevValue = 0;

    /// <summary>
    /// Package entries in display order; the list view's item index maps straight into this list.
    /// </summary>
    List<TsStorePackageItemData> m_listStorePackageItemDataList = new List<TsStorePackageItemData>();

    public List<TsUIStorePackageListItemController> m_listUIStorePackageListItemControllers = new List<TsUIStorePackageListItemController>();

    void Start()
    {
        
    }

    /// <summary>
    /// The list is rebuilt from the current server data every time the manager is enabled.
    /// </summary>
    void OnEnable()
    {
        AddEvent();

        Initialize();
    }

    void OnDisable()
    {
        RemoveEvent();
    }

    void AddEvent()
    {
        
    }

    void RemoveEvent()
    {
        
    }

    void Initialize()
    {
        InitMusicList();
    }

    /// <summary>
    /// The order matters: the list is rebuilt and sorted before InitListView, which reads its
    /// count.
    /// </summary>
    void InitMusicList()
    {
        m_listStorePackageItemDataList.Clear();

        SetPackageList_Server();

        ExcuteCustomSort();

        InitListView();
    }

    void InitPackageList_NGUI()
    {
        m_listStorePackageItemDataList.Clear();
    }
        
    public void Refresh()
    {
        m_listViewMusicList.Refresh();
    }

    /// <summary>
    /// Leaves the list empty when no server store data has arrived.
    /// </summary>
    void SetPackageList_Server()
    {
        if( null == SGT.API.NewStoreListReturn.Data )
        {
            return;
        }
            
        int iIndex = 0;
        
        // Store_type 100 selects package records; all other records are skipped.
        short sPackageStoreType = 100;

        foreach( KeyValuePair<short, main.newStoreListRetDataInfo> val in SGT.API.NewStoreListReturn.Data )
        {
            if( val.Value.Store_type != sPackageStoreType )
            {
                continue;
            }
            
            // iIndex counts only the kept records, so item indices run from 0 to n-1 without gaps.
            m_listStorePackageItemDataList.Add( new TsStorePackageItemData( iIndex++, val.Value ) );
        }
    }
    
    /// <summary>
    /// Uses the same filter, then pads the list to a whole number of rows with index-only
    /// placeholders. With a column count of 3, seven packages leave 7 % 3 = 1, so two placeholders
    /// are added for nine items. An empty list gets one full row of placeholders.
    /// </summary>
    void SetPackageList_Server_NGUI()
    {
        if( null == SGT.API.NewStoreListReturn.Data )
        {
            return;
        }
            
        int iIndex = 0;

        short sPackageStoreType = 100;

        foreach( KeyValuePair<short, main.newStoreListRetDataInfo> val in SGT.API.NewStoreListReturn.Data )
        {
            if( val.Value.Store_type != sPackageStoreType )
            {
                continue;
            }

            m_listStorePackageItemDataList.Add( new TsStorePackageItemData( iIndex++, val.Value ) );
        }

        int iEmpty_PackageListCount = 0;
        if( 0 == m_listStorePackageItemDataList.Count )
        {
            iEmpty_PackageListCount = TsConstants.NUMBER_OF_COLUMNS_STORE_PACKAGE_LIST;

            for( int i = 0; i < iEmpty_PackageListCount; ++i )
            {
                m_listStorePackageItemDataList.Add( new TsStorePackageItemData( iIndex++ ) );
            }
        }
        else
        {
            int iFillInCount = m_listStorePackageItemDataList.Count % TsConstants.NUMBER_OF_COLUMNS_STORE_PACKAGE_LIST;
            if( 0 < iFillInCount )
            {
                iEmpty_PackageListCount = TsConstants.NUMBER_OF_COLUMNS_STORE_PACKAGE_LIST - iFillInCount;

                for( int i = 0; i < iEmpty_PackageListCount; ++i )
                {
                    m_listStorePackageItemDataList.Add( new TsStorePackageItemData( iIndex++ ) );
                }
            }
        }
    }

    /// <summary>
    /// Binds the row controllers to the padded list. The row count is Count divided by the column
    /// count, and rows beyond it are hidden. Row i reads three consecutive items starting at i
    /// times the column count. The navigator is then sized to the row count, and the grid is
    /// repositioned after the rows' active states change.
    /// </summary>
    void InitPackageListList_NGUI()
    {
        Debug.Assert( null != m_listStorePackageItemDataList );
        Debug.Assert( null != m_listUIStorePackageListItemControllers );

        int iLast_ListCount = m_listStorePackageItemDataList.Count / TsConstants.NUMBER_OF_COLUMNS_STORE_PACKAGE_LIST;

        for( int i = 0; i < m_listUIStorePackageListItemControllers.Count; ++i )
        {
            if( i < iLast_ListCount )
            {
                TsUtil.Activate( m_listUIStorePackageListItemControllers[i].gameObject, true );

                int iIndex = i * TsConstants.NUMBER_OF_COLUMNS_STORE_PACKAGE_LIST;

                m_listUIStorePackageListItemControllers[i].SetInfo( m_listStorePackageItemDataList[iIndex],
                                                                    m_listStorePackageItemDataList[iIndex + 1],
                                                                    m_listStorePackageItemDataList[iIndex + 2] 
                                                                  );
            }
            else
            {
                TsUtil.Activate( m_listUIStorePackageListItemControllers[i].gameObject, false );
            }
        }
        
        InitNavigator( iLast_ListCount );

        Debug.Assert( null != m_gridPackageList );
        m_gridPackageList.Reposition();
    }

    void InitNavigator( int _iCount )
    {
        Debug.Assert( null != m_cTsUIStorePackageListNavigatorManager );
        m_cTsUIStorePackageListNavigatorManager.InitNavigator( _iCount );
    }

    void SetNavigator( int _iIndex )
    {
        Debug.Assert( null != m_cTsUIStorePackageListNavigatorManager );
        m_cTsUIStorePackageListNavigatorManager.SetNavigator( _iIndex );
    }

    void ExcuteCustomSort()
    {
    }

    /// <summary>
    /// Sorts in place with the given comparison; List.Sort is not stable, so items that compare
    /// equal may change order.
    /// </summary>
    void ExcuteCustomSort( System.Comparison<TsStorePackageItemData> _onCustomSort )
    {
        if( null != m_listStorePackageItemDataList )
        {
            m_listStorePackageItemDataList.Sort( _onCustomSort );
        }
    }

    /// <summary>
    /// The callbacks are assigned before Init is called, and SetFocus(0) starts the view at the
    /// first package.
    /// </summary>
    public void InitListView()
    {
        m_listViewMusicList.OnUpdateItem = OnUpdateItem;
        m_listViewMusicList.OnGetItemCount = OnGetItemCount;
        m_listViewMusicList.Init();
        m_listViewMusicList.SetFocus( 0 );
    }

    /// <summary>
    /// SendMessage calls SetInfo on the row's components with the entry at index;
    /// DontRequireReceiver avoids an error for rows that have no SetInfo.
    /// </summary>
    public void OnUpdateItem( int index, GameObject go )
    {
        if( null == m_listStorePackageItemDataList )
        {
            return;
        }

        go.SendMessage( "SetInfo", m_listStorePackageItemDataList[index], SendMessageOptions.DontRequireReceiver );
    }

    public int OnGetItemCount()
    {
        if( null == m_listStorePackageItemDataList )
        {
            return 0;
        }

        return m_listStorePackageItemDataList.Count;
    }

    public void OnUpdateScrollViewDragging( int _iIndex )
    {
    }

    /// <summary>
    /// fItemRange is one item's share of a 0 to 1 scroll value, for example 0.25 with four
    /// packages. fRate comes from TsMath.Percent over 0 to that share. Rates at or below 0.05 snap
    /// to 0, so small scrolls leave the title in place, and the title rises by fRate times
    /// m_fMaxTweenPosition.
    /// </summary>
    void TweenTitle( float _fValue )
    {
        float fItemRange = 1f / m_listStorePackageItemDataList.Count;

        float fRate = TsMath.Percent( 0f, fItemRange, _fValue );
        if( 0.05f >= fRate )
        {
            fRate = 0f;
        }
        Debug.Log( "[fRate] " + fRate );

        m_trTweenPosition.localPosition = new Vector3( 0f, fRate * m_fMaxTweenPosition, 0f );

        TweenTitleAlpha( fRate );
    }

    /// <summary>
    /// Treats the panel's vertical clip offset as a distance and clamps it: with the default
    /// maximum of 200, an offset of -350 gives 200. The alpha then follows that distance's share of
    /// the maximum.
    /// </summary>
    void TweenTitlePosition()
    {
        float fValue = Mathf.Abs( m_panelScrollView.clipOffset.y );
        fValue = Mathf.Clamp( fValue, 0, m_fMaxTweenPosition );

        m_trTweenPosition.localPosition = new Vector3( 0f, fValue, 0f );

        float fRate = TsMath.Percent( 0f, m_fMaxTweenPosition, fValue );

        TweenTitleAlpha( fRate );
    }

    /// <summary>
    /// The alpha is (1 - fRate) * 2 clamped to 0..1: the title stays fully visible up to fRate 0.5,
    /// is half faded at 0.75 and is gone at 1.
    /// </summary>
    void TweenTitleAlpha( float fRate )
    {
        m_labelTitle.alpha = Mathf.Clamp( ( 1f - fRate ) * 2f, 0, 1f );
    }

    /// <summary>
    /// Relays the scroll-bar value to the static event; with no subscribers nothing happens.
    /// </summary>
    public void OnValueChangeScrollBar( float _fValue )
    {
        if( null != OnValueChangeScrollBarEvent )
        {
            OnValueChangeScrollBarEvent( _fValue );
        }
    }

    /// <summary>
    /// Only y changes, set to the value times 4000, so 0.05 moves the list to 200; x and z keep
    /// their current values.
    /// </summary>
    public void OnTweenPackagePosition( float _fValue )
    {
        m_trTweenPackageList.localPosition = new Vector3( m_trTweenPackageList.localPosition.x,
                                                          _fValue * 400f * 10,
                                                          m_trTweenPackageList.localPosition.z
                                                        );
    }

    void OnCenterPackageList( GameObject centeredObject )
    {
        TsUIStorePackageItemController cItemController = centeredObject.GetComponent<TsUIStorePackageItemController>();
    }
}
