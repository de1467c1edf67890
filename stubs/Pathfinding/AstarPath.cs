// Plain stand-in for the A* Pathfinding Project's AstarPath: the scene's one pathfinding object
// (AstarPath.active, set when it wakes); it keeps the graph bytes it is given and scans nothing.
using UnityEngine;
using Pathfinding;

public class AstarPath : MonoBehaviour
{
	public static AstarPath active;

	public AstarData data = new AstarData();

	void Awake()
	{
		active = this;
	}

	void OnDestroy()
	{
		if (active == this)
			active = null;
	}

	// No graph is built: paths are straight lines (see Seeker).
	public void Scan()
	{
	}
}
