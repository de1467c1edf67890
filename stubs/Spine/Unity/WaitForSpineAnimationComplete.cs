// Plain stand-in for Spine-Unity's WaitForSpineAnimationComplete: a coroutine yielding it resumes
// once the track entry raises Complete.
using UnityEngine;

namespace Spine.Unity
{
	public class WaitForSpineAnimationComplete : CustomYieldInstruction
	{
		private bool m_complete;

		public WaitForSpineAnimationComplete(Spine.TrackEntry trackEntry)
		{
			trackEntry.Complete += HandleComplete;
		}

		void HandleComplete(Spine.TrackEntry trackEntry)
		{
			trackEntry.Complete -= HandleComplete;
			m_complete = true;
		}

		public override bool keepWaiting
		{
			get { return !m_complete; }
		}
	}
}
