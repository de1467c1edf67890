/*
 * Action step that sets the camera manager's distance to m_distance when started.
 */
using UnityEngine;

public class KActionCamera : KActionData
{
	
	public float m_distance;
	
	public override void OnStart( KActor actor )
	{
		KMonoSingletonGeneratable<KCameraManager>.Instance.SetDistance(m_distance);
	}	
}
