/*
 * Moves the player's UserData between its DB row and the business object. GetAll reads all rows,
 * caches them by UserId and returns a lazy mapping. Save copies every stored field onto the cached
 * row for that UserId, or onto a new row if none was cached, and then saves it. The two Map
 * methods must list the same fields; a field added to only one of them is either lost on load or
 * never written.
 */
using System.Collections.Generic;
using System.Linq;
using Melsatra.Data;

namespace EVL.Models {
    public static class UserDataDao {
        private static Dictionary<int, DB.UserData> _dbObjectDictionary = new Dictionary<int, DB.UserData>();

        private static DB.UserData Map(Business.UserData userData) {
            // Reusing the cached row keeps Save working on the object the connection read. When
            // GetAll has not run, or the UserId was not in the table, a new DB.UserData is made
            // and only the fields copied below are set on it.
            var dbObject = _dbObjectDictionary.ContainsKey(userData.UserId) ? _dbObjectDictionary[userData.UserId] : new DB.UserData();

            dbObject.UserId = userData.UserId;
            dbObject.UserCoin = userData.UserCoin;
            dbObject.UserGem = userData.UserGem;
            dbObject.UserIntel = userData.UserIntel;
            dbObject.UserPhaseToken = userData.UserPhaseToken;
            dbObject.Inited = userData.Inited;
            dbObject.LaunchTime = userData.LaunchTime;
            dbObject.LaunchVersion = userData.LaunchVersion;
            dbObject.GameTime = userData.GameTime;
            dbObject.SignOutTime = userData.SignOutTime;
            dbObject.StartMissionRemainTime = userData.StartMissionRemainTime;
            dbObject.FinishMissionRemainTime = userData.FinishMissionRemainTime;
            dbObject.NewsRemainTime = userData.NewsRemainTime;
            dbObject.HenchmanSleepRemainTime = userData.HenchmanSleepRemainTime;
            dbObject.AdsGemRemainTime = userData.AdsGemRemainTime;
            // The copies stop at EventGachaDuplicateCount, so the tap counters and
            // FightingHenchman are never written.
            dbObject.OfflineVaultCoin = userData.OfflineVaultCoin;
            dbObject.GemGachaRank4Count = userData.GemGachaRank4Count;
            dbObject.EventGachaDuplicateCount = userData.EventGachaDuplicateCount;

            return dbObject;
        }

        private static Business.UserData Map(DB.UserData userData) {
            return new Business.UserData {
                UserId = userData.UserId,
                UserCoin = userData.UserCoin,
                UserGem = userData.UserGem,
                UserIntel = userData.UserIntel,
                UserPhaseToken = userData.UserPhaseToken,
                Inited = userData.Inited,
                LaunchTime = userData.LaunchTime,
                LaunchVersion = userData.LaunchVersion,
                GameTime = userData.GameTime,
                SignOutTime = userData.SignOutTime,
                StartMissionRemainTime = userData.StartMissionRemainTime,
                FinishMissionRemainTime = userData.FinishMissionRemainTime,
                NewsRemainTime = userData.NewsRemainTime,
                HenchmanSleepRemainTime = userData.HenchmanSleepRemainTime,
                AdsGemRemainTime = userData.AdsGemRemainTime,
                OfflineVaultCoin = userData.OfflineVaultCoin,
                GemGachaRank4Count = userData.GemGachaRank4Count,
                EventGachaDuplicateCount = userData.EventGachaDuplicateCount
            };
        }

        public static IEnumerable<Business.UserData> GetAll() {
            var dbObjects = Melsatra.Data.IDataAccessObjectExtensionMethods.Connection.Table<DB.UserData>().ToList();
            // ToDictionary throws if two rows share a UserId.
            _dbObjectDictionary = dbObjects.ToDictionary(x => x.UserId);
            return dbObjects.Select(x => Map(x));
        }

        public static void Save(this Business.UserData userData) {
            Map(userData).Save();
        }
    }
}
