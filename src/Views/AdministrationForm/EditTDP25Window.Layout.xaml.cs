/*
 * Builds the window's whole visual tree in code. Each control is created, stored in its field and
 * given its event handlers, which are members of the same partial class. CreateRow and
 * CreateColumn then nest the controls into horizontal rows and vertical stacks, grouped into
 * titled panels. The header row, the button row and a scrolling column of all the panels go into a
 * three-row grid, and that grid becomes the window's content. Every field must be assigned before
 * the panel that uses it is built, which is why each section creates its controls first and lays
 * them out afterwards.
 */
#region Using directives

using System;
using System.Printing;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Interop;


#endregion

namespace Dravitec.Views.AdministrationForm {
    public partial class EditTDP25Window : Window {

        #region Controls

        /// <summary>
        /// Root layout grid. Rows 0 and 1 size to the header and buttons, and row 2 takes the
        /// remaining height for the scrolling form.
        /// </summary>
        internal Grid FormGrid;
        internal TextBlock ClientNameTextBlock;
        internal TextBlock FormClientAgeTextBlock;
        internal System.Windows.Controls.ComboBox FormComboBox;
        internal System.Windows.Controls.TextBox TitleTextBox;
        internal System.Windows.Controls.Button SaveButton;
        internal System.Windows.Controls.Button ValidateButton;
        internal System.Windows.Controls.Button CompleteButton;
        internal System.Windows.Controls.Button ScoreButton;
        internal System.Windows.Controls.Button DeleteButton;
        internal System.Windows.Controls.Button CancelButton;
        internal System.Windows.Controls.Button HelpButton;

        internal System.Windows.Controls.GroupBox DemographicPanel;
        /// <summary>
        /// The month list holds a "---" placeholder at index 0 followed by 12 items, so index n
        /// lines up with month n. The days and year lists start empty here.
        /// </summary>
        internal System.Windows.Controls.ComboBox AssessmentDateMonth;
        internal System.Windows.Controls.ComboBox AssessmentDateDays;
        internal System.Windows.Controls.ComboBox AssessmentDateYear;
        internal System.Windows.Controls.Label AssessmentDateValidationLabel;
        internal TextBlock ClientAge;
        internal System.Windows.Controls.ComboBox GradeComboBox;
        internal System.Windows.Controls.TextBox SchoolTextBox;
        internal System.Windows.Controls.TextBox CityTextBox;
        internal System.Windows.Controls.ComboBox StateComboBox;
        internal System.Windows.Controls.CheckBox AnyDisablingConditionsCheckBox;
        internal System.Windows.Controls.TextBox AnyDisablingConditionsDescriptionTextBox;

        internal System.Windows.Controls.GroupBox RaterPanel;
        internal System.Windows.Controls.TextBox FirstNameTextBox;
        internal System.Windows.Controls.TextBox LastNameTextBox;
        internal System.Windows.Controls.TextBox NumberOfYearsAsTeacherTextBox;
        internal System.Windows.Controls.TextBox DurationAsChildsTeacherTextBox;
        internal System.Windows.Controls.ComboBox RelationshipToTheIndividualComboBox;
        internal System.Windows.Controls.TextBox RelationshipToTheIndividualDescriptionTextBox;

