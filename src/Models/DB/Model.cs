/*
 * Maps rows of a SQLite database onto plain C# classes for the SQLite4Unity3d ORM. Each class
 * names its table with [Table], and each property names its column with [Column]; the ORM creates
 * an instance through the empty public constructor and then sets the properties from a row. The
 * classes hold no logic and do not call each other. Links between tables are bare int columns such
 * as PrerequisiteQuestId, HenchmanId or ReferenceId, which only the code that queries them
 * resolves. Most tables use an auto-increment int primary key, while HenchmanRankConfig keys on a
 * rank value stored in the data.
 */
using System;
using Melsatra.Data;
using SQLite4Unity3d;
using EVL.Models;

namespace EVL.Models.DB
{
	[Table("coin_gacha_config")]
	public class CoinGachaConfig: IDataAccessObject
	{
		/// <summary>
		/// The ORM uses this parameterless constructor to build an instance before it copies a
		/// row's values in, as it does for every class here. Replacing it with constructors that
		/// need arguments would stop rows of this table from loading.
		/// </summary>
		public CoinGachaConfig ()
		{
		}


		/// <summary>
		/// With [AutoIncrement], SQLite assigns the id when a row is inserted. The order of the
		/// attributes inside the brackets has no effect.
		/// </summary>
		[Column("coin_gacha_config_id")][PrimaryKey][AutoIncrement]
		public int CoinGachaConfigId {get;set;}
		[Column("coin_gacha_count")]
		public int CoinGachaCount {get;set;}
		/// <summary>
		/// A long, so a cost above int's 2,147,483,647 limit, such as 5,000,000,000 coins, can be
		/// stored without overflow.
		/// </summary>
		[Column("gacha_coin")]
		public long GachaCoin {get;set;}
	}
}

namespace EVL.Models.DB
{
	[Table("decoration")]
	public class Decoration: IDataAccessObject
	{
		public Decoration ()
		{
		}

		[AutoIncrement][Column("decoration_id")][PrimaryKey]
		public int DecorationId {get;set;}
		/// <summary>
		/// The property and the column are bound only through this string. Renaming the property
		/// keeps the mapping, but editing the string points the property at a different column.
		/// </summary>
		[Column("sequence")]
		public int Sequence {get;set;}
		[Column("name")]
		public string Name {get;set;}
		[Column("description")]
		public string Description {get;set;}
		[Column("decoration_type")]
		public string DecorationType {get;set;}
		[Column("image")]
		public string Image {get;set;}
		[Column("prefab")]
		public string Prefab {get;set;}
		/// <summary>
		/// The ORM stores a bool as an integer 0 or 1 in SQLite, and reads 1 back as true.
		/// </summary>
		[Column("can_remove")]
		public bool CanRemove {get;set;}
		[Column("default")]
		public bool Default {get;set;}
		[Column("require_blueprint_count")]
		public int RequireBlueprintCount {get;set;}
		[Column("prerequisite_quest_id")]
		public int PrerequisiteQuestId {get;set;}
		/// <summary>
		/// Currency is described by a free string paired with the amount below, and nothing in this
		/// class limits which strings are valid.
		/// </summary>
		[Column("currency_type")]
		public string CurrencyType {get;set;}
		[Column("currency_amount")]
		public long CurrencyAmount {get;set;}
		[Column("salesman_only")]
		public bool SalesmanOnly {get;set;}
		[Column("salesman_weight")]
		public int SalesmanWeight {get;set;}
		/// <summary>
		/// The minimum and maximum discounts are independent floats. Nothing here checks that the
		/// minimum is not above the maximum or that either lies in any range.
		/// </summary>
		[Column("salesman_min_discount")]
		public float SalesmanMinDiscount {get;set;}
		[Column("salesman_max_discount")]
		public float SalesmanMaxDiscount {get;set;}
		[Column("salesman_dialog")]
		public string SalesmanDialog {get;set;}
		[Column("earn_currency_type")]
		public string EarnCurrencyType {get;set;}
		[Column("earn_currency_amount")]
		public int EarnCurrencyAmount {get;set;}
		[Column("earn_cooldown_time")]
		public int EarnCooldownTime {get;set;}
	}
}

namespace EVL.Models.DB
{
	[Table("dynamic_quest")]
	public class DynamicQuest: IDataAccessObject
	{
		public DynamicQuest ()
		{
		}

