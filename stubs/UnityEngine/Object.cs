// Stand-in for UnityEngine's Object (the engine is not rebuilt here): null rules, Instantiate, Destroy, finding objects.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		static int s_NextId;
		internal bool m_Destroyed;
		int m_Id = --s_NextId;
		string m_Name = "";

		public virtual string name { get { return m_Name; } set { m_Name = value ?? ""; } }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.m_Destroyed; }
		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public override bool Equals(object other) { return other is Object o ? this == o : (other == null && IsNull(this)); }
		public override int GetHashCode() { return m_Id; }
		public override string ToString() { return IsNull(this) ? "null" : name + " (" + GetType().FullName + ")"; }

		// Instantiate

		public static Object Instantiate(Object original) { return Clone(original, null, false, null); }
		public static Object Instantiate(Object original, Transform parent) { return Clone(original, parent, false, null); }
		public static Object Instantiate(Object original, Transform parent, bool instantiateInWorldSpace) { return Clone(original, parent, instantiateInWorldSpace, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Clone(original, null, true, Tuple.Create(position, rotation)); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation, Transform parent) { return Clone(original, parent, true, Tuple.Create(position, rotation)); }
		public static T Instantiate<T>(T original) where T : Object { return (T)Clone(original, null, false, null); }
		public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Clone(original, parent, false, null); }
		public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object { return (T)Clone(original, parent, worldPositionStays, null); }
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Clone(original, null, true, Tuple.Create(position, rotation)); }
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object { return (T)Clone(original, parent, true, Tuple.Create(position, rotation)); }

		static Object Clone(Object original, Transform parent, bool worldStays, Tuple<Vector3, Quaternion> placement)
		{
			if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject srcGo = original as GameObject ?? (original as Component)?.gameObject;
			if (srcGo == null)
			{
				// A plain Object with no GameObject behind it is copied with MemberwiseClone, so
				// reference-type fields such as lists or arrays stay shared between the original
				// and the clone. Unity copies the serialized fields, which gives the clone its own
				// lists and arrays.
				Object copy = (Object)original.MemberwiseClone();
				copy.m_Id = --s_NextId;
				copy.m_Name = original.name + "(Clone)";
				return copy;
			}
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject go = ObjectCopier.CloneTree(srcGo, map);
			go.name = srcGo.name + "(Clone)";
			if (parent != null) go.transform.SetParentInternal(parent, placement == null && worldStays);
			if (placement != null)
			{
				go.transform.position = placement.Item1;
				go.transform.rotation = placement.Item2;
			}
			go.EnterScene();
			return original is GameObject ? go : (Object)map[original];
		}

		// Destroy

		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t)
		{
			if (IsNull(obj)) return;
			EngineScene.QueueDestroy(obj, t);
		}
		public static void DestroyImmediate(Object obj) { DestroyImmediate(obj, false); }
		public static void DestroyImmediate(Object obj, bool allowDestroyingAssets)
		{
			if (IsNull(obj)) return;
			// allowDestroyingAssets is ignored and every object is destroyed. Unity refuses to
			// destroy an asset unless this argument is true.
			obj.DestroyNow();
		}

		internal virtual void DestroyNow() { m_Destroyed = true; }

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go == null) return;
			if (go.m_Transform.m_Parent != null) { Debug.LogWarning("DontDestroyOnLoad only works for root GameObjects or components on root GameObjects."); return; }
			go.m_KeepOnLoad = true;
		}

		// Finding

		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
		public static T[] FindObjectsOfType<T>() where T : Object
		{
			var list = new List<T>();
			foreach (Object o in EngineScene.FindAll(typeof(T))) list.Add((T)o);
			return list.ToArray();
		}
		public static Object FindObjectOfType(Type type)
		{
			foreach (Object o in EngineScene.FindAll(type)) return o;
			return null;
		}
		public static Object[] FindObjectsOfType(Type type) { return new List<Object>(EngineScene.FindAll(type)).ToArray(); }
	}
}
