/*
 * Plain row classes that the SQLite4Unity3d object mapper turns into tables and back; the classes
 * hold no logic and share no state. Each class is tied to one table by its Table attribute, and
 * each property to one column by its Column attribute. When the mapper reads a row, it creates the
 * object with the parameterless constructor and then sets the properties. Where a key is marked
 * AutoIncrement, SQLite picks the key on insert. The other keyed classes need the caller to set
 * the key before saving.
 */
using System;
using Melsatra.Data;
using SQLite4Unity3d;

namespace EVL.Models.DB
{
  /// <summary>
  /// Each pattern row points at an investment through InvestmentId, stored as a plain number. No
  /// attribute here makes it a foreign key, so SQLite does not check that a matching investment
  /// exists.
  /// </summary>
  [Table("player_investment_pattern")]
  public class PlayerInvestmentPattern : IDataAccessObject
  {
    /// <summary>
    /// The mapper needs a public parameterless constructor to create instances while reading rows,
    /// so removing it, or adding only constructors that take arguments, breaks every query for this
    /// type.
    /// </summary>
    public PlayerInvestmentPattern()
    {
    }

    /// <summary>
    /// Writing PrimaryKey and AutoIncrement as separate attributes has the same effect as the
    /// combined form used in the other classes. On insert, the mapper leaves this column to SQLite
    /// and writes the new key back into the object.
    /// </summary>
    [PrimaryKey]
    [AutoIncrement]
    [Column("player_investment_pattern_id")]
    public int PlayerInvestmentPatternId { get; set; }

    [Column("investment_id")]
    public int InvestmentId { get; set; }

    [Column("pattern")]
    public int Pattern { get; set; }

    /// <summary>
    /// A float holds about seven significant digits. SQLite stores the column as a REAL double, so
    /// a value comes back as the nearest float, not always the exact number written.
    /// </summary>
    [Column("up_chance")]
    public float UpChance { get; set; }

    [Column("change_price_bound")]
    public int ChangePriceBound { get; set; }

    [Column("refresh_count")]
    public int RefreshCount { get; set; }

    [Column("weight")]
    public int Weight { get; set; }
  }

  /// <summary>
  /// The property name and the column name differ only in case and underscores, but only the string
  /// in Column reaches the database. Renaming a property is harmless, while changing a column
  /// string stops existing tables from matching.
  /// </summary>
  [Table("player_skill")]
  public class PlayerSkill : IDataAccessObject
  {
    public PlayerSkill()
    {
    }

    [PrimaryKey, AutoIncrement]
    [Column("player_skill_id")]
    public int PlayerSkillId { get; set; }

    /// <summary>
    /// "order" is an SQL keyword. The mapper's generated SQL handles it, but any hand-written query
    /// against this table must quote the column name.
    /// </summary>
    [Column("order")]
    public int Order { get; set; }

    [Column("name")]
    public string Name { get; set; }

    [Column("display_name")]
    public string DisplayName { get; set; }

    [Column("description")]
    public string Description { get; set; }

    [Column("icon")]
    public string Icon { get; set; }

    [Column("player_skill_type")]
    public string PlayerSkillType { get; set; }

    /// <summary>
    /// A skill's requirement is another skill's id plus a level, both plain ints with no
    /// constraint. Code that follows the chain must handle an id that matches no row, and an int
    /// column can never be null, so it always carries some number.
    /// </summary>
    [Column("require_player_skill_id")]
    public int RequirePlayerSkillId { get; set; }

    [Column("require_player_skill_level")]
    public int RequirePlayerSkillLevel { get; set; }
  }

  /// <summary>
  /// The class name says upgrade, but it maps to the table "player_skill_level": the table name
  /// is the one written here, whatever the class is named.
  /// </summary>
  [Table("player_skill_level")]
  public class PlayerSkillUpgrade : IDataAccessObject
  {
    public PlayerSkillUpgrade()
    {
    }

    [PrimaryKey, AutoIncrement]
    [Column("player_skill_upgrade_id")]
    public int PlayerSkillUpgradeId { get; set; }

    /// <summary>
    /// Two separate single-column indexes are declared, not one composite index, and neither is
    /// unique. Nothing stops two rows from having the same skill id and level, so a lookup by both
    /// may return more than one row.
    /// </summary>
    [Indexed]
    [Column("player_skill_id")]
    public int PlayerSkillId { get; set; }

