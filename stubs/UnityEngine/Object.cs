// Stand-in for the Unity engine's object model: Object (a destroyed object equals null), GameObject,
// Component, Behaviour, MonoBehaviour, Transform, messages found by reflection, Instantiate, and the
// scene loader's part of filling serialized references with blank placeholders.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class Object
	{
		internal bool m_bDead;
		int m_iId = ++s_iNextId;
		static int s_iNextId;
		string m_strName;

		public virtual string name { get { return m_strName; } set { m_strName = value; } }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }
		public override int GetHashCode() { return m_iId; }
		public override bool Equals(object o) { return o is Object x ? this == x : o == null && m_bDead; }

		static bool Gone(Object o) { return (object)o == null || o.m_bDead; }
		public static bool operator ==(Object a, Object b)
		{
			bool an = Gone(a), bn = Gone(b);
			return an || bn ? an && bn : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !Gone(o); }

		internal virtual void DestroyNow() { m_bDead = true; }

		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t) { if (!Gone(obj)) EngineLoop.QueueDestroy(obj, t); }
		public static void DestroyImmediate(Object obj) { if (!Gone(obj)) obj.DestroyNow(); }

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			// A child object here makes its whole root hierarchy survive scene loads. Unity
			// accepts only root GameObjects, or components on them, and gives a warning instead
			// for any other object.
			if (go != null) go.transform.root.gameObject.m_bKeep = true;
		}

		public static Object FindObjectOfType(Type type)
		{
			Object[] a = FindObjects(type, false, true);
			return a.Length > 0 ? a[0] : null;
		}
		public static T FindObjectOfType<T>() where T : Object { return FindObjectOfType(typeof(T)) as T; }
		public static Object[] FindObjectsOfType(Type type) { return FindObjects(type, false, false); }

		internal static Object[] FindObjects(Type type, bool inactive, bool first)
		{
			List<Object> l = new List<Object>();
			foreach (GameObject go in GameObject.s_lstAll.ToArray())
			{
				if (go.m_bDead || !(inactive || go.activeInHierarchy)) continue;
				if (type.IsInstanceOfType(go)) l.Add(go);
				foreach (Component c in go.m_lstComps) if (!c.m_bDead && type.IsInstanceOfType(c)) l.Add(c);
				if (first && l.Count > 0) break;
			}
			return l.ToArray();
		}

		public static Object Instantiate(Object original) { return Cloner.Clone(original, null, false, Vector3.zero, Quaternion.identity); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Cloner.Clone(original, null, true, position, rotation); }
		public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }
		public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Cloner.Clone(original, parent, false, Vector3.zero, Quaternion.identity); }
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Instantiate((Object)original, position, rotation); }
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object { return (T)Cloner.Clone(original, parent, true, position, rotation); }

		internal Object Copy() { Object o = (Object)MemberwiseClone(); o.m_iId = ++s_iNextId; o.m_bDead = false; return o; }
	}

	public sealed class GameObject : Object
	{
		internal static readonly List<GameObject> s_lstAll = new List<GameObject>();
		internal readonly List<Component> m_lstComps = new List<Component>();
		internal bool m_bActiveSelf = true, m_bKeep, m_bAsset, m_bPlaceholder, m_bContent;
		internal int m_iScene;
		/// <summary>Field values of the scene content, set when their component is added.</summary>
		internal readonly List<SceneContent.Preset> m_lstPreset = new List<SceneContent.Preset>();
		Transform m_cTransform;

		public GameObject(string name) : this(name, false) { }
		internal GameObject(string name, bool asset)
		{
			this.name = name;
			m_bAsset = asset;
			m_cTransform = new Transform();
			m_cTransform.m_cGameObject = this;
			m_lstComps.Add(m_cTransform);
			m_iScene = SceneManagement.SceneManager.s_iActive;
			if (!asset) s_lstAll.Add(this);
		}

		public Transform transform { get { return m_cTransform; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return m_bActiveSelf; } }
		public bool activeInHierarchy
		{
			get
			{
				for (Transform t = m_cTransform; t != null; t = t.m_cParent)
					if (!t.m_cGameObject.m_bActiveSelf || t.m_cGameObject.m_bAsset || t.m_cGameObject.m_bDead) return false;
				return true;
			}
		}
		/// <summary>
		/// Any string is stored as the tag here. Unity rejects, with an error, a tag that is not
		/// defined in the project.
		/// </summary>
		public string tag { get; set; } = "Untagged";
		/// <summary>
		/// Any int is stored as the layer here, while Unity accepts only 0 to 31 and reports an
		/// error for other values.
		/// </summary>
		public int layer { get; set; }

		public void SetActive(bool value)
		{
			if (m_bActiveSelf == value || m_bDead) return;
			m_bActiveSelf = value;
			SyncTree();
		}
		internal void SyncTree()
		{
			foreach (Component c in m_lstComps.ToArray()) (c as MonoBehaviour)?.Sync();
			foreach (Transform t in m_cTransform.m_lstChildren.ToArray()) t.m_cGameObject.SyncTree();
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			if (m_bDead) return null;
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (r.m_tType != null && GetComponent(r.m_tType) == null) AddComponent(r.m_tType);
			Component c = AddRaw(type);
			foreach (SceneContent.Preset p in m_lstPreset.ToArray())
				if (c != null && p.m_tType.IsInstanceOfType(c)) { m_lstPreset.Remove(p); SceneContent.Set(c, p.m_cLine, p.m_cRoot); }
			if (c is MonoBehaviour mb)
			{
				bool nested = Placeholders.Filling;
				int mark = Placeholders.Mark;
				if (nested) Placeholders.Defer(mb);
				Placeholders.Fill(mb);
				if (!nested) { mb.Sync(); Placeholders.WakeDeferred(mark); }
			}
			return c;
		}
		internal Component AddRaw(Type type)
		{
			if (typeof(Transform).IsAssignableFrom(type))
			{
				if (type.IsInstanceOfType(m_cTransform)) return m_cTransform;
				Transform n = (Transform)Activator.CreateInstance(type, true);
				n.m_cGameObject = this;
				m_cTransform.MoveTo(n);
				m_lstComps[m_lstComps.IndexOf(m_cTransform)] = n;
				m_cTransform = n;
				return n;
			}
			if (type.IsAbstract || !typeof(Component).IsAssignableFrom(type))
			{
				Debug.LogError("AddComponent: cannot add a component of type " + type.Name);
				return null;
			}
			Component c = (Component)Activator.CreateInstance(type, true);
			c.m_cGameObject = this;
			m_lstComps.Add(c);
			if (c is MonoBehaviour mb && !m_bAsset) EngineLoop.s_lstBehaviours.Add(mb);
			return c;
		}

		/// <summary>The object's own component of that type, none added.</summary>
		internal Component Own(Type type)
		{
			foreach (Component c in m_lstComps) if (!c.m_bDead && type.IsInstanceOfType(c)) return c;
			return null;
		}
		public Component GetComponent(Type type)
		{
			Component own = Own(type);
			if (own != null) return own;
			// A placeholder stands for a scene object whose content is unknown: the component the game
			// asks it for is the one the scene's object carried, so it is added on first request.
			if (m_bPlaceholder && !m_bDead && typeof(Component).IsAssignableFrom(type) && !type.IsAbstract && !type.ContainsGenericParameters)
				return AddComponent(type);
			return null;
		}
		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(string type)
		{
			foreach (Component c in m_lstComps) if (!c.m_bDead && c.GetType().Name == type) return c;
			return null;
		}
		public T[] GetComponents<T>() { return Collect<T>(false, false, true); }
		public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
		public T GetComponentInChildren<T>(bool includeInactive) { T[] a = Collect<T>(true, includeInactive, false); return a.Length > 0 ? a[0] : default(T); }
		public T[] GetComponentsInChildren<T>() { return Collect<T>(true, false, true); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return Collect<T>(true, includeInactive, true); }

		T[] Collect<T>(bool deep, bool inactive, bool all)
		{
			List<T> l = new List<T>();
			Walk(this, typeof(T), deep, inactive, all, l);
			return l.ToArray();
		}
		static void Walk<T>(GameObject go, Type type, bool deep, bool inactive, bool all, List<T> l)
		{
			if (deep && !inactive && !go.activeInHierarchy) return;
			foreach (Component c in go.m_lstComps)
			{
				if (c.m_bDead || !type.IsInstanceOfType(c)) continue;
				l.Add((T)(object)c);
				if (!all) return;
			}
			if (!deep) return;
			foreach (Transform t in go.m_cTransform.m_lstChildren.ToArray())
			{
				Walk(t.m_cGameObject, type, true, inactive, all, l);
				if (!all && l.Count > 0) return;
			}
		}

		public static GameObject Find(string name)
		{
			if (name == null) return null;
			string[] parts = name.Trim('/').Split('/');
			foreach (GameObject go in s_lstAll.ToArray())
			{
				if (go.m_bDead || !go.activeInHierarchy || go.name != parts[parts.Length - 1]) continue;
				Transform t = go.m_cTransform;
				int i = parts.Length - 1;
				while (i > 0 && t.m_cParent != null && t.m_cParent.name == parts[i - 1]) { t = t.m_cParent; i--; }
				if (i == 0 && (!name.StartsWith("/") || t.m_cParent == null)) return go;
			}
			return null;
		}

		public void SendMessage(string methodName) { Messages.Send(this, methodName, null, false, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { Messages.Send(this, methodName, null, false, options); }
		public void SendMessage(string methodName, object value) { Messages.Send(this, methodName, value, true, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { Messages.Send(this, methodName, value, true, options); }
		public void BroadcastMessage(string methodName, SendMessageOptions options) { Messages.Broadcast(this, methodName, null, false, options); }
		public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options) { Messages.Broadcast(this, methodName, parameter, true, options); }

		internal override void DestroyNow()
		{
			if (m_bDead) return;
			foreach (Component c in m_lstComps.ToArray()) if (!(c is Transform)) c.DestroyNow();
			foreach (Transform t in m_cTransform.m_lstChildren.ToArray()) t.m_cGameObject.DestroyNow();
			m_cTransform.m_cParent?.m_lstChildren.Remove(m_cTransform);
			s_lstAll.Remove(this);
			m_cTransform.m_bDead = true;
			m_bDead = true;
		}
	}

	public class Component : Object
	{
		internal GameObject m_cGameObject;

		public GameObject gameObject { get { return m_cGameObject; } }
		public Transform transform { get { return m_cGameObject?.transform; } }
		public override string name { get { return m_cGameObject?.name; } set { if (m_cGameObject != null) m_cGameObject.name = value; } }
		/// <summary>
		/// An undefined tag simply compares unequal here, while Unity reports an error for a tag
		/// that is not defined.
		/// </summary>
		public bool CompareTag(string t) { return m_cGameObject.tag == t; }

		public Component GetComponent(Type type) { return m_cGameObject.GetComponent(type); }
		public T GetComponent<T>() { return m_cGameObject.GetComponent<T>(); }
		public T[] GetComponents<T>() { return m_cGameObject.GetComponents<T>(); }
		public T GetComponentInChildren<T>() { return m_cGameObject.GetComponentInChildren<T>(false); }
		public T GetComponentInChildren<T>(bool includeInactive) { return m_cGameObject.GetComponentInChildren<T>(includeInactive); }
		public T[] GetComponentsInChildren<T>() { return m_cGameObject.GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return m_cGameObject.GetComponentsInChildren<T>(includeInactive); }

		public void SendMessage(string methodName) { m_cGameObject.SendMessage(methodName); }
		public void SendMessage(string methodName, SendMessageOptions options) { m_cGameObject.SendMessage(methodName, options); }
		public void BroadcastMessage(string methodName, SendMessageOptions options) { m_cGameObject.BroadcastMessage(methodName, options); }

		internal override void DestroyNow()
		{
			// Destroying a Transform is silently ignored here, whereas Unity refuses it with an
			// error saying the transform component cannot be destroyed.
			if (m_bDead || this is Transform) return;
			m_cGameObject?.m_lstComps.Remove(this);
			m_bDead = true;
		}
	}

	public class Behaviour : Component
	{
		internal bool m_bEnabled = true;
		public bool enabled
		{
			get { return m_bEnabled; }
			set { if (m_bEnabled == value) return; m_bEnabled = value; (this as MonoBehaviour)?.Sync(); }
		}
		public bool isActiveAndEnabled { get { return m_bEnabled && m_cGameObject != null && m_cGameObject.activeInHierarchy; } }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool m_bAwoken, m_bLive, m_bStarted;

		/// <summary>Fires Awake, OnEnable and OnDisable as the object's active and enabled state demands.</summary>
		internal void Sync()
		{
			if (m_cGameObject == null || m_bDead) return;
			bool act = m_cGameObject.activeInHierarchy;
			if (act && !m_bAwoken)
			{
				m_bAwoken = true;
				Messages.Call(this, "Awake");
				if (m_bDead) return;
				act = m_cGameObject.activeInHierarchy;
			}
			bool want = act && m_bEnabled;
			if (!act) StopAllCoroutines();
			if (want == m_bLive) return;
			m_bLive = want;
			Messages.Call(this, want ? "OnEnable" : "OnDisable");
		}

		internal override void DestroyNow()
		{
			if (m_bDead) return;
			if (m_bLive) { m_bLive = false; Messages.Call(this, "OnDisable"); }
			StopAllCoroutines();
			CancelInvoke();
			if (m_bAwoken) Messages.Call(this, "OnDestroy");
			base.DestroyNow();
		}

		public Coroutine StartCoroutine(IEnumerator routine) { return Coroutine.Begin(this, routine, null); }
		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
		public Coroutine StartCoroutine(string methodName, object value)
		{
			MethodInfo m = Messages.Find(GetType(), methodName, value != null ? 1 : 0);
			if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
			{
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			object[] args = m.GetParameters().Length == 1 ? new object[] { value } : null;
			return Coroutine.Begin(this, (IEnumerator)m.Invoke(this, args), methodName);
		}
		public void StopCoroutine(string methodName) { Coroutine.Stop(c => c.m_cOwner == this && c.m_strName == methodName); }
		public void StopCoroutine(Coroutine routine) { if (routine != null) Coroutine.Stop(c => c == routine); }
		public void StopAllCoroutines() { Coroutine.Stop(c => c.m_cOwner == this); }

		public void Invoke(string methodName, float time) { Invocation.Add(this, methodName, time, -1f); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) { Invocation.Add(this, methodName, time, repeatRate); }
		public void CancelInvoke() { Invocation.Cancel(this, null); }
		public void CancelInvoke(string methodName) { Invocation.Cancel(this, methodName); }
	}

	public class Transform : Component, IEnumerable
	{
		internal Transform m_cParent;
		internal readonly List<Transform> m_lstChildren = new List<Transform>();
		Vector3 m_vPos, m_vScale = Vector3.one;
		Quaternion m_qRot = Quaternion.identity;

		public Vector3 localPosition { get { return m_vPos; } set { m_vPos = value; } }
		public Quaternion localRotation { get { return m_qRot; } set { m_qRot = value; } }
		public Vector3 localScale { get { return m_vScale; } set { m_vScale = value; } }
		public Vector3 localEulerAngles { get { return m_qRot.eulerAngles; } set { m_qRot = Quaternion.Euler(value); } }
		public Vector3 position
		{
			get { return m_cParent == null ? m_vPos : m_cParent.TransformPoint(m_vPos); }
			set { m_vPos = m_cParent == null ? value : m_cParent.InverseTransformPoint(value); }
		}
		public Quaternion rotation
		{
			get { return m_cParent == null ? m_qRot : m_cParent.rotation * m_qRot; }
			set { m_qRot = m_cParent == null ? value : Quaternion.Inverse(m_cParent.rotation) * value; }
		}
		public Vector3 lossyScale { get { return m_cParent == null ? m_vScale : Vector3.Scale(m_cParent.lossyScale, m_vScale); } }
		public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 s = lossyScale, v = Quaternion.Inverse(rotation) * (p - position);
			return new Vector3(s.x == 0 ? 0 : v.x / s.x, s.y == 0 ? 0 : v.y / s.y, s.z == 0 ? 0 : v.z / s.z);
		}
		public void Rotate(float xAngle, float yAngle, float zAngle) { m_qRot = m_qRot * Quaternion.Euler(xAngle, yAngle, zAngle); }

		public Transform parent { get { return m_cParent; } set { SetParent(value, true); } }
		public void SetParent(Transform p) { SetParent(p, true); }
		public void SetParent(Transform p, bool worldPositionStays)
		{
			if (p == m_cParent || (p != null && p.IsChildOf(this))) return;
			Vector3 pos = position, scale = lossyScale;
			Quaternion rot = rotation;
			m_cParent?.m_lstChildren.Remove(this);
			m_cParent = p;
			p?.m_lstChildren.Add(this);
			if (worldPositionStays)
			{
				position = pos;
				rotation = rot;
				Vector3 ps = p == null ? Vector3.one : p.lossyScale;
				m_vScale = new Vector3(ps.x == 0 ? 0 : scale.x / ps.x, ps.y == 0 ? 0 : scale.y / ps.y, ps.z == 0 ? 0 : scale.z / ps.z);
			}
			m_cGameObject?.SyncTree();
		}
		internal void MoveTo(Transform n)
		{
			n.m_vPos = m_vPos; n.m_qRot = m_qRot; n.m_vScale = m_vScale;
			n.m_cParent = m_cParent;
			if (m_cParent != null) m_cParent.m_lstChildren[m_cParent.m_lstChildren.IndexOf(this)] = n;
			foreach (Transform c in m_lstChildren) { c.m_cParent = n; n.m_lstChildren.Add(c); }
			m_lstChildren.Clear();
			m_bDead = true;
		}

		public Transform root { get { Transform t = this; while (t.m_cParent != null) t = t.m_cParent; return t; } }
		public int childCount { get { return m_lstChildren.Count; } }
		public Transform GetChild(int index) { return m_lstChildren[index]; }
		public bool IsChildOf(Transform p) { for (Transform t = this; t != null; t = t.m_cParent) if (t == p) return true; return false; }
		public Transform Find(string n)
		{
			Transform t = this;
			foreach (string part in n.Split('/'))
			{
				t = t.m_lstChildren.Find(c => c.name == part);
				if (t == null) return null;
			}
			return t;
		}
		/// <summary>
		/// The enumeration walks a snapshot of the children taken when it starts, so reparenting or
		/// adding children inside a foreach has no effect on it. Unity's enumerator reads the live
		/// child list by index, so reparenting children during the loop skips some of them there.
		/// </summary>
		public IEnumerator GetEnumerator() { return m_lstChildren.ToArray().GetEnumerator(); }
	}

	/// <summary>Finds and calls message methods by name: private and base-class ones too, the most derived winning.</summary>
	internal static class Messages
	{
		static readonly Dictionary<(Type, string, int), MethodInfo> s_dicCache = new Dictionary<(Type, string, int), MethodInfo>();
		const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		internal static MethodInfo Find(Type type, string name, int argc)
		{
			(Type, string, int) key = (type, name, argc);
			if (s_dicCache.TryGetValue(key, out MethodInfo found)) return found;
			for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(Flags))
				{
					if (m.Name != name || m.IsGenericMethodDefinition) continue;
					int n = m.GetParameters().Length;
					if (n == argc) { found = m; break; }
					if (n <= 1 && found == null) found = m;
				}
			}
			s_dicCache[key] = found;
			return found;
		}

		/// <summary>Calls the message if the behaviour has it; an exception is logged, as the engine does.</summary>
		internal static object Call(MonoBehaviour mb, string name, object arg = null, bool hasArg = false)
		{
			MethodInfo m = Find(mb.GetType(), name, hasArg ? 1 : 0);
			return m == null ? null : Invoke(mb, m, arg);
		}
		internal static object Invoke(MonoBehaviour mb, MethodInfo m, object arg)
		{
			ParameterInfo[] ps = m.GetParameters();
			object[] args = ps.Length == 0 ? null : new object[] { arg ?? (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null) };
			try { return m.Invoke(mb, args); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
			catch (ArgumentException e) { Debug.LogException(e); }
			return null;
		}

		internal static bool Send(GameObject go, string name, object arg, bool hasArg, SendMessageOptions opt)
		{
			bool got = false;
			if (go == null || !go.activeInHierarchy) return false;
			foreach (Component c in go.m_lstComps.ToArray())
			{
				if (!(c is MonoBehaviour mb) || mb.m_bDead) continue;
				MethodInfo m = Find(mb.GetType(), name, hasArg ? 1 : 0);
				if (m == null) continue;
				got = true;
				Invoke(mb, m, arg);
			}
			if (!got && opt == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + name + " has no receiver!");
			return got;
		}
		internal static void Broadcast(GameObject go, string name, object arg, bool hasArg, SendMessageOptions opt)
		{
			bool got = Walk(go, name, arg, hasArg);
			if (!got && opt == SendMessageOptions.RequireReceiver) Debug.LogError("BroadcastMessage " + name + " has no receiver!");
		}
		static bool Walk(GameObject go, string name, object arg, bool hasArg)
		{
			bool got = Send(go, name, arg, hasArg, SendMessageOptions.DontRequireReceiver);
			foreach (Transform t in go.transform.m_lstChildren.ToArray()) got |= Walk(t.gameObject, name, arg, hasArg);
			return got;
		}
	}

	/// <summary>
	/// Plays the scene loader: a new component's null serialized references (public or [SerializeField]
	/// fields) get objects before its Awake. First what the scene content says the behaviour's object
	/// holds is built (SceneContent); a field is then bound to the content object named after it (an
	/// array to those named "field (0)", "field (1)"...). Otherwise components and GameObjects become
	/// new blank child objects, engine assets blank ones, strings empty, arrays and lists empty.
	/// Abstract and interface types stay null. Bounded by depth and count; a type already being filled
	/// is not nested again. A placeholder object adds a behaviour the game asks it for (GetComponent),
	/// as the scene's object had it.
	/// </summary>
	internal static class Placeholders
	{
		const int MaxDepth = 6, MaxCount = 2000;
		static readonly List<Type> s_lstChain = new List<Type>();
		static int s_iCount;
		static readonly Dictionary<Type, FieldInfo[]> s_dicFields = new Dictionary<Type, FieldInfo[]>();

		internal static bool Serialized(FieldInfo f)
		{
			return !f.IsStatic && !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && (f.IsPublic || f.IsDefined(typeof(SerializeField), false));
		}

		static FieldInfo[] Fields(Type type)
		{
			if (s_dicFields.TryGetValue(type, out FieldInfo[] a)) return a;
			List<FieldInfo> l = new List<FieldInfo>();
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (Serialized(f) && Fillable(f.FieldType)) l.Add(f);
			return s_dicFields[type] = l.ToArray();
		}
		static bool Fillable(Type t)
		{
			if (t == typeof(string)) return true;
			if (t.IsArray) return t.GetArrayRank() == 1 && Element(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Element(t.GetGenericArguments()[0]);
			return typeof(Object).IsAssignableFrom(t) && !t.IsAbstract && !t.ContainsGenericParameters;
		}
		static bool Element(Type t)
		{
			return t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)
				|| (t.IsValueType && t.Namespace == "UnityEngine") || t.IsDefined(typeof(SerializableAttribute), false);
		}

		static readonly List<MonoBehaviour> s_lstDeferred = new List<MonoBehaviour>();
		static readonly Stack<int> s_stkScope = new Stack<int>();
		internal static bool Filling { get { return s_lstChain.Count > 0 || s_stkScope.Count > 0; } }
		internal static void Defer(MonoBehaviour mb) { s_lstDeferred.Add(mb); }
		/// <summary>Where the behaviours deferred from now on start in the waiting list.</summary>
		internal static int Mark { get { return s_lstDeferred.Count; } }
		/// <summary>A scene's objects are all made before any of them wakes.</summary>
		internal static void Begin() { s_stkScope.Push(Mark); }
		internal static void End() { WakeDeferred(s_stkScope.Pop()); }

		/// <summary>
		/// The scene's objects wake owner first: a placeholder's behaviour gets Awake/OnEnable after the
		/// component that holds it, so an owner that hides its children (popups) does so before they wake.
		/// Only those deferred since the mark wake: an object made while others wait (a singleton made
		/// in an Awake) does not wake them before their owner has finished.
		/// </summary>
		internal static void WakeDeferred(int mark)
		{
			while (s_lstDeferred.Count > mark)
			{
				MonoBehaviour mb = s_lstDeferred[mark];
				s_lstDeferred.RemoveAt(mark);
				mb.Sync();
			}
		}

		internal static void Fill(MonoBehaviour mb)
		{
			if (s_lstChain.Count == 0) s_iCount = 0;
			s_lstChain.Add(mb.GetType());
			try
			{
				SceneContent.BuildObject(mb);
				foreach (FieldInfo f in Fields(mb.GetType()))
				{
					Type e = f.FieldType.IsArray && typeof(Object).IsAssignableFrom(f.FieldType.GetElementType()) ? f.FieldType.GetElementType() : null;
					// A sized array's empty slots: the scene held an object in each.
					if (e != null && f.GetValue(mb) is Array a)
						for (int i = 0; i < a.Length; i++)
							if (a.GetValue(i) == null) a.SetValue(Bound(mb, e, f.Name + " (" + i + ")") ?? Make(e, mb.gameObject, f.Name + " (" + i + ")"), i);
					if (f.GetValue(mb) != null) continue;
					object v = e != null ? BoundArray(mb, e, f.Name) : Bound(mb, f.FieldType, f.Name);
					if (v == null) v = Make(f.FieldType, mb.gameObject, f.Name);
					if (v != null) f.SetValue(mb, v);
				}
			}
			finally { s_lstChain.RemoveAt(s_lstChain.Count - 1); }
		}

		/// <summary>The scene content's object of that name under the behaviour's object, nearest first.</summary>
		static object Bound(MonoBehaviour mb, Type t, string name)
		{
			if (t != typeof(GameObject) && !typeof(Component).IsAssignableFrom(t)) return null;
			Queue<Transform> q = new Queue<Transform>(mb.transform.m_lstChildren);
			while (q.Count > 0)
			{
				GameObject go = q.Dequeue().m_cGameObject;
				if (!go.m_bContent) continue;
				if (go.name == name) return t == typeof(GameObject) ? go : go.GetComponent(t) ?? go.AddComponent(t);
				foreach (Transform c in go.transform.m_lstChildren) q.Enqueue(c);
			}
			return null;
		}
		static Array BoundArray(MonoBehaviour mb, Type t, string name)
		{
			List<object> l = new List<object>();
			for (object o; (o = Bound(mb, t, name + " (" + l.Count + ")")) != null; ) l.Add(o);
			if (l.Count == 0) return null;
			Array a = Array.CreateInstance(t, l.Count);
			for (int i = 0; i < l.Count; i++) a.SetValue(l[i], i);
			return a;
		}

		static object Make(Type t, GameObject owner, string name)
		{
			if (t == typeof(string)) return "";
			if (t.IsArray) return Array.CreateInstance(t.GetElementType(), 0);
			if (t.IsGenericType) return Activator.CreateInstance(t);
			if (s_lstChain.Count > MaxDepth || s_iCount >= MaxCount || s_lstChain.Contains(t)) return null;
			s_iCount++;
			if (t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t))
			{
				GameObject go = new GameObject(name, owner.m_bAsset) { m_bPlaceholder = true };
				go.transform.SetParent(owner.transform, false);
				if (t == typeof(GameObject)) return go;
				return go.AddComponent(t);
			}
			if (t == typeof(Texture)) return new Texture2D(8, 8);
			return t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
				? Activator.CreateInstance(t, true) : null;
		}
	}

	/// <summary>Instantiate: copies a GameObject with its components and children, serialized fields copied and references inside the copy remapped.</summary>
	internal static class Cloner
	{
		internal static Object Clone(Object original, Transform parent, bool placed, Vector3 pos, Quaternion rot)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = original as GameObject ?? (original as Component)?.gameObject;
			if (src == null) return original is Material m ? new Material(m) : original.Copy();
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject root = Tree(src, map);
			root.name = src.name + "(Clone)";
			root.m_bActiveSelf = false;
			foreach (KeyValuePair<Object, Object> kv in map)
				if (kv.Key is Component c && !(c is Transform)) CopyFields(c, (Component)kv.Value, map);
			root.transform.SetParent(parent, false);
			if (placed) { root.transform.position = pos; root.transform.rotation = rot; }
			root.m_bActiveSelf = src.m_bActiveSelf;
			root.SyncTree();
			return map[original];
		}

		static GameObject Tree(GameObject src, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(src.name) { tag = src.tag, layer = src.layer, m_bPlaceholder = src.m_bPlaceholder };
			go.m_bActiveSelf = src.m_bActiveSelf;
			map[src] = go;
			foreach (Component c in src.m_lstComps)
			{
				if (c.m_bDead) continue;
				Component n = go.AddRaw(c.GetType());
				if (c is Behaviour b) ((Behaviour)n).m_bEnabled = b.m_bEnabled;
				map[c] = n;
			}
			Transform st = src.transform, dt = go.transform;
			dt.localPosition = st.localPosition; dt.localRotation = st.localRotation; dt.localScale = st.localScale;
			foreach (Transform t in st.m_lstChildren)
			{
				GameObject ch = Tree(t.gameObject, map);
				ch.transform.m_cParent = dt;
				dt.m_lstChildren.Add(ch.transform);
			}
			return go;
		}

		static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
		{
			for (Type t = src.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
			{
				bool engine = t.Namespace == "UnityEngine" && t.Assembly == typeof(Object).Assembly;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (engine || Placeholders.Serialized(f)) f.SetValue(dst, Remap(f.GetValue(src), map));
			}
		}

		static object Remap(object v, Dictionary<Object, Object> map)
		{
			if (v is Object o) return map.TryGetValue(o, out Object n) ? n : o;
			if (v is Array a)
			{
				Array c = (Array)a.Clone();
				for (int i = 0; i < c.Length; i++) c.SetValue(Remap(c.GetValue(i), map), i);
				return c;
			}
			if (v is IList l && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
			{
				IList c = (IList)Activator.CreateInstance(v.GetType());
				foreach (object e in l) c.Add(Remap(e, map));
				return c;
			}
			return v;
		}
	}

	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
	[AttributeUsage(AttributeTargets.Method)] public sealed class ContextMenu : Attribute { public ContextMenu(string itemName) { } }
	[AttributeUsage(AttributeTargets.Class)] public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute { internal Type m_tType; public RequireComponent(Type requiredComponent) { m_tType = requiredComponent; } }
	/// <summary>The script execution order: behaviours of a lower order get Start, Update and LateUpdate first.</summary>
	[AttributeUsage(AttributeTargets.Class)] public sealed class DefaultExecutionOrder : Attribute { public int order { get; } public DefaultExecutionOrder(int order) { this.order = order; } }
	/// <summary>
	/// The min and max arguments are discarded here, unlike Unity's RangeAttribute, which keeps
	/// them in its public min and max fields.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field)] public sealed class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
}
