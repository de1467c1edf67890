// Plain stand-in for Stan's Assets' Android permissions: every permission is granted, and a request
// reports all asked permissions granted at once.
using System;
using System.Collections.Generic;
using SA.Android.Manifest;

namespace SA.Android.Manifest
{
	public enum AN_Permission
	{
		GET_ACCOUNTS,
	}
}

public enum AN_PermissionState
{
	PERMISSION_GRANTED,
}

public class AN_GrantPermissionsResult
{
	public Dictionary<AN_Permission, AN_PermissionState> RequestedPermissionsState = new Dictionary<AN_Permission, AN_PermissionState>();
}

public class PermissionsManager : SA.Common.Pattern.Singleton<PermissionsManager>
{
	public static event Action<AN_GrantPermissionsResult> ActionPermissionsRequestCompleted;

	public static bool IsPermissionGranted(AN_Permission permission)
	{
		// Always true in this stub, unlike the plugin, which asks Android whether the permission
		// is currently granted.
		return true;
	}

	public void RequestPermissions(params AN_Permission[] permissions)
	{
		AN_GrantPermissionsResult result = new AN_GrantPermissionsResult();
		foreach (AN_Permission permission in permissions)
		{
			result.RequestedPermissionsState[permission] = AN_PermissionState.PERMISSION_GRANTED;
		}

		if (null != ActionPermissionsRequestCompleted)
			ActionPermissionsRequestCompleted(result);
	}
}
