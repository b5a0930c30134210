#pragma warning disable 1591

namespace Dravitec.Views.AdministrationForm {
    public partial class EditP521Window : System.Windows.Window, System.Windows.Markup.IComponentConnector {
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target) {
            switch (connectionId)
            {
            case 1:
            ((Dravitec.Views.AdministrationForm.EditP521Window)(target)).Closing += new System.ComponentModel.CancelEventHandler(this.Window_Closing);

            
            #line 9 "..\..\..\..\..\..\Views\AdministrationForm\EditP521Window.xaml"
            ((Dravitec.Views.AdministrationForm.EditP521Window)(target)).Closed += new System.EventHandler(this.Window_Closed);

            
            #line default
            #line hidden
            return;
            case 2:
            this.FormGrid = ((System.Windows.Controls.Grid)(target));
            return;
            case 3:
            this.ClientNameTextBlock = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 4:
            this.FormClientAgeTextBlock = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 5:
            this.FormComboBox = ((System.Windows.Controls.ComboBox)(target));
            
            #line 71 "..\..\..\..\..\..\Views\AdministrationForm\EditP521Window.xaml"
            this.FormComboBox.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.FormComboBox_SelectionChanged);
            
            #line default
            #line hidden
            return;
            case 6:
            this.TitleTextBox = ((System.Windows.Controls.TextBox)(target));
            
            #line 79 "..\..\..\..\..\..\Views\AdministrationForm\EditP521Window.xaml"
            this.TitleTextBox.LostFocus += new System.Windows.RoutedEventHandler(this.TitleTextBox_LostFocus);
            
            #line default
            #line hidden
            
            #line 80 "..\..\..\..\..\..\Views\AdministrationForm\EditP521Window.xaml"
            this.TitleTextBox.GotFocus += new System.Windows.RoutedEventHandler(this.TitleTextBox_GotFocus);
            
            #line default
            #line hidden
            
            #line 81 "..\..\..\..\..\..\Views\AdministrationForm\EditP521Window.xaml"
            this.TitleTextBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.TitleTextBox_TextChanged);
            
            #line default
            #line hidden
            return;
            case 7:
            this.SaveButton = ((System.Windows.Controls.Button)(target));
            
            #line 84 "..\..\..\..\..\..\Views\AdministrationForm\EditP521Window.xaml"
            this.SaveButton.Click += new System.Windows.RoutedEventHandler(this.SaveFormButton_Click);
            
            #line default
            #line hidden
            return;
            case 8:
            this.ValidateButton = ((System.Windows.Controls.Button)(target));
            
            #line 87 "..\..\..\..\..\..\Views\AdministrationForm\EditP521Window.xaml"
            this.ValidateButton.Click += new System.Windows.RoutedEventHandler(this.ValidateButton_Click);
            
            #line default
            #line hidden
            return;
            case 9:
            this.CompleteButton = ((System.Windows.Controls.Button)(target));
            
            #line 89 "..\..\..\..\..\..\Views\AdministrationForm\EditP521Window.xaml"
            this.CompleteButton.Click += new System.Windows.RoutedEventHandler(this.CompleteButton_Click);
            
            #line default
            #line hidden
            return;
            case 10:
            this.ScoreButton = ((System.Windows.Controls.Button)(target));
            
            #line 92 "..\..\..\..\..\..\Views\AdministrationForm\EditP521Window.xaml"
            this.ScoreButton.Click += new System.Windows.RoutedEventHandler(this.ScoreButton_Click);
            
            #line default
            #line hidden
            return;
            case 11:
            this.DeleteButton = ((System.Windows.Controls.Button)(target));
            
            #line 94 "..\..\..\..\..\..\Views\AdministrationForm\EditP521Window.xaml"
            this.DeleteButton.Click += new System.Windows.RoutedEventHandler(this.DeleteButton_Click);
            
            #line default
            #line hidden
            return;
            case 12:
            this.CancelButton = ((System.Windows.Controls.Button)(target));
            
            #line 100 "..\..\..\..\..\..\Views\AdministrationForm\EditP521Window.xaml"
            this.CancelButton.Click += new System.Windows.RoutedEventHandler(this.CancelButton_Click);
            
            #line default
            #line hidden
            return;
            case 13:
            this.HelpButton = ((System.Windows.Controls.Button)(target));
            
            #line 102 "..\..\..\..\..\..\Views\AdministrationForm\EditP521Window.xaml"
            this.HelpButton.Click += new System.Windows.RoutedEventHandler(this.AppHelp_Click);
            
            #line default
            #line hidden
            return;
            case 14:
            this.DemographicPanel = ((System.Windows.Controls.GroupBox)(target));
            return;
            case 15:
            this.AssessmentDateMonth = ((System.Windows.Controls.ComboBox)(target));
            
            #line 118 "..\..\..\..\..\..\Views\AdministrationForm\EditP521Window.xaml"
            this.AssessmentDateMonth.GotFocus += new System.Windows.RoutedEventHandler(this.AssessmentDate_GotFocus);
            
            #line default
            #line hidden
            
            #line 119 "..\..\..\..\..\..\Views\AdministrationForm\EditP521Window.xaml"
            this.AssessmentDateMonth.LostFocus += new System.Windows.RoutedEventHandler(this.AssessmentDate_LostFocus);
            
            #line default
            #line hidden
            
