/*
 * Plain record for one local push: id, register type, seconds, active flag and per-language JSON
 * messages.
 */
using UnityEngine;

public class LocalPushData
{	
	public int iLocalPushID ;
	public eLocalPushRegisterType localPushRegisterType;
	public int iTimeForSeconds;
	public bool bActive;
	public string strJsonMessage_KO = string.Empty;
	public string strJsonMessage_EN = string.Empty;
	public string strJsonMessage_JA = string.Empty;
}
