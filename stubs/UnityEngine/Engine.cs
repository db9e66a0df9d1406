// Stand-in for the Unity player loop (the engine is not rebuilt here): the scene's objects, the frame order, and the driver that steps it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public static void Reset(string persistentDataPath)
		{
			foreach (GameObject go in EngineScene.s_Objects.ToArray())
			{
				foreach (Component c in go.m_Components) c.m_Destroyed = true;
				go.m_Destroyed = true;
			}
			EngineScene.Clear();
			Time.Reset();
			Input.Reset();
			PlayerPrefs.Reset();
			Resources.Reset();
			Physics.Reset();
			OutsideServices.Reset();
			Application.Reset(persistentDataPath);
			Random.InitState(0);
		}

		public static void RunInitializers(Assembly asm)
		{
			var calls = new List<MethodInfo>();
			foreach (Type t in asm.GetTypes())
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.GetCustomAttribute<RuntimeInitializeOnLoadMethodAttribute>() is RuntimeInitializeOnLoadMethodAttribute a)
						calls.Add(m);
			calls.Sort((x, y) => Order(x).CompareTo(Order(y)));
			foreach (MethodInfo m in calls) Messages.Invoke(null, m, null);
		}
		static int Order(MethodInfo m)
		{
			RuntimeInitializeLoadType t = m.GetCustomAttribute<RuntimeInitializeOnLoadMethodAttribute>().loadType;
			return t == RuntimeInitializeLoadType.BeforeSceneLoad ? 0 : 1;
		}

		public static void Step(int frames = 1)
		{
			for (int i = 0; i < frames; i++) EngineScene.Frame();
		}

		public static void RunSeconds(float seconds)
		{
			// The 1e-6 margin keeps float rounding from adding one extra frame once the target
			// time has been reached.
			double end = Time.s_Unscaled + seconds - 1e-6;
			while (Time.s_Unscaled < end) EngineScene.Frame();
		}

		public static void SetMouse(Vector3 position, bool button0Down)
		{
			Input.s_NextMouse = position;
			Input.s_NextButtons[0] = button0Down;
		}
		public static void SetTouches(params Touch[] touches) { Input.s_NextTouches = touches ?? new Touch[0]; }
		public static void SetKey(KeyCode key, bool down) { if (down) Input.s_NextKeys.Add(key); else Input.s_NextKeys.Remove(key); }
		public static void SetAxis(string name, float value) { Input.s_NextAxes[name] = value; }
	}

	// The scene and the frame loop.
	internal static class EngineScene
	{
		internal static readonly List<GameObject> s_Objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
		internal static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
		static readonly List<KeyValuePair<Object, double>> s_Destroys = new List<KeyValuePair<Object, double>>();
		static readonly List<KeyValuePair<AsyncOperation, Action>> s_Loads = new List<KeyValuePair<AsyncOperation, Action>>();
		enum Phase { Normal, Fixed, EndOfFrame }

		internal static void Clear()
		{
			s_Objects.Clear(); s_Behaviours.Clear(); s_Coroutines.Clear(); s_Destroys.Clear(); s_Loads.Clear();
		}

		internal static IEnumerable<Object> FindAll(Type type)
		{
			foreach (GameObject go in s_Objects.ToArray())
			{
				if (!go.IsLive) continue;
				if (type.IsInstanceOfType(go)) yield return go;
				else if (!typeof(GameObject).IsAssignableFrom(type))
					foreach (Component c in go.m_Components.ToArray()) if (!c.m_Destroyed && type.IsInstanceOfType(c)) yield return c;
			}
		}

		internal static void QueueDestroy(Object obj, float t)
		{
			s_Destroys.Add(new KeyValuePair<Object, double>(obj, Time.s_Time + Math.Max(0f, t)));
		}
		internal static void QueueLoad(AsyncOperation op, Action load) { s_Loads.Add(new KeyValuePair<AsyncOperation, Action>(op, load)); }

		static bool Ready(MonoBehaviour b) { return b.m_Live && !b.m_Destroyed; }

		/// <summary>
		/// Each frame runs in this order: latch input, run pending Starts, run as many FixedUpdates
		/// as fit the scaled step, call Physics.Step once, then Update, coroutines, LateUpdate and
		/// end-of-frame coroutines. After that it runs due destroys and activated loads, and only
		/// then advances time. Because time advances last, a WaitForSeconds deadline counts from
		/// the frame's time before the advance.
		/// </summary>
		internal static void Frame()
		{
			Time.s_FrameCount++;
			Input.Latch();
			s_Behaviours.RemoveAll(b => b.m_Destroyed);
			MonoBehaviour[] all = s_Behaviours.ToArray();
			foreach (MonoBehaviour b in all) if (Ready(b) && !b.m_Started) b.DoStart();

			double target = Time.s_Time + Time.unscaledDeltaTime * Time.timeScale;
			while (Time.fixedDeltaTime > 0 && Time.s_FixedTime + Time.fixedDeltaTime <= target + 1e-7)
			{
				Time.s_FixedTime += Time.fixedDeltaTime;
				Time.s_InFixed = true;
				foreach (MonoBehaviour b in s_Behaviours.ToArray()) if (Ready(b) && b.m_Started) b.DoFixedUpdate();
				Time.s_InFixed = false;
			}
			Physics.Step();
			RunCoroutines(Phase.Fixed);

			foreach (MonoBehaviour b in s_Behaviours.ToArray())
			{
				if (!Ready(b)) continue;
				if (!b.m_Started) { b.DoStart(); if (!Ready(b)) continue; }
				b.DoUpdate();
			}
			RunCoroutines(Phase.Normal);
			foreach (MonoBehaviour b in s_Behaviours.ToArray()) if (Ready(b) && b.m_Started) b.DoLateUpdate();
			RunCoroutines(Phase.EndOfFrame);

			for (int i = 0; i < s_Destroys.Count; i++)
			{
				if (s_Destroys[i].Value > Time.s_Time + 1e-7) continue;
				Object o = s_Destroys[i].Key;
				s_Destroys.RemoveAt(i--);
				o.DestroyNow();
			}
			foreach (var load in s_Loads.ToArray())
			{
				if (!load.Key.allowSceneActivation) continue;
				s_Loads.Remove(load);
				load.Value();
				load.Key.m_Done = true;
			}
			s_Coroutines.RemoveAll(c => c.m_Done);
			Time.Advance();
		}

		// Coroutines

		static void RunCoroutines(Phase phase)
		{
			foreach (Coroutine c in s_Coroutines.ToArray())
			{
				if (c.m_Done || !c.m_Owner.m_GameObject.IsLive) continue;
				if (phase != Phase.EndOfFrame && c.m_LastFrame == Time.s_FrameCount) continue;
				if (!Waited(c, phase)) continue;
				RunCoroutine(c);
			}
		}

		static bool Waited(Coroutine c, Phase phase)
		{
			object w = c.m_Wait;
			if (w is WaitForEndOfFrame) return phase == Phase.EndOfFrame;
			if (w is WaitForFixedUpdate) return phase == Phase.Fixed;
			if (phase != Phase.Normal) return false;
			if (w is WaitForSeconds) return Time.s_Time + 1e-6 >= c.m_Until;
			if (w is Coroutine other) return other.m_Done;
			if (w is AsyncOperation op) return op.isDone;
			return true;
		}

		internal static void RunCoroutine(Coroutine c)
		{
			c.m_LastFrame = Time.s_FrameCount;
			while (!c.m_Done)
			{
				IEnumerator top = c.m_Stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { Debug.LogException(e); c.m_Done = true; return; }
				if (c.m_Done) return;
				if (!more)
				{
					c.m_Stack.Pop();
					if (c.m_Stack.Count > 0) continue;
					c.m_Done = true;
					// Whoever waits on this coroutine goes on at once.
					foreach (Coroutine waiting in s_Coroutines.ToArray())
						if (waiting.m_Wait == (object)c && !waiting.m_Done && waiting.m_Owner.m_GameObject.IsLive) RunCoroutine(waiting);
					return;
				}
				object y = top.Current;
				if (y is IEnumerator nested) { c.m_Stack.Push(nested); continue; }
				c.m_Wait = y;
				if (y is WaitForSeconds w) c.m_Until = Time.s_Time + w.m_Seconds;
				return;
			}
		}

		internal static void StopCoroutines(MonoBehaviour owner, IEnumerator routine)
		{
			foreach (Coroutine c in s_Coroutines)
				if (c.m_Owner == (object)owner && (routine == null || c.m_Routine == routine)) c.m_Done = true;
		}

		// Levels

		internal static void UnloadForLevel()
		{
			foreach (GameObject go in s_Objects.ToArray())
				if (!go.m_Destroyed && go.m_Transform.m_Parent == null && !go.m_KeepOnLoad) go.DestroyNow();
		}
		internal static void SendToAll(string message, object arg)
		{
			foreach (GameObject go in s_Objects.ToArray())
				if (go.IsLive)
					foreach (Component c in go.m_Components.ToArray())
						if (c is MonoBehaviour b && !b.m_Destroyed)
						{
							MethodInfo m = Messages.Find(b.GetType(), message, arg);
							if (m != null) Messages.Invoke(b, m, m.GetParameters().Length == 0 ? null : new[] { arg });
						}
		}
	}
}
