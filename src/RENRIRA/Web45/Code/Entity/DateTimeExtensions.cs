/*
 * Rounds points in time and durations to whole multiples of a span by working on raw tick counts.
 * The four long methods divide in decimal, so the fractional quotient survives until Math.Floor or
 * Math.Ceiling picks the multiple. Each DateTime, DateTimeOffset and TimeSpan overload passes its
 * Ticks through the matching long method and rebuilds the value. A zero span makes the decimal
 * division throw DivideByZeroException.
 */
using System;

namespace RENRIRA.Web45.Code.Entity
{
     public static class DateTimeExtensions
    {
         // rounding functions
         public static long Round(this long dateTicks, TimeSpan span)
         {
             // Adding half a span before flooring sends values at or past the midpoint up. With a
             // 15-minute span, 7 minutes gives floor(14.5/15)=0 and 8 minutes gives
             // floor(15.5/15)=1, i.e. 15 minutes; -8 minutes gives floor(-0.5/15)=-1, i.e. -15.
             long spanTicks = span.Ticks;
             long result = (long)Math.Floor((decimal)(dateTicks + spanTicks / 2) / spanTicks);
             return result * spanTicks;
         }
         public static long Round(this long dateTicks, TimeSpan span, TimeSpan grace)
         {
             long spanTicks = span.Ticks;
             // Rounds up unless the value is less than grace past the lower multiple. With a
             // 15-minute span and a 5-minute grace, 4 minutes gives floor(14/15)=0, but 5 minutes
             // gives floor(15/15)=1, i.e. 15. A grace of half the span matches the two-argument
             // Round. A grace of zero lifts even exact multiples by one span, so 15 becomes 30. A
             // grace equal to the span acts like Floor.
             long gracecalc = spanTicks - grace.Ticks;
             long result = (long)Math.Floor((decimal)(dateTicks + gracecalc) / spanTicks);
             return result * spanTicks;
         }
         public static long Floor(this long dateTicks, TimeSpan span)
         {
             long spanTicks = span.Ticks;
             // Negative tick counts move down as well, to the multiple below.
             long result = (long)Math.Floor((decimal)dateTicks / spanTicks);
             return result * spanTicks;
         }
         public static long Ceil(this long dateTicks, TimeSpan span)
         {
             long spanTicks = span.Ticks;
             // Exact multiples stay put and anything above moves to the next one: 16 minutes with
             // a 15-minute span gives 30. For negative counts, the ceiling moves toward zero, so
             // -16 gives -15.
             long result = (long)Math.Ceiling((decimal)dateTicks / spanTicks);
             return result * spanTicks;
         }

         // DateTime overloads -----------------
         public static DateTime Round(this DateTime date, TimeSpan span)
         {
             // Keeps the Kind, so a Utc or Local value stays marked the same. The constructor
             // throws ArgumentOutOfRangeException if rounding pushes ticks past DateTime.MaxValue.
             return new DateTime(date.Ticks.Round(span), date.Kind);
         }
         public static DateTime Round(this DateTime date, TimeSpan span, TimeSpan grace)
         {
             return new DateTime(date.Ticks.Round(span, grace), date.Kind);
         }
         public static DateTime Floor(this DateTime date, TimeSpan span)
         {
             return new DateTime(date.Ticks.Floor(span), date.Kind);
         }
         public static DateTime Ceil(this DateTime date, TimeSpan span)
         {
             return new DateTime(date.Ticks.Ceil(span), date.Kind);
         }

         // DateTimeOffset overloads -----------
         public static DateTimeOffset Round(this DateTimeOffset date, TimeSpan span)
         {
             // DateTimeOffset.Ticks counts the local clock time, so the rounding applies to the
             // shown time and the original offset is kept.
             return new DateTimeOffset(date.Ticks.Round(span), date.Offset);
         }
         public static DateTimeOffset Round(this DateTimeOffset date, TimeSpan span, TimeSpan grace)
         {
             return new DateTimeOffset(date.Ticks.Round(span, grace), date.Offset);
         }
         public static DateTimeOffset Floor(this DateTimeOffset date, TimeSpan span)
         {
             return new DateTimeOffset(date.Ticks.Floor(span), date.Offset);
         }
         public static DateTimeOffset Ceil(this DateTimeOffset date, TimeSpan span)
         {
             return new DateTimeOffset(date.Ticks.Ceil(span), date.Offset);
         }

         // TimeSpan overloads -----------------
         public static TimeSpan Round(this TimeSpan time, TimeSpan span)
         {
             // A TimeSpan may be negative; such tick counts round as the long methods above show.
             return new TimeSpan(time.Ticks.Round(span));
         }
         public static TimeSpan Round(this TimeSpan time, TimeSpan span, TimeSpan grace)
         {
             return new TimeSpan(time.Ticks.Round(span, grace));
         }
         public static TimeSpan Floor(this TimeSpan time, TimeSpan span)
         {
             return new TimeSpan(time.Ticks.Floor(span));
         }
         public static TimeSpan Ceil(this TimeSpan time, TimeSpan span)
         {
             return new TimeSpan(time.Ticks.Ceil(span));
         }
    }
}
