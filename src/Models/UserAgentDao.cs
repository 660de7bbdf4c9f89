/*
 * Loads every visiting agent row into a fresh UserAgent. This class keeps no cache and has no
 * Save, so changes made to these objects are not written back here, and each enumeration of
 * GetAll's result builds new objects.
 */
using System.Collections.Generic;
using System.Linq;
using Melsatra.Data;

namespace EVL.Models {
    public static class UserAgentDao {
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
            return dbObjects.Select(x => Map(x));
        }
    }
}
