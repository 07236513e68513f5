using UnityEngine;

/// <summary>
/// Room-server traffic of a multiplayer game (CoreAsync dispatches the lines here), the chart key,
/// the CDN music folder and the long-note stem state.
/// </summary>
public partial class CsLoadingMusicData : MonoBehaviour {
	/// <summary>
	/// AES-256 key of the chart files read by AES_decrypt (32 bytes of UTF-8).
	/// </summary>
	const string MasterKey = "TsChartMasterKey0123456789ABCDEF";

	/// <summary>
	/// Music folder on the CDN that the routing server names; a song's files sit under its number.
	/// </summary>
	string SERVER_URL_music { get { return TsPath.GetURL_Resource(TsPath.m_strMusic + "/"); } }

	/// <summary>
	/// Runtime state of one long-note stem. state is 0 while shown, 1 once hidden and -1 for a
	/// stem of length 0; parentX/parentY index the note at the stem's far end (-1: none found).
	/// </summary>
	public class StemState
	{
		public int state;
		public int startTimming;
		public int length;
		public float startX;
		public float startY;
		public float endX;
		public float endY;
		public float diffDistance;
		public float degree;
		public Vector3 localScale;
		public int parentX = -1;
		public int parentY = -1;
	}

	void OnComplete_LoadTexture(int _iArrayIndex, Texture _cTexture)
	{
		ingameUserBox[_iArrayIndex].m_Icon.texture = _cTexture;
	}

	/// <summary>
	/// Sends this client's score as "scoreupdate,score"; ServerScoreUpdate calls it once a second.
	/// </summary>
	void C2S_ScoreUpdate()
	{
		TsMonoSingleton<CoreAsync>.Instance.Enter(string.Format("scoreupdate,{0}", GetAesScore()));
	}

	/// <summary>
	/// "scorerefresh,slot,score": one player's score, shown in that player's box. The first-place
	/// mark shows while no player in the room has more than this client.
	/// </summary>
	public void S2C_ScoreRefresh(string _strLine)
	{
		string[] parse = _strLine.Split(',');
		int iSlot = int.Parse(parse[1]);
		if (iSlot < 0 || iSlot >= ingameUserBox.Length)
			return;

		int iScore = int.Parse(parse[2]);
		PLAYER_DATA.roomUser[iSlot].scoreNow = iScore;
		ingameUserBox[iSlot].m_Text_Score.text = iScore.ToString("n0");

		int iMyScore = PLAYER_DATA.roomUser[PLAYER_DATA.myRoomSlotNum].scoreNow;
		bool bFirst = true;
		for (int i = 0; i < ingameUserBox.Length; i++) {
			if (!string.IsNullOrEmpty(PLAYER_DATA.roomUser[i].nick) && PLAYER_DATA.roomUser[i].scoreNow > iMyScore)
				bFirst = false;
		}
		m_MultiFirstMark.SetActive(bFirst);
	}

	/// <summary>
	/// "hprefresh,slot,hp": the room server keeps every player's HP (a miss sends play_miss). At 0
	/// the player is out; for this client that ends its input until the room ends the game.
	/// </summary>
	public void S2C_HpRefresh(string _strLine)
	{
		string[] parse = _strLine.Split(',');
		int iSlot = int.Parse(parse[1]);
		if (iSlot < 0 || iSlot >= ingameUserBox.Length)
			return;

		int iHp = int.Parse(parse[2]);
		int iHpMax = PLAYER_DATA.roomUser[iSlot].hpMax;
		PLAYER_DATA.roomUser[iSlot].hpNow = iHp;
		if (0 < iHpMax)
			ingameUserBox[iSlot].m_HP.fillAmount = (float)iHp / iHpMax;

		if (0 < iHp)
			return;

		ingameUserBox[iSlot].m_GameOverObj.SetActive(true);
		if (iSlot == PLAYER_DATA.myRoomSlotNum) {
			multiGameOver = true;
			PLAYER_DATA.multiGameOver = true;
		}
	}

	/// <summary>
	/// "usefever:slot": a player fired a fever; the effect on that player's box starts again.
	/// </summary>
	public void S2CUseFever(int _iSlot)
	{
		if (_iSlot < 0 || _iSlot >= m_FeverMultiFx_obj.Length)
			return;

		feverMultiFxActive[_iSlot] = true;
		m_FeverMultiFx_obj[_iSlot].SetActive(false);
		m_FeverMultiFx_obj[_iSlot].SetActive(true);
		m_FeverMultiFx_ani[_iSlot].Rebind();
	}

	/// <summary>
	/// "roomdisconnect:slot" during the game: that player's box shows the disconnect mark.
	/// </summary>
	public void DisconnectSlot(int _iSlot)
	{
		ingameUserBox[_iSlot].m_DisconnectObj.SetActive(true);
	}

	/// <summary>
	/// "ingameallend[,userId,mp,ep]...": every player has ended. The rewards, one triple per user,
	/// go to PLAYER_DATA for BattleResult, and the scene moves there.
	/// </summary>
	public void GoToResultS2C(string _strLine)
	{
		string[] parse = _strLine.Split(',');
		string strMyId = PLAYER_DATA.roomUser[PLAYER_DATA.myRoomSlotNum].userId;
		for (int i = 0; i < PLAYER_DATA.rewardUserId.Length && i * 3 + 3 < parse.Length; i++) {
			int iEp = int.Parse(parse[i * 3 + 3]);
			PLAYER_DATA.rewardUserId[i] = parse[i * 3 + 1];
			PLAYER_DATA.rewardMultiPoint[i] = int.Parse(parse[i * 3 + 2]);
			PLAYER_DATA.rewardEventPoint[i] = iEp;
			if (parse[i * 3 + 1] == strMyId && 0 < iEp)
				PLAYER_DATA.myRewardEventThingForMulti = true;
		}

		// The last upload may be up to a second old; this client's own final score is exact.
		PLAYER_DATA.roomUser[PLAYER_DATA.myRoomSlotNum].scoreNow = GetAesScore();
		PLAYER_DATA.allUserEndReady = true;
		PLAYER_DATA.IN_GAME = false;
		// Ends the once-a-second score upload.
		StopAllCoroutines();
		if (MPC != null)
			MPC.UnLoad();

		SGT.Scene.RunInGameToBattleResult();
	}
}
