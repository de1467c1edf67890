using UnityEngine;

/// <summary>
/// Debug trace of the client: every message goes to the engine log.
/// </summary>
public class KDebugSystem : KMonoSingletonGeneratable<KDebugSystem>
{
	public void Init()
	{
	}

	public void AddMsg(string msg)
	{
		Debug.Log(msg);
	}
}