        internal System.Windows.Controls.GroupBox RawScorePanel;
        internal System.Windows.Controls.TextBox CommunicationRawScoreTextBox;
        /// <summary>
        /// Each 16x16 image sits directly after its score box in the same row. No image source is
        /// set in this layout code.
        /// </summary>
        internal Image CommunicationRawScoreImage;
        internal System.Windows.Controls.TextBox CommunicationNumberOfSkippedItemsTextBox;
        internal Image CommunicationNumberOfSkippedItemsImage;
        internal System.Windows.Controls.TextBox CommunicationNumberOfGuessedItemsTextBox;
        internal Image CommunicationNumberOfGuessedItemsImage;
        internal System.Windows.Controls.TextBox CommunityUseRawScoreTextBox;
        internal Image CommunityUseRawScoreImage;
        internal System.Windows.Controls.TextBox CommunityUseNumberOfSkippedItemsTextBox;
        internal Image CommunityUseNumberOfSkippedItemsImage;
        internal System.Windows.Controls.TextBox CommunityUseNumberOfGuessedItemsTextBox;
        internal Image CommunityUseNumberOfGuessedItemsImage;
        internal System.Windows.Controls.TextBox FunctionalAcademicsRawScoreTextBox;
        internal Image FunctionalAcademicsRawScoreImage;
        internal System.Windows.Controls.TextBox FunctionalAcademicsNumberOfSkippedItemsTextBox;
        internal Image FunctionalAcademicsNumberOfSkippedItemsImage;
        internal System.Windows.Controls.TextBox FunctionalAcademicsNumberOfGuessedItemsTextBox;
        internal Image FunctionalAcademicsNumberOfGuessedItemsImage;
        internal System.Windows.Controls.TextBox HomeLivingRawScoreTextBox;
        internal Image HomeLivingRawScoreImage;
        internal System.Windows.Controls.TextBox HomeLivingNumberOfSkippedItemsTextBox;
        internal Image HomeLivingNumberOfSkippedItemsImage;
        internal System.Windows.Controls.TextBox HomeLivingNumberOfGuessedItemsTextBox;
        internal Image HomeLivingNumberOfGuessedItemsImage;
        internal System.Windows.Controls.TextBox HealthAndSafetyRawScoreTextBox;
        internal Image HealthAndSafetyRawScoreImage;
        internal System.Windows.Controls.TextBox HealthAndSafetyNumberOfSkippedItemsTextBox;
        internal Image HealthAndSafetyNumberOfSkippedItemsImage;
        internal System.Windows.Controls.TextBox HealthAndSafetyNumberOfGuessedItemsTextBox;
        internal Image HealthAndSafetyNumberOfGuessedItemsImage;
        internal System.Windows.Controls.TextBox LeisureRawScoreTextBox;
        internal Image LeisureRawScoreImage;
        internal System.Windows.Controls.TextBox LeisureNumberOfSkippedItemsTextBox;
        internal Image LeisureNumberOfSkippedItemsImage;
        internal System.Windows.Controls.TextBox LeisureNumberOfGuessedItemsTextBox;
        internal Image LeisureNumberOfGuessedItemsImage;
        internal System.Windows.Controls.TextBox SelfCareRawScoreTextBox;
        internal Image SelfCareRawScoreImage;
        internal System.Windows.Controls.TextBox SelfCareNumberOfSkippedItemsTextBox;
        internal Image SelfCareNumberOfSkippedItemsImage;
        internal System.Windows.Controls.TextBox SelfCareNumberOfGuessedItemsTextBox;
        internal Image SelfCareNumberOfGuessedItemsImage;
        internal System.Windows.Controls.TextBox SelfDirectionRawScoreTextBox;
        internal Image SelfDirectionRawScoreImage;
        internal System.Windows.Controls.TextBox SelfDirectionNumberOfSkippedItemsTextBox;
        internal Image SelfDirectionNumberOfSkippedItemsImage;
        internal System.Windows.Controls.TextBox SelfDirectionNumberOfGuessedItemsTextBox;
        internal Image SelfDirectionNumberOfGuessedItemsImage;
        internal System.Windows.Controls.TextBox SocialRawScoreTextBox;
        internal Image SocialRawScoreImage;
        internal System.Windows.Controls.TextBox SocialNumberOfSkippedItemsTextBox;
        internal Image SocialNumberOfSkippedItemsImage;
        internal System.Windows.Controls.TextBox SocialNumberOfGuessedItemsTextBox;
        internal Image SocialNumberOfGuessedItemsImage;
        internal System.Windows.Controls.TextBox WorkMotorRawScoreTextBox;
        internal Image WorkMotorRawScoreImage;
        internal System.Windows.Controls.TextBox WorkMotorNumberOfSkippedItemsTextBox;
        internal Image WorkMotorNumberOfSkippedItemsImage;
        internal System.Windows.Controls.TextBox WorkMotorNumberOfGuessedItemsTextBox;
        internal Image WorkMotorNumberOfGuessedItemsImage;

        internal System.Windows.Controls.GroupBox SignificancePanel;
        /// <summary>
        /// These radio buttons have no GroupName, so WPF makes them exclude each other because they
        /// share the same parent row. The comparison and summary-statement buttons work the same
        /// way; moving one into a different panel would break that exclusion.
        /// </summary>
        internal System.Windows.Controls.RadioButton ConfidenceInterval90;
        internal System.Windows.Controls.RadioButton ConfidenceInterval95;

        internal System.Windows.Controls.GroupBox ComparisonPanel;
        internal System.Windows.Controls.RadioButton ComparisonGroupGACMeanRadioButton;
        internal System.Windows.Controls.RadioButton ComparisonGroupDomainMeansRadioButton;

        internal System.Windows.Controls.GroupBox ReferralPanel;
        internal System.Windows.Controls.TextBox ReasonForReferralTextBox;

        internal System.Windows.Controls.GroupBox SummaryStatementPanel;
        internal System.Windows.Controls.RadioButton SummaryStmtNone;
        internal System.Windows.Controls.RadioButton SummaryStmtWPPSI4;
        internal System.Windows.Controls.RadioButton SummaryStmtWISC5;
        internal System.Windows.Controls.RadioButton SummaryStmtWAIS4;
        /// <summary>
        /// Holds the summary assessment-date row and the FSIQ row as one element, placed below the
        /// summary radio-button row.
        /// </summary>
        internal Grid SummaryStatementOptions;
        internal System.Windows.Controls.Label SummaryAssessmentDateValidationLabel;
        internal System.Windows.Controls.ComboBox SummaryAssessmentDateMonth;
        internal System.Windows.Controls.ComboBox SummaryAssessmentDateDays;
        internal System.Windows.Controls.ComboBox SummaryAssessmentDateYear;
        internal System.Windows.Controls.Label FSIQValidationLabel;
        internal TextBlock FSIQRange;
        internal System.Windows.Controls.TextBox FSIQText;

        #endregion

        #region Layout

