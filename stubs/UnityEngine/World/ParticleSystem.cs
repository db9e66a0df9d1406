// Stand-in for UnityEngine's ParticleSystem: no particles, only the playing state and time (the engine is not rebuilt here).
using System.Collections.Generic;

namespace UnityEngine
{
	public class ParticleSystem : Component
	{
		bool m_Playing;
		bool m_Paused;
		float m_Time;
		float m_StartedAt;

		public bool isPlaying => m_Playing && !m_Paused;
		public bool isPaused => m_Paused;
		public float time
		{
			get => isPlaying ? m_Time + (Time.time - m_StartedAt) : m_Time;
			set { m_Time = value; m_StartedAt = Time.time; }
		}

		IEnumerable<ParticleSystem> Systems(bool withChildren)
		{
			if (!withChildren) return new[] { this };
			return GetComponentsInChildren<ParticleSystem>(true);
		}

		public void Play() => Play(true);
		public void Play(bool withChildren)
		{
			foreach (ParticleSystem ps in Systems(withChildren))
			{
				if (!ps.isPlaying) ps.m_StartedAt = Time.time;
				ps.m_Playing = true;
				ps.m_Paused = false;
			}
		}

		public void Pause() => Pause(true);
		public void Pause(bool withChildren)
		{
			foreach (ParticleSystem ps in Systems(withChildren))
				if (ps.isPlaying) { ps.m_Time = ps.time; ps.m_Paused = true; }
		}

		public void Stop() => Stop(true);
		public void Stop(bool withChildren)
		{
			foreach (ParticleSystem ps in Systems(withChildren)) { ps.m_Playing = false; ps.m_Paused = false; ps.m_Time = 0f; }
		}

		// Advances the system (and its children) by t seconds and leaves it paused, as Unity does.
		public void Simulate(float t) => Simulate(t, true, true);
		public void Simulate(float t, bool withChildren) => Simulate(t, withChildren, true);
		public void Simulate(float t, bool withChildren, bool restart)
		{
			foreach (ParticleSystem ps in Systems(withChildren))
			{
				float now = restart ? 0f : ps.time;
				ps.m_Time = now + t;
				ps.m_Playing = true;
				ps.m_Paused = true;
			}
		}
	}
}
