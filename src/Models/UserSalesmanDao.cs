/*
 * Maps salesman records, including a Discount value, between business and database row types and
 * caches row objects by UserSalesmanId. GetAll rebuilds the cache from the full table, and Create
 * adds each new row. Save and Remove reuse the cached row through Map, so they only reach a loaded
 * or created instance when GetAll or Create has run for that id.
 */
using System.Collections.Generic;
using System.Linq;
using Melsatra.Data;

namespace EVL.Models {
    public static class UserSalesmanDao {
        private static Dictionary<int, DB.UserSalesman> _dbObjectDictionary = new Dictionary<int, DB.UserSalesman>();

        private static DB.UserSalesman Map(Business.UserSalesman userSalesman) {
            // A cached id returns that row with all five fields overwritten; any other id gets a
            // new, uncached row object.
            var dbObject = _dbObjectDictionary.ContainsKey(userSalesman.UserSalesmanId) ? _dbObjectDictionary[userSalesman.UserSalesmanId] : new DB.UserSalesman();

            dbObject.UserSalesmanId = userSalesman.UserSalesmanId;
            dbObject.DecorationId = userSalesman.DecorationId;
            dbObject.ActionType = userSalesman.ActionType;
            dbObject.ActionRemainTime = userSalesman.ActionRemainTime;
            dbObject.Discount = userSalesman.Discount;

            return dbObject;
        }

        private static Business.UserSalesman Map(DB.UserSalesman userSalesman) {
            return new Business.UserSalesman {
                UserSalesmanId = userSalesman.UserSalesmanId,
                DecorationId = userSalesman.DecorationId,
                ActionType = userSalesman.ActionType,
                ActionRemainTime = userSalesman.ActionRemainTime,
                Discount = userSalesman.Discount
            };
        }

        public static IEnumerable<Business.UserSalesman> GetAll() {
            var dbObjects = Melsatra.Data.IDataAccessObjectExtensionMethods.Connection.Table<DB.UserSalesman>().ToList();
            // ToDictionary throws on a duplicate UserSalesmanId.
            _dbObjectDictionary = dbObjects.ToDictionary(x => x.UserSalesmanId);
            return dbObjects.Select(x => Map(x));
        }

        public static void Create(this Business.UserSalesman userSalesman) {
            var dbObject = Map(userSalesman);
            dbObject.Create();
            // Throws if this id is already cached, for example after a second Create for the same
            // record.
            _dbObjectDictionary.Add(dbObject.UserSalesmanId, dbObject);

            // Copies the row's id onto the business object after Create.
            userSalesman.UserSalesmanId = dbObject.UserSalesmanId;
        }

        public static void Save(this Business.UserSalesman userSalesman) {
            Map(userSalesman).Save();
        }

        public static void Remove(this Business.UserSalesman userSalesman) {
            Map(userSalesman).Remove();
        }
    }
}
