using NPOS.SystemManagement;
using NPOS.SystemManagement.Infrastructure.Services;
using VeldeBex.Reporting;
using NPOS.Types;
using NPOS.Types.AppConfiguration;
using NPOS.Types.Inventory;
using NPOS.Types.Reporting;
using NPOS.Types.Reporting.Breakup;

namespace IXLEDEX.Report.UI
{
	/// <summary>
	/// Names the text report engine versions.
	/// </summary>
	internal enum TextReportDefaultEngine
	{
	    V1,
        V2
	}
}
