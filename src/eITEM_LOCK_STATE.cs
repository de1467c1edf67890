/// <summary>
/// Lock state in the item lock reply.
/// </summary>
public enum eITEM_LOCK_STATE
{
	DO_LOCK = 1,
}
