using System;
using UnityEngine;

/// <summary>
/// Play credit as the server last reported it (user.getAllPoint): the count and when the next
/// credit comes. When that time is reached the server is asked again, so the count stays the
/// server's. Listeners hear every new count through OnUpdateCreditEvent.
/// </summary>
public class TsCreditManagerSGT : TsMonoSingleton<TsCreditManagerSGT>
{
	public delegate void OnUpdateCreditDelegate(int _iCredit);
	public static event OnUpdateCreditDelegate OnUpdateCreditEvent;

	/// <summary>
	/// Count up to which credit recharges over time; set in the Main scene.
	/// </summary>
	[SerializeField]
	private int m_iMaxCredit = 5;
	private int m_iCredit = 0;
	/// <summary>
	/// DateTime.MinValue while no credit is on its way (credit full or not yet reported).
	/// </summary>
	private DateTime m_dtNextCredit = DateTime.MinValue;

	public int MaxCredit { get { return m_iMaxCredit; } }

	public override void OnInitialize()
	{
		SetDontDestroy();
	}

	public override void OnFinalize()
	{
	}

	private void Update()
	{
		if (DateTime.MinValue != m_dtNextCredit && DateTime.Now >= m_dtNextCredit)
		{
			m_dtNextCredit = DateTime.MinValue;
			UpdateCredit_Server();
		}
	}

	/// <summary>
	/// Next_credit_time is the seconds until the next credit; 0 when none is coming.
	/// </summary>
	public void UpdateServerData_Credit(user.getAllPointReturn _cGetAllPointReturn)
	{
		m_iCredit = (int)_cGetAllPointReturn.Data.U_credit;
		long lNextSec = _cGetAllPointReturn.Data.Next_credit_time;
		m_dtNextCredit = (0 < lNextSec) ? DateTime.Now.AddSeconds(lNextSec) : DateTime.MinValue;

		if (null != OnUpdateCreditEvent)
		{
			OnUpdateCreditEvent(m_iCredit);
		}
	}

	/// <summary>
	/// Asks the server for the points again; its answer comes back through UpdateServerData_Credit.
	/// Nothing is asked in offline mode.
	/// </summary>
	public void UpdateCredit_Server()
	{
		if (SGT.Global.UseOfflineMode)
		{
			return;
		}

		SGT.API.ReqGetAllPoint((data) => { }, (err, bOpenPopup) => { }, false);
	}

	/// <summary>
	/// Zero when no credit is on its way.
	/// </summary>
	public TimeSpan GetNextCreditTimeSpan()
	{
		if (DateTime.MinValue == m_dtNextCredit || DateTime.Now >= m_dtNextCredit)
		{
			return TimeSpan.Zero;
		}

		return m_dtNextCredit - DateTime.Now;
	}
}
