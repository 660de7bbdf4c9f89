/*
 * Converts tutorial progress between Business.UserTutorial and DB.UserTutorial, keyed by tutorial
 * name. GetAll loads every row and caches it by name. Save maps onto the cached object. Create
 * maps, creates, and then caches the new object so that later saves for that name reuse it.
 * GetUserTutorial calls Create only for names missing from the loaded set, so the cache never
 * receives a name twice.
 */
using System.Collections.Generic;
using System.Linq;
using Melsatra.Data;

namespace EVL.Models {
    public static class UserTutorialDao {
        /// <summary>
        /// Keyed by TutorialName. Create adds to it between loads, and GetAll replaces it.
        /// </summary>
        private static Dictionary<string, DB.UserTutorial> _dbObjectDictionary = new Dictionary<string, DB.UserTutorial>();

        private static DB.UserTutorial Map(Business.UserTutorial userTutorial) {
            // A name that is not cached, such as a tutorial never stored, gets a new object.
            var dbObject = _dbObjectDictionary.ContainsKey(userTutorial.TutorialName) ? _dbObjectDictionary[userTutorial.TutorialName] : new DB.UserTutorial();

            dbObject.TutorialName = userTutorial.TutorialName;
            dbObject.ActionType = userTutorial.ActionType;

            return dbObject;
        }

        private static Business.UserTutorial Map(DB.UserTutorial userTutorial) {
            return new Business.UserTutorial {
                TutorialName = userTutorial.TutorialName,
                ActionType = userTutorial.ActionType
            };
        }

        public static IEnumerable<Business.UserTutorial> GetAll() {
            var dbObjects = Melsatra.Data.IDataAccessObjectExtensionMethods.Connection.Table<DB.UserTutorial>().ToList();
            // ToDictionary throws if two rows share a TutorialName.
            _dbObjectDictionary = dbObjects.ToDictionary(x => x.TutorialName);
            return dbObjects.Select(x => Map(x));
        }

        public static void Create(this Business.UserTutorial userTutorial) {
            var dbObject = Map(userTutorial);
            dbObject.Create();
            // Caching the created object lets a later Save for this name map onto it.
            // Dictionary.Add throws if the name is already cached, for example one loaded by
            // GetAll.
            _dbObjectDictionary.Add(dbObject.TutorialName, dbObject);

            // Copies the name back from the created object, so any value Create set on it reaches
            // the business object.
            userTutorial.TutorialName = dbObject.TutorialName;
        }

        public static void Save(this Business.UserTutorial userTutorial) {
            Map(userTutorial).Save();
        }
    }
}
