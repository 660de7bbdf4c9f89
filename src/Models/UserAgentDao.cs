using System.Collections.Generic;
using System.Linq;
using Melsatra.Data;

namespace EVL.Models {
    public static class UserAgentDao {
        private static Dictionary<int, DB.UserAgent> _dbObjectDictionary = new Dictionary<int, DB.UserAgent>();

        private static DB.UserAgent Map(Business.UserAgent userAgent) {
            var dbObject = _dbObjectDictionary.ContainsKey(userAgent.UserAgentId) ? _dbObjectDictionary[userAgent.UserAgentId] : new DB.UserAgent();

            dbObject.UserAgentId = userAgent.UserAgentId;
            dbObject.AgentId = userAgent.AgentId;
            dbObject.ActionType = userAgent.ActionType;
            dbObject.ActionRemainTime = userAgent.ActionRemainTime;
            dbObject.CurrentHealth = userAgent.CurrentHealth;
            dbObject.TotalHealth = userAgent.TotalHealth;
            dbObject.CombatMin = userAgent.CombatMin;
            dbObject.CombatMax = userAgent.CombatMax;

            return dbObject;
        }

        private static Business.UserAgent Map(DB.UserAgent userAgent) {
            return new Business.UserAgent {
                UserAgentId = userAgent.UserAgentId,
                AgentId = userAgent.AgentId,
                ActionType = userAgent.ActionType,
                ActionRemainTime = userAgent.ActionRemainTime,
                CurrentHealth = userAgent.CurrentHealth,
                TotalHealth = userAgent.TotalHealth,
                CombatMin = userAgent.CombatMin,
                CombatMax = userAgent.CombatMax
            };
        }

        public static IEnumerable<Business.UserAgent> GetAll() {
            var dbObjects = Melsatra.Data.IDataAccessObjectExtensionMethods.Connection.Table<DB.UserAgent>().ToList();
            _dbObjectDictionary = dbObjects.ToDictionary(x => x.UserAgentId);
            return dbObjects.Select(x => Map(x));
        }

        public static void Create(this Business.UserAgent userAgent) {
            var dbObject = Map(userAgent);
            dbObject.Create();
            _dbObjectDictionary.Add(dbObject.UserAgentId, dbObject);

            userAgent.UserAgentId = dbObject.UserAgentId;
        }

        public static void Save(this Business.UserAgent userAgent) {
            Map(userAgent).Save();
        }
    }
}
