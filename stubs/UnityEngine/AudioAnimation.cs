// Stand-in for the Unity engine's audio and animation components (AudioSource, AudioListener, Animation, AnimationState, Animator): inert, they keep what is set on them and play nothing.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class AudioSource : Behaviour
	{
		private bool m_playing;

		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public float pitch { get; set; } = 1f;
		public bool loop { get; set; }
		public bool mute { get; set; }
		public bool playOnAwake { get; set; } = true;
		public float time { get; set; }
		public int priority { get; set; } = 128;
		public float spatialBlend { get; set; }

		/// <summary>A looping clip plays from Play until Stop; any other sound is over at once.</summary>
		public bool isPlaying
		{
			get { return m_playing && loop; }
		}

		public void Play()
		{
			m_playing = clip != null;
		}

		public void Play(ulong delay)
		{
			Play();
		}

		public void PlayOneShot(AudioClip clip)
		{
		}

		public void PlayOneShot(AudioClip clip, float volumeScale)
		{
		}

		public void Stop()
		{
			m_playing = false;
		}

		public void Pause()
		{
			m_playing = false;
		}
	}

	public sealed class AudioListener : Behaviour
	{
		public static float volume { get; set; } = 1f;
		public static bool pause { get; set; }
	}

	public class TrackedReference
	{
		public static bool operator ==(TrackedReference x, TrackedReference y)
		{
			return ReferenceEquals(x, y);
		}

		public static bool operator !=(TrackedReference x, TrackedReference y)
		{
			return !ReferenceEquals(x, y);
		}

		public override bool Equals(object o)
		{
			return ReferenceEquals(this, o);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public static implicit operator bool(TrackedReference exists)
		{
			return !ReferenceEquals(exists, null);
		}
	}

	public sealed class AnimationState : TrackedReference
	{
		internal AnimationState(string name, AnimationClip clip)
		{
			this.name = name;
			this.clip = clip;
			length = clip != null ? clip.length : 0f;
		}

		public string name { get; set; }
		public AnimationClip clip { get; private set; }
		public float speed { get; set; } = 1f;
		public float time { get; set; }
		public float normalizedTime { get; set; }
		public float weight { get; set; } = 1f;
		public bool enabled { get; set; }
		public WrapMode wrapMode { get; set; }
		public float length { get; private set; }
		public int layer { get; set; }
	}

	/// <summary>Keeps its clips by name; Play and CrossFade only record the state asked for.</summary>
	public sealed class Animation : Behaviour, IEnumerable
	{
		private List<AnimationState> m_states = new List<AnimationState>();
		private AnimationState m_playing;

		public AnimationClip clip { get; set; }
		public bool playAutomatically { get; set; } = true;
		public WrapMode wrapMode { get; set; }
		public bool animatePhysics { get; set; }
		public AnimationCullingType cullingType { get; set; }

		public AnimationState this[string name]
		{
			get { return m_states.Find(s => s.name == name); }
		}

		public bool isPlaying
		{
			get { return m_playing != null; }
		}

		public void AddClip(AnimationClip clip, string newName)
		{
			RemoveClip(newName);
			m_states.Add(new AnimationState(newName, clip));
		}

		public void RemoveClip(string clipName)
		{
			m_states.RemoveAll(s => s.name == clipName);
		}

		public void RemoveClip(AnimationClip clip)
		{
			m_states.RemoveAll(s => s.clip == clip);
		}

		public int GetClipCount()
		{
			return m_states.Count;
		}

		public bool IsPlaying(string name)
		{
			return m_playing != null && m_playing.name == name;
		}

		public bool Play()
		{
			if (clip == null)
				return m_states.Count > 0 && Play(m_states[0].name);
			return Play(clip.name);
		}

		public bool Play(string animation)
		{
			AnimationState s = this[animation];
			m_playing = s;
			return s != null;
		}

		public bool Play(PlayMode mode)
		{
			return Play();
		}

		public bool Play(string animation, PlayMode mode)
		{
			return Play(animation);
		}

		public void CrossFade(string animation)
		{
			Play(animation);
		}

		public void CrossFade(string animation, float fadeLength)
		{
			Play(animation);
		}

		public void CrossFade(string animation, float fadeLength, PlayMode mode)
		{
			Play(animation);
		}

		public AnimationState CrossFadeQueued(string animation, float fadeLength, QueueMode queue)
		{
			AnimationState s = this[animation];
			if (s != null)
				m_playing = s;
			return s;
		}

		public AnimationState PlayQueued(string animation, QueueMode queue)
		{
			return CrossFadeQueued(animation, 0f, queue);
		}

		public void Stop()
		{
			m_playing = null;
		}

		public void Stop(string name)
		{
			if (IsPlaying(name))
				m_playing = null;
		}

		public void Sample()
		{
		}

		public IEnumerator GetEnumerator()
		{
			return m_states.ToArray().GetEnumerator();
		}
	}

	public enum WrapMode
	{
		Default = 0,
		Once = 1,
		Clamp = 1,
		Loop = 2,
		PingPong = 4,
		ClampForever = 8
	}

	public enum QueueMode
	{
		CompleteOthers = 0,
		PlayNow = 2
	}

	public enum PlayMode
	{
		StopSameLayer = 0,
		StopAll = 4
	}

	public enum AnimationCullingType
	{
		AlwaysAnimate = 0,
		BasedOnRenderers = 1
	}

	public class RuntimeAnimatorController : Object
	{
	}

	public sealed class Animator : Behaviour
	{
		private string m_state = "";

		public float speed { get; set; } = 1f;
		public bool applyRootMotion { get; set; }
		public AnimatorCullingMode cullingMode { get; set; }
		public RuntimeAnimatorController runtimeAnimatorController { get; set; }

		public void Rebind()
		{
		}

		public void Play(string stateName)
		{
			m_state = stateName;
		}

		public void Play(string stateName, int layer)
		{
			m_state = stateName;
		}

		public void Play(string stateName, int layer, float normalizedTime)
		{
			m_state = stateName;
		}

		public void CrossFade(string stateName, float transitionDuration)
		{
			m_state = stateName;
		}

		public void CrossFade(string stateName, float transitionDuration, int layer)
		{
			m_state = stateName;
		}

		public void SetTrigger(string name)
		{
		}

		public void SetBool(string name, bool value)
		{
		}

		public void SetFloat(string name, float value)
		{
		}

		public void SetInteger(string name, int value)
		{
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			AnimatorStateInfo info = new AnimatorStateInfo();
			info.m_name = m_state;
			info.m_length = 1f;
			return info;
		}
	}

	public struct AnimatorStateInfo
	{
		internal string m_name;
		internal float m_length;

		public float length
		{
			get { return m_length; }
		}

		public float normalizedTime
		{
			get { return 0f; }
		}

		public bool IsName(string name)
		{
			return m_name == name;
		}
	}

	public enum AnimatorCullingMode
	{
		AlwaysAnimate = 0,
		CullUpdateTransforms = 1,
		CullCompletely = 2
	}
}
