/// <summary>
/// Values are implicit from 0, so a member's position is its number. Inserting an option anywhere
/// shifts every later value.
/// </summary>
public enum eOPTION_TYPE
{
	SKILL_DMG_PER, //	스킬피해력
	ATK_PER, //	 공격력
	CRITICAL_PER, //	치명타 확률
	CRITICAL_DMG, //	치명타 데미지
	COLD_DMG, // 냉기 피해
	FIRE_DMG, // 화염 피해
	LIGHTNING_DMG, // 번개 피해
	POISON_DMG, // 독 피해

	DEF_RES_INCREASE, // 방어 저항 증대
	DEF_PER, // 방어력%
	TENACITY, // 끈기

	RES_ALL, // 모든 저항
	RES_FIRE, // 화염 저항
	RES_ICE, // 냉기 저항
	RES_LIGHTNING, // 번개 저항
	RES_POISON, // 독 저항

	DODGE_PER,
	UNWEIGHTED,
	MAX_DMG, // max 데미지

	ADD_HP, // 추가 hp
	ADD_MP, // 추가 mp
	ADD_STR, // 추가 str
	ADD_DEX, // 추가 dex
	ADD_VIT, // 추가 vit
	ADD_INT, // 추가 int

	REDUCE_DMG, // 받는 dmg
	REGEN_HP, // hp 추가 회복
	REGEN_MP, // mp 추가 회복

	MOVE_SPEED, // 이속%
	ATTACK_SPEED, // 공속%

	DROP_CHANCE_PER,

	LEGEND_STUN,
	LEGEND_FREEZ,
	LEGEND_FREEZ_SLOW,
	HIT_KNOCKBACK, // 타격시(넉백) 확률

	DAMAGE_REDUCE_MISSILE,
	DAMAGE_REDUCE_MELEE,

	HIT_THUNDER, // 타격시(번개)
	HIT_POISON, // 타격시(독) 확률
	HIT_BURN, // 타격시(화염) 확률
	HIT_SLOW, // 타격시(슬로우) 확률
	HIT_GOLD, // 타격시 (골드)

	IMMUNE_STUN, // 기절 면역
	IMMUNE_FREEZ, // 동결 면역
	IMMUNE_ALL, // CC기 면역
	IMMUNE_FEAR, // 공포 면역

	LEGEND_MISSILE_001, // 일반 공격 시, 투사체가 공격 속도가 15% 증가된 일반공격을 2차례 추가 발사합니다.(일반 공격의 1%데미지)
	MISSILE_THUNER, // 공격(원거리 투사체)스킬 사용 시 50% 확률로 번개 구체가 생성되어 플레이어를 향해 온다.
	MISSILE_BOUNCE, // 일반 공격 투사체가 벽에 닿을 경우 다시 거리에 비례해 대미지만큼 튕겨져 돌아간다. (1회)

	BONUS_EXP,
	BONUS_GOLD,
	BONUS_EXP_GOLD,

	BARRIER, // 보호막
	METEO, // 메테오
	METEO_SHOWER, // 메테오샤워
	THUNDER_SHOWER, // 전격성역
	GROUND_POISON, // 저주받은 땅
	GROUND_FIRE, // 화염 지옥

	SKILL_AFTER_DAMAGE, // 이 옵션 주의
	CRITICAL_MAX_DMG,	// 이 옵션 주의
	POTION_RECOVERY,
	POTION_COOLTIME,
	POTION_UTIL,

	IN_RANGE_DMG, // 근접 딜증
	OUT_RANGE_DMG, // 원거리 딜증
	CHARGE_DMG, // 차지 딜증
	REFLECT_DMG, // 반사 딜증

	PVP_DAMAGE_INCREASE, // pvp 증가
	PVP_DAMAGE_REDUCE, // pvp 감소
	PVP_IGNORE_CC_PER, // pvp 시 공포, CC기 저항 %
	PVP_DAMAGE_REDUCE_MISSILE, // pvp 시 원거리 데미지 감소

