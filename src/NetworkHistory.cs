using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Timing of the API requests (TsNetworkManagerSGT): a request is kept under its key until its
/// answer comes, then both times are logged.
/// </summary>
public static class NetworkHistory
{
	private static Dictionary<string, string[]> m_dicRequest = new Dictionary<string, string[]>();

	public static void SetRequest(string _strKey, string _strReqID, string _strTime)
	{
		m_dicRequest[_strKey] = new string[] { _strReqID, _strTime };
	}

	public static void SetAnswer(string _strKey, string _strTime)
	{
		string[] arrRequest;
		if (m_dicRequest.TryGetValue(_strKey, out arrRequest))
		{
			m_dicRequest.Remove(_strKey);
			Debug.LogFormat("[NetworkHistory] {0} request {1} answer {2}", arrRequest[0], arrRequest[1], _strTime);
		}
	}
}
