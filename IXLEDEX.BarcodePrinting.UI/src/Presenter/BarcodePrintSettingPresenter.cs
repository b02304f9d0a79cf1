/*
 * Drives a barcode printing settings screen. The user picks a control file and a printer, chooses
 * whether output goes to the printer page by page or as one batch, and confirms printing of the
 * item rows given to LoadData. Printing reads the control file as a page template whose first line
 * holds the number of label slots per page. It fills numbered placeholders from each row once per
 * copy, resolves "<F>" lines through the data access layer and collects the finished pages into
 * one output string. The fields set by the event handlers (_barcodeControlFile, _printer,
 * _printByRow) are read together when Print is clicked, so LoadData must run before Print.
 */
using System;
using System.Data;
using System.Drawing.Printing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using VeldeBex;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.CompositeUI;
using VeldeBex.Windows.Forms.Printing;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using Microsoft.Practices.Unity;
using NPOS.Types.DataAccess;
using System.IO;

namespace IXLEDEX.BarcodePrinting.UI.Presenter
{
    public class BarcodePrintSettingPresenter : PresenterBase
    {
        /// <summary>
        /// Rows to print, set by LoadData. GenerateTextFile needs the columns PrintQty and
        /// SerialNo, plus every field named in the placeholder list.
        /// </summary>
        DataTable _dstItemsToPrint;
        /// <summary>
        /// Full path of the chosen .ctl template; while it is null or empty, Print refuses to run.
        /// </summary>
        string _barcodeControlFile;
        private string _printerName;
        /// <summary>
        /// Settings from a printer dialog; only PrinterName is used when sending text. It stays
        /// null until a printer is chosen, in which case Print asks for one.
        /// </summary>
        private PrinterSettings _printer;
        private xctlPrintSetting _ui;
        /// <summary>
        /// True sends each filled page as soon as it is complete. False, the value until the radio
        /// group changes, sends the whole output once at the end.
        /// </summary>
        private bool _printByRow;
        private IBarcodePrintingDataAccess _DAL;
        /// <summary>
        /// Temporary folder for the output and error text files, set in the constructor.
        /// </summary>
        private string path = string.Empty;

        public BarcodePrintSettingPresenter()
        {
            UI = new xctlPrintSetting();
            _ui = (xctlPrintSetting)UI;
            // Data access is resolved from the Unity container and is used only by
            // ParseSQLFunction to evaluate "<F>" lines.
            _DAL = Unity.Instance.Resolve<IBarcodePrintingDataAccess>();
            _ui.txtSelectPrinter.ButtonClick += new ButtonPressedEventHandler(txtSelectPrinter_ButtonClick);
            _ui.txtControlFile.ButtonClick += new ButtonPressedEventHandler(txtControlFile_ButtonClick);
            _ui.radPrintPropertyInSearchByItem.SelectedIndexChanged += radPrintPropertyInSearchByItem_SelectedIndexChanged;
            _ui.btnPrint.Click += btnPrint_Click;
            _ui.btnCancel.Click += btnCancel_Click;

            // The folder is created on first use; otherwise files left from earlier runs are
            // deleted, so each session starts without an old output or error file.
            path = Path.Combine(VeldeBex.AppContext.ApplicationTempPath, "BarcodePrint");
            if (!Directory.Exists(path)) Directory.CreateDirectory(path);
            else
            {
                Logger.LogToFile($"Cleaning up directory {path}...");
                Directory.GetFiles(path).ToList().ForEach(File.Delete);
            }
        }

        /// <summary>
        /// Keeps the table for GenerateTextFile and shows totals. Sum(PrintQty) adds the copies
        /// over all rows: rows with 2 and 3 copies show 5 barcodes and 2 items. On an empty table
        /// the labels are left unchanged.
        /// </summary>
        public void LoadData(DataTable itemsToPrint)
        {
            _dstItemsToPrint = itemsToPrint;
            if (_dstItemsToPrint.Rows.Count > 0)
            {
                _ui.lblBarcodestoprint.Text = DBValueToCLRConverter.ToString(_dstItemsToPrint.Compute("Sum(PrintQty)", ""));
                _ui.lblItemsToPrint.Text = DBValueToCLRConverter.ToString(_dstItemsToPrint.Rows.Count);
            }
        }

