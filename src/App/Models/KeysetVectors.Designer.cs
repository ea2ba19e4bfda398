using System.ComponentModel;
using System.Globalization;
using System.Resources;

namespace App.Models
{
  [System.CodeDom.Compiler.GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
  [System.Diagnostics.DebuggerNonUserCode]
  internal class KeysetVectors
  {
    private static ResourceManager resourceMan;
    private static CultureInfo resourceCulture;

    internal KeysetVectors()
    {
    }

    [EditorBrowsable(EditorBrowsableState.Advanced)]
    internal static ResourceManager ResourceManager
    {
      get
      {
        if (object.ReferenceEquals(resourceMan, null))
        {
          ResourceManager temp = new ResourceManager("App.Models.KeysetVectors", typeof(KeysetVectors).Assembly);
          resourceMan = temp;
        }

        return resourceMan;
      }
    }

    [EditorBrowsable(EditorBrowsableState.Advanced)]
    internal static CultureInfo Culture
    {
      get { return resourceCulture; }
      set { resourceCulture = value; }
    }

    internal static string Vectors
    {
      get { return "VECTORS_PLACEHOLDER"; }
    }
  }
}
