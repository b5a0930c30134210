#pragma warning disable 1591

namespace Dravitec.Views.AdministrationForm {
    using System;
    using System.Diagnostics;
    using System.Windows;
    using System.Windows.Automation;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Ink;
    using System.Windows.Input;
    using System.Windows.Markup;
    using System.Windows.Media.Animation;
    
    
    /// <summary>
    /// EditAdultOWindow
    /// </summary>
    public partial class EditAdultOWindow : System.Windows.Window, System.Windows.Markup.IComponentConnector {
        
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.Grid FormGrid;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.TextBlock ClientNameTextBlock;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.TextBlock FormClientAgeTextBlock;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.ComboBox FormComboBox;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.TextBox TitleTextBox;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.Button SaveButton;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.Button ValidateButton;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.Button CompleteButton;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.Button ScoreButton;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.Button DeleteButton;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.Button CancelButton;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.Button HelpButton;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.GroupBox DemographicPanel;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.ComboBox AssessmentDateMonth;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.ComboBox AssessmentDateDays;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.ComboBox AssessmentDateYear;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.Label AssessmentDateValidationLabel;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.TextBlock ClientAge;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.TextBox EducationInYearsTextBox;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.TextBox OccupationTextBox;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.ComboBox EmploymentStatusComboBox;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.TextBox EmploymentStatusDescribeTextBox;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.CheckBox AnyDisablingConditionsCheckBox;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.TextBox AnyDisablingConditionsDescriptionTextBox;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.Label GenderValidationLabel;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.GroupBox RaterPanel;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.TextBox FirstNameTextBox;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.TextBox LastNameTextBox;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.TextBox RaterAgeTextBox;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.TextBox RaterOccupationTextBox;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.ComboBox RelationshipToTheIndividualComboBox;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.TextBox RelationshipToTheIndividualDescriptionTextBox;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.GroupBox RawScorePanel;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.TextBox CommunicationRawScoreTextBox;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.Image CommunicationRawScoreImage;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.TextBox CommunicationNumberOfSkippedItemsTextBox;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.Image CommunicationNumberOfSkippedItemsImage;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.TextBox CommunicationNumberOfGuessedItemsTextBox;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.Image CommunicationNumberOfGuessedItemsImage;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.TextBox CommunityUseRawScoreTextBox;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.Image CommunityUseRawScoreImage;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.TextBox CommunityUseNumberOfSkippedItemsTextBox;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.Image CommunityUseNumberOfSkippedItemsImage;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.TextBox CommunityUseNumberOfGuessedItemsTextBox;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.Image CommunityUseNumberOfGuessedItemsImage;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.TextBox FunctionalAcademicsRawScoreTextBox;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.Image FunctionalAcademicsRawScoreImage;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.TextBox FunctionalAcademicsNumberOfSkippedItemsTextBox;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.Image FunctionalAcademicsNumberOfSkippedItemsImage;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.TextBox FunctionalAcademicsNumberOfGuessedItemsTextBox;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.Image FunctionalAcademicsNumberOfGuessedItemsImage;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.TextBox HomeLivingRawScoreTextBox;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.Image HomeLivingRawScoreImage;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.TextBox HomeLivingNumberOfSkippedItemsTextBox;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.Image HomeLivingNumberOfSkippedItemsImage;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.TextBox HomeLivingNumberOfGuessedItemsTextBox;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.Image HomeLivingNumberOfGuessedItemsImage;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.TextBox HealthAndSafetyRawScoreTextBox;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.Image HealthAndSafetyRawScoreImage;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.TextBox HealthAndSafetyNumberOfSkippedItemsTextBox;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.Image HealthAndSafetyNumberOfSkippedItemsImage;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.TextBox HealthAndSafetyNumberOfGuessedItemsTextBox;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.Image HealthAndSafetyNumberOfGuessedItemsImage;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.TextBox LeisureRawScoreTextBox;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.Image LeisureRawScoreImage;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.TextBox LeisureNumberOfSkippedItemsTextBox;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.Image LeisureNumberOfSkippedItemsImage;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.TextBox LeisureNumberOfGuessedItemsTextBox;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.Image LeisureNumberOfGuessedItemsImage;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.TextBox SelfCareRawScoreTextBox;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.Image SelfCareRawScoreImage;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.TextBox SelfCareNumberOfSkippedItemsTextBox;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.Image SelfCareNumberOfSkippedItemsImage;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.TextBox SelfCareNumberOfGuessedItemsTextBox;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.Image SelfCareNumberOfGuessedItemsImage;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.TextBox SelfDirectionRawScoreTextBox;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.Image SelfDirectionRawScoreImage;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.TextBox SelfDirectionNumberOfSkippedItemsTextBox;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.Image SelfDirectionNumberOfSkippedItemsImage;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.TextBox SelfDirectionNumberOfGuessedItemsTextBox;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.Image SelfDirectionNumberOfGuessedItemsImage;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.TextBox SocialRawScoreTextBox;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.Image SocialRawScoreImage;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.TextBox SocialNumberOfSkippedItemsTextBox;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.Image SocialNumberOfSkippedItemsImage;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.TextBox SocialNumberOfGuessedItemsTextBox;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.Image SocialNumberOfGuessedItemsImage;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.TextBox WorkMotorRawScoreTextBox;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.Image WorkMotorRawScoreImage;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.TextBox WorkMotorNumberOfSkippedItemsTextBox;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.Image WorkMotorNumberOfSkippedItemImage;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.TextBox WorkMotorNumberOfGuessedItemsTextBox;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.Image WorkMotorNumberOfGuessedItemImage;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.GroupBox SignificancePanel;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.RadioButton ConfidenceInterval90;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.RadioButton ConfidenceInterval95;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.GroupBox ComparisonPanel;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.RadioButton ComparisonGroupGACMeanRadioButton;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.RadioButton ComparisonGroupDomainMeansRadioButton;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.GroupBox ReferralPanel;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.TextBox ReasonForReferralTextBox;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.GroupBox SummaryStatementPanel;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.RadioButton SummaryStmtNone;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.RadioButton SummaryStmtWPPSI4;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.RadioButton SummaryStmtWISC5;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.RadioButton SummaryStmtWAIS4;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.Grid SummaryStatementOptions;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.Label SummaryAssessmentDateValidationLabel;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.ComboBox SummaryAssessmentDateMonth;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.ComboBox SummaryAssessmentDateDays;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.ComboBox SummaryAssessmentDateYear;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.Label FSIQValidationLabel;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.TextBlock FSIQRange;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.TextBox FSIQText;
        
