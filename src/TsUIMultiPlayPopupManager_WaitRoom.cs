/*
 * Runs a multiplayer waiting-room popup. It shows the room's user slots, the selected song with
 * its levels and medals, the difficulty, note speed, mirror and credit toggles, and the start and
 * ready buttons. Player actions go out as text commands through CoreAsync.Instance.Enter, such as
 * "kick", "difficulty", "chat" and "roomgamestart". RefreshInfo works out whether the local user
 * leads or is ready, then calls SetButton, which calls SetButtonCredit to pick the visible start
 * or ready button. SetPopup clears m_isSetting and SetMusicInfo sets it, so the credit and mirror
 * toggles only act once a song has been applied.
 */
#region Libraries
using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
#endregion Libraries


public class TsUIMultiPlayPopupManager_WaitRoom : TsUIOutGamePopupManager_Base, ITsPopupInputInterface< List< PLAYER_DATA.ROOM_USER > >
{
	#region Defines
	/// <summary>
	/// Music index that SetDefaultDifficult checks when no song is passed in, to decide whether the
	/// Extra toggle is shown.
	/// </summary>
	private const int DEFINE_DEFAULT_MUSIC = 5;
	#endregion Defines
	
	#region Unity Methods
    /// <summary>
    /// Runs Init on every activation, so timers, labels, credit counts and difficulty state are
    /// rebuilt each time the popup reopens.
    /// </summary>
    private void OnEnable()
	{
        Init();
	}
	#endregion Unity Methods

    #region Virtual Methods
    /// <summary>
    /// Opens an OK/Cancel confirmation first. Only the OK callback sends "exitroom" and stops the
    /// music-select background movie. Cancel does nothing, so the room stays open.
    /// </summary>
    public override void OnUIEventCancel()
	{
        string ok = TsUtil.GetSystemString(eSystemStringType.MULTIPLAY_POPUP_EXITROOM);

        TsMonoSingleton<TsUIMatchManagerSGT>.Instance.OpenPopup(TsUIMultiPlayPopupManager.eOutGamePopup.OkCancel, ok,
        () =>
        {
            TsMonoSingleton<CoreAsync>.Instance.Enter("exitroom");

			TsMonoSingleton<TsVideoManagerSGT>.Instance.StopMovie( TsVideoManagerSGT.eMovieType.OutGame_MusicSelectBG, false );
        },
        () =>
        {
        });
	}
	#endregion Virtual Methods

    #region User Define Methods
    /// <summary>
    /// Resets the three timers, the chat button and the MP and credit labels. The MP and credit
    /// labels are skipped if UserInfoTable is missing. It then sets up the slot boxes, fixes the
    /// Extra toggle and difficulty, and reloads the background. LoadAsyncBGA returns at once while
    /// no song has been set.
    /// </summary>
    private void Init()
    {
        m_uiTimer.Init();
        m_uiTimerReady.Init();
        m_uiTimerDifficulty.Init();

        m_spChatBtn.color = Color.white;
        m_lbRedyCreditCount.text = "-1";
        m_uiCharInput.gameObject.SetActive(true);

        UserInfoTable userInfoTable = SGT.Table.GetTable<UserInfoTable>();
        if (userInfoTable != null)
        {
            m_lbMpCount.text = userInfoTable.GetUserMP().ToString();
            m_lbCreditCount.text = userInfoTable.GetUserCredit().ToString();
        }

        m_uiUserInfo.SetMyData();
        
        // 한번만
        if (!m_init)
        {
            // This block is reached only while m_init is false. Only SetInfo sets m_init, so each
            // enable before SetInfo runs hands the shared asset loader to every slot box again.
            for (int i = 0; i < m_uiUserBox.Length; i++)
            {
                m_uiUserBox[i].AssetLoader = m_assetLoader;
                m_uiUserBox[i].Init();
            }
        }

        // Must run before SetDifficult. SetDefaultDifficult may lower a global EXTRA to LEGEND
        // when the Extra toggle is hidden. Reversed, EXTRA would be selected behind a hidden
        // toggle.
        SetDefaultDifficult( null );
		SetDifficult( SGT.Global.Difficulty, true );
        LoadAsyncBGA();
    }

    /// <summary>
    /// Re-enables the credit toggle, which a ready click may have disabled, and clears every slot
    /// box. StopAllCoroutines can cut SendCall off before its final ActivateWaiting(false), so the
    /// waiting indicator is switched off here when the main UI manager still exists.
    /// </summary>
    private void OnDisable()
    {
        SetActiveUseCredit(true);

        for (int i = 0; i < m_uiUserBox.Length; i++)
        {
            m_uiUserBox[i].Init();
        }

        StopAllCoroutines();

        if (TsMonoSingleton<TsUIMainManagerSGT>.Exists == true)
        {
            SGT.UIMain.ActivateWaiting(false);
        }
    }

    public void SetTexture(Texture texture)
    {
        m_textureMainBG.mainTexture = texture;
    }
    
    public void SetRoomInfo(string roomName, int roomNum)
    {
        m_lbRoomName.text = roomName;
        // The room number is shown one-based: roomNum 0 displays as the system string followed by
        // 1.
        m_lbRoomNumber.text = string.Format("{0} {1}", TsUtil.GetSystemString(eSystemStringType.ZenvaLor_13000049), roomNum + 1);
    }

