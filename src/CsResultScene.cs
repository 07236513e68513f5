/*
 * Builds the result screen after a song: it fills labels from the session's judgement counts,
 * score, max combo and GP, picks a medal sprite, and starts background video, preview music and a
 * timed run of sound effects. In online single play it reads the update-score response to show
 * event points, an event-reward notice and a queue of collected pieces, which are shown one at a
 * time in a panel the player dismisses. Retry and List are blocked while pieces remain queued;
 * online, they record the user-difficulty rating, then chain a score request and a
 * music-review-point request before running a stored scene transition. In tour mode the medal code
 * is sent to the server instead, with retry popups on failure. Scene objects are looked up by name
 * in Awake, so they must exist and be active before Start runs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CsResultScene : MonoBehaviour
{
    /// <summary>
    /// Result labels found by object name in NguiLinkInit; Start writes each one with a "[b]"
    /// prefix in front of the number.
    /// </summary>
    private UILabel Label_Gp_Count;
    private UILabel Label_PerfectPlus_count;
    private UILabel Label_Perfect_Count;
    private UILabel Label_Good_Count;
    private UILabel Label_Miss_Count;
    private UILabel Label_Maxcombo_Count;
    private UILabel Label_Score;

    private UILabel Label_MusicTitle;
    private UILabel Label_Difficulty;

    /// <summary>
    /// Start picks this sprite by grade and language, and later checks may replace it (all-combo,
    /// and the tour-mode swap).
    /// </summary>
    private UISprite UiSprite_Medal;
    private UILabel UILabel_CheerUp_zh;


    private GameObject Obj_newrecord;
    private GameObject Obj_allcomboLight;
    private GameObject Obj_allperfectPlusLight;
    private AudioSource AS_BGM;
    /// <summary>
    /// Five effect sources filled by NguiLinkInit in a fixed order: PlaySoundFx plays indices 0 to
    /// 3 in turn, and SetEndingWinObj plays index 4.
    /// </summary>
    private AudioSource[] SoundFx = new AudioSource[5];
    private GameObject Obj_VersusClearBonus;
    private GameObject Obj_GetGP_Place;
    private GameObject Obj_Btn1_Retry;

    /// <summary>
    /// Copied from the global music item in Start; when it is null, Start skips the title,
    /// difficulty and medal section, and GetCurrentDifficultyValue returns 0.
    /// </summary>
    private TsMusicItemData m_cCurrentMusicItemData;

    /// <summary>
    /// Assigned in the inspector; InitUserDifficulty_Slider and SetUserDifficulty_Label assert that
    /// they are set before using them.
    /// </summary>
    public UISlider m_sliderUserDifficulty;
    public UILabel m_labelUserDifficulty;

    /// <summary>
    /// Tenths digit of the user's difficulty rating, 0 to 9, derived from the slider in
    /// SetUserDifficulty_Label and written to the review table by ConfirmUserDifficulty.
    /// </summary>
    private int m_iUserDifficultyValue;

    /// <summary>
    /// Scene transition to run once both server requests succeed; set by Click_Retry or Click_List,
    /// run and cleared in OnRecv_UpdateMusicReviewPoint.
    /// </summary>
    private System.Action m_OnGoToDestScene;

    /// <summary>
    /// LoadAsyncBGA sets this to null when the player reports an error, and the later steps of that
    /// coroutine check for null before using it.
    /// </summary>
    public MediaPlayerCtrl MPC;

    private AssetLoader m_assetLoader = new AssetLoader();

    [SerializeField]
    GameObject Obj_EventPointPannel;
    [SerializeField]
    UILabel Lab_EventPointLabel;

    [SerializeField]
    GameObject Piece_Pannel;

    [SerializeField]
    UITexture Piece_MusicEyeCatchTexture;
    [SerializeField]
    UITexture Piece_MusicPieceTexture;
    [SerializeField]
    UILabel Piece_Label_Top;
    [SerializeField]
    UILabel Piece_Label_MusicName;
    [SerializeField]
    UILabel Piece_Label_Artist;
    [SerializeField]
    UILabel Piece_Label_PieceCount;
    [SerializeField]
    UILabel Piece_Label_Bottom;

    /// <summary>
    /// Parallel queues of collected pieces: entry i of each list belongs to the same piece. Start
    /// appends to both together and Click_GetPiece removes the front of both together, so they keep
    /// the same length.
    /// </summary>
    List<System.Int64> peiceMusicIdx = new List<System.Int64>();
    List<System.Int64> peiceCnt = new List<System.Int64>();

    [SerializeField]
    GameObject existEventRewardObj;
    [SerializeField]
    UILabel existEventRewardLab;

    /// <summary>
    /// Started by Start only when the score response flags an event reward: shows the notice one
    /// second in and hides it three seconds later.
    /// </summary>
    System.Collections.IEnumerator ExistEventReward()
    {
        yield return new WaitForSeconds(1f);

        existEventRewardObj.SetActive(true);
        existEventRewardLab.text = TsUtil.GetSystemString(eSystemStringType.InGame_6000020);

        yield return new WaitForSeconds(3f);

        existEventRewardObj.SetActive(false);
    }

    /// <summary>
    /// GameObject.Find returns only active objects, so each named object must be active when Awake
    /// runs; a missing one throws on the .transform access.
    /// </summary>
    private void NguiLinkInit()
    {
        
        Label_Gp_Count = GameObject.Find("Label_Gp_Count").transform.GetComponent<UILabel>();

        Label_PerfectPlus_count = GameObject.Find("Label_PerfectPlus_count").transform.GetComponent<UILabel>();

        Label_Perfect_Count = GameObject.Find("Label_Perfect_Count").transform.GetComponent<UILabel>();

        Label_Good_Count = GameObject.Find("Label_Good_Count").transform.GetComponent<UILabel>();

        Label_Miss_Count = GameObject.Find("Label_Miss_Count").transform.GetComponent<UILabel>();

        Label_Maxcombo_Count = GameObject.Find("Label_Maxcombo_Count").transform.GetComponent<UILabel>();

        Label_Score = GameObject.Find("Label_Score").transform.GetComponent<UILabel>();

        
        Label_MusicTitle = GameObject.Find("Label_MusicTitle").transform.GetComponent<UILabel>();

        Label_Difficulty = GameObject.Find("Label_Difficulty").transform.GetComponent<UILabel>();

        
        UiSprite_Medal = GameObject.Find("UiSprite_Medal").transform.GetComponent<UISprite>();

        UILabel_CheerUp_zh = GameObject.Find("UILabel_CheerUp_zh").transform.GetComponent<UILabel>();

        // Hidden here; Start shows it only when the new score is above the previous best.
        Obj_newrecord = GameObject.Find("Obj_newrecord");
        Obj_newrecord.SetActive(false);

        
        AS_BGM = GameObject.Find("BGM_AudioSource").transform.GetComponent<AudioSource>();
        // The array order matters, because the effect sequence and the winner overlay pick their
        // sources by index.
        SoundFx[0] = GameObject.Find("FX_Source_1_Clear").transform.GetComponent<AudioSource>();
        SoundFx[1] = GameObject.Find("FX_Source_2_HalfAlphaWindow").transform.GetComponent<AudioSource>();
        SoundFx[2] = GameObject.Find("FX_Source_3_MedalFx").transform.GetComponent<AudioSource>();
        SoundFx[3] = GameObject.Find("FX_Source_4_MissionBonus").transform.GetComponent<AudioSource>();
        SoundFx[4] = GameObject.Find("FX_Source_5_Winner").transform.GetComponent<AudioSource>(); 

        Obj_VersusClearBonus = GameObject.Find("VersusClearBonus");
        Obj_allcomboLight = GameObject.Find("Obj_allcomboLight");
        // Both all-combo lights start hidden, and Start turns on at most one of them based on the
        // judgement counts.
        Obj_allcomboLight.SetActive(false);

        Obj_allperfectPlusLight = GameObject.Find("Obj_allperfectPlusLight");
        Obj_allperfectPlusLight.SetActive(false);

        Obj_GetGP_Place = GameObject.Find("GetGP_Place");

        Obj_Btn1_Retry = GameObject.Find("btn1_Retry");


    }

    /// <summary>
    /// Guards Click_GetPiece between a click and the next ViewNextGetPiece, which clears it once a
    /// piece has been handled.
    /// </summary>
    bool m_bPreventDoubleClock;
    /// <summary>
    /// The piece panel and reward object are serialized references, so they can be hidden before
    /// NguiLinkInit looks up the remaining objects by name.
    /// </summary>
    private void Awake()
    {
        m_bPreventDoubleClock = false;      

        Piece_Pannel.SetActive(false);

        existEventRewardObj.SetActive(false);

        NguiLinkInit();
    }

    /// <summary>
    /// Shows the front entry of the piece queue and returns at once when the queue is empty. If the
    /// music info is missing, the panel stays hidden but the click guard is still cleared. The two
    /// textures load asynchronously and are set in their callbacks whenever the loader delivers
    /// them, so the labels can appear before the images.
    /// </summary>
    private void ViewNextGetPiece()
    {
      
        if(peiceMusicIdx.Count == 0)
        {
            return;
        }

        var musicInfoData = TsUtil.GetMusicInfoData((int)peiceMusicIdx[0]);
        if(musicInfoData != null)
        {
            var musicData = TsUtil.GetMusicData((int)peiceMusicIdx[0]);
            if(musicData != null)
            {
                // The same CDN path is requested as two bundle types: one gives the eye-catch
                // image and the other gives the piece image.
                m_assetLoader.ResoruceLoadAssetName(AssetLoader.AssetBundleType.Music_IMG, musicData.strCDNPath, (_, texture) =>
                {
                    Piece_MusicEyeCatchTexture.mainTexture = texture;
                }, SGT.Global.ResourceLoadType);

                m_assetLoader.ResoruceLoadAssetName(AssetLoader.AssetBundleType.Special, musicData.strCDNPath, (_, texture) =>
                {
                    Piece_MusicPieceTexture.mainTexture = texture;
                }, SGT.Global.ResourceLoadType);
            }

            Piece_Pannel.SetActive(true);
            // Example: a count of 3 is passed as the {0} argument of the system string for the top
            // label, and the count label reads "x3".
            Piece_Label_Top.text = string.Format(TsUtil.GetSystemString(eSystemStringType.InGame_6000018), peiceCnt[0]);
            Piece_Label_MusicName.text = musicInfoData.strMusicTitle;
            Piece_Label_Artist.text = musicInfoData.strArtist;
            Piece_Label_PieceCount.text = "x" + peiceCnt[0];
            Piece_Label_Bottom.text = TsUtil.GetSystemString(eSystemStringType.InGame_6000019);
        }

        m_bPreventDoubleClock = false;
    }

    /// <summary>
    /// Started once from Start when pieces were collected: it hides the panel, waits 3.5 seconds,
    /// then shows the first queued piece. Each later piece is shown through Click_GetPiece.
    /// </summary>
    private System.Collections.IEnumerator GetPieceView()
    {
        Piece_Pannel.SetActive(false);

        yield return new WaitForSeconds(3.5f);


        ViewNextGetPiece();

    }

    /// <summary>
    /// Drops the shown piece from the front of both lists, tells the panel to stop scaling and
    /// close, and schedules ViewNextGetPiece 0.2 seconds later. Example: with two pieces queued,
    /// the first click shows the second piece, and the second click empties the queue, which
    /// unblocks Retry and List.
    /// </summary>
    public void Click_GetPiece()
    {
        if(m_bPreventDoubleClock)
        {
            return;
        }

        m_bPreventDoubleClock = true;

        // If either list is already empty, the guard is released and the click does nothing.
        if(peiceMusicIdx.Count == 0 || peiceCnt.Count == 0)
        {
            m_bPreventDoubleClock = false;
            return;
        }

        // 조각을 하낮추 없앰
        peiceMusicIdx.RemoveAt(0);
        peiceCnt.RemoveAt(0);
        // 1. 현재창 확대 중단
        // 2. 현재창 닫혀짐
        Piece_Pannel.SendMessage("EndScale", SendMessageOptions.DontRequireReceiver);
        // DontRequireReceiver means no error is logged when no component on the panel handles
        // these messages.
        Piece_Pannel.SendMessage("Close", SendMessageOptions.DontRequireReceiver);

        // 기존 계획되었던 ViewNextGetPiece 취소 
        CancelInvoke("ViewNextGetPiece");

        // 다시 출력해보도록
        Invoke("ViewNextGetPiece", 0.2f);

        
    }

    /// <summary>
    /// Stops the background-video loop, sound sequence, piece view, reward notice and winner
    /// overlay, as well as any pending ViewNextGetPiece.
    /// </summary>
    void OnDisable()
    {        
        StopAllCoroutines();
        CancelInvoke();
    }

    /// <summary>
    /// Event points and pieces are read only in online single play. In any other case eventPoint
    /// stays 0, so the event-point panel is hidden and no pieces are queued.
    /// </summary>
    void Start()
    {       
        System.Int64 eventPoint = 0;
        bool getAchieveReward = false;

        if (!SGT.Global.UseOfflineMode)
        {
            if (SGT.Global.InGameBridge.MODE == InGameBridgeData.ePlayMode.SINGLE)
            {
                if (SGT.API.UpdateScoreReturn != null && SGT.API.UpdateScoreReturn.Data != null)
                {
                    eventPoint = SGT.API.UpdateScoreReturn.Data.U_ep;
                }

                if (SGT.API.UpdateScoreReturn != null && SGT.API.UpdateScoreReturn.Data != null && SGT.API.UpdateScoreReturn.Data.Event_flg == 1)
                {
                    getAchieveReward = true;
                }

                // Each Collection entry of each Update_list element is queued in server order, and
                // repeated music indexes are not merged; an element with a null Collection is
                // skipped.
                if (SGT.API.UpdateScoreReturn != null && SGT.API.UpdateScoreReturn.Data != null && SGT.API.UpdateScoreReturn.Data.Update_list != null && SGT.API.UpdateScoreReturn.Data.Update_list.Count > 0)
                {
                    for (int i = 0; i < SGT.API.UpdateScoreReturn.Data.Update_list.Count; i++)
                    {
                        if (SGT.API.UpdateScoreReturn.Data.Update_list[i].Collection == null)
                        {
                            continue;
                        }

                        for (int k = 0; k < SGT.API.UpdateScoreReturn.Data.Update_list[i].Collection.Count; k++)
                        { 

                            System.Int64 cnt = SGT.API.UpdateScoreReturn.Data.Update_list[i].Collection[k].Cnt;
                            System.Int64 musicIdx = SGT.API.UpdateScoreReturn.Data.Update_list[i].Collection[k].Music_idx;
                            {
                                peiceMusicIdx.Add(musicIdx);
                                peiceCnt.Add(cnt);
                            }
                        }
                    }
                }
            }
        }

        if (eventPoint == 0)
        {
            Obj_EventPointPannel.SetActive(false);
        }
        else
        {
            Obj_EventPointPannel.SetActive(true);
            // The "n0" format adds group separators and no decimals, so 12345 shows as 12,345
            // under an English culture.
            Lab_EventPointLabel.text = "[b]" + eventPoint.ToString("n0");
        }

        if (getAchieveReward)
        {
            Debug.LogWarning("이벤트 포인트 달성 보상 존재함.");

            StartCoroutine(ExistEventReward());
        }
        else
        {
            Debug.LogWarning("이벤트 포인트 달성 보상 없음.");
        }


        if (peiceMusicIdx.Count == 0)
        {
            Debug.LogWarning("조각 획득 없음.");
        }
        else
        {
            Debug.LogWarning("조각 획득 있음. (" + peiceMusicIdx.Count +"종)");
            for(int j = 0; j < peiceMusicIdx.Count; ++j)
            {
                Debug.LogWarning("조각 획득 [" + j + "] musicIdx:" + peiceMusicIdx[j] + " cnt:" + peiceCnt[j]);
            }

            StartCoroutine(GetPieceView());
        }

        

        StartCoroutine(LoadAsyncBGA());


        // Indices 0 to 3 of judgementCount fill the four count labels in this order.
        Label_PerfectPlus_count.text = "[b]" + PLAYER_DATA.judgementCount[0].ToString();

        Label_Perfect_Count.text = "[b]" + PLAYER_DATA.judgementCount[1].ToString();

        Label_Good_Count.text = "[b]" + PLAYER_DATA.judgementCount[2].ToString();

        Label_Miss_Count.text = "[b]" + PLAYER_DATA.judgementCount[3].ToString();

        Label_Maxcombo_Count.text = "[b]" + PLAYER_DATA.maxCombo.ToString();

        Label_Score.text = "[b]" + PLAYER_DATA.score.ToString();

        Label_Gp_Count.text = "[b]" + PLAYER_DATA.getGp.ToString("n0");

        Label_MusicTitle.text = PLAYER_DATA.musicName;

        // In single play, a completed mission starts the winner overlay, and the bonus and GP
        // objects are shown only online. In tour mode the bonus, GP place and Retry button are
        // hidden, leaving List as the way out.
        switch (SGT.Global.InGameBridge.MODE)
        {
            case InGameBridgeData.ePlayMode.SINGLE:
                bool conditionCheck = PLAYER_DATA.missionCompleted;

                if (conditionCheck)
                {
                    if (!SGT.Global.UseOfflineMode)
                    {
                        // 챌린지 미션 완료자는 보상ui 보여줌
                        Obj_GetGP_Place.SetActive(true);
                        Obj_VersusClearBonus.SetActive(true);
                    }
                    else
                    {
                        Obj_GetGP_Place.SetActive(false);
                        Obj_VersusClearBonus.SetActive(false);
                    }

                    StartCoroutine(SetEndingWinObj());
                }
                else
                {
                    Obj_VersusClearBonus.SetActive(false);
                }
                break;

            case InGameBridgeData.ePlayMode.TOUR:
                Obj_VersusClearBonus.SetActive(false);

                Obj_GetGP_Place.gameObject.SetActive(false);
                Obj_Btn1_Retry.SetActive(false);
                break;
        }


        // When a global music item exists, its title replaces the one set from PLAYER_DATA above.
        m_cCurrentMusicItemData = SGT.Global.MusicItemData;
        if (null != m_cCurrentMusicItemData)
        {
            LoadAsyncPreListening(ref m_cCurrentMusicItemData);

            Label_MusicTitle.text = m_cCurrentMusicItemData.m_strTitle;
            Label_Difficulty.text = TsUtil.GetSystemString(m_cCurrentMusicItemData.m_eDifficulty);


            // Each grade has a "_zh" sprite for simplified Chinese; the cheer-up label is shown
            // only for the default grade under that language.
            switch ((int)PLAYER_DATA.grade)
            {
                // 금메달
                case (int)GRADES_TABLE.Gold_Medal:
                    if (SGT.Global.Language == eLanguage.ZH_CHS)
                    {
                        UiSprite_Medal.spriteName = "medal_big_01_zh";
                    }
                    else
                    {
                        UiSprite_Medal.spriteName = "medal_big_01";
                    }
                    TsUtil.Activate(UILabel_CheerUp_zh.gameObject, false);
                    break;
                // 은메달
                case (int)GRADES_TABLE.Silver_Medal:
                case (int)GRADES_TABLE.Silver_Medal2:
                    if (SGT.Global.Language == eLanguage.ZH_CHS)
                    {
                        UiSprite_Medal.spriteName = "medal_big_02_zh";
                    }
                    else
                    {
                        UiSprite_Medal.spriteName = "medal_big_02";
                    }
                    TsUtil.Activate(UILabel_CheerUp_zh.gameObject, false);
                    break;
                // 동메달
                case (int)GRADES_TABLE.Bronze_Medal:
                case (int)GRADES_TABLE.Bronze_Medal2:
                    if (SGT.Global.Language == eLanguage.ZH_CHS)
                    {
                        UiSprite_Medal.spriteName = "medal_big_03_zh";
                    }
                    else
                    {
                        UiSprite_Medal.spriteName = "medal_big_03";
                    }
                    TsUtil.Activate(UILabel_CheerUp_zh.gameObject, false);
                    break;
                default:
                    if (SGT.Global.Language == eLanguage.ZH_CHS)
                    {
                        UiSprite_Medal.spriteName = "medal_big_04_zh";
                        TsUtil.Activate(UILabel_CheerUp_zh.gameObject, true);
                    }
                    else
                    {
                        UiSprite_Medal.spriteName = "medal_big_04";
                        TsUtil.Activate(UILabel_CheerUp_zh.gameObject, false);
                    }
                    break;
            }

            // These checks replace the grade medal. Zero GREAT, GOOD and DISAPPOINT counts turn on
            // the purple light; zero DISAPPOINT alone turns on the gold light. Both cases use the
            // same all-combo sprite.
            if ((int)PLAYER_DATA.judgementCount[(int)eJudgement.GREAT] == 0 && (int)PLAYER_DATA.judgementCount[(int)eJudgement.GOOD] == 0 && (int)PLAYER_DATA.judgementCount[(int)eJudgement.DISAPPOINT] == 0)//퍼플 올 콤보 
            {
                Obj_allperfectPlusLight.SetActive(true);

                if (SGT.Global.Language == eLanguage.ZH_CHS)
                {
                    UiSprite_Medal.spriteName = "allcombomedal_zh";
                }
                else
                {
                    UiSprite_Medal.spriteName = "allcombomedal";
                }
            }
            else if ((int)PLAYER_DATA.judgementCount[(int)eJudgement.DISAPPOINT] == 0)          //!골드 올 콤보 
            {
                Obj_allcomboLight.SetActive(true);
                if (SGT.Global.Language == eLanguage.ZH_CHS)
                {
                    UiSprite_Medal.spriteName = "allcombomedal_zh";
                }
                else
                {
                    UiSprite_Medal.spriteName = "allcombomedal";
                }
            }

            // Both values are compared as int, so only a strictly higher score counts as a new
            // record.
            if ((int)PLAYER_DATA.beforeMyBestScore < (int)PLAYER_DATA.score)//Newrecord 확인
            {
                Obj_newrecord.SetActive(true);
            }


            // In tour mode the 04 medal sprite is swapped for 03, so a tour result never shows 04,
            // and the result is then sent with the waiting overlay on.
            switch (SGT.Global.InGameBridge.MODE)
            {
                case InGameBridgeData.ePlayMode.SINGLE:
                    Log_MedalHoldings();
                    break;
                case InGameBridgeData.ePlayMode.TOUR:
                    if (SGT.Global.Language == eLanguage.ZH_CHS)
                    {
                        if (UiSprite_Medal.spriteName == "medal_big_04_zh")
                        {
                            UiSprite_Medal.spriteName = "medal_big_03_zh";
                        }
                    }
                    else
                    {
                        if(UiSprite_Medal.spriteName == "medal_big_04")
                        {
                            UiSprite_Medal.spriteName = "medal_big_03";
                        }
                    }

                    SendTourResult(true);
                    break;
            }
        }


        // UserDifficulty
        InitUserDifficulty_Slider();
        SetUserDifficulty_Label();

        StartCoroutine(PlaySoundFx());

        // Comes after every player value this method reads.
        PLAYER_DATA.RandomizeCryptoKeyAll();
    }

    /// <summary>
    /// OnEnable runs before Start, so the screen is logged and the global double-click guard is
    /// reset before any button can be pressed.
    /// </summary>
    private void OnEnable()
    {
        Log_ResultScene();

        SGT.Global.InitPreventDoubleClick();
    }

    /// <summary>
    /// The category is "Result" online and "Result_Offline" offline; the subtype comes from the
    /// play mode.
    /// </summary>
    private void Log_ResultScene()
    {
        string strActionCtg = "Result";

        string strSubType = GetSubTypeByMode();

        if (false == SGT.Global.UseOfflineMode)
        {
            strActionCtg = "Result";
        }
        else
        {
            strActionCtg = "Result_Offline";
        }

        SGT.Analytics.LogScreen(strActionCtg, strSubType, string.Empty);
    }

    /// <summary>
    /// Returns "ChampionsTour" for tour mode and "Single" for every other mode.
    /// </summary>
    private string GetSubTypeByMode()
    {
        string strSubType = "Single";
        if (InGameBridgeData.ePlayMode.TOUR == SGT.Global.InGameBridge.MODE)
        {
            strSubType = "ChampionsTour";
        }
        else
        {
            strSubType = "Single";
        }

        return strSubType;
    }

    private void Log_MedalHoldings()
    {
        if (true == SGT.Global.UseOfflineMode)
        {
            return;
        }
    }

        /// <summary>
        /// Does nothing while pieces are still queued or while the global guard is set. Offline it
        /// goes straight back in game. Online it stores that transition, records the difficulty
        /// rating and starts the score request, so the scene changes only after both server
        /// requests succeed.
        /// </summary>
        public void Click_Retry()
    {

        if(peiceMusicIdx.Count > 0 || peiceCnt.Count > 0)
        {
            return;
        }


        if (true == SGT.Global.bPreventDoubleClick)
        {
            return;
        }

        SGT.Global.PreventDoubleClick();

        // 챌린지 모드 취소
        if (PLAYER_DATA.missionCompleted)
        {
            SGT.Global.UseChallengeMission = false;
        }

        PLAYER_DATA.isSingleRetryGame = true;

        OutPro();

        if (SGT.Global.UseOfflineMode)
        {
            SGT.Scene.RunResultToInGame();
        }
        else
        {
            m_OnGoToDestScene = SGT.Scene.RunResultToInGame;

            ConfirmUserDifficulty();
            ReqUpdateScore_Retry();
        }
    }

    /// <summary>
    /// Follows the same guards as Click_Retry. Tour mode goes to the tour scene right away without
    /// the server chain; single play online runs the same chain with the out-game transition.
    /// </summary>
    public void Click_List()
    {
        if (peiceMusicIdx.Count > 0 || peiceCnt.Count > 0)
        {
            return;
        }

        if (true == SGT.Global.bPreventDoubleClick)
        {
            return;
        }

        SGT.Global.PreventDoubleClick();

        OutPro();

        switch (SGT.Global.InGameBridge.MODE)
        {
            case InGameBridgeData.ePlayMode.SINGLE:
                if (SGT.Global.UseOfflineMode)
                {
                    SGT.Scene.RunResultToOutGame();
                }
                else
                {
                    m_OnGoToDestScene = SGT.Scene.RunResultToOutGame;
                    ConfirmUserDifficulty();
                    ReqUpdateScore_List();
                }
                break;

            case InGameBridgeData.ePlayMode.TOUR:
                SGT.Scene.RunResultToTour();
                break;
        }
    }

    /// <summary>
    /// First step of the Retry chain, with the waiting overlay on; on error, the Retry popup calls
    /// this method again, so the chain restarts at the step that failed.
    /// </summary>
    private void ReqUpdateScore_Retry()
    {
        SGT.UIMain.ActivateWaiting(true);
        SGT.Data.ReqUpdateScore_Online(OnRecv_UpdateScore_Retry, OnError_UpdateScore_Retry);
    }

    private void OnRecv_UpdateScore_Retry()
    {
        SGT.UIMain.ActivateWaiting(false);
        ReqUpdateMusicReviewPoint();
    }

    private void OnError_UpdateScore_Retry()
    {
        SGT.UIMain.ActivateWaiting(false);
        SGT.UIMain.OpenPopup(
            TsUIMessageBoxManager.eByttonType.Retry,
            eSystemStringType.Network_Check_Network_Common,
            ReqUpdateScore_Retry);
    }

    /// <summary>
    /// Same as the Retry version apart from which method the error popup calls again; the
    /// destination itself comes from m_OnGoToDestScene.
    /// </summary>
    private void ReqUpdateScore_List()
    {
        SGT.UIMain.ActivateWaiting(true);
        SGT.Data.ReqUpdateScore_Online(OnRecv_UpdateScore_List, OnError_UpdateScore_List);
    }

    private void OnRecv_UpdateScore_List()
    {
        SGT.UIMain.ActivateWaiting(false);
        ReqUpdateMusicReviewPoint();
    }

    private void OnError_UpdateScore_List()
    {
        SGT.UIMain.ActivateWaiting(false);
        SGT.UIMain.OpenPopup(
            TsUIMessageBoxManager.eByttonType.Retry,
            eSystemStringType.Network_Check_Network_Common,
            ReqUpdateScore_List);
    }

    /// <summary>
    /// Second step of both chains. On success, the stored transition runs once and is cleared, so a
    /// repeated callback cannot run it again.
    /// </summary>
    private void ReqUpdateMusicReviewPoint()
    {
        SGT.UIMain.ActivateWaiting(true);
        SGT.Data.ReqUpdateMusicReviewPoint_Online(OnRecv_UpdateMusicReviewPoint, OnError_UpdateMusicReviewPoint);
    }

    private void OnRecv_UpdateMusicReviewPoint()
    {
        SGT.UIMain.ActivateWaiting(false);
        if (null != m_OnGoToDestScene)
        {
            m_OnGoToDestScene();
            m_OnGoToDestScene = null;
        }
    }

    private void OnError_UpdateMusicReviewPoint()
    {
        SGT.UIMain.ActivateWaiting(false);
        SGT.UIMain.OpenPopup(
            TsUIMessageBoxManager.eByttonType.Retry,
            eSystemStringType.Network_Check_Network_Common,
            ReqUpdateMusicReviewPoint);
    }


    /// <summary>
    /// Sends the score and medal code as a clear. It is called with false from the error retry
    /// path, because that popup handler has already turned the overlay on.
    /// </summary>
    private void SendTourResult(bool bActiveLoading)
    {
        if (bActiveLoading)
            SGT.UIMain.ActivateWaiting(true);

        SGT.API.ReqTourEndMusic(
            (int)PLAYER_DATA.score,
            GetMedalData(),
            TsApiServerSGT.eTour_GameClear.Clear,
            OnRecv,
            OnError, false);

        // The score's key is randomized after the score has been read for the request.
        PLAYER_DATA.score.RandomizeCryptoKey();
    }

    /// <summary>
    /// A non-zero response code shows a popup whose confirm leaves through Click_List; a zero code
    /// only hides the overlay and the player stays here.
    /// </summary>
    private void OnRecv(tour.endPlayMusicReturn response)
    {
        SGT.UIMain.ActivateWaiting(false);

        if (response.Data.Code != 0)
        {
            SGT.UIMain.OpenPopup(
                TsUtil.GetSystemString(eSystemStringType.Tour_POPUP_Data_SendError1),
                () => { Click_List(); });
        }
    }

    /// <summary>
    /// Shows the server message, or a generic string when the code is -1. Confirm waits 0.2 seconds
    /// and sends again; the other button leaves through Click_List.
    /// </summary>
    private void OnError(common.errorRetCode errCode, bool isPopup)
    {
        SGT.UIMain.ActivateWaiting(false);
        string strError = TsUtil.GetSystemString(eSystemStringType.Tour_POPUP_Data_SendError2);
        if (errCode.Code != -1)
        {
            strError = errCode.Errmsg;
        }

        SGT.UIMain.OpenPopup(
            strError,
            () =>
            {
                SGT.UIMain.ActivateWaiting(true);
                StartCoroutine(
                    TourUtils.Wait(0.2f,
                    () =>
                    {
                        SendTourResult(false);
                    }));
            }, () =>
            {
                Click_List();
            });
    }

    /// <summary>
    /// Maps the grade to a code: gold gives 3, both silver ranks give 4, and both bronze ranks and
    /// Notmember give 5; any other grade leaves 0. All-combo then overrides it: purple gives 1 and
    /// gold gives 2. Example: a Bronze_Medal grade with some GOOD hits but no DISAPPOINT returns 2.
    /// The keys of the values read are randomized afterwards.
    /// </summary>
    private short GetMedalData()
    {
        short sMedalData = 0;
        switch ((int)PLAYER_DATA.grade)
        {
            case (int)GRADES_TABLE.Gold_Medal:
                sMedalData = 3;//Gold
                break;
            case (int)GRADES_TABLE.Silver_Medal:                //silver rank 3
                sMedalData = 4;//Silver
                break;
            case (int)GRADES_TABLE.Silver_Medal2:               //SIlver rank 2
                sMedalData = 4;
                break;
            case (int)GRADES_TABLE.Bronze_Medal:                //Bronze rank 3
                sMedalData = 5;//Bronze
                break;
            case (int)GRADES_TABLE.Bronze_Medal2:               //Bronze rank 2
                sMedalData = 5;
                break;
            case (int)GRADES_TABLE.Notmember:
                sMedalData = 5;//Default
                break;
        }

        if ((int)PLAYER_DATA.judgementCount[(int)eJudgement.GREAT] == 0 && (int)PLAYER_DATA.judgementCount[(int)eJudgement.GOOD] == 0 && (int)PLAYER_DATA.judgementCount[(int)eJudgement.DISAPPOINT] == 0)
        {
            sMedalData = 1;//Purple
        }
        else if ((int)PLAYER_DATA.judgementCount[(int)eJudgement.DISAPPOINT] == 0)
        {
            sMedalData = 2;//Gold
        }

        PLAYER_DATA.grade.RandomizeCryptoKey();

        PLAYER_DATA.judgementCount[0].RandomizeCryptoKey();
        PLAYER_DATA.judgementCount[1].RandomizeCryptoKey();
        PLAYER_DATA.judgementCount[2].RandomizeCryptoKey();
        PLAYER_DATA.judgementCount[3].RandomizeCryptoKey();

        return sMedalData;
    }

    /// <summary>
    /// Clears the avatar and flag textures before leaving; SetEndingWinObj reads them only when
    /// they are not null.
    /// </summary>
    public void OutPro()
    {
        PLAYER_DATA.myAvatarTexture = null;
        PLAYER_DATA.myFlagTexture = null;
    }

    /// <summary>
    /// Does nothing when background video is disabled. Without a song movie it plays
    /// "movie/result.mp4" once it is ready and stops. Otherwise it checks that the bundle exists,
    /// polls each frame for READY or ERROR, and then loops playback. The loop ends only when MPC
    /// becomes null or the coroutine is stopped by OnDisable.
    /// </summary>
    IEnumerator LoadAsyncBGA()
    {
        if (false == SGT.Global.UseBGA)
        {
            yield break;
        }

        string strAbsolutePath_BGA = "";

        if(!PLAYER_DATA.bgaMovieUse)
        {
            MPC.Load("movie/result.mp4");
            while (true)
            {
                yield return null;

                if (MediaPlayerCtrl.MEDIAPLAYER_STATE.READY == MPC.GetCurrentState())
                {
                    break;
                }
                else if (MediaPlayerCtrl.MEDIAPLAYER_STATE.ERROR == MPC.GetCurrentState())
                {
                    Debug.LogWarning("MPC ERROR");
                    MPC = null;
                    break;
                }
            }

            if (null != MPC)
            {
                MPC.Play();
            }

            yield break;
        }

        if (PLAYER_DATA.bgaMovieUse)
        {
            strAbsolutePath_BGA = string.Format("{0}/{1}", TsPath.GetPathOfLocalAssetBundles(), PLAYER_DATA.bgaMoviePath);			
        }
        else
        {
            strAbsolutePath_BGA = string.Format("{0}/{1}", TsPath.GetPathOfLocalAssetBundles(), TsPath.GetCommonBGAPath());
        }

        Debug.LogFormat("RESULT -> [strAbsolutePath_BGA] {0}", strAbsolutePath_BGA);

        if (SGT.Global.MusicItemData.m_bUseMovie)
        {
            // A song that uses a movie needs its music bundle; any other song needs the common BGA
            // bundle. If the bundle is missing, nothing is loaded.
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

            if (MediaPlayerCtrl.MEDIAPLAYER_STATE.READY == MPC.GetCurrentState())
            {
                break;
            }
            else if (MediaPlayerCtrl.MEDIAPLAYER_STATE.ERROR == MPC.GetCurrentState())
            {
                Debug.LogWarning("MPC ERROR");
                MPC = null;
                break;
            }
        }

        if (null == MPC)
        {
            yield break;
        }

        MPC.m_bLoop = true;

        MPC.Play();
        // Playback starts at 30000 on the first run; later restarts in the loop below begin at 0.
        MPC.SeekTo(30000);

        // Waits 120 frames after the seek before the polling loop starts checking the player
        // state.
        for (int i = 0; i < 120; ++i)
        {
            yield return null;
        }

        // Whenever the player reports READY, playback restarts from 0 and the loop waits 30
        // seconds before it checks again.
        while (null != MPC)
        {
            yield return null;

            if(MediaPlayerCtrl.MEDIAPLAYER_STATE.READY == MPC.GetCurrentState())
            {
                MPC.SeekTo(0);
                MPC.Play();

                yield return new WaitForSeconds(30.0f);
            }
        }
    }

    /// <summary>
    /// Songs of the DEFAULT load type always use the streaming-assets bundle. For other songs,
    /// Local_Resource uses streaming assets and both asset-bundle types use the local bundle; any
    /// other value loads nothing.
    /// </summary>
    private void LoadAsyncPreListening( ref TsMusicItemData _cMusicItemData)
    {
        TsMusicItemData _cUserSelectedMusicItemData = SGT.Global.MusicItemData;

        if (eMusicLoadType.DEFAULT == _cUserSelectedMusicItemData.m_eMusicLoadType)
        {
            LoadAsyncTexture_StreamingAssetsAssetBundle(ref _cMusicItemData);
        }
        else
        {
            switch (SGT.Global.ResourceLoadType)
            {
                case eResourceLoadType.Local_Resource:
                    LoadAsyncTexture_StreamingAssetsAssetBundle(ref _cMusicItemData);
                    break;

                case eResourceLoadType.Local_AssetBundle:
                    LoadPreListening_AssetBundle_Local(ref _cMusicItemData);
                    break;

                case eResourceLoadType.Server_AssetBundle:
                    LoadPreListening_AssetBundle_Local(ref _cMusicItemData);
                    break;

            }
        }


        
    }

    private void LoadPreListening_Resource(ref TsMusicItemData _cMusicItemData)
    {              
        string strPath = string.Format("{0}/{1}{2}",
                                      _cMusicItemData.m_strMusicPath,
                                      TsPath.GetPrefixInMusic(TsMusicAssetType.PreListening),
                                      _cMusicItemData.m_strMusicName);

        SGT.Data.LoadAsync_ForceResources<AudioClip>(strPath, SetAudioClip);
    }

    /// <summary>
    /// The asset and bundle names both come from the music name with the PreListening type; only
    /// the loader call differs from the local-bundle version.
    /// </summary>
    private void LoadAsyncTexture_StreamingAssetsAssetBundle(ref TsMusicItemData _cMusicItemData)
    {
        string strAssetName = TsPath.GetAssetName(eAssetBundleType.music, TsMusicAssetType.PreListening, _cMusicItemData.m_strMusicName);
        string strBundleName = TsPath.GetBundleName(eAssetBundleType.music, TsMusicAssetType.PreListening, _cMusicItemData.m_strMusicName);

        SGT.Data.LoadAsync_AssetBundleByStreamingAssets<AudioClip>(strBundleName, strAssetName, SetAudioClip);
    }

    private void LoadPreListening_AssetBundle_Local(ref TsMusicItemData _cMusicItemData)
    {
        string strAssetName = TsPath.GetAssetName(eAssetBundleType.music, TsMusicAssetType.PreListening, _cMusicItemData.m_strMusicName);
        string strBundleName = TsPath.GetBundleName(eAssetBundleType.music, TsMusicAssetType.PreListening, _cMusicItemData.m_strMusicName);

        SGT.Data.LoadAsync_ForceLocalAssetBundle<AudioClip>(strBundleName, strAssetName, SetAudioClip);
    }

    /// <summary>
    /// A null clip from a failed load leaves the music source unchanged. Otherwise the clip loops
    /// at 30% of the music setting, so a setting of 0.8 gives 0.24.
    /// </summary>
    private void SetAudioClip(AudioClip _cAudioClip)
    {
        if (null == _cAudioClip)
        {
            return;
        }

        AS_BGM.clip = _cAudioClip;
        AS_BGM.loop = true;
        AS_BGM.volume = 0.3f * SGT.Global.Sound_GameMusic;
        AS_BGM.Play();
    }

    /// <summary>
    /// The effect volume is read once, before the first wait. The sources play at 1.0, 1.7, 2.5 and
    /// 2.9 seconds after the coroutine starts.
    /// </summary>
    IEnumerator PlaySoundFx()
    {
        float fSoundEffectVolume = SGT.Global.Sound_FX;
        yield return new WaitForSeconds(1.0f);

        SoundFx[0].volume = fSoundEffectVolume;
        SoundFx[0].Play();

        yield return new WaitForSeconds(0.7f);

        SoundFx[1].volume = fSoundEffectVolume;
        SoundFx[1].Play();

        yield return new WaitForSeconds(0.8f);

        SoundFx[2].volume = fSoundEffectVolume;
        SoundFx[2].Play();

        yield return new WaitForSeconds(0.4f);

        SoundFx[3].volume = fSoundEffectVolume;
        SoundFx[3].Play();

    }

    /// <summary>
    /// Filled by SetEndingWinObj only after its 3.5-second wait, which is why Click_ResultWinner
    /// checks endingWinObj for null.
    /// </summary>
    GameObject endingWinObj;
    UITexture n_EndingWin_Flag;
    UITexture n_EndingWin_Avatar;
    UILabel n_EndingWin_Name;

    GameObject n_EndingWin_IfUserWin;

    /// <summary>
    /// The prefab is loaded before the wait and instantiated after it under BattleResult_Place.
    /// Local position and scale are reset after reparenting because assigning transform.parent
    /// keeps the world transform. The avatar and flag are replaced only when textures exist, and
    /// the name falls back to a system string when the nickname is empty. The overlay hides itself
    /// after 4.5 seconds, or earlier through Click_ResultWinner.
    /// </summary>
    IEnumerator SetEndingWinObj()
    {
        GameObject _GameOverObject = (GameObject)Resources.Load("Result/Prefab/VSBattle_Winner");
        yield return new WaitForSeconds(3.5f);
        endingWinObj = Instantiate(_GameOverObject, Vector3.zero, Quaternion.identity) as GameObject;
        endingWinObj.transform.parent = GameObject.Find("BattleResult_Place").transform;
        endingWinObj.transform.localPosition = Vector3.zero;
        endingWinObj.transform.localScale = Vector3.one;
        endingWinObj.SetActive(true);

        n_EndingWin_Flag = GameObject.Find("EndingWin_Flag").GetComponent<UITexture>();
        n_EndingWin_Avatar = GameObject.Find("EndingWin_Avatar").GetComponent<UITexture>();
        n_EndingWin_Name = GameObject.Find("EndingWin_Name").GetComponent<UILabel>();
        n_EndingWin_IfUserWin = GameObject.Find("EndingWin_IfUserWin");

        if(PLAYER_DATA.myAvatarTexture != null)
        {
            n_EndingWin_Avatar.mainTexture = PLAYER_DATA.myAvatarTexture;
        }

        if (PLAYER_DATA.myFlagTexture != null)
        {
            n_EndingWin_Flag.mainTexture = PLAYER_DATA.myFlagTexture;
        }

        if(!string.IsNullOrEmpty(SGT.Global.MyUserInfoData.strUserNickname))
        {
            n_EndingWin_Name.text = SGT.Global.MyUserInfoData.strUserNickname;
        }
        else
        {
            n_EndingWin_Name.text = TsUtil.GetSystemString(eSystemStringType.ZenvaLor_13000206);  //"Player";
        }

        n_EndingWin_IfUserWin.SetActive(true);

        SoundFx[4].volume = SGT.Global.Sound_FX;
        SoundFx[4].Play();

        yield return new WaitForSeconds(4.5f);

        if(endingWinObj != null)
        {
            endingWinObj.SetActive(false);
        }

    }

    public void Click_ResultWinner()
    {
        if(endingWinObj != null)
        {
            endingWinObj.SetActive(false);
        }
    }

    /// <summary>
    /// Slider callback; the value argument is not used, because the label reads the slider
    /// directly.
    /// </summary>
    public void OnUIEventValueChangeUserDifficulty(float _fValue)
    {
        OnSetUserDifficulty(_fValue);
    }

    private void OnSetUserDifficulty(float _fValue)
    {
        SetUserDifficulty_Label();
    }

    private void InitUserDifficulty_Slider()
    {
        m_iUserDifficultyValue = 0;

        Debug.Assert(null != m_sliderUserDifficulty);
        m_sliderUserDifficulty.value = 0.0f;
    }

    /// <summary>
    /// Subtracting 0.01 keeps the digit in 0 to 9: a slider value of 1.0 becomes 0.99 and gives 9,
    /// 0.55 becomes 0.54 and gives 5, and 0.0 clamps to 0. With a chart level of 12 and a digit of
    /// 5, the label reads "12.5" in bold.
    /// </summary>
    private void SetUserDifficulty_Label()
    {
        Debug.Assert(null != m_labelUserDifficulty);

        float fAccurateValue = m_sliderUserDifficulty.value;

        fAccurateValue -= 0.01f;
        if (0.0f > fAccurateValue)
        {
            fAccurateValue = 0.0f;
        }

        m_iUserDifficultyValue = Mathf.FloorToInt(fAccurateValue * 10.0f);

        m_labelUserDifficulty.text = string.Format("[b]{0}.{1}[/b]", GetCurrentDifficultyValue(), m_iUserDifficultyValue);
    }

    /// <summary>
    /// Returns the chart level for the current difficulty; a null item or a difficulty not listed
    /// here gives 0.
    /// </summary>
    private int GetCurrentDifficultyValue()
    {
        int iRet = 0;

        if (null == m_cCurrentMusicItemData)
        {
            return iRet;
        }

        switch (m_cCurrentMusicItemData.m_eDifficulty)
        {
            case eDifficulty.BASIC:
                iRet = m_cCurrentMusicItemData.m_iDifficulty_1;
                break;

            case eDifficulty.PRO:
                iRet = m_cCurrentMusicItemData.m_iDifficulty_2;
                break;

            case eDifficulty.LEGEND:
                iRet = m_cCurrentMusicItemData.m_iDifficulty_3;
                break;

            case eDifficulty.EXTRA:
                iRet = m_cCurrentMusicItemData.m_iDifficulty_4;
                break;

        }

        return iRet;
    }

    /// <summary>
    /// Writes the rating digit for the current music index and difficulty. It is called before the
    /// score request in both online click paths, and it returns without writing when the table or
    /// music item is missing.
    /// </summary>
    private void ConfirmUserDifficulty()
    {

        MusicReviewPointDataTable cMusicReviewPointDataTable = SGT.Table.GetTable<MusicReviewPointDataTable>();
        if (null == cMusicReviewPointDataTable)
        {
            return;
        }

        if (null == SGT.Global.MusicItemData)
        {
            return;
        }

        cMusicReviewPointDataTable.UpdateMusicReviewPoint(SGT.Global.MusicItemData.m_iMusicIndex, (int)SGT.Global.MusicItemData.m_eDifficulty, m_iUserDifficultyValue);



    }
}
