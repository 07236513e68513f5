/*
 * Popup for one collection special that shows its parts texture, owned and required part counts,
 * and a grid of items that can be exchanged for parts. SetInfo must supply the data before the
 * object is enabled; OnEnable then sets up the list once, refreshes it, loads the texture and
 * updates the counts. Clicking an item opens a submit popup whose OK sends an exchange request.
 * The purchase button opens a purchase popup whose OK buys the part count held in a shared
 * parameter. Both success paths change the local part count through SetBuyPieceInfo, which also
 * updates the cached user collection data, and the waiting panel is shown during each request.
 */
using UnityEngine;
using Crosstales.BWF;

public class TsUIOutGamePopupManager_Collection_ExchangeParts : TsUIOutGamePopupManager_Base, ITsPopupInputInterface<TsDataSpecial>
{
    /// <summary>
    /// Minimum number of grid cells shown, even with fewer items.
    /// </summary>
    const int ITEM_DEFAULT_EMPTYSLOT_CNT = 8;
    /// <summary>
    /// Cells per row; the item count is padded up to fill rows of this size.
    /// </summary>
    const int ITEM_DEFAULT_LINE_ITEM_CNT = 4;

    [SerializeField]
    private CUIListView m_listView = null;
    [SerializeField]
    private UITexture m_txParts = null;
    [SerializeField]
    private UILabel m_lbPartsCount = null;
    [SerializeField]
    private UILabel m_lbPartsMaxCount = null;
    [SerializeField]
    private UILabel m_lbMessage = null;
    [SerializeField]
    private UILabel m_lbPurchase = null;

    bool m_init = false;
    TsDataSpecial m_info = null;
    AssetLoader m_assetLoader = new AssetLoader();
    /// <summary>
    /// Index of the item being exchanged, stored when the request is sent and read by OnRecvBuyItem
    /// to find its part cost.
    /// </summary>
    int m_callAPIpartsBuyIdx = -1;
    /// <summary>
    /// Part count of a pending purchase; reset to -1 once a response or error arrives.
    /// </summary>
    int m_callAPIpartsBuyCount = -1;

    void OnEnable()
    {
        InitListView();
        // Texture and counts are refreshed only when data has been set; the list itself is
        // refreshed either way.
        if(m_info != null)
        {
            MusicData data = TsUtil.GetMusicData(m_info.m_musicIdx);
            if(data != null)
            {
                // The texture arrives asynchronously and the callback writes it into m_txParts
                // whenever the load finishes.
                m_assetLoader.ResoruceLoadAssetName( AssetLoader.AssetBundleType.Special, data.strCDNPath, (string str, Texture texture) =>
                {
                    m_txParts.mainTexture = texture;
                }, SGT.Global.ResourceLoadType);
            }
            SetPiece(m_info.m_myPartsCount, m_info.m_requirePartsCount);          
        }  
    }

    #region [ Function ]

    public void SetInfo(TsDataSpecial info)
    {
        this.m_info = info;
    }

    public override void SetPopup(System.Action _onOK = null, System.Action _onCancel = null, System.Action _onExtend_1 = null)
    {
        this.m_onOK = _onOK;
        this.m_onCancel = _onCancel;
        this.m_onExtend_1 = _onExtend_1;

        ActivateMine(true);
    }

    private void InitListView()
    {
        // Callbacks and Init run once per component lifetime; later enables only call Refresh.
        if(!m_init)
        {
            m_listView.OnUpdateItem = OnUpdateItem;
            m_listView.OnGetItemCount = OnGetItemCount;
            m_listView.Init();
            m_init = true;
        }

        m_listView.Refresh();
    }

    private void OnUpdateItem(int index, GameObject go)
    {
        if( m_listView == null )
        {
            return;
        }

        TsUIItemCollectionSpecialDetail item = go.GetComponent<TsUIItemCollectionSpecialDetail>();
        if (item != null)
        {
            item.Index = index;
            item.OnMesssage = OnItemMessage;
            item.AssetLoader = m_assetLoader;
            // Cells past the real items are the padding cells from OnGetItemCount and get null,
            // which shows them as empty slots.
            if(index >= m_info.m_items.Count)
            {
                item.SetInfo(null);
            }
            else
            {
                item.SetInfo(m_info.m_items[index]);
            }
        }
    }

