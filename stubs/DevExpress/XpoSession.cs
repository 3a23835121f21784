// Stand-in for DevExpress XPO's data layer and Session (DevExpress.Xpo): objects are stored in
// PostgreSQL through Npgsql, one table per class (see stubs/README.md for the type mapping).
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Globalization;
using System.Linq;
using System.Reflection;
using DevExpress.Xpo.DB;
using Npgsql;

namespace DevExpress.Xpo
{
    public interface IDataLayer
    {
        AutoCreateOption AutoCreateOption { get; }

        NpgsqlConnection Connect();
    }

    public static class XpoDefault
    {
        /// <summary>
        /// Takes a SQL Server-style string (Data Source=host,port; Initial Catalog; User ID; Password);
        /// DatabaseAndSchema creates the database when it is missing.
        /// </summary>
        public static IDataLayer GetDataLayer(string connectionString, AutoCreateOption autoCreateOption)
        {
            var sql = new SqlConnectionStringBuilder(connectionString);
            string[] server = sql.DataSource.Split(',');
            var pg = new NpgsqlConnectionStringBuilder
            {
                Host = server[0].Trim(),
                Port = server.Length > 1 ? int.Parse(server[1].Trim()) : 5432,
                Database = sql.InitialCatalog.ToLowerInvariant(),
                Username = sql.UserID,
                Password = sql.Password
            };
            if (autoCreateOption == AutoCreateOption.DatabaseAndSchema)
            {
                var admin = new NpgsqlConnectionStringBuilder(pg.ConnectionString) { Database = "postgres" };
                using (var conn = new NpgsqlConnection(admin.ConnectionString))
                {
                    conn.Open();
                    var exists = new NpgsqlCommand("SELECT 1 FROM pg_database WHERE datname = @name", conn);
                    exists.Parameters.AddWithValue("name", pg.Database);
                    if (exists.ExecuteScalar() == null)
                    {
                        new NpgsqlCommand("CREATE DATABASE " + pg.Database, conn).ExecuteNonQuery();
                    }
                }
            }
            return new DataLayer(pg.ConnectionString, autoCreateOption);
        }

        private class DataLayer : IDataLayer
        {
            private readonly string connectionString;

            public DataLayer(string connectionString, AutoCreateOption autoCreateOption)
            {
                this.connectionString = connectionString;
                AutoCreateOption = autoCreateOption;
            }

            public AutoCreateOption AutoCreateOption { get; }

            public NpgsqlConnection Connect()
            {
                var conn = new NpgsqlConnection(connectionString);
                conn.Open();
                return conn;
            }
        }
    }

    public class Session
    {
        private readonly IDataLayer dataLayer;
        private readonly Dictionary<Tuple<Type, object>, XPLiteObject> identityMap = new Dictionary<Tuple<Type, object>, XPLiteObject>();
        private readonly HashSet<Type> schemaChecked = new HashSet<Type>();

        public Session(IDataLayer dataLayer)
        {
            this.dataLayer = dataLayer;
        }

        /// <summary>Reads the table's current rows (refreshing objects already loaded).</summary>
        public IQueryable<T> Query<T>()
        {
            // Every row is read and materialized here, so LINQ operators applied to the result run
            // in memory. In XPO, Query<T> instead returns a deferred XPQuery<T>, whose filter and
            // ordering are translated into SQL when it is enumerated.
            return Load(typeof(T), null, null).Cast<T>().ToList().AsQueryable();
        }

        /// <summary>The loaded object with that key, else the row read from the database, else null.</summary>
        public object GetObjectByKey(Type classInfo, object id)
        {
            XpoClassInfo info = Info(classInfo);
            object key = info.Key.FromDb(id, this);
            if (identityMap.TryGetValue(Tuple.Create(classInfo, key), out XPLiteObject cached))
            {
                return cached;
            }
            return Load(classInfo, info.Key.Column, key).FirstOrDefault();
        }

        public bool IsNewObject(object theObject)
        {
            return ((XPLiteObject)theObject).IsNew;
        }

        /// <summary>Mapping of the class; creates its table and columns the first time (DatabaseAndSchema).</summary>
        internal XpoClassInfo Info(Type type)
        {
            XpoClassInfo info = XpoClassInfo.Get(type);
            if (dataLayer.AutoCreateOption == AutoCreateOption.DatabaseAndSchema && schemaChecked.Add(type))
            {
                var sql = new List<string>
                {
                    "DO $$ BEGIN CREATE DOMAIN flag AS integer; EXCEPTION WHEN duplicate_object THEN NULL; END $$",
                    $"CREATE TABLE IF NOT EXISTS {info.Table} ({info.Key.Column} {info.Key.SqlType()} PRIMARY KEY)"
                };
                sql.AddRange(info.Members.Select(m => $"ALTER TABLE {info.Table} ADD COLUMN IF NOT EXISTS {m.Column} {m.SqlType()}"));
                using (NpgsqlConnection conn = dataLayer.Connect())
                {
                    foreach (string text in sql)
                    {
                        new NpgsqlCommand(text, conn).ExecuteNonQuery();
                    }
                }
            }
            return info;
        }

