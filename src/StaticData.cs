/*
 * Holds only shared enumerations and plain data structs, with no methods, so any behavior lives in
 * the code that reads them. ITEM_NAME, BOX_TYPE, ItemSupplyType and PARAM_EVENT give each member
 * an explicit number, while the other enums number members implicitly from 0 in declaration order.
 * GameWave and LevelWave each gather one wave's formation, behaviors, power-up drop and gold or
 * enemy settings into a single value. EventID, LocalizationKey and PARAM_EVENT name events, text
 * keys and parameters for other code to pass around.
 */
using System.Collections.Generic;

/// <summary>
/// Values run consecutively from 0 to 41, so reordering lines keeps each number and a new member
/// would take 42. default(ITEM_NAME) is 0, which is VALIANT_PIECES, not NONE or NONE_ITEM, so an
/// unset field reads as a real item.
/// </summary>
public enum ITEM_NAME
{
    VALIANT_PIECES = 0,
    SPITFIRE_PIECES = 1,
    REDTAIL_PIECES = 2,
    PROXIMO_PIECES = 3,
    FIZARD_PIECES = 4,
    CRYO_PIECES = 5,
    CORSAIR_PIECES = 6,
    /// <summary>
    /// PLACEHOLDER_PIECE takes 7 between the piece entries, which keeps CORVUS_PIECES at 8 and
    /// TEMPEST_PIECES at 9.
    /// </summary>
    PLACEHOLDER_PIECE = 7,
    CORVUS_PIECES = 8,
    TEMPEST_PIECES = 9,
    GUNERY_CARD = 10,
	MISSILE_CARD = 11,
	OVERLOAD_CARD = 12,
	SHIELD_CARD = 13,	
	MAGNET_CARD = 14,	
	CRYSTAL_SMALL_AMOUNT = 15,
    CRYSTAL_MEDIUM_AMOUNT = 16,
    GOLD_BOOST = 17,
	DAMAGE_BOOST = 18,
	SHIELD_BOOST = 19,
	GOLD_SMALL_AMOUNT		= 20,
	PIECE					= 21,
	ENTRY					= 22,
	HERO_GALAXY			= 23,
	BRAVE_PILOT			= 24,
	DAILY_GIFT			= 25,
	TRAINING_CARD       = 26,
	OVERLOAD_BOOST		    = 27,
	DAMEGE_BUFF		        = 28,
	GOLD_BUFF		        = 29,
	FREE_REVIVE		        = 30,
	SUPPLY_BOX		        = 31,
	RANDOM_BOOSTER          = 32,
    RANDOM_RARE_SHIP        = 33,
    RANDOM_EPIC_SHIP        = 34,
	FALCON_PART		        = 35,
	GROSBEAK_PART		    = 36,
	KESTREL_PART 		    = 37,
	NIGHTHAWK_PART 		    = 38,
	HORNET_PART			    = 39,
	/// <summary>
	/// Two separate markers end the list, NONE_ITEM at 40 and NONE at 41, and a comparison against
	/// one does not match the other.
	/// </summary>
	NONE_ITEM				= 40,
	NONE					= 41,
}


/// <summary>
/// The quest enums all restart at 0, so the same number names different goals: 0 is
/// POWER_UP_COLLECTED here but ANY_ENEMY in QUEST_KILLER, and a stored number needs its enum type
/// to be read back.
/// </summary>
public enum QUEST_ITEM
{
        POWER_UP_COLLECTED      = 0,  
        KILL_ENEMY_OVERLOAD     = 1,
        PICK_GOLD               = 2,   
        /// <summary>
        /// Several quest members share a name with an EventID member but not its number:
        /// COLLECTION_SHIP_ACHIEVEMENTS is 3 here and 43 in EventID, so a cast between the two
        /// enums lands on a different member.
        /// </summary>
        COLLECTION_SHIP_ACHIEVEMENTS     = 3,
        COMPLETE_A_DAILY_QUEST  = 4,
        COLLECTION_DRONE_ACHIEVEMENTS = 5

}
public enum QUEST_KILLER
{
        ANY_ENEMY               = 0, 
        RANDOM_SHIP             = 1,
        ANY_ENEMY_WEEKLY        = 2,
        ANY_ENEMY_ACHIEVEMENTS   = 3
}

