/// <summary>
/// Keys of the message text table.
/// </summary>
public enum eTEXT
{
	// The attendance claim's question and title (KAccumRewardWindow).
	MESSEGE_TEXT_32 = 263,
	MESSEGE_TEXT_40 = 262,
}
