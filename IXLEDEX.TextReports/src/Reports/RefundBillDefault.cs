/*
 * Writes a refund bill as 40-column text from a DepositRefundBillDocumentData set. It prints a
 * store header chosen by the header basis; bill number, time and date; terminal, cashier and
 * customer lines; the refund total with one line per collection row; and a closing line naming a
 * credit note, a debit note or a cash refund. The first rows of v_Report_POSDepRefBill and v_Store
 * must exist. When v_Customer, Summary or Balance is empty, the lines that use it are skipped or
 * replaced. WriteReport runs inside GenerateReport after the base class opens the writer, and it
 * closes that writer itself.
 */
using System;
using System.Linq;
using System.IO;
using System.Data;
using NPOS.Types.Reporting.POS;

namespace IXLEDEX.TextReports.Reports
{
    public class RefundBillDefault : TextReportRendererBase
    {
        /// <summary>
        /// Stores the basis for WriteReport, where P in either case puts the parent name in the
        /// header and any other value puts the store name.
        /// </summary>
        public RefundBillDefault(string reportHeaderBasis)
        {
            this.ReportHeaderBasis = reportHeaderBasis;
        }

        /// <summary>
        /// LoadData must have been given a DepositRefundBillDocumentData, because the cast below
        /// fails for any other DataSet.
        /// </summary>
        protected override void WriteReport()
        {
            // These optional rows stay null when their table is empty, and the sections that use
            // them test for that.
            DepositRefundBillDocumentData.v_Report_POSDepRefBillRow  orderRefundRow=null;
            DepositRefundBillDocumentData.v_CustomerRow orderCustomerRow=null;
            DepositRefundBillDocumentData.SummaryRow refundSummaryRow=null;
            DepositRefundBillDocumentData.BalanceRow balanceSummaryRow = null;
            DataRow storeRow;

            try
            {
                DepositRefundBillDocumentData ds = ((DepositRefundBillDocumentData)this.ReportData);

                // Rows[0] throws IndexOutOfRangeException on an empty table; only this row and the
                // v_Store row are required.
                orderRefundRow = (DepositRefundBillDocumentData.v_Report_POSDepRefBillRow)ds.Tables["v_Report_POSDepRefBill"].Rows[0];
                if (ds.v_Customer.Rows.Count > 0)
                    orderCustomerRow = (DepositRefundBillDocumentData.v_CustomerRow)ds.Tables["v_Customer"].Rows[0];
                if (ds.Summary.Rows.Count > 0)
                    refundSummaryRow = (DepositRefundBillDocumentData.SummaryRow)ds.Tables["Summary"].Rows[0];
                if (ds.Balance.Rows.Count > 0)
                    balanceSummaryRow = (DepositRefundBillDocumentData.BalanceRow)ds.Tables["Balance"].Rows[0];

                storeRow = ReportData.Tables["v_Store"].Rows[0];


                if (this.ReportHeaderBasis.ToUpper() == "P")
                {
                    if (storeRow["ParentName"] != null) WriteWrappedField(storeRow["ParentName"].ToString(), true);
                }
                else
                {
                    if (storeRow["StoreName"] != null) WriteWrappedField(storeRow["StoreName"].ToString(), true);
                }
                if (storeRow["Address"] != null) WriteWrappedField(storeRow["Address"].ToString(), true);
                // City and pin share one line: the city plus " - " is trimmed to 30 columns, then
                // the pin is trimmed to 10 and ends the line.
                if (storeRow["City"] != null) this.WriteTrimmedField(storeRow["City"].ToString() + " - ", 30, false);
                // If the pin is skipped, the empty WriteField still ends the city line.
                if (storeRow["Pin"] != null) this.WriteTrimmedField(storeRow["Pin"].ToString(), 10, true); else WriteField("", true);
                if (storeRow["OfficePhone1"] != null)
                {
                    this.WriteField("Phone: ", false);
                    WriteTrimmedField(storeRow["OfficePhone1"].ToString(), 20, true);
                }
                if (storeRow["Email1"] != null)
                {
                    // Each label fits within its limit (8 of 9 characters here), so only the
                    // values are cut, the e-mail to 20 columns.
                    this.WriteTrimmedField("Email1: ", 9, false);
                    WriteTrimmedField(storeRow["Email1"].ToString(), 20, true);
                }
                if (storeRow["Email2"] != null)
                {
                    this.WriteTrimmedField("Email2: ", 9, false);
                    WriteTrimmedField(storeRow["Email2"].ToString(), 20, true);
                }
                if (storeRow["WebSite"] != null)
                {
                    this.WriteTrimmedField("Website: ", 11, false);
                    WriteTrimmedField(storeRow["WebSite"].ToString(), 25, true);
                }
                if (storeRow["LSTNo"] != null)
                {
                    this.WriteTrimmedField("TIN No: ", 9, false);
                    WriteTrimmedField(storeRow["LSTNo"].ToString(), 28, true);
                }
                WriteField("".PadRight(40, ' '), true);
                WritePaddedField("Refund Bill", 40, TextAlignments.Center, true);
                WriteField("".PadRight(40, '-'), true);
            
                // The bill line adds up to exactly 40 columns: 6 + 1 + 12 + 1 + 8 + 1 + 11, with
                // the bill number, time and date each padded or cut to their widths.
                WritePaddedField("Bill #", 6, TextAlignments.Left, false);
                WriteField(" ", false);
                WritePaddedField(orderRefundRow.BillNo, 12, TextAlignments.Left, false);
                WriteField(" ", false);
                WritePaddedField(orderRefundRow.CreatedOn.ToString("hh:mm tt"), 8, TextAlignments.Left, false);
                WriteField(" ", false);
                WritePaddedField(orderRefundRow.CreatedOn.ToString("dd-MMM-yyyy"), 11, TextAlignments.Left, true);
              
                // Each label is followed by the value, left-aligned and cut to a fixed width, then
                // a line break.
                if (orderRefundRow["TerminalName"] != null)
                {
                    this.WriteField("Terminal: ", false);
                    WritePaddedField(orderRefundRow["TerminalName"].ToString(), 31, TextAlignments.Left, true);
                }

                if (orderRefundRow["CreatedBy"] != null)
                {
                    this.WriteField("Cashier: ", false);
                    WritePaddedField(orderRefundRow["CreatedBy"].ToString(), 32, TextAlignments.Left, true);
                }
                if (orderCustomerRow != null)
                {
                    if (orderCustomerRow["CustomerName"] != null)
                    {
                        this.WriteField("Customer Name: ", false);
                        WritePaddedField(orderCustomerRow["CustomerName"].ToString(), 26, TextAlignments.Left, true);
                    }
                    if (orderCustomerRow["Mobile"] != null)
                    {
                        this.WriteField("Customer Mobile: ", false);
                        WritePaddedField(orderCustomerRow["Mobile"].ToString(), 24, TextAlignments.Left, true);
                    }
                    if (orderCustomerRow["Address1"] != null)
                    {
                        this.WriteField("Address1: ", false);
                        WritePaddedField(orderCustomerRow["Address1"].ToString(), 32, TextAlignments.Left, true);
                    }
                    if (orderCustomerRow["Address2"] != null)
                    {
                        this.WriteField("Address2: ", false);
                        WritePaddedField(orderCustomerRow["Address2"].ToString(), 32, TextAlignments.Left, true);
                    }
                    if (orderCustomerRow["Address3"] != null)
                    {
                        this.WriteField("Address3: ", false);
                        WritePaddedField(orderCustomerRow["Address3"].ToString(), 32, TextAlignments.Left, true);
                    }
                }
                WriteField("".PadRight(40, '-'), true);

                // Label and total share one line: 14 characters plus the 26-column right-aligned
                // amount make 40.
                WriteField("Total Refund: ",false);
                // refundSummaryRow is null when Summary has no rows, so no total is written then.
                if (refundSummaryRow != null && !refundSummaryRow.IsCollectionTotalNull())
                    WritePaddedField(refundSummaryRow.CollectionTotal.ToString(), 26, TextAlignments.Right, true);
                foreach (DepositRefundBillDocumentData.CollectionRow collectionRow in ds.Tables["Collection"].Rows)
                {
                    WriteField("  ", false);
                    WriteField(collectionRow.MOPName, false);
                    WriteField("  ", false);
                    // A MOPName of Cash leaves 40 - 4 - 4 = 32 columns for the amount, so the line
                    // is exactly 40 wide. A MOPName over 36 characters makes the width negative,
                    // and PadLeft then throws.
                    WritePaddedField(collectionRow.BaseTender.ToString(), (40 - collectionRow.MOPName.Length - 4), TextAlignments.Right, true);
                }
                WriteField("".PadRight(40, '-'), true);

                // The refund line needs a Summary row with ChangeRefundTotal set. Otherwise the
                // else branch calls WriteWrappedField with an empty text, which writes a line
                // holding one space.
                if (refundSummaryRow != null && !refundSummaryRow.IsChangeRefundTotalNull())
                {
                    // balanceSummaryRow is null when Balance has no rows, so the refund then
                    // prints as cash.
                    if (balanceSummaryRow != null && !balanceSummaryRow.IsCNNoNull())
                    {
                        // The wrapper writes each word with a space after it, so this text takes
                        // 21 + CNNo length columns, and the amount width of 19 - CNNo length
                        // brings the line to 40. A 6-character CNNo gives 27 + 13.
                        WriteWrappedField("Credit Note Issued[" + balanceSummaryRow.CNNo + "]", false);
                        WritePaddedField(refundSummaryRow.ChangeRefundTotal.ToString(), (20 - balanceSummaryRow.CNNo.Length - 1), TextAlignments.Right, true);
                    }
                    else if (balanceSummaryRow != null && !balanceSummaryRow.IsDNNoNull())
                    {
                        WriteWrappedField("Debit Note Issued[" + balanceSummaryRow.DNNo + "]", false);
                        WritePaddedField(refundSummaryRow.ChangeRefundTotal.ToString(), (20 - balanceSummaryRow.DNNo.Length - 1), TextAlignments.Right, true);
                    }
                    else
                    {
                        // Cash Refund is written as "Cash " and "Refund ", 12 columns, and the
                        // 28-column amount completes the 40.
                        WriteWrappedField("Cash Refund", false);
                        WritePaddedField(refundSummaryRow.ChangeRefundTotal.ToString(), 28, TextAlignments.Right, true);
                    }
                }
                else
                    WriteWrappedField("", true);
                
                WriteField("".PadRight(40, '-'), true);

                WriteField("Valid Until 7 days from the date of issue.", true);
                WriteWrappedField("Thank You Visit Again", true);
                // Eight lines holding one space each follow the thank-you line, and then the
                // escape sequence is written as the last line.
                WriteField(" ", true);
                WriteField(" ", true);
                WriteField(" ", true);
                WriteField(" ", true);
                WriteField(" ", true);
                WriteField(" ", true);
                WriteField(" ", true);
                WriteField(" ", true);
                WriteField("\x1Bm", true);

            }
            catch (Exception excp)
            {
                throw excp;
            }
            finally
            {
                // Runs on success and on failure, so the writer is flushed and closed and the file
                // keeps whatever was written before an exception; another report needs a new
                // GenerateReport call.
                StreamWriter.Flush();
                StreamWriter.Close();
            }
        }

    }

}
