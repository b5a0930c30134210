/*
 * Declares the window's hand-built controls as internal fields and, in one method, creates each
 * control and subscribes the window's handlers to its events. The fields form a header (form
 * selector, title and command buttons), then demographic, raw-score, significance, comparison,
 * referral and summary-statement groups. Every field holds null until CreateNamedElements runs, so
 * that call has to come before any code reads a control or puts it into a layout. The method only
 * constructs and wires: nothing here adds a control to a parent, sets its text or fills a combo
 * box.
 */
namespace Dravitec.Views.AdministrationForm
{
  #region

  using System.Windows;
  using System.Windows.Controls;

  #endregion

  /// <summary>
  ///   Represents the Adult Splash window.
  /// </summary>
  public partial class EditAdultSWindow : Window
  {
    #region Named Elements

    /// <summary>
    /// Header controls: the form grid, two client text blocks, the form selector, the title box and
    /// seven command buttons. These are internal fields rather than XAML names, so any code in the
    /// assembly can reach them. Each is null until CreateNamedElements assigns it.
    /// </summary>
    internal Grid FormGrid;
    internal TextBlock ClientNameTextBlock;
    internal TextBlock FormClientAgeTextBlock;
    internal ComboBox FormComboBox;
    internal TextBox TitleTextBox;
    internal Button SaveButton;
    internal Button ValidateButton;
    internal Button CompleteButton;
    internal Button ScoreButton;
    internal Button DeleteButton;
    internal Button CancelButton;
    internal Button HelpButton;

    /// <summary>
    /// Demographic group. The assessment date is split over three combo boxes for month, day and
    /// year. AssessmentDateValidationLabel and GenderValidationLabel are plain labels with no
    /// events subscribed.
    /// </summary>
    internal GroupBox DemographicPanel;
    internal ComboBox AssessmentDateMonth;
    internal ComboBox AssessmentDateDays;
    internal ComboBox AssessmentDateYear;
    internal Label AssessmentDateValidationLabel;
    internal TextBlock ClientAge;
    internal TextBox EducationInYearsTextBox;
    internal TextBox OccupationTextBox;
    internal ComboBox EmploymentStatusComboBox;
    internal Label GenderValidationLabel;
    internal TextBox EmploymentStatusDescribeTextBox;
    internal CheckBox AnyDisablingConditionsCheckBox;
    internal TextBox AnyDisablingConditionsDescriptionTextBox;
    internal TextBox FirstNameTextBox;
    internal TextBox LastNameTextBox;
    internal TextBox RaterAgeTextBox;
    internal TextBox RaterOccupationTextBox;
    internal ComboBox RelationshipToTheIndividualComboBox;
    internal TextBox RelationshipToTheIndividualDescriptionTextBox;