        private bool _contentLoaded;
        
        /// <summary>
        /// InitializeComponent
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        public void InitializeComponent() {
            if (_contentLoaded) {
                return;
            }
            _contentLoaded = true;
            System.Uri resourceLocater = new System.Uri("/Dravitec;component/views/administrationform/editadultowindow.xaml", System.UriKind.Relative);
            
            #line 1 "..\..\..\Views\AdministrationForm\EditAdultOWindow.xaml"
            System.Windows.Application.LoadComponent(this, resourceLocater);
            
            #line default
            #line hidden
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target) {
            switch (connectionId)
            {
            case 1:
            ((Dravitec.Views.AdministrationForm.EditAdultOWindow)(target)).Closing += new System.ComponentModel.CancelEventHandler(this.Window_Closing);
            
            #line 13 "..\..\..\Views\AdministrationForm\EditAdultOWindow.xaml"
            ((Dravitec.Views.AdministrationForm.EditAdultOWindow)(target)).Closed += new System.EventHandler(this.Window_Closed);
            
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
            
            #line 78 "..\..\..\Views\AdministrationForm\EditAdultOWindow.xaml"
            this.FormComboBox.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.FormComboBox_SelectionChanged);
            
            #line default
            #line hidden
            return;
            case 6:
            this.TitleTextBox = ((System.Windows.Controls.TextBox)(target));
            
            #line 91 "..\..\..\Views\AdministrationForm\EditAdultOWindow.xaml"
            this.TitleTextBox.LostFocus += new System.Windows.RoutedEventHandler(this.TitleTextBox_LostFocus);
            
            #line default
            #line hidden
            
            #line 91 "..\..\..\Views\AdministrationForm\EditAdultOWindow.xaml"
            this.TitleTextBox.GotFocus += new System.Windows.RoutedEventHandler(this.TitleTextBox_GotFocus);
            
            #line default
            #line hidden
            
            #line 91 "..\..\..\Views\AdministrationForm\EditAdultOWindow.xaml"
            this.TitleTextBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.TitleTextBox_TextChanged);
            
            #line default
            #line hidden
            return;
            case 7:
            this.SaveButton = ((System.Windows.Controls.Button)(target));
            
            #line 123 "..\..\..\Views\AdministrationForm\EditAdultOWindow.xaml"
            this.SaveButton.Click += new System.Windows.RoutedEventHandler(this.SaveFormButton_Click);
            
            #line default
            #line hidden
            return;
            case 8:
            this.ValidateButton = ((System.Windows.Controls.Button)(target));
            
            #line 126 "..\..\..\Views\AdministrationForm\EditAdultOWindow.xaml"
            this.ValidateButton.Click += new System.Windows.RoutedEventHandler(this.ValidateButton_Click);
            
            #line default
            #line hidden
            return;
            case 9:
            this.CompleteButton = ((System.Windows.Controls.Button)(target));
            
            #line 129 "..\..\..\Views\AdministrationForm\EditAdultOWindow.xaml"
            this.CompleteButton.Click += new System.Windows.RoutedEventHandler(this.CompleteButton_Click);
            
            #line default
            #line hidden
            return;
            case 10:
            this.ScoreButton = ((System.Windows.Controls.Button)(target));
            
            #line 132 "..\..\..\Views\AdministrationForm\EditAdultOWindow.xaml"
            this.ScoreButton.Click += new System.Windows.RoutedEventHandler(this.ScoreButton_Click);
            
            #line default
            #line hidden
            return;
            case 11:
            this.DeleteButton = ((System.Windows.Controls.Button)(target));
            
            #line 135 "..\..\..\Views\AdministrationForm\EditAdultOWindow.xaml"
            this.DeleteButton.Click += new System.Windows.RoutedEventHandler(this.DeleteButton_Click);
            
            #line default
            #line hidden
            return;
            case 12:
            this.CancelButton = ((System.Windows.Controls.Button)(target));
            
            #line 138 "..\..\..\Views\AdministrationForm\EditAdultOWindow.xaml"
            this.CancelButton.Click += new System.Windows.RoutedEventHandler(this.CancelButton_Click);
            
            #line default
            #line hidden
            return;
            case 13:
            this.HelpButton = ((System.Windows.Controls.Button)(target));
            
            #line 141 "..\..\..\Views\AdministrationForm\EditAdultOWindow.xaml"
            this.HelpButton.Click += new System.Windows.RoutedEventHandler(this.AppHelp_Click);
            
            #line default
            #line hidden
            return;
            case 14:
            this.DemographicPanel = ((System.Windows.Controls.GroupBox)(target));
            return;
            case 15:
            this.AssessmentDateMonth = ((System.Windows.Controls.ComboBox)(target));
            
            #line 200 "..\..\..\Views\AdministrationForm\EditAdultOWindow.xaml"
            this.AssessmentDateMonth.GotFocus += new System.Windows.RoutedEventHandler(this.AssessmentDate_GotFocus);
            
            #line default
            #line hidden
            
            #line 200 "..\..\..\Views\AdministrationForm\EditAdultOWindow.xaml"
            this.AssessmentDateMonth.LostFocus += new System.Windows.RoutedEventHandler(this.AssessmentDate_LostFocus);
            
            #line default
            #line hidden
            
            #line 200 "..\..\..\Views\AdministrationForm\EditAdultOWindow.xaml"
            this.AssessmentDateMonth.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.AssessmentDateMonth_SelectionChanged);
            
            #line default
            #line hidden
            return;
            case 16:
            this.AssessmentDateDays = ((System.Windows.Controls.ComboBox)(target));
            
            #line 209 "..\..\..\Views\AdministrationForm\EditAdultOWindow.xaml"
            this.AssessmentDateDays.GotFocus += new System.Windows.RoutedEventHandler(this.AssessmentDate_GotFocus);
            
            #line default
            #line hidden
            