    [Indexed]
    [Column("level")]
    public int Level { get; set; }

    [Column("upgrade_currency_type")]
    public string UpgradeCurrencyType { get; set; }

    /// <summary>
    /// The cost is a long and can go past the int limit of about 2.1 billion, up to about 9.2
    /// quintillion. Code that copies it into an int can overflow.
    /// </summary>
    [Column("upgrade_currency_cost")]
    public long UpgradeCurrencyCost { get; set; }

    [Column("amount")]
    public float Amount { get; set; }

    [Column("duration")]
    public int Duration { get; set; }

    [Column("cooldown_time")]
    public int CooldownTime { get; set; }
  }

  /// <summary>
  /// Quest rows link to earlier quests and to a reward henchman only by id numbers. Several reward
  /// and start amounts sit side by side in one row, and the property types give their ranges:
  /// CoinReward and StartCurrencyAmount are long, the other rewards are int.
  /// </summary>
  [Table("quest")]
  public class Quest : IDataAccessObject
  {
    public Quest()
    {
    }

    [PrimaryKey, AutoIncrement]
    [Column("quest_id")]
    public int QuestId { get; set; }

    /// <summary>
    /// A quest points back to its prerequisite by quest_id, with no constraint, so a chain is only
    /// as sound as the data loaded into the table.
    /// </summary>
    [Column("prerequisite_quest_id")]
    public int PrerequisiteQuestId { get; set; }

    [Column("name")]
    public string Name { get; set; }

    [Column("description")]
    public string Description { get; set; }

    [Column("success_text")]
    public string SuccessText { get; set; }

    [Column("fail_text")]
    public string FailText { get; set; }

    [Column("continent")]
    public string Continent { get; set; }

    [Column("icon")]
    public string Icon { get; set; }

    [Column("coin_reward")]
    public long CoinReward { get; set; }

    [Column("intel_reward")]
    public int IntelReward { get; set; }

    [Column("gem_reward")]
    public int GemReward { get; set; }

    [Column("phase_token_reward")]
    public int PhaseTokenReward { get; set; }

    [Column("reward_henchman_id")]
    public int RewardHenchmanId { get; set; }

    [Column("start_currency_type")]
    public string StartCurrencyType { get; set; }

    [Column("start_currency_amount")]
    public long StartCurrencyAmount { get; set; }

    [Column("start_period")]
    public int StartPeriod { get; set; }

    [Column("henchman_rank")]
    public int HenchmanRank { get; set; }

    [Column("override_accuracy")]
    public float OverrideAccuracy { get; set; }
  }

  /// <summary>
  /// Slot is a primary key without AutoIncrement, so the caller must set it. A plain insert that
  /// reuses an existing slot number fails on the SQLite primary key constraint, while an
  /// insert-or-replace overwrites that row.
  /// </summary>
  [Table("quest_slot")]
  public class QuestSlot : IDataAccessObject
  {
    public QuestSlot()
    {
    }

    [PrimaryKey]
    [Column("slot")]
    public int Slot { get; set; }

    [Column("quest_slot_type")]
    public string QuestSlotType { get; set; }

    [Column("prerequisite_quest_id")]
    public int PrerequisiteQuestId { get; set; }
  }

  /// <summary>
  /// A task row carries both quest_id and dynamic_quest_id. Neither is indexed or constrained, so
  /// finding a quest's tasks scans the table, and any rule that only one of the two is set is not
  /// enforced here.
  /// </summary>
  [Table("quest_task")]
  public class QuestTask : IDataAccessObject
  {
    public QuestTask()
    {
    }

    [PrimaryKey, AutoIncrement]
    [Column("quest_task_id")]
    public int QuestTaskId { get; set; }

    [Column("quest_id")]
    public int QuestId { get; set; }

    [Column("dynamic_quest_id")]
    public int DynamicQuestId { get; set; }
    
    [Column("task_type")]
    public string TaskType { get; set; }
    
    [Column("reference_value")]
    public long ReferenceValue { get; set; }
  }

  /// <summary>
  /// Task types are matched to tasks through the TaskType string, not through a key. Changing a
  /// spelling in one table and not the other breaks the match without any error from the database.
  /// </summary>
  [Table("quest_task_type")]
  public class QuestTaskType : IDataAccessObject
  {
    public QuestTaskType()
    {
    }

    [PrimaryKey, AutoIncrement]
    [Column("quest_task_type_id")]
    public int QuestTaskTypeId { get; set; }
    
