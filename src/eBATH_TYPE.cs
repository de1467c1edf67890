/// <summary>
/// What the batch window does to the picked items.
/// </summary>
public enum eBATH_TYPE
{
	SELL,
	EXTRACT,
	IDENTIFY,
}
