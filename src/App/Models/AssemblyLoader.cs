using System;
using System.Reflection;

namespace App.Models
{
  /// <summary>
  /// Hooks the resource and assembly resolution of the application domain and loads an assembly on first use.
  /// </summary>
  internal partial class AssemblyLoader
	{
		/// <summary>
		/// Set once by the static constructor and never reassigned.
		/// </summary>
		private static readonly Assembly loadedAssembly;

    /// <summary>
    /// Static constructor.
    /// </summary>
    static AssemblyLoader()
		{
      // Handlers are attached before Assembly.Load, so resolve events raised during that load
      // already reach them.
      AppDomain.CurrentDomain.ResourceResolve += ih;
			AppDomain.CurrentDomain.AssemblyResolve += ig;
      Assembly executingAssembly = Assembly.GetExecutingAssembly();
			string assemblyName = ig( executingAssembly );
			loadedAssembly = Assembly.Load( assemblyName );
		}   // static AssemblyLoader()

    /// <summary>
    /// Default constructor
    /// </summary>
    public AssemblyLoader()
    {
    }
	}
}