        /// <summary>
        /// Subscribes to the window's Closing and Closed events first, then builds each section
        /// from top to bottom. The window's Content is assigned only at the end, once the full tree
        /// exists. A control may have only one parent, so each field is passed to exactly one
        /// CreateRow or CreateColumn call; passing one twice would make WPF throw.
        /// </summary>
        public void InitializeComponent() {
            Closing += Window_Closing;
            Closed += Window_Closed;

            // Header
            ClientNameTextBlock = new TextBlock();
            FormClientAgeTextBlock = new TextBlock();
            FormComboBox = new System.Windows.Controls.ComboBox();
            FormComboBox.SelectionChanged += FormComboBox_SelectionChanged;
            TitleTextBox = new System.Windows.Controls.TextBox { MinWidth = 200 };
            TitleTextBox.LostFocus += TitleTextBox_LostFocus;
            TitleTextBox.GotFocus += TitleTextBox_GotFocus;
            TitleTextBox.TextChanged += TitleTextBox_TextChanged;

            // Buttons
            SaveButton = new System.Windows.Controls.Button { Content = "Save" };
            SaveButton.Click += SaveFormButton_Click;
            ValidateButton = new System.Windows.Controls.Button { Content = "Validate" };
            ValidateButton.Click += ValidateButton_Click;
            CompleteButton = new System.Windows.Controls.Button { Content = "Complete" };
            CompleteButton.Click += CompleteButton_Click;
            ScoreButton = new System.Windows.Controls.Button { Content = "Score" };
            ScoreButton.Click += ScoreButton_Click;
            DeleteButton = new System.Windows.Controls.Button { Content = "Delete" };
            DeleteButton.Click += DeleteButton_Click;
            CancelButton = new System.Windows.Controls.Button { Content = "Cancel" };
            CancelButton.Click += CancelButton_Click;
            HelpButton = new System.Windows.Controls.Button { Content = "Help" };
            HelpButton.Click += AppHelp_Click;

            // Demographics
            AssessmentDateMonth = CreateMonthComboBox();
            AssessmentDateMonth.GotFocus += AssessmentDate_GotFocus;
            AssessmentDateMonth.LostFocus += AssessmentDate_LostFocus;
            AssessmentDateMonth.SelectionChanged += AssessmentDateMonth_SelectionChanged;
            AssessmentDateDays = new System.Windows.Controls.ComboBox();
            AssessmentDateDays.GotFocus += AssessmentDate_GotFocus;
            AssessmentDateDays.LostFocus += AssessmentDate_LostFocus;
            AssessmentDateDays.SelectionChanged += AssessmentDateDays_SelectionChanged;
            AssessmentDateYear = new System.Windows.Controls.ComboBox();
            AssessmentDateYear.LostFocus += AssessmentDate_LostFocus;
            AssessmentDateYear.SelectionChanged += AssessmentDateYear_SelectionChanged;
            AssessmentDateValidationLabel = new System.Windows.Controls.Label();
            ClientAge = new TextBlock();
            GradeComboBox = new System.Windows.Controls.ComboBox();
            SchoolTextBox = new System.Windows.Controls.TextBox { MinWidth = 200 };
            CityTextBox = new System.Windows.Controls.TextBox { MinWidth = 200 };
            StateComboBox = new System.Windows.Controls.ComboBox();
            AnyDisablingConditionsCheckBox = new System.Windows.Controls.CheckBox { Content = "Any disabling conditions" };
            AnyDisablingConditionsCheckBox.Checked += AnyDisablingConditionsCheckBox_Changed;
            AnyDisablingConditionsCheckBox.Unchecked += AnyDisablingConditionsCheckBox_Changed;
            AnyDisablingConditionsDescriptionTextBox = new System.Windows.Controls.TextBox { MinWidth = 200 };

            DemographicPanel = new System.Windows.Controls.GroupBox { Header = "Demographics" };
            DemographicPanel.Content = CreateColumn(
                CreateRow("Assessment date", AssessmentDateMonth, AssessmentDateDays, AssessmentDateYear, AssessmentDateValidationLabel),
                CreateRow("Age", ClientAge),
                CreateRow("Grade", GradeComboBox),
                CreateRow("School", SchoolTextBox),
                CreateRow("City", CityTextBox),
                CreateRow("State", StateComboBox),
                CreateRow(null, AnyDisablingConditionsCheckBox, AnyDisablingConditionsDescriptionTextBox));

            // Rater
            FirstNameTextBox = new System.Windows.Controls.TextBox { MinWidth = 200 };
            FirstNameTextBox.LostFocus += FirstNameTextBox_LostFocus;
            FirstNameTextBox.GotFocus += FirstNameTextBox_GotFocus;
            LastNameTextBox = new System.Windows.Controls.TextBox { MinWidth = 200 };
            NumberOfYearsAsTeacherTextBox = new System.Windows.Controls.TextBox { MinWidth = 40 };
            NumberOfYearsAsTeacherTextBox.PreviewTextInput += NumberOfYearsAsTeacherTextBox_PreviewTextInput;
            DurationAsChildsTeacherTextBox = new System.Windows.Controls.TextBox { MinWidth = 40 };
            RelationshipToTheIndividualComboBox = new System.Windows.Controls.ComboBox();
            foreach (string relationship in new[] { "Teacher", "Daycare provider", "Other service provider" }) {
                RelationshipToTheIndividualComboBox.Items.Add(new System.Windows.Controls.ComboBoxItem { Content = relationship });
            }
            RelationshipToTheIndividualComboBox.SelectionChanged += RelationshipToTheIndividualComboBox_SelectionChanged;
            RelationshipToTheIndividualDescriptionTextBox = new System.Windows.Controls.TextBox { MinWidth = 200 };

            RaterPanel = new System.Windows.Controls.GroupBox { Header = "Rater" };
            RaterPanel.Content = CreateColumn(
                CreateRow("First name", FirstNameTextBox),
                CreateRow("Last name", LastNameTextBox),
                CreateRow("Years as a teacher", NumberOfYearsAsTeacherTextBox),
                CreateRow("Time as the child's teacher", DurationAsChildsTeacherTextBox),
                CreateRow("Relationship to the individual", RelationshipToTheIndividualComboBox, RelationshipToTheIndividualDescriptionTextBox));

            // Raw scores
            CommunicationRawScoreTextBox = CreateScoreTextBox();
            CommunicationRawScoreTextBox.PreviewTextInput += CommunicationRawScoreTextBox_PreviewTextInput;
            CommunicationRawScoreTextBox.TextChanged += CommunicationRawScoreTextBox_TextChanged;
            CommunicationRawScoreImage = CreateScoreImage();
            CommunicationNumberOfSkippedItemsTextBox = CreateScoreTextBox();
            CommunicationNumberOfSkippedItemsTextBox.PreviewTextInput += CommunicationNumberOfSkippedItems_PreviewTextInput;
            CommunicationNumberOfSkippedItemsTextBox.TextChanged += CommunicationNumberOfSkippedItems_TextChanged;
            CommunicationNumberOfSkippedItemsImage = CreateScoreImage();
            CommunicationNumberOfGuessedItemsTextBox = CreateScoreTextBox();
            CommunicationNumberOfGuessedItemsTextBox.PreviewTextInput += CommunicationNumberOfGuessedItems_PreviewTextInput;
            CommunicationNumberOfGuessedItemsTextBox.TextChanged += CommunicationNumberOfGuessedItems_TextChanged;
            CommunicationNumberOfGuessedItemsImage = CreateScoreImage();

            CommunityUseRawScoreTextBox = CreateScoreTextBox();
            CommunityUseRawScoreTextBox.PreviewTextInput += CommunityUseRawScoreTextBox_PreviewTextInput;
            CommunityUseRawScoreTextBox.TextChanged += CommunityUseRawScoreTextBox_TextChanged;
            CommunityUseRawScoreImage = CreateScoreImage();
            CommunityUseNumberOfSkippedItemsTextBox = CreateScoreTextBox();
            CommunityUseNumberOfSkippedItemsTextBox.PreviewTextInput += CommunityUseNumberOfSkippedItemsTextBox_PreviewTextInput;
            CommunityUseNumberOfSkippedItemsTextBox.TextChanged += CommunityUseNumberOfSkippedItemsTextBox_TextChanged;
            CommunityUseNumberOfSkippedItemsImage = CreateScoreImage();
            CommunityUseNumberOfGuessedItemsTextBox = CreateScoreTextBox();
            CommunityUseNumberOfGuessedItemsTextBox.PreviewTextInput += CommunityUseNumberOfGuessedItemsTextBox_PreviewTextInput;
            CommunityUseNumberOfGuessedItemsTextBox.TextChanged += CommunityUseNumberOfGuessedItemsTextBox_TextChanged;
            CommunityUseNumberOfGuessedItemsImage = CreateScoreImage();

            FunctionalAcademicsRawScoreTextBox = CreateScoreTextBox();
            FunctionalAcademicsRawScoreTextBox.PreviewTextInput += FunctionalAcademicsRawScoreTextBox_PreviewTextInput;
            FunctionalAcademicsRawScoreTextBox.TextChanged += FunctionalAcademicsRawScoreTextBox_TextChanged;
            FunctionalAcademicsRawScoreImage = CreateScoreImage();
            FunctionalAcademicsNumberOfSkippedItemsTextBox = CreateScoreTextBox();
            FunctionalAcademicsNumberOfSkippedItemsTextBox.PreviewTextInput += FunctionalAcademicsNumberOfSkippedItemsTextBox_PreviewTextInput;
            FunctionalAcademicsNumberOfSkippedItemsTextBox.TextChanged += FunctionalAcademicsNumberOfSkippedItemsTextBox_TextChanged;
            FunctionalAcademicsNumberOfSkippedItemsImage = CreateScoreImage();
            FunctionalAcademicsNumberOfGuessedItemsTextBox = CreateScoreTextBox();
            FunctionalAcademicsNumberOfGuessedItemsTextBox.PreviewTextInput += FunctionalAcademicsNumberOfGuessedItemsTextBox_PreviewTextInput;
            FunctionalAcademicsNumberOfGuessedItemsTextBox.TextChanged += FunctionalAcademicsNumberOfGuessedItemsTextBox_TextChanged;
            FunctionalAcademicsNumberOfGuessedItemsImage = CreateScoreImage();

            HomeLivingRawScoreTextBox = CreateScoreTextBox();
            HomeLivingRawScoreTextBox.PreviewTextInput += HomeLivingRawScoreTextBox_PreviewTextInput;
            HomeLivingRawScoreTextBox.TextChanged += HomeLivingRawScoreTextBox_TextChanged;
            HomeLivingRawScoreImage = CreateScoreImage();
            HomeLivingNumberOfSkippedItemsTextBox = CreateScoreTextBox();
            HomeLivingNumberOfSkippedItemsTextBox.PreviewTextInput += HomeLivingNumberOfSkippedItemsTextBox_PreviewTextInput;
            HomeLivingNumberOfSkippedItemsTextBox.TextChanged += HomeLivingNumberOfSkippedItemsTextBox_TextChanged;
            HomeLivingNumberOfSkippedItemsImage = CreateScoreImage();
            HomeLivingNumberOfGuessedItemsTextBox = CreateScoreTextBox();
            HomeLivingNumberOfGuessedItemsTextBox.PreviewTextInput += HomeLivingNumberOfGuessedItemsTextBox_PreviewTextInput;
            HomeLivingNumberOfGuessedItemsTextBox.TextChanged += HomeLivingNumberOfGuessedItemsTextBox_TextChanged;
            HomeLivingNumberOfGuessedItemsImage = CreateScoreImage();

            HealthAndSafetyRawScoreTextBox = CreateScoreTextBox();
            HealthAndSafetyRawScoreTextBox.PreviewTextInput += HealthAndSafetyRawScoreTextBox_PreviewTextInput;
            HealthAndSafetyRawScoreTextBox.TextChanged += HealthAndSafetyRawScoreTextBox_TextChanged;
            HealthAndSafetyRawScoreImage = CreateScoreImage();
            HealthAndSafetyNumberOfSkippedItemsTextBox = CreateScoreTextBox();
            HealthAndSafetyNumberOfSkippedItemsTextBox.PreviewTextInput += HealthAndSafetyNumberOfSkippedItemsTextBox_PreviewTextInput;
            HealthAndSafetyNumberOfSkippedItemsTextBox.TextChanged += HealthAndSafetyNumberOfSkippedItemsTextBox_TextChanged;
            HealthAndSafetyNumberOfSkippedItemsImage = CreateScoreImage();
            HealthAndSafetyNumberOfGuessedItemsTextBox = CreateScoreTextBox();
            HealthAndSafetyNumberOfGuessedItemsTextBox.PreviewTextInput += HealthAndSafetyNumberOfGuesseditemsTextBox_PreviewTextInput;
            HealthAndSafetyNumberOfGuessedItemsTextBox.TextChanged += HealthAndSafetyNumberOfGuesseditemsTextBox_TextChanged;
            HealthAndSafetyNumberOfGuessedItemsImage = CreateScoreImage();

            LeisureRawScoreTextBox = CreateScoreTextBox();
            LeisureRawScoreTextBox.PreviewTextInput += LeisureRawScoreTextBox_PreviewTextInput;
            LeisureRawScoreTextBox.TextChanged += LeisureRawScoreTextBox_TextChanged;
            LeisureRawScoreImage = CreateScoreImage();
            LeisureNumberOfSkippedItemsTextBox = CreateScoreTextBox();
            LeisureNumberOfSkippedItemsTextBox.PreviewTextInput += LeisureNumberOfSkippedItemsTextBox_PreviewTextInput;
            LeisureNumberOfSkippedItemsTextBox.TextChanged += LeisureNumberOfSkippedItemsTextBox_TextChanged;
            LeisureNumberOfSkippedItemsImage = CreateScoreImage();
            LeisureNumberOfGuessedItemsTextBox = CreateScoreTextBox();
            LeisureNumberOfGuessedItemsTextBox.PreviewTextInput += LeisureNumberOfGuessedItemsTextBox_PreviewTextInput;
            LeisureNumberOfGuessedItemsTextBox.TextChanged += LeisureNumberOfGuessedItemsTextBox_TextChanged;
            LeisureNumberOfGuessedItemsImage = CreateScoreImage();

            SelfCareRawScoreTextBox = CreateScoreTextBox();
            SelfCareRawScoreTextBox.PreviewTextInput += SelfCareRawScoreTextBox_PreviewTextInput;
            SelfCareRawScoreTextBox.TextChanged += SelfCareRawScoreTextBox_TextChanged;
            SelfCareRawScoreImage = CreateScoreImage();
            SelfCareNumberOfSkippedItemsTextBox = CreateScoreTextBox();
            SelfCareNumberOfSkippedItemsTextBox.PreviewTextInput += SelfCareNumberOfSkippedItemsTextBox_PreviewTextInput;
            SelfCareNumberOfSkippedItemsTextBox.TextChanged += SelfCareNumberOfSkippedItemsTextBox_TextChanged;
            SelfCareNumberOfSkippedItemsImage = CreateScoreImage();
            SelfCareNumberOfGuessedItemsTextBox = CreateScoreTextBox();
            SelfCareNumberOfGuessedItemsTextBox.PreviewTextInput += SelfCareNumberOfGuessedItemsTextBox_PreviewTextInput;
            SelfCareNumberOfGuessedItemsTextBox.TextChanged += SelfCareNumberOfGuessedItemsTextBox_TextChanged;
            SelfCareNumberOfGuessedItemsImage = CreateScoreImage();

            SelfDirectionRawScoreTextBox = CreateScoreTextBox();
            SelfDirectionRawScoreTextBox.PreviewTextInput += SelfDirectionRawScoreTextBox_PreviewTextInput;
            SelfDirectionRawScoreTextBox.TextChanged += SelfDirectionRawScoreTextBox_TextChanged;
            SelfDirectionRawScoreImage = CreateScoreImage();
            SelfDirectionNumberOfSkippedItemsTextBox = CreateScoreTextBox();
            SelfDirectionNumberOfSkippedItemsTextBox.PreviewTextInput += SelfDirectionNumberOfSkippedItemsTextBox_PreviewTextInput;
            SelfDirectionNumberOfSkippedItemsTextBox.TextChanged += SelfDirectionNumberOfSkippedItemsTextBox_TextChanged;
            SelfDirectionNumberOfSkippedItemsImage = CreateScoreImage();
            SelfDirectionNumberOfGuessedItemsTextBox = CreateScoreTextBox();
            SelfDirectionNumberOfGuessedItemsTextBox.PreviewTextInput += SelfDirectionNumberOfGuessedItemsTextBox_PreviewTextInput;
            SelfDirectionNumberOfGuessedItemsTextBox.TextChanged += SelfDirectionNumberOfGuessedItemsTextBox_TextChanged;
            SelfDirectionNumberOfGuessedItemsImage = CreateScoreImage();

            SocialRawScoreTextBox = CreateScoreTextBox();
            SocialRawScoreTextBox.PreviewTextInput += SocialRawScoreTextBox_PreviewTextInput;
            SocialRawScoreTextBox.TextChanged += SocialRawScoreTextBox_TextChanged;
            SocialRawScoreImage = CreateScoreImage();
            SocialNumberOfSkippedItemsTextBox = CreateScoreTextBox();
            SocialNumberOfSkippedItemsTextBox.PreviewTextInput += SocialNumberOfSkippedItemsTextBox_PreviewTextInput;
            SocialNumberOfSkippedItemsTextBox.TextChanged += SocialNumberOfSkippedItemsTextBox_TextChanged;
            SocialNumberOfSkippedItemsImage = CreateScoreImage();
            SocialNumberOfGuessedItemsTextBox = CreateScoreTextBox();
            SocialNumberOfGuessedItemsTextBox.PreviewTextInput += SocialNumberOfGuessedItemsTextBox_PreviewTextInput;
            SocialNumberOfGuessedItemsTextBox.TextChanged += SocialNumberOfGuessedItemsTextBox_TextChanged;
            SocialNumberOfGuessedItemsImage = CreateScoreImage();

            WorkMotorRawScoreTextBox = CreateScoreTextBox();
            WorkMotorRawScoreTextBox.PreviewTextInput += WorkMotorRawScoreTextBox_PreviewTextInput;
            WorkMotorRawScoreTextBox.TextChanged += WorkMotorRawScoreTextBox_TextChanged;
            WorkMotorRawScoreImage = CreateScoreImage();
            WorkMotorNumberOfSkippedItemsTextBox = CreateScoreTextBox();
            WorkMotorNumberOfSkippedItemsTextBox.PreviewTextInput += WorkMotorNumberOfSkippedItemsTextBox_PreviewTextInput;
            WorkMotorNumberOfSkippedItemsTextBox.TextChanged += WorkMotorNumberOfSkippedItemsTextBox_TextChanged;
            WorkMotorNumberOfSkippedItemsImage = CreateScoreImage();
            WorkMotorNumberOfGuessedItemsTextBox = CreateScoreTextBox();
            WorkMotorNumberOfGuessedItemsTextBox.PreviewTextInput += WorkMotorNumberOfGuessedItemsTextBox_PreviewTextInput;
            WorkMotorNumberOfGuessedItemsTextBox.TextChanged += WorkMotorNumberOfGuessedItemsTextBox_TextChanged;
            WorkMotorNumberOfGuessedItemsImage = CreateScoreImage();

            RawScorePanel = new System.Windows.Controls.GroupBox { Header = "Raw scores" };
            RawScorePanel.Content = CreateColumn(
                CreateRow(null, new TextBlock { Text = "Raw score", Width = 76 }, new TextBlock { Text = "Skipped", Width = 76 }, new TextBlock { Text = "Guessed", Width = 76 }),
                CreateRow("Communication", CommunicationRawScoreTextBox, CommunicationRawScoreImage, CommunicationNumberOfSkippedItemsTextBox, CommunicationNumberOfSkippedItemsImage, CommunicationNumberOfGuessedItemsTextBox, CommunicationNumberOfGuessedItemsImage),
                CreateRow("Community Use", CommunityUseRawScoreTextBox, CommunityUseRawScoreImage, CommunityUseNumberOfSkippedItemsTextBox, CommunityUseNumberOfSkippedItemsImage, CommunityUseNumberOfGuessedItemsTextBox, CommunityUseNumberOfGuessedItemsImage),
                CreateRow("Functional Academics", FunctionalAcademicsRawScoreTextBox, FunctionalAcademicsRawScoreImage, FunctionalAcademicsNumberOfSkippedItemsTextBox, FunctionalAcademicsNumberOfSkippedItemsImage, FunctionalAcademicsNumberOfGuessedItemsTextBox, FunctionalAcademicsNumberOfGuessedItemsImage),
                CreateRow("Home Living", HomeLivingRawScoreTextBox, HomeLivingRawScoreImage, HomeLivingNumberOfSkippedItemsTextBox, HomeLivingNumberOfSkippedItemsImage, HomeLivingNumberOfGuessedItemsTextBox, HomeLivingNumberOfGuessedItemsImage),
                CreateRow("Health and Safety", HealthAndSafetyRawScoreTextBox, HealthAndSafetyRawScoreImage, HealthAndSafetyNumberOfSkippedItemsTextBox, HealthAndSafetyNumberOfSkippedItemsImage, HealthAndSafetyNumberOfGuessedItemsTextBox, HealthAndSafetyNumberOfGuessedItemsImage),
                CreateRow("Leisure", LeisureRawScoreTextBox, LeisureRawScoreImage, LeisureNumberOfSkippedItemsTextBox, LeisureNumberOfSkippedItemsImage, LeisureNumberOfGuessedItemsTextBox, LeisureNumberOfGuessedItemsImage),
                CreateRow("Self-Care", SelfCareRawScoreTextBox, SelfCareRawScoreImage, SelfCareNumberOfSkippedItemsTextBox, SelfCareNumberOfSkippedItemsImage, SelfCareNumberOfGuessedItemsTextBox, SelfCareNumberOfGuessedItemsImage),
                CreateRow("Self-Direction", SelfDirectionRawScoreTextBox, SelfDirectionRawScoreImage, SelfDirectionNumberOfSkippedItemsTextBox, SelfDirectionNumberOfSkippedItemsImage, SelfDirectionNumberOfGuessedItemsTextBox, SelfDirectionNumberOfGuessedItemsImage),
                CreateRow("Social", SocialRawScoreTextBox, SocialRawScoreImage, SocialNumberOfSkippedItemsTextBox, SocialNumberOfSkippedItemsImage, SocialNumberOfGuessedItemsTextBox, SocialNumberOfGuessedItemsImage),
                CreateRow("Work / Motor", WorkMotorRawScoreTextBox, WorkMotorRawScoreImage, WorkMotorNumberOfSkippedItemsTextBox, WorkMotorNumberOfSkippedItemsImage, WorkMotorNumberOfGuessedItemsTextBox, WorkMotorNumberOfGuessedItemsImage));

            // Significance
            ConfidenceInterval90 = new System.Windows.Controls.RadioButton { Content = "90%" };
            ConfidenceInterval95 = new System.Windows.Controls.RadioButton { Content = "95%" };
            SignificancePanel = new System.Windows.Controls.GroupBox { Header = "Confidence interval" };
            SignificancePanel.Content = CreateRow(null, ConfidenceInterval90, ConfidenceInterval95);

            // Comparison
            ComparisonGroupGACMeanRadioButton = new System.Windows.Controls.RadioButton { Content = "GAC mean", Tag = "GAC Mean" };
            ComparisonGroupGACMeanRadioButton.Checked += ComparisonGroupGACMeanRadioButton_Checked;
            ComparisonGroupDomainMeansRadioButton = new System.Windows.Controls.RadioButton { Content = "Domain means", Tag = "Domain Means" };
            ComparisonGroupDomainMeansRadioButton.Checked += ComparisonGroupDomainMeansRadioButton_Checked;
            ComparisonPanel = new System.Windows.Controls.GroupBox { Header = "Comparison group" };
            ComparisonPanel.Content = CreateRow(null, ComparisonGroupGACMeanRadioButton, ComparisonGroupDomainMeansRadioButton);

            // Referral
            ReasonForReferralTextBox = new System.Windows.Controls.TextBox { AcceptsReturn = true, TextWrapping = TextWrapping.Wrap, MinHeight = 60 };
            ReferralPanel = new System.Windows.Controls.GroupBox { Header = "Reason for referral" };
            ReferralPanel.Content = ReasonForReferralTextBox;

            // Summary statement
            SummaryStmtNone = new System.Windows.Controls.RadioButton { Content = "None" };
            SummaryStmtNone.Click += SummaryStmtNone_Click;
            SummaryStmtWPPSI4 = new System.Windows.Controls.RadioButton { Content = "WPPSI-IV" };
            SummaryStmtWPPSI4.Click += SummaryStmtWPPSI4_Click;
            SummaryStmtWISC5 = new System.Windows.Controls.RadioButton { Content = "WISC-V" };
            SummaryStmtWISC5.Click += SummaryStmtWISC5_Click;
            SummaryStmtWAIS4 = new System.Windows.Controls.RadioButton { Content = "WAIS-IV" };
            SummaryStmtWAIS4.Click += SummaryStmtWAIS4_Click;

            SummaryAssessmentDateValidationLabel = new System.Windows.Controls.Label();
            SummaryAssessmentDateMonth = CreateMonthComboBox();
            SummaryAssessmentDateMonth.GotFocus += SummaryAssessmentDateMonth_GotFocus;
            SummaryAssessmentDateMonth.SelectionChanged += SummaryAssessmentDateMonth_SelectionChanged;
            SummaryAssessmentDateDays = new System.Windows.Controls.ComboBox();
            SummaryAssessmentDateDays.GotFocus += SummaryAssessmentDateDays_GotFocus;
            SummaryAssessmentDateDays.SelectionChanged += SummaryAssessmentDateDays_SelectionChanged;
            SummaryAssessmentDateYear = new System.Windows.Controls.ComboBox();
            SummaryAssessmentDateYear.SelectionChanged += SummaryAssessmentDateYear_SelectionChanged;
            FSIQValidationLabel = new System.Windows.Controls.Label();
            FSIQRange = new TextBlock();
            FSIQText = new System.Windows.Controls.TextBox { MinWidth = 40 };
            FSIQText.PreviewLostKeyboardFocus += FSIQText_PreviewLostKeyboardFocus;
            FSIQText.LostFocus += FSIQText_LostFocus;
            FSIQText.TextChanged += FSIQText_TextChanged;

            SummaryStatementOptions = new Grid();
            SummaryStatementOptions.Children.Add(CreateColumn(
                CreateRow(null, SummaryAssessmentDateValidationLabel),
                CreateRow("Assessment date", SummaryAssessmentDateMonth, SummaryAssessmentDateDays, SummaryAssessmentDateYear),
                CreateRow(null, FSIQValidationLabel),
                CreateRow("FSIQ", FSIQText, FSIQRange)));

            SummaryStatementPanel = new System.Windows.Controls.GroupBox { Header = "Summary statement" };
            SummaryStatementPanel.Content = CreateColumn(
                CreateRow(null, SummaryStmtNone, SummaryStmtWPPSI4, SummaryStmtWISC5, SummaryStmtWAIS4),
                SummaryStatementOptions);

            // Window layout
            var headerPanel = CreateRow(null, ClientNameTextBlock, FormClientAgeTextBlock, FormComboBox, TitleTextBox);
            var buttonPanel = CreateRow(null, SaveButton, ValidateButton, CompleteButton, ScoreButton, DeleteButton, CancelButton, HelpButton);
            var formPanel = CreateColumn(
                DemographicPanel,
                RaterPanel,
                RawScorePanel,
                SignificancePanel,
                ComparisonPanel,
                ReferralPanel,
                SummaryStatementPanel);
            var scrollViewer = new ScrollViewer {
                Content = formPanel,
                VerticalScrollBarVisibility = ScrollBarVisibility.Auto
            };

            FormGrid = new Grid();
            FormGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            FormGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            FormGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });
            Grid.SetRow(headerPanel, 0);
            Grid.SetRow(buttonPanel, 1);
            Grid.SetRow(scrollViewer, 2);
            FormGrid.Children.Add(headerPanel);
            FormGrid.Children.Add(buttonPanel);
            FormGrid.Children.Add(scrollViewer);

