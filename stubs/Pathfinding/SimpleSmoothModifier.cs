// Plain stand-in for the A* Pathfinding Project's SimpleSmoothModifier: keeps its settings; the
// stand-in's straight paths need no smoothing.
using UnityEngine;

namespace Pathfinding
{
	public class SimpleSmoothModifier : MonoBehaviour
	{
		public float maxSegmentLength = 2f;
		public int iterations = 2;
		public float strength = 0.5f;
	}
}