    public int OnGetItemCount()
    {
        if(m_info.m_items == null)
        {
            return 0;
        }

        // Worked counts: 3 items gives 8 cells; 10 items gives 10 + (4 - 2) = 12; 8 items gives 8
        // + (4 - 0) = 12, so an exact multiple of 4 still gains a full empty row.
        if(m_info.m_items.Count < ITEM_DEFAULT_EMPTYSLOT_CNT)
        {
            return ITEM_DEFAULT_EMPTYSLOT_CNT;
        }

        return m_info.m_items.Count + (ITEM_DEFAULT_LINE_ITEM_CNT - (m_info.m_items.Count % ITEM_DEFAULT_LINE_ITEM_CNT));
    }

    public void SetPiece( int curPiece, int maxPiece )
    {
        m_lbPartsCount.text = curPiece.ToString();
        m_lbPartsMaxCount.text = maxPiece.ToString();

        SetPurchaseBtn();
    }
    
    private void SetBuyPieceInfo( int specailIdx, int buyCount )
    {                       
        TsDataSpecial dataSp = m_info;
        if( dataSp != null )
        {
            // buyCount is negative for an item exchange and positive for a part purchase, so one
            // path serves both.
            dataSp.m_myPartsCount += buyCount;
        }
        
        // The cached collection entry for this music is updated to the new count, or a new entry
        // with empty times and type 0 is added so that the cache matches the local count.
        user.getUserCollectionRetDataInfo data = SGT.API.GetUserCollectionReturn.Data.Find(x => x.Music_idx == dataSp.m_musicIdx );
        if( data != null )
        {
            data.Value = dataSp.m_myPartsCount;
        }
        else
        {
            data = new user.getUserCollectionRetDataInfo();
            data.Create_time = string.Empty;
            data.Get_time = string.Empty;
            data.Get_type = 0;
            data.Music_idx = dataSp.m_musicIdx;
            data.Value = dataSp.m_myPartsCount;
            SGT.API.GetUserCollectionReturn.Data.Add( data );
        }
        SetPiece( m_info.m_myPartsCount, m_info.m_requirePartsCount );
    }
    #endregion
    #region [ PopupEvent ]

    private void OnItemMessage( int index, string message1, string message2 )
    {
        // Clicks on padding cells, whose index is at or beyond the item count, are ignored here.
        if(index < 0 || index >= m_info.m_items.Count )
        {
            return;
        }

		// While the waiting panel is up, a request is pending, so further clicks are ignored.
		if( SGT.UIMain.m_panelWaiting.activeSelf )
		{ 
            return;
		}	
        // 팝업에 데이터 할당.
        SGT.UIOutGame.m_cTsUIOutGamePopupManager.m_cTsUIOutGamePopupManager_Collection_ExchangeSubmit.AssetLoader = m_assetLoader;
        // The submit popup shares this popup's asset loader and gets the clicked index before it
        // opens.
        SGT.UIOutGame.m_cTsUIOutGamePopupManager.m_cTsUIOutGamePopupManager_Collection_ExchangeSubmit.Index = index;
        SGT.UIOutGame.OpenPopup( TsUIOutGamePopupManager.eOutGamePopup.Collection_ExchangeSubmit, m_info, 
            () =>
            {
                // Stored before the request so the response handler knows which item's cost to
                // deduct.
                m_callAPIpartsBuyIdx = index;
                SGT.UIMain.ActivateWaiting( true );
                SGT.API.ReqBuyCollectionItem( m_info.m_specialIdx, (int)m_info.m_items[index].Idx, new System.Action<user.buyCollectionItemReturn>(OnRecvBuyItem), new System.Action<common.errorRetCode,bool>(OnErrorOnRecvBuyItem), false);
            }, ()=>{},null
        );
    }

