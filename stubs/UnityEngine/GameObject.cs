// Stand-in for UnityEngine's GameObject (the engine is not rebuilt here).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Components live in m_Components, and the Transform is always among them. The public
	/// constructors put an object into the scene list at once. The internal one, called with
	/// inScene false, keeps it out until EnterScene marks the whole subtree and syncs it. IsLive
	/// (in the scene, not destroyed, and active up the parent chain) gates lookups, messages and
	/// finds. Destroying first disables every behaviour in the hierarchy, then destroys the
	/// components and children.
	/// </summary>
	public sealed class GameObject : Object
	{
		internal readonly List<Component> m_Components = new List<Component>();
		internal Transform m_Transform;
		internal bool m_ActiveSelf = true;
		internal bool m_InScene;
		internal bool m_KeepOnLoad;
		string m_Tag = "Untagged";

		public GameObject() : this("New Game Object", true) { }
		public GameObject(string name) : this(name, true) { }
		public GameObject(string name, params Type[] components) : this(name, true)
		{
			foreach (Type t in components) AddComponent(t);
		}
		internal GameObject(string name, bool inScene)
		{
			this.name = name;
			m_Transform = new Transform();
			m_Transform.m_GameObject = this;
			m_Components.Add(m_Transform);
			if (inScene) { m_InScene = true; EngineScene.s_Objects.Add(this); }
		}

		public GameObject gameObject { get { return this; } }
		public Transform transform { get { return m_Transform; } }
		public int layer { get; set; }
		/// <summary>
		/// Any string is accepted, and null becomes Untagged, unlike Unity, which throws for a tag
		/// that is not defined.
		/// </summary>
		public string tag { get { return m_Tag; } set { m_Tag = value ?? "Untagged"; } }
		public bool CompareTag(string tag) { return m_Tag == tag; }
		public bool activeSelf { get { return m_ActiveSelf; } }
		public bool activeInHierarchy
		{
			get
			{
				for (Transform t = m_Transform; t != null; t = t.m_Parent)
					if (!t.m_GameObject.m_ActiveSelf) return false;
				return true;
			}
		}
		internal bool IsLive { get { return m_InScene && !m_Destroyed && activeInHierarchy; } }

		public void SetActive(bool value)
		{
			if (m_ActiveSelf == value) return;
			m_ActiveSelf = value;
			if (m_InScene) SyncTree();
		}

		// Brings every component of this subtree in line with its active/enabled state (Awake, OnEnable, OnDisable).
		internal void SyncTree()
		{
			if (m_Destroyed) return;
			foreach (Component c in m_Components.ToArray()) c.SyncState();
			foreach (Transform child in m_Transform.m_Children.ToArray()) child.m_GameObject.SyncTree();
		}

		internal void EnterScene()
		{
			MarkInScene(this);
			SyncTree();
		}
		static void MarkInScene(GameObject go)
		{
			if (!go.m_InScene) { go.m_InScene = true; EngineScene.s_Objects.Add(go); }
			foreach (Transform c in go.m_Transform.m_Children) MarkInScene(c.m_GameObject);
		}

		// Components

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type componentType)
		{
			Component c = AddComponentInternal(componentType);
			ObjectCopier.FillSerialized(c, 0);
			if (m_InScene) c.SyncState();
			return c;
		}
		internal Component AddComponentInternal(Type t)
		{
			if (typeof(Transform).IsAssignableFrom(t))
			{
				if (t == m_Transform.GetType()) return m_Transform;
				Transform nt = (Transform)Activator.CreateInstance(t, true);
				nt.m_GameObject = this;
				m_Transform.MoveTo(nt);
				m_Components[m_Components.IndexOf(m_Transform)] = nt;
				m_Transform = nt;
				return nt;
			}
			Component c = (Component)Activator.CreateInstance(t, true);
			c.m_GameObject = this;
			m_Components.Add(c);
			return c;
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(Type type)
		{
			foreach (Component c in m_Components) if (!c.m_Destroyed && type.IsInstanceOfType(c)) return c;
			return null;
		}
		public Component GetComponent(string type)
		{
			foreach (Component c in m_Components) if (!c.m_Destroyed && c.GetType().Name == type) return c;
			return null;
		}
		public T[] GetComponents<T>() { return Collect<T>(this, false, false, true); }
		public Component[] GetComponents(Type type) { return Array.ConvertAll(Collect<object>(this, false, false, true, type), o => (Component)o); }
		public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
		public T GetComponentInChildren<T>(bool includeInactive) { T[] a = Collect<T>(this, true, includeInactive, false); return a.Length > 0 ? a[0] : default(T); }
		public Component GetComponentInChildren(Type type) { object[] a = Collect<object>(this, true, false, false, type); return a.Length > 0 ? (Component)a[0] : null; }
		public T[] GetComponentsInChildren<T>() { return Collect<T>(this, true, false, true); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return Collect<T>(this, true, includeInactive, true); }
		public T GetComponentInParent<T>()
		{
			for (Transform t = m_Transform; t != null; t = t.m_Parent)
				if (t.m_GameObject.activeInHierarchy)
					foreach (Component c in t.m_GameObject.m_Components) if (!c.m_Destroyed && c is T r) return r;
			return default(T);
		}
		public T[] GetComponentsInParent<T>(bool includeInactive = false)
		{
			var list = new List<T>();
			for (Transform t = m_Transform; t != null; t = t.m_Parent)
				if (includeInactive || t.m_GameObject.activeInHierarchy)
					foreach (Component c in t.m_GameObject.m_Components) if (!c.m_Destroyed && c is T r) list.Add(r);
			return list.ToArray();
		}

		internal static T[] Collect<T>(GameObject go, bool children, bool includeInactive, bool all, Type type = null)
		{
			var list = new List<T>();
			CollectInto(go, children, includeInactive, all, type ?? typeof(T), list);
			return list.ToArray();
		}
		static bool CollectInto<T>(GameObject go, bool children, bool includeInactive, bool all, Type type, List<T> list)
		{
			if (children && !includeInactive && !go.activeInHierarchy) return false;
			foreach (Component c in go.m_Components)
				if (!c.m_Destroyed && type.IsInstanceOfType(c)) { list.Add((T)(object)c); if (!all) return true; }
			if (children)
				foreach (Transform t in go.m_Transform.m_Children)
					if (CollectInto(t.m_GameObject, true, includeInactive, all, type, list) && !all) return true;
			return false;
		}

		// Messages

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			bool got = Deliver(methodName, value);
			if (!got && options == SendMessageOptions.RequireReceiver && IsLive)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}
		public void BroadcastMessage(string methodName, object parameter = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			bool got = false;
			foreach (Transform t in m_Transform.GetComponentsInChildren<Transform>(true)) got |= t.m_GameObject.Deliver(methodName, parameter);
			if (!got && options == SendMessageOptions.RequireReceiver) Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
		}
		public void BroadcastMessage(string methodName, SendMessageOptions options) { BroadcastMessage(methodName, null, options); }

		internal bool Deliver(string methodName, object value)
		{
			if (!IsLive) return false;
			bool got = false;
			foreach (Component c in m_Components.ToArray())
			{
				if (c.m_Destroyed || !(c is MonoBehaviour mb)) continue;
				MethodInfo m = Messages.Find(c.GetType(), methodName, value);
				if (m == null) continue;
				got = true;
				ParameterInfo[] ps = m.GetParameters();
				if (ps.Length == 1 && value != null && !ps[0].ParameterType.IsInstanceOfType(value))
				{
					Debug.LogError("Failed to call function " + methodName + " of class " + c.GetType().Name + ". Calling function " + methodName + " with 1 parameter but the function requires 1.");
					continue;
				}
				object[] args = ps.Length == 0 ? null : new object[] { value };
				object ret = Messages.Invoke(mb, m, args);
				if (ret is System.Collections.IEnumerator e && mb.IsLiveBehaviour) mb.StartCoroutine(e);
			}
			return got;
		}

		// Finding

		public static GameObject Find(string name)
		{
			if (name == null) return null;
			string[] parts = name.TrimStart('/').Split('/');
			foreach (GameObject go in EngineScene.s_Objects.ToArray())
			{
				if (!go.IsLive || go.name != parts[0]) continue;
				if (name.StartsWith("/") && go.m_Transform.m_Parent != null) continue;
				if (parts.Length == 1) return go;
				Transform t = go.m_Transform.Find(name.TrimStart('/').Substring(parts[0].Length + 1));
				if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
			}
			return null;
		}
		public static GameObject FindGameObjectWithTag(string tag)
		{
			foreach (GameObject go in EngineScene.s_Objects) if (go.IsLive && go.m_Tag == tag) return go;
			return null;
		}
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return EngineScene.s_Objects.FindAll(go => go.IsLive && go.m_Tag == tag).ToArray();
		}

		internal override void DestroyNow()
		{
			if (m_Destroyed) return;
			// As in Unity, the whole hierarchy is disabled before any of it gets OnDestroy.
			foreach (MonoBehaviour b in Collect<MonoBehaviour>(this, true, true, true)) if (b.m_Live) { b.m_Live = false; b.Call("OnDisable"); }
			foreach (Component c in m_Components.ToArray()) if (!(c is Transform)) c.DestroyNow();
			foreach (Transform t in m_Transform.m_Children.ToArray()) t.m_GameObject.DestroyNow();
			m_Transform.Detach();
			m_Transform.m_Destroyed = true;
			m_Destroyed = true;
			if (m_InScene) EngineScene.s_Objects.Remove(this);
		}
	}
}
