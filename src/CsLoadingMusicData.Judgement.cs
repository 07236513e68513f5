/*
 * Scores taps and long-note holds for a seven-lane chart and feeds the results into combo, score,
 * groove gauge, fever and the versus display. A long-note head goes through LongNoteTickEntry,
 * which judges the head with Judgement and schedules the hold's ticks 50 ms apart.
 * LongNoteTickCheck then settles due ticks against up to three touch positions, and
 * LongNoteTickClear settles every pending tick at once. Each judgement updates the score,
 * refreshes the simulated opponent score and redraws the score and ghost display in ScoreChange.
 * Per-lane arrays are indexed 0–6, while the per-note arrays keep long-note rows at lane + 7.
 */
using System;
using System.Collections;
using UnityEngine;

public partial class CsLoadingMusicData : MonoBehaviour
{
	/// <summary>
	/// Judges a long-note head, ends any hold still active on the lane, then schedules the new
	/// hold's ticks. It does nothing if the note's final state is already non-zero, so a note is
	/// only entered once.
	/// </summary>
	private void LongNoteTickEntry(int LINE, int PROCESS, int ENDLINE, bool AUTO, float DEGREE)
	{
		int num = LINE;
		int num2 = PROCESS;
		if (this.noteStateFinal[num + 7][num2] != 0)
		{
			return;
		}
		// Stores the next note index, so lineStarProcessLong[num] - 1 is this note (PROCESS) in
		// the lines below.
		this.lineStarProcessLong[num] = PROCESS + 1;
		this.whiteNoteTran[num + 7][num2].SetActive(false);
		this.noteStateFinal[num + 7][num2] = 1;
		if (!AUTO)
		{
			// Positive means early. A late tap is clamped to 0 and always judged perfect: note at
			// 1000 and now 1060 gives -60, which becomes 0. Now 920 gives 80, which is a great.
			int num3 = this.noteTime[num + 7][num2] - this.gameTimeMs;
			if (num3 < 0)
			{
				num3 = 0;
			}
			this.Judgement(num3);
		}
		else
		{
			this.Judgement(0);
		}
		// Colours 4, 5 and 6 use the first flare slot group (type 1), and all other colours use
		// the second (type 2).
		if (this.noteColor[num + 7][num2] == 4 || 
		    this.noteColor[num + 7][num2] == 5 || 
			this.noteColor[num + 7][num2] == 6)
		{
			this.NowLongNoteFlareType[num] = 1;
		}
		else
		{
			this.NowLongNoteFlareType[num] = 2;
		}
		// Colours 6 and 9 are judged and scored as a tap only: no flare, no ticks, and a hold
		// already active on the lane stays active.
		if (this.noteColor[num + 7][num2] == 6 || this.noteColor[num + 7][num2] == 9)
		{
			return;
		}
		this.LongNoteFlare(this.LineStartXPosition[num], this.NowLongNoteFlareType[num]);
		// A hold still running on this lane gets exactly one more tick at its interpolated
		// position and is then closed, whatever ticks it had left.
		if (this.NowLongNoteTick[num])
		{
			int num4 = num;
			this.NowLongNoteTickProcess[num4]++;
			float x = this.LineStartXPosition[num4] + (this.LineStartXPosition[this.NowLongNoteTickEndLine[num4]] - this.LineStartXPosition[num4]) * ((float)this.NowLongNoteTickProcess[num4] / (float)this.NowLongNoteTickNumber[num4]);
			this.LongNoteTickDone(num4, x, this.NowLongNoteFlareType[num4]);
			this.NowLongNoteTick[num] = false;
		}
		// One tick per 50 ms of length, raised to 3 for any non-zero length. 400 ms gives 8 ticks,
		// 120 ms gives 2 and then 3, and a length of 0 gives no ticks.
		this.NowLongNoteTickNumber[num] = this.longNoteLength[num][this.lineStarProcessLong[num] - 1] / 50;
		if (this.NowLongNoteTickNumber[num] <= 3 && this.longNoteLength[num][num2] != 0)
		{
			this.NowLongNoteTickNumber[num] = 3;
		}
		this.NowLongNoteTick[num] = true;
		// Only the magnitude of the angle matters. Beyond 25 degrees the hold counts as horizontal
		// and LongNoteTickCheck widens its touch window.
		if (DEGREE < 0f)
		{
			DEGREE *= -1f;
		}
		if (DEGREE > 25f)
		{
			this.NowLongNoteIsHorizontal[num] = true;
		}
		else
		{
			this.NowLongNoteIsHorizontal[num] = false;
		}
		this.NowLongNoteTickEndLine[num] = ENDLINE;
		// The last tick lands on the note's end and each earlier one 50 ms before it. With head
		// 1000, length 400 and 8 ticks, the times run 1050, 1100, …, 1400. With length 120 the 3
		// ticks fall at 1020, 1070 and 1120.
		for (int i = 0; i < this.NowLongNoteTickNumber[num]; i++)
		{
			this.LongNoteTotalTick[num][i] = this.noteTime[num + 7][this.lineStarProcessLong[num] - 1] + this.longNoteLength[num][this.lineStarProcessLong[num] - 1] - 50 * (this.NowLongNoteTickNumber[num] - 1 - i);
		}
		this.NowLongNoteTickProcess[num] = 0;
		// Reset so the end-of-hold grace in LongNoteTickCheck has to be earned again for this
		// hold.
		this.LastLongNoteTick[num] = false;
		// Ticks already in the past when the head is judged are credited at once, without a touch
		// check.
		for (int j = 0; j < this.NowLongNoteTickNumber[num]; j++)
		{
			if (this.gameTimeMs > this.LongNoteTotalTick[num][j])
			{
				this.NowLongNoteTickProcess[num]++;
				this.LongNoteTickDone(num, this.LineStartXPosition[num] + (this.LineStartXPosition[this.NowLongNoteTickEndLine[num]] - this.LineStartXPosition[num]) * ((float)this.NowLongNoteTickProcess[num] / (float)this.NowLongNoteTickNumber[num]), this.NowLongNoteFlareType[num]);
			}
		}
	}
	/// <summary>
	/// Credits every outstanding tick on every lane as held, each flare placed further along toward
	/// the end lane.
	/// </summary>
	private void LongNoteTickClear()
	{
		for (int i = 0; i < 7; i++)
		{
			if (this.NowLongNoteTick[i])
			{
				int num = this.NowLongNoteTickNumber[i] - this.NowLongNoteTickProcess[i];
				for (int j = 0; j < num; j++)
				{
					this.NowLongNoteTickProcess[i]++;
					this.LongNoteTickDone(i, this.LineStartXPosition[i] + (this.LineStartXPosition[this.NowLongNoteTickEndLine[i]] - this.LineStartXPosition[i]) * ((float)this.NowLongNoteTickProcess[i] / (float)this.NowLongNoteTickNumber[i]), this.NowLongNoteFlareType[i]);
				}
			}
			if (this.NowLongNoteTickProcess[i] == this.NowLongNoteTickNumber[i])
			{
				this.NowLongNoteTick[i] = false;
			}
		}
	}
	/// <summary>
	/// Runs over all seven lanes and settles each tick whose time has passed. It credits or fails a
	/// tick by comparing the touches with the tick's position between start lane and end lane, so
	/// when the chart's times are checked relative to the touch check matters.
	/// </summary>
	private void LongNoteTickCheck()
	{
		if (this.multiGameOver)
		{
			return;
		}
		for (int i = 0; i < 7; i++)
		{
			if (this.NowLongNoteTick[i])
			{
				for (int j = this.NowLongNoteTickProcess[i]; j < this.NowLongNoteTickNumber[i]; j++)
				{
					if (this.gameTimeMs > this.LongNoteTotalTick[i][j])
					{
						// The position uses the process count before it is incremented, so the
						// first tick sits on the start lane.
						float num = this.LineStartXPosition[i] + (this.LineStartXPosition[this.NowLongNoteTickEndLine[i]] - this.LineStartXPosition[i]) * ((float)this.NowLongNoteTickProcess[i] / (float)this.NowLongNoteTickNumber[i]);
						bool flag = false;
						// The half-width of the accepted touch window is LRMargine × 4.5, or × 15
						// for horizontal holds.
						float num2 = 4.5f;
						if (this.NowLongNoteIsHorizontal[i])
						{
							num2 = 15f;
						}
						// Maps each touch from the 0–1 range into the lane coordinate range,
						// roughly -1.67 to 1.67. A value of 0.5 maps to 0.
						float[] array = new float[]
						{
							(this.NowTouching[0] - 0.5f) * 3.333f,
							(this.NowTouching[1] - 0.5f) * 3.333f,
							(this.NowTouching[2] - 0.5f) * 3.333f
						};
						for (int k = 0; k < 3; k++)
						{
							if (num - this.LRMargine * num2 < array[k] && array[k] < num + this.LRMargine * num2)
							{
								flag = true;
							}
						}
						if (this.autoPlay)
						{
							this.NowLongNoteTickProcess[i]++;
							this.LongNoteTickDone(i, num, this.NowLongNoteFlareType[i]);
						}
						else
						{
							if (flag)
							{
								// A touch on the third-to-last or second-to-last tick arms a grace
								// period, so the last one or two ticks still count if the finger
								// lifts early.
								if (this.NowLongNoteTickProcess[i] == this.NowLongNoteTickNumber[i] - 2)
								{
									this.LastLongNoteTick[i] = true;
								}
								if (this.NowLongNoteTickProcess[i] == this.NowLongNoteTickNumber[i] - 3)
								{
									this.LastLongNoteTick[i] = true;
								}
								this.NowLongNoteTickProcess[i]++;
								this.LongNoteTickDone(i, num, this.NowLongNoteFlareType[i]);
							}
							else
							{
								// Grace ticks pass 10 as the lane, so LongNoteTickDone gives
								// health, fever and combo but skips the flare.
								if (this.NowLongNoteTickProcess[i] == this.NowLongNoteTickNumber[i] - 1 && this.LastLongNoteTick[i])
								{
									this.NowLongNoteTickProcess[i]++;
									this.LongNoteTickDone(10, this.LineStartXPosition[i] + (this.LineStartXPosition[i] - this.LineStartXPosition[this.NowLongNoteTickEndLine[i]]) / this.NowLongNoteTickNumber[i] * this.NowLongNoteTickProcess[i], this.NowLongNoteFlareType[i]);
								}
								else
								{
									if (this.NowLongNoteTickProcess[i] == this.NowLongNoteTickNumber[i] - 2 && this.LastLongNoteTick[i])
									{
										this.NowLongNoteTickProcess[i]++;
										this.LongNoteTickDone(10, this.LineStartXPosition[i] + (this.LineStartXPosition[i] - this.LineStartXPosition[this.NowLongNoteTickEndLine[i]]) / this.NowLongNoteTickNumber[i] * this.NowLongNoteTickProcess[i], this.NowLongNoteFlareType[i]);
									}
									else
									{
										this.NowLongNoteTickProcess[i]++;
										this.LongNoteTickFail(i);
									}
								}
							}
						}
						// Once every tick is settled the lane is free. Each tick consumed
						// increments the process count, so it stays in step with j.
						if (this.NowLongNoteTickProcess[i] == this.NowLongNoteTickNumber[i])
						{
							this.NowLongNoteTick[i] = false;
						}
					}
				}
			}
		}
	}
	/// <summary>
	/// With fever active the combo gains 1 + nowFever per hit; at fever level 2 each hit adds 3.
	/// The maximum combo shown is refreshed only when it is exceeded.
	/// </summary>
	private void ComboPlus()
	{
		this.judgementLight = 1f;
		this.nowCombo++;
		if (this.nowFever != 0)
		{
			this.nowCombo += this.nowFever;
		}
		if (this.maxCombo < this.nowCombo)
		{
			this.maxCombo = this.nowCombo;
			this.ScoreView.SetMaxCombo(this.maxCombo);
		}
		this.nowComboFrame = 0;
	}
	/// <summary>
	/// The score is held with a random offset of 500–1499, so InitAesScore must run before
	/// SetAesScore, and GetAesScore subtracts the same offset.
	/// </summary>
	private void InitAesScore()
	{
		this.addKey = 500 + UnityEngine.Random.Range(0, 1000);
		this.scoreX2 = this.addKey;
	}
	private void SetAesScore(int add)
	{
		this.scoreX2 += add;
	}
	private int GetAesScore()
	{
		return this.scoreX2 - this.addKey;
	}
	/// <summary>
	/// Same credit with a flare at x = 0 of type 1.
	/// </summary>
	private void LongNoteTickDone(int line)
	{
		this.LongNoteTickDone(line, 0f, 1);
	}
	/// <summary>
	/// Each tick adds 0.01 health (tripled to 0.03 in PlayerHPPlus), 0.1 fever and one combo step.
	/// A line value of 10 means no flare.
	/// </summary>
	private void LongNoteTickDone(int line, float FLAREX, int FLARETYPE)
	{
		this.PlayerHPPlus(0.01f);
		this.FeverGaugePlus(0.1f);
		if (line != 10)
		{
			this.LongNoteFlare(FLAREX, FLARETYPE);
		}
		this.ComboPlus();
	}
	/// <summary>
	/// Positions are NaN or infinite when a hold has zero ticks, since the interpolation divides by
	/// the tick count. Those flares are dropped.
	/// </summary>
	private void LongNoteFlare(float x, int FLARETYPE)
	{
		if (float.IsInfinity(x))
		{
			return;
		}
		if (float.IsNaN(x))
		{
			return;
		}
		// Converts the lane coordinate into the flare's local x position.
		float num = x * 4.35f;
		// Each type cycles round-robin through three effect slots: 7→8→9 for type 1, and 10→11→12
		// for type 2. Three flares can overlap before a slot is reused. Other types show nothing.
		if (FLARETYPE == 1)
		{
			if (this.LongNoteFlareTurn[0] == 0)
			{
				this.LongNoteFlareTurn[0] = 1;
				this.nativeFlareScr[7].transform.localPosition = new Vector3(num, 0f, 0f);
				// Rotate adds to the current rotation, so each reuse turns the slot by a further
				// random angle.
				this.nativeFlareScr[7].transform.Rotate(0f, 0f, (float)UnityEngine.Random.Range(0, 360));
				this.PlayFlare(7, 1f);
			}
			else
			{
				if (this.LongNoteFlareTurn[0] == 1)
				{
					this.LongNoteFlareTurn[0] = 2;
					this.nativeFlareScr[8].transform.localPosition = new Vector3(num, 0f, 0f);
					this.nativeFlareScr[8].transform.Rotate(0f, 0f, (float)UnityEngine.Random.Range(0, 360));
					this.PlayFlare(8, 1f);
				}
				else
				{
					this.LongNoteFlareTurn[0] = 0;
					this.nativeFlareScr[9].transform.localPosition = new Vector3(num, 0f, 0f);
					this.nativeFlareScr[9].transform.Rotate(0f, 0f, (float)UnityEngine.Random.Range(0, 360));
					this.PlayFlare(9, 1f);
				}
			}
		}
		else
		{
			if (FLARETYPE == 2)
			{
				if (this.LongNoteFlareTurn[1] == 0)
				{
					this.LongNoteFlareTurn[1] = 1;
					this.nativeFlareScr[10].transform.localPosition = new Vector3(num, 0f, 0f);
					this.nativeFlareScr[10].transform.Rotate(0f, 0f, (float)UnityEngine.Random.Range(0, 360));
					this.PlayFlare(10, 1f);
				}
				else
				{
					if (this.LongNoteFlareTurn[1] == 1)
					{
						this.LongNoteFlareTurn[1] = 2;
						this.nativeFlareScr[11].transform.localPosition = new Vector3(num, 0f, 0f);
						this.nativeFlareScr[11].transform.Rotate(0f, 0f, (float)UnityEngine.Random.Range(0, 360));
						this.PlayFlare(11, 1f);
					}
					else
					{
						this.LongNoteFlareTurn[1] = 0;
						this.nativeFlareScr[12].transform.localPosition = new Vector3(num, 0f, 0f);
						this.nativeFlareScr[12].transform.Rotate(0f, 0f, (float)UnityEngine.Random.Range(0, 360));
						this.PlayFlare(12, 1f);
					}
				}
			}
		}
	}
	/// <summary>
	/// A size of exactly 1 plays the default form; any other size is passed on. Only lane slots 0–6
	/// also play the small flare (at triple size) and the lane animation, so long-note slots 7–12
	/// get neither.
	/// </summary>
	private void PlayFlare(int a, float size = 1f)
	{
		if (size == 1f)
		{
			this.nativeFlareScr[a].Play(true, 1f);
		}
		else
		{
			this.nativeFlareScr[a].Play(false, size);
		}
		if (a < 7)
		{
			if (size == 1f)
			{
				this.nativeFlareMini[a].Play(false, 3f);
			}
			else
			{
				this.nativeFlareMini[a].Play(false, size * 3f);
			}
		}
		this.PlayLineFlare(a);
	}
	private void PlayLineFlare(int a)
	{
		if (a <= 6)
		{
			// Restarts the PushLine2 state from its beginning on layer 0, even if it is already
			// playing.
			this.lineFlareAnimator[a].PlayInFixedTime("PushLine2", 0, 0f);
		}
	}
	private void UpdateLineFlare()
	{
	}
	private void LongNoteTickFail(int line)
	{
	}
	/// <summary>
	/// Counts a miss the same way Judgement's miss branch does, adding a score redraw. It is
	/// ignored once a multiplayer game is over.
	/// </summary>
	private void NormalFail()
	{
		if (this.multiGameOver)
		{
			return;
		}
		this.judgeAccumulate[3]++;
		this.nowCombo = 0;
		this.nowComboFrame = 0;
		this.nowJudgementFrame = 0;
		this.nowJudgement = 4;
		this.PlayerHPMinus((float)this.playerMinusHP);
		this.EnemyScoreRefresh();
		this.ScoreChange();
	}
	/// <summary>
	/// Advances the simulated opponent by one judged note. The number of notes judged so far is the
	/// sum over lanes of tap, long-note and special progress, with special progress kept only for
	/// lanes 0 and 1.
	/// </summary>
	private void EnemyScoreRefresh()
	{
		int num = 0;
		for (int i = 0; i < 7; i++)
		{
			num += this.lineStarProcess[i];
			num += this.lineStarProcessLong[i];
			if (i < 2)
			{
				num += this.lineStarProcessSpecial[i];
			}
		}
		if (num == 0)
		{
			this.enemyScoreNow = 0.0;
			return;
		}
		// When every note has been judged, the opponent lands exactly on the target score.
		if (num == this.totalNote)
		{
			this.enemyScoreNow = (double)this.vs_TargetScore;
			return;
		}
		if (this.enemyScoreOne < 0.0)
		{
			// Without a per-note value the opponent gains target / totalNote in integer division,
			// so any remainder is only made up by the final step.
			this.enemyScoreNow += (double)(this.vs_TargetScore / this.totalNote);
			return;
		}

		// The step grows with progress. With enemyScoreOne 1000, totalNote 500 and 251 notes
		// judged: 170 + 2000 × 250 / 500 + 1000 / 500 = 170 + 1000 + 2 = 1172, truncated to an
		// integer.
		this.enemyScoreNow += (double)((int)(170.0 + this.enemyScoreOne * 2.0 * ((double)(num - 1) / (double)this.totalNote) + this.enemyScoreOne / (double)this.totalNote));
	}
	private void ScoreChange()
	{
		this.ScoreView.SetScore(this.score);
		// Ghost scores, mission completion and the lead display only apply to challenge missions
		// in single-player mode.
		if (this.useChallengeMission && !PLAYER_DATA.isMultiMode)
		{
			this.SetMyGhostScore(this.score);
			this.SetEnemyGhostScore((int)this.enemyScoreNow);
			if (!PLAYER_DATA.missionCompleted && this.score >= this.vs_TargetScore)
			{
				PLAYER_DATA.missionCompleted = true;
			}
			// hwoAreHead is 1 when the player leads, 2 when behind and 0 when tied. The win and
			// lose marks are toggled only when this changes.
			if (this.score > this.enemyScoreNow)
			{
				this.hwoAreHead = 1;
			}
			else
			{
				if (this.score < this.enemyScoreNow)
				{
					this.hwoAreHead = 2;
				}
				else
				{
					this.hwoAreHead = 0;
				}
			}
			if (this.hwoAreHead != this.hwoAreHeadBefore)
			{
				if (this.hwoAreHead == 0)
				{
					this.m_VsLeftWinMark.SetActive(false);
					this.m_VsLeftLoseMark.SetActive(false);
					this.m_VsLeftTextDiffPlus.SetActive(false);
					this.m_VsLeftTextDiffMinus.SetActive(false);
				}
				else
				{
					if (this.hwoAreHead == 1)
					{
						this.m_VsLeftWinMark.SetActive(true);
						this.m_VsLeftLoseMark.SetActive(false);
						this.m_VsLeftTextDiffPlus.SetActive(true);
						this.m_VsLeftTextDiffMinus.SetActive(false);
					}
					else
					{
						if (this.hwoAreHead == 2)
						{
							this.m_VsLeftWinMark.SetActive(false);
							this.m_VsLeftLoseMark.SetActive(true);
							this.m_VsLeftTextDiffPlus.SetActive(false);
							this.m_VsLeftTextDiffMinus.SetActive(true);
						}
					}
				}
				this.hwoAreHeadBefore = this.hwoAreHead;
			}
			// The ghost margin shows the absolute gap, so a player 300 behind sees 300, with the
			// lose mark giving the direction.
			if (this.hwoAreHead == 0)
			{
				this.SetMyGhostItalic(0);
			}
			else
			{
				if (this.hwoAreHead == 1)
				{
					this.SetMyGhostItalic(this.score - (int)this.enemyScoreNow);
				}
				else
				{
					if (this.hwoAreHead == 2)
					{
						this.SetMyGhostItalic((int)this.enemyScoreNow - this.score);
					}
				}
			}
		}
	}
	/// <summary>
	/// Never ends on its own. Once a second it sends a score update, but only after every user is
	/// ready.
	/// </summary>
	private IEnumerator ServerScoreUpdate()
	{
		while (true)
		{
			yield return new WaitForSeconds(1f);
			if (PLAYER_DATA.allUserStartReady)
			{
				this.C2S_ScoreUpdate();
			}
		}
	}
	/// <summary>
	/// Animates the three timing labels and refreshes the running average text. It does nothing
	/// when the guide is off or a multiplayer game is over.
	/// </summary>
	private void JudgementGuideUpdate()
	{
		if (!this.isJudgementGuideOn)
		{
			return;
		}
		if (this.multiGameOver)
		{
			return;
		}
		for (int i = 0; i < 3; i++)
		{
			// For frames 0–8 a label slides in by -36, -28, -21, -15, -10, -6, -3, -1, then 0.
			// Frames 9–29 hold at 0.
			if (this.JudgementGuideFrame[i] < 30)
			{
				int num = 0;
				if (this.JudgementGuideFrame[i] == 0)
				{
					num = -36;
				}
				else
				{
					if (this.JudgementGuideFrame[i] == 1)
					{
						num = -28;
					}
					else
					{
						if (this.JudgementGuideFrame[i] == 2)
						{
							num = -21;
						}
						else
						{
							if (this.JudgementGuideFrame[i] == 3)
							{
								num = -15;
							}
							else
							{
								if (this.JudgementGuideFrame[i] == 4)
								{
									num = -10;
								}
								else
								{
									if (this.JudgementGuideFrame[i] == 5)
									{
										num = -6;
									}
									else
									{
										if (this.JudgementGuideFrame[i] == 6)
										{
											num = -3;
										}
										else
										{
											if (this.JudgementGuideFrame[i] == 7)
											{
												num = -1;
											}
											else
											{
												if (this.JudgementGuideFrame[i] == 8)
												{
													num = 0;
												}
											}
										}
									}
								}
							}
						}
					}
				}
				// Slot 0 slides in from the left and slot 2 from the right. Slot 1 keeps its
				// position.
				if (i == 0)
				{
					this.m_JudgementGuide_rec[i].localPosition = new Vector3((float)(this.JudgementGuideX[i] + num), (float)this.JudgementGuideY[i], 0f);
				}
				else
				{
					if (i == 2)
					{
						this.m_JudgementGuide_rec[i].localPosition = new Vector3((float)(this.JudgementGuideX[i] - num), (float)this.JudgementGuideY[i], 0f);
					}
				}
				this.JudgementGuideFrame[i]++;
			}
			else
			{
				// Frame 30 clears the label and moves on to 31, so an idle label costs nothing
				// until JudgementGuide resets it to 0.
				if (this.JudgementGuideFrame[i] == 30)
				{
					this.m_JudgementGuide_Text[i].text = string.Empty;
					this.JudgementGuideFrame[i]++;
				}
			}
		}
		// The BAD figure sums judgement counters 1–3, so greats and goods are included along with
		// misses.
		int num4 = this.judgeAccumulate[1] + this.judgeAccumulate[2] + this.judgeAccumulate[3];
		int num5 = 0;
		if (this.juGuide_AccumulateCnt > 0)
		{
			// Integer division truncates toward zero: a total of -45 over 3 hits gives -15, shown
			// as "AVERAGE SLOW 15". With no hits the text reads "AVERAGE SLOW 0".
			num5 = this.juGuide_Accumulate / this.juGuide_AccumulateCnt;
		}
		// The summary text is rebuilt only when the count or the average changes.
		if (num4 != this.pastBadCount || num5 != this.pastJudAverage)
		{
			if (num4 != 0)
			{
				if (this.juGuide_Accumulate > 0)
				{
					this.m_JudgementGuide_Text[3].text = string.Format("AVERAGE FAST {0} (BAD {1})", num5, num4);
				}
				else
				{
					this.m_JudgementGuide_Text[3].text = string.Format("AVERAGE SLOW {0} (BAD {1})", num5 * -1, num4);
				}
			}
			else
			{
				if (this.juGuide_Accumulate > 0)
				{
					this.m_JudgementGuide_Text[3].text = string.Format("AVERAGE FAST {0}", num5);
				}
				else
				{
					this.m_JudgementGuide_Text[3].text = string.Format("AVERAGE SLOW {0}", num5 * -1);
				}
			}
		}
		this.pastBadCount = num4;
		this.pastJudAverage = num5;
	}
	/// <summary>
	/// Shows a per-hit timing label. Lanes 0–2 share slot 0, lane 3 uses slot 1, and lanes 4 and up
	/// use slot 2.
	/// </summary>
	private void JudgementGuide(int line, int errorTime)
	{
		if (!this.isJudgementGuideOn)
		{
			return;
		}
		int num;
		if (line <= 2)
		{
			num = 0;
		}
		else
		{
			if (line == 3)
			{
				num = 1;
			}
			else
			{
				num = 2;
			}
		}
		this.juGuide_Accumulate += errorTime;
		this.juGuide_AccumulateCnt++;
		// Within ±10 ms is ACCURATE. Below -10 is SLOW, since a negative error means late. Above
		// 10 is FAST. Each hit restarts the label's slide-in at frame 0.
		if (-10 <= errorTime && errorTime <= 10)
		{
			this.m_JudgementGuide_Text[num].color = this.judAccurateCol;
			this.m_JudgementGuide_Text[num].text = "ACCURATE";
			this.JudgementGuideFrame[num] = 0;
		}
		else
		{
			if (-10 > errorTime)
			{
				this.m_JudgementGuide_Text[num].color = this.judSlowCol;
				this.m_JudgementGuide_Text[num].text = string.Format("SLOW {0}", errorTime * -1);
				this.JudgementGuideFrame[num] = 0;
				this.juGuide_SlowCount++;
			}
			else
			{
				this.m_JudgementGuide_Text[num].color = this.judFastCol;
				this.m_JudgementGuide_Text[num].text = string.Format("FAST {0}", errorTime);
				this.JudgementGuideFrame[num] = 0;
				this.juGuide_FastCount++;
			}
		}
	}
	/// <summary>
	/// The offset is taken in absolute terms. Under 50 ms is perfect, under 90 great, under 140
	/// good, and anything else a miss. Each judgement also advances the opponent score and redraws
	/// the score.
	/// </summary>
	private void Judgement(int ErrorRange)
	{
		if (ErrorRange < 0)
		{
			ErrorRange *= -1;
		}
		// The combo is raised before scoring on a hit, so the combo bonus already includes this
		// hit. A miss resets it.
		if (ErrorRange < 140)
		{
			this.ComboPlus();
		}
		if (ErrorRange < 50)
		{
			this.nowJudgementFrame = 0;
			this.nowJudgement = 1;
			this.PlayerHPPlus(0.2f);
			this.judgeAccumulate[0]++;
			// Perfect bonus is combo / 14 in integer division; at combo 28 it adds 2. A great uses
			// combo / 28, and a good gets no combo bonus.
			this.score += this.score_Perfect + this.nowCombo / 14;
			this.SetAesScore(this.score_Perfect + this.nowCombo / 14);
			this.EnemyScoreRefresh();
			this.FeverGaugePlus(1.75f);
			// Any hit restores full music volume after a miss has lowered it to 40 %.
			if (this.nowVolume != 100)
			{
				this.nowVolume = 100;
				this.audio.volume = 1f * SGT.Global.Sound_GameMusic;
			}
			this.TapTic(1);
		}
		else
		{
			if (ErrorRange < 90)
			{
				this.nowJudgementFrame = 0;
				this.nowJudgement = 2;
				this.PlayerHPPlus(0.15f);
				this.judgeAccumulate[1]++;
				this.score += this.score_Great + this.nowCombo / 28;
				this.SetAesScore(this.score_Great + this.nowCombo / 28);
				this.EnemyScoreRefresh();
				this.FeverGaugePlus(0.5f);
				if (this.nowVolume != 100)
				{
					this.nowVolume = 100;
					this.audio.volume = 1f * SGT.Global.Sound_GameMusic;
				}
				this.TapTic(1);
			}
			else
			{
				if (ErrorRange < 140)
				{
					this.nowJudgementFrame = 0;
					this.nowJudgement = 3;
					this.judgeAccumulate[2]++;
					this.score += this.score_Good;
					this.SetAesScore(this.score_Good);
					this.EnemyScoreRefresh();
					this.FeverGaugePlus(0.1f);
					if (this.nowVolume != 100)
					{
						this.nowVolume = 100;
						this.audio.volume = 1f * SGT.Global.Sound_GameMusic;
					}
					this.TapTic(1);
				}
				else
				{
					// A miss resets the combo and drains health, and its fever effects are handled
					// in PlayerHPMinus.
					this.nowJudgementFrame = 0;
					this.nowJudgement = 4;
					this.nowCombo = 0;
					this.nowComboFrame = 0;
					this.PlayerHPMinus((float)this.playerMinusHP);
					this.judgeAccumulate[3]++;
					this.EnemyScoreRefresh();
				}
			}
		}
		this.ScoreChange();
	}
	/// <summary>
	/// The gain is tripled and capped at 100: a perfect's 0.2 adds 0.6 and a great's 0.15 adds
	/// 0.45.
	/// </summary>
	private void PlayerHPPlus(float value)
	{
		value *= 3f;
		this.grooveGauge += value;
		if (this.grooveGauge > 100f)
		{
			this.grooveGauge = 100f;
		}
	}
	/// <summary>
	/// Every miss lowers the music, ends fever and takes 1 from the fever gauge. Health is only
	/// deducted in single-player mode; in multiplayer a miss event is sent instead.
	/// </summary>
	private void PlayerHPMinus(float value)
	{
		if (!this.multiGameOver)
		{
			this.nowVolume = 40;
			this.audio.volume = 0.4f * SGT.Global.Sound_GameMusic;
		}
		this.FeverEnd();
		this.FeverGaugePlus(-1f);
		if (!PLAYER_DATA.isMultiMode)
		{
			this.grooveGauge -= value;
			if (this.grooveGauge < 0f)
			{
				this.grooveGauge = 0f;
			}
		}
		else
		{
			TsMonoSingleton<CoreAsync>.Instance.Enter("play_miss");
		}
	}
	/// <summary>
	/// In single-player mode the gauge saturates at 100. In multiplayer, reaching 100 resets it to
	/// 0 and banks one fever charge, shown with a sound when fever is manual. The gauge never goes
	/// below 0.
	/// </summary>
	private void FeverGaugePlus(float Value)
	{
		this.feverGauge += Value;
		if (this.feverGauge >= 100f && !PLAYER_DATA.isMultiMode)
		{
			this.feverGauge = 100f;
			return;
		}
		if (this.feverGauge >= 100f && PLAYER_DATA.isMultiMode)
		{
			this.feverGauge = 0f;
			this.feverBullet++;
			if (this.isManualFever)
			{
				this.m_FeverReadyObj.SetActive(true);
				this.m_FeverReadyText.text = this.feverBullet.ToString();
				this.PlaySound.audioClip = this.playerAudioClip[1];
				this.PlaySound.Play();
			}
		}
		else
		{
			if (this.feverGauge < 0f)
			{
				this.feverGauge = 0f;
			}
		}
	}
	/// <summary>
	/// Clears the fever level, which stops the extra combo in ComboPlus. It hides every fever
	/// effect, or in the combo-left layout shows level text 1.
	/// </summary>
	private void FeverEnd()
	{
		this.feverTime = 0f;
		this.nowFever = 0;
		if (!this.isComboLeft)
		{
			for (int i = 0; i < this.FeverFx.Length; i++)
			{
				this.FeverFx[i].SetActive(false);
				this.FeverFx2D[i].SetActive(false);
			}
		}
		if (this.isComboLeft)
		{
			this.m_LEFTSTATE_fever.text = "1";
		}
	}
	/// <summary>
	/// Raises the fever level by one, up to 6 with manual fever or 4 otherwise. It is blocked while
	/// the cooldown is positive, in multiplayer with no charge, and in single-player below a full
	/// gauge.
	/// </summary>
	private void FeverStart()
	{
		if (this.useFeverCoolTime > 0)
		{
			return;
		}
		int num = this.nowFever + 1;
		if (PLAYER_DATA.isMultiMode && this.feverBullet <= 0)
		{
			return;
		}
		if (!PLAYER_DATA.isMultiMode && this.feverGauge < 100f)
		{
			return;
		}
		if (this.isManualFever)
		{
			if (num > 6)
			{
				num = 6;
			}
		}
		else
		{
			if (num > 4)
			{
				num = 4;
			}
		}
		// Multiplayer spends one charge, sets the cooldown to 6 and reports the use. Single-player
		// empties the gauge instead.
		if (PLAYER_DATA.isMultiMode)
		{
			this.feverBullet--;
			this.useFeverCoolTime = 6;
			if (this.feverBullet == 0)
			{
				this.m_FeverReadyObj.SetActive(false);
			}
			this.m_FeverReadyText.text = this.feverBullet.ToString();
			TsMonoSingleton<CoreAsync>.Instance.Enter("usefever");
		}
		else
		{
			this.feverGauge = 0f;
		}
		this.nowFever = num;
		this.FeverOnTime = this.gameTime;
		this.PlaySound.audioClip = this.playerAudioClip[0];
		this.PlaySound.Play();
		// Higher levels last less time: 16, 14 and 12 for levels 1 to 3, and 10 for any higher
		// level.
		if (num == 1)
		{
			this.feverTime = 16f;
		}
		else
		{
			if (num == 2)
			{
				this.feverTime = 14f;
			}
			else
			{
				if (num == 3)
				{
					this.feverTime = 12f;
				}
				else
				{
					this.feverTime = 10f;
				}
			}
		}
		// At the top level the previous effect is turned off and the current one switched off and
		// back on, so it is re-enabled even when already showing. The combo-left layout shows the
		// level plus one as text instead.
		if ((num == 4 && !this.isManualFever) || (num == 6 && this.isManualFever))
		{
			if (!this.isComboLeft)
			{
				this.FeverFx[num - 2].SetActive(false);
				this.FeverFx[num - 1].SetActive(false);
				this.FeverFx[num - 1].SetActive(true);
				this.FeverFx2D[num - 2].SetActive(false);
				this.FeverFx2D[num - 1].SetActive(false);
				this.FeverFx2D[num - 1].SetActive(true);
				return;
			}
			this.m_LEFTSTATE_fever.text = (num + 1).ToString();
			return;
		}
		else
		{
			if (!this.isComboLeft)
			{
				this.FeverFx[num - 1].SetActive(true);
				this.FeverFx2D[num - 1].SetActive(true);
				// Below the top level only the current effect stays on; the one for the previous
				// level is hidden.
				if (num >= 2)
				{
					this.FeverFx[num - 2].SetActive(false);
					this.FeverFx2D[num - 2].SetActive(false);
					return;
				}
			}
			else
			{
				this.m_LEFTSTATE_fever.text = (num + 1).ToString();
			}
		}
	}
	/// <summary>
	/// Toggles pause. It is ignored after the final note, before the music starts, before the ready
	/// flag is set, during the countdown, after game over, or within the double-click guard.
	/// </summary>
	public void GamePauseButton()
	{
		if (this.gameTimeMs > this.finalNoteTime)
		{
			return;
		}
		if (!this.mainBgmPlayed)
		{
			return;
		}
		if (!this.mrReady)
		{
			return;
		}
		if (this.NowCountDownIng)
		{
			return;
		}
		if (this.gameOver)
		{
			return;
		}
		if (SGT.Global.bPreventDoubleClick)
		{
			return;
		}
		SGT.Global.PreventDoubleClick();
		// Resuming hands over to the ReturnToPlay coroutine and removes the popup. Pausing stops
		// both the game audio and MPC when MPC is present.
		if (this.nowPause)
		{
			base.StartCoroutine(this.ReturnToPlay());
			this.PausePopUpActive(false);
		}
		else
		{
			this.PausePopUpActive(true);
			this.nowPause = true;
			this.audio.Pause();
			if (this.MPC != null)
			{
				this.MPC.Pause();
			}
		}
	}
	/// <summary>
	/// Opening shows the NGUI root, hides the default canvas and creates a new popup from a prefab:
	/// the tour one in tour mode, else the dq one on that server type, else the default. Closing
	/// destroys that instance.
	/// </summary>
	private void PausePopUpActive(bool on)
	{
		if (on)
		{
			this.NGUI_ROOT.SetActive(true);
			this.DEFAULT_UI_CANVAS.SetActive(false);
			GameObject gameObject = null;
			if (SGT.Global.InGameBridge.MODE == InGameBridgeData.ePlayMode.TOUR)
			{
				gameObject = (GameObject)Resources.Load("Player/Prefab/InGame_PausePopUp_TOUR");
			}
			else
			{
				if (SGT.Global.ServerType == TsServerRouterSGT.eRoutingServerType.dq)
				{
					gameObject = (GameObject)Resources.Load("Player/Prefab/InGame_PausePopUp_DQ");
				}
				else
				{
					gameObject = (GameObject)Resources.Load("Player/Prefab/InGame_PausePopUp");
				}
			}
			this.PausePopUp = UnityEngine.Object.Instantiate<GameObject>(gameObject, Vector3.zero, Quaternion.identity);
			// The popup is placed under UIParent and then reset to the origin at unit scale in
			// that parent's space.
			this.PausePopUp.transform.parent = this.UIParent.transform;
			this.PausePopUp.transform.localPosition = Vector3.zero;
			this.PausePopUp.transform.localScale = Vector3.one;
			this.PausePopUp.SetActive(true);
			this.Log_PlayPause();
		}
		else
		{
			this.PausePopUp.SetActive(false);
			UnityEngine.Object.Destroy(this.PausePopUp);
		}
	}
	/// <summary>
	/// Unpauses only once, the first time all three readiness flags are set. Until then each call
	/// does nothing more than move the touch effects.
	/// </summary>
	public void SetStart()
	{
		if (this.SetStartFirst)
		{
			return;
		}
		if (this.mrReady && this.ptParsingReady && this.musicDataLoadingCompleted && !this.SetStartFirst)
		{
			this.SetStartFirst = true;
			this.nowPause = false;
		}
		// Moves each empty-touch effect and miss marker to x = -3000. m_MissRect needs at least as
		// many entries as m_EmptyTouchFxRect.
		for (int i = 0; i < this.m_EmptyTouchFxRect.Length; i++)
		{
			this.m_EmptyTouchFxRect[i].localPosition = new Vector3(-3000f, 0f, 0f);
			this.m_MissRect[i].localPosition = new Vector3(-3000f, 0f, 0f);
		}
	}
}
