// Stand-in for App.Models.StringTable: the program hides some of its own strings behind this table,
// which is not part of the source. It holds no table and decodes nothing: every index answers string.Empty,
// so that the code runs past it.
namespace App.Models
{
  public static class StringTable
  {
    public static string je(int index)
    {
      return string.Empty;
    }

    public static string Get(int index)
    {
      return je(index);
    }

    public static string GetString(int index)
    {
      return je(index);
    }
  }
}
