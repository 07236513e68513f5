/*
 * Fills a coming-soon banner: SetDateDesc writes a bold subtitle and the start–end range shown
 * with its UTC offset, and UpdateTick rewrites a countdown from the given server time to the
 * start.
 */
using System;
using UnityEngine;

public class MainPage_CommingSoon : MonoBehaviour
{
	[SerializeField]
	private UILabel m_lbSubTitle;

	[SerializeField]
	private UILabel m_lbDateDesc;

	[SerializeField]
	private UILabel m_lbDateTime;

	public void SetDateDesc(string subTitle, long startTime, long endTime, int UTCGap)
	{
		DateTime dateTime = TourUtils.ToUTCTimeDateTime(startTime, UTCGap);
		DateTime dateTime2 = TourUtils.ToUTCTimeDateTime(endTime, UTCGap);
		string rhs = string.Format("UTC+{0}", UTCGap);
		this.m_lbSubTitle.text = string.Format("[b]{0}[/b]", subTitle);
		this.m_lbDateDesc.text = string.Format("{0} ~ {1} ({2})", dateTime.ToString("yyyy-MM-dd HH:mm"), dateTime2.ToString("yyyy-MM-dd HH:mm"), rhs);
	}

	public void UpdateTick(long svrTime, long startTime, long endTime)
	{
		long num = TourUtils.ToZoneTimeTicks(startTime);
		// Once the start time has passed, the gap is clamped to zero, so the countdown stops at
		// 00:00:00 instead of going negative.
		TimeSpan timeSpan = new TimeSpan((num >= svrTime) ? (num - svrTime) : 0L);
		string empty = string.Empty;
		// The day text is added only for a gap of one day or more; for example, 1 day 2 h 3 min 4
		// s gives the day string followed by " 02:03:04".
		if (timeSpan.Days != 0)
		{
			empty = string.Format(TsUtil.GetSystemString(eSystemStringType.ZenvaLor_13000250), timeSpan.Days);
		}
		empty += string.Format(" {0:00}:{1:00}:{2:00}", timeSpan.Hours, timeSpan.Minutes, timeSpan.Seconds);
		this.m_lbDateTime.text = empty;
	}
}
