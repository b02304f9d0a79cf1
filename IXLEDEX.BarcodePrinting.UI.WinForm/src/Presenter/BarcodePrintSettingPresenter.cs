/*
 * Turns a table of items with print quantities into barcode label text by filling a control-file
 * template and sends it to a chosen printer as raw text. The constructor builds the settings UI,
 * wires its events and empties the temp folder that receives the generated text files. LoadData
 * must be called before printing, since the print button reads the table it stores. The
 * control-file, printer and print-mode handlers fill the fields that btnPrint_Click checks before
 * GenerateTextFile lays the barcodes out row by row and resolves "<F>" lines through the data
 * access layer in ParseSQLFunction.
 */
using System;
using System.Data;
using System.Windows.Forms;
using VeldeBex;
using VeldeBex.Windows.Forms.CompositeUI;
using DevExpress.XtraEditors.Controls;
using System.Drawing.Printing;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using VeldeBex.Windows.Forms;
using System.IO;
using NPOS.Types.DataAccess;
using Microsoft.Practices.Unity;
using System.Linq;
using VeldeBex.Windows.Forms.Printing;
using AppContext = VeldeBex.AppContext;

namespace IXLEDEX.BarcodePrinting.UI.WinForm.Presenter
{
    /// <summary>
    /// Presenter for the barcode print settings control; it owns the control and keeps the state
    /// chosen there until a print is started.
    /// </summary>
    public class BarcodePrintSettingPresenter : PresenterBase
    {
        /// <summary>
        /// Folder for the generated text files, set in the constructor under the application temp
        /// path.
        /// </summary>
        string path = string.Empty;

        /// <summary>
        /// Items to print; each row needs a PrintQty column plus every column that GenerateTextFile
        /// substitutes.
        /// </summary>
        DataTable _dstItemsToPrint;
        /// <summary>
        /// Full path of the chosen .ctl template; empty means none is chosen and printing is
        /// refused.
        /// </summary>
        string _barcodeControlFile;
        string _printerName;
        /// <summary>
        /// Target printer; null until picked, in which case btnPrint_Click asks for one before
        /// printing.
        /// </summary>
        PrinterSettings _printer;
        xctlPrintSetting _ui;
        /// <summary>
        /// False by default, so the whole output goes to the printer as one job unless the
        /// print-mode option changes it.
        /// </summary>
        bool _printByRow;
        /// <summary>
        /// Used only by ParseSQLFunction to turn "&lt;F&gt;" template lines into text.
        /// </summary>
        IBarcodePrintingDataAccess _DAL;

        public BarcodePrintSettingPresenter()
        {
            base.UI = new xctlPrintSetting();
            _ui = (xctlPrintSetting)this.UI;

            // Resolved from the Unity container, so the concrete data access class depends on the
            // container setup.
            _DAL = VeldeBex.Unity.Instance.Resolve<IBarcodePrintingDataAccess>();

            _ui.txtSelectPrinter.ButtonClick += new ButtonPressedEventHandler(txtSelectPrinter_ButtonClick);
            _ui.txtControlFile.ButtonClick += new ButtonPressedEventHandler(txtControlFile_ButtonClick);
            _ui.radPrintPropertyInSearchByItem.SelectedIndexChanged += new EventHandler(radPrintPropertyInSearchByItem_SelectedIndexChanged);
            _ui.btnPrint.Click += new EventHandler(btnPrint_Click);
            _ui.btnCancel.Click += new EventHandler(btnCancel_Click);

            //Delete old temp files
            this.path = Path.Combine(AppContext.ApplicationTempPath, "BarcodePrint");
            // The folder is created on first use; otherwise files left by earlier sessions are
            // deleted, so only this session's output and error files remain there.
            if (!Directory.Exists(this.path))
                Directory.CreateDirectory(this.path);
            else
            {
                Logger.LogToFile($"Cleaning up directory {this.path}...");
                // Only files directly in the folder are deleted; subfolders are left alone.
                Directory.GetFiles(this.path).ToList().ForEach(File.Delete);
            }
        }

