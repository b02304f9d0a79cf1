/*
 * Renders a point-of-sale bill as a 40-column plain-text receipt, using the inherited ReportData
 * tables (bill header, item rows, payment rows and a per-tax summary) and company fields from
 * CommonReportSettings. WriteReport writes every section from top to bottom in one pass: company
 * header, memo details, item lines with their discounts, totals, tenders and change, bill totals,
 * tax summary, terms, and finally a paper feed and cut sequence. Each line is built from
 * fixed-width fields whose widths add up to 40, matching the dashed separator rule. The inherited
 * StreamWriter is flushed and closed at the end.
 */
using System;
using System.Drawing.Printing;
using static NPOS.Types.Report.POS.POSDefaultInvoiceData;
using VeldeBex;
using VeldeBex.Windows.Forms;
using System.IO;
using static NPOS.Types.Reporting.CommonReportData;


namespace IXLEDEX.TextReports.POSReports.POSInvoiceReport
{
    public class POSBillTaxSummary : POSTextBillRendererBase
    {
        #region declare global variables

        /// <summary>
        /// Set only by the constructor; WriteReport compares it case-insensitively with "P" to
        /// choose which company name heads the receipt.
        /// </summary>
        String _reportHeaderBasis;
        #endregion

        #region public methods

        public POSBillTaxSummary(string reportHeaderBasis)
        {
            _reportHeaderBasis = reportHeaderBasis;
        }

        #endregion

        #region overriden methods

