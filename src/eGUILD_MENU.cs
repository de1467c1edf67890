/// <summary>
/// Guild window menus, in tab order (tab1 is GUILD_INFO).
/// </summary>
public enum eGUILD_MENU
{
	GUILD_INFO,
	GUILD_MEMBER,
	GUILD_VOLUNTEER,
	GUILD_DUNGEON,
}