	/// <summary>
	/// Makes two passes over the list. The first finds the local user's entry by SGT.API.UserID and
	/// sets m_isLeader or m_isReady; if no entry matches, both stay false. The second pass fills or
	/// clears the slot boxes and ANDs readiness, with the room master counted as ready. Example:
	/// master, one ready user and one unready user give allReady false. An empty list leaves
	/// allReady true.
	/// </summary>
	public void RefreshInfo( List< PLAYER_DATA.ROOM_USER > listUser, bool init )
    {
        if (listUser == null) return;

		m_isReady = false;
		m_isLeader = false;
		for( int i = 0; i < listUser.Count; ++i )
		{
			PLAYER_DATA.ROOM_USER roomUser = listUser[ i ];
			if( roomUser == null )											{ continue; }
			// Entries whose slotNum is outside 0 to 5 are skipped in both passes, so they neither
			// fill a box nor affect readiness.
			if( roomUser.slotNum < 0 || roomUser.slotNum >= 6 )				{ continue; }
			if( roomUser.userId != SGT.API.UserID )							{ continue; }

			if( roomUser.isRoomMaster )		{ m_isLeader = true; }
			else							{ m_isReady = roomUser.isRoomReady; }
			// Stops at the first match, so any later entry with the same userId is ignored.
			break;
		}

		bool allReady = true;
		for( int i = 0; i < listUser.Count; ++i )
		{
			PLAYER_DATA.ROOM_USER roomUser = listUser[ i ];
			if( roomUser == null )											{ continue; }
			if( roomUser.slotNum < 0 || roomUser.slotNum >= 6 )				{ continue; }

			// An entry with an empty userId marks a vacant slot. Its box is reset and it is left
			// out of the allReady check.
			bool isEmpty = string.IsNullOrEmpty( roomUser.userId );
			if( isEmpty )
			{
				m_uiUserBox[ roomUser.slotNum ].Init();
				continue;
			}

			allReady &= roomUser.isRoomMaster || roomUser.isRoomReady;
			m_uiUserBox[ roomUser.slotNum ].AssetLoader = m_assetLoader;
			m_uiUserBox[ roomUser.slotNum ].OnMessageDelegate = OnMessageUserSlot;
			// m_isLeader comes from the first pass, so that pass must finish before any box is
			// filled. The level string goes through int.Parse, which throws on text that is not a
			// number.
			m_uiUserBox[ roomUser.slotNum ].SetRoomUserBox( i, int.Parse(roomUser.level), roomUser.nick, roomUser.position_int, roomUser.iconNumber, roomUser.isRoomMaster, m_isLeader, roomUser.isRoomReady, roomUser.country, roomUser.titleIdx, roomUser.userSep );
		}
		SetButton( allReady );
	}
    
    /// <summary>
    /// Clears every slot box and sets m_init, so later Init calls skip the one-time box setup.
    /// </summary>
    public void SetInfo(List<PLAYER_DATA.ROOM_USER> listUser)
    {
        for (int i = 0; i < m_uiUserBox.Length; i++)
        {
            m_uiUserBox[i].Init();
        }

        m_init = true;
    }

    /// <summary>
    /// "kick" forwards the box index appended to the command, so index 2 sends "kick2". "profile"
    /// starts SendCall only when that box holds a non-zero UserSeq. Any other message is ignored.
    /// </summary>
    private void OnMessageUserSlot(string message, int index)
    {
        if (message == "kick")
        {
            TsMonoSingleton<CoreAsync>.Instance.Enter("kick" + index);
        }
        else if (message == "profile")
        {
            if (m_uiUserBox[index].UserSeq != 0)
            {
                StartCoroutine(SendCall(m_uiUserBox[index].UserSeq));
            }
        }
    }

    /// <summary>
    /// Shows the waiting indicator and requests the profile, then polls once per frame until the
    /// response or the error callback arrives. The music request, with arguments 0 and 3, is sent
    /// only if the profile call did not fail. The profile popup opens only when both responses
    /// exist. The waiting indicator is hidden at the end either way.
    /// </summary>
    private IEnumerator SendCall(long userSeq)
    {
        SGT.UIMain.ActivateWaiting(true);

        user.getProfileReturn reponseProfile = null;
        user.getProfileMusicReturn responseProfileMusic = null;

        bool isError = false;

        SGT.API.ReqGetProfile(userSeq, (user.getProfileReturn response) =>
        {
            reponseProfile = response;
        }, (common.errorRetCode errCode, bool isPopup) =>
        {
            isError = true;
        }, false);

        // Yields one frame per check; the callbacks set the variables this loop reads.
        while (reponseProfile == null && false == isError)
        {
            yield return null;
        }

        if (false == isError)
        {
            isError = false;
            SGT.API.ReqGetProfileMusic(userSeq, 0, 3, (user.getProfileMusicReturn response) =>
            {
                responseProfileMusic = response;
            }, (common.errorRetCode errCode, bool isPopup) =>
            {
                isError = true;
            }, false);

            while (responseProfileMusic == null && false == isError)
            {
                yield return null;
            }
        }

        // If the profile request failed, the music request was never sent and responseProfileMusic
        // stays null, so no popup opens.
        if (reponseProfile != null && responseProfileMusic != null)
        {
            var userProfile = TsMonoSingleton<TsUIMatchManagerSGT>.Instance.GetPanelInstance<TsUIOutGamePopupManager_UserProfile>(TsUIMultiPlayPopupManager.eOutGamePopup.UserProfile);
            if (userProfile != null)
            {
                userProfile.SetInfoMulti(reponseProfile, responseProfileMusic);
                TsMonoSingleton<TsUIMatchManagerSGT>.Instance.OpenPopup(TsUIMultiPlayPopupManager.eOutGamePopup.UserProfile, () =>
                {

                }, null, null);
            }

            // Keeps the waiting indicator up for 0.2 seconds after the profile popup opens.
            yield return new WaitForSeconds(0.2f);
        }

        SGT.UIMain.ActivateWaiting(false);
    }

    #region ITsPopupInputInterface
    /// <summary>
    /// Stores the three callbacks and clears m_isSetting. Credit and mirror toggle events are
    /// therefore ignored until SetMusicInfo runs again.
    /// </summary>
    public override void SetPopup(System.Action _onOK = null, System.Action _onCancel = null, System.Action _onExtend_1 = null)
    {
        m_isSetting = false;

        m_onOK = _onOK;
        m_onCancel = _onCancel;
        m_onExtend_1 = _onExtend_1;

        ActivateMine(true);
    }
	#endregion ITsPopupInputInterface

    /// <summary>
    /// Both start buttons, with and without credit, are clickable only when everyone is ready.
    /// SetButtonCredit then decides which of them, if either, is visible.
    /// </summary>
    public void SetButton(bool allReady)
    {
        UIButton uiButton = m_goStartBtn.GetComponent<UIButton>();
        if (uiButton != null)
        {
            uiButton.isEnabled = allReady;
        }
        uiButton = m_goStartBtn_NoCredit.GetComponent<UIButton>();
        if (uiButton != null)
        {
            uiButton.isEnabled = allReady;
        }

        SetButtonCredit(SGT.Global.UseCredit);
    }

