/*
 * Turns a chart XML string into the per-line note tables, long-note links and note GameObjects
 * that the player scene uses, and adds AES helpers that turn strings into Base64 ciphertext and
 * back. ParserXml first reads the song header and the tempo list, then routes each note by its
 * track number into tap lists, long-note lists, special notes or background notes, applying the
 * mirror swap as it goes. From those lists it fills the shared fields (noteTime, noteColor,
 * longNoteLength, longNoteNextLine, the totals and the final times). Only after that does it
 * instantiate prefabs, because the spawning loops read those filled arrays. Tempo entries enter
 * bpmValue before any note tick is converted, and the collection and counter fields it touches are
 * only added to, never cleared.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

using System.Xml;

public partial class CsLoadingMusicData : MonoBehaviour 
{
    /// <summary>
    /// Parses the chart in str and leaves every result in class fields; it should run once per
    /// load, since bpmValue, specialNote, bgaNote, maxNote and totalNote are appended to or summed
    /// rather than reset. Any attribute that is parsed but holds a non-number makes int.Parse or
    /// double.Parse throw FormatException, which stops the load partway.
    /// </summary>
    void ParserXml(string str)
    {
        ArrayList tempList = new ArrayList();
        List<OriginNoteInfo> noteInfo_GR1 = new List<OriginNoteInfo>();
        List<OriginNoteInfo> noteInfo_GG = new List<OriginNoteInfo>();
        List<OriginNoteInfo> noteInfo_G1 = new List<OriginNoteInfo>();
        List<OriginNoteInfo> noteInfo_G2 = new List<OriginNoteInfo>();
        List<OriginNoteInfo> noteInfo_G3 = new List<OriginNoteInfo>();
        List<OriginNoteInfo> noteInfo_G4 = new List<OriginNoteInfo>();
        List<OriginNoteInfo> noteInfo_G5 = new List<OriginNoteInfo>();
        List<OriginNoteInfo> noteInfo_GR2 = new List<OriginNoteInfo>();
        tempList.Add(noteInfo_GR1);
        tempList.Add(noteInfo_G1);
        tempList.Add(noteInfo_G2);
        tempList.Add(noteInfo_G3);
        tempList.Add(noteInfo_G4);
        tempList.Add(noteInfo_G5);
        tempList.Add(noteInfo_GG);
        tempList.Add(noteInfo_GR2);

        // Seven per-line lists for long-note entries (track 0 to 6 notes that carry an ins
        // attribute), indexed by trackidx - 1; each entry is the converted time.
        ArrayList tempLNoteArr = new ArrayList();
        ArrayList tempLNote1Arr = new ArrayList();
        ArrayList tempLNote2Arr = new ArrayList();
        ArrayList tempLNote3Arr = new ArrayList();
        ArrayList tempLNote4Arr = new ArrayList();
        ArrayList tempLNote5Arr = new ArrayList();
        ArrayList tempLNote6Arr = new ArrayList();
        ArrayList tempLNote7Arr = new ArrayList();
        tempLNoteArr.Add(tempLNote1Arr);
        tempLNoteArr.Add(tempLNote2Arr);
        tempLNoteArr.Add(tempLNote3Arr);
        tempLNoteArr.Add(tempLNote4Arr);
        tempLNoteArr.Add(tempLNote5Arr);
        tempLNoteArr.Add(tempLNote6Arr);
        tempLNoteArr.Add(tempLNote7Arr);

        // Parallel to tempLNoteArr at the same index and position, holding the ins value that
        // later becomes the entry's noteColor and decides whether it starts, continues or ends a
        // long note.
        ArrayList tempLNoteArr_line = new ArrayList();
        ArrayList tempLNote1Arr_line = new ArrayList();
        ArrayList tempLNote2Arr_line = new ArrayList();
        ArrayList tempLNote3Arr_line = new ArrayList();
        ArrayList tempLNote4Arr_line = new ArrayList();
        ArrayList tempLNote5Arr_line = new ArrayList();
        ArrayList tempLNote6Arr_line = new ArrayList();
        ArrayList tempLNote7Arr_line = new ArrayList();
        tempLNoteArr_line.Add(tempLNote1Arr_line);
        tempLNoteArr_line.Add(tempLNote2Arr_line);
        tempLNoteArr_line.Add(tempLNote3Arr_line);
        tempLNoteArr_line.Add(tempLNote4Arr_line);
        tempLNoteArr_line.Add(tempLNote5Arr_line);
        tempLNoteArr_line.Add(tempLNote6Arr_line);
        tempLNoteArr_line.Add(tempLNote7Arr_line);

        XmlDocument xmld = new XmlDocument();
        // LoadXml throws XmlException on malformed text before any field has been touched.
        xmld.LoadXml(str);
        // With one songinfo node this loop runs once; if there are several, the last one's values
        // win.
        XmlNodeList xnList = xmld.SelectNodes("/root/header/songinfo");

        foreach (XmlNode xnd in xnList)
        {
            // end_tick is kept for the TickToTime call near the end that sets finalNoteTime.
            this.end_tick = int.Parse(((XmlElement)xnd).GetAttribute("end_tick"));
            int tick = int.Parse(((XmlElement) xnd).GetAttribute("tick"));
            int ms = int.Parse(((XmlElement) xnd).GetAttribute("ms"));
            baseBpm = double.Parse(((XmlElement) xnd).GetAttribute("tempo"));
            // tpmBaesu is milliseconds per tick from the header, e.g. ms 500 and tick 480 give
            // about 1.0417; it later converts note durations. Because ms is cast to double, a tick
            // of 0 yields infinity or NaN instead of throwing.
            tpmBaesu = (double) ms / tick;
        }
        xnList = xmld.SelectNodes("/root/tempo/tempo");
        foreach (XmlNode xnd in xnList)
        {
            if (xnd.Name == "tempo")
            {
                BpmInfo bpmInfo = new BpmInfo();
                bpmInfo.bpm = double.Parse(((XmlElement) xnd).GetAttribute("tempo"));
                bpmInfo.tick = int.Parse(((XmlElement) xnd).GetAttribute("tick"));
                bpmValue.Add(bpmInfo);

                if (bpmValue.Count == 1)
                {
                    // beat4Sec comes from the first tempo only: 60000 / bpm * 4, so 120 bpm gives
                    // 2000.
                    beat4Sec = 60000/(float)bpmInfo.bpm*4;
                }
            }
        }

        // Appends one more entry after all real tempo changes that repeats the first tempo at tick
        // 1000000000; bpmValue[0] must already exist, so a chart without any tempo node throws
        // here.
        BpmInfo lastBpmInfo = new BpmInfo();
        lastBpmInfo.bpm = bpmValue[0].bpm;
        lastBpmInfo.tick = 1000000000;
        bpmValue.Add(lastBpmInfo);
        xnList = xmld.SelectNodes("/root/note_list/track");
        foreach (XmlNode xnd in xnList)
        {
            // GetAttribute returns an empty string for a missing attribute, so the IsNullOrEmpty
            // test is what skips tracks without idx.
            if (((XmlElement) xnd).GetAttribute("idx") != null &&
                !string.IsNullOrEmpty(((XmlElement) xnd).GetAttribute("idx")))
            {
                int track = int.Parse(((XmlElement) xnd).GetAttribute("idx"));

                // Only direct note children of this track are read.
                XmlNodeList noteList = xnd.SelectNodes("note");

                foreach (XmlNode note in noteList)
                {
                    XmlElement elmt = (XmlElement) note;
                    int trackidx = 0;
                    if (isMirror)
                    {
                        if (track == 0 || track == 9)
                        {
                            trackidx = 7;
                            goto Escape;
                        }
                    }

                    if (isMirror)
                    {
                        if (track == 1 || track == 10)
                        {
                            trackidx = 6;
                            goto Escape;
                        }
                    }

                    if (isMirror)
                    {
                        if (track == 2 || track == 11)
                        {
                            trackidx = 5;
                            goto Escape;
                        }
                    }

                    if (isMirror)
                    {
                        if (track == 3 || track == 12)
                        {
                            trackidx = 4;
                            goto Escape;
                        }
                    }

                    if (isMirror)
                    {
                        if (track == 4 || track == 13)
                        {
                            trackidx = 3;
                            goto Escape;
                        }
                    }

                    if (isMirror)
                    {
                        if (track == 5 || track == 14)
                        {
                            trackidx = 2;
                            goto Escape;
                        }
                    }

                    if (isMirror)
                    {
                        if (track == 6 || track == 15)
                        {
                            trackidx = 1;
                            goto Escape;
                        }
                    }

                    // Normal mapping: track n or n + 9 goes to line n + 1 for n from 0 to 6, so
                    // tracks 9 to 15 share lines with 0 to 6.
                    if (track == 0 || track == 9)
                    {
                        trackidx = 1;
                    }
                    else if (track == 1 || track == 10)
                    {
                        trackidx = 2;
                    }
                    else if (track == 2 || track == 11)
                    {
                        trackidx = 3;
                    }
                    else if (track == 3 || track == 12)
                    {
                        trackidx = 4;
                    }
                    else if (track == 4 || track == 13)
                    {
                        trackidx = 5;
                    }
                    else if (track == 5 || track == 14)
                    {
                        trackidx = 6;
                    }
                    else if (track == 6 || track == 15)
                    {
                        trackidx = 7;
                    }
                    else
                    {
                        // Track 30 notes only add a time to bgaNote and are placed on no line; the
                        // first one's time times 1000 becomes firstBgaNoteTime.
                        if (track == 30)
                        {
                            OriginNoteInfo bgaInfo = new OriginNoteInfo(); 
                            bgaInfo.time = TickToTime(int.Parse(elmt.GetAttribute("tick")));
                            bgaNote.Add(bgaInfo);
                            if (bgaNote.Count == 1)
                            {
                                firstBgaNoteTime = (int) (bgaInfo.time*1000);
                            }
                            continue;
                        }
                        else if(track == 31)
                        {
                            // Track 31 goes to tempList slot 0, the list read for mrStartTimming
                            // below.
                            trackidx = 0;
                        }
                        else
                        {
                            // Tracks 7 and 8 become special notes on side 0 or 1, swapped in
                            // mirror mode; attr is optional and left at its default when absent.
                            if (track == 7 || track == 8)
                            {
                                SpecialNote tempNote = new SpecialNote();
                                tempNote.time = TickToTime(int.Parse(elmt.GetAttribute("tick")));
                                if (isMirror)
                                {
                                    if (track == 7){ tempNote.line = 1; }
                                    if (track == 8){ tempNote.line = 0; }
                                }
                                else
                                {
                                    if (track  == 7){ tempNote.line = 0; }
                                    if (track  == 8){ tempNote.line = 1; }
                                }
                                if (!string.IsNullOrEmpty(elmt.GetAttribute("attr")))
                                    tempNote.attr = int.Parse(elmt.GetAttribute("attr"));
                                specialNote.Add(tempNote);
                                continue;
                            }
                            else
                            {
                                // Any other track number is dropped.
                                continue;
                            }
                        }
                    }
                // Plain notes: every track 31 note and each track 0 to 6 note without ins go to
                // the tap list; track 31 gets color 0, the others color 1, or 2 when attr is
                // present.
                Escape:
                    if (track == 31 || (string.IsNullOrEmpty(elmt.GetAttribute("ins")) && track <= 6))
                    {
                        OriginNoteInfo noteinfo = new OriginNoteInfo();
                        noteinfo.time = TickToTime(int.Parse(elmt.GetAttribute("tick")));
                        if (track == 31)
                        {
                            noteinfo.color = 0;
                        }
                        else
                        {
                            if (string.IsNullOrEmpty(elmt.GetAttribute("attr")))
                            {
                                noteinfo.color = 1;
                            }
                            else
                            {
                                noteinfo.color = 2;
                            }
                            // A tap with dur of at least 5 also gets color 2 joint notes every 50
                            // units after its start, e.g. dur 480 with tpmBaesu 0.5 gives 240 / 50
                            // = 4, so joints at startTime + 50, 100 and 150, and the head note is
                            // added after them.
                            if (!string.IsNullOrEmpty(elmt.GetAttribute("dur")) &&
                                int.Parse(elmt.GetAttribute("dur")) >= 5)
                            {
                                float startTime = TickToTime(int.Parse(elmt.GetAttribute("tick")));
                                // The int cast applies to dur * tpmBaesu before the integer
                                // division by 50, so fractions are dropped at both steps.
                                int longNoteJoint = (int) (int.Parse(elmt.GetAttribute("dur"))*(float) tpmBaesu)/50;

                                for (int j = 1; j < longNoteJoint; j++)
                                {
                                    OriginNoteInfo jointNoteinfo = new OriginNoteInfo();
                                    jointNoteinfo.time = startTime + 50*j;
                                    jointNoteinfo.color = 2;
                                    // num records the list size at insertion; the lists are sorted
                                    // by time later, after which num need not match a note's
                                    // position.
                                    jointNoteinfo.num = ((List<OriginNoteInfo>) tempList[trackidx]).Count;
                                    ((List<OriginNoteInfo>) tempList[trackidx]).Add(jointNoteinfo);
                                }
                            }
                        }

                        // Track 31 notes skip the joint logic entirely and only get this single
                        // entry.
                        noteinfo.num = ((List<OriginNoteInfo>) tempList[trackidx]).Count;
                        ((List<OriginNoteInfo>) tempList[trackidx]).Add(noteinfo);
                    }
                    else
                    {
                        // Tracks 9 to 15 always reach this branch, whatever their ins value, and
                        // become color 10 notes on the tap line that the mapping above chose.
                        if (track >= 9 && track <= 15) //임시 배드넘배
                        {
                            OriginNoteInfo noteinfo = new OriginNoteInfo();
                            noteinfo.time = TickToTime(int.Parse(elmt.GetAttribute("tick")));
                            noteinfo.color = 10;
                            noteinfo.num = ((List<OriginNoteInfo>) tempList[trackidx]).Count;
                            ((List<OriginNoteInfo>) tempList[trackidx]).Add(noteinfo);
                        }
                        else
                        {
                            // Track 0 to 6 notes with ins go to the long-note lists in document
                            // order; trackidx is 1 to 7 here, so trackidx - 1 stays in range.
                            if (track <= 6)
                            {
                                ((ArrayList) tempLNoteArr[trackidx - 1])
                                    .Add(TickToTime(int.Parse(elmt.GetAttribute("tick"))));
                                ((ArrayList) tempLNoteArr_line[trackidx - 1]).Add(int.Parse(elmt.GetAttribute("ins")));
                            }
                        }
                    }
                }
            }
        }

        // The tap lists are not sorted yet, so mrStartTimming comes from the first track 31 note
        // in document order, divided by 1000.
        if (noteInfo_GR1.Count > 0 && noteInfo_GR1[0] != null)
        {
            mrStartTimming = noteInfo_GR1[0].time/1000;
            mrStartTimming = mrStartTimming;
        }
        else
        {
            Debug.Log("Player -> ERROR : START MR TIMMING is NOTING..");
        }
        // Likewise the last track 31 note in document order; it stays 0 when there is none.
        float lastMRTimming = 0;
        if (noteInfo_GR1.Count > 0)
            lastMRTimming = noteInfo_GR1[noteInfo_GR1.Count - 1].time;

        for (int i = 0; i < 7; i++)
        {
            lineStarTotalNote[i] = ((List<OriginNoteInfo>) tempList[i + 1]).Count;
        }

        for (int i = 0; i < 7; i++)
        {
            lineStarTotalNote[i + 7] = ((ArrayList) tempLNoteArr[i]).Count;
        }


        // maxLineNote is the widest row and sizes every per-line array; long-note counts are
        // doubled, so 40 taps on one line and 25 long entries on another give max(40, 50) = 50.
        for (int i = 0; i < 14; i++)
        {
            maxNote = maxNote + lineStarTotalNote[i];
            if (i <= 6)
            {
                if (maxLineNote < lineStarTotalNote[i])
                {
                    maxLineNote = lineStarTotalNote[i];
                }
            }
            else
            {
                if (maxLineNote < lineStarTotalNote[i]*2)
                {
                    maxLineNote = lineStarTotalNote[i]*2;
                }
            }
        }
        // Counts special notes per side; a line value other than 0 or 1 is not counted.
        for (int i = 0, j = specialNote.Count; i < j; i++)
        {
            if (specialNote[i].line == 0)
            {
                specialNoteTotalCnt[0] = specialNoteTotalCnt[0] + 1;
            }
            else if (specialNote[i].line == 1)
            {
                specialNoteTotalCnt[1] = specialNoteTotalCnt[1] + 1;
            }
        }

        if (specialNoteTotalCnt[0] > specialNoteTotalCnt[1])
        {
            specialNoteTotalMax = specialNoteTotalCnt[0];
        }
        else
        {
            specialNoteTotalMax = specialNoteTotalCnt[1];
        }

        // Dims the first left or right special guide to 10 percent alpha when that side has at
        // least one special note.
        Color colorTemp = Color.white;
        colorTemp.a = 0.1f;
        if (specialNoteTotalCnt[0] != 0)
        {
            SpecialNoteLeft[0].transform.GetComponent<SpriteRenderer>().material.SetColor(string_Color, colorTemp);
        }
        if (specialNoteTotalCnt[1] != 0)
        {
            SpecialNoteRight[0].transform.GetComponent<SpriteRenderer>().material.SetColor(string_Color, colorTemp);
        }
        // Rows get maxLineNote + 1 slots, one past the widest row; rows 0 to 6 hold taps and rows
        // 7 to 13 long-note entries.
        noteTime = new int[14][];
        noteColor = new int[14][];
        for (int i = 0; i < 14; i++)
        {
            noteTime[i] = new int[maxLineNote + 1];
            noteColor[i] = new int[maxLineNote + 1];
        }

        noteTimeSpecial = new int[2][];
        for (int i = 0; i < noteTimeSpecial.Length; i++)
        {
            noteTimeSpecial[i] = new int[specialNoteTotalMax + 1];
        }


        // The state and long-note arrays get exactly maxLineNote slots, one fewer than noteTime
        // and noteColor.
        noteStateFinal = new int[14][];
        for (int i = 0; i < 14; i++)
        {
            noteStateFinal[i] = new int[maxLineNote];
        }

        specialNoteStateFinal = new int[2][];
        for (int i = 0; i < 2; i++)
        {
            specialNoteStateFinal[i] = new int[specialNoteTotalMax];
        }
        longNoteLength = new int[7][];
        for (int i = 0; i < 7; i++)
        {
            longNoteLength[i] = new int[maxLineNote];
        }
        longNoteNextLine = new int[7][];
        for (int i = 0; i < 7; i++)
        {
            longNoteNextLine[i] = new int[maxLineNote];
        }
        longNotePassSign = new int[7][];
        for (int i = 0; i < 7; i++)
        {
            longNotePassSign[i] = new int[maxLineNote];
        }

        // Sorts all eight tap lists by time so rows 0 to 6 become time-ordered; the long-note
        // lists are not sorted and keep document order.
        for (int i = 0; i < tempList.Count; i++)
        {
            ((List<OriginNoteInfo>) tempList[i]).Sort(
                delegate(OriginNoteInfo c1, OriginNoteInfo c2) { return c1.time.CompareTo(c2.time); });
        }

        // Copies line j's sorted taps into row j, padding unused slots with time 0 and color 1;
        // Convert.ToInt32 rounds the float time to the nearest integer, ties to even.
        for (int i = 0; i < maxLineNote; i++)
        {
            for (int j = 0; j < 7; j++)
            {
                if (i < ((List<OriginNoteInfo>) tempList[j + 1]).Count)
                {
                    noteTime[j][i] = System.Convert.ToInt32(((List<OriginNoteInfo>) tempList[j + 1])[i].time);
                    noteColor[j][i] = System.Convert.ToInt32(((List<OriginNoteInfo>) tempList[j + 1])[i].color);
                }
                else
                {
                    noteTime[j][i] = 0;
                    noteColor[j][i] = 1;
                }
            }
        }

        // Each special note goes into the next free slot of its side, in specialNote order, which
        // is document order.
        int[] tempSpecialNoteLine = {0, 0};
        int specialNoteLine = 0;
        for (int i = 0, j = specialNote.Count; i < j; i++)
        {
            if (specialNote[i].line == 0)
            {
                specialNoteLine = 0;
            }
            else
            {
                specialNoteLine = 1;
            }
            noteTimeSpecial[specialNoteLine][tempSpecialNoteLine[specialNoteLine]] = (int) specialNote[i].time;
            tempSpecialNoteLine[specialNoteLine]++;
        }

        // Long rows 7 to 13 take the time and the ins value as color; unused slots get time
        // 100000000 and color 1, and every pass sign starts at 0.
        for (int i = 0; i < 7; i++)
        {
            for (int j = 0; j < maxLineNote; j++)
            {
                if (j < ((ArrayList) tempLNoteArr[i]).Count)
                {
                    noteTime[i + 7][j] = System.Convert.ToInt32(((ArrayList) tempLNoteArr[i])[j]);
                    noteColor[i + 7][j] = System.Convert.ToInt32(((ArrayList) tempLNoteArr_line[i])[j]);
                    longNotePassSign[i][j] = 0;
                }
                else
                {
                    noteTime[i + 7][j] = 100000000;
                    noteColor[i + 7][j] = 1;
                    longNotePassSign[i][j] = 0;
                }
            }
        }

        //롱노트 만부.
        for (int i = 0; i < 7; i++)
        {
            for (int j = 0; j < maxLineNote; j++)
            {
                if (j < lineStarTotalNote[7 + i]) //앞에 tap노트
                {
                    if (noteColor[7 + i][j] == 4 || noteColor[7 + i][j] == 5) //롱노트 시작하는거
                    {
                        int startT = noteTime[7 + i][j];
                        SortedList tempNowLFoward = new SortedList();
                        for (int k = 0; k < 7; k++)
                        {
                            for (int l = 0; l < lineStarTotalNote[7 + k]; l++)
                            {
                                if (noteTime[7 + k][l] > startT)
                                {
                                    if (noteColor[7 + k][l] == 5 || noteColor[7 + k][l] == 6)
                                    {
                                        if (!tempNowLFoward.ContainsKey(noteTime[7 + k][l]))
                                            tempNowLFoward.Add(noteTime[7 + k][l], string.Empty + k + "," + l);
                                    }
                                }
                            }
                        }
                        // The value is "k,l", and only k, the line index 0 to 6, is kept; with no
                        // later 5 or 6 anywhere the list is empty and GetByIndex(0) throws
                        // ArgumentOutOfRangeException, ending the parse.
                        string tempKey = tempNowLFoward.GetByIndex(0).ToString();
                        tempKey = tempKey.Substring(0, tempKey.IndexOf(","));
                        int endT = (int) tempNowLFoward.GetKey(0);
                        longNoteLength[i][j] = endT - startT;
                        longNoteNextLine[i][j] = System.Convert.ToInt32(tempKey);
                    }
                    else if (noteColor[7 + i][j] == 6)
                    {
                        // An end entry (color 6) gets no segment of its own.
                        longNoteLength[i][j] = 0;
                        longNoteNextLine[i][j] = 0;
                    }
                }
            }

            // The same linking for the second chain: colors 7 and 8 look for the earliest later 8
            // or 9.
            for (int j = 0; j < maxLineNote; j++)
            {
                if (j < lineStarTotalNote[7 + i])  //뒤에 tap노트
                {
                    if (noteColor[7 + i][j] == 7 || noteColor[7 + i][j] == 8)
                    {
                        int startT = noteTime[7 + i][j];
                        SortedList tempNowLBack = new SortedList();
                        for (int k = 0; k < 7; k++)
                        {
                            for (int l = 0; l < lineStarTotalNote[7 + k]; l++)
                            {
                                if (noteTime[7 + k][l] > startT)
                                {
                                    if (noteColor[7 + k][l] == 8 || noteColor[7 + k][l] == 9)
                                    {
                                        if (!tempNowLBack.ContainsKey(noteTime[7 + k][l]))
                                            tempNowLBack.Add(noteTime[7 + k][l], string.Empty + k + "," + l);
                                    }
                                }
                            }
                        }
                        string tempKey = string.Empty;
                        int endT = 0;
                        // An empty candidate list lands in the catch, which logs startT and leaves
                        // endT at 0.
                        try
                        {
                            tempKey = tempNowLBack.GetByIndex(0).ToString();
                            tempKey = tempKey.Substring(0, tempKey.IndexOf(","));
                            endT = (int) tempNowLBack.GetKey(0);
                        }
                        catch
                        {
                            Debug.LogError("패턴 에러 :: startTime : " + startT);
                        }
                        longNoteLength[i][j] = endT - startT;

                        longNoteNextLine[i][j] = System.Convert.ToInt32(tempKey);
                    }
                    else if (noteColor[7 + i][j] == 9)
                    {
                        // Color 9 ends this chain, like color 6 above.
                        longNoteLength[i][j] = 0;
                        longNoteNextLine[i][j] = 0;
                    }
                }
            }
        }

        // finalNoteTime becomes the latest last entry among rows with more than two entries; a
        // long row's last entry is last in document order, and when a long row wins, its linked
        // length is added.
        finalNoteTime = 0;
        bool finalTimeSortFind = false;
        int finalTimeSort = 0;
        for (int i = 0; i < 14; i++)
        {
            if (lineStarTotalNote[i] > 2 && finalNoteTime < noteTime[i][lineStarTotalNote[i] - 1])
            {
                finalNoteTime = noteTime[i][lineStarTotalNote[i] - 1];
                if (i <= 6)
                {
                    finalTimeSortFind = false;
                }
                else
                {
                    finalTimeSort = i;
                    finalTimeSortFind = true;
                }
            }
        }

        // E.g. a long row whose last entry is at 90000 with length 1500 gives 91500.
        if (finalTimeSortFind)
            finalNoteTime = finalNoteTime + longNoteLength[finalTimeSort - 7][lineStarTotalNote[finalTimeSort] - 1];

        // specialNote is in document order, so its last element decides here.
        if (specialNote.Count > 0 && specialNote[specialNote.Count - 1].time > finalNoteTime)
        {
            finalNoteTime = (int)specialNote[specialNote.Count - 1].time;
        }

        // allComboCheckTime keeps this note-based time; finalNoteTime is then raised to
        // lastMRTimming and finally replaced by the time of the header's end_tick.
        allComboCheckTime = finalNoteTime;

        if (finalNoteTime < (int) lastMRTimming)
        {
            finalNoteTime = (int) lastMRTimming;
        }

        finalNoteTime = TickToTime(end_tick);
        // totalNote sums taps, long-note entries and the special notes of both sides.
        for (int i = 0; i < 7; i++)
        {
            totalNote += lineStarTotalNote[i];
        }

        for (int i = 0; i < 7; i++)
        {
            totalNote += lineStarTotalNote[i + 7];
            for (int j = 0; j < lineStarTotalNote[i + 7]; j++)
            {
                // Each long entry adds length / 50 ticks, with a floor of 3 for any nonzero
                // length: 100 gives 2, raised to 3, 400 gives 8, and 0 gives 0.
                int tempTick = longNoteLength[i][j]/50;
                if (tempTick <= 3 && longNoteLength[i][j] != 0)
                {
                    tempTick = 3;
                }
                totalLongNoteTick += tempTick;
            }
        }

        totalNote += specialNoteTotalCnt[0];
        totalNote += specialNoteTotalCnt[1];

        // Object arrays are sized by exact counts, unlike the maxLineNote-wide data arrays;
        // longNoteState is filled with fresh objects here and each one is replaced in the spawning
        // loop.
        whiteNoteTran = new GameObject[14][];

        for (int i = 0; i < 14; i++)
        {
            whiteNoteTran[i] = new GameObject[lineStarTotalNote[i]];
        }

        SpecialNoteTran = new GameObject[2][];
        for (int i = 0; i < 2; i++)
        {
            SpecialNoteTran[i] = new GameObject[specialNoteTotalCnt[i]];
        }


        longNoteTran = new GameObject[7][];
        longNoteState = new CsLoadingMusicData.StemState[7][];
        for (int i = 0; i < 7; i++)
        {
            longNoteTran[i] = new GameObject[lineStarTotalNote[i + 7]];
            longNoteState[i] = new CsLoadingMusicData.StemState[lineStarTotalNote[i + 7]];
            for (int j = 0; j < lineStarTotalNote[i + 7]; j++)
            {
                longNoteState[i][j] = new CsLoadingMusicData.StemState();
            }
        }

        // Prefabs load from Resources; SpecialNote is loaded twice, once for color 10 taps and
        // once for the side guides.
        GameObject whiteNoteOrigin = Resources.Load("Player/Prefab/WhiteNote") as GameObject;
        GameObject yellowNoteOrigin = Resources.Load("Player/Prefab/YellowNote") as GameObject;
        GameObject specialNoteOrigin = Resources.Load("Player/Prefab/SpecialNote") as GameObject;
        GameObject longNoteOrigin = Resources.Load("Player/Prefab/LongNote") as GameObject;
        GameObject longNoteDotOrigin = Resources.Load("Player/Prefab/LongNoteDot") as GameObject;
        GameObject longNoteLineOrigin = Resources.Load("Player/Prefab/LongNoteLine") as GameObject;
        GameObject specialNoteHitOrigin = Resources.Load("Player/Prefab/SpecialNote") as GameObject;

        //라인 노트 생성
        for (int i = 0; i < 7; i++)
        {
            // Color 1 taps use WhiteNote, 2 YellowNote and any other color, here only 10, the
            // SpecialNote prefab; all spawn at (0, 100, -200) under NoteLine_1 to NoteLine_7,
            // which must exist or GameObject.Find returns null and .transform throws.
            for (int j = 0; j < lineStarTotalNote[i]; j++)
            {
                if (noteColor[i][j] == 1)
                {
                    whiteNoteTran[i][j] = Instantiate(whiteNoteOrigin, new Vector3(0f, 100f, -200f), Quaternion.identity);
                }
                else if (noteColor[i][j] == 2)
                {
                    whiteNoteTran[i][j] = Instantiate(yellowNoteOrigin, new Vector3(0f, 100f, -200f), Quaternion.identity);
                }
                else
                {
                    whiteNoteTran[i][j] = Instantiate(specialNoteOrigin, new Vector3(0f, 100f, -200f), Quaternion.identity);
                }
                whiteNoteTran[i][j].transform.parent = GameObject.Find("NoteLine_" + (i + 1)).transform;
                // Color 10 keeps full scale and tilts -90 degrees; the others shrink to (0.3, 0.3,
                // 0.5) and tilt -60.
                if (noteColor[i][j] == 10)
                {
                    whiteNoteTran[i][j].transform.localScale = Vector3.one;
                    whiteNoteTran[i][j].transform.Rotate(-90f, 0, 0);
                }
                else
                {
                    whiteNoteTran[i][j].transform.localScale = new Vector3(0.3f, 0.3f, 0.5f);
                    whiteNoteTran[i][j].transform.Rotate(-60f, 0, 0);
                }

            }
        }

        // One hit object per special note, parented under SpecialGuide_1 or SpecialGuide_2 by
        // side.
        for(int i = 0; i < 2; i++){
           for (int j = 0; j < specialNoteTotalCnt[i]; j++) {       
                SpecialNoteTran[i][j] = Instantiate(specialNoteHitOrigin, new Vector3(0f, 100f, -200f), Quaternion.identity);
                SpecialNoteTran[i][j].transform.parent = GameObject.Find("SpecialGuide_" + (i+1)).transform;
                SpecialNoteTran[i][j].transform.localScale = new Vector3(0.75f, 0.75f, 0.75f);
                SpecialNoteTran[i][j].transform.Rotate(-60f, 0, 0);
            }
       
        } 

     

        // Rows 7 to 13 map to NoteLine_1 to NoteLine_7; colors 1, 4 and 7 use the LongNote prefab
        // and all others LongNoteDot.
        for (int i = 7; i < 14; i++)
        {
            for (int j = 0; j < lineStarTotalNote[i]; j++)
            {
                if (noteColor[i][j] == 1 || noteColor[i][j] == 4 || noteColor[i][j] == 7)
                {
                    whiteNoteTran[i][j] = Instantiate(longNoteOrigin, new Vector3(0f, 100f, -200f), Quaternion.identity);
                }
                else
                {
                    whiteNoteTran[i][j] = Instantiate(longNoteDotOrigin, new Vector3(0f, 100f, -200f), Quaternion.identity);
                }
                whiteNoteTran[i][j].transform.parent = GameObject.Find("NoteLine_" + (i + 1 - 7)).transform;
    
                if (noteColor[i][j] == 1 || noteColor[i][j] == 4 || noteColor[i][j] == 7)
                {
                    whiteNoteTran[i][j].transform.localScale = new Vector3(0.3f, 0.3f, 0.5f);
                    whiteNoteTran[i][j].transform.Rotate(-60f, 0, 0);
                }
                else if (noteColor[i][j] != 0)
                {
                    //롱노트 END부분은 크기와 회전을 그대로 둔다
                    whiteNoteTran[i][j].transform.localScale = new Vector3(1f, 1f, 1f);
                    whiteNoteTran[i][j].transform.Rotate(-60f, 0, 0);
                }

                // Each long entry also gets a segment from its own lane's x to the linked lane's
                // x, with height length / noteSpeed.
                CsLoadingMusicData.StemState tempLongNoteState = new CsLoadingMusicData.StemState();
                tempLongNoteState.startTimming = noteTime[i][j];
                longNoteTran[i - 7][j] = Instantiate(longNoteLineOrigin, new Vector3(0f, 100f, -200f), Quaternion.identity);

                tempLongNoteState.startX = LineStartXPosition[i - 7];
                tempLongNoteState.startY = 0;
                tempLongNoteState.endX = LineStartXPosition[longNoteNextLine[i - 7][j]];
                tempLongNoteState.endY = (1 / noteSpeed) * longNoteLength[i - 7][j]; //시간 임시

                float xPow = tempLongNoteState.endX - tempLongNoteState.startX;
                float yPow = tempLongNoteState.endY - tempLongNoteState.startY;

                // The segment length is the straight-line distance scaled by 0.518, and its z
                // rotation is -atan2(dx, dy) in degrees: dx 0 gives 0, and dx equal to a positive
                // dy gives -45.
                tempLongNoteState.diffDistance = Mathf.Sqrt((xPow * xPow) + (yPow * yPow));
                double temp = System.Math.Atan2(xPow, yPow);
                double degree = temp * 180d / System.Math.PI * -1;
                tempLongNoteState.diffDistance = tempLongNoteState.diffDistance * 0.518f;
              


                longNoteTran[i - 7][j].transform.parent = GameObject.Find("NoteLine_" + (i + 1 - 7)).transform;

                tempLongNoteState.localScale = new Vector3(1, tempLongNoteState.diffDistance,0.1f);
                longNoteTran[i - 7][j].transform.localScale = tempLongNoteState.localScale;

                tempLongNoteState.degree = (float) degree;
                longNoteTran[i - 7][j].transform.localEulerAngles = new Vector3(0f, 0f, tempLongNoteState.degree);
                tempLongNoteState.length = longNoteLength[i - 7][j];

                // Entries whose length stayed 0, such as chain ends, are marked state -1 and
                // hidden.
                if (tempLongNoteState.length == 0)
                {
                    tempLongNoteState.state = -1;
                    longNoteTran[i - 7][j].transform.localScale = Vector3.zero;
                    longNoteTran[i - 7][j].SetActive(false);
                }
                else
                {
                    // Otherwise parentX is the linked long row (7 to 13) and parentY the first
                    // entry there later than start + length - 10, a 10-unit tolerance; if none
                    // matches, both keep their defaults.
                    int tempStartTimming = noteTime[i][j] + tempLongNoteState.length;
                    int nextLine = longNoteNextLine[i - 7][j] + 7;
                    for (int x = 0; x < noteTime[nextLine].Length; x++)
                    {
                        
                        if (noteTime[nextLine][x] > tempStartTimming - 10)
                        {
                            tempLongNoteState.parentX = nextLine;
                            tempLongNoteState.parentY = x;
                            break;
                        }
                    }
                }
                longNoteState[i - 7][j] = tempLongNoteState;
            }
        }
        whiteNoteOrigin = null;
        yellowNoteOrigin = null;
        specialNoteOrigin = null;
        longNoteOrigin = null;
        longNoteDotOrigin = null;
        longNoteLineOrigin = null;
    }

    /// <summary>
    /// Encrypts Input with AES (Rijndael, 128-bit block, CBC, PKCS7) under the UTF-8 bytes of
    /// MasterKey and returns Base64; those bytes must be 16, 24 or 32 long or assigning Key throws.
    /// AES_decrypt reverses it only with the same key and IV.
    /// </summary>
    public static string AES_encrypt(string Input,string key)
    {
        key = MasterKey;
        var aes = new System.Security.Cryptography.RijndaelManaged();
        aes.KeySize = 256;
        aes.BlockSize = 128;
        aes.Mode = System.Security.Cryptography.CipherMode.CBC;
        aes.Padding = System.Security.Cryptography.PaddingMode.PKCS7;
        aes.Key = System.Text.Encoding.UTF8.GetBytes(key);
        aes.IV = new byte[16];
        var encryptor = aes.CreateEncryptor(aes.Key, aes.IV);
        byte[] output = null;
        using (var ms = new System.IO.MemoryStream())
        {
            // The inner using has to close before ms.ToArray, because disposing the CryptoStream
            // writes the final padded block, and reading earlier would miss it.
            using (var cs = new System.Security.Cryptography.CryptoStream(ms, encryptor, System.Security.Cryptography.CryptoStreamMode.Write))
            {
                byte[] xXml = System.Text.Encoding.UTF8.GetBytes(Input);
                cs.Write(xXml, 0, xXml.Length);
            }

            output = ms.ToArray();
        }

        string EncryptTextBox = System.Convert.ToBase64String(output);
        return EncryptTextBox;   
    }

    //Base64 암호문을 복호화하는 함수
    public string AES_decrypt(string Input)
    {
        // Reverses AES_encrypt with the same settings, Base64 text in and UTF-8 text out; invalid
        // Base64 throws FormatException, and a wrong key or damaged data usually throws
        // CryptographicException when the padding is checked as the stream closes.
        string key = MasterKey;
        var aes = new System.Security.Cryptography.RijndaelManaged();

        //Decrypt 과정
        aes.KeySize = 256;
        aes.BlockSize = 128;
        aes.Mode = System.Security.Cryptography.CipherMode.CBC;
        aes.Padding = System.Security.Cryptography.PaddingMode.PKCS7;
        aes.Key = System.Text.Encoding.UTF8.GetBytes(key);
        aes.IV = new byte[16];
        var decryptor = aes.CreateDecryptor();
        byte[] output = null;
        using (var ms = new System.IO.MemoryStream())
        {
            using (var cs = new System.Security.Cryptography.CryptoStream(ms, decryptor, System.Security.Cryptography.CryptoStreamMode.Write))
            {
                byte[] xXml = System.Convert.FromBase64String(Input);
                cs.Write(xXml, 0, xXml.Length);
            }
            // As in AES_encrypt, output is read only after the CryptoStream is disposed, so the
            // last block has been decrypted and unpadded.
            output = ms.ToArray();
        }

        string DecryptTextBox = System.Text.Encoding.UTF8.GetString(output);
        return DecryptTextBox;
    }

}