    [Column("quest_type")]
    public string QuestType { get; set; }
    
    [Column("task_type")]
    public string TaskType { get; set; }
    
    [Column("description")]
    public string Description { get; set; }
    
    [Column("icon")]
    public string Icon { get; set; }
  }

  /// <summary>
  /// Each config row pairs a MaxPeriod with a float multiplier. How rows are chosen by period is up
  /// to the calling code, since no ordering or uniqueness is declared on MaxPeriod.
  /// </summary>
  [Table("rush_gem_config")]
  public class RushGemConfig : IDataAccessObject
  {
    public RushGemConfig()
    {
    }
    
    [PrimaryKey, AutoIncrement]
    [Column("rush_gem_config_id")]
    public int RushGemConfigId { get; set; }
    
    [Column("max_period")]
    public int MaxPeriod { get; set; }
    
    [Column("gem_multiplier")]
    public float GemMultiplier { get; set; }
  }

  /// <summary>
  /// Each localised string gets its own column: one for English, one for Traditional Chinese and
  /// one for Simplified Chinese. Supporting another language needs a new property and column in
  /// this class and in the other text tables below.
  /// </summary>
  [Table("schedule_notification")]
  public class ScheduleNotification : IDataAccessObject
  {
    public ScheduleNotification()
    {
    }

    [PrimaryKey, AutoIncrement]
    [Column("schedule_notification_id")]
    public int ScheduleNotificationId { get; set; }

    [Column("text_en")]
    public string TextEN { get; set; }

    [Column("text_zhtw")]
    public string TextZHTW { get; set; }

    [Column("text_zhcn")]
    public string TextZHCN { get; set; }
  }

  [Table("store_product")]
  public class StoreProduct : IDataAccessObject
  {
    public StoreProduct()
    {
    }

    [PrimaryKey, AutoIncrement]
    [Column("store_product_id")]
    public int StoreProductId { get; set; }

    [Column("name")]
    public string Name { get; set; }

    /// <summary>
    /// Indexed creates a non-unique index on the string column when the mapper creates the table,
    /// so lookups by product type avoid a full scan and many products can share one type.
    /// </summary>
    [Indexed]
    [Column("product_type")]
    public string ProductType { get; set; }

    [Column("duration")]
    public int Duration { get; set; }

    [Column("amount")]
    public float Amount { get; set; }

    [Column("bonus")]
    public string Bonus { get; set; }

    [Column("description")]
    public string Description { get; set; }

    [Column("sku")]
    public string Sku { get; set; }

    [Column("purchase_type")]
    public string PurchaseType { get; set; }

    [Column("purchase_cost")]
    public float PurchaseCost { get; set; }

    [Column("icon")]
    public string Icon { get; set; }

    [Column("bundle_duration")]
    public int BundleDuration { get; set; }

    [Column("bundle_value")]
    public string BundleValue { get; set; }
  }

  /// <summary>
  /// Bundle rows point at a StoreProduct by store_product_id. That column is not indexed, unlike
  /// CurrencyType, so gathering one product's bundle rows scans the whole table.
  /// </summary>
  [Table("store_product_bundle")]
  public class StoreProductBundle : IDataAccessObject
  {
    public StoreProductBundle()
    {
    }

    [PrimaryKey, AutoIncrement]
    [Column("store_product_bundle_id")]
    public int StoreProductBundleId { get; set; }

    [Column("store_product_id")]
    public int StoreProductId { get; set; }
    
    [Indexed]
    [Column("currency_type")]
    public string CurrencyType { get; set; }
    
    [Column("amount")]
    public long Amount { get; set; }
    
    [Column("henchman_id")]
    public int HenchmanId { get; set; }
    
    [Column("decoration_id")]
    public int DecorationId { get; set; }
  }
  
  /// <summary>
  /// Same layout as the other text tables: an auto-numbered key, a lookup name, then one column per
  /// language.
  /// </summary>
  [Table("tutorial_text")]
  public class TutorialText : IDataAccessObject
  {
    public TutorialText()
    {
    }

    [PrimaryKey, AutoIncrement]
    [Column("tutorial_text_id")]
    public int TutorialTextId { get; set; }

    [Column("tutorial_name")]
    public string TutorialName { get; set; }

    [Column("text_en")]
    public string TextEN { get; set; }

    [Column("text_zhtw")]
    public string TextZHTW { get; set; }

