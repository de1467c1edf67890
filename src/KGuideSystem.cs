using UnityEngine;

/// <summary>
/// Hook for in-game guides, started and ticked by KApp. No guide is defined, so it holds no state
/// and a tick does nothing.
/// </summary>
public class KGuideSystem : KMonoSingletonGeneratable<KGuideSystem>
{
	public void Init()
	{
	}

	public void Tick()
	{
	}
}