    /// <summary>
    /// For the leader: buyButton needs UseCredit on, IsMultiMySong true and a credit above 0.
    /// creditButton needs IsMultiMySong false and m_requireCredit no higher than the user's credit.
    /// Example: not my song, requirement 3, credit 5 and table count 3 give label "-3" and the
    /// credit start button. If both flags are false, the no-credit start shows with "-1".
    /// Non-leaders get the ready buttons instead.
    /// </summary>
    public void SetButtonCredit(bool useCredit)
    {
        UserInfoTable userInfoTable = SGT.Table.GetTable<UserInfoTable>();

        if (m_isLeader)
        {
            int creditCount = 0;
            MusicTable musicTable = SGT.Table.GetTable<MusicTable>();
            if (musicTable != null)
            {
                // Stays 0 when MusicTable is missing.
                creditCount = musicTable.GetUseCreditCount(m_cMusicItemData.m_iMusicIndex);
            }

            UserMusicData userMusicData = null;
            bool isMySong = TsUtil.IsMultiMySong(m_cMusicItemData.m_iMusicIndex, out userMusicData);

            // Compares the song's m_requireCredit with the user's current credit.
            bool designNack = (m_cMusicItemData.m_requireCredit <= userInfoTable.GetUserCredit());
            bool buyButton  = useCredit && isMySong && userInfoTable.GetUserCredit() > 0;
            bool creditButton = !isMySong && designNack;

            m_lbStartCreditCount.text = string.Format("-{0}", creditButton ? creditCount : 1);
            m_goStartBtn.SetActive(buyButton || creditButton);
            m_goStartBtn_NoCredit.SetActive(!buyButton && !creditButton);
            m_goReadyBtn.SetActive(false);
            m_goReadyBtn_NoCredit.SetActive(false);
        }
        else
        {
            m_goStartBtn.SetActive(false);
            m_goStartBtn_NoCredit.SetActive(false);
            // A ready player sees neither ready button; only the cancel button below applies to
            // them.
            m_goReadyBtn.SetActive(!m_isReady && useCredit && userInfoTable.GetUserCredit() >= 1);
            m_goReadyBtn_NoCredit.SetActive(!m_isReady && (!useCredit || userInfoTable.GetUserCredit() < 1));
        }

        // Ready-cancel shows only for a non-leader who is ready.
        m_goReadyCancelBtn.SetActive(!m_isLeader && m_isReady);
    }

    // Note Speed
	private void SetNoteSpeed( float _fNoteSpeed )
	{
		Debug.Assert( null != m_goButton_NoteSpeed );
		Debug.Assert( null != m_labelNoteSpeed );

		// Wraps instead of clamping: a value above 3.0 becomes 1.0 and one below 1.0 becomes 3.0.
		// Example: 3.0 + 0.1 = 3.1 becomes 1.0, and 1.0 - 0.1 = 0.9 becomes 3.0.
		if( 3.0f < _fNoteSpeed )				{ _fNoteSpeed = 1.0f; }
		if( _fNoteSpeed < 1.0f )				{ _fNoteSpeed = 3.0f; }
		
		// Writes to the field, the global setting and the song data, so m_cMusicItemData must be
		// set before this runs.
		m_fNoteSpeed											= _fNoteSpeed;
		SGT.Global.NoteSpeed									= _fNoteSpeed;
        m_cMusicItemData.m_fNoteSpeed                           = _fNoteSpeed;
		
		// Displays one decimal inside bold markup, for example "X1.5".
		m_labelNoteSpeed.text									= string.Format( "[b]X{0:0.0}[/b]", _fNoteSpeed );
	}


	// Difficult
	private void SetDifficult( eDifficulty _eDifficulty, bool init = false )
	{
        // User clicks (init false) are dropped while m_difficultyBlock is set; otherwise each
        // accepted click starts a 0.5-second block. The init path skips this throttle. It still
        // stores the difficulty and sends "difficulty" plus the enum's integer value, so Init and
        // SetMusicInfo also send the current difficulty.
        if (init == false)
        {
            if (m_difficultyBlock)
            {
                return;
            }

            SelectDifficultyBlock();
        }

		Debug.Assert( null != m_toggleBasic );
		Debug.Assert( null != m_togglePro );
		Debug.Assert( null != m_toggleLegend );
		Debug.Assert( null != m_toggleExtra );

		// Values outside these four cases leave the toggles unchanged but are still stored and
		// sent below.
		switch( _eDifficulty )
		{
			case eDifficulty.BASIC:						OnEvent_Select_Basic();			break;
			case eDifficulty.PRO:						OnEvent_Select_Pro();			break;
			case eDifficulty.LEGEND:					OnEvent_Select_Legend();		break;
			case eDifficulty.EXTRA:						OnEvent_Select_Extra();			break;
		}		
		
		SGT.Global.Difficulty							= _eDifficulty;
        PLAYER_DATA.difficulty                          = (ObscuredInt)(int)_eDifficulty;

        TsMonoSingleton<CoreAsync>.Instance.Enter("difficulty" + (int)_eDifficulty);
	}

	/// <summary>
	/// Each OnEvent_Select_* method plays the button tween, stores m_eDifficulty and switches
	/// exactly one of the four toggles on. StartGame later reads m_eDifficulty.
	/// </summary>
	private void OnEvent_Select_Basic() 
	{ 
		TweenDifficultyButton( m_toggleBasic.gameObject, 1.1f );
	
		m_eDifficulty												= eDifficulty.BASIC;
		m_toggleBasic.value											= true;
		m_togglePro.value											= false;
		m_toggleLegend.value										= false;
		m_toggleExtra.value											= false;
	}

	private void OnEvent_Select_Pro()
	{ 
		TweenDifficultyButton( m_togglePro.gameObject, 1.1f );
	
		m_eDifficulty												= eDifficulty.PRO;
		m_toggleBasic.value											= false;
		m_togglePro.value											= true;
		m_toggleLegend.value										= false;
		m_toggleExtra.value											= false;
	}

	private void OnEvent_Select_Legend() 
	{ 
		TweenDifficultyButton( m_toggleLegend.gameObject, 1.1f );
	
		m_eDifficulty												= eDifficulty.LEGEND;
		m_toggleBasic.value											= false;
		m_togglePro.value											= false;
		m_toggleLegend.value										= true;
		m_toggleExtra.value											= false;
	}

	private void OnEvent_Select_Extra() 
	{ 
		TweenDifficultyButton( m_toggleExtra.gameObject, 1.1f );
	
		m_eDifficulty												= eDifficulty.EXTRA;
		m_toggleBasic.value											= false;
		m_togglePro.value											= false;
		m_toggleLegend.value										= false;
		m_toggleExtra.value											= true;
	}

