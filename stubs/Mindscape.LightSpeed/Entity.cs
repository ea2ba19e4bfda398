// Stand-in for Mindscape LightSpeed (an ORM that no registry serves): the entity base classes and the mapping
// attributes that the program's entities use. Values are kept in the entity's own fields; Set marks the entity
// changed so that its unit of work writes it on SaveChanges.
using System;

namespace Mindscape.LightSpeed
{
  public enum IdentityMethod
  {
    NativeDatabase,
    IdentityColumn,
    GuidComb
  }

  [AttributeUsage(AttributeTargets.Class)]
  public sealed class TableAttribute : Attribute
  {
    public TableAttribute(string name)
    {
      Name = name;
    }

    public string Name { get; private set; }

    public IdentityMethod IdentityMethod { get; set; }
  }

  [AttributeUsage(AttributeTargets.Class)]
  public sealed class CachedAttribute : Attribute
  {
  }

  [Serializable]
  public abstract class Entity
  {
    [NonSerialized]
    internal UnitOfWork UnitOfWork;

    internal bool IsChanged;

    internal abstract long Key { get; set; }

    protected T Get<T>(ref T field, string propertyName)
    {
      return field;
    }

    protected void Set<T>(ref T field, T value, string propertyName)
    {
      field = value;
      IsChanged = true;
    }
  }

  [Serializable]
  public abstract class Entity<TId> : Entity
  {
    private TId _id;

    public TId Id
    {
      get { return _id; }
    }

    internal override long Key
    {
      get { return Convert.ToInt64(_id); }
      set { _id = (TId)Convert.ChangeType(value, typeof(TId)); }
    }
  }
}
