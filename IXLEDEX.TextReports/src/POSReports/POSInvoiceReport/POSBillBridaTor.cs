/*
 * Prints a point-of-sale bill as a 40-column text receipt. The receipt draws on a typed invoice
 * data set (bill header, items, payment modes and tax summary) and on the first row of the common
 * global settings. WriteReport writes sections in a fixed order: company header, memo details,
 * item table, quantity and amount totals, tenders and change, bill summary, tax summary, and an
 * optional credit note line. Every right-aligned row is padded so that its fields add up to 40
 * characters, the same width as the dash separators. The writer is flushed and closed on exit, so
 * each instance renders one report.
 */
using System;
using System.IO;
using NPOS.Types.Report.POS;
using VeldeBex;
using NPOS.Types.Reporting;
using AppContext = VeldeBex.AppContext;

namespace IXLEDEX.TextReports.POSReports.POSInvoiceReport
{
    /// <summary>
    /// Renders one receipt through the base class's field-writing helpers, with only the company
    /// heading depending on constructor input.
    /// </summary>
    public class POSBillBridaTor : POSTextBillRendererBase
    {
        /// <summary>
        /// Chooses the heading name: "P" in any letter case selects CompanyParentName, and any
        /// other value selects CompanyName.
        /// </summary>
        private String _reportHeaderBasis;
        public POSBillBridaTor(String reportHeaderBasis)
        {
            _reportHeaderBasis = reportHeaderBasis;
        }
        /// <summary>
        /// Reads only the first row of the bill header table and of the global settings, so both
        /// tables must have at least one row before this is called.
        /// </summary>
        protected override void WriteReport()
        {
            int slno=0;

            try
            {
                POSDefaultInvoiceData.v_POSBillPrintRow rowHeader = (POSDefaultInvoiceData.v_POSBillPrintRow)ReportData.Tables[ReportData.v_POSBillPrint.TableName].Rows[0];
                CommonReportData.GlobalSettingsRow crow = (CommonReportData.GlobalSettingsRow)CommonReportSettings.Rows[0];

                // ToUpper makes the check case-insensitive, so "p" also selects the parent company
                // name.
                if (_reportHeaderBasis.ToUpper() == "P")
                    WriteWrappedField(crow["CompanyParentName"].ToString(), true);
                else 
                    WriteWrappedField(crow["CompanyName"].ToString(), true);

                WriteWrappedField(crow["CompanyAddress"].ToString(), true);
                WriteTrimmedField(crow["CompanyCity"].ToString() + " - ", 30, false);
                WriteTrimmedField(crow["CompanyPIN"].ToString(), 10, true);
                WriteField("Phone: ", false);
                WriteTrimmedField(crow["CompanyOfficePhone1"].ToString(), 20, true);

                WritePaddedField("Retail Invoice", 40, TextAlignments.Center, true);
                WriteField(new string('-', 40), true);

                // The widths 6+1+12+1+8+1+11 add up to 40, so the date ends exactly at the right
                // edge.
                WritePaddedField("Memo #", 6, TextAlignments.Left, false);
                WriteField(" ", false);
                WritePaddedField(rowHeader.BillNo, 12, TextAlignments.Left, false);
                WriteField(" ", false);
                WritePaddedField(rowHeader.CreatedOn.ToString("hh:mm tt"), 8, TextAlignments.Left, false);
                WriteField(" ", false);
                WritePaddedField(rowHeader.CreatedOn.ToString("dd-MMM-yyyy"), 11, TextAlignments.Left, true);

                // The label is 14 characters and the name is padded to 26, which fills the
                // 40-column line.
                WriteField("Cashier name: ", false);
                WritePaddedField(rowHeader.CreatedBy, 26, TextAlignments.Left, true);
                WriteField(new string('-', 40), true);

                // Column right edges fall at 21 (Qty), 31 (Rate) and 40 (Amount). Each item's
                // second line uses widths 5+7+1+8+1+9+1+8, so its values sit under these headings.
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

                // Serial numbers start at 1 for the first item row and follow the table's row
                // order.
                slno = 0;
                string secondLine = "";
                foreach (POSDefaultInvoiceData.v_POSBillItemPrintRow row in ReportData.Tables[ReportData.v_POSBillItemPrint.TableName].Rows)
                {
                    slno++;
                    // Calling IsCat2Null before reading Cat2 turns a null category into empty text
                    // instead of reading the typed column.
                    secondLine = row.Barcode + " " + row.Department.Trim() + " " + (row.IsCat2Null() ? "" : row.Cat2.Trim());
                    WritePaddedField(slno.ToString(), 3, TextAlignments.Left, false);
                    WriteField(" ", false);
                    WriteWrappedField(secondLine, true);
                    WritePaddedField("VAT: ", 5, TextAlignments.Right, false);
                    WritePaddedField(row.TaxAmt.ToString(), 7, TextAlignments.Right, false);
                    WriteField(" ", false);
                    // The "#.000" format always prints three decimals but no leading zero, so 0.5
                    // prints as ".500" and 2 prints as "2.000".
                    WritePaddedField(row.Qty.ToString("#.000"), 8, TextAlignments.Right, false);
                    WriteField(" ", false);
                    WritePaddedField(row.RSP.ToString(), 9, TextAlignments.Right, false);
                    WriteField(" ", false);
                    WritePaddedField(row.NetAmt.ToString(), 8, TextAlignments.Right, true);
                  
                    // Each adjustment line is printed only when its amount is nonzero. All three
                    // labels are 22 characters, so the percentages start in the same column.
                    if (row.IPA != 0)
                    {
                        WriteField("      [Promotion     @", false);
                        WriteField(row.IPP + "%", false);
                        WriteField(" ", false);
                        WritePaddedField(row.IPA.ToString() + "]", 9, TextAlignments.Right, true);
                    }
                    if (row.MDiscountAmt != 0)
                    {
                        WriteField("      [Bill Discount @", false);
                        WriteField(row.MDiscountFactor + "%", false);
                        WriteField(" ", false);
                        WritePaddedField(row.MDiscountAmt.ToString() + "]", 9, TextAlignments.Right, true);
                    }
                    if (row.IDiscountAmt != 0)
                    {
                        WriteField("      [Item Discount @", false);
                        WriteField(row.IDiscountFactor + "%", false);
                        WriteField(" ", false);
                        WritePaddedField(row.IDiscountAmt.ToString() + "]", 9, TextAlignments.Right, true);
                    }
                }
                WriteField(new string('-', 40), true);

                // TotalQty is the net of all rows. For example, item quantities of 5 and -2 give a
                // total of 3, a sale quantity of 5 and a return quantity of -2.
                decimal TotalQty = (decimal)ReportData.Tables[ReportData.v_POSBillItemPrint.TableName].Compute("SUM(Qty)", "");
                // The filtered sums return DBNull when no row matches, so they fall back to 0. The
                // sale and return lines are then left out.
                object objQty = ReportData.Tables[ReportData.v_POSBillItemPrint.TableName].Compute("SUM(Qty)", "Qty > 0");
                decimal saleQty = objQty != DBNull.Value ? (decimal)objQty : 0;
                objQty = ReportData.Tables[ReportData.v_POSBillItemPrint.TableName].Compute("SUM(Qty)", "Qty < 0");
                decimal returnQty = objQty != DBNull.Value ? (decimal)objQty : 0;

                if (saleQty != 0)
                {
                    // Each label is padded to 14 characters so that the 7-wide quantity ends at
                    // column 21, under the Qty heading.
                    WriteField("Sale Qty:     ", false);
                    WritePaddedField(saleQty.ToString("0.000"), 7, TextAlignments.Right, true);
                }
                if (returnQty != 0)
                {
                    WriteField("Return Qty:   ", false);
                    WritePaddedField(returnQty.ToString("0.000"), 7, TextAlignments.Right, true);
                }

                WriteField("Total:        ", false);
                WritePaddedField(TotalQty.ToString("0.000"), 7, TextAlignments.Right, false);
                WriteField(" ", false);
                // The 18-wide amount follows a space after the quantity, so the total line ends at
                // column 40 (14+7+1+18).
                WritePaddedField(rowHeader.NetAmt.ToString(), 18, TextAlignments.Right, true);
                WriteField("Round Off: ", false);
                WritePaddedField(rowHeader.RoundOff.ToString(), 29, TextAlignments.Right, true);

                WriteField("Due:", false);
                WritePaddedField(rowHeader.NetPayable.ToString(), 36, TextAlignments.Right, true);
                WriteField("",  true);
                // The amount in words comes from the net payable's text form. It is prefixed with
                // the currency symbol and ends with a period.
                WriteWrappedField(AppContext.CurrencySymbol + " " + Utilities.ChangeToWords(rowHeader.NetPayable.ToString(), true, AppContext.CurrencySymbol, "0.00") + ".", true);
                WriteField(new string('-', 40), true);

                // The counter lets the first tender share a line with "Tender:   ". Later tenders
                // are indented by ten spaces, the label's width, so the names line up.
                int i = 0;
                WriteField("Tender:   ", false);

                if (ReportData.Tables[ReportData.v_POSBillMOPPrint.TableName].Rows.Count > 0)
                {
                    foreach (POSDefaultInvoiceData.v_POSBillMOPPrintRow arow in ReportData.Tables[ReportData.v_POSBillMOPPrint.TableName].Rows)
                    {
                        i++;
                        if (i > 1)
                        {
                            WriteField("          ", false);
                        }
                        WritePaddedField(arow.MOPName, 20, TextAlignments.Left, false);
                        WritePaddedField(arow.BaseTender.ToString(), 10, TextAlignments.Right, true);
                    }
                }
                else
                {
                    // If no tender rows exist, "0.00" is padded to 30 so the line still ends at
                    // column 40 after the 10-character label.
                    WritePaddedField("0.00", 30, TextAlignments.Right, true);
                }

                // Change is the sum of BaseBalance over rows whose MOPType is 'CSH', with 0.00M
                // passed as the default value.
                decimal changeDue = DBValueToCLRConverter.ToDecimal(ReportData.Tables[ReportData.v_POSBillMOPPrint.TableName].Compute("Sum(BaseBalance)", "MOPType = 'CSH'"), 0.00M);

                WriteField("Change:", false);
                WritePaddedField(changeDue.ToString(), 33, TextAlignments.Right, true);

                WriteField(new string('-', 40), true);

                // The summary labels and padding widths are paired to total 40 each, for example
                // 11+29 for Total Sale and 15+25 for Total Discount.
                WriteField("Total Sale:", false);
                WritePaddedField(rowHeader.SaleAmt.ToString(), 29, TextAlignments.Right, true);

                WriteField("Total Return:", false);
                WritePaddedField(rowHeader.ReturnAmt.ToString(), 27, TextAlignments.Right, true);

                WriteField("Total Discount:", false);
                WritePaddedField(rowHeader.DiscountAmt.ToString(), 25, TextAlignments.Right, true);

                WriteField("Net Sale:", false);
                WritePaddedField(rowHeader.NetAmt.ToString(), 31, TextAlignments.Right, true);

                WriteField("Round Off:", false);
                WritePaddedField(rowHeader.RoundOff.ToString(), 30, TextAlignments.Right, true);

                WriteField("Net Payable:", false);
                WritePaddedField(rowHeader.NetPayable.ToString(), 28, TextAlignments.Right, true);

                WriteField("Total Tax:", false);
                WritePaddedField(rowHeader.TaxAmt.ToString(), 30, TextAlignments.Right, true);

                WriteField(new string('-', 40), true);

                WriteField("TIN NO: ", false);
                WriteField(crow["CompanyLSTNo"].ToString(), true);
                WriteField(new string('-', 40), true);

                
                WriteField(" ", true);
                WriteField("Tax Collection Summary", true);
                WriteField(new string('-', 40), true); 
                // The widths 15+16+9 match the tax rows below and fill the 40-column width.
                WritePaddedField("Tax Description", 15, TextAlignments.Left, false);
                WritePaddedField("Taxable Amount", 16, TextAlignments.Right, false); 
                WritePaddedField("VAT/Tax", 9, TextAlignments.Right, true);
                WriteField(new string('-', 40), true);

                // The total printed under the tax summary is summed from the summary rows'
                // TaxPayable, not taken from the header's TaxAmt.
                decimal totTax = 0;
                foreach (POSDefaultInvoiceData.v_BillWiseTaxSummaryRow arow in ReportData.Tables[ReportData.v_BillWiseTaxSummary.TableName].Rows)
                {
                    WritePaddedField(arow.TaxDescription, 15, TextAlignments.Left, false);

                    // A row described as "Non Taxable" (in any case) shows its NonTaxable amount
                    // in the amount column. All other rows show Taxable.
                    if (arow.TaxDescription.ToUpper() == "NON TAXABLE")
                        WritePaddedField(arow.NonTaxable.ToString(), 16, TextAlignments.Right, false);
                    else
                        WritePaddedField(arow.Taxable.ToString(), 16, TextAlignments.Right, false);

                    WritePaddedField(arow.TaxPayable.ToString(), 9, TextAlignments.Right, true);

                     totTax += arow.TaxPayable;
                }

                WriteField(new string('-', 40), true);

                WritePaddedField("Total:", 15, TextAlignments.Left, false);
                WritePaddedField(totTax.ToString(), 25, TextAlignments.Right, true);

                WriteField(new string('-', 40), true);

                WriteField(" ", true);

               
                // The null check comes before reading CNNo through the typed row, and the line is
                // printed only when a credit note number is present.
                if (!rowHeader.IsCNNoNull() && !String.IsNullOrEmpty(rowHeader.CNNo))
                {
                    WriteField("Credit note issued: " + rowHeader.CNNo, true);
                    WriteField(" ", true);
                }
                
                WriteField(" ", true);
                WriteField(" ", true);
                WriteField(" ", true);
                WriteField(" ", true);
                WriteField(" ", true);


                WriteField("\u001Bm", true);
            }
            catch (Exception exc)
            {
                throw exc;
            }
            finally
            {
                // This runs after success or failure, so the stream is closed once WriteReport
                // returns. Any partial output written before an exception is still flushed.
                StreamWriter.Flush();
                StreamWriter.Close();
            }
           
        }
    }
}
