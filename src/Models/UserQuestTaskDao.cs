/*
 * Maps quest task records between business and database row types and caches row objects by
 * UserQuestTaskId in a static dictionary. GetAll reloads the full table into the cache, Create
 * adds the newly created row, and Save and Remove reach the row through Map. Each task row carries
 * its Slot, which links it to a quest slot, along with a QuestTaskId and a Value.
 */
using System.Collections.Generic;
using System.Linq;
using Melsatra.Data;

namespace EVL.Models {
    public static class UserQuestTaskDao {
        private static Dictionary<int, DB.UserQuestTask> _dbObjectDictionary = new Dictionary<int, DB.UserQuestTask>();

        private static DB.UserQuestTask Map(Business.UserQuestTask userQuestTask) {
            // A cached id returns that row with Slot, QuestTaskId and Value overwritten; an
            // unknown id gets a new row object that is not cached.
            var dbObject = _dbObjectDictionary.ContainsKey(userQuestTask.UserQuestTaskId) ? _dbObjectDictionary[userQuestTask.UserQuestTaskId] : new DB.UserQuestTask();

            dbObject.UserQuestTaskId = userQuestTask.UserQuestTaskId;
            dbObject.Slot = userQuestTask.Slot;
            dbObject.QuestTaskId = userQuestTask.QuestTaskId;
            dbObject.Value = userQuestTask.Value;

            return dbObject;
        }

        private static Business.UserQuestTask Map(DB.UserQuestTask userQuestTask) {
            return new Business.UserQuestTask {
                UserQuestTaskId = userQuestTask.UserQuestTaskId,
                Slot = userQuestTask.Slot,
                QuestTaskId = userQuestTask.QuestTaskId,
                Value = userQuestTask.Value
            };
        }

        public static IEnumerable<Business.UserQuestTask> GetAll() {
            var dbObjects = Melsatra.Data.IDataAccessObjectExtensionMethods.Connection.Table<DB.UserQuestTask>().ToList();
            // Throws on duplicate UserQuestTaskId values.
            _dbObjectDictionary = dbObjects.ToDictionary(x => x.UserQuestTaskId);
            return dbObjects.Select(x => Map(x));
        }

        public static void Create(this Business.UserQuestTask userQuestTask) {
            var dbObject = Map(userQuestTask);
            dbObject.Create();
            // Add throws if this id is already in the cache.
            _dbObjectDictionary.Add(dbObject.UserQuestTaskId, dbObject);

            // Passes the id held after Create back to the caller's object so later Save calls hit
            // the cached row.
            userQuestTask.UserQuestTaskId = dbObject.UserQuestTaskId;
        }

        public static void Save(this Business.UserQuestTask userQuestTask) {
            Map(userQuestTask).Save();
        }

        public static void Remove(this Business.UserQuestTask userQuestTask) {
            Map(userQuestTask).Remove();
        }
    }
}