            #line 209 "..\..\..\Views\AdministrationForm\EditAdultOWindow.xaml"
            this.AssessmentDateDays.LostFocus += new System.Windows.RoutedEventHandler(this.AssessmentDate_LostFocus);
            
            #line default
            #line hidden
            
            #line 209 "..\..\..\Views\AdministrationForm\EditAdultOWindow.xaml"
            this.AssessmentDateDays.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.AssessmentDateDays_SelectionChanged);
            
            #line default
            #line hidden
            return;
            case 17:
            this.AssessmentDateYear = ((System.Windows.Controls.ComboBox)(target));
            
            #line 214 "..\..\..\Views\AdministrationForm\EditAdultOWindow.xaml"
            this.AssessmentDateYear.LostFocus += new System.Windows.RoutedEventHandler(this.AssessmentDate_LostFocus);
            
            #line default
            #line hidden
            
            #line 214 "..\..\..\Views\AdministrationForm\EditAdultOWindow.xaml"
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
            this.EducationInYearsTextBox = ((System.Windows.Controls.TextBox)(target));
            
            #line 234 "..\..\..\Views\AdministrationForm\EditAdultOWindow.xaml"
            this.EducationInYearsTextBox.PreviewTextInput += new System.Windows.Input.TextCompositionEventHandler(this.EducationInYearsTextBox_PreviewTextInput);
            
            #line default
            #line hidden
            return;
            case 21:
            this.OccupationTextBox = ((System.Windows.Controls.TextBox)(target));
            return;
            case 22:
            this.EmploymentStatusComboBox = ((System.Windows.Controls.ComboBox)(target));
            
            #line 261 "..\..\..\Views\AdministrationForm\EditAdultOWindow.xaml"
            this.EmploymentStatusComboBox.LostFocus += new System.Windows.RoutedEventHandler(this.EmploymentStatusComboBox_LostFocus);
            
            #line default
            #line hidden
            return;
            case 23:
            this.GenderValidationLabel = ((System.Windows.Controls.Label)(target));
            return;
            case 24:
            this.EmploymentStatusDescribeTextBox = ((System.Windows.Controls.TextBox)(target));
            return;
            case 25:
            this.AnyDisablingConditionsCheckBox = ((System.Windows.Controls.CheckBox)(target));
            
            #line 288 "..\..\..\Views\AdministrationForm\EditAdultOWindow.xaml"
            this.AnyDisablingConditionsCheckBox.Checked += new System.Windows.RoutedEventHandler(this.AnyDisablingConditionsCheckBox_Changed);
            
            #line default
            #line hidden
            
            #line 288 "..\..\..\Views\AdministrationForm\EditAdultOWindow.xaml"
            this.AnyDisablingConditionsCheckBox.Unchecked += new System.Windows.RoutedEventHandler(this.AnyDisablingConditionsCheckBox_Changed);
            
            #line default
            #line hidden
            return;
            case 26:
            this.AnyDisablingConditionsDescriptionTextBox = ((System.Windows.Controls.TextBox)(target));
            return;
            case 27:
            this.RaterPanel = ((System.Windows.Controls.GroupBox)(target));
            return;
            case 28:
            this.FirstNameTextBox = ((System.Windows.Controls.TextBox)(target));
            
            #line 323 "..\..\..\Views\AdministrationForm\EditAdultOWindow.xaml"
            this.FirstNameTextBox.LostFocus += new System.Windows.RoutedEventHandler(this.FirstNameTextBox_LostFocus);
            
            #line default
            #line hidden
            
            #line 325 "..\..\..\Views\AdministrationForm\EditAdultOWindow.xaml"
            this.FirstNameTextBox.GotFocus += new System.Windows.RoutedEventHandler(this.FirstNameTextBox_GotFocus);
            
            #line default
            #line hidden
            return;
            case 29:
            this.LastNameTextBox = ((System.Windows.Controls.TextBox)(target));
            return;
            case 30:
            this.RaterAgeTextBox = ((System.Windows.Controls.TextBox)(target));
            
            #line 341 "..\..\..\Views\AdministrationForm\EditAdultOWindow.xaml"
            this.RaterAgeTextBox.PreviewTextInput += new System.Windows.Input.TextCompositionEventHandler(this.RaterAgeTextBox_PreviewTextInput);
            
            #line default
            #line hidden
            return;
            case 31:
            this.RaterOccupationTextBox = ((System.Windows.Controls.TextBox)(target));
            return;
            case 32:
            this.RelationshipToTheIndividualComboBox = ((System.Windows.Controls.ComboBox)(target));
            
            #line 358 "..\..\..\Views\AdministrationForm\EditAdultOWindow.xaml"
            this.RelationshipToTheIndividualComboBox.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.RelationshipToTheIndividualComboBox_SelectionChanged);
            
            #line default
            #line hidden
            return;
            case 33:
            this.RelationshipToTheIndividualDescriptionTextBox = ((System.Windows.Controls.TextBox)(target));
            return;
            case 34:
            this.RawScorePanel = ((System.Windows.Controls.GroupBox)(target));
            return;
            case 35:
            this.CommunicationRawScoreTextBox = ((System.Windows.Controls.TextBox)(target));
            
            #line 395 "..\..\..\Views\AdministrationForm\EditAdultOWindow.xaml"
            this.CommunicationRawScoreTextBox.PreviewTextInput += new System.Windows.Input.TextCompositionEventHandler(this.CommunicationRawScoreTextBox_PreviewTextInput);
            
            #line default
            #line hidden
            
            #line 396 "..\..\..\Views\AdministrationForm\EditAdultOWindow.xaml"
            this.CommunicationRawScoreTextBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.CommunicationRawScoreTextBox_TextChanged);
            
            #line default
            #line hidden
            return;
            case 36:
            this.CommunicationRawScoreImage = ((System.Windows.Controls.Image)(target));
            return;
            case 37:
            this.CommunicationNumberOfSkippedItemsTextBox = ((System.Windows.Controls.TextBox)(target));
            
            #line 408 "..\..\..\Views\AdministrationForm\EditAdultOWindow.xaml"
            this.CommunicationNumberOfSkippedItemsTextBox.PreviewTextInput += new System.Windows.Input.TextCompositionEventHandler(this.CommunicationNumberOfSkippedItems_PreviewTextInput);
            
            #line default
            #line hidden
            
            #line 409 "..\..\..\Views\AdministrationForm\EditAdultOWindow.xaml"
            this.CommunicationNumberOfSkippedItemsTextBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.CommunicationNumberOfSkippedItems_TextChanged);
            
            #line default
            #line hidden
            return;
            case 38:
            this.CommunicationNumberOfSkippedItemsImage = ((System.Windows.Controls.Image)(target));
            return;
            case 39:
            this.CommunicationNumberOfGuessedItemsTextBox = ((System.Windows.Controls.TextBox)(target));
            
            #line 421 "..\..\..\Views\AdministrationForm\EditAdultOWindow.xaml"
            this.CommunicationNumberOfGuessedItemsTextBox.PreviewTextInput += new System.Windows.Input.TextCompositionEventHandler(this.CommunicationNumberOfGuessedItems_PreviewTextInput);
            
            #line default
            #line hidden
            
            #line 422 "..\..\..\Views\AdministrationForm\EditAdultOWindow.xaml"
            this.CommunicationNumberOfGuessedItemsTextBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.CommunicationNumberOfGuessedItems_TextChanged);
            
            #line default
            #line hidden
            return;
            case 40:
            this.CommunicationNumberOfGuessedItemsImage = ((System.Windows.Controls.Image)(target));
            return;
            case 41:
            this.CommunityUseRawScoreTextBox = ((System.Windows.Controls.TextBox)(target));
            
            #line 434 "..\..\..\Views\AdministrationForm\EditAdultOWindow.xaml"
            this.CommunityUseRawScoreTextBox.PreviewTextInput += new System.Windows.Input.TextCompositionEventHandler(this.CommunityUseRawScoreTextBox_PreviewTextInput);
            
            #line default
            #line hidden
            
            #line 435 "..\..\..\Views\AdministrationForm\EditAdultOWindow.xaml"
            this.CommunityUseRawScoreTextBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.CommunityUseRawScoreTextBox_TextChanged);
            
            #line default
            #line hidden
            return;
            case 42:
            this.CommunityUseRawScoreImage = ((System.Windows.Controls.Image)(target));
            return;
            case 43:
            this.CommunityUseNumberOfSkippedItemsTextBox = ((System.Windows.Controls.TextBox)(target));
            
            #line 447 "..\..\..\Views\AdministrationForm\EditAdultOWindow.xaml"
            this.CommunityUseNumberOfSkippedItemsTextBox.PreviewTextInput += new System.Windows.Input.TextCompositionEventHandler(this.CommunityUseNumberOfSkippedItemsTextBox_PreviewTextInput);
            
            #line default
            #line hidden
            
            #line 448 "..\..\..\Views\AdministrationForm\EditAdultOWindow.xaml"
            this.CommunityUseNumberOfSkippedItemsTextBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.CommunityUseNumberOfSkippedItemsTextBox_TextChanged);
            
            #line default
            #line hidden
            return;
            case 44:
            this.CommunityUseNumberOfSkippedItemsImage = ((System.Windows.Controls.Image)(target));
            return;
            case 45:
            this.CommunityUseNumberOfGuessedItemsTextBox = ((System.Windows.Controls.TextBox)(target));
            
            #line 460 "..\..\..\Views\AdministrationForm\EditAdultOWindow.xaml"
            this.CommunityUseNumberOfGuessedItemsTextBox.PreviewTextInput += new System.Windows.Input.TextCompositionEventHandler(this.CommunityUseNumberOfGuessedItemsTextBox_PreviewTextInput);
            
            #line default
            #line hidden
            
            #line 461 "..\..\..\Views\AdministrationForm\EditAdultOWindow.xaml"
            this.CommunityUseNumberOfGuessedItemsTextBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.CommunityUseNumberOfGuessedItemsTextBox_TextChanged);
            
            #line default
            #line hidden
            return;
            case 46:
            this.CommunityUseNumberOfGuessedItemsImage = ((System.Windows.Controls.Image)(target));
            return;
            case 47:
            this.FunctionalAcademicsRawScoreTextBox = ((System.Windows.Controls.TextBox)(target));
            
            #line 473 "..\..\..\Views\AdministrationForm\EditAdultOWindow.xaml"
            this.FunctionalAcademicsRawScoreTextBox.PreviewTextInput += new System.Windows.Input.TextCompositionEventHandler(this.FunctionalAcademicsRawScoreTextBox_PreviewTextInput);
            
            #line default
            #line hidden
            
            #line 474 "..\..\..\Views\AdministrationForm\EditAdultOWindow.xaml"
            this.FunctionalAcademicsRawScoreTextBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.FunctionalAcademicsRawScoreTextBox_TextChanged);
            
            #line default
            #line hidden
            return;
            case 48:
            this.FunctionalAcademicsRawScoreImage = ((System.Windows.Controls.Image)(target));
            return;
            case 49:
            this.FunctionalAcademicsNumberOfSkippedItemsTextBox = ((System.Windows.Controls.TextBox)(target));
            
            #line 486 "..\..\..\Views\AdministrationForm\EditAdultOWindow.xaml"
            this.FunctionalAcademicsNumberOfSkippedItemsTextBox.PreviewTextInput += new System.Windows.Input.TextCompositionEventHandler(this.FunctionalAcademicsNumberOfSkippedItemsTextBox_PreviewTextInput);
            
            #line default
            #line hidden
            
            #line 487 "..\..\..\Views\AdministrationForm\EditAdultOWindow.xaml"
            this.FunctionalAcademicsNumberOfSkippedItemsTextBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.FunctionalAcademicsNumberOfSkippedItemsTextBox_TextChanged);
            
            #line default
            #line hidden
            return;
            case 50:
            this.FunctionalAcademicsNumberOfSkippedItemsImage = ((System.Windows.Controls.Image)(target));
            return;
            case 51:
            this.FunctionalAcademicsNumberOfGuessedItemsTextBox = ((System.Windows.Controls.TextBox)(target));
            
            #line 499 "..\..\..\Views\AdministrationForm\EditAdultOWindow.xaml"
            this.FunctionalAcademicsNumberOfGuessedItemsTextBox.PreviewTextInput += new System.Windows.Input.TextCompositionEventHandler(this.FunctionalAcademicsNumberOfGuessedItemsTextBox_PreviewTextInput);
            
            #line default
            #line hidden
            
            #line 500 "..\..\..\Views\AdministrationForm\EditAdultOWindow.xaml"
            this.FunctionalAcademicsNumberOfGuessedItemsTextBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.FunctionalAcademicsNumberOfGuessedItemsTextBox_TextChanged);
            
            #line default
            #line hidden
            return;
            case 52:
            this.FunctionalAcademicsNumberOfGuessedItemsImage = ((System.Windows.Controls.Image)(target));
            return;
            case 53:
            this.HomeLivingRawScoreTextBox = ((System.Windows.Controls.TextBox)(target));
            
            #line 512 "..\..\..\Views\AdministrationForm\EditAdultOWindow.xaml"
            this.HomeLivingRawScoreTextBox.PreviewTextInput += new System.Windows.Input.TextCompositionEventHandler(this.HomeLivingRawScoreTextBox_PreviewTextInput);
            
            #line default
            #line hidden
            
            #line 513 "..\..\..\Views\AdministrationForm\EditAdultOWindow.xaml"
            this.HomeLivingRawScoreTextBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.HomeLivingRawScoreTextBox_TextChanged);
            
            #line default
            #line hidden
            return;
            case 54:
            this.HomeLivingRawScoreImage = ((System.Windows.Controls.Image)(target));
            return;
            case 55:
            this.HomeLivingNumberOfSkippedItemsTextBox = ((System.Windows.Controls.TextBox)(target));
            
            #line 525 "..\..\..\Views\AdministrationForm\EditAdultOWindow.xaml"
            this.HomeLivingNumberOfSkippedItemsTextBox.PreviewTextInput += new System.Windows.Input.TextCompositionEventHandler(this.HomeLivingNumberOfSkippedItemsTextBox_PreviewTextInput);
            
            #line default
            #line hidden
            
            #line 526 "..\..\..\Views\AdministrationForm\EditAdultOWindow.xaml"
            this.HomeLivingNumberOfSkippedItemsTextBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.HomeLivingNumberOfSkippedItemsTextBox_TextChanged);
            
            #line default
            #line hidden
            return;
            case 56:
            this.HomeLivingNumberOfSkippedItemsImage = ((System.Windows.Controls.Image)(target));
            return;
            case 57:
            this.HomeLivingNumberOfGuessedItemsTextBox = ((System.Windows.Controls.TextBox)(target));
            
            #line 538 "..\..\..\Views\AdministrationForm\EditAdultOWindow.xaml"
            this.HomeLivingNumberOfGuessedItemsTextBox.PreviewTextInput += new System.Windows.Input.TextCompositionEventHandler(this.HomeLivingNumberOfGuessedItemsTextBox_PreviewTextInput);
            
            #line default
            #line hidden
            
            #line 539 "..\..\..\Views\AdministrationForm\EditAdultOWindow.xaml"
            this.HomeLivingNumberOfGuessedItemsTextBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.HomeLivingNumberOfGuessedItemsTextBox_TextChanged);
            
            #line default
            #line hidden
            return;
            case 58:
            this.HomeLivingNumberOfGuessedItemsImage = ((System.Windows.Controls.Image)(target));
            return;
            case 59:
            this.HealthAndSafetyRawScoreTextBox = ((System.Windows.Controls.TextBox)(target));
            
            #line 551 "..\..\..\Views\AdministrationForm\EditAdultOWindow.xaml"
            this.HealthAndSafetyRawScoreTextBox.PreviewTextInput += new System.Windows.Input.TextCompositionEventHandler(this.HealthAndSafetyRawScoreTextBox_PreviewTextInput);
            
            #line default
            #line hidden
            
            #line 552 "..\..\..\Views\AdministrationForm\EditAdultOWindow.xaml"
            this.HealthAndSafetyRawScoreTextBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.HealthAndSafetyRawScoreTextBox_TextChanged);
            
            #line default
            #line hidden
            return;
            case 60:
            this.HealthAndSafetyRawScoreImage = ((System.Windows.Controls.Image)(target));
            return;
            case 61:
            this.HealthAndSafetyNumberOfSkippedItemsTextBox = ((System.Windows.Controls.TextBox)(target));
            
            #line 564 "..\..\..\Views\AdministrationForm\EditAdultOWindow.xaml"
            this.HealthAndSafetyNumberOfSkippedItemsTextBox.PreviewTextInput += new System.Windows.Input.TextCompositionEventHandler(this.HealthAndSafetyNumberOfSkippedItemsTextBox_PreviewTextInput);
            
            #line default
            #line hidden
            
            #line 565 "..\..\..\Views\AdministrationForm\EditAdultOWindow.xaml"
            this.HealthAndSafetyNumberOfSkippedItemsTextBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.HealthAndSafetyNumberOfSkippedItemsTextBox_TextChanged);
            
            #line default
            #line hidden
            return;
            case 62:
            this.HealthAndSafetyNumberOfSkippedItemsImage = ((System.Windows.Controls.Image)(target));
            return;
            case 63:
            this.HealthAndSafetyNumberOfGuessedItemsTextBox = ((System.Windows.Controls.TextBox)(target));
            
            #line 577 "..\..\..\Views\AdministrationForm\EditAdultOWindow.xaml"
            this.HealthAndSafetyNumberOfGuessedItemsTextBox.PreviewTextInput += new System.Windows.Input.TextCompositionEventHandler(this.HealthAndSafetyNumberOfGuesseditemsTextBox_PreviewTextInput);
            
            #line default
            #line hidden
            
            #line 578 "..\..\..\Views\AdministrationForm\EditAdultOWindow.xaml"
            this.HealthAndSafetyNumberOfGuessedItemsTextBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.HealthAndSafetyNumberOfGuesseditemsTextBox_TextChanged);
            
            #line default
            #line hidden
            return;
            case 64:
            this.HealthAndSafetyNumberOfGuessedItemsImage = ((System.Windows.Controls.Image)(target));
            return;
            case 65:
            this.LeisureRawScoreTextBox = ((System.Windows.Controls.TextBox)(target));
            
            #line 590 "..\..\..\Views\AdministrationForm\EditAdultOWindow.xaml"
            this.LeisureRawScoreTextBox.PreviewTextInput += new System.Windows.Input.TextCompositionEventHandler(this.LeisureRawScoreTextBox_PreviewTextInput);
            
            #line default
            #line hidden
            
            #line 591 "..\..\..\Views\AdministrationForm\EditAdultOWindow.xaml"
            this.LeisureRawScoreTextBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.LeisureRawScoreTextBox_TextChanged);
            
            #line default
            #line hidden
            return;
            case 66:
            this.LeisureRawScoreImage = ((System.Windows.Controls.Image)(target));
            return;
            case 67:
            this.LeisureNumberOfSkippedItemsTextBox = ((System.Windows.Controls.TextBox)(target));
            
            #line 603 "..\..\..\Views\AdministrationForm\EditAdultOWindow.xaml"
            this.LeisureNumberOfSkippedItemsTextBox.PreviewTextInput += new System.Windows.Input.TextCompositionEventHandler(this.LeisureNumberOfSkippedItemsTextBox_PreviewTextInput);
            
            #line default
            #line hidden
            
            #line 604 "..\..\..\Views\AdministrationForm\EditAdultOWindow.xaml"
            this.LeisureNumberOfSkippedItemsTextBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.LeisureNumberOfSkippedItemsTextBox_TextChanged);
            
            #line default
            #line hidden
            return;
            case 68:
            this.LeisureNumberOfSkippedItemsImage = ((System.Windows.Controls.Image)(target));
            return;
            case 69:
            this.LeisureNumberOfGuessedItemsTextBox = ((System.Windows.Controls.TextBox)(target));
            
            #line 616 "..\..\..\Views\AdministrationForm\EditAdultOWindow.xaml"
            this.LeisureNumberOfGuessedItemsTextBox.PreviewTextInput += new System.Windows.Input.TextCompositionEventHandler(this.LeisureNumberOfGuessedItemsTextBox_PreviewTextInput);
            
            #line default
            #line hidden
            
            #line 617 "..\..\..\Views\AdministrationForm\EditAdultOWindow.xaml"
            this.LeisureNumberOfGuessedItemsTextBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.LeisureNumberOfGuessedItemsTextBox_TextChanged);
            
            #line default
            #line hidden
            return;
            case 70:
            this.LeisureNumberOfGuessedItemsImage = ((System.Windows.Controls.Image)(target));
            return;
            case 71:
            this.SelfCareRawScoreTextBox = ((System.Windows.Controls.TextBox)(target));
            
            #line 629 "..\..\..\Views\AdministrationForm\EditAdultOWindow.xaml"
            this.SelfCareRawScoreTextBox.PreviewTextInput += new System.Windows.Input.TextCompositionEventHandler(this.SelfCareRawScoreTextBox_PreviewTextInput);
            
            #line default
            #line hidden
            
            #line 630 "..\..\..\Views\AdministrationForm\EditAdultOWindow.xaml"
            this.SelfCareRawScoreTextBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.SelfCareRawScoreTextBox_TextChanged);
            
            #line default
            #line hidden
            return;
            case 72:
            this.SelfCareRawScoreImage = ((System.Windows.Controls.Image)(target));
            return;
            case 73:
            this.SelfCareNumberOfSkippedItemsTextBox = ((System.Windows.Controls.TextBox)(target));
            
            #line 642 "..\..\..\Views\AdministrationForm\EditAdultOWindow.xaml"
            this.SelfCareNumberOfSkippedItemsTextBox.PreviewTextInput += new System.Windows.Input.TextCompositionEventHandler(this.SelfCareNumberOfSkippedItemsTextBox_PreviewTextInput);
            
            #line default
            #line hidden
            
            #line 643 "..\..\..\Views\AdministrationForm\EditAdultOWindow.xaml"
            this.SelfCareNumberOfSkippedItemsTextBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.SelfCareNumberOfSkippedItemsTextBox_TextChanged);
            
            #line default
            #line hidden
            return;
            case 74:
            this.SelfCareNumberOfSkippedItemsImage = ((System.Windows.Controls.Image)(target));
            return;
            case 75:
            this.SelfCareNumberOfGuessedItemsTextBox = ((System.Windows.Controls.TextBox)(target));
            
            #line 655 "..\..\..\Views\AdministrationForm\EditAdultOWindow.xaml"
            this.SelfCareNumberOfGuessedItemsTextBox.PreviewTextInput += new System.Windows.Input.TextCompositionEventHandler(this.SelfCareNumberOfGuessedItemsTextBox_PreviewTextInput);
            
            #line default
            #line hidden
            
            #line 656 "..\..\..\Views\AdministrationForm\EditAdultOWindow.xaml"
            this.SelfCareNumberOfGuessedItemsTextBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.SelfCareNumberOfGuessedItemsTextBox_TextChanged);
            
            #line default
            #line hidden
            return;
            case 76:
            this.SelfCareNumberOfGuessedItemsImage = ((System.Windows.Controls.Image)(target));
            return;
            case 77:
            this.SelfDirectionRawScoreTextBox = ((System.Windows.Controls.TextBox)(target));
            
            #line 668 "..\..\..\Views\AdministrationForm\EditAdultOWindow.xaml"
            this.SelfDirectionRawScoreTextBox.PreviewTextInput += new System.Windows.Input.TextCompositionEventHandler(this.SelfDirectionRawScoreTextBox_PreviewTextInput);
            
            #line default
            #line hidden
            
            #line 669 "..\..\..\Views\AdministrationForm\EditAdultOWindow.xaml"
            this.SelfDirectionRawScoreTextBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.SelfDirectionRawScoreTextBox_TextChanged);
            
            #line default
            #line hidden
            return;
            case 78:
            this.SelfDirectionRawScoreImage = ((System.Windows.Controls.Image)(target));
            return;
            case 79:
            this.SelfDirectionNumberOfSkippedItemsTextBox = ((System.Windows.Controls.TextBox)(target));
            
            #line 681 "..\..\..\Views\AdministrationForm\EditAdultOWindow.xaml"
            this.SelfDirectionNumberOfSkippedItemsTextBox.PreviewTextInput += new System.Windows.Input.TextCompositionEventHandler(this.SelfDirectionNumberOfSkippedItemsTextBox_PreviewTextInput);
            
            #line default
            #line hidden
            
            #line 682 "..\..\..\Views\AdministrationForm\EditAdultOWindow.xaml"
            this.SelfDirectionNumberOfSkippedItemsTextBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.SelfDirectionNumberOfSkippedItemsTextBox_TextChanged);
            
            #line default
            #line hidden
            return;
            case 80:
            this.SelfDirectionNumberOfSkippedItemsImage = ((System.Windows.Controls.Image)(target));
            return;
            case 81:
            this.SelfDirectionNumberOfGuessedItemsTextBox = ((System.Windows.Controls.TextBox)(target));
            
            #line 694 "..\..\..\Views\AdministrationForm\EditAdultOWindow.xaml"
            this.SelfDirectionNumberOfGuessedItemsTextBox.PreviewTextInput += new System.Windows.Input.TextCompositionEventHandler(this.SelfDirectionNumberOfGuessedItemsTextBox_PreviewTextInput);
            
            #line default
            #line hidden
            
            #line 695 "..\..\..\Views\AdministrationForm\EditAdultOWindow.xaml"
            this.SelfDirectionNumberOfGuessedItemsTextBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.SelfDirectionNumberOfGuessedItemsTextBox_TextChanged);
            
            #line default
            #line hidden
            return;
            case 82:
            this.SelfDirectionNumberOfGuessedItemsImage = ((System.Windows.Controls.Image)(target));
            return;
            case 83:
            this.SocialRawScoreTextBox = ((System.Windows.Controls.TextBox)(target));
            
            #line 707 "..\..\..\Views\AdministrationForm\EditAdultOWindow.xaml"
            this.SocialRawScoreTextBox.PreviewTextInput += new System.Windows.Input.TextCompositionEventHandler(this.SocialRawScoreTextBox_PreviewTextInput);
            
            #line default
            #line hidden
            
            #line 708 "..\..\..\Views\AdministrationForm\EditAdultOWindow.xaml"
            this.SocialRawScoreTextBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.SocialRawScoreTextBox_TextChanged);
            
            #line default
            #line hidden
            return;
            case 84:
            this.SocialRawScoreImage = ((System.Windows.Controls.Image)(target));
            return;
            case 85:
            this.SocialNumberOfSkippedItemsTextBox = ((System.Windows.Controls.TextBox)(target));
            
            #line 720 "..\..\..\Views\AdministrationForm\EditAdultOWindow.xaml"
            this.SocialNumberOfSkippedItemsTextBox.PreviewTextInput += new System.Windows.Input.TextCompositionEventHandler(this.SocialNumberOfSkippedItemsTextBox_PreviewTextInput);
            
            #line default
            #line hidden
            
            #line 721 "..\..\..\Views\AdministrationForm\EditAdultOWindow.xaml"
            this.SocialNumberOfSkippedItemsTextBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.SocialNumberOfSkippedItemsTextBox_TextChanged);
            
            #line default
            #line hidden
            return;
            case 86:
            this.SocialNumberOfSkippedItemsImage = ((System.Windows.Controls.Image)(target));
            return;
            case 87:
            this.SocialNumberOfGuessedItemsTextBox = ((System.Windows.Controls.TextBox)(target));
            
            #line 733 "..\..\..\Views\AdministrationForm\EditAdultOWindow.xaml"
            this.SocialNumberOfGuessedItemsTextBox.PreviewTextInput += new System.Windows.Input.TextCompositionEventHandler(this.SocialNumberOfGuessedItemsTextBox_PreviewTextInput);
            
            #line default
            #line hidden
            
            #line 734 "..\..\..\Views\AdministrationForm\EditAdultOWindow.xaml"
            this.SocialNumberOfGuessedItemsTextBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.SocialNumberOfGuessedItemsTextBox_TextChanged);
            
            #line default
            #line hidden
            return;
            case 88:
            this.SocialNumberOfGuessedItemsImage = ((System.Windows.Controls.Image)(target));
            return;
            case 89:
            this.WorkMotorRawScoreTextBox = ((System.Windows.Controls.TextBox)(target));
            
            #line 746 "..\..\..\Views\AdministrationForm\EditAdultOWindow.xaml"
            this.WorkMotorRawScoreTextBox.PreviewTextInput += new System.Windows.Input.TextCompositionEventHandler(this.WorkMotorRawScoreTextBox_PreviewTextInput);
            
            #line default
            #line hidden
            
            #line 747 "..\..\..\Views\AdministrationForm\EditAdultOWindow.xaml"
            this.WorkMotorRawScoreTextBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.WorkMotorRawScoreTextBox_TextChanged);
            
            #line default
            #line hidden
            return;
            case 90:
            this.WorkMotorRawScoreImage = ((System.Windows.Controls.Image)(target));
            return;
            case 91:
            this.WorkMotorNumberOfSkippedItemsTextBox = ((System.Windows.Controls.TextBox)(target));
            
            #line 759 "..\..\..\Views\AdministrationForm\EditAdultOWindow.xaml"
            this.WorkMotorNumberOfSkippedItemsTextBox.PreviewTextInput += new System.Windows.Input.TextCompositionEventHandler(this.WorkMotorNumberOfSkippedItemsTextBox_PreviewTextInput);
            
            #line default
            #line hidden
            
            #line 760 "..\..\..\Views\AdministrationForm\EditAdultOWindow.xaml"
            this.WorkMotorNumberOfSkippedItemsTextBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.WorkMotorNumberOfSkippedItemsTextBox_TextChanged);
            
            #line default
            #line hidden
            return;
            case 92:
            this.WorkMotorNumberOfSkippedItemImage = ((System.Windows.Controls.Image)(target));
            return;
            case 93:
            this.WorkMotorNumberOfGuessedItemsTextBox = ((System.Windows.Controls.TextBox)(target));
            
            #line 772 "..\..\..\Views\AdministrationForm\EditAdultOWindow.xaml"
            this.WorkMotorNumberOfGuessedItemsTextBox.PreviewTextInput += new System.Windows.Input.TextCompositionEventHandler(this.WorkMotorNumberOfGuessedItemsTextBox_PreviewTextInput);
            
            #line default
            #line hidden
            
            #line 773 "..\..\..\Views\AdministrationForm\EditAdultOWindow.xaml"
            this.WorkMotorNumberOfGuessedItemsTextBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.WorkMotorNumberOfGuessedItemsTextBox_TextChanged);
            
            #line default
            #line hidden
            return;
            case 94:
            this.WorkMotorNumberOfGuessedItemImage = ((System.Windows.Controls.Image)(target));
            return;
            case 95:
            this.SignificancePanel = ((System.Windows.Controls.GroupBox)(target));
            return;
            case 96:
            this.ConfidenceInterval90 = ((System.Windows.Controls.RadioButton)(target));
            return;
            case 97:
            this.ConfidenceInterval95 = ((System.Windows.Controls.RadioButton)(target));
            return;
            case 98:
            this.ComparisonPanel = ((System.Windows.Controls.GroupBox)(target));
            return;
            case 99:
            this.ComparisonGroupGACMeanRadioButton = ((System.Windows.Controls.RadioButton)(target));
            
            #line 836 "..\..\..\Views\AdministrationForm\EditAdultOWindow.xaml"
            this.ComparisonGroupGACMeanRadioButton.Checked += new System.Windows.RoutedEventHandler(this.ComparisonGroupGACMeanRadioButton_Checked);
            
            #line default
            #line hidden
            return;
            case 100:
            this.ComparisonGroupDomainMeansRadioButton = ((System.Windows.Controls.RadioButton)(target));
            
            #line 841 "..\..\..\Views\AdministrationForm\EditAdultOWindow.xaml"
            this.ComparisonGroupDomainMeansRadioButton.Checked += new System.Windows.RoutedEventHandler(this.ComparisonGroupDomainMeansRadioButton_Checked);
            
            #line default
            #line hidden
            return;
            case 101:
            this.ReferralPanel = ((System.Windows.Controls.GroupBox)(target));
            return;
            case 102:
            this.ReasonForReferralTextBox = ((System.Windows.Controls.TextBox)(target));
            return;
            case 103:
            this.SummaryStatementPanel = ((System.Windows.Controls.GroupBox)(target));
            return;
            case 104:
            this.SummaryStmtNone = ((System.Windows.Controls.RadioButton)(target));
            
            #line 874 "..\..\..\Views\AdministrationForm\EditAdultOWindow.xaml"
            this.SummaryStmtNone.Click += new System.Windows.RoutedEventHandler(this.SummaryStmtNone_Click);
            
            #line default
            #line hidden
            return;
            case 105:
            this.SummaryStmtWPPSI4 = ((System.Windows.Controls.RadioButton)(target));
            
            #line 881 "..\..\..\Views\AdministrationForm\EditAdultOWindow.xaml"
            this.SummaryStmtWPPSI4.Click += new System.Windows.RoutedEventHandler(this.SummaryStmtWPPSI4_Click);
            
            #line default
            #line hidden
            return;
            case 106:
            this.SummaryStmtWISC5 = ((System.Windows.Controls.RadioButton)(target));
            
            #line 887 "..\..\..\Views\AdministrationForm\EditAdultOWindow.xaml"
            this.SummaryStmtWISC5.Click += new System.Windows.RoutedEventHandler(this.SummaryStmtWISC5_Click);
            
            #line default
            #line hidden
            return;
            case 107:
            this.SummaryStmtWAIS4 = ((System.Windows.Controls.RadioButton)(target));
            
            #line 893 "..\..\..\Views\AdministrationForm\EditAdultOWindow.xaml"
            this.SummaryStmtWAIS4.Click += new System.Windows.RoutedEventHandler(this.SummaryStmtWAIS4_Click);
            
            #line default
            #line hidden
            return;
            case 108:
            this.SummaryStatementOptions = ((System.Windows.Controls.Grid)(target));
            return;
            case 109:
            this.SummaryAssessmentDateValidationLabel = ((System.Windows.Controls.Label)(target));
            return;
            case 110:
            this.SummaryAssessmentDateMonth = ((System.Windows.Controls.ComboBox)(target));
            
            #line 914 "..\..\..\Views\AdministrationForm\EditAdultOWindow.xaml"
            this.SummaryAssessmentDateMonth.GotFocus += new System.Windows.RoutedEventHandler(this.SummaryAssessmentDateMonth_GotFocus);
            
            #line default
            #line hidden
            
            #line 915 "..\..\..\Views\AdministrationForm\EditAdultOWindow.xaml"
            this.SummaryAssessmentDateMonth.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.SummaryAssessmentDateMonth_SelectionChanged);
            
            #line default
            #line hidden
            return;
            case 111:
            this.SummaryAssessmentDateDays = ((System.Windows.Controls.ComboBox)(target));
            
            #line 924 "..\..\..\Views\AdministrationForm\EditAdultOWindow.xaml"
            this.SummaryAssessmentDateDays.GotFocus += new System.Windows.RoutedEventHandler(this.SummaryAssessmentDateDays_GotFocus);
            
            #line default
            #line hidden
            
            #line 925 "..\..\..\Views\AdministrationForm\EditAdultOWindow.xaml"
            this.SummaryAssessmentDateDays.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.SummaryAssessmentDateDays_SelectionChanged);
            
            #line default
            #line hidden
            return;
            case 112:
            this.SummaryAssessmentDateYear = ((System.Windows.Controls.ComboBox)(target));
            
            #line 934 "..\..\..\Views\AdministrationForm\EditAdultOWindow.xaml"
            this.SummaryAssessmentDateYear.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.SummaryAssessmentDateYear_SelectionChanged);
            
            #line default
            #line hidden
            return;
            case 113:
            this.FSIQValidationLabel = ((System.Windows.Controls.Label)(target));
            return;
            case 114:
            this.FSIQRange = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 115:
            this.FSIQText = ((System.Windows.Controls.TextBox)(target));
            
            #line 958 "..\..\..\Views\AdministrationForm\EditAdultOWindow.xaml"
            this.FSIQText.LostFocus += new System.Windows.RoutedEventHandler(this.FSIQText_LostFocus);
            
            #line default
            #line hidden
            
            #line 958 "..\..\..\Views\AdministrationForm\EditAdultOWindow.xaml"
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
