// Stand-in for UnityEngine.AudioClip, AudioSource and AudioListener: silent, but a source knows whether it is
// playing: a looping clip plays until stopped, any other until its length has passed (real time, as audio runs).
namespace UnityEngine
{
	/// <summary>A sound asset: name and length (a placeholder clip is silent and has the length it was given).</summary>
	public class AudioClip : Object
	{
		private float m_length;

		/// <summary>Stand-in only: a silent clip of the given length in seconds.</summary>
		public AudioClip(string a_name, float a_length)
		{
			name = a_name;
			m_length = a_length < 0f ? 0f : a_length;
		}

		/// <summary>Length in seconds.</summary>
		public float length { get { return m_length; } }
	}

	public class AudioSource : Behaviour
	{
		private AudioClip m_clip;
		private float m_volume = 1f;
		private bool m_playing;
		/// <summary>Time.realtimeSinceStartup when playback started.</summary>
		private float m_startedAt;

		public bool loop;

		/// <summary>The clip to play; changing it stops the source, as Unity.</summary>
		public AudioClip clip
		{
			get { return m_clip; }
			set
			{
				if ((object)m_clip != (object)value)
					m_playing = false;
				m_clip = value;
			}
		}

		/// <summary>Volume clamped to [0, 1].</summary>
		public float volume
		{
			get { return m_volume; }
			set { m_volume = Mathf.Clamp01(value); }
		}

		/// <summary>
		/// True from Play until Stop or (without loop) the end of the clip. A disabled source or one on an inactive
		/// object does not play.
		/// </summary>
		public bool isPlaying
		{
			get
			{
				if (!m_playing || m_clip == null || !enabled || gameObject == null || !gameObject.activeInHierarchy)
					return false;
				if (!loop && Time.realtimeSinceStartup - m_startedAt >= m_clip.length)
				{
					m_playing = false;
					return false;
				}
				return true;
			}
		}

		/// <summary>Starts the clip from the beginning. Without a clip, or on a disabled source, nothing plays.</summary>
		public void Play()
		{
			if (m_clip == null)
				return;
			if (!enabled || gameObject == null || !gameObject.activeInHierarchy)
			{
				Debug.LogWarning("Can not play a disabled audio source");
				return;
			}
			m_playing = true;
			m_startedAt = Time.realtimeSinceStartup;
		}

		public void Stop()
		{
			m_playing = false;
		}
	}

	/// <summary>The ears of the scene: the global volume.</summary>
	public class AudioListener : Behaviour
	{
		private static float s_volume = 1f;

		/// <summary>Master volume in [0, 1].</summary>
		public static float volume
		{
			get { return s_volume; }
			set { s_volume = Mathf.Clamp01(value); }
		}
	}
}
