/*
 * Prints a cash-deposit payment slip as a 40-column text receipt. It takes the first v_Store row
 * and the first typed PTC bill header row, both of which must exist. It writes a dashed rule, the
 * store name and address, and a centred "Payment" title. Label and value lines follow for bill
 * number, date, time, creator and remarks, then the deposited amount. Trailing blank lines and the
 * partial-cut sequence finish the slip, and the writer is flushed and closed in finally.
 */
using System.Data;
using VeldeBex;
using Common.Types;
using NPOS.Types.Reporting.BackOffice.PTCBill;

namespace IXLEDEX.TextReports.Reports
{
    public class PTCBillDefault : TextReportRendererBase
    {
        public PTCBillDefault(string reportHeaderBasis)
        {
            this.ReportHeaderBasis = reportHeaderBasis;
        }
        protected override void WriteReport()
        {
            PTCBillDocumentData.v_Report_PTCBillRow billHeaderRow = null;
            try
            {
                // The store row is read before the cast to the typed data set. A data set with no
                // v_Store rows therefore fails here first.
                DataRow storeDataRow = this.ReportData.Tables["v_Store"].Rows[0];
                PTCBillDocumentData reportDataSet = (PTCBillDocumentData)(this.ReportData);
                billHeaderRow = (PTCBillDocumentData.v_Report_PTCBillRow)reportDataSet.Tables[reportDataSet.v_Report_PTCBill.TableName].Rows[0];

                // This slip opens with a dashed rule above the store name.
                this.WriteField(new string('-', 40), true);
                if (this.ReportHeaderBasis.ToUpper() == "P")
                {
                    if (storeDataRow["ParentName"] != null)
                        this.WriteWrappedField(storeDataRow["ParentName"].ToString(), true);
                }
                else
                {
                    if (storeDataRow["StoreName"] != null)
                        this.WriteWrappedField(storeDataRow["StoreName"].ToString(), true);
                }

                if (storeDataRow["Address"] != null)
                    this.WriteWrappedField(storeDataRow["Address"].ToString(), true);

                if (storeDataRow["City"] != null)
                    this.WriteTrimmedField(storeDataRow["City"].ToString() + " - ", 30, false);

                if (storeDataRow["Pin"] != null)
                    this.WriteTrimmedField(storeDataRow["Pin"].ToString(), 10, true);
                else
                    this.WriteField("", true);

                this.WriteField(new string('-', 40), true);
                this.WritePaddedField("Payment", 40, TextAlignments.Center, true);
                this.WriteField(new string('-', 40), true);

                // Each value is written into 25 columns after its label and ends its own line.
                this.WritePaddedField("Bill Number:", 13, TextAlignments.Left, false);
                this.WritePaddedField(billHeaderRow.BillNo, 25, TextAlignments.Left, true);
                this.WritePaddedField("Date:", 6, TextAlignments.Left, false);
                // The same BillDate supplies both the date line and the 12-hour "hh:mm:ss" time
                // line.
                this.WritePaddedField(billHeaderRow.BillDate.ToString("dd/MM/yyyy"), 25, TextAlignments.Left, true);
                this.WritePaddedField("Time:", 6, TextAlignments.Left, false);
                this.WritePaddedField(billHeaderRow.BillDate.ToString("hh:mm:ss"), 25, TextAlignments.Left, true);
                this.WritePaddedField("Created By:", 12, TextAlignments.Left, false);
                this.WritePaddedField(billHeaderRow.CreatedBy, 25, TextAlignments.Left, true);
                this.WritePaddedField("Remarks:", 8, TextAlignments.Left, false);
                this.WritePaddedField(billHeaderRow.Remarks, 25, TextAlignments.Left, true);

                this.WriteField(" ", true);

                // The 22-column label plus the 18-column right-aligned amount fill 40 columns. The
                // line is left open, and the next write ends it.
                this.WritePaddedField("Cash Deposit to bank", 22, TextAlignments.Left, false);
                this.WritePaddedField(billHeaderRow.Amount.ToString(), 18, TextAlignments.Right, false);

                this.WriteField(" ", true);
                this.WriteField(" ", true);
                this.WriteField(" ", true);
                this.WriteField(" ", true);
                this.WriteField(" ", true);

                this.WriteField("\x1bm", true); //Partial Cut 
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
            finally
            {
                // Flushing and closing in finally releases the writer even when a field is missing
                // or a cast fails.
                this.StreamWriter.Flush();
                this.StreamWriter.Close();
            }
        }
    }
}
