/*
 * Numbers every message kind used by the packet layer and groups related C2HS and HS2C members
 * into blocks. Each block starts at an explicit value, and the anchors are spaced 500 apart from 0
 * to 11000, with no block at 6000. Inside a block, a member without an initializer takes the
 * previous member's value plus one. A request is therefore usually followed by its reply one
 * higher, though some members have no partner and some blocks insert extra HS2C members between a
 * pair. Inserting or reordering a member renumbers everything after it in its block, so all code
 * that writes or matches these numbers must share this exact declaration.
 */
namespace HS_C_Packet
{
    /// <summary>
    /// Backed by int because no base type is given. C# does not reject two members with the same
    /// value, so a block that grew past its next anchor would silently share numbers with the
    /// following block.
    /// </summary>
    public enum HS_C_Protocol
    {
        /// <summary>
        /// The explicit 0 starts the first block. C2HS_KEEP_ALIVE's = 1 is what it would get
        /// anyway, so this block runs from 0 through HS2C_SESSION_KICKED at 8.
        /// </summary>
        HS_C_START = 0,
        C2HS_KEEP_ALIVE = 1,
        HS2C_KEEP_ALIVE,
        C2HS_USER_KEEP_ALIVE,
        HS2C_USER_KEEP_ALIVE,
        C2HS_CHECK_VERSION,
        HS2C_CHECK_VERSION,
        HS2C_CIPHER_KEY,
        HS2C_SESSION_KICKED,

        // 로그인 관련
        C2HS_USER_LOGIN = 500,
        /// <summary>
        /// Takes 501, one past the explicit 500 above. The block then counts up to
        /// HS2C_UPDATE_LANGUAGE_CODE at 514.
        /// </summary>
        HS2C_USER_LOGIN,
        C2HS_USER_RE_LOGIN,
        HS2C_USER_RE_LOGIN,
        C2HS_INIT_NEW_VI,
        HS2C_INIT_NEW_VI,
        C2HS_REWARD_NEWVI_USER,
        HS2C_REWARD_NEWVI_USER,
        HS2C_REWARD_RECOMMANDER,
        C2HS_INSERT_KIND_PLAYER,
        HS2C_INSERT_KIND_PLAYER,
        C2HS_UPDATE_NICK_NAME,
        HS2C_UPDATE_NICK_NAME,
        C2HS_UPDATE_LANGUAGE_CODE,
        HS2C_UPDATE_LANGUAGE_CODE,

        //유저 정보 관련
        C2HS_GET_MY_INFO = 1000,
        /// <summary>
        /// The HS2C members before the closing HS2C_GET_MY_INFO (1013) take 1001 through 1012 in
        /// declaration order, so moving any of them shifts the rest.
        /// </summary>
        HS2C_GET_MY_ACCOUNT_INFO,
        HS2C_GET_MY_HERO_INFO,
        HS2C_GET_MERCENARY_LIST,
        HS2C_GET_MY_ACHIEVEMENT_INFO,
        HS2C_GET_MY_ITEMS,
        HS2C_GET_ITEM_RUNES,
        HS2C_GET_GLOBAL_BUFF_LIST,
        /// <summary>
        /// Each _END member takes the value after its list member; for example,
        /// HS2C_GET_GLOBAL_BUFF_LIST is 1007 and this one is 1008.
        /// </summary>
        HS2C_GET_GLOBAL_BUFF_LIST_END,
        HS2C_GET_USER_BUFF_LIST,
        HS2C_GET_USER_BUFF_LIST_END,
        HS2C_GET_HOLY_ITEM_LIST,
        HS2C_GET_RUNE_FINDER_LIST,
        HS2C_GET_MY_INFO,
        C2HS_GET_MY_CHALLENGE_TOWER_INFO,
        HS2C_GET_MY_CHALLENGE_TOWER_INFO,
        C2HS_GET_MY_ITEM_INFO,
        HS2C_GET_MY_ITEM_INFO,

        // 메인 화면
        C2HS_NOTICE_MSG,
        HS2C_NOTICE_MSG,

        // 새로운 기능
        C2HS_NEW_FEATURE_MSG,
        HS2C_NEW_FEATURE_MSG,
        HS2C_NEW_FEATURE_MSG_END,

        // 프리셋
        C2HS_SELECT_PRESET_INDEX,
        HS2C_SELECT_PRESET_INDEX,

