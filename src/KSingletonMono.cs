/*
 * Instance only returns msInstance, which stays null until a derived class assigns it.
 */
using UnityEngine;

public abstract class KSingletonMono<T> : MonoBehaviour
{
	protected static T msInstance;
	
	protected KSingletonMono(){ }

	public static T Instance
	{
		get
		{
			return msInstance;
		}
	}
}
