using System;
using Dravitec.Models;
using Dravitec.ViewModels;

namespace Dravitec.Services {
	public partial class ReportService {
		private static Func<ReportModel, DateTime> reportDateSelector;
	}
}
