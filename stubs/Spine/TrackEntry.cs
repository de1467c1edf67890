// Plain stand-in for Spine's TrackEntry: one animation playing on one track; Complete is raised
// each time the animation reaches its end (once when not looping).
using System;

namespace Spine
{
	public class TrackEntry
	{
		public event AnimationState.TrackEntryDelegate Complete;

		private readonly Animation m_animation;
		private readonly bool m_loop;
		private float m_time;
		private bool m_applied;

		internal TrackEntry(int trackIndex, Animation animation, bool loop)
		{
			TrackIndex = trackIndex;
			m_animation = animation;
			m_loop = loop;
		}

		public int TrackIndex { get; private set; }

		internal void Advance(float delta, AnimationState state)
		{
			// The first apply also passes time 0, so events keyed at the start fire.
			float from = m_applied ? m_time : -1f;
			m_applied = true;
			m_time += delta;

			float duration = m_animation.Duration;
			bool loop = m_loop && duration > 0f;
			int firstCycle = loop ? (int)(Math.Max(from, 0f) / duration) : 0;
			int lastCycle = loop ? (int)(m_time / duration) : 0;

			for (int cycle = firstCycle; cycle <= lastCycle; ++cycle)
			{
				float start = cycle * duration;
				foreach (Event e in m_animation.Events)
				{
					float t = start + e.Time;
					if (t > from && t <= m_time)
						state.RaiseEvent(this, e);
				}

				float end = start + duration;
				if (end > from && end <= m_time && null != Complete)
					Complete(this);
			}
		}
	}
}
