/*
 * Maps player skill records between business and database row types and caches row objects by
 * PlayerSkillId in a static dictionary that GetAll rebuilds from the full table. Create, Save and
 * Remove all go through Map, so they act on the cached row for that id. Remove also drops the id
 * from the cache after the row is deleted, so the cache follows the table.
 */
using System.Collections.Generic;
using System.Linq;
using Melsatra.Data;

namespace EVL.Models {
    public static class UserPlayerSkillDao {
        private static Dictionary<int, DB.UserPlayerSkill> _dbObjectDictionary = new Dictionary<int, DB.UserPlayerSkill>();

        private static DB.UserPlayerSkill Map(Business.UserPlayerSkill userPlayerSkill) {
            // If the id is not cached, this returns a new row object and does not store it, so a
            // Save before GetAll or Create writes through an uncached object.
            var dbObject = _dbObjectDictionary.ContainsKey(userPlayerSkill.PlayerSkillId) ? _dbObjectDictionary[userPlayerSkill.PlayerSkillId] : new DB.UserPlayerSkill();

            dbObject.PlayerSkillId = userPlayerSkill.PlayerSkillId;
            dbObject.Level = userPlayerSkill.Level;
            dbObject.ActionType = userPlayerSkill.ActionType;
            dbObject.ActionRemainTime = userPlayerSkill.ActionRemainTime;

            return dbObject;
        }

        private static Business.UserPlayerSkill Map(DB.UserPlayerSkill userPlayerSkill) {
            return new Business.UserPlayerSkill {
                PlayerSkillId = userPlayerSkill.PlayerSkillId,
                Level = userPlayerSkill.Level,
                ActionType = userPlayerSkill.ActionType,
                ActionRemainTime = userPlayerSkill.ActionRemainTime
            };
        }

        public static IEnumerable<Business.UserPlayerSkill> GetAll() {
            var dbObjects = Melsatra.Data.IDataAccessObjectExtensionMethods.Connection.Table<DB.UserPlayerSkill>().ToList();
            // Throws on duplicate PlayerSkillId values and replaces any earlier cache contents.
            _dbObjectDictionary = dbObjects.ToDictionary(x => x.PlayerSkillId);
            return dbObjects.Select(x => Map(x));
        }

        public static void Create(this Business.UserPlayerSkill userPlayerSkill) {
            var dbObject = Map(userPlayerSkill);
            dbObject.Create();
            // Add throws if this PlayerSkillId is already cached, for example when a skill is
            // created twice without Remove.
            _dbObjectDictionary.Add(dbObject.PlayerSkillId, dbObject);

            userPlayerSkill.PlayerSkillId = dbObject.PlayerSkillId;
        }

        public static void Save(this Business.UserPlayerSkill userPlayerSkill) {
            Map(userPlayerSkill).Save();
        }

        public static void Remove(this Business.UserPlayerSkill userPlayerSkill) {
            Map(userPlayerSkill).Remove();
            // Runs after the delete, so a later Map for this id builds a fresh row object and does
            // not reuse the removed one.
            _dbObjectDictionary.Remove(userPlayerSkill.PlayerSkillId);
        }
    }
}
