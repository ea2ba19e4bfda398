// Stand-in for Mindscape LightSpeed (an ORM that no registry serves): the context that holds the connection
// settings and makes units of work, the per-request scope, the bulk delete of a query, and the MVC controller base.
using System.Linq;
using System.Web;
using System.Web.Mvc;

namespace Mindscape.LightSpeed
{
  public class LightSpeedContext<TUnitOfWork> where TUnitOfWork : UnitOfWork, new()
  {
    public LightSpeedContext(string connectionString)
    {
      ConnectionString = connectionString;
    }

    public string ConnectionString { get; set; }

    public TUnitOfWork CreateUnitOfWork()
    {
      return new TUnitOfWork { ConnectionString = ConnectionString };
    }
  }
}

namespace Mindscape.LightSpeed.Web
{
  /// <summary>One unit of work per request, kept in the request's items.</summary>
  public class PerRequestUnitOfWorkScope<TUnitOfWork> where TUnitOfWork : UnitOfWork, new()
  {
    private readonly LightSpeedContext<TUnitOfWork> _context;

    public PerRequestUnitOfWorkScope(LightSpeedContext<TUnitOfWork> context)
    {
      _context = context;
    }

    public TUnitOfWork Current
    {
      get
      {
        var httpContext = HttpContext.Current;
        var key = typeof(PerRequestUnitOfWorkScope<TUnitOfWork>);
        var unitOfWork = httpContext.Items[key] as TUnitOfWork;
        if (unitOfWork == null)
        {
          httpContext.Items[key] = unitOfWork = _context.CreateUnitOfWork();
        }
        return unitOfWork;
      }
    }
  }
}

namespace Mindscape.LightSpeed.Linq
{
  public static class QueryableExtensions
  {
    /// <summary>Marks every entity of the query for removal; SaveChanges deletes them.</summary>
    public static void Remove<T>(this IQueryable<T> query) where T : Entity
    {
      foreach (var entity in query.ToList())
      {
        entity.UnitOfWork.Remove(entity);
      }
    }
  }
}

namespace Mindscape.LightSpeed.Web.Mvc
{
  public abstract class LightSpeedControllerBase<TUnitOfWork> : Controller where TUnitOfWork : UnitOfWork, new()
  {
    private TUnitOfWork _unitOfWork;

    protected abstract LightSpeedContext<TUnitOfWork> LightSpeedContext { get; }

    public TUnitOfWork UnitOfWork
    {
      get { return _unitOfWork ?? (_unitOfWork = LightSpeedContext.CreateUnitOfWork()); }
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && _unitOfWork != null)
      {
        _unitOfWork.Dispose();
      }
      base.Dispose(disposing);
    }
  }
}
