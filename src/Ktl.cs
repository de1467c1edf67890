/*
 * A reflection helper that binds a state machine's handlers by name, with DoNothing as the no-op
 * fallback.
 */
using System;
using System.Reflection;
using UnityEngine;

public class Ktl : MonoBehaviour
{
	public static T ConfigureDelegate<T, T2, T3> (string methodRoot, T2 cls, T Default, T3 state) where T : class
	{
		// Example: state PLAY with root UPDATE looks up PLAY_UPDATE on the object's runtime type,
		// whether public or not.
		MethodInfo m = cls.GetType ().GetMethod (KString.Format ("{0}_{1}", state.ToString (), methodRoot), BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.InvokeMethod);
		if (m != null) {
			return Delegate.CreateDelegate (typeof(T), cls, m) as T;
		} else {
			return Default;
		}
	}

	public static void DoNothing ()
	{
	}
}
