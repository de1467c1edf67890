// Plain stand-in for the IGAWorks analytics bootstrap: Init and Purchase only log.
using UnityEngine;

public class IGAWBootstrap : MonoBehaviour
{
	// The same object KMonoSingletonGeneratable<IGAWBootstrap>.Instance finds or makes.
	public static IGAWBootstrap Instance
	{
		get
		{
			IGAWBootstrap instance = FindObjectOfType(typeof(IGAWBootstrap)) as IGAWBootstrap;
			if (null == instance)
			{
				GameObject go = new GameObject(typeof(IGAWBootstrap).Name);
				instance = go.AddComponent<IGAWBootstrap>();
				DontDestroyOnLoad(go);
			}
			return instance;
		}
	}

	public void Init()
	{
		Debug.Log("IGAWBootstrap.Init");
	}

	public void Purchase(string orderId, string productId)
	{
		Debug.Log("IGAWBootstrap.Purchase " + orderId + " " + productId);
	}
}
