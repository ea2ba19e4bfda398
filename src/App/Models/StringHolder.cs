namespace App.Models
{
  /// <summary>
  /// The label that a new record's identifier fields show before it is saved: none.
  /// </summary>
  public static class StringHolder
  {
    public static readonly string Label = string.Empty;
  }
}