		/// <summary>
		/// Rows are referenced by id from the quest tasks and the player's quest slots, so ids of
		/// existing rows must stay stable across database updates.
		/// </summary>
		[AutoIncrement][Column("dynamic_quest_id")][PrimaryKey]
		public int DynamicQuestId {get;set;}
		/// <summary>
		/// A plain int with no foreign-key attribute, so SQLite does not check that a quest with
		/// this id exists.
		/// </summary>
		[Column("prerequisite_quest_id")]
		public int PrerequisiteQuestId {get;set;}
		[Column("name")]
		public string Name {get;set;}
		[Column("description")]
		public string Description {get;set;}
		[Column("success_text")]
		public string SuccessText {get;set;}
		[Column("fail_text")]
		public string FailText {get;set;}
		[Column("continent")]
		public string Continent {get;set;}
		[Column("icon")]
		public string Icon {get;set;}
		/// <summary>
		/// Only the coin reward is a long; the intel, gem and phase-token rewards are int and top
		/// out at 2,147,483,647.
		/// </summary>
		[Column("coin_reward")]
		public long CoinReward {get;set;}
		[Column("intel_reward")]
		public int IntelReward {get;set;}
		[Column("gem_reward")]
		public int GemReward {get;set;}
		[Column("phase_token_reward")]
		public int PhaseTokenReward {get;set;}
		[Column("reward_henchman_id")]
		public int RewardHenchmanId {get;set;}
		/// <summary>
		/// Start cost follows the same pattern as Decoration's currency pair: a type string plus a
		/// long amount, with nothing here tying the two together.
		/// </summary>
		[Column("start_currency_type")]
		public string StartCurrencyType {get;set;}
		[Column("start_currency_amount")]
		public long StartCurrencyAmount {get;set;}
		[Column("start_period")]
		public int StartPeriod {get;set;}
		[Column("henchman_rank")]
		public int HenchmanRank {get;set;}
	}
}

namespace EVL.Models.DB
{
	[Table("event_item")]
	public class EventItem: IDataAccessObject
	{
		public EventItem ()
		{
		}


		[Column("event_item_id")][PrimaryKey][AutoIncrement]
		public int EventItemId {get;set;}
		[Column("event_id")]
		public int EventId {get;set;}
		[Column("event_item_type")]
		public string EventItemType {get;set;}
		/// <summary>
		/// No attribute ties ReferenceId to any table, so which row it names is left to the code
		/// that reads EventItemType alongside it.
		/// </summary>
		[Column("reference_id")]
		public int ReferenceId {get;set;}
		[Column("rarity")]
		public string Rarity {get;set;}
		/// <summary>
		/// An int weight per row. Nothing here requires the weights to be positive or to sum to any
		/// total.
		/// </summary>
		[Column("weight")]
		public int Weight {get;set;}
	}
}

namespace EVL.Models.DB
{
	[Table("evil_leader")]
	public class EvilLeader: IDataAccessObject
	{
		public EvilLeader ()
		{
		}

		/// <summary>
		/// The key property is named Index but is an ordinary auto-increment int primary key stored
		/// in the column index.
		/// </summary>
		[Column("index")][PrimaryKey][AutoIncrement]
		public int Index {get;set;}
		/// <summary>
		/// A long, so required amounts past the int range fit.
		/// </summary>
		[Column("require_amount")]
		public long RequireAmount {get;set;}
		[Column("step_up_limit")]
		public int StepUpLimit {get;set;}
	}
}

namespace EVL.Models.DB
{
	[Table("general_config")]
	public class GeneralConfig: IDataAccessObject
	{
		public GeneralConfig ()
		{
		}

		[AutoIncrement][Column("general_config_id")][PrimaryKey]
		public int GeneralConfigId {get;set;}
		/// <summary>
		/// Key has no [Unique] or [Indexed], so the table can hold the same key twice, and a lookup
		/// by key is not backed by an index.
		/// </summary>
		[Column("key")]
		public string Key {get;set;}
		/// <summary>
		/// Values are int only, so a setting that needs a fraction or a string cannot be stored in
		/// this table.
		/// </summary>
		[Column("value")]
		public int Value {get;set;}
	}
}