            Content = FormGrid;
        }

        /// <summary>
        /// Returns a horizontal row with a 2-unit margin. A non-null caption adds a 200-wide,
        /// vertically centred label before the items, so labelled fields line up in one column.
        /// With a null caption the items start at the row's left edge. Example: CreateRow("Age",
        /// ClientAge) yields [label "Age" (200), ClientAge].
        /// </summary>
        private static StackPanel CreateRow(string caption, params UIElement[] items) {
            var row = new StackPanel {
                Orientation = System.Windows.Controls.Orientation.Horizontal,
                Margin = new Thickness(2)
            };
            if (caption != null) {
                row.Children.Add(new TextBlock { Text = caption, Width = 200, VerticalAlignment = VerticalAlignment.Center });
            }
            // Items are added in argument order, and that order is the left-to-right order on
            // screen.
            foreach (var item in items) {
                row.Children.Add(item);
            }
            return row;
        }

        /// <summary>
        /// A StackPanel stacks vertically by default, so the items appear top to bottom in argument
        /// order.
        /// </summary>
        private static StackPanel CreateColumn(params UIElement[] items) {
            var column = new StackPanel();
            foreach (var item in items) {
                column.Children.Add(item);
            }
            return column;
        }

        /// <summary>
        /// Uses a fixed Width, not MinWidth, so every score column has the same width. A 60-wide
        /// box plus its 16-wide image gives the 76 used for the "Raw score", "Skipped" and
        /// "Guessed" headings.
        /// </summary>
        private static System.Windows.Controls.TextBox CreateScoreTextBox() {
            return new System.Windows.Controls.TextBox { Width = 60 };
        }

        private static System.Windows.Controls.ComboBox CreateMonthComboBox() {
            var monthComboBox = new System.Windows.Controls.ComboBox();
            // The placeholder is index 0, so the 12 month entries take indices 1 to 12.
            monthComboBox.Items.Add(new System.Windows.Controls.ComboBoxItem { Content = "---" });
            for (int i = 0; i < 12; i++) {
                // The month entries are created without content. They are positional slots only.
                monthComboBox.Items.Add(new System.Windows.Controls.ComboBoxItem());
            }
            return monthComboBox;
        }

        /// <summary>
        /// Fixed 16x16 size, so a row keeps its width whether or not an image is shown.
        /// </summary>
        private static Image CreateScoreImage() {
            return new Image { Width = 16, Height = 16 };
        }

        #endregion
    }
}
