/*
 * Maps quest records between business and database row types and keeps a static cache of row
 * objects keyed by QuestId. GetAll rebuilds the cache from the full table. Create adds the new row
 * to it, and Save and Remove look the row up through Map. Because QuestId is both the quest
 * reference and the cache key, only one cached row per quest id can exist.
 */
using System.Collections.Generic;
using System.Linq;
using Melsatra.Data;

namespace EVL.Models {
    public static class UserQuestDao {
        private static Dictionary<int, DB.UserQuest> _dbObjectDictionary = new Dictionary<int, DB.UserQuest>();

        private static DB.UserQuest Map(Business.UserQuest userQuest) {
            // Reuses the cached row for this QuestId and overwrites all four fields on it; an
            // unknown id gets a new, uncached row object.
            var dbObject = _dbObjectDictionary.ContainsKey(userQuest.QuestId) ? _dbObjectDictionary[userQuest.QuestId] : new DB.UserQuest();

            dbObject.QuestId = userQuest.QuestId;
            dbObject.HenchmanId = userQuest.HenchmanId;
            dbObject.ActionType = userQuest.ActionType;
            dbObject.ActionRemainTime = userQuest.ActionRemainTime;

            return dbObject;
        }

        private static Business.UserQuest Map(DB.UserQuest userQuest) {
            return new Business.UserQuest {
                QuestId = userQuest.QuestId,
                HenchmanId = userQuest.HenchmanId,
                ActionType = userQuest.ActionType,
                ActionRemainTime = userQuest.ActionRemainTime
            };
        }

        public static IEnumerable<Business.UserQuest> GetAll() {
            var dbObjects = Melsatra.Data.IDataAccessObjectExtensionMethods.Connection.Table<DB.UserQuest>().ToList();
            // ToDictionary throws if the table holds two rows with the same QuestId.
            _dbObjectDictionary = dbObjects.ToDictionary(x => x.QuestId);
            // Lazy projection, so each pass over the result creates new business objects.
            return dbObjects.Select(x => Map(x));
        }

        public static void Create(this Business.UserQuest userQuest) {
            var dbObject = Map(userQuest);
            dbObject.Create();
            // Throws if the QuestId is still cached, which is the case until Remove runs for it.
            _dbObjectDictionary.Add(dbObject.QuestId, dbObject);

            // Writes back whatever QuestId the row holds after Create.
            userQuest.QuestId = dbObject.QuestId;
        }

        public static void Save(this Business.UserQuest userQuest) {
            Map(userQuest).Save();
        }

        /// <summary>
        /// Remove also drops the row from the cache, so the same QuestId can be created again.
        /// </summary>
        public static void Remove(this Business.UserQuest userQuest) {
            Map(userQuest).Remove();
            _dbObjectDictionary.Remove(userQuest.QuestId);
        }
    }
}