    /// <summary>
    /// Raw-score group: ten domains, each with three text boxes (raw score, skipped items, guessed
    /// items) and one Image per box, giving thirty boxes and thirty images. Names share a
    /// per-domain prefix.
    /// </summary>
    internal GroupBox RawScorePanel;
    internal TextBox CommunicationRawScoreTextBox;
    internal Image CommunicationRawScoreImage;
    internal TextBox CommunicationNumberOfSkippedItemsTextBox;
    internal Image CommunicationNumberOfSkippedItemsImage;
    internal TextBox CommunicationNumberOfGuessedItemsTextBox;
    internal Image CommunicationNumberOfGuessedItemsImage;
    internal TextBox CommunityUseRawScoreTextBox;
    internal Image CommunityUseRawScoreImage;
    internal TextBox CommunityUseNumberOfSkippedItemsTextBox;
    internal Image CommunityUseNumberOfSkippedItemsImage;
    internal TextBox CommunityUseNumberOfGuessedItemsTextBox;
    internal Image CommunityUseNumberOfGuessedItemsImage;
    internal TextBox FunctionalAcademicsRawScoreTextBox;
    internal Image FunctionalAcademicsRawScoreImage;
    internal TextBox FunctionalAcademicsNumberOfSkippedItemsTextBox;
    internal Image FunctionalAcademicsNumberOfSkippedItemsImage;
    internal TextBox FunctionalAcademicsNumberOfGuessedItemsTextBox;
    internal Image FunctionalAcademicsNumberOfGuessedItemsImage;
    internal TextBox HomeLivingRawScoreTextBox;
    internal Image HomeLivingRawScoreImage;
    internal TextBox HomeLivingNumberOfSkippedItemsTextBox;
    internal Image HomeLivingNumberOfSkippedItemsImage;
    internal TextBox HomeLivingNumberOfGuessedItemsTextBox;
    internal Image HomeLivingNumberOfGuessedItemsImage;
    internal TextBox HealthAndSafetyRawScoreTextBox;
    internal Image HealthAndSafetyRawScoreImage;
    internal TextBox HealthAndSafetyNumberOfSkippedItemsTextBox;
    internal Image HealthAndSafetyNumberOfSkippedItemsImage;
    internal TextBox HealthAndSafetyNumberOfGuessedItemsTextBox;
    internal Image HealthAndSafetyNumberOfGuessedItemsImage;
    internal TextBox LeisureRawScoreTextBox;
    internal Image LeisureRawScoreImage;
    internal TextBox LeisureNumberOfSkippedItemsTextBox;
    internal Image LeisureNumberOfSkippedItemsImage;
    internal TextBox LeisureNumberOfGuessedItemsTextBox;
    internal Image LeisureNumberOfGuessedItemsImage;
    internal TextBox SelfCareRawScoreTextBox;
    internal Image SelfCareRawScoreImage;
    internal TextBox SelfCareNumberOfSkippedItemsTextBox;
    internal Image SelfCareNumberOfSkippedItemsImage;
    internal TextBox SelfCareNumberOfGuessedItemsTextBox;
    internal Image SelfCareNumberOfGuessedItemsImage;
    internal TextBox SelfDirectionRawScoreTextBox;
    internal Image SelfDirectionRawScoreImage;
    internal TextBox SelfDirectionNumberOfSkippedItemsTextBox;
    internal Image SelfDirectionNumberOfSkippedItemsImage;
    internal TextBox SelfDirectionNumberOfGuessedItemsTextBox;
    internal Image SelfDirectionNumberOfGuessedItemsImage;
    internal TextBox SocialRawScoreTextBox;
    internal Image SocialRawScoreImage;
    internal TextBox SocialNumberOfSkippedItemsTextBox;
    internal Image SocialNumberOfSkippedItemsImage;
    internal TextBox SocialNumberOfGuessedItemsTextBox;
    internal Image SocialNumberOfGuessedItemsImage;
    internal TextBox WorkMotorRawScoreTextBox;
    internal Image WorkMotorRawScoreImage;
    internal TextBox WorkMotorNumberOfSkippedItemsTextBox;
    internal Image WorkMotorNumberOfSkippedItemImage;
    internal TextBox WorkMotorNumberOfGuessedItemsTextBox;
    internal Image WorkMotorNumberOfGuessedItemImage;

    /// <summary>
    /// The two confidence-interval radio buttons get no handlers, so their state is visible only
    /// through IsChecked.
    /// </summary>
    internal GroupBox SignificancePanel;
    internal RadioButton ConfidenceInterval90;
    internal RadioButton ConfidenceInterval95;

    /// <summary>
    /// The comparison pair is wired so that selecting either button runs that button's own Checked
    /// handler.
    /// </summary>
    internal GroupBox ComparisonPanel;
    internal RadioButton ComparisonGroupGACMeanRadioButton;
    internal RadioButton ComparisonGroupDomainMeansRadioButton;

    /// <summary>
    /// Referral text box with no events subscribed.
    /// </summary>
    internal GroupBox ReferralPanel;
    internal TextBox ReasonForReferralTextBox;

