using SQLite4Unity3d;

namespace Melsatra.Data {
    /// <summary>
    /// Marks a row class that the open save stores.
    /// </summary>
    public interface IDataAccessObject {
    }

    /// <summary>
    /// Connection is the open save. Create, Save and Remove insert, update and delete a row at
    /// once; Create leaves an AutoIncrement key set on the row.
    /// </summary>
    public static class IDataAccessObjectExtensionMethods {
        public static SQLiteConnection Connection { get; set; }

        public static void Create(this IDataAccessObject dataAccessObject) {
            Connection.Insert(dataAccessObject);
        }

        public static void Save(this IDataAccessObject dataAccessObject) {
            Connection.Update(dataAccessObject);
        }

        public static void Remove(this IDataAccessObject dataAccessObject) {
            Connection.Delete(dataAccessObject);
        }
    }
}