        /// <summary>Objects for the rows of the class's table (all, or where column = value).</summary>
        internal List<XPLiteObject> Load(Type type, string whereColumn, object whereValue)
        {
            XpoClassInfo info = Info(type);
            var rows = new List<object[]>();
            using (NpgsqlConnection conn = dataLayer.Connect())
            {
                var cmd = new NpgsqlCommand($"SELECT {string.Join(", ", info.Members.Select(m => m.Column))} FROM {info.Table}", conn);
                if (whereColumn != null)
                {
                    cmd.CommandText += $" WHERE {whereColumn} = @w";
                    cmd.Parameters.AddWithValue("w", ToDb(whereValue));
                }
                using (NpgsqlDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        var row = new object[reader.FieldCount];
                        reader.GetValues(row);
                        rows.Add(row);
                    }
                }
            }
            var result = new List<XPLiteObject>();
            foreach (object[] row in rows)
            {
                object key = info.Key.FromDb(row[0], this);
                if (!identityMap.TryGetValue(Tuple.Create(type, key), out XPLiteObject obj))
                {
                    obj = (XPLiteObject)Activator.CreateInstance(type, this);
                    identityMap[Tuple.Create(type, key)] = obj;
                }
                Apply(obj, info, row);
                result.Add(obj);
            }
            return result;
        }

        internal void Reload(XPLiteObject obj)
        {
            XpoClassInfo info = Info(obj.GetType());
            object key = obj.Values.TryGetValue(info.Key.Name, out object k) ? k : null;
            Load(obj.GetType(), info.Key.Column, key);
        }

        /// <summary>UPDATE by key, INSERT when no row has it; then the aggregated collections.</summary>
        internal void Save(XPLiteObject obj)
        {
            Type type = obj.GetType();
            XpoClassInfo info = Info(type);
            XpoMember keyMember = info.Key;
            if (keyMember.AutoGenerate && keyMember.Type == typeof(Guid)
                && (!obj.Values.TryGetValue(keyMember.Name, out object current) || Guid.Empty.Equals(current)))
            {
                obj.Values[keyMember.Name] = Guid.NewGuid();
            }
            List<XpoMember> others = info.Members.Skip(1).ToList();
            using (NpgsqlConnection conn = dataLayer.Connect())
            {
                NpgsqlCommand cmd = conn.CreateCommand();
                for (int i = 0; i < info.Members.Count; i++)
                {
                    cmd.Parameters.AddWithValue("p" + i, ToDb(obj.Values.TryGetValue(info.Members[i].Name, out object v) ? v : null));
                }
                // This stub chooses between UPDATE and INSERT by the UPDATE's affected-row count.
                // XPO decides by whether the object is new: it inserts a new object and updates a
                // loaded one. A class whose only column is the key skips the UPDATE here and goes
                // straight to INSERT.
                int updated = 0;
                if (others.Count > 0)
                {
                    cmd.CommandText = $"UPDATE {info.Table} SET {string.Join(", ", others.Select((m, i) => m.Column + " = @p" + (i + 1)))} WHERE {keyMember.Column} = @p0";
                    updated = cmd.ExecuteNonQuery();
                }
                if (updated == 0)
                {
                    cmd.CommandText = $"INSERT INTO {info.Table} ({string.Join(", ", info.Members.Select(m => m.Column))}) VALUES ({string.Join(", ", info.Members.Select((m, i) => "@p" + i))})";
                    cmd.ExecuteNonQuery();
                }
            }
            obj.IsNew = false;
            identityMap[Tuple.Create(type, obj.Values.TryGetValue(keyMember.Name, out object saved) ? saved : null)] = obj;
            foreach (var collection in obj.Collections)
            {
                if (type.GetProperty(collection.Key).GetCustomAttribute<AggregatedAttribute>() != null)
                {
                    foreach (XPLiteObject child in collection.Value.ToSave())
                    {
                        child.Save();
                    }
                }
            }
        }

        private void Apply(XPLiteObject obj, XpoClassInfo info, object[] row)
        {
            for (int i = 0; i < info.Members.Count; i++)
            {
                obj.Values[info.Members[i].Name] = info.Members[i].FromDb(row[i], this);
            }
            obj.IsNew = false;
        }