public enum QUEST_PERFORMANCE
{
        PASS_WAVE_WITH_TIME     = 0, 
        GET_STAR_ACHIEVEMENTS   = 1
}


public enum QUEST_SPEND
{
        SPEND_CRYSTAL           = 0,  
        SPEND_GOLD              = 1,  
        UPGRADE                 =  2,
        USE_BOOSTER_ACHIEVEMENTS     = 3,
        TOTAL_LEVEL_SHIP_ACHIEVEMENTS    = 4,
        TOTAL_LEVEL_DRONE_ACHIEVEMENTS    = 5
}

public enum REWARD_QUEST
{
    GOLD = 0,
    CRYSTAL = 1,
    OTHER = 2
}

public enum QUEST_DIVERSITY
{
        PASS_WAVE_X_ENDLESS_WEEKLY          = 0,   
        PASS_X_CAMPAIGN                     = 1,
        PASS_WAVE_X_ENDLESS                 = 2,
        PASS_X_CAMPAIGN_ACHIEVEMENTS       = 3,
        PASS_WAVE_X_ENDLESS_ACHIEVEMENTS   = 4,
        PASS_X_CAMPAIGN_HARD_ACHIEVEMENTS  = 5
}


/// <summary>
/// Implicit values run from Dive 0 to DragonFlyDive 11, so inserting a member anywhere but the end
/// renumbers every member after it and changes the meaning of any value already stored as a number.
/// </summary>
public enum BehaviorType
{
	Dive,
	Stalk, 
	Shoot,
	Retreat,
	SDive,
	ODive,
	FreeShooting,
	MassDive,
	AimShooting,
	TrainDive,
    StickDive,
    DragonFlyDive
}

/// <summary>
/// Same implicit numbering, MixedBalance 0 through AimedShotOnlyWeak 15.
/// </summary>
public enum BehaviorScript
{
	MixedBalance,
	MixedDiveFocus,
	MixedShootFocus,
	ShootOnlyStraight,
	ShootOnlyAim,
	DiveOnlyStraight,
	DiveOnlyHoming,
	StalkWave,
	FreeWave,
	AsteroidWave,
	BossWave,
	StaticWave,
	FastAsteroidWave,
	FloatingWave,
	MixedBalanceWeak,
	AimedShotOnlyWeak
}

/// <summary>
/// As a struct, GameWave is copied on assignment, but its List and Dictionary fields are
/// references, so two copies share the same enemies list and dictionaries and a change through one
/// shows through the other. In default(GameWave) all of them are null.
/// </summary>
[System.Serializable]
public struct GameWave
{
	public List<Enemy> enemies;
    public List<EnemySlot> enemySlots;
	public List<BehaviorType> behaviorTypes;
	public Difficult waveDifficult;
    public MobBehaviorDifficult mobDifficult;
	public string formationName;
	public float waveGold;
	public float hoarderGold;
	public WaveType waveType;
	public BehaviorScript behaviorScript;
	public bool swap;
	public bool dropPowerUp;
	public string powerUpName;
	public bool timeLimiting;
	public Dictionary<string, string[]> meAndTheBoys;
	public Dictionary<int, string[]> dropPowerUpWhen;
}

