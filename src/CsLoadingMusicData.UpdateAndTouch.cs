/*
 * Per-frame gameplay for a lane-based rhythm screen. Update advances the song clock and redraws
 * the gauges. It runs fever timing and the multiplayer sync handshake, and starts the music. It
 * then walks three note groups: seven tap lanes, two special side lanes, and seven long-note lanes
 * stored at indices 7–13 of the shared note arrays. For each it positions, auto-judges or misses
 * notes. TouchInput turns a normalized touch into a fever choice, a pause, a special push or a
 * judgement of the nearest due note. Both share per-lane cursors that only move forward and note
 * state codes: 0 pending, 1 hit, 2 armed by touch, 9 missed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;


public partial class CsLoadingMusicData : MonoBehaviour {



	/// <summary>
	/// Versus intro coroutine: the left panel starts off-screen at x -2500 with the notice shown.
	/// After 2.65 s the left panel snaps to 0 and the right panel to x 1416. After one more second
	/// the notice object is destroyed.
	/// </summary>
	IEnumerator VsAni(){

		m_VsLeftRectTran.localPosition = new Vector3 (-2500f, 0, 0);
		m_VsMissionNotice.SetActive (true);

		// Names, flags and faces are filled only when challenge mission use is on, the global
		// manager exists and a mission is set.
		if (useChallengeMission && TsMonoSingleton<TsGlobalManagerSGT>.Exists && SGT.Global.ChallengeMission != null) {
			// An empty enemy nickname falls back to a system string, written to both enemy labels
			// so they always match.
			if (!string.IsNullOrEmpty (SGT.Global.ChallengeMission.strNickname)) {
				m_VsEnemyNameLabel.text = SGT.Global.ChallengeMission.strNickname;
				m_VsRightTextName.text = SGT.Global.ChallengeMission.strNickname;
			} else {
				m_VsEnemyNameLabel.text = TsUtil.GetSystemString (eSystemStringType.ZenvaLor_13000206);
				m_VsRightTextName.text = TsUtil.GetSystemString (eSystemStringType.ZenvaLor_13000206);
			}

			// The player's own name uses the same fallback, and also covers a missing user info
			// object.
			if (null != SGT.Global.MyUserInfoData && !string.IsNullOrEmpty (SGT.Global.MyUserInfoData.strUserNickname)) {
				m_VsPlayerNameLabel.text = SGT.Global.MyUserInfoData.strUserNickname;
				m_VsLeftTextName.text = SGT.Global.MyUserInfoData.strUserNickname;
			} else {
				m_VsPlayerNameLabel.text = TsUtil.GetSystemString (eSystemStringType.ZenvaLor_13000206);
				m_VsLeftTextName.text = TsUtil.GetSystemString (eSystemStringType.ZenvaLor_13000206);
			}

			LoadAsyncCountryFlagEnemy ();
			LoadAsyncCountryFlagPlayer ();

			LoadAsyncFaceEnemy ();
			LoadAsyncFacePlayer ();
		} else {
			// Without mission data, VsImageReady is set to 4, the same number as the four
			// asynchronous loads the other branch starts.
			VsImageReady = 4;
		}

		yield return new WaitForSeconds (2.65f);

		m_VsMissionNotice.SetActive (false);
		m_VsLeftRectTran.localPosition = Vector3.zero;
		m_VsRightRectTran.localPosition = new Vector3 (1416f, 0, 0);

		yield return new WaitForSeconds (1.0f);

		Destroy (m_VsMissionNotice);
	}

	// Update is called once per frame
	void Update () {
		// These helpers run before the early returns below, so they keep working while paused or
		// while waiting for multiplayer sync.
		TouchUpdate ();
		UpdateToast ();
		EmptyTouchFxUpdate ();
		MissMarkUpdate ();

		// Counts every Update call, including paused and unsynchronized frames.
		gameUpdateFrame++;

		// One-shot request flag: it is cleared before use, so the user box is set up only once per
		// request.
		if (fadeInStart_userBoxSetReq) {
			fadeInStart_userBoxSetReq = false;

			if (PLAYER_DATA.isMultiMode) {
				SetUserBox ();
			}
		}
		//피버 오토 매뉴얼 선택
		if (PLAYER_DATA.isMultiMode && feverTypeSelectTime) {
			// TouchInput sets feverTypeSelectAni; clearing it here plays the selection animation
			// once per choice and highlights only the chosen side.
			if (feverTypeSelectAni) {
				feverTypeSelectAni = false;
				if (isManualFever) {
					m_FeverManual_Selected.SetActive (true);
					m_FeverAuto_Selected.SetActive (false);
					m_FeverManual_Ani.PlayInFixedTime ("Multi_FeverSelect", 0, 0);
				} else {
					m_FeverManual_Selected.SetActive (false);
					m_FeverAuto_Selected.SetActive (true);
					m_FeverAuto_Ani.PlayInFixedTime ("Multi_FeverSelect", 0, 0);
				}
			}
			// The selection gauge drains as the clock nears -700 ms: at gameTimeMs -5000,
			// (5000-700)/4300 = 1; at -700 it reaches 0, the moment the window is closed below.
			if (PLAYER_DATA.allUserStartReady) {
				//Start Fever gauge
				m_FeverManual_Gauge.fillAmount = (gameTimeMs * -1 - 700) / 4300f;
				m_FeverAuto_Gauge.fillAmount = (gameTimeMs * -1 - 700) / 4300f;

			}else{
				//Start Fever gauge
				m_FeverManual_Gauge.fillAmount = 1;
				// Until everyone is ready the gauge stays full, since the clock is also held still
				// by the early return further down.
				m_FeverAuto_Gauge.fillAmount = 1;
			}

		}


		//Process Gauge
		float processPercent = (float)gameTimeMs / (float)finalNoteTime;
		// Progress is gameTimeMs / finalNoteTime; for example, halfway gives 0.5, a bar x scale of
		// 28.05, and the point marker at x 0 (range -5.6 to 5.6).
		musicProgressiveTran.localScale = 
			new Vector3 (56.1f * processPercent, 0.15f, 1f);

		musicProgressiveTranPoint.localPosition = 
			new Vector3 (-5.6f + 11.2f * processPercent, -0.026f, 0f);



		// The start effect is shown once the clock is between -500 and 1000 ms and hidden after
		// 1500 ms; startFxObjOn keeps each SetActive to a single call.
		if (gameTimeMs > -500f && gameTimeMs < 1000f && !startFxObjOn) {
			startFxObjOn = true;
			startFxObj.SetActive (true);
		}else if (gameTimeMs > 1500f && startFxObjOn) {
			startFxObjOn = false;
			startFxObj.SetActive (false);
		}


		// At -700 ms the NGUI root is hidden once; in multiplayer this also ends fever-type
		// selection and closes its window.
		if (gameTimeMs > -700f && NGUI_ROOT_ON) {
			NGUI_ROOT_ON = false;
			NGUI_ROOT.SetActive (false);


			if (PLAYER_DATA.isMultiMode) {
				feverTypeSelectTime = false;
				m_FeverTypeSelectWindow.SetActive(false);			
			}
		}

		// One-shot at -500 ms: single player moves the groove gauge and shows the pause button;
		// multiplayer only marks it done.
		if (!gaugePositionSet && gameTimeMs > -500f) {
			if (!PLAYER_DATA.isMultiMode) {
				GrooveGaugeRect.localPosition = new Vector3 (0, 15f, 0);
				m_PauseButton.SetActive (true);
			}
			gaugePositionSet = true;
		}

		// Escape and Backspace pause only in single player.
		if (!PLAYER_DATA.isMultiMode) {
			if (Input.GetKeyDown (KeyCode.Escape) || Input.GetKeyDown (KeyCode.Backspace)) {
				GamePauseButton ();
			}
		}

		// With auto fever, FeverStart is invoked on every frame, including paused ones.
		if (!isManualFever) {
			FeverStart ();
		}

		// The button cooldown counts down in real frame time even during pause, because this runs
		// before the pause return.
		if (buttonCoolTime > 0f) {
			buttonCoolTime -= Time.deltaTime;
		}
		// An audio pause request is applied here, on the next Update after it is raised.
		if (AudioPauseRequest) {
			audio.Pause ();
			AudioPauseRequest = false;
		}

		SetStart ();
		KeyboardInput4Debug ();
		LineVisualEffect ();
		UpdateLineFlare ();

		// The background movie plays once, after useMovieTimming passes, only when BGA is enabled
		// and a player object exists.
		if (SGT.Global.UseBGA && !useMoviePlayed && gameTimeMs > useMovieTimming && MPC != null) {
			useMoviePlayed = true;
			MPC.Play ();

		}

		// Redraws when the gauge is below 100 or has changed after -500 ms; the marker x is 923 -
		// 433.6 × ratio, so full is 489.4 and empty is 923.
		if (grooveGauge < 100f || (grooveGaugePast != grooveGauge && gameTimeMs > -500f)) {
			float grooveGaugeControl = grooveGauge / 100f;
			GrooveGaugeSpri.fillAmount = grooveGaugeControl;
			grooveGaugePast = grooveGauge;

			GrooveGaugeRect_Point.localPosition = new Vector3 (923f - 433.6f * grooveGaugeControl, 461f, 0f);
		}


		// The end text appears once, 500 ms after the last note and no earlier than 5 s; title and
		// composer are filled only in single player.
		if (!finalNoteFx && gameTimeMs > finalNoteTime + 500 && gameTimeMs > 5000) {
			finalNoteFx = true;
			m_EndTextObj.SetActive (true);
			TsMusicItemData musicItemData = SGT.Global.MusicItemData;
			if (!PLAYER_DATA.isMultiMode && (musicItemData != null)) {
				m_EndTextTitle.text = musicItemData.m_strTitle;
				m_EndTextComposer.text = musicItemData.m_strMusician;
			}

		}


		// Recovery adds 0.55 per frame and clamps at 100, so a refill from 0 takes about 182
		// frames.
		if (GrooveGaugeRecovery) {
			grooveGauge += 0.55f;
			if (grooveGauge >= 100f) {
				GrooveGaugeRecovery = false;
				grooveGauge = 100f;
			}
		}


		// pastFever holds last frame's fever value before FeverEnd can change it this frame.
		pastFever = nowFever;
		// The bar width is feverGauge × 0.04 (25 gives scale 1); it is rewritten only when the
		// value changes.
		if (feverGauge != pastFeverGauge) {
			FeverGauge [0].transform.localScale = new Vector3 (feverGauge * 0.04f, 1f, 1f);
			pastFeverGauge = feverGauge;
		}
			
		// The fever timer pauses during game over or pause, but the end check still runs, so a
		// timer already at zero ends fever.
		if (nowFever > 0) {
			if (!gameOver && !nowPause) {

				feverTime -= Time.deltaTime;
			}
			if (feverTime <= 0f) {
				FeverEnd ();
			}
		}

		// Multiplayer handshake on allUserReadyFlag: 1→2 shows the synced text, 2→3 clears it and
		// starts score upload, and 3→4 happens at song end. Returning here freezes the clock until
		// all users are ready.
		if (PLAYER_DATA.isMultiMode && !PLAYER_DATA.allUserStartReady) {
			if (allUserReadyFlag == 1) {
				m_CenterText.text = "Online Synchronized";
				allUserReadyFlag = 2;
				Debug.Log ("update 1 PLAYER_DATA.allUserStartReady : " + PLAYER_DATA.allUserStartReady + " allUserReadyFlag : " + allUserReadyFlag);
			}
			return;
		} else if (PLAYER_DATA.isMultiMode && PLAYER_DATA.allUserStartReady && allUserReadyFlag == 2) {
			m_CenterText.text = string.Empty;
			allUserReadyFlag = 3;
			StartCoroutine (ServerScoreUpdate ());
		}



		// Pause stops the clock and all note processing below.
		if (nowPause)
			return;

		JudgementGuideUpdate();

		// The millisecond clock truncates toward zero, so -0.0005 s and 0.0009 s both give 0.
		gameTime += Time.deltaTime;
		gameTimeMs = (int)(gameTime * 1000f);

		// Multiplayer fever trigger: movementY at or above 90 fires fever and resets. Values above
		// 1 decay 30% per frame (50 → 35 → 24.5), and negatives clamp to 0.
		if (PLAYER_DATA.isMultiMode) {
			//Fever Trigger
			if (useFeverCoolTime > 0) {
				useFeverCoolTime--;
			}
			if (movementY >= 90f) {
				movementY = 0f;
				FeverStart ();
			} else if (movementY < 0f) {
				movementY = 0f;
			}

			if (movementY > 1f) {
				movementY = movementY * 0.7f;
			}

		}


		// Game over fires once, when the groove gauge drops to 0.1 or less.
		if (grooveGauge <= 0.1f && !gameOver) {
			SetGameOver ();
		}


		// Single-player clear uses the same timing as the end text; gameClearedCall makes it start
		// once.
		if ((!PLAYER_DATA.isMultiMode && (gameTimeMs > 5000 && gameTimeMs > finalNoteTime + 500 && !gameClearedCall))) {
			gameClearedCall = true;
			StartCoroutine (GoToResult ());
		}

		// Multiplayer end runs only in handshake state 3. It sends four judgement counts and the
		// max combo, and moving to state 4 keeps it from repeating.
		if (PLAYER_DATA.isMultiMode && (gameTimeMs > 5000 && gameTimeMs > finalNoteTime + 500 && !gameClearedCall && !PLAYER_DATA.allUserEndReady && allUserReadyFlag == 3)) {
			m_CenterText.text = "ONLINE SYNC ...";
			allUserReadyFlag = 4;

			TsMonoSingleton<CoreAsync>.Instance.Enter (string.Format ("ingameend,{0},{1},{2},{3},{4},NormalEnd", judgeAccumulate [0], judgeAccumulate [1], judgeAccumulate [2], judgeAccumulate [3], maxCombo));

			SetGradeAndGetGp ();
			UpdateScore_GameClear_MultiPlay ();
		}

		ComboDisplayFunc ();


		// Once past -2.5 s, the clip is started, paused and muted ahead of the real start; the
		// left combo panel is also reset here.
		if (gameTime > (-2.5f) && !mainBgmReady) {
			mainBgmReady = true;
			audio.Play ();
			audio.Pause ();
			audio.volume = 0f;

			if (isComboLeft) {
				m_LEFTSTATE.SetActive (true);
				m_LEFTSTATE_FEVER.SetActive (true);
				m_LEFTSTATE_combo.text = "0";
				m_LEFTSTATE_judgement.text = string.Empty;
				m_LEFTSTATE_fever.text = "1";
			}
		}

		// The music starts once the clock passes mrStartTimming minus one 60 Hz frame minus
		// mobileSync in seconds; for example, with 0 and 50 it starts at -0.0666 s.
		if (!mainBgmPlayed && gameTime > (mrStartTimming - 0.0166f - (mobileSync / 1000f))) {
			mainBgmPlayed = true;
			audio.volume = 1f * SGT.Global.Sound_GameMusic;
			audio.Play ();
		}

		// Fade-in: nowVolume rises one step per frame, so full volume arrives after about 100
		// frames and overrides the full volume set at start.
		if (nowVolume < 100) {
			nowVolume += 1;
			audio.volume = (nowVolume * 0.01f) * SGT.Global.Sound_GameMusic;
		}

		// Tap lanes: each frame scans at most 15 notes from the lane cursor; UpJudgementAlr is
		// reset per lane first.
		for (int i = 0; i < 7; i++) {
			UpJudgementAlr [i] = false;
			for (int j = lineStarProcess [i]; j < lineStarTotalNote [i] && j < lineStarProcess [i] + 15; j++) {
				int noteTimeRest = noteTime [i] [j] - gameTimeMs;

				// A pending color-2 note within ±140 ms is armed (state 2) if any of the three
				// touch slots lies within 1.2 × LRMargine of the lane; a slot value of 0 means no
				// touch.
				if (noteColor [i] [j] == 2 && noteStateFinal [i] [j] == 0) {
					if ((140 > noteTimeRest && -140 < noteTimeRest)) {
						if (!multiGameOver) {
							for (int ki = 0; ki < 3; ki++) {
								if (NowTouching [ki] != 0) {
									float touchXMin = NowTouching [ki];

									if (LineStarTouchX [i] - LRMargine * 1.2f < touchXMin
									    && touchXMin < LineStarTouchX [i] + LRMargine * 1.2f) {
										noteStateFinal [i] [j] = 2;
									}
								}
							}
						}
					}
				}

				// Autoplay hits any note whose time has arrived with a zero-error judgement;
				// color-2 notes get a half-strength flare.
				if (autoPlay && noteTimeRest <= 0) {
					lineStarProcess [i]++;
					whiteNoteTran [i] [j].SetActive (false);
					noteStateFinal [i] [j] = 1;
					if (noteColor [i] [j] == 2) {
						PlayFlare (i, 0.5f);
					} else {
						PlayFlare (i, 1.0f);
					}
					Judgement (0);
					JansangPlay (i);
				} else if (noteStateFinal [i] [j] == 2 && noteTimeRest <= 0) {
					lineStarProcess [i]++;
					whiteNoteTran [i] [j].SetActive (false);
					noteStateFinal [i] [j] = 1;
					PlayFlare (i, 0.5f);
					Judgement (0);
					JansangPlay (i);
				} else {
					// 160 ms late is a miss: state 9, a fail, and a miss mark at the lane.
					if (noteTimeRest <= -160) {
						lineStarProcess [i]++;
						whiteNoteTran [i] [j].SetActive (false);
						noteStateFinal [i] [j] = 9;
						NormalFail ();
						MissMarkOn (LineStarTouchX [i], 0);
					} else if (noteStateFinal [i] [j] == 1 || noteStateFinal [i] [j] == 9) {
						//Pass
					} else if (noteTimeRest < noteDisplayTime) {
						// For color-10 notes, the remaining time of the first visible one per lane
						// this frame is recorded.
						if (noteColor [i] [j] == 10) {
							if (UpJudgementAlr [i] == false) {
								UpJudgementAlrNum [i] = noteTimeRest;
							}
							UpJudgementAlr [i] = true;
						}

						float xPosition = 0;
						// Height is the time remaining over noteSpeed: 500 ms ahead at speed 100
						// sits 5 units up. It uses the float clock, not the truncated one, for
						// smooth motion.
						float yPosition = (noteTime [i] [j] - gameTime * 1000f) / noteSpeed;
						float zPosition = 0f;
						whiteNoteTran [i] [j].transform.localPosition = new Vector3 (xPosition, yPosition, zPosition);
					}
				}
			}
		}

		// These count the special notes drawn per side this frame, and so index the five circle
		// slots.
		int SpecialOffOn_LEFT = 0;
		int SpecialOffOn_RIGHT = 0;
		for (int i = 0; i < 2; i++) {
			// Special lanes are 0 (left) and 1 (right), each scanning 7 notes from its cursor; a
			// time of 0 marks an empty entry.
			for (int j = lineStarProcessSpecial [i]; j < specialNoteTotalCnt [i] && j < lineStarProcessSpecial [i] + 7; j++) {
				if (noteTimeSpecial [i] [j] == 0) {
					//Pass
				} else {
					int noteTimeRest = noteTimeSpecial [i] [j] - gameTimeMs;

					// The autoplay hit hides the object at the cursor index, not at j.
					if (autoPlay && noteTimeRest <= 0) {
						if (isCymbalsGuide) {
							SpecialNoteTran [i] [lineStarProcessSpecial [i]].SetActive (false);
						}
						lineStarProcessSpecial [i]++;
						specialNoteStateFinal [i] [j] = 1;
						SpecialNoteAni [i].Play (true, 1.0f);
						Judgement (0);
					} else if (noteTimeRest <= -160) {
						lineStarProcessSpecial [i]++;
						specialNoteStateFinal [i] [j] = 9;
						NormalFail ();
						if (i == 0) {
							MissMarkOn (0.09f, 120);
						} else if (i == 1) {
							MissMarkOn (0.91f, 120);
						}

					} else if (specialNoteStateFinal [i] [j] == 1 || specialNoteStateFinal [i] [j] == 9) {
						//Pass
					} else if (noteTimeRest < noteDisplayTime) {

						float xPosition = 0f;
						float yPosition = (noteTimeSpecial [i] [j] - gameTime * 1000f) / noteSpeed;
						float zPosition = 0f;
						// In the last 3 units the note slides toward the lane and camera. At y 0,
						// z is -0.5 and x is -0.12 (mirrored to +0.12 on the left); at y 1.5 they
						// are -0.25 and ∓0.06.
						if (yPosition < 3f) {
							zPosition = -0.5f + (yPosition / 3f) * 0.5f;
							xPosition = -0.12f + (yPosition / 3f) * 0.12f;
							if (i == 0) {
								xPosition *= -1f;
							}
						}

						if (isCymbalsGuide) {
							SpecialNoteTran [i] [j].transform.localPosition = new Vector3 (xPosition, yPosition, zPosition);
						}


						// Inside the final second, alpha is (1000 - rest)/1000. For example, rest
						// 250 gives 0.75 and a circle scale of 5 - 3 = 2, shrinking to 1 at hit
						// time.
						if (noteTimeRest < 1000 && noteTimeRest > 0) {
							int tempDint = noteTimeRest;
							float tempDfloat = (float)(1000 - tempDint) / 1000f;
							Color tempColor = Color.white;
							tempColor.a = tempDfloat;
							Color tempColorRD = Color.white;
							tempColorRD.a = tempDfloat;
							if (tempColorRD.a < 0.18f) {
								tempColorRD.a = 0.18f;
							}

							if (i == 0) {
								// Marks this slot as lit; only the nearest note (slot 0) sets the
								// two lane materials, whose alpha is floored at 0.18.
								specialNoteLeftOff [SpecialOffOn_LEFT] = false;
								if (SpecialOffOn_LEFT == 0) {
									SpecialNoteLeftRD [0].material.SetColor (string_Color, tempColorRD);
									SpecialNoteLeftRD [1].material.SetColor (string_Color, tempColorRD);
								}
								if (SpecialOffOn_LEFT < 5) {
									SpecialNoteLeftCircleObj [SpecialOffOn_LEFT].localScale 
										= new Vector3 (5f - 4f * tempDfloat, 5f - 4f * tempDfloat, 1f);

									SpecialNoteLeftCircle [SpecialOffOn_LEFT].material.SetColor (string_Color, tempColor);
									SpecialOffOn_LEFT++;
								}
							} else if (i == 1) {
								specialNoteRightOff [SpecialOffOn_RIGHT] = false;
								if (SpecialOffOn_RIGHT == 0) {
									SpecialNoteRightRD [0].material.SetColor (string_Color, tempColorRD);
									SpecialNoteRightRD [1].material.SetColor (string_Color, tempColorRD);
								}
								if (SpecialOffOn_RIGHT < 5) {
									SpecialNoteRightCircleObj [SpecialOffOn_RIGHT].localScale 
										= new Vector3 (5f - 4f * tempDfloat, 5f - 4f * tempDfloat, 1f);

									SpecialNoteRightCircle [SpecialOffOn_RIGHT].material.SetColor (string_Color, tempColor);
									SpecialOffOn_RIGHT++;
								}
							}
						} else if (noteTimeRest > -300 && noteTimeRest < 0) {
							// Up to 300 ms past its time the note fades: -150 ms gives 0.5. The
							// lane material is floored at 0.1 and the circle is not rescaled.
							float alphaRemained = (300f + (float)noteTimeRest) / 300f;
							Color tempColor = Color.white;
							tempColor.a = alphaRemained;
							Color tempColorRD = Color.white;
							tempColorRD.a = alphaRemained;
							if (tempColorRD.a < 0.1f) {
								tempColorRD.a = 0.1f;
							}

							if (i == 0) {
								if (SpecialOffOn_LEFT == 0) {
									SpecialNoteLeftRD [0].material.SetColor (string_Color, tempColorRD);
									SpecialNoteLeftRD [1].material.SetColor (string_Color, tempColorRD);
								}
								if (SpecialOffOn_LEFT < 5) {
									SpecialNoteLeftCircle [SpecialOffOn_LEFT].material.SetColor (string_Color, tempColor);

									SpecialOffOn_LEFT++;
								}
							} else if (i == 1) {
								if (SpecialOffOn_RIGHT == 0) {
									SpecialNoteRightRD [0].material.SetColor (string_Color, tempColorRD);
									SpecialNoteRightRD [1].material.SetColor (string_Color, tempColorRD);
								}
								if (SpecialOffOn_RIGHT < 5) {
									SpecialNoteRightCircle [SpecialOffOn_RIGHT].material.SetColor (string_Color, tempColor);
									SpecialOffOn_RIGHT++;
								}
							}
						}
					}
				}
			}
		}
		// Circle slots unused this frame are cleared once; the Off flags avoid writing the
		// material again every frame.
		for (int i = SpecialOffOn_LEFT; i < 5; i++) {
			if (specialNoteLeftOff [i]) {
				//Pass
			} else {
				specialNoteLeftOff [i] = true;
				SpecialNoteLeftCircle [i].material.SetColor (string_Color, zeroAlpha);
			}
		}
		for (int i = SpecialOffOn_RIGHT; i < 5; i++) {
			if (specialNoteRightOff [i]) {
				//Pass
			} else {
				specialNoteRightOff [i] = true;
				SpecialNoteRightCircle [i].material.SetColor (string_Color, zeroAlpha);
			}
		}


		// specialNoteRestEmpty tracks whether a side showed nothing; the flag is cleared as soon
		// as something is shown.
		if (SpecialOffOn_LEFT != 0) {
			if (specialNoteRestEmpty [0]) {
				specialNoteRestEmpty [0] = false;
			}
		}
		if (SpecialOffOn_RIGHT != 0) {
			if (specialNoteRestEmpty [1]) {
				specialNoteRestEmpty [1] = false;
			}
		}
		// When a side becomes empty, its lane materials drop to tenAlpha and all five circles
		// clear once, not every frame.
		if (SpecialOffOn_LEFT == 0) {
			if (!specialNoteRestEmpty [0]) {
				specialNoteRestEmpty [0] = true;
				SpecialNoteLeftRD [0].material.SetColor (string_Color, tenAlpha);
				SpecialNoteLeftRD [1].material.SetColor (string_Color, tenAlpha);
				for (int i = 0; i < 5; i++) {
					SpecialNoteLeftCircle [i].material.SetColor (string_Color, zeroAlpha);
				}
			}
		}
		if (SpecialOffOn_RIGHT == 0) {
			if (!specialNoteRestEmpty [1]) {
				specialNoteRestEmpty [1] = true;
				SpecialNoteRightRD [0].material.SetColor (string_Color, tenAlpha);
				SpecialNoteRightRD [1].material.SetColor (string_Color, tenAlpha);
				for (int i = 0; i < 5; i++) {
					SpecialNoteRightCircle [i].material.SetColor (string_Color, zeroAlpha);
				}

			}
		}

		// Long-note lanes live at indices 7–13, while their per-lane arrays use i - 7. The scan
		// starts two notes behind the cursor so just-passed notes are still handled.
		for (int i = 7; i < 14; i++) {
			int processBebin = lineStarProcessLong [i - 7];
			processBebin -= 2;
			if (processBebin < 0) {
				processBebin = 0;
			}

			for (int j = processBebin; j < lineStarTotalNote [i] && j < lineStarProcessLong [i - 7] + 7; j++) {

				int noteTimeRest = noteTime [i] [j] - gameTimeMs;

				// Autoplay hands a due long note to the tick entry.
				if (autoPlay && noteTimeRest <= 0) {
					LongNoteTickEntry (i - 7, j, longNoteNextLine [i - 7] [j], longNoteState [i - 7] [j].degree);
				} else {
					if (noteStateFinal [i] [j] != 0) {
						//이미 성공한 혹은 실패한 상태면 패스
					} else if (noteTimeRest <= 16 && longNotePassSign [i - 7] [j] == 1) {
						lineStarProcessLong [i - 7] = j;

						LongNoteTickEntry (i - 7, j, longNoteNextLine [i - 7] [j], longNoteState [i - 7] [j].degree);
					} else if (noteTimeRest <= -160) {
						if (noteColor [i] [j] == 0) {
							lineStarProcessLong [i - 7]++;
						} else {
							lineStarProcessLong [i - 7] = j + 1;
							whiteNoteTran [i] [j].SetActive (false);
							noteStateFinal [i] [j] = 9;
							NormalFail ();
							MissMarkOn (LineStarTouchX [i - 7], 0);
						}
					} else {
						if (noteTimeRest < noteDisplayTime) {
							whiteNoteTran [i] [j].transform.localPosition = new Vector3 (0f, (noteTime [i] [j] - gameTime * 1000f) / noteSpeed, 0f);
						}
						if (!multiGameOver) {
							// Hold colors 5, 6, 8 and 9 are armed by a touch within LRMargine,
							// tighter than the tap window, inside 200 ms. The touch must be within
							// 16 ms of the note or on the lane's current note.
							if (noteTimeRest <= 200 && longNotePassSign [i - 7] [j] == 0) {
								if (noteColor [i] [j] == 5 || noteColor [i] [j] == 6 ||
								    noteColor [i] [j] == 8 || noteColor [i] [j] == 9) {
									for (int ki = 0; ki < 3; ki++) { 
										if (LineStarTouchX [i - 7] - LRMargine < NowTouching [ki] &&
										    NowTouching [ki] < LineStarTouchX [i - 7] + LRMargine) {
											if (noteTimeRest <= 16) {
												longNotePassSign [i - 7] [j] = 1;
											} else if (lineStarProcessLong [i - 7] == j) {
												longNotePassSign [i - 7] [j] = 1;
											}
										}
									}
								}
							}
						}
					}
				}
			}

			// The stem pass starts at 0 but skips entries below longStemProcess and any not yet in
			// display range.
			for (int j = 0; j < lineStarTotalNote [i] && j < lineStarProcessLong [i - 7] + 7; j++) {
				int noteTimeRest = noteTime [i] [j] - gameTimeMs;
				if (longStemProcess [i - 7] <= j && noteTimeRest < noteDisplayTime) {
					CsLoadingMusicData.StemState ls = longNoteState [i - 7] [j];
					// A stem is hidden once its parent note is resolved; a negative parentX means
					// no parent, so that check is skipped.
					if (ls.state == 0 && ls.parentX >= 0 && noteStateFinal [ls.parentX] [ls.parentY] != 0) {
						ls.state = 1;
						longNoteTran [i - 7] [j].SetActive (false);
						longStemProcess [i - 7]++;
					} else if (ls.state == 0) {

						float remainScale = 0;
						float remainDistance = 0;
						// After the head time, the stem shrinks by elapsed/length. For example,
						// length 400 at -100 ms gives 0.25, so a y scale of 0.75 × diffDistance;
						// past its length it collapses to zero.
						if (noteTimeRest < 0) {
							remainScale = noteTimeRest * -1f / ls.length;
							if (noteTimeRest * -1f < ls.length) {
								float distanceSize = ls.diffDistance * (1f - remainScale);
								longNoteTran [i - 7] [j].transform.localScale = new Vector3 (1f, distanceSize, 0.1f);
							} else {
								longNoteTran [i - 7] [j].transform.localScale = Vector3.zero;
							}

							remainDistance = (longNoteLength [i - 7] [j] / (noteSpeed * 2f)) * remainScale;
						}

						// The x offset moves from halfway toward the full gap to the next lane:
						// with a gap of 2 and remainScale 0.25, x is 1 + 1 × 0.25 = 1.25.
						float tempDistanceFromMe = (LineStartXPosition [longNoteNextLine [i - 7] [j]] - LineStartXPosition [i - 7]) / 2f;
						float tempDistanceTotal = (LineStartXPosition [longNoteNextLine [i - 7] [j]] - LineStartXPosition [i - 7]);

						float xPositionCal = tempDistanceFromMe + (tempDistanceTotal - tempDistanceFromMe) * remainScale;
						// Height is the head position plus half the stem length, plus the distance
						// already consumed.
						longNoteTran [i - 7] [j].transform.localPosition = new Vector3 (xPositionCal, (noteTime [i] [j] - gameTime * 1000f) / noteSpeed + longNoteLength [i - 7] [j] / (noteSpeed * 2f)
						+ remainDistance, 0);
					}
				}
			}
		}

		// Tick checks run after every long lane has been updated this frame.
		LongNoteTickCheck ();

	}

	/// <summary>
	/// Takes the first unresolved special note within 160 ms on either side and always judges it
	/// with zero error. It hides the object at the cursor and returns true; it returns false when
	/// none is near.
	/// </summary>
	bool SpecialPush(int num){
		int nums = num;

		for (int j = lineStarProcessSpecial [nums]; j < specialNoteTotalCnt [nums] && j < lineStarProcessSpecial [nums] + 7; j++) {
			int noteTimeRest = noteTimeSpecial [nums] [j] - gameTimeMs;
			if (specialNoteStateFinal [nums] [j] == 1 || specialNoteStateFinal [nums] [j] == 9) {
				//Pass
			} else {
				if (noteTimeRest < 0) {
					noteTimeRest *= -1;
				}

				if (noteTimeRest < 160) {
					//스페셜 실린더가 언제 사라질지.
					if (isCymbalsGuide) {
						SpecialNoteTran [nums] [lineStarProcessSpecial [nums]].SetActive (false);
					}
					lineStarProcessSpecial [nums]++;
					specialNoteStateFinal [nums] [j] = 1;
					SpecialNoteAni [nums].Play (true, 1f);

					Judgement (0);
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Coordinates are normalized. During fever selection, the left box picks auto and the right
	/// box picks manual, and the touch goes no further.
	/// </summary>
	void TouchInput(float ix, float iy){

		if (feverTypeSelectTime) {

			if (0.1f < ix && ix < 0.5f && 0.15f < iy && iy < 0.85f) {
				isManualFever = false;
				feverTypeSelectAni = true;
			}
			if (0.5f < ix && ix < 0.9f && 0.15f < iy && iy < 0.85f) {
				isManualFever = true;
				feverTypeSelectAni = true;
			}
			return;
		}

		if (nowPause) {
			return;
		}

		if (multiGameOver) {
			return;
		}
		bool specialTouchOK = false;
		// Above 0.30 height: the top-left corner pauses in single player, and debug corners
		// (multiplayer only) toggle autoplay or skip 10 s. The two overlapping top-left zones
		// never both act, since one needs single player and the other multiplayer. The side thirds
		// push special notes.
		if (iy > 0.30f) {
			if (0f < ix && ix < 0.15f && 0.8f < iy && iy < 1f) {
				if (!PLAYER_DATA.isMultiMode) {
					GamePauseButton ();
				}
			}
			if (0.9f < ix && ix < 1f && 0.9f < iy && iy < 1f) {
				if (debugMode && PLAYER_DATA.isMultiMode) {
					AutoSwitch ();
				}
			}

			if (0f < ix && ix < 0.1f && 0.9f < iy && iy < 1f) {
				if (debugMode && PLAYER_DATA.isMultiMode) {
					gameTime += 10f;
					audio.time += 10f;
				}
			}
			if (0f < ix && ix < 0.33f && 0f < iy && iy < 0.8f) {
				specialTouchOK = SpecialPush (0);
			} else if (0.67f < ix && ix < 1f && 0f < iy && iy < 0.8f) {
				specialTouchOK = SpecialPush (1);
			}
		}

		// Touches above 0.6 height never reach note judgement, even after a special push.
		if (iy > 0.6f) {
			EmptyPlaceTouch (ix, iy);
			return;
		}

		if (specialTouchOK) {
			return;
		}

		// The candidate buffers are reset each touch, with 9999 as the empty-error sentinel and 9
		// as the empty x distance.
		int maxCheck = checkNote_Error.Length;
		checkNote_Number = 0;
		for (int i = 0; i < maxCheck; i++) {
			checkNote_Error [i] = 9999;
			checkNote_X [i] = 9f;
			checkNote_Type1 [i] = 0;
			checkNote_Type2 [i] = 0;
		}

		float touchX = ix;

		// x is clamped to 0.2–0.8 so edge touches still reach the outer tap lanes; the long-note
		// check below uses the raw ix.
		if (touchX < 0.2f) {
			touchX = 0.2f;
		} else if(touchX > 0.8f) {
			touchX = 0.8f;
		}

		for (int i = 0; i < 7; i++) {
			if (LineStarTouchX [i] - LRMargine * 1.4f < touchX && touchX < LineStarTouchX [i] + LRMargine * 1.4f) {
				// A color-10 note at the cursor skips the whole lane, including its long-note
				// candidate below.
				if(noteColor[i][lineStarProcess[i]] == 10) {
					continue;
				}


				int checkNoteTime = noteTime [i] [lineStarProcess [i]];
				// A candidate needs a signed error inside ±160 ms, where positive means early; x
				// distance is stored as an absolute value.
				if (checkNoteTime - gameTimeMs < 160 && checkNoteTime - gameTimeMs > -160) {
					checkNote_Error [checkNote_Number] = checkNoteTime - gameTimeMs;
					checkNote_Type1 [checkNote_Number] = i;
					checkNote_Type2 [checkNote_Number] = lineStarProcess [i];
					checkNote_X [checkNote_Number] = LineStarTouchX [i] - touchX;
					if (checkNote_X [checkNote_Number] < 0) {
						checkNote_X [checkNote_Number] *= -1f;
					}
					checkNote_Number++;
				}
			}
			if ((LineStarTouchX [i] - LRMargine * 1.4f < ix) && (ix < LineStarTouchX [i] + LRMargine * 1.4f) && 
				(noteTime [i + 7] [lineStarProcessLong [i]] - gameTimeMs < 160) && (noteTime [i + 7] [lineStarProcessLong [i]] - gameTimeMs > -160)
				) {
				// Hold colors 5, 6, 8 and 9 are not tap-judged here; Update arms them from the
				// touch slots.
				if(noteColor[i + 7][lineStarProcessLong[i]] == 5
						|| noteColor[i + 7][lineStarProcessLong[i]] == 6
						|| noteColor[i + 7][lineStarProcessLong[i]] == 8
						|| noteColor[i + 7][lineStarProcessLong[i]] == 9) {
					continue;
				}
				checkNote_Error [checkNote_Number] = noteTime [i + 7] [lineStarProcessLong [i]] - gameTimeMs;
				checkNote_Type1 [checkNote_Number] = i + 7;
				checkNote_Type2 [checkNote_Number] = lineStarProcessLong [i];
				checkNote_X [checkNote_Number] = LineStarTouchX [i] - touchX;
				if (checkNote_X [checkNote_Number] < 0) {
					checkNote_X [checkNote_Number] *= -1f;
				}
				checkNote_Number++;
			}
		}
		// No candidate, or a touch earlier than -1000 ms, goes to the empty-touch handler.
		if (checkNote_Number == 0 || gameTimeMs < -1000) {
			EmptyPlaceTouch (ix, iy);
		} else {
			// Picks the smallest signed error, so late notes win: errors 40 and -30 choose -30.
			int smallestError = 9999;
			for (int i = 0; i < maxCheck; i++) {
				if (checkNote_Error [i] < smallestError) {
					smallestError = checkNote_Error [i];
					finalyCheckNote = i;
				}
			}
			// Because the chosen error matches itself, this flag is set whenever a candidate
			// exists. The tie-break then runs and picks the lowest x distance among equal errors,
			// taking the first index.
			bool overError = false;
			for (int i = 0; i < maxCheck; i++) {
				if (smallestError != 9999 && smallestError == checkNote_Error [i]) {
					overError = true;
				}
			}
			float minX = 9999f;
			if (overError) {
				for (int i = 0; i < maxCheck; i++) {
					if (smallestError == checkNote_Error [i]) {
						if (checkNote_X [i] < minX) {
							minX = checkNote_X [i];
						}
					}
				}
				for (int i = 0; i < maxCheck; i++) {
					if (smallestError == checkNote_Error [i] && minX == checkNote_X [i]) {
						finalyCheckNote = i;
						break;
					}
				}
			}

			// Stored errors lie inside ±160 ms, so any found candidate passes this test; the 9999
			// sentinel does not.
			if (smallestError < 170) {
				int num1 = checkNote_Type1 [finalyCheckNote];
				int num2 = checkNote_Type2 [finalyCheckNote];
				int color_mark = noteColor [num1] [num2];


				// Tap lanes accept colors 1, 2 and 10; only color 1 uses the real timing error,
				// and the others are judged at zero.
				if ((num1 <= 6) && (color_mark == 1 || color_mark == 2 || color_mark == 10)) {
					lineStarProcess [num1]++;
					whiteNoteTran [num1] [num2].SetActive (false);
					noteStateFinal [num1] [num2] = 1;
					PlayFlare (num1, 1f);
					if (color_mark == 1) {
						Judgement (smallestError);
						JudgementGuide (num1, smallestError);
					} else {
						Judgement (0);
					}
					JansangPlay (num1);
				} else {
					// Otherwise the candidate is on a long lane, so indices shift by 7 for its
					// state arrays, flare and guide.
					LongNoteTickEntry (num1 - 7, num2, longNoteNextLine [num1 - 7] [num2], longNoteState [num1 - 7] [num2].degree);
					JansangPlay (num1 - 7);
					PlayLineFlare (num1 - 7);
					JudgementGuide (num1 - 7, smallestError);
				}
			}
		}
	}

	void EmptyPlaceTouch(float ix, float iy){
	}

	/// <summary>
	/// Convenience overload that passes false as the fourth argument.
	/// </summary>
	void LongNoteTickEntry(int LINE, int PROCESS, int ENDLINE, float DEGREE){
		LongNoteTickEntry (LINE, PROCESS, ENDLINE, false, DEGREE);
	}
}