    private void OnRecvBuyItem(user.buyCollectionItemReturn response)
    {
        if(response != null && response.Data != null 
            && m_info != null )
        {
            // Deducts the item's Buy_cnt parts: with 10 owned and a Buy_cnt of 3, buyCount is -3
            // and the count drops to 7.
            SetBuyPieceInfo( m_info.m_specialIdx, (int)(-m_info.m_items[m_callAPIpartsBuyIdx].Buy_cnt) );
            TsUtil.SetItem((TsUtil.eTypeItem)response.Data.Item_type, response.Data.Item_value, false);

            SGT.UIOutGame.Refresh_MySong();
            m_listView.Refresh();
        }
        SGT.UIMain.ActivateWaiting( false );
        // This clears the purchase count, not m_callAPIpartsBuyIdx, which keeps its value until
        // the next exchange.
        m_callAPIpartsBuyCount = -1;
    }

    private void OnErrorOnRecvBuyItem( common.errorRetCode errCode, bool isPopup )
    {
        m_callAPIpartsBuyCount = -1;
        SGT.UIMain.ActivateWaiting( false );
        SGT.UIMain.OpenPopup( errCode.Errmsg, () => { } );
    }

    private void SetPurchaseBtn()
    {
        // Remaining parts are the required count minus the owned count; zero or less selects the
        // first label string, anything more the second.
        if(m_info.m_requirePartsCount - m_info.m_myPartsCount <= 0)
        {
            m_lbPurchase.text = TsUtil.GetSystemString(eSystemStringType.ZenvaLor_13000225);
        }
        else
        {
            m_lbPurchase.text = TsUtil.GetSystemString(eSystemStringType.ZenvaLor_13000222);
        }
    }

    public void OnClickMessagePurchasePiece()
    {
        if( m_info == null )
        {
            return;
        }

        // Once enough parts are owned, the purchase popup does not open.
        if(m_info.m_requirePartsCount - m_info.m_myPartsCount <= 0)
        {
            return;
        }
        Param<TsDataSpecial, int> param = new Param<TsDataSpecial, int>();
        param.paramA = m_info;
        // paramB is read only when the popup's OK runs, so the count bought is whatever paramB
        // holds at that moment, starting from 0.
        param.paramB = 0;
        SGT.UIOutGame.OpenPopup<Param<TsDataSpecial, int>>( TsUIOutGamePopupManager.eOutGamePopup.Collection_PurcahseParts, param,
            () =>
            {
                m_callAPIpartsBuyCount = param.paramB;
                SGT.UIMain.ActivateWaiting( true );
                SGT.API.ReqBuyPiece( m_info.m_specialIdx, m_callAPIpartsBuyCount, new System.Action<user.buyPieceReturn>( OnRecvBuyPiece ),new System.Action<common.errorRetCode, bool>( OnErrorBuyPiece ), false );
            }, () => {}, null
        );
    }

    private void OnRecvBuyPiece( user.buyPieceReturn response )
    {
        if(response != null && response.Data != null
            && m_info != null && m_info.m_specialIdx == response.Data.Idx )
        {
            SetBuyPieceInfo (response.Data.Idx, m_callAPIpartsBuyCount );
            TsUtil.SetItem( TsUtil.eTypeItem.CP, (long)response.Data.U_cp, false );
            TsUtil.SetItem( TsUtil.eTypeItem.GP, response.Data.U_gold, false );
            TsUtil.SetItem( TsUtil.eTypeItem.MP, (long)response.Data.U_mp, false );
            SetPurchaseBtn();
            SGT.UIOutGame.Refresh_MySong();
        }
        // The label refresh and waiting-panel release run even when the response was not applied.
        SetPurchaseBtn();
        SGT.UIMain.ActivateWaiting( false );
        m_callAPIpartsBuyCount = -1;
    }

    private void OnErrorBuyPiece( common.errorRetCode errCode, bool isPopup )
    {
        m_callAPIpartsBuyCount = -1;
        SGT.UIMain.ActivateWaiting( false );
        SGT.UIMain.OpenPopup( errCode.Errmsg, () => { } );
    }
    #endregion
    #region [ On Event UI ]
    public void OnMessageClickBack()
    {
        // The back button goes through the base cancel handler, which runs the stored cancel
        // callback once and closes the popup.
        OnUIEventCancel();
    }
    #endregion
}
