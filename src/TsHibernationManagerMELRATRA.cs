/*
 * Measures how long the app stays paused and, on a resume after more than 180 seconds, sends a
 * hibernation log and an active-user log one second later. m_fHibernationTime returns to zero
 * after logging, so a resume with no recorded pause is skipped.
 */
using UnityEngine;
using user;
using common;

public class TsHibernationManagerSGT : TsMonoSingleton<TsHibernationManagerSGT>
{
	float m_fHibernationTime;
	bool m_bStart;

	readonly float m_fCheckLogTime = 180f;

	public override void OnInitialize()
	{
		Debug.Log(ToString()+" # OnInitialize");
		SetDontDestroy ();
	}

	public override void OnFinalize()
	{
		Debug.Log(ToString()+" # OnFinalize");
	}

	public void SetStart()
	{
		m_bStart = true;
	}

	void OnApplicationPause(bool paused)
	{
		if(paused == true)
		{
			m_fHibernationTime = Time.realtimeSinceStartup;

			return;
		}

		// 일시정지 기록이 없을경우 넘김
		if(m_fHibernationTime == 0f)
			return;

		// Example: a pause at 100 s and a resume at 290 s gives 190 s, over 180, so logging is
		// scheduled; a resume at 250 s gives 150 s and schedules nothing.
		if(m_fCheckLogTime < (Time.realtimeSinceStartup - m_fHibernationTime))
		{
			Invoke("OnLogActivateAfterHibernation", 1f);
		}
	}

	/// <summary>
	/// 앱 활성화 시 로그 전송 함수
	/// </summary>
	void OnLogActivateAfterHibernation()
	{
		SGT.API.ReqHibernationLog(OnRecv, OnError, false);
		SGT.API.ReqLogActiveUser();

		m_fHibernationTime = 0f;
	}

	void OnRecv(hibernationLogReturn data)
	{
		Debug.Log("OnLogActivateAfterHibernation-OnRecv()");
	}

	void OnError(errorRetCode err, bool _isOpenPopup = false)
	{
		Debug.Log("OnLogActivateAfterHibernation-OnError()");
	}
}
