// Plain stand-in for Spine-Unity's SkeletonAnimation: draws nothing; its AnimationState plays the
// animations named in `animations` (set on the view) and advances every frame by Time.deltaTime.
using System.Collections.Generic;
using UnityEngine;

namespace Spine.Unity
{
	public class SkeletonAnimation : MonoBehaviour
	{
		// The stand-in's skeleton data: "name=duration[:event@time,...]" entries separated by ';'
		// (see Spine.Animation.Parse). Read when the state is first used.
		public string animations = "";

		private Spine.AnimationState m_state;
		private Dictionary<string, Spine.Animation> m_animations;

		public Spine.AnimationState state
		{
			get
			{
				if (null == m_state)
					m_state = new Spine.AnimationState(FindAnimation);
				return m_state;
			}
		}

		public Spine.AnimationState AnimationState
		{
			get { return state; }
		}

		Spine.Animation FindAnimation(string name)
		{
			if (null == m_animations)
				m_animations = Spine.Animation.Parse(animations);

			Spine.Animation animation;
			if (!m_animations.TryGetValue(name, out animation))
				animation = new Spine.Animation(name, Spine.Animation.DEFAULT_DURATION, new List<Spine.Event>());
			return animation;
		}

		void Update()
		{
			state.Update(Time.deltaTime);
		}
	}
}
