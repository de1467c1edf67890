// Plain stand-in for Spine's AnimationState: each track plays one animation of the skeleton's
// stand-in data; Update advances it, raising the timeline events it passes and Complete at its end.
using System;
using System.Collections.Generic;

namespace Spine
{
	public class AnimationState
	{
		public delegate void TrackEntryDelegate(TrackEntry trackEntry);
		public delegate void TrackEntryEventDelegate(TrackEntry trackEntry, Event e);

		// Raised for every timeline event an animation passes.
		public event TrackEntryEventDelegate Event;

		private readonly Func<string, Animation> m_findAnimation;
		private readonly Dictionary<int, TrackEntry> m_tracks = new Dictionary<int, TrackEntry>();

		internal AnimationState(Func<string, Animation> findAnimation)
		{
			m_findAnimation = findAnimation;
		}

		public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
		{
			TrackEntry entry = new TrackEntry(trackIndex, m_findAnimation(animationName), loop);
			m_tracks[trackIndex] = entry;
			return entry;
		}

		public void ClearTrack(int trackIndex)
		{
			m_tracks.Remove(trackIndex);
		}

		public void Update(float delta)
		{
			foreach (TrackEntry entry in new List<TrackEntry>(m_tracks.Values))
			{
				// A handler may have cleared or replaced the track meanwhile.
				TrackEntry current;
				if (m_tracks.TryGetValue(entry.TrackIndex, out current) && current == entry)
					entry.Advance(delta, this);
			}
		}

		internal void RaiseEvent(TrackEntry entry, Event e)
		{
			if (null != Event)
				Event(entry, e);
		}
	}
}