/// <summary>
/// LevelWave copies the same way: its lists and dictionaries stay shared between copies and are
/// null until assigned.
/// </summary>
public struct LevelWave
{
	public string formationName;
	public string waveName;
	public List<BehaviorType> waveBehaviors;
	public BehaviorScript behaviorScript;
	public Dictionary<int, string> enemyBinds;
	public Dictionary<int, string[]> enemyMinions;
	public bool swap;
	public bool evolveEnemy;
	public bool dropPowerUp;
	public string powerUpName;
	public int enemySetIndex;
	public WaveType waveType;
	public bool timeLimiting;
	public List<string> powerupDropAts;
    public string additional;
}
public enum TRANING_TYPE 
{
	PILOT_GUN,
	PILOT_OVERLOAD,
	PILOT_SHIELD,
	PILOT_MISSILE,
	PILOT_WEALTH,
	PILOT_DRONES
}

/// <summary>
/// Each of the three weapon slots, cannon, turret and subTurret, gets a base damage and an attack
/// speed; default(ShipBaseDamage) sets all six to zero.
/// </summary>
public struct ShipBaseDamage
{
	public float cannonBaseDamage;
	public float turretBaseDamage;
	public float subTurretBaseDamage;
	public float cannonAttackSpeed;
	public float turretAttackSpeed;
	public float subTurretAttackSpeed;
}

/// <summary>
/// None is first, so default(EventID) and any unset field read as None (0); members are implicit,
/// so inserting one before the end shifts all later numbers.
/// </summary>
public enum EventID
{
	None,
	WaveEnd,
	EnemyDie,
	ConfigLoaded,
	UpdateUI,
	UpdateQuest,
	UpdateGoldAndRuby,
	ShipInPosition,
	EnemyInFormation,
	HasFinishQuest,
	NOTI_FINISH_XGAME_QUICKMODE,
	NOTI_PASS_WAVEX_ENDLESS,
	NOTI_PASS_NEWCAMPAIGN,
	NOTI_KILL_ENEMY_BY_SHIP,
	NOTI_KILLED_XENEMY_WITH_OVERLOAD,
	NOTI_PASS_XWAVE_WITH_SHIELD,
	NOTI_POWER_UP_COLLECTED,
	NOTI_GOLD_COLLECTED,
	NOTI_PASS_LEVEL_NOTREVIVE,
	NOTI_GET_GOODRATING,
	NOTI_EVOLVE,
	NOTI_UPGRADE,
	NOTI_SPEND_CRYSTAL,
	NOTI_SPEND_GOLD,
	NOTI_HOADER_KILLER,
	NOTI_ENEMY_KILLED,
	NOTI_BOSS_KILLED,
	NOTI_MINI_BOSS_KILLED,
	NOTI_PASS_WAVE_WITH_TIME,
	NOTI_HIDE_TOOL_TIP,
	UPDATE_BUFF,
	CHANGE_SHIP,
	NOTI_CAN_EVOLVE,
	SHIELD_UP,
	SHIELD_OFF,
	SHIP_IN,
	SHIP_READY,
	CHANGE_LANG,
	NOTI_FREE_SUPPLY_BOX,
	REVIVE_SHIP,
	USE_BOOSTER_ACHIVEMENTS,
	TOTAL_LEVEL_SHIP_ACHIEVEMENTS,
	GET_STAR_ACHIEVEMENTS,
	COLLECTION_SHIP_ACHIEVEMENTS,
	PASS_X_CAMPAIGN_ACHIEVEMENTS,
	PASS_WAVE_X_ENDLESS_ACHIEVEMENTS,
	LOGIN_FB_SUCCESS,
	DIVE_END,
	SET_INFO_PILOT,
	UPDATE_STATE_TUTORIAL,
	COMPLETE_A_DAILY_QUEST,
    CHANGE_BG_HARD_MODE,
    CHANGE_BG_NORMAL,
    COLLECTION_DRONE_ACHIEVEMENTS,
    PASS_X_CAMPAIGN_HARD_ACHIEVEMENTS,
    TOTAL_LEVEL_DRONE_ACHIEVEMENTS,
    CREATE_NEW_DAILY_QUEST,
    LOGOUT_FB_SUCCESS
}

