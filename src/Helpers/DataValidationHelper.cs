using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;

namespace Dravitec.Helpers
{
    /// <summary>
    /// Static helper class used to validate text entered into UI controls
    /// </summary>
    public static class DataValidationHelper
    {
        /// <summary>
        /// Checks if the givven text is a number
        /// </summary>
        public static bool IsTextAllowed(string text)
        {
            // An empty string contains no disallowed character, so it passes; a null string makes
            // IsMatch throw, and the exception goes to the handler below.
            try
            {
                // Only digits, '.' and '-' are allowed, in any order and count, so "12.5" and "-3"
                // pass and "1e5" fails. This checks characters only, not whether the text forms a
                // number.
                Regex regex = new Regex("[^0-9.-]+");
                return !regex.IsMatch(text);
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndThrowException(ex);
            }
            return false;
        }

        /// <summary>
        /// Checks int limits
        /// </summary>
        /// <param name="minimum">The minimum limit to set</param>
        /// <param name="maximum">The maximum limit to set</param>
        /// <param name="number">The number you want to compare the limits with</param>
        /// <param name="message">The message to display if the limits were not met</param>
        public static bool IsRangeValid(int minimum, int maximum, int number, out string message, string scale = "none")
        {
            bool rangeIsValid = false;
            message = string.Empty;

            try
            {
                // Both bounds are inclusive, and the minimum is tested first. For example, minimum
                // 0, maximum 100 and number 101 gives "Value must be 100 or less".
                if (number < minimum)
                {
                    // "none" is the default and selects the generic wording. Any other value is
                    // put into the message as the scale name.
                    if (scale == "none")
                    {
                        message = "Value must be " + minimum + " or greater";
                    }
                    else
                    {
                        message = "The raw score value for " + scale + " must be " + minimum + " or greater";
                    }
                    return false;
                }
                if (number > maximum)
                {
                    if (scale == "none")
                    {
                        message = "Value must be " + maximum + " or less";
                    }
                    else
                    {
                        message = "The raw score value for " + scale + " must be " + maximum + " or less";
                    }
                    return false;
                }

                rangeIsValid = true;
                return rangeIsValid;
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndThrowException(ex);
            }
            return rangeIsValid;
        }

        /// <summary>
        /// Checks if the length of a text is valid
        /// (ie: if the db column of MiddleInitial is of type nvarchar(5) then this method should return false if the
        ///      length of text is greater than 5 else true)
        /// </summary>
        /// <param name="text">The text to validate its length</param>
        /// <param name="table">The type of the table</param>
        /// <param name="field">The type of the field</param>
        public static bool IsStringLengthValid(string text, string table, string field)
        {
            bool isLengthValid = false;

            try
            {
                // Limits are inclusive character counts. An unknown table or field leaves the
                // result false, so adding a column means adding its case here.
                switch (table)
                {
                    case "Client":
                        switch (field)
                        {
                            case "FirstName":
                            case "LastName":
                            case "AlternateClientID":
                                // Text of exactly 50 characters passes, and 51 fails.
                                isLengthValid = text.Length <= 50;
                                break;
                            case "Email":
                                isLengthValid = text.Length <= 100;
                                break;
                        }
                        break;
                    case "Administration":
                        switch (field)
                        {
                            case "Title":
                                isLengthValid = text.Length <= 50;
                                break;
                            case "Description":
                                isLengthValid = text.Length <= 150;
                                break;
                        }
                        break;
                    // This is matched against the table argument, not the field, so the caller
                    // must pass "MiddleInitial" as the table.
                    case "MiddleInitial":
                        isLengthValid = text.Length <= 5;
                        break;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndThrowException(ex);
            }
            return isLengthValid;
        }

        /// <summary>
        /// converts an empty string into null
        /// </summary>
        /// <param name="data">The text to validate</param>
        public static string StringToNull(string data)
        {
            try
            {
                // Trimming happens before the empty check, so whitespace-only input returns null
                // and "  ab " returns "ab".
                if (!string.IsNullOrEmpty(data))
                {
                    data = data.Trim();
                }
                return string.IsNullOrEmpty(data) ? null : data;
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndThrowException(ex);
                return string.Empty;
            }
        }

        /// <summary>
        /// Compares each public instance property of T, except names listed in ignore. Two nulls
        /// are equal, and exactly one null is unequal.
        /// </summary>
        public static bool InstancePropertiesEqual<T>(this T self, T to, params string[] ignore) where T : class
        {
            if (self != null && to != null)
            {
                // Properties are taken from the compile-time T, so properties that exist only on a
                // derived runtime type are not compared.
                Type type = typeof(T);
                List<string> ignoreList = new List<string>(ignore);

                IEnumerable<object> comparisons = type.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                    .Where(pi => !ignoreList.Contains(pi.Name))
                    .Select(pi => new
                    {
                        selfValue = type.GetProperty(pi.Name).GetValue(self, null),
                        toValue = type.GetProperty(pi.Name).GetValue(to, null)
                    }
                    )
                    .Where(a => a.selfValue != a.toValue && (a.selfValue == null || !a.selfValue.Equals(a.toValue)))
                    .Select(a => a.selfValue);

                return !comparisons.Any();
            }
            else if ((object)self != (object)to)
            {
                return false;
            }
            return true;
        }
    }
}
