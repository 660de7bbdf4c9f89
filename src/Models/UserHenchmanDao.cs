/*
 * Moves the player's henchman rows, one per HenchmanId, between DB and business objects. GetAll
 * reads the table, caches the rows by HenchmanId and returns a lazy mapping. Save copies all
 * twelve fields onto the cached row for that henchman, or onto a new one, and saves it. Both Map
 * methods carry the same twelve fields, so a new field must be added to both.
 */
using System.Collections.Generic;
using System.Linq;
using Melsatra.Data;

namespace EVL.Models {
    public static class UserHenchmanDao {
        private static Dictionary<int, DB.UserHenchman> _dbObjectDictionary = new Dictionary<int, DB.UserHenchman>();

        private static DB.UserHenchman Map(Business.UserHenchman userHenchman) {
            // Because the cache is keyed by HenchmanId, a henchman saved before any GetAll, or
            // added since the last one, is written from a new DB object. That object is not put
            // into the cache, so each later Save of it builds a new one again.
            var dbObject = _dbObjectDictionary.ContainsKey(userHenchman.HenchmanId) ? _dbObjectDictionary[userHenchman.HenchmanId] : new DB.UserHenchman();

            dbObject.HenchmanId = userHenchman.HenchmanId;
            dbObject.Level = userHenchman.Level;
            dbObject.SkillLevel = userHenchman.SkillLevel;
            dbObject.EarnCoinRemainTime = userHenchman.EarnCoinRemainTime;
            dbObject.EarnIntelRemainTime = userHenchman.EarnIntelRemainTime;
            dbObject.EarnGemRemainTime = userHenchman.EarnGemRemainTime;
            dbObject.ActionRemainTime = userHenchman.ActionRemainTime;
            dbObject.ActionType = userHenchman.ActionType;
            dbObject.CurrentHealth = userHenchman.CurrentHealth;
            dbObject.TotalHealth = userHenchman.TotalHealth;
            dbObject.IsOwned = userHenchman.IsOwned;
            dbObject.IsNew = userHenchman.IsNew;

            return dbObject;
        }

        private static Business.UserHenchman Map(DB.UserHenchman userHenchman) {
            return new Business.UserHenchman {
                HenchmanId = userHenchman.HenchmanId,
                Level = userHenchman.Level,
                SkillLevel = userHenchman.SkillLevel,
                EarnCoinRemainTime = userHenchman.EarnCoinRemainTime,
                EarnIntelRemainTime = userHenchman.EarnIntelRemainTime,
                EarnGemRemainTime = userHenchman.EarnGemRemainTime,
                ActionRemainTime = userHenchman.ActionRemainTime,
                ActionType = userHenchman.ActionType,
                CurrentHealth = userHenchman.CurrentHealth,
                TotalHealth = userHenchman.TotalHealth,
                IsOwned = userHenchman.IsOwned,
                IsNew = userHenchman.IsNew
            };
        }

        public static IEnumerable<Business.UserHenchman> GetAll() {
            var dbObjects = Melsatra.Data.IDataAccessObjectExtensionMethods.Connection.Table<DB.UserHenchman>().ToList();
            _dbObjectDictionary = dbObjects.ToDictionary(x => x.HenchmanId);
            // Each enumeration maps the rows again; Business.UserData.FightingHenchman holds one
            // of these business objects, not the cached DB row.
            return dbObjects.Select(x => Map(x));
        }

        public static void Save(this Business.UserHenchman userHenchman) {
            Map(userHenchman).Save();
        }
    }
}
