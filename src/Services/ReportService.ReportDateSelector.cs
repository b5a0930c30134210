/*
 * Holds one static function that maps a report to a date.
 */
using System;
using Dravitec.Models;

namespace Dravitec.Services {
	public partial class ReportService {
		/// <summary>
		/// Shared by all instances; null until assigned, so invoking it earlier throws.
		/// </summary>
		private static Func<ReportModel, DateTime> reportDateSelector;
	}
}
