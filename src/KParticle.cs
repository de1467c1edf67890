using UnityEngine;

/// <summary>
/// Plays a looping effect at a given size (e.g. the whirlwind ring sized to the attack range) and
/// stops it by hiding it.
/// </summary>
public class KParticle : MonoBehaviour
{
	public void Play(float scale)
	{
		transform.localScale = new Vector3(scale, scale, scale);

		if (false == gameObject.activeSelf)
			gameObject.SetActive(true);
	}

	public void Stop()
	{
		if (gameObject.activeSelf)
			gameObject.SetActive(false);
	}
}