	// 여기서부터 UI표현
	HIT_HP_PERDMG,	// 타격시(현재 hp % 로 dmg)
	HIT_SELFDRAIN_DMG,	// 타격시(본인 hp가 일정 퍼센트 미만이면 상대 hp 흡수)
	HIT_SELFDRAIN_DMG_EX,	// 타격시(본인 hp가 일정 퍼센트 미만이면 상대 hp 흡수) + 상대도 드레인
	HIT_SELFDRAIN_MP,	// 타격시(본인 mp가 일정 퍼센트 미만이면 상대 hp 흡수
	HIT_SELFDRAIN_MP_EX,	// 타격시(본인 mp가 일정 퍼센트 미만이면 상대 hp 흡수
	HIT_DEF_REDUCE,	// 타격시(상대방 version 감소)
	HIT_MYDEF_INCREASE,	// 타격시(본인 version 증가)
	DAMAGE_MYDEF_INCREASE,	// 받는 dmg 시 버전 증가
	DAMAGE_MYDEF_REDUCE,	// 받는 dmg 시 본인 version 감소
	DAMAGE_STUN,	// 받는 dmg 시 스턴 확률
	POTION_STUN,	// 물약 사용 시 즉시 스턴
	HIT_PULL,	// 타격시(당김) 확률
	HIT_ATTACK_SPEED,	// 타격시(공속 증가)
	HIT_RANGE_REDUCE,	// 상대방 사정거리 범위
	RANGE_PER_DMG,	// 사거리 n % 당 dmg
	HIT_HEAL_REDUCE,	// 당하는 모든 회복 감소
	HIT_ATTACK_SPEED_SEC,	// 타격시(일정시간동안 공격속도 증가)
	HIT_ATTACK_SPEED_REDUCE,	// 타격시(일정시간동안 공격속도 감소)

	USE_MP_REDUCE,	// 사용 마나 %

	FLOOR_RECOVERY,	// 바닥장판 회복속도 + %
	DAMAGE_SLOW,	// 받는 dmg 시 슬로우 확률
	HIT_FREEZE_DAMAGE,	// 타격시 동결 대미지
	HIT_STUN_DAMAGE,	// 타격시 스턴 대미지
	HIT_SLOW_DAMAGE,	// 타격시 슬로우 대미지
	HIT_POISON_DAMAGE,	// 타격시 뗙문 대미지
	HIT_BURN_DAMAGE,	// 타격시 화염 대미지
	DAMAGE_FREEZE_DAMAGE,	// 받는 dmg 시 동결 대미지
	DAMAGE_STUN_DAMAGE,	// 받는 dmg 시 스턴 대미지
	DAMAGE_SLOW_DAMAGE,	// 받는 dmg 시 슬로우 대미지
	DAMAGE_REDUCE_SKILLING,	// 스킬 시전 중 대미지

	GOL_2,	// 시전 중 이동속도
	GOL_4,	//회피 시 상대방 동결
	GOL_6,	// CC 기 지속시간

