// Stand-in for the Unity player's frame loop, Time, coroutines and their yield instructions, and
// Invoke. Stand-in only:
//   EngineLoop.Step(float deltaTime)  runs one frame: Start, Update, Invoke, coroutines, LateUpdate
//                                     (behaviours in [DefaultExecutionOrder] order, then creation order),
//                                     end of frame, then deferred Destroy and pending scene loads.
//                                     While WWW requests are in flight it first waits for one to end,
//                                     at most deltaTime of real time, so game time never outruns them.
//   EngineLoop.Quit                   true once Application.Quit (or EngineLoop.Shutdown) has sent
//                                     OnApplicationQuit and torn the objects down; Step then does nothing.
//   EngineLoop.Shutdown()             the same quit sequence, for a host that ends on its own.
//   EngineLoop.Pause(bool paused)     sends OnApplicationPause(paused) to the live behaviours.
//   EngineLoop.Reset()                destroys every object and clears time, coroutines and queues.
// Time.realtimeSinceStartup follows the stepped time, as a host pacing in real time makes it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class EngineLoop
	{
		internal static readonly List<MonoBehaviour> s_lstBehaviours = new List<MonoBehaviour>();
		static readonly List<(Object, float)> s_lstDestroy = new List<(Object, float)>();
		static bool s_bQuitRequested;

		public static bool Quit { get; private set; }

		internal static void QueueDestroy(Object o, float t) { s_lstDestroy.Add((o, Time.time + t)); }
		internal static void RequestQuit() { s_bQuitRequested = true; }

		public static void Step(float deltaTime)
		{
			if (Quit) return;
			WWW.WaitAny(deltaTime);
			Time.Advance(deltaTime);
			MonoBehaviour[] all = Live();
			foreach (MonoBehaviour mb in all)
			{
				if (mb.m_bStarted || !mb.m_bLive || mb.m_bDead) continue;
				mb.m_bStarted = true;
				if (Messages.Call(mb, "Start") is IEnumerator e) Coroutine.Begin(mb, e, "Start");
			}
			Each(Live(), "Update");
			Invocation.Run();
			Coroutine.Run(false);
			Each(Live(), "LateUpdate");
			Coroutine.Run(true);
			Flush();
			SceneManagement.SceneManager.RunPending();
			Input.EndFrame();
			if (s_bQuitRequested) Shutdown();
		}

		static readonly Dictionary<Type, int> s_dicOrder = new Dictionary<Type, int>();
		static int Order(MonoBehaviour mb)
		{
			Type t = mb.GetType();
			if (!s_dicOrder.TryGetValue(t, out int order))
				s_dicOrder[t] = order = ((DefaultExecutionOrder)Attribute.GetCustomAttribute(t, typeof(DefaultExecutionOrder)))?.order ?? 0;
			return order;
		}
		static MonoBehaviour[] Live()
		{
			s_lstBehaviours.RemoveAll(mb => mb.m_bDead);
			return s_lstBehaviours.OrderBy(Order).ToArray();
		}
		static void Each(MonoBehaviour[] all, string name)
		{
			foreach (MonoBehaviour mb in all)
				if (mb.m_bStarted && mb.m_bLive && !mb.m_bDead) Messages.Call(mb, name);
		}

		static void Flush()
		{
			for (int i = 0; i < s_lstDestroy.Count; i++)
			{
				(Object o, float t) = s_lstDestroy[i];
				if (t > Time.time) continue;
				s_lstDestroy.RemoveAt(i--);
				if (o != null) o.DestroyNow();
			}
		}

		public static void Pause(bool paused)
		{
			foreach (MonoBehaviour mb in Live())
				if (mb.m_bLive) Messages.Call(mb, "OnApplicationPause", paused, true);
		}

		public static void Shutdown()
		{
			if (Quit) return;
			foreach (MonoBehaviour mb in Live())
				if (mb.m_bLive) Messages.Call(mb, "OnApplicationQuit");
			DestroyAll();
			PlayerPrefs.Save();
			Quit = true;
		}

		static void DestroyAll()
		{
			foreach (GameObject go in GameObject.s_lstAll.ToArray())
				if (go.transform.parent == null) go.DestroyNow();
			s_lstDestroy.Clear();
		}

		public static void Reset()
		{
			DestroyAll();
			s_lstBehaviours.Clear();
			Coroutine.s_lstAll.Clear();
			Invocation.s_lstAll.Clear();
			SceneManagement.SceneManager.Reset();
			Time.Advance(float.NaN);
			Quit = s_bQuitRequested = false;
		}
	}

	public static class Time
	{
		public static float deltaTime { get; private set; }
		/// <summary>
		/// This returns the scaled delta, unlike Unity, where unscaledDeltaTime ignores timeScale.
		/// </summary>
		public static float unscaledDeltaTime { get { return deltaTime; } }
		public static float time { get; private set; }
		/// <summary>
		/// This returns the scaled time, unlike Unity, where unscaledTime ignores timeScale.
		/// </summary>
		public static float unscaledTime { get { return time; } }
		public static float realtimeSinceStartup { get; private set; }
		public static int frameCount { get; private set; }
		public static float timeScale { get; set; } = 1f;

		internal static void Advance(float dt)
		{
			if (float.IsNaN(dt)) { deltaTime = time = realtimeSinceStartup = 0; frameCount = 0; return; }
			frameCount++;
			realtimeSinceStartup += dt;
			deltaTime = dt * timeScale;
			time += deltaTime;
		}
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float m_fSeconds;
		public WaitForSeconds(float seconds) { m_fSeconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current { get { return null; } }
		public bool MoveNext() { return keepWaiting; }
		public virtual void Reset() { }
	}

	public sealed class WaitUntil : CustomYieldInstruction
	{
		readonly Func<bool> m_fnPredicate;
		public WaitUntil(Func<bool> predicate) { m_fnPredicate = predicate; }
		public override bool keepWaiting { get { return !m_fnPredicate(); } }
	}

	public sealed class WaitWhile : CustomYieldInstruction
	{
		readonly Func<bool> m_fnPredicate;
		public WaitWhile(Func<bool> predicate) { m_fnPredicate = predicate; }
		public override bool keepWaiting { get { return m_fnPredicate(); } }
	}

	public class AsyncOperation : YieldInstruction
	{
		internal bool m_bDone = true;
		internal float m_fProgress;
		public bool isDone { get { return m_bDone; } }
		public float progress { get { return m_bDone ? 1f : m_fProgress; } }
		public bool allowSceneActivation { get; set; } = true;
	}

	/// <summary>A running coroutine: a stack of enumerators (nested IEnumerator yields) and what it waits for.</summary>
	public sealed class Coroutine : YieldInstruction
	{
		internal static readonly List<Coroutine> s_lstAll = new List<Coroutine>();
		internal MonoBehaviour m_cOwner;
		internal string m_strName;
		readonly Stack<IEnumerator> m_stack = new Stack<IEnumerator>();
		object m_oWait;
		int m_iFrame;
		float m_fDue;
		internal bool m_bDone;
		Coroutine m_cWaiter;

		Coroutine() { }

		internal static Coroutine Begin(MonoBehaviour owner, IEnumerator routine, string name)
		{
			if (routine == null) return null;
			if (owner.m_bDead || owner.gameObject == null || !owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine { m_cOwner = owner, m_strName = name };
			co.m_stack.Push(routine);
			s_lstAll.Add(co);
			co.Advance();
			return co;
		}

		internal static void Stop(Predicate<Coroutine> which)
		{
			foreach (Coroutine c in s_lstAll) if (!c.m_bDone && which(c)) c.m_bDone = true;
		}

		internal static void Run(bool endOfFrame)
		{
			foreach (Coroutine c in s_lstAll.ToArray())
				if (!c.m_bDone && c.Ready(endOfFrame)) c.Advance();
			s_lstAll.RemoveAll(c => c.m_bDone);
		}

		bool Ready(bool endOfFrame)
		{
			if (m_oWait is WaitForEndOfFrame) return endOfFrame;
			if (endOfFrame || m_iFrame >= Time.frameCount) return false;
			switch (m_oWait)
			{
				case WaitForSeconds _: return Time.time >= m_fDue;
				case CustomYieldInstruction y: return !y.keepWaiting;
				case AsyncOperation a: return a.isDone;
				case Coroutine c: return c.m_bDone;
				default: return true;
			}
		}

		void Advance()
		{
			while (!m_bDone)
			{
				IEnumerator e = m_stack.Peek();
				bool more;
				try { more = e.MoveNext(); }
				catch (Exception ex) { Debug.LogException(ex); m_bDone = true; return; }
				if (m_bDone) return;
				if (!more)
				{
					m_stack.Pop();
					if (m_stack.Count > 0) continue;
					m_bDone = true;
					Coroutine w = m_cWaiter;
					if (w != null && !w.m_bDone && w.m_oWait == this) w.Advance();
					return;
				}
				object y = e.Current;
				if (y is IEnumerator n && !(y is CustomYieldInstruction)) { m_stack.Push(n); continue; }
				if (y is Coroutine c)
				{
					if (c.m_bDone) continue;
					c.m_cWaiter = this;
				}
				m_oWait = y;
				m_iFrame = Time.frameCount;
				if (y is WaitForSeconds s) m_fDue = Time.time + s.m_fSeconds;
				return;
			}
		}
	}

	/// <summary>Invoke and InvokeRepeating: a parameterless method called by name when its time comes.</summary>
	internal sealed class Invocation
	{
		internal static readonly List<Invocation> s_lstAll = new List<Invocation>();
		MonoBehaviour m_cOwner;
		string m_strName;
		float m_fDue, m_fRepeat;
		int m_iFrame;
		bool m_bCancelled;

		internal static void Add(MonoBehaviour owner, string name, float time, float repeat)
		{
			s_lstAll.Add(new Invocation { m_cOwner = owner, m_strName = name, m_fDue = Time.time + time, m_fRepeat = repeat, m_iFrame = Time.frameCount });
		}
		internal static void Cancel(MonoBehaviour owner, string name)
		{
			foreach (Invocation i in s_lstAll) if (i.m_cOwner == owner && (name == null || i.m_strName == name)) i.m_bCancelled = true;
		}
		internal static void Run()
		{
			foreach (Invocation i in s_lstAll.ToArray())
			{
				if (i.m_bCancelled || i.m_iFrame >= Time.frameCount || Time.time < i.m_fDue) continue;
				if (i.m_cOwner.m_bDead) { i.m_bCancelled = true; continue; }
				if (i.m_fRepeat > 0f) i.m_fDue += i.m_fRepeat; else i.m_bCancelled = true;
				System.Reflection.MethodInfo m = Messages.Find(i.m_cOwner.GetType(), i.m_strName, 0);
				if (m != null) Messages.Invoke(i.m_cOwner, m, null);
				else Debug.LogError("Trying to Invoke method: " + i.m_cOwner.GetType().Name + "." + i.m_strName + " couldn't be called.");
			}
			s_lstAll.RemoveAll(i => i.m_bCancelled);
		}
	}
}
