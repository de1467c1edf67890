/// <summary>
/// Game-wide constants. Most files write DEFINE.X; KUnit.cs aliases DEFINE to this class.
/// </summary>
public class WorldDefine
{
	// Storage and bag
	public const int WAREHOUSE_SLOT_MAX_COUNT = 30;		// item cells on one warehouse page
	public const int WAREHOUSE_MAX_COUNT = 5;			// warehouse page tabs
	public const int BUY_WAREHOUSE_MAX_COUNT = WAREHOUSE_MAX_COUNT - 1;	// page 1 is never bought
	public const int BAG_SLOT_MAX_COUNT = 12;			// items on one travel bag page
	public const int INVENTORY_SLOT_MAX_COUNT = 60;		// bag cells, five pages
	public const int PRESET_MAX_COUNT = 5;
	public const int BUY_PRESET_MAX_COUNT = PRESET_MAX_COUNT - 1;	// preset 1 is never bought
	public const int RUNE_PAGE_MAX_COUNT = 5;
	public const int RUNE_SLOT_MAX_COUNT = 30;			// rune storage cells
	public const int OPTION_MAX_COUNT = 6;				// option columns of the item tables (W2ItemData m_option1..6)

	// Dungeon
	public const int DUGEON_MAX_FLOOR = 1000;			// also the highest hero and mercenary level
	public const int DUGEON_SECTION_FLOOR = 200;		// floors on one page of the dungeon list
	public const int HEAVENLY_DUGEON_FLOOR = 500;		// hyper monsters from this floor on
	public const int GUILD_DUGEON_SECTION_FLOOR = 10;	// floors per guild dungeon level
	public const int GUILD_DUNGEON_TICKET_MAX_COUNT = 3;	// guild dungeon entries a day
	public const int GUILD_MEMBER_MAX_COUNT = 30;
	public const int MAX_GUILD_DONATE_POINT = 100000;

	// Hero stats
	public const float STR_PER_ATTACK = 1f;
	public const float STR_PER_DEFENSE = 1f;
	public const float VIT_PER_HP = 10f;
	public const float INT_PER_RESIST = 1f;
	public const int BASE_MP = 100;
	public const float ABILITY_MAX_DMG_REDUCE = 50f;	// percent
	public const float ABILITY_MAX_DODGE = 30f;			// percent
	public const int MASTERY_WEIGHT = 1;				// multiplies the mastery weights of LEVELTABLE
	public const int SKIN_ADD_EXP = 1;					// exp bonus percent per owned skin
	public const float REQUIRE_WHIRLWIND_MP = 10f;		// MP a whirlwind costs

	// Times in seconds
	public const float BUFF_FIXED_TIME_1 = 3f;
	public const float COOLTIME_POTION = 10f;
	public const float MP_POTION_COOLTIME = 10f;
	public const float PATROL_WAIT_TIME = 3f;
	public const float RAGE_TIME = 10f;

	// Rewards and events
	public const int ACCUM_REWARD_MAX_DAY = 7;
	public const int GAMBLE_REWARD_MAX_COUNT = 30;
	public const int KIND_VOTE_MAX_COUNT = 100;			// kind votes for the top chat colour
	public const int KIND_VOTE_SECOND_COUNT = 50;		// kind votes for the second chat colour

	// Indexes
	public const int DRAGON_EGG_ITEM_INDEX = 30;
	public const int GAME_SPEED_3 = 23;					// buff index of the 3x game speed assist buff
}

/// <summary>
/// The name most files use for WorldDefine.
/// </summary>
public class DEFINE : WorldDefine
{
}