/// <summary>
/// HOME is 0 and so is the default; CAMPAIGN is 1.
/// </summary>
public enum MODE_PLAY
{
	HOME,
	CAMPAIGN,
	ENDLESS,
	HARD_CAMPAIGN,
	MODE_LEVEL_HARD,
	MODE_LEVEL_NORMAL
}

public enum SCREEN_NAME
{
	HOME,
	PLAY,
	LEVELMAP,
	GACHA,
	ENDLESSPLAY,
	TESTSHIP,
	HARDMODEPLAY
}

public enum EnemyType
{
	Creep,
	Boss,
	MiniBoss,
	Elite,
	Meteor,
	Obstacle
}

public enum FormationType
{
	Formation,
    Free,
	Floating
}

/// <summary>
/// Explicit values 0 to 9 keep each supply type's number fixed even if lines move.
/// </summary>
public enum ItemSupplyType
{
	BoostersX5 = 0,
	Gold = 1,
	Buff = 2,
	ShipParts = 3,
	PilotTrainingCard = 4,
	BoostersX10 = 5,
	ClassicBox = 6,
	FreeRevive = 7,
	GoldAds = 8,
	DroneParts = 9
}

/// <summary>
/// The grouping comments do not affect numbering: values continue from txt_congrat_awesome at 0
/// through btn_ads_noconnection at 34 across every group.
/// </summary>
public enum LocalizationKey
{
	//Result
	txt_congrat_awesome,
	txt_congrat_excellent,
	txt_congrat_exceptional,
	txt_congrat_outstanding,
	txt_congrat_good,
	txt_congrat_nice,
	txt_congrat_cool,
	//Pause
	lbl_pause_current_level_wave,
	lbl_pause_current_wave,
	lbl_on,
	lbl_off,
	//Ingame UI
	txt_current_level,
	txt_currentwave,
	//Power up
	txt_shield,
	txt_magnet,
	txt_missile,
	txt_overload,
	//Buff
	item_gunupgrade,
	item_magnet,
	item_missile,
	item_overload,
	item_shield,
	lb_btn_gold_ads_double,
	lb_btn_gold_ads_bonus,
	//Not enough item
	btn_yes,
	btn_no,
	lb_inform,
	//Social
	lb_restore_asking,
	lb_lockfbsync,
	lb_lockdevicesync,
	btn_ok,
	btn_cancel,
	txt_hoarder_die,
	txt_hoarder_retreated, 
	btn_ads_noconnection
}

public enum UNLOCK_PROGRESS
{
	UNLOCK_CAMPAIGN_MAP,
	UNLOCK_UPGRADESHIP,
	UNLOCK_EVOLVESHIP,
	UNLOCK_GACHA,
	UNLOCK_QUEST,
	UNLOCK_SHOP,
	UNLOCK_SPITFIRE,
	UNLOCK_ENDLESS,
	UNLOCK_PILOT_TRAINING,
	UNLOCK_REDTAIL,
	HAS_NEW_SHIP,
	UNLOCK_CAMPAIGN_HARD
}

/// <summary>
/// Numbering differs from MODE_PLAY: campaign is 0 here but CAMPAIGN is 1 there, and hardmode 3
/// here falls on MODE_LEVEL_HARD's neighbor HARD_CAMPAIGN only by name, so a cast between the two
/// enums gives the wrong mode.
/// </summary>
public enum PlayMode
{
	campaign,
	endless,
	boss,
	hardmode
}

