/*
 * Reads user achievement rows and writes them back. The DB rows from the last read are kept in a
 * dictionary keyed by UserAchievementId, so Save updates the same object GetAll loaded. GetAll
 * must therefore run before Save; a business object whose id is not cached is saved through a new
 * DB object.
 */
using System.Collections.Generic;
using System.Linq;
using Melsatra.Data;

namespace EVL.Models {
    public static class UserAchievementDao {
        private static Dictionary<int, DB.UserAchievement> _dbObjectDictionary = new Dictionary<int, DB.UserAchievement>();

        private static DB.UserAchievement Map(Business.UserAchievement userAchievement) {
            var dbObject = _dbObjectDictionary.ContainsKey(userAchievement.UserAchievementId) ? _dbObjectDictionary[userAchievement.UserAchievementId] : new DB.UserAchievement();

            dbObject.UserAchievementId = userAchievement.UserAchievementId;
            dbObject.AchievementType = userAchievement.AchievementType;
            dbObject.Rating = userAchievement.Rating;
            dbObject.Amount = userAchievement.Amount;

            return dbObject;
        }

        private static Business.UserAchievement Map(DB.UserAchievement userAchievement) {
            return new Business.UserAchievement {
                UserAchievementId = userAchievement.UserAchievementId,
                AchievementType = userAchievement.AchievementType,
                Rating = userAchievement.Rating,
                Amount = userAchievement.Amount
            };
        }

        public static IEnumerable<Business.UserAchievement> GetAll() {
            var dbObjects = Melsatra.Data.IDataAccessObjectExtensionMethods.Connection.Table<DB.UserAchievement>().ToList();
            _dbObjectDictionary = dbObjects.ToDictionary(x => x.UserAchievementId);
            // Select is lazy, so each enumeration of the result maps the rows again into new
            // business objects, and edits made during one pass are not seen in the next.
            return dbObjects.Select(x => Map(x));
        }

        public static void Save(this Business.UserAchievement userAchievement) {
            Map(userAchievement).Save();
        }
    }
}
