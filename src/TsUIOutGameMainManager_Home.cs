/*
 * Builds and drives the home screen's scrolling music list. On enable it subscribes to
 * character-change and list-drag events, fills m_listMusicItemDataList from the RecentRelease tab
 * of the music list table, binds the list view callbacks and focuses item 0, then about half a
 * second later refocuses on the item stored in SGT.Global.MusicItemData. While the list is
 * dragged, TweenFeaturedPosition turns the scroll panel's clip offset, measured from the base
 * offset captured on enable, into a vertical offset for m_trTweenPosition and picks a roll
 * direction. When the list stops moving, a coroutine eases that offset to 0 or to
 * m_fMaxTweenPosition. The drag callbacks and the roll coroutines share the m_eRoll and m_bRunRoll
 * flags, and two static events pass scroll bar values and character choices on to other listeners.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TsUIOutGameMainManager_Home : TsUIOutGameMainManager_Base
{
    /// <summary>
    /// Raised only through OnValueChangeScrollBar, which checks for null so that a call with no
    /// subscribers does nothing.
    /// </summary>
    public delegate void OnValueChangeScrollBarDelegate( float _fValue );
    /// <summary>
    /// Static, so subscribers belong to the class, not to one instance, and stay attached until
    /// they unsubscribe themselves.
    /// </summary>
    public static event OnValueChangeScrollBarDelegate      OnValueChangeScrollBarEvent;

    /// <summary>
    /// Raised through OnEventCharacterChange, for example by InitCharacterSelect with the character
    /// of the first list item.
    /// </summary>
    public delegate void OnChangeCharacterFromListDelegate( eCharacter _eCharacter );
    public static event OnChangeCharacterFromListDelegate   OnChangeCharacterFromListEvent;

    /// <summary>
    /// Item callbacks are assigned in InitListView and drag events are hooked in AddEvent, so this
    /// must be set in the scene before the object is enabled.
    /// </summary>
    public CUIListView m_listViewMusicList          = null;
    /// <summary>
    /// Its clipOffset.y is the scroll position that TweenFeaturedPosition and TweenTitlePosition
    /// convert into the featured offset.
    /// </summary>
    public UIPanel     m_panelScrollView                ;

    /// <summary>
    /// Only its local Y is changed; X and Z are always written as 0 by every method that moves it.
    /// </summary>
    public Transform   m_trTweenPosition            = null;
    public UILabel     m_labelTitle                 = null;
    public UILabel     m_labelSubTitle              = null;

    public UILabel     m_labelStarCount             = null;
    public UILabel     m_labelCrownCount            = null;

    /// <summary>
    /// Upper limit of the featured offset: TweenFeaturedPosition clamps to it and TweenRollUp eases
    /// toward it.
    /// </summary>
    public float       m_fMaxTweenPosition          = 400f;
    /// <summary>
    /// Scales per-frame progress of the roll tweens. At 8, the Lerp factor reaches 1 after 1/8
    /// second, so every roll lasts about 0.125 s whatever the distance.
    /// </summary>
    float              m_fRollSensitivity           = 8.0f;

    eCharacter         m_eStoredCharacter;

    public Transform   m_trTweenScrollView          = null;

    /// <summary>
    /// Holds the offset from before the latest recompute; TweenFeaturedPosition copies Current into
    /// it before it overwrites Current.
    /// </summary>
    float              m_fOffsetFeaturedList_Old       = 0f;
    float              m_fOffsetFeaturedList_Current   = 0f;
    
    /// <summary>
    /// True while TweenRollUp runs. OnStoppedMoving ignores stops while it is set, and
    /// OnDragStarted or the end of the tween clears it.
    /// </summary>
    bool               m_bRunRollUp                    = false;
    bool               m_bRunRollDown                  = false;

    bool               m_bScrollUp;

    /// <summary>
    /// Direction that TweenFeaturedPosition chooses from the current offset and that
    /// OnStoppedMoving carries out; None starts no roll.
    /// </summary>
    public enum eRoll
    {
        None,
        Up,
        Down
    }
    eRoll m_eRoll = eRoll.None;
    /// <summary>
    /// Clip offset Y captured right after the list view is built; scrolling is measured as a
    /// difference from it.
    /// </summary>
    float m_fBasePanelOffset = 0f;
    /// <summary>
    /// Set to true for one second by BlockCheckDragging.
    /// </summary>
    bool  m_bBlockDrag    = false;

    void Start()
    {

    }

    /// <summary>
    /// Each enable rebuilds the list from the tables. Handlers are attached before Initialize so
    /// that the list view's drag events are already wired when it is built.
    /// </summary>
    void OnEnable()
    {
        AddEvent();
    
        Initialize();
    }

    /// <summary>
    /// Undoes OnEnable: without RemoveEvent, the static character event would keep a handler on a
    /// disabled object and a second enable would add it twice. CancelInvoke drops a pending
    /// SetFocusSavedPosition, and StopAllCoroutines ends the delayed focus and any roll tween.
    /// </summary>
    void OnDisable()
    {
        RemoveEvent();

        CancelInvoke();
        StopAllCoroutines();
    }

    /// <summary>
    /// The static character event is always joined; list drag events are joined only when a list
    /// view is assigned.
    /// </summary>
    void AddEvent()
    {
        TsUIOutGameCharacterManager.OnCharacterChangeEvent += OnSetFocusByCharacter;

        if( null != m_listViewMusicList )
        {
            m_listViewMusicList.onDragStarted     += OnDragStarted    ;
            m_listViewMusicList.onStoppedMoving   += OnStoppedMoving  ;
            m_listViewMusicList.onDragFinished    += OnDragFinished   ;
        }
    }

    /// <summary>
    /// Must mirror AddEvent exactly, because each += there without a matching -= here leaves a
    /// duplicate handler after the next enable.
    /// </summary>
    void RemoveEvent()
    {
        TsUIOutGameCharacterManager.OnCharacterChangeEvent -= OnSetFocusByCharacter;

        if( null != m_listViewMusicList )
        {
            m_listViewMusicList.onDragStarted    -= OnDragStarted   ;
            m_listViewMusicList.onStoppedMoving  -= OnStoppedMoving ;
            m_listViewMusicList.onDragFinished   -= OnDragFinished  ;
        }
    }

    void Initialize()
    {
        // This also runs InitListView, so the list view is laid out before the base clip offset is
        // read below.
        SetMusicList();

        // The clip offset is read after the list view has been initialised.
        // TweenFeaturedPosition measures scrolling relative to this value.
        m_fBasePanelOffset = m_panelScrollView.clipOffset.y;
    }

    /// <summary>
    /// The order matters: clear the data, fill it, sort it, then initialise the view so that it
    /// counts and draws the final order. The saved focus is applied 0.5 s later because it needs
    /// the view to be built.
    /// </summary>
    void SetMusicList()
    {
        m_listMusicItemDataList.Clear();

        SetMusicList_Home();
        
        ExcuteCustomSort();
        
        // 곡리스트ListView 출력명령
        InitListView();

        // Invoked by name string, so renaming SetFocusSavedPosition silently breaks this call;
        // CancelInvoke in OnDisable cancels it.
        Invoke("SetFocusSavedPosition", 0.5f );
    }

    /// <summary>
    /// For each entry of the RecentRelease music list, it uses the entry's music index to fetch the
    /// music row and the localized info row for SGT.Global.Language, then appends a TsMusicItemData
    /// made from those two rows. Items follow the dictionary's enumeration order.
    /// </summary>
    protected void SetMusicList_Home()
    {
        int iAlbumThumbnailIndex = 1000;
        
        MusicTable      tableMusic      = SGT.Table.GetTable< MusicTable >();
        MusicInfoTable  tableMusicInfo  = SGT.Table.GetTable< MusicInfoTable >();
        AlbumTable      tableAlbum      = SGT.Table.GetTable< AlbumTable >();
        AlbumInfoTable  tableAlbumInfo  = SGT.Table.GetTable< AlbumInfoTable >();
        MusicListTable  tableMusicList  = SGT.Table.GetTable< MusicListTable >();
        Debug.Assert(null != tableMusic    );
        Debug.Assert(null != tableMusicInfo);
        Debug.Assert(null != tableAlbum    );
        Debug.Assert(null != tableAlbumInfo);
        Debug.Assert(null != tableMusicList);

        int             iMusicIndex             = 0;
        MusicData       musicData               = null;
        MusicInfoData   musicInfoData           = null;
        AlbumData       albumData               = null;
        AlbumInfoData   albumInfoData           = null;

        Dictionary< int, MusicListData > dMusicList;
        // A false return is only logged; the method still goes on and stops only when the
        // dictionary it gets back is null.
        if( false == tableMusicList.GetMusicListData(  MusicListTable.eTab.RecentRelease, out dMusicList ) )
        {
            Debug.LogError("dicMusicListData is null");
        }

        if( null == dMusicList )
            return;

        foreach( KeyValuePair< int, MusicListData > item in dMusicList )
        {
            iMusicIndex             = item.Value.iMusicIndex;
        
            musicData               = tableMusic     .GetMusicData     ( iMusicIndex );
            musicInfoData           = tableMusicInfo .GetMusicInfoData ( SGT.Global.Language, iMusicIndex );
            albumData               = tableAlbum     .GetAlbumData     ( musicData.iAlbumIndex );
            albumInfoData           = tableAlbumInfo .GetAlbumInfoData ( SGT.Global.Language, musicData.iAlbumIndex );

            m_listMusicItemDataList.Add( new TsMusicItemData( ref musicData, ref musicInfoData ) );
        }
    }

    /// <summary>
    /// Appends a fixed set of entries without clearing the list: one Login entry first, then Music
    /// entries. The pre-increment numbers their thumbnail indices from 1, so the Login entry gets 1
    /// and the last of the 41 entries gets 41.
    /// </summary>
    protected void SetTempMusicList_Home()
    {
        int iAlbumThumbnailIndex = 0;

        m_listMusicItemDataList.Add( new TsMusicItemData( TsMusicItemData.eType.Login        , ++iAlbumThumbnailIndex, TsMusicItemData.eButtonType.Playable, string.Empty          , string.Empty, string.Empty                           , string.Empty  , 0, 0, 0 ) );
        m_listMusicItemDataList.Add( new TsMusicItemData( TsMusicItemData.eType.Music        , ++iAlbumThumbnailIndex, TsMusicItemData.eButtonType.Playable, string.Empty          , "album_0009", "Honey Honey (Normal)"                 , "Eve"         , 1, 3, 0 ) );
        m_listMusicItemDataList.Add( new TsMusicItemData( TsMusicItemData.eType.Music        , ++iAlbumThumbnailIndex, TsMusicItemData.eButtonType.Playable, string.Empty          , "album_0009", "sO mUCH iN LUV (Normal)"              , "3rd Coast"   , 1, 3, 0 ) );
        m_listMusicItemDataList.Add( new TsMusicItemData( TsMusicItemData.eType.Music        , ++iAlbumThumbnailIndex, TsMusicItemData.eButtonType.Playable, string.Empty          , "album_0009", "Cosmic Fantastic Lovesong (Normal)"   , "DINY"        , 1, 3, 0 ) );
        m_listMusicItemDataList.Add( new TsMusicItemData( TsMusicItemData.eType.Music        , ++iAlbumThumbnailIndex, TsMusicItemData.eButtonType.Playable, string.Empty          , "album_0009", "Bye Bye Love (Normal)"                , "3rd Coast"   , 1, 3, 0 ) );
        m_listMusicItemDataList.Add( new TsMusicItemData( TsMusicItemData.eType.Music        , ++iAlbumThumbnailIndex, TsMusicItemData.eButtonType.Playable, string.Empty          , "album_0009", "Dancing Queen (Hard)"                 , "Tyra"        , 1, 3, 0 ) );
        m_listMusicItemDataList.Add( new TsMusicItemData( TsMusicItemData.eType.Music        , ++iAlbumThumbnailIndex, TsMusicItemData.eButtonType.Playable, string.Empty          , "album_0009", "Canon Rock (Normal)"                  , "Lfender"     , 1, 3, 0 ) );
        m_listMusicItemDataList.Add( new TsMusicItemData( TsMusicItemData.eType.Music        , ++iAlbumThumbnailIndex, TsMusicItemData.eButtonType.Playable, string.Empty          , "album_0009", "Rhythm (Normal)"                      , "Rb.Duke"     , 1, 3, 0 ) );
        m_listMusicItemDataList.Add( new TsMusicItemData( TsMusicItemData.eType.Music        , ++iAlbumThumbnailIndex, TsMusicItemData.eButtonType.Playable, string.Empty          , "album_0009", "Can Can (Hard)"                       , "Lfender"     , 1, 3, 0 ) );
        m_listMusicItemDataList.Add( new TsMusicItemData( TsMusicItemData.eType.Music        , ++iAlbumThumbnailIndex, TsMusicItemData.eButtonType.Playable, string.Empty          , "album_0009", "Streetlight (Hard)"                   , "Nauts"       , 1, 3, 0 ) );
                                                                                                                 
        m_listMusicItemDataList.Add( new TsMusicItemData( TsMusicItemData.eType.Music        , ++iAlbumThumbnailIndex, TsMusicItemData.eButtonType.Playable, string.Empty          , "album_0009", "Honey Honey (Hard)"                   , "Eve"         , 1, 3, 0 ) );
        m_listMusicItemDataList.Add( new TsMusicItemData( TsMusicItemData.eType.Music        , ++iAlbumThumbnailIndex, TsMusicItemData.eButtonType.Playable, string.Empty          , "album_0009", "Up Down (Hard)"                       , "Daybreak"    , 1, 3, 0 ) );
        m_listMusicItemDataList.Add( new TsMusicItemData( TsMusicItemData.eType.Music        , ++iAlbumThumbnailIndex, TsMusicItemData.eButtonType.Playable, string.Empty          , "album_0009", "sO mUCH iN LUV (Hard)"                , "3rd Coast"   , 1, 3, 0 ) );
        m_listMusicItemDataList.Add( new TsMusicItemData( TsMusicItemData.eType.Music        , ++iAlbumThumbnailIndex, TsMusicItemData.eButtonType.Playable, string.Empty          , "album_0009", "Cosmic Fantastic Lovesong (Hard)"     , "DINY"        , 1, 3, 0 ) );
        m_listMusicItemDataList.Add( new TsMusicItemData( TsMusicItemData.eType.Music        , ++iAlbumThumbnailIndex, TsMusicItemData.eButtonType.Playable, string.Empty          , "album_0009", "Canon Rock (Hard)"                    , "Lfender"     , 1, 3, 0 ) );
        m_listMusicItemDataList.Add( new TsMusicItemData( TsMusicItemData.eType.Music        , ++iAlbumThumbnailIndex, TsMusicItemData.eButtonType.Playable, string.Empty          , "album_0009", "Rhythm (Hard)"                        , "Rb.Duke"     , 1, 3, 0 ) );
        m_listMusicItemDataList.Add( new TsMusicItemData( TsMusicItemData.eType.Music        , ++iAlbumThumbnailIndex, TsMusicItemData.eButtonType.Playable, string.Empty          , "album_0009", "Bye Bye Love (Hard)"                  , "3rd Coast"   , 1, 3, 0 ) );
        m_listMusicItemDataList.Add( new TsMusicItemData( TsMusicItemData.eType.Music        , ++iAlbumThumbnailIndex, TsMusicItemData.eButtonType.Playable, string.Empty          , "album_0009", "Can Can (Crazy)"                      , "Lfender"     , 1, 3, 0 ) );
        m_listMusicItemDataList.Add( new TsMusicItemData( TsMusicItemData.eType.Music        , ++iAlbumThumbnailIndex, TsMusicItemData.eButtonType.Playable, string.Empty          , "album_0009", "Dancing Queen (Normal)"               , "Tyra"        , 1, 3, 0 ) );
        m_listMusicItemDataList.Add( new TsMusicItemData( TsMusicItemData.eType.Music        , ++iAlbumThumbnailIndex, TsMusicItemData.eButtonType.Playable, string.Empty          , "album_0009", "Streetlight (Normal)"                 , "Nauts"       , 1, 3, 0 ) );
        m_listMusicItemDataList.Add( new TsMusicItemData( TsMusicItemData.eType.Music        , ++iAlbumThumbnailIndex, TsMusicItemData.eButtonType.Playable, string.Empty          , "album_0009", "Up Down (Normal)"                     , "Daybreak"    , 1, 3, 0 ) );
        
        
        m_listMusicItemDataList.Add( new TsMusicItemData( TsMusicItemData.eType.Music        , ++iAlbumThumbnailIndex, TsMusicItemData.eButtonType.Playable, string.Empty          , "album_0009", "Symphony From The Rock World (Hard)"  , "A-tracks"    , 1, 3, 0 ) );
        m_listMusicItemDataList.Add( new TsMusicItemData( TsMusicItemData.eType.Music        , ++iAlbumThumbnailIndex, TsMusicItemData.eButtonType.Playable, string.Empty          , "album_0009", "Symphony From The Rock World (Crazy)" , "A-tracks"    , 1, 3, 0 ) );
        m_listMusicItemDataList.Add( new TsMusicItemData( TsMusicItemData.eType.Music        , ++iAlbumThumbnailIndex, TsMusicItemData.eButtonType.Playable, string.Empty          , "album_0009", "SunsetRider (Hard)"                   , "Nauts"       , 1, 3, 0 ) );
        m_listMusicItemDataList.Add( new TsMusicItemData( TsMusicItemData.eType.Music        , ++iAlbumThumbnailIndex, TsMusicItemData.eButtonType.Playable, string.Empty          , "album_0009", "SunsetRider (Crazy)"                  , "Nauts"       , 1, 3, 0 ) );
        m_listMusicItemDataList.Add( new TsMusicItemData( TsMusicItemData.eType.Music        , ++iAlbumThumbnailIndex, TsMusicItemData.eButtonType.Playable, string.Empty          , "album_0009", "IKARUS (Hard)"                        , "NieN"        , 1, 3, 0 ) );
        
        m_listMusicItemDataList.Add( new TsMusicItemData( TsMusicItemData.eType.Music        , ++iAlbumThumbnailIndex, TsMusicItemData.eButtonType.Playable, string.Empty          , "album_0009", "IKARUS (Crazy)"                       , "NieN"        , 1, 3, 0 ) );
        m_listMusicItemDataList.Add( new TsMusicItemData( TsMusicItemData.eType.Music        , ++iAlbumThumbnailIndex, TsMusicItemData.eButtonType.Playable, string.Empty          , "album_0009", "Get On Top (Normal)"                  , "Planetboom"  , 1, 3, 0 ) );
        m_listMusicItemDataList.Add( new TsMusicItemData( TsMusicItemData.eType.Music        , ++iAlbumThumbnailIndex, TsMusicItemData.eButtonType.Playable, string.Empty          , "album_0009", "Get On Top (Hard)"                    , "Planetboom"  , 1, 3, 0 ) );
        
        m_listMusicItemDataList.Add( new TsMusicItemData( TsMusicItemData.eType.Music        , ++iAlbumThumbnailIndex, TsMusicItemData.eButtonType.Playable, string.Empty          , "album_0009", "Symphony No.40 (Mozart) (Normal)"     , "A-Tracks"    , 1, 3, 0 ) );
        m_listMusicItemDataList.Add( new TsMusicItemData( TsMusicItemData.eType.Music        , ++iAlbumThumbnailIndex, TsMusicItemData.eButtonType.Playable, string.Empty          , "album_0009", "Symphony No.40 (Mozart) (Hard)"       , "A-Tracks"    , 1, 3, 0 ) );
        
        m_listMusicItemDataList.Add( new TsMusicItemData( TsMusicItemData.eType.Music        , ++iAlbumThumbnailIndex, TsMusicItemData.eButtonType.Playable, string.Empty          , "album_0009", "Miles (Normal)"                       , "Electronic Boutique"   , 1, 3, 0 ) );
        m_listMusicItemDataList.Add( new TsMusicItemData( TsMusicItemData.eType.Music        , ++iAlbumThumbnailIndex, TsMusicItemData.eButtonType.Playable, string.Empty          , "album_0009", "Miles (Hard)"                         , "Electronic Boutique"   , 1, 3, 0 ) );
        
        m_listMusicItemDataList.Add( new TsMusicItemData( TsMusicItemData.eType.Music        , ++iAlbumThumbnailIndex, TsMusicItemData.eButtonType.Playable, string.Empty          , "album_0009", "HoneySummer (Normal)"                 , "NSYoonG"     , 1, 3, 0 ) );
        m_listMusicItemDataList.Add( new TsMusicItemData( TsMusicItemData.eType.Music        , ++iAlbumThumbnailIndex, TsMusicItemData.eButtonType.Playable, string.Empty          , "album_0009", "HoneySummer (Hard)"                   , "NSYoonG"     , 1, 3, 0 ) );
        
        m_listMusicItemDataList.Add( new TsMusicItemData( TsMusicItemData.eType.Music        , ++iAlbumThumbnailIndex, TsMusicItemData.eButtonType.Playable, string.Empty          , "album_0009", "Stay With Me (Normal)"                , "Ruby Tuesday", 1, 3, 0 ) );
        m_listMusicItemDataList.Add( new TsMusicItemData( TsMusicItemData.eType.Music        , ++iAlbumThumbnailIndex, TsMusicItemData.eButtonType.Playable, string.Empty          , "album_0009", "Stay With Me (Hard)"                  , "Ruby Tuesday", 1, 3, 0 ) );
        
        m_listMusicItemDataList.Add( new TsMusicItemData( TsMusicItemData.eType.Music        , ++iAlbumThumbnailIndex, TsMusicItemData.eButtonType.Playable, string.Empty          , "album_0009", "Starlight Moonlight (Normal)"         , "Secret"      , 1, 3, 0 ) );
        m_listMusicItemDataList.Add( new TsMusicItemData( TsMusicItemData.eType.Music        , ++iAlbumThumbnailIndex, TsMusicItemData.eButtonType.Playable, string.Empty          , "album_0009", "Starlight Moonlight (Hard)"           , "Secret"      , 1, 3, 0 ) );
        
        m_listMusicItemDataList.Add( new TsMusicItemData( TsMusicItemData.eType.Music        , ++iAlbumThumbnailIndex, TsMusicItemData.eButtonType.Playable, string.Empty          , "album_0009", "YooHoo (Normal)"                      , "Secret"      , 1, 3, 0 ) );
        m_listMusicItemDataList.Add( new TsMusicItemData( TsMusicItemData.eType.Music        , ++iAlbumThumbnailIndex, TsMusicItemData.eButtonType.Playable, string.Empty          , "album_0009", "YooHoo (Hard)"                        , "Secret"      , 1, 3, 0 ) );
    }

    void ExcuteCustomSort()
    {
    }

    /// <summary>
    /// Sorts in place with the given comparison; List.Sort is not stable, so items that compare
    /// equal may change order. It does nothing when the list is null.
    /// </summary>
    void ExcuteCustomSort( System.Comparison< TsMusicItemData > _onCustomSort )
    {
        if( null != m_listMusicItemDataList )
            m_listMusicItemDataList.Sort( _onCustomSort );
    }

    /// <summary>
    /// Asks the list view to redraw its items from the current data, for example after the list has
    /// been changed without rebuilding the view.
    /// </summary>
    void RefreshListView()
    {
        TsUtil.Assert( null != m_listMusicItemDataList, "m_listMusicItemDataList is null" );

        m_listViewMusicList.Refresh();
    }
    
    /// <summary>
    /// Announces the first item's character to OnChangeCharacterFromListEvent listeners; on an
    /// empty list the [0] indexer throws.
    /// </summary>
    void InitCharacterSelect()
    {
        TsUtil.Assert( null != m_listMusicItemDataList, "m_listMusicItemDataList is null" );

        OnEventCharacterChange( m_listMusicItemDataList[0].m_eCharacter );
    }

    /// <summary>
    /// Searches linearly for the first item with the saved music index and falls back to 0 when
    /// none matches; for example, a match at position 5 focuses item 5. The focus is set now and
    /// again after 0.5 s, and the global is cleared so that a later enable starts at the top.
    /// </summary>
    void SetFocusSavedPosition()
    {
        if( null == SGT.Global.MusicItemData )
            return;

        TsMusicItemData musicData = SGT.Global.MusicItemData;

        int iSavedIndex = 0;
        for( int i = 0 ; i < m_listMusicItemDataList.Count ; i++ )
        {
            if( m_listMusicItemDataList[i].m_iMusicIndex == musicData.m_iMusicIndex ) 
            {
                iSavedIndex = i;
                break;
            }
        }
        
        m_listViewMusicList.SetFocus( iSavedIndex, null );

        StartCoroutine( DelayedSetFocusSavedPosition( 0.5f, iSavedIndex ) );

        SGT.Global.MusicItemData = null;
    }

    /// <summary>
    /// After the delay it refocuses, recomputes the featured offset from the new clip offset, waits
    /// one frame, then calls OnStoppedMoving so that a partial offset rolls fully to 0 or to the
    /// maximum.
    /// </summary>
    IEnumerator DelayedSetFocusSavedPosition( float _fDelay, int _iSavedIndex )
    {
        yield return new WaitForSeconds( _fDelay );

        m_listViewMusicList.SetFocus( _iSavedIndex, null );

        TweenFeaturedPosition();
    
        yield return null;

        OnStoppedMoving();
    }

    /// <summary>
    /// The callbacks must be assigned before Init, which relies on them to know the item count and
    /// to fill each item.
    /// </summary>
    public void InitListView()
    {
        m_listViewMusicList.OnUpdateItem            = OnUpdateItem;
        m_listViewMusicList.OnGetItemCount          = OnGetItemCount;
        m_listViewMusicList.OnUpdateScrollViewDragging  = OnUpdateScrollViewDragging;

        m_listViewMusicList.Init();

        m_listViewMusicList.SetFocus( 0, null );
    }

    /// <summary>
    /// Called by the list view for each visible slot; index addresses m_listMusicItemDataList
    /// directly, and slots without a TsUIMusicItemController are left untouched.
    /// </summary>
    public void OnUpdateItem( int index, GameObject go)
    {
        if( null == m_listMusicItemDataList )
            return;

        TsUIMusicItemController musicItemCon = go.GetComponent< TsUIMusicItemController >();
        if( null != musicItemCon )
            musicItemCon.SetInfo( m_listMusicItemDataList[index] );
    }

    /// <summary>
    /// Returns 0 when the data list is null, so the view shows nothing instead of failing.
    /// </summary>
    public int OnGetItemCount()
    {
        if( null == m_listMusicItemDataList )
            return 0;

        return m_listMusicItemDataList.Count;
    }

    /// <summary>
    /// The item index is ignored; any drag update just recomputes the featured offset from the
    /// panel's clip offset.
    /// </summary>
    public void OnUpdateScrollViewDragging( int _iIndex )
    {
        TweenFeaturedPosition();
    }
    
    /// <summary>
    /// Stopping by name works only because the roll coroutines are started by name. Clearing both
    /// flags lets the next OnStoppedMoving start a fresh roll from wherever the drag leaves the
    /// offset.
    /// </summary>
    void OnDragStarted()
    {
        StopCoroutine( "TweenRollUp" );
        StopCoroutine( "TweenRollDown" );

        m_bRunRollUp = false;
        m_bRunRollDown = false;
    }

    /// <summary>
    /// Only the roll-up flag is checked, so a stop that arrives during a roll-up is ignored and the
    /// tween finishes; with eRoll.None nothing starts.
    /// </summary>
    void OnStoppedMoving()
    {
        if( m_bRunRollUp )
            return;

        switch( m_eRoll )
        {
            case eRoll.Up:      RollUpFeaguredList();         break;
            case eRoll.Down:    RollDownFeaguredList();       break;
        }
    }

    void OnDragFinished()
    {
    }

    /// <summary>
    /// The flag is set before the tween starts so that stop events arriving meanwhile are ignored.
    /// Both tweens are stopped first so that two rolls never move the transform at the same time.
    /// </summary>
    void RollUpFeaguredList()
    {
        m_bRunRollUp = true;

        StopCoroutine( "TweenRollUp" );
        StopCoroutine( "TweenRollDown" );

        StartCoroutine( "TweenRollUp" );
    }

    /// <summary>
    /// Same sequence as RollUpFeaguredList, but it sets the roll-down flag and starts
    /// TweenRollDown.
    /// </summary>
    void RollDownFeaguredList()
    {
        m_bRunRollDown = true;

        StopCoroutine( "TweenRollUp" );
        StopCoroutine( "TweenRollDown" );

        StartCoroutine( "TweenRollDown" );
    }

    /// <summary>
    /// Eases from the starting offset fTemp to m_fMaxTweenPosition and calls Reset on the list view
    /// every frame. At 60 fps from 100 with a maximum of 400, fAccum grows by about 0.133 per
    /// frame, so the first frame gives about 140 and the eighth reaches 400. The next pass sees the
    /// maximum, resets the list once more, clears the flag and ends.
    /// </summary>
    IEnumerator TweenRollUp()
    {
        float fAccum = 0f;
        float fTemp  = m_fOffsetFeaturedList_Current;

        while( true )
        {
            if( m_fMaxTweenPosition <= m_fOffsetFeaturedList_Current )
            {
                m_listViewMusicList.Reset();

                m_bRunRollUp = false;

                break;
            }

            fAccum += Time.deltaTime * m_fRollSensitivity;

            m_fOffsetFeaturedList_Current = Mathf.Lerp( fTemp, m_fMaxTweenPosition, fAccum );
            // Mathf.Lerp already clamps its factor to 1; this also pins the value exactly to the
            // maximum so that the exit test above holds.
            if( m_fMaxTweenPosition <= m_fOffsetFeaturedList_Current )
            {
                m_fOffsetFeaturedList_Current = m_fMaxTweenPosition;
            }

            m_trTweenPosition.localPosition = new Vector3( 0f, m_fOffsetFeaturedList_Current, 0f );

            m_listViewMusicList.Reset();

            yield return null;
        }
    }

    /// <summary>
    /// Mirrors TweenRollUp toward 0: from 50 at 60 fps the first frame gives about 43.3 and the
    /// eighth reaches 0, then the next pass resets the list, clears the roll-down flag and ends.
    /// </summary>
    IEnumerator TweenRollDown()
    {
        float fAccum = 0f;
        float fTemp  = m_fOffsetFeaturedList_Current;

        while( true )
        {
            if( m_fOffsetFeaturedList_Current <= 0 )
            {
                m_listViewMusicList.Reset();
        
                m_bRunRollDown = false;

                break;
            }

            fAccum += Time.deltaTime * m_fRollSensitivity;

            m_fOffsetFeaturedList_Current = Mathf.Lerp( fTemp, 0f, fAccum );
            if( m_fOffsetFeaturedList_Current <= 0f )
            {
                m_fOffsetFeaturedList_Current = 0f;
            }

            m_trTweenPosition.localPosition = new Vector3( 0f, m_fOffsetFeaturedList_Current, 0f );

            m_listViewMusicList.Reset();
        
            yield return null;
        }
    }

    /// <summary>
    /// Only a clip offset below the base counts: the difference is negated, while a positive
    /// difference gives 0, and the result is clamped to 0..m_fMaxTweenPosition. With base -10 and
    /// clip -90 the offset is 80, which selects Up; with clip -50 it is 40, which selects Down.
    /// Exactly 0 or the maximum selects None.
    /// </summary>
    void TweenFeaturedPosition()
    {    
        m_fOffsetFeaturedList_Old       = m_fOffsetFeaturedList_Current;

        float fValue                    = m_panelScrollView.clipOffset.y - m_fBasePanelOffset;
        float fClampData                = ( fValue <= 0f ) ? Mathf.Abs( fValue ) : 0f;

        m_fOffsetFeaturedList_Current   = Mathf.Clamp( fClampData, 0f, m_fMaxTweenPosition );

        if( 0f < m_fOffsetFeaturedList_Current && m_fOffsetFeaturedList_Current <= 60f )
        {
            m_eRoll = eRoll.Down;
        }
        else if( 60f < m_fOffsetFeaturedList_Current && m_fOffsetFeaturedList_Current < m_fMaxTweenPosition )
        {
            m_eRoll = eRoll.Up;
        }
        else
        {
            m_eRoll = eRoll.None;
        }

        m_trTweenPosition.localPosition = new Vector3( 0f, m_fOffsetFeaturedList_Current, 0f );
    }

    void TweenTitle( float _fValue )
    {
        // With an empty list, float division gives infinity rather than throwing.
        float fDiv     = 1f / m_listMusicItemDataList.Count;
        float fRate    = TsMath.Percent( 0f, fDiv, _fValue );

        // Values at or below 0.05 are snapped to 0, so small movements leave the title in its rest
        // position.
        if( fRate <= 0.05f )
            fRate = 0f;

        Debug.Log( "[fRate] " + fRate );

        m_trTweenPosition.localPosition = new Vector3( 0f, ( fRate * m_fMaxTweenPosition ), 0f );

        TweenTitleAlpha( fRate );
    }
    
    /// <summary>
    /// Unlike TweenFeaturedPosition, it uses the absolute clip offset with no base subtraction, so
    /// scrolling in either direction moves the title.
    /// </summary>
    void TweenTitlePosition()
    {
        float fPanelOffsetY = Mathf.Abs( m_panelScrollView.clipOffset.y );
        fPanelOffsetY = Mathf.Clamp( fPanelOffsetY, 0f, m_fMaxTweenPosition );
        m_trTweenPosition.localPosition = new Vector3( 0f, fPanelOffsetY, 0f );

        // tween alpha
        float fRate = TsMath.Percent( 0f, m_fMaxTweenPosition, fPanelOffsetY );
        TweenTitleAlpha( fRate );
    }

    /// <summary>
    /// Alpha stays fully opaque until the rate reaches 0.5, then fades linearly: 0.75 gives 0.5 and
    /// 1 gives 0.
    /// </summary>
    void TweenTitleAlpha( float fRate )
    {
        m_labelTitle.alpha = Mathf.Clamp( ( 1f - fRate ) * 2f, 0f, 1f );
    }

    /// <summary>
    /// Returns the first matching position, so later duplicates are never chosen, and a result of 0
    /// can mean either a match at the top or no match.
    /// </summary>
    int GetFirstIndexByCharacter( eCharacter _eCharacter )
    {
        int iIndex = 0;
        for( int i = 0 ; i < m_listMusicItemDataList.Count ; i++ )
        {
            if( _eCharacter == m_listMusicItemDataList[i].m_eCharacter )
            {
                iIndex = i;
                break;
            }
        }

        return iIndex;
    }

    /// <summary>
    /// Passes the value to every subscriber of the static event.
    /// </summary>
    public void OnValueChangeScrollBar( float _fValue )
    {
        if( null != OnValueChangeScrollBarEvent )
            OnValueChangeScrollBarEvent( _fValue );
    }
    
    public void OnEventCharacterChange( eCharacter _eCharacter )
    {
        if( null!= OnChangeCharacterFromListEvent )
            OnChangeCharacterFromListEvent( _eCharacter );
    }

    /// <summary>
    /// Handler for TsUIOutGameCharacterManager.OnCharacterChangeEvent, attached only while this
    /// object is enabled.
    /// </summary>
    void OnSetFocusByCharacter( eCharacter _eCharacter )
    {
        Debug.Assert( null != m_listViewMusicList );

        int iIndex = GetFirstIndexByCharacter( _eCharacter );
        // The focus target is the character's first index, so an unmatched character
        // focuses index 0.
        m_listViewMusicList.SetFocus( iIndex, null );
    }


    /// <summary>
    /// Keeps m_bBlockDrag true for one second of scaled time and then clears it; when it is started
    /// more than once, the first to finish clears the flag.
    /// </summary>
    IEnumerator BlockCheckDragging()
    {
        m_bBlockDrag = true;

        yield return new WaitForSeconds( 1f );

        m_bBlockDrag = false;
    }

    public void OnTweenFeaturedPosition( float _fValue )
    {
    }
}