	CHARGE_MISSILE,	// 차지 시, 1초마다 (차지 스킬의 스킬 최종 피해력*15%)피해를 주는 고드름 투사체가 좌우로 소환된다.
	MISSILE_ICICLE,	// 일반 공격 시 고드름이 플레이어 바로 앞에서 생성되어 사방으로 방출된다.
	NEARBY_SLOW,	// 맵의 모든 적들에게 증가된 피해 하락을 적용하고 전방의 적에게는 50%의 증가 피해 수치가 적용됩니다.
	SKILL_ADDITION,	// 피해력이 지정된 수치에 도달할 경우 출력 할 추가 수치 값
	CRI_PER_DMG,	// n % 치명타 마다 dmg 추가
	CHANGE_INT_TO_ATK,	// INT 스텟을 공격력으로 변환
	EVO_WAPON,	// 진무기 전용 무기 옵션 (고유특성b)
	MOBIUS,	// 무기 옵션 몎비우스(3 종류 중 랜덤으로 3개가 골고루 선택됨)
	IMMUNE_HP,	// hp 가 일정 퍼센트 이하로 떨어지지 않음.
	ALL_SET_PLUS,	// 모든 세트 효과&& 다른 반지+n 중첩
	FIXED_ATTACK_RANGE,	// 캐릭터 공격 범위 고정
	RESURRECTION,	// 부활 (1회)
	IGNORE_DEF,	// 방어 실패 확률
	INCREASE_STR,	// 캐릭터 지능 * n % 만큼 스팅증가 (방어구에만 적용)
	INCREASE_VIT,	// 캐릭터 지능 * n % 만큼 끈기증가 (방어구에만 적용)
	INCREASE_INT,	// 캐릭터 지능 * n % 만큼 마공증가 (방어구에만 적용)
	FIXED_ATTACK_SPEED,	// 공격속도 고정
	DELETE_POISON,	// 독에 걸려있을 경우, 피해를 .... 독에 걸려 있을 때 사용하면 독을 제거합니다.
	REDUCE_DMG_POISON,	// 독에 걸려있을 경우, 피해를 .... 독에 걸렸을 때 입는 대미지가 n% 만큼 감소 합니다.
	REDUCE_DMG_FIRE,	// 화염을 맞았을 경우, 피해를 n% 만큼 감소 합니다.
	HAVE_PET_ADD_DMG,	// 펫이 있을 경우 n% 추가 대미지
	GROUND_FIRE_WITH_RED_DRAGON,	// 레드 드레곤 스킬을 사용할 경우 지면에 화염을 추가로 생성합니다. (1회) (바닥 장판을 1회 추가 생성합니다. 레드 드레곤의 불힘 강화를 사용 후에는 지면에 화염 생성 효과가 무시됩니다.)
	ADD_DAMAGE_BONE_MONSTER,	// 스켈레톤 타입의 대상에게 추가 대미지
	ADD_DAMAGE_ZOMBIE_MONSTER,	// 좀비 타입의 대상에게 추가 대미지
	ADD_DAMAGE_DEMON_MONSTER,	// 악마 타입의 대상에게 추가 대미지
	ADD_DAMAGE_ANGEL_MONSTER,	// 천사 타입의 대상에게 추가 대미지
	ADD_DAMAGE_ANCIENT_MONSTER,	// 고대신 타입의 대상에게 추가 대미지
	ADD_DAMAGE_ALL_MONSTER,	// 몬스터 타입의 대상에게 추가 대미지

	PVP_DEF_PER,	// PvP 방어력 증가(%)


	DOPING_BEGINNING,
	DOPING_MASTER,
	/// <summary>
	/// MAX equals the number of options before it, so it can size a per-option array.
	/// </summary>
	MAX,

}

/// <summary>
/// PGI_NONE is 0 and PGI_MAX is the member count. New packages go before PGI_MAX.
/// </summary>
public enum ePACKAGE_TYPE
{
    PGI_NONE,
    PGI_GROW,
    PGI_ADVENTURE_KING,
    PGI_ATTENDANCE,
    PGI_BUY_MERCENARY,
    PGI_BUY_BUFF,
    PGI_KEEP_FOREVER_BUFF,
    PGI_CLIMBING_KING,
	PGI_EMPTY,
	PGI_NEW_CLIMBING_KING,
    PGI_MAX
}

public enum ePRICE_TYPE
{
    /// <summary>
    /// PACKAGE is -1 so AD starts at 0. PACKAGE therefore falls outside any range 0..MAX-1 built on
    /// this enum.
    /// </summary>
    PACKAGE = -1,
    AD,
    CASH,
    GOLD,
    DIAMOND,
    HONOR,
    MILEAGE,
    MAX
}

public enum eQUEST_TYPE
{
    /// <summary>
    /// Values start at 1, so 0 matches no quest type. MAX ends up as 3.
    /// </summary>
    KILL_MONSTER = 1, //몬스터 사냥
    REVIEW = 2,        //평가를 하자
    MAX
}

