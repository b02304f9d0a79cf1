/*
 * Prints a deposit or adjustment bill as a 40-column text receipt from the typed data set held in
 * ReportData. The first header row and the first v_Store row must exist. The customer, summary and
 * balance tables are optional, and each contributes its first row or stays null. Lines are written
 * in a fixed order: the store header, the bill line, cashier and customer details, the collection
 * and adjustment tender lines, then a credit note, debit note or cash change line, the footer,
 * blank lines and the partial-cut sequence. The writer is flushed and closed at the end.
 */
using System.Data;
using VeldeBex;
using NPOS.Types.Reporting.POS;

namespace IXLEDEX.TextReports.Reports
{
    public class DepositAdjustmentBillDefault : TextReportRendererBase
    {
        /// <summary>
        /// The constructor takes exactly one string because TextReportFactory builds renderers
        /// through Activator.CreateInstance with reportHeaderBasis as the only argument.
        /// </summary>
        public DepositAdjustmentBillDefault(string reportHeaderBasis)
        {
            this.ReportHeaderBasis = reportHeaderBasis;
        }
        protected override void WriteReport()
        {
            // Only the bill header row is required. The other three stay null when their tables
            // are empty, and later sections test for null before using them.
            DepositRefundBillDocumentData.v_Report_POSDepRefBillRow billHeaderRow = null;
            DepositRefundBillDocumentData.v_CustomerRow customerRow = null;
            DepositRefundBillDocumentData.SummaryRow summaryRow = null;
            DepositRefundBillDocumentData.BalanceRow balanceRow = null;
            try
            {
                DepositRefundBillDocumentData reportDataSet = (DepositRefundBillDocumentData)(this.ReportData);
                // Rows[0] throws IndexOutOfRangeException when the header table has no rows, so a
                // bill with no header row fails here before anything is written.
                billHeaderRow = (DepositRefundBillDocumentData.v_Report_POSDepRefBillRow)reportDataSet.Tables[reportDataSet.v_Report_POSDepRefBill.TableName].Rows[0];

                if (reportDataSet.v_Customer.Rows.Count > 0)
                    customerRow = (DepositRefundBillDocumentData.v_CustomerRow)reportDataSet.Tables[reportDataSet.v_Customer.TableName].Rows[0];

                if (reportDataSet.Summary.Rows.Count > 0)
                    summaryRow = (DepositRefundBillDocumentData.SummaryRow)reportDataSet.Tables[reportDataSet.Summary.TableName].Rows[0];

                if (reportDataSet.Balance.Rows.Count > 0)
                    balanceRow = (DepositRefundBillDocumentData.BalanceRow)reportDataSet.Tables[reportDataSet.Balance.TableName].Rows[0];

                // The store table is read untyped, by its literal name, and its first row is
                // required in the same way as the header row.
                DataRow storeDataRow = this.ReportData.Tables["v_Store"].Rows[0];
                // ToUpper lets "p" and "P" both select the parent name. Any other value, including
                // "S", prints the store's own name.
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

                // The false flag leaves the line open, so the Pin below is printed after "City - "
                // on the same line.
                if (storeDataRow["City"] != null)
                    this.WriteTrimmedField(storeDataRow["City"].ToString() + " - ", 30, false);

                // Both branches end the city line. When there is no Pin, an empty field is written
                // only to close the line.
                if (storeDataRow["Pin"] != null)
                    this.WriteTrimmedField(storeDataRow["Pin"].ToString(), 10, true);
                else
                    this.WriteField("", true);

                if (storeDataRow["OfficePhone1"] != null)
                {
                    this.WriteField("Phone: ", false);
                    this.WriteTrimmedField(storeDataRow["OfficePhone1"].ToString(), 20, true);
                }

                if (storeDataRow["Email1"] != null)
                {
                    this.WriteTrimmedField("Email1: ", 9, false);
                    this.WriteTrimmedField(storeDataRow["Email1"].ToString(), 20, true);
                }

                if (storeDataRow["Email2"] != null)
                {
                    this.WriteTrimmedField("Email2: ", 9, false);
                    this.WriteTrimmedField(storeDataRow["Email2"].ToString(), 20, true);
                }

                if (storeDataRow["WebSite"] != null)
                {
                    this.WriteTrimmedField("Website: ", 11, false);
                    this.WriteTrimmedField(storeDataRow["WebSite"].ToString(), 25, true);
                }

                if (storeDataRow["LSTNo"] != null)
                {
                    this.WriteTrimmedField("TIN No: ", 9, false);
                    this.WriteTrimmedField(storeDataRow["LSTNo"].ToString(), 28, true);
                }

                // A line of 40 spaces separates the store block from the centred title.
                this.WriteField(new string(' ', 40), true);

                this.WritePaddedField("Deposit / Adjustment Bill", 40, TextAlignments.Center, true);

                this.WriteField(new string('-', 40), true);

                // The bill line uses 6+1+12+1+8+1+11 = 40 columns. "hh:mm tt" gives 8 characters,
                // and "dd-MMM-yyyy" gives 11 characters for a two-digit day and three-letter
                // month.
                this.WritePaddedField("Bill #", 6, TextAlignments.Left, false);
                this.WriteField(" ", false);
                this.WritePaddedField(billHeaderRow.BillNo, 12, TextAlignments.Left, false);
                this.WriteField(" ", false);
                this.WritePaddedField(billHeaderRow.CreatedOn.ToString("hh:mm tt"), 8, TextAlignments.Left, false);
                this.WriteField(" ", false);
                this.WritePaddedField(billHeaderRow.CreatedOn.ToString("dd-MMM-yyyy"), 11, TextAlignments.Left, true);

                if (billHeaderRow["TerminalName"] != null)
                {
                    this.WriteField("Terminal: ", false);
                    this.WritePaddedField(billHeaderRow["TerminalName"].ToString(), 31, TextAlignments.Left, true);
                }

                if (billHeaderRow["CreatedBy"] != null)
                {
                    this.WriteField("Cashier: ", false);
                    this.WritePaddedField(billHeaderRow["CreatedBy"].ToString(), 32, TextAlignments.Left, true);
                }

                // Customer lines appear only when the v_Customer table had a row.
                if (customerRow!=null )
                {
                    if (customerRow["CustomerName"] != null)
                    {
                        this.WriteField("Customer Name: ", false);
                        this.WritePaddedField(customerRow["CustomerName"].ToString(), 26, TextAlignments.Left, true);
                    }

                    if (customerRow["Mobile"] != null)
                    {
                        this.WriteField("Customer Mobile: ", false);
                        this.WritePaddedField(customerRow["Mobile"].ToString(), 24, TextAlignments.Left, true);
                    }

                    if (customerRow["Address1"] != null)
                    {
                        this.WriteField("Address1: ", false);
                        this.WritePaddedField(customerRow["Address1"].ToString(), 32, TextAlignments.Left, true);
                    }

                    if (customerRow["Address2"] != null)
                    {
                        this.WriteField("Address2: ", false);
                        this.WritePaddedField(customerRow["Address2"].ToString(), 32, TextAlignments.Left, true);
                    }

                    if (customerRow["Address3"] != null)
                    {
                        this.WriteField("Address3: ", false);
                        this.WritePaddedField(customerRow["Address3"].ToString(), 32, TextAlignments.Left, true);
                    }
                }

                this.WriteField(new string('-', 40), true);


                // "Total Collection: " is 18 characters, so the right-aligned total in 22 columns
                // ends at column 40.
                this.WriteField("Total Collection: ", false);
                if (summaryRow != null && !summaryRow.IsCollectionTotalNull())
                    this.WritePaddedField(summaryRow.CollectionTotal.ToString(), 22, TextAlignments.Right, true);

                foreach (DepositRefundBillDocumentData.CollectionRow row in reportDataSet.Tables[reportDataSet.Collection.TableName].Rows)
                {
                    this.WriteField("  ", false);
                    this.WriteField(row.MOPName, false);
                    this.WriteField("  ", false);
                    // The amount width is 40 minus the tender name minus the four spaces around
                    // it. For example, "Cash" (4) gives 40-4-4 = 32, and 2+4+2+32 fills the 40
                    // columns.
                    this.WritePaddedField(row.BaseTender.ToString(), 40 - row.MOPName.Length - 4, TextAlignments.Right, true);
                }

                this.WriteField(new string('-', 40), true);

                // Adjustment detail is listed only when the Adjustment table has rows. Otherwise
                // the label alone is printed and ends its line.
                if (reportDataSet.Tables[reportDataSet.Adjustment.TableName].Rows.Count > 0)
                {
                    this.WriteField("Adjustment: ", false);
                    if (summaryRow != null && !summaryRow.IsAdjustmentTotalNull())
                        this.WritePaddedField(summaryRow.AdjustmentTotal.ToString(), 28, TextAlignments.Right, true);

                    foreach (DepositRefundBillDocumentData.AdjustmentRow row in reportDataSet.Tables[reportDataSet.Adjustment.TableName].Rows)
                    {
                        this.WriteField("  ", false);
                        this.WriteField(row.MOPName, false);
                        this.WriteField("  ", false);
                        this.WritePaddedField(row.BaseTender.ToString(), 40 - row.MOPName.Length - 4, TextAlignments.Right, true);
                    }
                }
                else
                    this.WriteField("Adjustment: ", true);

                this.WriteField(new string('-', 40), true);

                // A credit note number takes precedence over a debit note number, and a plain
                // "Cash Change" line is the fallback. Nothing but an empty line is printed when
                // the summary row or its change total is missing.
                if (summaryRow != null && !summaryRow.IsChangeRefundTotalNull())
                {
                    if (balanceRow != null && !balanceRow.IsCNNoNull())
                    {
                        this.WriteWrappedField("Credit Note Issued[" + balanceRow.CNNo + "]", false);
                        // The amount width shrinks as the note number grows. For example, a
                        // 6-character CNNo gives 20-6-1 = 13 columns.
                        this.WritePaddedField(summaryRow.ChangeRefundTotal.ToString(), 20-balanceRow.CNNo.Length - 1, TextAlignments.Right, true);
                    }
                    else if (balanceRow != null && !balanceRow.IsDNNoNull())
                    {
                        this.WriteWrappedField("Debit Note Issued[" + balanceRow.DNNo + "]", false);
                        this.WritePaddedField(summaryRow.ChangeRefundTotal.ToString(), 20-balanceRow.DNNo.Length - 1, TextAlignments.Right, true);
                    }
                    else
                    {
                        this.WriteWrappedField("Cash Change", false);
                        // "Cash Change" is 11 characters, and with 29 columns for the amount the
                        // line fills 40.
                        this.WritePaddedField(summaryRow.ChangeRefundTotal.ToString(), 29, TextAlignments.Right, true);
                    }
                }
                else
                    this.WriteWrappedField("", true);


                this.WriteField(new string('-', 40), true);

                this.WriteField("Valid Until 7 days from the date of issue.", true);
                this.WriteWrappedField("Thank You Visit Again.", true);

                // These blank lines advance the printout before the escape sequence that is marked
                // as a partial cut.
                this.WriteField(" ", true);
                this.WriteField(" ", true);
                this.WriteField(" ", true);
                this.WriteField(" ", true);
                this.WriteField(" ", true);
                this.WriteField(" ", true);
                this.WriteField(" ", true);
                this.WriteField(" ", true);

                this.WriteField("\x1bm", true); //Partial Cut 

                // Flush pushes buffered text out before the writer is closed. This happens only at
                // the end of the try block, so an exception raised earlier skips both calls.
                this.StreamWriter.Flush();
                this.StreamWriter.Close();
            }
            catch (System.Exception ex)
            {
                // The exception is passed on to the caller.
                throw ex;
            }
        }
    }
}