namespace EVL.Models.DB
{
	[Table("henchman")]
	public class Henchman: IDataAccessObject
	{
		public Henchman ()
		{
		}

		[AutoIncrement][Column("henchman_id")][PrimaryKey]
		public int HenchmanId {get;set;}
		[Column("name")]
		public string Name {get;set;}
		[Column("henchman_type")]
		public string HenchmanType {get;set;}
		[Column("growth_type")]
		public string GrowthType {get;set;}
		[Column("rank")]
		public int Rank {get;set;}
		[Column("platform")]
		public string Platform {get;set;}
		[Column("body")]
		public string Body {get;set;}
		[Column("earn_coin_period")]
		public int EarnCoinPeriod {get;set;}
		[Column("earn_intel_period")]
		public int EarnIntelPeriod {get;set;}
		[Column("earn_gem_period")]
		public int EarnGemPeriod {get;set;}
		/// <summary>
		/// These chance and multiplier columns are plain floats. No range such as 0 to 1 is
		/// enforced by this class.
		/// </summary>
		[Column("gem_chance")]
		public float GemChance {get;set;}
		[Column("hit_period")]
		public float HitPeriod {get;set;}
		[Column("crit_chance")]
		public float CritChance {get;set;}
		[Column("bonus_accuracy_multiplier")]
		public float BonusAccuracyMultiplier {get;set;}
		[Column("trade_success_intel_multiplier")]
		public float TradeSuccessIntelMultiplier {get;set;}
		[Column("trade_fail_intel_multiplier")]
		public float TradeFailIntelMultiplier {get;set;}
		[Column("fail_disable_period")]
		public int FailDisablePeriod {get;set;}
		[Column("recover_period")]
		public int RecoverPeriod {get;set;}
		[Column("movement_speed")]
		public float MovementSpeed {get;set;}
		[Column("recommend_gem")]
		public int RecommendGem {get;set;}
		[Column("frenzy_chance")]
		public float FrenzyChance {get;set;}
	}
}

namespace EVL.Models.DB
{
	[Table("henchman_count_config")]
	public class HenchmanCountConfig: IDataAccessObject
	{
		public HenchmanCountConfig ()
		{
		}


		[Column("henchman_count_config_id")][PrimaryKey][AutoIncrement]
		public int HenchmanCountConfigId {get;set;}
		[Column("active_henchman_count")]
		public int ActiveHenchmanCount {get;set;}
		[Column("next_start_mission_time")]
		public int NextStartMissionTime {get;set;}
		[Column("next_finish_mission_time")]
		public int NextFinishMissionTime {get;set;}
		/// <summary>
		/// The min and max visit periods are separate ints, with no check here that min does not
		/// exceed max.
		/// </summary>
		[Column("agent_visit_period_min")]
		public int AgentVisitPeriodMin {get;set;}
		[Column("agent_visit_period_max")]
		public int AgentVisitPeriodMax {get;set;}
		[Column("henchman_sleep_cooldown_time")]
		public int HenchmanSleepCooldownTime {get;set;}
	}
}

namespace EVL.Models.DB
{
	[Table("henchman_rank_config")]
	public class HenchmanRankConfig: IDataAccessObject
	{
		public HenchmanRankConfig ()
		{
		}

		/// <summary>
		/// Unlike the other tables here, the key is not AutoIncrement, so each row's Rank must be
		/// set before insert. Two rows with the same rank collide on the primary key.
		/// </summary>
		[Column("rank")][PrimaryKey]
		public int Rank {get;set;}
		[Column("coin_gacha_chance")]
		public float CoinGachaChance {get;set;}
		[Column("gem_gacha_chance")]
		public float GemGachaChance {get;set;}
		[Column("mission_coin_weight")]
		public int MissionCoinWeight {get;set;}
		[Column("mission_gem_weight")]
		public int MissionGemWeight {get;set;}
		[Column("mission_resource_weight")]
		public int MissionResourceWeight {get;set;}
		[Column("mission_blueprint_weight")]
		public int MissionBlueprintWeight {get;set;}
		/// <summary>
		/// The coin portion bounds are floats, and the coin caps below are long, so caps past the
		/// int range fit.
		/// </summary>
		[Column("mission_min_coin_portion")]
		public float MissionMinCoinPortion {get;set;}
		[Column("mission_max_coin_portion")]
		public float MissionMaxCoinPortion {get;set;}
		[Column("mission_min_coin_cap")]
		public long MissionMinCoinCap {get;set;}
		[Column("mission_max_coin_cap")]
		public long MissionMaxCoinCap {get;set;}
		/// <summary>
		/// The gem buy-in bounds are ints, and their order is not checked here.
		/// </summary>
		[Column("mission_min_buy_in_gem")]
		public int MissionMinBuyInGem {get;set;}
		[Column("mission_max_buy_in_gem")]
		public int MissionMaxBuyInGem {get;set;}
		[Column("mission_recover_gem")]
		public int MissionRecoverGem {get;set;}
	}
}