        C2HS_COMPLETE_TUTORIAL,
        HS2C_COMPLETE_TUTORIAL,
        //편지 리스트
        C2HS_GET_MY_MAIL_LIST = 1500,
        HS2C_GET_MY_MAIL_LIST,
        HS2C_GET_MY_MAIL_ITEM_LIST,
        HS2C_GET_MY_MAIL_MERCENARY_LIST,
        /// <summary>
        /// Is 1504, after the three HS2C mail list members at 1501 to 1503.
        /// </summary>
        HS2C_GET_MY_MAIL_LIST_END,

        // 편지 읽기
        C2HS_READ_MAILS,
        HS2C_READ_MAILS,

        // 편지 모두 읽기
        C2HS_READ_ALL_MAIL,
        HS2C_READ_ALL_MAIL,

        // 게시판
        HS2C_ENTER_COMMUNITY = 2000,
        C2HS_SELECT_COMMUNITY,
        HS2C_SELECT_COMMUNITY,
        C2HS_GET_RECOMMEND_COMMUNITY,
        HS2C_GET_RECOMMEND_COMMUNITY,
        C2HS_CHAT_MSG,
        HS2C_CHAT_MSG,
        C2HS_CHAT_MSG_ITEM,
        HS2C_CHAT_MSG_ITEM,

        // 상점
        C2HS_ENTER_SHOP = 2500,
        /// <summary>
        /// HS2C_SELLING_ITEM_LIST (2501) sits between the shop request (2500) and HS2C_ENTER_SHOP
        /// (2502), so this pair is two apart rather than one.
        /// </summary>
        HS2C_SELLING_ITEM_LIST,
        HS2C_ENTER_SHOP,
        C2HS_ENTER_PACKAGE_SHOP,
        HS2C_SELLING_PACKAGE_LIST,
        HS2C_SELLING_MERCENARY_LIST,
        HS2C_ENTER_PACKAGE_SHOP,
        // 마일리지 상점
        C2HS_ENTER_MILEAGE_SHOP,
        HS2C_SELLING_MILEAGE_LIST,
        HS2C_ENTER_MILEAGE_SHOP,
        //광고
        C2HS_BEGIN_AD,
        HS2C_BEGIN_AD,
        C2HS_END_AD,
        HS2C_END_AD,
        // 상점 구매
        C2HS_BUY_SHOP_ITEM,
        HS2C_BUY_SHOP_ITEM,
        /// <summary>
        /// Has no HS2C partner and takes 2516, so C2HS_BUY_SHOP_PACKAGE_ITEM follows directly at
        /// 2517.
        /// </summary>
        C2HS_BUY_SHOP_ITEM_BY_MILEAGE,
        C2HS_BUY_SHOP_PACKAGE_ITEM,
        HS2C_BUY_SHOP_PACKAGE_ITEM,

        C2HS_BUY_SHOP_SLOT,
        HS2C_BUY_SHOP_SLOT,

        /// <summary>
        /// Is 2521; the bill and iOS members after it keep counting up to HS2C_CHECK_BILL_IOS at
        /// 2528.
        /// </summary>
        HS2C_CREATE_BILL,
        C2HS_CHECK_BILL,
        C2HS_CHECK_BILL_DEV,
        HS2C_CHECK_BILL,

        C2HS_CHECK_BILL_IOS_START,
        C2HS_CHECK_BILL_IOS,
        C2HS_CHECK_BILL_IOS_END,
        HS2C_CHECK_BILL_IOS,

        // 게임
        C2HS_ENTER_WORLD = 3000,
        HS2C_ENTER_WORLD,
        HS2C_DROP_ITEM_COUNT,
        C2HS_END_FLOOR,
        HS2C_END_FLOOR,
        HS2C_UPDATE_HERO_INFO,
        HS2C_UPDATE_TOP_FLOOR,
        C2HS_RETURN_LOBBY,
        HS2C_RETURN_LOBBY,
        HS2C_CURRENT_MONEY,
        C2HS_LEVEL_UP,
        HS2C_LEVEL_UP,
        C2HS_RESURRECTION,
        HS2C_RESURRECTION,
        C2HS_ENCHANT_SLOT,
        HS2C_ENCHANT_SLOT,
        C2HS_REFINE_ITEM,
        HS2C_REFINE_ITEM,
        /// <summary>
        /// Takes 3018 with no HS2C partner, which puts the cube pair at 3019 and 3020.
        /// </summary>
        C2HS_REFINE_ITEM_USE_STONE,

        C2HS_ITEM_CUBE,
        HS2C_ITEM_CUBE,