    [Column("text_zhcn")]
    public string TextZHCN { get; set; }
  }

  /// <summary>
  /// UITextName is not indexed or unique, so a lookup by name scans the table and can match more
  /// than one row.
  /// </summary>
  [Table("ui_text")]
  public class UIText : IDataAccessObject
  {
    public UIText()
    {
    }

    [PrimaryKey, AutoIncrement]
    [Column("ui_text_id")]
    public int UITextId { get; set; }

    [Column("ui_text_name")]
    public string UITextName { get; set; }

    [Column("text_en")]
    public string TextEN { get; set; }

    [Column("text_zhtw")]
    public string TextZHTW { get; set; }

    [Column("text_zhcn")]
    public string TextZHCN { get; set; }
  }

  /// <summary>
  /// Progress is kept as a long Amount next to an int Rating for each achievement type string. No
  /// uniqueness is declared, so repeated types are possible.
  /// </summary>
  [Table("user_achievement")]
  public class UserAchievement : IDataAccessObject
  {
    public UserAchievement()
    {
    }

    [PrimaryKey, AutoIncrement]
    [Column("user_achievement_id")]
    public int UserAchievementId { get; set; }

    [Column("achievement_type")]
    public string AchievementType { get; set; }
    
    [Column("rating")]
    public int Rating { get; set; }
    
    [Column("amount")]
    public long Amount { get; set; }
  }

  /// <summary>
  /// Agent state is saved as its current health and combat range. No attribute ties CurrentHealth
  /// to TotalHealth or CombatMin to CombatMax, so any limit between them has to be kept by the
  /// calling code.
  /// </summary>
  [Table("user_agent")]
  public class UserAgent : IDataAccessObject
  {
    public UserAgent()
    {
    }

    [PrimaryKey, AutoIncrement]
    [Column("user_agent_id")]
    public int UserAgentId { get; set; }

    [Column("agent_id")]
    public int AgentId { get; set; }

    [Column("action_type")]
    public string ActionType { get; set; }
    
    [Column("action_remain_time")]
    public int ActionRemainTime { get; set; }

    [Column("current_health")]
    public int CurrentHealth { get; set; }
    
    [Column("total_health")]
    public int TotalHealth { get; set; }
    
    [Column("combat_min")]
    public int CombatMin { get; set; }
    
    [Column("combat_max")]
    public int CombatMax { get; set; }
  }

  /// <summary>
  /// A buff is stored by type string with a float amount and an int remaining time. The table has
  /// no link to any owner row.
  /// </summary>
  [Table("user_buff")]
  public class UserBuff : IDataAccessObject
  {
    public UserBuff()
    {
    }

    [PrimaryKey, AutoIncrement]
    [Column("user_buff_id")]
    public int UserBuffId { get; set; }

    [Column("amount")]
    public float Amount { get; set; }
    
    [Column("buff_type")]
    public string BuffType { get; set; }
    
    [Column("remain_time")]
    public int RemainTime { get; set; }
  }

  /// <summary>
  /// The key here is AutoIncrement, so every insert adds a new row with a new UserId. Code that
  /// expects a single player record must update the row it read, not insert again.
  /// </summary>
  [Table("user_data")]
  public class UserData : IDataAccessObject
  {
    public UserData()
    {
    }

    [PrimaryKey, AutoIncrement]
    [Column("user_id")]
    public int UserId { get; set; }

    [Column("user_coin")]
    public long UserCoin { get; set; }
    
    [Column("user_gem")]
    public long UserGem { get; set; }
    
    [Column("user_intel")]
    public long UserIntel { get; set; }
    
    [Column("user_phase_token")]
    public long UserPhaseToken { get; set; }
    
    /// <summary>
    /// The mapper stores bool properties such as Inited as integers: 1 for true, 0 for false.
    /// </summary>
    [Column("inited")]
    public bool Inited { get; set; }
    
    /// <summary>
    /// How the mapper writes DateTime columns, as ticks or as text, depends on an option of the
    /// SQLite connection, not on this class. Changing that option makes existing rows read back
    /// wrongly.
    /// </summary>
    [Column("launch_time")]
    public DateTime LaunchTime { get; set; }
    
    [Column("launch_version")]
    public string LaunchVersion { get; set; }
    
    [Column("game_time")]
    public float GameTime { get; set; }
    
    [Column("sign_out_time")]
    public DateTime SignOutTime { get; set; }

