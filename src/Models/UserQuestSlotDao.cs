/*
 * Maps quest slot records between business and database row types and caches row objects keyed by
 * the Slot number. GetAll reloads the table and rebuilds the cache. Create, Save and Remove pass
 * through Map, so they use the cached row for a slot, and Remove then drops that slot from the
 * cache. Each slot number maps to at most one cached row, which carries its quest, dynamic quest,
 * henchman and action timing.
 */
using System.Collections.Generic;
using System.Linq;
using Melsatra.Data;

namespace EVL.Models {
    public static class UserQuestSlotDao {
        private static Dictionary<int, DB.UserQuestSlot> _dbObjectDictionary = new Dictionary<int, DB.UserQuestSlot>();

        private static DB.UserQuestSlot Map(Business.UserQuestSlot userQuestSlot) {
            // Keyed on Slot rather than a separate row id. Example: with slot 2 cached, mapping a
            // business slot 2 updates that instance, while slot 3 (uncached) gets a new, unstored
            // object.
            var dbObject = _dbObjectDictionary.ContainsKey(userQuestSlot.Slot) ? _dbObjectDictionary[userQuestSlot.Slot] : new DB.UserQuestSlot();

            dbObject.Slot = userQuestSlot.Slot;
            dbObject.QuestId = userQuestSlot.QuestId;
            dbObject.DynamicQuestId = userQuestSlot.DynamicQuestId;
            dbObject.HenchmanId = userQuestSlot.HenchmanId;
            dbObject.ActionType = userQuestSlot.ActionType;
            dbObject.ActionRemainTime = userQuestSlot.ActionRemainTime;

            return dbObject;
        }

        private static Business.UserQuestSlot Map(DB.UserQuestSlot userQuestSlot) {
            return new Business.UserQuestSlot {
                Slot = userQuestSlot.Slot,
                QuestId = userQuestSlot.QuestId,
                DynamicQuestId = userQuestSlot.DynamicQuestId,
                HenchmanId = userQuestSlot.HenchmanId,
                ActionType = userQuestSlot.ActionType,
                ActionRemainTime = userQuestSlot.ActionRemainTime
            };
        }

        public static IEnumerable<Business.UserQuestSlot> GetAll() {
            var dbObjects = Melsatra.Data.IDataAccessObjectExtensionMethods.Connection.Table<DB.UserQuestSlot>().ToList();
            // Throws if two rows share a Slot value, and discards any earlier cache.
            _dbObjectDictionary = dbObjects.ToDictionary(x => x.Slot);
            // Select is lazy, so the business objects are rebuilt on each enumeration.
            return dbObjects.Select(x => Map(x));
        }

        public static void Create(this Business.UserQuestSlot userQuestSlot) {
            var dbObject = Map(userQuestSlot);
            dbObject.Create();
            // Adding a slot that is already cached throws, so a slot is created again only after
            // Remove has dropped it.
            _dbObjectDictionary.Add(dbObject.Slot, dbObject);

            // Copies back the Slot the row holds after Create.
            userQuestSlot.Slot = dbObject.Slot;
        }

        public static void Save(this Business.UserQuestSlot userQuestSlot) {
            Map(userQuestSlot).Save();
        }

        public static void Remove(this Business.UserQuestSlot userQuestSlot) {
            Map(userQuestSlot).Remove();
            // Runs after the delete, so the slot can be created again without Add throwing.
            _dbObjectDictionary.Remove(userQuestSlot.Slot);
        }
    }
}
