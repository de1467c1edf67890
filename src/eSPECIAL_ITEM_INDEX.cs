/// <summary>
/// Special items used through UseSpecialItemTask(int).
/// </summary>
public static class eSPECIAL_ITEM_INDEX
{
	public const int GAMESPEED_3X = 23;	// the game speed package (see KMailManager.IsHaveGameSpeedPackage)
}
