/*
 * Gives the business layer its own type for each config table, with no added members, so each
 * value carries exactly the columns of its Models.DB row. ConfigDao reads every one of these
 * tables directly as these types.
 */
namespace EVL.Business {
    // Config tables: each joins its row, and the save maps it by the row's attributes.
    public class Achievement : Models.DB.Achievement { }
    public class Decoration : Models.DB.Decoration { }
    public class GeneralConfig : Models.DB.GeneralConfig { }
    public class Henchman : Models.DB.Henchman { }
    public class HenchmanSkill : Models.DB.HenchmanSkill { }
    public class HenchmanSkillLevel : Models.DB.HenchmanSkillLevel { }
    public class HenchmanUpgrade : Models.DB.HenchmanUpgrade { }
    public class InitialConfig : Models.DB.InitialConfig { }
    public class Mail : Models.DB.Mail { }
    public class PlayerInvestment : Models.DB.PlayerInvestment { }
    public class PlayerSkill : Models.DB.PlayerSkill { }
    public class PlayerSkillUpgrade : Models.DB.PlayerSkillUpgrade { }
    public class Quest : Models.DB.Quest { }
    public class QuestTask : Models.DB.QuestTask { }
    public class QuestTaskType : Models.DB.QuestTaskType { }
    /// <summary>
    /// RushGemConfig is the only one of these tables that its dao returns in a set order, sorted by
    /// MaxPeriod.
    /// </summary>
    public class RushGemConfig : Models.DB.RushGemConfig { }
    public class StoreProduct : Models.DB.StoreProduct { }
}
