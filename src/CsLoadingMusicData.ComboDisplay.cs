/*
 * Draws the rhythm game's combo counter and hit-judgement display once per frame, and converts
 * chart ticks to time using the tempo list. ComboDisplayFunc works in one of two modes: a text
 * mode that only rewrites labels, or a sprite mode that shows one digit object per decimal place
 * and animates the combo and judgement graphics by frame counters. The frame counters
 * nowComboFrame and nowJudgementFrame, together with the past* fields, carry state between calls,
 * and the past* fields are updated at the end of each call so the next call can tell what changed.
 * TickToTime adds up time across tempo segments of bpmValue.
 */
using UnityEngine;
using System;
using ICSharpCode.SharpZipLib.Zip;
using UnityEngine.UI;

public partial class CsLoadingMusicData : MonoBehaviour {

	//ここからコンボ.Update内で処理してください
	private void ComboDisplayFunc() {
		// Text mode writes the Text labels only when a value differs from the one seen on the
		// previous call, which avoids rebuilding the label every frame.
		if( isComboLeft){
			//★★★★左下 コンボ表示★★★★
			//テキスト
			if (nowCombo != pastCombo){
				m_LEFTSTATE_combo.text = nowCombo.ToString();
			}
			pastCombo = nowCombo;
			
			//判定
			if (nowJudgement != pastJudgement){
				// Judgement codes 1 to 4 map to PERFECT+, PERFECT, GOOD and MISS. Any other code
				// leaves the label as it was.
				if (nowJudgement == 1){
					m_LEFTSTATE_judgement.text = "PERFECT+";
				}
				else if (nowJudgement == 2){
					m_LEFTSTATE_judgement.text = "PERFECT";
				}
				else if (nowJudgement == 3){
					m_LEFTSTATE_judgement.text = "GOOD";
				}
				else if (nowJudgement == 4){
					m_LEFTSTATE_judgement.text = "MISS";
				}
			}

			//コンボと判定は一緒に更新する
			pastJudgement = nowJudgement;
		}
		else {
			//★★★★下部中央ネイティブ コンボ表示★★★★

			if (nowCombo != pastCombo){
				// Sprite mode uses a grid: the row is the decimal place (0 = ones up to 4 =
				// ten-thousands) and the column is the digit value. An object is shown by moving
				// it to vec_zero and hidden by moving it to vec_up. nativeComboAct records which
				// objects are shown, so hiding only touches visible ones. A combo of 0 hides
				// everything and draws nothing.
				if (nowCombo == 0){
					for (int i = 0;i < 10;i++){
						if (nativeComboAct[0,i]){nativeComboObj[0,i].localPosition = vec_up;nativeComboAct[0,i] = false;}
						if (nativeComboAct[1,i]){nativeComboObj[1,i].localPosition = vec_up;nativeComboAct[1,i] = false;}
						if (nativeComboAct[2,i]){nativeComboObj[2,i].localPosition = vec_up;nativeComboAct[2,i] = false;}
						if (nativeComboAct[3,i]){nativeComboObj[3,i].localPosition = vec_up;nativeComboAct[3,i] = false;}
						if (nativeComboAct[4,i]){nativeComboObj[4,i].localPosition = vec_up;nativeComboAct[4,i] = false;}
					}
					//ComboのX位置も調整　あと。行も
					if (isComboLeft){
						nowComboXPosition = comboXPosition_Left[0];
					} else {
						nowComboXPosition = comboXPosition[0];
					}
				}
				else if (nowCombo < 10){
					for (int i = 0;i < 10;i++){
						if (nativeComboAct[0,i]){nativeComboObj[0,i].localPosition = vec_up;nativeComboAct[0,i] = false;}
						if (nativeComboAct[1,i]){nativeComboObj[1,i].localPosition = vec_up;nativeComboAct[1,i] = false;}
						if (nativeComboAct[2,i]){nativeComboObj[2,i].localPosition = vec_up;nativeComboAct[2,i] = false;}
						if (nativeComboAct[3,i]){nativeComboObj[3,i].localPosition = vec_up;nativeComboAct[3,i] = false;}
						if (nativeComboAct[4,i]){nativeComboObj[4,i].localPosition = vec_up;nativeComboAct[4,i] = false;}
					}
					// For a single digit, nowCombo is itself the column in row 0. The material is
					// reset to opaque white because an earlier fade may have left it transparent.
					nativeComboAct[0,nowCombo] = true;
					nativeComboObj[0,nowCombo].localPosition = vec_zero;
					nativeComboMat[0,nowCombo].SetColor (string_Color, Color.white);
					//ComboのX位置も調整　あと。行も
					if (isComboLeft){
						nowComboXPosition = comboXPosition_Left[0];
					} else {
						nowComboXPosition = comboXPosition[0];
					}
				}
				else if (nowCombo < 100){
					for (int i = 0;i < 10;i++){
						if (nativeComboAct[0,i]){nativeComboObj[0,i].localPosition = vec_up;nativeComboAct[0,i] = false;}
						if (nativeComboAct[1,i]){nativeComboObj[1,i].localPosition = vec_up;nativeComboAct[1,i] = false;}
						if (nativeComboAct[2,i]){nativeComboObj[2,i].localPosition = vec_up;nativeComboAct[2,i] = false;}
						if (nativeComboAct[3,i]){nativeComboObj[3,i].localPosition = vec_up;nativeComboAct[3,i] = false;}
						if (nativeComboAct[4,i]){nativeComboObj[4,i].localPosition = vec_up;nativeComboAct[4,i] = false;}
					}
					// The digits are split out with % and /. For example, 47 gives column 7 in row
					// 0 and column 4 in row 1.
					nativeComboAct[0,nowCombo%10] = true;
					nativeComboObj[0,nowCombo%10].localPosition = vec_zero;
					nativeComboMat[0,nowCombo%10].SetColor (string_Color, Color.white);
					
					nativeComboAct[1,nowCombo/10] = true;
					nativeComboObj[1,nowCombo/10].localPosition = vec_zero;
					nativeComboMat[1,nowCombo/10].SetColor (string_Color, Color.white);
					//ComboのX位置も調整　あと。行も
					if (isComboLeft){
						// The X offset table is indexed by digit count minus one, so two-digit
						// combos use entry 1 and the number stays placed as it grows wider.
						nowComboXPosition = comboXPosition_Left[1];
					} else {
						nowComboXPosition = comboXPosition[1];
					}
				}
				else if (nowCombo < 1000){
					for (int i = 0;i < 10;i++){
						if (nativeComboAct[0,i]){nativeComboObj[0,i].localPosition = vec_up;nativeComboAct[0,i] = false;}
						if (nativeComboAct[1,i]){nativeComboObj[1,i].localPosition = vec_up;nativeComboAct[1,i] = false;}
						if (nativeComboAct[2,i]){nativeComboObj[2,i].localPosition = vec_up;nativeComboAct[2,i] = false;}
					}
					// Example: 347 gives ones 347%10 = 7, tens (347%100)/10 = 4 and hundreds
					// 347/100 = 3.
					nativeComboAct[0,nowCombo%10] = true;
					nativeComboObj[0,nowCombo%10].localPosition = vec_zero;
					nativeComboMat[0,nowCombo%10].SetColor (string_Color, Color.white);
					
					nativeComboAct[1,(nowCombo%100)/10] = true;
					nativeComboObj[1,(nowCombo%100)/10].localPosition = vec_zero;
					nativeComboMat[1,(nowCombo%100)/10].SetColor (string_Color, Color.white);

					nativeComboAct[2,(nowCombo/100)] = true;
					nativeComboObj[2,(nowCombo/100)].localPosition = vec_zero;
					nativeComboMat[2,(nowCombo/100)].SetColor (string_Color, Color.white);
					//ComboのX位置も調整　あと。行も
					if (isComboLeft){
						nowComboXPosition = comboXPosition_Left[2];
					} else {
						nowComboXPosition = comboXPosition[2];
					}
				}
				else if (nowCombo < 10000){
					for (int i = 0;i < 10;i++){
						if (nativeComboAct[0,i]){nativeComboObj[0,i].localPosition = vec_up;nativeComboAct[0,i] = false;}
						if (nativeComboAct[1,i]){nativeComboObj[1,i].localPosition = vec_up;nativeComboAct[1,i] = false;}
						if (nativeComboAct[2,i]){nativeComboObj[2,i].localPosition = vec_up;nativeComboAct[2,i] = false;}
						if (nativeComboAct[3,i]){nativeComboObj[3,i].localPosition = vec_up;nativeComboAct[3,i] = false;}
					}
					// Example: 2051 gives row 0 → 1, row 1 → 5, row 2 → 0 and row 3 → 2, so a zero
					// digit in the middle still shows its own object.
					nativeComboAct[0,nowCombo%10] = true;
					nativeComboObj[0,nowCombo%10].localPosition = vec_zero;
					nativeComboMat[0,nowCombo%10].SetColor (string_Color, Color.white);
					
					nativeComboAct[1,(nowCombo%100)/10] = true;
					nativeComboObj[1,(nowCombo%100)/10].localPosition = vec_zero;
					nativeComboMat[1,(nowCombo%100)/10].SetColor (string_Color, Color.white);

					nativeComboAct[2,(nowCombo%1000)/100] = true;
					nativeComboObj[2,(nowCombo%1000)/100].localPosition = vec_zero;
					nativeComboMat[2,(nowCombo%1000)/100].SetColor (string_Color, Color.white);

					nativeComboAct[3,(nowCombo/1000)] = true;
					nativeComboObj[3,(nowCombo/1000)].localPosition = vec_zero;
					nativeComboMat[3,(nowCombo/1000)].SetColor (string_Color, Color.white);
					//ComboのX位置も調整　あと。行も
					if (isComboLeft){
						nowComboXPosition = comboXPosition_Left[3];
					} else {
						nowComboXPosition = comboXPosition[3];
					}
				}
				else if (nowCombo < 100000){
					// This is the last branch. A combo of 100000 or more matches none of them, so
					// the digits on screen stay as they were, while pastCombo is still updated
					// below.
					for (int i = 0;i < 10;i++){
						if (nativeComboAct[0,i]){nativeComboObj[0,i].localPosition = vec_up;nativeComboAct[0,i] = false;}
						if (nativeComboAct[1,i]){nativeComboObj[1,i].localPosition = vec_up;nativeComboAct[1,i] = false;}
						if (nativeComboAct[2,i]){nativeComboObj[2,i].localPosition = vec_up;nativeComboAct[2,i] = false;}
						if (nativeComboAct[3,i]){nativeComboObj[3,i].localPosition = vec_up;nativeComboAct[3,i] = false;}
						if (nativeComboAct[4,i]){nativeComboObj[4,i].localPosition = vec_up;nativeComboAct[4,i] = false;}
					}
					nativeComboAct[0,nowCombo%10] = true;
					nativeComboObj[0,nowCombo%10].localPosition = vec_zero;
					nativeComboMat[0,nowCombo%10].SetColor (string_Color, Color.white);
					
					nativeComboAct[1,(nowCombo%100)/10] = true;
					nativeComboObj[1,(nowCombo%100)/10].localPosition = vec_zero;
					nativeComboMat[1,(nowCombo%100)/10].SetColor (string_Color, Color.white);

					nativeComboAct[2,(nowCombo%1000)/100] = true;
					nativeComboObj[2,(nowCombo%1000)/100].localPosition = vec_zero;
					nativeComboMat[2,(nowCombo%1000)/100].SetColor (string_Color, Color.white);

					nativeComboAct[3,(nowCombo%10000)/1000] = true;
					nativeComboObj[3,(nowCombo%10000)/1000].localPosition = vec_zero;
					nativeComboMat[3,(nowCombo%10000)/1000].SetColor (string_Color, Color.white);

					nativeComboAct[4,(nowCombo/10000)] = true;
					nativeComboObj[4,(nowCombo/10000)].localPosition = vec_zero;
					nativeComboMat[4,(nowCombo/10000)].SetColor (string_Color , Color.white);
					//ComboのX位置も調整　あと。行も
					if (isComboLeft){
						nowComboXPosition = comboXPosition_Left[4];
					} else {
						nowComboXPosition = comboXPosition[4];
					}
				}
			}

			//大きさを一定フレーム調整　またコンボの位置調整
			pastCombo = nowCombo;
			//フレームは6で割り切れるので、六段階作る
			float transData = 1f;
			// These are the easing steps for the combo pop-up over frames 0 to 5. The Y offset
			// rises 0, 0.33, 0.6, 0.8, 0.93, 1, so the movement slows as it nears the top.
			if (!isComboLeft){
				//フレームに沿って位置を調整
				switch (nowComboFrame){
					case 0:
						transData = 0f;
						break;
					case 1:
						transData = 0.33f;
						break;
					case 2:
						transData = 0.6f;
						break;
					case 3:
						transData = 0.8f;
						break;
					case 4:
						transData = 0.93f;
						break;
					case 5:
						transData = 1f;
						break;
				}
			} 
			// This is the base Y of the digit group. The eased offset is added to it below.
			float position_Y = 13f;
			if (isComboLeft){
				position_Y = 23f;
			}
			
			//コンボが0以下なら関係ないので無視
			if (nowCombo == 0){
			} else if (nowComboFrame < 6){
				// On frames 0 to 5 the group is placed at base plus the eased offset. Frame 6
				// snaps it to base + 1, and later frames leave the transform alone, so no
				// transform writes happen while the counter is at rest.
				nativeComboMaster.transform.localPosition = new Vector3(nowComboXPosition,position_Y + transData,0f);
			} else if (nowComboFrame == 6){
				nativeComboMaster.transform.localPosition = new Vector3(nowComboXPosition,position_Y + 1,0f);
			}
			// This counter advances on every call, including calls where the combo is 0.
			nowComboFrame++;

			//加えてアルファの部分を処理する。そのまま加える
			if (nowComboFrame >= 30 && nowComboFrame <= 60){
				// The alpha falls linearly over frames 30 to 60: frame 30 → 1.0, 45 → 0.5, 60 →
				// 0.0. The digit lookups repeat the decomposition used above, and only combos
				// below 10000 are faded here.
				Color alVal = Color.white;
				//30～60は0.0～1.0に変化　ハンデ30なので＋30足りない分が出るため引いてやる
				float alValNum = 1f - ((nowJudgementFrame-30)/ 30f);
				alVal.a = alValNum;
				if (nowCombo < 10){
					nativeComboMat[0,nowCombo].SetColor (string_Color, alVal);
				} else if (nowCombo < 100){
					nativeComboMat[0,nowCombo%10].SetColor (string_Color, alVal);
					nativeComboMat[1,nowCombo/10].SetColor (string_Color, alVal);
				} else if (nowCombo < 1000){
					nativeComboMat[0,(nowCombo%100)%10].SetColor (string_Color, alVal);
					nativeComboMat[1,(nowCombo%100)/10].SetColor (string_Color, alVal);
					nativeComboMat[2,(nowCombo/100)].SetColor (string_Color, alVal);
				} else if (nowCombo < 10000){
					nativeComboMat[0,((nowCombo%1000)%100)%10].SetColor (string_Color, alVal);
					nativeComboMat[1,((nowCombo%1000)%100)/10].SetColor (string_Color, alVal);
					nativeComboMat[2,(nowCombo%1000)/100].SetColor (string_Color, alVal);
					nativeComboMat[3,(nowCombo/1000)].SetColor (string_Color, alVal);
				}
			}

			// The counter is incremented before the switch, so the switch sees this call's frame
			// number.
			nowJudgementFrame++;
			//判定の位置調整
			transData = 3f;
			float transDataScale = 3f;

			if (!isComboLeft){
				
				// The judgement graphic eases in over frames 0 to 5: the Y offset goes 0 → 3 while
				// the scale shrinks 3.15 → 3. Every later frame uses the resting values 3 and 3.
				switch (nowJudgementFrame){
					case 0:
						transData = 0f;
						transDataScale = 3.15f;
						break;
					case 1:
						transData = 1f;
						transDataScale = 3.10f;
						break;
					case 2:
						transData = 1.8f;
						transDataScale = 3.06f;
						break;
					case 3:
						transData = 2.4f;
						transDataScale = 3.03f;
						break;
					case 4:
						transData = 2.8f;
						transDataScale = 3.01f;
						break;
					case 5:
						transData = 3f;
						transDataScale = 3f;
						break;
					default:
						transData = 3f;
						transDataScale = 3f;
						break;
				}
			}
			
			
			//判定の画像表示反映
			//判定はメイン部分に持っていったが一応コンボと一緒に更新する
			if (nowJudgement == 1 && pastJudgement != nowJudgement){
				if (!judgementDisActi[0]){
					JudgementDisplay[0].localPosition = vec_zero;
					judgementDisActi[0] = true;
				}
				if (judgementDisActi[1]){
					JudgementDisplay[1].localPosition = vec_up;
					judgementDisActi[1] = false;
				}
				if (judgementDisActi[2]){
					JudgementDisplay[2].localPosition = vec_up;
					judgementDisActi[2] = false;
				}
				if (judgementDisActi[3]){
					JudgementDisplay[3].localPosition = vec_up;
					judgementDisActi[3] = false;
				}
			}else if(nowJudgement == 2 && pastJudgement != nowJudgement){
				if (judgementDisActi[0]){
					JudgementDisplay[0].localPosition = vec_up;
					judgementDisActi[0] = false;
				}
				if (!judgementDisActi[1]){
					JudgementDisplay[1].localPosition = vec_zero;
					judgementDisActi[1] = true;
					judgementMaterials[1].SetColor (string_Color, Color.white);
				}
				if (judgementDisActi[2]){
					JudgementDisplay[2].localPosition = vec_up;
					judgementDisActi[2] = false;
				}
				if (judgementDisActi[3]){
					JudgementDisplay[3].localPosition = vec_up;
					judgementDisActi[3] = false;
				}
			}else if(nowJudgement == 3 && pastJudgement != nowJudgement){
				if (judgementDisActi[0]){
					JudgementDisplay[0].localPosition = vec_up;
					judgementDisActi[0] = false;
				}
				if (judgementDisActi[1]){
					JudgementDisplay[1].localPosition = vec_up;
					judgementDisActi[1] = false;
				}
				if (!judgementDisActi[2]){
					JudgementDisplay[2].localPosition = vec_zero;
					judgementDisActi[2] = true;
					judgementMaterials[2].SetColor (string_Color, Color.white);
				}
				if (judgementDisActi[3]){
					JudgementDisplay[3].localPosition = vec_up;
					judgementDisActi[3] = false;
				}
			}else if(nowJudgement == 4 && pastJudgement != nowJudgement){
				if (judgementDisActi[0]){
					JudgementDisplay[0].localPosition = vec_up;
					judgementDisActi[0] = false;
				}
				if (judgementDisActi[1]){
					JudgementDisplay[1].localPosition = vec_up;
					judgementDisActi[1] = false;
				}
				if (judgementDisActi[2]){
					JudgementDisplay[2].localPosition = vec_up;
					judgementDisActi[2] = false;
				}
				if (!judgementDisActi[3]){
					JudgementDisplay[3].localPosition = vec_zero;
					judgementDisActi[3] = true;
					judgementMaterials[3].SetColor (string_Color, Color.white);
				}
			}

			//PERFECT用アニメーションの場合実行
			if (nowJudgement == 1 && nowJudgementFrame == 1 && judgementDisActi[0]){
				judgementPerfectAni.Play();
			}

			//Judgementの表示処理
			
			float judgePos_X = 0.0f;
			float judgePos_Y = 19.84f;
			
			//30～60は0.0～1.0に変化　ハンデ30なので＋30足りない分が出るため引いてやる
			if (nowJudgementFrame >= 30 && nowJudgementFrame <= 60){
				Color alVal = Color.white;
				float alValNum = 1f - ((nowJudgementFrame-30)/ 30f);
				alVal.a = alValNum;
				
				if (nowJudgement >= 2){
					// The judgement code minus one gives the display index: 2 → 1 (PERFECT), 3 →
					// 2, 4 → 3.
					if (judgementDisActi[nowJudgement - 1]){
						judgementMaterials[nowJudgement - 1].SetColor(string_Color,alVal);
					}
				} else {
					if (judgementDisActi[0]){
						judgementPerfectAni.SetAlpha(alVal);
					}
				}
			} else if (nowJudgement == 0 || nowJudgementFrame > 60){
				if (judgementObjectActive){
					judgementObject.SetActive(false);
					judgementObjectActive = false;
				}
			} else if (nowComboFrame < 6){
				// SetActive is called only when the state actually flips, with
				// judgementObjectActive caching the last value set.
				if (!judgementObjectActive){
					judgementObject.SetActive(true);
					judgementObjectActive = true;
				}
				// Y is 19.84 − 3 + offset. Frame 0 gives 16.84 and frame 5 reaches the resting
				// 19.84.
				float JudgePosY = judgePos_Y - 3f + transData;
				// The cached previous Y and scale let unchanged frames skip the transform writes.
				if (judgementPastY != JudgePosY){
					judgementObject.transform.localPosition = new Vector3(judgePos_X,
						JudgePosY,0f);
					judgementPastY = JudgePosY;
				}
				if (judgementPastScale != transDataScale){
					judgementObject.transform.localScale = new Vector3(transDataScale,transDataScale,0f);
					judgementPastScale = transDataScale;
				}
			} else {
				// This is the resting position used once the pop-up frames are over.
				float JudgePosY = 19.84f;
				if (judgementPastY != JudgePosY){
					judgementObject.transform.localPosition = new Vector3(judgePos_X,
						judgePos_Y,0f);
					judgementPastY = JudgePosY;
				}
				if (judgementPastScale != transDataScale){
					judgementObject.transform.localScale = new Vector3(transDataScale,transDataScale,0f);
					judgementPastScale = transDataScale;
				}
			}
			
			//コンボと判定は一緒に更新する
			pastJudgement = nowJudgement;
		}
		//★★ここまで★★
		//--------------
	}
	//----------------
	
	
	//--------譜面表示■-------↓----
	
