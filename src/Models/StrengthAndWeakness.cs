/*
 * Holds one critical value and two base rates, all kept as strings.
 */
using System.Windows;

namespace Dravitec.Models
{
    public class StrengthAndWeakness
    {
        public string CriticalValue { get; set; }
        public string BaseRate5 { get; set; }
        public string BaseRate15 { get; set; }
    }
}
