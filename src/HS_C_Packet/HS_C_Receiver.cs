/*
 * Routes each received packet by its numeric type to a handler for that type. Invoke first checks
 * the type with IsExist, then a switch maps each known PacketType constant to a private RPC_
 * method. Most of those methods build a PKT_ value from the PacketReader and pass it by reference
 * to the method of the same name on m_receiver. A few call a parameterless receiver method and
 * never read the reader. The receiver given to the constructor is the only state, so every
 * dispatch goes to that one object, and Invoke's bool tells the caller whether any handler ran.
 */
namespace HS_C_Packet {
/// <summary>
/// Keeps no buffers and no per-packet state. Apart from whatever the receiver stores itself, each
/// call of Invoke is independent of the ones before it, so one instance can handle any number of
/// packets in sequence.
/// </summary>
internal class HS_C_Receiver {
	/// <summary>
	/// The only field. Every RPC_ method forwards to it, and nothing reassigns it after the
	/// constructor, so sending packets to a different target means building a new HS_C_Receiver.
	/// </summary>
	private HS_C_ReceiveHandle m_receiver;
	
	/// <summary>
	/// Stores the handler target exactly as passed, with no null check. A bad target is not
	/// detected here; the problem shows up only when the first packet is routed to it.
	/// </summary>
	public HS_C_Receiver(HS_C_ReceiveHandle receiver) {
		m_receiver = receiver;
	}