	Int32 TickToTime(Int32 tick)
	{
		// With two or fewer tempo entries, time is tick times the fixed factor tpmBaesu. Otherwise
		// the loop walks the segments in order: each segment that ends before tick adds its full
		// length, and the segment containing tick adds its partial length and stops the loop.
		if (bpmValue.Count <= 2){
			return ((Int32)(tpmBaesu * tick));
		} else {
			double tempoTime = 0;
			for (int i = 1;i < bpmValue.Count;i++){
				if (tick <= bpmValue[i].tick){
					// This is the partial segment: ticks since the segment start, scaled by
					// baseBpm / that segment's bpm. For example, at half of baseBpm each tick
					// costs twice tpmBaesu.
					tempoTime += (tick - bpmValue[i-1].tick) * ((baseBpm) / bpmValue[i-1].bpm * tpmBaesu);
					break;
				}else{
					// This is a full segment ending at or before tick. Its whole tick span is
					// scaled by its own tempo ratio and added to the total.
					tempoTime += (bpmValue[i].tick - bpmValue[i-1].tick) * ((baseBpm) / bpmValue[i-1].bpm * tpmBaesu);
				}
			}
			
			// Casting to Int32 drops the fractional part, truncating toward zero.
			return ((Int32)(tempoTime));
		}
	}
	//--------譜面表示■-------↑----

}
