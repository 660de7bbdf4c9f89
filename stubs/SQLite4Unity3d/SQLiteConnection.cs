// Stands in for SQLite4Unity3d's SQLiteConnection: maps [Table]/[Column] classes to rows over
// Microsoft.Data.Sqlite, which does the storage. Values always go as parameters.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Microsoft.Data.Sqlite;

namespace SQLite4Unity3d
{
    public class SQLiteConnection
    {
        private class Mapping
        {
            public string Table;
            public List<(string Name, PropertyInfo Property)> Columns;
            public PropertyInfo Key;
            public bool AutoIncrement;
        }

        private static readonly Dictionary<Type, Mapping> _mappings = new Dictionary<Type, Mapping>();
        private readonly SqliteConnection _db;

        // Dates are always stored as ticks.
        public SQLiteConnection(string databasePath, bool storeDateTimeAsTicks = false)
        {
            // storeDateTimeAsTicks is ignored, whereas sqlite-net stores dates as text when it is
            // false.
            _db = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = databasePath, Pooling = false }.ToString());
            _db.Open();
        }

        // Properties with a public getter and setter of a storable type map to columns, by [Column] name;
        // attributes are read through inheritance, so a class deriving from a row maps like the row.
        private static Mapping Map(Type type)
        {
            if (!_mappings.TryGetValue(type, out var map))
            {
                map = new Mapping { Table = type.GetCustomAttribute<TableAttribute>(true)?.Name ?? type.Name, Columns = new List<(string, PropertyInfo)>() };
                foreach (var p in type.GetProperties(BindingFlags.Public | BindingFlags.Instance))
                {
                    if (p.GetSetMethod() == null || p.GetGetMethod() == null || p.GetIndexParameters().Length > 0 || !Storable(p.PropertyType)) continue;
                    map.Columns.Add((p.GetCustomAttribute<ColumnAttribute>(true)?.Name ?? p.Name, p));
                    if (p.IsDefined(typeof(PrimaryKeyAttribute), true)) map.Key = p;
                    if (p.IsDefined(typeof(AutoIncrementAttribute), true)) map.AutoIncrement = true;
                }
                _mappings[type] = map;
            }
            return map;
        }

        private static bool Storable(Type t)
        {
            t = Nullable.GetUnderlyingType(t) ?? t;
            // Only primitives, strings and DateTime map here, and other properties are skipped;
            // sqlite-net also stores enums, decimal, Guid, byte arrays and TimeSpan.
            return t.IsPrimitive || t == typeof(string) || t == typeof(DateTime);
        }

        private static string Quote(string name) { return "\"" + name.Replace("\"", "\"\"") + "\""; }
        private string ColumnName(Mapping map, PropertyInfo p) { return Quote(map.Columns.First(c => c.Property == p).Name); }

        public TableQuery<T> Table<T>() where T : new()
        {
            // The returned query can only be enumerated, so Where or OrderBy on it runs as LINQ
            // over every row read, not as SQL as in sqlite-net.
            return new TableQuery<T>(this, "select * from " + Quote(Map(typeof(T)).Table));
        }

        internal List<T> Query<T>(string query, params object[] args) where T : new()
        {
            var map = Map(typeof(T));
            var result = new List<T>();
            using (var command = Command(query, args))
            using (var reader = command.ExecuteReader())
            {
                var columns = Enumerable.Range(0, reader.FieldCount)
                    .Select(i => map.Columns.FirstOrDefault(c => string.Equals(c.Name, reader.GetName(i), StringComparison.OrdinalIgnoreCase)).Property).ToArray();
                while (reader.Read())
                {
                    var row = new T();
                    for (int i = 0; i < columns.Length; i++)
                        if (columns[i] != null) columns[i].SetValue(row, FromDb(reader.GetValue(i), columns[i].PropertyType));
                    result.Add(row);
                }
            }
            return result;
        }

        // An auto-increment key left at zero is left to SQLite and then set on the object from the new row id.
        public int Insert(object obj)
        {
            var map = Map(obj.GetType());
            bool newKey = map.AutoIncrement && map.Key != null && Equals(map.Key.GetValue(obj), Activator.CreateInstance(map.Key.PropertyType));
            var columns = map.Columns.Where(c => !(newKey && c.Property == map.Key)).ToList();
            var sql = "insert into " + Quote(map.Table) + " (" + string.Join(", ", columns.Select(c => Quote(c.Name))) + ") values ("
                      + string.Join(", ", columns.Select((c, i) => "@p" + i)) + ")";
            int count = Execute(sql, columns.Select(c => c.Property.GetValue(obj)).ToArray());
            if (newKey)
            {
                using (var command = Command("select last_insert_rowid()"))
                {
                    var keyType = Nullable.GetUnderlyingType(map.Key.PropertyType) ?? map.Key.PropertyType;
                    map.Key.SetValue(obj, Convert.ChangeType(command.ExecuteScalar(), keyType, CultureInfo.InvariantCulture));
                }
            }
            return count;
        }

        public int Update(object obj)
        {
            var map = Map(obj.GetType());
            if (map.Key == null) throw new NotSupportedException("Cannot update " + map.Table + ": it has no PK");
            var columns = map.Columns.Where(c => c.Property != map.Key).ToList();
            var sql = "update " + Quote(map.Table) + " set " + string.Join(", ", columns.Select((c, i) => Quote(c.Name) + " = @p" + i))
                      + " where " + ColumnName(map, map.Key) + " = @p" + columns.Count;
            return Execute(sql, columns.Select(c => c.Property.GetValue(obj)).Concat(new[] { map.Key.GetValue(obj) }).ToArray());
        }

        public int Delete(object obj)
        {
            var map = Map(obj.GetType());
            if (map.Key == null) throw new NotSupportedException("Cannot delete " + map.Table + ": it has no PK");
            return Execute("delete from " + Quote(map.Table) + " where " + ColumnName(map, map.Key) + " = @p0", map.Key.GetValue(obj));
        }

        // Runs every statement of the text; args bind to @p0, @p1 ...
        public int Execute(string query, params object[] args)
        {
            using (var command = Command(query, args))
            {
                return command.ExecuteNonQuery();
            }
        }

        public void Close() { _db.Close(); }

        private SqliteCommand Command(string query, params object[] args)
        {
            var command = _db.CreateCommand();
            command.CommandText = query;
            // Arguments bind only by these names, while sqlite-net binds them in order to ? marks
            // in the text.
            for (int i = 0; i < args.Length; i++) command.Parameters.AddWithValue("@p" + i, ToDb(args[i]));
            return command;
        }

        private static object ToDb(object value)
        {
            if (value == null) return DBNull.Value;
            if (value is DateTime d) return d.Ticks;
            return value;
        }

        private static object FromDb(object value, Type type)
        {
            var t = Nullable.GetUnderlyingType(type) ?? type;
            if (value is DBNull) return type.IsValueType && t == type ? Activator.CreateInstance(type) : null;
            if (t == typeof(DateTime)) return new DateTime(Convert.ToInt64(value));
            if (t == typeof(bool)) return Convert.ToInt64(value, CultureInfo.InvariantCulture) != 0;
            return Convert.ChangeType(value, t, CultureInfo.InvariantCulture);
        }
    }

    // All rows of a table, read when enumerated.
    public class TableQuery<T> : IEnumerable<T> where T : new()
    {
        private readonly SQLiteConnection _connection;
        private readonly string _sql;

        internal TableQuery(SQLiteConnection connection, string sql)
        {
            _connection = connection;
            _sql = sql;
        }

        public IEnumerator<T> GetEnumerator() { return _connection.Query<T>(_sql).GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }
}