    /// <summary>
    /// Disables all four difficulty toggles and sets the block flag. After 0.5 seconds the
    /// m_uiTimerDifficulty callback restores both the flag and the toggles, which throttles rapid
    /// difficulty changes.
    /// </summary>
    private void SelectDifficultyBlock()
    {
		m_difficultyBlock = true;

        m_toggleBasic.enabled = false;
        m_togglePro.enabled = false;
        m_toggleLegend.enabled = false;
        m_toggleExtra.enabled = false;

        m_uiTimerDifficulty.SetTime(0.5f, () =>
        {
            m_difficultyBlock = false;

            m_toggleBasic.enabled = true;
            m_togglePro.enabled = true;
            m_toggleLegend.enabled = true;
            m_toggleExtra.enabled = true;
        });
    }


    // Tween
	private void TweenNoteSpeedButton( float _fTweenScale = 1.5f )
	{
		// Stops the running tween, resets the scale and plays again, so repeated clicks restart
		// the effect from the given scale.
		TsUtil.SafeStopiTweenEvent( m_goButton_NoteSpeed,		"TweenNoteSpeed" );
		m_goButton_NoteSpeed.transform.localScale				= new Vector3( _fTweenScale, _fTweenScale, _fTweenScale );
		TsUtil.SafePlayiTweenEvent( m_goButton_NoteSpeed,		"TweenNoteSpeed" );
	}

	/// <summary>
	/// Does nothing while this popup's own GameObject is inactive. The difficulty, credit and
	/// mirror buttons all reuse the "TweenNoteSpeed" event name.
	/// </summary>
	private void TweenDifficultyButton( GameObject goTarget, float _fTweenScale = 1.5f )
	{
        if (gameObject.activeSelf == false)
            return;

		TsUtil.SafeStopiTweenEvent( goTarget,					"TweenNoteSpeed" );
		goTarget.transform.localScale							= new Vector3( _fTweenScale, _fTweenScale, _fTweenScale );
		TsUtil.SafePlayiTweenEvent( goTarget,					"TweenNoteSpeed" );
	}


    // Note Speed
	private void IncreaseNoteSpeed()
	{
		// Truncates, then adds one. 1.7 becomes 2.0 and 2.5 becomes 3.0. 3.0 becomes 4.0, which
		// SetNoteSpeed wraps to 1.0.
		SetNoteSpeed( (int)m_fNoteSpeed + 1.0f );
	}

	private void AddNoteSpeed()
	{
		// Fine step of 0.1. Past 3.0 it wraps to 1.0 through SetNoteSpeed.
		SetNoteSpeed( m_fNoteSpeed + 0.1f );
	}

	private void SubtractNoteSpeed()
	{
		SetNoteSpeed( m_fNoteSpeed - 0.1f );
	}
	
	/// <summary>
	/// Sets m_isSetting first, so toggle handlers accept changes from now on. A null musicData
	/// keeps the previous song. The order matters: SetDefaultDifficult may lower EXTRA before
	/// SetDifficult applies it. SetNoteSpeed and SetLevel read m_cMusicItemData directly. The
	/// background is reloaded only when loadBGA is true.
	/// </summary>
	public void SetMusicInfo( TsMusicItemData musicData, bool loadBGA = true )
	{
		m_isSetting = true;

		if( musicData != null )
		{
			m_cMusicItemData											= musicData;
			m_lbMusicName.text											= m_cMusicItemData.m_strTitle;
			m_lbSongWriter.text											= m_cMusicItemData.m_strMusician;
		}

		SetDefaultDifficult( musicData );
		SetMirror();
		SetUseCredit();
		SetDifficult( SGT.Global.Difficulty, true );
		SetNoteSpeed( SGT.Global.NoteSpeed );
		SetMedalInfo();
		SetLevel();

        if (loadBGA == true)
        {
            LoadAsyncBGA();
        }
	}

    /// <summary>
    /// Extra is available only when the song has both bIsExtra and bIsHaveExtra. With null input,
    /// DEFINE_DEFAULT_MUSIC's MusicData and UserMusicData must both exist as well. If Extra is
    /// unavailable, a global EXTRA is lowered to LEGEND, and the Extra toggle's parent is hidden.
    /// </summary>
    private void SetDefaultDifficult( TsMusicItemData tsMusicData )
    {
        bool hasExtra = false;

        if (tsMusicData != null)
        {
            hasExtra = tsMusicData.bIsExtra && tsMusicData.bIsHaveExtra;

            if (hasExtra == false && SGT.Global.Difficulty == eDifficulty.EXTRA)
            {
                SGT.Global.Difficulty = eDifficulty.LEGEND;
            }
        }
        else
        {
            MusicData goodMusicData = TsUtil.GetMusicData(DEFINE_DEFAULT_MUSIC);
            UserMusicData goodUserMusicData = TsUtil.GetUserMusicData(DEFINE_DEFAULT_MUSIC);

            hasExtra = goodMusicData != null && goodMusicData.bIsExtra && goodUserMusicData != null && goodUserMusicData.bIsHaveExtra;

            if (hasExtra == false && SGT.Global.Difficulty == eDifficulty.EXTRA)
            {
                SGT.Global.Difficulty = eDifficulty.LEGEND;
            }
        }

        m_toggleExtra.transform.parent.gameObject.SetActive(hasExtra);
    }


	/// <summary>
	/// Callback from the select-music popup. It applies the song without reloading the background,
	/// then sends the song's index as the folder name, so index 12 sends "foldername:12". musicData
	/// is read directly here.
	/// </summary>
	private void SetMusic( TsMusicItemData musicData )
	{
		SetMusicInfo(musicData, false);

		SetTheFolderNameForRoomMaster(musicData.m_iMusicIndex.ToString());
	}

	/// <summary>
	/// Sends "foldername:" followed by the given text through CoreAsync.
	/// </summary>
	public void SetTheFolderNameForRoomMaster( string folderName )
	{
		Debug.Log("CsWaitRoom -> SetTheFolderNameForRoomMaster(" + folderName + ")");

		//방장만 폴더명 상대에게 넘기기
		TsMonoSingleton<CoreAsync>.Instance.Enter("foldername:" + folderName);

	}

