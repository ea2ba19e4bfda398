using System;
using System.Reflection;

[assembly: AssemblyVersion("1.0.0.0")]
[assembly: AssemblyFileVersion("1.0.0.0")]

namespace App.Models
{
  /// <summary>
  /// Holds arbitrary information about an assembly.
  /// </summary>
  internal class AssemblyInfoAttribute : Attribute 
  {    
    /// <summary>
    /// Initializes a new instance of the AssemblyInfo attribute.
    /// </summary>
    /// <param name="str">Some arbitrary information.</param>
    public AssemblyInfoAttribute(String str)
    {
    }
  }
}