    [Column("start_mission_remain_time")]
    public int StartMissionRemainTime { get; set; }

    [Column("finish_mission_remain_time")]
    public int FinishMissionRemainTime { get; set; }

    [Column("news_remain_time")]
    public int NewsRemainTime { get; set; }

    [Column("henchman_sleep_remain_time")]
    public int HenchmanSleepRemainTime { get; set; }

    [Column("ads_gem_remain_time")]
    public int AdsGemRemainTime { get; set; }

    /// <summary>
    /// OfflineVaultCoin is an int while UserCoin is a long, so an amount over about 2.1 billion
    /// fits the balance but not this field.
    /// </summary>
    [Column("offline_vault_coin")]
    public int OfflineVaultCoin { get; set; }

    [Column("gem_gacha_rank_4_count")]
    public int GemGachaRank4Count { get; set; }

    [Column("event_gacha_duplicate_count")]
    public int EventGachaDuplicateCount { get; set; }
  }

  /// <summary>
  /// DecorationId is set by the caller, not by SQLite, so there is at most one row per decoration,
  /// and a second plain insert with the same id fails.
  /// </summary>
  [Table("user_decoration")]
  public class UserDecoration : IDataAccessObject
  {
    public UserDecoration()
    {
    }

    [PrimaryKey]
    [Column("decoration_id")]
    public int DecorationId { get; set; }

    [Column("blueprint_count")]
    public int BlueprintCount { get; set; }

    [Column("is_owned")]
    public bool IsOwned { get; set; }
  }

  /// <summary>
  /// Spots are auto-numbered and refer to a decoration only by DecorationId, so the same decoration
  /// can sit in several spot rows.
  /// </summary>
  [Table("user_decoration_spot")]
  public class UserDecorationSpot : IDataAccessObject
  {
    public UserDecorationSpot()
    {
    }

    [PrimaryKey, AutoIncrement]
    [Column("user_decoration_spot_id")]
    public int UserDecorationSpotId { get; set; }

    [Column("decoration_id")]
    public int DecorationId { get; set; }
    
    [Column("decoration_type")]
    public string DecorationType { get; set; }
    
    [Column("show")]
    public bool Show { get; set; }
    
    [Column("earn_currency_remain_time")]
    public int EarnCurrencyRemainTime { get; set; }
  }

  /// <summary>
  /// Keyed by the event id itself, so each event has one row. BonusCollected is stored as 0 or 1.
  /// </summary>
  [Table("user_event")]
  public class UserEvent : IDataAccessObject
  {
    public UserEvent()
    {
    }

    [PrimaryKey]
    [Column("event_id")]
    public int EventId { get; set; }
    
    [Column("bonus_collected")]
    public bool BonusCollected { get; set; }
  }

  /// <summary>
  /// "index" is an SQL keyword, so hand-written queries on this table must quote that column. The
  /// mapper's own SQL handles it.
  /// </summary>
  [Table("user_evil_leader")]
  public class UserEvilLeader : IDataAccessObject
  {
    public UserEvilLeader()
    {
    }

    [PrimaryKey, AutoIncrement]
    [Column("user_evil_leader_id")]
    public int UserEvilLeaderId { get; set; }

    [Column("index")]
    public int Index { get; set; }

    [Column("amount")]
    public long Amount { get; set; }

    [Column("require_amount")]
    public long RequireAmount { get; set; }

    [Column("action_type")]
    public string ActionType { get; set; }

    [Column("action_remain_time")]
    public int ActionRemainTime { get; set; }

    [Column("next_require_amount")]
    public long NextRequireAmount { get; set; }
  }

  /// <summary>
  /// HenchmanId is a caller-set key, so there is one state row per henchman id. Health, action and
  /// earning timers are kept as separate int columns.
  /// </summary>
  [Table("user_henchman")]
  public class UserHenchman : IDataAccessObject
  {
    public UserHenchman()
    {
    }

    [PrimaryKey]
    [Column("henchman_id")]
    public int HenchmanId { get; set; }

    [Column("level")]
    public int Level { get; set; }

    [Column("skill_level")]
    public int SkillLevel { get; set; }

    [Column("earn_coin_remain_time")]
    public int EarnCoinRemainTime { get; set; }

    [Column("earn_intel_remain_time")]
    public int EarnIntelRemainTime { get; set; }

    [Column("earn_gem_remain_time")]
    public int EarnGemRemainTime { get; set; }

