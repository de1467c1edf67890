/// <summary>
/// Guild dungeon buff kinds; the number is the index of the buff icon in the guild window.
/// </summary>
public enum eGUILD_DUNGEN_TYPE
{
}
