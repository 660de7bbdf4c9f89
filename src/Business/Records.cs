/*
 * Gives each row type of the player's state a business-layer name with no added members.
 * HenchmanText, News, OtherText and UIText are read as these types by ConfigDao, the same way as
 * the config tables.
 */
namespace EVL.Business {
    // Tables the player's state holds and no view reads: each joins its row.
    public class Agent : Models.DB.Agent { }
    public class AgentText : Models.DB.AgentText { }
    public class CoinGachaConfig : Models.DB.CoinGachaConfig { }
    public class DynamicQuest : Models.DB.DynamicQuest { }
    public class EventData : Models.DB.EventData { }
    public class EvilLeader : Models.DB.EvilLeader { }
    public class HenchmanCountConfig : Models.DB.HenchmanCountConfig { }
    public class HenchmanRankConfig : Models.DB.HenchmanRankConfig { }
    public class HenchmanText : Models.DB.HenchmanText { }
    public class Mission : Models.DB.Mission { }
    public class MissionZone : Models.DB.MissionZone { }
    public class News : Models.DB.News { }
    public class NewsConfig : Models.DB.NewsConfig { }
    public class NpcText : Models.DB.NpcText { }
    public class OtherText : Models.DB.OtherText { }
    public class PlayerInvestmentPattern : Models.DB.PlayerInvestmentPattern { }
    public class QuestSlot : Models.DB.QuestSlot { }
    public class ScheduleNotification : Models.DB.ScheduleNotification { }
    public class StoreProductBundle : Models.DB.StoreProductBundle { }
    public class TutorialText : Models.DB.TutorialText { }
    public class UIText : Models.DB.UIText { }
    public class UserBuff : Models.DB.UserBuff { }
    public class UserEvent : Models.DB.UserEvent { }
    public class UserEvilLeader : Models.DB.UserEvilLeader { }
    public class UserMission : Models.DB.UserMission { }
    public class UserNewsRecord : Models.DB.UserNewsRecord { }
    /// <summary>
    /// Through its row, UserStoreProductBundle pairs a StoreProductId with a RemainTime countdown.
    /// </summary>
    public class UserStoreProductBundle : Models.DB.UserStoreProductBundle { }
}
