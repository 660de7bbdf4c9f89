/*
 * Loads decoration spots for reading only. Each row becomes a new Business.UserDecorationSpot, no
 * cache is kept and there is no Save, so spot changes made in memory are not written by this
 * class.
 */
using System.Collections.Generic;
using System.Linq;
using Melsatra.Data;

namespace EVL.Models {
    public static class UserDecorationSpotDao {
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
            // The Select is lazy, so enumerating the result twice builds two separate sets of
            // objects.
            return dbObjects.Select(x => Map(x));
        }
    }
}
