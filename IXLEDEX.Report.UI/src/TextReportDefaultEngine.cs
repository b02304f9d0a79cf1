/*
 * Declares two internal enum members, V1 and V2.
 */
using VeldeBex.Reporting;
using NPOS.Types;
using NPOS.Types.Inventory;
using NPOS.Types.Reporting;

namespace IXLEDEX.Report.UI
{
	internal enum TextReportDefaultEngine
	{
	    V1,
        V2
	}
}
