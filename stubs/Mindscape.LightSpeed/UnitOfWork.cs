// Stand-in for Mindscape LightSpeed (an ORM that no registry serves): the unit of work on a SQLite database
// (Mono.Data.Sqlite). Query<T>() reads the entity's table, its columns named as the entity's properties, and
// gives back this unit of work's own instances; Add, Remove and SaveChanges write inserts, updates and deletes
// with parameters, keys assigned by the database in the column Id (a property named so in any case is that key).
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using Mono.Data.Sqlite;

namespace Mindscape.LightSpeed
{
  public class UnitOfWork : IDisposable
  {
    private readonly Dictionary<Type, Dictionary<long, Entity>> _loaded = new Dictionary<Type, Dictionary<long, Entity>>();
    private readonly List<Entity> _added = new List<Entity>();
    private readonly List<Entity> _removed = new List<Entity>();

    public string ConnectionString { get; set; }

    /// <summary>
    /// Reads every row of the table on each call and returns an in-memory list, so Where, OrderBy
    /// and Count on the result run in memory. LightSpeed's own query provider turns such LINQ into
    /// SQL.
    /// </summary>
    public IQueryable<T> Query<T>() where T : Entity, new()
    {
      var map = Loaded(typeof(T));
      var result = new List<T>();
      using (var connection = Open())
      using (var command = connection.CreateCommand())
      {
        command.CommandText = "SELECT * FROM [" + TableName(typeof(T)) + "]";
        using (var reader = command.ExecuteReader())
        {
          var columns = Columns(typeof(T));
          while (reader.Read())
          {
            long key = Convert.ToInt64(reader["Id"]);
            Entity entity;
            if (!map.TryGetValue(key, out entity))
            {
              entity = new T();
              for (int i = 0; i < reader.FieldCount; i++)
              {
                PropertyInfo column = columns.FirstOrDefault(c => c.Name == reader.GetName(i));
                if (column != null)
                {
                  column.SetValue(entity, FromDatabase(reader.GetValue(i), column.PropertyType));
                }
              }
              entity.Key = key;
              entity.IsChanged = false;
              entity.UnitOfWork = this;
              map[key] = entity;
            }
            if (!_removed.Contains(entity))
            {
              result.Add((T)entity);
            }
          }
        }
      }
      return result.AsQueryable();
    }

    public void Add(Entity entity)
    {
      if (entity.UnitOfWork == this)
      {
        return;
      }
      entity.UnitOfWork = this;
      _added.Add(entity);
    }

    public void Remove(Entity entity)
    {
      if (_added.Remove(entity))
      {
        entity.UnitOfWork = null;
      }
      else if (!_removed.Contains(entity))
      {
        _removed.Add(entity);
      }
    }

    public void SaveChanges()
    {
      using (var connection = Open())
      using (var transaction = connection.BeginTransaction())
      {
        foreach (var entity in _removed)
        {
          Execute(connection, "DELETE FROM [" + TableName(entity.GetType()) + "] WHERE Id = @Id",
            new[] { new SqliteParameter("@Id", entity.Key) });
          Loaded(entity.GetType()).Remove(entity.Key);
          entity.UnitOfWork = null;
        }
        foreach (var entity in _loaded.Values.SelectMany(m => m.Values).Where(e => e.IsChanged))
        {
          var columns = Columns(entity.GetType());
          Execute(connection, "UPDATE [" + TableName(entity.GetType()) + "] SET "
            + string.Join(", ", columns.Select(c => "[" + c.Name + "] = @" + c.Name)) + " WHERE Id = @Id",
            Parameters(entity, columns).Concat(new[] { new SqliteParameter("@Id", entity.Key) }));
          entity.IsChanged = false;
        }
        foreach (var entity in _added)
        {
          var columns = Columns(entity.GetType());
          Execute(connection, "INSERT INTO [" + TableName(entity.GetType()) + "] ("
            + string.Join(", ", columns.Select(c => "[" + c.Name + "]")) + ") VALUES ("
            + string.Join(", ", columns.Select(c => "@" + c.Name)) + ")", Parameters(entity, columns));
          using (var command = connection.CreateCommand())
          {
            command.CommandText = "SELECT last_insert_rowid()";
            entity.Key = Convert.ToInt64(command.ExecuteScalar());
          }
          entity.IsChanged = false;
          Loaded(entity.GetType())[entity.Key] = entity;
        }
        transaction.Commit();
        _removed.Clear();
        _added.Clear();
      }
    }

    public void Dispose()
    {
      _loaded.Clear();
      _added.Clear();
      _removed.Clear();
    }

    internal static string TableName(Type type)
    {
      var table = (TableAttribute)Attribute.GetCustomAttribute(type, typeof(TableAttribute));
      return table != null ? table.Name : type.Name + "s";
    }

    internal static List<PropertyInfo> Columns(Type type)
    {
      return type.GetProperties(BindingFlags.Public | BindingFlags.Instance)
        .Where(p => p.CanRead && p.CanWrite && !string.Equals(p.Name, "Id", StringComparison.OrdinalIgnoreCase) && IsColumnType(p.PropertyType))
        .ToList();
    }

    private static bool IsColumnType(Type type)
    {
      type = Nullable.GetUnderlyingType(type) ?? type;
      return type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal)
        || type == typeof(DateTime) || type == typeof(Guid);
    }

    private static object FromDatabase(object value, Type type)
    {
      Type target = Nullable.GetUnderlyingType(type) ?? type;
      if (value == null || value is DBNull)
      {
        return type.IsValueType && target == type ? Activator.CreateInstance(type) : null;
      }
      if (target == typeof(DateTime) && value is string)
      {
        return DateTime.Parse((string)value, System.Globalization.CultureInfo.InvariantCulture);
      }
      if (target == typeof(Guid))
      {
        return new Guid(value.ToString());
      }
      if (target.IsEnum)
      {
        return Enum.ToObject(target, Convert.ToInt64(value));
      }
      return Convert.ChangeType(value, target, System.Globalization.CultureInfo.InvariantCulture);
    }

    private static IEnumerable<SqliteParameter> Parameters(Entity entity, List<PropertyInfo> columns)
    {
      return columns.Select(c => new SqliteParameter("@" + c.Name, c.GetValue(entity) ?? DBNull.Value));
    }

    private static void Execute(SqliteConnection connection, string sql, IEnumerable<SqliteParameter> parameters)
    {
      using (var command = connection.CreateCommand())
      {
        command.CommandText = sql;
        foreach (var parameter in parameters)
        {
          command.Parameters.Add(parameter);
        }
        command.ExecuteNonQuery();
      }
    }

    private Dictionary<long, Entity> Loaded(Type type)
    {
      Dictionary<long, Entity> map;
      if (!_loaded.TryGetValue(type, out map))
      {
        _loaded[type] = map = new Dictionary<long, Entity>();
      }
      return map;
    }

    private SqliteConnection Open()
    {
      var connection = new SqliteConnection(ConnectionString);
      connection.Open();
      return connection;
    }
  }
}