	/// <summary>
	/// Builds a path under the local asset-bundle folder: the song's own background when
	/// m_bUseMovie is set, otherwise the common one. The movie plays only when UseOutGameBGA is on
	/// and the matching file exists. Otherwise the callback is registered and background mode is
	/// switched off, so the default texture path applies. m_firstPlay is reset so the next
	/// RealStart seeks once.
	/// </summary>
	private void LoadAsyncBGA()
	{
        if (m_cMusicItemData == null )
        {
            return;
        }

		string assetName = m_cMusicItemData.GetBGAPath();
		string path = string.Empty;

		if( m_cMusicItemData.m_bUseMovie )
		{
			path = string.Format( "{0}/{1}", TsPath.GetPathOfLocalAssetBundles(), assetName );
		}
		else
		{
			path = string.Format( "{0}/{1}", TsPath.GetPathOfLocalAssetBundles(), TsPath.GetCommonBGAPath() );
		}

		m_firstPlay = true;
		bool loadDefault = true;

		if( SGT.Global.UseOutGameBGA )
		{
			if( m_cMusicItemData.m_bUseMovie )
			{
				if( SGT.File.ExistsFile( m_cMusicItemData.m_strMusicName, eAssetBundleType.music, TsMusicAssetType.BGA ) )
				{
					loadDefault = false;
					TsMonoSingleton<TsVideoManagerSGT>.Instance.PlayMovie( TsVideoManagerSGT.eMovieType.OutGame_MusicSelectBG, path, true, OnMessageMovieState );
					TsMonoSingleton<TsVideoManagerSGT>.Instance.BGAMode( TsVideoManagerSGT.eMovieType.OutGame_MusicSelectBG, true );
				}
			}
			else
			{
				if( SGT.File.ExistsFile( TsPath.m_strCommonBGAName, eAssetBundleType.bga, TsMusicAssetType.BGA ) )
				{
					loadDefault = false;
					TsMonoSingleton<TsVideoManagerSGT>.Instance.PlayMovie( TsVideoManagerSGT.eMovieType.OutGame_MusicSelectBG, path, true, OnMessageMovieState );
					TsMonoSingleton<TsVideoManagerSGT>.Instance.BGAMode( TsVideoManagerSGT.eMovieType.OutGame_MusicSelectBG, true );
				}
			}
		}

		if( loadDefault )
		{
			TsMonoSingleton<TsVideoManagerSGT>.Instance.RegisterMessageCallBack( TsVideoManagerSGT.eMovieType.OutGame_MusicSelectBG, OnMessageMovieState );
			TsMonoSingleton<TsVideoManagerSGT>.Instance.BGAMode( TsVideoManagerSGT.eMovieType.OutGame_MusicSelectBG, false );
		}
	}

	/// <summary>
	/// BGAMode shows the movie's render texture and NoBGAMode shows the default texture. RealStart
	/// seeks to 30000 only for the first start after LoadAsyncBGA reset m_firstPlay; later starts
	/// are left alone.
	/// </summary>
	private void OnMessageMovieState( MoviePlayer.eCurrentState state )
	{
		switch( state )
		{
			case MoviePlayer.eCurrentState.BGAMode:
				m_textureBGA.mainTexture = TsMonoSingleton<TsVideoManagerSGT>.Instance.GetRenderTexture( TsVideoManagerSGT.eMovieType.OutGame_MusicSelectBG );
				break;
			case MoviePlayer.eCurrentState.NoBGAMode:
				m_textureBGA.mainTexture = TsMonoSingleton<TsVideoManagerSGT>.Instance.GetDefaultTexture( TsVideoManagerSGT.eMovieType.OutGame_MusicSelectBG );
				break;

			case MoviePlayer.eCurrentState.RealStart:
				{
					if( m_firstPlay )
					{
						m_firstPlay = false;
						TsMonoSingleton<TsVideoManagerSGT>.Instance.SeekTo( TsVideoManagerSGT.eMovieType.OutGame_MusicSelectBG, 30000 );
					}
				}
				break;
		}
	}
    

	/// <summary>
	/// Sets the multiplayer flags and clears any challenge mission. It copies the toggle-chosen
	/// m_eDifficulty into the global setting and into the song data. SGT.Global.MusicItemData is
	/// the same object as m_cMusicItemData, so the room's song also carries the difficulty. The
	/// scene path is "musicPath/musicName".
	/// </summary>
	public void StartGame()
	{
		Debug.LogWarning( "S2C_StartGame" );

        PLAYER_DATA.isMultiMode = true;
        PLAYER_DATA.multiGameOver = false;
        PLAYER_DATA.isSingleRetryGame = false;
        PLAYER_DATA.allUserStartReady = false;

        SGT.Global.UseChallengeMission = false;
        SGT.Global.ChallengeMission = null;

        SGT.Global.Difficulty = m_eDifficulty;
		SGT.Global.MusicItemData = m_cMusicItemData;
		SGT.Global.MusicItemData.m_eDifficulty = m_eDifficulty;
		SGT.Scene.RunMultiPlayToInGame( string.Format( "{0}/{1}", m_cMusicItemData.m_strMusicPath, m_cMusicItemData.m_strMusicName ) );
	}

	/// <summary>
	/// A slot number outside the box array is ignored without any message.
	/// </summary>
	public void ChatPush(int slotNum, string text)
	{
		if (slotNum >= 0 && slotNum < m_uiUserBox.Length)
		{
			m_uiUserBox[slotNum].SetChat( text );
		}
	}

