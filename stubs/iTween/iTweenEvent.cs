// Stands in for the iTween Visual Editor's iTweenEvent component: a named tween and its values on
// a GameObject. The tween's motion is inert, so Play and Stop change nothing.
using System.Collections.Generic;
using UnityEngine;

public class iTweenEvent : MonoBehaviour
{
	public string tweenName = string.Empty;

	readonly Dictionary<string, object> m_dicValues = new Dictionary<string, object>();

	public Dictionary<string, object> Values { get { return m_dicValues; } }

	/// <summary>
	/// The event of that name on the object, or null when it has none.
	/// </summary>
	public static iTweenEvent GetEvent(GameObject obj, string name)
	{
		foreach (iTweenEvent e in obj.GetComponents<iTweenEvent>())
		{
			if (e.tweenName == name)
			{
				return e;
			}
		}
		return null;
	}

	public void Play() { }

	public void Stop() { }
}
