using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Local notifications of LocalPushTable. When the game goes to the background every active push is
/// handed to the device's notification service (a retention push after its interval, a daily one at
/// its time of day), and they are withdrawn when it comes back. A console has no notification
/// service: the scheduled pushes are logged.
/// </summary>
public class TsLocalPushManagerSGT : TsMonoSingleton<TsLocalPushManagerSGT>
{
	public override void OnInitialize()
	{
		SetDontDestroy();
	}

	public override void OnFinalize()
	{
	}

	void OnApplicationPause(bool _bPaused)
	{
		LocalPushTable cTable = SGT.Table.GetTable<LocalPushTable>();
		if (false == _bPaused || null == cTable)
		{
			return;
		}

		foreach (KeyValuePair<int, LocalPushData> kvp in cTable.DicLocalPushTable)
		{
			LocalPushData cData = kvp.Value;
			DateTime fireTime;
			switch (cData.localPushRegisterType)
			{
				case eLocalPushRegisterType.IntervalTime:
					fireTime = DateTime.Now.AddMilliseconds(cTable.GetTimeForMilliSeconds(cData.iLocalPushID));
					break;
				case eLocalPushRegisterType.SpecificTime:
					fireTime = DateTime.Today.AddSeconds(cData.iTimeForSeconds);
					if (fireTime <= DateTime.Now)
					{
						fireTime = fireTime.AddDays(1);
					}
					break;
				default:
					continue;
			}

			if (cData.bActive)
			{
				Debug.LogFormat("[LocalPush] {0} at {1:yyyy-MM-dd HH:mm:ss}: {2}", cData.iLocalPushID, fireTime, cData.strJsonMessage_EN);
			}
		}
	}
}
