using System;

namespace App.Models
{
  /// <summary>
  /// Helpers for dates.
  /// </summary>
  internal static class DateHelper
  {
    /// <summary>
    /// Sets the passed date to zero ticks (DateTime.MinValue).
    /// </summary>
    public static void SetDateTimeToZero(ref DateTime? date)
    {
      date = new DateTime(0);
    }
  }
}