        C2HS_CHANGE_STATE_ITEM_LOCK,
        HS2C_CHANGE_STATE_ITEM_LOCK,

        C2HS_ENCHANT_MERCENARY,
        HS2C_ENCHANT_MERCENARY,

        C2HS_CREATE_MERCENARY,
        HS2C_CREATE_MERCENARY,

        /// <summary>
        /// Is 3027 and also has no partner, leaving the climbing reward pair at 3028 and 3029.
        /// </summary>
        C2HS_CHANGED_MOIBIOS_FLAG,

        // 등반 보상
        C2HS_REWARD_CLIMBING,
        HS2C_REWARD_CLIMBING,

        // 스크롤 감정
        C2HS_IDENTIFY_ITEM = 3500,
        HS2C_IDENTIFY_ITEM,

        // 상자 열기
        C2HS_OPEN_RANDOM_BOX,
        /// <summary>
        /// Gets 3503, between C2HS_OPEN_RANDOM_BOX at 3502 and HS2C_OPEN_RANDOM_BOX at 3504.
        /// </summary>
        HS2C_OPEN_RANDOM_BOX_ITEM_LIST,
        HS2C_OPEN_RANDOM_BOX,

        // 아이템 사용
        C2HS_USE_ITEM,
        HS2C_USE_ITEM,
        C2HS_USE_SPECIAL_ITEM,
        HS2C_USE_SPECIAL_ITEM,

        // 아이템 판매
        C2HS_SELL_ITEM,
        HS2C_SELL_ITEM,

        // 아이템 분해
        C2HS_DECOMPOSITION_ITEM,
        HS2C_DECOMPOSITION_ITEM,

        // 아이템 착용
        C2HS_EQUIP_ITEM,
        HS2C_EQUIP_ITEM,
        C2HS_UNEQUIP_ITEM,
        HS2C_UNEQUIP_ITEM,

        // 용병 의상 착용
        C2HS_EQUIP_COSTUME_ITEM,
        HS2C_EQUIP_COSTUME_ITEM,
        C2HS_UNEQUIP_COSTUME_ITEM,
        HS2C_UNEQUIP_COSTUME_ITEM,

        // 저장소로 이동
        C2HS_TRAVELBAG_TO_STORAGE_ITEM,
        HS2C_TRAVELBAG_TO_STORAGE_ITEM,

        //아이템 성물 퀘스트
        C2HS_QUESTION_REWARD_ITEM_QUEST,
        HS2C_QUESTION_REWARD_ITEM_QUEST,
        C2HS_REWARD_ITEM_QUEST,
        HS2C_REWARD_ITEM_QUEST,
        HS2C_RESET_ITEM_LIST,
        HS2C_RESET_DROP_ITEM_LIST,

        // 업적
        HS2C_GET_ACHIEVEMENT_INFOS = 4000,
        /// <summary>
        /// Gets 4001, directly after the explicit 4000 of its list member.
        /// </summary>
        HS2C_GET_ACHIEVEMENT_INFOS_END,
        HS2C_UPDATE_ACHIEVEMENT_DATA,
        C2HS_RECEIVE_ACHIEVEMENT_RECOMPENSE,
        HS2C_RECEIVE_ACHIEVEMENT_RECOMPENSE,

        // 스테이지 랭킹
        C2HS_GET_RANKING=4500,
        /// <summary>
        /// Gets 4501; this block holds one request and two HS2C members and ends at 4502.
        /// </summary>
        HS2C_RANKING_LIST,
        HS2C_GET_RANKING,

        // 이벤트 아이템
        C2HS_GET_EVENT_LIST = 5000,
        HS2C_GET_EVENT_LIST,
        HS2C_GET_EVENT_ITEMS,
        HS2C_GET_EVENT_RECOMPENSE,
        HS2C_GET_EVENT_END,
        C2HS_GET_REWARD_EVENT_ITEM,
        HS2C_GET_REWARD_EVENT_ITEM,

        /// <summary>
        /// The coupon pair continues the 5000 block at 5007 and 5008. The attendance and Facebook
        /// pairs follow, up to 5012.
        /// </summary>
        C2HS_USE_CUPON,
        HS2C_USE_CUPON,
        C2HS_REWARD_ATTEND_EVENT,
        HS2C_REWARD_ATTEND_EVENT,
        C2HS_REWARD_FACEBOOK_EVENT,
        HS2C_REWARD_FACEBOOK_EVENT,

