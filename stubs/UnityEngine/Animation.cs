// Stand-in for Unity's legacy animation: Animation (a state per clip name; Play / CrossFade / CrossFadeQueued /
// Blend / Stop), AnimationState (time moves by speed * deltaTime while playing; a Once clip stops the frame after
// it reached its length, so that frame still reads time >= length), AnimationClip (a name and a settable length,
// default 1 s). Nothing is posed: only the timing is kept.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>A clip: only its name, length and wrap mode matter here.</summary>
	public class AnimationClip : Object
	{
		private float m_length = 1f;

		public AnimationClip() { }

		/// <summary>Seconds (stand-in: settable, default 1).</summary>
		public float length
		{
			get { return m_length; }
			set { m_length = value; }
		}

		public WrapMode wrapMode { get; set; }
	}

	/// <summary>Playback state of one clip in an Animation.</summary>
	public class AnimationState
	{
		private float m_time;
		internal bool m_endReached;
		internal float m_targetWeight = 1f;
		internal float m_fadeSpeed;
		internal bool m_stopWhenFaded;

		internal AnimationState(string a_name, AnimationClip a_clip)
		{
			name = a_name;
			clip = a_clip;
			speed = 1f;
			wrapMode = (object)a_clip != null ? a_clip.wrapMode : WrapMode.Default;
		}

		public string name { get; set; }
		public AnimationClip clip { get; internal set; }
		public bool enabled { get; set; }
		public float weight { get; set; }
		public float speed { get; set; }
		public int layer { get; set; }
		public WrapMode wrapMode { get; set; }

		/// <summary>Seconds into the clip.</summary>
		public float time
		{
			get { return m_time; }
			set
			{
				m_time = value;
				m_endReached = false;
			}
		}

		public float length { get { return clip != null ? clip.length : 0f; } }

		internal void Rewind()
		{
			m_time = 0f;
			m_endReached = false;
		}

		internal void StopNow()
		{
			enabled = false;
			weight = 0f;
			m_stopWhenFaded = false;
			Rewind();
		}

		internal void FadeTo(float a_weight, float a_length, bool a_stopWhenFaded)
		{
			m_stopWhenFaded = a_stopWhenFaded;
			if (a_length <= 0f)
			{
				weight = a_weight;
				m_targetWeight = a_weight;
				m_fadeSpeed = 0f;
				if (a_stopWhenFaded && a_weight <= 0f)
					StopNow();
				return;
			}
			m_targetWeight = a_weight;
			m_fadeSpeed = 1f / a_length;
		}

		private bool StopsAtEnd
		{
			get { return wrapMode == WrapMode.Once || wrapMode == WrapMode.Default; }
		}

		internal void Advance(float a_deltaTime)
		{
			if (!enabled)
				return;
			if (m_endReached)
			{
				StopNow();
				return;
			}
			m_time += speed * a_deltaTime;
			if (m_fadeSpeed > 0f)
			{
				float l_step = m_fadeSpeed * Math.Abs(a_deltaTime);
				weight = weight < m_targetWeight ? Math.Min(m_targetWeight, weight + l_step) : Math.Max(m_targetWeight, weight - l_step);
				if (weight == m_targetWeight)
					m_fadeSpeed = 0f;
			}
			if (m_stopWhenFaded && weight <= 0f)
			{
				StopNow();
				return;
			}
			if (StopsAtEnd && (speed >= 0f ? m_time >= length : m_time <= 0f))
				m_endReached = true;
		}
	}

	/// <summary>Legacy animation player.</summary>
	public class Animation : Behaviour
	{
		private AnimationClip m_clip;
		[NonSerialized] private List<AnimationState> m_states = new List<AnimationState>();
		[NonSerialized] private List<KeyValuePair<AnimationState, float>> m_queue = new List<KeyValuePair<AnimationState, float>>();

		/// <summary>The state for this clip name, or null if the Animation has no such clip.</summary>
		public AnimationState this[string a_name]
		{
			get
			{
				foreach (AnimationState l_state in m_states)
				{
					if (l_state.name == a_name)
						return l_state;
				}
				return null;
			}
		}

		/// <summary>The default clip.</summary>
		public AnimationClip clip
		{
			get { return m_clip; }
			set
			{
				m_clip = value;
				if ((object)value != null && this[value.name] == null)
					m_states.Add(new AnimationState(value.name, value));
			}
		}

		public bool isPlaying
		{
			get
			{
				foreach (AnimationState l_state in m_states)
				{
					if (l_state.enabled)
						return true;
				}
				return false;
			}
		}

		public bool IsPlaying(string a_name)
		{
			AnimationState l_state = this[a_name];
			return l_state != null && l_state.enabled;
		}

		/// <summary>Plays the clip at full weight and stops the others on its layer; a clip already playing is not rewound.</summary>
		public bool Play(string a_name)
		{
			AnimationState l_state = Find(a_name);
			if (l_state == null)
				return false;
			StopOthersInLayer(l_state, 0f);
			Start(l_state);
			l_state.FadeTo(1f, 0f, false);
			return true;
		}

		public void CrossFade(string a_name)
		{
			CrossFade(a_name, 0.3f);
		}

		/// <summary>Fades the clip in and the others on its layer out over a_fadeLength seconds.</summary>
		public void CrossFade(string a_name, float a_fadeLength)
		{
			AnimationState l_state = Find(a_name);
			if (l_state == null)
				return;
			StopOthersInLayer(l_state, a_fadeLength);
			bool l_wasPlaying = l_state.enabled;
			Start(l_state);
			if (!l_wasPlaying)
				l_state.weight = a_fadeLength > 0f ? 0f : 1f;
			l_state.FadeTo(1f, a_fadeLength, false);
		}

		/// <summary>Fades the clip in without touching the others.</summary>
		public void Blend(string a_name)
		{
			AnimationState l_state = Find(a_name);
			if (l_state == null)
				return;
			bool l_wasPlaying = l_state.enabled;
			Start(l_state);
			if (!l_wasPlaying)
				l_state.weight = 0f;
			l_state.FadeTo(1f, 0.3f, false);
		}

		/// <summary>Cross-fades to the clip once the others on its layer have finished (CompleteOthers), or now (PlayNow).</summary>
		public AnimationState CrossFadeQueued(string a_name, float a_fadeLength, QueueMode a_queue)
		{
			AnimationState l_state = Find(a_name);
			if (l_state == null)
				return null;
			if (a_queue == QueueMode.PlayNow || !LayerBusy(l_state))
				CrossFade(a_name, a_fadeLength);
			else
				m_queue.Add(new KeyValuePair<AnimationState, float>(l_state, a_fadeLength));
			return l_state;
		}

		public void Stop()
		{
			m_queue.Clear();
			foreach (AnimationState l_state in m_states)
				l_state.StopNow();
		}

		public void Stop(string a_name)
		{
			AnimationState l_state = this[a_name];
			if (l_state != null)
				l_state.StopNow();
		}

		public void AddClip(AnimationClip a_clip, string a_newName)
		{
			if ((object)a_clip == null)
			{
				Debug.LogError("AddClip: the clip is null");
				return;
			}
			AnimationState l_state = this[a_newName];
			if (l_state != null)
				l_state.clip = a_clip;
			else
				m_states.Add(new AnimationState(a_newName, a_clip));
		}

		public AnimationClip GetClip(string a_name)
		{
			AnimationState l_state = this[a_name];
			return l_state == null ? null : l_state.clip;
		}

		public void RemoveClip(string a_name)
		{
			AnimationState l_state = this[a_name];
			if (l_state == null)
				return;
			m_states.Remove(l_state);
			m_queue.RemoveAll(l_entry => l_entry.Key == l_state);
		}

		private AnimationState Find(string a_name)
		{
			AnimationState l_state = this[a_name];
			if (l_state == null)
				Debug.LogWarning("The animation state " + a_name + " could not be played because it couldn't be found!");
			return l_state;
		}

		private static void Start(AnimationState a_state)
		{
			if (a_state.m_endReached)
				a_state.time = 0f;
			a_state.enabled = true;
		}

		private void StopOthersInLayer(AnimationState a_state, float a_fadeLength)
		{
			foreach (AnimationState l_other in m_states)
			{
				if (l_other != a_state && l_other.layer == a_state.layer && l_other.enabled)
					l_other.FadeTo(0f, a_fadeLength, true);
			}
		}

		private bool LayerBusy(AnimationState a_state)
		{
			foreach (AnimationState l_other in m_states)
			{
				if (l_other != a_state && l_other.layer == a_state.layer && l_other.enabled)
					return true;
			}
			return false;
		}

		private void Advance(float a_deltaTime)
		{
			foreach (AnimationState l_state in m_states.ToArray())
				l_state.Advance(a_deltaTime);
			for (int i = 0; i < m_queue.Count; i++)
			{
				AnimationState l_state = m_queue[i].Key;
				if (LayerBusy(l_state))
					continue;
				float l_fade = m_queue[i].Value;
				m_queue.RemoveAt(i);
				CrossFade(l_state.name, l_fade);
				break;
			}
		}

		/// <summary>Moves every playing clip on enabled Animations of active objects (Engine calls it after Update and the coroutines).</summary>
		internal static void AdvanceAll(float a_deltaTime)
		{
			foreach (GameObject l_object in Engine.SceneObjects)
			{
				if (!l_object.m_activeCached)
					continue;
				foreach (Component l_component in l_object.m_components.ToArray())
				{
					Animation l_animation = l_component as Animation;
					if (l_animation != null && Object.IsAlive(l_animation) && l_animation.enabled)
						l_animation.Advance(a_deltaTime);
				}
			}
		}

		/// <summary>A copy has the original's clips with fresh, stopped states.</summary>
		internal override void OnCloned(Component a_original)
		{
			Animation l_original = (Animation)a_original;
			m_states = new List<AnimationState>();
			m_queue = new List<KeyValuePair<AnimationState, float>>();
			foreach (AnimationState l_state in l_original.m_states)
			{
				AnimationState l_copy = new AnimationState(l_state.name, l_state.clip);
				l_copy.wrapMode = l_state.wrapMode;
				l_copy.speed = l_state.speed;
				l_copy.layer = l_state.layer;
				m_states.Add(l_copy);
			}
		}
	}
}
