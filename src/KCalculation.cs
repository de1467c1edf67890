/// <summary>
/// Damage reduction by defense. Each point counts for less against a higher-level attacker:
/// the share taken off is defense / (defense + weight × attacker level).
/// </summary>
public static class KCalculation
{
	const float PHYSICAL_LEVEL_WEIGHT = 50f;
	const float ELEMENT_LEVEL_WEIGHT = 5f;

	/// <summary>
	/// Physical damage after the target's defense: 1000 damage on 1000 defense from a level-20
	/// attacker leaves 500.
	/// </summary>
	public static float CalculationPhysicalDamage(float damage, float defense, int level)
	{
		return Reduce(damage, defense, PHYSICAL_LEVEL_WEIGHT * level);
	}

	/// <summary>
	/// Elemental damage after the target's resist: 1000 damage on 100 resist from a level-20
	/// attacker leaves 500.
	/// </summary>
	public static float CalculationElementDamage(float damage, float resist, int level)
	{
		return Reduce(damage, resist, ELEMENT_LEVEL_WEIGHT * level);
	}

	static float Reduce(float damage, float defense, float levelWeight)
	{
		if (defense <= 0f || defense + levelWeight <= 0f)
			return damage;

		return damage * (1f - defense / (defense + levelWeight));
	}
}
