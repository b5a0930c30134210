using System;
using System.Windows;
using System.Windows.Controls;

namespace Dravitec.Helpers
{
    /// <summary>
    /// Stateless helpers that turn a birth date and an assessment date into an age, format it as
    /// text and check entered dates. The one-time warning flags live in
    /// Application.Current.Properties, so they are shared across the whole application.
    /// </summary>
    class AgeCalculationHelper
    {
        /// <summary>
        /// GetAgeText returns this when both parts are zero, whatever the cause.
        /// </summary>
        public const string INVALID_AGE = "0 years 0 months";

        /// <summary>
        /// Function that calculates the clients age
        /// </summary>
        /// <param name="referenceDate">The reference date to calculate the age of the client</param>
        /// <param name="clientDate">The birthdate of the client to use in calcukating the age</param>
        /// <param name="clientAgeYears">The client's age in year</param>
        /// <param name="clientAgeMonths">The clients age in months</param>
        /// <param name="showMsg">Indicates if this method will display invalid dob assessment date messages</param>
        public static bool CalculateClientAge(DateTime referenceDate, DateTime clientDate, out int clientAgeYears, out int clientAgeMonths, out int clientAgeDays, bool showMsg = false)
        {
            // Outputs start at zero so a reference date before the birth date leaves 0/0/0 and
            // returns false.
            clientAgeYears = 0;
            clientAgeMonths = 0;
            clientAgeDays = 0;

            try
            {
                bool alreadyShown; //this is used to prevent the reshowing of this warning.

                // Equal dates are allowed here but give 0/0/0, so the method still returns false
                // for an assessment on the birth date itself.
                if (referenceDate >= clientDate)
                {
                    // Example: birth 2010-05-20, reference 2015-03-10. Months are 3-5 = -2 and
                    // years are 5. Day 10 < 20 makes months -3, and normalizing gives 4 years 9
                    // months.
                    clientAgeMonths = referenceDate.Month - clientDate.Month;
                    clientAgeYears = referenceDate.Year - clientDate.Year;

                    // A month only counts once the birth day-of-month has been reached in the
                    // reference month.
                    if (referenceDate.Day < clientDate.Day)
                    {
                        clientAgeMonths = clientAgeMonths - 1;
                    }

                    // Normalize age.
                    if (clientAgeMonths < 0)
                    {
                        clientAgeYears = clientAgeYears - 1;
                        clientAgeMonths = clientAgeMonths + 12;
                    }

                    // The days part is what is left after adding whole years and months to the
                    // birth date. In the example, 2010-05-20 plus 57 months is 2015-02-20, which
                    // leaves 18 days. AddMonths clamps to the month end, so a Jan 31 birth date is
                    // measured from Feb 28 or 29.
                    clientAgeDays = (referenceDate - clientDate.AddMonths(clientAgeYears * 12 + clientAgeMonths)).Days;
                }
                else
                {
                    // The flag is never cleared here, so once it is set this warning is suppressed
                    // for the rest of the run.
                    alreadyShown = (Application.Current.Properties["ShowFormInvalidAssessDateDobMsg"] != null && Convert.ToBoolean(Application.Current.Properties["ShowFormInvalidAssessDateDobMsg"]) == true);
                    if (showMsg && !alreadyShown)
                    {
                        ExceptionHelper.ShowException(ExceptionHelper.ExceptionClass.Warn, null, "Assessment Date must be after Client's Date of Birth.", MessageBoxButton.OK, MessageBoxImage.Warning);
                        Application.Current.Properties["ShowFormInvalidAssessDateDobMsg"] = true;
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndThrowException(ex);
                clientAgeYears = 0; //set error ago
                clientAgeMonths = 0;
                clientAgeDays = 0;
            }

            // True only when at least one part is positive. A same-day or earlier reference date
            // returns false.
            return (clientAgeDays > 0 || clientAgeMonths > 0 || clientAgeYears > 0);
        }

        /// <summary>
        /// Refresh the age value. This function calculates the [ageYr] and [ageMo]
        /// </summary>
        /// <param name="AssessmentDateMo">The client's assesment month</param>
        /// <param name="AssessmentDateYr">The client's assesment year</param>
        /// <param name="AssessmentDateDay">The client's assesment day</param>
        /// <param name="ageYr">The client's age in year</param>
        /// <param name="ageMo">The client's age in month</param>
        /// <param name="showMsg">Indicates if this method will display invalid assessment date messages</param>
        public static bool RefreshAge(string assessmentDateMo, string assessmentDateYr, string assessmentDateDay, out int ageYr, out int ageMo, bool showMsg = true)
        {
            bool fValid = false;

            try
            {
                int Mo;
                int Yr;
                int Day;
                // The non-short-circuit & makes all three TryParse calls run, so Yr, Mo and Day
                // are assigned before the string is built. A failed part becomes 0, but fNumeric
                // is already false.
                bool fNumeric = int.TryParse(assessmentDateMo, out Mo) & int.TryParse(assessmentDateYr, out Yr) & int.TryParse(assessmentDateDay, out Day);

                DateTime assessDate = DateTime.MinValue;
                //Before appending into a string, convert to integer first to remove zeros in the left ie. 02 will be 2
                string assessmentDateStr = Yr + "/" + Mo + "/" + Day;

                bool alreadyShown; //this is used to prevent the reshowing of this warning.
                ageYr = 0;
                ageMo = 0;

                // The y/m/d text is parsed with DateTime.TryParse under the current culture.
                // Out-of-range parts such as month 13 fail here and take the "Invalid date"
                // branch.
                if (fNumeric && DateTime.TryParse(assessmentDateStr, out assessDate))
                {
                    // Requires ClientDateOfBirth to have been stored earlier. Convert.ToDateTime
                    // on null yields DateTime.MinValue.
                    DateTime clientDob = Convert.ToDateTime(Application.Current.Properties["ClientDateOfBirth"]);
                    int ageInMo_;
                    int ageInYr_;
                    int ageDay_;
                    // The days remainder is discarded. Only years and months are returned to the
                    // caller.
                    fValid = AgeCalculationHelper.CalculateClientAge(assessDate, clientDob, out ageInYr_, out ageInMo_, out ageDay_, showMsg);
                    ageYr = ageInYr_;
                    ageMo = ageInMo_;
                }
                else
                {
                    // This flag is separate from the DOB-order flag, so each warning can appear
                    // once on its own.
                    alreadyShown = (Application.Current.Properties["ShowFormInvalidAssessDateMsg"] != null && Convert.ToBoolean(Application.Current.Properties["ShowFormInvalidAssessDateMsg"]) == true);
                    if (showMsg && !alreadyShown)
                    {
                        ExceptionHelper.ShowException(ExceptionHelper.ExceptionClass.Warn, null, "Invalid date", MessageBoxButton.OK, MessageBoxImage.Warning);
                        Application.Current.Properties["ShowFormInvalidAssessDateMsg"] = true;
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndThrowException(ex);
                ageMo = 0;
                ageYr = 0;
            }

            return fValid;
        }

        /// <summary>
        /// Method that returns the age. (i.e. 2 years and 4 months)
        /// </summary>
        /// <param name="ageInYear">The client's age in year</param>
        /// <param name="ageInMonth">The client's age in month</param>
        public static string GetAgeText(int ageInYear, int ageInMonth)
        {
            try
            {
                string strAgeText;
                // Examples: (0,0) gives INVALID_AGE, (0,1) gives "1 month", (2,0) gives "2 years",
                // (1,4) gives "1 year and 4 months".
                if (ageInYear == 0 && ageInMonth == 0)
                {
                    strAgeText = INVALID_AGE;
                    return strAgeText;
                }
                if (ageInYear == 0)
                {
                    strAgeText =
                        ageInMonth == 1
                        ? ageInMonth + " month"
                        : ageInMonth + " months";
                    return strAgeText;
                }
                if (ageInMonth == 0)
                {
                    strAgeText =
                        ageInYear == 1
                        ? ageInYear + " year"
                        : ageInYear + " years";
                    return strAgeText;
                }
                else
                {
                    strAgeText =
                        ageInYear == 1
                        ? ageInYear + " year"
                        : ageInYear + " years";

                    strAgeText += " and ";

                    strAgeText +=
                        ageInMonth == 1
                        ? ageInMonth + " month"
                        : ageInMonth + " months";
                }
                return strAgeText;
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndThrowException(ex);
                return string.Empty;
            }
        }

        /// <summary>
        /// Parameters come in day, year, month order, but the text is assembled as year/month/day.
        /// Today is accepted and later dates are rejected.
        /// </summary>
        public static bool validateAgeDate(string assessmentDay, string assessmentYear, string assessmentMonth, bool showMsg = true)
        {
            try
            {
                DateTime assessDate = DateTime.MinValue;
                // Unlike RefreshAge, the parts are concatenated as given, without integer
                // normalization.
                string assessmentDateStr = assessmentYear + "/" + assessmentMonth + "/" + assessmentDay;
                if (DateTime.TryParse(assessmentDateStr, out assessDate))
                {
                    //Assessment date should not be a future date.
                    if (assessDate > DateTime.Today)
                    {
                        if (showMsg)
                        {
                            ExceptionHelper.ShowException(ExceptionHelper.ExceptionClass.Warn, null, "Future date not allowed.", MessageBoxButton.OK, MessageBoxImage.Warning);
                        }
                        return false;
                    }
                    return true;
                }
                if (showMsg)
                {
                    ExceptionHelper.ShowException(ExceptionHelper.ExceptionClass.Warn, null, "Invalid date.", MessageBoxButton.OK, MessageBoxImage.Warning);
                }
                return false;
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndThrowException(ex);
                return false;
            }
        }

        /// <summary>
        /// This is the silent form of validateAgeDate. isFutureDate separates "parsed but in the
        /// future" from "unparsable", since both return false.
        /// </summary>
        public static bool validateAgeDateIsFuture(string assessmentDay, string assessmentYear, string assessmentMonth, out bool isFutureDate)
        {
            isFutureDate = false;
            try
            {
                DateTime assessDate = DateTime.MinValue;
                // Calling ToString on a null part throws here and ends in the catch block.
                string assessmentDateStr = assessmentYear.ToString() + "/" + assessmentMonth.ToString() + "/" + assessmentDay.ToString();
                if (DateTime.TryParse(assessmentDateStr, out assessDate))
                {
                    //Assessment date should not be a future date.
                    if (assessDate > DateTime.Today)
                    {
                        isFutureDate = true;
                        return false;
                    }
                    return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndThrowException(ex);
                return false;
            }
        }
    }
}