        /// <summary>
        /// Lets the user pick a .ctl file. The stored path is cleared first, so cancelling the
        /// dialog also drops any file chosen before, and the text box then shows an empty path.
        /// </summary>
        void txtControlFile_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            try
            {
                _barcodeControlFile = string.Empty;
                OpenFileDialog openFDialog = new OpenFileDialog();
                openFDialog.Title = "Select Control File";
                openFDialog.InitialDirectory = @"c:\";
                openFDialog.Filter = "Control files(*.ctl)|*.ctl";
                openFDialog.RestoreDirectory = true;
                if (openFDialog.ShowDialog() == DialogResult.OK)
                {
                    _barcodeControlFile = openFDialog.FileName;
                }
                _ui.txtControlFile.Text = _barcodeControlFile;
            }
            catch (Exception ex)
            {
                // HandleException applies the configured "WinFormUIPolicy" and returns whether the
                // exception must be rethrown; the bare throw keeps the original stack trace.
                bool reThrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (reThrow)
                    throw;
            }
        }

        /// <summary>
        /// Lets the user choose a printer ahead of time. On OK the dialog's settings replace
        /// _printer; on cancel the earlier choice stays.
        /// </summary>
        void txtSelectPrinter_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            try
            {
                PrintDialog dlg = new PrintDialog();
                PrintDocument doc = new PrintDocument();
                dlg.UseEXDialog = true;
                dlg.AllowSelection = false;
                dlg.AllowCurrentPage = false;
                dlg.AllowSelection = false;
                dlg.AllowSomePages = false;
                dlg.ShowNetwork = true;
                dlg.PrinterSettings.Collate = false;
                DialogResult result = dlg.ShowDialog();
                if (result == DialogResult.OK)
                {
                    _printer = dlg.PrinterSettings;
                    _ui.txtSelectPrinter.Text = _printer.PrinterName;
                }
            }
            catch (Exception ex)
            {
                bool reThrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (reThrow)
                    throw;
            }
        }

        void radPrintPropertyInSearchByItem_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // An EditValue of 1 selects batch printing; any other value selects page-by-page
                // printing.
                if (DBValueToCLRConverter.ToInt(_ui.radPrintPropertyInSearchByItem.EditValue) == 1)
                    _printByRow = false;
                else
                    _printByRow = true;
            }
            catch (Exception ex)
            {
                bool reThrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (reThrow)
                    throw;
            }
        }

        /// <summary>
        /// Checks preconditions in order: first a control file, then a printer, then a Yes/No
        /// confirmation whose default button is No. If no printer was picked, it asks for one and
        /// stops if that dialog is cancelled. Output is generated only after all three checks pass.
        /// </summary>
        void btnPrint_Click(object sender, EventArgs e)
        {
            try
            {
                if (string.IsNullOrEmpty(_barcodeControlFile))
                {
                    WindowsHelper.ShowMessage("Select control file to print barcode", MessageBoxIcon.Error);
                    return;
                }
                if (_printer == null)
                {
                    PrintDialog dlg = new PrintDialog();
                    dlg.UseEXDialog = true;
                    dlg.AllowSelection = false;
                    dlg.AllowSomePages = false;
                    dlg.PrintToFile = false;
                    dlg.ShowNetwork = false;
                    DialogResult result = dlg.ShowDialog();
                    if (result == DialogResult.OK)
                        _printer = dlg.PrinterSettings;
                    else
                        return;
                }
                DialogResult result1 = WindowsHelper.ShowMessage("Are you sure to print the barcodes?", MessageBoxIcon.Question, MessageBoxButtons.YesNo, MessageBoxDefaultButton.Button2);
                if (result1 != DialogResult.Yes)
                    return;
                GenerateTextFile(_barcodeControlFile, _dstItemsToPrint);
            }
            catch (Exception ex)
            {
                bool reThrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (reThrow)
                    throw;
            }
        }

        /// <summary>
        /// Builds the label output from the template. Each page is a fresh copy of the template
        /// with slots 1..maxLines, and each copy of a row fills the next slot by replacing its
        /// "#&lt;slot&gt;FIELD#" placeholders. The slot counter carries over between rows, so one
        /// page can hold labels of several items. With maxLines 3 and rows A and B of 2 copies
        /// each: A fills slots 1–2, B fills slot 3 and page 1 is flushed; B's second copy fills
        /// slot 1 of page 2, slots 2–3 are blanked because all 4 labels are done, and page 2 is
        /// flushed.
        /// </summary>
        private void GenerateTextFile(string controlFile, DataTable itemTable)
        {
            string controlString = "";
            string contentString = "";
            string outputtext = "";
            int maxLines = 0;
            // Total copies over all rows with a non-null PrintQty. It is compared with
            // totalPrintedLine to spot the last label, so the final partial page can be blanked
            // and flushed.
            int totalPrintQty = DBValueToCLRConverter.ToInt(itemTable.Compute("Sum(PrintQty)", "PrintQty Is not null"));
            // Only rows with a positive quantity are printed, in SerialNo order, which is the
            // order labels take on the pages.
            DataRow[] rows = itemTable.Select("PrintQty > 0", "SerialNo");
            if (rows.Length == 0)
            {
                WindowsHelper.ShowMessage("No item is selected with non zero quantity. Nothing to print.", MessageBoxIcon.Error);
                return;
            }

            using (StreamReader sr = new StreamReader(controlFile))
            {
                // The first template line is a header: after trimming, everything from its fourth
                // character on must parse as an integer, the slot count per page. An empty file or
                // a shorter or non-numeric header throws. The rest of the file is the page
                // template.
                string firstLine = sr.ReadLine().Trim();
                maxLines = Convert.ToInt32(firstLine.Substring(3));
                controlString = sr.ReadToEnd();
                sr.Close();
            }

            contentString = controlString;
            int lineNumber = 0;
            int totalPrintedLine = 0;

            foreach (DataRow item in rows)
            {
                int printed = 0;
                int printQty = DBValueToCLRConverter.ToInt(item["PrintQty"]);
                // The outer loop runs once per page this row touches. The inner loop fills slots
                // until the row's copies run out or the page is full.
                while (true)
                {
                    while (true)
                    {
                        lineNumber++;
                        // Only placeholders for the current slot number are replaced; the closing
                        // '#' keeps one name from matching a longer one, such as ARTICLE and
                        // ARTICLECODE. Each value has its single quotes doubled, the SQL way of
                        // escaping them inside a quoted literal.
                        contentString = contentString.Replace("#" + lineNumber + "DIVISION#", DBValueToCLRConverter.ToString(item["DIVISION"]).Replace("'", "''"));
                        contentString = contentString.Replace("#" + lineNumber + "SECTION#", DBValueToCLRConverter.ToString(item["SECTION"]).Replace("'", "''"));
                        contentString = contentString.Replace("#" + lineNumber + "DEPARTMENT#", DBValueToCLRConverter.ToString(item["DEPARTMENT"]).Replace("'", "''"));
                        contentString = contentString.Replace("#" + lineNumber + "ARTICLECODE#", DBValueToCLRConverter.ToString(item["ARTICLECODE"]).Replace("'", "''"));
                        contentString = contentString.Replace("#" + lineNumber + "ARTICLE#", DBValueToCLRConverter.ToString(item["ARTICLE"]).Replace("'", "''"));
                        contentString = contentString.Replace("#" + lineNumber + "VENDOR#", DBValueToCLRConverter.ToString(item["VENDOR"]).Replace("'", "''"));
                        contentString = contentString.Replace("#" + lineNumber + "DOCNO#", DBValueToCLRConverter.ToString(item["DOCNO"]).Replace("'", "''"));
                        contentString = contentString.Replace("#" + lineNumber + "DOCDT#", DBValueToCLRConverter.ToString(item["DOCDATE"]).Replace("'", "''"));
                        contentString = contentString.Replace("#" + lineNumber + "CAT1#", DBValueToCLRConverter.ToString(item["CAT1"]).Replace("'", "''"));
                        contentString = contentString.Replace("#" + lineNumber + "CAT2#", DBValueToCLRConverter.ToString(item["CAT2"]).Replace("'", "''"));
                        contentString = contentString.Replace("#" + lineNumber + "CAT3#", DBValueToCLRConverter.ToString(item["CAT3"]).Replace("'", "''"));
                        contentString = contentString.Replace("#" + lineNumber + "CAT4#", DBValueToCLRConverter.ToString(item["CAT4"]).Replace("'", "''"));
                        contentString = contentString.Replace("#" + lineNumber + "CAT5#", DBValueToCLRConverter.ToString(item["CAT5"]).Replace("'", "''"));
                        contentString = contentString.Replace("#" + lineNumber + "CAT6#", DBValueToCLRConverter.ToString(item["CAT6"]).Replace("'", "''"));
                        contentString = contentString.Replace("#" + lineNumber + "ITEMSHORTNAME#", DBValueToCLRConverter.ToString(item["ITEMSHORTNAME"]).Replace("'", "''"));
                        contentString = contentString.Replace("#" + lineNumber + "UOM#", DBValueToCLRConverter.ToString(item["UOM"]).Replace("'", "''"));
                        contentString = contentString.Replace("#" + lineNumber + "SALEFACTOR#", DBValueToCLRConverter.ToString(item["SALEFACTOR"]).Replace("'", "''"));
                        contentString = contentString.Replace("#" + lineNumber + "BARCODE#", DBValueToCLRConverter.ToString(item["BARCODE"]).Replace("'", "''"));
                        contentString = contentString.Replace("#" + lineNumber + "ITEMCODE#", DBValueToCLRConverter.ToString(item["ITEMCODE"]).Replace("'", "''"));
                        contentString = contentString.Replace("#" + lineNumber + "MRP#", DBValueToCLRConverter.ToString(item["MRP"]).Replace("'", "''"));
                        contentString = contentString.Replace("#" + lineNumber + "RSP#", DBValueToCLRConverter.ToString(item["RSP"]).Replace("'", "''"));
                        contentString = contentString.Replace("#" + lineNumber + "RATE#", DBValueToCLRConverter.ToString(item["RATE"]).Replace("'", "''"));
                        contentString = contentString.Replace("#" + lineNumber + "DESC1#", DBValueToCLRConverter.ToString(item["DESC1"]).Replace("'", "''"));
                        contentString = contentString.Replace("#" + lineNumber + "DESC2#", DBValueToCLRConverter.ToString(item["DESC2"]).Replace("'", "''"));
                        contentString = contentString.Replace("#" + lineNumber + "DESC3#", DBValueToCLRConverter.ToString(item["DESC3"]).Replace("'", "''"));
                        contentString = contentString.Replace("#" + lineNumber + "DESC4#", DBValueToCLRConverter.ToString(item["DESC4"]).Replace("'", "''"));
                        contentString = contentString.Replace("#" + lineNumber + "DESC5#", DBValueToCLRConverter.ToString(item["DESC5"]).Replace("'", "''"));
                        contentString = contentString.Replace("#" + lineNumber + "DESC6#", DBValueToCLRConverter.ToString(item["DESC6"]).Replace("'", "''"));
                        contentString = contentString.Replace("#" + lineNumber + "NUM1#", DBValueToCLRConverter.ToString(item["NUM1"]).Replace("'", "''"));
                        contentString = contentString.Replace("#" + lineNumber + "NUM2#", DBValueToCLRConverter.ToString(item["NUM2"]).Replace("'", "''"));
                        contentString = contentString.Replace("#" + lineNumber + "NUM3#", DBValueToCLRConverter.ToString(item["NUM3"]).Replace("'", "''"));
                        contentString = contentString.Replace("#" + lineNumber + "DIVISIONALIAS#", DBValueToCLRConverter.ToString(item["DIVISIONALIAS"]).Replace("'", "''"));
                        contentString = contentString.Replace("#" + lineNumber + "SECTIONALIAS#", DBValueToCLRConverter.ToString(item["SECTIONALIAS"]).Replace("'", "''"));
                        contentString = contentString.Replace("#" + lineNumber + "DEPARTMENTALIAS#", DBValueToCLRConverter.ToString(item["DEPARTMENTALIAS"]).Replace("'", "''"));
                        contentString = contentString.Replace("#" + lineNumber + "LASTRECEIVEDATE#", DBValueToCLRConverter.ToString(item["LASTRECEIVEDATE"]).Replace("'", "''"));
                        contentString = contentString.Replace("#" + lineNumber + "LASTRECEIVEPRICE#", DBValueToCLRConverter.ToString(item["LASTRECEIVEPRICE"]).Replace("'", "''"));
                        contentString = contentString.Replace("#" + lineNumber + "HSNSACCODE#", DBValueToCLRConverter.ToString(item["HSNSACCODE"]).Replace("'", "''"));
                        contentString = contentString.Replace("#" + lineNumber + "DESCRIPTION#", DBValueToCLRConverter.ToString(item["DESCRIPTION"]).Replace("'", "''"));

                        // Both counters count labels: printed for this row, totalPrintedLine for
                        // the whole run.
                        totalPrintedLine++;
                        printed++;
                        if (printed >= printQty) break;
                        if (lineNumber >= maxLines) break;
                    }
                    if (printed >= printQty)
                    {
                        // At the last label of the whole run, placeholders in the unused slots are
                        // removed so they don't print as literal text. lineNumber is then forced
                        // to maxLines so the partial page is flushed below.
                        if (totalPrintQty == totalPrintedLine)
                        {
                            for (int i = (lineNumber + 1); i <= maxLines; i++)
                            {
                                contentString = contentString.Replace("#" + (i) + "DIVISION#", "");
                                contentString = contentString.Replace("#" + (i) + "SECTION#", "");
                                contentString = contentString.Replace("#" + (i) + "DEPARTMENT#", "");
                                contentString = contentString.Replace("#" + (i) + "ARTICLECODE#", "");
                                contentString = contentString.Replace("#" + (i) + "ARTICLE#", "");
                                contentString = contentString.Replace("#" + (i) + "VENDOR#", "");
                                contentString = contentString.Replace("#" + (i) + "DOCNO#", "");
                                contentString = contentString.Replace("#" + (i) + "DOCDT#", "");
                                contentString = contentString.Replace("#" + (i) + "CAT1#", "");
                                contentString = contentString.Replace("#" + (i) + "CAT2#", "");
                                contentString = contentString.Replace("#" + (i) + "CAT3#", "");
                                contentString = contentString.Replace("#" + (i) + "CAT4#", "");
                                contentString = contentString.Replace("#" + (i) + "CAT5#", "");
                                contentString = contentString.Replace("#" + (i) + "CAT6#", "");
                                contentString = contentString.Replace("#" + (i) + "ITEMSHORTNAME#", "");
                                contentString = contentString.Replace("#" + (i) + "UOM#", "");
                                contentString = contentString.Replace("#" + (i) + "SALEFACTOR#", "");
                                contentString = contentString.Replace("#" + (i) + "BARCODE#", "");
                                contentString = contentString.Replace("#" + (i) + "ITEMCODE#", "");
                                contentString = contentString.Replace("#" + (i) + "MRP#", "");
                                contentString = contentString.Replace("#" + (i) + "RSP#", "");
                                contentString = contentString.Replace("#" + (i) + "RATE#", "");
                                contentString = contentString.Replace("#" + (i) + "DESC1#", "");
                                contentString = contentString.Replace("#" + (i) + "DESC2#", "");
                                contentString = contentString.Replace("#" + (i) + "DESC3#", "");
                                contentString = contentString.Replace("#" + (i) + "DESC4#", "");
                                contentString = contentString.Replace("#" + (i) + "DESC5#", "");
                                contentString = contentString.Replace("#" + (i) + "DESC6#", "");
                                contentString = contentString.Replace("#" + (i) + "NUM1#", "");
                                contentString = contentString.Replace("#" + (i) + "NUM2#", "");
                                contentString = contentString.Replace("#" + (i) + "NUM3#", "");
                                contentString = contentString.Replace("#" + (i) + "DIVISIONALIAS#", "");
                                contentString = contentString.Replace("#" + (i) + "SECTIONALIAS#", "");
                                contentString = contentString.Replace("#" + (i) + "DEPARTMENTALIAS#", "");
                                contentString = contentString.Replace("#" + (i) + "LASTRECEIVEDATE#", "");
                                contentString = contentString.Replace("#" + (i) + "LASTRECEIVEPRICE#", "");
                                contentString = contentString.Replace("#" + (i) + "HSNSACCODE#", "");
                                contentString = contentString.Replace("#" + (i) + "DESCRIPTION#", "");
                            }
                            lineNumber = maxLines;
                        }
                    }

                    // A page is complete. Its "<F>" lines are resolved, it may be sent straight to
                    // the printer, it is appended to the full output, and the template is reset
                    // for the next page.
                    if (maxLines == lineNumber)
                    {
                        try
                        {
                            // On a parse failure the page text is logged and saved to
                            // POSBarcodeErrorTextFile.txt. The exception is then raised again,
                            // ending the run, and the policy handler in btnPrint_Click receives
                            // it.
                            ParseSQLFunction(ref contentString);
                        }
                        catch(Exception ex)
                        {
                            Logger.LogToFile($"Error while parsing row output.\n{contentString}");
                            Logger.LogSeparator();
                            Logger.LogError(ex);
                            using (StreamWriter sw = new StreamWriter(Path.Combine(path, "POSBarcodeErrorTextFile.txt")))
                            {
                                sw.Write(contentString);
                            }
                            throw ex;
                        }
                        if (_printByRow==true )
                        {
                            try
                            {
                                // A failed send is only logged; the run goes on with the next
                                // page, and the user sees no message.
                                TextPrinter.SendStringToPrinter(_printer.PrinterName, contentString);
                            }
                            catch(Exception ex)
                            {
                                Logger.LogToFile($"Error while printing row output text.\n{contentString}");
                                Logger.LogSeparator();
                                Logger.LogError(ex);
                            }

                        }
                        // Pages are separated by a new line in the combined output.
                        outputtext = outputtext + contentString + Environment.NewLine;
                        contentString = controlString;
                        lineNumber = 0;
                    }

                    // A row that ends mid-page leaves lineNumber as it is, so the next row
                    // continues on the same page. The second test ends the run after the last
                    // label.
                    if (printed == printQty) break;
                    if (totalPrintQty == totalPrintedLine) break;
                }
            }

            // The combined output is written in either print mode, replacing any earlier file.
            using (StreamWriter sw = new StreamWriter(Path.Combine(path, "POSBarcodeTextFile.txt")))
            {
                sw.Write(outputtext);
            }

            // Batch mode sends everything in one job. The success message appears only in this
            // mode and only if sending did not throw; a failure is only logged.
            if (_printByRow == false)
            {
                try
                {
                    TextPrinter.SendStringToPrinter(_printer.PrinterName, outputtext);
                    WindowsHelper.ShowMessage("Print job sent to the printer successfully.", MessageBoxIcon.Information);
                }
                catch (Exception ex)
                {
                    Logger.LogToFile($"Error while printing row output text.\n{outputtext}");
                    Logger.LogSeparator();
                    Logger.LogError(ex);
                }
            }
        }

        /// <summary>
        /// Replaces each line starting with "&lt;F&gt;" by the value ParseSQL returns for that
        /// line, with "&lt;F&gt;" turned into "Select ". The reader walks the original text, so
        /// edits to the ref string don't change which lines are read. Replace swaps every
        /// occurrence of that line's text, and any later "&lt;F&gt;" inside the line also becomes
        /// "Select ".
        /// </summary>
        private void ParseSQLFunction(ref string strintToParse)
        {
            using (StringReader sReader = new StringReader(strintToParse))
            {
                string strLine;
                while ((strLine = sReader.ReadLine()) != null)
                {
                    if (strLine.StartsWith("<F>"))
                    {
                        string sqlIs = strLine.Replace("<F>", "Select ");
                        string result = _DAL.ParseSQL(sqlIs);
                        strintToParse = strintToParse.Replace(strLine, result);
                    }
                }
            }
        }

        /// <summary>
        /// Closes the host form with a Cancel result and prints nothing.
        /// </summary>
        void btnCancel_Click(object sender, EventArgs e)
        {
            try
            {
                _ui.FindForm().DialogResult = DialogResult.Cancel;
                _ui.FindForm().Close();
            }
            catch (Exception ex)
            {
                bool reThrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (reThrow)
                    throw;
            }
        }
    }
}
