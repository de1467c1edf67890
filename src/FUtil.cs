using UnityEngine;

/// <summary>
/// Transform helpers for the avatar tools.
/// </summary>
public static class FUtil
{
	/// <summary>
	/// Depth-first search under root, root itself included, for the first transform with that name.
	/// </summary>
	public static Transform GetTransformByName(Transform root, string name)
	{
		if (root.name == name)
			return root;

		for (int i = 0; i < root.childCount; ++i)
		{
			Transform found = GetTransformByName(root.GetChild(i), name);
			if (null != found)
				return found;
		}

		return null;
	}
}
