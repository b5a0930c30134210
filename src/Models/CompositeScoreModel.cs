/*
 * Holds one composite score's standard score, percentile rank and two confidence intervals, all
 * kept as text.
 */
using System.Windows;

namespace Dravitec.Models
{
    public class CompositeScoreModel
    {
        public string StandardScore { get; set; }
        public string PercentileRank { get; set; }
        public string ConfidenceInterval90 { get; set; }
        public string ConfidenceInterval95 { get; set; }
    }
}
