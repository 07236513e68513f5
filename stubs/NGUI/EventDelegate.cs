// Stand-in for the NGUI widget kit: EventDelegate, BetterList, RealTime (unscaled time) and the imported-only
// namespace AnimationOrTween.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace AnimationOrTween { internal static class AnimationOrTweenMarker { } }

/// <summary>A callback kept in the event lists of widgets: a delegate, or a behaviour and a method name found by reflection.</summary>
[Serializable]
public class EventDelegate
{
	public delegate void Callback();

	[SerializeField] MonoBehaviour mTarget;
	[SerializeField] string mMethodName;
	/// <summary>The object a scene passes to the method (the inspector's parameter), if it takes one.</summary>
	[SerializeField] internal UnityEngine.Object m_cArgument;
	/// <summary>When set, the parameter is bound to this property of the object (a toggle's or slider's value), read at each call.</summary>
	[SerializeField] internal string m_strArgumentMember;
	public bool oneShot;
	[NonSerialized] Callback mCallback;

	public EventDelegate(Callback call) { Set(call); }
	public EventDelegate(MonoBehaviour target, string methodName) { Set(target, methodName); }

	public MonoBehaviour target { get { return mTarget; } set { mTarget = value; mCallback = null; } }
	public string methodName { get { return mMethodName; } set { mMethodName = value; mCallback = null; } }
	public bool isValid { get { return mCallback != null || (mTarget != null && !string.IsNullOrEmpty(mMethodName)); } }

	void Set(Callback call) { mCallback = call; mTarget = call != null ? call.Target as MonoBehaviour : null; mMethodName = call != null ? call.Method.Name : null; }
	public void Set(MonoBehaviour target, string methodName) { mTarget = target; mMethodName = methodName; mCallback = null; }

	/// <summary>Calls the method; false when there is nothing (left) to call.</summary>
	public bool Execute()
	{
		if (mCallback != null)
		{
			if (mCallback.Target is UnityEngine.Object o && o == null) return false;
			mCallback();
			return true;
		}
		if (mTarget == null || string.IsNullOrEmpty(mMethodName)) return false;
		PropertyInfo bound = m_cArgument != null && m_strArgumentMember != null ? m_cArgument.GetType().GetProperty(m_strArgumentMember) : null;
		for (Type t = mTarget.GetType(); t != null; t = t.BaseType)
		{
			MethodInfo mi = t.GetMethod(mMethodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null,
				m_cArgument == null ? Type.EmptyTypes : new[] { bound != null ? bound.PropertyType : m_cArgument.GetType() }, null);
			if (mi == null) continue;
			if (bound != null) mCallback = () => mi.Invoke(mTarget, new[] { bound.GetValue(m_cArgument) });
			else if (m_cArgument != null) mCallback = () => mi.Invoke(mTarget, new object[] { m_cArgument });
			else if (mi.ReturnType == typeof(void)) mCallback = (Callback)Delegate.CreateDelegate(typeof(Callback), mTarget, mi);
			else mCallback = () => mi.Invoke(mTarget, null);
			mCallback();
			return true;
		}
		Debug.LogError("Could not find method '" + mMethodName + "' on " + mTarget.GetType());
		return false;
	}

	public override bool Equals(object obj)
	{
		if (obj == null) return !isValid;
		if (obj is Callback cb) return mCallback != null ? mCallback.Equals(cb) : (mTarget == cb.Target as MonoBehaviour && mMethodName == cb.Method.Name);
		if (obj is EventDelegate d) return mCallback != null && d.mCallback != null ? mCallback.Equals(d.mCallback) : (mTarget == d.mTarget && mMethodName == d.mMethodName);
		return false;
	}
	public override int GetHashCode() { return mMethodName != null ? mMethodName.GetHashCode() : 0; }
	public override string ToString() { return mTarget != null ? mTarget.GetType() + "/" + mMethodName : mMethodName; }

	/// <summary>Calls every delegate of the list in order, removing the one-shot ones.</summary>
	public static void Execute(List<EventDelegate> list)
	{
		if (list == null) return;
		for (int i = 0; i < list.Count; )
		{
			EventDelegate del = list[i];
			if (del != null)
			{
				del.Execute();
				if (i >= list.Count) break;
				if (list[i] != del) continue;
				if (del.oneShot) { list.RemoveAt(i); continue; }
			}
			++i;
		}
	}

	public static EventDelegate Add(List<EventDelegate> list, Callback callback) { return Add(list, callback, false); }

	public static EventDelegate Add(List<EventDelegate> list, Callback callback, bool oneShot)
	{
		if (list == null) return null;
		foreach (EventDelegate d in list) if (d != null && d.Equals(callback)) return d;
		EventDelegate ed = new EventDelegate(callback) { oneShot = oneShot };
		list.Add(ed);
		return ed;
	}
}

/// <summary>NGUI's growable list.</summary>
public class BetterList<T> : IEnumerable<T>
{
	readonly List<T> mList = new List<T>();
	public void Add(T item) { mList.Add(item); }
	public bool Remove(T item) { return mList.Remove(item); }
	public bool Contains(T item) { return mList.Contains(item); }
	public T[] ToArray() { return mList.ToArray(); }
	public IEnumerator<T> GetEnumerator() { return mList.GetEnumerator(); }
	IEnumerator IEnumerable.GetEnumerator() { return mList.GetEnumerator(); }
}

/// <summary>Time that ignores the time scale; here it follows the engine's frame clock.</summary>
public static class RealTime
{
	public static float time { get { return Time.unscaledTime; } }
	public static float deltaTime { get { return Time.unscaledDeltaTime; } }
}