public enum eRANK_GUILD_DUNGEON_TYPE
{
	ACTIVE_ACCUM,				///< 주간 활약
	ACTIVE_DUNGEON,				///< 길드 던전 활약
	HOLYTHING,					///< 성물 채굴

	MAX,
}

public enum eRANK_TYPE
{
	/// <summary>
	/// Each _BEFORE member sits just before its full variant, so their numbers differ by one.
	/// </summary>
	RANK_DUNGEON,               //< 몇층
	RANK_TOWER_BEFORE,          //< 오르기 전까지만
	RANK_TOWER,					//< 오른 후까지 포함
	RANK_LEVEL,
	RANK_CHALLENGE_BEFORE,
	RANK_CHALLENGE,
	MAX
}

/// <summary>
/// Unlike most enums here, there is no MAX member.
/// </summary>
public enum eREWARD_TYPE
{
    NUMBER, // 순위
    LEAGUE, // 리그
}

public enum eRUNE_MENU
{
    RUNE_MIX = 0,
    RUNE_EQUIP,
    RUNE_BOOK,
    MAX
}

/// <summary>
/// NONE is 0, so an unassigned scene field reads as NONE.
/// </summary>
public enum eSCENE_TYPE
{
	NONE,
	TITLE,
	CREDIT,
	LOBBY,
	GAME,
    TOWER,
	DRAGONWORLD,
    CHALLENGE,
    LEVELDUNGEON,
	GUILDDUNGEON,
	MAX
}
/// <summary>
/// The names match eUNIT_GRADE but values are one higher because ORIGINAL takes 0. For example,
/// NORMAL is 1 here and 0 in eUNIT_GRADE, so casting between the two shifts the grade.
/// </summary>
public enum eSHADER_TYPE
{
	ORIGINAL,
	NORMAL,
	SPECIAL,
	UNIQUE,
	LEGEND,
	MAX,
}
public enum eSPOT_TYPE
{
    NONE,
    GATE,
    GEN,
    START,
    GOAL,
    ENEMY,
    TREASURE,
    MAX
}
public enum eTEAM_TYPE
{
    RED,
    BLUE,
    MAX
}
public enum eTILE_TYPE
{
	EMPTY,
	NORMAL,
	MAX
}
public enum eTITLE_STATE
{
	/// <summary>
	/// NONE is -1 so CI starts at 0.
	/// </summary>
	NONE = -1,
	CI,
	AUTHBYGUEST,
	LOAD_DATA,
	IOS_LOGINSELECT,
	WAITING,
	LANGUAGE,
	RETRY,
	LOGIN,
	NICKNAME,
	MAX
}
public enum eTOWER_STATE
{
    NONE,
    READY,
    PLAY,
    END,
    CLEAR,
    FAIL,
    MAX
}

/// <summary>
/// There is no MAX member, so the count cannot be read from this enum.
/// </summary>
public enum eUNIT_GRADE
{
    NORMAL,
    SPECIAL,
    UNIQUE,
	EPIC,
}
/// <summary>
/// States take implicit values in declaration order, so reordering changes every stored or compared
/// number.
/// </summary>
public enum eUNIT_STATE
{
    WAIT, //	대기
    GO,
    GEN,
    READY, //	준비 / 방어
    STAND, //	서있기
    PATROL, //	감시
    FOLLOW, //	추종
    TRACE, // 추적
    PARKOUR, //	경공
    SUCCESS, //	성공
    ATTACK, //	공격
    SKILL, //	스킬
    SPECIAL_ACTION, //	특수 행동
    STUN, //	스턴
    PULL, //	끌려오기
    GROGGY, //	경직
    FREEZE, //	빙결
    FEAR, //	공포
    KNOCKBACK, //	넉백
    DIE, //	죽음
    RETURN, //	회귀
    RESURRECTION, //	부활
    RUN_AWAY, //	도망가기
    MAX
}
public enum eZONE_STATE
{
    NONE,
    CREATE,
    DESTORY,
    MAX
}