	/// <summary>
	/// Returns early, leaving the previous medals on screen, when no song or table exists.
	/// Otherwise the four difficulties map to the grade fields _1 to _4 plus the multiplayer best
	/// score. If the user has no record for the song, all four medals are cleared.
	/// </summary>
	private void SetMedalInfo()
	{
		if( m_cMusicItemData == null )												{ return; }

		UserMusicTable userMusicTable = SGT.Table.GetTable<UserMusicTable>();
		if( userMusicTable == null )												{ return; }

		UserMusicData userMusicData = userMusicTable.GetUserMusicData( m_cMusicItemData.m_iMusicIndex );
		if( userMusicData != null )
		{
			// 기본
			m_uiMedalBasic.SetMedal( userMusicData.eMusicCompleteGrade_1, userMusicData.eMusicComboGrade_1 );
			m_uiMedalBasic.SetValue( userMusicTable.GetMultiBestScore( m_cMusicItemData.m_iMusicIndex, eDifficulty.BASIC ) );

			// 프로
			m_uiMedalPro.SetMedal( userMusicData.eMusicCompleteGrade_2, userMusicData.eMusicComboGrade_2 );
			m_uiMedalPro.SetValue( userMusicTable.GetMultiBestScore( m_cMusicItemData.m_iMusicIndex, eDifficulty.PRO ) );

			// 레전드
			m_uiMedalLegend.SetMedal( userMusicData.eMusicCompleteGrade_3, userMusicData.eMusicComboGrade_3 );
			m_uiMedalLegend.SetValue( userMusicTable.GetMultiBestScore( m_cMusicItemData.m_iMusicIndex, eDifficulty.LEGEND ) );

			// 엑스트라
			m_uiMedalExtra.SetMedal( userMusicData.eMusicCompleteGrade_4, userMusicData.eMusicComboGrade_4 );
			m_uiMedalExtra.SetValue( userMusicTable.GetMultiBestScore( m_cMusicItemData.m_iMusicIndex, eDifficulty.EXTRA ) );
		}
		else
		{
			// 기본
			m_uiMedalBasic.Clear();

			// 프로
			m_uiMedalPro.Clear();

			// 레전드
			m_uiMedalLegend.Clear();

			// 엑스트라
			m_uiMedalExtra.Clear();
		}
	}

	/// <summary>
	/// Each label reads "level.sub" in bold. Example: m_iDifficulty_2 = 12 and m_iUserDifficulty_2
	/// = 3 give "12.3" on both Pro labels.
	/// </summary>
	private void SetLevel()
	{
		Debug.Assert( false == ( null == m_cMusicItemData ) );
		
		Debug.Assert( null != m_labelLevel_Basic_Background );
		Debug.Assert( null != m_labelLevel_Basic_Checkmark );
		Debug.Assert( null != m_labelLevel_Pro_Background );
		Debug.Assert( null != m_labelLevel_Pro_Checkmark );
		Debug.Assert( null != m_labelLevel_Legend_Background );
		Debug.Assert( null != m_labelLevel_Legend_Checkmark );

		// 기본
		m_labelLevel_Basic_Background.text			= string.Format( "[b]{0}.{1}[/b]", m_cMusicItemData.m_iDifficulty_1, m_cMusicItemData.m_iUserDifficulty_1 );
		m_labelLevel_Basic_Checkmark.text			= string.Format( "[b]{0}.{1}[/b]", m_cMusicItemData.m_iDifficulty_1, m_cMusicItemData.m_iUserDifficulty_1 );

		// 프로
		m_labelLevel_Pro_Background.text			= string.Format( "[b]{0}.{1}[/b]", m_cMusicItemData.m_iDifficulty_2, m_cMusicItemData.m_iUserDifficulty_2 );
		m_labelLevel_Pro_Checkmark.text				= string.Format( "[b]{0}.{1}[/b]", m_cMusicItemData.m_iDifficulty_2, m_cMusicItemData.m_iUserDifficulty_2 );

		// 레전드
		m_labelLevel_Legend_Background.text			= string.Format( "[b]{0}.{1}[/b]", m_cMusicItemData.m_iDifficulty_3, m_cMusicItemData.m_iUserDifficulty_3 );
		m_labelLevel_Legend_Checkmark.text			= string.Format( "[b]{0}.{1}[/b]", m_cMusicItemData.m_iDifficulty_3, m_cMusicItemData.m_iUserDifficulty_3 );
		
		// 엑스트라
		m_labelLevel_Extra_Background.text          = string.Format("[b]{0}.{1}[/b]", m_cMusicItemData.m_iDifficulty_4, m_cMusicItemData.m_iUserDifficulty_4);
		m_labelLevel_Extra_Checkmark.text           = string.Format("[b]{0}.{1}[/b]", m_cMusicItemData.m_iDifficulty_4, m_cMusicItemData.m_iUserDifficulty_4);
	}

	/// <summary>
	/// Ignores clicks within one second of real time after the last accepted one. Because
	/// m_clickTime starts at 0, the first click always passes. With a song set, IsMultiMySong true
	/// sends "roomgamestart" with credit cost 0 right away. Otherwise it spends credits first and
	/// sends the command only on success. Example: UseCredit on and a count of 2 send
	/// "roomgamestart, 1, 2".
	/// </summary>
	public void OnMessageClickStart()
	{
        if ((m_clickTime != 0) && (Time.realtimeSinceStartup - m_clickTime < 1.0f))
        {
           return;
        }
        m_clickTime = Time.realtimeSinceStartup;

		if( m_cMusicItemData != null )
		{
            SGT.UIMain.ActivateWaiting(true);

			// 크레딧 사용
			int requireCredit = 0;

			UserMusicData userMusicData = null;
			bool isMySong = TsUtil.IsMultiMySong(m_cMusicItemData.m_iMusicIndex, out userMusicData);
			if (isMySong == true)
			{
				requireCredit = 0;

                TsMonoSingleton<CoreAsync>.Instance.Enter(string.Format("roomgamestart, {0}, {1}", SGT.Global.UseCredit ? 1 : 0, requireCredit));
			}
			else
			{
				MusicTable musicTable = SGT.Table.GetTable<MusicTable>();
				if (musicTable != null)
				{
					// Stays 0 when MusicTable is missing.
					requireCredit = musicTable.GetUseCreditCount(m_cMusicItemData.m_iMusicIndex);
				}

				SGT.API.ReqUseCredit(requireCredit, (user.useCreditReturn response) =>
				{
			        TsMonoSingleton<CoreAsync>.Instance.Enter(string.Format("roomgamestart, {0}, {1}", SGT.Global.UseCredit ? 1 : 0, requireCredit));
				}, OnError, false);
			}
		}
	}

	/// <summary>
	/// Error path for the credit request: it hides the waiting indicator, shows the error popup for
	/// the code and re-enables the credit toggle.
	/// </summary>
	void OnError( common.errorRetCode _errorRetCode, bool _bUseOpenPopup )
	{
		SGT.UIMain.ActivateWaiting(false);
		SGT.UIMain.OpenPopup(ref _errorRetCode);
		SetActiveUseCredit(true);
	}

