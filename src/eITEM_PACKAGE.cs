/// <summary>
/// Package indexes KPackageManager.IsApplyPackage checks.
/// </summary>
public enum eITEM_PACKAGE
{
	AUTO_USE_POTION = 1,
	IDENTITYITEM = 2,
}