	/// <summary>
	/// A range gate applied before the switch: only values from 1 through 11041 inclusive pass. For
	/// example, 0 and -7 fail the first test, 11042 and 20000 fail the second, and 1 and 11041
	/// return true. Passing says nothing about whether a case exists for the value; the switch's
	/// default catches in-range values that have no handler.
	/// </summary>
	private bool IsExist(int packetType) {
		// The upper bound is exclusive. The test 11042 <= packetType rejects 11042 itself, so the
		// largest accepted value is 11041, while zero and every negative value fail the first
		// comparison.
		if (packetType <= 0 || 11042 <= packetType) {
			return false;
		} else {
			return true;
		}
	}

/// <summary>
/// Entry point for one received packet. It returns false without touching pr when the type is out
/// of range or has no case, and true once the matching handler has returned. Exceptions thrown
/// while a PKT_ value is built, or while the receiver handles it, are not caught here and propagate
/// to the caller. A false result therefore always means no handler was chosen, never that parsing
/// failed.
/// </summary>
public bool Invoke(int packetType, PelveVio.PacketReader pr) {
	// Because out-of-range values are rejected before the switch, a PacketType constant outside
	// 1..11041 could never reach its case below, even if one were added there.
	if (!IsExist(packetType)) {
		return false;
	}

	// Each case label must be a compile-time constant, and no two labels may share a value, so the
	// compiler rejects a new constant that collides with an existing one. Matching does not depend
	// on the order of the cases; the blank lines only group them for reading.
	switch (packetType) {
	// In this first block, GET_GLOBAL_BUFF_LIST_END, GET_USER_BUFF_LIST_END and
	// NEW_FEATURE_MSG_END go to handlers that build no packet. The other cases here each parse a
	// payload from pr first.
	case PacketType.HS2C_GET_MY_ACCOUNT_INFO: RPC_HS2C_GET_MY_ACCOUNT_INFO(pr); break;
	case PacketType.HS2C_GET_MY_HERO_INFO: RPC_HS2C_GET_MY_HERO_INFO(pr); break;
	case PacketType.HS2C_GET_MERCENARY_LIST: RPC_HS2C_GET_MERCENARY_LIST(pr); break;
	case PacketType.HS2C_GET_MY_ACHIEVEMENT_INFO: RPC_HS2C_GET_MY_ACHIEVEMENT_INFO(pr); break;
	case PacketType.HS2C_GET_MY_ITEMS: RPC_HS2C_GET_MY_ITEMS(pr); break;
	case PacketType.HS2C_GET_ITEM_RUNES: RPC_HS2C_GET_ITEM_RUNES(pr); break;
	case PacketType.HS2C_GET_GLOBAL_BUFF_LIST: RPC_HS2C_GET_GLOBAL_BUFF_LIST(pr); break;
	case PacketType.HS2C_GET_GLOBAL_BUFF_LIST_END: RPC_HS2C_GET_GLOBAL_BUFF_LIST_END(pr); break;
	case PacketType.HS2C_GET_USER_BUFF_LIST: RPC_HS2C_GET_USER_BUFF_LIST(pr); break;
	case PacketType.HS2C_GET_USER_BUFF_LIST_END: RPC_HS2C_GET_USER_BUFF_LIST_END(pr); break;
	case PacketType.HS2C_GET_HOLY_ITEM_LIST: RPC_HS2C_GET_HOLY_ITEM_LIST(pr); break;
	case PacketType.HS2C_GET_RUNE_FINDER_LIST: RPC_HS2C_GET_RUNE_FINDER_LIST(pr); break;
	case PacketType.HS2C_GET_MY_INFO: RPC_HS2C_GET_MY_INFO(pr); break;
	case PacketType.HS2C_GET_MY_CHALLENGE_TOWER_INFO: RPC_HS2C_GET_MY_CHALLENGE_TOWER_INFO(pr); break;
	case PacketType.HS2C_GET_MY_ITEM_INFO: RPC_HS2C_GET_MY_ITEM_INFO(pr); break;
	case PacketType.HS2C_NOTICE_MSG: RPC_HS2C_NOTICE_MSG(pr); break;
	case PacketType.HS2C_NEW_FEATURE_MSG: RPC_HS2C_NEW_FEATURE_MSG(pr); break;
	case PacketType.HS2C_NEW_FEATURE_MSG_END: RPC_HS2C_NEW_FEATURE_MSG_END(pr); break;
	case PacketType.HS2C_SELECT_PRESET_INDEX: RPC_HS2C_SELECT_PRESET_INDEX(pr); break;
	case PacketType.HS2C_COMPLETE_TUTORIAL: RPC_HS2C_COMPLETE_TUTORIAL(pr); break;

	// Every case in this block reaches a handler that constructs a PKT_ value from pr before it
	// calls the receiver. None of them goes straight to a parameterless callback.
	case PacketType.HS2C_ENTER_WORLD: RPC_HS2C_ENTER_WORLD(pr); break;
	case PacketType.HS2C_DROP_ITEM_COUNT: RPC_HS2C_DROP_ITEM_COUNT(pr); break;
	case PacketType.HS2C_END_FLOOR: RPC_HS2C_END_FLOOR(pr); break;
	case PacketType.HS2C_UPDATE_HERO_INFO: RPC_HS2C_UPDATE_HERO_INFO(pr); break;
	case PacketType.HS2C_UPDATE_TOP_FLOOR: RPC_HS2C_UPDATE_TOP_FLOOR(pr); break;
	case PacketType.HS2C_RETURN_LOBBY: RPC_HS2C_RETURN_LOBBY(pr); break;
	case PacketType.HS2C_CURRENT_MONEY: RPC_HS2C_CURRENT_MONEY(pr); break;
	case PacketType.HS2C_LEVEL_UP: RPC_HS2C_LEVEL_UP(pr); break;
	case PacketType.HS2C_RESURRECTION: RPC_HS2C_RESURRECTION(pr); break;
	case PacketType.HS2C_ENCHANT_SLOT: RPC_HS2C_ENCHANT_SLOT(pr); break;
	case PacketType.HS2C_REFINE_ITEM: RPC_HS2C_REFINE_ITEM(pr); break;
	case PacketType.HS2C_ITEM_CUBE: RPC_HS2C_ITEM_CUBE(pr); break;
	case PacketType.HS2C_CHANGE_STATE_ITEM_LOCK: RPC_HS2C_CHANGE_STATE_ITEM_LOCK(pr); break;
	case PacketType.HS2C_ENCHANT_MERCENARY: RPC_HS2C_ENCHANT_MERCENARY(pr); break;
	case PacketType.HS2C_CREATE_MERCENARY: RPC_HS2C_CREATE_MERCENARY(pr); break;
	case PacketType.HS2C_REWARD_CLIMBING: RPC_HS2C_REWARD_CLIMBING(pr); break;

	// RESET_ITEM_LIST and RESET_DROP_ITEM_LIST are the payload-free cases here. Their handlers
	// call the receiver with no arguments and never read from pr, while the other cases in the
	// block each build a packet.
	case PacketType.HS2C_IDENTIFY_ITEM: RPC_HS2C_IDENTIFY_ITEM(pr); break;
	case PacketType.HS2C_OPEN_RANDOM_BOX_ITEM_LIST: RPC_HS2C_OPEN_RANDOM_BOX_ITEM_LIST(pr); break;
	case PacketType.HS2C_OPEN_RANDOM_BOX: RPC_HS2C_OPEN_RANDOM_BOX(pr); break;
	case PacketType.HS2C_USE_ITEM: RPC_HS2C_USE_ITEM(pr); break;
	case PacketType.HS2C_USE_SPECIAL_ITEM: RPC_HS2C_USE_SPECIAL_ITEM(pr); break;
	case PacketType.HS2C_SELL_ITEM: RPC_HS2C_SELL_ITEM(pr); break;
	case PacketType.HS2C_DECOMPOSITION_ITEM: RPC_HS2C_DECOMPOSITION_ITEM(pr); break;
	case PacketType.HS2C_EQUIP_ITEM: RPC_HS2C_EQUIP_ITEM(pr); break;
	case PacketType.HS2C_UNEQUIP_ITEM: RPC_HS2C_UNEQUIP_ITEM(pr); break;
	case PacketType.HS2C_EQUIP_COSTUME_ITEM: RPC_HS2C_EQUIP_COSTUME_ITEM(pr); break;
	case PacketType.HS2C_UNEQUIP_COSTUME_ITEM: RPC_HS2C_UNEQUIP_COSTUME_ITEM(pr); break;
	case PacketType.HS2C_TRAVELBAG_TO_STORAGE_ITEM: RPC_HS2C_TRAVELBAG_TO_STORAGE_ITEM(pr); break;
	case PacketType.HS2C_QUESTION_REWARD_ITEM_QUEST: RPC_HS2C_QUESTION_REWARD_ITEM_QUEST(pr); break;
	case PacketType.HS2C_REWARD_ITEM_QUEST: RPC_HS2C_REWARD_ITEM_QUEST(pr); break;
	case PacketType.HS2C_RESET_ITEM_LIST: RPC_HS2C_RESET_ITEM_LIST(pr); break;
	case PacketType.HS2C_RESET_DROP_ITEM_LIST: RPC_HS2C_RESET_DROP_ITEM_LIST(pr); break;

	// Every case in this block builds a packet, including BEGIN_AD and END_AD. The end markers in
	// other blocks use parameterless handlers, but these two each construct their own PKT_ value.
	case PacketType.HS2C_SELLING_ITEM_LIST: RPC_HS2C_SELLING_ITEM_LIST(pr); break;
	case PacketType.HS2C_ENTER_SHOP: RPC_HS2C_ENTER_SHOP(pr); break;
	case PacketType.HS2C_SELLING_PACKAGE_LIST: RPC_HS2C_SELLING_PACKAGE_LIST(pr); break;
	case PacketType.HS2C_SELLING_MERCENARY_LIST: RPC_HS2C_SELLING_MERCENARY_LIST(pr); break;
	case PacketType.HS2C_ENTER_PACKAGE_SHOP: RPC_HS2C_ENTER_PACKAGE_SHOP(pr); break;
	case PacketType.HS2C_SELLING_MILEAGE_LIST: RPC_HS2C_SELLING_MILEAGE_LIST(pr); break;
	case PacketType.HS2C_ENTER_MILEAGE_SHOP: RPC_HS2C_ENTER_MILEAGE_SHOP(pr); break;
	case PacketType.HS2C_BEGIN_AD: RPC_HS2C_BEGIN_AD(pr); break;
	case PacketType.HS2C_END_AD: RPC_HS2C_END_AD(pr); break;
	case PacketType.HS2C_BUY_SHOP_ITEM: RPC_HS2C_BUY_SHOP_ITEM(pr); break;
	case PacketType.HS2C_BUY_SHOP_PACKAGE_ITEM: RPC_HS2C_BUY_SHOP_PACKAGE_ITEM(pr); break;
	case PacketType.HS2C_BUY_SHOP_SLOT: RPC_HS2C_BUY_SHOP_SLOT(pr); break;
	case PacketType.HS2C_CREATE_BILL: RPC_HS2C_CREATE_BILL(pr); break;
	case PacketType.HS2C_CHECK_BILL: RPC_HS2C_CHECK_BILL(pr); break;
	case PacketType.HS2C_CHECK_BILL_IOS: RPC_HS2C_CHECK_BILL_IOS(pr); break;

	// GET_MATCHING_LIST_END is the only case in this block whose handler skips parsing.
	// PVP_END_BATTLE_INFO and PVP_END_BATTLE, despite their names, each construct a packet like
	// the remaining cases.
	case PacketType.HS2C_PVP_PREV_SEASON_REWARD_INFO: RPC_HS2C_PVP_PREV_SEASON_REWARD_INFO(pr); break;
	case PacketType.HS2C_ENTER_PVP_WAITING_ROOM: RPC_HS2C_ENTER_PVP_WAITING_ROOM(pr); break;
	case PacketType.HS2C_GET_MATCHING_LIST: RPC_HS2C_GET_MATCHING_LIST(pr); break;
	case PacketType.HS2C_GET_MATCHING_LIST_END: RPC_HS2C_GET_MATCHING_LIST_END(pr); break;
	case PacketType.HS2C_OTHER_PLAYER_HERO_INFO: RPC_HS2C_OTHER_PLAYER_HERO_INFO(pr); break;
	case PacketType.HS2C_OTHER_PLAYER_EQUIP_INFOS: RPC_HS2C_OTHER_PLAYER_EQUIP_INFOS(pr); break;
	case PacketType.HS2C_OTHER_PLAYER_EQUIP_COSTUME: RPC_HS2C_OTHER_PLAYER_EQUIP_COSTUME(pr); break;
	case PacketType.HS2C_PVP_BEGIN_BATTLE: RPC_HS2C_PVP_BEGIN_BATTLE(pr); break;
	case PacketType.HS2C_PVP_END_BATTLE_INFO: RPC_HS2C_PVP_END_BATTLE_INFO(pr); break;
	case PacketType.HS2C_PVP_END_BATTLE: RPC_HS2C_PVP_END_BATTLE(pr); break;
	case PacketType.HS2C_REWARD_PREV_SEASON_PVP: RPC_HS2C_REWARD_PREV_SEASON_PVP(pr); break;
	case PacketType.HS2C_PVP_SELECT_PRESET_INDEX: RPC_HS2C_PVP_SELECT_PRESET_INDEX(pr); break;

	// Every case here parses a payload. The handler methods further down are declared in a
	// different order from this switch, which has no effect on dispatch, since each case names its
	// method directly.
	case PacketType.HS2C_USER_LOGIN: RPC_HS2C_USER_LOGIN(pr); break;
	case PacketType.HS2C_USER_RE_LOGIN: RPC_HS2C_USER_RE_LOGIN(pr); break;
	case PacketType.HS2C_INIT_NEW_VI: RPC_HS2C_INIT_NEW_VI(pr); break;
	case PacketType.HS2C_REWARD_NEWVI_USER: RPC_HS2C_REWARD_NEWVI_USER(pr); break;
	case PacketType.HS2C_REWARD_RECOMMANDER: RPC_HS2C_REWARD_RECOMMANDER(pr); break;
	case PacketType.HS2C_INSERT_KIND_PLAYER: RPC_HS2C_INSERT_KIND_PLAYER(pr); break;
	case PacketType.HS2C_UPDATE_NICK_NAME: RPC_HS2C_UPDATE_NICK_NAME(pr); break;
	case PacketType.HS2C_UPDATE_LANGUAGE_CODE: RPC_HS2C_UPDATE_LANGUAGE_CODE(pr); break;

	// GET_EVENT_END leads to a parameterless receiver call. The list, items and recompense cases
	// before it, and the reward and coupon cases after it, each build a packet.
	case PacketType.HS2C_GET_EVENT_LIST: RPC_HS2C_GET_EVENT_LIST(pr); break;
	case PacketType.HS2C_GET_EVENT_ITEMS: RPC_HS2C_GET_EVENT_ITEMS(pr); break;
	case PacketType.HS2C_GET_EVENT_RECOMPENSE: RPC_HS2C_GET_EVENT_RECOMPENSE(pr); break;
	case PacketType.HS2C_GET_EVENT_END: RPC_HS2C_GET_EVENT_END(pr); break;
	case PacketType.HS2C_GET_REWARD_EVENT_ITEM: RPC_HS2C_GET_REWARD_EVENT_ITEM(pr); break;
	case PacketType.HS2C_USE_CUPON: RPC_HS2C_USE_CUPON(pr); break;
	case PacketType.HS2C_REWARD_ATTEND_EVENT: RPC_HS2C_REWARD_ATTEND_EVENT(pr); break;
	case PacketType.HS2C_REWARD_FACEBOOK_EVENT: RPC_HS2C_REWARD_FACEBOOK_EVENT(pr); break;

	// GET_MY_MAIL_LIST_END is unlike the other _END markers in this switch. Its handler constructs
	// PKT_HS2C_GET_MY_MAIL_LIST_END from pr instead of calling a parameterless method, so the
	// reader is consumed for it as for any payload packet.
	case PacketType.HS2C_GET_MY_MAIL_LIST: RPC_HS2C_GET_MY_MAIL_LIST(pr); break;
	case PacketType.HS2C_GET_MY_MAIL_ITEM_LIST: RPC_HS2C_GET_MY_MAIL_ITEM_LIST(pr); break;
	case PacketType.HS2C_GET_MY_MAIL_MERCENARY_LIST: RPC_HS2C_GET_MY_MAIL_MERCENARY_LIST(pr); break;
	case PacketType.HS2C_GET_MY_MAIL_LIST_END: RPC_HS2C_GET_MY_MAIL_LIST_END(pr); break;
	case PacketType.HS2C_READ_MAILS: RPC_HS2C_READ_MAILS(pr); break;
	case PacketType.HS2C_READ_ALL_MAIL: RPC_HS2C_READ_ALL_MAIL(pr); break;

	// All six cases in this block build a packet before they call the receiver.
	case PacketType.HS2C_PACKAGE_STATUS_INFO: RPC_HS2C_PACKAGE_STATUS_INFO(pr); break;
	case PacketType.HS2C_GET_PACKAGE_STATUS_INFO: RPC_HS2C_GET_PACKAGE_STATUS_INFO(pr); break;
	case PacketType.HS2C_ACTIVE_PACKAGE: RPC_HS2C_ACTIVE_PACKAGE(pr); break;
	case PacketType.HS2C_REWARD_PACKAGE: RPC_HS2C_REWARD_PACKAGE(pr); break;
	case PacketType.HS2C_COSTUME_STATUS_INFO: RPC_HS2C_COSTUME_STATUS_INFO(pr); break;
	case PacketType.HS2C_GET_COSTUME_STATUS_INFO: RPC_HS2C_GET_COSTUME_STATUS_INFO(pr); break;

	// KEEP_ALIVE and USER_KEEP_ALIVE go to handlers that ignore pr entirely. The remaining cases
	// in this block, CIPHER_KEY and SESSION_KICKED among them, parse a payload first.
	case PacketType.HS2C_KEEP_ALIVE: RPC_HS2C_KEEP_ALIVE(pr); break;
	case PacketType.HS2C_USER_KEEP_ALIVE: RPC_HS2C_USER_KEEP_ALIVE(pr); break;
	case PacketType.HS2C_CHECK_VERSION: RPC_HS2C_CHECK_VERSION(pr); break;
	case PacketType.HS2C_CIPHER_KEY: RPC_HS2C_CIPHER_KEY(pr); break;
	case PacketType.HS2C_SESSION_KICKED: RPC_HS2C_SESSION_KICKED(pr); break;
	case PacketType.HS2C_ENTER_COMMUNITY: RPC_HS2C_ENTER_COMMUNITY(pr); break;
	case PacketType.HS2C_SELECT_COMMUNITY: RPC_HS2C_SELECT_COMMUNITY(pr); break;
	case PacketType.HS2C_GET_RECOMMEND_COMMUNITY: RPC_HS2C_GET_RECOMMEND_COMMUNITY(pr); break;
	case PacketType.HS2C_CHAT_MSG: RPC_HS2C_CHAT_MSG(pr); break;
	case PacketType.HS2C_CHAT_MSG_ITEM: RPC_HS2C_CHAT_MSG_ITEM(pr); break;

	// Each of the five cases here builds a packet from pr and forwards it to the receiver.
	case PacketType.HS2C_COMBINATION_RUNE: RPC_HS2C_COMBINATION_RUNE(pr); break;
	case PacketType.HS2C_NOTICE_FIRST_FINDED_RUNE: RPC_HS2C_NOTICE_FIRST_FINDED_RUNE(pr); break;
	case PacketType.HS2C_COMBINATION_RUNE_ITEM: RPC_HS2C_COMBINATION_RUNE_ITEM(pr); break;
	case PacketType.HS2C_EQUIP_RUNE_ITEM: RPC_HS2C_EQUIP_RUNE_ITEM(pr); break;
	case PacketType.HS2C_UNEQUIP_RUNE_ITEM: RPC_HS2C_UNEQUIP_RUNE_ITEM(pr); break;

	// GET_ACHIEVEMENT_INFOS_END is the payload-free marker in this block. The update, recompense
	// and ranking cases each build a packet.
	case PacketType.HS2C_GET_ACHIEVEMENT_INFOS: RPC_HS2C_GET_ACHIEVEMENT_INFOS(pr); break;
	case PacketType.HS2C_GET_ACHIEVEMENT_INFOS_END: RPC_HS2C_GET_ACHIEVEMENT_INFOS_END(pr); break;
	case PacketType.HS2C_UPDATE_ACHIEVEMENT_DATA: RPC_HS2C_UPDATE_ACHIEVEMENT_DATA(pr); break;
	case PacketType.HS2C_RECEIVE_ACHIEVEMENT_RECOMPENSE: RPC_HS2C_RECEIVE_ACHIEVEMENT_RECOMPENSE(pr); break;
	case PacketType.HS2C_RANKING_LIST: RPC_HS2C_RANKING_LIST(pr); break;
	case PacketType.HS2C_GET_RANKING: RPC_HS2C_GET_RANKING(pr); break;

	// The four cases here, and the ten in the next block, all parse a payload before calling the
	// receiver.
	case PacketType.HS2C_ENTER_TOWER: RPC_HS2C_ENTER_TOWER(pr); break;
	case PacketType.HS2C_TOWER_BATTLE_INFO: RPC_HS2C_TOWER_BATTLE_INFO(pr); break;
	case PacketType.HS2C_LEAVE_TOWER: RPC_HS2C_LEAVE_TOWER(pr); break;
	case PacketType.HS2C_REWARD_PREV_SEASON_TOWER: RPC_HS2C_REWARD_PREV_SEASON_TOWER(pr); break;

	case PacketType.HS2C_OPEN_INSTANCE_WORLD: RPC_HS2C_OPEN_INSTANCE_WORLD(pr); break;
	case PacketType.HS2C_OPENED_WORLD: RPC_HS2C_OPENED_WORLD(pr); break;
	case PacketType.HS2C_CLOSED_WORLD: RPC_HS2C_CLOSED_WORLD(pr); break;
	case PacketType.HS2C_INSTANCE_WORLD_INFOS: RPC_HS2C_INSTANCE_WORLD_INFOS(pr); break;
	case PacketType.HS2C_ENTER_INSTANCE_WORLD: RPC_HS2C_ENTER_INSTANCE_WORLD(pr); break;
	case PacketType.HS2C_ENTERED_WORLD_INFO: RPC_HS2C_ENTERED_WORLD_INFO(pr); break;
	case PacketType.HS2C_INSTANCE_WORLD_DROP_ITEM_COUNT: RPC_HS2C_INSTANCE_WORLD_DROP_ITEM_COUNT(pr); break;
	case PacketType.HS2C_READY_INSTANCE_WORLD: RPC_HS2C_READY_INSTANCE_WORLD(pr); break;
	case PacketType.HS2C_INSTANCE_WORLD_BATTLE_INFO: RPC_HS2C_INSTANCE_WORLD_BATTLE_INFO(pr); break;
	case PacketType.HS2C_LEAVE_INSTANCE_WORLD: RPC_HS2C_LEAVE_INSTANCE_WORLD(pr); break;

	// Both cases here, and the four in the block after them, construct packets before forwarding.
	case PacketType.HS2C_GAMBLE_ITEM: RPC_HS2C_GAMBLE_ITEM(pr); break;
	case PacketType.HS2C_OPEN_GAMBLE_FEVER_BOX: RPC_HS2C_OPEN_GAMBLE_FEVER_BOX(pr); break;

	case PacketType.HS2C_EQUIP_MERCENARY: RPC_HS2C_EQUIP_MERCENARY(pr); break;
	case PacketType.HS2C_REWARD_QUEST_GET_ITEMS: RPC_HS2C_REWARD_QUEST_GET_ITEMS(pr); break;
	case PacketType.HS2C_REWARD_QUEST: RPC_HS2C_REWARD_QUEST(pr); break;
	case PacketType.HS2C_PROGRESS_QUEST: RPC_HS2C_PROGRESS_QUEST(pr); break;

	// A case on its own, separated only by blank lines. It behaves like any other payload case.
	case PacketType.HS2C_QUICK_REWARD_LEVEL_DUNGEON: RPC_HS2C_QUICK_REWARD_LEVEL_DUNGEON(pr); break;

	// From here on, the cases end in ";break;" with no space, which is formatting only.
	// GUILD_RECOMMAND_LIST_END is the only payload-free case among them; every other case builds a
	// packet.
	case PacketType.HS2C_APLLY_ITEM_BOOK: RPC_HS2C_APLLY_ITEM_BOOK(pr); break;
	case PacketType.HS2C_GUILD_MY_BASE_GUILD_INFO: RPC_HS2C_GUILD_MY_BASE_GUILD_INFO(pr);break;
	case PacketType.HS2C_GUILD_MY_GUILD_INFO: RPC_HS2C_GUILD_MY_GUILD_INFO(pr);break;
	case PacketType.HS2C_GUILD_MY_GUILD_USER_INFO: RPC_HS2C_GUILD_MY_GUILD_USER_INFO(pr);break;
	case PacketType.HS2C_GUILD_MY_GUILD_DUNGEON_INFO: RPC_HS2C_GUILD_MY_GUILD_DUNGEON_INFO(pr);break;
	case PacketType.HS2C_GUILD_HOLY_ITEM_INFO: RPC_HS2C_GUILD_HOLY_ITEM_INFO(pr);break;
	case PacketType.HS2C_GUILD_GET_GUILD_INFO: RPC_HS2C_GUILD_GET_GUILD_INFO(pr);break;
	case PacketType.HS2C_GUILD_CREATE_GUILD: RPC_HS2C_GUILD_CREATE_GUILD(pr);break;
	case PacketType.HS2C_GUILD_JOIN_WAITING: RPC_HS2C_GUILD_JOIN_WAITING(pr);break;
	case PacketType.HS2C_GUILD_JOIN_APPROVAL: RPC_HS2C_GUILD_JOIN_APPROVAL(pr);break;
	case PacketType.HS2C_GUILD_OUT_USER_SELF: RPC_HS2C_GUILD_OUT_USER_SELF(pr);break;
	case PacketType.HS2C_GUILD_OUT_USER_KICK: RPC_HS2C_GUILD_OUT_USER_KICK(pr);break;
	case PacketType.HS2C_GUILD_DELETE_GUILD: RPC_HS2C_GUILD_DELETE_GUILD(pr);break;
	case PacketType.HS2C_GUILD_LIST: RPC_HS2C_GUILD_LIST(pr);break;
	case PacketType.HS2C_GUILD_RECOMMAND_LIST_END: RPC_HS2C_GUILD_RECOMMAND_LIST_END(pr);break;
	case PacketType.HS2C_GUILD_FIND_GUILD_BY_GUILDNAME: RPC_HS2C_GUILD_FIND_GUILD_BY_GUILDNAME(pr);break;
	case PacketType.HS2C_GUILD_FIND_GUILD_BY_OWNERNAME: RPC_HS2C_GUILD_FIND_GUILD_BY_OWNERNAME(pr);break;
	case PacketType.HS2C_GUILD_UPDATE_DESCRIPTION: RPC_HS2C_GUILD_UPDATE_DESCRIPTION(pr);break;

	// These nine cases all build a packet. The blank line before them only separates them visually
	// from the guild cases above.
	case PacketType.HS2C_GUILD_UPDATE_NOTICE: RPC_HS2C_GUILD_UPDATE_NOTICE(pr);break;
	case PacketType.HS2C_GUILD_DONATION_POINT: RPC_HS2C_GUILD_DONATION_POINT(pr);break;
	case PacketType.HS2C_ENTER_GUILD_DUNGEON: RPC_HS2C_ENTER_GUILD_DUNGEON(pr);break;
	case PacketType.HS2C_LEAVE_GUILD_DUNGEON: RPC_HS2C_LEAVE_GUILD_DUNGEON(pr);break;
	case PacketType.HS2C_GUILD_REFRESH_USER: RPC_HS2C_GUILD_REFRESH_USER(pr);break;
	case PacketType.HS2C_OPEN_GUILD_DUNGEON: RPC_HS2C_OPEN_GUILD_DUNGEON(pr);break;
	case PacketType.HS2C_CLOSE_GUILD_DUNGEON: RPC_HS2C_CLOSE_GUILD_DUNGEON(pr);break;
	case PacketType.HS2C_GUILD_HOLY_ITEM: RPC_HS2C_GUILD_HOLY_ITEM(pr);break;
	case PacketType.HS2C_GUILD_NOTICE_DUNGEON_POINT: RPC_HS2C_GUILD_NOTICE_DUNGEON_POINT(pr);break;
	
	// Reached for a value that passed IsExist but matches no case, that is, any number from 1 to
	// 11041 that no PacketType constant in this switch holds. The result is the same false as for
	// an out-of-range type, so callers cannot tell the two situations apart.
	default: return false;
	}

	// Reached only after a case's break, which means exactly one handler ran and returned without
	// throwing.
	return true;
}

