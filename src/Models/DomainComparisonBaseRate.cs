/*
 * Holds twelve nullable base-rate values for six pairwise comparisons. Each comparison has a 15
 * and a 5 variant, and the class has no behavior, so any value not assigned stays null.
 */
namespace Dravitec.Models
{
    public class DomainComparisonBaseRate
    {
        //DiscrepancyTable
        public double? CONgtSOBaseRate15 { get; set; }
        public double? CONgtSOBaseRate5 { get; set; }

        public double? CONltSOBaseRate15 { get; set; }
        public double? CONltSOBaseRate5 { get; set; }

        public double? CONgtPRBaseRate15 { get; set; }
        public double? CONgtPRBaseRate5 { get; set; }

        public double? CONltPRBaseRate15 { get; set; }
        public double? CONltPRBaseRate5 { get; set; }

        public double? SOgtPRBaseRate15 { get; set; }
        public double? SOgtPRBaseRate5 { get; set; }

        public double? SOltPRBaseRate15 { get; set; }
        public double? SOltPRBaseRate5 { get; set; }
    }
}
