using UnityEngine;

/// <summary>
/// Label on the title screen that shows the application version.
/// </summary>
public class KVersion : MonoBehaviour
{
	public void UpdateVersion()
	{
		UILabel label = GetComponent<UILabel>();
		if (null == label)
			return;

		label.text = KString.Format("v{0}", KMonoSingleton<KApp>.Instance.BundleVersion);
	}
}
