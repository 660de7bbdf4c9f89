/*
 * Loads and saves henchman spot rows, caching the rows read by UserHenchmanSpotId so that Save
 * writes onto the same DB object GetAll loaded. GetAll must run first for existing spots; an
 * unknown id gets a new DB object with HenchmanId, Spot and Show copied onto it.
 */
using System.Collections.Generic;
using System.Linq;
using Melsatra.Data;

namespace EVL.Models {
    public static class UserHenchmanSpotDao {
        private static Dictionary<int, DB.UserHenchmanSpot> _dbObjectDictionary = new Dictionary<int, DB.UserHenchmanSpot>();

        private static DB.UserHenchmanSpot Map(Business.UserHenchmanSpot userHenchmanSpot) {
            var dbObject = _dbObjectDictionary.ContainsKey(userHenchmanSpot.UserHenchmanSpotId) ? _dbObjectDictionary[userHenchmanSpot.UserHenchmanSpotId] : new DB.UserHenchmanSpot();

            dbObject.UserHenchmanSpotId = userHenchmanSpot.UserHenchmanSpotId;
            dbObject.HenchmanId = userHenchmanSpot.HenchmanId;
            dbObject.Spot = userHenchmanSpot.Spot;
            dbObject.Show = userHenchmanSpot.Show;

            return dbObject;
        }

        private static Business.UserHenchmanSpot Map(DB.UserHenchmanSpot userHenchmanSpot) {
            return new Business.UserHenchmanSpot {
                UserHenchmanSpotId = userHenchmanSpot.UserHenchmanSpotId,
                HenchmanId = userHenchmanSpot.HenchmanId,
                Spot = userHenchmanSpot.Spot,
                Show = userHenchmanSpot.Show
            };
        }

        public static IEnumerable<Business.UserHenchmanSpot> GetAll() {
            var dbObjects = Melsatra.Data.IDataAccessObjectExtensionMethods.Connection.Table<DB.UserHenchmanSpot>().ToList();
            // The cache is rebuilt on every GetAll, so rows from an earlier read are dropped, and
            // ToDictionary throws on a repeated UserHenchmanSpotId.
            _dbObjectDictionary = dbObjects.ToDictionary(x => x.UserHenchmanSpotId);
            return dbObjects.Select(x => Map(x));
        }

        public static void Save(this Business.UserHenchmanSpot userHenchmanSpot) {
            Map(userHenchmanSpot).Save();
        }
    }
}
