// Stand-in for UnityEngine's MonoBehaviour (the engine is not rebuilt here): lifecycle messages and coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool m_Awoken, m_Live, m_Started;
		bool m_Bound;
		Action m_Update, m_LateUpdate, m_FixedUpdate;

		internal bool IsLiveBehaviour { get { return m_Live && !m_Destroyed; } }

		internal override void SyncState()
		{
			if (m_Destroyed || m_GameObject == null) return;
			if (!m_GameObject.IsLive)
			{
				if (m_Live) { m_Live = false; Call("OnDisable"); }
				if (m_Awoken) EngineScene.StopCoroutines(this, null);
				return;
			}
			if (!m_Awoken)
			{
				m_Awoken = true;
				EngineScene.s_Behaviours.Add(this);
				Call("Awake");
				if (m_Destroyed || !m_GameObject.IsLive) return;
			}
			if (m_Enabled && !m_Live) { m_Live = true; Call("OnEnable"); }
			else if (!m_Enabled && m_Live) { m_Live = false; Call("OnDisable"); }
		}

		internal override void Teardown()
		{
			if (m_Live) { m_Live = false; Call("OnDisable"); }
			if (m_Awoken) Call("OnDestroy");
			EngineScene.StopCoroutines(this, null);
		}

		internal object Call(string method)
		{
			MethodInfo m = Messages.Lifecycle(GetType(), method);
			return m == null ? null : Messages.Invoke(this, m, null);
		}

		internal void DoStart()
		{
			m_Started = true;
			if (Call("Start") is IEnumerator e && IsLiveBehaviour) StartCoroutine(e);
		}
		void Bind()
		{
			m_Bound = true;
			m_Update = Messages.Bind(this, "Update");
			m_LateUpdate = Messages.Bind(this, "LateUpdate");
			m_FixedUpdate = Messages.Bind(this, "FixedUpdate");
		}
		internal void DoUpdate() { if (!m_Bound) Bind(); if (m_Update != null) Messages.Run(m_Update); }
		internal void DoLateUpdate() { if (!m_Bound) Bind(); if (m_LateUpdate != null) Messages.Run(m_LateUpdate); }
		internal void DoFixedUpdate() { if (!m_Bound) Bind(); if (m_FixedUpdate != null) Messages.Run(m_FixedUpdate); }

		// Coroutines

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (routine == null) throw new NullReferenceException("routine is null");
			if (m_GameObject == null || !m_GameObject.IsLive)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
				return null;
			}
			var c = new Coroutine(this, routine);
			EngineScene.s_Coroutines.Add(c);
			EngineScene.RunCoroutine(c);
			return c;
		}
		public void StopCoroutine(IEnumerator routine) { EngineScene.StopCoroutines(this, routine); }
		public void StopCoroutine(Coroutine routine) { if (routine != null && routine.m_Owner == this) routine.m_Done = true; }
		public void StopAllCoroutines() { EngineScene.StopCoroutines(this, null); }

		public static void print(object message) { Debug.Log(message); }
	}

	// Finds and calls the game's message methods by name (private ones too), cached per type.
	internal static class Messages
	{
		static readonly Dictionary<(Type, string), MethodInfo> s_Life = new Dictionary<(Type, string), MethodInfo>();
		static readonly Dictionary<(Type, string), List<MethodInfo>> s_Named = new Dictionary<(Type, string), List<MethodInfo>>();
		const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		internal static MethodInfo Lifecycle(Type type, string name)
		{
			lock (s_Life)
			{
				if (s_Life.TryGetValue((type, name), out MethodInfo m)) return m;
				foreach (MethodInfo c in All(type, name)) if (c.GetParameters().Length == 0) { m = c; break; }
				s_Life[(type, name)] = m;
				return m;
			}
		}
		static List<MethodInfo> All(Type type, string name)
		{
			lock (s_Named)
			{
				if (s_Named.TryGetValue((type, name), out var list)) return list;
				list = new List<MethodInfo>();
				for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
					foreach (MethodInfo m in t.GetMethods(Flags))
						if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 1
							&& !list.Exists(o => o.GetBaseDefinition() == m.GetBaseDefinition()))
							list.Add(m);
				s_Named[(type, name)] = list;
				return list;
			}
		}
		internal static MethodInfo Find(Type type, string name, object value)
		{
			List<MethodInfo> list = All(type, name);
			MethodInfo none = null, any = null;
			foreach (MethodInfo m in list)
			{
				ParameterInfo[] ps = m.GetParameters();
				if (ps.Length == 0) { none = none ?? m; continue; }
				any = any ?? m;
				if (value != null && ps[0].ParameterType.IsInstanceOfType(value)) return m;
			}
			return value == null ? (none ?? any) : (any != null && none == null ? any : none);
		}
		internal static Action Bind(MonoBehaviour b, string name)
		{
			MethodInfo m = Lifecycle(b.GetType(), name);
			if (m == null) return null;
			if (m.ReturnType == typeof(void)) return (Action)Delegate.CreateDelegate(typeof(Action), b, m);
			return () => Invoke(b, m, null);
		}
		internal static void Run(Action a)
		{
			try { a(); }
			catch (Exception e) { Debug.LogException(e); }
		}
		internal static object Invoke(object target, MethodInfo m, object[] args)
		{
			try { return m.Invoke(target, args); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
			catch (Exception e) { Debug.LogException(e); }
			return null;
		}
	}
}