	/// <summary>
	/// Ignored while the ready timer is running; the 0.5-second timer has an empty callback and
	/// only acts as a cooldown. The credit toggle is disabled so the credit choice stays fixed
	/// while ready. Sends "roomgameready," followed by 1 or 0.
	/// </summary>
	public void OnMessageClickReady()
	{
		if (m_uiTimerReady.IsWait)
		{
			return;
		}

		m_uiTimerReady.SetTime(0.5f, () => { });

		SetActiveUseCredit(false);

        TsMonoSingleton<CoreAsync>.Instance.Enter(string.Format("roomgameready,{0}", SGT.Global.UseCredit ? 1 : 0));
	}

	/// <summary>
	/// Sends the same command string as the ready click. The only local difference is that the
	/// credit toggle is re-enabled.
	/// </summary>
	public void OnMessageClickReadyCancel()
	{
		if (m_uiTimerReady.IsWait)
		{
			return;
		}

		m_uiTimerReady.SetTime(0.5f, () => { });

		SetActiveUseCredit( true );

        TsMonoSingleton<CoreAsync>.Instance.Enter(string.Format("roomgameready,{0}", SGT.Global.UseCredit ? 1 : 0));
	}

    /// <summary>
    /// Enables or disables the UIButton on the credit toggle, if it has one.
    /// </summary>
    private void SetActiveUseCredit(bool bActive)
    {
        UIButton uiButton = m_toggleCredit.GetComponent<UIButton>();
        if (uiButton != null)
        {
            uiButton.isEnabled = bActive;
        }
    }

    public void OnMesssageClickExitWaitRoom()
    {
        OnUIEventCancel();
    }

	/// <summary>
	/// Only the leader can open song selection; the chosen song goes to SetMusic and the other
	/// callbacks are empty.
	/// </summary>
	public void OnMessageClickSelectMusic()
	{
		if( m_isLeader )
		{
			TsMonoSingleton<TsUIMatchManagerSGT>.Instance.OpenPopup< System.Action< TsMusicItemData > >( TsUIMultiPlayPopupManager.eOutGamePopup.SelectMusic,
				( TsMusicItemData musicData ) =>
				{
					SetMusic(musicData);
				},
				() => { },
				() => { },
				() => { } );
		}
	}

	// Difficult
	public void OnUIEvent_Select_Basic( bool _bActive )
	{
		// Choosing the difficulty already in use just forces its toggle back on, so no difficulty
		// is left unselected. Any other choice goes through the throttled SetDifficult path.
		if( SGT.Global.Difficulty == eDifficulty.BASIC )
		{
			m_toggleBasic.value = true;
		}
		else
		{
			SetDifficult( eDifficulty.BASIC );
		}
	}

	public void OnUIEvent_Select_Pro( bool _bActive )
	{
		if( SGT.Global.Difficulty == eDifficulty.PRO )
		{
			m_togglePro.value = true;
		}
		else
		{
			SetDifficult( eDifficulty.PRO );
		}
	}

	public void OnUIEvent_Select_Legend( bool _bActive )
	{
		if( SGT.Global.Difficulty == eDifficulty.LEGEND )
		{
			m_toggleLegend.value = true;
		}
		else
		{
			SetDifficult( eDifficulty.LEGEND );
		}
	}

	public void OnUIEvent_Select_Extra( bool _bActive )
	{
		if( SGT.Global.Difficulty == eDifficulty.EXTRA )
		{
			m_toggleExtra.value = true;
		}
		else
		{
			SetDifficult( eDifficulty.EXTRA );
		}
	}
	
	// Note Speed
	public void OnUIEvent_IncreaseNoteSpeed()
	{
		// Whole steps tween from scale 1.5; the 0.1 steps below use 1.1.
		TweenNoteSpeedButton();
		IncreaseNoteSpeed();
	}
	
	public void OnUIEvent_AddNoteSpeed()
	{
		TweenNoteSpeedButton( 1.1f );
		AddNoteSpeed();
	}
	
	public void OnUIEvent_SubtractNoteSpeed()
	{
		TweenNoteSpeedButton( 1.1f );
		SubtractNoteSpeed();
	}

    /// <summary>
    /// Applies the change first; the button tween plays only when the toggle turns on.
    /// </summary>
    public void OnUIEventToggleUserCredit(bool _bActive)
    {
        OnSetUseCredit(_bActive);

		if( _bActive )
			TweenDifficultyButton( m_toggleCredit.gameObject, 1.1f );
    }

    private void OnSetUseCredit(bool _bActive)
    {
        // Between SetPopup and SetMusicInfo, toggle events leave the global credit setting
        // untouched.
        if( m_isSetting == false )      { return; }

        SGT.Global.UseCredit = _bActive;
        SetButtonCredit(SGT.Global.UseCredit);
    }

    public void OnUIEventToggleMirror(bool _bActive)
    {
        OnSetUseMirror(_bActive);

		if( _bActive )
			TweenDifficultyButton( m_toggleMirror.gameObject, 1.1f );
    }

    /// <summary>
    /// Copies the global setting onto the toggle, then refreshes the start and ready buttons to
    /// match.
    /// </summary>
    private void SetUseCredit()
    {
        Debug.Assert(null != m_toggleCredit);

        m_toggleCredit.value = SGT.Global.UseCredit;
        SetButtonCredit(SGT.Global.UseCredit);
    }

    private void SetMirror()
    {
        Debug.Assert(null != m_toggleMirror);

        m_toggleMirror.value = SGT.Global.UseMirror;
    }

    /// <summary>
    /// Same m_isSetting guard as the credit toggle. The value is stored in the global setting,
    /// saved through SGT.Data and logged to analytics only when turned on.
    /// </summary>
    private void OnSetUseMirror(bool _bActive)
    {
        if (m_isSetting == false) { return; }

        SGT.Global.UseMirror = _bActive;
        SGT.Data.Save_UseMirror( _bActive );

        // ########################################################
        // 로그에 사용 여부 표시
        // ########################################################
        if( _bActive )
        {
            SGT.Analytics.LogEvent( "OutGame", "Use_Mirror", string.Empty );
        }
    }

