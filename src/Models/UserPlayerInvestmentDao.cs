/*
 * Converts player investment records between the business model and the database row type, and
 * keeps a static cache of row objects keyed by UserPlayerInvestmentId. GetAll reads the whole
 * table and rebuilds that cache. Create, Save and Remove are extension methods that first pass the
 * business object through Map, which reuses the cached row with the same id, so writes act on the
 * instance the load or create produced. Ids that were never loaded or created are mapped onto
 * fresh row objects that are not cached, so GetAll should run before existing rows are saved or
 * removed.
 */
using System.Collections.Generic;
using System.Linq;
using Melsatra.Data;

namespace EVL.Models {
    public static class UserPlayerInvestmentDao {
        /// <summary>
        /// Static, so it is shared by every caller; each GetAll replaces it wholesale and each
        /// Create adds to it.
        /// </summary>
        private static Dictionary<int, DB.UserPlayerInvestment> _dbObjectDictionary = new Dictionary<int, DB.UserPlayerInvestment>();

        /// <summary>
        /// Every field is overwritten on the returned row, so a cached instance changes even if no
        /// Save follows. Example: with id 5 cached, a business object with id 5 gets that same
        /// instance back with its values copied in; id 9, not cached, gets a new row object that is
        /// never stored.
        /// </summary>
        private static DB.UserPlayerInvestment Map(Business.UserPlayerInvestment userPlayerInvestment) {
            var dbObject = _dbObjectDictionary.ContainsKey(userPlayerInvestment.UserPlayerInvestmentId) ? _dbObjectDictionary[userPlayerInvestment.UserPlayerInvestmentId] : new DB.UserPlayerInvestment();

            dbObject.UserPlayerInvestmentId = userPlayerInvestment.UserPlayerInvestmentId;
            dbObject.InvestmentId = userPlayerInvestment.InvestmentId;
            dbObject.ShareCount = userPlayerInvestment.ShareCount;
            dbObject.BuyPrice = userPlayerInvestment.BuyPrice;
            dbObject.CurrentPrice = userPlayerInvestment.CurrentPrice;
            dbObject.ChartPrice1 = userPlayerInvestment.ChartPrice1;
            dbObject.ChartPrice2 = userPlayerInvestment.ChartPrice2;
            dbObject.ChartPrice3 = userPlayerInvestment.ChartPrice3;
            dbObject.ChartPrice4 = userPlayerInvestment.ChartPrice4;
            dbObject.RemainRefreshTime = userPlayerInvestment.RemainRefreshTime;
            dbObject.CurrentPattern = userPlayerInvestment.CurrentPattern;
            dbObject.RemainPatternCount = userPlayerInvestment.RemainPatternCount;
            dbObject.Unlocked = userPlayerInvestment.Unlocked;
            dbObject.NewsId = userPlayerInvestment.NewsId;

            return dbObject;
        }

        private static Business.UserPlayerInvestment Map(DB.UserPlayerInvestment userPlayerInvestment) {
            return new Business.UserPlayerInvestment {
                UserPlayerInvestmentId = userPlayerInvestment.UserPlayerInvestmentId,
                InvestmentId = userPlayerInvestment.InvestmentId,
                ShareCount = userPlayerInvestment.ShareCount,
                BuyPrice = userPlayerInvestment.BuyPrice,
                CurrentPrice = userPlayerInvestment.CurrentPrice,
                ChartPrice1 = userPlayerInvestment.ChartPrice1,
                ChartPrice2 = userPlayerInvestment.ChartPrice2,
                ChartPrice3 = userPlayerInvestment.ChartPrice3,
                ChartPrice4 = userPlayerInvestment.ChartPrice4,
                RemainRefreshTime = userPlayerInvestment.RemainRefreshTime,
                CurrentPattern = userPlayerInvestment.CurrentPattern,
                RemainPatternCount = userPlayerInvestment.RemainPatternCount,
                Unlocked = userPlayerInvestment.Unlocked,
                NewsId = userPlayerInvestment.NewsId
            };
        }

        public static IEnumerable<Business.UserPlayerInvestment> GetAll() {
            // ToList reads the table once, so the cache and the returned sequence share the same
            // row objects.
            var dbObjects = Melsatra.Data.IDataAccessObjectExtensionMethods.Connection.Table<DB.UserPlayerInvestment>().ToList();
            // ToDictionary throws if two rows share an id, and the previous cache is discarded,
            // not merged.
            _dbObjectDictionary = dbObjects.ToDictionary(x => x.UserPlayerInvestmentId);
            // Select is lazy, so each enumeration of the result builds new business objects from
            // the same row list.
            return dbObjects.Select(x => Map(x));
        }

        public static void Create(this Business.UserPlayerInvestment userPlayerInvestment) {
            var dbObject = Map(userPlayerInvestment);
            dbObject.Create();
            // Keyed on the id the row holds after Create; Add throws if that id is already cached.
            _dbObjectDictionary.Add(dbObject.UserPlayerInvestmentId, dbObject);

            // Copies the row's id back so later Save or Remove calls on this business object find
            // the cached row.
            userPlayerInvestment.UserPlayerInvestmentId = dbObject.UserPlayerInvestmentId;
        }

        public static void Save(this Business.UserPlayerInvestment userPlayerInvestment) {
            Map(userPlayerInvestment).Save();
        }

        public static void Remove(this Business.UserPlayerInvestment userPlayerInvestment) {
            Map(userPlayerInvestment).Remove();
        }
    }
}