	/// <summary>
	/// Handlers for types with no body take pr only to share the common signature, and they read
	/// nothing from it. This one and USER_KEEP_ALIVE below call the receiver with no arguments, so
	/// nothing is parsed or consumed on their behalf.
	/// </summary>
	private void RPC_HS2C_KEEP_ALIVE(PelveVio.PacketReader pr) {
	
	m_receiver.RPC_HS2C_KEEP_ALIVE();
}
	/// <summary>
	/// Kept separate from KEEP_ALIVE: each type has its own receiver method, so the receiver can
	/// treat the two differently even though neither carries a payload.
	/// </summary>
	private void RPC_HS2C_USER_KEEP_ALIVE(PelveVio.PacketReader pr) {
	
	m_receiver.RPC_HS2C_USER_KEEP_ALIVE();
}
	/// <summary>
	/// This is the pattern every payload handler follows. The PKT_ constructor receives pr by
	/// reference and does all the parsing, then the resulting local is passed by reference to the
	/// receiver's method of the same name. The packet is a fresh local on each call, so nothing
	/// carries over from one packet to the next.
	/// </summary>
	private void RPC_HS2C_CHECK_VERSION(PelveVio.PacketReader pr) {
	// Passing pr by ref lets the constructor work on this method's own parameter variable. Because
	// pr was passed into this method by value, reassigning that variable is never seen by Invoke.
	PKT_HS2C_CHECK_VERSION pkt = new PKT_HS2C_CHECK_VERSION(ref pr);
	// The packet goes by ref, so the receiver may change the local pkt variable, but this method
	// discards it on return and keeps nothing.
	m_receiver.RPC_HS2C_CHECK_VERSION(ref pkt);
}
	/// <summary>
	/// Same two steps as the version check. The receiver gets the parsed key packet, and this class
	/// keeps no copy once the method returns.
	/// </summary>
	private void RPC_HS2C_CIPHER_KEY(PelveVio.PacketReader pr) {
	PKT_HS2C_CIPHER_KEY pkt = new PKT_HS2C_CIPHER_KEY(ref pr);
	m_receiver.RPC_HS2C_CIPHER_KEY(ref pkt);
}
	/// <summary>
	/// Forwards the kick notice like any other packet and takes no action of its own. Any
	/// disconnect or cleanup depends entirely on the receiver's method.
	/// </summary>
	private void RPC_HS2C_SESSION_KICKED(PelveVio.PacketReader pr) {
	PKT_HS2C_SESSION_KICKED pkt = new PKT_HS2C_SESSION_KICKED(ref pr);
	m_receiver.RPC_HS2C_SESSION_KICKED(ref pkt);
}
	/// <summary>
	/// Login and re-login use separate packet types and separate receiver methods, so a change to
	/// the shape of one does not reach the other.
	/// </summary>
	private void RPC_HS2C_USER_LOGIN(PelveVio.PacketReader pr) {
	PKT_HS2C_USER_LOGIN pkt = new PKT_HS2C_USER_LOGIN(ref pr);
	m_receiver.RPC_HS2C_USER_LOGIN(ref pkt);
}
	private void RPC_HS2C_USER_RE_LOGIN(PelveVio.PacketReader pr) {
	PKT_HS2C_USER_RE_LOGIN pkt = new PKT_HS2C_USER_RE_LOGIN(ref pr);
	m_receiver.RPC_HS2C_USER_RE_LOGIN(ref pkt);
}
	/// <summary>
	/// This handler and the REWARD_NEWVI_USER one below each parse their own PKT_ type. Their names
	/// are spelled differently, and each spelling must match exactly across the case label, the
	/// PKT_ type and the receiver method.
	/// </summary>
	private void RPC_HS2C_INIT_NEW_VI(PelveVio.PacketReader pr) {
	PKT_HS2C_INIT_NEW_VI pkt = new PKT_HS2C_INIT_NEW_VI(ref pr);
	m_receiver.RPC_HS2C_INIT_NEW_VI(ref pkt);
}
	private void RPC_HS2C_REWARD_NEWVI_USER(PelveVio.PacketReader pr) {
	PKT_HS2C_REWARD_NEWVI_USER pkt = new PKT_HS2C_REWARD_NEWVI_USER(ref pr);
	m_receiver.RPC_HS2C_REWARD_NEWVI_USER(ref pkt);
}
	private void RPC_HS2C_REWARD_RECOMMANDER(PelveVio.PacketReader pr) {
	PKT_HS2C_REWARD_RECOMMANDER pkt = new PKT_HS2C_REWARD_RECOMMANDER(ref pr);
	m_receiver.RPC_HS2C_REWARD_RECOMMANDER(ref pkt);
}
	private void RPC_HS2C_INSERT_KIND_PLAYER(PelveVio.PacketReader pr) {
	PKT_HS2C_INSERT_KIND_PLAYER pkt = new PKT_HS2C_INSERT_KIND_PLAYER(ref pr);
	m_receiver.RPC_HS2C_INSERT_KIND_PLAYER(ref pkt);
}
	/// <summary>
	/// Nickname and language-code updates follow the same parse-then-forward pattern. How much of
	/// pr each one reads is decided by its own PKT_ constructor.
	/// </summary>
	private void RPC_HS2C_UPDATE_NICK_NAME(PelveVio.PacketReader pr) {
	PKT_HS2C_UPDATE_NICK_NAME pkt = new PKT_HS2C_UPDATE_NICK_NAME(ref pr);
	m_receiver.RPC_HS2C_UPDATE_NICK_NAME(ref pkt);
}
	private void RPC_HS2C_UPDATE_LANGUAGE_CODE(PelveVio.PacketReader pr) {
	PKT_HS2C_UPDATE_LANGUAGE_CODE pkt = new PKT_HS2C_UPDATE_LANGUAGE_CODE(ref pr);
	m_receiver.RPC_HS2C_UPDATE_LANGUAGE_CODE(ref pkt);
}
	/// <summary>
	/// The GET_MY_ handlers below all follow the two-step pattern. Each PKT_ constructor alone
	/// decides what it reads from pr, so this class has no knowledge of field layouts.
	/// </summary>
	private void RPC_HS2C_GET_MY_ACCOUNT_INFO(PelveVio.PacketReader pr) {
	PKT_HS2C_GET_MY_ACCOUNT_INFO pkt = new PKT_HS2C_GET_MY_ACCOUNT_INFO(ref pr);
	m_receiver.RPC_HS2C_GET_MY_ACCOUNT_INFO(ref pkt);
}
	private void RPC_HS2C_GET_MY_HERO_INFO(PelveVio.PacketReader pr) {
	PKT_HS2C_GET_MY_HERO_INFO pkt = new PKT_HS2C_GET_MY_HERO_INFO(ref pr);
	m_receiver.RPC_HS2C_GET_MY_HERO_INFO(ref pkt);
}
	private void RPC_HS2C_GET_MERCENARY_LIST(PelveVio.PacketReader pr) {
	PKT_HS2C_GET_MERCENARY_LIST pkt = new PKT_HS2C_GET_MERCENARY_LIST(ref pr);
	m_receiver.RPC_HS2C_GET_MERCENARY_LIST(ref pkt);
}
	private void RPC_HS2C_GET_MY_ACHIEVEMENT_INFO(PelveVio.PacketReader pr) {
	PKT_HS2C_GET_MY_ACHIEVEMENT_INFO pkt = new PKT_HS2C_GET_MY_ACHIEVEMENT_INFO(ref pr);
	m_receiver.RPC_HS2C_GET_MY_ACHIEVEMENT_INFO(ref pkt);
}
	private void RPC_HS2C_GET_MY_ITEMS(PelveVio.PacketReader pr) {
	PKT_HS2C_GET_MY_ITEMS pkt = new PKT_HS2C_GET_MY_ITEMS(ref pr);
	m_receiver.RPC_HS2C_GET_MY_ITEMS(ref pkt);
}
	private void RPC_HS2C_GET_ITEM_RUNES(PelveVio.PacketReader pr) {
	PKT_HS2C_GET_ITEM_RUNES pkt = new PKT_HS2C_GET_ITEM_RUNES(ref pr);
	m_receiver.RPC_HS2C_GET_ITEM_RUNES(ref pkt);
}
	/// <summary>
	/// Builds the buff-list packet. The matching end marker is handled separately, a few lines
	/// below, with no packet at all.
	/// </summary>
	private void RPC_HS2C_GET_GLOBAL_BUFF_LIST(PelveVio.PacketReader pr) {
	PKT_HS2C_GET_GLOBAL_BUFF_LIST pkt = new PKT_HS2C_GET_GLOBAL_BUFF_LIST(ref pr);
	m_receiver.RPC_HS2C_GET_GLOBAL_BUFF_LIST(ref pkt);
}
	/// <summary>
	/// End marker with no body. Unlike the GET_GLOBAL_BUFF_LIST handler just above, it leaves pr
	/// unread and calls the receiver with no arguments.
	/// </summary>
	private void RPC_HS2C_GET_GLOBAL_BUFF_LIST_END(PelveVio.PacketReader pr) {
	m_receiver.RPC_HS2C_GET_GLOBAL_BUFF_LIST_END();
}
	private void RPC_HS2C_GET_USER_BUFF_LIST(PelveVio.PacketReader pr) {
	PKT_HS2C_GET_USER_BUFF_LIST pkt = new PKT_HS2C_GET_USER_BUFF_LIST(ref pr);
	m_receiver.RPC_HS2C_GET_USER_BUFF_LIST(ref pkt);
}
	/// <summary>
	/// The same shape as the global end marker: no PKT_ value is built, and the user buff list end
	/// reaches the receiver as a bare call.
	/// </summary>
	private void RPC_HS2C_GET_USER_BUFF_LIST_END(PelveVio.PacketReader pr) {
	m_receiver.RPC_HS2C_GET_USER_BUFF_LIST_END();
}
	private void RPC_HS2C_GET_HOLY_ITEM_LIST(PelveVio.PacketReader pr) {
	PKT_HS2C_GET_HOLY_ITEM_LIST pkt = new PKT_HS2C_GET_HOLY_ITEM_LIST(ref pr);
	m_receiver.RPC_HS2C_GET_HOLY_ITEM_LIST(ref pkt);
}
	private void RPC_HS2C_GET_RUNE_FINDER_LIST(PelveVio.PacketReader pr) {
	PKT_HS2C_GET_RUNE_FINDER_LIST pkt = new PKT_HS2C_GET_RUNE_FINDER_LIST(ref pr);
	m_receiver.RPC_HS2C_GET_RUNE_FINDER_LIST(ref pkt);
}
	private void RPC_HS2C_GET_MY_INFO(PelveVio.PacketReader pr) {
	PKT_HS2C_GET_MY_INFO pkt = new PKT_HS2C_GET_MY_INFO(ref pr);
	m_receiver.RPC_HS2C_GET_MY_INFO(ref pkt);
}
	private void RPC_HS2C_GET_MY_CHALLENGE_TOWER_INFO(PelveVio.PacketReader pr) {
	PKT_HS2C_GET_MY_CHALLENGE_TOWER_INFO pkt = new PKT_HS2C_GET_MY_CHALLENGE_TOWER_INFO(ref pr);
	m_receiver.RPC_HS2C_GET_MY_CHALLENGE_TOWER_INFO(ref pkt);
}
	private void RPC_HS2C_GET_MY_ITEM_INFO(PelveVio.PacketReader pr) {
	PKT_HS2C_GET_MY_ITEM_INFO pkt = new PKT_HS2C_GET_MY_ITEM_INFO(ref pr);
	m_receiver.RPC_HS2C_GET_MY_ITEM_INFO(ref pkt);
}
	private void RPC_HS2C_NOTICE_MSG(PelveVio.PacketReader pr) {
	PKT_HS2C_NOTICE_MSG pkt = new PKT_HS2C_NOTICE_MSG(ref pr);
	m_receiver.RPC_HS2C_NOTICE_MSG(ref pkt);
}
	/// <summary>
	/// Builds the new-feature packet. Its end marker is handled immediately below without a packet.
	/// </summary>
	private void RPC_HS2C_NEW_FEATURE_MSG(PelveVio.PacketReader pr) {
	PKT_HS2C_NEW_FEATURE_MSG pkt = new PKT_HS2C_NEW_FEATURE_MSG(ref pr);
	m_receiver.RPC_HS2C_NEW_FEATURE_MSG(ref pkt);
}
	/// <summary>
	/// Payload-free end marker. pr is passed in but never touched, and the receiver's end method
	/// takes no parameters.
	/// </summary>
	private void RPC_HS2C_NEW_FEATURE_MSG_END(PelveVio.PacketReader pr) {
	m_receiver.RPC_HS2C_NEW_FEATURE_MSG_END();
}
	private void RPC_HS2C_SELECT_PRESET_INDEX(PelveVio.PacketReader pr) {
	PKT_HS2C_SELECT_PRESET_INDEX pkt = new PKT_HS2C_SELECT_PRESET_INDEX(ref pr);
	m_receiver.RPC_HS2C_SELECT_PRESET_INDEX(ref pkt);
}
	private void RPC_HS2C_COMPLETE_TUTORIAL(PelveVio.PacketReader pr) {
	PKT_HS2C_COMPLETE_TUTORIAL pkt = new PKT_HS2C_COMPLETE_TUTORIAL(ref pr);
	m_receiver.RPC_HS2C_COMPLETE_TUTORIAL(ref pkt);
}
	/// <summary>
	/// The mail handlers below all build packets, including the end marker, which the other list
	/// end handlers in this class do not do.
	/// </summary>
	private void RPC_HS2C_GET_MY_MAIL_LIST(PelveVio.PacketReader pr) {
	PKT_HS2C_GET_MY_MAIL_LIST pkt = new PKT_HS2C_GET_MY_MAIL_LIST(ref pr);
	m_receiver.RPC_HS2C_GET_MY_MAIL_LIST(ref pkt);
}
	private void RPC_HS2C_GET_MY_MAIL_ITEM_LIST(PelveVio.PacketReader pr) {
	PKT_HS2C_GET_MY_MAIL_ITEM_LIST pkt = new PKT_HS2C_GET_MY_MAIL_ITEM_LIST(ref pr);
	m_receiver.RPC_HS2C_GET_MY_MAIL_ITEM_LIST(ref pkt);
}
	private void RPC_HS2C_GET_MY_MAIL_MERCENARY_LIST(PelveVio.PacketReader pr) {
	PKT_HS2C_GET_MY_MAIL_MERCENARY_LIST pkt = new PKT_HS2C_GET_MY_MAIL_MERCENARY_LIST(ref pr);
	m_receiver.RPC_HS2C_GET_MY_MAIL_MERCENARY_LIST(ref pkt);
}
	/// <summary>
	/// Unlike the other list end handlers, this one parses a packet, so the receiver's end callback
	/// takes a ref argument rather than none.
	/// </summary>
	private void RPC_HS2C_GET_MY_MAIL_LIST_END(PelveVio.PacketReader pr) {
	PKT_HS2C_GET_MY_MAIL_LIST_END pkt = new PKT_HS2C_GET_MY_MAIL_LIST_END(ref pr);
	m_receiver.RPC_HS2C_GET_MY_MAIL_LIST_END(ref pkt);
}
	private void RPC_HS2C_READ_MAILS(PelveVio.PacketReader pr) {
	PKT_HS2C_READ_MAILS pkt = new PKT_HS2C_READ_MAILS(ref pr);
	m_receiver.RPC_HS2C_READ_MAILS(ref pkt);
}
	private void RPC_HS2C_READ_ALL_MAIL(PelveVio.PacketReader pr) {
	PKT_HS2C_READ_ALL_MAIL pkt = new PKT_HS2C_READ_ALL_MAIL(ref pr);
	m_receiver.RPC_HS2C_READ_ALL_MAIL(ref pkt);
}
	/// <summary>
	/// The community and chat handlers from here through CHAT_MSG_ITEM each parse their own packet
	/// type. The plain chat message and the item variant reach separate receiver methods.
	/// </summary>
	private void RPC_HS2C_ENTER_COMMUNITY(PelveVio.PacketReader pr) {
	PKT_HS2C_ENTER_COMMUNITY pkt = new PKT_HS2C_ENTER_COMMUNITY(ref pr);
	m_receiver.RPC_HS2C_ENTER_COMMUNITY(ref pkt);
}
	private void RPC_HS2C_SELECT_COMMUNITY(PelveVio.PacketReader pr) {
	PKT_HS2C_SELECT_COMMUNITY pkt = new PKT_HS2C_SELECT_COMMUNITY(ref pr);
	m_receiver.RPC_HS2C_SELECT_COMMUNITY(ref pkt);
}
	private void RPC_HS2C_GET_RECOMMEND_COMMUNITY(PelveVio.PacketReader pr) {
	PKT_HS2C_GET_RECOMMEND_COMMUNITY pkt = new PKT_HS2C_GET_RECOMMEND_COMMUNITY(ref pr);
	m_receiver.RPC_HS2C_GET_RECOMMEND_COMMUNITY(ref pkt);
}
	private void RPC_HS2C_CHAT_MSG(PelveVio.PacketReader pr) {
	PKT_HS2C_CHAT_MSG pkt = new PKT_HS2C_CHAT_MSG(ref pr);
	m_receiver.RPC_HS2C_CHAT_MSG(ref pkt);
}
	private void RPC_HS2C_CHAT_MSG_ITEM(PelveVio.PacketReader pr) {
	PKT_HS2C_CHAT_MSG_ITEM pkt = new PKT_HS2C_CHAT_MSG_ITEM(ref pr);
	m_receiver.RPC_HS2C_CHAT_MSG_ITEM(ref pkt);
}
	/// <summary>
	/// Shop list and shop entry handlers follow the same pattern. Each list type has its own PKT_
	/// type, even where the receiver may treat them alike.
	/// </summary>
	private void RPC_HS2C_SELLING_ITEM_LIST(PelveVio.PacketReader pr) {
	PKT_HS2C_SELLING_ITEM_LIST pkt = new PKT_HS2C_SELLING_ITEM_LIST(ref pr);
	m_receiver.RPC_HS2C_SELLING_ITEM_LIST(ref pkt);
}
	private void RPC_HS2C_ENTER_SHOP(PelveVio.PacketReader pr) {
	PKT_HS2C_ENTER_SHOP pkt = new PKT_HS2C_ENTER_SHOP(ref pr);
	m_receiver.RPC_HS2C_ENTER_SHOP(ref pkt);
}
	private void RPC_HS2C_SELLING_PACKAGE_LIST(PelveVio.PacketReader pr) {
	PKT_HS2C_SELLING_PACKAGE_LIST pkt = new PKT_HS2C_SELLING_PACKAGE_LIST(ref pr);
	m_receiver.RPC_HS2C_SELLING_PACKAGE_LIST(ref pkt);
}
	private void RPC_HS2C_SELLING_MERCENARY_LIST(PelveVio.PacketReader pr) {
	PKT_HS2C_SELLING_MERCENARY_LIST pkt = new PKT_HS2C_SELLING_MERCENARY_LIST(ref pr);
	m_receiver.RPC_HS2C_SELLING_MERCENARY_LIST(ref pkt);
}
	private void RPC_HS2C_ENTER_PACKAGE_SHOP(PelveVio.PacketReader pr) {
	PKT_HS2C_ENTER_PACKAGE_SHOP pkt = new PKT_HS2C_ENTER_PACKAGE_SHOP(ref pr);
	m_receiver.RPC_HS2C_ENTER_PACKAGE_SHOP(ref pkt);
}
	private void RPC_HS2C_SELLING_MILEAGE_LIST(PelveVio.PacketReader pr) {
	PKT_HS2C_SELLING_MILEAGE_LIST pkt = new PKT_HS2C_SELLING_MILEAGE_LIST(ref pr);
	m_receiver.RPC_HS2C_SELLING_MILEAGE_LIST(ref pkt);
}
	private void RPC_HS2C_ENTER_MILEAGE_SHOP(PelveVio.PacketReader pr) {
	PKT_HS2C_ENTER_MILEAGE_SHOP pkt = new PKT_HS2C_ENTER_MILEAGE_SHOP(ref pr);
	m_receiver.RPC_HS2C_ENTER_MILEAGE_SHOP(ref pkt);
}
	/// <summary>
	/// Both ad handlers build a packet, in contrast to the list end markers that share the same
	/// begin/end style of naming.
	/// </summary>
	private void RPC_HS2C_BEGIN_AD(PelveVio.PacketReader pr) {
	PKT_HS2C_BEGIN_AD pkt = new PKT_HS2C_BEGIN_AD(ref pr);
	m_receiver.RPC_HS2C_BEGIN_AD(ref pkt);
}
	private void RPC_HS2C_END_AD(PelveVio.PacketReader pr) {
	PKT_HS2C_END_AD pkt = new PKT_HS2C_END_AD(ref pr);
	m_receiver.RPC_HS2C_END_AD(ref pkt);
}
	private void RPC_HS2C_BUY_SHOP_ITEM(PelveVio.PacketReader pr) {
	PKT_HS2C_BUY_SHOP_ITEM pkt = new PKT_HS2C_BUY_SHOP_ITEM(ref pr);
	m_receiver.RPC_HS2C_BUY_SHOP_ITEM(ref pkt);
}
	private void RPC_HS2C_BUY_SHOP_PACKAGE_ITEM(PelveVio.PacketReader pr) {
	PKT_HS2C_BUY_SHOP_PACKAGE_ITEM pkt = new PKT_HS2C_BUY_SHOP_PACKAGE_ITEM(ref pr);
	m_receiver.RPC_HS2C_BUY_SHOP_PACKAGE_ITEM(ref pkt);
}
	private void RPC_HS2C_BUY_SHOP_SLOT(PelveVio.PacketReader pr) {
	PKT_HS2C_BUY_SHOP_SLOT pkt = new PKT_HS2C_BUY_SHOP_SLOT(ref pr);
	m_receiver.RPC_HS2C_BUY_SHOP_SLOT(ref pkt);
}
	/// <summary>
	/// The three bill handlers parse distinct packet types. CHECK_BILL and CHECK_BILL_IOS reach
	/// different receiver methods, so the two are never merged here.
	/// </summary>
	private void RPC_HS2C_CREATE_BILL(PelveVio.PacketReader pr) {
	PKT_HS2C_CREATE_BILL pkt = new PKT_HS2C_CREATE_BILL(ref pr);
	m_receiver.RPC_HS2C_CREATE_BILL(ref pkt);
}
	private void RPC_HS2C_CHECK_BILL(PelveVio.PacketReader pr) {
	PKT_HS2C_CHECK_BILL pkt = new PKT_HS2C_CHECK_BILL(ref pr);
	m_receiver.RPC_HS2C_CHECK_BILL(ref pkt);
}
	private void RPC_HS2C_CHECK_BILL_IOS(PelveVio.PacketReader pr) {
	PKT_HS2C_CHECK_BILL_IOS pkt = new PKT_HS2C_CHECK_BILL_IOS(ref pr);
	m_receiver.RPC_HS2C_CHECK_BILL_IOS(ref pkt);
}
	/// <summary>
	/// ENTER_WORLD and the world, floor, hero and money handlers below all follow the
	/// parse-then-forward pattern, with no state kept between them.
	/// </summary>
	private void RPC_HS2C_ENTER_WORLD(PelveVio.PacketReader pr) {
	PKT_HS2C_ENTER_WORLD pkt = new PKT_HS2C_ENTER_WORLD(ref pr);
	m_receiver.RPC_HS2C_ENTER_WORLD(ref pkt);
}
	private void RPC_HS2C_DROP_ITEM_COUNT(PelveVio.PacketReader pr) {
	PKT_HS2C_DROP_ITEM_COUNT pkt = new PKT_HS2C_DROP_ITEM_COUNT(ref pr);
	m_receiver.RPC_HS2C_DROP_ITEM_COUNT(ref pkt);
}
	private void RPC_HS2C_END_FLOOR(PelveVio.PacketReader pr) {
	PKT_HS2C_END_FLOOR pkt = new PKT_HS2C_END_FLOOR(ref pr);
	m_receiver.RPC_HS2C_END_FLOOR(ref pkt);
}
	private void RPC_HS2C_UPDATE_HERO_INFO(PelveVio.PacketReader pr) {
	PKT_HS2C_UPDATE_HERO_INFO pkt = new PKT_HS2C_UPDATE_HERO_INFO(ref pr);
	m_receiver.RPC_HS2C_UPDATE_HERO_INFO(ref pkt);
}
	private void RPC_HS2C_UPDATE_TOP_FLOOR(PelveVio.PacketReader pr) {
	PKT_HS2C_UPDATE_TOP_FLOOR pkt = new PKT_HS2C_UPDATE_TOP_FLOOR(ref pr);
	m_receiver.RPC_HS2C_UPDATE_TOP_FLOOR(ref pkt);
}
	private void RPC_HS2C_RETURN_LOBBY(PelveVio.PacketReader pr) {
	PKT_HS2C_RETURN_LOBBY pkt = new PKT_HS2C_RETURN_LOBBY(ref pr);
	m_receiver.RPC_HS2C_RETURN_LOBBY(ref pkt);
}
	private void RPC_HS2C_CURRENT_MONEY(PelveVio.PacketReader pr) {
	PKT_HS2C_CURRENT_MONEY pkt = new PKT_HS2C_CURRENT_MONEY(ref pr);
	m_receiver.RPC_HS2C_CURRENT_MONEY(ref pkt);
}
	private void RPC_HS2C_LEVEL_UP(PelveVio.PacketReader pr) {
	PKT_HS2C_LEVEL_UP pkt = new PKT_HS2C_LEVEL_UP(ref pr);
	m_receiver.RPC_HS2C_LEVEL_UP(ref pkt);
}
	private void RPC_HS2C_RESURRECTION(PelveVio.PacketReader pr) {
	PKT_HS2C_RESURRECTION pkt = new PKT_HS2C_RESURRECTION(ref pr);
	m_receiver.RPC_HS2C_RESURRECTION(ref pkt);
}
	/// <summary>
	/// The enchant, refine, cube and lock handlers each construct their packet before calling the
	/// receiver. Any ordering between them is left to the sender and the receiver.
	/// </summary>
	private void RPC_HS2C_ENCHANT_SLOT(PelveVio.PacketReader pr) {
	PKT_HS2C_ENCHANT_SLOT pkt = new PKT_HS2C_ENCHANT_SLOT(ref pr);
	m_receiver.RPC_HS2C_ENCHANT_SLOT(ref pkt);
}
	private void RPC_HS2C_REFINE_ITEM(PelveVio.PacketReader pr) {
	PKT_HS2C_REFINE_ITEM pkt = new PKT_HS2C_REFINE_ITEM(ref pr);
	m_receiver.RPC_HS2C_REFINE_ITEM(ref pkt);
}
	private void RPC_HS2C_ITEM_CUBE(PelveVio.PacketReader pr) {
	PKT_HS2C_ITEM_CUBE pkt = new PKT_HS2C_ITEM_CUBE(ref pr);
	m_receiver.RPC_HS2C_ITEM_CUBE(ref pkt);
}
	private void RPC_HS2C_CHANGE_STATE_ITEM_LOCK(PelveVio.PacketReader pr) {
	PKT_HS2C_CHANGE_STATE_ITEM_LOCK pkt = new PKT_HS2C_CHANGE_STATE_ITEM_LOCK(ref pr);
	m_receiver.RPC_HS2C_CHANGE_STATE_ITEM_LOCK(ref pkt);
}
	private void RPC_HS2C_ENCHANT_MERCENARY(PelveVio.PacketReader pr) {
	PKT_HS2C_ENCHANT_MERCENARY pkt = new PKT_HS2C_ENCHANT_MERCENARY(ref pr);
	m_receiver.RPC_HS2C_ENCHANT_MERCENARY(ref pkt);
}
	private void RPC_HS2C_CREATE_MERCENARY(PelveVio.PacketReader pr) {
	PKT_HS2C_CREATE_MERCENARY pkt = new PKT_HS2C_CREATE_MERCENARY(ref pr);
	m_receiver.RPC_HS2C_CREATE_MERCENARY(ref pkt);
}
	private void RPC_HS2C_REWARD_CLIMBING(PelveVio.PacketReader pr) {
	PKT_HS2C_REWARD_CLIMBING pkt = new PKT_HS2C_REWARD_CLIMBING(ref pr);
	m_receiver.RPC_HS2C_REWARD_CLIMBING(ref pkt);
}
	/// <summary>
	/// The item-action handlers from here through REWARD_ITEM_QUEST all parse their own packets.
	/// </summary>
	private void RPC_HS2C_IDENTIFY_ITEM(PelveVio.PacketReader pr) {
	PKT_HS2C_IDENTIFY_ITEM pkt = new PKT_HS2C_IDENTIFY_ITEM(ref pr);
	m_receiver.RPC_HS2C_IDENTIFY_ITEM(ref pkt);
}
	private void RPC_HS2C_OPEN_RANDOM_BOX_ITEM_LIST(PelveVio.PacketReader pr) {
	PKT_HS2C_OPEN_RANDOM_BOX_ITEM_LIST pkt = new PKT_HS2C_OPEN_RANDOM_BOX_ITEM_LIST(ref pr);
	m_receiver.RPC_HS2C_OPEN_RANDOM_BOX_ITEM_LIST(ref pkt);
}
	private void RPC_HS2C_OPEN_RANDOM_BOX(PelveVio.PacketReader pr) {
	PKT_HS2C_OPEN_RANDOM_BOX pkt = new PKT_HS2C_OPEN_RANDOM_BOX(ref pr);
	m_receiver.RPC_HS2C_OPEN_RANDOM_BOX(ref pkt);
}
	private void RPC_HS2C_USE_ITEM(PelveVio.PacketReader pr) {
	PKT_HS2C_USE_ITEM pkt = new PKT_HS2C_USE_ITEM(ref pr);
	m_receiver.RPC_HS2C_USE_ITEM(ref pkt);
}
	private void RPC_HS2C_USE_SPECIAL_ITEM(PelveVio.PacketReader pr) {
	PKT_HS2C_USE_SPECIAL_ITEM pkt = new PKT_HS2C_USE_SPECIAL_ITEM(ref pr);
	m_receiver.RPC_HS2C_USE_SPECIAL_ITEM(ref pkt);
}
	private void RPC_HS2C_SELL_ITEM(PelveVio.PacketReader pr) {
	PKT_HS2C_SELL_ITEM pkt = new PKT_HS2C_SELL_ITEM(ref pr);
	m_receiver.RPC_HS2C_SELL_ITEM(ref pkt);
}
	private void RPC_HS2C_DECOMPOSITION_ITEM(PelveVio.PacketReader pr) {
	PKT_HS2C_DECOMPOSITION_ITEM pkt = new PKT_HS2C_DECOMPOSITION_ITEM(ref pr);
	m_receiver.RPC_HS2C_DECOMPOSITION_ITEM(ref pkt);
}
	private void RPC_HS2C_EQUIP_ITEM(PelveVio.PacketReader pr) {
	PKT_HS2C_EQUIP_ITEM pkt = new PKT_HS2C_EQUIP_ITEM(ref pr);
	m_receiver.RPC_HS2C_EQUIP_ITEM(ref pkt);
}
	private void RPC_HS2C_UNEQUIP_ITEM(PelveVio.PacketReader pr) {
	PKT_HS2C_UNEQUIP_ITEM pkt = new PKT_HS2C_UNEQUIP_ITEM(ref pr);
	m_receiver.RPC_HS2C_UNEQUIP_ITEM(ref pkt);
}
	private void RPC_HS2C_EQUIP_COSTUME_ITEM(PelveVio.PacketReader pr) {
	PKT_HS2C_EQUIP_COSTUME_ITEM pkt = new PKT_HS2C_EQUIP_COSTUME_ITEM(ref pr);
	m_receiver.RPC_HS2C_EQUIP_COSTUME_ITEM(ref pkt);
}
	private void RPC_HS2C_UNEQUIP_COSTUME_ITEM(PelveVio.PacketReader pr) {
	PKT_HS2C_UNEQUIP_COSTUME_ITEM pkt = new PKT_HS2C_UNEQUIP_COSTUME_ITEM(ref pr);
	m_receiver.RPC_HS2C_UNEQUIP_COSTUME_ITEM(ref pkt);
}
	private void RPC_HS2C_TRAVELBAG_TO_STORAGE_ITEM(PelveVio.PacketReader pr) {
	PKT_HS2C_TRAVELBAG_TO_STORAGE_ITEM pkt = new PKT_HS2C_TRAVELBAG_TO_STORAGE_ITEM(ref pr);
	m_receiver.RPC_HS2C_TRAVELBAG_TO_STORAGE_ITEM(ref pkt);
}
	private void RPC_HS2C_QUESTION_REWARD_ITEM_QUEST(PelveVio.PacketReader pr) {
	PKT_HS2C_QUESTION_REWARD_ITEM_QUEST pkt = new PKT_HS2C_QUESTION_REWARD_ITEM_QUEST(ref pr);
	m_receiver.RPC_HS2C_QUESTION_REWARD_ITEM_QUEST(ref pkt);
}
	private void RPC_HS2C_REWARD_ITEM_QUEST(PelveVio.PacketReader pr) {
	PKT_HS2C_REWARD_ITEM_QUEST pkt = new PKT_HS2C_REWARD_ITEM_QUEST(ref pr);
	m_receiver.RPC_HS2C_REWARD_ITEM_QUEST(ref pkt);
}
	/// <summary>
	/// Both reset handlers call the receiver with no arguments and leave pr unread, so any bytes
	/// after the type are not consumed here.
	/// </summary>
	private void RPC_HS2C_RESET_ITEM_LIST(PelveVio.PacketReader pr) {
	m_receiver.RPC_HS2C_RESET_ITEM_LIST();
}
	private void RPC_HS2C_RESET_DROP_ITEM_LIST(PelveVio.PacketReader pr) {
	m_receiver.RPC_HS2C_RESET_DROP_ITEM_LIST();
}
	/// <summary>
	/// Builds the achievement info packet. The end marker right below reaches the receiver without
	/// one.
	/// </summary>
	private void RPC_HS2C_GET_ACHIEVEMENT_INFOS(PelveVio.PacketReader pr) {
	PKT_HS2C_GET_ACHIEVEMENT_INFOS pkt = new PKT_HS2C_GET_ACHIEVEMENT_INFOS(ref pr);
	m_receiver.RPC_HS2C_GET_ACHIEVEMENT_INFOS(ref pkt);
}
	/// <summary>
	/// Payload-free end marker for achievement infos. It follows the same bare-call shape as the
	/// buff and matching list end handlers.
	/// </summary>
	private void RPC_HS2C_GET_ACHIEVEMENT_INFOS_END(PelveVio.PacketReader pr) {
	m_receiver.RPC_HS2C_GET_ACHIEVEMENT_INFOS_END();
}
	private void RPC_HS2C_UPDATE_ACHIEVEMENT_DATA(PelveVio.PacketReader pr) {
	PKT_HS2C_UPDATE_ACHIEVEMENT_DATA pkt = new PKT_HS2C_UPDATE_ACHIEVEMENT_DATA(ref pr);
	m_receiver.RPC_HS2C_UPDATE_ACHIEVEMENT_DATA(ref pkt);
}
	private void RPC_HS2C_RECEIVE_ACHIEVEMENT_RECOMPENSE(PelveVio.PacketReader pr) {
	PKT_HS2C_RECEIVE_ACHIEVEMENT_RECOMPENSE pkt = new PKT_HS2C_RECEIVE_ACHIEVEMENT_RECOMPENSE(ref pr);
	m_receiver.RPC_HS2C_RECEIVE_ACHIEVEMENT_RECOMPENSE(ref pkt);
}
	private void RPC_HS2C_RANKING_LIST(PelveVio.PacketReader pr) {
	PKT_HS2C_RANKING_LIST pkt = new PKT_HS2C_RANKING_LIST(ref pr);
	m_receiver.RPC_HS2C_RANKING_LIST(ref pkt);
}
	private void RPC_HS2C_GET_RANKING(PelveVio.PacketReader pr) {
	PKT_HS2C_GET_RANKING pkt = new PKT_HS2C_GET_RANKING(ref pr);
	m_receiver.RPC_HS2C_GET_RANKING(ref pkt);
}
	/// <summary>
	/// The event handlers build packets, except GET_EVENT_END below.
	/// </summary>
	private void RPC_HS2C_GET_EVENT_LIST(PelveVio.PacketReader pr) {
	PKT_HS2C_GET_EVENT_LIST pkt = new PKT_HS2C_GET_EVENT_LIST(ref pr);
	m_receiver.RPC_HS2C_GET_EVENT_LIST(ref pkt);
}
	private void RPC_HS2C_GET_EVENT_ITEMS(PelveVio.PacketReader pr) {
	PKT_HS2C_GET_EVENT_ITEMS pkt = new PKT_HS2C_GET_EVENT_ITEMS(ref pr);
	m_receiver.RPC_HS2C_GET_EVENT_ITEMS(ref pkt);
}
	private void RPC_HS2C_GET_EVENT_RECOMPENSE(PelveVio.PacketReader pr) {
	PKT_HS2C_GET_EVENT_RECOMPENSE pkt = new PKT_HS2C_GET_EVENT_RECOMPENSE(ref pr);
	m_receiver.RPC_HS2C_GET_EVENT_RECOMPENSE(ref pkt);
}
	/// <summary>
	/// End of the event data: a parameterless receiver call, with pr ignored.
	/// </summary>
	private void RPC_HS2C_GET_EVENT_END(PelveVio.PacketReader pr) {
	m_receiver.RPC_HS2C_GET_EVENT_END();
}
	private void RPC_HS2C_GET_REWARD_EVENT_ITEM(PelveVio.PacketReader pr) {
	PKT_HS2C_GET_REWARD_EVENT_ITEM pkt = new PKT_HS2C_GET_REWARD_EVENT_ITEM(ref pr);
	m_receiver.RPC_HS2C_GET_REWARD_EVENT_ITEM(ref pkt);
}
	private void RPC_HS2C_USE_CUPON(PelveVio.PacketReader pr) {
	PKT_HS2C_USE_CUPON pkt = new PKT_HS2C_USE_CUPON(ref pr);
	m_receiver.RPC_HS2C_USE_CUPON(ref pkt);
}
	private void RPC_HS2C_REWARD_ATTEND_EVENT(PelveVio.PacketReader pr) {
	PKT_HS2C_REWARD_ATTEND_EVENT pkt = new PKT_HS2C_REWARD_ATTEND_EVENT(ref pr);
	m_receiver.RPC_HS2C_REWARD_ATTEND_EVENT(ref pkt);
}
	private void RPC_HS2C_REWARD_FACEBOOK_EVENT(PelveVio.PacketReader pr) {
	PKT_HS2C_REWARD_FACEBOOK_EVENT pkt = new PKT_HS2C_REWARD_FACEBOOK_EVENT(ref pr);
	m_receiver.RPC_HS2C_REWARD_FACEBOOK_EVENT(ref pkt);
}
	/// <summary>
	/// Package and costume status handlers come in pairs whose names differ only by GET_. Each name
	/// is a separate type with its own PKT_ type and receiver method.
	/// </summary>
	private void RPC_HS2C_PACKAGE_STATUS_INFO(PelveVio.PacketReader pr) {
	PKT_HS2C_PACKAGE_STATUS_INFO pkt = new PKT_HS2C_PACKAGE_STATUS_INFO(ref pr);
	m_receiver.RPC_HS2C_PACKAGE_STATUS_INFO(ref pkt);
}
	private void RPC_HS2C_GET_PACKAGE_STATUS_INFO(PelveVio.PacketReader pr) {
	PKT_HS2C_GET_PACKAGE_STATUS_INFO pkt = new PKT_HS2C_GET_PACKAGE_STATUS_INFO(ref pr);
	m_receiver.RPC_HS2C_GET_PACKAGE_STATUS_INFO(ref pkt);
}
	private void RPC_HS2C_ACTIVE_PACKAGE(PelveVio.PacketReader pr) {
	PKT_HS2C_ACTIVE_PACKAGE pkt = new PKT_HS2C_ACTIVE_PACKAGE(ref pr);
	m_receiver.RPC_HS2C_ACTIVE_PACKAGE(ref pkt);
}
	private void RPC_HS2C_REWARD_PACKAGE(PelveVio.PacketReader pr) {
	PKT_HS2C_REWARD_PACKAGE pkt = new PKT_HS2C_REWARD_PACKAGE(ref pr);
	m_receiver.RPC_HS2C_REWARD_PACKAGE(ref pkt);
}
	private void RPC_HS2C_COSTUME_STATUS_INFO(PelveVio.PacketReader pr) {
	PKT_HS2C_COSTUME_STATUS_INFO pkt = new PKT_HS2C_COSTUME_STATUS_INFO(ref pr);
	m_receiver.RPC_HS2C_COSTUME_STATUS_INFO(ref pkt);
}
	private void RPC_HS2C_GET_COSTUME_STATUS_INFO(PelveVio.PacketReader pr) {
	PKT_HS2C_GET_COSTUME_STATUS_INFO pkt = new PKT_HS2C_GET_COSTUME_STATUS_INFO(ref pr);
	m_receiver.RPC_HS2C_GET_COSTUME_STATUS_INFO(ref pkt);
}
	/// <summary>
	/// Mercenary equip and the quest reward and progress handlers follow the standard two-step
	/// pattern.
	/// </summary>
	private void RPC_HS2C_EQUIP_MERCENARY(PelveVio.PacketReader pr) {
	PKT_HS2C_EQUIP_MERCENARY pkt = new PKT_HS2C_EQUIP_MERCENARY(ref pr);
	m_receiver.RPC_HS2C_EQUIP_MERCENARY(ref pkt);
}
	private void RPC_HS2C_REWARD_QUEST_GET_ITEMS(PelveVio.PacketReader pr) {
	PKT_HS2C_REWARD_QUEST_GET_ITEMS pkt = new PKT_HS2C_REWARD_QUEST_GET_ITEMS(ref pr);
	m_receiver.RPC_HS2C_REWARD_QUEST_GET_ITEMS(ref pkt);
}
	private void RPC_HS2C_REWARD_QUEST(PelveVio.PacketReader pr) {
	PKT_HS2C_REWARD_QUEST pkt = new PKT_HS2C_REWARD_QUEST(ref pr);
	m_receiver.RPC_HS2C_REWARD_QUEST(ref pkt);
}
	private void RPC_HS2C_PROGRESS_QUEST(PelveVio.PacketReader pr) {
	PKT_HS2C_PROGRESS_QUEST pkt = new PKT_HS2C_PROGRESS_QUEST(ref pr);
	m_receiver.RPC_HS2C_PROGRESS_QUEST(ref pkt);
}
	private void RPC_HS2C_GAMBLE_ITEM(PelveVio.PacketReader pr) {
	PKT_HS2C_GAMBLE_ITEM pkt = new PKT_HS2C_GAMBLE_ITEM(ref pr);
	m_receiver.RPC_HS2C_GAMBLE_ITEM(ref pkt);
}
	private void RPC_HS2C_OPEN_GAMBLE_FEVER_BOX(PelveVio.PacketReader pr) {
	PKT_HS2C_OPEN_GAMBLE_FEVER_BOX pkt = new PKT_HS2C_OPEN_GAMBLE_FEVER_BOX(ref pr);
	m_receiver.RPC_HS2C_OPEN_GAMBLE_FEVER_BOX(ref pkt);
}
	/// <summary>
	/// The instance world handlers from here through LEAVE_INSTANCE_WORLD each parse a packet.
	/// Open, opened and closed are three separate types, so each reaches its own receiver method.
	/// </summary>
	private void RPC_HS2C_OPEN_INSTANCE_WORLD(PelveVio.PacketReader pr) {
	PKT_HS2C_OPEN_INSTANCE_WORLD pkt = new PKT_HS2C_OPEN_INSTANCE_WORLD(ref pr);
	m_receiver.RPC_HS2C_OPEN_INSTANCE_WORLD(ref pkt);
}
	private void RPC_HS2C_OPENED_WORLD(PelveVio.PacketReader pr) {
	PKT_HS2C_OPENED_WORLD pkt = new PKT_HS2C_OPENED_WORLD(ref pr);
	m_receiver.RPC_HS2C_OPENED_WORLD(ref pkt);
}
	private void RPC_HS2C_CLOSED_WORLD(PelveVio.PacketReader pr) {
	PKT_HS2C_CLOSED_WORLD pkt = new PKT_HS2C_CLOSED_WORLD(ref pr);
	m_receiver.RPC_HS2C_CLOSED_WORLD(ref pkt);
}
	private void RPC_HS2C_INSTANCE_WORLD_INFOS(PelveVio.PacketReader pr) {
	PKT_HS2C_INSTANCE_WORLD_INFOS pkt = new PKT_HS2C_INSTANCE_WORLD_INFOS(ref pr);
	m_receiver.RPC_HS2C_INSTANCE_WORLD_INFOS(ref pkt);
}
	private void RPC_HS2C_ENTER_INSTANCE_WORLD(PelveVio.PacketReader pr) {
	PKT_HS2C_ENTER_INSTANCE_WORLD pkt = new PKT_HS2C_ENTER_INSTANCE_WORLD(ref pr);
	m_receiver.RPC_HS2C_ENTER_INSTANCE_WORLD(ref pkt);
}
	private void RPC_HS2C_ENTERED_WORLD_INFO(PelveVio.PacketReader pr) {
	PKT_HS2C_ENTERED_WORLD_INFO pkt = new PKT_HS2C_ENTERED_WORLD_INFO(ref pr);
	m_receiver.RPC_HS2C_ENTERED_WORLD_INFO(ref pkt);
}
	private void RPC_HS2C_INSTANCE_WORLD_DROP_ITEM_COUNT(PelveVio.PacketReader pr) {
	PKT_HS2C_INSTANCE_WORLD_DROP_ITEM_COUNT pkt = new PKT_HS2C_INSTANCE_WORLD_DROP_ITEM_COUNT(ref pr);
	m_receiver.RPC_HS2C_INSTANCE_WORLD_DROP_ITEM_COUNT(ref pkt);
}
	private void RPC_HS2C_READY_INSTANCE_WORLD(PelveVio.PacketReader pr) {
	PKT_HS2C_READY_INSTANCE_WORLD pkt = new PKT_HS2C_READY_INSTANCE_WORLD(ref pr);
	m_receiver.RPC_HS2C_READY_INSTANCE_WORLD(ref pkt);
}
	private void RPC_HS2C_INSTANCE_WORLD_BATTLE_INFO(PelveVio.PacketReader pr) {
	PKT_HS2C_INSTANCE_WORLD_BATTLE_INFO pkt = new PKT_HS2C_INSTANCE_WORLD_BATTLE_INFO(ref pr);
	m_receiver.RPC_HS2C_INSTANCE_WORLD_BATTLE_INFO(ref pkt);
}
	private void RPC_HS2C_LEAVE_INSTANCE_WORLD(PelveVio.PacketReader pr) {
	PKT_HS2C_LEAVE_INSTANCE_WORLD pkt = new PKT_HS2C_LEAVE_INSTANCE_WORLD(ref pr);
	m_receiver.RPC_HS2C_LEAVE_INSTANCE_WORLD(ref pkt);
}
	/// <summary>
	/// The PvP handlers build packets, except the matching list end marker a few methods below.
	/// </summary>
	private void RPC_HS2C_PVP_PREV_SEASON_REWARD_INFO(PelveVio.PacketReader pr) {
	PKT_HS2C_PVP_PREV_SEASON_REWARD_INFO pkt = new PKT_HS2C_PVP_PREV_SEASON_REWARD_INFO(ref pr);
	m_receiver.RPC_HS2C_PVP_PREV_SEASON_REWARD_INFO(ref pkt);
}
	private void RPC_HS2C_ENTER_PVP_WAITING_ROOM(PelveVio.PacketReader pr) {
	PKT_HS2C_ENTER_PVP_WAITING_ROOM pkt = new PKT_HS2C_ENTER_PVP_WAITING_ROOM(ref pr);
	m_receiver.RPC_HS2C_ENTER_PVP_WAITING_ROOM(ref pkt);
}
	private void RPC_HS2C_GET_MATCHING_LIST(PelveVio.PacketReader pr) {
	PKT_HS2C_GET_MATCHING_LIST pkt = new PKT_HS2C_GET_MATCHING_LIST(ref pr);
	m_receiver.RPC_HS2C_GET_MATCHING_LIST(ref pkt);
}
	/// <summary>
	/// No packet for the matching list end. pr is ignored, and the receiver is called with no
	/// arguments.
	/// </summary>
	private void RPC_HS2C_GET_MATCHING_LIST_END(PelveVio.PacketReader pr) {
	m_receiver.RPC_HS2C_GET_MATCHING_LIST_END();
}
	private void RPC_HS2C_OTHER_PLAYER_HERO_INFO(PelveVio.PacketReader pr) {
	PKT_HS2C_OTHER_PLAYER_HERO_INFO pkt = new PKT_HS2C_OTHER_PLAYER_HERO_INFO(ref pr);
	m_receiver.RPC_HS2C_OTHER_PLAYER_HERO_INFO(ref pkt);
}
	private void RPC_HS2C_OTHER_PLAYER_EQUIP_INFOS(PelveVio.PacketReader pr) {
	PKT_HS2C_OTHER_PLAYER_EQUIP_INFOS pkt = new PKT_HS2C_OTHER_PLAYER_EQUIP_INFOS(ref pr);
	m_receiver.RPC_HS2C_OTHER_PLAYER_EQUIP_INFOS(ref pkt);
}
	private void RPC_HS2C_OTHER_PLAYER_EQUIP_COSTUME(PelveVio.PacketReader pr) {
	PKT_HS2C_OTHER_PLAYER_EQUIP_COSTUME pkt = new PKT_HS2C_OTHER_PLAYER_EQUIP_COSTUME(ref pr);
	m_receiver.RPC_HS2C_OTHER_PLAYER_EQUIP_COSTUME(ref pkt);
}
	private void RPC_HS2C_PVP_BEGIN_BATTLE(PelveVio.PacketReader pr) {
	PKT_HS2C_PVP_BEGIN_BATTLE pkt = new PKT_HS2C_PVP_BEGIN_BATTLE(ref pr);
	m_receiver.RPC_HS2C_PVP_BEGIN_BATTLE(ref pkt);
}
	private void RPC_HS2C_PVP_END_BATTLE_INFO(PelveVio.PacketReader pr) {
	PKT_HS2C_PVP_END_BATTLE_INFO pkt = new PKT_HS2C_PVP_END_BATTLE_INFO(ref pr);
	m_receiver.RPC_HS2C_PVP_END_BATTLE_INFO(ref pkt);
}
	private void RPC_HS2C_PVP_END_BATTLE(PelveVio.PacketReader pr) {
	PKT_HS2C_PVP_END_BATTLE pkt = new PKT_HS2C_PVP_END_BATTLE(ref pr);
	m_receiver.RPC_HS2C_PVP_END_BATTLE(ref pkt);
}
	private void RPC_HS2C_REWARD_PREV_SEASON_PVP(PelveVio.PacketReader pr) {
	PKT_HS2C_REWARD_PREV_SEASON_PVP pkt = new PKT_HS2C_REWARD_PREV_SEASON_PVP(ref pr);
	m_receiver.RPC_HS2C_REWARD_PREV_SEASON_PVP(ref pkt);
}
	private void RPC_HS2C_PVP_SELECT_PRESET_INDEX(PelveVio.PacketReader pr) {
	PKT_HS2C_PVP_SELECT_PRESET_INDEX pkt = new PKT_HS2C_PVP_SELECT_PRESET_INDEX(ref pr);
	m_receiver.RPC_HS2C_PVP_SELECT_PRESET_INDEX(ref pkt);
}
	/// <summary>
	/// The tower handlers all parse their own packets before forwarding.
	/// </summary>
	private void RPC_HS2C_ENTER_TOWER(PelveVio.PacketReader pr) {
	PKT_HS2C_ENTER_TOWER pkt = new PKT_HS2C_ENTER_TOWER(ref pr);
	m_receiver.RPC_HS2C_ENTER_TOWER(ref pkt);
}
	private void RPC_HS2C_TOWER_BATTLE_INFO(PelveVio.PacketReader pr) {
	PKT_HS2C_TOWER_BATTLE_INFO pkt = new PKT_HS2C_TOWER_BATTLE_INFO(ref pr);
	m_receiver.RPC_HS2C_TOWER_BATTLE_INFO(ref pkt);
}
	private void RPC_HS2C_LEAVE_TOWER(PelveVio.PacketReader pr) {
	PKT_HS2C_LEAVE_TOWER pkt = new PKT_HS2C_LEAVE_TOWER(ref pr);
	m_receiver.RPC_HS2C_LEAVE_TOWER(ref pkt);
}
	private void RPC_HS2C_REWARD_PREV_SEASON_TOWER(PelveVio.PacketReader pr) {
	PKT_HS2C_REWARD_PREV_SEASON_TOWER pkt = new PKT_HS2C_REWARD_PREV_SEASON_TOWER(ref pr);
	m_receiver.RPC_HS2C_REWARD_PREV_SEASON_TOWER(ref pkt);
}
	/// <summary>
	/// The rune handlers each construct their packet. Combination of runes and of rune items use
	/// different PKT_ types.
	/// </summary>
	private void RPC_HS2C_COMBINATION_RUNE(PelveVio.PacketReader pr) {
	PKT_HS2C_COMBINATION_RUNE pkt = new PKT_HS2C_COMBINATION_RUNE(ref pr);
	m_receiver.RPC_HS2C_COMBINATION_RUNE(ref pkt);
}
	private void RPC_HS2C_NOTICE_FIRST_FINDED_RUNE(PelveVio.PacketReader pr) {
	PKT_HS2C_NOTICE_FIRST_FINDED_RUNE pkt = new PKT_HS2C_NOTICE_FIRST_FINDED_RUNE(ref pr);
	m_receiver.RPC_HS2C_NOTICE_FIRST_FINDED_RUNE(ref pkt);
}
	private void RPC_HS2C_COMBINATION_RUNE_ITEM(PelveVio.PacketReader pr) {
	PKT_HS2C_COMBINATION_RUNE_ITEM pkt = new PKT_HS2C_COMBINATION_RUNE_ITEM(ref pr);
	m_receiver.RPC_HS2C_COMBINATION_RUNE_ITEM(ref pkt);
}
	private void RPC_HS2C_EQUIP_RUNE_ITEM(PelveVio.PacketReader pr) {
	PKT_HS2C_EQUIP_RUNE_ITEM pkt = new PKT_HS2C_EQUIP_RUNE_ITEM(ref pr);
	m_receiver.RPC_HS2C_EQUIP_RUNE_ITEM(ref pkt);
}
	private void RPC_HS2C_UNEQUIP_RUNE_ITEM(PelveVio.PacketReader pr) {
	PKT_HS2C_UNEQUIP_RUNE_ITEM pkt = new PKT_HS2C_UNEQUIP_RUNE_ITEM(ref pr);
	m_receiver.RPC_HS2C_UNEQUIP_RUNE_ITEM(ref pkt);
}
	/// <summary>
	/// A standalone handler using the usual pattern, with no relation in code to the dungeon
	/// handlers further down.
	/// </summary>
	private void RPC_HS2C_QUICK_REWARD_LEVEL_DUNGEON(PelveVio.PacketReader pr) {
	PKT_HS2C_QUICK_REWARD_LEVEL_DUNGEON pkt = new PKT_HS2C_QUICK_REWARD_LEVEL_DUNGEON(ref pr);
	m_receiver.RPC_HS2C_QUICK_REWARD_LEVEL_DUNGEON(ref pkt);
}
	private void RPC_HS2C_APLLY_ITEM_BOOK(PelveVio.PacketReader pr) {
	PKT_HS2C_APLLY_ITEM_BOOK pkt = new PKT_HS2C_APLLY_ITEM_BOOK(ref pr);
	m_receiver.RPC_HS2C_APLLY_ITEM_BOOK(ref pkt);
}
	/// <summary>
	/// The guild handlers that follow all parse packets, except GUILD_RECOMMAND_LIST_END.
	/// </summary>
	private void RPC_HS2C_GUILD_MY_BASE_GUILD_INFO(PelveVio.PacketReader pr) {
	PKT_HS2C_GUILD_MY_BASE_GUILD_INFO pkt = new PKT_HS2C_GUILD_MY_BASE_GUILD_INFO(ref pr);
	m_receiver.RPC_HS2C_GUILD_MY_BASE_GUILD_INFO(ref pkt);
}
	private void RPC_HS2C_GUILD_MY_GUILD_INFO(PelveVio.PacketReader pr) {
	PKT_HS2C_GUILD_MY_GUILD_INFO pkt = new PKT_HS2C_GUILD_MY_GUILD_INFO(ref pr);
	m_receiver.RPC_HS2C_GUILD_MY_GUILD_INFO(ref pkt);
}
	private void RPC_HS2C_GUILD_MY_GUILD_USER_INFO(PelveVio.PacketReader pr) {
	PKT_HS2C_GUILD_MY_GUILD_USER_INFO pkt = new PKT_HS2C_GUILD_MY_GUILD_USER_INFO(ref pr);
	m_receiver.RPC_HS2C_GUILD_MY_GUILD_USER_INFO(ref pkt);
}
	private void RPC_HS2C_GUILD_MY_GUILD_DUNGEON_INFO(PelveVio.PacketReader pr) {
	PKT_HS2C_GUILD_MY_GUILD_DUNGEON_INFO pkt = new PKT_HS2C_GUILD_MY_GUILD_DUNGEON_INFO(ref pr);
	m_receiver.RPC_HS2C_GUILD_MY_GUILD_DUNGEON_INFO(ref pkt);
}
	private void RPC_HS2C_GUILD_HOLY_ITEM_INFO(PelveVio.PacketReader pr) {
	PKT_HS2C_GUILD_HOLY_ITEM_INFO pkt = new PKT_HS2C_GUILD_HOLY_ITEM_INFO(ref pr);
	m_receiver.RPC_HS2C_GUILD_HOLY_ITEM_INFO(ref pkt);
}
	private void RPC_HS2C_GUILD_GET_GUILD_INFO(PelveVio.PacketReader pr) {
	PKT_HS2C_GUILD_GET_GUILD_INFO pkt = new PKT_HS2C_GUILD_GET_GUILD_INFO(ref pr);
	m_receiver.RPC_HS2C_GUILD_GET_GUILD_INFO(ref pkt);
}
	private void RPC_HS2C_GUILD_CREATE_GUILD(PelveVio.PacketReader pr) {
	PKT_HS2C_GUILD_CREATE_GUILD pkt = new PKT_HS2C_GUILD_CREATE_GUILD(ref pr);
	m_receiver.RPC_HS2C_GUILD_CREATE_GUILD(ref pkt);
}
	private void RPC_HS2C_GUILD_JOIN_WAITING(PelveVio.PacketReader pr) {
	PKT_HS2C_GUILD_JOIN_WAITING pkt = new PKT_HS2C_GUILD_JOIN_WAITING(ref pr);
	m_receiver.RPC_HS2C_GUILD_JOIN_WAITING(ref pkt);
}
	private void RPC_HS2C_GUILD_JOIN_APPROVAL(PelveVio.PacketReader pr) {
	PKT_HS2C_GUILD_JOIN_APPROVAL pkt = new PKT_HS2C_GUILD_JOIN_APPROVAL(ref pr);
	m_receiver.RPC_HS2C_GUILD_JOIN_APPROVAL(ref pkt);
}
	private void RPC_HS2C_GUILD_OUT_USER_SELF(PelveVio.PacketReader pr) {
	PKT_HS2C_GUILD_OUT_USER_SELF pkt = new PKT_HS2C_GUILD_OUT_USER_SELF(ref pr);
	m_receiver.RPC_HS2C_GUILD_OUT_USER_SELF(ref pkt);
}
	private void RPC_HS2C_GUILD_OUT_USER_KICK(PelveVio.PacketReader pr) {
	PKT_HS2C_GUILD_OUT_USER_KICK pkt = new PKT_HS2C_GUILD_OUT_USER_KICK(ref pr);
	m_receiver.RPC_HS2C_GUILD_OUT_USER_KICK(ref pkt);
}
	private void RPC_HS2C_GUILD_DELETE_GUILD(PelveVio.PacketReader pr) {
	PKT_HS2C_GUILD_DELETE_GUILD pkt = new PKT_HS2C_GUILD_DELETE_GUILD(ref pr);
	m_receiver.RPC_HS2C_GUILD_DELETE_GUILD(ref pkt);
}
	private void RPC_HS2C_GUILD_LIST(PelveVio.PacketReader pr) {
	PKT_HS2C_GUILD_LIST pkt = new PKT_HS2C_GUILD_LIST(ref pr);
	m_receiver.RPC_HS2C_GUILD_LIST(ref pkt);
}
	/// <summary>
	/// The only payload-free guild handler. pr is not read, and the receiver's end method takes no
	/// parameters.
	/// </summary>
	private void RPC_HS2C_GUILD_RECOMMAND_LIST_END(PelveVio.PacketReader pr) {
	m_receiver.RPC_HS2C_GUILD_RECOMMAND_LIST_END();
}
	private void RPC_HS2C_GUILD_FIND_GUILD_BY_GUILDNAME(PelveVio.PacketReader pr) {
	PKT_HS2C_GUILD_FIND_GUILD_BY_GUILDNAME pkt = new PKT_HS2C_GUILD_FIND_GUILD_BY_GUILDNAME(ref pr);
	m_receiver.RPC_HS2C_GUILD_FIND_GUILD_BY_GUILDNAME(ref pkt);
}
	private void RPC_HS2C_GUILD_FIND_GUILD_BY_OWNERNAME(PelveVio.PacketReader pr) {
	PKT_HS2C_GUILD_FIND_GUILD_BY_OWNERNAME pkt = new PKT_HS2C_GUILD_FIND_GUILD_BY_OWNERNAME(ref pr);
	m_receiver.RPC_HS2C_GUILD_FIND_GUILD_BY_OWNERNAME(ref pkt);
}
	private void RPC_HS2C_GUILD_UPDATE_DESCRIPTION(PelveVio.PacketReader pr) {
	PKT_HS2C_GUILD_UPDATE_DESCRIPTION pkt = new PKT_HS2C_GUILD_UPDATE_DESCRIPTION(ref pr);
	m_receiver.RPC_HS2C_GUILD_UPDATE_DESCRIPTION(ref pkt);
}
	private void RPC_HS2C_GUILD_UPDATE_NOTICE(PelveVio.PacketReader pr) {
	PKT_HS2C_GUILD_UPDATE_NOTICE pkt = new PKT_HS2C_GUILD_UPDATE_NOTICE(ref pr);
	m_receiver.RPC_HS2C_GUILD_UPDATE_NOTICE(ref pkt);
}
	private void RPC_HS2C_GUILD_DONATION_POINT(PelveVio.PacketReader pr) {
	PKT_HS2C_GUILD_DONATION_POINT pkt = new PKT_HS2C_GUILD_DONATION_POINT(ref pr);
	m_receiver.RPC_HS2C_GUILD_DONATION_POINT(ref pkt);
}
	private void RPC_HS2C_ENTER_GUILD_DUNGEON(PelveVio.PacketReader pr) {
	PKT_HS2C_ENTER_GUILD_DUNGEON pkt = new PKT_HS2C_ENTER_GUILD_DUNGEON(ref pr);
	m_receiver.RPC_HS2C_ENTER_GUILD_DUNGEON(ref pkt);
}
	private void RPC_HS2C_LEAVE_GUILD_DUNGEON(PelveVio.PacketReader pr) {
	PKT_HS2C_LEAVE_GUILD_DUNGEON pkt = new PKT_HS2C_LEAVE_GUILD_DUNGEON(ref pr);
	m_receiver.RPC_HS2C_LEAVE_GUILD_DUNGEON(ref pkt);
}
	private void RPC_HS2C_GUILD_REFRESH_USER(PelveVio.PacketReader pr) {
	PKT_HS2C_GUILD_REFRESH_USER pkt = new PKT_HS2C_GUILD_REFRESH_USER(ref pr);
	m_receiver.RPC_HS2C_GUILD_REFRESH_USER(ref pkt);
}
	private void RPC_HS2C_OPEN_GUILD_DUNGEON(PelveVio.PacketReader pr) {
	PKT_HS2C_OPEN_GUILD_DUNGEON pkt = new PKT_HS2C_OPEN_GUILD_DUNGEON(ref pr);
	m_receiver.RPC_HS2C_OPEN_GUILD_DUNGEON(ref pkt);
}
	private void RPC_HS2C_CLOSE_GUILD_DUNGEON(PelveVio.PacketReader pr) {
	PKT_HS2C_CLOSE_GUILD_DUNGEON pkt = new PKT_HS2C_CLOSE_GUILD_DUNGEON(ref pr);
	m_receiver.RPC_HS2C_CLOSE_GUILD_DUNGEON(ref pkt);
}
	private void RPC_HS2C_GUILD_HOLY_ITEM(PelveVio.PacketReader pr) {
	PKT_HS2C_GUILD_HOLY_ITEM pkt = new PKT_HS2C_GUILD_HOLY_ITEM(ref pr);
	m_receiver.RPC_HS2C_GUILD_HOLY_ITEM(ref pkt);
}
	/// <summary>
	/// The last handler in the class, with the same two steps as the others. Adding a new packet
	/// type means adding a handler like this one and a matching case in Invoke, with a PacketType
	/// value between 1 and 11041.
	/// </summary>
	private void RPC_HS2C_GUILD_NOTICE_DUNGEON_POINT(PelveVio.PacketReader pr) {
	PKT_HS2C_GUILD_NOTICE_DUNGEON_POINT pkt = new PKT_HS2C_GUILD_NOTICE_DUNGEON_POINT(ref pr);
	m_receiver.RPC_HS2C_GUILD_NOTICE_DUNGEON_POINT(ref pkt);
}
}

}