namespace EVL.Models.DB
{
	[Table("henchman_skill")]
	public class HenchmanSkill: IDataAccessObject
	{
		public HenchmanSkill ()
		{
		}

		[Column("henchman_skill_id")][PrimaryKey][AutoIncrement]
		public int HenchmanSkillId {get;set;}
		[Column("name")]
		public string Name {get;set;}
		[Column("description")]
		public string Description {get;set;}
		[Column("icon")]
		public string Icon {get;set;}
	}
}

namespace EVL.Models.DB
{
	[Table("henchman_skill_level")]
	public class HenchmanSkillLevel: IDataAccessObject
	{
		public HenchmanSkillLevel ()
		{
		}

		[AutoIncrement][Column("henchman_skill_level_id")][PrimaryKey]
		public int HenchmanSkillLevelId {get;set;}
		/// <summary>
		/// Each of the three [Indexed] columns gets its own single-column index when the ORM
		/// creates the table. Nothing makes a combination of henchman, skill and level unique, so
		/// duplicate rows for the same level can be stored.
		/// </summary>
		[Indexed][Column("henchman_id")]
		public int HenchmanId {get;set;}
		[Indexed]
		[Column("henchman_skill_id")]
		public int HenchmanSkillId {get;set;}
		[Column("display_skill_name")]
		public string DisplaySkillName {get;set;}
		[Indexed]
		[Column("level")]
		public int Level {get;set;}
		[Column("amount")]
		public float Amount {get;set;}
	}
}

namespace EVL.Models.DB
{
	[Table("henchman_text")]
	public class HenchmanText: IDataAccessObject
	{
		public HenchmanText ()
		{
		}

		[AutoIncrement][Column("henchman_text_id")][PrimaryKey]
		public int HenchmanTextId {get;set;}
		[Indexed][Column("henchman_id")]
		public int HenchmanId {get;set;}
		[Indexed][Column("henchman_text_type")]
		public string HenchmanTextType {get;set;}
		/// <summary>
		/// Each language is its own column. Adding a language means a new column and property here
		/// and in the matching text columns of News, NpcText and OtherText.
		/// </summary>
		[Column("text_en")]
		public string TextEN {get;set;}
		[Column("text_zhtw")]
		public string TextZHTW {get;set;}
		[Column("text_zhcn")]
		public string TextZHCN {get;set;}
	}
}

namespace EVL.Models.DB
{
	[Table("henchman_upgrade")]
	public class HenchmanUpgrade: IDataAccessObject
	{
		public HenchmanUpgrade ()
		{
		}

		[AutoIncrement][Column("henchman_upgrade_id")][PrimaryKey]
		public int HenchmanUpgradeId {get;set;}
		/// <summary>
		/// Rows are keyed only by the auto-increment id; nothing here makes a GrowthType and Level
		/// pair unique.
		/// </summary>
		[Column("growth_type")]
		public string GrowthType {get;set;}
		[Column("level")]
		public int Level {get;set;}
		[Column("earn_coin")]
		public int EarnCoin {get;set;}
		[Column("earn_intel")]
		public int EarnIntel {get;set;}
		[Column("accuracy")]
		public float Accuracy {get;set;}
		[Column("health")]
		public int Health {get;set;}
		/// <summary>
		/// CombatMin and CombatMax are separate ints, and their order is not checked in this class.
		/// </summary>
		[Column("combat_min")]
		public int CombatMin {get;set;}
		[Column("combat_max")]
		public int CombatMax {get;set;}
		[Column("upgrade_currency_type")]
		public string UpgradeCurrencyType {get;set;}
		/// <summary>
		/// The upgrade cost pairs a currency type string with a long amount, as the other currency
		/// columns do.
		/// </summary>
		[Column("upgrade_currency_cost")]
		public long UpgradeCurrencyCost {get;set;}
		[Column("agent_combat_multiplier")]
		public float AgentCombatMultiplier {get;set;}
	}
}

