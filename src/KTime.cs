using UnityEngine;

/// <summary>
/// Game time. The game pauses by setting Time.timeScale to 0 (KApp.Pause) and plays faster by
/// raising it (KApp.m_currentTimeScale, restored by KApp.Execute), so the scaled frame time already
/// carries both: it is 0 while paused.
/// </summary>
public static class KTime
{
	public static float deltaTime
	{
		get { return Time.deltaTime; }
	}
}
