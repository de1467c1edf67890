/*
 * Empty scene: enter and exit each wait one frame, and Tick does nothing.
 */
using UnityEngine;
using System.Collections;

public class KNoneScene : KScene {
	public override IEnumerator OnEnter()
	{
		yield return null;
	}
	
	public override void Tick()
	{
	}
	
	public override IEnumerator OnExit()
	{
		yield return null;
	}
}