	/// <summary>
	/// Non-empty text goes through the bad-word filter and is sent as "chat" followed by the text.
	/// Then the input is cleared and hidden, and the button is dimmed to alpha 96/255. After 5
	/// seconds the m_uiTimer callback restores both. An empty submit still starts the 5-second
	/// cooldown.
	/// </summary>
	public void OnChatSummit()
	{
        string value = m_uiCharInput.value;
		if( false == string.IsNullOrEmpty( value ) )
		{
			value = Crosstales.BWF.BWFManager.ReplaceAll( value, Crosstales.BWF.Model.ManagerMask.BadWord );
			
			TsMonoSingleton<CoreAsync>.Instance.Enter("chat" + value);
		}

		m_uiCharInput.value = string.Empty;
		m_uiCharInput.isSelected = false;

		m_spChatBtn.color = new Color(1.0f, 1.0f, 1.0f, (96.0f / 255.0f));
        
		m_uiCharInput.value = string.Empty;
		m_uiCharInput.isSelected = false;
		m_uiCharInput.gameObject.SetActive(false);

		m_uiTimer.SetTime(5.0f, () =>
		{
			m_spChatBtn.color = Color.white;
			m_uiCharInput.gameObject.SetActive(true);
		});
	}
    #endregion User Define Methods

    #region Variables
    /// <summary>
    /// Chat cooldown timer used by OnChatSummit.
    /// </summary>
    [SerializeField]	UITimer				        m_uiTimer                       = null;
	[SerializeField]	UIInput				        m_uiCharInput					= null;
    [SerializeField]	UISprite			        m_spChatBtn                       = null;

    [SerializeField]    UIUserInfo                  m_uiUserInfo = null;

    [SerializeField]	UITexture			m_textureBGA 					= null;
    [SerializeField]	UITexture			m_textureMainBG                 = null;
    [SerializeField]    GameObject          m_goStartBtn                    = null;
    [SerializeField]    GameObject          m_goStartBtn_NoCredit           = null;
	[SerializeField]	GameObject			m_goReadyBtn                    = null;
	[SerializeField]	GameObject			m_goReadyBtn_NoCredit           = null;
	[SerializeField]	GameObject			m_goReadyCancelBtn              = null;
    /// <summary>
    /// Slot boxes indexed by slotNum 0 to 5 in RefreshInfo and by the index each box reports in
    /// OnMessageUserSlot.
    /// </summary>
    [SerializeField]    UIUserBox[]         m_uiUserBox                     = null;

	[SerializeField]	UILabel				m_labelLevel_Basic_Background	= null;
	[SerializeField]	UILabel				m_labelLevel_Basic_Checkmark	= null;
	[SerializeField]	UILabel				m_labelLevel_Pro_Background		= null;
	[SerializeField]	UILabel				m_labelLevel_Pro_Checkmark		= null;
	[SerializeField]	UILabel				m_labelLevel_Legend_Background	= null;
	[SerializeField]	UILabel				m_labelLevel_Legend_Checkmark	= null;
	[SerializeField]	UILabel				m_labelLevel_Extra_Background	= null;
	[SerializeField]	UILabel				m_labelLevel_Extra_Checkmark	= null;

	[SerializeField]	UIToggle			m_toggleBasic					= null;
	[SerializeField]	UIToggle			m_togglePro						= null;
	[SerializeField]	UIToggle			m_toggleLegend					= null;
	[SerializeField]	UIToggle			m_toggleExtra					= null;

	[SerializeField]	UIToggle			m_toggleMirror					= null;
    [SerializeField]	UIToggle			m_toggleCredit					= null;

	[SerializeField]	GameObject			m_goButton_NoteSpeed			= null;
	[SerializeField]	UILabel				m_labelNoteSpeed				= null;

	[SerializeField]	UILabel				m_lbMusicName					= null;
	[SerializeField]	UILabel				m_lbSongWriter					= null;
		
    [SerializeField]    UILabel             m_lbMpCount                     = null;
    [SerializeField]    UILabel             m_lbCreditCount                 = null;

	[SerializeField]	UILabel				m_lbRoomNumber					= null;
	[SerializeField]	UILabel				m_lbRoomName					= null;

	[SerializeField]	UILabel				m_lbRedyCreditCount				= null;
	[SerializeField]	UILabel				m_lbStartCreditCount			= null;

	[SerializeField]	UIMedalControllerBase m_uiMedalBasic = null;
	[SerializeField]	UIMedalControllerBase m_uiMedalPro = null;
	[SerializeField]	UIMedalControllerBase m_uiMedalLegend = null;
	[SerializeField]	UIMedalControllerBase m_uiMedalExtra = null;

    /// <summary>
    /// Runs the 0.5-second difficulty block.
    /// </summary>
    [SerializeField]    UITimer             m_uiTimerDifficulty = null;
    /// <summary>
    /// Runs the 0.5-second cooldown for the ready and ready-cancel clicks.
    /// </summary>
    [SerializeField]    UITimer             m_uiTimerReady = null;


    /// <summary>
    /// Set by LoadAsyncBGA and cleared by the first RealStart, so the seek happens once per load.
    /// </summary>
    private bool m_firstPlay = false;


    /// <summary>
    /// Difficulty last chosen through the toggles; StartGame copies it into the global settings.
    /// </summary>
    private eDifficulty				m_eDifficulty					= eDifficulty.BASIC;
	/// <summary>
	/// Kept between 1.0 and 3.0 by SetNoteSpeed.
	/// </summary>
	private float					m_fNoteSpeed					= 1.0f;
	// 변속
	private float					m_speed							= 1.0f;

	/// <summary>
	/// Both flags are rebuilt by each RefreshInfo and drive which buttons SetButtonCredit shows.
	/// </summary>
	private bool					m_isReady						= false;
	private bool					m_isLeader						= false;
	
    private bool                    m_isMirror						= false;

	/// <summary>
	/// Set only by SetInfo; while false, Init sets up the slot boxes again.
	/// </summary>
	private bool					m_init							= false;
	/// <summary>
	/// Gate for the credit and mirror toggle handlers: cleared by SetPopup and set by SetMusicInfo.
	/// </summary>
	private bool					m_isSetting						= false;

	/// <summary>
	/// Null until SetMusicInfo receives a song.
	/// </summary>
	private TsMusicItemData			m_cMusicItemData				= null;

	private Queue<string>			m_queueList						= new Queue<string>();
	/// <summary>
	/// One loader shared by every slot box.
	/// </summary>
	private AssetLoader				m_assetLoader					= new AssetLoader();

    // Difficulty
    private bool m_difficultyBlock;

    /// <summary>
    /// Real time of the last accepted start click; 0 before any click.
    /// </summary>
    private float m_clickTime;

	#endregion Variables
}