        // 패키지 아이템
        C2HS_GET_PACKAGE_STATUS_INFO = 5500,
        HS2C_PACKAGE_STATUS_INFO,
        HS2C_GET_PACKAGE_STATUS_INFO,
        HS2C_ACTIVE_PACKAGE,
        C2HS_REWARD_PACKAGE,
        HS2C_REWARD_PACKAGE,
        C2HS_GET_COSTUME_STATUS_INFO,
        HS2C_COSTUME_STATUS_INFO,
        HS2C_GET_COSTUME_STATUS_INFO,

        /// <summary>
        /// Jumps from the 5500 package block, which ends at 5508, straight to 6500.
        /// </summary>
        C2HS_EQUIP_MERCENARY = 6500,
        /// <summary>
        /// The explicit 6501 equals the implicit value. A member inserted above it would also be
        /// 6501, since duplicates compile.
        /// </summary>
        HS2C_EQUIP_MERCENARY = 6501,

        // 출석부 퀘스트
        C2HS_REWARD_QUEST = 7000,
        HS2C_REWARD_QUEST_GET_ITEMS,
        HS2C_REWARD_QUEST,
        HS2C_PROGRESS_QUEST,

        /// <summary>
        /// Opens the 7500 block. C2HS_GAMBLE_ITEM_TICKET (7502) has no partner and comes before the
        /// fever box pair at 7503 and 7504.
        /// </summary>
        C2HS_GAMBLE_ITEM = 7500,
        HS2C_GAMBLE_ITEM,
        C2HS_GAMBLE_ITEM_TICKET,
        C2HS_OPEN_GAMBLE_FEVER_BOX,
        HS2C_OPEN_GAMBLE_FEVER_BOX,

        // 인스턴스 던전
        C2HS_OPEN_INSTANCE_WORLD = 8000,
        HS2C_OPEN_INSTANCE_WORLD,
        HS2C_OPENED_WORLD,
        HS2C_CLOSED_WORLD,
        HS2C_INSTANCE_WORLD_INFOS,
        C2HS_ENTER_INSTANCE_WORLD,
        HS2C_ENTER_INSTANCE_WORLD,
        HS2C_ENTERED_WORLD_INFO,
        HS2C_INSTANCE_WORLD_DROP_ITEM_COUNT,
        C2HS_READY_INSTANCE_WORLD,
        HS2C_READY_INSTANCE_WORLD,
        C2HS_INSTANCE_WORLD_BATTLE_INFO,
        HS2C_INSTANCE_WORLD_BATTLE_INFO,
        C2HS_LEAVE_INSTANCE_WORLD,
        /// <summary>
        /// Closes the 8000 block at 8014, well short of the 8500 anchor.
        /// </summary>
        HS2C_LEAVE_INSTANCE_WORLD,

        // PVP
        C2HS_ENTER_PVP_WAITING_ROOM = 8500,
        HS2C_PVP_PREV_SEASON_REWARD_INFO,
        HS2C_ENTER_PVP_WAITING_ROOM,
        C2HS_GET_MATCHING_LIST,
        HS2C_GET_MATCHING_LIST,
        HS2C_GET_MATCHING_LIST_END,

        C2HS_PVP_BEGIN_BATTLE,
        /// <summary>
        /// These three members take 8507 to 8509, between C2HS_PVP_BEGIN_BATTLE (8506) and
        /// HS2C_PVP_BEGIN_BATTLE (8510). Adding another member here moves the reply's number.
        /// </summary>
        HS2C_OTHER_PLAYER_HERO_INFO,
        HS2C_OTHER_PLAYER_EQUIP_INFOS,
        HS2C_OTHER_PLAYER_EQUIP_COSTUME,
        HS2C_PVP_BEGIN_BATTLE,

        C2HS_PVP_END_BATTLE,
        HS2C_PVP_END_BATTLE_INFO,
        HS2C_PVP_END_BATTLE,

        C2HS_REWARD_PREV_SEASON_PVP,
        HS2C_REWARD_PREV_SEASON_PVP,

        C2HS_PVP_SELECT_PRESET_INDEX,
        HS2C_PVP_SELECT_PRESET_INDEX,

        // 타워
        C2HS_ENTER_TOWER = 9000,
        HS2C_ENTER_TOWER,
        C2HS_TOWER_BATTLE_INFO,
        HS2C_TOWER_BATTLE_INFO,
        C2HS_LEAVE_TOWER,
        HS2C_LEAVE_TOWER,
        C2HS_REWARD_PREV_SEASON_TOWER,
        HS2C_REWARD_PREV_SEASON_TOWER,

