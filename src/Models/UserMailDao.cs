/*
 * Loads, saves and removes the player's mail rows, caching the rows read by UserMailId. Save and
 * Remove both go through Map, so each acts on the cached DB object when GetAll has loaded that id,
 * and on a new object carrying the same fields otherwise.
 */
using System.Collections.Generic;
using System.Linq;
using Melsatra.Data;

namespace EVL.Models {
    public static class UserMailDao {
        private static Dictionary<int, DB.UserMail> _dbObjectDictionary = new Dictionary<int, DB.UserMail>();

        private static DB.UserMail Map(Business.UserMail userMail) {
            var dbObject = _dbObjectDictionary.ContainsKey(userMail.UserMailId) ? _dbObjectDictionary[userMail.UserMailId] : new DB.UserMail();

            dbObject.UserMailId = userMail.UserMailId;
            dbObject.MailId = userMail.MailId;
            dbObject.Amount = userMail.Amount;
            dbObject.ActionType = userMail.ActionType;
            dbObject.ActionRemainTime = userMail.ActionRemainTime;
            dbObject.AdsWatched = userMail.AdsWatched;

            return dbObject;
        }

        private static Business.UserMail Map(DB.UserMail userMail) {
            return new Business.UserMail {
                UserMailId = userMail.UserMailId,
                MailId = userMail.MailId,
                Amount = userMail.Amount,
                ActionType = userMail.ActionType,
                ActionRemainTime = userMail.ActionRemainTime,
                AdsWatched = userMail.AdsWatched
            };
        }

        public static IEnumerable<Business.UserMail> GetAll() {
            var dbObjects = Melsatra.Data.IDataAccessObjectExtensionMethods.Connection.Table<DB.UserMail>().ToList();
            _dbObjectDictionary = dbObjects.ToDictionary(x => x.UserMailId);
            return dbObjects.Select(x => Map(x));
        }

        public static void Save(this Business.UserMail userMail) {
            Map(userMail).Save();
        }

        public static void Remove(this Business.UserMail userMail) {
            // Remove runs on the mapped DB object, but its entry stays in the cache until the next
            // GetAll replaces it, so saving the same mail again afterwards reuses that cached
            // object.
            Map(userMail).Remove();
        }
    }
}
