/*
 * Declares the SQLite row types for player records and for several config tables. Each class maps
 * to one table through the Table and Column attributes and implements IDataAccessObject as the
 * data layer expects. Keys are either AutoIncrement ids, which SQLite assigns on insert, or
 * caller-chosen keys (skill id, quest id, slot, tutorial name) that allow exactly one row per
 * value. Related rows link only through plain id columns; no foreign keys are declared. The empty
 * constructors let the library create each row object when it reads the table.
 */
using System;
using Melsatra.Data;
using SQLite4Unity3d;

namespace EVL.Models.DB
{
  [Table("user_player_investment")]
  public class UserPlayerInvestment : IDataAccessObject
  {
    /// <summary>
    /// When the library reads user_player_investment, it builds each row through this parameterless
    /// constructor and then fills the columns.
    /// </summary>
    public UserPlayerInvestment()
    {
    }

    [PrimaryKey, AutoIncrement]
    [Column("user_player_investment_id")]
    public int UserPlayerInvestmentId { get; set; }

    [Column("investment_id")]
    public int InvestmentId { get; set; }

    [Column("share_count")]
    public int ShareCount { get; set; }

    [Column("buy_price")]
    public float BuyPrice { get; set; }

    [Column("current_price")]
    public float CurrentPrice { get; set; }

    /// <summary>
    /// ChartPrice1 to ChartPrice4 are four stored chart price points, kept beside BuyPrice and
    /// CurrentPrice, each in its own float column.
    /// </summary>
    [Column("chart_price_1")]
    public float ChartPrice1 { get; set; }

    [Column("chart_price_2")]
    public float ChartPrice2 { get; set; }

    [Column("chart_price_3")]
    public float ChartPrice3 { get; set; }

    [Column("chart_price_4")]
    public float ChartPrice4 { get; set; }

    [Column("remain_refresh_time")]
    public int RemainRefreshTime { get; set; }

    [Column("current_pattern")]
    public int CurrentPattern { get; set; }

    [Column("remain_pattern_count")]
    public int RemainPatternCount { get; set; }

    /// <summary>
    /// Each holding row carries its own Unlocked flag and linked NewsId.
    /// </summary>
    [Column("unlocked")]
    public bool Unlocked { get; set; }

    [Column("news_id")]
    public int NewsId { get; set; }
  }

  [Table("user_player_skill")]
  public class UserPlayerSkill : IDataAccessObject
  {
    public UserPlayerSkill()
    {
    }

    /// <summary>
    /// The key is not AutoIncrement, so the caller sets PlayerSkillId. The table holds at most one
    /// row per player skill, and inserting a second row with the same id conflicts.
    /// </summary>
    [PrimaryKey]
    [Column("player_skill_id")]
    public int PlayerSkillId { get; set; }

    [Column("level")]
    public int Level { get; set; }

    [Column("action_type")]
    public string ActionType { get; set; }

    [Column("action_remain_time")]
    public int ActionRemainTime { get; set; }
  }

  [Table("user_quest")]
  public class UserQuest : IDataAccessObject
  {
    public UserQuest()
    {
    }

    /// <summary>
    /// QuestId is both the key and the quest the row tracks, so each quest has at most one
    /// user_quest row.
    /// </summary>
    [PrimaryKey]
    [Column("quest_id")]
    public int QuestId { get; set; }

    [Column("henchman_id")]
    public int HenchmanId { get; set; }

    [Column("action_type")]
    public string ActionType { get; set; }

    [Column("action_remain_time")]
    public int ActionRemainTime { get; set; }
  }

  [Table("user_quest_slot")]
  public class UserQuestSlot : IDataAccessObject
  {
    public UserQuestSlot()
    {
    }

    /// <summary>
    /// Slot is the key, so a slot holds one row at a time, with QuestId and DynamicQuestId stored
    /// side by side as plain ints.
    /// </summary>
    [PrimaryKey]
    [Column("slot")]
    public int Slot { get; set; }

    [Column("quest_id")]
    public int QuestId { get; set; }

    [Column("dynamic_quest_id")]
    public int DynamicQuestId { get; set; }

    [Column("henchman_id")]
    public int HenchmanId { get; set; }

    [Column("action_type")]
    public string ActionType { get; set; }

    [Column("action_remain_time")]
    public int ActionRemainTime { get; set; }
  }

  [Table("user_quest_task")]
  public class UserQuestTask : IDataAccessObject
  {
    public UserQuestTask()
    {
    }

    [PrimaryKey, AutoIncrement]
    [Column("user_quest_task_id")]
    public int UserQuestTaskId { get; set; }

    /// <summary>
    /// Slot ties this task progress row to a user_quest_slot row, and Value is a long, so it can
    /// hold counts beyond the int range.
    /// </summary>
    [Column("slot")]
    public int Slot { get; set; }

    [Column("quest_task_id")]
    public int QuestTaskId { get; set; }

    [Column("value")]
    public long Value { get; set; }
  }

  [Table("user_recommend_henchman")]
  public class UserRecommendHenchman : IDataAccessObject
  {
    public UserRecommendHenchman()
    {
    }

    [PrimaryKey, AutoIncrement]
    [Column("user_recommend_henchman_id")]
    public int UserRecommendHenchmanId { get; set; }

