// Stand-in for the GeneXus .NET runtime (GeneXus.Classes): the string, number and date
// functions this project calls. Not GeneXus's code.
using System;
using System.Globalization;

namespace GeneXus.Utils
{
   public static class StringUtil
   {
      public static string RTrim( string s )
      {
         return (s ?? "").TrimEnd();
      }

      public static string Trim( string s )
      {
         return (s ?? "").Trim();
      }

      // The number right-aligned in length characters, with that many decimals.
      public static string Str( decimal value, int length, int decimals )
      {
         return Math.Round(value, decimals).ToString("F" + decimals, CultureInfo.InvariantCulture).PadLeft(length);
      }

      // Compares as GeneXus does: trailing blanks do not count.
      public static int StrCmp( string a, string b )
      {
         return Math.Sign(String.CompareOrdinal(RTrim(a), RTrim(b)));
      }

      public static int Len( string s )
      {
         return (s ?? "").Length;
      }

      // From the 1-based position start, at most length characters.
      public static string Substring( string s, int start, int length )
      {
         s ??= "";
         if (start < 1 || start > s.Length || length <= 0)
            return "";
         return s.Substring(start - 1, Math.Min(length, s.Length - start + 1));
      }
   }

   public static class NumberUtil
   {
      public static decimal Val( string text, string decimalPoint )
      {
         decimal value;
         NumberFormatInfo format = new NumberFormatInfo { NumberDecimalSeparator = decimalPoint };
         return Decimal.TryParse(StringUtil.Trim(text), NumberStyles.Number, format, out value) ? value : 0;
      }
   }

   public static class DateTimeUtil
   {
      public static DateTime ResetTime( DateTime dt )
      {
         return dt.Date;
      }

      public static int Year( DateTime dt )
      {
         return dt.Year;
      }

      public static int Month( DateTime dt )
      {
         return dt.Month;
      }

      public static int Day( DateTime dt )
      {
         return dt.Day;
      }
   }

   public static class GXUtil
   {
      public static void SaveToEventLog( string source, Exception e )
      {
         Console.Error.WriteLine(source + ": " + e);
      }
   }
}
