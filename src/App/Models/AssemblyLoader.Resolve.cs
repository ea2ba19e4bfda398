using System;
using System.Reflection;

namespace App.Models
{
  internal partial class AssemblyLoader
  {
    /// <summary>
    /// Resolves a resource that the loaded assembly holds.
    /// </summary>
    private static Assembly ih(object sender, ResolveEventArgs args)
    {
      if (loadedAssembly != null && Array.IndexOf(loadedAssembly.GetManifestResourceNames(), args.Name) >= 0)
      {
        return loadedAssembly;
      }
      return null;
    }

    /// <summary>
    /// Resolves the loaded assembly by its name.
    /// </summary>
    private static Assembly ig(object sender, ResolveEventArgs args)
    {
      if (loadedAssembly != null && args.Name == loadedAssembly.FullName)
      {
        return loadedAssembly;
      }
      return null;
    }

    /// <summary>
    /// The name of the assembly to load: that of the passed assembly.
    /// </summary>
    private static string ig(Assembly assembly)
    {
      return assembly.FullName;
    }
  }
}
