/*
 * Holds enums and string constants used across the application, and the routines that open the
 * compiled help file at a topic. A topic comes either from an explicit number or from the
 * "HelpIndex" entry in the application properties. When that entry is empty or "0", the main topic
 * is used instead. HelpIndex members carry help-file topic IDs, and GetHelpEnumValue turns one
 * into the numeric text that the help viewer and GetCurrHelpIndex work with.
 */
using System;
using System.Windows;
using System.Windows.Forms;

namespace Dravitec.Helpers
{
    class ConstantsHelper
    {
        #region Enums

        public enum ComparisonGroup
        {
            GAC,
            Domain,
            none
        }

        /// <summary>
        /// Values are help-file topic IDs, not ordinals, and several names share one ID: EditClient
        /// and AddEditClientNote both map to 40, so they open the same topic.
        /// </summary>
        public enum HelpIndex
        {
            Main = 349,
            CreateClient = 39,
            EditClient = 40,
            AddEditClientNote = 40,
            CreateAdmin = 48,
            EditAdmin = 49,
            AdminList = 49,
            CreateForm = 41,
            AddEditFormPPC05 = 160,
            AddEditFormTDP25 = 161,
            AddEditFormP521 = 162,
            AddEditFormT521 = 163,
            AddEditFormAdultS = 164,
            AddEditFormAdultO = 165,
            ProgressReport = 51,
            FormReport = 27,
            TipReportWizard = 50,
            TipReportInfo = 33,
            Export = 184,
            EditCustomerName = 38
        }
        #endregion Enums

        #region other constants

        public const string COMPARE_GRP_GAC_MEAN = "GAC Mean";
        public const string COMPARE_GRP_DOM_MEAN = "Domain Means";

        public const int WDW_TOP_OFFSET = 95;
        public const int WDW_LEFT_OFFSET = 80;

        //Indicates that the form is uncompleted and ready for manual score. 
        public const string FORM_STATUS_REVIEW_REQUIRED = "ReviewRequired";

        //Indicates that the Form is Complete and ready for Scoring. Set Skipped Item 3 or more
        //or Reviewer did not enter a number for Raw Score        
        public const string FORM_STATUS_READY_TO_SCORE = "ReadyToScore";

        //Indicates when the form is still Incomplete, not all questions have been replied. 
        public const string FORM_STATUS_UNCOMPLETE = "Uncomplete";

        //USE THIS CONSTANT TO VALIDATE IF A FORM HAS ALREADY BEEN SCORED
        public const string FORM_STATUS_REPORT_CREATED = "ReportCreated";

        public const string INFANT_WARNING = "*For infants younger than one year, the Community Use, Functional Pre-Academics, and Home Living skill areas are not completed by the rater.";
        /// <summary>
        /// Unlike INFANT_WARNING, this text carries an HTML span with class missingScoreSymbol
        /// around the asterisk.
        /// </summary>
        public const string MISSING_SCALE_WARNING = "<span class=\"missingScoreSymbol\">*</span>Adaptive skill areas cannot be scored if no raw score was entered or 3 or more items have been skipped.";

        #endregion other constants

        #region Helpers
        public static string GetHelpEnumValue(HelpIndex indexVal)
        {
            // ChangeType to the enum's own type code yields the boxed underlying integer, so
            // HelpIndex.Main becomes 349 and ToString gives "349" rather than the member name
            // "Main".
            object val = Convert.ChangeType(indexVal, indexVal.GetTypeCode());
           
            return val.ToString();
        }

        public static void AppHelpClicked(int index = 0)
        {
            try
            {
                string chmIndex = null;
                // Zero is the default argument and means no topic was passed, so the topic is read
                // from the application properties.
                if (index == 0)
                {
                    chmIndex = System.Windows.Application.Current.Properties["HelpIndex"].ToString();

                    if (string.IsNullOrEmpty(chmIndex) || (chmIndex == "0"))
                        chmIndex = GetHelpEnumValue(HelpIndex.Main);                  
                }
                else
                {
                    chmIndex = index.ToString();
                }

                Control control = new Control();
                Help.ShowHelp(control, "DRAVITEC.chm", HelpNavigator.TopicId, chmIndex);
            }
            catch (Exception ex)
            {
                // Failures are logged and shown as a warning instead of being rethrown. These
                // include a missing "HelpIndex" property, whose null value makes ToString throw.
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn, null, "Unable to open the help file");
            }
        }

        public static string GetCurrHelpIndex()
        {
            // This read sits outside the try, so a missing "HelpIndex" property raises its
            // exception to the caller; only the fallback below is guarded.
            string chmIndex = System.Windows.Application.Current.Properties["HelpIndex"].ToString();
                    
            try
            {
                if (string.IsNullOrEmpty(chmIndex) || (chmIndex == "0"))
                    chmIndex = GetHelpEnumValue(HelpIndex.Main);
                
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message);
            }
            return chmIndex;
        }
        #endregion Helpers
    }
}
