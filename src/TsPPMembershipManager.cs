using System;
using UnityEngine;

/// <summary>
/// Membership login of the publisher platform. Its SDK is not present: a login answers with a local
/// guest account (the device's id), and nothing is bought through it.
/// </summary>
public class TsPPMembershipManager : TsMonoSingleton<TsPPMembershipManager>
{
	private bool m_bLoggedIn = false;
	private bool m_bGuestLogin = false;

	public bool ppIsGuestLogin { get { return m_bGuestLogin; } }

	public override void OnInitialize()
	{
		SetDontDestroy();
	}

	public override void OnFinalize()
	{
	}

	public bool IsLoggedIn()
	{
		return m_bLoggedIn;
	}

	public void Login(Action _onRecv, Action _onError)
	{
		LoginGuest();
		_onRecv();
	}

	public void Login(EventHandlerLogIn _onLogIn, string _strCountry)
	{
		LoginGuest();
		_onLogIn(true, null);
	}

	private void LoginGuest()
	{
		m_bLoggedIn = true;
		m_bGuestLogin = true;

		SGT.API.PmangPlusID = SystemInfo.deviceUniqueIdentifier;
		SGT.API.IsPPGuestLogin = true;
	}

	public void ResetMembershipInfo()
	{
		m_bLoggedIn = false;
		m_bGuestLogin = false;
	}

	/// <summary>
	/// The publisher's policy consent is kept by its SDK; there is none here to reset.
	/// </summary>
	public void ResetPublisherPolicy()
	{
	}
}
