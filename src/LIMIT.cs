/// <summary>
/// Caps on option totals.
/// </summary>
public static class LIMIT
{
	public const float COOLTIME_POSION_MAX_REDUCE = 50f;	// percent the potion cooldown can be cut
}
