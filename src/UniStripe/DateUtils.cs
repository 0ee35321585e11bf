using System;
using System.Globalization;

namespace UniStripe {
  public class DateUtils
  {
    public static bool HasYearPassed(int year)
    {
      int normalizedYear = NormalizeYear(year);
      GregorianCalendar calendar = new GregorianCalendar();
      return (normalizedYear < (calendar.GetYear(DateTime.Now)));
    }

    public static bool HasMonthPassed(int year, int month)
    {
      GregorianCalendar calendar = new GregorianCalendar();
      DateTime now = DateTime.Now;
      // A card expiring in the current month has not passed, since only an earlier month counts.
      // DateTime.Now uses the device's local time.
      return HasYearPassed(year) || (NormalizeYear(year) == calendar.GetYear(now) && month < calendar.GetMonth(now));
    }

    /// <summary>
    /// Only years 0–99 are changed. They get the current year's leading digits, so 25 becomes 2025
    /// in any year from 2000 to 2099. Other values pass through.
    /// </summary>
    private static int NormalizeYear(int year)
    {
      if (year < 100 && year >= 0)
      {
        GregorianCalendar calendar = new GregorianCalendar();
        string fullYearNumber = calendar.GetYear(DateTime.Now) + string.Empty;
        string prefix = fullYearNumber.Substring(0, (fullYearNumber.Length - 2));
        int.TryParse(prefix + year, out year);
      }
      
      return year;
    }
  }
}