        /// <summary>
        /// Stores the table for printing and shows the total barcode count and item count. With an
        /// empty table the labels keep their previous text.
        /// </summary>
        public void LoadData(DataTable itemsToPrint)
        {
            _dstItemsToPrint = itemsToPrint;
            // The labels are set only for a non-empty table; Sum over no rows has no value to
            // show.
            if (_dstItemsToPrint.Rows.Count > 0)
            {
                // Total of PrintQty across all rows, i.e. the number of labels, not the number of
                // items.
                _ui.lblBarcodestoprint.Text = DBValueToCLRConverter.ToString(_dstItemsToPrint.Compute("Sum(PrintQty)", ""));
                _ui.lblItemsToPrint.Text = DBValueToCLRConverter.ToString(_dstItemsToPrint.Rows.Count);
            }
        }

        /// <summary>
        /// Lets the user pick a .ctl template file and shows its path in the text box.
        /// </summary>
        void txtControlFile_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            try
            {
                // Cleared before the dialog opens, so cancelling it also removes any earlier
                // choice and empties the text box.
                _barcodeControlFile = string.Empty;
                OpenFileDialog ofdLogFile = new OpenFileDialog();
                ofdLogFile.Title = "Select Control File";
                ofdLogFile.InitialDirectory = @"c:\";
                ofdLogFile.Filter = "Control files(*.ctl)|*.ctl";
                ofdLogFile.RestoreDirectory = true;
                if (ofdLogFile.ShowDialog() == DialogResult.OK)
                {
                    _barcodeControlFile = ofdLogFile.FileName;
                }
                // Runs whether or not the dialog was confirmed, keeping the text box in step with
                // the field.
                _ui.txtControlFile.Text = _barcodeControlFile;
            }
            catch (Exception ex)
            {
                // The Enterprise Library policy decides how the error is handled; a true result
                // means the exception is rethrown.
                if (ExceptionPolicy.HandleException(ex, "WinFormUIPolicy"))
                    throw;
            }
        }

