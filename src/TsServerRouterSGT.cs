using System;
using UnityEngine;

/// <summary>
/// Server endpoints. The routing server's URL is a setting of the host (environment variable
/// GAME_ROUTING_URL); the API and CDN URLs come from its answer (main.Request → main.initReturn).
/// RouterInitialized stays false until that answer, and is reset for a new login.
/// </summary>
public class TsServerRouterSGT : TsMonoSingleton<TsServerRouterSGT>
{
	public enum eRoutingServerType
	{
		None,
		Login,
		dq,
		real,
	}

	private readonly string m_strRoutingURLSetting = "GAME_ROUTING_URL";

	private bool m_bRouterInitialized = false;
	private string m_strAPIServer = string.Empty;
	private string m_strCDNServer = string.Empty;

	public bool RouterInitialized
	{
		get { return m_bRouterInitialized; }
		set { m_bRouterInitialized = value; }
	}

	public eRoutingServerType RoutingServer { get { return SGT.Global.ServerType; } }
	public string APIServer { get { return m_strAPIServer; } }
	public string CDNServer { get { return m_strCDNServer; } }

	public override void OnInitialize()
	{
		SetDontDestroy();
	}

	public override void OnFinalize()
	{
	}

	public string GetRoutingServerURL()
	{
		string strURL = Environment.GetEnvironmentVariable(m_strRoutingURLSetting);
		if (string.IsNullOrEmpty(strURL))
		{
			Debug.LogError("[GetRoutingServerURL] " + m_strRoutingURLSetting + " is not set");
			return string.Empty;
		}

		return strURL;
	}

	public void SetAPIURL(string _strURL)
	{
		m_strAPIServer = _strURL;
	}

	public void SetCDNURL(string _strURL)
	{
		m_strCDNServer = _strURL;
	}

	public void SetRouterInitialized()
	{
		m_bRouterInitialized = true;
	}
}
