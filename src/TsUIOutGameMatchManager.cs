/*
 * Drives the multiplayer lobby screen: a paged, horizontally scrolled list of rooms shown six per
 * page, a lobby chat, and the room-join flow, all fed by text commands that arrive through
 * OnServerMessage. Room data arrives as "roominfo" strings, which OnRecvRoomInfo parses into
 * m_listRoomInfo; RoomInfoRefresh derives the Waiting view and refreshes the list view, whose
 * OnGetItemCount and OnUpdateItem callbacks read whichever list the current view type selects.
 * Centering a page sends a "viewmode" request so the server sends that page, and m_roomState gates
 * joining so only one join request is in flight. Room thumbnails go through a reference-counted
 * cache keyed by load path, which shares one load among all requesters.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;

public class TsUIOutGameMatchManager : MonoBehaviour
{
    /// <summary>
    /// Rooms per page. Page p covers room indices p*6 to p*6+5; several places use the literal 6
    /// instead of this constant.
    /// </summary>
    public const int DEFINE_ROOMCOUNT = 6;
    /// <summary>
    /// Music index used by MakeSongValue(string) when the folder text is not an integer.
    /// </summary>
    const int DEFINE_DEFAULT_MUSIC = 5;
    /// <summary>
    /// Seconds WaitFirstResponse waits for the first room list before offering to leave.
    /// </summary>
    const int DEFINE_WAIT_FIRSTRESPONSE = 30;
    /// <summary>
    /// Drives the right arrow, which hides when the page equals m_currentMaxPage / 6. It stays
    /// PLAYER_DATA.roomMAX in the All view; RoomInfoRefresh sets it to the Waiting list's length in
    /// the Waiting view.
    /// </summary>
    int m_currentMaxPage = PLAYER_DATA.roomMAX;

    #region class
    /// <summary>
    /// One cache entry of m_dicLoader, shared by every list slot that shows the same thumbnail
    /// path.
    /// </summary>
    class LoadedTexture
    {
        /// <summary>
        /// Counts requesters. A new entry starts at 0; each extra request adds one, and
        /// OnCompleteThumbnail adds one for the first requester. ReleaseTexture drops the entry
        /// when the count returns to 0.
        /// </summary>
        public int m_refCount;
        public Texture m_texture;
        /// <summary>
        /// Multicast delegate collecting each callback that asks while the load is still running;
        /// all of them are invoked together on completion.
        /// </summary>
        public System.Action<string, Texture> m_callBack;
        /// <summary>
        /// Left at its default, Loading (0), by SetTexture; only OnCompleteThumbnail moves it to
        /// Loaded.
        /// </summary>
        public LoadType m_loadingType;
    }
    /// <summary>
    /// Loading must stay 0, because a freshly created LoadedTexture relies on the default value to
    /// start in that state.
    /// </summary>
    public enum LoadType
    {
        Loading = 0,
        Loaded = 1,
        /// <summary>
        /// Nothing here sets Failed; an entry in that state makes SetTexture return without calling
        /// back.
        /// </summary>
        Failed = 2,
    }
    #endregion

    #region member

    [SerializeField]
    CUIListView         m_lvRooms;                  // 리스트 뷰
    [SerializeField]
    UILabel             m_lbSort;                   // 방소트 오 전체 = 현재는 전체 = 임시
    [SerializeField]
    TsUIChat            m_uiChat;                   // 채팅 대화창
    [SerializeField]
    UIInput             m_uiCharInput;              // 채팅 입력창
    [SerializeField]
    UISprite            m_spChatBtn;                // 채팅 버튼 흐리게
    [SerializeField]
    UIUserInfo          m_uiUserInfo;               // 유저 프로필.
    [SerializeField]
    TsUIItemMatchRoom[] m_uiRooms;                  // 빠른시작에서 가지는 방 정보 데이타.
    [SerializeField]
    GameObject          m_goLeftArrow;              // 화살표
    [SerializeField]
    GameObject          m_goRightArrow;             // 화살표
    [SerializeField]
    UITimer             m_uiTimer;                  // 타이머(채팅 도배 불가 때문에)
    [SerializeField]
    UITexture           m_textureMainBG;            // 메인 배경 텍스처
    [SerializeField]
    UILabel             m_lbCreditCount;
    [SerializeField]
    UILabel             m_lbMpCount;
    [SerializeField]
    TsUIToast           m_toast;                    // 토스트 텍스트 출력.
    [SerializeField]
    bool                m_testNoChat;               // 채팅 테스트. 끄고 하면 별로 도움이 안되네.
    /// <summary>
    /// Set from the centered item's Index; multiplied by DEFINE_ROOMCOUNT it gives the first room
    /// index on screen, which both OnRecvRoomInfo and SendJoinRoom use.
    /// </summary>
    int                 m_nowViewPage;              // 현재 내가 보고 있는 페이지 인덱스.
    int                 m_prvViewPage;              // 이전에 내가 보았던 페이지 인덱스
    /// <summary>
    /// Join state machine: None allows a join, JoiningRoom waits for a server answer, and
    /// JoinedRoom means the wait-room popup is in use.
    /// </summary>
    eRoomState          m_roomState;
    eRoomViewType       m_nowViewType;
    /// <summary>
    /// The list item currently drawn as centered; the onCenter handler turns the previous one off
    /// before switching.
    /// </summary>
    TsUIItemRooms       m_itemCenter;
    bool                m_nowDrag;
    /// <summary>
    /// False until the onCenter handler sends a viewmode request for a new page. Drag start and the
    /// arrow clicks clear it so the next centering can send again.
    /// </summary>
    bool                m_center = false;
    /// <summary>
    /// Reset when scrolling stops; the onCenter handler ignores re-centering on the same page for 5
    /// seconds after this time.
    /// </summary>
    float m_dragStartTime = 0;

    /// <summary>
    /// Filled with PLAYER_DATA.roomMAX empty entries on the first roominfo, so that list index
    /// equals room number; WaitFirstResponse treats a non-empty list as the sign that the server
    /// has answered.
    /// </summary>
    List<PLAYER_DATA.ROOM_INFO>     m_listRoomInfo = new List<PLAYER_DATA.ROOM_INFO>();      // 방 정보 ( 서버 마다 틀림. )

    /// <summary>
    /// Blank entries, also created on the first roominfo, that RoomInfoRefresh appends after the
    /// real waiting rooms to pad the Waiting view.
    /// </summary>
    List<PLAYER_DATA.ROOM_INFO>     m_listDummy = new List<PLAYER_DATA.ROOM_INFO>();      // 방 정보 ( 서버 마다 틀림. )

    /// <summary>
    /// Rebuilt by RoomInfoRefresh in the Waiting view. It holds the same ROOM_INFO objects as
    /// m_listRoomInfo, so changing an entry here changes the master list too.
    /// </summary>
    List<PLAYER_DATA.ROOM_INFO>     m_listWaitingRoomInfo = new List<PLAYER_DATA.ROOM_INFO>(); // 대기중 방만

    /// <summary>
    /// The pooled page controllers the list view owns. CenterOnNoticeItem searches them by Index,
    /// so only pages that currently have a controller can be centered by the arrows.
    /// </summary>
    List<TsUIItemRooms>             m_listController = new List<TsUIItemRooms>();

    // ---------------------------------------------------------
    // 방 리스트 Texture.
    Dictionary<string, LoadedTexture> m_dicLoader = new Dictionary<string, LoadedTexture>();
    #endregion

    #region Initialize

    /// <summary>
    /// Wires the list view callbacks before Init and the first Refresh can call them, rebuilds the
    /// controller list with only the first page marked centered, then runs Init.
    /// </summary>
    void Awake()
    {
        m_lvRooms.OnUpdateItem   = OnUpdateItem;
        m_lvRooms.OnGetItemCount = OnGetItemCount;
        m_lvRooms.OnUpdateScrollViewDragging = OnUpdateScrollViewDragging;
        m_lvRooms.onDragStarted  += delegate
        {
            m_nowDrag = true;
            m_center = false;
        };
        m_lvRooms.onStoppedMoving += delegate
        {
            m_dragStartTime = Time.realtimeSinceStartup;
        };
        m_lvRooms.onDragFinished += delegate
        {
            m_nowDrag = false;
        };

        UICenterOnChild uiCenterOnChild = m_lvRooms.m_scItemList.GetComponent<UICenterOnChild>();
        // Runs whenever the scroll view settles on a page. It asks the server for a newly reached
        // page once, moves the centered highlight and updates the arrows.
        uiCenterOnChild.onCenter       += delegate(GameObject centerObj)
        {
            TsUIItemRooms item = centerObj.GetComponent<TsUIItemRooms>();

            // While m_center is true a request for the current approach has already gone out, so
            // only the highlight is updated.
            if (!m_center)
            {
                if (item.Index == m_nowViewPage)
                {
                    // Re-centering on the page already shown within 5 seconds of the scroll
                    // stopping is ignored entirely, highlight included.
                    if(Time.realtimeSinceStartup - m_dragStartTime < 5)
                    {
                        return;
                    }
                }

                if (item.Index != m_nowViewPage)
                {
                    m_center = true;
                    // Sends "viewmode,<type>,<page>", e.g. "viewmode,0,2" for page 2 of the All
                    // view; the answer comes back as a roominfo message.
                    TsMonoSingleton<CoreAsync>.Instance.Enter(string.Format("viewmode,{0},{1}", (int)m_nowViewType, item.Index));
                }

                m_nowViewPage = item.Index;
            }

            if (m_itemCenter != null && m_itemCenter.Index != item.Index)
            {
                m_itemCenter.Center(false);
            }

            centerObj.GetComponent<TsUIItemRooms>().Center(true);

            if (m_itemCenter == null || m_itemCenter.Index != item.Index)
            {
                m_itemCenter = centerObj.GetComponent<TsUIItemRooms>();
            }

            m_goLeftArrow.SetActive(m_nowViewPage  != 0);
            // Hides the right arrow on the last page; e.g. with 20 entries in the list, 20 / 6 =
            // 3, so page 3 is last.
            m_goRightArrow.SetActive(m_nowViewPage != m_currentMaxPage / 6);
        };

        m_listController.Clear();
        m_lvRooms.Init();
        m_lvRooms.GetAllObject(delegate(GameObject goItem)
        {
            TsUIItemRooms item = goItem.GetComponent<TsUIItemRooms>();
            // Only the first controller added starts centered.
            item.Center(m_listController.Count == 0);
            m_listController.Add(item);
        });

        Init();
    }

    /// <summary>
    /// List view callback that fills the page controller at index. It picks the list for the
    /// current view type, hooks room clicks to OnMessageRoom, and for each room with a numeric
    /// folder name loads the song's thumbnail through the texture cache.
    /// </summary>
    public void OnUpdateItem(int index, GameObject go)
    {
        if(null == m_listRoomInfo)
        {
            return;
        }

        TsUIItemRooms item = go.GetComponent<TsUIItemRooms>();
        if (null != item)
        {
            List<PLAYER_DATA.ROOM_INFO> listRoomInfo = null;
            if (m_nowViewType == eRoomViewType.Waiting)
            {
                listRoomInfo = m_listWaitingRoomInfo;
            }
            else
            {
                listRoomInfo = m_listRoomInfo;
            }

            item.Index = index;
            item.OnMessageRoom = OnMessageRoom;
            item.SetInfo(listRoomInfo, index, 0, delegate(string folderName, TsUIItemMatchRoom room)
            {
                if (!string.IsNullOrEmpty(folderName))
                {
                    int iFolderName = 0;
                    // The folder name is taken as a music index; for example "12" loads the
                    // thumbnail of music 12. Text that is not a number is only logged.
                    if(int.TryParse(folderName, out iFolderName))
                    {
                        SetTexture(MakeSongValue(iFolderName), delegate(string str, Texture texture)
                        {
                            room.SetTexture(texture);
                        });
                    }
                    else
                    {
                        TsUtil.LogError("[Error] - folder name not int" + folderName);
                    }
                }
            });
        }
    }

    /// <summary>
    /// Called each time we generate a list item
    /// </summary>
    /// <returns>Number of items it is generating</returns>
    public int OnGetItemCount()
    {
        if (null == m_listRoomInfo)
        {
            return 0;
        }

        List<PLAYER_DATA.ROOM_INFO> listRoomInfo = null;
        if (m_nowViewType == eRoomViewType.Waiting)
        {
                listRoomInfo = m_listWaitingRoomInfo;
        }
        else
        {
            listRoomInfo = m_listRoomInfo;
        }

        // Integer division plus one: 12 rooms give 12 / 6 + 1 = 3 pages, so an exact multiple of
        // six still gets a trailing empty page.
        return listRoomInfo.Count / 6 + 1;
    }

    /// <summary>
    /// Sets up the static parts of the screen: the sort label, the profile, the background (a
    /// looping movie or a registered state callback), the wait-room popup's background and the
    /// credit and MP counts.
    /// </summary>
    protected void Init()
    {
        switch(m_nowViewType)
        {
            case eRoomViewType.Waiting: m_lbSort.text = TsUtil.GetSystemString(eSystemStringType.ZenvaLor_13000044); break;
            case eRoomViewType.All:     m_lbSort.text = TsUtil.GetSystemString(eSystemStringType.ZenvaLor_13000045); break;
        }
        
        m_uiUserInfo.SetMyData();

        // With background video on, the movie plays now and its render texture becomes the
        // background. Otherwise only the state callback is registered, and OnMessageMovieState
        // picks the texture when the mode is reported.
        if (SGT.Global.UseOutGameBGA)
        {
            TsMonoSingleton<TsVideoManagerSGT>.Instance.PlayMovie(TsVideoManagerSGT.eMovieType.OutGame_BG, "common/outgame/mainback.mp4", true, OnMessageMovieState);
            m_textureMainBG.mainTexture = TsMonoSingleton<TsVideoManagerSGT>.Instance.GetRenderTexture(TsVideoManagerSGT.eMovieType.OutGame_BG);
        }
        else
        {
            TsMonoSingleton<TsVideoManagerSGT>.Instance.RegisterMessageCallBack(TsVideoManagerSGT.eMovieType.OutGame_BG, OnMessageMovieState);
            TsMonoSingleton<TsVideoManagerSGT>.Instance.BGAMode(TsVideoManagerSGT.eMovieType.OutGame_BG, false);
        }

        TsUIMultiPlayPopupManager_WaitRoom popup = TsMonoSingleton<TsUIMatchManagerSGT>.Instance.GetPanelInstance<TsUIMultiPlayPopupManager_WaitRoom>(TsUIMultiPlayPopupManager.eOutGamePopup.WaitRoom);
        if(popup != null)
        {
            // Passes the current background texture to the wait-room popup if it already exists.
            popup.SetTexture(m_textureMainBG.mainTexture);
        }

        var userInfoTable = SGT.Table.GetTable<UserInfoTable>();
        if (userInfoTable != null)
        {
            m_lbCreditCount.text = userInfoTable.GetUserCredit().ToString();
            m_lbMpCount.text     = userInfoTable.GetUserMP().ToString();
        }
    }

    /// <summary>
    /// Switches the background to match the movie mode: BGAMode starts the looping movie through a
    /// coroutine, and NoBGAMode shows the default still texture.
    /// </summary>
    void OnMessageMovieState(MoviePlayer.eCurrentState state)
    {
        switch (state)
        {
            case MoviePlayer.eCurrentState.BGAMode:
                StartCoroutine(CorCallMovie());
                break;
            case MoviePlayer.eCurrentState.NoBGAMode:
                m_textureMainBG.mainTexture = TsMonoSingleton<TsVideoManagerSGT>.Instance.GetDefaultTexture(TsVideoManagerSGT.eMovieType.OutGame_BG);
                break;
        }
    }

    /// <summary>
    /// Starts the movie and sets the render texture, then ends after one yielded frame.
    /// </summary>
    IEnumerator CorCallMovie()
    {
        TsMonoSingleton<TsVideoManagerSGT>.Instance.PlayMovie(TsVideoManagerSGT.eMovieType.OutGame_BG, "common/outgame/mainback.mp4", true, OnMessageMovieState);
        m_textureMainBG.mainTexture = TsMonoSingleton<TsVideoManagerSGT>.Instance.GetRenderTexture(TsVideoManagerSGT.eMovieType.OutGame_BG);
        yield return null;
    }

    /// <summary>
    /// Runs each time the lobby shows. If PLAYER_DATA says a room is still live, it rebuilds the
    /// wait room by replaying the server messages locally; otherwise it resets room data and waits
    /// for the first room list.
    /// </summary>
    void OnEnable()
    {
        m_uiTimer.Init();
        // Static hook through which CoreAsync delivers every server command to OnServerMessage;
        // OnDestroy clears it.
        CoreAsync.OnMessageWaitRoomMessage = OnServerMessage;

        if(PLAYER_DATA.IsLiveRoom())
        {
            TsMonoSingleton<CoreAsync>.Instance.Enter("backtoroom");

            // 방에 살아 있어야 이렇게
            m_roomState = eRoomState.JoinedRoom;
            // ResetLobby resets to page 0 of All and sends a viewmode request so the list behind
            // the popup fills.
            ResetLobby(eRoomViewType.All);
            // Replay order matters: "joinroom" opens the WaitRoom popup that "foldername" and
            // "inroomstate" need to be active, and m_roomState must already be JoinedRoom for
            // those two to be handled.
            OnServerMessage("joinroom", string.Empty, PLAYER_DATA.myRoomInfo);
            OnServerMessage("foldername", PLAYER_DATA.myRoomInfo.folderName, "0");
            // A copy of roomUser is passed, so the popup does not hold the shared array.
            OnServerMessage("inroomstate", "rejoin",  new List<PLAYER_DATA.ROOM_USER>(PLAYER_DATA.roomUser));
        }
        else
        {
            PLAYER_DATA.destroyRoomRequest = false;
            PLAYER_DATA.ClearRoomUsers();
            // Keeps the waiting indicator up until the first roominfo arrives.
            StartCoroutine(WaitFirstResponse());

            TsMonoSingleton<CoreAsync>.Instance.Enter("welcometext");
        }
    }
    IEnumerator WaitFirstResponse()
    {
        SGT.UIMain.ActivateWaiting(true); // 및 UI서버 응답 기다림.

        bool bIsActivePopup = false;
        float FirstCallTime = Time.realtimeSinceStartup;

        // Shows the waiting indicator until the first roominfo fills the list. After 30 seconds an
        // OK/Cancel popup offers to leave; Cancel resumes waiting, and the 30 seconds count again
        // from the Cancel.
        while (m_listRoomInfo.Count <= 0)
        {
            if(Time.realtimeSinceStartup - FirstCallTime > DEFINE_WAIT_FIRSTRESPONSE && !bIsActivePopup)
            {
                SGT.UIMain.ActivateWaiting(false);
                bIsActivePopup = true;
                // The popup flag already blocks a second popup; Cancel restarts the clock from the
                // moment it is pressed.
                FirstCallTime  = 0;

                string str = TsUtil.GetSystemString(eSystemStringType.MULTIPLAY_POPUP_WAITROOMRESPONSE);
                TsMonoSingleton<TsUIMatchManagerSGT>.Instance.OpenPopup(TsUIMultiPlayPopupManager.eOutGamePopup.OkCancel, str, () =>
                    {
                        // OK leaves the multiplayer lobby for the out-game scene.
                        SGT.Scene.RunMultiPlayToOutGame();
                    },
                    () => 
                    {
                        SGT.UIMain.ActivateWaiting(true); // 및 UI서버 응답 기다림.
                        FirstCallTime  = Time.realtimeSinceStartup;
                        bIsActivePopup = false;
                    },
                    null);
            }

            yield return null;
        }

        // The loop exits once OnRecvRoomInfo has filled the list, so a prompt that is still open
        // is closed along with the indicator.
        TsMonoSingleton<TsUIMatchManagerSGT>.Instance.ClosePopup(TsUIMultiPlayPopupManager.eOutGamePopup.OkCancel, true);
        SGT.UIMain.ActivateWaiting(false); // 및 UI서버 응답 기다림.
    }

    void OnDestroy()
    {
        // Detaches the static hook so CoreAsync stops calling into a destroyed object.
        CoreAsync.OnMessageWaitRoomMessage = null;
    }

    #endregion

    /// <summary>
    /// 곡이름으로 곡 구하기.
    /// </summary>
    /// <param name="strMusicIndex"></param>
    /// <returns></returns>
    protected TsMusicItemData MakeSongValue(string strMusicIndex)
    {
        int iMusicIndex = 0;
        if (int.TryParse(strMusicIndex, out iMusicIndex))
        {
            return MakeSongValue(iMusicIndex);
        }
        return MakeSongValue(DEFINE_DEFAULT_MUSIC);
    }

    /// <summary>
    /// 고유 인덱스로 곡 구하기.
    /// </summary>
    /// <param name="iMusicIndex"></param>
    /// <returns></returns>
    protected TsMusicItemData MakeSongValue(int iMusicIndex)
    {
        var musicTable      = SGT.Table.GetTable<MusicTable>();
        var musicInfoTable  = SGT.Table.GetTable<MusicInfoTable>();
        var userMusicTable  = SGT.Table.GetTable<UserMusicTable>();
        var musicReviewTabe = SGT.Table.GetTable<MusicReviewPointTable>();
        if (musicTable == null || musicInfoTable == null || userMusicTable == null || musicReviewTabe == null) { return null; }

        MusicData        _cMusic       = musicTable.GetMusicData(iMusicIndex);
        // The info row is looked up for the current SGT.Global.Language.
        MusicInfoData    cMusicInfo    = musicInfoTable.GetMusicInfoData(SGT.Global.Language, iMusicIndex);
        MusicReviewPoint musicReview   = musicReviewTabe.GetMusicReviewPoint(iMusicIndex);

        if (cMusicInfo == null) { Debug.LogWarningFormat("[MusicData] is null ({0})", iMusicIndex); return null; }
        if (_cMusic == null)    { Debug.LogWarningFormat("[MusicData] is null ({0})", iMusicIndex); return null; }
        UserMusicData cUserMusicData = userMusicTable.GetUserMusicData(iMusicIndex);
        if (cUserMusicData != null)
        {
            return new TsMusicItemData(ref _cMusic, ref cMusicInfo, ref musicReview, userMusicTable.GetUserMusicData(iMusicIndex));
        }
        else
        {
            return new TsMusicItemData(ref _cMusic, ref cMusicInfo, ref musicReview);

        }
    }

    /// <summary>
    /// Parses a "roominfo" payload of dot-separated parts, in which part 1 is the view type and
    /// parts 3 to 8 describe up to six rooms. It updates m_listRoomInfo by room number, then calls
    /// RoomInfoRefresh.
    /// </summary>
    private void OnRecvRoomInfo(string s)
    {
        // The first payload creates roomMAX entries in both lists, numbered 0 to roomMAX-1, so
        // later updates can index by room number.
        if (m_listRoomInfo.Count <= 0)
        {
            for (int i = 0; i < PLAYER_DATA.roomMAX; i++)
            {
                m_listRoomInfo.Add(new PLAYER_DATA.ROOM_INFO() { roomNumber = i });
            }
            
            for(int i = 0 ; i < PLAYER_DATA.roomMAX ; ++i)
            {
                m_listDummy.Add(new PLAYER_DATA.ROOM_INFO() { roomNumber = i });
            }
        }

        string[] array = s.Split('.');
        // At least three parts are required; a shorter payload is rejected before any room is
        // touched.
        if (array.Length < 3)
        {
            TsUtil.LogError("[MP] roomInfo Error {0}", s);
            return;
        }

        int iViewType = -1;
        int iViewPage = -1;
        if (int.TryParse(array[1], out iViewType))   // array[1]는 viewmode 값
        {
            m_nowViewType = (eRoomViewType)iViewType;
        }

        // In the Waiting view, the visible page's entries are first marked not waiting. Rooms the
        // server lists again get their flag back below, so rooms missing from the payload drop out
        // of the next Waiting list.
        if (m_nowViewType == eRoomViewType.Waiting)
        {
            for (int i = 0; i < DEFINE_ROOMCOUNT; i++)
            {
                int roomIdx = m_nowViewPage * DEFINE_ROOMCOUNT + i;
                if (roomIdx >= 0 && roomIdx < m_listWaitingRoomInfo.Count)
                {
                    if (m_listWaitingRoomInfo[roomIdx].folderName != string.Empty && m_listWaitingRoomInfo[roomIdx].isWaiting == true)
                    {
                        m_listWaitingRoomInfo[roomIdx].isWaiting = false;
                    }
                }
            }
        }
        
        // array[2]는 viewpage 값
        int iIndex = 3;
        for (int i = 0; i < DEFINE_ROOMCOUNT; i++)
        {
            if (iIndex < array.Length)
            {
                // A part with only a room number resets that room. A part with seven or more comma
                // fields fills it, and anything in between is logged and skipped.
                string[] roomInfo = array[iIndex].Split(',');   // roomInfo[0] 은 roomNumber 값,            roomInfo[1]은 roomMasterName 값,    roomInfo[2]는 roomName 값,
                                                                // roomInfo[3] 은 isRoomPass 값 ("true"),   roomInfo[4]는 userCount 값 ("0"),           roomInfo[5]는 isWaiting 값 ("false");
                                                                // roomInfo[6] 은 folderName 값

                int iRoomNumber = -1;
                // Room numbers outside 0 to m_listRoomInfo.Count-1 are logged and ignored, which
                // keeps the indexing below in range.
                if (!int.TryParse(roomInfo[0], out iRoomNumber) || iRoomNumber < 0 || iRoomNumber >= m_listRoomInfo.Count)
                {
                    TsUtil.LogError("[MP] Roomnumber Error {0}/{1}", roomInfo[0], m_listRoomInfo.Count);
                }
                else if (roomInfo.Length == 1)
                {
                    TsUtil.Log(string.Format("roominfo >>> {0}", iRoomNumber));
                    m_listRoomInfo[iRoomNumber].Init();
                }
                else if (roomInfo.Length < 7)
                {
                    TsUtil.LogError("[MP] roomInfo Error {0}", array[iIndex]);
                }
                else
                {
                    TsUtil.Log(string.Format("roominfo >>> {0},{1},{2},{3},{4},{5},{6}", roomInfo[0], roomInfo[1], roomInfo[2], roomInfo[3], roomInfo[4], roomInfo[5], roomInfo[6]));
                    string bufStr = roomInfo[1];
                    string bufName = roomInfo[2];
                    bool bufIsRoomPass;
                    int bufUserCount;
                    bool bufIsWaiting;
                    string bufFolderName = roomInfo[6];

                    // The update only happens when all three typed fields parse; bool.TryParse
                    // accepts "true" or "false" in any case.
                    if (!bool.TryParse(roomInfo[3], out bufIsRoomPass) || !int.TryParse(roomInfo[4], out bufUserCount) || !bool.TryParse(roomInfo[5], out bufIsWaiting))
                    {
                        TsUtil.LogError("[MP] roomInfo Error {0}", array[iIndex]);
                    }
                    else
                    {
                        // Init runs before the fields are set so nothing from the room's previous
                        // state survives.
                        m_listRoomInfo[iRoomNumber].Init();
                        m_listRoomInfo[iRoomNumber].roomNumber      = iRoomNumber;
                        m_listRoomInfo[iRoomNumber].roomMasterName  = bufStr;
                        m_listRoomInfo[iRoomNumber].roomName        = bufName;
                        m_listRoomInfo[iRoomNumber].isRoomPass      = bufIsRoomPass;
                        m_listRoomInfo[iRoomNumber].userCount       = bufUserCount;
                        m_listRoomInfo[iRoomNumber].isWaiting       = bufIsWaiting;
                        m_listRoomInfo[iRoomNumber].folderName      = bufFolderName;
                    }
                }
            }
            else
            {
                // In the All view, a slot with no part in the payload means the room at that
                // position on the current page is empty, so it is reset. For example, a payload
                // with four room parts on page 1 resets rooms 10 and 11.
                if (m_nowViewType == eRoomViewType.All)
                {
                    int roomIdx = m_nowViewPage * DEFINE_ROOMCOUNT + i;
                    if (roomIdx < m_listRoomInfo.Count)
                    {
                        m_listRoomInfo[roomIdx].Init();
                    }
                }
            }
            iIndex++;
        }
        RoomInfoRefresh();
    }

	/// <summary>
	/// Rebuilds the list the current view shows, sets the page bound used by the arrows, updates
	/// the arrows and refreshes the list view, which calls OnGetItemCount and OnUpdateItem again.
	/// </summary>
	public void RoomInfoRefresh()
	{
        List<PLAYER_DATA.ROOM_INFO> listRoomInfo = null;
        if (m_nowViewType == eRoomViewType.Waiting)
        {
                // Only waiting rooms with a folder name appear in this view. The dummy entries
                // follow them, and the result is cut to 100 entries; for example, 3 waiting rooms
                // plus roomMAX dummies are trimmed only if the total exceeds 100.
                listRoomInfo = m_listRoomInfo.FindAll(x => x.isWaiting == true && x.folderName != string.Empty);
                listRoomInfo.AddRange(m_listDummy);
                if (listRoomInfo.Count > 100)
                {
                    listRoomInfo.RemoveRange(100, listRoomInfo.Count - 100);
                }
                
                m_listWaitingRoomInfo = listRoomInfo;
                // In this view the bound is the entry count, not the room maximum.
                m_currentMaxPage = listRoomInfo.Count;
        }
        else
        {
            listRoomInfo = m_listRoomInfo;
            m_currentMaxPage = PLAYER_DATA.roomMAX;
        }

		m_goLeftArrow.SetActive (m_nowViewPage != 0);
		m_goRightArrow.SetActive (m_nowViewPage != (m_currentMaxPage / 6));
        m_lvRooms.Refresh();
	}

	/// <summary>
	/// DataInfo 가 변경됨으로 Popup의 List 정보는 초기화 된다.
	/// Index 에 맞추어 ScrollView의 X좌표를 조정해준다.
	/// </summary>
	/// <param name="index">Index.</param>
    private void ListDirectFocus(int index)
    {
        // Moves to page index at 800 units per page. The clip offset and the local position move
        // by opposite amounts so the content lines up with the clipping window; page 2 gives an
        // offset of 1600 and a position of -1600.
        m_lvRooms.ScrollView.panel.clipOffset = new Vector3(800 * index, 0);
        m_lvRooms.ScrollView.transform.localPosition = new Vector3(-800 * index, m_lvRooms.ScrollView.transform.localPosition.y);
    }
	#region SetInfomation

	/// <summary>
	/// текстура песни.
	/// </summary>
	/// <param name="itemData"></param>
	/// <param name="index">0...4</param>
	void SetTexture(TsMusicItemData itemData, int index)
	{
		SetTexture(MakeSongValue(itemData.m_iMusicIndex), (str, texture) => 
			{
				m_uiRooms[index].SetTexture(texture);
			});
	}

	/// <summary>
	/// Requests a thumbnail through the cache. A loaded entry answers at once, a loading entry
	/// queues the callback, and an unknown path creates an entry and starts the load. An empty path
	/// answers at once with an empty path and a null texture.
	/// </summary>
	void SetTexture(TsMusicItemData _cMusicItemData, System.Action<string, Texture> callBack)
	{
		string _strAvatarPath = TourUtils.GetLoadPath(_cMusicItemData, false);
		if (string.IsNullOrEmpty(_strAvatarPath))
		{
			if (callBack != null) callBack(string.Empty, null);
			return;
		}
		LoadedTexture loadTexture = null;
		if (m_dicLoader.TryGetValue(_strAvatarPath, out loadTexture))
		{
			// Entries in any other state return without calling back.
			if (loadTexture.m_loadingType == LoadType.Loaded)
			{
				loadTexture.m_refCount++;
				if (callBack != null) callBack(_strAvatarPath, loadTexture.m_texture);
			}
			else if (loadTexture.m_loadingType == LoadType.Loading)
			{
				loadTexture.m_refCount++;
				loadTexture.m_callBack += callBack;
			}
			return;
		}
		else
		{
			loadTexture = new LoadedTexture();
			// The first requester is counted when the load completes, in OnCompleteThumbnail, not
			// here.
			loadTexture.m_refCount = 0;
			loadTexture.m_callBack += callBack;
			// The entry must be stored before LoadThumbnail runs, so a completion can find it even
			// if the loader calls back at once.
			m_dicLoader.Add(_strAvatarPath, loadTexture);

			LoadThumbnail(_cMusicItemData);
		}
	}

	/// <summary>
	/// Drops one reference to a cached thumbnail and removes the entry when the count reaches 0, so
	/// the next SetTexture for that path loads it again. Unknown paths are ignored.
	/// </summary>
	void ReleaseTexture(string strAvatarPath)
	{
		if (strAvatarPath == string.Empty) return;
		LoadedTexture loadTexture = null;

		if (m_dicLoader.TryGetValue(strAvatarPath, out loadTexture))
		{
			loadTexture.m_refCount--;
			if (loadTexture.m_refCount == 0)
			{
				loadTexture.m_texture = null;
				m_dicLoader.Remove(strAvatarPath);
			}
		}
	}
	#endregion
	#region Thumbnail Load
	/// <summary>
    /// 츰네일 로딩...
    /// </summary>
    /// <param name="_cMusicItemData"></param>
    void LoadThumbnail(TsMusicItemData _cMusicItemData)
    {
        if (_cMusicItemData.m_eMusicLoadType == eMusicLoadType.Local_Resource)
        {
            this.LoadAsyncTexture_StreamingAssetsAssetBundle(_cMusicItemData);
        }
        else
        {
            switch (SGT.Global.ResourceLoadType)
            {
                case eResourceLoadType.Local_Resource: { this.LoadAsyncTexture_StreamingAssetsAssetBundle(_cMusicItemData); }  break;
                case eResourceLoadType.Local_AssetBundle: 
                case eResourceLoadType.Server_AssetBundle: { this.LoadAsyncTexture_Server(_cMusicItemData); }  break;
            }
        }
    }
    /// <summary>
    /// StreammingAsset 에서 가져오기
    /// </summary>
    /// <param name="_cMusicItemData"></param>
    void LoadAsyncTexture_StreamingAssetsAssetBundle(TsMusicItemData _cMusicItemData)
    {
        string _strThumbnailAsset    = TsPath.GetAssetName(eAssetBundleType.music, TsMusicAssetType.Image, _cMusicItemData.m_strThumbnail);
        string _strThumbnailAssetBundle = TsPath.GetBundleName(eAssetBundleType.music, TsMusicAssetType.Image, _cMusicItemData.m_strThumbnail);

        SGT.Data.LoadAsync_AssetBundleByStreamingAssets_GetName<Texture>(_strThumbnailAssetBundle, _strThumbnailAsset, OnCompleteThumbnail);
    }
    /// <summary>
    /// 서버에 올려져 있는것 가져오기
    /// </summary>
    /// <param name="_cMusicItemData"></param>
    void LoadAsyncTexture_Server(TsMusicItemData _cMusicItemData)
    {
        string _strThumbnailAsset       = TsPath.GetAssetName(eAssetBundleType.music, TsMusicAssetType.Image, _cMusicItemData.m_strMusicName);
        string _strThumbnailAssetBundle = TsPath.GetBundleName(eAssetBundleType.music, TsMusicAssetType.Image, _cMusicItemData.m_strMusicName);

        SGT.Data.LoadAsync_ForceServerAssetBundle_GetName<Texture>(_strThumbnailAssetBundle, _strThumbnailAsset, OnCompleteThumbnail);
    }

    /// <summary>
    /// Load completion. The entry is found only if the path passed back equals the key SetTexture
    /// stored. It marks the entry Loaded, keeps the texture, counts the first requester and calls
    /// every queued callback once.
    /// </summary>
    void OnCompleteThumbnail(string path, Texture _cTexture)
    {
        LoadedTexture loadTexture = null;
        if (m_dicLoader.TryGetValue(path, out loadTexture))
        {
            // A completion for an entry that is already Loaded, or that ReleaseTexture removed, is
            // ignored.
            if (loadTexture.m_loadingType == LoadType.Loading)
            {
                loadTexture.m_loadingType = LoadType.Loaded;

                loadTexture.m_texture = _cTexture;
                loadTexture.m_refCount++;
                if (loadTexture.m_callBack != null)
                {
                    loadTexture.m_callBack(path, _cTexture);
                }
            }
        }
        return;
    }
    #endregion

    #region On Event.
    /// <summary>
    /// List Item 갯수.
    /// </summary>
    /// <returns></returns>
    int GetItemCount()
    {
		if (m_nowViewType == eRoomViewType.Waiting)
		{
			return m_listWaitingRoomInfo.Count / DEFINE_ROOMCOUNT + 1;
		}

		return m_listRoomInfo.Count / DEFINE_ROOMCOUNT + 1;
    }

    /// <summary>
    /// Centers the page to the left of the current one, doing nothing on page 0. If nothing is
    /// centered yet it recenters first so there is a page to start from.
    /// </summary>
    public void OnMessageSongLeft()
    {
        UICenterOnChild uiCenterOnChild = m_lvRooms.ScrollView.GetComponent<UICenterOnChild>();
        if (uiCenterOnChild != null)
        {
            if (uiCenterOnChild.centeredObject == null)
            {
                uiCenterOnChild.Recenter();
            }

            if (uiCenterOnChild.centeredObject != null)
            {
                TsUIItemRooms ui_item_noitce = uiCenterOnChild.centeredObject.GetComponent<TsUIItemRooms>();
                if (ui_item_noitce != null)
                {
                    if (ui_item_noitce.Index > 0)
                    {
                        // 한칸 왼쪽 아이템
                        TsUIItemRooms ui_item_after = CenterOnNoticeItem(ui_item_noitce.Index - 1);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Centers the page to the right of the current one, stopping at GetItemCount() - 1, the last
    /// page.
    /// </summary>
    public void OnMessageSongRight()
    {
        UICenterOnChild uiCenterOnChild = m_lvRooms.ScrollView.GetComponent<UICenterOnChild>();
        if (uiCenterOnChild != null)
        {
            if (uiCenterOnChild.centeredObject == null)
            {
                uiCenterOnChild.Recenter();
            }

            if (uiCenterOnChild.centeredObject != null)
            {
                TsUIItemRooms ui_item_noitce = uiCenterOnChild.centeredObject.GetComponent<TsUIItemRooms>();
                if (ui_item_noitce != null)
                {
                    if (ui_item_noitce.Index < GetItemCount() - 1)
                    {
                        // 한칸 오른쪽 아이템
                        TsUIItemRooms ui_item_before = CenterOnNoticeItem(ui_item_noitce.Index + 1);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Called while the list is dragged, so the page index and arrows follow the item under the
    /// center before onCenter fires.
    /// </summary>
    private void OnUpdateScrollViewDragging(int index)
    {
        // 스크롤 뷰 드래그 이벤트 처리
        UICenterOnChild uiCenterOnChild = m_lvRooms.ScrollView.GetComponent<UICenterOnChild>();
        GameObject centerObj = uiCenterOnChild.centeredObject;
        if (centerObj != null)
        {
            TsUIItemRooms item = centerObj.GetComponent<TsUIItemRooms>();
            if (item != null)
            {
                SetSelectInfo(item);
            }
        }
    }

    /// <summary>
    /// Records the page and updates the arrows without sending a server request.
    /// </summary>
    private void SetSelectInfo(TsUIItemRooms item)
    {
        m_nowViewPage = item.Index;
        
        m_goLeftArrow.SetActive (m_nowViewPage != 0);
        m_goRightArrow.SetActive(m_nowViewPage != (m_currentMaxPage / 6));
    }

    /// <summary>
    /// Select 된 item을 찾아 center로 보낸다.
    /// </summary>
    /// <param name="index">selected item index</param>
    /// <returns></returns>
    private TsUIItemRooms CenterOnNoticeItem(int index)
    {
        List<TsUIItemRooms> listController = new List<TsUIItemRooms>(m_listController);
        int idx = listController.FindIndex(delegate(TsUIItemRooms x) {return  x.Index == index;});
        
		if (idx >= 0)
		{
			UICenterOnChild uiCenterOnChild = m_lvRooms.ScrollView.GetComponent<UICenterOnChild>();
			uiCenterOnChild.CenterOn(listController[idx].transform);
            return listController[idx];
        }
        return null;
    }
    /// <summary>
    /// 방 클릭 시 곡 캐시 갱신 여부를 확인한 뒤 방 참여를 요청한다.
    /// </summary>
    /// <param name="roomIdx"></param>
    private void OnMessageRoom(int roomIdx)
    {
        SGT.UIMain.ActivateWaiting(true); // 및 UI서버 응답 기다림.

        SGT.API.ReqGetCache(eMusicCacheType.All, delegate(music.getCacheReturn response)
        {
            // A newer server Uptime means the local song data is out of date, so the player is
            // sent to patching; the waiting indicator is not cleared on this path.
            if (response.Data.Uptime > SGT.Data.Load_Uptime())
            {
                SGT.UIMain.OpenPopup(eSystemStringType.MULTIPLAY_POPUP_UPDATEMUSIC, delegate
                {
                    SGT.Scene.RunMultiPlayToPatch();
                });
            }
            else
            {
                SGT.UIMain.ActivateWaiting(false); // 및 UI서버 응답 기다림 제거

                var sourceList = (m_nowViewType == eRoomViewType.Waiting ? m_listWaitingRoomInfo : m_listRoomInfo);

                // Out-of-range indices from the list slot are dropped silently.
                if(roomIdx < 0 || roomIdx >= sourceList.Count)
                {
                    return;
                }

                SendJoinRoom(sourceList[roomIdx].roomNumber);
            }
        }, OnError_GetCache);
    }
    /// <summary>
    /// Starts a join unless one is already running or a room is joined. Password rooms open a
    /// password popup, and the join is sent from its confirm callback.
    /// </summary>
    private void SendJoinRoom(int roomIdx)
    {
        TsUtil.Log("Click_JoinButton -> roomNumber : " + roomIdx);

        if (m_roomState != eRoomState.None) { return; }

        int realRoomIdx = 0;
        // Adds the current page's first index to the value passed in; for example, page 1 and a
        // value of 2 give 2 + 1 * 6 = 8, which is then used to index m_listRoomInfo.
        realRoomIdx += roomIdx + (m_nowViewPage * DEFINE_ROOMCOUNT);

        // 패스워드가 있으면 방 참여창을 팝업.
        if (m_listRoomInfo[realRoomIdx].isRoomPass == true)
        {
            TsMonoSingleton<TsUIMatchManagerSGT>.Instance.OpenPopup<string>(TsUIMultiPlayPopupManager.eOutGamePopup.JoinPassRoom, m_listRoomInfo[realRoomIdx].roomName,
                () =>
                {
                    TsUIMultiPlayPopupManager_JoinPassRoom passwordDlg
                        = TsMonoSingleton<TsUIMatchManagerSGT>.Instance.PopupInstance<TsUIMultiPlayPopupManager_JoinPassRoom>(TsUIMultiPlayPopupManager.eOutGamePopup.JoinPassRoom);
                    if (passwordDlg != null)
                    {
                        JoinRoom(realRoomIdx, passwordDlg.PassWord);
                    }
                },
                () => { },
                null);
        }
        else
        {
            JoinRoom(realRoomIdx, string.Empty);
        }
    }

    /// <summary>
    /// Failure path for the cache request: logs the message and removes the waiting indicator so
    /// the lobby is usable again.
    /// </summary>
    private void OnError_GetCache(common.errorRetCode _errorRetCode, bool _bUseOpenPopup)
    {
        Debug.LogFormat("[OnError_GetCache] {0}", _errorRetCode.Errmsg);
        SGT.UIMain.ActivateWaiting(false); // 및 UI서버 응답 기다림 제거
    }
    /// <summary>
    /// Marks the join as pending and sends "joinroom" followed directly by the index, e.g.
    /// "joinroom8", with ",&lt;Base64 password&gt;" appended when a password is given. The server
    /// answer in OnServerMessage moves the state on.
    /// </summary>
    private void JoinRoom(int realRoomIdx, string passWord)
    {
        m_roomState = eRoomState.JoiningRoom;
        StringBuilder strBuilder = new StringBuilder();
        strBuilder.Append("joinroom");
        strBuilder.Append(realRoomIdx);

        if (string.IsNullOrEmpty(passWord) == false)
        {
            strBuilder.AppendFormat(",{0}", TsUtil.Base64Encoding(passWord));
        }

        TsMonoSingleton<CoreAsync>.Instance.Enter(strBuilder.ToString());
    }

    /// <summary>
    /// Clearing m_center lets the next onCenter send a viewmode request. The stored time starts the
    /// onCenter handler's 5-second same-page window now.
    /// </summary>
    public void OnMessageClickLeft()
    {
        m_center = false;
        m_dragStartTime = Time.realtimeSinceStartup;
        OnMessageSongLeft();
    }

    /// <summary>
    /// Like the left click, but a zero time means the 5-second same-page check in onCenter never
    /// holds back the next centering.
    /// </summary>
    public void OnMessageClickRight()
    {
        m_center = false;
        m_dragStartTime = 0;
        OnMessageSongRight();
    }
    
    /// <summary>
    /// 방 만들기
    /// </summary>
	public void OnMessageClickCreateRoom()
	{
		TsMonoSingleton<TsUIMatchManagerSGT>.Instance.OpenPopup<string>(TsUIMultiPlayPopupManager.eOutGamePopup.CreateRoom, string.Empty, () => 
            {
            }, 
            () =>
            {
            }, 
            () =>
            {
            });
    }
    
    /// <summary>
    /// 빠른 시작 버튼
    /// </summary>
    public void OnMessageClickQuickJoin()
    {
        if (m_roomState != eRoomState.None) { return; }

        m_roomState = eRoomState.JoiningRoom;

        // 요청을 보낸다
        TsMonoSingleton<CoreAsync>.Instance.Enter("quickjoin");
    }

    /// <summary>
    /// 아웃 게임으로
    /// Exit 버튼
    /// </summary>
    public void OnMessageClickToOutgame()
    {
        if (TsMonoSingleton<CoreAsync>.Exists == true)
        {
            TsMonoSingleton<CoreAsync>.Instance.SetDisconnect();
        }
        else
        {
            SGT.Scene.RunMultiPlayToOutGame();
        }
    }

    /// <summary>
    /// 방 정렬 하기
    /// </summary>
    public void OnMessageClickSort()
    {
        int iSelector = (int)m_nowViewType;
        if ((int)m_nowViewType == 0)
        {
            iSelector = 1;
        }
        else
        {
            iSelector = 0;
        }

        ResetLobby((eRoomViewType)iSelector);
    }

    /// <summary>
    /// Switches the view type, resets to page 0, rebuilds the list view and its controllers,
    /// scrolls back to the start and asks the server for that page.
    /// </summary>
    private void ResetLobby(eRoomViewType viewType)
    {
        m_nowViewType = viewType;
        m_nowViewPage = 0;

        // Shows the enum name in capitals, e.g. "WAITING", in place of the localized text Init
        // set.
        m_lbSort.text = m_nowViewType.ToString().ToUpper();

        m_lvRooms.Init();

        RoomListClear();

        m_lvRooms.Refresh();

        DirectScrollViewCenter();

        UICenterOnChild uiCenterOnChild = m_lvRooms.ScrollView.GetComponent<UICenterOnChild>();
        if (uiCenterOnChild != null)
        {
            uiCenterOnChild.Recenter();
        }

        TsMonoSingleton<CoreAsync>.Instance.Enter(string.Format("viewmode,{0},{1}", (int)m_nowViewType, m_nowViewPage));
    }

    /// <summary>
    /// Same as ResetLobby but keeps a chosen page number; after leaving a room it is called with
    /// page 0.
    /// </summary>
    private void ResetRooms(eRoomViewType viewType, int viewPage)
    {
        m_nowViewType = viewType;
        m_nowViewPage = viewPage;

        m_lbSort.text = m_nowViewType.ToString().ToUpper();

        m_lvRooms.Init();

        RoomListClear();

        m_lvRooms.Refresh();

        DirectScrollViewCenter();

        UICenterOnChild uiCenterOnChild = m_lvRooms.ScrollView.GetComponent<UICenterOnChild>();
        if (uiCenterOnChild != null)
        {
            uiCenterOnChild.Recenter();
        }

        TsMonoSingleton<CoreAsync>.Instance.Enter(string.Format("viewmode,{0},{1}", (int)m_nowViewType, m_nowViewPage));
    }

    /// <summary>
    /// Snaps the scroll view to its start position; the position and the clip offset move by
    /// opposite amounts, 70 and -70, so the content stays aligned with the clip area.
    /// </summary>
    private void DirectScrollViewCenter()
    {
        m_lvRooms.ScrollView.gameObject.transform.localPosition = new Vector3(70, 0, 0);
        m_lvRooms.Panel.clipOffset = new Vector2(-70, 0);
    }

    /// <summary>
    /// Rebuilds m_listController from the list view's current objects, marking only the first as
    /// centered and remembering it in m_itemCenter so the onCenter handler can turn it off later.
    /// </summary>
    private void RoomListClear()
    {
        m_listController.Clear();
        m_lvRooms.GetAllObject(delegate(GameObject goItem)
        {
            TsUIItemRooms item = goItem.GetComponent<TsUIItemRooms>();
            item.Center(m_listController.Count == 0);
            if(m_listController.Count == 0)
            {
                m_itemCenter = item;
            }
            m_listController.Add(item);
        });
    }

    #endregion

    #region Chat

    /// <summary>
    /// Sends the chat text after the bad-word filter replaces masked words. The input is then
    /// hidden and the button dimmed for 5 seconds by m_uiTimer, even when the text was empty, to
    /// limit message flooding.
    /// </summary>
    public void OnCharSummit()
    {
        // While the input is hidden by the cooldown, a submit does nothing.
        if (m_uiCharInput.gameObject.activeSelf == false) { return; }
        string str_chat = m_uiCharInput.value;

        if (!string.IsNullOrEmpty(str_chat))
        {
            str_chat = Crosstales.BWF.BWFManager.ReplaceAll(str_chat, Crosstales.BWF.Model.ManagerMask.BadWord);
            // 내용을 서버에 전송한다
            TsMonoSingleton<CoreAsync>.Instance.Enter("chat" + str_chat);
        }

        m_spChatBtn.color            = new Color(1, 1, 1, 0.3764706f);
        m_uiCharInput.value          = string.Empty;
        m_uiCharInput.isSelected     = false;
        m_uiCharInput.gameObject.SetActive(false);

        // The timer callback restores the button colour and shows the input again.
        m_uiTimer.SetTime(5, () =>
        {
            m_spChatBtn.color        = Color.white;
            m_uiCharInput.gameObject.SetActive(true);
        });
    }

    #endregion

    #region Server Connect

    /// <summary>
    /// Dispatches each server command. Several cases act only in a given m_roomState, so stray
    /// replies after the state has moved on are ignored. OnEnable and the "foldername" case also
    /// call it locally to replay state.
    /// </summary>
    public void OnServerMessage(string command, string value, object param)
    {
        switch (command)
        {
            #region 방정보 받기
            case "fullroom":
            case "notawaitroom":
            case "emptyroom":
                // Room-full, not-waiting and empty-room replies end a pending join and show the
                // quick-join failure popup.
                if (m_roomState == eRoomState.JoiningRoom)
                {
                    // 타 게임 방에 참여에 실패했다 다시 시도해주세요.
                    m_roomState = eRoomState.None;
                    string str = TsUtil.GetSystemString(eSystemStringType.MULTIPLAY_POPUP_QUICKJOINFAIL);
                    TsMonoSingleton<TsUIMatchManagerSGT>.Instance.OpenPopup(TsUIMultiPlayPopupManager.eOutGamePopup.Ok, str, () =>
                        {
                            // Error 에서 모으에 적용되니 팝업이 연속으로 호출될때 취소 버튼을 누르면 멈출수 있음
                            TsUIMultiPlayPopupManager_JoinPassRoom passwordDlg
                                = TsMonoSingleton<TsUIMatchManagerSGT>.Instance.PopupInstance<TsUIMultiPlayPopupManager_JoinPassRoom>(TsUIMultiPlayPopupManager.eOutGamePopup.JoinPassRoom);
                            // The OK callback closes a password popup that is still open, so it
                            // does not stay behind the failure message.
                            if (passwordDlg.gameObject.activeSelf)
                            {
                                passwordDlg.OnUIEventCancel();
                            }
                        },
                        () => { },
                        null);
                }
                break;
            case "passerror":
                if (m_roomState == eRoomState.JoiningRoom)
                {
                    // 입력하신 비밀번호가 일치하지 않습니다. 다시 입력해주세요.
                    m_roomState = eRoomState.None;
                    string str = TsUtil.GetSystemString(eSystemStringType.MULTIPLAY_POPUP_INCORRECTPASS);
                    TsMonoSingleton<TsUIMatchManagerSGT>.Instance.OpenPopup(TsUIMultiPlayPopupManager.eOutGamePopup.Ok, str,
                        () => { },
                        () => { },
                        null);
                }
                break;
            #endregion

            #region 방입장 or 퇴장
            case "joinroom":
                // Becoming JoinedRoom enables the in-room cases below. The join and create popups
                // are closed and the wait-room popup opens.
                m_roomState = eRoomState.JoinedRoom;
                TsMonoSingleton<TsUIMatchManagerSGT>.Instance.ClosePopup(TsUIMultiPlayPopupManager.eOutGamePopup.JoinPassRoom);
                TsMonoSingleton<TsUIMatchManagerSGT>.Instance.ClosePopup(TsUIMultiPlayPopupManager.eOutGamePopup.CreateRoom);
                TsMonoSingleton<TsUIMatchManagerSGT>.Instance.OpenPopup<List<PLAYER_DATA.ROOM_USER>>(TsUIMultiPlayPopupManager.eOutGamePopup.WaitRoom, null,
                    () => { },
                    () => { },
                    () => { });

                {
                    TsUIMultiPlayPopupManager_WaitRoom popup = TsMonoSingleton<TsUIMatchManagerSGT>.Instance.GetPanelInstance<TsUIMultiPlayPopupManager_WaitRoom>(TsUIMultiPlayPopupManager.eOutGamePopup.WaitRoom);
                    if (popup != null)
                    {
                        // param must be a ROOM_INFO or null; the name and number are shown only
                        // when it is not null.
                        PLAYER_DATA.ROOM_INFO bufRoomInfo = (PLAYER_DATA.ROOM_INFO)param;
                        if (bufRoomInfo != null)
                        {
                            popup.SetRoomInfo(bufRoomInfo.roomName, bufRoomInfo.roomNumber);
                        }
                    }
                }
                break;
            case "inroomstate":
                if (m_roomState == eRoomState.JoinedRoom)
                {
                    TsUIMultiPlayPopupManager_WaitRoom popup = TsMonoSingleton<TsUIMatchManagerSGT>.Instance.GetPanelInstance<TsUIMultiPlayPopupManager_WaitRoom>(TsUIMultiPlayPopupManager.eOutGamePopup.WaitRoom);
                    if (popup != null && popup.isActiveAndEnabled)
                    {
                        // "rejoin" comes from OnEnable replaying a live room; the music is
                        // restored from SGT.Global.MusicItemData before the user list is drawn.
                        if(value == "rejoin")
                        {
                            popup.SetMusicInfo(SGT.Global.MusicItemData, true);
                        }
                        popup.RefreshInfo((List<PLAYER_DATA.ROOM_USER>)param, false);
                    }
                }
                break;
            case "destroyroom":
                if (m_roomState == eRoomState.JoinedRoom)
                {
                    TsMonoSingleton<TsUIMatchManagerSGT>.Instance.ClosePopup(TsUIMultiPlayPopupManager.eOutGamePopup.WaitRoom, true);
                    m_roomState = eRoomState.None;

                    // Room gone: the popup closes and the lobby reloads at page 0 of the current
                    // view.
                    ResetRooms(m_nowViewType, 0);
                }
                break;

            // Being kicked and confirming an exit are handled like a destroyed room.
            case "yourefire":
            case "exitroom_confirm":
                if (m_roomState == eRoomState.JoinedRoom)
                {
                    TsMonoSingleton<TsUIMatchManagerSGT>.Instance.ClosePopup(TsUIMultiPlayPopupManager.eOutGamePopup.WaitRoom, true);
                    m_roomState = eRoomState.None;
                    ResetRooms(m_nowViewType, 0);
                }
                break;
            #endregion

            #region 방정보 패킷
            case "roominfo":
                OnRecvRoomInfo(value);
                break;
            #endregion

            #region 방 유저 정보 패킷
            // value is the room's music folder name, passed to MakeSongValue(string). A param of
            // "1" marks a change made by the room master.
            case "foldername":
                if (m_roomState == eRoomState.JoinedRoom)
                {
                    TsUIMultiPlayPopupManager_WaitRoom popup = TsMonoSingleton<TsUIMatchManagerSGT>.Instance.GetPanelInstance<TsUIMultiPlayPopupManager_WaitRoom>(TsUIMultiPlayPopupManager.eOutGamePopup.WaitRoom);
                    if (popup != null && popup.isActiveAndEnabled)
                    {
                        popup.SetMusicInfo(MakeSongValue(value), true);

                        if (param != null && param is string && (string)param == "1") // 방장이 음악을 바꾸게 되면 Ready 상태를 OFF함.
                        {
                            // Every non-master user's ready flag is cleared, then "inroomstate" is
                            // replayed with a copy of the users so the popup redraws.
                            for (int i = 0; i < PLAYER_DATA.roomUser.Length; i++)
                            {
                                if (PLAYER_DATA.roomUser[i].isRoomMaster != true)
                                {
                                    PLAYER_DATA.roomUser[i].isRoomReady = false;
                                }
                            }
                            OnServerMessage("inroomstate", string.Empty, new List<PLAYER_DATA.ROOM_USER>(PLAYER_DATA.roomUser));
                        }
                    }
                }
                break;

            case "roomstartgame":
                if (m_roomState == eRoomState.JoinedRoom)
                {
                    TsUIMultiPlayPopupManager_WaitRoom popup = TsMonoSingleton<TsUIMatchManagerSGT>.Instance.GetPanelInstance<TsUIMultiPlayPopupManager_WaitRoom>(TsUIMultiPlayPopupManager.eOutGamePopup.WaitRoom);
                    if (popup != null && popup.isActiveAndEnabled)
                    {
                        popup.StartGame();
                    }
                }
                break;
            #endregion

            #region 채팅 우주 붕붕붕 ( Command :  view_user, view_system )
            case "view_user":
                // A return inside the switch leaves OnServerMessage just as break would.
                if (m_testNoChat) { return; }
                // Pipe-separated fields: 0 nickname, 1 sound, 2 icon, 3 country, 4 message, and an
                // optional 5 grade; fewer than five fields drops the message.
                string[] userMessage = value.Split('|');
                if(userMessage.Length < 5) { return; }

                string nickName   = userMessage[0];

                int soundIdx = 1;
                if(!int.TryParse(userMessage[1], out soundIdx))
                {
                    // Fallbacks differ: an unreadable sound gives 1, an unreadable icon gives -1,
                    // and the grade is 1 when absent and -1 when unreadable.
                    soundIdx = 1;
                }
                
                int iconIdx  = 1;
                if(!int.TryParse(userMessage[2], out iconIdx))
                {
                    iconIdx = -1;
                }

                int gradeIdx = 1;
                if(userMessage.Length >= 6)
                {
                    if(!int.TryParse(userMessage[5], out gradeIdx))
                    { 
                        gradeIdx = -1;
                    }
                }

                string countryIdx = userMessage[3];
                string message    = userMessage[4];

                TsUIMultiPlayPopupManager_WaitRoom popupWaitRoom = TsMonoSingleton<TsUIMatchManagerSGT>.Instance.GetPanelInstance<TsUIMultiPlayPopupManager_WaitRoom>(TsUIMultiPlayPopupManager.eOutGamePopup.WaitRoom);
                // Chat goes to the wait room when its popup is active, otherwise to the lobby
                // chat, flagged as the player's own when the nickname matches.
                if(popupWaitRoom != null && popupWaitRoom.isActiveAndEnabled)
                {
                    popupWaitRoom.ChatPush(iconIdx, message);
                }
                else
                {
                    m_uiChat.Push(soundIdx, gradeIdx, nickName, message, nickName == TsUtil.GetMyNicknameOrID(), TsUtil.FormatStringToEnum<eCountry>(countryIdx));
                }
                break;
            case "view_system":
                if (m_testNoChat) { return; }
                m_uiChat.PushSystem(value);
                break;
                #endregion
            case "dontquickjoin":
                // 퀵 조인에 실패없습니다. 다시 시도해주세요
                m_roomState = eRoomState.None;
                string str_dontjoin = TsUtil.GetSystemString(eSystemStringType.MULTIPLAY_POPUP_QUICKJOINFAIL);
                TsMonoSingleton<TsUIMatchManagerSGT>.Instance.OpenPopup(TsUIMultiPlayPopupManager.eOutGamePopup.Ok, str_dontjoin, () => { }, 
                    () => { }, 
                    null);
                break;
            case "toast":
                m_toast.Push(value);
                break;
        }
    }

    /// <summary>
    /// Values run None 0, CreateingRoom 1, JoiningRoom 2, JoinedRoom 3.
    /// </summary>
    public enum eRoomState
    {
        None = 0,
        CreateingRoom,
        JoiningRoom, 
        JoinedRoom,
    };

    /// <summary>
    /// OnMessageClickSort flips between exactly these two values, 0 and 1, and the "viewmode"
    /// request sends them as integers.
    /// </summary>
    public enum eRoomViewType
    {
        All = 0,
        Waiting
    }
    #endregion
}