    /// <summary>
    /// Summary-statement group: four radio buttons, an options grid, a second month/day/year date
    /// separate from the demographic date, and the FSIQ label, range text and entry box.
    /// </summary>
    internal GroupBox SummaryStatementPanel;
    internal RadioButton SummaryStmtNone;
    internal RadioButton SummaryStmtWPPSI4;
    internal RadioButton SummaryStmtWISC5;
    internal RadioButton SummaryStmtWAIS4;
    internal Grid SummaryStatementOptions;
    internal Label SummaryAssessmentDateValidationLabel;
    internal ComboBox SummaryAssessmentDateMonth;
    internal ComboBox SummaryAssessmentDateDays;
    internal ComboBox SummaryAssessmentDateYear;
    internal Label FSIQValidationLabel;
    internal TextBlock FSIQRange;
    internal TextBox FSIQText;

    #endregion

    #region Layout

    /// <summary>
    ///   Creates the named elements of the form and attaches their event handlers.
    /// </summary>
    private void CreateNamedElements()
    {
      // Closing is raised first and carries CancelEventArgs, so its handler can still stop the
      // close; Closed follows only once closing goes ahead. Because += adds another subscription,
      // running this method a second time would make both window handlers run twice per close,
      // while every control field would just be replaced by a new instance.
      Closing += Window_Closing;
      Closed += Window_Closed;

      // The grid and the two client text blocks are created empty, with no children, text or
      // handlers.
      FormGrid = new Grid();
      ClientNameTextBlock = new TextBlock();
      FormClientAgeTextBlock = new TextBlock();

      // SelectionChanged is raised for selection changes made from code as well as by the user.
      // Filling or preselecting the form list can therefore run FormComboBox_SelectionChanged
      // before the user touches it.
      FormComboBox = new ComboBox();
      FormComboBox.SelectionChanged += FormComboBox_SelectionChanged;

      // The title box raises GotFocus on entry and TextChanged on every change, including
      // assignments to Text from code, and LostFocus on exit. Typing while focused therefore
      // reaches the TextChanged handler before the LostFocus handler.
      TitleTextBox = new TextBox();
      TitleTextBox.LostFocus += TitleTextBox_LostFocus;
      TitleTextBox.GotFocus += TitleTextBox_GotFocus;
      TitleTextBox.TextChanged += TitleTextBox_TextChanged;

      // Each command button gets one Click handler. The help button is wired to AppHelp_Click
      // rather than to a handler named after the button.
      SaveButton = new Button();
      SaveButton.Click += SaveFormButton_Click;
      ValidateButton = new Button();
      ValidateButton.Click += ValidateButton_Click;
      CompleteButton = new Button();
      CompleteButton.Click += CompleteButton_Click;
      ScoreButton = new Button();
      ScoreButton.Click += ScoreButton_Click;
      DeleteButton = new Button();
      DeleteButton.Click += DeleteButton_Click;
      CancelButton = new Button();
      CancelButton.Click += CancelButton_Click;
      HelpButton = new Button();
      HelpButton.Click += AppHelp_Click;

      DemographicPanel = new GroupBox();

      // All three date parts share AssessmentDate_LostFocus, so it runs whenever any of them loses
      // focus, including moving from month to day. Only Month and Days also raise
      // AssessmentDate_GotFocus, and each part keeps its own SelectionChanged handler.
      AssessmentDateMonth = new ComboBox();
      AssessmentDateMonth.GotFocus += AssessmentDate_GotFocus;
      AssessmentDateMonth.LostFocus += AssessmentDate_LostFocus;
      AssessmentDateMonth.SelectionChanged += AssessmentDateMonth_SelectionChanged;

      AssessmentDateDays = new ComboBox();
      AssessmentDateDays.GotFocus += AssessmentDate_GotFocus;
      AssessmentDateDays.LostFocus += AssessmentDate_LostFocus;
      AssessmentDateDays.SelectionChanged += AssessmentDateDays_SelectionChanged;

      // Year is wired to the shared LostFocus handler and its own SelectionChanged handler, with
      // no GotFocus subscription.
      AssessmentDateYear = new ComboBox();
      AssessmentDateYear.LostFocus += AssessmentDate_LostFocus;
      AssessmentDateYear.SelectionChanged += AssessmentDateYear_SelectionChanged;

      AssessmentDateValidationLabel = new Label();
      ClientAge = new TextBlock();

      // PreviewTextInput fires before typed text is inserted, so marking it handled drops the
      // keystroke. This box has no TextChanged handler, and text assigned from code does not raise
      // PreviewTextInput.
      EducationInYearsTextBox = new TextBox();
      EducationInYearsTextBox.PreviewTextInput += EducationInYearsTextBox_PreviewTextInput;

      OccupationTextBox = new TextBox();

      // Employment status is wired only to LostFocus, not SelectionChanged, so a new choice
      // reaches the handler when focus leaves the box rather than at the moment it is picked.
      EmploymentStatusComboBox = new ComboBox();
      EmploymentStatusComboBox.LostFocus += EmploymentStatusComboBox_LostFocus;

      GenderValidationLabel = new Label();
      EmploymentStatusDescribeTextBox = new TextBox();

      // Checked and Unchecked share one handler, so ticking and clearing the box run the same
      // code, which must read IsChecked to tell them apart.
      AnyDisablingConditionsCheckBox = new CheckBox();
      AnyDisablingConditionsCheckBox.Checked += AnyDisablingConditionsCheckBox_Changed;
      AnyDisablingConditionsCheckBox.Unchecked += AnyDisablingConditionsCheckBox_Changed;

      // No events are subscribed for these boxes or for the relationship combo box.
      AnyDisablingConditionsDescriptionTextBox = new TextBox();
      FirstNameTextBox = new TextBox();
      LastNameTextBox = new TextBox();
      RaterAgeTextBox = new TextBox();
      RaterOccupationTextBox = new TextBox();
      RelationshipToTheIndividualComboBox = new ComboBox();
      RelationshipToTheIndividualDescriptionTextBox = new TextBox();

      RawScorePanel = new GroupBox();

      // Every score box below is wired the same way: PreviewTextInput sees each keystroke before
      // insertion, and TextChanged runs after the text changes, including changes made from code.
      // Example: typing 7 into an empty box raises PreviewTextInput with text "7"; if that is not
      // handled, Text becomes "7" and TextChanged follows. The Image created after each box gets
      // no handler.
      CommunicationRawScoreTextBox = new TextBox();
      CommunicationRawScoreTextBox.PreviewTextInput += CommunicationRawScoreTextBox_PreviewTextInput;
      CommunicationRawScoreTextBox.TextChanged += CommunicationRawScoreTextBox_TextChanged;
      CommunicationRawScoreImage = new Image();
      CommunicationNumberOfSkippedItemsTextBox = new TextBox();
      CommunicationNumberOfSkippedItemsTextBox.PreviewTextInput += CommunicationNumberOfSkippedItems_PreviewTextInput;
      CommunicationNumberOfSkippedItemsTextBox.TextChanged += CommunicationNumberOfSkippedItems_TextChanged;
      CommunicationNumberOfSkippedItemsImage = new Image();
      CommunicationNumberOfGuessedItemsTextBox = new TextBox();
      CommunicationNumberOfGuessedItemsTextBox.PreviewTextInput += CommunicationNumberOfGuessedItems_PreviewTextInput;
      CommunicationNumberOfGuessedItemsTextBox.TextChanged += CommunicationNumberOfGuessedItems_TextChanged;
      CommunicationNumberOfGuessedItemsImage = new Image();

      // Community use repeats the same three-box pattern with its own handler pairs.
      CommunityUseRawScoreTextBox = new TextBox();
      CommunityUseRawScoreTextBox.PreviewTextInput += CommunityUseRawScoreTextBox_PreviewTextInput;
      CommunityUseRawScoreTextBox.TextChanged += CommunityUseRawScoreTextBox_TextChanged;
      CommunityUseRawScoreImage = new Image();
      CommunityUseNumberOfSkippedItemsTextBox = new TextBox();
      CommunityUseNumberOfSkippedItemsTextBox.PreviewTextInput += CommunityUseNumberOfSkippedItemsTextBox_PreviewTextInput;
      CommunityUseNumberOfSkippedItemsTextBox.TextChanged += CommunityUseNumberOfSkippedItemsTextBox_TextChanged;
      CommunityUseNumberOfSkippedItemsImage = new Image();
      CommunityUseNumberOfGuessedItemsTextBox = new TextBox();
      CommunityUseNumberOfGuessedItemsTextBox.PreviewTextInput += CommunityUseNumberOfGuessedItemsTextBox_PreviewTextInput;
      CommunityUseNumberOfGuessedItemsTextBox.TextChanged += CommunityUseNumberOfGuessedItemsTextBox_TextChanged;
      CommunityUseNumberOfGuessedItemsImage = new Image();

      // Functional academics: same pattern, one PreviewTextInput and one TextChanged handler per
      // box.
      FunctionalAcademicsRawScoreTextBox = new TextBox();
      FunctionalAcademicsRawScoreTextBox.PreviewTextInput += FunctionalAcademicsRawScoreTextBox_PreviewTextInput;
      FunctionalAcademicsRawScoreTextBox.TextChanged += FunctionalAcademicsRawScoreTextBox_TextChanged;
      FunctionalAcademicsRawScoreImage = new Image();
      FunctionalAcademicsNumberOfSkippedItemsTextBox = new TextBox();
      FunctionalAcademicsNumberOfSkippedItemsTextBox.PreviewTextInput += FunctionalAcademicsNumberOfSkippedItemsTextBox_PreviewTextInput;
      FunctionalAcademicsNumberOfSkippedItemsTextBox.TextChanged += FunctionalAcademicsNumberOfSkippedItemsTextBox_TextChanged;
      FunctionalAcademicsNumberOfSkippedItemsImage = new Image();
      FunctionalAcademicsNumberOfGuessedItemsTextBox = new TextBox();
      FunctionalAcademicsNumberOfGuessedItemsTextBox.PreviewTextInput += FunctionalAcademicsNumberOfGuessedItemsTextBox_PreviewTextInput;
      FunctionalAcademicsNumberOfGuessedItemsTextBox.TextChanged += FunctionalAcademicsNumberOfGuessedItemsTextBox_TextChanged;
      FunctionalAcademicsNumberOfGuessedItemsImage = new Image();

      // Home living: same pattern.
      HomeLivingRawScoreTextBox = new TextBox();
      HomeLivingRawScoreTextBox.PreviewTextInput += HomeLivingRawScoreTextBox_PreviewTextInput;
      HomeLivingRawScoreTextBox.TextChanged += HomeLivingRawScoreTextBox_TextChanged;
      HomeLivingRawScoreImage = new Image();
      HomeLivingNumberOfSkippedItemsTextBox = new TextBox();
      HomeLivingNumberOfSkippedItemsTextBox.PreviewTextInput += HomeLivingNumberOfSkippedItemsTextBox_PreviewTextInput;
      HomeLivingNumberOfSkippedItemsTextBox.TextChanged += HomeLivingNumberOfSkippedItemsTextBox_TextChanged;
      HomeLivingNumberOfSkippedItemsImage = new Image();
      HomeLivingNumberOfGuessedItemsTextBox = new TextBox();
      HomeLivingNumberOfGuessedItemsTextBox.PreviewTextInput += HomeLivingNumberOfGuessedItemsTextBox_PreviewTextInput;
      HomeLivingNumberOfGuessedItemsTextBox.TextChanged += HomeLivingNumberOfGuessedItemsTextBox_TextChanged;
      HomeLivingNumberOfGuessedItemsImage = new Image();

      // Health and safety: same pattern.
      HealthAndSafetyRawScoreTextBox = new TextBox();
      HealthAndSafetyRawScoreTextBox.PreviewTextInput += HealthAndSafetyRawScoreTextBox_PreviewTextInput;
      HealthAndSafetyRawScoreTextBox.TextChanged += HealthAndSafetyRawScoreTextBox_TextChanged;
      HealthAndSafetyRawScoreImage = new Image();
      HealthAndSafetyNumberOfSkippedItemsTextBox = new TextBox();
      HealthAndSafetyNumberOfSkippedItemsTextBox.PreviewTextInput += HealthAndSafetyNumberOfSkippedItemsTextBox_PreviewTextInput;
      HealthAndSafetyNumberOfSkippedItemsTextBox.TextChanged += HealthAndSafetyNumberOfSkippedItemsTextBox_TextChanged;
      HealthAndSafetyNumberOfSkippedItemsImage = new Image();
      HealthAndSafetyNumberOfGuessedItemsTextBox = new TextBox();
      // The guessed-items handlers for this domain are spelled with a lowercase "items"; refer to
      // them exactly as written.
      HealthAndSafetyNumberOfGuessedItemsTextBox.PreviewTextInput += HealthAndSafetyNumberOfGuesseditemsTextBox_PreviewTextInput;
      HealthAndSafetyNumberOfGuessedItemsTextBox.TextChanged += HealthAndSafetyNumberOfGuesseditemsTextBox_TextChanged;
      HealthAndSafetyNumberOfGuessedItemsImage = new Image();

      // Leisure: same pattern.
      LeisureRawScoreTextBox = new TextBox();
      LeisureRawScoreTextBox.PreviewTextInput += LeisureRawScoreTextBox_PreviewTextInput;
      LeisureRawScoreTextBox.TextChanged += LeisureRawScoreTextBox_TextChanged;
      LeisureRawScoreImage = new Image();
      LeisureNumberOfSkippedItemsTextBox = new TextBox();
      LeisureNumberOfSkippedItemsTextBox.PreviewTextInput += LeisureNumberOfSkippedItemsTextBox_PreviewTextInput;
      LeisureNumberOfSkippedItemsTextBox.TextChanged += LeisureNumberOfSkippedItemsTextBox_TextChanged;
      LeisureNumberOfSkippedItemsImage = new Image();
      LeisureNumberOfGuessedItemsTextBox = new TextBox();
      LeisureNumberOfGuessedItemsTextBox.PreviewTextInput += LeisureNumberOfGuessedItemsTextBox_PreviewTextInput;
      LeisureNumberOfGuessedItemsTextBox.TextChanged += LeisureNumberOfGuessedItemsTextBox_TextChanged;
      LeisureNumberOfGuessedItemsImage = new Image();

      // Self care: same pattern.
      SelfCareRawScoreTextBox = new TextBox();
      SelfCareRawScoreTextBox.PreviewTextInput += SelfCareRawScoreTextBox_PreviewTextInput;
      SelfCareRawScoreTextBox.TextChanged += SelfCareRawScoreTextBox_TextChanged;
      SelfCareRawScoreImage = new Image();
      SelfCareNumberOfSkippedItemsTextBox = new TextBox();
      SelfCareNumberOfSkippedItemsTextBox.PreviewTextInput += SelfCareNumberOfSkippedItemsTextBox_PreviewTextInput;
      SelfCareNumberOfSkippedItemsTextBox.TextChanged += SelfCareNumberOfSkippedItemsTextBox_TextChanged;
      SelfCareNumberOfSkippedItemsImage = new Image();
      SelfCareNumberOfGuessedItemsTextBox = new TextBox();
      SelfCareNumberOfGuessedItemsTextBox.PreviewTextInput += SelfCareNumberOfGuessedItemsTextBox_PreviewTextInput;
      SelfCareNumberOfGuessedItemsTextBox.TextChanged += SelfCareNumberOfGuessedItemsTextBox_TextChanged;
      SelfCareNumberOfGuessedItemsImage = new Image();

      // Self direction: same pattern.
      SelfDirectionRawScoreTextBox = new TextBox();
      SelfDirectionRawScoreTextBox.PreviewTextInput += SelfDirectionRawScoreTextBox_PreviewTextInput;
      SelfDirectionRawScoreTextBox.TextChanged += SelfDirectionRawScoreTextBox_TextChanged;
      SelfDirectionRawScoreImage = new Image();
      SelfDirectionNumberOfSkippedItemsTextBox = new TextBox();
      SelfDirectionNumberOfSkippedItemsTextBox.PreviewTextInput += SelfDirectionNumberOfSkippedItemsTextBox_PreviewTextInput;
      SelfDirectionNumberOfSkippedItemsTextBox.TextChanged += SelfDirectionNumberOfSkippedItemsTextBox_TextChanged;
      SelfDirectionNumberOfSkippedItemsImage = new Image();
      SelfDirectionNumberOfGuessedItemsTextBox = new TextBox();
      SelfDirectionNumberOfGuessedItemsTextBox.PreviewTextInput += SelfDirectionNumberOfGuessedItemsTextBox_PreviewTextInput;
      SelfDirectionNumberOfGuessedItemsTextBox.TextChanged += SelfDirectionNumberOfGuessedItemsTextBox_TextChanged;
      SelfDirectionNumberOfGuessedItemsImage = new Image();

      // Social: same pattern.
      SocialRawScoreTextBox = new TextBox();
      SocialRawScoreTextBox.PreviewTextInput += SocialRawScoreTextBox_PreviewTextInput;
      SocialRawScoreTextBox.TextChanged += SocialRawScoreTextBox_TextChanged;
      SocialRawScoreImage = new Image();
      SocialNumberOfSkippedItemsTextBox = new TextBox();
      SocialNumberOfSkippedItemsTextBox.PreviewTextInput += SocialNumberOfSkippedItemsTextBox_PreviewTextInput;
      SocialNumberOfSkippedItemsTextBox.TextChanged += SocialNumberOfSkippedItemsTextBox_TextChanged;
      SocialNumberOfSkippedItemsImage = new Image();
      SocialNumberOfGuessedItemsTextBox = new TextBox();
      SocialNumberOfGuessedItemsTextBox.PreviewTextInput += SocialNumberOfGuessedItemsTextBox_PreviewTextInput;
      SocialNumberOfGuessedItemsTextBox.TextChanged += SocialNumberOfGuessedItemsTextBox_TextChanged;
      SocialNumberOfGuessedItemsImage = new Image();

      // Work motor: same pattern for the three boxes.
      WorkMotorRawScoreTextBox = new TextBox();
      WorkMotorRawScoreTextBox.PreviewTextInput += WorkMotorRawScoreTextBox_PreviewTextInput;
      WorkMotorRawScoreTextBox.TextChanged += WorkMotorRawScoreTextBox_TextChanged;
      WorkMotorRawScoreImage = new Image();
      WorkMotorNumberOfSkippedItemsTextBox = new TextBox();
      WorkMotorNumberOfSkippedItemsTextBox.PreviewTextInput += WorkMotorNumberOfSkippedItemsTextBox_PreviewTextInput;
      WorkMotorNumberOfSkippedItemsTextBox.TextChanged += WorkMotorNumberOfSkippedItemsTextBox_TextChanged;
      // The work-motor skipped and guessed image fields end in Item, not Items. Code that builds
      // field names from the other domains' pattern would not match these two.
      WorkMotorNumberOfSkippedItemImage = new Image();
      WorkMotorNumberOfGuessedItemsTextBox = new TextBox();
      WorkMotorNumberOfGuessedItemsTextBox.PreviewTextInput += WorkMotorNumberOfGuessedItemsTextBox_PreviewTextInput;
      WorkMotorNumberOfGuessedItemsTextBox.TextChanged += WorkMotorNumberOfGuessedItemsTextBox_TextChanged;
      WorkMotorNumberOfGuessedItemImage = new Image();

      // These radio buttons have no GroupName, so they exclude each other only while they share a
      // parent panel.
      SignificancePanel = new GroupBox();
      ConfidenceInterval90 = new RadioButton();
      ConfidenceInterval95 = new RadioButton();

      ComparisonPanel = new GroupBox();
      // Checked is raised only when a button becomes selected, never when it is cleared. For
      // example, switching from GAC mean to domain means runs only
      // ComparisonGroupDomainMeansRadioButton_Checked. Setting IsChecked from code also raises
      // Checked.
      ComparisonGroupGACMeanRadioButton = new RadioButton();
      ComparisonGroupGACMeanRadioButton.Checked += ComparisonGroupGACMeanRadioButton_Checked;
      ComparisonGroupDomainMeansRadioButton = new RadioButton();
      ComparisonGroupDomainMeansRadioButton.Checked += ComparisonGroupDomainMeansRadioButton_Checked;

      ReferralPanel = new GroupBox();
      ReasonForReferralTextBox = new TextBox();

      SummaryStatementPanel = new GroupBox();
      // The summary buttons use Click, not Checked. Click fires on every user click, even on a
      // button that is already selected. Setting IsChecked from code raises no Click, so restoring
      // a saved choice that way does not run these handlers.
      SummaryStmtNone = new RadioButton();
      SummaryStmtNone.Click += SummaryStmtNone_Click;
      SummaryStmtWPPSI4 = new RadioButton();
      SummaryStmtWPPSI4.Click += SummaryStmtWPPSI4_Click;
      SummaryStmtWISC5 = new RadioButton();
      SummaryStmtWISC5.Click += SummaryStmtWISC5_Click;
      SummaryStmtWAIS4 = new RadioButton();
      SummaryStmtWAIS4.Click += SummaryStmtWAIS4_Click;
      // The options grid and the summary date validation label are created with no events.
      SummaryStatementOptions = new Grid();
      SummaryAssessmentDateValidationLabel = new Label();

      // In the summary date, Month and Days get GotFocus handlers and all three parts get
      // SelectionChanged handlers, but none has a LostFocus handler. These handlers are separate
      // from the demographic date's, so the two dates react independently.
      SummaryAssessmentDateMonth = new ComboBox();
      SummaryAssessmentDateMonth.GotFocus += SummaryAssessmentDateMonth_GotFocus;
      SummaryAssessmentDateMonth.SelectionChanged += SummaryAssessmentDateMonth_SelectionChanged;
      SummaryAssessmentDateDays = new ComboBox();
      SummaryAssessmentDateDays.GotFocus += SummaryAssessmentDateDays_GotFocus;
      SummaryAssessmentDateDays.SelectionChanged += SummaryAssessmentDateDays_SelectionChanged;
      SummaryAssessmentDateYear = new ComboBox();
      SummaryAssessmentDateYear.SelectionChanged += SummaryAssessmentDateYear_SelectionChanged;

      // The FSIQ validation label and range text are display-only, with no events subscribed.
      FSIQValidationLabel = new Label();
      FSIQRange = new TextBlock();

      // PreviewLostKeyboardFocus fires before keyboard focus leaves FSIQText, and its handler can
      // mark it handled to keep focus in the box. LostFocus runs only after focus has actually
      // moved. TextChanged fires on every change, including text set from code.
      FSIQText = new TextBox();
      FSIQText.PreviewLostKeyboardFocus += FSIQText_PreviewLostKeyboardFocus;
      FSIQText.LostFocus += FSIQText_LostFocus;
      FSIQText.TextChanged += FSIQText_TextChanged;
    }

    #endregion
  }
}
