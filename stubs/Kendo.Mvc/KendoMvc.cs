// Stand-in for Kendo UI's MVC server library (Kendo.Mvc, which no registry serves): the members the controllers
// call. The [DataSourceRequest] binder reads a grid's page, pageSize and sort ("Field-asc~Other-desc");
// ToDataSourceResult sorts by property name and pages for real, and returns the page's rows, the total and
// the model errors.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Web.Mvc;
using Kendo.Mvc.UI;

namespace Kendo.Mvc.UI
{
  public class SortDescriptor
  {
    public string Member { get; set; }
    public ListSortDirection SortDirection { get; set; }
  }

  public class DataSourceRequest
  {
    public DataSourceRequest()
    {
      Page = 1;
      Sorts = new List<SortDescriptor>();
    }

    public int Page { get; set; }
    public int PageSize { get; set; }   // 0: no paging
    public IList<SortDescriptor> Sorts { get; set; }
  }

  public class DataSourceResult
  {
    public IEnumerable Data { get; set; }
    public int Total { get; set; }
    public object Errors { get; set; }
  }

  public class DataSourceRequestAttribute : CustomModelBinderAttribute
  {
    public override IModelBinder GetBinder()
    {
      return new DataSourceRequestModelBinder();
    }
  }

  public class DataSourceRequestModelBinder : IModelBinder
  {
    public object BindModel(ControllerContext controllerContext, ModelBindingContext bindingContext)
    {
      var request = new DataSourceRequest();
      int number;
      // Only page, pageSize and sort are read. Kendo's binder also reads filter, group and
      // aggregate, so a filtered grid here gets unfiltered rows.
      if (int.TryParse(Value(bindingContext, "page"), out number)) request.Page = number;
      if (int.TryParse(Value(bindingContext, "pageSize"), out number)) request.PageSize = number;
      var sort = Value(bindingContext, "sort");
      if (!string.IsNullOrEmpty(sort))
      {
        foreach (var part in sort.Split('~'))
        {
          var dash = part.LastIndexOf('-');
          request.Sorts.Add(new SortDescriptor
          {
            Member = dash < 0 ? part : part.Substring(0, dash),
            SortDirection = dash >= 0 && part.Substring(dash + 1) == "desc" ? ListSortDirection.Descending : ListSortDirection.Ascending
          });
        }
      }
      return request;
    }

    private static string Value(ModelBindingContext bindingContext, string key)
    {
      var result = bindingContext.ValueProvider.GetValue(key);
      return result == null ? null : result.AttemptedValue;
    }
  }
}

namespace Kendo.Mvc.Extensions
{
  public static class QueryableExtensions
  {
    public static DataSourceResult ToDataSourceResult(this IQueryable queryable, DataSourceRequest request)
    {
      var elementType = queryable.ElementType;
      var total = queryable.Provider.Execute<int>(
        Expression.Call(typeof(Queryable), "Count", new[] { elementType }, queryable.Expression));

      var first = true;
      foreach (var sort in request.Sorts)
      {
        var item = Expression.Parameter(elementType, "item");
        var key = Expression.Lambda(Expression.PropertyOrField(item, sort.Member), item);
        var method = (first ? "OrderBy" : "ThenBy") + (sort.SortDirection == ListSortDirection.Descending ? "Descending" : "");
        queryable = queryable.Provider.CreateQuery(Expression.Call(typeof(Queryable), method,
          new[] { elementType, key.Body.Type }, queryable.Expression, Expression.Quote(key)));
        first = false;
      }

      // Only sorting and paging are applied, where Kendo's version also applies the request's
      // filters, groups and aggregates.
      if (request.PageSize > 0)
      {
        var skip = (Math.Max(request.Page, 1) - 1) * request.PageSize;
        queryable = queryable.Provider.CreateQuery(Expression.Call(typeof(Queryable), "Skip",
          new[] { elementType }, queryable.Expression, Expression.Constant(skip)));
        queryable = queryable.Provider.CreateQuery(Expression.Call(typeof(Queryable), "Take",
          new[] { elementType }, queryable.Expression, Expression.Constant(request.PageSize)));
      }

      var data = new List<object>();
      foreach (var row in queryable)
      {
        data.Add(row);
      }
      return new DataSourceResult { Data = data, Total = total };
    }

    public static DataSourceResult ToDataSourceResult(this IEnumerable enumerable, DataSourceRequest request)
    {
      return enumerable.AsQueryable().ToDataSourceResult(request);
    }

    public static DataSourceResult ToDataSourceResult(this IEnumerable enumerable, DataSourceRequest request, ModelStateDictionary modelState)
    {
      var result = enumerable.ToDataSourceResult(request);
      result.Errors = modelState.ToErrors();
      return result;
    }

    public static DataSourceResult ToDataSourceResult(this ModelStateDictionary modelState)
    {
      return new DataSourceResult { Data = new object[0], Errors = modelState.ToErrors() };
    }

    // The model errors by field, or null when the model state is valid.
    private static object ToErrors(this ModelStateDictionary modelState)
    {
      if (modelState.IsValid)
      {
        return null;
      }
      return modelState.Where(entry => entry.Value.Errors.Count > 0)
        .ToDictionary(entry => entry.Key, entry => entry.Value.Errors.Select(error => error.ErrorMessage).ToArray());
    }
  }
}
