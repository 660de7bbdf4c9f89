/*
 * Converts player records between Business.UserPlayer and DB.UserPlayer and saves them. GetAll
 * reads the whole table from the shared connection, caches each loaded DB.UserPlayer by
 * UserPlayerId and returns business copies. Save maps back onto the cached object with the same id
 * and calls that object's own Save, so GetAll has to run first for Save to reach the loaded
 * instance.
 */
using System.Collections.Generic;
using System.Linq;
using Melsatra.Data;

namespace EVL.Models {
    public static class UserPlayerDao {
        /// <summary>
        /// Keyed by UserPlayerId. Each GetAll replaces it as a whole, so it only ever holds the
        /// objects from the latest load.
        /// </summary>
        private static Dictionary<int, DB.UserPlayer> _dbObjectDictionary = new Dictionary<int, DB.UserPlayer>();

        private static DB.UserPlayer Map(Business.UserPlayer userPlayer) {
            // An id the cache lacks, including any id when GetAll has not run yet, gets a new
            // object, and every field below is then set on it.
            var dbObject = _dbObjectDictionary.ContainsKey(userPlayer.UserPlayerId) ? _dbObjectDictionary[userPlayer.UserPlayerId] : new DB.UserPlayer();

            dbObject.UserPlayerId = userPlayer.UserPlayerId;
            dbObject.PlayerName = userPlayer.PlayerName;
            dbObject.PlayerCharacterId = userPlayer.PlayerCharacterId;
            dbObject.ActionType = userPlayer.ActionType;
            dbObject.ActionRemainTime = userPlayer.ActionRemainTime;

            return dbObject;
        }

        private static Business.UserPlayer Map(DB.UserPlayer userPlayer) {
            return new Business.UserPlayer {
                UserPlayerId = userPlayer.UserPlayerId,
                PlayerName = userPlayer.PlayerName,
                PlayerCharacterId = userPlayer.PlayerCharacterId,
                ActionType = userPlayer.ActionType,
                ActionRemainTime = userPlayer.ActionRemainTime
            };
        }

        public static IEnumerable<Business.UserPlayer> GetAll() {
            var dbObjects = Melsatra.Data.IDataAccessObjectExtensionMethods.Connection.Table<DB.UserPlayer>().ToList();
            // ToDictionary throws on a duplicate UserPlayerId.
            _dbObjectDictionary = dbObjects.ToDictionary(x => x.UserPlayerId);
            // Select runs lazily, so every enumeration of the result maps the loaded list again
            // into new business objects.
            return dbObjects.Select(x => Map(x));
        }

        public static void Save(this Business.UserPlayer userPlayer) {
            // As an extension method this is called as userPlayer.Save(), and it forwards to the
            // mapped object's Save.
            Map(userPlayer).Save();
        }
    }
}
