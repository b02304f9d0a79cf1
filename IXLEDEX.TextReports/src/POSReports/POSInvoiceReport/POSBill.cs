/*
 * Builds a 40-column text retail invoice for a point-of-sale bill and writes it through the writer
 * methods inherited from POSTextBillRendererBase. WriteReport reads its data from three tables in
 * ReportData: one bill header row, the item rows and the tender rows. It also reads the first row
 * of CommonReportSettings. The sections print in a fixed order: company header, memo details, item
 * lines with any discounts, totals, tenders and change, a summary block, the tax number and the
 * terms. Every padded row is sized so its widths add to 40, and WriteField's final argument is
 * true on the last field of each printed row.
 */
using System;
using VeldeBex;

namespace IXLEDEX.TextReports.POSReports.POSInvoiceReport
{
    public class POSBill : POSTextBillRendererBase
    {
        /// <summary>
        /// The header basis is kept for WriteReport, where it picks which company name heads the
        /// bill.
        /// </summary>
        public POSBill(string reportHeaderBasis)
        {
            ReportHeaderBasis = reportHeaderBasis;
        }

        /// <summary>
        /// Both the bill table and the settings table must hold at least one row, because only
        /// Rows[0] of each is read.
        /// </summary>
        protected override void WriteReport()
        {
            int itemNumber = 0;

            try
            {
                NPOS.Types.Report.POS.POSDefaultInvoiceData.v_POSBillPrintRow CurrentRow;
                NPOS.Types.Reporting.CommonReportData.GlobalSettingsRow GlobalRow;

                CurrentRow = (NPOS.Types.Report.POS.POSDefaultInvoiceData.v_POSBillPrintRow)ReportData.Tables[ReportData.v_POSBillPrint.TableName].Rows[0];
                GlobalRow = (NPOS.Types.Reporting.CommonReportData.GlobalSettingsRow)CommonReportSettings.Rows[0];
                // The comparison ignores case, so "p" and "P" both print the parent company name;
                // any other value prints CompanyName.
                if (ReportHeaderBasis.ToUpper() == "P")
                {
                    WriteWrappedField(GlobalRow.CompanyParentName, true);
                }
                else
                {
                    WriteWrappedField(GlobalRow.CompanyName, true);
                }
                WriteWrappedField(GlobalRow.CompanyAddress, true);
                // City and PIN share one line: the city with its " - " suffix is trimmed to 30
                // characters and the PIN to 10.
                WriteTrimmedField(GlobalRow.CompanyCity + " - ", 30, false);
                WriteTrimmedField(GlobalRow.CompanyPIN, 10, true);

                WriteField("Phone: ", false);
                WriteTrimmedField(GlobalRow.CompanyOfficePhone1, 20, true);
                WritePaddedField("Retail Invoice", 40, TextAlignments.Center, true);
                WriteField(new string('-', 40), true);
                // Memo line widths add up to 6+1+12+1+8+1+11 = 40, matching the dash rules.
                WritePaddedField("Memo #", 6, TextAlignments.Left, false);
                WriteField(" ", false);
                WritePaddedField(CurrentRow.BillNo, 12, TextAlignments.Left, false);
                WriteField(" ", false);
                WritePaddedField(CurrentRow.CreatedOn.ToString("hh:mm tt"), 8, TextAlignments.Left, false);
                WriteField(" ", false);
                WritePaddedField(CurrentRow.CreatedOn.ToString("dd-MMM-yyyy"), 11, TextAlignments.Left, true);
                // The 14-character label plus the 26-character padded name fills the 40 columns.
                WriteField("Cashier name: ", false);
                WritePaddedField(CurrentRow.CreatedBy, 26, TextAlignments.Left, true);
                WriteField(new string('-', 40), true);
                // Column headings are 3+1+12+1+4+1+9+1+8 = 40 wide.
                WritePaddedField("Sr", 3, TextAlignments.Left, false);
                WriteField(" ", false);
                WritePaddedField("Product", 12, TextAlignments.Left, false);
                WriteField(" ", false);
                WritePaddedField("Qty", 4, TextAlignments.Right, false);
                WriteField(" ", false);
                WritePaddedField("Rate", 9, TextAlignments.Right, false);
                WriteField(" ", false);
                WritePaddedField("Amount", 8, TextAlignments.Right, true);
                WriteField(new string('-', 40), true);
                itemNumber = 0;
                // Each item prints on two lines. The first holds the serial number and the barcode
                // with the name; the second holds VAT, quantity, rate and net amount. Up to three
                // bracketed discount lines follow when their amounts are non-zero.
                foreach (NPOS.Types.Report.POS.POSDefaultInvoiceData.v_POSBillItemPrintRow currentItemRow in ReportData.Tables[ReportData.v_POSBillItemPrint.TableName].Rows)
                {
                    // The serial number counts from 1 in row order, because itemNumber is reset to
                    // 0 just above.
                    itemNumber++;
                    WritePaddedField(itemNumber.ToString(), 3, TextAlignments.Left, false);
                    WriteField(" ", false);
                    WritePaddedField(currentItemRow.Barcode + " " + currentItemRow.ItemName, 36, TextAlignments.Left, true);
                    WritePaddedField("VAT: ", 5, TextAlignments.Right, false);
                    WritePaddedField(currentItemRow.TaxAmt.ToString(), 7, TextAlignments.Right, false);
                    WriteField(" ", false);
                    // The "#.000" format always shows three decimals: 2.5 prints as "2.500", and 0
                    // prints as ".000" because '#' drops a leading zero.
                    WritePaddedField(currentItemRow.Qty.ToString("#.000"), 8, TextAlignments.Right, false);
                    WriteField(" ", false);

                    WritePaddedField(currentItemRow.RSP.ToString(), 9, TextAlignments.Right, false);
                    WriteField(" ", false);
                    WritePaddedField(currentItemRow.NetAmt.ToString(), 8, TextAlignments.Right, true);
                    // The promotion line appears only when IPA is non-zero. The percentage is
                    // written unpadded, so the amount column shifts with its length.
                    if (currentItemRow.IPA != 0)
                    {
                        WriteField("      [Promotion     @", false);
                        WriteField(currentItemRow.IPP + "%", false);
                        WriteField(" ", false);
                        WritePaddedField(currentItemRow.IPA.ToString() + "]", 9, TextAlignments.Right, true);
                    }
                    if (currentItemRow.MDiscountAmt != 0)
                    {
                        WriteField("      [Bill Discount @", false);
                        WriteField(currentItemRow.MDiscountFactor + "%", false);
                        WriteField(" ", false);
                        WritePaddedField(currentItemRow.MDiscountAmt.ToString() + "]", 9, TextAlignments.Right, true);
                    }
                    if (currentItemRow.IDiscountAmt != 0)
                    {
                        WriteField("      [Item Discount @", false);
                        WriteField(currentItemRow.IDiscountFactor + "%", false);
                        WriteField(" ", false);
                        WritePaddedField(currentItemRow.IDiscountAmt.ToString() + "]", 9, TextAlignments.Right, true);
                    }
                }

                WriteField(new string('-', 40), true);

                // Sums Qty across all item rows for the total line, whose widths are 14+7+1+18 =
                // 40.
                decimal totalQty = (decimal)ReportData.Tables[ReportData.v_POSBillItemPrint.TableName].Compute("Sum(Qty)", "");
                WriteField("Total:        ", false);
                WritePaddedField(totalQty.ToString("#.000"), 7, TextAlignments.Right, false);
                WriteField(" ", false);
                WritePaddedField(CurrentRow.NetAmt.ToString(), 18, TextAlignments.Right, true);
                WriteField("Round Off: ", false);
                WritePaddedField(CurrentRow.RoundOff.ToString(), 29, TextAlignments.Right, true);
                WriteField("Due:", false);
                WritePaddedField(CurrentRow.NetPayable.ToString(), 36, TextAlignments.Right, true);
                WriteField("", true);
                // Writes the payable amount in words, prefixed with the currency symbol and ending
                // with a period. The wrapped writer breaks it over as many lines as it needs.
                WriteWrappedField(VeldeBex.AppContext.CurrencySymbol + " " + Utilities.ChangeToWords(CurrentRow.NetPayable.ToString(), true, VeldeBex.AppContext.CurrencySymbol, "0.00") + ".", true);
                WriteField(new string('-', 40), true);

                // The first tender shares the "Tender:   " line. Each later tender is indented by
                // 10 spaces, so all MOP names start in column 11 (10 + 20 + 10 = 40).
                int mopNumber = 0;
                WriteField("Tender:   ", false);
                foreach (NPOS.Types.Report.POS.POSDefaultInvoiceData.v_POSBillMOPPrintRow currentMOPRow in ReportData.Tables[ReportData.v_POSBillMOPPrint.TableName].Rows)
                {
                    mopNumber++;
                    if (mopNumber > 1)
                    {
                        WriteField("          ", false);
                    }
                    WritePaddedField(currentMOPRow.MOPName, 20, TextAlignments.Left, false);
                    WritePaddedField(currentMOPRow.BaseTender.ToString(), 10, TextAlignments.Right, true);
                }
                // Change counts only rows whose MOPType is 'CSH'. Compute returns DBNull when no
                // row matches, and 0.00m is passed as the fallback value for that case.
                decimal changeAmt = DBValueToCLRConverter.ToDecimal(ReportData.Tables[ReportData.v_POSBillMOPPrint.TableName].Compute("Sum(BaseBalance)", "MOPType = 'CSH'"), 0.00m);
                WriteField("Change:", false);
                WritePaddedField(changeAmt.ToString(), 33, TextAlignments.Right, true);
                WriteField(new string('-', 40), true);
                // Each summary label and its padded value add up to exactly 40, for example 11 +
                // 29 for "Total Sale:".
                WriteField("Total Sale:", false);
                WritePaddedField(CurrentRow.SaleAmt.ToString(), 29, TextAlignments.Right, true);
                WriteField("Total Return:", false);
                WritePaddedField(CurrentRow.ReturnAmt.ToString(), 27, TextAlignments.Right, true);
                WriteField("Total Discount:", false);
                WritePaddedField(CurrentRow.DiscountAmt.ToString(), 25, TextAlignments.Right, true);
                WriteField("Net Sale:", false);
                WritePaddedField(CurrentRow.NetAmt.ToString(), 31, TextAlignments.Right, true);
                WriteField("Round Off:", false);
                WritePaddedField(CurrentRow.RoundOff.ToString(), 30, TextAlignments.Right, true);
                WriteField("Net Payable:", false);
                WritePaddedField(CurrentRow.NetPayable.ToString(), 28, TextAlignments.Right, true);
                WriteField("Total Tax:", false);
                WritePaddedField(CurrentRow.TaxAmt.ToString(), 30, TextAlignments.Right, true);
                WriteField(new string('-', 40), true);
                // CompanyLSTNo is written unpadded after the "TIN NO: " label.
                WriteField("TIN NO: ", false);
                WriteField(GlobalRow.CompanyLSTNo, true);
                WriteField(new string('-', 40), true);
                WriteField("Terms and conditions  ", true);
                WriteWrappedField("1)A garment once sold can not be exchanged more than once.", true);
                WriteWrappedField("2)No exchange after 7 days of purchase.", true);
                WriteWrappedField("3)We are not responsible for any kind of problem after washing.", true);
                WriteWrappedField("4)No exchange on discounted product. Exchange hour: 12 p.m. to 2 p.m. (Except Saturday & Sunday)", true);
                // Five blank lines are printed after the terms and before the closing escape
                // sequence.
                WriteField(" ", true);
                WriteField(" ", true);
                WriteField(" ", true);
                WriteField(" ", true);
                WriteField(" ", true);
                // Writes an ESC-prefixed control sequence to the output as the last line of the
                // bill.
                WriteField("\x1B" + "m", true);
                // Flushing before Close makes sure every buffered line reaches the output. After
                // Close the writer cannot be written again, so this must stay the last step.
                StreamWriter.Flush();
                StreamWriter.Close();
            }
            catch (Exception ex)
            {
                // Any failure is rethrown to the caller. Output already written before the failure
                // is not undone.
                throw ex;
            }
        }
    }
}
