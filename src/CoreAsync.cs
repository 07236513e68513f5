/*
 * Keeps one line-based TCP connection to the game server and turns each received line into game
 * state changes and handler calls. SetUp starts a connect on a worker thread, which creates the
 * stream, reader and writer and sets socketReady before reporting back through the callback. Each
 * frame Update reads at most one line, matches it by keyword, then updates PLAYER_DATA, raises
 * OnMessageWaitRoomMessage, or calls the in-game or battle-result instances. Update also sends
 * empty keep-alive lines and pings. A pending disconnect (from SetDisconnect, an app pause or a
 * failed write) is acted on in Update once no scene load is running.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class CoreAsync : TsMonoSingleton<CoreAsync>
{
	/// <summary>
	/// SetupSocket sets this on the worker thread only after every stream exists. Each read, write
	/// and close checks it first, and closeSocket or a failed write clears it.
	/// </summary>
	internal bool socketReady = false;
	public TcpClient mySocket;
	NetworkStream theStream;
	StreamWriter theWriter;
	StreamReader theReader;

	bool isPc;
	bool m_waitDisconnect;
	/// <summary>
	/// Counts connected frames for the keep-alive line and the boosted pings. PingBoost is how many
	/// extra pings remain after connecting, and pingTime is the seconds since the last timed ping.
	/// </summary>
	int updateCnt;
	int PingBoost;
	float pingTime;
	bool socketSetupFailed;

	/// <summary>
	/// The handler receives (kind, text, payload). Kind is the matched keyword; text and payload
	/// vary by branch, e.g. "joinroom" gets "number/slot" and myRoomInfo, and "foldername" gets the
	/// elite text as payload.
	/// </summary>
	public static Action<string, string, object> OnMessageWaitRoomMessage { get; set; }

	/// <summary>
	/// Only sets the flag; the "disconnect" send and the scene change happen in a later Update.
	/// </summary>
	public void SetDisconnect()
	{
		m_waitDisconnect = true;
	}

	public override void OnInitialize ()
	{
		SetDontDestroy();

		// Only used to decide whether traffic is written to the debug log.
		isPc = (Application.platform == RuntimePlatform.WindowsEditor
			|| Application.platform == RuntimePlatform.WindowsPlayer
			|| Application.platform == RuntimePlatform.OSXEditor);

		// Sends nothing unless a socket is already ready, because WriteSocket returns early
		// otherwise.
		EnterPing();
	}

	public delegate void Del(int a);
	event Del Callback;

	/// <summary>
	/// The callback receives 1 when the connect succeeds and 2 when it fails.
	/// </summary>
	public void SetUp(Del callback)
	{
		// The connect runs on a worker thread, which calls the callback when it is done.
		Callback = callback;
		SetupSocketOnThread();
	}

	void Update()
	{
		// Before connecting or after a close, only a pending disconnect is handled, and only once
		// no scene load is running.
		if (!socketReady || mySocket == null)
		{
			if (m_waitDisconnect && !SGT.Scene.RunSceneLoading)
			{
				MoveOutGameScene();
			}

			return;
		}

		// An empty string means no data was waiting, so most frames skip the dispatch below.
		string theLine = readSocket();

		if (theLine.Length > 0)
		{
			if (isPc)
				Debug.Log("S2C -> " + theLine);

			// Every received line is answered with an empty line, in addition to the 30-frame
			// keep-alive.
			EnterEmpty();

			// While the "Disconnect" scene is active, lines are acknowledged above but otherwise
			// ignored.
			if (!SceneManager.GetActiveScene().name.Equals("Disconnect"))
			{
				// The first three branches only look for their keyword in the first N characters;
				// later ones match it anywhere in the line. A line is handled only by the first
				// branch whose test it passes, so branch order decides ambiguous lines.
				if (theLine.Length >= 4 && theLine.IndexOf("view", 0, 4) != -1)
				{
					string message = string.Empty;
					// "view|hi" goes out as view_user with "hi", and "viewhi" goes out as
					// view_system with "hi".
					if (theLine.Substring(4, 1) == "|")
					{
						message = theLine.Remove(0, 5);

						if (OnMessageWaitRoomMessage != null)
							OnMessageWaitRoomMessage("view_user", message, null);
					}
					else
					{
						message = theLine.Remove(0, 4);

						if (OnMessageWaitRoomMessage != null)
							OnMessageWaitRoomMessage("view_system", message, null);
					}

					// The whole raw line, prefix included, goes to the in-game chat.
					if (PLAYER_DATA.IN_GAME && CsLoadingMusicData.instance != null)
						CsLoadingMusicData.instance.ReserveChatting(theLine);
				}
				else if (theLine.Length >= 5 && theLine.IndexOf("toast", 0, 5) != -1)
				{
					// Text after the five keyword characters is shown in game, or otherwise on the
					// battle result screen.
					string message = theLine.Remove(0, 5);

					if(OnMessageWaitRoomMessage != null)
						OnMessageWaitRoomMessage("toast", message, null);

					if(PLAYER_DATA.IN_GAME)
					{
						if (CsLoadingMusicData.instance != null)
							CsLoadingMusicData.instance.SetToast(300, message);
					}
					else if (PLAYER_DATA.BATTLE_RESULT && null != BattleResult.instance)
					{
						BattleResult.instance.SetToast(300, message);
					}
				}
				else if(theLine.Length >= 8 && theLine.IndexOf("roominfo", 0, 8) != -1)
				{
					if (OnMessageWaitRoomMessage != null)
						OnMessageWaitRoomMessage("roominfo", theLine, null);
				}
				else if(theLine.IndexOf("exitroom_confirm") != -1)
				{
					if(OnMessageWaitRoomMessage != null)
					{
						// Room users are only cleared when a handler is registered.
						PLAYER_DATA.ClearRoomUsers();
						OnMessageWaitRoomMessage("exitroom_confirm", string.Empty, null);
					}
				}
				else if(theLine.IndexOf("joinroom") != -1)
				{
					// Needs exactly four fields, e.g. "joinroom,12,3,Fun" gives room 12, slot 3,
					// name "Fun" and handler text "12/3". Any other count is ignored, and the
					// state is only written when a handler exists.
					string[] parsing = theLine.Split(',');
					if(parsing.Length == 4)
					{
						int roomNumber = int.Parse(parsing[1]);
						int roomSlot = int.Parse(parsing[2]);
						string roomName = parsing[3];

						if(OnMessageWaitRoomMessage != null)
						{
							PLAYER_DATA.myRoomSlotNum = roomSlot;
							PLAYER_DATA.myRoomInfo.roomNumber = roomNumber;
							PLAYER_DATA.myRoomInfo.roomName = roomName;
							OnMessageWaitRoomMessage("joinroom", string.Format("{0}/{1}", parsing[1], parsing[2]), PLAYER_DATA.myRoomInfo);

						}

					}
				}
				else if(theLine.IndexOf("foldername:") != -1)
				{
					// Drops the 11 characters of "foldername:". "foldername:abc,1" gives data
					// "abc" and elite "1"; with no comma, elite is "0".
					string[] line = theLine.Remove(0, 11).Split(',');

					string data = line[0];
					string eliteText = line.Length > 1 ? line[1] : "0";
					PLAYER_DATA.musicNumber = data;
					PLAYER_DATA.myRoomInfo.folderName = data;

					if(OnMessageWaitRoomMessage != null)
						OnMessageWaitRoomMessage("foldername", data, eliteText);
				}
				else if(theLine.IndexOf("inroomstate") != -1)
				{
					// Records are split on '.', and the first piece is skipped. Each record has
					// comma fields: slot, level, nick, position, hpNow, hpMax, userSep, def, wis,
					// icon, master, ready, userId, country and an optional titleIdx.
					string[] allParse = theLine.Split('.');

					if(OnMessageWaitRoomMessage != null)
					{
						List<PLAYER_DATA.ROOM_USER> userinfos = new List<PLAYER_DATA.ROOM_USER>();

						for(int i = 1; i < allParse.Length; i++)
						{
							string[] parse = allParse[i].Split(',');

							int slotNum = int.Parse(parse[0]);
							string slotLevel = parse[1];
							string slotNick = parse[2];
							int slotUserPosition = int.Parse(parse[3]);

							// Slot numbers outside roomUser are skipped, but only after the first
							// four fields have been parsed.
							if (!IsRoomSlot(slotNum))
								continue;

							PLAYER_DATA.roomUser[slotNum].slotNum = slotNum;
							PLAYER_DATA.roomUser[slotNum].level = slotLevel;
							PLAYER_DATA.roomUser[slotNum].nick = slotNick;
							PLAYER_DATA.roomUser[slotNum].position_int = slotUserPosition;
							PLAYER_DATA.roomUser[slotNum].hpNow = int.Parse(parse[4]);
							PLAYER_DATA.roomUser[slotNum].hpMax = int.Parse(parse[5]);
							PLAYER_DATA.roomUser[slotNum].userSep = int.Parse(parse[6]);
							PLAYER_DATA.roomUser[slotNum].def = int.Parse(parse[7]);
							PLAYER_DATA.roomUser[slotNum].wis = int.Parse(parse[8]);
							PLAYER_DATA.roomUser[slotNum].iconNumber = int.Parse(parse[9]);
							PLAYER_DATA.roomUser[slotNum].isRoomMaster = bool.Parse(parse[10]);
							PLAYER_DATA.roomUser[slotNum].isRoomReady = bool.Parse(parse[11]);
							PLAYER_DATA.roomUser[slotNum].userId = parse[12];
							PLAYER_DATA.roomUser[slotNum].country = TsUtil.StringToEnum<eCountry>(parse[13].ToUpper());
							PLAYER_DATA.roomUser[slotNum].titleIdx = parse.Length > 14 ? int.Parse(parse[14]) : 0;

							// The handler gets a list with one GetClone result per accepted slot.
							userinfos.Add(PLAYER_DATA.roomUser[slotNum].GetClone());
						}

						OnMessageWaitRoomMessage("inroomstate", string.Empty, userinfos);
					}
					else
					{
						// With no handler registered, the same fields are written, except slotNum;
						// a missing country becomes NONE.
						for(int i = 1; i < allParse.Length; i++)
						{
							string[] parse = allParse[i].Split(',');

							int slotNum = int.Parse(parse[0]);
							string slotLevel = parse[1];
							string slotNick = parse[2];
							int slotUserPosition = int.Parse(parse[3]);

							if (!IsRoomSlot(slotNum))
								continue;

							PLAYER_DATA.roomUser[slotNum].level = slotLevel;
							PLAYER_DATA.roomUser[slotNum].nick = slotNick;
							PLAYER_DATA.roomUser[slotNum].position_int = slotUserPosition;
							PLAYER_DATA.roomUser[slotNum].hpNow = int.Parse(parse[4]);
							PLAYER_DATA.roomUser[slotNum].hpMax = int.Parse(parse[5]);
							PLAYER_DATA.roomUser[slotNum].userSep = int.Parse(parse[6]);
							PLAYER_DATA.roomUser[slotNum].def = int.Parse(parse[7]);
							PLAYER_DATA.roomUser[slotNum].wis = int.Parse(parse[8]);
							PLAYER_DATA.roomUser[slotNum].iconNumber = int.Parse(parse[9]);
							PLAYER_DATA.roomUser[slotNum].isRoomMaster = bool.Parse(parse[10]);
							PLAYER_DATA.roomUser[slotNum].isRoomReady = bool.Parse(parse[11]);
							PLAYER_DATA.roomUser[slotNum].userId = parse[12];
							PLAYER_DATA.roomUser[slotNum].country = parse.Length > 13 ? TsUtil.StringToEnum<eCountry>(parse[13].ToUpper()) : eCountry.NONE;
							PLAYER_DATA.roomUser[slotNum].titleIdx = parse.Length > 14 ? int.Parse(parse[14]) : 0;
						}
					}
				}
				else if(theLine.IndexOf("yourefire") != -1)
				{
					if(OnMessageWaitRoomMessage != null)
						OnMessageWaitRoomMessage("yourefire", string.Empty, null);
				}
				else if(theLine.IndexOf("resultinfo,") != -1)
				{
					// "resultinfo,2,a,b,c,d,e" stores the five integers in resultInfo[0..4] of
					// slot 2.
					string[] line = theLine.Split(',');

					int index = int.Parse(line[1]);
					if (IsRoomSlot(index))
					{
						PLAYER_DATA.roomUser[index].resultInfo[0] = int.Parse(line[2]);
						PLAYER_DATA.roomUser[index].resultInfo[1] = int.Parse(line[3]);
						PLAYER_DATA.roomUser[index].resultInfo[2] = int.Parse(line[4]);
						PLAYER_DATA.roomUser[index].resultInfo[3] = int.Parse(line[5]);
						PLAYER_DATA.roomUser[index].resultInfo[4] = int.Parse(line[6]);
					}
				}
				else if(theLine.IndexOf("destroyroom") != -1)
				{
					if(OnMessageWaitRoomMessage != null)
						OnMessageWaitRoomMessage("destroyroom", string.Empty, null);

					// On the battle result screen, the destroy is only recorded in
					// destroyRoomRequest.
					if (PLAYER_DATA.BATTLE_RESULT) {
						PLAYER_DATA.destroyRoomRequest = true;
					}
				}
				else if(theLine.IndexOf("roomstartgame") != -1)
				{
					if(OnMessageWaitRoomMessage != null)
						OnMessageWaitRoomMessage("roomstartgame", string.Empty, null);
				}
				else if(theLine.IndexOf("musicstart") != -1)
				{
					PLAYER_DATA.allUserStartReady = true;
				}
				else if(theLine.IndexOf("hprefresh") != -1)
				{
					if(CsLoadingMusicData.instance != null)
						CsLoadingMusicData.instance.S2C_HpRefresh(theLine);
				}
				else if(theLine.IndexOf("scorerefresh") != -1)
				{
					if(CsLoadingMusicData.instance != null)
						CsLoadingMusicData.instance.S2C_ScoreRefresh(theLine);
				}
				else if(theLine.IndexOf("ingameallend") != -1)
				{
					if(CsLoadingMusicData.instance != null)
						CsLoadingMusicData.instance.GoToResultS2C(theLine);
				}
				else if(theLine.IndexOf("dontquickjoin") != -1)
				{
					if(OnMessageWaitRoomMessage != null)
						OnMessageWaitRoomMessage("dontquickjoin", string.Empty, null);
				}
				else if(theLine.IndexOf("roomdisconnect:") != -1)
				{
					// Drops the 15 characters of "roomdisconnect:", so "roomdisconnect:2" marks
					// slot 2.
					int slotNum = int.Parse(theLine.Remove(0,15));
					if (IsRoomSlot(slotNum))
					{
						PLAYER_DATA.roomUser[slotNum].disconnect = true;
						if(PLAYER_DATA.IN_GAME)
						{
							if(CsLoadingMusicData.instance != null)
								CsLoadingMusicData.instance.DisconnectSlot(slotNum);
						}
					}
				}
				else if(theLine.IndexOf("usefever:") != -1)
				{
					if(CsLoadingMusicData.instance != null)
						CsLoadingMusicData.instance.S2CUseFever(int.Parse(theLine.Remove(0,9)));
				}
				else if(theLine.IndexOf("fullroom") != -1)
				{
					if(OnMessageWaitRoomMessage != null)
						OnMessageWaitRoomMessage("fullroom", string.Empty, null);
				}
				else if(theLine.IndexOf("notawaitroom") != -1)
				{
					if(OnMessageWaitRoomMessage != null)
						OnMessageWaitRoomMessage("notawaitroom", string.Empty, null);
				}
				else if(theLine.IndexOf("emptyroom") != -1)
				{
					if(OnMessageWaitRoomMessage != null)
						OnMessageWaitRoomMessage("emptyroom", string.Empty, null);
				}
				else if(theLine.IndexOf("passerror") != -1)
				{
					if(OnMessageWaitRoomMessage != null)
						OnMessageWaitRoomMessage("passerror", string.Empty,string.Empty);
				}
			}
		}

		// After a connect PingBoost is 10, so a ping goes out every 10 frames ten times. Because
		// that branch resets updateCnt, the 30-frame empty line only starts once the boost is used
		// up.
		updateCnt++;

		if(updateCnt >= 30)
		{
			updateCnt = 0;
			EnterEmpty();
		}

		if(updateCnt >= 10 && PingBoost > 0)
		{
			PingBoost -= 1;
			updateCnt = 0;
			EnterPing();
		}

		// Independent of frame rate, a ping is also sent every 10 seconds of connected time.
		pingTime += Time.deltaTime;

		if(pingTime >= 10)
		{
			pingTime = 0;
			EnterPing();
		}

		// "disconnect" is sent before leaving; if the write fails, WriteSocket only updates the
		// flags.
		if (m_waitDisconnect && !SGT.Scene.RunSceneLoading) {
			Enter ("disconnect");
			MoveOutGameScene ();
		}
	}

	void OnApplicationQuit()
	{
		closeSocket();
	}

	/// <summary>
	/// Going to the background requests a disconnect, which a later Update carries out.
	/// </summary>
	void OnApplicationPause(bool pause)
	{
		if (isPc) Debug.Log("Pixelfox Core Async -> OnApplicationPause : " + pause);

		if (pause) {
			m_waitDisconnect = true;
		}
	}

	public void Enter(string chat)
	{
		if (isPc)
			Debug.Log("C2S -> " + chat);

		WriteSocket(chat);
	}

	public void EnterPing()
	{
		WriteSocket("ping");

		if (isPc)
			Debug.Log("C2S -> Ping");
	}

	/// <summary>
	/// Sends a bare CRLF, used as a keep-alive.
	/// </summary>
	public void EnterEmpty()
	{
		WriteSocket(string.Empty);
	}
		
	private void SetupSocketOnThread() {
		// Each call starts its own thread, and the thread is not kept.
		Thread temp_t = new Thread(SetupSocket);
		temp_t.Start();
	}
	
	public void SetupSocket()
	{
		try {
			// The connect blocks this worker thread, using the host and port from PLAYER_DATA.
			mySocket = new TcpClient(PLAYER_DATA.host, PLAYER_DATA.port);
			mySocket.ReceiveBufferSize = 1024 * 8;//recieve buffersize up to 8kb
			theStream = mySocket.GetStream();
			theWriter = new StreamWriter(theStream);
			// Wrapping the stream in OneByteStream keeps the reader from buffering bytes past the
			// current line.
			theReader = new StreamReader(new OneByteStream(theStream));
			// socketReady is set before Callback(1), so the callback already sees a usable socket.
			socketReady = true;

			Callback(1);
			PingBoost = 10;

		} catch (Exception e) {
			// On failure socketReady stays false and the callback gets 2.
			Debug.Log("Socket error: " + e);
			mySocket = null;
			socketSetupFailed = true;
			Callback(2);
		}
	}

	public void WriteSocket(string theLine)
	{
		try
		{
			if (!socketReady)
				return;

			// Each message ends with CRLF and is flushed at once.
			string tmpString = theLine + "\r\n";            
			theWriter.Write(tmpString);
			theWriter.Flush();

		}
		catch(Exception e)
		{
			Debug.LogWarning("WriteSocket 에러 발생. e : " + e);
			try {
				// A failed write schedules the disconnect path and marks the socket not ready, so
				// Update stops reading.
				m_waitDisconnect = true;
		    }
			catch {
			}
			socketReady = false;
			mySocket = null;
		}
	}
	
	public string readSocket()
	{
		// Returns "" rather than null, so Update can test Length directly.
		if (!socketReady)
			return "";
		
		// Runs at most once. The reader takes one byte a read, so lines that arrived together
		// stay in the socket for the next calls. ReadLine can still block the main thread if only
		// part of a line has arrived.
		while (theStream.DataAvailable) {
			return theReader.ReadLine();
		}
		
		return "";
	}
	
	public void closeSocket()
	{
		// Returns early when not ready, e.g. after a failed write already cleared socketReady.
		if (!socketReady)
			return;

		if (theWriter != null)
			theWriter.Close();
		if (theReader != null)
			theReader.Close();
		if (mySocket != null)
			mySocket.Close();
		socketReady = false;
		mySocket = null;
	}


	/// <summary>
	/// Hands the reader one byte a read, so it never takes more of the socket than the line it
	/// reads and DataAvailable still sees the lines after it.
	/// </summary>
	class OneByteStream : Stream
	{
		readonly Stream m_stream;

		public OneByteStream(Stream stream) { m_stream = stream; }

		/// <summary>
		/// Math.Min(count, 1) passes at most one byte per read; a count of 0 stays 0.
		/// </summary>
		public override int Read(byte[] buffer, int offset, int count) { return m_stream.Read(buffer, offset, Math.Min(count, 1)); }
		public override bool CanRead { get { return true; } }
		public override bool CanSeek { get { return false; } }
		public override bool CanWrite { get { return false; } }
		/// <summary>
		/// The stream is forward-only and read-only, so size, position and seeking are unsupported.
		/// </summary>
		public override long Length { get { throw new NotSupportedException(); } }
		public override long Position { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }
		public override void Flush() { }
		public override long Seek(long offset, SeekOrigin origin) { throw new NotSupportedException(); }
		public override void SetLength(long value) { throw new NotSupportedException(); }
		public override void Write(byte[] buffer, int offset, int count) { throw new NotSupportedException(); }
	}

	private static bool IsRoomSlot(int slot)
	{
		// Reading Count through ICollection bounds-checks against however many entries roomUser
		// holds.
		return slot >= 0 && slot < ((System.Collections.ICollection)PLAYER_DATA.roomUser).Count;
	}

	/// <summary>
	/// Clears room users, selects the MultiPlay menu, then moves from the current scene to OutGame.
	/// </summary>
	private void MoveOutGameScene()
	{		
		PLAYER_DATA.ClearRoomUsers();
		SGT.Global.eCurrentOutGameMenu = TsUIOutGameBaseManager.eMenu.MultiPlay;
		SGT.Scene.MoveScene(SGT.Scene.LoadedCurrentScene, eScene.OutGame, true);
	}
}
