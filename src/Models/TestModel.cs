/*
 * Describes a test's identity, text, behavior flags, item category labels and age range as plain
 * data. The class has no access modifier, so it is internal to its assembly.
 */
using System;

namespace Dravitec.Models
{
    class TestModel
    {
        public string TestID { get; set; }
        public string TestType { get; set; }
        public string TestName { get; set; }
        public string TestShortName { get; set; }
        public string TestDescription { get; set; }
        public DateTime DateCreated { get; set; }
        public string Language { get; set; }
        public string Instructions { get; set; }
        /// <summary>
        /// These flags are non-nullable bools, so an unset flag reads false rather than unknown.
        /// </summary>
        public bool UsesBasalCeilingRuleMet { get; set; }
        public bool StopQuestionsIfCeilingRuleMet { get; set; }
        public bool AllowSingleQuestionDisplay { get; set; }
        public bool HasInterventionTips { get; set; }
        public bool IsActive { get; set; }
        public string TestPhaseStatus { get; set; }
        public string TestPhaseID { get; set; }
        public string TestItemCategory1Label { get; set; }
        public string TestItemCategory2Label { get; set; }
        public string TestItemCategory3Label { get; set; }
        /// <summary>
        /// Each age bound is split into separate year and month ints that default to 0. Nothing
        /// here checks that the minimum is at or below the maximum, or limits the month values to
        /// any range.
        /// </summary>
        public int MinimumAgeYear { get; set; }
        public int MinimumAgeMonth { get; set; }
        public int MaximumAgeYear { get; set; }
        public int MaximumAgeMonth { get; set; }
    }
}