        // 룬
        C2HS_COMBINATION_RUNE = 9500,
        HS2C_COMBINATION_RUNE,
        /// <summary>
        /// Gets 9502 and has no C2HS partner; the rune item pairs continue from 9503.
        /// </summary>
        HS2C_NOTICE_FIRST_FINDED_RUNE,

        C2HS_COMBINATION_RUNE_ITEM,
        HS2C_COMBINATION_RUNE_ITEM,

        C2HS_EQUIP_RUNE_ITEM,
        HS2C_EQUIP_RUNE_ITEM,

        C2HS_UNEQUIP_RUNE_ITEM,
        HS2C_UNEQUIP_RUNE_ITEM,

        /// <summary>
        /// The explicit 10000 gives this pair 10000 and 10001; the 10500 anchor below leaves the
        /// rest of that range unused.
        /// </summary>
        C2HS_QUICK_REWARD_LEVEL_DUNGEON = 10000,
        HS2C_QUICK_REWARD_LEVEL_DUNGEON,

        C2HS_APLLY_ITEM_BOOK = 10500,
        HS2C_APLLY_ITEM_BOOK,

        // GUILD
        C2HS_GUILD_GET_GUILD_INFO = 11000,
        HS2C_GUILD_MY_BASE_GUILD_INFO,
        HS2C_GUILD_MY_GUILD_INFO,
        HS2C_GUILD_MY_GUILD_USER_INFO,
        HS2C_GUILD_MY_GUILD_DUNGEON_INFO,
        HS2C_GUILD_HOLY_ITEM_INFO,
        /// <summary>
        /// Is 11006, after the five HS2C guild info members at 11001 to 11005.
        /// </summary>
        HS2C_GUILD_GET_GUILD_INFO,

        C2HS_GUILD_CREATE_GUILD,
        HS2C_GUILD_CREATE_GUILD,

        C2HS_GUILD_JOIN_WAITING,
        HS2C_GUILD_JOIN_WAITING,

        C2HS_GUILD_JOIN_APPROVAL,
        HS2C_GUILD_JOIN_APPROVAL,

        C2HS_GUILD_OUT_USER_SELF,
        HS2C_GUILD_OUT_USER_SELF,

        C2HS_GUILD_OUT_USER_KICK,
        HS2C_GUILD_OUT_USER_KICK,

        C2HS_GUILD_DELETE_GUILD,
        HS2C_GUILD_DELETE_GUILD,

        C2HS_GUILD_RECOMMAND_LIST,
        /// <summary>
        /// HS2C_GUILD_LIST is 11020, and the list end member is 11021, after
        /// C2HS_GUILD_RECOMMAND_LIST at 11019.
        /// </summary>
        HS2C_GUILD_LIST,
        HS2C_GUILD_RECOMMAND_LIST_END,

        C2HS_GUILD_FIND_GUILD_BY_GUILDNAME,
        HS2C_GUILD_FIND_GUILD_BY_GUILDNAME,

        C2HS_GUILD_FIND_GUILD_BY_OWNERNAME,
        HS2C_GUILD_FIND_GUILD_BY_OWNERNAME,

        C2HS_GUILD_UPDATE_DESCRIPTION,
        HS2C_GUILD_UPDATE_DESCRIPTION,

        C2HS_GUILD_UPDATE_NOTICE,
        HS2C_GUILD_UPDATE_NOTICE,

        C2HS_GUILD_DONATION_POINT,
        HS2C_GUILD_DONATION_POINT,

        C2HS_ENTER_GUILD_DUNGEON,
        HS2C_ENTER_GUILD_DUNGEON,

        C2HS_LEAVE_GUILD_DUNGEON,
        HS2C_LEAVE_GUILD_DUNGEON,

        C2HS_GUILD_REFRESH_USER,
        HS2C_GUILD_REFRESH_USER,

        /// <summary>
        /// The open, close, holy item and dungeon point members have no C2HS partners and take
        /// 11038 to 11041.
        /// </summary>
        HS2C_OPEN_GUILD_DUNGEON,
        HS2C_CLOSE_GUILD_DUNGEON,

        HS2C_GUILD_HOLY_ITEM,
        HS2C_GUILD_NOTICE_DUNGEON_POINT,

        /// <summary>
        /// Gets 11042, one past the last guild member. Because the blocks leave gaps, it is an
        /// upper bound on the values, not a count of the members.
        /// </summary>
        HS_C_END
    };
}
