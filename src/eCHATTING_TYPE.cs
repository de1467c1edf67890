/// <summary>
/// Chat channels, sent as a byte. CHANNEL and GUILD index KChattingManager's two message
/// lists; ALL is the merged view and the third tab; COUNT is the tab count.
/// </summary>
public enum eCHATTING_TYPE
{
	CHANNEL,
	GUILD,
	ALL,
	COUNT,
}
