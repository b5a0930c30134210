/*
 * Holds three nullable critical values, one for each pairing of CO, SO and PR; each is null until
 * set.
 */
using System.Windows;

namespace Dravitec.Models
{
    public class DomainComparisonCriticalValue
    {
        public double? CO_SOCriticalValue { get; set; }
        public double? CO_PRCriticalValue { get; set; }
        public double? SO_PRCriticalValue { get; set; }
    }
}
