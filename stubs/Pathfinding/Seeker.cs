// Plain stand-in for the A* Pathfinding Project's Seeker, Path and ABPath: a path request is
// answered at once, through the callback, with the straight path from start to end.
using System.Collections.Generic;
using UnityEngine;

namespace Pathfinding
{
	public delegate void OnPathDelegate(Path p);

	public class Path
	{
		public List<Vector3> vectorPath = new List<Vector3>();
		public bool error;
	}

	public class ABPath : Path
	{
		public Vector3 startPoint;
		public Vector3 endPoint;
	}

	public class Seeker : MonoBehaviour
	{
		public Path StartPath(Vector3 start, Vector3 end, OnPathDelegate callback)
		{
			ABPath path = new ABPath();
			path.startPoint = start;
			path.endPoint = end;
			path.vectorPath.Add(start);
			path.vectorPath.Add(end);

			if (null != callback)
				callback(path);
			return path;
		}
	}
}
