/*
 * Loads and saves the player's decoration rows, caching the last rows read by DecorationId so that
 * Save writes onto the loaded row. Because the key is the decoration's own id, the cache holds at
 * most one row per decoration, and GetAll throws if the table has two rows with the same
 * DecorationId.
 */
using System.Collections.Generic;
using System.Linq;
using Melsatra.Data;

namespace EVL.Models {
    public static class UserDecorationDao {
        private static Dictionary<int, DB.UserDecoration> _dbObjectDictionary = new Dictionary<int, DB.UserDecoration>();

        private static DB.UserDecoration Map(Business.UserDecoration userDecoration) {
            // A decoration missing from the cache, such as one not read by GetAll, gets a new DB
            // object that carries only DecorationId, BlueprintCount and IsOwned.
            var dbObject = _dbObjectDictionary.ContainsKey(userDecoration.DecorationId) ? _dbObjectDictionary[userDecoration.DecorationId] : new DB.UserDecoration();

            dbObject.DecorationId = userDecoration.DecorationId;
            dbObject.BlueprintCount = userDecoration.BlueprintCount;
            dbObject.IsOwned = userDecoration.IsOwned;

            return dbObject;
        }

        private static Business.UserDecoration Map(DB.UserDecoration userDecoration) {
            return new Business.UserDecoration {
                DecorationId = userDecoration.DecorationId,
                BlueprintCount = userDecoration.BlueprintCount,
                IsOwned = userDecoration.IsOwned
            };
        }

        public static IEnumerable<Business.UserDecoration> GetAll() {
            var dbObjects = Melsatra.Data.IDataAccessObjectExtensionMethods.Connection.Table<DB.UserDecoration>().ToList();
            _dbObjectDictionary = dbObjects.ToDictionary(x => x.DecorationId);
            return dbObjects.Select(x => Map(x));
        }

        public static void Save(this Business.UserDecoration userDecoration) {
            Map(userDecoration).Save();
        }
    }
}
