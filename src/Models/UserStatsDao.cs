/*
 * Converts the stats record between Business.UserStats and DB.UserStats. GetAll loads the table,
 * caches the loaded objects by UserStatsId and returns business copies. Save maps a business
 * object back onto the cached object with its id, or onto a new one if that id was never loaded,
 * and calls that object's Save.
 */
using System.Collections.Generic;
using System.Linq;
using Melsatra.Data;

namespace EVL.Models {
    public static class UserStatsDao {
        /// <summary>
        /// Keyed by UserStatsId and replaced on every GetAll.
        /// </summary>
        private static Dictionary<int, DB.UserStats> _dbObjectDictionary = new Dictionary<int, DB.UserStats>();

        private static DB.UserStats Map(Business.UserStats userStats) {
            // Reusing the loaded object means Save runs on the same instance GetAll read. An
            // unknown id gets a fresh object.
            var dbObject = _dbObjectDictionary.ContainsKey(userStats.UserStatsId) ? _dbObjectDictionary[userStats.UserStatsId] : new DB.UserStats();

            dbObject.UserStatsId = userStats.UserStatsId;
            dbObject.Paid = userStats.Paid;
            dbObject.MaxPlayerInvestmentProfit = userStats.MaxPlayerInvestmentProfit;
            dbObject.AchievementGems = userStats.AchievementGems;

            return dbObject;
        }

        private static Business.UserStats Map(DB.UserStats userStats) {
            return new Business.UserStats {
                UserStatsId = userStats.UserStatsId,
                Paid = userStats.Paid,
                MaxPlayerInvestmentProfit = userStats.MaxPlayerInvestmentProfit,
                AchievementGems = userStats.AchievementGems
            };
        }

        public static IEnumerable<Business.UserStats> GetAll() {
            var dbObjects = Melsatra.Data.IDataAccessObjectExtensionMethods.Connection.Table<DB.UserStats>().ToList();
            // A duplicate UserStatsId makes ToDictionary throw.
            _dbObjectDictionary = dbObjects.ToDictionary(x => x.UserStatsId);
            // The projection is deferred, so each enumeration builds new business objects.
            return dbObjects.Select(x => Map(x));
        }

        public static void Save(this Business.UserStats userStats) {
            // Extension method: called as userStats.Save(), including through
            // UserStatsDao.Save(UserStats).
            Map(userStats).Save();
        }
    }
}
