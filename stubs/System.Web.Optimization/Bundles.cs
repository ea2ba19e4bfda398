// Stand-in for System.Web.Optimization, which no registry serves: only the members that BundleConfig calls.
// Bundles keep the virtual paths they include; nothing is minified or served from here.
using System.Collections.Generic;

namespace System.Web.Optimization
{
  public enum OptimizationMode
  {
    Always,
    WhenEnabled,
    WhenDisabled
  }

  public class Bundle
  {
    public Bundle(string virtualPath)
    {
      Path = virtualPath;
    }

    public string Path { get; private set; }

    public List<string> Files { get; } = new List<string>();

    public Bundle Include(params string[] virtualPaths)
    {
      Files.AddRange(virtualPaths);
      return this;
    }
  }

  public class StyleBundle : Bundle
  {
    public StyleBundle(string virtualPath) : base(virtualPath)
    {
    }
  }

  public class ScriptBundle : Bundle
  {
    public ScriptBundle(string virtualPath) : base(virtualPath)
    {
    }
  }

  public class IgnoreList
  {
    private readonly Dictionary<string, OptimizationMode> _patterns = new Dictionary<string, OptimizationMode>();

    public void Clear()
    {
      _patterns.Clear();
    }

    public void Ignore(string pattern)
    {
      Ignore(pattern, OptimizationMode.Always);
    }

    public void Ignore(string pattern, OptimizationMode mode)
    {
      _patterns[pattern] = mode;
    }
  }

  public class BundleCollection : List<Bundle>
  {
    public IgnoreList IgnoreList { get; } = new IgnoreList();

    /// <summary>
    /// Clears only the ignore list, where the real ResetAll also resets the directory filters, file
    /// extension replacements and file orderings.
    /// </summary>
    public void ResetAll()
    {
      IgnoreList.Clear();
    }
  }

  public static class BundleTable
  {
    public static BundleCollection Bundles { get; } = new BundleCollection();
  }
}