        /// <summary>
        /// Lets the user pick the printer. Cancelling keeps the printer chosen before.
        /// </summary>
        void txtSelectPrinter_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            try
            {
                PrintDialog prDialog = new PrintDialog();
                PrintDocument printDocument = new PrintDocument();
                prDialog.UseEXDialog = true;
                prDialog.AllowSelection = false;
                prDialog.AllowCurrentPage = false;
                prDialog.AllowSelection = false;
                prDialog.AllowSomePages = false;
                prDialog.ShowNetwork = true;
                // Collation is turned off because the output is sent as raw text, not paged.
                prDialog.PrinterSettings.Collate = false;
                DialogResult result = prDialog.ShowDialog();
                // Only a confirmed dialog replaces the stored printer settings and the printer
                // name shown.
                if (result == System.Windows.Forms.DialogResult.OK)
                {
                    _printer = prDialog.PrinterSettings;
                    _ui.txtSelectPrinter.Text = _printer.PrinterName;
                }
            }
            catch (Exception ex)
            {
                if (ExceptionPolicy.HandleException(ex, "WinFormUIPolicy"))
                    throw;
            }
        }

        /// <summary>
        /// Sets the print mode: an edit value of 1 sends everything as one job, any other value
        /// sends each finished row on its own.
        /// </summary>
        void radPrintPropertyInSearchByItem_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // The value is converted to an int first, so an empty or null edit value falls
                // through to row-by-row printing.
                if (DBValueToCLRConverter.ToInt(_ui.radPrintPropertyInSearchByItem.EditValue) == 1)
                    _printByRow = false;
                else
                    _printByRow = true;
            }
            catch (Exception ex)
            {
                if (ExceptionPolicy.HandleException(ex, "WinFormUIPolicy"))
                    throw;
            }
        }

        /// <summary>
        /// Checks for a template and a printer, asks for confirmation and then builds and sends the
        /// output.
        /// </summary>
        private void btnPrint_Click(object sender, EventArgs e)
        {
            try
            {
                // A template is required before anything else, because GenerateTextFile reads its
                // layout from it.
                if (string.IsNullOrEmpty(_barcodeControlFile))
                {
                    WindowsHelper.ShowMessage("Select control file to print barcode", MessageBoxIcon.Hand);
                    return;
                }

                // With no printer chosen yet, a print dialog is shown here; cancelling it stops
                // the print.
                if (_printer == null)
                {
                    PrintDialog prDialog = new PrintDialog();
                    prDialog.UseEXDialog = true;
                    prDialog.AllowSelection = false;
                    prDialog.AllowSomePages = false;
                    prDialog.PrintToFile = false;
                    prDialog.ShowNetwork = false;
                    DialogResult result = prDialog.ShowDialog();
                    if (result == System.Windows.Forms.DialogResult.OK)
                        _printer = prDialog.PrinterSettings;
                    else
                        return;
                }

                // The default button is No, so pressing Enter does not start printing.
                if (WindowsHelper.ShowMessage("Are you sure to print the barcodes?", MessageBoxIcon.Question, MessageBoxButtons.YesNo, MessageBoxDefaultButton.Button2)
                    != System.Windows.Forms.DialogResult.Yes)
                    return;

                // A missing or empty template file, or a first line too short to hold a number
                // after three characters, throws here and is passed to the exception policy below.
                GenerateTextFile(_barcodeControlFile, _dstItemsToPrint);
            }
            catch (Exception ex)
            {
                if (ExceptionPolicy.HandleException(ex, "WinFormUIPolicy"))
                    throw;
            }
        }

        /// <summary>
        /// Fills the template once per printed row with up to barcodePerRow labels, resolves its
        /// "&lt;F&gt;" lines and collects all rows into one text written to the temp folder. For
        /// example, with 3 labels per row and items A (qty 2) and B (qty 2), row one holds A, A, B
        /// and row two holds B with slots 2 and 3 blanked.
        /// </summary>
        private void GenerateTextFile(string controlFile, DataTable itemTable)
        {
            string controlFileData = "";
            string rowOutput = "";
            string printOutput = "";

            int barcodePerRow = 0;
            // Total labels expected; the loop compares it with printedQty to know when the last
            // label has been placed and the last row must be closed.
            int barcodeQty = DBValueToCLRConverter.ToInt(itemTable.Compute("Sum(PrintQty)", "PrintQty Is not null"));

            // Rows with a null, zero or negative PrintQty are skipped.
            DataRow[] rowsToPrint = itemTable.Select("PrintQty > 0");

            if (rowsToPrint.Length == 0)
                WindowsHelper.ShowMessage("No item is selected with non zero quantity. Nothing to print.", MessageBoxIcon.Hand);
            else
            {
                using (var reader = new StreamReader(controlFile))
                {
                    // The first template line holds the layout setting; its first three characters
                    // are skipped and the rest is read as the number of labels per row, e.g. a
                    // line "abc4" gives 4.
                    string strBarPerRow = reader.ReadLine().Trim();
                    // A first line without a whole number after the third character makes
                    // Convert.ToInt32 throw.
                    barcodePerRow = Convert.ToInt32(strBarPerRow.Substring(3));
                    controlFileData = reader.ReadToEnd();
                    reader.Close();
                }

                // Everything after the first line is the template for one printed row; it is reset
                // from controlFileData after each row is finished.
                rowOutput = controlFileData;

                // Current slot within the row being filled; it carries over between items, so one
                // row can hold labels of several items.
                int tmpBarcodePerRow = 0; //To keep track of rows/barcodes printed per row
                int printedQty = 0; //To keep track of barcode qty printed
                bool rowPrintFailed = false; //To keep track of rows that could not be printed

                // Each pass handles one item and keeps placing its labels until its quantity is
                // used up, starting new rows as needed.
                foreach (DataRow itemRow in rowsToPrint)
                {
                    int itemCounter = 0;
                    int itemBarcodeQty = DBValueToCLRConverter.ToInt(itemRow["PrintQty"]);

                    // Each pass of this loop fills the current row until either the item runs out
                    // or the row is full.
                    do
                    {
                        while (true)
                        {
                            // Slots are numbered from 1, matching placeholders such as
                            // "#1BARCODE#", "#2BARCODE#" in the template.
                            tmpBarcodePerRow += 1;

                            // Replaces only the placeholders for the current slot. The closing "#"
                            // keeps tokens like "#1ARTICLE#" and "#1ARTICLECODE#" apart. Note that
                            // "#nDOCDT#" is filled from the DOCDATE column.
                            rowOutput = rowOutput.Replace("#" + tmpBarcodePerRow + "DIVISION#", DBValueToCLRConverter.ToString(itemRow["DIVISION"]))
                                .Replace("#" + tmpBarcodePerRow + "SECTION#", DBValueToCLRConverter.ToString(itemRow["SECTION"]))
                                .Replace("#" + tmpBarcodePerRow + "DEPARTMENT#", DBValueToCLRConverter.ToString(itemRow["DEPARTMENT"]))
                                .Replace("#" + tmpBarcodePerRow + "ARTICLECODE#", DBValueToCLRConverter.ToString(itemRow["ARTICLECODE"]))
                                .Replace("#" + tmpBarcodePerRow + "ARTICLE#", DBValueToCLRConverter.ToString(itemRow["ARTICLE"]))
                                .Replace("#" + tmpBarcodePerRow + "VENDOR#", DBValueToCLRConverter.ToString(itemRow["VENDOR"]))
                                .Replace("#" + tmpBarcodePerRow + "DOCNO#", DBValueToCLRConverter.ToString(itemRow["DOCNO"]))
                                .Replace("#" + tmpBarcodePerRow + "DOCDT#", DBValueToCLRConverter.ToString(itemRow["DOCDATE"]))
                                .Replace("#" + tmpBarcodePerRow + "CAT1#", DBValueToCLRConverter.ToString(itemRow["CAT1"]))
                                .Replace("#" + tmpBarcodePerRow + "CAT2#", DBValueToCLRConverter.ToString(itemRow["CAT2"]))
                                .Replace("#" + tmpBarcodePerRow + "CAT3#", DBValueToCLRConverter.ToString(itemRow["CAT3"]))
                                .Replace("#" + tmpBarcodePerRow + "CAT4#", DBValueToCLRConverter.ToString(itemRow["CAT4"]))
                                .Replace("#" + tmpBarcodePerRow + "CAT5#", DBValueToCLRConverter.ToString(itemRow["CAT5"]))
                                .Replace("#" + tmpBarcodePerRow + "CAT6#", DBValueToCLRConverter.ToString(itemRow["CAT6"]))
                                .Replace("#" + tmpBarcodePerRow + "ITEMSHORTNAME#", DBValueToCLRConverter.ToString(itemRow["ITEMSHORTNAME"]))
                                .Replace("#" + tmpBarcodePerRow + "UOM#", DBValueToCLRConverter.ToString(itemRow["UOM"]))
                                .Replace("#" + tmpBarcodePerRow + "SALEFACTOR#", DBValueToCLRConverter.ToString(itemRow["SALEFACTOR"]))
                                .Replace("#" + tmpBarcodePerRow + "BARCODE#", DBValueToCLRConverter.ToString(itemRow["BARCODE"]))
                                .Replace("#" + tmpBarcodePerRow + "ITEMCODE#", DBValueToCLRConverter.ToString(itemRow["ITEMCODE"]))
                                .Replace("#" + tmpBarcodePerRow + "MRP#", DBValueToCLRConverter.ToString(itemRow["MRP"]))
                                .Replace("#" + tmpBarcodePerRow + "RSP#", DBValueToCLRConverter.ToString(itemRow["RSP"]))
                                .Replace("#" + tmpBarcodePerRow + "RATE#", DBValueToCLRConverter.ToString(itemRow["RATE"]));

                            printedQty += 1;
                            itemCounter += 1;
                            // The item check comes first, so a row that fills up exactly as the
                            // item ends is handled by the code after this loop.
                            if (itemCounter >= itemBarcodeQty)
                                break;
                            if (tmpBarcodePerRow >= barcodePerRow)
                                break;
                        }

                        // When the last label of the whole job lands before the row is full, the
                        // unused slots are blanked and the row is marked full so it still gets
                        // printed.
                        if (itemCounter >= itemBarcodeQty)
                        {
                            // If other items remain, the row stays open and the next item
                            // continues filling it.
                            if (printedQty == barcodeQty) //Reached Row Limit, But All the barcodes printed. Keep row part empty
                            {
                                // E.g. with 3 slots per row and the last label in slot 1, slots 2
                                // and 3 have all their placeholders replaced with empty text.
                                for (int i = tmpBarcodePerRow + 1; i <= barcodePerRow; i++)
                                {
                                    rowOutput = rowOutput.Replace("#" + i + "DIVISION#", "")
                                    .Replace("#" + i + "SECTION#", "")
                                    .Replace("#" + i + "DEPARTMENT#", "")
                                    .Replace("#" + i + "ARTICLECODE#", "")
                                    .Replace("#" + i + "ARTICLE#", "")
                                    .Replace("#" + i + "VENDOR#", "")
                                    .Replace("#" + i + "DOCNO#", "")
                                    .Replace("#" + i + "DOCDT#", "")
                                    .Replace("#" + i + "CAT1#", "")
                                    .Replace("#" + i + "CAT2#", "")
                                    .Replace("#" + i + "CAT3#", "")
                                    .Replace("#" + i + "CAT4#", "")
                                    .Replace("#" + i + "CAT5#", "")
                                    .Replace("#" + i + "CAT6#", "")
                                    .Replace("#" + i + "ITEMSHORTNAME#", "")
                                    .Replace("#" + i + "UOM#", "")
                                    .Replace("#" + i + "SALEFACTOR#", "")
                                    .Replace("#" + i + "BARCODE#", "")
                                    .Replace("#" + i + "ITEMCODE#", "")
                                    .Replace("#" + i + "MRP#", "")
                                    .Replace("#" + i + "RSP#", "")
                                    .Replace("#" + i + "RATE#", "");
                                }
                                // Forcing the slot counter to the row size makes the check below
                                // close and print this partial row.
                                tmpBarcodePerRow = barcodePerRow;
                            }
                        }

                        // A row is closed only when all its slots are used or were blanked above.
                        if (tmpBarcodePerRow == barcodePerRow)
                        {
                            try
                            {
                                // Runs before printing so the printed text contains the results of
                                // the "<F>" lines, not the lines themselves.
                                ParseSQLFunction(ref rowOutput);
                            }
                            catch (Exception exParse)
                            {
                                Logger.LogToFile("Error while parsing row output.\n" + rowOutput);
                                Logger.LogSeparator();
                                Logger.LogError(exParse);

                                // The failing row text is saved to the temp folder so the template
                                // can be checked after the error.
                                using (StreamWriter sw = new StreamWriter(Path.Combine(this.path, "POSBarcodeErrorTextFile.txt")))
                                {
                                    sw.Write(rowOutput);
                                }

                                // Rethrowing stops the whole job; btnPrint_Click passes the error
                                // to the exception policy.
                                throw exParse;
                            }

                            // In row mode each finished row is sent on its own; a failed row is
                            // noted and the remaining rows are still processed.
                            if (_printByRow)
                            {
                                try
                                {
                                    if (!TextPrinter.SendStringToPrinter(_printer.PrinterName, rowOutput))
                                        rowPrintFailed = true;
                                }
                                catch (Exception ex)
                                {
                                    Logger.LogToFile("Error while printing row output text.\n" + rowOutput);
                                    Logger.LogSeparator();
                                    Logger.LogError(ex);
                                    rowPrintFailed = true;
                                }
                            }

                            // Rows are collected in row mode too, so the text file always holds
                            // the full output.
                            printOutput = printOutput + rowOutput + Environment.NewLine;
                            // The next row starts from a fresh copy of the template with slot
                            // numbering restarted at 1.
                            rowOutput = controlFileData;
                            tmpBarcodePerRow = 0;
                        }
                    }
                    while (itemCounter != itemBarcodeQty && printedQty != barcodeQty);
                }

                // One combined warning is shown after all rows, instead of one message per failed
                // row.
                if (rowPrintFailed)
                    WindowsHelper.ShowMessage("Some barcode rows could not be printed. Please check the printer and the log.", MessageBoxIcon.Hand);

                // Overwrites the output file each run with the full text, whatever the print mode.
                using (StreamWriter sw2 = new StreamWriter(Path.Combine(this.path, "POSBarcodeTextFile.txt")))
                {
                    sw2.Write(printOutput);
                }

                // In single-job mode the whole output is sent here at once and the user is told
                // whether it reached the printer.
                if (!_printByRow)
                {
                    try
                    {
                        if (TextPrinter.SendStringToPrinter(_printer.PrinterName, printOutput))
                            WindowsHelper.ShowMessage("Print job sent to the printer successfully.", MessageBoxIcon.Asterisk);
                        else
                            WindowsHelper.ShowMessage("Barcodes could not be printed. Please check the printer and the log.", MessageBoxIcon.Hand);
                    }
                    catch (Exception ex)
                    {
                        Logger.LogToFile("Error while printing row output text.\n" + printOutput);
                        Logger.LogSeparator();
                        Logger.LogError(ex);
                        WindowsHelper.ShowMessage("Barcodes could not be printed. Please check the printer and the log.", MessageBoxIcon.Hand);
                    }
                }
            }
        }

        /// <summary>
        /// Replaces each template line starting with "&lt;F&gt;" by the text the data access layer
        /// returns for it, with "&lt;F&gt;" turned into "Select ". The string is changed through
        /// the ref parameter.
        /// </summary>
        void ParseSQLFunction(ref string strintToParse)
        {
            using (var reader = new StringReader(strintToParse))
            {
                string textLine = "";
                // The reader keeps the string it was given, so replacing text in strintToParse
                // does not change which lines are read.
                while ((textLine = reader.ReadLine()) != null)
                {
                    if (textLine.StartsWith("<F>"))
                    {
                        // Every "<F>" in the line is replaced, not just the leading one.
                        string selectStatement = textLine.Replace("<F>", "Select ");
                        string strReplacementLine = _DAL.ParseSQL(selectStatement);
                        // All identical copies of the line in the row are replaced with the same
                        // result.
                        strintToParse = strintToParse.Replace(textLine, strReplacementLine);
                    }
                }
            }
        }

        /// <summary>
        /// Closes the host form with a Cancel result so the caller can tell that nothing was
        /// printed from here.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            try
            {
                // The result is set before Close so it is in place when the form closes.
                base.UI.FindForm().DialogResult = System.Windows.Forms.DialogResult.Cancel;
                base.UI.FindForm().Close();
            }
            catch (Exception ex)
            {
                if (ExceptionPolicy.HandleException(ex, "WinFormUIPolicy"))
                    throw;
            }
        }
    }
}
