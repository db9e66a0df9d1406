// Stand-in for UnityEngine's AudioClip, AudioSource and AudioListener: nothing is heard, the state is kept (the engine is not rebuilt here).
namespace UnityEngine
{
	public class AudioClip : Object
	{
		// A named placeholder holds no samples, so its length is 0.
		internal float m_Length = 0f;

		public AudioClip() { }

		public float length => m_Length;
	}

	public class AudioListener : Behaviour
	{
		public static float volume = 1f;
		public static bool pause;
	}

	// Playback runs in real time at `pitch`; a clip without length keeps playing until stopped.
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;
		public bool loop;
		public bool playOnAwake = true;

		bool m_Playing;
		bool m_Paused;
		bool m_TimeSet;
		float m_Time;
		float m_StartedAt;

		float Elapsed => m_Playing && !m_Paused ? (Time.unscaledTime - m_StartedAt) * pitch : 0f;

		float Position
		{
			get
			{
				float t = m_Time + Elapsed;
				float len = clip != null ? clip.length : 0f;
				if (len > 0f && loop) t %= len;
				return t;
			}
		}

		public bool isPlaying
		{
			get
			{
				if (!m_Playing || m_Paused) return false;
				float len = clip != null ? clip.length : 0f;
				if (!loop && len > 0f && m_Time + Elapsed >= len) { m_Playing = false; m_Time = 0f; }
				return m_Playing;
			}
		}

		public float time
		{
			get => isPlaying ? Position : m_Time;
			set { m_Time = value; m_TimeSet = true; m_StartedAt = Time.unscaledTime; }
		}

		public void Play()
		{
			if (!m_TimeSet) m_Time = 0f;
			m_TimeSet = false;
			m_Playing = true;
			m_Paused = false;
			m_StartedAt = Time.unscaledTime;
		}

		public void Stop() { m_Playing = false; m_Paused = false; m_Time = 0f; }

		public void Pause()
		{
			if (!m_Playing || m_Paused) return;
			m_Time = Position;
			m_Paused = true;
		}

		public void UnPause()
		{
			if (!m_Paused) return;
			m_Paused = false;
			m_StartedAt = Time.unscaledTime;
		}
	}
}