            #line 120 "..\..\..\..\..\..\Views\AdministrationForm\EditP521Window.xaml"
            this.AssessmentDateMonth.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.AssessmentDateMonth_SelectionChanged);
            
            #line default
            #line hidden
            return;
            case 16:
            this.AssessmentDateDays = ((System.Windows.Controls.ComboBox)(target));
            
            #line 123 "..\..\..\..\..\..\Views\AdministrationForm\EditP521Window.xaml"
            this.AssessmentDateDays.GotFocus += new System.Windows.RoutedEventHandler(this.AssessmentDate_GotFocus);
            
            #line default
            #line hidden
            
            #line 124 "..\..\..\..\..\..\Views\AdministrationForm\EditP521Window.xaml"
            this.AssessmentDateDays.LostFocus += new System.Windows.RoutedEventHandler(this.AssessmentDate_LostFocus);
            
            #line default
            #line hidden
            
            #line 125 "..\..\..\..\..\..\Views\AdministrationForm\EditP521Window.xaml"
            this.AssessmentDateDays.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.AssessmentDateDays_SelectionChanged);
            
            #line default
            #line hidden
            return;
            case 17:
            this.AssessmentDateYear = ((System.Windows.Controls.ComboBox)(target));
            
            #line 128 "..\..\..\..\..\..\Views\AdministrationForm\EditP521Window.xaml"
            this.AssessmentDateYear.LostFocus += new System.Windows.RoutedEventHandler(this.AssessmentDate_LostFocus);
            
            #line default
            #line hidden
            
            #line 129 "..\..\..\..\..\..\Views\AdministrationForm\EditP521Window.xaml"
            this.AssessmentDateYear.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.AssessmentDateYear_SelectionChanged);
            
            #line default
            #line hidden
            return;
            case 18:
            this.AssessmentDateValidationLabel = ((System.Windows.Controls.Label)(target));
            return;
            case 19:
            this.ClientAge = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 20:
            this.GradeComboBox = ((System.Windows.Controls.ComboBox)(target));
            return;
            case 21:
            this.SchoolTextBox = ((System.Windows.Controls.TextBox)(target));
            return;
            case 22:
            this.CityTextBox = ((System.Windows.Controls.TextBox)(target));
            return;
            case 23:
            this.StateComboBox = ((System.Windows.Controls.ComboBox)(target));
            return;
            case 24:
            this.EmploymentStatusComboBox = ((System.Windows.Controls.ComboBox)(target));
            
            #line 166 "..\..\..\..\..\..\Views\AdministrationForm\EditP521Window.xaml"
            this.EmploymentStatusComboBox.LostFocus += new System.Windows.RoutedEventHandler(this.EmploymentStatusComboBox_LostFocus);
            
            #line default
            #line hidden
            return;
            case 25:
            this.GenderValidationLabel = ((System.Windows.Controls.Label)(target));
            return;
            case 26:
            this.AnyDisablingConditionsCheckBox = ((System.Windows.Controls.CheckBox)(target));
            
            #line 183 "..\..\..\..\..\..\Views\AdministrationForm\EditP521Window.xaml"
            this.AnyDisablingConditionsCheckBox.Checked += new System.Windows.RoutedEventHandler(this.AnyDisablingConditionsCheckBox_Changed);
            
            #line default
            #line hidden
            
            #line 184 "..\..\..\..\..\..\Views\AdministrationForm\EditP521Window.xaml"
            this.AnyDisablingConditionsCheckBox.Unchecked += new System.Windows.RoutedEventHandler(this.AnyDisablingConditionsCheckBox_Changed);
            
            #line default
            #line hidden
            return;
            case 27:
            this.AnyDisablingConditionsDescriptionTextBox = ((System.Windows.Controls.TextBox)(target));
            return;
            case 28:
            this.RaterPanel = ((System.Windows.Controls.GroupBox)(target));
            return;
            case 29:
            this.FirstNameTextBox = ((System.Windows.Controls.TextBox)(target));
            
            #line 195 "..\..\..\..\..\..\Views\AdministrationForm\EditP521Window.xaml"
            this.FirstNameTextBox.LostFocus += new System.Windows.RoutedEventHandler(this.FirstNameTextBox_LostFocus);
            
            #line default
            #line hidden
            
            #line 196 "..\..\..\..\..\..\Views\AdministrationForm\EditP521Window.xaml"
            this.FirstNameTextBox.GotFocus += new System.Windows.RoutedEventHandler(this.FirstNameTextBox_GotFocus);
            
            #line default
            #line hidden
            return;
            case 30:
            this.LastNameTextBox = ((System.Windows.Controls.TextBox)(target));
            return;
            case 31:
            this.RaterOccupationTextBox = ((System.Windows.Controls.TextBox)(target));
            return;
            case 32:
            this.NumberOfSiblingsAtHomeComboBox = ((System.Windows.Controls.ComboBox)(target));
            return;
            case 33:
            this.RelationshipToTheIndividualComboBox = ((System.Windows.Controls.ComboBox)(target));
            
            #line 216 "..\..\..\..\..\..\Views\AdministrationForm\EditP521Window.xaml"
            this.RelationshipToTheIndividualComboBox.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.RelationshipToTheIndividualComboBox_SelectionChanged);
            
            #line default
            #line hidden
            return;
            case 34:
            this.RelationshipToTheIndividualDescriptionTextBox = ((System.Windows.Controls.TextBox)(target));
            return;
            case 35:
            this.RawScorePanel = ((System.Windows.Controls.GroupBox)(target));
            return;
            case 36:
            this.CommunicationRawScoreTextBox = ((System.Windows.Controls.TextBox)(target));
            
            #line 228 "..\..\..\..\..\..\Views\AdministrationForm\EditP521Window.xaml"
            this.CommunicationRawScoreTextBox.PreviewTextInput += new System.Windows.Input.TextCompositionEventHandler(this.CommunicationRawScoreTextBox_PreviewTextInput);
            
            #line default
            #line hidden
            
            #line 229 "..\..\..\..\..\..\Views\AdministrationForm\EditP521Window.xaml"
            this.CommunicationRawScoreTextBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.CommunicationRawScoreTextBox_TextChanged);
            
            #line default
            #line hidden
            return;
            case 37:
            this.CommunicationRawScoreImage = ((System.Windows.Controls.Image)(target));
            return;
            case 38:
            this.CommunicationNumberOfSkippedItemsTextBox = ((System.Windows.Controls.TextBox)(target));
            
            #line 233 "..\..\..\..\..\..\Views\AdministrationForm\EditP521Window.xaml"
            this.CommunicationNumberOfSkippedItemsTextBox.PreviewTextInput += new System.Windows.Input.TextCompositionEventHandler(this.CommunicationNumberOfSkippedItems_PreviewTextInput);
            
            #line default
            #line hidden
            
            #line 234 "..\..\..\..\..\..\Views\AdministrationForm\EditP521Window.xaml"
            this.CommunicationNumberOfSkippedItemsTextBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.CommunicationNumberOfSkippedItems_TextChanged);
            
            #line default
            #line hidden
            return;
            case 39:
            this.CommunicationNumberOfSkippedItemsImage = ((System.Windows.Controls.Image)(target));
            return;
            case 40:
            this.CommunicationNumberOfGuessedItemsTextBox = ((System.Windows.Controls.TextBox)(target));
            
            #line 238 "..\..\..\..\..\..\Views\AdministrationForm\EditP521Window.xaml"
            this.CommunicationNumberOfGuessedItemsTextBox.PreviewTextInput += new System.Windows.Input.TextCompositionEventHandler(this.CommunicationNumberOfGuessedItems_PreviewTextInput);
            
            #line default
            #line hidden
            
            #line 239 "..\..\..\..\..\..\Views\AdministrationForm\EditP521Window.xaml"
            this.CommunicationNumberOfGuessedItemsTextBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.CommunicationNumberOfGuessedItems_TextChanged);
            
            #line default
            #line hidden
            return;
            case 41:
            this.CommunicationNumberOfGuessedItemsImage = ((System.Windows.Controls.Image)(target));
            return;
            case 42:
            this.CommunityUseRawScoreTextBox = ((System.Windows.Controls.TextBox)(target));
            
            #line 243 "..\..\..\..\..\..\Views\AdministrationForm\EditP521Window.xaml"
            this.CommunityUseRawScoreTextBox.PreviewTextInput += new System.Windows.Input.TextCompositionEventHandler(this.CommunityUseRawScoreTextBox_PreviewTextInput);
            
            #line default
            #line hidden
            
            #line 244 "..\..\..\..\..\..\Views\AdministrationForm\EditP521Window.xaml"
            this.CommunityUseRawScoreTextBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.CommunityUseRawScoreTextBox_TextChanged);
            
            #line default
            #line hidden
            return;
            case 43:
            this.CommunityUseRawScoreImage = ((System.Windows.Controls.Image)(target));
            return;
            case 44:
            this.CommunityUseNumberOfSkippedItemsTextBox = ((System.Windows.Controls.TextBox)(target));
            
            #line 248 "..\..\..\..\..\..\Views\AdministrationForm\EditP521Window.xaml"
            this.CommunityUseNumberOfSkippedItemsTextBox.PreviewTextInput += new System.Windows.Input.TextCompositionEventHandler(this.CommunityUseNumberOfSkippedItemsTextBox_PreviewTextInput);
            
            #line default
            #line hidden
            
            #line 249 "..\..\..\..\..\..\Views\AdministrationForm\EditP521Window.xaml"
            this.CommunityUseNumberOfSkippedItemsTextBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.CommunityUseNumberOfSkippedItemsTextBox_TextChanged);
            
            #line default
            #line hidden
            return;
            case 45:
            this.CommunityUseNumberOfSkippedItemsImage = ((System.Windows.Controls.Image)(target));
            return;
            case 46:
            this.CommunityUseNumberOfGuessedItemsTextBox = ((System.Windows.Controls.TextBox)(target));
            
            #line 253 "..\..\..\..\..\..\Views\AdministrationForm\EditP521Window.xaml"
            this.CommunityUseNumberOfGuessedItemsTextBox.PreviewTextInput += new System.Windows.Input.TextCompositionEventHandler(this.CommunityUseNumberOfGuessedItemsTextBox_PreviewTextInput);
            
            #line default
            #line hidden
            
            #line 254 "..\..\..\..\..\..\Views\AdministrationForm\EditP521Window.xaml"
            this.CommunityUseNumberOfGuessedItemsTextBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.CommunityUseNumberOfGuessedItemsTextBox_TextChanged);
            
            #line default
            #line hidden
            return;
            case 47:
            this.CommunityUseNumberOfGuessedItemsImage = ((System.Windows.Controls.Image)(target));
            return;
            case 48:
            this.FunctionalAcademicsRawScoreTextBox = ((System.Windows.Controls.TextBox)(target));
            
            #line 258 "..\..\..\..\..\..\Views\AdministrationForm\EditP521Window.xaml"
            this.FunctionalAcademicsRawScoreTextBox.PreviewTextInput += new System.Windows.Input.TextCompositionEventHandler(this.FunctionalAcademicsRawScoreTextBox_PreviewTextInput);
            
            #line default
            #line hidden
            
            #line 259 "..\..\..\..\..\..\Views\AdministrationForm\EditP521Window.xaml"
            this.FunctionalAcademicsRawScoreTextBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.FunctionalAcademicsRawScoreTextBox_TextChanged);
            
            #line default
            #line hidden
            return;
            case 49:
            this.FunctionalAcademicsRawScoreImage = ((System.Windows.Controls.Image)(target));
            return;
            case 50:
            this.FunctionalAcademicsNumberOfSkippedItemsTextBox = ((System.Windows.Controls.TextBox)(target));
            
            #line 263 "..\..\..\..\..\..\Views\AdministrationForm\EditP521Window.xaml"
            this.FunctionalAcademicsNumberOfSkippedItemsTextBox.PreviewTextInput += new System.Windows.Input.TextCompositionEventHandler(this.FunctionalAcademicsNumberOfSkippedItemsTextBox_PreviewTextInput);
            
            #line default
            #line hidden
            
            #line 264 "..\..\..\..\..\..\Views\AdministrationForm\EditP521Window.xaml"
            this.FunctionalAcademicsNumberOfSkippedItemsTextBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.FunctionalAcademicsNumberOfSkippedItemsTextBox_TextChanged);
            
            #line default
            #line hidden
            return;
            case 51:
            this.FunctionalAcademicsNumberOfSkippedItemsImage = ((System.Windows.Controls.Image)(target));
            return;
            case 52:
            this.FunctionalAcademicsNumberOfGuessedItemsTextBox = ((System.Windows.Controls.TextBox)(target));
            
            #line 268 "..\..\..\..\..\..\Views\AdministrationForm\EditP521Window.xaml"
            this.FunctionalAcademicsNumberOfGuessedItemsTextBox.PreviewTextInput += new System.Windows.Input.TextCompositionEventHandler(this.FunctionalAcademicsNumberOfGuessedItemsTextBox_PreviewTextInput);
            
            #line default
            #line hidden
            
            #line 269 "..\..\..\..\..\..\Views\AdministrationForm\EditP521Window.xaml"
            this.FunctionalAcademicsNumberOfGuessedItemsTextBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.FunctionalAcademicsNumberOfGuessedItemsTextBox_TextChanged);
            
            #line default
            #line hidden
            return;
            case 53:
            this.FunctionalAcademicsNumberOfGuessedItemsImage = ((System.Windows.Controls.Image)(target));
            return;
            case 54:
            this.HomeLivingRawScoreTextBox = ((System.Windows.Controls.TextBox)(target));
            
            #line 273 "..\..\..\..\..\..\Views\AdministrationForm\EditP521Window.xaml"
            this.HomeLivingRawScoreTextBox.PreviewTextInput += new System.Windows.Input.TextCompositionEventHandler(this.HomeLivingRawScoreTextBox_PreviewTextInput);
            
            #line default
            #line hidden
            
            #line 274 "..\..\..\..\..\..\Views\AdministrationForm\EditP521Window.xaml"
            this.HomeLivingRawScoreTextBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.HomeLivingRawScoreTextBox_TextChanged);
            
            #line default
            #line hidden
            return;
            case 55:
            this.HomeLivingRawScoreImage = ((System.Windows.Controls.Image)(target));
            return;
            case 56:
            this.HomeLivingNumberOfSkippedItemsTextBox = ((System.Windows.Controls.TextBox)(target));
            
            #line 278 "..\..\..\..\..\..\Views\AdministrationForm\EditP521Window.xaml"
            this.HomeLivingNumberOfSkippedItemsTextBox.PreviewTextInput += new System.Windows.Input.TextCompositionEventHandler(this.HomeLivingNumberOfSkippedItemsTextBox_PreviewTextInput);
            
            #line default
            #line hidden
            
            #line 279 "..\..\..\..\..\..\Views\AdministrationForm\EditP521Window.xaml"
            this.HomeLivingNumberOfSkippedItemsTextBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.HomeLivingNumberOfSkippedItemsTextBox_TextChanged);
            
            #line default
            #line hidden
            return;
            case 57:
            this.HomeLivingNumberOfSkippedItemsImage = ((System.Windows.Controls.Image)(target));
            return;
            case 58:
            this.HomeLivingNumberOfGuessedItemsTextBox = ((System.Windows.Controls.TextBox)(target));
            
            #line 283 "..\..\..\..\..\..\Views\AdministrationForm\EditP521Window.xaml"
            this.HomeLivingNumberOfGuessedItemsTextBox.PreviewTextInput += new System.Windows.Input.TextCompositionEventHandler(this.HomeLivingNumberOfGuessedItemsTextBox_PreviewTextInput);
            
            #line default
            #line hidden
            
            #line 284 "..\..\..\..\..\..\Views\AdministrationForm\EditP521Window.xaml"
            this.HomeLivingNumberOfGuessedItemsTextBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.HomeLivingNumberOfGuessedItemsTextBox_TextChanged);
            
            #line default
            #line hidden
            return;
            case 59:
            this.HomeLivingNumberOfGuessedItemsImage = ((System.Windows.Controls.Image)(target));
            return;
            case 60:
            this.HealthAndSafetyRawScoreTextBox = ((System.Windows.Controls.TextBox)(target));
            
            #line 288 "..\..\..\..\..\..\Views\AdministrationForm\EditP521Window.xaml"
            this.HealthAndSafetyRawScoreTextBox.PreviewTextInput += new System.Windows.Input.TextCompositionEventHandler(this.HealthAndSafetyRawScoreTextBox_PreviewTextInput);
            
            #line default
            #line hidden
            
            #line 289 "..\..\..\..\..\..\Views\AdministrationForm\EditP521Window.xaml"
            this.HealthAndSafetyRawScoreTextBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.HealthAndSafetyRawScoreTextBox_TextChanged);
            
            #line default
            #line hidden
            return;
            case 61:
            this.HealthAndSafetyRawScoreImage = ((System.Windows.Controls.Image)(target));
            return;
            case 62:
            this.HealthAndSafetyNumberOfSkippedItemsTextBox = ((System.Windows.Controls.TextBox)(target));
            
            #line 293 "..\..\..\..\..\..\Views\AdministrationForm\EditP521Window.xaml"
            this.HealthAndSafetyNumberOfSkippedItemsTextBox.PreviewTextInput += new System.Windows.Input.TextCompositionEventHandler(this.HealthAndSafetyNumberOfSkippedItemsTextBox_PreviewTextInput);
            
            #line default
            #line hidden
            
            #line 294 "..\..\..\..\..\..\Views\AdministrationForm\EditP521Window.xaml"
            this.HealthAndSafetyNumberOfSkippedItemsTextBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.HealthAndSafetyNumberOfSkippedItemsTextBox_TextChanged);
            
            #line default
            #line hidden
            return;
            case 63:
            this.HealthAndSafetyNumberOfSkippedItemsImage = ((System.Windows.Controls.Image)(target));
            return;
            case 64:
            this.HealthAndSafetyNumberOfGuessedItemsTextBox = ((System.Windows.Controls.TextBox)(target));
            
            #line 298 "..\..\..\..\..\..\Views\AdministrationForm\EditP521Window.xaml"
            this.HealthAndSafetyNumberOfGuessedItemsTextBox.PreviewTextInput += new System.Windows.Input.TextCompositionEventHandler(this.HealthAndSafetyNumberOfGuesseditemsTextBox_PreviewTextInput);
            
            #line default
            #line hidden
            
            #line 299 "..\..\..\..\..\..\Views\AdministrationForm\EditP521Window.xaml"
            this.HealthAndSafetyNumberOfGuessedItemsTextBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.HealthAndSafetyNumberOfGuesseditemsTextBox_TextChanged);
            
            #line default
            #line hidden
            return;
            case 65:
            this.HealthAndSafetyNumberOfGuessedItemsImage = ((System.Windows.Controls.Image)(target));
            return;
            case 66:
            this.LeisureRawScoreTextBox = ((System.Windows.Controls.TextBox)(target));
            
            #line 303 "..\..\..\..\..\..\Views\AdministrationForm\EditP521Window.xaml"
            this.LeisureRawScoreTextBox.PreviewTextInput += new System.Windows.Input.TextCompositionEventHandler(this.LeisureRawScoreTextBox_PreviewTextInput);
            
            #line default
            #line hidden
            
            #line 304 "..\..\..\..\..\..\Views\AdministrationForm\EditP521Window.xaml"
            this.LeisureRawScoreTextBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.LeisureRawScoreTextBox_TextChanged);
            
            #line default
            #line hidden
            return;
            case 67:
            this.LeisureRawScoreImage = ((System.Windows.Controls.Image)(target));
            return;
            case 68:
            this.LeisureNumberOfSkippedItemsTextBox = ((System.Windows.Controls.TextBox)(target));
            
            #line 308 "..\..\..\..\..\..\Views\AdministrationForm\EditP521Window.xaml"
            this.LeisureNumberOfSkippedItemsTextBox.PreviewTextInput += new System.Windows.Input.TextCompositionEventHandler(this.LeisureNumberOfSkippedItemsTextBox_PreviewTextInput);
            
            #line default
            #line hidden
            
            #line 309 "..\..\..\..\..\..\Views\AdministrationForm\EditP521Window.xaml"
            this.LeisureNumberOfSkippedItemsTextBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.LeisureNumberOfSkippedItemsTextBox_TextChanged);
            
            #line default
            #line hidden
            return;
            case 69:
            this.LeisureNumberOfSkippedItemsImage = ((System.Windows.Controls.Image)(target));
            return;
            case 70:
            this.LeisureNumberOfGuessedItemsTextBox = ((System.Windows.Controls.TextBox)(target));
            
            #line 313 "..\..\..\..\..\..\Views\AdministrationForm\EditP521Window.xaml"
            this.LeisureNumberOfGuessedItemsTextBox.PreviewTextInput += new System.Windows.Input.TextCompositionEventHandler(this.LeisureNumberOfGuessedItemsTextBox_PreviewTextInput);
            
            #line default
            #line hidden
            
            #line 314 "..\..\..\..\..\..\Views\AdministrationForm\EditP521Window.xaml"
            this.LeisureNumberOfGuessedItemsTextBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.LeisureNumberOfGuessedItemsTextBox_TextChanged);
            
            #line default
            #line hidden
            return;
            case 71:
            this.LeisureNumberOfGuessedItemsImage = ((System.Windows.Controls.Image)(target));
            return;
            case 72:
            this.SelfCareRawScoreTextBox = ((System.Windows.Controls.TextBox)(target));
            
            #line 318 "..\..\..\..\..\..\Views\AdministrationForm\EditP521Window.xaml"
            this.SelfCareRawScoreTextBox.PreviewTextInput += new System.Windows.Input.TextCompositionEventHandler(this.SelfCareRawScoreTextBox_PreviewTextInput);
            
            #line default
            #line hidden
            
            #line 319 "..\..\..\..\..\..\Views\AdministrationForm\EditP521Window.xaml"
            this.SelfCareRawScoreTextBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.SelfCareRawScoreTextBox_TextChanged);
            
            #line default
            #line hidden
            return;
            case 73:
            this.SelfCareRawScoreImage = ((System.Windows.Controls.Image)(target));
            return;
            case 74:
            this.SelfCareNumberOfSkippedItemsTextBox = ((System.Windows.Controls.TextBox)(target));
            
            #line 323 "..\..\..\..\..\..\Views\AdministrationForm\EditP521Window.xaml"
            this.SelfCareNumberOfSkippedItemsTextBox.PreviewTextInput += new System.Windows.Input.TextCompositionEventHandler(this.SelfCareNumberOfSkippedItemsTextBox_PreviewTextInput);
            
            #line default
            #line hidden
            
            #line 324 "..\..\..\..\..\..\Views\AdministrationForm\EditP521Window.xaml"
            this.SelfCareNumberOfSkippedItemsTextBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.SelfCareNumberOfSkippedItemsTextBox_TextChanged);
            
            #line default
            #line hidden
            return;
            case 75:
            this.SelfCareNumberOfSkippedItemsImage = ((System.Windows.Controls.Image)(target));
            return;
            case 76:
            this.SelfCareNumberOfGuessedItemsTextBox = ((System.Windows.Controls.TextBox)(target));
            
            #line 328 "..\..\..\..\..\..\Views\AdministrationForm\EditP521Window.xaml"
            this.SelfCareNumberOfGuessedItemsTextBox.PreviewTextInput += new System.Windows.Input.TextCompositionEventHandler(this.SelfCareNumberOfGuessedItemsTextBox_PreviewTextInput);
            
            #line default
            #line hidden
            
            #line 329 "..\..\..\..\..\..\Views\AdministrationForm\EditP521Window.xaml"
            this.SelfCareNumberOfGuessedItemsTextBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.SelfCareNumberOfGuessedItemsTextBox_TextChanged);
            
            #line default
            #line hidden
            return;
            case 77:
            this.SelfCareNumberOfGuessedItemsImage = ((System.Windows.Controls.Image)(target));
            return;
            case 78:
            this.SelfDirectionRawScoreTextBox = ((System.Windows.Controls.TextBox)(target));
            
            #line 333 "..\..\..\..\..\..\Views\AdministrationForm\EditP521Window.xaml"
            this.SelfDirectionRawScoreTextBox.PreviewTextInput += new System.Windows.Input.TextCompositionEventHandler(this.SelfDirectionRawScoreTextBox_PreviewTextInput);
            
            #line default
            #line hidden
            
            #line 334 "..\..\..\..\..\..\Views\AdministrationForm\EditP521Window.xaml"
            this.SelfDirectionRawScoreTextBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.SelfDirectionRawScoreTextBox_TextChanged);
            
            #line default
            #line hidden
            return;
            case 79:
            this.SelfDirectionRawScoreImage = ((System.Windows.Controls.Image)(target));
            return;
            case 80:
            this.SelfDirectionNumberOfSkippedItemsTextBox = ((System.Windows.Controls.TextBox)(target));
            
            #line 338 "..\..\..\..\..\..\Views\AdministrationForm\EditP521Window.xaml"
            this.SelfDirectionNumberOfSkippedItemsTextBox.PreviewTextInput += new System.Windows.Input.TextCompositionEventHandler(this.SelfDirectionNumberOfSkippedItemsTextBox_PreviewTextInput);
            
            #line default
            #line hidden
            
            #line 339 "..\..\..\..\..\..\Views\AdministrationForm\EditP521Window.xaml"
            this.SelfDirectionNumberOfSkippedItemsTextBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.SelfDirectionNumberOfSkippedItemsTextBox_TextChanged);
            
            #line default
            #line hidden
            return;
            case 81:
            this.SelfDirectionNumberOfSkippedItemsImage = ((System.Windows.Controls.Image)(target));
            return;
            case 82:
            this.SelfDirectionNumberOfGuessedItemsTextBox = ((System.Windows.Controls.TextBox)(target));
            
            #line 343 "..\..\..\..\..\..\Views\AdministrationForm\EditP521Window.xaml"
            this.SelfDirectionNumberOfGuessedItemsTextBox.PreviewTextInput += new System.Windows.Input.TextCompositionEventHandler(this.SelfDirectionNumberOfGuessedItemsTextBox_PreviewTextInput);
            
            #line default
            #line hidden
            
            #line 344 "..\..\..\..\..\..\Views\AdministrationForm\EditP521Window.xaml"
            this.SelfDirectionNumberOfGuessedItemsTextBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.SelfDirectionNumberOfGuessedItemsTextBox_TextChanged);
            
            #line default
            #line hidden
            return;
            case 83:
            this.SelfDirectionNumberOfGuessedItemsImage = ((System.Windows.Controls.Image)(target));
            return;
            case 84:
            this.SocialRawScoreTextBox = ((System.Windows.Controls.TextBox)(target));
            
            #line 348 "..\..\..\..\..\..\Views\AdministrationForm\EditP521Window.xaml"
            this.SocialRawScoreTextBox.PreviewTextInput += new System.Windows.Input.TextCompositionEventHandler(this.SocialRawScoreTextBox_PreviewTextInput);
            
            #line default
            #line hidden
            
            #line 349 "..\..\..\..\..\..\Views\AdministrationForm\EditP521Window.xaml"
            this.SocialRawScoreTextBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.SocialRawScoreTextBox_TextChanged);
            
            #line default
            #line hidden
            return;
            case 85:
            this.SocialRawScoreImage = ((System.Windows.Controls.Image)(target));
            return;
            case 86:
            this.SocialNumberOfSkippedItemsTextBox = ((System.Windows.Controls.TextBox)(target));
            
            #line 353 "..\..\..\..\..\..\Views\AdministrationForm\EditP521Window.xaml"
            this.SocialNumberOfSkippedItemsTextBox.PreviewTextInput += new System.Windows.Input.TextCompositionEventHandler(this.SocialNumberOfSkippedItemsTextBox_PreviewTextInput);
            
            #line default
            #line hidden
            
            #line 354 "..\..\..\..\..\..\Views\AdministrationForm\EditP521Window.xaml"
            this.SocialNumberOfSkippedItemsTextBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.SocialNumberOfSkippedItemsTextBox_TextChanged);
            
            #line default
            #line hidden
            return;
            case 87:
            this.SocialNumberOfSkippedItemsImage = ((System.Windows.Controls.Image)(target));
            return;
            case 88:
            this.SocialNumberOfGuessedItemsTextBox = ((System.Windows.Controls.TextBox)(target));
            
            #line 358 "..\..\..\..\..\..\Views\AdministrationForm\EditP521Window.xaml"
            this.SocialNumberOfGuessedItemsTextBox.PreviewTextInput += new System.Windows.Input.TextCompositionEventHandler(this.SocialNumberOfGuessedItemsTextBox_PreviewTextInput);
            
            #line default
            #line hidden
            
            #line 359 "..\..\..\..\..\..\Views\AdministrationForm\EditP521Window.xaml"
            this.SocialNumberOfGuessedItemsTextBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.SocialNumberOfGuessedItemsTextBox_TextChanged);
            
            #line default
            #line hidden
            return;
            case 89:
            this.SocialNumberOfGuessedItemsImage = ((System.Windows.Controls.Image)(target));
            return;
            case 90:
            this.WorkMotorRawScoreTextBox = ((System.Windows.Controls.TextBox)(target));
            
            #line 363 "..\..\..\..\..\..\Views\AdministrationForm\EditP521Window.xaml"
            this.WorkMotorRawScoreTextBox.PreviewTextInput += new System.Windows.Input.TextCompositionEventHandler(this.WorkMotorRawScoreTextBox_PreviewTextInput);
            
            #line default
            #line hidden
            
            #line 364 "..\..\..\..\..\..\Views\AdministrationForm\EditP521Window.xaml"
            this.WorkMotorRawScoreTextBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.WorkMotorRawScoreTextBox_TextChanged);
            
            #line default
            #line hidden
            return;
            case 91:
            this.WorkMotorRawScoreImage = ((System.Windows.Controls.Image)(target));
            return;
            case 92:
            this.WorkMotorNumberOfSkippedItemsTextBox = ((System.Windows.Controls.TextBox)(target));
            
            #line 368 "..\..\..\..\..\..\Views\AdministrationForm\EditP521Window.xaml"
            this.WorkMotorNumberOfSkippedItemsTextBox.PreviewTextInput += new System.Windows.Input.TextCompositionEventHandler(this.WorkMotorNumberOfSkippedItemsTextBox_PreviewTextInput);
            
            #line default
            #line hidden
            
            #line 369 "..\..\..\..\..\..\Views\AdministrationForm\EditP521Window.xaml"
            this.WorkMotorNumberOfSkippedItemsTextBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.WorkMotorNumberOfSkippedItemsTextBox_TextChanged);
            
            #line default
            #line hidden
            return;
            case 93:
            this.WorkMotorNumberOfSkippedItemsImage = ((System.Windows.Controls.Image)(target));
            return;
            case 94:
            this.WorkMotorNumberOfGuessedItemsTextBox = ((System.Windows.Controls.TextBox)(target));
            
            #line 373 "..\..\..\..\..\..\Views\AdministrationForm\EditP521Window.xaml"
            this.WorkMotorNumberOfGuessedItemsTextBox.PreviewTextInput += new System.Windows.Input.TextCompositionEventHandler(this.WorkMotorNumberOfGuessedItemsTextBox_PreviewTextInput);
            
            #line default
            #line hidden
            
            #line 374 "..\..\..\..\..\..\Views\AdministrationForm\EditP521Window.xaml"
            this.WorkMotorNumberOfGuessedItemsTextBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.WorkMotorNumberOfGuessedItemsTextBox_TextChanged);
            
            #line default
            #line hidden
            return;
            case 95:
            this.WorkMotorNumberOfGuessedItemsImage = ((System.Windows.Controls.Image)(target));
            return;
            case 96:
            this.SignificancePanel = ((System.Windows.Controls.GroupBox)(target));
            return;
            case 97:
            this.ConfidenceInterval90 = ((System.Windows.Controls.RadioButton)(target));
            return;
            case 98:
            this.ConfidenceInterval95 = ((System.Windows.Controls.RadioButton)(target));
            return;
            case 99:
            this.ComparisonPanel = ((System.Windows.Controls.GroupBox)(target));
            return;
            case 100:
            this.ComparisonGroupGACMeanRadioButton = ((System.Windows.Controls.RadioButton)(target));
            
            #line 386 "..\..\..\..\..\..\Views\AdministrationForm\EditP521Window.xaml"
            this.ComparisonGroupGACMeanRadioButton.Checked += new System.Windows.RoutedEventHandler(this.ComparisonGroupGACMeanRadioButton_Checked);
            
            #line default
            #line hidden
            return;
            case 101:
            this.ComparisonGroupDomainMeansRadioButton = ((System.Windows.Controls.RadioButton)(target));
            
            #line 394 "..\..\..\..\..\..\Views\AdministrationForm\EditP521Window.xaml"
            this.ComparisonGroupDomainMeansRadioButton.Checked += new System.Windows.RoutedEventHandler(this.ComparisonGroupDomainMeansRadioButton_Checked);
            
            #line default
            #line hidden
            return;
            case 102:
            this.ReferralPanel = ((System.Windows.Controls.GroupBox)(target));
            return;
            case 103:
            this.ReasonForReferralTextBox = ((System.Windows.Controls.TextBox)(target));
            return;
            case 104:
            this.SummaryStatementPanel = ((System.Windows.Controls.GroupBox)(target));
            return;
            case 105:
            this.SummaryStmtNone = ((System.Windows.Controls.RadioButton)(target));
            
            #line 410 "..\..\..\..\..\..\Views\AdministrationForm\EditP521Window.xaml"
            this.SummaryStmtNone.Click += new System.Windows.RoutedEventHandler(this.SummaryStmtNone_Click);
            
            #line default
            #line hidden
            return;
            case 106:
            this.SummaryStmtWPPSI4 = ((System.Windows.Controls.RadioButton)(target));
            
            #line 413 "..\..\..\..\..\..\Views\AdministrationForm\EditP521Window.xaml"
            this.SummaryStmtWPPSI4.Click += new System.Windows.RoutedEventHandler(this.SummaryStmtWPPSI4_Click);
            
            #line default
            #line hidden
            return;
            case 107:
            this.SummaryStmtWISC5 = ((System.Windows.Controls.RadioButton)(target));
            
            #line 416 "..\..\..\..\..\..\Views\AdministrationForm\EditP521Window.xaml"
            this.SummaryStmtWISC5.Click += new System.Windows.RoutedEventHandler(this.SummaryStmtWISC5_Click);
            
            #line default
            #line hidden
            return;
            case 108:
            this.SummaryStmtWAIS4 = ((System.Windows.Controls.RadioButton)(target));
            
            #line 419 "..\..\..\..\..\..\Views\AdministrationForm\EditP521Window.xaml"
            this.SummaryStmtWAIS4.Click += new System.Windows.RoutedEventHandler(this.SummaryStmtWAIS4_Click);
            
            #line default
            #line hidden
            return;
            case 109:
            this.SummaryStatementOptions = ((System.Windows.Controls.Grid)(target));
            return;
            case 110:
            this.SummaryAssessmentDateValidationLabel = ((System.Windows.Controls.Label)(target));
            return;
            case 111:
            this.SummaryAssessmentDateMonth = ((System.Windows.Controls.ComboBox)(target));
            
            #line 434 "..\..\..\..\..\..\Views\AdministrationForm\EditP521Window.xaml"
            this.SummaryAssessmentDateMonth.GotFocus += new System.Windows.RoutedEventHandler(this.SummaryAssessmentDateMonth_GotFocus);
            
            #line default
            #line hidden
            
            #line 435 "..\..\..\..\..\..\Views\AdministrationForm\EditP521Window.xaml"
            this.SummaryAssessmentDateMonth.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.SummaryAssessmentDateMonth_SelectionChanged);
            
            #line default
            #line hidden
            return;
            case 112:
            this.SummaryAssessmentDateDays = ((System.Windows.Controls.ComboBox)(target));
            
            #line 437 "..\..\..\..\..\..\Views\AdministrationForm\EditP521Window.xaml"
            this.SummaryAssessmentDateDays.GotFocus += new System.Windows.RoutedEventHandler(this.SummaryAssessmentDateDays_GotFocus);
            
            #line default
            #line hidden
            
            #line 438 "..\..\..\..\..\..\Views\AdministrationForm\EditP521Window.xaml"
            this.SummaryAssessmentDateDays.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.SummaryAssessmentDateDays_SelectionChanged);
            
            #line default
            #line hidden
            return;
            case 113:
            this.SummaryAssessmentDateYear = ((System.Windows.Controls.ComboBox)(target));
            
            #line 443 "..\..\..\..\..\..\Views\AdministrationForm\EditP521Window.xaml"
            this.SummaryAssessmentDateYear.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.SummaryAssessmentDateYear_SelectionChanged);
            
            #line default
            #line hidden
            return;
            case 114:
            this.FSIQValidationLabel = ((System.Windows.Controls.Label)(target));
            return;
            case 115:
            this.FSIQRange = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 116:
            this.FSIQText = ((System.Windows.Controls.TextBox)(target));
            
            #line 485 "..\..\..\..\..\..\Views\AdministrationForm\EditP521Window.xaml"
            this.FSIQText.PreviewLostKeyboardFocus += new System.Windows.Input.KeyboardFocusChangedEventHandler(this.FSIQText_PreviewLostKeyboardFocus);
            
            #line default
            #line hidden
            
            #line 486 "..\..\..\..\..\..\Views\AdministrationForm\EditP521Window.xaml"
            this.FSIQText.LostFocus += new System.Windows.RoutedEventHandler(this.FSIQText_LostFocus);
            
            #line default
            #line hidden
            
            #line 487 "..\..\..\..\..\..\Views\AdministrationForm\EditP521Window.xaml"
            this.FSIQText.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.FSIQText_TextChanged);
            
            #line default
            #line hidden
            return;
            }
            this._contentLoaded = true;
        }
    }
}

#pragma warning restore 1591