namespace EVL.Models.DB
{
	[Table("initial_config")]
	public class InitialConfig: IDataAccessObject
	{
		public InitialConfig ()
		{
		}


		[Column("initial_config_id")][PrimaryKey][AutoIncrement]
		public int InitialConfigId {get;set;}
		/// <summary>
		/// InitialCoin is an int, unlike the long coin columns elsewhere, so it holds at most
		/// 2,147,483,647.
		/// </summary>
		[Column("initial_coin")]
		public int InitialCoin {get;set;}
		[Column("initial_gem")]
		public int InitialGem {get;set;}
		[Column("initial_intel")]
		public int InitialIntel {get;set;}
		[Column("first_gacha_henchman_id")]
		public int FirstGachaHenchmanId {get;set;}
		[Column("initial_mission_profit_count")]
		public int InitialMissionProfitCount {get;set;}
	}
}

namespace EVL.Models.DB
{
	[Table("mail")]
	public class Mail: IDataAccessObject
	{
		public Mail ()
		{
		}

		[Column("mail_id")][PrimaryKey][AutoIncrement]
		public int MailId {get;set;}
		[Column("description")]
		public string Description {get;set;}
		[Column("mail_type")]
		public string MailType {get;set;}
		/// <summary>
		/// Stored as an integer 0 or 1, like every bool column in these tables.
		/// </summary>
		[Column("watch_ads")]
		public bool WatchAds {get;set;}
		[Column("amount")]
		public float Amount {get;set;}
		/// <summary>
		/// The coin caps are long, while Amount above is a float.
		/// </summary>
		[Column("min_coin_cap")]
		public long MinCoinCap {get;set;}
		[Column("max_coin_cap")]
		public long MaxCoinCap {get;set;}
		[Column("duration")]
		public int Duration {get;set;}
		[Column("weight")]
		public int Weight {get;set;}


	}
}

namespace EVL.Models.DB
{
	[Table("mission")]
	public class Mission: IDataAccessObject
	{
		public Mission ()
		{
		}

		[AutoIncrement][Column("mission_id")][PrimaryKey]
		public int MissionId {get;set;}
		/// <summary>
		/// MissionType and CurrencyType each carry their own index, not one index covering both
		/// columns.
		/// </summary>
		[Indexed][Column("mission_type")]
		public string MissionType {get;set;}
		[Indexed]
		[Column("currency_type")]
		public string CurrencyType {get;set;}
		[Column("mission_name")]
		public string MissionName {get;set;}
		[Column("investment_icon")]
		public string InvestmentIcon {get;set;}
		[Column("decoration_id")]
		public int DecorationId {get;set;}
		[Column("blueprint_coin_portion")]
		public float BlueprintCoinPortion {get;set;}
		[Column("resource_id")]
		public int ResourceId {get;set;}
		/// <summary>
		/// The share-count bounds are independent ints with no ordering check here.
		/// </summary>
		[Column("resource_share_count_min")]
		public int ResourceShareCountMin {get;set;}
		[Column("resource_share_count_max")]
		public int ResourceShareCountMax {get;set;}
		[Column("resource_share_price")]
		public int ResourceSharePrice {get;set;}
	}
}

namespace EVL.Models.DB
{
	[Table("mission_zone")]
	public class MissionZone: IDataAccessObject
	{
		public MissionZone ()
		{
		}

		[AutoIncrement][Column("mission_zone_id")][PrimaryKey]
		public int MissionZoneId {get;set;}
		/// <summary>
		/// Accuracy and the four zone values are plain floats. This class neither orders the zones
		/// nor limits their range.
		/// </summary>
		[Column("accuracy")]
		public float Accuracy {get;set;}
		[Column("zone1")]
		public float Zone1 {get;set;}
		[Column("zone2")]
		public float Zone2 {get;set;}
		[Column("zone3")]
		public float Zone3 {get;set;}
		[Column("zone4")]
		public float Zone4 {get;set;}
	}
}

namespace EVL.Models.DB
{
	[Table("news")]
	public class News: IDataAccessObject
	{
		public News ()
		{
		}

