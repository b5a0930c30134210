/*
 * Checks an FSIQ value typed into a text field against a numeric range. The range is picked by
 * three nullable check-box flags, tested in the fixed order WPPSI, WISC, WAIS, so only the first
 * flag that is true counts. If no flag is true, no range applies. ValidateFSIQ returns a yes/no
 * verdict and shows its own warning box. The two event-style methods return a message and a
 * replacement text through out parameters and leave display to the caller. Each method parses its
 * own input with int.TryParse and shares no state with the others.
 */
using System;
using System.Windows;

namespace Dravitec.Helpers
{
    internal class FSIQValidationHelper
    {
        /// <summary>
        /// Labels for the three test choices plus a no-selection value; the methods in this class
        /// do not read them.
        /// </summary>
        public const string SUMMARY_NONE = "None";
        public const string SUMMARY_WWPSI = "WPPSI-IV";
        public const string SUMMARY_WISC = "WISC-V";
        public const string SUMMARY_WAIS = "WAIS-IV";

        /// <summary>
        /// Returns false when strValue does not parse, and also when a flag is true and
        /// IsRangeValid rejects the value against 40–160; in that case the warning box is shown
        /// before returning. A null flag behaves like false. With textChangeEvent true the range
        /// check is skipped, so any integer passes. Example: "abc" returns false with no box, and
        /// "175" with every flag false or null returns true.
        /// </summary>
        public static bool ValidateFSIQ(string strValue, bool? WPPSIchk, bool? WISCchk, bool? WAISchk, bool textChangeEvent = false)
        {
            string msg;

            try
            {
                int intValue;
                bool isNumberic = int.TryParse(strValue, out intValue);
                if (isNumberic)
                {
                    if (!textChangeEvent)
                    {
                        if (WPPSIchk == true && WPPSIchk != null)
                        {
                            if (!DataValidationHelper.IsRangeValid(40, 160, intValue, out msg, "none"))
                            {
                                System.Windows.MessageBox.Show(msg, "FSIQ out of range", MessageBoxButton.OK, MessageBoxImage.Warning);
                                // Reusing isNumberic as the result turns a range failure into a
                                // false return.
                                isNumberic = false;
                            }
                        }
                        else if (WISCchk == true && WISCchk != null)
                        {
                            if (!DataValidationHelper.IsRangeValid(40, 160, intValue, out msg, "none"))
                            {
                                System.Windows.MessageBox.Show(msg, "FSIQ out of range", MessageBoxButton.OK, MessageBoxImage.Warning);
                                isNumberic = false;
                            }
                        }
                        else if (WAISchk == true && WAISchk != null)
                        {
                            if (!DataValidationHelper.IsRangeValid(40, 160, intValue, out msg, "none"))
                            {
                                System.Windows.MessageBox.Show(msg, "FSIQ out of range", MessageBoxButton.OK, MessageBoxImage.Warning);
                                isNumberic = false;
                            }
                        }
                    }
                }

                return isNumberic;
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndThrowException(ex);
            }

            // Reached only if LogAndThrowException returns instead of throwing, because every path
            // in the try block returns.
            return false;
        }

        /// <summary>
        /// Checks FSIQ text while it is typed. Allows for digits only.
        /// Drops the last character when the text is not a number or out of range.
        /// </summary>
        public static void FSIQText_TextChanged(string value, bool? WPPSI4chk, bool? WISC5chk, bool? WAIS4chk, out string msg, out string newVal)
        {
            try
            {
                int intValue;
                bool isNumberic = Int32.TryParse(value, out intValue);

                string msgText = string.Empty;
                // Starts as the unchanged input. Numeric text that passes, or numeric text with no
                // flag set, comes back exactly as typed; msg is empty when no flag is set.
                string newString = value;
                if (isNumberic)
                {
                    if(WPPSI4chk == true && WPPSI4chk != null)
                    {
                        // With a lower bound of 0, a first digit such as "4" passes. A floor of 40
                        // here would trim it before "45" could be typed, so only the upper bound
                        // trims a keystroke.
                        if (!DataValidationHelper.IsRangeValid(0, 155, intValue, out msgText, "none"))
                        {
                            // Dropping the last character undoes a keystroke typed at the end.
                            // Example: "1559" with WPPSI4chk true is trimmed to "155".
                            newString = value.Length > 0 ? value.Substring(0, value.Length - 1) : string.Empty;
                        }
                    }
                    else if(WISC5chk == true && WISC5chk != null)
                    {
                        if (!DataValidationHelper.IsRangeValid(0, 160, intValue, out msgText, "none"))
                        {
                            newString = value.Length > 0 ? value.Substring(0, value.Length - 1) : string.Empty;
                        }
                    }
                    else if(WAIS4chk == true && WAIS4chk != null)
                    {
                        if (!DataValidationHelper.IsRangeValid(0, 160, intValue, out msgText, "none"))
                        {
                            newString = value.Length > 0 ? value.Substring(0, value.Length - 1) : string.Empty;
                        }
                    }
                }
                else
                {
                    // Non-numeric text, including a lone "-", loses its final character and an
                    // empty string stays empty. A null value throws at value.Length and lands in
                    // the catch.
                    newString = value.Length > 0 ? value.Substring(0, value.Length - 1) : string.Empty;
                }
                msg = msgText;
                newVal = newString;
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndThrowException(ex);
                // Out parameters must be assigned before a normal return, so these lines matter
                // only when LogAndThrowException returns.
                msg = string.Empty;
                newVal = string.Empty;
            }
        }

        /// <summary>
        /// Runs the range check when the field loses focus. For numeric text with a flag set, msg
        /// carries IsRangeValid's message for 41–155 (WPPSI4chk) or 40–160 (the other two), and
        /// newVal is empty whether or not the value passed. Numeric text with no flag comes back
        /// unchanged with an empty msg. Non-numeric text loses its last character, as in
        /// FSIQText_TextChanged.
        /// </summary>
        public static void FSIQText_PreviewLostKeyboardFocus(string value, bool? WPPSI4chk, bool? WISC5chk, bool? WAIS4chk, out string msg, out string newVal)
        {
            try
            {
                int intValue;
                bool isNumberic = Int32.TryParse(value, out intValue);
                string msgText = string.Empty;
                string newString = value;
                if (isNumberic)
                {
                    if(WPPSI4chk == true && WPPSI4chk != null)
                    {
                        // The boolean result is not used; the caller learns the outcome only
                        // through msgText.
                        DataValidationHelper.IsRangeValid(41, 155, intValue, out msgText, "none");
                        newString = string.Empty;
                    }
                    else if(WISC5chk == true && WISC5chk != null)
                    {
                        DataValidationHelper.IsRangeValid(40, 160, intValue, out msgText, "none");
                        newString = string.Empty;
                    }
                    else if(WAIS4chk == true && WAIS4chk != null)
                    {
                        DataValidationHelper.IsRangeValid(40, 160, intValue, out msgText, "none");
                        newString = string.Empty;
                    }
                }
                else
                {
                    newString = value.Length > 0 ? value.Substring(0, value.Length - 1) : string.Empty;
                }
                msg = msgText;
                newVal = newString;
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndThrowException(ex);
                msg = string.Empty;
                newVal = string.Empty;
            }
        }
    }
}
