using System.Collections.Generic;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// The player's record for the song being played, and the state of the multiplayer room he is in.
/// The play results are held encrypted in memory.
/// </summary>
public static class PLAYER_DATA
{
	/// <summary>
	/// One slot of a multiplayer room, filled from the room server's lines.
	/// </summary>
	public class ROOM_USER
	{
		public int			slotNum;
		public string		level			= string.Empty;
		public string		nick			= string.Empty;
		public int			position_int;
		public int			hpNow;
		public int			hpMax;
		public int			userSep;
		public int			def;
		public int			wis;
		public int			iconNumber;
		public bool			isRoomMaster;
		public bool			isRoomReady;
		public string		userId			= string.Empty;
		public eCountry		country			= eCountry.NONE;
		public int			titleIdx;
		public bool			disconnect;
		public int			scoreNow;
		/// <summary>
		/// Result of the last match as the room server sends it, five numbers.
		/// </summary>
		public int[]		resultInfo		= new int[5];

		public ROOM_USER GetClone()
		{
			ROOM_USER cClone	= (ROOM_USER)MemberwiseClone();
			cClone.resultInfo	= (int[])resultInfo.Clone();
			return cClone;
		}
	}

	/// <summary>
	/// One room of a multiplayer channel.
	/// </summary>
	public class ROOM_INFO
	{
		public int			roomNumber;
		public string		roomName		= string.Empty;
		public string		roomMasterName	= string.Empty;
		public bool			isRoomPass;
		public int			userCount;
		public bool			isWaiting;
		/// <summary>
		/// Song folder chosen for the room; empty while none is chosen.
		/// </summary>
		public string		folderName		= string.Empty;

		/// <summary>
		/// Empties the room; its number stays.
		/// </summary>
		public void Init()
		{
			roomName		= string.Empty;
			roomMasterName	= string.Empty;
			isRoomPass		= false;
			userCount		= 0;
			isWaiting		= false;
			folderName		= string.Empty;
		}
	}

	/// <summary>
	/// Number of rooms in a channel and of slots in a room.
	/// </summary>
	public const int			roomMAX				= 100;
	public const int			roomUserMAX			= 6;

	// Song being played
	public static string			musicNumber			= string.Empty;
	public static string			musicName			= string.Empty;
	public static ObscuredInt		difficulty;
	public static eGoodsBuyType		goodsBuyType		= eGoodsBuyType.Free;
	public static eMusicLoadType	musicLoadType		= eMusicLoadType.Default;
	public static bool				bgaMovieUse			= false;
	public static bool				bgaMovieIs404		= false;
	public static string			bgaMoviePath		= string.Empty;
	public static string			useMovieName		= string.Empty;
	public static int				mobileSync			= 0;

	// Result of the play
	public static ObscuredInt		score;
	public static ObscuredInt		maxCombo;
	public static ObscuredInt		grade;
	public static ObscuredInt		getGp;
	/// <summary>
	/// Notes per judgement, indexed by eJudgement.
	/// </summary>
	public static ObscuredInt[]		judgementCount		= new ObscuredInt[4];
	public static int				beforeMyBestScore	= 0;
	public static bool				missionCompleted	= false;
	public static bool				isSingleRetryGame	= false;
	public static List<int>			pieceMusicId		= new List<int>();
	public static List<int>			pieceCnt			= new List<int>();

	// Scene state
	public static bool				IN_GAME				= false;
	public static bool				BATTLE_RESULT		= false;

	// Multiplayer
	public static bool				isMultiMode			= false;
	public static string			host				= string.Empty;
	public static int				port				= 0;
	public static ROOM_INFO			myRoomInfo			= new ROOM_INFO();
	public static int				myRoomSlotNum		= -1;
	public static ROOM_USER[]		roomUser			= CreateRoomUserArray();
	public static bool				allUserStartReady	= false;
	public static bool				allUserEndReady		= false;
	public static bool				multiGameOver		= false;
	public static bool				destroyRoomRequest	= false;
	public static bool				myRewardEventThingForMulti	= false;
	public static string[]			rewardUserId		= new string[roomUserMAX];
	public static int[]				rewardMultiPoint	= new int[roomUserMAX];
	public static int[]				rewardEventPoint	= new int[roomUserMAX];
	public static Texture			myAvatarTexture		= null;
	public static Texture			myFlagTexture		= null;

	private static ROOM_USER[] CreateRoomUserArray()
	{
		ROOM_USER[] arrRoomUser = new ROOM_USER[roomUserMAX];
		for (int i = 0; i < arrRoomUser.Length; ++i)
		{
			arrRoomUser[i] = new ROOM_USER();
		}
		return arrRoomUser;
	}

	/// <summary>
	/// Fresh, empty slots for a room being entered.
	/// </summary>
	public static void CreateRoomUsers()
	{
		roomUser = CreateRoomUserArray();
	}

	/// <summary>
	/// Empties every slot; the player is in no room afterwards.
	/// </summary>
	public static void ClearRoomUsers()
	{
		for (int i = 0; i < roomUser.Length; ++i)
		{
			roomUser[i] = new ROOM_USER();
		}
		myRoomSlotNum = -1;
	}

	/// <summary>
	/// True while another player is in the room.
	/// </summary>
	public static bool IsLiveRoom()
	{
		for (int i = 0; i < roomUser.Length; ++i)
		{
			if (i != myRoomSlotNum && false == string.IsNullOrEmpty(roomUser[i].userId) && false == roomUser[i].disconnect)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Clears the rewards of the last match.
	/// </summary>
	public static void InitRewardMultiPoint()
	{
		for (int i = 0; i < roomUserMAX; ++i)
		{
			rewardUserId[i]		= string.Empty;
			rewardMultiPoint[i]	= 0;
			rewardEventPoint[i]	= 0;
		}
		myRewardEventThingForMulti = false;
	}

	/// <summary>
	/// Re-encrypts every encrypted value under a fresh key.
	/// </summary>
	public static void RandomizeCryptoKeyAll()
	{
		difficulty.RandomizeCryptoKey();
		score.RandomizeCryptoKey();
		maxCombo.RandomizeCryptoKey();
		grade.RandomizeCryptoKey();
		getGp.RandomizeCryptoKey();
		for (int i = 0; i < judgementCount.Length; ++i)
		{
			judgementCount[i].RandomizeCryptoKey();
		}
	}
}
