// Stand-in for UnityEngine's Animator: keeps the parameters the game sets so a run can read them back (the engine is not rebuilt here).
using System.Collections.Generic;

namespace UnityEngine
{
	public class Animator : Behaviour
	{
		Dictionary<string, object> m_Parameters = new Dictionary<string, object>();

		T Get<T>(string name) => m_Parameters.TryGetValue(name, out object v) && v is T t ? t : default;

		public void SetBool(string name, bool value) { m_Parameters[name] = value; }
		public bool GetBool(string name) => Get<bool>(name);
		public void SetInteger(string name, int value) { m_Parameters[name] = value; }
		public int GetInteger(string name) => Get<int>(name);
		public void SetFloat(string name, float value) { m_Parameters[name] = value; }
		public float GetFloat(string name) => Get<float>(name);
	}
}
