/*
 * Gives the local clock time, and writes a time as year-month-day and 24-hour clock text that is
 * the same in every culture.
 */
using System;
using System.Globalization;

namespace RENLAVO
{
    public static class DDDateTool
    {
        public static DateTime Now
        {
            get { return DateTime.Now; }
        }

        public static string ToStringDateTime(DateTime aTime)
        {
            return aTime.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
        }
    }
}
