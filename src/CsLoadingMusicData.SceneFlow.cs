/*
 * Handles how an in-game play session ends or resumes: leaving for the song list or tour screen,
 * the game-over buttons, and resuming with a 3-2-1 countdown. It also turns judgement counts into
 * a grade and GP reward before the result request, and loads or downloads the music track and note
 * pattern for a debug loading path. Other parts write encrypted values to PlayerPrefs, drive
 * editor-only keyboard controls, reset every play field for a restart, and animate lane push lines
 * and afterimages. Fields such as judgeAccumulate, maxCombo, gameTime, audio and MPC are shared
 * across these methods and the rest of the class.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Text;
using System.IO;
using System.Security.Cryptography;
using CodeStage.AntiCheat.ObscuredTypes;
using System.Diagnostics;
using Debug = UnityEngine.Debug;


public partial class CsLoadingMusicData : MonoBehaviour
{
	#region -> 리스트용
	/// <summary>
	/// Turns the main UI back on, then leaves for the song list. In offline mode the scene switches
	/// directly; otherwise the move is left to ReqUpdateScore_List.
	/// </summary>
	public void Click_List()
	{
        SGT.Main.ActivateUIMain(true);

		if(SGT.Global.UseOfflineMode)
			SGT.Scene.RunInGameToOutGame();
		else
			ReqUpdateScore_List();
	}

    /// <summary>
    /// Unlike Click_List, this always goes straight to the tour scene, with no offline check and no
    /// score request.
    /// </summary>
    public void Click_List_Tour()
    {
        SGT.Main.ActivateUIMain(true);
        SGT.Scene.RunInGameToTour();
    }

    /// <summary>
    /// Routes the same way as Click_List, but sits behind the global double-click guard and logs
    /// the play as cancelled before leaving.
    /// </summary>
    public void RunInGameToOutGame()
    {
        // The check runs before PreventDoubleClick, so a second tap inside the guard window
        // returns without logging a second cancel or sending a second request.
        if (SGT.Global.bPreventDoubleClick) return;
        SGT.Global.PreventDoubleClick();

        Log_PlayCancel();

        SGT.Main.ActivateUIMain(true);

        if (SGT.Global.UseOfflineMode)
            SGT.Scene.RunInGameToOutGame();
        else
            ReqUpdateScore_List();
    }
    
	/// <summary>
	/// Logs a cancel and goes to the tour scene. Unlike RunInGameToOutGame, it has no double-click
	/// guard.
	/// </summary>
	public void RunInGameToTour()
	{
        Log_PlayCancel();

        SGT.Main.ActivateUIMain(true);
        SGT.Scene.RunInGameToTour();
    }

	/// <summary>
	/// Handles the game-over panel buttons by code. Code 1 continues the song, and 2, 3 and 4 all
	/// leave for the out-game scene. Any other value does nothing, but it still starts the
	/// two-second cooldown.
	/// </summary>
	public void GameOveringButton(int a)
	{
		// While buttonCoolTime is above zero every press is ignored, so a quick repeat tap cannot
		// start two countdown coroutines.
		if(buttonCoolTime > 0)
			return;
		
		buttonCoolTime = 2.0f;
		if(a == 1)
		{
			// Continuing sets GrooveGaugeRecovery and clears gameOver before hiding the panel.
			// Audio only resumes when ReturnToPlay finishes its countdown.
			GrooveGaugeRecovery = true;
			gameOver = false;
            GameOverObject.SetActive(false);
			StartCoroutine(ReturnToPlay());
		}
		else if(a == 2)
        {
            SGT.Scene.RunInGameToOutGame();
        }
		else if(a == 3)
		{
            SGT.Scene.RunInGameToOutGame();
        }
		else if(a == 4)
        {
            SGT.Scene.RunInGameToOutGame();
		}
	}
	#endregion
	#region -> 점수 계산
	/// <summary>
	/// Copies the final score, max combo and the four judgement counts into PLAYER_DATA. It then
	/// picks a grade and a GP value from the criteria, bad and miss ratios over all judged notes.
	/// The grades written are only 0, 1, 3 and 5.
	/// </summary>
	private void SetGradeAndGetGp()
	{
		PLAYER_DATA.score = (ObscuredInt)GetAesScore();
		
		PLAYER_DATA.maxCombo = (ObscuredInt)maxCombo;
		PLAYER_DATA.judgementCount[0] = (ObscuredInt)judgeAccumulate[0];
		PLAYER_DATA.judgementCount[1] = (ObscuredInt)judgeAccumulate[1];
		PLAYER_DATA.judgementCount[2] = (ObscuredInt)judgeAccumulate[2];
		PLAYER_DATA.judgementCount[3] = (ObscuredInt)judgeAccumulate[3];

		// When all four counts are zero, each ratio is NaN and every ratio test is false. On
		// difficulty 1, the miss-count test 0 <= 5 then gives grade 0. On other difficulties the
		// bad < 0.08 and bad < 0.16 tests fail, so 0 <= 6 gives grade 3.
		int NoteNum =  judgeAccumulate[0] +  judgeAccumulate[1] +  judgeAccumulate[2] +  judgeAccumulate[3];
		double  criteria = (double)judgeAccumulate[0] / (double)NoteNum;
		double  bad =  (double)judgeAccumulate[2] / (double)NoteNum;
		double  miss =  (double)judgeAccumulate[3] / (double)NoteNum;

		// Difficulty 1 uses the looser table. Every other value uses the stricter table, where the
		// top two tiers also require a low bad ratio.
		int difficulty =  (int)SGT.Global.MusicItemData.m_eDifficulty;

		// 난이도가 이지일 시
		if(difficulty == 1)
		{
			// Tiers are tested from the top and the first match returns, so any one condition in a
			// tier is enough. Example: 1000 notes with 850 criteria and 12 misses gives ratios
			// 0.85 and 0.012. Tier 0 fails on all three tests; tier 1 passes on 0.85 >= 0.8,
			// giving grade 1 and 50 GP.
			if( criteria >= 0.9 || miss < 0.005 || judgeAccumulate[3] <= 5)
			{
				PLAYER_DATA.grade = (ObscuredInt)0;
				PLAYER_DATA.getGp = (ObscuredInt)80;

				return;
			}

			if( criteria >= 0.8 || miss < 0.01 ||  judgeAccumulate[3] <= 10)
			{
				PLAYER_DATA.grade = (ObscuredInt)1;
				PLAYER_DATA.getGp = (ObscuredInt)50;					

				return;
			}

			if( criteria >= 0.7 ||  miss < 0.08 || judgeAccumulate[3] <= 15)
			{
				PLAYER_DATA.grade = (ObscuredInt)3;
				PLAYER_DATA.getGp = (ObscuredInt)30;					

				return;
			}	

			// Fallback when no tier matched.
			PLAYER_DATA.grade = (ObscuredInt)5;
			PLAYER_DATA.getGp = (ObscuredInt)10;
		}

		else
		{
			// Example: 1000 notes with 950 criteria and 90 bad. The criteria test passes, but 0.09
			// is not below 0.08, so tier 0 fails. The next tier passes on 0.95 >= 0.9 with 0.09 <
			// 0.16, giving grade 1.
			if( (criteria >= 0.94 ||  miss < 0.005 || judgeAccumulate[3] <= 2) && bad < 0.08)
			{
				PLAYER_DATA.grade = (ObscuredInt)0;
				PLAYER_DATA.getGp = (ObscuredInt)80;

				return;
			}

			if((criteria >= 0.9 ||  miss < 0.01 || judgeAccumulate[3] <= 4) && bad < 0.16)
			{
				PLAYER_DATA.grade = (ObscuredInt)1;
				PLAYER_DATA.getGp = (ObscuredInt)50;					

				return;
			}

			// This tier has no bad-ratio test, so a high bad ratio only pushes the result down to
			// grade 3, not below.
			if( criteria >= 0.8 || miss < 0.05 ||  judgeAccumulate[3] <= 6)
			{
				PLAYER_DATA.grade = (ObscuredInt)3;
				PLAYER_DATA.getGp = (ObscuredInt)30;					

				return;
			}	

			PLAYER_DATA.grade = (ObscuredInt)5;
			PLAYER_DATA.getGp = (ObscuredInt)10;
		}
	}
	/// <summary>
	/// Frees the movie player and unused assets, then sets the base grade and GP. The multipliers
	/// that follow scale that base value, so SetGradeAndGetGp must run first. Finally it records
	/// the clear locally and sends the single-play result request.
	/// </summary>
	private void GoToResultScene()
	{
		if(MPC != null)
			MPC.UnLoad();
		
		Resources.UnloadUnusedAssets();
		GC.Collect();

		SetGradeAndGetGp();

		// 1.1 is used only when DefaultSettingTable is not available. Otherwise the table's
		// challenge mission reward rate replaces it.
		float fDefault = 1.1f;

		DefaultSettingTable setting = SGT.Table.GetTable<DefaultSettingTable>();
		if (setting != null)
		{
			fDefault = setting.GetChallengeMissionRewardRate();
		}
		
		// The product is truncated by the int cast. At rate 1.1, a base of 50 gives 55, 30 gives
		// 33 and 10 gives 11.
		if (PLAYER_DATA.missionCompleted)
			PLAYER_DATA.getGp = (ObscuredInt)( (int)PLAYER_DATA.getGp * fDefault );  // 미션 완료시 추가 보상 지급

		// A single-mode game that is not a retry and was paid with in-game credit multiplies GP by
		// 20. This runs after the mission bonus, so 55 becomes 1100.
		if(!PLAYER_DATA.isSingleRetryGame && SGT.Global.InGameBridge.MODE == InGameBridgeData.ePlayMode.SINGLE && SGT.Global.InGameBridge.UseCredit_InGame_Single)
			PLAYER_DATA.getGp =(ObscuredInt)( (int)PLAYER_DATA.getGp * 20);


		// Without music item data the method stops here, after GP is set. Neither the local score
		// update nor the result request runs.
		TsMusicItemData musicData = SGT.Global.MusicItemData;
		if (musicData == null)
		{
			Debug.LogError ("[FATAL] Not found Result Data");
			return;
		}

		UpdateScore_GameClear ();
		
		// Called after UpdateScore_GameClear and before the result request.
		PLAYER_DATA.RandomizeCryptoKeyAll ();

		ReqUpdateScore_Single_Result();
	}
	#endregion

	/// <summary>
	/// Shows the UI roots and instantiates the countdown prefab under UIParent. It shows 3, 2, 1
	/// for one second each, then destroys the prefab and restarts audio and movie playback.
	/// NowCountDownIng is true for those three seconds.
	/// </summary>
	IEnumerator ReturnToPlay()
	{
		NGUI_ROOT.SetActive(true);
		DEFAULT_UI_CANVAS.SetActive(true);

		GameObject _count321Obj = (GameObject)Resources.Load("Player/Prefab/InGame_321Count");

		count321Obj = (GameObject)GameObject.Instantiate(_count321Obj,Vector3.zero,Quaternion.identity);
		count321Obj.transform.parent = UIParent.transform;
		count321Obj.transform.localPosition = Vector3.zero;
		count321Obj.transform.localScale = Vector3.one;
		count321Obj.SetActive(true);
		
		GameObject[] Count321 = new GameObject[3];
		// The digits are looked up by name after the prefab is activated, because GameObject.Find
		// only returns active objects.
		Count321[0] = GameObject.Find("InGame_321Count_3");
		Count321[1] = GameObject.Find("InGame_321Count_2");
		Count321[2] = GameObject.Find("InGame_321Count_1");
		
		NowCountDownIng = true;

		for(int i = 0; i < 3; i++)
		{
			// Each step hides all three digits and then shows only index i, so exactly one digit
			// is visible each second.
			Count321[0].SetActive(false);
			Count321[1].SetActive(false);
			Count321[2].SetActive(false);
			Count321[i].SetActive(true);
			yield return new WaitForSeconds(1.0f);
		}
		Destroy(count321Obj);
		// nowPause is cleared only after the full countdown.
		nowPause = false;
		audio.Play();
		NowCountDownIng = false;
		NGUI_ROOT.SetActive(false);
		if(MPC != null)
			MPC.Play();
	}

	/// <summary>
	/// Run as a coroutine; result processing starts two seconds after it begins.
	/// </summary>
	IEnumerator GoToResult()
	{
		yield return new WaitForSeconds(2.0f);
		GoToResultScene();
	}


	#region  -> 데이터 저장 : PlayerPrefs :: MD5, TripleDES
	/// <summary>
	/// The TripleDES key is the 16-byte MD5 digest of a fixed key string. The value is then stored
	/// through SetString.
	/// </summary>
	public void SaveData(string key, string _value)
	{	
		string prefKey = "PREF_SECRET_PLACEHOLDER"; 
		MD5 md5 = new MD5CryptoServiceProvider();

		byte[] prefSecret = md5.ComputeHash(UTF8Encoding.UTF8.GetBytes(prefKey));

		SetString(key, _value, prefSecret);
	}
	
	/// <summary>
	/// The PlayerPrefs key is the MD5 digest of _key, read back as UTF-8 text. The stored value is
	/// the Base64 form of the TripleDES ECB ciphertext of _value's UTF-8 bytes. Reading it back
	/// needs the same key hashing and the same secret.
	/// </summary>
	public static void SetString(string _key, string _value, byte[] _secret)
	{
		MD5 md5 = MD5.Create();
		
		byte[] input = md5.ComputeHash(UTF8Encoding.UTF8.GetBytes(_key));
		
		string hash = Encoding.UTF8.GetString(input);
		byte[] encriptedKey = Encoding.UTF8.GetBytes(_value);
		
		TripleDES tdes = new TripleDESCryptoServiceProvider();

		tdes.Key = _secret;
		tdes.Mode = CipherMode.ECB;
		
		ICryptoTransform ict = tdes.CreateEncryptor();
		
		// TransformFinalBlock encrypts the whole input in one call, padded by the provider's
		// default padding.
		byte[] output = ict.TransformFinalBlock(encriptedKey, 0, encriptedKey.Length);

		string encriptedString = System.Convert.ToBase64String(output);

		PlayerPrefs.SetString(hash, encriptedString);
	}
	#endregion
	
	#region -> 데이터 저장 : PlayerPrefs :: String ( 미확정 )
	/// <summary>
	/// Stores and reads the value as plain text under the given key, with no hashing or encryption.
	/// </summary>
	private void SavePre(string key, string value)
	{
		PlayerPrefs.SetString(key, value);
	}
	
	private string LoadDataPre(string key)
	{
		return PlayerPrefs.GetString(key);
	}
	#endregion
	public void OnDestroy()
	{
		UnityEngine.Debug.Log("CsLoadingMusicData -> OnDestroy");
	}

	#region -> 파일 생성 및 리스트
	/// <summary>
	/// Path and FileName are joined by plain concatenation, so Path must end with a separator. The
	/// directory is created if missing, and an existing file is overwritten.
	/// </summary>
	private void SaveFile(string Path, string FileName, byte[] Bytes)
	{
        string FullPathName = string.Format("{0}{1}", Path, FileName);

        if(isPc)
			Debug.Log(string.Format("{0}{1}", "SaveFile -> Path     : ", Path));
        if (isPc)
			Debug.Log(string.Format("{0}{1}", "SaveFile -> FileName : ", FileName));

        if (Directory.Exists(Path) == false)
        {
            Directory.CreateDirectory(Path);
        }

        File.WriteAllBytes(FullPathName, Bytes);
	}
	
	/// <summary>
	/// Walks every file under persistentDataPath recursively, collects the sizes and logs the
	/// elapsed time and file count. On PC it then logs every file; elsewhere only the first ten.
	/// </summary>
	private	void GetFiles()
	{
        // milisecond  측정
        Stopwatch stopWatch = new Stopwatch();
        stopWatch.Start();

        string PersisPath = string.Format("{0}", Application.persistentDataPath);
        string[] AllFiles = Directory.GetFiles(PersisPath, "*", SearchOption.AllDirectories);

        long[] _Long = new long[AllFiles.Length];
        for (int i = 0; i < AllFiles.Length; i++)
        {
            FileInfo fi = new FileInfo(AllFiles[i]);

            _Long[i] = fi.Length;
        }

        // Stop timer here.
        stopWatch.Stop();
        Debug.Log("Get All File Size : " + stopWatch.ElapsedMilliseconds.ToString() + "ms , " + AllFiles.Length);

        if (isPc)
        {
            for (int i = 0; i < AllFiles.Length; i++)
            {
                Debug.Log("GET FILE [" + i + "] : (" + _Long[i] + ") " + AllFiles[i]);
            }
        }
        else
        {
            for (int i = 0; i < AllFiles.Length && i < 10; i++)
            {
                Debug.Log("GET FILE [" + i + "] : (" + _Long[i] + ") " + AllFiles[i]);
            }
        }
    }

	/// <summary>
	/// Lists the files in the musicdata folder without deleting any. Directory.GetFiles throws if
	/// that folder does not exist.
	/// </summary>
	private void RemoveAll()
	{
        string TargetPath = string.Format("{0}/musicdata/", Application.persistentDataPath);
        string[] SongData = Directory.GetFiles(TargetPath);

        for (int i = 0; i < SongData.Length; i++)
        {
            Debug.Log("=== [" + i + "] : " + SongData[i]);
        }
    }
	#endregion

	#region -> 곡 처리 

	/// <summary>
	/// Debug loading sequence. It runs movie setup, then tries the built-in pattern, gets the MR
	/// file locally or from the CDN and loads it as a clip. If the built-in pattern failed, it
	/// fetches the pattern file. MusicDataLoadingCompleted is reached even when downloads fail;
	/// mrReady and ptParsingReady show what succeeded.
	/// </summary>
	IEnumerator MusicDataLoadingForDebug()
	{
		// noteSpeed is truncated before the multiply, so 4.7 gives 40.
		noteDisplayTime = (int)noteSpeed * 10;
		
		bool LoadingExist_MR = false;
		bool LoadingExist_PT = false;
		
		yield return StartCoroutine(MovieSettingForDebug());
		
		string PersisPath = Application.persistentDataPath;
		// Example: musicNumber 12 with difficulty 2 gives the folder "12/", the track "12.mp3" and
		// the pattern "12_2.xml".
		string MusicPath = string.Format("{0}/", Convert.ToString(PLAYER_DATA.musicNumber));
		string MrName = string.Format("{0}.mp3", PLAYER_DATA.musicNumber);
		string PtFileName = string.Format("{0}_{1}.xml", PLAYER_DATA.musicNumber, Convert.ToString((int)PLAYER_DATA.difficulty));
		string targetPath = string.Format("{0}/musicdata/", PersisPath);

		if(isPc)
			Debug.LogWarning(string.Format("MRLoading() START -> persistentDataPath : {0}", PersisPath));
		
		targetPath = string.Format("{0}{1}", PersisPath, "/musicdata/");
		
		WWW www;

		// local URI
        if (File.Exists(targetPath + MrName))
		{
			// local exist
			LoadingExist_MR = true;
            Debug.LogWarning("로컬에 있는 MR 파일 사이즈 : " + File.ReadAllBytes(targetPath + MrName).Length);
        }

		// The flag is set back to false on the next line, so a local pattern file is never reused.
		// Whenever the built-in pattern fails, the pattern is fetched from the server again.
		if(File.Exists(targetPath + PtFileName))
		{
			LoadingExist_PT = true;
		}

		// 임시 
		LoadingExist_PT = false;

        if (isPc)
        {
            Debug.Log(string.Format("-> CDN 경로 ->  {0}{1}", SERVER_URL_music, MusicPath));
            Debug.Log(string.Format("-> 내부경로 -> 엠알파일 : {0} ({1}{2})", LoadingExist_MR, targetPath, MrName));
            Debug.Log(string.Format("-> 내부경로 -> 패턴파일 : {0} ({1}{2})", LoadingExist_PT, targetPath, PtFileName));
        }

		// 초기값
		bool PatternFileLoaded = false;
		
        // 내장 xml 패턴을 Load 한다
        try
        {
            // Resources.Load returns null when the asset is missing. ToString on that null throws,
            // the catch below handles it, and PatternFileLoaded stays false.
            string str = ((TextAsset)Resources.Load("Player/BuiltInMusic/" + PLAYER_DATA.musicNumber + "_" + PLAYER_DATA.difficulty)).ToString();
            if (string.IsNullOrEmpty(str))
            {
                Debug.LogWarning("BuildIn Pattern is NULL");
            }
            else
            {
				// The flag is set before parsing. A parse exception therefore still skips the
				// download path, leaving ptParsingReady false.
				PatternFileLoaded = true;
				if(decryptMode)
					ParserXml(AES_decrypt(str));
				else
					ParserXml(str);
				ptParsingReady = true;
				Debug.LogWarning("Use BuildIn Pattern by LorviMex.");
            }
        }
        catch (Exception exception)
        {
            Debug.LogWarning("not found BuildIn Pattern (or Parser Error) by LorviMex. " + exception);
        }

		// Downloads the track only when no local file exists and no clip is ready, updating the
		// progress text each frame. On success it saves to musicdata, so later runs take the local
		// path.
		if(!LoadingExist_MR && !mrReady)
		{
			// MR
			www = new WWW(SERVER_URL_music + MusicPath + MrName);
			while(!www.isDone)
			{
                yield return null;
				LoadingDownloadPercent.text = string.Format("Music Downloading {0}%", (int)(www.progress * 100));
			}
			if(string.IsNullOrEmpty(www.error))
			{
				// SAVE IT
				SaveFile(targetPath, MrName, www.bytes);
				
				LoadingExist_MR = true;
			}
			else
				Debug.Log("[MR FILE DOWNLOAD] ERROR: " + www.error);
		}
		else
			yield return null;

		// Loads the saved file through a fileSlash-prefixed URL. mrReady is set only if the clip
		// reaches Loaded; audio.clip is assigned even when the clip is null.
		if(LoadingExist_MR && !mrReady)
		{
			// CACHE
			AudioClip ac = null;
			string url =  string.Format("{0}{1}{2}", fileSlash, targetPath, MrName);
			www = new WWW(url);
			
			while(www.progress != 1.0f && !www.isDone)
			{
                yield return null;
			}
			yield return null;
			try
			{
				ac = www.GetAudioClip(false,false,AudioType.MPEG);
			}
			catch (Exception exception)
			{
				Debug.Log("[MR FILE SETTING] ERROR: " + exception);
			}
			
			int loopCount = 0;
			// A null clip skips this wait. Otherwise it yields until the load state settles on
			// Loaded or Failed.
			while(ac != null && ac.loadState != AudioDataLoadState.Loaded && ac.loadState != AudioDataLoadState.Failed)
			{
				yield return null;
				loopCount++;
			}
			if(ac != null && ac.loadState == AudioDataLoadState.Loaded)
				mrReady = true;
			
			Debug.Log(string.Format("LoadingExist_MR -> ac.isReadyToPlay : {0}", ac != null ? ac.loadState.ToString() : "null"));
			try 
			{
				audio.clip = ac;
			}
			catch(Exception ex)
			{
				Debug.Log("ERROR :: audio.clip = ac :: e -> " + ex);
			}
			
			
		}
		

		// 패턴 파일 로딩 처리
		if(!PatternFileLoaded)
		{
			// Downloads and saves the pattern file. A failed download leaves LoadingExist_PT
			// false, so no parse is attempted.
			if(!LoadingExist_PT)
			{
				Debug.Log("패턴 파일이 내부 경로에 없음");
				LoadingDownloadPercent.text = "패턴 파일이 내부 경로에 없음 -> " + SERVER_URL_music + MusicPath + PtFileName;
				www = new WWW(SERVER_URL_music + MusicPath + PtFileName);
				while(!www.isDone)
				{
                    yield return null;
				}
				if(string.IsNullOrEmpty(www.error))
				{
            // SAVE IT
					SaveFile(targetPath, PtFileName, www.bytes);
	                Debug.LogWarning("로컬에 있는 패턴 파일 사이즈 : " + File.ReadAllBytes(targetPath + PtFileName).Length);
	                LoadingExist_PT = true;
				}
				else
					Debug.Log("[PT FILE DOWNLOAD] ERROR: " + www.error);
			}
			else
			{
				Debug.Log("패턴 파일이 내부 경로에 있음");
				LoadingDownloadPercent.text = "패턴 파일이 내부 경로에 있음";
				yield return null;
			}
		
			if(LoadingExist_PT)
			{
				LoadingDownloadPercent.text = "Pattern Exist";
				
				// CACHE
				www = new WWW(string.Format("{0}{1}{2}", fileSlash, targetPath, PtFileName));
				int loopCount = 0;
				// The wait ends only when progress reaches 1.
				while(www.progress != 1.0f)
				{
                    yield return null;
					loopCount++;
				}

				LoadingDownloadPercent.text = "Decryption & Parsing";
				// A decrypt or parse error is only logged, leaving ptParsingReady false.
				try
				{
					if(decryptMode)
						ParserXml(AES_decrypt(www.text));
					else
						ParserXml(www.text);
					ptParsingReady = true;
				}
				catch (Exception exception)
				{
					Debug.Log("[PATERN FILE SETTING] ERROR: " + exception);
				}
			}
		
		}
		
		Debug.Log(":: LOADING ALL COMPLETED ::");
		
		// MUSIC LOADING IS COMPLETED 
		MusicDataLoadingCompleted();
	}
	#endregion

	#region -> 오토 버튼

	/// <summary>
	/// The Q debug key also calls this, so the double-click guard applies to it as well.
	/// </summary>
	public void AutoSwitch()
	{
        if (SGT.Global.bPreventDoubleClick) return;
        SGT.Global.PreventDoubleClick();

        autoPlay =! autoPlay;
	}

	#endregion

	/// <summary>
	/// On pause it pauses the game unless already paused; on resume it pauses the movie player.
	/// Both branches set AudioPauseRequest, and every call clears isMultiMode and forwards the flag
	/// to MPC.
	/// </summary>
	void OnApplicationPause(bool pause)
    {
        {
            Debug.Log(string.Format("LorviMex -> OnApplicationPause : {0}", pause));
        }
		
		PLAYER_DATA.isMultiMode = false;
		
        if (pause)
        {
			if(!nowPause)
				GamePauseButton();
            AudioPauseRequest = true;
        }
        else
        {
            if(MPC != null)
				MPC.Pause();
            AudioPauseRequest = true;
        }
		
		if(MPC != null)
			MPC.DoOnApplicationPause(pause);
		
        
    }

    /// <summary>
    /// Runs only when isPc is set and the app is in the Windows or macOS editor. Z to M simulate
    /// taps on seven lanes at height 0.13, and other keys drive fever, autoplay, pause and seeking.
    /// </summary>
    private void KeyboardInput4Debug()
	{
		if(!isPc)
			return;
		
		if(Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
		{
			// Each call moves to the next of seven lane positions and wraps after the seventh.
			// Over seven calls NowTouching[1] goes 0.17, 0.27, 0.385, 0.50, 0.61, 0.73, 0.83.
			switch(ForWindowEditorPlay)
			{
				case 0 :
					NowTouching[1] = 0.17f;
					break;
				case 1 :
					NowTouching[1] = 0.27f;
					break;
				case 2 :
					NowTouching[1] = 0.385f;
					break;
				case 3 :
					NowTouching[1] = 0.50f;
					break;
				case 4 :
					NowTouching[1] = 0.61f;
					break;
				case 5 :
					NowTouching[1] = 0.73f;
					break;
				case 6 :
					NowTouching[1] = 0.83f;
					break;
			}
			ForWindowEditorPlay++;
			if(ForWindowEditorPlay >= 7)
				ForWindowEditorPlay = 0;
			
			if(!autoPlay)	
			{
				if(Input.GetKeyDown(KeyCode.Z))
				{
					TouchInput(0.17f, 0.13f);
					NowTouching[0] = 0.17f;
				}
				if(Input.GetKeyDown(KeyCode.X))
				{
					TouchInput(0.27f, 0.13f);
					NowTouching[0] = 0.27f;
				}
				if(Input.GetKeyDown(KeyCode.C))
				{
					TouchInput(0.385f, 0.13f);
					NowTouching[0] = 0.385f;
				}
				if(Input.GetKeyDown(KeyCode.V))
				{
					TouchInput(0.50f, 0.13f);
					NowTouching[0] = 0.50f;
				}
				if(Input.GetKeyDown(KeyCode.B))
				{
					// The tap is sent at 0.615 but recorded as 0.61.
					TouchInput(0.615f, 0.13f);
					NowTouching[0] = 0.61f;
				}
				if(Input.GetKeyDown(KeyCode.N))
				{
					TouchInput(0.73f, 0.13f);
					NowTouching[0] = 0.73f;
				}
				if(Input.GetKeyDown(KeyCode.M))
				{
					TouchInput(0.83f, 0.13f);
					NowTouching[0] = 0.83f;
				}
			}
			
			// During fever type selection, A and S also set the fever mode. The side taps below
			// fire on the same press.
			if(feverTypeSelectTime)
			{
				if(Input.GetKeyDown(KeyCode.A))
				{
					isManualFever = false;
					feverTypeSelectAni = true;
				}
				if(Input.GetKeyDown(KeyCode.S))
				{
					isManualFever = true;
					feverTypeSelectAni = true;
				}
			}
			
			if(Input.GetKeyDown(KeyCode.A))
				TouchInput(0.1f, 0.4f);
			
			if(Input.GetKeyDown(KeyCode.S))
				TouchInput(0.9f, 0.4f);
			
			if(Input.GetKeyDown(KeyCode.F))
				FeverStart();
			
			if(Input.GetKeyDown(KeyCode.E))
			{
				pushLineY[1] = 1.11f;
				pushLineX[1] = 0.50f;
			}
			
			float GapTime = 0;
			if(Input.GetKeyDown(KeyCode.W))
			{
				autoPlay = false;
			}
			
			// GapTime is subtracted, so -1 moves gameTime and audio.time forward by one second.
			// When audio.time is under one second the gap becomes 0 and nothing moves.
			if(Input.GetKeyDown(KeyCode.UpArrow))
			{
				GapTime = -1.0f;
				if(audio.time + GapTime < 0.0f)
					GapTime = 0.0f;
					
				gameTime -= GapTime;
				audio.time = audio.time - GapTime;
			}
			// Advances one second, capped at 0.01 before the clip's end. If the remaining gap is
			// 0.1 or less, the whole method returns and the later keys are skipped this frame.
			// Example: a 120 s clip at 119.5 moves 0.49 s; at 119.95 it returns.
			if(Input.GetKeyDown(KeyCode.DownArrow))
			{	
				GapTime = 1.0f;
				
				if(audio.clip.length < audio.time + GapTime)
					GapTime = audio.clip.length - audio.time - 0.01f;
				
				if(GapTime <= 0.1f)
					return;
				
					gameTime += GapTime;
					audio.time = audio.time + GapTime;
			}
			
			if(Input.GetKeyDown(KeyCode.LeftArrow))
			{
				// Realigns the audio to the game clock, minus the MR start offset and a small
				// fixed amount.
				audio.time = gameTime - mrStartTimming - 0.0166f;
			}
			// Same clamping as the one-second jump, but ten seconds.
			if(Input.GetKeyDown(KeyCode.RightArrow))
			{
				GapTime = 10.0f;
				
				if(audio.clip.length < audio.time + GapTime)
					GapTime = audio.clip.length - audio.time - 0.01f;
				
				if(GapTime <= 0.1f)
					return;
				
					gameTime += GapTime;
					audio.time = audio.time + GapTime;
			}
			
			if(Input.GetKeyDown(KeyCode.Q))
				AutoSwitch();
			
			if(Input.GetKeyDown(KeyCode.P))
				GamePauseButton();
		}	
	}

	/// <summary>
	/// Resets every per-play field to start the song again. The clock goes back to -3.30 s, and
	/// scores, combos, gauges and note tracking are cleared. Note objects move to y 100, the audio
	/// is stopped at volume 0 and the movie rewound. It ends by recording the track play and
	/// logging a start.
	/// </summary>
	void ReStart()
	{
		if(NGUI_ROOT != null)	
			NGUI_ROOT.SetActive(false);
		if(DEFAULT_UI_CANVAS != null)
			DEFAULT_UI_CANVAS.SetActive(true);
		
		if(m_JudgementGuide_Text[3] != null)
			m_JudgementGuide_Text[3].text = string.Empty;	
		
		m_EndTextObj.SetActive(false);
	
		gameTime = -3.30f;
		gameTimeMs = -4000;
		gameUpdateFrame = 0;
		
		score = 0;
		scoreX2 = 0;
		maxCombo = 0;
		ScoreView.SetMaxCombo(-1);
		
		InitAesScore();
		
		mainBgmPlayed = false;
		nowPause = false;
		
		#region -> Music API
		mrReady = true;
		ptParsingReady = false;
		#endregion
		gameClearedCall = false;
		
		#region -> grooveGauge
		grooveGauge = 100.0f;
		grooveGaugePast = 0.0f;
		#endregion
		
		#region -> feverGauge
		feverGauge = 0.0f;
		nowFever = 0;
		pastFever = 0;
		feverTime = 10.0f;
		#endregion
		
		gameOver = false;
		pastCombo = 0;
		enemyScoreNow = 0d;
		// FeverEnd is called after the fever fields are zeroed.
		FeverEnd();
		
		for(int i =0; i < lineStarProcess.Length; i++)
			lineStarProcess[i] = 0;
		
		for(int i =0; i < lineStarProcessLong.Length; i++)
			lineStarProcessLong[i] = 0;
		
		for(int i =0; i < longStemProcess.Length; i++)
			longStemProcess[i] = 0;
		
		for(int i =0; i < lineStarProcessSpecial.Length; i++)
			lineStarProcessSpecial[i] = 0;
		
        for(int i =0; i < noteStateFinal.Length; i++)
		{
			for(int k =0; k < noteStateFinal[i].Length; k++)
            	noteStateFinal[i][k] = 0;
		}
		
		for(int i =0; i < specialNoteStateFinal.Length; i++)
		{
			for(int k =0; k < specialNoteStateFinal[i].Length; k++)
            	specialNoteStateFinal[i][k] = 0;
		}
		
		for(int i =0; i < longNotePassSign.Length; i++)
		{
			for(int k =0; k < longNotePassSign[i].Length; k++)
				longNotePassSign[i][k] = 0;
		}
		
		for(int i =0; i < longNoteTran.Length; i++)
		{
			for(int k =0; k < longNoteTran[i].Length; k++)
			{
				// Null slots are skipped. Each filled slot takes its scale and angle from
				// longNoteState, so that entry must exist too.
				if(longNoteTran[i][k] != null)
				{
					longNoteTran[i][k].SetActive(true);
					longNoteTran[i][k].transform.localPosition = new Vector3(0, 100, 0);
					longNoteTran[i][k].transform.localScale = longNoteState[i][k].localScale;
					longNoteTran[i][k].transform.localEulerAngles = new Vector3(0,0,longNoteState[i][k].degree);
				}
			}
		}

		for(int i =0; i < SpecialNoteTran.Length; i++)
		{
			for(int k =0; k < SpecialNoteTran[i].Length; k++)
			{
				if(SpecialNoteTran[i][k] != null)
				{
					SpecialNoteTran[i][k].SetActive(true);
					SpecialNoteTran[i][k].transform.localPosition = new Vector3(0, 100, 0);
				}
			}
		}
		
		for(int i =0; i < longNoteState.Length; i++)
		{
			for(int k =0; k < longNoteState[i].Length; k++)
			{
				// Entries with state -1 keep it; every other state goes back to 0.
				if(longNoteState[i][k] != null && longNoteState[i][k].state != -1)
					longNoteState[i][k].state = 0;
			}
		}
		
		for(int i =0; i < whiteNoteTran.Length; i++)
		{
			for(int k =0; k < whiteNoteTran[i].Length; k++)
			{
				if(whiteNoteTran[i][k] != null)
				{
					whiteNoteTran[i][k].SetActive(true);
					whiteNoteTran[i][k].transform.localPosition = new Vector3(0, 100, 0);
				}
			}
		}
		
		
		for(int i = 0; i < judgeAccumulate.Length; i++)
		{
			judgeAccumulate [i] = 0;
		}
		
		nowCombo = 0;
		maxCombo = 0;
		nowComboFrame = 0;
		ScoreChange ();
		// Clears ten combo digit slots in each of five rows, so both arrays need at least 5 by 10
		// entries.
		for(int i = 0 ; i < 10; i++)
		{
			nativeComboObj[0,i].localPosition = vec_up;
			nativeComboAct[0,i] = false;
			nativeComboObj[1,i].localPosition = vec_up;
			nativeComboAct[1,i] = false;
			nativeComboObj[2,i].localPosition = vec_up;
			nativeComboAct[2,i] = false;
			nativeComboObj[3,i].localPosition = vec_up;
			nativeComboAct[3,i] = false;
			nativeComboObj[4,i].localPosition = vec_up;
			nativeComboAct[4,i] = false;
		}
		
		audio.volume = 0;
		audio.time = 0;
		
		audio.Stop();
		
		if(SGT.Global.UseBGA && MPC != null)
		{
			MPC.SeekTo(0);
			MPC.Pause();
			useMoviePlayed = false;
		}
		
		juGuide_Accumulate = 0;   // 누적 더한횟수
		juGuide_AccumulateCnt = 0;
		juGuide_FastCount = 0;  // 빨라서 miss 가 된 횟수
		juGuide_SlowCount = 0;  // 느려서 miss 가 된 횟수
		
		nowJudgementFrame = 100;
		judgementObject.SetActive(false);
		judgementObjectActive = false;

		// The ghost score is reset only when a challenge mission is in use.
		if(useChallengeMission)
			SetGhostScoreReset();

        UpdateScore_TrackPlay();

        Log_PlayStart();
    }

	/// <summary>
	/// Each call lowers every push line by 0.1 until it passes -3. Afterimage counters are stored
	/// in thousandths of a unit and step by 750, with -3000 marking an idle slot. Example: from 0,
	/// the 17th step reaches 12750, which exceeds 12000 and resets to -3000, placing the object at
	/// y -3.
	/// </summary>
	void LineVisualEffect()
	{
		for(int i =0; i < 4; i++)
		{
			if(pushLineY[i] > -3.0f)
			{
				pushLineY[i] -= 0.1f;
				
				// The transform is written only when the position changed since the last write.
				if(PushLineObjectPastY[i] != pushLineY[i] || PushLineObjectPastX[i] != pushLineX[i])
				{
					PushLineObject[i].transform.localPosition = new Vector3(pushLineX[i],pushLineY[i],0);
					PushLineObjectPastY[i] = pushLineY[i];
					PushLineObjectPastX[i] = pushLineX[i];
				}
			}
		}
		
		
		for(int i = 0; i < 7; i++)
		{
			for(int j = 0; j < 5; j++)
			{
				if(jansangValue[i,j] == -3000)
					continue;
				
				jansangValue[i,j] += 750;
				
				if(jansangValue[i,j] > 12000)
					jansangValue[i,j] = -3000;
				
				float yPos = (float)jansangValue[i,j] / 1000.0f;
				if(jansangPastY[i,j] != yPos)
				{
					jansang[i,j].localPosition = new Vector3(0,yPos,0);
					jansangPastY[i,j] = yPos;
				}
			}
		}
	}
}
