/*
 * Creates an option object from an option type by reflection, looking up the class named KOption_
 * plus the enum name in this assembly.
 */
using UnityEngine;
using System;
using System.Reflection;
public class KOptionGenerator : MonoBehaviour
{
	public static void GenerateOption(eOPTION_TYPE type, out KOption option)
	{
		Assembly assembly = Assembly.GetExecutingAssembly();
		Type findType = assembly.GetType (KString.Format ("KOption_{0}", type.ToString ()));

		if (findType == null) 
		{
			// With no class of that name, the out value is null, so callers must check it.
			option = null;
			return;
		} 

		object obj = Activator.CreateInstance (findType);
		option = obj as KOption;
	}
}