		[AutoIncrement][Column("news_id")][PrimaryKey]
		public int NewsId {get;set;}
		[Column("news_type")]
		public string NewsType {get;set;}
		[Column("reference_id")]
		public int ReferenceId {get;set;}
		/// <summary>
		/// PriceChangeFactor is an int, so fractional factors cannot be stored.
		/// </summary>
		[Column("price_change_factor")]
		public int PriceChangeFactor {get;set;}
		[Column("text_en")]
		public string TextEN {get;set;}
		[Column("text_zhtw")]
		public string TextZHTW {get;set;}
		[Column("text_zhcn")]
		public string TextZHCN {get;set;}
	}
}

namespace EVL.Models.DB
{
	[Table("news_config")]
	public class NewsConfig: IDataAccessObject
	{
		public NewsConfig ()
		{
		}


		[Column("news_config_id")][PrimaryKey][AutoIncrement]
		public int NewsConfigId {get;set;}
		[Column("news_type")]
		public string NewsType {get;set;}
		/// <summary>
		/// One float chance per row, keyed only by the auto-increment id. Nothing here stops two
		/// rows from sharing the same NewsType.
		/// </summary>
		[Column("chance")]
		public float Chance {get;set;}
	}
}

namespace EVL.Models.DB
{
	[Table("npc_text")]
	public class NpcText: IDataAccessObject
	{
		public NpcText ()
		{
		}

		[AutoIncrement][Column("npc_text_id")][PrimaryKey]
		public int NpcTextId {get;set;}
		/// <summary>
		/// The text type and the character type are free strings, and neither column is indexed.
		/// </summary>
		[Column("npc_text_type")]
		public string NpcTextType {get;set;}
		[Column("character_type")]
		public string CharacterType {get;set;}
		[Column("text_en")]
		public string TextEN {get;set;}
		[Column("text_zhtw")]
		public string TextZHTW {get;set;}
		[Column("text_zhcn")]
		public string TextZHCN {get;set;}
	}
}

namespace EVL.Models.DB
{
	[Table("other_text")]
	public class OtherText: IDataAccessObject
	{
		public OtherText ()
		{
		}


		[Column("other_text_id")][PrimaryKey][AutoIncrement]
		public int OtherTextId {get;set;}
		[Column("other_text_type")]
		public string OtherTextType {get;set;}
		/// <summary>
		/// ReferenceId is a bare int, and SQLite does not check what it points to.
		/// </summary>
		[Column("reference_id")]
		public int ReferenceId {get;set;}
		[Column("text_en")]
		public string TextEN {get;set;}
		[Column("text_zhtw")]
		public string TextZHTW {get;set;}
		[Column("text_zhcn")]
		public string TextZHCN {get;set;}
	}
}

namespace EVL.Models.DB
{
	[Table("player_investment")]
	public class PlayerInvestment: IDataAccessObject
	{
		public PlayerInvestment ()
		{
		}


		[Column("player_investment_id")][PrimaryKey][AutoIncrement]
		public int PlayerInvestmentId {get;set;}

		[Column("investment_name")]
		public string InvestmentName {get;set;}
		[Column("investment_description")]
		public string InvestmentDescription {get;set;}
		[Column("icon")]
		public string Icon {get;set;}
		[Indexed][Column("investment_type")]
		public string InvestmentType {get;set;}
		[Column("unlock_currency_type")]
		public string UnlockCurrencyType {get;set;}
		[Column("unlock_currency_amount")]
		public long UnlockCurrencyAmount {get;set;}
		/// <summary>
		/// The max price column is declared before the min price column. Both are floats, and
		/// nothing here checks their order.
		/// </summary>
		[Column("unit_max_price")]
		public float UnitMaxPrice {get;set;}
		[Column("unit_min_price")]
		public float UnitMinPrice {get;set;}
		[Column("change_price_unit")]
		public float ChangePriceUnit {get;set;}
		/// <summary>
		/// UnitPerShare and MaxShareCount are ints with no range enforced in this class.
		/// </summary>
		[Column("unit_per_share")]
		public int UnitPerShare {get;set;}
		[Column("max_share_count")]
		public int MaxShareCount {get;set;}
		[Column("investment_refresh_time")]
		public int InvestmentRefreshTime {get;set;}
	}
}
