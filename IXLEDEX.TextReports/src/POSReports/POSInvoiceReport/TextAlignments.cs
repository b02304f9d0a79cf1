/*
 * Enumerates the three ways text can be aligned in a report.
 */
using Common.Types;
using NPOS.Types;

namespace IXLEDEX.TextReports.POSReports.POSInvoiceReport
{
  public enum TextAlignments
  {
    Left, Right, Center
  }
}
