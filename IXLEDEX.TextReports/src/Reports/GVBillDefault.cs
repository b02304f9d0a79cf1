/*
 * Prints a gift voucher bill as a 40-column text receipt. It reads the required header row and the
 * optional first sales-person row from the typed data set, then writes the store header, the title
 * and bill number and date. One numbered line is written per voucher detail row, followed by gross
 * and net amounts. Blank lines and the partial-cut sequence close the receipt. A finally block
 * flushes and closes the writer whether or not writing succeeded.
 */
using System.Data;
using VeldeBex;
using NPOS.Types.Reporting.BackOffice.GiftVoucher;

namespace IXLEDEX.TextReports.Reports
{
    public class GVBillDefault : TextReportRendererBase
    {
        public GVBillDefault(string reportHeaderBasis)
        {
            this.ReportHeaderBasis = reportHeaderBasis;
        }
        protected override void WriteReport()
        {
            GVBillDocumentData.v_Report_POSGVBillRow billHeaderRow = null;
            GVBillDocumentData.v_SalesPersonRow salesPersonrow = null;

             // Running serial number printed beside each voucher. It is incremented before a row
             // is written, so the first voucher is numbered 1.
             int serialno = 0;
             try
             {
                 GVBillDocumentData reportDataSet = (GVBillDocumentData)(this.ReportData);
                 billHeaderRow = (GVBillDocumentData.v_Report_POSGVBillRow)reportDataSet.Tables[reportDataSet.v_Report_POSGVBill.TableName].Rows[0];

                 if (reportDataSet.v_SalesPerson.Rows.Count > 0)
                     salesPersonrow = (GVBillDocumentData.v_SalesPersonRow)reportDataSet.Tables[reportDataSet.v_SalesPerson.TableName].Rows[0];


                 DataRow storeDataRow = this.ReportData.Tables["v_Store"].Rows[0];
                 // An upper-cased "P" selects the parent name. Anything else selects the store
                 // name.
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

                 // "City - " stays open so the Pin, or an empty field when there is none, closes
                 // the same line.
                 if (storeDataRow["City"] != null)
                     this.WriteTrimmedField(storeDataRow["City"].ToString() + " - ", 30, false);

                 if (storeDataRow["Pin"] != null)
                     this.WriteTrimmedField(storeDataRow["Pin"].ToString(), 10, true);
                 else
                     this.WriteField("", true);

                 if (storeDataRow["OfficePhone1"] != null)
                 {
                     this.WriteField("Phone: ", false);
                     this.WriteTrimmedField(storeDataRow["OfficePhone1"].ToString(), 20, true);
                 }

                 this.WriteField(new string('-', 40), true);
                 this.WritePaddedField("GV Bill", 40, TextAlignments.Center, true);
                 this.WriteField(new string('-', 40), true);

                 // The bill number ends its own line, and the date goes on the next line under a
                 // 10-column label.
                 this.WritePaddedField("Bill No.:", 10, TextAlignments.Left, false);
                 this.WriteField(" ", false);
                 this.WritePaddedField(billHeaderRow.BillNo, 12, TextAlignments.Left, true);
                 this.WritePaddedField("Bill Date:", 10, TextAlignments.Left, false);
                 this.WritePaddedField(billHeaderRow.CreatedOn.ToString("dd-MMM-yyyy"), 11, TextAlignments.Left, true);

                 // The sales person line is skipped when the v_SalesPerson table is empty.
                 if (salesPersonrow!= null )
                 {
                     this.WritePaddedField("Sales Person:", 13, TextAlignments.Left, false);
                     this.WritePaddedField(salesPersonrow.SalesPersonName , 25, TextAlignments.Left, true);
                 }

                 // This fixed heading is spaced to sit over the 3, 17 and 18 column fields written
                 // for each voucher row.
                 this.WriteField("----------------------------------------", true);
                 this.WriteField("SerialNo         GVNO              Value", true);
                 this.WriteField("----------------------------------------", true);

                 foreach (GVBillDocumentData.v_Report_POSGVBillDetailRow row in reportDataSet.Tables[reportDataSet.v_Report_POSGVBillDetail.TableName].Rows)
                 {
                     serialno++;

                     // Widths 3+1+17+1+18 make 40 columns and each detail row ends its own
                     // printed line.
                     this.WritePaddedField(serialno.ToString(), 3, TextAlignments.Left, false);
                     this.WriteField(" ", false);
                     this.WritePaddedField(row.GVNo, 17, TextAlignments.Right, false);
                     this.WriteField(" ", false);
                     this.WritePaddedField(row.Value.ToString(), 18, TextAlignments.Right, false);
                     this.WriteField("", true);
                 }

                 this.WriteField("----------------------------------------", true);

                 // The 22-column right-aligned label plus the 18-column amount make 40, so both
                 // totals end at the right edge.
                 this.WritePaddedField("Gross:", 22, TextAlignments.Right, false);
                 this.WritePaddedField(billHeaderRow.GrossAmt.ToString(), 18, TextAlignments.Right, true);

                 this.WritePaddedField("Net:", 22, TextAlignments.Right, false);
                 // The net amount is written without ending its line. The first blank-line write
                 // below ends it.
                 this.WritePaddedField(billHeaderRow.NetAmt.ToString(), 18, TextAlignments.Right, false);

           
                this.WriteField(" ", true);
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
                 // The writer is flushed and closed in finally, so it is released even when a row
                 // or cast throws.
                 StreamWriter.Flush();
                 StreamWriter.Close();
             }
        }
    }
}
