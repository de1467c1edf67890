/// <summary>
/// Yes/no flags kept as int, such as KItem.m_isAncient.
/// </summary>
public static class eYESNO
{
	public const int YES = 1;
}