        /// <summary>A property value as a column value: bool -> 0/1, enum -> int, reference -> its key.</summary>
        private object ToDb(object value)
        {
            switch (value)
            {
                case null:
                    return DBNull.Value;
                case bool b:
                    return b ? 1 : 0;
                case Enum e:
                    return Convert.ToInt32(e);
                case XPLiteObject o:
                    return ToDb(o.Values.TryGetValue(XpoClassInfo.Get(o.GetType()).Key.Name, out object key) ? key : null);
                default:
                    return value;
            }
        }
    }

    /// <summary>One persistent class: its table, and its columns with the key first.</summary>
    internal class XpoClassInfo
    {
        private static readonly Dictionary<Type, XpoClassInfo> cache = new Dictionary<Type, XpoClassInfo>();

        public string Table;
        public List<XpoMember> Members;

        public XpoMember Key => Members[0];

        public static XpoClassInfo Get(Type type)
        {
            if (!cache.TryGetValue(type, out XpoClassInfo info))
            {
                // DeclaredOnly limits the columns to properties written on the class itself,
                // whereas XPO also maps persistent properties inherited from a persistent base
                // class. Public fields are not mapped here either, though XPO persists them.
                List<XpoMember> members = type.GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)
                    .Where(p => p.CanRead && p.CanWrite && p.GetCustomAttribute<NonPersistentAttribute>() == null
                                && !(p.PropertyType.IsGenericType && p.PropertyType.GetGenericTypeDefinition() == typeof(XPCollection<>)))
                    .Select(p => new XpoMember(p))
                    .OrderBy(m => m.Property.GetCustomAttribute<KeyAttribute>() == null)
                    .ToList();
                if (members.Count == 0 || members[0].Property.GetCustomAttribute<KeyAttribute>() == null)
                {
                    throw new InvalidOperationException("No [Key] property in " + type.FullName);
                }
                info = new XpoClassInfo { Table = type.GetCustomAttribute<PersistentAttribute>()?.MapTo ?? type.Name, Members = members };
                cache[type] = info;
            }
            return info;
        }
    }

    internal class XpoMember
    {
        public readonly PropertyInfo Property;
        public readonly string Column;
        public readonly bool AutoGenerate;

        public XpoMember(PropertyInfo property)
        {
            Property = property;
            Column = property.GetCustomAttribute<PersistentAttribute>()?.MapTo ?? property.Name;
            AutoGenerate = property.GetCustomAttribute<KeyAttribute>()?.AutoGenerate ?? false;
        }

        public string Name => Property.Name;

        public Type Type => Property.PropertyType;

        public bool IsReference => typeof(XPLiteObject).IsAssignableFrom(Type);

        public string SqlType()
        {
            if (IsReference)
            {
                return XpoClassInfo.Get(Type).Key.SqlType();
            }
            Type t = Nullable.GetUnderlyingType(Type) ?? Type;
            if (t == typeof(string))
            {
                int size = Property.GetCustomAttribute<SizeAttribute>()?.Size ?? 100;
                return size == SizeAttribute.Unlimited ? "text" : $"varchar({size})";
            }
            if (t == typeof(bool))
            {
                return "flag";
            }
            if (t == typeof(int) || t.IsEnum)
            {
                return "integer";
            }
            if (t == typeof(long))
            {
                return "bigint";
            }
            if (t == typeof(double))
            {
                return "double precision";
            }
            if (t == typeof(DateTime))
            {
                return "timestamp";
            }
            if (t == typeof(Guid))
            {
                return "uuid";
            }
            if (t == typeof(byte[]))
            {
                return "bytea";
            }
            // Any other type stops here, for example decimal, float or short, whereas XPO maps
            // those types to columns as well.
            throw new NotSupportedException($"No column type for {Property.DeclaringType.Name}.{Name} ({Type.Name})");
        }

        /// <summary>A column value as the property's type (NULL -> null or the type's default).</summary>
        public object FromDb(object value, Session session)
        {
            if (value == null || value is DBNull)
            {
                return Type.IsValueType && Nullable.GetUnderlyingType(Type) == null ? Activator.CreateInstance(Type) : null;
            }
            if (IsReference)
            {
                return session.GetObjectByKey(Type, value);
            }
            Type t = Nullable.GetUnderlyingType(Type) ?? Type;
            if (t.IsInstanceOfType(value))
            {
                return value;
            }
            if (t.IsEnum)
            {
                return Enum.ToObject(t, Convert.ToInt32(value));
            }
            if (t == typeof(Guid))
            {
                return Guid.Parse(value.ToString());
            }
            return Convert.ChangeType(value, t, CultureInfo.InvariantCulture);
        }
    }
}