    [Column("henchman_id")]
    public int HenchmanId { get; set; }

    [Column("action_type")]
    public string ActionType { get; set; }

    [Column("action_remain_time")]
    public int ActionRemainTime { get; set; }
  }

  [Table("user_salesman")]
  public class UserSalesman : IDataAccessObject
  {
    public UserSalesman()
    {
    }

    [PrimaryKey, AutoIncrement]
    [Column("user_salesman_id")]
    public int UserSalesmanId { get; set; }

    [Column("decoration_id")]
    public int DecorationId { get; set; }

    [Column("action_type")]
    public string ActionType { get; set; }

    [Column("action_remain_time")]
    public int ActionRemainTime { get; set; }

    /// <summary>
    /// The share of the price still paid: 0.8 sells at 80%, shown as 20% off.
    /// </summary>
    [Column("discount")]
    public float Discount { get; set; }
  }

  /// <summary>
  /// One row per achievement type and rating step; a user achievement of that type aims at the
  /// row one rating above its own.
  /// </summary>
  [Table("achievement")]
  public class Achievement : IDataAccessObject
  {
    public Achievement()
    {
    }

    [PrimaryKey, AutoIncrement]
    [Column("achievement_id")]
    public int AchievementId { get; set; }

    [Column("achievement_type")]
    public string AchievementType { get; set; }

    [Column("rating")]
    public int Rating { get; set; }

    [Column("amount")]
    public long Amount { get; set; }

    [Column("reward_type")]
    public string RewardType { get; set; }

    [Column("reward_amount")]
    public int RewardAmount { get; set; }

    [Column("icon")]
    public string Icon { get; set; }
  }

  [Table("user_stats")]
  public class UserStats : IDataAccessObject
  {
    public UserStats()
    {
    }

    /// <summary>
    /// This row has the same four fields as the plain Business.UserStats class.
    /// </summary>
    [PrimaryKey, AutoIncrement]
    [Column("user_stats_id")]
    public int UserStatsId { get; set; }

    [Column("paid")]
    public bool Paid { get; set; }

    [Column("max_player_investment_profit")]
    public long MaxPlayerInvestmentProfit { get; set; }

    [Column("achievement_gems")]
    public long AchievementGems { get; set; }
  }

  [Table("user_tutorial")]
  public class UserTutorial : IDataAccessObject
  {
    public UserTutorial()
    {
    }

    /// <summary>
    /// The key is the tutorial's string name, so each named tutorial has exactly one row holding
    /// its ActionType.
    /// </summary>
    [PrimaryKey]
    [Column("tutorial_name")]
    public string TutorialName { get; set; }

    [Column("action_type")]
    public string ActionType { get; set; }
  }

  [Table("agent")]
  public class Agent : IDataAccessObject
  {
    public Agent()
    {
    }

    [PrimaryKey, AutoIncrement]
    [Column("agent_id")]
    public int AgentId { get; set; }

    [Column("name")]
    public string Name { get; set; }

    /// <summary>
    /// Health, CombatMin and CombatMax are per-agent values; a UserAgent keeps its own TotalHealth,
    /// CombatMin and CombatMax as separate fields.
    /// </summary>
    [Column("health")]
    public int Health { get; set; }

    [Column("combat_min")]
    public int CombatMin { get; set; }

    [Column("combat_max")]
    public int CombatMax { get; set; }
  }

  [Table("agent_text")]
  public class AgentText : IDataAccessObject
  {
    public AgentText()
    {
    }

    [PrimaryKey, AutoIncrement]
    [Column("agent_text_id")]
    public int AgentTextId { get; set; }

    [Column("agent_id")]
    public int AgentId { get; set; }

    [Column("agent_text_type")]
    public string AgentTextType { get; set; }

    /// <summary>
    /// There is one row per agent and text type, and each language sits in its own TextEN, TextZHTW
    /// or TextZHCN column, so adding a language needs a new column.
    /// </summary>
    [Column("text_en")]
    public string TextEN { get; set; }

    [Column("text_zhtw")]
    public string TextZHTW { get; set; }

    [Column("text_zhcn")]
    public string TextZHCN { get; set; }
  }

  /// <summary>
  /// Event rows; event_item rows name them by EventId.
  /// </summary>
  [Table("event")]
  public class EventData : IDataAccessObject
  {
    public EventData()
    {
    }

    [PrimaryKey, AutoIncrement]
    [Column("event_id")]
    public int EventId { get; set; }

    [Column("name")]
    public string Name { get; set; }

    [Column("start_time")]
    public DateTime StartTime { get; set; }

    [Column("end_time")]
    public DateTime EndTime { get; set; }
  }

  [Table("user_store_product_bundle")]
  public class UserStoreProductBundle : IDataAccessObject
  {
    public UserStoreProductBundle()
    {
    }

    [PrimaryKey, AutoIncrement]
    [Column("user_store_product_bundle_id")]
    public int UserStoreProductBundleId { get; set; }

    /// <summary>
    /// StoreProductId refers to a StoreProduct config row, and RemainTime is this bundle's own int
    /// countdown.
    /// </summary>
    [Column("store_product_id")]
    public int StoreProductId { get; set; }

    [Column("remain_time")]
    public int RemainTime { get; set; }
  }
}