        /// <summary>
        /// Builds the whole receipt in one pass. Every section reads the shared ReportData tables,
        /// and the StreamWriter is closed only after the last line has been written.
        /// </summary>
        protected override void WriteReport()
        {           
            int serialNo = 0;
            try
            {

                // Takes the first row of the bill header table as the bill being printed, so at
                // least one header row must exist. If there is none, the indexing throws and the
                // catch block rethrows the exception.
                v_POSBillPrintRow prevBill = (v_POSBillPrintRow)ReportData.Tables[ReportData.v_POSBillPrint.TableName].Rows[0];

                GlobalSettingsRow globalSetting = (GlobalSettingsRow)CommonReportSettings.Rows[0];
                // "p" or "P" prints the parent company name. Any other value, including empty,
                // prints CompanyName.
                if (_reportHeaderBasis.ToUpper() == "P")
                    WriteWrappedField(globalSetting["CompanyParentName"].ToString(), true);
                else
                    WriteWrappedField(globalSetting["CompanyName"].ToString(), true);

                WriteWrappedField(globalSetting["CompanyAddress"].ToString(), true);
                WriteTrimmedField(globalSetting["CompanyCity"].ToString() + " - ", 30, false);
                WriteTrimmedField(globalSetting["CompanyPIN"].ToString(), 10, true);
                WriteField("Phone: ", false);
                WriteTrimmedField(globalSetting["CompanyOfficePhone1"].ToString(), 20, true);
                WritePaddedField("Retail Invoice", 40, TextAlignments.Center, true);
                WriteField(new String('-', 40), true);
               
                // Widths 6+1+12+1+8+1+11 make up the 40 columns. "hh:mm tt" is a 12-hour time such
                // as 02:05 PM, which fills exactly 8 columns, and "dd-MMM-yyyy" is always 11
                // characters.
                WritePaddedField("Memo #", 6, TextAlignments.Left, false);
                WriteField(" ", false);
                WritePaddedField(prevBill.BillNo, 12, TextAlignments.Left, false);
                WriteField(" ", false);
                WritePaddedField(prevBill.CreatedOn.ToString("hh:mm tt"), 8, TextAlignments.Left, false);
                WriteField(" ", false);
                WritePaddedField(prevBill.CreatedOn.ToString("dd-MMM-yyyy"), 11, TextAlignments.Left, true);
                WriteField("Cashier name: ", false);
                WritePaddedField(prevBill.CreatedBy, 26, TextAlignments.Left, true);
                WriteField(new String('-', 40), true);
                                
                // The column headings use widths 3+1+12+1+4+1+9+1+8 = 40. The item lines below
                // reuse the same right-aligned columns for Rate and Amount.
                WritePaddedField("Sr", 3, TextAlignments.Left, false);
                WriteField(" ", false);
                WritePaddedField("Product", 12, TextAlignments.Left, false);
                WriteField(" ", false);
                WritePaddedField("Qty", 4, TextAlignments.Right, false);
                WriteField(" ", false);
                WritePaddedField("Rate", 9, TextAlignments.Right, false);
                WriteField(" ", false);
                WritePaddedField("Amount", 8, TextAlignments.Right, true);
                WriteField(new String('-', 40), true);
                serialNo = 0;
                // Each item takes at least two lines. The first holds the serial number and
                // "barcode name" in 3+1+36 columns. The second holds VAT, quantity, rate and net
                // amount in 5+7+1+8+1+9+1+8 = 40 columns.
                foreach (v_POSBillItemPrintRow row in ReportData.Tables[ReportData.v_POSBillItemPrint.TableName].Rows)
                {
                    serialNo++;
                   
                    WritePaddedField(serialNo.ToString(), 3, TextAlignments.Left, false);
                    WriteField(" ", false);

                    WritePaddedField(row.Barcode + " " + row.ItemName, 36, TextAlignments.Left, true);

                    WritePaddedField("VAT: ", 5, TextAlignments.Right, false);
                    WritePaddedField(row.TaxAmt.ToString(), 7, TextAlignments.Right, false);
                    WriteField(" ", false);
                    // "#.000" always shows three decimals but drops a leading zero: 1.5 prints as
                    // 1.500 and 0.5 prints as .500.
                    WritePaddedField(row.Qty.ToString("#.000"), 8, TextAlignments.Right, false);
                    WriteField(" ", false);
                    WritePaddedField(row.RSP.ToString(), 9, TextAlignments.Right, false);
                    WriteField(" ", false);

                    WritePaddedField(row.NetAmt.ToString(), 8, TextAlignments.Right, true);

                    // An adjustment line is printed only when its amount is nonzero, in the order
                    // promotion, bill discount, item discount. Each starts with a 22-character
                    // indented label followed by the percentage, so its total width varies with
                    // the length of the percentage text.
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
                WriteField(new String('-', 40), true);
                // Sums Qty over all item rows for the Total line. The 14-character label plus
                // 7+1+18 columns makes 40.
                Decimal TotalQty = (Decimal)ReportData.Tables[ReportData.v_POSBillItemPrint.TableName].Compute("Sum(Qty)", "");

                WriteField("Total:        ", false);
                WritePaddedField(TotalQty.ToString("#.000"), 7, TextAlignments.Right, false);
                WriteField(" ", false);

                // The totals block reuses header fields. NetAmt and RoundOff appear again in the
                // bill totals further down, and NetPayable is shown here as Due.
                WritePaddedField(prevBill.NetAmt.ToString(), 18, TextAlignments.Right, true);
                WriteField("Round Off: ", false);

                WritePaddedField(prevBill.RoundOff.ToString(), 29, TextAlignments.Right, true);
                WriteField("Due:", false);
                WritePaddedField(prevBill.NetPayable.ToString(), 36, TextAlignments.Right, true);



                WriteField("", true);
                // Prints NetPayable in words, prefixed with the currency symbol, ending with a
                // period and wrapped over as many lines as needed.
                WriteWrappedField(VeldeBex.AppContext.CurrencySymbol + " " + VeldeBex.Utilities.ChangeToWords(prevBill.NetPayable.ToString(), true, VeldeBex.AppContext.CurrencySymbol, "0.00") + ".", true);
                WriteField(new String('-', 40), true);

                // Counts the payment rows so that only the first tender shares a line with the
                // "Tender:" label.
                Int32 Counter = 0;

                WriteField("Tender:   ", false);
                foreach (v_POSBillMOPPrintRow MOPRow in ReportData.Tables[ReportData.v_POSBillMOPPrint.TableName].Rows)
                {
                    Counter++;
                    if (Counter > 1)
                    {
                        // Ten spaces match the width of "Tender:   ", so every MOP name starts in
                        // column 11. Label 10 + name 20 + amount 10 = 40.
                        WriteField("          ", false);   // indents further tenders under the first one
                    }
                    WritePaddedField(MOPRow.MOPName, 20, TextAlignments.Left, false);
                    WritePaddedField(MOPRow.BaseTender.ToString(), 10, TextAlignments.Right, true);
                }

                // Only rows with MOPType 'CSH' contribute to Change, so balances on other payment
                // types are not shown. The converter is given 0.00M as the fallback when Compute
                // finds no matching rows.
                Decimal BalanceAmt = DBValueToCLRConverter.ToDecimal(ReportData.Tables[ReportData.v_POSBillMOPPrint.TableName].Compute("Sum(BaseBalance)", "MOPType = 'CSH'"), 0.00M);

                WriteField("Change:", false);
                WritePaddedField(BalanceAmt.ToString(), 33, TextAlignments.Right, true);
                WriteField(new String('-', 40), true);

                // Each label length plus its field width equals 40. For example, "Total Sale:" is
                // 11 characters followed by a 29-wide field, and "Net Payable:" is 12 followed by
                // 28, so all the amounts end in the last column.
                WriteField("Total Sale:", false);
                WritePaddedField(prevBill.SaleAmt.ToString(), 29, TextAlignments.Right, true);
                WriteField("Total Return:", false);
                WritePaddedField(prevBill.ReturnAmt.ToString(), 27, TextAlignments.Right, true);
                WriteField("Total Discount:", false);
                WritePaddedField(prevBill.DiscountAmt.ToString(), 25, TextAlignments.Right, true);
                WriteField("Net Sale:", false);
                WritePaddedField(prevBill.NetAmt.ToString(), 31, TextAlignments.Right, true);
                WriteField("Round Off:", false);
                WritePaddedField(prevBill.RoundOff.ToString(), 30, TextAlignments.Right, true);
                WriteField("Net Payable:", false);
                WritePaddedField(prevBill.NetPayable.ToString(), 28, TextAlignments.Right, true);
                WriteField("Total Tax:", false);
                WritePaddedField(prevBill.TaxAmt.ToString(), 30, TextAlignments.Right, true);



                WriteField(new String('-', 40), true);
                WriteField("TIN NO: ", false);
                WriteField(globalSetting["CompanyLSTNo"].ToString(), true);
                WriteField(new String('-', 40), true);
                WriteField(" ", true);

                WriteField("Tax Collection Summary", true);
                WriteField(new String('-', 40), true);
                WritePaddedField("Tax Description", 15, TextAlignments.Left, false);
                WritePaddedField("Taxable Amount", 16, TextAlignments.Right, false);
                WritePaddedField("VAT/Tax", 9, TextAlignments.Right, true);
                WriteField(new String('-', 40), true);

                // The printed tax total is summed from the summary rows shown here, not read from
                // the bill header's TaxAmt.
                Decimal taxPayableTotal = 0;
                foreach (v_BillWiseTaxSummaryRow taxRow in ReportData.Tables[ReportData.v_BillWiseTaxSummary.TableName].Rows)
                {                                

                    WritePaddedField(taxRow.TaxDescription, 15, TextAlignments.Left, false);
                    // Rows described as "NON TAXABLE" (any letter case) show the NonTaxable
                    // column. All other rows show Taxable. The widths 15+16+9 fit 40 columns.
                    if(taxRow.TaxDescription.ToUpper()=="NON TAXABLE")
                        WritePaddedField(taxRow.NonTaxable.ToString(), 16, TextAlignments.Right, false);
                    else
                        WritePaddedField(taxRow.Taxable.ToString(), 16, TextAlignments.Right, false);

                    WritePaddedField(taxRow.TaxPayable.ToString(), 9, TextAlignments.Right, true);
                    taxPayableTotal += taxRow.TaxPayable;
                }
                WriteField(new String('-', 40), true);
                WritePaddedField("Total:", 15, TextAlignments.Left, false);
                // A width of 25 spans both the Taxable Amount and VAT/Tax columns (16+9), so the
                // total lines up under the VAT/Tax figures.
                WritePaddedField(taxPayableTotal.ToString(), 25, TextAlignments.Right, true);
                WriteField(new String('-', 40), true);


                WriteField(" ", true);
                // The IsCNNoNull check comes first because reading a typed DataSet column that
                // holds DBNull throws. The credit note line appears only when a non-empty number
                // is present.
                if (!prevBill.IsCNNoNull() && !string.IsNullOrEmpty(prevBill.CNNo))
                {
                    WriteField("Credit note issued: " + prevBill.CNNo, true);
                    WriteField(" ", true);
                }

                WriteField("Terms and conditions  ", true);
                WriteWrappedField("1) If you are dissatisfied with any of our products, we will be happy to replace them for you within 7 days of purchase on presentation of the original invoice to the same store.", true);
                WriteWrappedField("2) All products returned should be unused, undamaged and in saleable condition.", true);
                WriteWrappedField("3) Cash refunds will not be allowed. We issue only credit notes. Credit note issued for onetime use, will be valid for three months.", true);
                WriteWrappedField("4) Please follow  storage/cooking instructions for best results.", true);
                WriteWrappedField("5) For future reference retain your cash memo.", true);
                WriteWrappedField("6) All disputes are subject to Delhi jurisdiction.", true);

                // Five blank lines advance the paper past the cutter before the cut sequence is
                // sent.
                WriteField(" ", true);
                WriteField(" ", true);
                WriteField(" ", true);
                WriteField(" ", true);
                WriteField(" ", true);

                //Cut Page
                WriteField("\x1B" + "m", true);

                // Flushing before closing makes sure the buffered receipt text, including the cut
                // command, is written out. After Close, this writer cannot accept further output.
                StreamWriter.Flush();
                StreamWriter.Close();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        #endregion

    }

}
