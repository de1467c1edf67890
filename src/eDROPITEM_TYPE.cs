/// <summary>
/// What a dropped object is.
/// </summary>
public enum eDROPITEM_TYPE
{
	ITEM,
	MONEY,
}
