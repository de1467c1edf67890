// Stand-in for the Unity engine's audio and animation components (AudioSource, AudioListener, Animation, AnimationState, Animator): inert, they keep what is set on them and play nothing.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class AudioSource : Behaviour
	{
		private bool m_playing;

		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public bool loop { get; set; }
		public bool mute { get; set; }
		public bool playOnAwake { get; set; } = true;
		public float time { get; set; }

		/// <summary>A looping clip plays from Play until Stop; any other sound is over at once.</summary>
		public bool isPlaying
		{
			get { return m_playing && loop; }
		}

		public void Play()
		{
			m_playing = clip != null;
		}

		public void Stop()
		{
			m_playing = false;
		}
	}

	public sealed class AudioListener : Behaviour
	{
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
	}

	public sealed class AnimationState : TrackedReference
	{
		internal AnimationState(string name, AnimationClip clip)
		{
			this.name = name;
			length = clip != null ? clip.length : 0f;
		}

		public string name { get; private set; }
		public float speed { get; set; } = 1f;
		public WrapMode wrapMode { get; set; }
		public float length { get; private set; }
	}

	/// <summary>Keeps its clips by name; playing changes nothing.</summary>
	public sealed class Animation : Behaviour
	{
		private List<AnimationState> m_states = new List<AnimationState>();

		public bool playAutomatically { get; set; } = true;

		public void AddClip(AnimationClip clip, string newName)
		{
			RemoveClip(newName);
			m_states.Add(new AnimationState(newName, clip));
		}

		public void RemoveClip(string clipName)
		{
			m_states.RemoveAll(s => s.name == clipName);
		}

		/// <summary>There is no default clip here, so nothing plays (false), as in Unity.</summary>
		public bool Play()
		{
			return false;
		}

		/// <summary>The state of the named clip, null when the clip was not added.</summary>
		/// <summary>
		/// A model's clips come with its imported art, which views do not describe: a name not
		/// added gets a blank clip, as missing art gets a blank placeholder.
		/// </summary>
		public AnimationState CrossFadeQueued(string animation, float fadeLength, QueueMode queue)
		{
			AnimationState state = m_states.Find(s => s.name == animation);
			if (state == null)
			{
				state = new AnimationState(animation, new AnimationClip());
				m_states.Add(state);
			}
			return state;
		}

		public void Stop()
		{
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

	public sealed class Animator : Behaviour
	{
		public float speed { get; set; } = 1f;
		public bool applyRootMotion { get; set; }
		public AnimatorCullingMode cullingMode { get; set; }

		public void Rebind()
		{
		}

		public void CrossFade(string stateName, float transitionDuration, int layer)
		{
		}
	}

	public struct AnimatorStateInfo
	{
		public float length
		{
			get { return 0f; }
		}
	}

	public enum AnimatorCullingMode
	{
		AlwaysAnimate = 0,
		CullUpdateTransforms = 1,
		CullCompletely = 2
	}
}