    [Column("action_remain_time")]
    public int ActionRemainTime { get; set; }

    [Column("action_type")]
    public string ActionType { get; set; }

    [Column("current_health")]
    public int CurrentHealth { get; set; }

    [Column("total_health")]
    public int TotalHealth { get; set; }

    [Column("is_owned")]
    public bool IsOwned { get; set; }
    
    [Column("is_new")]
    public bool IsNew { get; set; }
  }

  /// <summary>
  /// Spots are auto-numbered, and nothing here makes Spot or HenchmanId unique, so two rows can
  /// claim the same spot or the same henchman.
  /// </summary>
  [Table("user_henchman_spot")]
  public class UserHenchmanSpot : IDataAccessObject
  {
    public UserHenchmanSpot()
    {
    }

    [PrimaryKey, AutoIncrement]
    [Column("user_henchman_spot_id")]
    public int UserHenchmanSpotId { get; set; }

    [Column("henchman_id")]
    public int HenchmanId { get; set; }

    [Column("spot")]
    public int Spot { get; set; }
    
    [Column("show")]
    public bool Show { get; set; }
  }

  /// <summary>
  /// Each mail row refers to mail content by MailId and keeps its own amount, action state and ad
  /// flag.
  /// </summary>
  [Table("user_mail")]
  public class UserMail : IDataAccessObject
  {
    public UserMail()
    {
    }
    
    [PrimaryKey, AutoIncrement]
    [Column("user_mail_id")]
    public int UserMailId { get; set; }
    
    [Column("mail_id")]
    public int MailId { get; set; }
    
    [Column("amount")]
    public long Amount { get; set; }
    
    [Column("action_type")]
    public string ActionType { get; set; }
    
    [Column("action_remain_time")]
    public int ActionRemainTime { get; set; }
    
    [Column("ads_watched")]
    public bool AdsWatched { get; set; }
  }

  /// <summary>
  /// Both prices are longs. The row refers to a mission and a spot only by number, with no
  /// constraint.
  /// </summary>
  [Table("user_mission")]
  public class UserMission : IDataAccessObject
  {
    public UserMission()
    {
    }

    [PrimaryKey, AutoIncrement]
    [Column("user_mission_id")]
    public int UserMissionId { get; set; }

    [Column("mission_id")]
    public int MissionId { get; set; }

    [Column("spot")]
    public int Spot { get; set; }

    [Column("resource_share_count")]
    public int ResourceShareCount { get; set; }

    [Column("buy_price")]
    public long BuyPrice { get; set; }

    [Column("sell_price")]
    public long SellPrice { get; set; }
    
    [Column("finish_zone")]
    public int FinishZone { get; set; }

    [Column("action_type")]
    public string ActionType { get; set; }

    [Column("action_remain_time")]
    public int ActionRemainTime { get; set; }
  }

  /// <summary>
  /// A news record keeps the ids of the henchman, investment and decoration that the news refers
  /// to. These are non-nullable ints, so every record carries a number in each of them.
  /// </summary>
  [Table("user_news_record")]
  public class UserNewsRecord : IDataAccessObject
  {
    public UserNewsRecord()
    {
    }

    [PrimaryKey, AutoIncrement]
    [Column("user_news_record_id")]
    public int UserNewsRecordId { get; set; }

    [Column("news_id")]
    public int NewsId { get; set; }
    
    [Column("publish_game_time")]
    public float PublishGameTime { get; set; }
    
    [Column("henchman_id")]
    public int HenchmanId { get; set; }
    
    [Column("investment_id")]
    public int InvestmentId { get; set; }
    
    [Column("investment_amount")]
    public long InvestmentAmount { get; set; }
    
    [Column("decoration_id")]
    public int DecorationId { get; set; }

  }

  /// <summary>
  /// The key is auto-numbered. As with UserData, saving again by insert rather than update adds
  /// another player row.
  /// </summary>
  [Table("user_player")]
  public class UserPlayer : IDataAccessObject
  {
    public UserPlayer()
    {
    }

    [PrimaryKey, AutoIncrement]
    [Column("user_player_id")]
    public int UserPlayerId { get; set; }

    [Column("player_name")]
    public string PlayerName { get; set; }
    
    [Column("player_character_id")]
    public int PlayerCharacterId { get; set; }
    
    [Column("action_type")]
    public string ActionType { get; set; }
    
    [Column("action_remain_time")]
    public int ActionRemainTime { get; set; }
  }
}
