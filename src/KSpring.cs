using UnityEngine;

/// <summary>
/// Map object that lands SPRING_HEIGHT above its resting point (the drop tween ends there) and then
/// settles down onto it when iTween calls Spring.
/// </summary>
public class KSpring : MonoBehaviour
{
	public const float SPRING_HEIGHT = 0.5f;

	const float SPRING_TIME = 0.3f;

	public void Spring()
	{
		Vector3 pos = transform.position;
		Vector3 rest = new Vector3(pos.x, pos.y - SPRING_HEIGHT, pos.z);

		iTween.MoveTo(gameObject, iTween.Hash("position", rest, "time", SPRING_TIME, "easetype", iTween.EaseType.easeInOutQuart));
	}
}
