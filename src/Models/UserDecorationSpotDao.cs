using System.Collections.Generic;
using System.Linq;
using Melsatra.Data;

namespace EVL.Models {
    public static class UserDecorationSpotDao {
        private static Dictionary<int, DB.UserDecorationSpot> _dbObjectDictionary = new Dictionary<int, DB.UserDecorationSpot>();

        private static DB.UserDecorationSpot Map(Business.UserDecorationSpot userDecorationSpot) {
            var dbObject = _dbObjectDictionary.ContainsKey(userDecorationSpot.UserDecorationSpotId) ? _dbObjectDictionary[userDecorationSpot.UserDecorationSpotId] : new DB.UserDecorationSpot();

            dbObject.UserDecorationSpotId = userDecorationSpot.UserDecorationSpotId;
            dbObject.DecorationId = userDecorationSpot.DecorationId;
            dbObject.DecorationType = userDecorationSpot.DecorationType;
            dbObject.Show = userDecorationSpot.Show;
            dbObject.EarnCurrencyRemainTime = userDecorationSpot.EarnCurrencyRemainTime;

            return dbObject;
        }

        private static Business.UserDecorationSpot Map(DB.UserDecorationSpot userDecorationSpot) {
            return new Business.UserDecorationSpot {
                UserDecorationSpotId = userDecorationSpot.UserDecorationSpotId,
                DecorationId = userDecorationSpot.DecorationId,
                DecorationType = userDecorationSpot.DecorationType,
                Show = userDecorationSpot.Show,
                EarnCurrencyRemainTime = userDecorationSpot.EarnCurrencyRemainTime
            };
        }

        public static IEnumerable<Business.UserDecorationSpot> GetAll() {
            var dbObjects = Melsatra.Data.IDataAccessObjectExtensionMethods.Connection.Table<DB.UserDecorationSpot>().ToList();
            _dbObjectDictionary = dbObjects.ToDictionary(x => x.UserDecorationSpotId);
            return dbObjects.Select(x => Map(x));
        }

        public static void Create(this Business.UserDecorationSpot userDecorationSpot) {
            var dbObject = Map(userDecorationSpot);
            dbObject.Create();
            _dbObjectDictionary.Add(dbObject.UserDecorationSpotId, dbObject);

            userDecorationSpot.UserDecorationSpotId = dbObject.UserDecorationSpotId;
        }

        public static void Save(this Business.UserDecorationSpot userDecorationSpot) {
            Map(userDecorationSpot).Save();
        }
    }
}
