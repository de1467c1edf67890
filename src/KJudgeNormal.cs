/*
 * A judge whose empty Tick never counts down its lifetime, so it stays until removed.
 */
using UnityEngine;

public class KJudgeNormal : KJudge
{
	public KActor m_target;

	public override void Tick ()
	{
	}
}
