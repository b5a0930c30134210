/*
 * Converts dates to text for SQL statements and for display, and fills year, month and day combo
 * boxes for date entry. The year and day lists start with a dash placeholder, and the month
 * routine leaves its first item untouched, so index 0 stays the unset choice. The display routine
 * maps the current culture's short date pattern onto one of three fixed layouts: day-first,
 * month-first or year-first. Most routines here log an exception through ExceptionHelper and
 * rethrow it, so callers still see the failure.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;

namespace Dravitec.Helpers
{
    class DateControlHelper
    {
        #region externally called methods
        /// <summary>
        /// Returns text ready to splice into SQL: the unquoted keyword NULL for a missing date,
        /// otherwise the date wrapped in single quotes.
        /// </summary>
        public static string GetAnsiDateStringForSave(DateTime? dateVal, bool inclTime = false)
        {
            string retString = null;
            try
            {
                // MinValue is treated like null, and IsValidDate hands back MinValue for
                // unparsable input, so a failed parse passed on here is saved as NULL.
                if (!dateVal.HasValue || dateVal == DateTime.MinValue)
                {
                    retString = "NULL";
                }
                else
                {
                    // With inclTime the hour uses H, so it is not zero-padded: nine minutes past
                    // nine in the morning comes out as 9:09:00, while minutes and seconds keep two
                    // digits.
                    if (inclTime)
                        retString = "'" + String.Format("{0:yyyy-MM-dd H:mm:ss}", dateVal) + "'";
                    else
                        retString = "'" + String.Format("{0:yyyy-MM-dd}", dateVal) + "'";

                }

            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndThrowException(ex);
            }
            return retString;
        }

        /// <summary>
        /// Fills the year list with a "---" placeholder, then every year from the current one down
        /// to a lower bound, newest first.
        /// </summary>
        public static void SetupYearDateControlItems(ref ComboBox dateControl, bool startWithAppYear = false)
        {
            try
            {   
                // The lower bound is the "AppYear" application property when startWithAppYear is
                // set, otherwise 1916. If the current year is Y and AppYear is Y-2, the list is
                // "---", Y, Y-1, Y-2. A bound above the current year leaves only the placeholder,
                // and a missing or non-numeric AppYear makes Parse throw, which is logged and
                // rethrown.
                int CURRENT_YEAR = (startWithAppYear) ? int.Parse(Application.Current.Properties["AppYear"].ToString()) : 1916;
                // Items are appended without clearing, so calling this twice on one box repeats
                // every entry.
                dateControl.Items.Add("---");
                int yrTotal = DateTime.Today.Year;
                for (int i = yrTotal; i >= CURRENT_YEAR; i--)
                {
                    dateControl.Items.Add(i);
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndThrowException(ex);
            }
        }

        /// <summary>
        /// Renames existing items rather than adding them. Every item must be a ComboBoxItem or the
        /// foreach cast throws, the first item is left as is, and item n gets the culture's month
        /// name n, so position 1 shows the first month.
        /// </summary>
        public static void SetupMonthDateControlItems(ref ComboBox dateControl)
        {
            // MonthNames holds 13 entries, the last empty for twelve-month calendars, so item 13
            // gets an empty name and a box with more than 14 items runs past the array. No catch
            // here, so that exception goes straight to the caller.
            string[] staticMonthNames = CultureInfo.CurrentCulture.DateTimeFormat.MonthNames;
            int pos = 0;
            foreach (ComboBoxItem cbi in dateControl.Items)
            {
                if (pos > 0)
                {
                    cbi.Content = staticMonthNames[pos - 1];
                }
                pos++;
            }
        }

        /// <summary>
        /// repopulates dropdown to match the number of days in the month if
        /// the month value is not '---'
        /// </summary>
        /// <param name="dateControl"></param>
        /// <param name="selMonth"></param>
        public static void SetupDayDateControlItems(ref ComboBox dateControl, int selMonth)
        {
            try
            {
                // Clearing first lets this run again on every month change without stacking days.
                dateControl.Items.Clear();
                dateControl.Items.Add("--");
                // A month outside 1 to 12, such as 0, matches no case and leaves only the "--"
                // placeholder; month 4 gives "--" plus 1 to 30, which is 31 items.
                switch (selMonth)
                {
                    case 1:
                        //Jan	
                        for (int i = 1; i <= 31; i++)
                        {
                            dateControl.Items.Add(i);
                        }
                        break;
                    // February always lists 29 days, since only the month is known here.
                    case 2:
                        //feb 
                        for (int i = 1; i <= 29; i++)
                        {
                            dateControl.Items.Add(i);
                        }
                        break;
                    case 3:
                        //Mar	
                        for (int i = 1; i <= 31; i++)
                        {
                            dateControl.Items.Add(i);
                        }
                        break;
                    case 4:
                        //April	
                        for (int i = 1; i <= 30; i++)
                        {
                            dateControl.Items.Add(i);
                        }
                        break;
                    case 5:
                        //May	
                        for (int i = 1; i <= 31; i++)
                        {
                            dateControl.Items.Add(i);
                        }
                        break;
                    case 6:
                        //June
                        for (int i = 1; i <= 30; i++)
                        {
                            dateControl.Items.Add(i);
                        }
                        break;
                    case 7:
                        //jul
                        for (int i = 1; i <= 31; i++)
                        {
                            dateControl.Items.Add(i);
                        }
                        break;
                    case 8:
                        //aug
                        for (int i = 1; i <= 31; i++)
                        {
                            dateControl.Items.Add(i);
                        }
                        break;
                    case 9:
                        //sep
                        for (int i = 1; i <= 30; i++)
                        {
                            dateControl.Items.Add(i);
                        }
                        break;
                    case 10:
                        //oct
                        for (int i = 1; i <= 31; i++)
                        {
                            dateControl.Items.Add(i);
                        }
                        break;
                    case 11:
                        //nov
                        for (int i = 1; i <= 30; i++)
                        {
                            dateControl.Items.Add(i);
                        }
                        break;
                    case 12:
                        //dec
                        for (int i = 1; i <= 31; i++)
                        {
                            dateControl.Items.Add(i);
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndThrowException(ex);
            }
        }

        /// <summary>
        /// uses DateTime.TryParse(dateString) to parse the string and returns
        /// a bool value
        /// </summary>
        /// <param name="dateAsStr">string to be tested</param>
        /// <param name="retDate">the parsed date, DateTime.MinValue if the string is not a valid date</param>
        /// <returns></returns>
        public static bool IsValidDate(string dateAsStr, out DateTime retDate)
        {
            bool ret = false;
            retDate = DateTime.MinValue;
            try
            {
                // TryParse reads the string with the current culture's conventions and returns
                // false rather than throwing on bad or null input, so ordinary parse failures
                // never reach the catch.
                if (DateTime.TryParse(dateAsStr, out retDate))
                {
                    ret = true;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndThrowException(ex);
            }
            return ret;
        }

        ///* Date will be displayed in the format in the local OS
        ///* Possibilities:
        ///*      short format date/month spanish format                  d/MM/AAAA
        ///*      short format date/month English, Portuguese and Spanish d/M/AAAA
        ///*      short format month first English format                 M/d/AAAA
        ///*      short format date/month French format                   dd/MM/AAAA
        ///*      short format date/month Portuguese format               dd/M/AAAA        
        ///*      short format date/month italian format                  dd/MM/aa
        ///*      short format year/month Japanese format                 AAAA/MM/dd
        /// <summary>
        /// maing sure dates are understood and passed back as 
        /// OS formatted. week is not used
        /// </summary>
        /// <param name="date"></param>
        /// <returns></returns>
        public static string getDateDisplayFormat(DateTime? date)
        {
            string dateString = string.Empty;

            if (date.HasValue)
            {
                // Only exact pattern strings are matched. Each list covers one field order with
                // every mix of slash or dash separators, one- or two-digit day, one- to
                // three-letter month and two- or four-digit year, 24 patterns per list.
                string dateFormat = CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern;
                // Day-first patterns all collapse to d/M/yyyy. Because / in a .NET custom format
                // stands for the culture's date separator, a culture whose separator is a dash
                // prints day 5 of month 3 as 5-3 followed by the four-digit year.
                if (dateFormat == "dd/MMM/yyyy" || dateFormat == "dd/MMM/yy" || dateFormat == "dd/MM/yyyy" || dateFormat == "dd/MM/yy" || dateFormat == "dd/M/yyyy" || dateFormat == "dd/M/yy" || dateFormat == "d/MMM/yyyy" || dateFormat == "d/MMM/yy" || dateFormat == "d/MM/yyyy" || dateFormat == "d/MM/yy" || dateFormat == "d/M/yyyy" || dateFormat == "d/M/yy" || dateFormat == "dd-MMM-yyyy" || dateFormat == "dd-MMM-yy" || dateFormat == "dd-MM-yyyy" || dateFormat == "dd-MM-yy" || dateFormat == "dd-M-yyyy" || dateFormat == "dd-M-yy" || dateFormat == "d-MMM-yyyy" || dateFormat == "d-MMM-yy" || dateFormat == "d-MM-yyyy" || dateFormat == "d-MM-yy" || dateFormat == "d-M-yyyy" || dateFormat == "d-M-yy")
                    dateFormat = "{0:d/M/yyyy}";
                else if (dateFormat == "MMM/dd/yyyy" || dateFormat == "MMM/dd/yy" || dateFormat == "MMM/d/yyyy" || dateFormat == "MMM/d/yy" || dateFormat == "MM/dd/yyyy" || dateFormat == "MM/dd/yy" || dateFormat == "MM/d/yyyy" || dateFormat == "MM/d/yy" || dateFormat == "M/dd/yyyy" || dateFormat == "M/dd/yy" || dateFormat == "M/d/yyyy" || dateFormat == "M/d/yy" || dateFormat == "MMM-dd-yyyy" || dateFormat == "MMM-dd-yy" || dateFormat == "MMM-d-yyyy" || dateFormat == "MMM-d-yy" || dateFormat == "MM-dd-yyyy" || dateFormat == "MM-dd-yy" || dateFormat == "MM-d-yyyy" || dateFormat == "MM-d-yy" || dateFormat == "M-dd-yyyy" || dateFormat == "M-dd-yy" || dateFormat == "M-d-yyyy" || dateFormat == "M-d-yy")
                    dateFormat = "{0:M/d/yyyy}";
                else if (dateFormat == "yyyy/MMM/dd" || dateFormat == "yyyy/MMM/d" || dateFormat == "yyyy/MM/dd" || dateFormat == "yyyy/MM/d" || dateFormat == "yyyy/M/dd" || dateFormat == "yyyy/M/d" || dateFormat == "yy/MMM/dd" || dateFormat == "yy/MMM/d" || dateFormat == "yy/MM/dd" || dateFormat == "yy/MM/d" || dateFormat == "yy/M/dd" || dateFormat == "yy/M/d" || dateFormat == "yyyy-MMM-dd" || dateFormat == "yyyy-MMM-d" || dateFormat == "yyyy-MM-dd" || dateFormat == "yyyy-MM-d" || dateFormat == "yyyy-M-dd" || dateFormat == "yyyy-M-d" || dateFormat == "yy-MMM-dd" || dateFormat == "yy-MMM-d" || dateFormat == "yy-MM-dd" || dateFormat == "yy-MM-d" || dateFormat == "yy-M-dd" || dateFormat == "yy-M-d")
                    dateFormat = "{0:yyyy/M/d}";
                else
                    dateFormat = "{0:d}";

                // Boxing the nullable gives the underlying DateTime, so the date specifiers in the
                // composite format apply to it.
                dateString = String.Format(dateFormat, date);
            }

            return dateString;
        }
        #endregion externally called methods
    }
}
