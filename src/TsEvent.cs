using System;
using System.Collections.Generic;

/// <summary>
/// Observers called together by CallBack, in the order added. One added with _bOnce is dropped after
/// its first call. Arguments that are not EventArgs reach the observers as null.
/// </summary>
public class TsEvent
{
	private List<KeyValuePair<EventHandler, bool>> m_listObserver = new List<KeyValuePair<EventHandler, bool>>();

	public void Add(EventHandler _cObserver, bool _bOnce)
	{
		m_listObserver.Add(new KeyValuePair<EventHandler, bool>(_cObserver, _bOnce));
	}

	public void CallBack(object _cSender, object _cArgs)
	{
		foreach (KeyValuePair<EventHandler, bool> pair in m_listObserver.ToArray())
		{
			if (pair.Value)
			{
				m_listObserver.Remove(pair);
			}
			pair.Key(_cSender, _cArgs as EventArgs);
		}
	}
}
