/*
 * Reads whole config tables through the shared static Connection. Each GetAll runs Table<T>() for
 * one business type and copies every row into a List before returning, so callers can enumerate
 * the result more than once without a new query. Nothing is cached between calls: each call reads
 * the table again and builds new objects, and an empty table gives an empty list. Only
 * RushGemConfigDao sets an order; every other list comes back in whatever order the table query
 * yields. None of these classes writes rows.
 */
using System.Collections.Generic;
using System.Linq;

namespace EVL.Models {
    // Config tables: each business type joins its row, so the rows are read as business objects.
    public static class AchievementDao {
        public static IEnumerable<Business.Achievement> GetAll() {
            // The shared Connection must be open before any GetAll here runs, since each one reads
            // through that same static property.
            return Melsatra.Data.IDataAccessObjectExtensionMethods.Connection.Table<Business.Achievement>().ToList();
        }
    }

    public static class DecorationDao {
        public static IEnumerable<Business.Decoration> GetAll() {
            return Melsatra.Data.IDataAccessObjectExtensionMethods.Connection.Table<Business.Decoration>().ToList();
        }
    }

    public static class GeneralConfigDao {
        public static IEnumerable<Business.GeneralConfig> GetAll() {
            return Melsatra.Data.IDataAccessObjectExtensionMethods.Connection.Table<Business.GeneralConfig>().ToList();
        }
    }

    public static class HenchmanDao {
        public static IEnumerable<Business.Henchman> GetAll() {
            return Melsatra.Data.IDataAccessObjectExtensionMethods.Connection.Table<Business.Henchman>().ToList();
        }
    }

    public static class HenchmanSkillDao {
        public static IEnumerable<Business.HenchmanSkill> GetAll() {
            return Melsatra.Data.IDataAccessObjectExtensionMethods.Connection.Table<Business.HenchmanSkill>().ToList();
        }
    }

    public static class HenchmanSkillLevelDao {
        public static IEnumerable<Business.HenchmanSkillLevel> GetAll() {
            return Melsatra.Data.IDataAccessObjectExtensionMethods.Connection.Table<Business.HenchmanSkillLevel>().ToList();
        }
    }

    public static class HenchmanTextDao {
        /// <summary>
        /// HenchmanText, News, OtherText and UIText are declared among the player-state types but
        /// are read here like the config tables.
        /// </summary>
        public static IEnumerable<Business.HenchmanText> GetAll() {
            return Melsatra.Data.IDataAccessObjectExtensionMethods.Connection.Table<Business.HenchmanText>().ToList();
        }
    }

    public static class HenchmanUpgradeDao {
        public static IEnumerable<Business.HenchmanUpgrade> GetAll() {
            return Melsatra.Data.IDataAccessObjectExtensionMethods.Connection.Table<Business.HenchmanUpgrade>().ToList();
        }
    }

    public static class InitialConfigDao {
        public static IEnumerable<Business.InitialConfig> GetAll() {
            // Nothing limits this table to one row. A caller that expects a single initial config
            // must pick it from the list, and it gets an empty list if the table is empty.
            return Melsatra.Data.IDataAccessObjectExtensionMethods.Connection.Table<Business.InitialConfig>().ToList();
        }
    }

    public static class MailDao {
        public static IEnumerable<Business.Mail> GetAll() {
            // These rows are the mail definitions; the player's own mail rows are read by
            // UserMailDao and refer back here through MailId.
            return Melsatra.Data.IDataAccessObjectExtensionMethods.Connection.Table<Business.Mail>().ToList();
        }
    }

    public static class NewsDao {
        public static IEnumerable<Business.News> GetAll() {
            return Melsatra.Data.IDataAccessObjectExtensionMethods.Connection.Table<Business.News>().ToList();
        }
    }

    public static class OtherTextDao {
        public static IEnumerable<Business.OtherText> GetAll() {
            return Melsatra.Data.IDataAccessObjectExtensionMethods.Connection.Table<Business.OtherText>().ToList();
        }
    }

    public static class PlayerInvestmentDao {
        public static IEnumerable<Business.PlayerInvestment> GetAll() {
            return Melsatra.Data.IDataAccessObjectExtensionMethods.Connection.Table<Business.PlayerInvestment>().ToList();
        }
    }

    public static class PlayerSkillDao {
        public static IEnumerable<Business.PlayerSkill> GetAll() {
            // These are the player skill config rows; the player's level for each skill is a
            // user_player_skill row keyed by PlayerSkillId.
            return Melsatra.Data.IDataAccessObjectExtensionMethods.Connection.Table<Business.PlayerSkill>().ToList();
        }
    }

    public static class PlayerSkillUpgradeDao {
        public static IEnumerable<Business.PlayerSkillUpgrade> GetAll() {
            return Melsatra.Data.IDataAccessObjectExtensionMethods.Connection.Table<Business.PlayerSkillUpgrade>().ToList();
        }
    }

    public static class QuestDao {
        public static IEnumerable<Business.Quest> GetAll() {
            return Melsatra.Data.IDataAccessObjectExtensionMethods.Connection.Table<Business.Quest>().ToList();
        }
    }

    public static class QuestTaskDao {
        public static IEnumerable<Business.QuestTask> GetAll() {
            return Melsatra.Data.IDataAccessObjectExtensionMethods.Connection.Table<Business.QuestTask>().ToList();
        }
    }

    public static class QuestTaskTypeDao {
        public static IEnumerable<Business.QuestTaskType> GetAll() {
            return Melsatra.Data.IDataAccessObjectExtensionMethods.Connection.Table<Business.QuestTaskType>().ToList();
        }
    }

    /// <summary>
    /// Tiers from the smallest MaxPeriod to the largest.
    /// </summary>
    public static class RushGemConfigDao {
        public static IEnumerable<Business.RushGemConfig> GetAll() {
            // Because the sort runs before ToList, rows stored as 3600, 60 and 300 come back as
            // 60, 300, 3600, so a caller can scan upward from the smallest tier.
            return Melsatra.Data.IDataAccessObjectExtensionMethods.Connection.Table<Business.RushGemConfig>().OrderBy(x => x.MaxPeriod).ToList();
        }
    }

    public static class StoreProductDao {
        public static IEnumerable<Business.StoreProduct> GetAll() {
            // The bundle state a player holds is kept separately, in a user_store_product_bundle
            // row keyed to these products by StoreProductId.
            return Melsatra.Data.IDataAccessObjectExtensionMethods.Connection.Table<Business.StoreProduct>().ToList();
        }
    }

    public static class UITextDao {
        public static IEnumerable<Business.UIText> GetAll() {
            return Melsatra.Data.IDataAccessObjectExtensionMethods.Connection.Table<Business.UIText>().ToList();
        }
    }
}
