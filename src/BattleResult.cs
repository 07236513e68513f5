/*
 * Drives the multiplayer result screen: Awake finds the per-slot score, avatar, reward and detail
 * widgets by name while their parents are active, then hides them. Start copies the six room users
 * into ResultSort records, sorts them by score, attaches rewards and fills the slots in rank
 * order. Start also credits the local player's multi points and best score, then starts coroutines
 * that play a background movie and, after a delay, show earned piece popups one at a time. Avatar
 * textures, preview music and piece images load asynchronously and arrive through callbacks. Exit
 * and the detail toggle are blocked while piece entries remain, and exit waits for the outro
 * before changing scene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using System;
using System.IO;

public class BattleResult : MonoBehaviour
{
	// Score Pannel
	GameObject[] obj_NickName			= new GameObject[]{ null, null, null, null, null, null };
	GameObject[] obj_Score				= new GameObject[]{ null, null, null, null, null, null };
	GameObject[] obj_Avatar				= new GameObject[]{ null, null, null, null, null, null };
	GameObject[] obj_AvatarBig			= new GameObject[]{ null, null, null, null, null, null };
	UILabel[] lab_NickName				= new UILabel[6];
	UILabel[] lab_Score					= new UILabel[6];
	UITexture[] tex_Avatar				= new UITexture[6];
	UITexture[] tex_AvatarBig			= new UITexture[6];
	/// <summary>
	/// Per-slot toggle that OnComplete_LoadTexture uses so a failed avatar load falls back to the
	/// default avatar only once instead of looping.
	/// </summary>
	bool[] m_bLoadingDefaultAvatar		= new bool[6];
	// Reward Pannel
	[SerializeField]
	private GameObject[] obj_EventPointPannel = new GameObject[6];				// 이 팬널 오브젝트는 이벤트 포인트가 없으면 비활성화. 어레이 크기는 6으로 지정해야함.
	[SerializeField]
	private GameObject[] obj_MultiPointPannel = new GameObject[6];				// 이 팬널 오브젝트는 멀티 포인트 팬널 자리 조정을 위해 강제적으로 활성화 해줌
	UILabel[] lab_EventpointCount		= new UILabel[6];
	UILabel[] lab_MultipointCount		= new UILabel[6];
	GameObject[] obj_UserOn				= new GameObject[]{ null, null, null, null, null, null };
	GameObject[] obj_UserOff			= new GameObject[]{ null, null, null, null, null, null };
	GameObject[] obj_Me					= new GameObject[]{ null, null, null, null, null, null };

	[SerializeField]  GameObject		obj_AllCombo;
    [SerializeField] UILabel            Label_MusicTitle;
    [SerializeField] UILabel            Label_Difficulty;

	/// <summary>
	/// Rows are ranks 0 to 5. Columns follow the label order Awake looks up: rank number, nickname,
	/// score, then five resultInfo values.
	/// </summary>
	UILabel[,] detailText				= new UILabel[,]	{	
														{ null, null, null, null, null, null, null, null },
														{ null, null, null, null, null, null, null, null },
														{ null, null, null, null, null, null, null, null },
														{ null, null, null, null, null, null, null, null },
														{ null, null, null, null, null, null, null, null },
														{ null, null, null, null, null, null, null, null },
															};
    AudioSource 						bgmResource			= null;
	[SerializeField] Animator 			animator;

	private AssetLoader					m_assetLoader = new AssetLoader();

	bool								detailView			= false;
	[SerializeField] GameObject			m_DetailViewObj;
	[SerializeField] GameObject 		m_AllGameOver;
	[SerializeField] ParticleRenderQueueController	m_Particle_rc_1;
	[SerializeField] ParticleRenderQueueController	m_Particle_rc_2;

	[SerializeField] GameObject         m_ToastBoxObj;
	[SerializeField] UILabel            m_DetailButtonLabel;

	/// <summary>
	/// One record per room slot, created in Start and reordered by the score sort, so afterwards
	/// index 0 holds the highest score.
	/// </summary>
	ResultSort[] rs 						= new ResultSort[]{null, null, null, null, null, null};

	/// <summary>
	/// Cleared by the first accepted Click_Exit, so later exit clicks do nothing.
	/// </summary>
	bool 								oneTrigger			= true;

	/// <summary>
	/// Set in Start when the top-ranked entry got zero multi points; once set, ViewNextGetPiece
	/// shows no more piece popups.
	/// </summary>
	bool								isGameOver;

	public MediaPlayerCtrl				MPC;

	[SerializeField] GameObject 		Piece_Pannel;
	[SerializeField] UITexture 			Piece_MusicEyeCatchTexture;
	[SerializeField] UITexture 			Piece_MusicPieceTexture;
	[SerializeField] UILabel 			Piece_Label_Top;
	[SerializeField] UILabel 			Piece_Label_MusicName;
	[SerializeField] UILabel 			Piece_Label_Artist;
	[SerializeField] UILabel 			Piece_Label_PieceCount;
	[SerializeField] UILabel 			Piece_Label_Bottom;
    
    // 배틀 결과 표시해주는 class
	private class ResultSort : System.Object
	{
		public bool exist		= false;
		public bool itsme		= false;
		public string nick		= string.Empty;
		public string userId 	= string.Empty;
		/// <summary>
		/// Starts at -1, so slots without a user keep that value and sort after any real score of
		/// zero or more.
		/// </summary>
		public int scoreNow		= -1;
		/// <summary>
		/// Five values copied from the room user. Start shows index 4 in the max-combo column and 0
		/// to 3 in the perfect-plus, perfect, good and miss columns, and checks index 3 for the
		/// all-combo badge.
		/// </summary>
		public int[] resultInfo = new int[5];
		public int iconNumber	= 0;
		public int rewardMp		= 0;
		public int rewardEp		= 0;

		public ResultSort()
		{
		}
	}

    // 팝업창 관련
	[SerializeField] GameObject existEventRewardObj;
	[SerializeField] UILabel   existEventRewardLab;
    
	/// <summary>
	/// Waits 1 second after Start launches it, shows the event reward notice, and hides it 3
	/// seconds later.
	/// </summary>
	IEnumerator ExistEventReward()
	{
		yield return new WaitForSeconds(1f);
		this.existEventRewardObj.SetActive(true);
		this.existEventRewardLab.text = TsUtil.GetSystemString(eSystemStringType.InGame_6000020);
		yield return new WaitForSeconds(3f);
		this.existEventRewardObj.SetActive(false);
	}

	/// <summary>
	/// Set by the first Awake only; a later instance leaves the existing reference in place.
	/// </summary>
	public static BattleResult instance = null;

    #region [게임 시작-해산]


	void Awake()
	{
        // 초기화
        if( instance == null )
        {
            instance = this;
        }

        // Cleared here so the first piece popup can be dismissed.
        this.m_bPreventDoubleClock = false;
        this.Piece_Pannel.SetActive(false);

		this.existEventRewardObj.SetActive(false);

		// 배틀결과!!!!!!!!!!!!!!!!!!!!
		PLAYER_DATA.BATTLE_RESULT = true;
	
		m_toastMessageText.text = string.Empty;
		
		// GameObject.Find only returns active objects, so the detail panel is switched on before
		// the label lookups below. Start hides it again once the labels are filled.
		m_DetailViewObj.SetActive(true);
		m_ToastBoxObj.SetActive( false );
		m_AllGameOver.SetActive(false);

		// 게임 결과를 보여줄 UI FIND
		for( int i = 0; i < 6; ++i)
		{
			for( int j = 0; j < 8; ++j)
			{
				string string0 = "FindDetailSlot (" + i + ")";
				string string1= string.Empty;
				if( j == 0)			string1 = "text_num";
				else if( j == 1)	string1 = "text_nickname";
				else if( j == 2)	string1 = "text_score";
				else if( j == 3)	string1 = "text_maxcombo";
				else if( j == 4)	string1 = "text_perfectPlus";
				else if( j == 5)	string1 = "text_perfect";
				else if( j == 6)	string1 = "text_good";
				else if( j == 7)	string1 = "text_miss";
				// Names are built by joining the slot and column parts; for example, i = 2 and j =
				// 3 give "FindDetailSlot (2)text_maxcombo". If Find returns null, the transform
				// access throws, so all 48 names must exist and be active in the scene.
				detailText[i, j] = GameObject.Find( string0+string1 ).transform.GetComponent<UILabel>();
				detailText[i, j].text = string.Empty;
			}
		}

		for( int i = 0; i < 6; ++i)
		{
            // Result Score Pannel 
			obj_NickName[i]   				= GameObject.Find("Find_NickName (" + i + ")");
			lab_NickName[i]					= obj_NickName[i].transform.GetComponent<UILabel>();

			obj_Score[i] 					= GameObject.Find("Find_Score (" + i + ")");
			lab_Score[i]					= obj_Score[i].transform.GetComponent<UILabel>();

			obj_Avatar[i]					= GameObject.Find("Find_Avatar (" + i + ")");		// nGUI
			obj_AvatarBig[i]				= GameObject.Find("Find_avatar_big(" + i + ")");	// nGUI
			tex_Avatar[i]					= obj_Avatar[i].transform.GetComponent<UITexture>();
			tex_AvatarBig[i]				= obj_AvatarBig[i].transform.GetComponent<UITexture>();

            // Result Reward Pannel 
			lab_EventpointCount[i] 			= GameObject.Find("Find_Eventpoint_count(" + i + ")")	.transform.GetComponent<UILabel>();
			lab_MultipointCount[i] 			= GameObject.Find("Find_Multipoint_count(" + i + ")")	.transform.GetComponent<UILabel>();

			obj_UserOn[i]					= GameObject.Find("Find_User_On(" + i + ")");
			obj_UserOff[i]					= GameObject.Find("Find_User_Off(" + i + ")");
			obj_Me[i]						= GameObject.Find("Find_ME(" + i + ")");
			bgmResource 					= GameObject.Find("BGM_AudioSource").transform.GetComponent<AudioSource>();

			obj_AllCombo			.		SetActive( false );
			obj_NickName[i]		.			SetActive( false );
			obj_Score[i]		.			SetActive( false );
			obj_AvatarBig[i]	.			SetActive( false );
			obj_Avatar[i]		.			SetActive( false );
			obj_UserOn[i]		.			SetActive( false );
			// Every slot starts in the empty look; Start switches only the ranks that hold a user.
			obj_UserOff[i]		.			SetActive( true );
			obj_Me[i]			.			SetActive( false );


		}
		
	}

	/// <summary>
	/// Stops the BGA, reward-notice, piece and exit coroutines and any pending ViewNextGetPiece
	/// invoke, so none of them runs after the object is disabled.
	/// </summary>
	void OnDisable()
	{
		StopAllCoroutines ();
		CancelInvoke ();
	}
	
    void Start()
	{
		Log_BattleResultScene();
		// 타입이 다른 rs로 데이터 복사
		for( int i = 0; i < 6; ++i)
		{
			// Records are filled by room slot number. A slot counts as occupied only when its
			// nickname is non-empty, and itsme marks the slot that matches myRoomSlotNum.
			rs[i] = new ResultSort();
			if( string.IsNullOrEmpty(PLAYER_DATA.roomUser[i].nick) == false)
			{
				rs[i].exist    	= true;
				rs[i].userId 	= PLAYER_DATA.roomUser[i].userId;
				rs[i].nick     	= PLAYER_DATA.roomUser[i].nick;
				rs[i].scoreNow 	= PLAYER_DATA.roomUser[i].scoreNow;
				for( int j = 0; j < rs[i].resultInfo.Length; ++j)
					rs[i].resultInfo[j] = PLAYER_DATA.roomUser[i].resultInfo[j];
				rs[i].iconNumber = PLAYER_DATA.roomUser[i].iconNumber;
				if( PLAYER_DATA.myRoomSlotNum == i)
					rs[i].itsme = true;
			}
		}
	
        // 점수별로 정렬 복사 내림차순
		Array.Sort(rs, (ResultSort user1, ResultSort user2)=> {
			// Sorts in descending order of score: scores 900, -1 and 1200 become 1200, 900, -1.
			// Array.Sort is not stable, so equal scores may come out in either order.
			return user2.scoreNow.CompareTo(user1.scoreNow);
		});

		// 이벤트 포인트 달성 보상이 존재할경우 ..
		if( PLAYER_DATA.myRewardEventThingForMulti == true)
		{
			// The flag is consumed here, so the notice is shown once for each time the flag is
			// set.
			PLAYER_DATA.myRewardEventThingForMulti = false;
			Debug.LogWarning("이벤트 포인트 달성 보상 존재함.");
			StartCoroutine( this.ExistEventReward());
		}
	
        
        // 유저별 보상 포인트 매칭
		for( int i = 0; i < rs.Length; ++i)
		{
			// There is no break after a match, so if an id appears twice in rewardUserId the later
			// entry's points win. Records with no match keep 0 for both rewards.
			for( int j = 0; j < PLAYER_DATA.rewardUserId.Length; ++j)
			{
				if( rs[i].userId == PLAYER_DATA.rewardUserId[j])
				{
					rs[i].rewardMp = PLAYER_DATA.rewardMultiPoint[j];
					rs[i].rewardEp = PLAYER_DATA.rewardEventPoint[j];
				}
			}
		}
		
        // 유저별 점수출력
		AvatarListTable avatarListTable = SGT.Table.GetTable<AvatarListTable>();
		// Without the avatar table, Start returns before filling any slot, so the detail view
		// stays visible and neither the BGA nor the piece coroutine starts.
		if( avatarListTable == null)
			return;
	
		for( int i = 0; i < 6; ++i)
		{
            Debug.Log(string.Format("[{0}] Nick:{1} Score:{2}", i, rs[i].nick,rs[i].scoreNow));
			
			if( rs[i].exist == true)
			{
                // 배경Off
				obj_Avatar[i]  .SetActive ( true );
				obj_UserOn[i]  .SetActive ( true );
				obj_UserOff[i] .SetActive ( false );
				obj_AvatarBig[i].SetActive( true );
                
                //1.닉네임 활성화 && 표시
				obj_NickName[i].SetActive( true );
                lab_NickName[i].text = rs[i].nick;
                
                // 2.점수 활성화 && 표시
                obj_Score[i].SetActive(true);
                // The n0 format adds group separators and no decimals; for example, 1234567 shows
                // as 1,234,567 under a comma-grouping culture.
                lab_Score[i].text    = rs[i].scoreNow.ToString("n0");

                // 3.아바타 활성화 && 표시
                AvatarListData avatarData = avatarListTable.GetAvatarListData(rs[i].iconNumber);
				if( avatarData != null)
				{
					// Only the Default and Download types start a load; any other type leaves the
					// slot's texture untouched. The rank index i travels with the request so the
					// callback fills the right slot.
					switch( avatarData.downloadType )
					{
						// 디폴트 아바타
						case eDownloadType.Default:
							this.LoadAsyncTexture_Resource_withTarget(avatarData.iIndex, i, this.OnComplete_LoadTexture);
							break;
						// 다운로드 받은 아바타
						case eDownloadType.Download:
							this.LoadAsyncTexture_LocalAssetBundle_withTarget(avatarData.iIndex, i, this.OnComplete_LoadTexture);
							break;
					}
				}

				// 멀티 결과상세(?) 이벤트 포인트가 있으면 멀티포인트 팬널을 밑으로 내리고, 이벤트 포인트 팬널을 숨긴다
				if( i == 0)
				{
					this.lab_MultipointCount[i].text = "+" + rs[i].rewardMp.ToString();
					if( rs[i].rewardEp != 0)
					{
						this.lab_EventpointCount[i].text = "+" + rs[i].rewardEp.ToString();
					}
					else
					{
						this.obj_MultiPointPannel[i].transform.localPosition = new Vector3(0f, -333.0011f, 0f);
						this.obj_EventPointPannel[i].SetActive(false);
					}
				}
				else
				{
					this.lab_MultipointCount[i].text = "+" + rs[i].rewardMp.ToString();
					if( rs[i].rewardEp != 0)
					{
						this.lab_EventpointCount[i].text = "+" + rs[i].rewardEp.ToString();
					}
					else
					{
						this.obj_EventPointPannel[i].SetActive(false);
					}
				}
					
                if( rs[i].itsme == true)
                    obj_Me[i].SetActive(true);

				// itsme comes from the room slot number, but this reward and best-score block
				// matches by nickname instead.
				if( rs[i].nick.Equals( TsUtil.GetMyNicknameOrID()) == true)
				{
                    // 멀티 포인트 처리
                    Debug.LogWarning("rsNick:" + rs[i].nick + " myNick:" + TsUtil.GetMyNicknameOrID() + " mp:" + rs[i].rewardMp);
                    // The local player's multi points are added to the user table here. The best
                    // score below is saved only when multiGameOver is false.
                    UserInfoTable userInfoTable = SGT.Table.GetTable<UserInfoTable>();
                    if (userInfoTable != null)
                        userInfoTable.AddUserMP(rs[i].rewardMp);

                    // 게임 비긴 실패하면 내 최고 점수(베스트 스코어)에 저장시키면 안됨.
                    if(SGT.Global.MusicItemData != null)
                    {
                        UserMusicTable userMusicTable = SGT.Table.GetTable<UserMusicTable>();
                        if (userMusicTable != null && PLAYER_DATA.multiGameOver == false)
                            userMusicTable.CompareAndSaveMultiBestScore(SGT.Global.MusicItemData.m_iMusicIndex, SGT.Global.MusicItemData.m_eDifficulty, rs[i].scoreNow);
                    }

				}

				if (i == 0)
				{
					// Only rank 0 can show the all-combo badge, and only when its resultInfo[3],
					// the value shown in the miss column, is 0.
					if( rs[i].resultInfo[3] == 0 )
					{
						obj_AllCombo.SetActive( true );
					}
				}

				detailText[i, 0].text = (i+1).ToString();
				detailText[i, 1].text = rs[i].nick;
				detailText[i, 2].text = rs[i].scoreNow.ToString("n0");		// 문자열 포맷 0,000,000으로 바껴서 표시됨 
				detailText[i, 3].text = rs[i].resultInfo[4].ToString("n0");	// 문자열 포맷 0,000,000으로 바껴서 표시됨 
				detailText[i, 4].text = rs[i].resultInfo[0].ToString("n0");	// 문자열 포맷 0,000,000으로 바껴서 표시됨 
				detailText[i, 5].text = rs[i].resultInfo[1].ToString("n0");	// 문자열 포맷 0,000,000으로 바껴서 표시됨 
				detailText[i, 6].text = rs[i].resultInfo[2].ToString("n0");	// 문자열 포맷 0,000,000으로 바껴서 표시됨 
				detailText[i, 7].text = rs[i].resultInfo[3].ToString("n0");	// 문자열 포맷 0,000,000으로 바껴서 표시됨 
			}
		}
		// Hidden after all labels are written; Click_Detail shows it again.
		m_DetailViewObj.SetActive(false);

        // MP == 0 이면 게임 오바?
		if (null != rs && 0 < rs.Length && 0 == rs[0].rewardMp)
		{
			isGameOver = true;
			m_AllGameOver.SetActive(true);
			try{
				m_Particle_rc_1.renderQueue = 2999;
				m_Particle_rc_1.RenderQueueReset();
				m_Particle_rc_2.renderQueue = 2999;
				m_Particle_rc_2.RenderQueueReset();
			} catch {}
		}

        // BGA 로딩
		StartCoroutine (LoadAsyncBGA());
		StartCoroutine (GetPieceView());
		// Music Title Label Text
		TsMusicItemData musicData = SGT.Global.MusicItemData;
		// Without current music data, Start stops here and leaves the title, difficulty and
		// preview music unset; the coroutines above have already started.
		if( musicData == null)
        {
			return;
		}
		// Music Pre Listening
		LoadAsyncPreListening(ref musicData);
		
		// Music Title Label Text
		this.Label_MusicTitle.text = musicData.m_strTitle;
		
		// Music Difficulty Label Text
        this.Label_Difficulty.text = TsUtil.GetSystemString( musicData.m_eDifficulty );
	}

	void Update()
	{
	}

	public void Click_Exit()
	{
		if (false == this.oneTrigger)
			return;

		// 확인 하지 않은 팝업이 있을 경우 리턴.
		if (PLAYER_DATA.pieceMusicId != null)
			if (PLAYER_DATA.pieceMusicId.Count > 0 || PLAYER_DATA.pieceCnt.Count > 0)
				return;

		// Set only after the popup check, so a click blocked by pending pieces does not use up the
		// single exit.
		this.oneTrigger = false;

		animator.Play("MultiResult_Outro");
		StartCoroutine(ClickNext());
	}
	
	IEnumerator ClickNext()
	{
		// Closes the detail view first so the particle render queues return to 3050 before
		// leaving.
		if (true == this.detailView)
			Click_Detail();

		// The 0.5 second wait gives the outro animation started in Click_Exit time to play.
		// BATTLE_RESULT, set in Awake, is cleared just before the scene changes.
		yield return new WaitForSeconds(0.5f);
		PLAYER_DATA.BATTLE_RESULT = false;
		SGT.Scene.RunBattleResultToMultiPlay();
	}

	public void Click_Detail()
	{
		// 확인 하지 않은 팝업이 있을 경우 리턴.
		if (PLAYER_DATA.pieceMusicId != null)
			if (PLAYER_DATA.pieceMusicId.Count > 0 || PLAYER_DATA.pieceCnt.Count > 0)
				return;

		// Each call toggles the panel. Render queue 2999 is used while the detail panel is open
		// and 3050 while it is closed, and RenderQueueReset applies the new value.
		if (!detailView)
		{
			detailView = true;
			m_DetailViewObj.SetActive( detailView );
			m_DetailButtonLabel.text = TsUtil.GetSystemString( eSystemStringType.ZenvaLor_13000066 );
			m_Particle_rc_1.renderQueue = 2999;
			m_Particle_rc_1.RenderQueueReset();
			m_Particle_rc_2.renderQueue = 2999;
			m_Particle_rc_2.RenderQueueReset();
		}
		else
		{
			detailView = false;
			m_DetailViewObj.SetActive( detailView );
			m_DetailButtonLabel.text = TsUtil.GetSystemString( eSystemStringType.ZenvaLor_13000065 );	
			m_Particle_rc_1.renderQueue = 3050;
			m_Particle_rc_1.RenderQueueReset();
			m_Particle_rc_2.renderQueue = 3050;
			m_Particle_rc_2.RenderQueueReset();
		}
	}

	IEnumerator GoToRoom()
	{
		yield return new WaitForSeconds(3f);
		SceneManager.LoadScene("WaitRoom");
	}

     #endregion
    
    
    #region [BGA]

	IEnumerator LoadAsyncBGA()
    {
		string strAbsolutePath_BGA = string.Empty;
		// When bgaMovieUse is false, the fixed result movie plays once it is loaded and the
		// coroutine ends here; the rest of the method handles the song's own BGA.
		if (false == PLAYER_DATA.bgaMovieUse)
		{
			this.MPC.Load("movie/result.mp4");
			while (true)
			{
				yield return null;
				// Polls once a frame until the player is ready or reports an error. On error, MPC
				// is nulled, which also makes the later null checks end the coroutine.
				if (MPC.GetCurrentState() == MediaPlayerCtrl.MEDIAPLAYER_STATE.READY)
				{ break; }
				else if (MPC.GetCurrentState() == MediaPlayerCtrl.MEDIAPLAYER_STATE.ERROR)
				{
					Debug.LogWarning("MPC ERROR");
					MPC = null;		// 임시조치 밑 다른 화면 이동에서 뻗으므로 없애버리자
					break;
				}
			}
			if (null != MPC)
				MPC.Play();
			yield break;
		}

		if (true == PLAYER_DATA.bgaMovieUse)
			strAbsolutePath_BGA = string.Format("{0}/{1}", TsPath.GetPathOfLocalAssetBundles(), PLAYER_DATA.bgaMoviePath);
		else
			strAbsolutePath_BGA = string.Format("{0}/{1}", TsPath.GetPathOfLocalAssetBundles(), TsPath.GetCommonBGAPath() );
		Debug.LogFormat("RESULT -> [strAbsolutePath_BGA] {0}", strAbsolutePath_BGA);

		// Nothing is loaded unless the expected BGA asset exists: the song's own bundle when the
		// music uses a movie, otherwise the common BGA bundle.
		if (SGT.Global.MusicItemData.m_bUseMovie == true)
		{
			if (false == SGT.File.ExistsFile(SGT.Global.MusicItemData.m_strMusicName, eAssetBundleType.music, TsMusicAssetType.BGA))
			{
				yield break;
			}
		}
		else
        {
			if (false == SGT.File.ExistsFile(TsPath.m_strCommonBGAName, eAssetBundleType.bga, TsMusicAssetType.BGA))
			{
				yield break;
			}
		}

		MPC.Load(strAbsolutePath_BGA);
		while (true)
		{
			yield return null;
			if (MPC.GetCurrentState() == MediaPlayerCtrl.MEDIAPLAYER_STATE.READY)
			{ break; }
			else if (MPC.GetCurrentState() == MediaPlayerCtrl.MEDIAPLAYER_STATE.ERROR)
			{
				Debug.LogWarning("MPC ERROR");
				MPC = null;		// 임시조치 밑 다른 화면 이동에서 뻗으므로 없애버리자
				break;
			}
		}

		if (null == MPC)
			yield break;

		// After starting looped playback, it seeks to position 30000 and lets 120 frames pass
		// before the replay loop starts checking state.
		MPC.m_bLoop = true;
		MPC.Play();
		MPC.SeekTo(30000);
		for (int iWaitCount = 0; iWaitCount < 120; ++iWaitCount)
			yield return null;

		// Runs until MPC becomes null or OnDisable stops all coroutines. Each time the player
		// reports READY, it is rewound to 0 and played, then polling pauses for 30 seconds.
		while( null != MPC)
		{
			yield return null;

			if (MPC.GetCurrentState() == MediaPlayerCtrl.MEDIAPLAYER_STATE.READY)
			{ 
				MPC.SeekTo(0);
				MPC.Play();
				
				yield return new WaitForSeconds (30.0f);
			}
		}
	}

    #endregion
    
    
    #region [프리 리스 관련]

	private void LoadAsyncPreListening(ref TsMusicItemData _cMusicItemData)
	{
		TsMusicItemData clsMusicItemData = SGT.Global.MusicItemData;

		// Server-loaded music always takes its preview from StreamingAssets bundles. Other music
		// picks by ResourceLoadType: Local_Resource also uses StreamingAssets, both asset-bundle
		// types use the local bundle, and any other type loads nothing.
		if (eMusicLoadType.Server == _cMusicItemData.m_eMusicLoadType)
		{
			LoadAsyncTexture_StreamingAssetsAssetBundle( ref _cMusicItemData );
			return;
		}

		switch( SGT.Global.ResourceLoadType )
        {
            case eResourceLoadType.Local_Resource:
                LoadAsyncTexture_StreamingAssetsAssetBundle( ref _cMusicItemData );
                break;
			case eResourceLoadType.Local_AssetBundle:
				LoadPreListening_AssetBundle_Local( ref _cMusicItemData );
				break;
			case eResourceLoadType.Server_AssetBundle:
				LoadPreListening_AssetBundle_Local( ref _cMusicItemData );
				break;	
		}
	}

	private void LoadPreListening_Resource(ref TsMusicItemData _cMusicItemData)
	{
		// Custom 사용을 위한 Resource 위치 정보획득 -> Resource로 부터 획득
		string strPath = string.Format("{0}/{1}{2}", _cMusicItemData.m_strMusicPath, TsPath.GetPrefixInMusic(TsMusicAssetType.PreListening), _cMusicItemData.m_strMusicName);
		
		SGT.Data.LoadAsync_ForceResources<AudioClip>(strPath, this.SetAudioClip);
	}
	
	private void LoadAsyncTexture_StreamingAssetsAssetBundle(ref TsMusicItemData _cMusicItemData)
	{

		// Asset and bundle names are built from the same type, asset kind and music name, so the
		// pair always refers to the same preview.
		string strAssetName		= TsPath.GetAssetName( 	eAssetBundleType.music, TsMusicAssetType.PreListening, _cMusicItemData.m_strMusicName );
		string strBundleName	= TsPath.GetBundleName(	eAssetBundleType.music, TsMusicAssetType.PreListening, _cMusicItemData.m_strMusicName );
		
		SGT.Data.LoadAsync_AssetBundleByStreamingAssets<AudioClip>(strBundleName, strAssetName, this.SetAudioClip);
	}

	private void LoadPreListening_AssetBundle_Local(ref TsMusicItemData _cMusicItemData)
	{

		string strAssetName		= TsPath.GetAssetName( 	eAssetBundleType.music, TsMusicAssetType.PreListening, _cMusicItemData.m_strMusicName );
		string strBundleName	= TsPath.GetBundleName(	eAssetBundleType.music, TsMusicAssetType.PreListening, _cMusicItemData.m_strMusicName );
		
		SGT.Data.LoadAsync_ForceLocalAssetBundle<AudioClip>(strBundleName, strAssetName, this.SetAudioClip);
	}

	private void SetAudioClip(AudioClip _cAudioClip)
	{
		// A null clip leaves the current BGM source as it was.
		if(null == _cAudioClip)
	    {
		    return;
	    }
		
		bgmResource.clip = _cAudioClip;
		bgmResource.loop = true;
		// Preview volume is 30% of the music setting; for example, a setting of 0.5 gives 0.15.
		bgmResource.volume = 0.3f * SGT.Global.Sound_GameMusic;
		
		bgmResource.Play();
	}

    #endregion
    
    
    #region [아바타 텍스쳐 로딩]
	/// <summary>
	/// The slot index passes through the loader unchanged so OnComplete_LoadTexture knows which
	/// rank to fill.
	/// </summary>
	void LoadAsyncTexture_Resource_withTarget(int _iAvatarIndex, int _iArrayIndex, System.Action<int, Texture> _onComplete)
	{
		string strPath = TsPath.GetPathOfAvatarResourceName(_iAvatarIndex);

		SGT.Data.LoadAsync_ForceResources<Texture>(strPath, _iArrayIndex, _onComplete);
	}
	
	private void LoadAsyncTexture_LocalAssetBundle_withTarget(int _iAvatarIndex, int _iArrayIndex, System.Action<int, Texture> _onComplete)
	{
		AvatarListTable clsAvatarListTable = SGT.Table.GetTable<AvatarListTable>();
		// Returns without calling the callback when the table is missing, so the slot keeps its
		// current texture and no default fallback runs.
		if (null == clsAvatarListTable)
			return ;

		string strAssetName		= TsPath.GetAssetName(	eAssetBundleType.avatar, TsMusicAssetType.None, clsAvatarListTable.GetAvatarResourceName(_iAvatarIndex) );
		// The bundle name is derived from the computed asset name, not from the raw resource name.
		string strBundleName	= TsPath.GetBundleName(	eAssetBundleType.avatar, TsMusicAssetType.None, strAssetName );
		SGT.Data.LoadAsync_ForceLocalAssetBundle<Texture>(strBundleName, strAssetName, _iArrayIndex, _onComplete);
	}
	
	void OnComplete_LoadTexture(int _iArrayIndex, Texture _cTexture)
	{
		// Checks the slot index against both texture arrays before it is used to index them.
		if( null == tex_Avatar ||
			tex_Avatar.Length <= _iArrayIndex ||
			null == tex_AvatarBig ||
			tex_AvatarBig.Length <= _iArrayIndex )
		{ 
			return ; 
		}

		// A failed load retries with avatar index 0 from Resources, once a slot; if that load also
		// returns null, no further load is issued.
		if( null == _cTexture)
		{
			m_bLoadingDefaultAvatar[_iArrayIndex] = !m_bLoadingDefaultAvatar[_iArrayIndex];
			if (m_bLoadingDefaultAvatar[_iArrayIndex])
				LoadAsyncTexture_Resource_withTarget(0, _iArrayIndex, this.OnComplete_LoadTexture);
			return ;
		}
		// A successful load clears the flag, so a later failure in the same slot can fall back
		// again.
		m_bLoadingDefaultAvatar[_iArrayIndex] = false;
		tex_Avatar[_iArrayIndex].mainTexture = _cTexture;
		tex_AvatarBig[_iArrayIndex].mainTexture = _cTexture;
	}
	
    #endregion
    
    /// <summary>
    /// Set while one piece is being dismissed and the next is scheduled. It is cleared at the end
    /// of ViewNextGetPiece or on the early exits of Click_GetPiece.
    /// </summary>
    private bool m_bPreventDoubleClock;

    #region [기념품 처리]
	
	public void Click_GetPiece()
	{
		// 많이 클릭될 경우를 방지
		if (true == this.m_bPreventDoubleClock)
			return;

		this.m_bPreventDoubleClock = true;

		// PlayerPref -> PLAYER_DATM 변경
		if (null == PLAYER_DATA.pieceMusicId)
        {
			this.m_bPreventDoubleClock = false;
			return;
		}

		if (PLAYER_DATA.pieceMusicId.Count == 0 || PLAYER_DATA.pieceCnt.Count == 0)
        {
			this.m_bPreventDoubleClock = false;
			return;
		}
		
		// 보여준 기념품 제거
		PLAYER_DATA.pieceMusicId.RemoveAt(0);
		PLAYER_DATA.pieceCnt.RemoveAt(0);
		
		// Pop up Pannel 내용에 Animation 해제
		this.Piece_Pannel.SendMessage("EndScale", SendMessageOptions.DontRequireReceiver);
		this.Piece_Pannel.SendMessage("Close", SendMessageOptions.DontRequireReceiver);
		// Cancelling first keeps only one pending call, so rapid dismissals do not schedule the
		// next popup twice.
		CancelInvoke ("ViewNextGetPiece");
		Invoke("ViewNextGetPiece", 0.2f);
	}

	void ViewNextGetPiece() 
	{
		// 게임 오버 시에는 다음 기념품을 받지 않는다
		if (isGameOver == true)
		{
			return;
		}
		
		// 얻은 기념품이 없으면
        // PlayerPref -> PLAYER_DATM 변경 ///////////////////////////////////////////////////////
		if (null == PLAYER_DATA.pieceMusicId)
        {
			return;
		}
	
		if (PLAYER_DATA.pieceMusicId.Count == 0)
        {
			return;
		}

		// 기념품 팝업 보여주기
		MusicInfoData clsMusicInfoData = TsUtil.GetMusicInfoData (PLAYER_DATA.pieceMusicId[0]);
		
		// If no music info is found, the entry is removed and the next one is tried, so the
		// unconfirmed-popup check does not keep blocking exit.
		if(null != clsMusicInfoData)
		{
			MusicData clsMusicData = TsUtil.GetMusicData(PLAYER_DATA.pieceMusicId[0]);
			if( null != clsMusicData)
			{
				// The two texture loads finish asynchronously and set their textures whenever they
				// return, possibly after the panel is already showing.
				this.m_assetLoader.ResoruceLoadAssetName(AssetLoader.AssetBundleType.Music_IMG, clsMusicData.strCDNPath, (string str, Texture texture)=>{
					this.Piece_MusicEyeCatchTexture.mainTexture = texture;
						}, SGT.Global.ResourceLoadType);
				this.m_assetLoader.ResoruceLoadAssetName(AssetLoader.AssetBundleType.Special, clsMusicData.strCDNPath, (string str, Texture texture)=>{
					this.Piece_MusicPieceTexture.mainTexture = texture;
						}, SGT.Global.ResourceLoadType);
			}

			this.Piece_Pannel.SetActive (true);
			// pieceCnt[0] fills the format slot of the top text and is shown again as a
			// multiplier; for example, a count of 3 shows x3.
			this.Piece_Label_Top.		text = string.Format( TsUtil.GetSystemString(eSystemStringType.InGame_6000018), PLAYER_DATA.pieceCnt[0]);
			this.Piece_Label_MusicName.	text = clsMusicInfoData.strMusicTitle;
			this.Piece_Label_Artist.	text = clsMusicInfoData.strArtist;
			this.Piece_Label_PieceCount.text = "x" + PLAYER_DATA.pieceCnt[0];
			this.Piece_Label_Bottom.	text = TsUtil.GetSystemString(eSystemStringType.InGame_6000019);

		}
		else
		{
			PLAYER_DATA.pieceMusicId.RemoveAt(0);
			if (PLAYER_DATA.pieceCnt.Count > 0)
				PLAYER_DATA.pieceCnt.RemoveAt(0);
			ViewNextGetPiece();
		}
		this.m_bPreventDoubleClock = false;
	}

	IEnumerator GetPieceView()
	{
		// Hides the popup when Start runs, then after 3 seconds shows the first pending piece. If
		// nothing is pending or the game is over, the popup stays hidden.
		this.Piece_Pannel.SetActive(false);
		yield return new WaitForSeconds (3f);
		ViewNextGetPiece();
	}
	
	#endregion

    #region [토스트 관련]

    [SerializeField] UILabel m_toastMessageText;		// NGUI
    int toastFrame = 0;

    public void SetToast(int frame, string str) 
	{
		// Shows the toast box that Awake hid and sets its text.
		m_ToastBoxObj.SetActive( true );
		m_toastMessageText.text = str;
	}

    #endregion

	#region [TS LOG]
	void Log_BattleResultScene()
	{
		// Records the screen view once, at the start of Start.
		SGT.Analytics.LogScreen( "Result", "MultiPlay", string.Empty );
	}
	#endregion
}
