/*
 * Sets up the music play scene and runs small per-call effects on its screen. Awake copies options
 * from SGT.Global and PLAYER_DATA, caches scene objects found by name, and parks many UI elements
 * off-screen or transparent. It also sets the camera field of view. Start then branches on single
 * versus multi mode, and it starts music data loading only when music item data exists or multi
 * mode is on. The breakObjStart entries are destroyed in stages: 3–5 in Awake, 2 once the loading
 * panel closes, and 0 and 1 after the fade-in. The touch-ring, miss-mark and toast updaters each
 * advance a frame counter per call, and the score upload methods form request, success and
 * retry-on-error loops.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;


public partial class CsLoadingMusicData : MonoBehaviour
{

    /// <summary>
    /// Writes num into the seven-slot digit display, most significant digit in slot 0, with unused
    /// trailing slots blanked. For example, 4073 takes the `&lt; 10000` branch: slot 0 gets 4, slot
    /// 1 gets 0, slot 2 gets 7, slot 3 gets 3, and slots 4–6 are emptied.
    /// </summary>
    void SetMyGhostItalic(int num)
    {
        // Zero and single digits produce the same output. A negative num also lands in the
        // single-digit branch. A value of 10,000,000 or more matches no branch and leaves the
        // display unchanged.
        if (num == 0)
        {
            myGhostItalic[6].SetEmpty();
            myGhostItalic[5].SetEmpty();
            myGhostItalic[4].SetEmpty();
            myGhostItalic[3].SetEmpty();
            myGhostItalic[2].SetEmpty();
            myGhostItalic[1].SetEmpty();
            myGhostItalic[0].SetNumber(num);
        }
        else if (num < 10)
        {
            myGhostItalic[6].SetEmpty();
            myGhostItalic[5].SetEmpty();
            myGhostItalic[4].SetEmpty();
            myGhostItalic[3].SetEmpty();
            myGhostItalic[2].SetEmpty();
            myGhostItalic[1].SetEmpty();
            myGhostItalic[0].SetNumber(num);
        }
        else if (num < 100)
        {
            myGhostItalic[6].SetEmpty();
            myGhostItalic[5].SetEmpty();
            myGhostItalic[4].SetEmpty();
            myGhostItalic[3].SetEmpty();
            myGhostItalic[2].SetEmpty();
            myGhostItalic[1].SetNumber(num % 10);
            myGhostItalic[0].SetNumber(num / 10);
        }
        else if (num < 1000)
        {
            myGhostItalic[6].SetEmpty();
            myGhostItalic[5].SetEmpty();
            myGhostItalic[4].SetEmpty();
            myGhostItalic[3].SetEmpty();
            myGhostItalic[2].SetNumber(num % 10);
            myGhostItalic[1].SetNumber((num % 100) / 10);
            myGhostItalic[0].SetNumber(num / 100);
        }
        else if (num < 10000)
        {
            myGhostItalic[6].SetEmpty();
            myGhostItalic[5].SetEmpty();
            myGhostItalic[4].SetEmpty();
            myGhostItalic[3].SetNumber(num % 10);
            myGhostItalic[2].SetNumber((num % 100) / 10);
            myGhostItalic[1].SetNumber((num % 1000) / 100);
            myGhostItalic[0].SetNumber(num / 1000);
        }
        else if (num < 100000)
        {
            myGhostItalic[6].SetEmpty();
            myGhostItalic[5].SetEmpty();
            myGhostItalic[4].SetNumber(num % 10);
            myGhostItalic[3].SetNumber((num % 100) / 10);
            myGhostItalic[2].SetNumber((num % 1000) / 100);
            myGhostItalic[1].SetNumber((num % 10000) / 1000);
            myGhostItalic[0].SetNumber(num / 10000);
        }
        else if (num < 1000000)
        {
            myGhostItalic[6].SetEmpty();
            myGhostItalic[5].SetNumber(num % 10);
            myGhostItalic[4].SetNumber((num % 100) / 10);
            myGhostItalic[3].SetNumber((num % 1000) / 100);
            myGhostItalic[2].SetNumber((num % 10000) / 1000);
            myGhostItalic[1].SetNumber((num % 100000) / 10000);
            myGhostItalic[0].SetNumber(num / 100000);
        }
        else if (num < 10000000)
        {
            myGhostItalic[6].SetNumber(num % 10);
            myGhostItalic[5].SetNumber((num % 100) / 10);
            myGhostItalic[4].SetNumber((num % 1000) / 100);
            myGhostItalic[3].SetNumber((num % 10000) / 1000);
            myGhostItalic[2].SetNumber((num % 100000) / 10000);
            myGhostItalic[1].SetNumber((num % 1000000) / 100000);
            myGhostItalic[0].SetNumber(num / 1000000);
        }
    }



    /// <summary>
    /// Blanks the italic ghost digits and shows a single 0 in both score displays. The enemy score
    /// puts its 0 in slot 6, while the player score puts its 0 in slot 0, so the two displays fill
    /// from opposite ends.
    /// </summary>
    void SetGhostScoreReset()
    {
        myGhostItalic[6].SetEmpty();
        myGhostItalic[5].SetEmpty();
        myGhostItalic[4].SetEmpty();
        myGhostItalic[3].SetEmpty();
        myGhostItalic[2].SetEmpty();
        myGhostItalic[1].SetEmpty();
        myGhostItalic[0].SetEmpty();


        enemyGhostScore[6].SetNumber(0);
        enemyGhostScore[5].SetEmpty();
        enemyGhostScore[4].SetEmpty();
        enemyGhostScore[3].SetEmpty();
        enemyGhostScore[2].SetEmpty();
        enemyGhostScore[1].SetEmpty();
        enemyGhostScore[0].SetEmpty();


        myGhostScore[6].SetEmpty();
        myGhostScore[5].SetEmpty();
        myGhostScore[4].SetEmpty();
        myGhostScore[3].SetEmpty();
        myGhostScore[2].SetEmpty();
        myGhostScore[1].SetEmpty();
        myGhostScore[0].SetNumber(0);


    
    }

    /// <summary>
    /// Works out how far the mission target score is from an all-Perfect run, spread evenly over
    /// the notes. For example, a target of 1,000,000, with 500 notes and 1500 points per Perfect,
    /// gives 1,000,000 − 750,000 = 250,000, and enemyScoreOne = 500.
    /// </summary>
    void SetEnemyScore()
    {
        vs_TargetScore = SGT.Global.ChallengeMission.iScore;

        // This is an int product, so a note count times score_Perfect beyond int range wraps
        // around before the subtraction.
        int totalSongScore = totalNote * score_Perfect;

        int hpTotal = vs_TargetScore - totalSongScore;
        // Both operands are cast to double, so a totalNote of 0 yields infinity or NaN rather than
        // an exception.
        enemyScoreOne = (double)hpTotal / (double)totalNote;
    }


    /// <summary>
    /// The toast stays up for frame calls of UpdateToast. Any exception from assigning the text is
    /// swallowed, but toastFrame has already been set by then.
    /// </summary>
    public void SetToast(int frame, string str)
    {
        toastFrame = frame;
        try
        {
            m_toastMessageText.text = str;
        }
        catch { }
    }
    /// <summary>
    /// Counts the toast down by one per call and clears the text on the call that reaches zero.
    /// Start's SetToast(300, …) therefore lasts 300 calls, which is five seconds if this runs once
    /// per frame at the 60 fps target set in Awake.
    /// </summary>
    void UpdateToast()
    {
        if (toastFrame <= 0)
        {
            return;
        }

        toastFrame--;

        if (toastFrame == 0)
        {
            m_toastMessageText.text = string.Empty;
        }
    }

    void JansangPlay(int line)
    {
    }

    /// <summary>
    /// Builds the movie location from the server prefix and the selected number. Number 12 gives
    /// the prefix followed by "12/12.mp4".
    /// </summary>
    public void SetDebugControllInput()
    {
        PLAYER_DATA.musicNumber = DebugControll_Input.value;
        PLAYER_DATA.useMovieName = SERVER_URL_music + PLAYER_DATA.musicNumber + "/" + PLAYER_DATA.musicNumber + ".mp4";
    }

    /// <summary>
    /// Loads the background movie and waits for the player to become ready. A name without "/" is
    /// loaded as a built-in movie. Anything containing "/" is handed to the download coroutine, and
    /// this method waits for that coroutine to finish.
    /// </summary>
    IEnumerator MovieSettingForDebug()
    {
        Debug.LogWarning("PLAYER_DATA.useMovieName : " + PLAYER_DATA.useMovieName);
        // Cleared before loading so that the check after loading reflects only this attempt.
        PLAYER_DATA.bgaMovieIs404 = false;

        if (PLAYER_DATA.useMovieName.IndexOf("/") == -1)
        {
            Debug.Log("Build in Movie Load");
            MPC.Load(PLAYER_DATA.useMovieName);
        }
        else
        {
            Debug.Log("External Movie Load ( or Download )");
            yield return StartCoroutine(MPC.DownloadStreamingVideoAndLoad2(PLAYER_DATA.useMovieName));
        }

        if (PLAYER_DATA.bgaMovieIs404 == true)
        {
            yield break;
        }

        SetMovieBright();

        // Polls once per frame for up to 600 frames, about ten seconds at 60 fps. If neither READY
        // nor ERROR appears in that time, bgaMovieUse is not changed here.
        for (int i = 0; i < 600; i++)
        {
            yield return null;

            if (MPC.GetCurrentState() == MediaPlayerCtrl_Ex.MEDIAPLAYER_STATE.READY)
            {
                PLAYER_DATA.bgaMovieUse = true;
                break;
            }
            else if (MPC.GetCurrentState() == MediaPlayerCtrl_Ex.MEDIAPLAYER_STATE.ERROR)
            {
                Debug.LogWarning("MPC ERROR");
                MPC = null; // 로딩 실패로 NULL을 할당시키면 블랙으로 처리됨.
                break;
            }
        }
    }

    /// <summary>
    /// Tints the movie material to 19% grey at full alpha, which darkens the background video. The
    /// Color(1,1,1) passed to the constructor is fully overwritten by the component assignments
    /// that follow.
    /// </summary>
    void SetMovieBright()
    {

        Color bright = new Color(1, 1, 1);
        bright.r = 0.19f;
        bright.g = 0.19f;
        bright.b = 0.19f;
        bright.a = 1.0f;

        movieMesh.material.SetColor("_TintColor", bright);
    }

    /// <summary>
    /// Caches a 5×10 grid of combo digit objects named "cb_i(j)", for example "cb_2(7)", along with
    /// their materials. Each one is moved to vec_up and marked inactive. GameObject.Find returns
    /// null for a missing name, so a missing object makes the .transform access throw.
    /// </summary>
    void NativeComboObjInit()
    {
        for (int i = 0; i < 5; ++i)
        {
            for (int j = 0; j < 10; ++j)
            {
                nativeComboObj[i, j] = GameObject.Find(string.Format("cb_{0}({1})", i, j)).transform;
                nativeComboMat[i, j] = nativeComboObj[i, j].transform.GetComponent<SpriteRenderer>().material;
                nativeComboObj[i, j].localPosition = vec_up;
                nativeComboAct[i, j] = false;
            }
        }
    }



    /// <summary>
    /// Fills both flare arrays from scene objects named by index, so each array's length must match
    /// the number of such objects in the scene. The main flares are started with Play(true, 1) and
    /// the mini ones with Play(false, 1).
    /// </summary>
    void NativeFlareScrInit()
    {
       
            for (int i = 0; i < nativeFlareScr.Length; ++i)
            {
                nativeFlareScr[i] = GameObject.Find(string.Format("Line_Normal_Flare ({0})", i)).GetComponent<CsNativeFlare>();
                nativeFlareScr[i].Play(true, 1);
            }
            for (int i = 0; i < nativeFlareMini.Length; ++i)
            {
                nativeFlareMini[i] = GameObject.Find(string.Format("Line_Normal_Flare_Mini ({0})", i)).GetComponent<CsNativeFlare>();
                nativeFlareMini[i].Play(false, 1);
            }
        
    }


    /// <summary>
    /// Normalises the screen to a width of 1920, then widens the field of view linearly for screens
    /// taller than 16:9. A 1440×1080 screen scales by 1.333 to 1920×1440. The extra 360 gives
    /// 0.0241×360 + 0.3725 ≈ 9.05, so the FOV becomes about 39.05. A 2400×1080 screen scales to
    /// 1920×864 and keeps an FOV of 30.
    /// </summary>
    void ScreenSetting()
    {
        Camera.main.fieldOfView = 30;

        screenOneBornX = Screen.width;
        screenOneBornY = Screen.height;
        float tempX = screenOneBornX;
        float tempY = screenOneBornY;

        if (screenOneBornX != 1920)
        {
            float multiple = 1920.0f / screenOneBornX;
            tempX = 1920;
            tempY = screenOneBornY * multiple;
        }

        if (tempY > 1080)
        {
            double aaaaa = (tempY - 1080);
            float resultt = (float)(0.0241 * aaaaa + 0.3725);
            Camera.main.fieldOfView = 30 + resultt;
        }

        // Runs after the FOV is final, so any coordinates it derives use the adjusted camera.
        CoordinateSetting();
    }

    /// <summary>
    /// Stores the player's best score for the current music and difficulty before play starts. If
    /// the user table or the music item data is missing, it returns early and leaves
    /// beforeMyBestScore as it was.
    /// </summary>
    void GetMyBestScore()
    {
        UserMusicTable userMusicTable = SGT.Table.GetTable<UserMusicTable>();
        if (userMusicTable == null)
            return;

        TsMusicItemData data = SGT.Global.MusicItemData;

        if (null == data)
            return;

        int iMyHigh = userMusicTable.GetBestScore(data.m_iMusicIndex, data.m_eDifficulty);

        PLAYER_DATA.beforeMyBestScore = iMyHigh;
    }


    /// <summary>
    /// Performs the one-time scene setup. ScreenSetting has to run before screenSizeX and
    /// screenSizeY are copied from screenOneBornX and screenOneBornY further down.
    /// </summary>
    void Awake()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            isAndroid = true;
        }



        m_LEFTSTATE.SetActive(false);
        if (SGT.Global.UseMirror == true)
        {
            isMirror = true;
        }
        if (SGT.Global.UseJudgementGuide == true)
        {
            isJudgementGuideOn = true;
        }
        if (SGT.Global.UseCymbalsGuide == true)
        {
            isCymbalsGuide = true;
        }

        downJudgement = !SGT.Global.HigherJudgementLine;

        isComboLeft = SGT.Global.UseSimplizedInGameUI;

        TsMusicItemData data = SGT.Global.MusicItemData;
        // With no selected music item, the scene runs in debug mode. Multi mode overrides that
        // below.
        playerFirstDebugMode = (null == data);

        if (PLAYER_DATA.isMultiMode)
        {
            playerFirstDebugMode = false;
            m_ForMultiObject.SetActive(true);
        }

        for (int i = 0; i < m_FeverMultiFx_obj.Length; i++)
        {
            m_FeverMultiFx_obj[i].SetActive(false);
        }

        m_Chatting.SetActive(false);
        m_MultiFirstMark.SetActive(false);

        // The first instance to wake keeps the static reference; later instances do not replace
        // it.
        if (instance == null)
            instance = this;

        ScreenSetting();

        // Frees assets and memory left over from the previous scene before more objects are
        // cached.
        Resources.UnloadUnusedAssets();
        GC.Collect();

        NGUI_ROOT.SetActive(true);
        DEFAULT_UI_CANVAS.SetActive(true);

        zeroAlpha.a = 0;                  

        tenAlpha.a = 0.18f;
        
        // Uses SpecialNoteLeft's length for both sides, so SpecialNoteRight and both renderer
        // arrays must be at least as long.
        for (int i = 0; i < SpecialNoteLeft.Length; i++)
        {
            SpecialNoteLeftRD[i] = SpecialNoteLeft[i].transform.GetComponent<SpriteRenderer>();
            SpecialNoteRightRD[i] = SpecialNoteRight[i].transform.GetComponent<SpriteRenderer>();
        }

        for (int i = 0; i < 5; i++)
        {
            SpecialNoteLeftCircleObj[i] = GameObject.Find("Left_Circle (" + i + ")").transform;
            SpecialNoteRightCircleObj[i] = GameObject.Find("Right_Circle (" + i + ")").transform;

            SpecialNoteLeftCircle[i] = GameObject.Find("Left_Circle (" + i + ")").transform.GetComponent<SpriteRenderer>();
            SpecialNoteRightCircle[i] = GameObject.Find("Right_Circle (" + i + ")").transform.GetComponent<SpriteRenderer>();
        }
       
        

        // A white colour with alpha 0 hides the special notes and circles until play sets their
        // colour. Only entries 0 and 1 of the note arrays are reset here.
        Color colorReset = Color.white;
        colorReset.a = 0;
        SpecialNoteLeft[0].transform.GetComponent<SpriteRenderer>().material.SetColor(string_Color, colorReset);
        SpecialNoteLeft[1].transform.GetComponent<SpriteRenderer>().material.SetColor(string_Color, colorReset);
        SpecialNoteRight[0].transform.GetComponent<SpriteRenderer>().material.SetColor(string_Color, colorReset);
        SpecialNoteRight[1].transform.GetComponent<SpriteRenderer>().material.SetColor(string_Color, colorReset);

       
        for (int j = 0; j < 5; j++)
        {
            SpecialNoteLeftCircle[j].transform.GetComponent<SpriteRenderer>().material.SetColor(string_Color, colorReset);
            SpecialNoteRightCircle[j].transform.GetComponent<SpriteRenderer>().material.SetColor(string_Color, colorReset);
        }


        for (int i = 1; i < judgementMaterials.Length; ++i)
        {
            //비트 판정 보여줄 레이어 마테리얼 캐쉬해놓기
            judgementMaterials[i] = JudgementDisplay[i].transform.GetComponent<SpriteRenderer>().material;
            //중간 비트 판정 보여주는 모드가, 다 끄게 해놓기. 그래야 altha값 수정.
            judgementDisActi[i] = false;
        }
        for (int i = 0; i < JudgementDisplay.Length; ++i)
        {
            JudgementDisplay[i].localPosition = vec_up;
        }
        //최초 시작시엔, Perfect글씨 숨기기.
        judgementDisActi[0] = false;
        if (DebugController_1 != null)
        {
            if (playerFirstDebugMode)
            {
                DebugController_1.SetActive(true);
            }
            else
            {
                DebugController_1.SetActive(false);
            }
        }
        for (int i = 0; i < lineFlareSprite.Length; ++i)
        {
            lineFlareSprite[i] = GameObject.Find("LineFlareSprite (" + i + ")").GetComponent<SpriteRenderer>();
            lineFlareAnimator[i] = lineFlareSprite[i].transform.GetComponent<Animator>();
        }
        FeverGauge[0].transform.localScale = new Vector3(0, 1, 1);

        InitAesScore();


        LoadingDownloadPercent.text = string.Empty;

        if (LoadingViewPannel != null)
        {
            LoadingViewPannel.SetActive(true);
        }
        // Unity ignores targetFrameRate while vSync is active, so vSync is turned off first to
        // make the 60 fps cap take effect.
        QualitySettings.vSyncCount = 0;
        Application.targetFrameRate = 60;


        judgementObject.SetActive(false);
        judgementObjectActive = false;


        m_VsMissionNotice.SetActive(false);

        // The groove gauge and the VS panels start 2500 units off-screen and stay hidden until
        // they are moved in.
        GrooveGaugeRect.localPosition = new Vector3(2500, 0, 0);
        m_PauseButton.SetActive(false);
        Color aa = Color.white;
        aa.a = 0;
        JudgementBarLight.color = aa;
        
        m_VsLeftRectTran.localPosition = new Vector3(-2500, 0, 0);
        m_VsRightRectTran.localPosition = new Vector3(2500, 0, 0);
        
        NativeComboObjInit();
        // 미니 포함.
        NativeFlareScrInit();

        screenSizeX = screenOneBornX;
        screenSizeY = screenOneBornY;

        // These are the first three of the staged destroys. Entry 2 goes in GameStartConfirmIEnum,
        // and entries 0 and 1 go at the end of FadeIn.
        Destroy(breakObjStart[3]);
        Destroy(breakObjStart[4]);
        Destroy(breakObjStart[5]);

        // Only the Windows editor is treated as PC. It gets a wider left/right margin and
        // AutoSwitch.
        if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            isPc = true;
            LRMargine = 0.5f;
            AutoSwitch();
        }

        // Index 0 holds the fever sound and index 1 the fever-ready sound.
        playerAudioClip[0] = (AudioClip)Resources.Load("Player/EffectSound/feverSound");
        playerAudioClip[1] = (AudioClip)Resources.Load("Player/EffectSound/feverReadySound");

        for (int i = 0; i < FeverFx.Length; i++)
        {
            FeverFx[i].SetActive(false);
            FeverFx2D[i].SetActive(false);
        }

        // Caches a 7×5 grid of afterimage objects named "Jansang_" plus the 1-based line and slot,
        // for example "Jansang_34" for i=2, j=3. Each starts at y −3 with a value of −3000.
        for (int i = 0; i < 7; ++i)
        {
            for (int j = 0; j < 5; ++j)
            {
                jansang[i, j] = GameObject.Find("Jansang_" + (i + 1) + (j + 1)).transform;
                jansang[i, j].localPosition = new Vector3(0, -3, 0);
                jansangPastY[i, j] = 0.0F;
                jansangValue[i, j] = -3000;
            }
        }
        // Allocates 200 long-note tick slots for each of the 7 lines.
        LongNoteTotalTick = new int[7][];
        for (int i = 0; i < 7; ++i)
        {
            LongNoteTotalTick[i] = new int[200];
        }

        for (int i = 0, j = flarePosition.Length; i < j; ++i)
        {
            flarePosition[i] = GameObject.Find("NoteLine_" + i).transform.position;
        }

        if (SGT.Global != null)
        {
            // Challenge mission mode applies only to single play, even when the global option is
            // on.
            if (SGT.Global.UseChallengeMission == true && PLAYER_DATA.isMultiMode == false)
            {
                useChallengeMission = true;
            }

        }

        m_EndTextTitle.text = string.Empty;
        m_EndTextComposer.text = string.Empty;
        m_EndTextObj.SetActive(false);
        m_VsLeftWinMark.SetActive(false);
        m_VsLeftLoseMark.SetActive(false);


        // When the judgement guide is off, its objects are destroyed. When it is on, the fast and
        // slow colours are adjusted and each guide's RectTransform and Text are cached with empty
        // text.
        if (isJudgementGuideOn == false)
        {
            for (int i = 0; i < m_JudgementGuide_Obj.Length; i++)
            {
                Destroy(m_JudgementGuide_Obj[i]);
            }
        }
        else
        {
            judFastCol.r = 0;

            judSlowCol.g = 0.75f;
            judSlowCol.b = 0;

            for (int i = 0; i < m_JudgementGuide_Obj.Length; i++)
            {
                m_JudgementGuide_rec[i] = m_JudgementGuide_Obj[i].transform.GetComponent<RectTransform>();
                m_JudgementGuide_Text[i] = m_JudgementGuide_Obj[i].transform.GetComponent<UnityEngine.UI.Text>();
                m_JudgementGuide_Text[i].text = string.Empty;
            }
        }

        m_FeverReadyObj.SetActive(false);
        m_CenterText_2.text = string.Empty;
        m_toastMessageText.text = string.Empty;

    }

    /// <summary>
    /// Runs after Awake. It initialises all six user boxes in every mode, then configures multi or
    /// single play.
    /// </summary>
    void Start()
    {
        Log_InGame();

        // 멀티일땐, InGameUserBox:Init이 레이아웃 값을 결정하는 함수.
        for (int i = 0; i < 6; i++)
        {
            ingameUserBox[i].Init();
        }

        

        m_CenterText.text = string.Empty;

        if (PLAYER_DATA.isMultiMode)
        {
            m_FeverAuto_Ani.Rebind();
            m_FeverManual_Ani.Rebind();

            PLAYER_DATA.IN_GAME = true;
            PLAYER_DATA.allUserEndReady = false;
            allUserReadyFlag = 1;

            // Debug mode survives only on port 5009; any other port forces it off.
            if (PLAYER_DATA.port != 5009)
            {
                debugMode = false;
            }

            if (debugMode == true)
            {
                SetToast(300, "( DQ & 5009 Server ) Debug Mode V On");
            }

            isManualFever = false;
            feverTypeSelectAni = true;
        }

        // Music data loading starts only when music item data existed in Awake or multi mode is
        // on.
        if (playerFirstDebugMode == false)
        {
            StartCoroutine(MusicDataLoading());
        }

        SetJudgementHeightOption(downJudgement);

        if (!PLAYER_DATA.isMultiMode)
        {
            DestroyMultiObj();
            m_VsForDestroyLeft.SetActive(true);
            m_VsForDestroyRight.SetActive(true);
        }
        else
        {
            // Multi play starts the game clock at −5, so there is a lead-in before time zero.
            gameTime = -5.0f;
            PLAYER_DATA.InitRewardMultiPoint();

            Destroy(m_VsForDestroyLeft);
            Destroy(m_VsForDestroyRight);
            for (int i = 0; i < 6; i++)
            {
                ingameUserObj[i].SetActive(false);
            }


            feverTypeSelectTime = false;
            m_FeverTypeSelectWindow.SetActive(false);
            m_PauseButton.SetActive(false);
        }

    }

    /// <summary>
    /// Animates up to three empty-touch rings, one per slot. A counter of 0 means idle. A positive
    /// counter is advanced before the lookup, so a slot set to 1 first shows step 2. The ring size
    /// grows quickly up to 80, then by about 0.83 per step up to 100, and its alpha fades as (30 −
    /// step)/30. For example, step 15 gives 88.33 × 5.12 ≈ 452 units at alpha 0.5.
    /// </summary>
    void EmptyTouchFxUpdate()
    {
        for (int i = 0; i < 3; ++i)
        {
            bool ret = false;

            // On the call after step 30, the counter returns to 0 and the ring is redrawn at size
            // 0 with alpha 1, which leaves it invisible but ready for reuse.
            if (m_EmptyTouchFxSize[i] > 30)
            {
                m_EmptyTouchFxSize[i] = 0;
                ret = true;
            }
            else if (m_EmptyTouchFxSize[i] > 0)
            {
                m_EmptyTouchFxSize[i] += 1;
                ret = true;
            }

            if (ret == true)
            {
                float sizeF = 0;

                // Step 31 has no case, so it uses size 0, and its alpha is slightly below zero
                // before the reset on the following call.
                switch (m_EmptyTouchFxSize[i])
                {
                    case 1: sizeF = 45.4882f; break;
                    case 2: sizeF = 66.4014f; break;
                    case 3: sizeF = 75.1043f; break;
                    case 4: sizeF = 78.6336f; break;
                    case 5: sizeF = 80.0f; break;

                    case 6: sizeF = 80.8333f; break;
                    case 7: sizeF = 81.6667f; break;
                    case 8: sizeF = 82.5f; break;
                    case 9: sizeF = 83.3333f; break;
                    case 10: sizeF = 84.1667f; break;
                    case 11: sizeF = 85.0f; break;
                    case 12: sizeF = 85.8333f; break;
                    case 13: sizeF = 86.6667f; break;
                    case 14: sizeF = 87.5f; break;
                    case 15: sizeF = 88.3333f; break;

                    case 16: sizeF = 89.1667f; break;
                    case 17: sizeF = 90.0f; break;
                    case 18: sizeF = 90.8333f; break;
                    case 19: sizeF = 91.6667f; break;
                    case 20: sizeF = 92.5f; break;
                    case 21: sizeF = 93.3333f; break;
                    case 22: sizeF = 94.1667f; break;
                    case 23: sizeF = 95.0f; break;
                    case 24: sizeF = 95.8333f; break;
                    case 25: sizeF = 96.6667f; break;

                    case 26: sizeF = 97.5f; break;
                    case 27: sizeF = 98.3333f; break;
                    case 28: sizeF = 99.1667f; break;
                    case 29: sizeF = 100.0f; break;
                    case 30: sizeF = 100.0f; break;
                    default: sizeF = 0; break;
                }

                m_EmptyTouchFxRect[i].sizeDelta = new Vector2(sizeF * 5.12f, sizeF * 5.12f);

                Color col = Color.white;
                col.a = ((float)(30 - m_EmptyTouchFxSize[i]) / 30.0f);

                m_EmptyTouchFx[i].color = col;
            }
        }
    }

    /// <summary>
    /// Animates up to three miss marks. Each rises by about 141 units over five steps and then
    /// drifts to about 154.8 before easing back, while fading out. A counter of 0 or −1 is idle.
    /// After step 30 the mark is sent to (−3000, −2000) and the counter is set to −1.
    /// </summary>
    void MissMarkUpdate()
    {
        for (int i = 0; i < 3; ++i)
        {
            bool ret = false;

            if (m_MissPositionF[i] > 30)
            {
                m_MissPositionF[i] = -1;
                m_MissRect[i].localPosition = new Vector3(-3000, -2000, 0);
            }
            else if (m_MissPositionF[i] > 0)
            {
                m_MissPositionF[i] += 1;
                ret = true;
            }

            if (ret == true)
            {
                float posYOri = 0;

                switch (m_MissPositionF[i])
                {
                    case 1: posYOri = 28.184f; break;
                    case 2: posYOri = 56.368f; break;
                    case 3: posYOri = 84.547f; break;
                    case 4: posYOri = 112.731f; break;
                    case 5: posYOri = 140.918f; break;
                    case 6: posYOri = 141.613f; break;
                    case 7: posYOri = 142.307f; break;
                    case 8: posYOri = 143.001f; break;
                    case 9: posYOri = 143.695f; break;
                    case 10: posYOri = 144.388f; break;

                    case 11: posYOri = 145.081f; break;
                    case 12: posYOri = 145.774f; break;
                    case 13: posYOri = 146.467f; break;
                    case 14: posYOri = 147.160f; break;
                    case 15: posYOri = 147.852f; break;

                    case 16: posYOri = 148.545f; break;
                    case 17: posYOri = 149.236f; break;
                    case 18: posYOri = 149.928f; break;
                    case 19: posYOri = 150.620f; break;
                    case 20: posYOri = 151.311f; break;
                    case 21: posYOri = 152.002f; break;
                    case 22: posYOri = 152.693f; break;
                    case 23: posYOri = 153.382f; break;
                    case 24: posYOri = 154.073f; break;
                    case 25: posYOri = 154.759f; break;

                    case 26: posYOri = 154.778f; break;
                    case 27: posYOri = 154.078f; break;
                    case 28: posYOri = 153.388f; break;
                    case 29: posYOri = 152.699f; break;
                    case 30: posYOri = 152.699f; break;
                    default: posYOri = 0; break;
                }

                // The vertical offset is relative to the stored y minus 340. For a mark with y 0
                // at step 5, it is drawn at −340 + 140.918 ≈ −199.
                m_MissRect[i].localPosition = new Vector3(m_MissPositionX[i], m_MissPositionY[i] - 340 + posYOri, 0);
                Color col = Color.white;
                col.a = ((float)(30 - m_MissPositionF[i]) / 30.0f);

                m_MissImage[i].color = col;
            }
        }
    }

    /// <summary>
    /// Converts a normalised x of 0 to 1 into canvas units from −960 to 960. For example, 0.25
    /// gives −960 + 480 = −480. The mark is then started at step 1 in the next slot of a three-slot
    /// ring, so a fourth miss reuses the oldest slot.
    /// </summary>
    void MissMarkOn(float x, int y = 0)
    {
        if (multiGameOver == true)
        {
            return;
        }

        m_MissPositionX[m_MissPointer] = -960 + (int)((float)(x) * 1920.0f);
        m_MissPositionF[m_MissPointer] = 1;
        m_MissPositionY[m_MissPointer] = y;


        ++m_MissPointer;
        if (m_MissPointer >= 3)
        {
            m_MissPointer = 0;
        }
    }


    /// <summary>
    /// Copies the player and enemy flag and face textures into the VS panel images, then refreshes
    /// the score display.
    /// </summary>
    void VsLeftSetting()
    {
        m_VsLeftFlagImg.texture = m_VsPlayerFlagTexture.texture;            //    인게임 초기화에 사용
        m_VsRightFlagImg.texture = m_VsEnemyFlagTexture.texture;
        m_VsLeftFaceImg.texture = m_VsPlayerFaceTexture.texture;
        m_VsRightFaceImg.texture = m_VsEnemyFaceTexture.texture;

        ScoreChange();
    }


    /// <summary>
    /// Shows the fade cover, then fills in the VS panel for single-play challenge missions after
    /// one frame. After 0.1 seconds it starts the fade without waiting for it, hides the loading
    /// panel and destroys breakObjStart[2]. In multi mode it then signals "musicstartready".
    /// </summary>
    IEnumerator GameStartConfirmIEnum()
    {
        FadeInObj.SetActive(true);


        if (isPc == true && SGT.Global != null)
        {
            UnityEngine.Debug.Log(" GameStartConfirmIEnum -> UseChallengeMission : " + SGT.Global.UseChallengeMission);
        }

        if (SGT.Global != null)
        {
            if (SGT.Global.UseChallengeMission == true && PLAYER_DATA.isMultiMode == false)
            {
                yield return null;
                VsLeftSetting();
            }
        }

        yield return new WaitForSeconds(0.1f);

        StartCoroutine(FadeIn());

        LoadingViewPannel.SetActive(false);

        Destroy(breakObjStart[2]);

        if (PLAYER_DATA.isMultiMode)
        {
            TsMonoSingleton<CoreAsync>.Instance.Enter("musicstartready");
        }
    }

    /// <summary>
    /// Fades a black cover from alpha 1 down to 1/60 over 60 frames, then hides it. The user-box
    /// request flag is raised before the first frame.
    /// </summary>
    IEnumerator FadeIn()
    {
        fadeInStart_userBoxSetReq = true;
        for (int i = 0; i < 60; i++)
        {
            UnityEngine.Color col = UnityEngine.Color.black;
            col.a = (60 - i) / 60.0f;
            FadeInAlp.color = col;

            yield return null;
        }

        FadeInObj.SetActive(false);
        Destroy(breakObjStart[0]);
        Destroy(breakObjStart[1]);
    }

    /// <summary>
    /// Moves the debug music number by a, which may be negative. No range limit is applied here.
    /// </summary>
    public void SetDebugMusicSelect(int a)
    {
        PLAYER_DATA.musicNumber += a;
    }

    /// <summary>
    /// Difficulties of 4 or more reset to 0, while values below 4, including negative ones, are
    /// stored as given. Debug loading then starts and the selection window closes.
    /// </summary>
    public void SetDebugDifficultySelect(int a)
    {
        if (a < 4)
        {
            PLAYER_DATA.difficulty = a;
        }
        else
        {
            PLAYER_DATA.difficulty = 0;
        }

        StartCoroutine(MusicDataLoadingForDebug());

        WindowsDebugMusicSelect.SetActive(false);
    }

    /// <summary>
    /// Shows the game-over popup and freezes play. The tour mode uses its own prefab.
    /// </summary>
    void SetGameOver()
    {
        if (isPc == true)
        {
            return; // 게임 오버는 실행되어도 팝업 띄우자 말자.
        }

        string strResoucePath = "Player/Prefab/InGame_GameOverPopUp";

        if (SGT.Global.InGameBridge.MODE == InGameBridgeData.ePlayMode.TOUR)
        {
            strResoucePath = "Player/Prefab/InGame_GameOverPopUp_TOUR";
        }

        // The groove gauge is set to 100 before the popup is shown.
        grooveGauge = 100;

        NGUI_ROOT.SetActive(true);
        DEFAULT_UI_CANVAS.SetActive(false);

        GameObject prefab = (GameObject)Resources.Load(strResoucePath);
        GameOverObject = (GameObject)Instantiate(prefab, Vector3.zero, Quaternion.identity);
        // Assigning transform.parent keeps the world position, so the local position and scale are
        // reset afterwards to centre the popup under UIParent.
        GameOverObject.transform.parent = UIParent.transform;
        GameOverObject.transform.localPosition = Vector3.zero;
        GameOverObject.transform.localScale = Vector3.one;
        GameOverObject.SetActive(true);

        PlaySound_GameOver();
        UpdateScore_GameOver();
        Log_PlayGameOver();

        // These flags are set only after the sound, score update and log calls have run.
        gameOver = true;
        nowPause = true;
        audio.Pause();

        // MPC can be null once movie loading has failed, so the pause is guarded.
        if (MPC != null)
        {
            MPC.Pause();
        }


    }

    /// <summary>
    /// The double-click guard drops a second click. The game-over and pause popups are destroyed
    /// and their references cleared before ReStart runs.
    /// </summary>
    public void Click_Retry()
    {
        if (SGT.Global.bPreventDoubleClick == true)
        {
            return;
        }
        else
            SGT.Global.PreventDoubleClick();


        if (GameOverObject != null)
        {
            Destroy(GameOverObject);
            GameOverObject = null;
        }

        if (PausePopUp != null)
        {
            Destroy(PausePopUp);
            PausePopUp = null;
        }

        ReStart();
    }


    /// <summary>
    /// Uploads the score with a waiting indicator shown. Success moves to the out-game scene. An
    /// error shows a Retry popup whose button calls this method again, so the loop continues until
    /// an upload succeeds.
    /// </summary>
    void ReqUpdateScore_List()
    {
        SGT.Main.ActivateUIMain(true);
        SGT.UIMain.ActivateWaiting(true);

        SGT.Data.ReqUpdateScore_Online(OnRecv_UpdateScore_List, OnError_UpdateScore_List);   
    }

    void OnRecv_UpdateScore_List()
    {
        SGT.Main.ActivateUIMain(true);
        SGT.UIMain.ActivateWaiting(false);
        SGT.Scene.RunInGameToOutGame();

    }

    void OnError_UpdateScore_List()
    {
        SGT.Main.ActivateUIMain(true);
        SGT.UIMain.ActivateWaiting(false);

        SGT.UIMain.OpenPopup(TsUIMessageBoxManager.eByttonType.Retry, eSystemStringType.Network_Check_Network_Common, ReqUpdateScore_List);

    }

    /// <summary>
    /// Follows the same request, success and retry loop as ReqUpdateScore_List, but success moves
    /// to the result scene instead.
    /// </summary>
    void ReqUpdateScore_Single_Result()
    {
        SGT.Main.ActivateUIMain(true);
        SGT.UIMain.ActivateWaiting(true);

        SGT.Data.ReqUpdateScore_Online(OnRecv_UpdateScore_Single_Result, OnError_UpdateScore_Single_Result);
    }

    void OnRecv_UpdateScore_Single_Result()
    {
        SGT.Main.ActivateUIMain(true);
        SGT.UIMain.ActivateWaiting(false);
        SGT.Scene.RunInGameToResult();
    }

    void OnError_UpdateScore_Single_Result()
    {
        SGT.Main.ActivateUIMain(true);
        SGT.UIMain.ActivateWaiting(false);

        SGT.UIMain.OpenPopup(TsUIMessageBoxManager.eByttonType.Retry, eSystemStringType.Network_Check_Network_Common, ReqUpdateScore_Single_Result);
    }
}
