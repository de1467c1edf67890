/// <summary>
/// Keys of the message text table.
/// </summary>
public enum eTEXT
{
	MESSEGE_TEXT_32 = 32,
	MESSEGE_TEXT_40 = 40,
}
