/*
 * Holds the state and scene references for one in-game rhythm play screen: lane, note, long-note
 * and special-note tables, score and combo counters, groove and fever gauges, judgement displays,
 * and the multiplayer versus and chat UI. The methods here handle four jobs: they send and receive
 * room chat, move camera and HUD objects between two judgement-line heights, and spread ghost
 * scores over digit sprites. SendChatting filters the typed text and sends it out. ReserveChatting
 * parses an incoming line, matches its nickname against PLAYER_DATA.roomUser and writes the text
 * into the user box with the same index. Both ghost score setters depend on the serialized digit
 * arrays holding seven entries.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine.UI;
using Crosstales.BWF.Model;
using Crosstales.BWF;

public partial class CsLoadingMusicData : MonoBehaviour {
	/// <summary>
	/// Holds the file URI scheme prefix with its three slashes.
	/// </summary>
	string fileSlash = "file:///";

	public static CsLoadingMusicData instance;

	/// <summary>
	/// Debug mode starts on and player-first debug mode starts off.
	/// </summary>
	private  bool playerFirstDebugMode;
	private  bool debugMode = true;
	private  int main_NoteSpeed = 4;
	private bool isManualFever = false;
	private bool isMirror= false;
	private bool isCymbalsGuide = false;
	private bool isComboLeft= false;

	private int graphicQuality = 1;
	private bool NGUI_ROOT_ON = true;

	[SerializeField]private GameObject DEFAULT_UI_CANVAS;
	[SerializeField]private GameObject NGUI_ROOT;
	[SerializeField]private GameObject m_ForMultiObject;

	/// <summary>
	/// Six flags, the same count as the six-entry FeverFx and FeverFx2D arrays and the six in-game
	/// user boxes.
	/// </summary>
	private bool[] feverMultiFxActive = new bool[6];
	public SpriteRenderer m_srBGA_gradation;

	bool feverTypeSelectTime = false;
	bool feverTypeSelectAni = false;
	[SerializeField]private GameObject m_FeverTypeSelectWindow;
	[SerializeField]private GameObject m_FeverAuto_Selected;
	[SerializeField]private GameObject m_FeverManual_Selected;
	[SerializeField]private Image m_FeverAuto_Gauge;
	[SerializeField]private Image m_FeverManual_Gauge;
	[SerializeField]private Animator m_FeverAuto_Ani;
	[SerializeField]private Animator m_FeverManual_Ani;

	[SerializeField]private GameObject m_Chatting;
	[SerializeField]private UIInput m_ChattingInput;
	[SerializeField]private UILabel m_ChattingLabel;

	[SerializeField]private GameObject m_MultiFirstMark;

	[SerializeField]private GameObject[] m_FeverMultiFx_obj;
	[SerializeField]private Animator[] m_FeverMultiFx_ani;

	[SerializeField]private GameObject m_LEFTSTATE;
	[SerializeField]private GameObject m_LEFTSTATE_FEVER;
	[SerializeField]private Text m_LEFTSTATE_judgement;
	[SerializeField]private Text m_LEFTSTATE_combo;
	[SerializeField]private Text m_LEFTSTATE_fever;

	bool gaugePositionSet = false;
	[SerializeField]RectTransform GrooveGaugeRect;
	[SerializeField]Image GrooveGaugeSpri;
	[SerializeField]RectTransform GrooveGaugeRect_Point;

	bool isJudgementGuideOn = false;
	[SerializeField]private GameObject[] m_JudgementGuide_Obj;
	/// <summary>
	/// These two arrays are not serialized and have four slots each; the serialized
	/// m_JudgementGuide_Obj array gets no set length here.
	/// </summary>
	private RectTransform[] m_JudgementGuide_rec = new RectTransform[4];
	private Text[] m_JudgementGuide_Text = new Text[4];
	bool downJudgement = true;
	int juGuide_Accumulate = 0;
	int juGuide_AccumulateCnt = 0;
	int juGuide_FastCount = 0;
	int juGuide_SlowCount = 0;

	[SerializeField]private GameObject m_PauseButton;
	[SerializeField] GameObject m_JHO_MainCamera;
	[SerializeField] GameObject m_JHO_VideoManager;
	[SerializeField] GameObject m_JHO_OutFrame;
	[SerializeField] GameObject m_JHO_Flare;
	[SerializeField] GameObject m_JHO_FeverGauge;
	[SerializeField] GameObject m_JHO_Fever2d_fx;
	[SerializeField] GameObject m_JHO_UI_Number;
	[SerializeField] GameObject m_JHO_ProgressBar;

	[SerializeField] GameObject m_EndTextObj;
	[SerializeField] Text m_EndTextTitle;
	[SerializeField] Text m_EndTextComposer;

	bool useChallengeMission = false;
	int vs_TargetScore = 0;
	private double enemyScoreNow;
	private double enemyScoreOne;
	[SerializeField]GameObject m_VsMissionNotice;

	[SerializeField]RawImage m_VsEnemyFlagTexture;
	[SerializeField]RawImage m_VsEnemyFaceTexture;
	[SerializeField]Text m_VsEnemyNameLabel;

	[SerializeField]RawImage m_VsPlayerFlagTexture;
	[SerializeField]RawImage m_VsPlayerFaceTexture;
	[SerializeField]Text m_VsPlayerNameLabel;

	[SerializeField]GameObject m_VsForDestroyLeft;
	[SerializeField]GameObject m_VsForDestroyRight;

	[SerializeField] private RectTransform m_VsLeftRectTran;
	[SerializeField] private Text m_VsLeftTextName;
	[SerializeField] private GameObject m_VsLeftTextDiffPlus;
	[SerializeField] private GameObject m_VsLeftTextDiffMinus;
	[SerializeField] private RawImage m_VsLeftFaceImg;
	[SerializeField] private RawImage m_VsLeftFlagImg;
	[SerializeField] private GameObject m_VsLeftWinMark;
	[SerializeField] private Animator m_VsLeftWinMarkAni;
	[SerializeField] private GameObject m_VsLeftLoseMark;
	[SerializeField] private Animator m_VsLeftLoseMarkAni;

	[SerializeField] private RectTransform m_VsRightRectTran;
	[SerializeField] private Text m_VsRightTextName;
	[SerializeField] private RawImage m_VsRightFaceImg;
	[SerializeField] private RawImage m_VsRightFlagImg;

	int hwoAreHead = 0;
	int hwoAreHeadBefore = 0;

	int toastFrame = 0;
	[SerializeField] private Text m_toastMessageText;

	int m_EmptyTouchFxPointer = 0;
	/// <summary>
	/// The empty-touch and miss effect arrays each start with three slots. The serialized ones keep
	/// that size only if the Inspector does not resize them, and the index math elsewhere must stay
	/// within the shorter of each pair.
	/// </summary>
	private int[] m_EmptyTouchFxSize = new int[3];
	[SerializeField] private RectTransform[] m_EmptyTouchFxRect = new RectTransform[3];
	[SerializeField] private UnityEngine.UI.Image[] m_EmptyTouchFx = new UnityEngine.UI.Image[3];

	int m_MissPointer = 0;
	private int[] m_MissPositionX = new int[3];
	private int[] m_MissPositionY = new int[3];
	private int[] m_MissPositionF = new int[3];
	[SerializeField] private RectTransform[] m_MissRect = new RectTransform[3];
	[SerializeField] private UnityEngine.UI.Image[] m_MissImage = new UnityEngine.UI.Image[3];

	[SerializeField]
	GameObject startFxObj;
	bool startFxObjOn = false;

	[SerializeField]
	CsScoreView ScoreView;

	bool isNativeMedia = true;

	bool autoPlay = false;
	bool decryptMode = false;
	private bool isPc = false;
	private bool isAndroid = false;
	[SerializeField] private GameObject FadeInObj;
	[SerializeField]
	UnityEngine.UI.Image FadeInAlp;
	[SerializeField]
	AudioListener audioListener;

	[SerializeField]
	Transform[] JudgementDisplay = new Transform[4];
	[SerializeField]
	Transform musicProgressiveTran;
	[SerializeField]
	Transform musicProgressiveTranPoint;
	[SerializeField] GameObject judgementObject;
	[SerializeField] CsOneTimeSpriteAni judgementPerfectAni;
	[SerializeField] SpriteRenderer JudgementBarLight;
	bool judgementObjectActive = true;
	bool[] judgementDisActi = new bool[4];
	[SerializeField] Animator m_judgementAnimator;
	[SerializeField]
	UIPlaySound PlaySound;
	Material[] judgementMaterials = new Material[4];
	/// <summary>
	/// Seven counts but eight flags in each of the two flag arrays, so the two sizes do not line up
	/// index for index.
	/// </summary>
	int[] UpJudgementAlrNum = new int[7];
	bool[] UpJudgementAlr = new bool[8];
	bool[] UpJudgementAlrNow = new bool[8];

	float buttonCoolTime;
	bool mrReady = false;
	bool ptParsingReady = false;
	/// <summary>
	/// Loading-progress flags all start false and must be set before the game treats data as ready.
	/// </summary>
	bool musicDataLoadingCompleted = false;

	bool gameClearedCall = false;
	float judgementLight = 1f;

	[SerializeField]
	GameObject[] FeverGauge = new GameObject[2];

	int mobileSync = 0;
	/// <summary>
	/// Per-lane tables: the first index covers seven lanes, matching LineObject, and the second
	/// gives five entries per lane.
	/// </summary>
	int[] jansangCnt = new int[7];
	int[,] jansangValue = new int[7, 5];
	Transform[,] jansang = new Transform[7, 5];
	float[,] jansangPastY = new float[7, 5];

	/// <summary>
	/// Points per judgement grade as named: perfect 170, great 100, good 40.
	/// </summary>
	int score_Perfect = 170, score_Great = 100, score_Good = 40;
	int totalNote = 0;
	int totalLongNoteTick = 0;
	int score = 0;
	int scoreX2 = 0;
	int addKey = 0;
	float grooveGaugePast = 0;
	float feverGauge = 0;
	float pastFeverGauge = 0;
	int nowFever = 0;
	int pastFever = 0;

	/// <summary>
	/// The game starts paused and not over, with the groove gauge full at 100 and feverTime at 10.
	/// </summary>
	bool gameOver = false, nowPause = true;
	float grooveGauge = 100f, feverTime = 10f;

	private bool mainBgmReady;
	private bool mainBgmPlayed;

	AudioClip[] playerAudioClip = new AudioClip[11];

	[SerializeField] GameObject[] FeverFx = new GameObject[6] ;
	[SerializeField] GameObject[] FeverFx2D = new GameObject[6] ;
	[SerializeField] GameObject[] PushLineObject = new GameObject[4];
	float[] PushLineObjectPastX = new float[4];
	float[] PushLineObjectPastY = new float[4];
	/// <summary>
	/// Starting push line coordinates for the four push line objects: the first sits at x -1.1 and
	/// the other three at 1.1, all at y 4.5.
	/// </summary>
	float[] pushLineX = new float[] { -1.1f, 1.1f, 1.1f, 1.1f };
	float[] pushLineY = new float[] { 4.5f, 4.5f, 4.5f, 4.5f };
	[SerializeField] GameObject[] LineObject = new GameObject[7] ;
	GameObject GameOverObject;
	GameObject PausePopUp;

	int nowVolume = 100;

	/// <summary>
	/// These hold the same start offset in two units, -3.3 seconds and -3300 milliseconds, so
	/// timing begins before zero; changing one needs the other changed to match.
	/// </summary>
	float gameTime = -3.3f;
	int gameTimeMs = -3300;
	/// <summary>
	/// ObscuredFloat from the Anti-Cheat Toolkit keeps the value in an encoded form in memory and
	/// converts implicitly to and from float.
	/// </summary>
	ObscuredFloat playerMinusHP = 5f;
	float mrStartTimming = 10f;

	[SerializeField]private GameObject DebugController_1;
	[SerializeField]private UIInput DebugControll_Input;
	public GameObject WindowsDebugMusicSelect;

	public AudioSource audio;
	public UILabel NowMobileSync;
	public UILabel NowMobileSpeed;

	int gameUpdateFrame = 0;
	int nowCombo = 0, maxCombo = 0, nowComboFrame = 0, pastCombo = 0;
	int nowJudgement = 0, pastJudgement = 0, nowJudgementFrame = 0;
	int maxNote = 0;
	int specialNoteTotalMax = 0;

	/// <summary>
	/// Per-lane flare data for seven lanes; the alpha value of each lane starts at 100.
	/// </summary>
	Vector3[] flarePosition = new Vector3[7];
	SpriteRenderer[] lineFlareSprite = new SpriteRenderer[7];
	Animator[] lineFlareAnimator = new Animator[7];
	int[] lineFlareAlpha = new int[] { 100, 100, 100, 100, 100, 100, 100 };

	int maxLineBga;
	int maxLineNote;

	/// <summary>
	/// Ten entries, matching the ten columns of nativeComboObj and nativeComboMat.
	/// </summary>
	int[] comboXSize = new int[] { 68, 28, 64, 60, 62, 58, 64, 63, 68, 64 };
	/// <summary>
	/// Five combo digit positions, matching the five rows of nativeComboObj. The first set steps by
	/// 0.45 from 0 to 1.8, and the left set steps by 1.025 from -16.2 to -12.1.
	/// </summary>
	float[] comboXPosition = new float[] { 0f, 0.45f, 0.9f, 1.35f, 1.8f };
	float[] comboXPosition_Left = new float[] { -16.2f, -15.175f, -14.15f, -13.125f, -12.1f };
	int[] judgeAccumulate = new int[4];

	int[] lineStarTotalNote = new int[26];
	int[] specialNoteTotalCnt = new int[2];
	GameObject[][] SpecialNoteTran;
	GameObject[][] whiteNoteTran;
	/// <summary>
	/// These jagged tables are null until allocated, so any indexing before allocation throws.
	/// </summary>
	int[][] noteTime;
	int[][] noteStateFinal;
	int[][] noteColor;
	int[][] noteTimeSpecial;
	int[][] specialNoteStateFinal;
	int[] lineStarProcess = new int[7];
	int[] lineStarProcessSpecial = new int[2];

	int[][] longNoteLength;
	int[][] longNoteNextLine;
	int[][] longNotePassSign;
	GameObject[][] longNoteTran;
	StemState[][] longNoteState;

	float noteSpeed = 100f;

	/// <summary>
	/// All three start at the same value, 200000.
	/// </summary>
	int finalNoteTime = 200000;
	int allComboCheckTime = 200000;
	int end_tick = 200000;
	int noteDisplayTime = 0;
	int[] lineStarProcessLong = new int[7];
	int[] longStemProcess = new int[7];

	int useMovieTimming = 3100;
	bool finalNoteFx = false;
	const float notePositionZ_Normal = 0f;
	const float notePositionZ_Long = 0f;
	[SerializeField]
	GameObject[] breakObjStart = new GameObject[6];
	int screenSizeX, screenSizeY;

	bool useMoviePlayed = false;
	[SerializeField] MeshRenderer movieMesh;
	[SerializeField] GameObject MPCobj;
	[SerializeField] MediaPlayerCtrl_Ex MPC;
	[SerializeField] GameObject nativeComboMaster;

	Vector3 vec_up = new Vector3 (0f, 100000f, 0f);
	Vector3 vec_zero = Vector3.zero;
	Color zeroAlpha = Color.white, tenAlpha = Color.white;
	/// <summary>
	/// Five rows by ten columns of combo digit objects, materials and active flags; all three
	/// arrays keep the same shape.
	/// </summary>
	Transform[,] nativeComboObj = new Transform[5,10];
	Material[,] nativeComboMat = new Material[5, 10];
	bool[,] nativeComboAct = new bool[5, 10];
	CsNativeFlare[] nativeFlareScr = new CsNativeFlare[13];
	CsNativeFlare[] nativeFlareMini = new CsNativeFlare[7];

	int firstBgaNoteTime;

	/// <summary>
	/// Loading starts true and the versus animation starts pending.
	/// </summary>
	bool NowLoading = true;
	bool VsAniYet = true;
	bool fadeInStart_userBoxSetReq = false;
	float[] NowTouching = new float[3];
	bool[] specialNoteRestEmpty = new bool[] { true, true };
	bool GrooveGaugeRecovery = false;

	public GameObject[] SpecialNoteLeft = new GameObject[2];
	public GameObject[] SpecialNoteRight = new GameObject[2];
	SpriteRenderer[] SpecialNoteLeftRD = new SpriteRenderer[2];
	SpriteRenderer[] SpecialNoteRightRD = new SpriteRenderer[2];
	/// <summary>
	/// Five flags per side, matching the five circle objects and renderers, while SpecialNoteLeft
	/// and SpecialNoteRight hold two entries each.
	/// </summary>
	bool[] specialNoteLeftOff = new bool[] { true, true, true, true, true};
	bool[] specialNoteRightOff = new bool[] { true, true, true, true, true};
	Transform[] SpecialNoteLeftCircleObj = new Transform[5];
	Transform[] SpecialNoteRightCircleObj = new Transform[5];
	SpriteRenderer[] SpecialNoteLeftCircle = new SpriteRenderer[5];
	SpriteRenderer[] SpecialNoteRightCircle = new SpriteRenderer[5];
	bool NowCountDownIng = false;
	[SerializeField]
	CsNativeFlare[] SpecialNoteAni = new CsNativeFlare[2];
	GameObject count321Obj;

	[SerializeField] GameObject LoadingViewPannel;
	[SerializeField] UILabel LoadingDownloadPercent;
	[SerializeField] UISlider LoadingProgress;
	bool AudioPauseRequest;
	int VsImageReady;
	int ForWindowEditorPlay;
	Touch[] Tcs;
	int TcsLength;

	List<SpecialNote> specialNote = new List<SpecialNote>();

	float LRMargine = 0.1f;
	bool[] checkLine_DownSide = new bool[7];
	bool[] checkLine_UpSide = new bool[7];
	int[] checkNote_Error = new int[7];
	/// <summary>
	/// The checked note X starts at 9 for each of the seven lanes.
	/// </summary>
	float[] checkNote_X = new float[] { 9f, 9f, 9f, 9f, 9f, 9f, 9f };
	int[] checkNote_Type1 = new int[7];
	int[] checkNote_Type2 = new int[7];
	int checkNote_Number = 0;

	bool[] NowLongNoteTick = new bool[7];
	bool[] NowLongNoteIsHorizontal = new bool[7];
	int[] NowLongNoteTickNumber = new int[7];
	int[] NowLongNoteTickProcess = new int[7];
	int[] NowLongNoteTickEndLine = new int[7];
	int[] NowLongNoteFlareType = new int[7];
	bool[] LastLongNoteTick = new bool[7];
	int[] LongNoteFlareTurn = new int[2]; 

	Color judFastCol = Color.white;
	Color judSlowCol = Color.white;
	Color judAccurateCol = Color.white;
	int[] JudgementGuideFrame = new int[3];
	/// <summary>
	/// Three guide positions in order left, center, right: x -420, 0 and 420, with the center one
	/// 50 units lower at y -250. JudgementGuideFrame has one entry per position.
	/// </summary>
	int[] JudgementGuideX = new int[] { -420, 0, 420 };
	int[] JudgementGuideY = new int[] { -200, -250, -200 };
	/// <summary>
	/// Names of shader color properties used with material color calls.
	/// </summary>
	string string_Color = "_Color";
	string string_TintColor = "_TintColor";

	int finalyCheckNote = 0;
	int[][] LongNoteTotalTick;
	int pastBadCount = 0;
	int pastJudAverage = 0;

	float FeverOnTime;
	int useFeverCoolTime = 0;

	[SerializeField]
	GameObject UIParent;
	bool SetStartFirst = false;

	float nowComboXPosition;
	float judgementPastScale;
	float judgementPastY = 0;

	float beat4Sec;
	float bpm;

	/// <summary>
	/// Seven lane values each. LineStartXPosition spans -1 to 1 in steps of one third.
	/// LineStarTouchX spans 0.23 to 0.77 in steps of 0.09 around 0.5, and LineStarTouchXUp spans
	/// 0.17 to 0.83 in wider steps of 0.11.
	/// </summary>
	float[] LineStartXPosition = new float[] { -1f, -0.666666f, -0.333333f, 0f, 0.333333f, 0.666666f, 1f };
	float[] LineStarTouchX = new float[] { 0.23f, 0.32f, 0.41f, 0.5f, 0.59f, 0.68f, 0.77f };
	float[] LineStarTouchXUp = new float[] { 0.17f, 0.28f, 0.39f, 0.5f, 0.61f, 0.72f, 0.83f };

	/// <summary>
	/// Reference resolution of 1920 by 1080 for both the game origin and one screen.
	/// </summary>
	int gameOriginX = 1920;
	int gameOriginY = 1080;
	int screenOneBornX = 1920;
	int screenOneBornY = 1080;

	bool forPcGuardOn = false;
	float movementY = 0;
	protected int screenOriginX;
	protected int screenOriginY;
	protected int minusX;
	protected int minusY;
	protected double originByGameSizeRatio = 1;

	private bool m_bMRFileLoaded = false;
	private bool m_bPatternFileLoaded = false;
	private float m_fPrevVolume;

	List<OriginNoteInfo> bgaNote = new List<OriginNoteInfo> ();
	/// <summary>
	/// Start with a multiplier of 1 and a base tempo of 120.
	/// </summary>
	double tpmBaesu = 1d;
	double baseBpm = 120d;
	List<BpmInfo> bpmValue = new List<BpmInfo>();
	string m_strBmsString = string.Empty;

	[SerializeField]
	GameObject[] ingameUserObj = new GameObject[6];
	[SerializeField]
	CsIngameUserBox[] ingameUserBox = new CsIngameUserBox[6];
	[SerializeField] GameObject m_CenterTextObj;
	[SerializeField] Text m_CenterText;
	[SerializeField] GameObject m_CenterTextObj_2;
	[SerializeField] Text m_CenterText_2;
	[SerializeField] GameObject m_FeverReadyObj;
	[SerializeField] Text m_FeverReadyText;

	int allUserReadyFlag;
	int feverBullet;
	bool multiGameOver;
	/// <summary>
	/// Static, so one comparison delegate is shared by every instance of the class.
	/// </summary>
	private static System.Comparison<OriginNoteInfo> act;

	#region chattingSend
	public void SendChatting()
	{
		// Reads the text from the label, not from the input field.
		string chatt = m_ChattingLabel.text;
		if (!string.IsNullOrEmpty(chatt))
		{
			// Bad words are replaced using the BadWord mask before the text is sent with a chat
			// prefix through CoreAsync.
			chatt = BWFManager.ReplaceAll(chatt, ManagerMask.BadWord);
			CoreAsync.Instance.Enter("chat" + chatt);
		}
		// Both fields are cleared even when nothing was sent, so an empty submit still resets the
		// box.
		m_ChattingInput.text = string.Empty;
		m_ChattingLabel.text = string.Empty;
	}

	/// <summary>
	/// Accepts only messages whose fifth character is a bar and that split into at least six
	/// bar-separated fields. Field 1 is matched against nicknames and field 5 is shown. For
	/// abcd|P1|a|b|c|hi, the user named P1 gets hi; any other shape is ignored with no error.
	/// </summary>
	public void ReserveChatting(string str)
	{
		// The incoming raw line is logged only on PC.
		if(isPc)Debug.Log("InGame ReserveChatting : " + str);

		string chatt = string.Empty;

		if(str.Length > 4 && str[4] == '|')
		{
			String[] strArr = str.Split('|');
			if (strArr.Length < 6)
				return;

			// Chat text that itself holds a bar is split further, so only its part before that bar
			// is shown.
			chatt = strArr[5];

			// Checks the six room slots in order. The first nickname match writes the text into
			// the chat label of the user box with the same index; without a match the message is
			// dropped.
			for (int i = 0; i < 6; i++)
			{
				if (PLAYER_DATA.roomUser[i].nick.Equals(strArr[1]))
				{
					ingameUserBox[i].m_Text_Chat.text = chatt;
					break;
				}
			}
		}
	}
	#endregion chattingSend

	/// <summary>
	/// Places eight scene objects at one of two fixed layouts. Passing true puts the camera at y
	/// -12 and the 2D fever effect at y 4.94, while false uses -12.12 and 7.24. The flare stays at
	/// the origin in both, and every referenced object must be assigned or the call throws.
	/// </summary>
	private void SetJudgementHeightOption(bool down)
	{
		if (down)
		{
			m_JHO_MainCamera.transform.localPosition = new Vector3(0f, -12f, -8.2f);
			m_JHO_VideoManager.transform.localPosition = new Vector3(0f, -36f, 30107f);
			m_JHO_OutFrame.transform.localPosition = new Vector3(0f, 0f, -6.19f);
			m_JHO_Flare.transform.localPosition = new Vector3(0f, 0f, 0f);
			m_JHO_FeverGauge.transform.localPosition = new Vector3(0f, 0f, 0f);
			m_JHO_Fever2d_fx.transform.localPosition = new Vector3(0f, 4.94f, 0.53f);
			m_JHO_UI_Number.transform.localPosition = new Vector3(11.9f, 13.23f, 0f);
			m_JHO_ProgressBar.transform.localPosition = new Vector3(0f, 0.040f, -6.260f);
		}
		else
		{
			m_JHO_MainCamera.transform.localPosition = new Vector3(0f, -12.12f, -7.92f);
			m_JHO_VideoManager.transform.localPosition = new Vector3(0f, -47f, 30107f);
			m_JHO_OutFrame.transform.localPosition = new Vector3(0f, -0.13f, -5.91f);
			m_JHO_Flare.transform.localPosition = new Vector3(0f, 0f, 0f);
			m_JHO_FeverGauge.transform.localPosition = new Vector3(0f, 1.29f, 0f);
			m_JHO_Fever2d_fx.transform.localPosition = new Vector3(0f, 7.24f, 0.53f);
			m_JHO_UI_Number.transform.localPosition = new Vector3(11.9f, 13.08f, 0.33f);
			m_JHO_ProgressBar.transform.localPosition = new Vector3(0f, -0.088f, -5.984f);
		}
	}

	#region ghostScore
	/// <summary>
	/// Seven digit sprites per array, enough for scores below 10,000,000.
	/// </summary>
	[SerializeField]
	CsGhostNumberFont[] myGhostScore = new CsGhostNumberFont[7];
	[SerializeField]
	CsGhostNumberFont[] enemyGhostScore = new CsGhostNumberFont[7];
	[SerializeField]
	CsGhostNumberFont[] myGhostItalic = new CsGhostNumberFont[7];

	/// <summary>
	/// Writes digits left-aligned: the highest digit goes to slot 0 and each lower digit to the
	/// next slot, so a d-digit score fills slots 0 to d-1. For 345, slot 2 gets 5, slot 1 gets 4
	/// and slot 0 gets 3. Slots past the digit count are not written, and scores of 10,000,000 or
	/// more change nothing.
	/// </summary>
	private void SetMyGhostScore(int num)
	{
		// Zero takes the same path as any single digit and sets slot 0.
		if (num == 0)
		{
			myGhostScore[0].SetNumber(num);
		}
		else if (num < 10)
		{
			myGhostScore[0].SetNumber(num);
		}
		else if (num < 100)
		{
			myGhostScore[1].SetNumber(num % 10);
			myGhostScore[0].SetNumber(num / 10);
		}
		else if (num < 1000)
		{
			myGhostScore[2].SetNumber(num % 10);
			myGhostScore[1].SetNumber((num % 100) / 10);
			myGhostScore[0].SetNumber(num / 100);
		}
		else if (num < 10000)
		{
			// Each digit is the remainder by the next power of ten divided by the current one; for
			// 4821, slot 1 gets (4821 % 1000) / 100 = 8.
			myGhostScore[3].SetNumber(num % 10);
			myGhostScore[2].SetNumber((num % 100) / 10);
			myGhostScore[1].SetNumber((num % 1000) / 100);
			myGhostScore[0].SetNumber(num / 1000);
		}
		else if (num < 100000)
		{
			myGhostScore[4].SetNumber(num % 10);
			myGhostScore[3].SetNumber((num % 100) / 10);
			myGhostScore[2].SetNumber((num % 1000) / 100);
			myGhostScore[1].SetNumber((num % 10000) / 1000);
			myGhostScore[0].SetNumber(num / 10000);
		}
		else if (num < 1000000)
		{
			myGhostScore[5].SetNumber(num % 10);
			myGhostScore[4].SetNumber((num % 100) / 10);
			myGhostScore[3].SetNumber((num % 1000) / 100);
			myGhostScore[2].SetNumber((num % 10000) / 1000);
			myGhostScore[1].SetNumber((num % 100000) / 10000);
			myGhostScore[0].SetNumber(num / 100000);
		}
		else if (num < 10000000)
		{
			myGhostScore[6].SetNumber(num % 10);
			myGhostScore[5].SetNumber((num % 100) / 10);
			myGhostScore[4].SetNumber((num % 1000) / 100);
			myGhostScore[3].SetNumber((num % 10000) / 1000);
			myGhostScore[2].SetNumber((num % 100000) / 10000);
			myGhostScore[1].SetNumber((num % 1000000) / 100000);
			myGhostScore[0].SetNumber(num / 1000000);
		}
	}

	/// <summary>
	/// Writes digits right-aligned: the ones digit always goes to slot 6 and higher digits move
	/// left. For 345, slot 6 gets 5, slot 5 gets 4 and slot 4 gets 3. Like the player version, it
	/// leaves slots past the digit count unwritten and ignores scores of 10,000,000 or more.
	/// </summary>
	private void SetEnemyGhostScore(int num)
	{
		if (num == 0)
		{
			enemyGhostScore[6].SetNumber(num);
		}
		else if (num < 10)
		{
			enemyGhostScore[6].SetNumber(num);
		}
		else if (num < 100)
		{
			enemyGhostScore[6].SetNumber(num % 10);
			enemyGhostScore[5].SetNumber(num / 10);
		}
		else if (num < 1000)
		{
			enemyGhostScore[6].SetNumber(num % 10);
			enemyGhostScore[5].SetNumber((num % 100) / 10);
			enemyGhostScore[4].SetNumber(num / 100);
		}
		else if (num < 10000)
		{
			enemyGhostScore[6].SetNumber(num % 10);
			enemyGhostScore[5].SetNumber((num % 100) / 10);
			enemyGhostScore[4].SetNumber((num % 1000) / 100);
			enemyGhostScore[3].SetNumber(num / 1000);
		}
		else if (num < 100000)
		{
			enemyGhostScore[6].SetNumber(num % 10);
			enemyGhostScore[5].SetNumber((num % 100) / 10);
			enemyGhostScore[4].SetNumber((num % 1000) / 100);
			enemyGhostScore[3].SetNumber((num % 10000) / 1000);
			enemyGhostScore[2].SetNumber(num / 10000);
		}
		else if (num < 1000000)
		{
			enemyGhostScore[6].SetNumber(num % 10);
			enemyGhostScore[5].SetNumber((num % 100) / 10);
			enemyGhostScore[4].SetNumber((num % 1000) / 100);
			enemyGhostScore[3].SetNumber((num % 10000) / 1000);
			enemyGhostScore[2].SetNumber((num % 100000) / 10000);
			enemyGhostScore[1].SetNumber(num / 100000);
		}
		else if (num < 10000000)
		{
			// Only a seven-digit score reaches slot 0, the leftmost sprite.
			enemyGhostScore[6].SetNumber(num % 10);
			enemyGhostScore[5].SetNumber((num % 100) / 10);
			enemyGhostScore[4].SetNumber((num % 1000) / 100);
			enemyGhostScore[3].SetNumber((num % 10000) / 1000);
			enemyGhostScore[2].SetNumber((num % 100000) / 10000);
			enemyGhostScore[1].SetNumber((num % 1000000) / 100000);
			enemyGhostScore[0].SetNumber(num / 1000000);
		}
	}
	#endregion ghostScore

}
