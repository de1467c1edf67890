/*
 * Action step whose start does nothing; it exists only as an entry in a sequence's data list.
 */
using UnityEngine;

public class KActionComplete : KActionData
{
	
	public override void OnStart( KActor actor )
	{
	}	
}
