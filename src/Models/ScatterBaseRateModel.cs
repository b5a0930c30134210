/*
 * Holds nullable base-rate values for four scores, each in a 15 and a 5 variant. The class has no
 * behavior, and unset values stay null.
 */
namespace Dravitec.Models
{
    public class ScatterBaseRateModel
    {
        public double? GACBaseRate15 { get; set; }
        public double? GACBaseRate5 { get; set; }

        public double? CONBaseRate15 { get; set; }
        public double? CONBaseRate5 { get; set; }

        public double? SOBaseRate15 { get; set; }
        public double? SOBaseRate5 { get; set; }

        public double? PRBaseRate15 { get; set; }
        public double? PRBaseRate5 { get; set; }
    }
}