/// <summary>
/// Box numbers do not line up with ITEM_NAME piece numbers: VALIANT_BOX is 1 while VALIANT_PIECES
/// is 0, and FIZARD_BOX 4 comes before PROXIMO_BOX 5, the reverse of the piece order, so converting
/// one to the other cannot be a plain cast.
/// </summary>
public enum BOX_TYPE
{
	CLASSIC_BOX = 0,
	VALIANT_BOX = 1,
	SPITFIRE_BOX = 2,
	REDTAIL_BOX = 3,
	FIZARD_BOX = 4,
	PROXIMO_BOX = 5,
	TEMPEST_BOX = 6,
	CORVUS_BOX = 7,
	CRYO_BOX = 8

}
/// <summary>
/// Values are consecutive from 0 to 130; blank lines only group members and the count continues
/// across them, so a new member at the end would take 131.
/// </summary>
public enum PARAM_EVENT
{
	state = 0,
	product_id = 1,
	app_version = 2,
	platform = 3,
	current_level = 4,
	current_gold = 5,
	current_gems = 6,
	ship1_level = 7,
	ship2_level = 8,
	ship3_level = 9,
	ship4_level = 10,
	ship5_level = 11,
	ship6_level = 12,
	ship7_level = 13,
	ship8_level = 14,
	gold_rewarded = 15,
	gold_collected = 16,
	games_rewarded = 17,
	gold_spent = 18,
	gems_spent = 19,
	upgrade_times = 20,
	duration = 21,
	view_videos_revive = 22,
	view_videos_gacha = 23,
	games_played = 24,
	games_win = 25,
	games_lose = 26,
	gems_spent_times = 27,
	gold_spent_times = 28,
	purchase_times = 29,
	gems_rewarded = 30,
	session_count = 31,
	duration_session = 32,
	current_stars = 33,
	stars_collected = 34,
	endless_played = 35,

	step = 36,
	currency = 37,
	data = 38,
	completion = 39,

	swipe_ship_count = 40,
	level = 41,
	item_life = 42,
	item_bomb = 43,
	item_ship = 44,
	item_shield = 45,
	played_times = 46,
	result = 47,
	ship_used = 48,
	reward_gold = 49,
	reward_gems = 50,
	reward_gold_drop = 51,
	reward_piece = 52,
	wave_passed = 53,
	enemy_killed = 54,
	elite_enemy_killed = 55,
	hoarder_killed = 56,
	start_point = 57,
	dead_point = 58,
	miniboss_killed = 59,
	stars_rating = 60,
	view_ads_bonus = 61,
	revive_ads = 62,
	revive_gem = 63,
	direct_point = 64,
	direct_point_out = 65,
	level_type = 66,
	last_game = 67,
	ship_type = 68,
	gold_used = 69,
	gem_used = 70,
	level_before = 71,
	level_after = 72,
	not_enough = 73,
	unlock_by = 74,
	piece_ship = 75,
	piece_before = 76,
	piece_after = 77,
	card_type = 78,
	unlock_times = 79,
	evolve_times = 80,
	piece_spent = 81,
	train_times = 82,
	scroll_up = 83,
	scroll_down = 84,
	pick_level = 85,
	hit_close = 86,
	pick_mode_endless = 87,
	pick_mode_boss = 88,
	pick_mode_event1 = 89,
	last_game_played_times = 90,
	last_event_1 = 91,
	last_event_2 = 92,
	last_event_3 = 93,
	last_event_4 = 94,
	last_event_5 = 95,
	last_event_6 = 96,
	last_event_7 = 97,
	last_event_8 = 98,
	last_event_9 = 99,
	purchase_value_total = 100,
	gold_increased = 101, 
	gems_increased = 102,
	
	selected_product = 103,
	purchased_product = 104,
	canceled_product = 105,
	max_level = 106,
	max_level_played_times = 107,
	item_used = 108,
	quest_name = 109,
	gold_claimed = 110,
	gem_claimed = 111,
	daily_quest_finished = 112,
	weekly_quest_finished = 113,
	lootbox_opened = 114,
	lootbox_free = 115,
	lootbox_videoads = 116,
	lootbox_gemcost = 117,

	normal_item_get = 118,
	rare_item_get = 119,
	epic_item_get = 120,
	gold_get = 121, 
	gem_get = 122, 
	
	sound_on = 123,
	sound_off = 124,
	music_on = 125,
	music_off = 126,
	control_A = 127,
	control_B = 128,
	session_times = 129,
	view_videos_bonus = 130,
}
