/*
 * Maps recommended henchman records between business and database row types and caches row objects
 * by UserRecommendHenchmanId. GetAll reads the whole table and replaces the cache. Create stores
 * the created row in it, and Save and Remove map through it before calling the row's own
 * persistence methods. Because Map copies every field onto the cached instance, that instance
 * always carries the values of the latest mapped business object.
 */
using System.Collections.Generic;
using System.Linq;
using Melsatra.Data;

namespace EVL.Models {
    public static class UserRecommendHenchmanDao {
        private static Dictionary<int, DB.UserRecommendHenchman> _dbObjectDictionary = new Dictionary<int, DB.UserRecommendHenchman>();

        private static DB.UserRecommendHenchman Map(Business.UserRecommendHenchman userRecommendHenchman) {
            // An id found in the cache returns the same row instance; otherwise a new one is built
            // and left out of the cache.
            var dbObject = _dbObjectDictionary.ContainsKey(userRecommendHenchman.UserRecommendHenchmanId) ? _dbObjectDictionary[userRecommendHenchman.UserRecommendHenchmanId] : new DB.UserRecommendHenchman();

            dbObject.UserRecommendHenchmanId = userRecommendHenchman.UserRecommendHenchmanId;
            dbObject.HenchmanId = userRecommendHenchman.HenchmanId;
            dbObject.ActionType = userRecommendHenchman.ActionType;
            dbObject.ActionRemainTime = userRecommendHenchman.ActionRemainTime;

            return dbObject;
        }

        private static Business.UserRecommendHenchman Map(DB.UserRecommendHenchman userRecommendHenchman) {
            return new Business.UserRecommendHenchman {
                UserRecommendHenchmanId = userRecommendHenchman.UserRecommendHenchmanId,
                HenchmanId = userRecommendHenchman.HenchmanId,
                ActionType = userRecommendHenchman.ActionType,
                ActionRemainTime = userRecommendHenchman.ActionRemainTime
            };
        }

        public static IEnumerable<Business.UserRecommendHenchman> GetAll() {
            var dbObjects = Melsatra.Data.IDataAccessObjectExtensionMethods.Connection.Table<DB.UserRecommendHenchman>().ToList();
            // Throws if two rows share an id; the previous cache is dropped.
            _dbObjectDictionary = dbObjects.ToDictionary(x => x.UserRecommendHenchmanId);
            // Lazy projection: each enumeration yields new business objects over the same cached
            // rows.
            return dbObjects.Select(x => Map(x));
        }

        public static void Create(this Business.UserRecommendHenchman userRecommendHenchman) {
            var dbObject = Map(userRecommendHenchman);
            dbObject.Create();
            // Keyed on the id present after Create; throws if that id is already cached.
            _dbObjectDictionary.Add(dbObject.UserRecommendHenchmanId, dbObject);

            // Writes the row's id back so later Save calls on this business object find the cached
            // row.
            userRecommendHenchman.UserRecommendHenchmanId = dbObject.UserRecommendHenchmanId;
        }

        public static void Save(this Business.UserRecommendHenchman userRecommendHenchman) {
            Map(userRecommendHenchman).Save();
        }

        public static void Remove(this Business.UserRecommendHenchman userRecommendHenchman) {
            // Maps through the cache first, so a loaded row is removed through the same instance
            // GetAll produced.
            Map(userRecommendHenchman).Remove();
        }
    }
}
