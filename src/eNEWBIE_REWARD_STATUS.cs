/// <summary>
/// KUser.m_recommanderStatus: the recommender reward of a new player.
/// </summary>
public enum eNEWBIE_REWARD_STATUS
{
	REWARDED = 1,
}
