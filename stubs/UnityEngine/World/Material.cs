// Stand-in for UnityEngine's Material, Shader, Texture, Texture2D and Sprite: nothing is drawn, the values are kept (the engine is not rebuilt here).
using System.Collections.Generic;

namespace UnityEngine
{
	public class Shader : Object
	{
		// The properties every shader here declares (those of Unity's Standard shader that the game names).
		internal static readonly string[] s_Declared = { "_Color", "_MainTex" };

		public Shader() { }

		public static Shader Find(string name) => new Shader { name = name };
	}

	public class Material : Object
	{
		readonly Dictionary<string, object> m_Values = new Dictionary<string, object>();

		public Shader shader;

		public Material() { shader = Shader.Find("Standard"); }
		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source)
		{
			shader = source.shader;
			name = source.name;
			foreach (var kv in source.m_Values) m_Values[kv.Key] = kv.Value;
		}

		T Get<T>(string name) => m_Values.TryGetValue(name, out object v) && v is T t ? t : default;

		public bool HasProperty(string name) => m_Values.ContainsKey(name) || System.Array.IndexOf(Shader.s_Declared, name) >= 0;

		public void SetFloat(string name, float value) { m_Values[name] = value; }
		public float GetFloat(string name) => Get<float>(name);
		public void SetColor(string name, Color value) { m_Values[name] = value; }
		public Color GetColor(string name) => m_Values.ContainsKey(name) ? Get<Color>(name) : (name == "_Color" ? Color.white : default);
		public void SetTexture(string name, Texture value) { m_Values[name] = value; }
		public Texture GetTexture(string name) => Get<Texture>(name);

		public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
	}

	public class Texture : Object
	{
	}

	public class Texture2D : Texture
	{
		public Texture2D() { }
	}

	public class Sprite : Object
	{
		public Rect rect;

		public Sprite() { }
	}
}
