// Stand-in for the copy that UnityEngine's Object.Instantiate makes of a GameObject tree and its components' serialized fields.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	internal static class ObjectCopier
	{
		static readonly Assembly s_Engine = typeof(Object).Assembly;
		static readonly Dictionary<Type, FieldInfo[]> s_Fields = new Dictionary<Type, FieldInfo[]>();
		const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		internal static GameObject CloneTree(GameObject src, Dictionary<object, object> map)
		{
			var pairs = new List<KeyValuePair<Component, Component>>();
			GameObject root = CloneObject(src, null, map, pairs);
			foreach (var p in pairs) { CopyFields(p.Key, p.Value, map); FillSerialized(p.Value, 0); }
			return root;
		}

		static GameObject CloneObject(GameObject src, Transform parent, Dictionary<object, object> map, List<KeyValuePair<Component, Component>> pairs)
		{
			var go = new GameObject(src.name, false);
			go.tag = src.tag;
			go.layer = src.layer;
			go.m_ActiveSelf = src.m_ActiveSelf;
			map[src] = go;
			Transform st = src.m_Transform;
			if (st.GetType() != typeof(Transform)) go.AddComponentInternal(st.GetType());
			Transform t = go.m_Transform;
			t.m_LocalPosition = st.m_LocalPosition;
			t.m_LocalRotation = st.m_LocalRotation;
			t.m_LocalScale = st.m_LocalScale;
			map[st] = t;
			pairs.Add(new KeyValuePair<Component, Component>(st, t));
			if (parent != null) { t.m_Parent = parent; parent.m_Children.Add(t); }
			foreach (Component c in src.m_Components)
			{
				if (c is Transform || c.m_Destroyed) continue;
				Component nc = go.AddComponentInternal(c.GetType());
				if (c is Behaviour b) ((Behaviour)nc).m_Enabled = b.m_Enabled;
				map[c] = nc;
				pairs.Add(new KeyValuePair<Component, Component>(c, nc));
			}
			foreach (Transform child in st.m_Children) CloneObject(child.m_GameObject, t, map, pairs);
			return go;
		}

		static void CopyFields(object src, object dst, Dictionary<object, object> map)
		{
			foreach (FieldInfo f in Fields(src.GetType())) f.SetValue(dst, CopyValue(f.GetValue(src), map));
		}

		// The fields a copy carries: a stand-in's whole state (but [NonSerialized]), and the game's serialized fields.
		internal static FieldInfo[] Fields(Type type)
		{
			lock (s_Fields)
			{
				if (s_Fields.TryGetValue(type, out FieldInfo[] fs)) return fs;
				var list = new List<FieldInfo>();
				for (Type t = type; t != null && t != typeof(object) && t != typeof(Object) && t != typeof(Component)
					&& t != typeof(Behaviour) && t != typeof(MonoBehaviour) && t != typeof(Transform); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(Flags))
					{
						if (f.IsDefined(typeof(NonSerializedAttribute), false) || f.IsLiteral || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
						if (t.Assembly == s_Engine) list.Add(f);
						else if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsInitOnly && IsSerializable(f.FieldType))
							list.Add(f);
					}
				fs = list.ToArray();
				s_Fields[type] = fs;
				return fs;
			}
		}

		// As a loaded prefab holds them: no serialized string, array, list or [Serializable] object of the game's is null.
		internal static void FillSerialized(object o, int depth)
		{
			if (o == null || depth > 7) return;
			foreach (FieldInfo f in Fields(o.GetType()))
			{
				if (f.DeclaringType.Assembly == s_Engine) continue;
				object v = f.GetValue(o);
				if (v == null && (v = Blank(f.FieldType)) != null) f.SetValue(o, v);
				FillValue(v, depth + 1);
			}
		}
		static void FillValue(object v, int depth)
		{
			if (v == null || v is Object || v is string || v.GetType().IsPrimitive || v.GetType().IsEnum) return;
			if (v is IList list)
			{
				Type et = v.GetType().IsArray ? v.GetType().GetElementType() : v.GetType().GetGenericArguments()[0];
				for (int i = 0; i < list.Count; i++)
				{
					if (list[i] == null && (list[i] = Blank(et)) == null) continue;
					FillValue(list[i], depth + 1);
				}
				return;
			}
			if (!v.GetType().IsValueType && v.GetType().Assembly != s_Engine) FillSerialized(v, depth);
		}
		static object Blank(Type t)
		{
			if (t == typeof(string)) return "";
			if (t.IsArray) return Array.CreateInstance(t.GetElementType(), 0);
			if (typeof(Object).IsAssignableFrom(t) || t.IsValueType || !IsSerializable(t)) return null;
			if (t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
				return Activator.CreateInstance(t, true);
			return RuntimeHelpers.GetUninitializedObject(t);
		}

		static bool IsSystem(Type t) { return t.Namespace != null && (t.Namespace == "System" || t.Namespace.StartsWith("System.")); }

		internal static bool IsSerializable(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(decimal)) return true;
			if (typeof(Object).IsAssignableFrom(t)) return true;
			if (typeof(Delegate).IsAssignableFrom(t) || t.IsInterface || t.IsAbstract) return false;
			if (t.IsArray) return t.GetArrayRank() == 1 && IsSerializable(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return IsSerializable(t.GetGenericArguments()[0]);
			if (IsSystem(t)) return false;
			return t.Assembly == s_Engine || t.IsDefined(typeof(SerializableAttribute), false);
		}

		static object CopyValue(object v, Dictionary<object, object> map)
		{
			if (v == null) return null;
			if (v is Object o) return map.TryGetValue(o, out object m) ? m : o;
			Type t = v.GetType();
			if (t.IsPrimitive || t.IsEnum || v is string || v is decimal) return v;
			if (v is Delegate) return null;
			if (t.IsValueType)
			{
				if (t.Assembly == s_Engine || IsSystem(t)) return v;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
					f.SetValue(v, CopyValue(f.GetValue(v), map));
				return v;
			}
			if (map.TryGetValue(v, out object done)) return done;
			if (v is Array a)
			{
				if (a.Rank != 1) return a.Clone();
				Array na = Array.CreateInstance(t.GetElementType(), a.Length);
				map[v] = na;
				for (int i = 0; i < a.Length; i++) na.SetValue(CopyValue(a.GetValue(i), map), i);
				return na;
			}
			if (v is IList list && t.IsGenericType)
			{
				var nl = (IList)Activator.CreateInstance(t);
				map[v] = nl;
				foreach (object item in list) if (!(item is Delegate)) nl.Add(CopyValue(item, map));
				return nl;
			}
			if (v is IDictionary dict && t.IsGenericType)
			{
				var nd = (IDictionary)Activator.CreateInstance(t);
				map[v] = nd;
				foreach (DictionaryEntry e in dict) if (!(e.Value is Delegate)) nd[CopyValue(e.Key, map)] = CopyValue(e.Value, map);
				return nd;
			}
			if (IsSystem(t)) return v;
			object n = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
				? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);
			map[v] = n;
			CopyFields(v, n, map);
			return n;
		}
	}
}
