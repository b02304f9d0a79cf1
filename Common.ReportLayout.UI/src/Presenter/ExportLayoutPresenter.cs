/*
 * Exports every allocated report layout into a folder the user picks. The folder button sets
 * LayoutPath and enables OK, and OK runs the export under the UI exception policy. For each
 * allocated layout the presenter looks up its name, category and printing mode and fetches the
 * layout bytes. It writes those bytes to a zip in the application temp path, extracts the zip into
 * a Temp subfolder that is wiped first, and copies the report files into LayoutPath according to
 * printing mode. Progress text accumulates in ExtractInfo and is pushed into the dialog's text box
 * around each layout. Every layout reuses the same temp zip and Temp folder, so layouts are
 * processed strictly one at a time.
 */
using VeldeBex;
using VeldeBex.Security;
using System;
using System.Data;
using System.IO;
using Ionic.Zip;
using System.Windows.Forms;
using VeldeBex.Windows.Forms;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using Microsoft.Practices.Unity;
using Common.Types.ReportLayout;

namespace Common.ReportLayout.UI.Presenter
{
    public class ExportLayoutPresenter : VeldeBex.Windows.Forms.CompositeUI.PresenterBase 
    {
    
        /// <summary>
        /// Resolved once from the container in the constructor and used for every layout lookup and
        /// byte fetch during export.
        /// </summary>
        private IReportLayout _reportLayout = null;
        private int _layoutId = 0;
        private string _layoutPath;
        /// <summary>
        /// Starts empty and grows by one progress line per layout; ExportLayouts clears it at the
        /// start of each run.
        /// </summary>
        private string _extractInfo="";
        private bool _isRunningParent = false;
        private xctlExportLayout _ui = null;
        public ExportLayoutPresenter()
        {
            // The base UI property holds the control; _ui keeps a typed reference so the handlers
            // can reach its buttons, folder dialog and text box.
            UI = new xctlExportLayout();
            _ui = (xctlExportLayout)UI;
            _reportLayout = Unity.Instance.Resolve<IReportLayout>();
            _ui.btnOk.Click += new EventHandler(btnOK_Click);
            _ui.btnCancel.Click += new EventHandler(btnClose_Click);
            _ui.btnSelect.Click += new EventHandler(btnSelectFolder_Click);

            // Without a registered detection service the flag stays false.
            if (Unity.Instance.IsRegistered<IParentChildDetectionService>())
            {
                IParentChildDetectionService parentChildDetectionService = Unity.Instance.Resolve<IParentChildDetectionService>();
                _isRunningParent = parentChildDetectionService.IsRunningAtParent();
            }
        }

        #region Properties

        public string LayoutPath
        {
            get { return _layoutPath; }
            set
            {
                _layoutPath = value;
                // Raises a change notice for LayoutPath; the move methods read this property as
                // their copy destination, so it must be set before ExportLayouts runs.
                OnPropertyChanged("LayoutPath");
            }
        }

        public string ExtractInfo
        {
            get { return _extractInfo; }
            set
            {
                _extractInfo = value;
                OnPropertyChanged("ExtractInfo");
            }
        }
        #endregion
     

        public void ExportLayouts()
        {
            string layoutName = "";  DataSet _dsLayoutInfo = null; int refCode = 0; byte[] layoutData = null;  int layoutId=0; string printingMode="";string category = "";
            
            DataSet dsAllocatedLayouts= _reportLayout.GetAllocatedReportLayouts();
            ExtractInfo = "";
            // Each row of the first table is one allocated layout; an empty table skips the loop
            // but still shows the success message.
            foreach (DataRow dr in dsAllocatedLayouts.Tables[0].Rows)
            {
              refCode = DBValueToCLRConverter.ToInt(dr["RefCode"], 0);
              // Only the first row of the lookup result is read, so a ref code that returns no
              // rows throws before anything is written for that layout.
              _dsLayoutInfo= _reportLayout.GetLayout(refCode);
              layoutName = DBValueToCLRConverter.ToString(_dsLayoutInfo.Tables[0].Rows[0]["LayoutName"], "");
              category = DBValueToCLRConverter.ToString(_dsLayoutInfo.Tables[0].Rows[0]["Category"], "");
              layoutId= DBValueToCLRConverter.ToInt(_dsLayoutInfo.Tables[0].Rows[0]["LayoutId"], 0);
              printingMode=DBValueToCLRConverter.ToString(_dsLayoutInfo.Tables[0].Rows[0]["PrintingMode"], "");
              ExtractInfo += "Extracting layout "+ layoutName+"... ";
              // The text box is refreshed before and after each layout, so each progress line
              // reads "Extracting layout X... " and then gains "Extracted". Example: layouts A and
              // B end as "Extracting layout A... Extracted\nExtracting layout B... Extracted\n".
              _ui.rtbExtractInfo.Text = ExtractInfo;
              layoutData = _reportLayout.ExportAllocatedLayouts(_layoutPath, dr);
              // The category is passed as the report type that decides destination file names in
              // the move methods. An exception from any layout stops the loop, and layouts copied
              // before it stay in place.
              ExtractReportLayout(layoutData, printingMode, LayoutPath, layoutName, category);
              ExtractInfo+="Extracted \n";
              _ui.rtbExtractInfo.Text = ExtractInfo;
            }
            WindowsHelper.ShowMessage("Layout saved successfully at " + _layoutPath, MessageBoxIcon.Exclamation);
        }

        public bool EnableExport
        {
            get {
                // Export is allowed only once a non-empty folder path has been chosen.
                if (string.IsNullOrEmpty(_layoutPath))
                    return false;
                else
                    return true;
            }
        }

        public void ExtractReportLayout(byte[] layoutData, string printingMode, string path, string layoutName, string reportType)
        {
            // A fixed scratch folder is reused for every layout; deleting it recursively first
            // keeps files left by a previous layout out of this one's copy step.
            string extractedFileLocation = Path.Combine(VeldeBex.AppContext.ApplicationTempPath, "Temp");

            if (Directory.Exists(extractedFileLocation))
            {
                Logger.LogToFile(string.Format("Cleaning up directory {0}...", extractedFileLocation));
                Directory.Delete(extractedFileLocation, true);
            }

            Directory.CreateDirectory(extractedFileLocation);

            // The zip file we want to extract needs to physically exist before Ionic can unzip it.
            //
            // To facilitate this, we will write the binary stream of our report layout to a temporary .ZIP file and unzip that...
            string zipFileName = string.Empty;
            // The same zip name is reused for every layout, and FileMode.Create in WriteToZipFile
            // overwrites the previous file.
            zipFileName = Path.Combine(VeldeBex.AppContext.ApplicationTempPath, "SuppliedLayout.zip");

            Logger.LogToFile(string.Format("Writing binary stream of supplied layout to {0}...", zipFileName));

            WriteToZipFile(layoutData, zipFileName);

            // Extract the zip we just wrote to a temporary location so that we can do further processing...
            try
            {
                ExtractZipFile(zipFileName, extractedFileLocation);
            }
            catch (Exception zipEx)
            {
                // Any extraction failure becomes a general exception whose text embeds the
                // original message; only that message text is carried over.
                Exception newEx = new Exception("File is Corrupted." + Environment.NewLine + Environment.NewLine + "Reason: " + Environment.NewLine + zipEx.Message);
                throw newEx;
            }

            int pathCut = extractedFileLocation.Length + 1;
            // Printing modes "G" and "T" pick the copy routine; any other code extracts the files
            // but copies nothing and raises no error. Both routines write into LayoutPath rather
            // than the path argument.
            if (printingMode == "G")
            {
                Logger.LogToFile(string.Format("Moving graphics reports..."));
                MoveGraphicsReports(extractedFileLocation, layoutName, reportType);
                Logger.LogToFile(string.Format("Graphics reports moved."));
            }
            else if (printingMode == "T")
            {
                Logger.LogToFile(string.Format("Moving text reports..."));
                MoveTextReports(extractedFileLocation, layoutName, reportType);
                Logger.LogToFile(string.Format("Text reports moved."));
            }
        }

        private static void WriteToZipFile(byte[] bytes, string zipFileName)
        {
            // FileMode.Create creates the file or truncates an existing one, and closing the
            // writer also closes the file stream. A null byte array makes Write throw.
            FileStream fs = new FileStream(zipFileName, FileMode.Create, FileAccess.Write);
            BinaryWriter bw = new BinaryWriter(fs);

            bw.Write(bytes);
            bw.Close();
        }

        private static void ExtractZipFile(string zipFile, string extractLocation)
        {
            // Takes the parent folder of the extract location, which is everything before the last
            // separator; a location without one makes Substring throw.
            string extractPath = extractLocation.Substring(0, extractLocation.LastIndexOf(Path.DirectorySeparatorChar));
            // When zipFile is a rooted path, Path.Combine returns it unchanged and extractPath has
            // no effect on which zip is read.
            string zip = Path.Combine(extractPath, zipFile);

            using (ZipFile z = ZipFile.Read(zip))
            {
                // Files of the same name already in the extract folder are overwritten without
                // prompting.
                z.ExtractAll(extractLocation, ExtractExistingFileAction.OverwriteSilently);
            }
        }

        /// <summary>
        /// Deletes the top-level .xml and .jpg files, then copies every remaining file from all
        /// subfolders flat into path under its own name. Same-named files from different subfolders
        /// therefore target one destination.
        /// </summary>
        private static void MoveGraphicsReports(string sourceFolder, string path)
        {
            string[] filesToDelete = Directory.GetFiles(sourceFolder, "*.xml");
            foreach (string fileName in filesToDelete)
                Utilities.DeleteFile(fileName, true);

            filesToDelete = Directory.GetFiles(sourceFolder, "*.jpg");
            foreach (string fileName in filesToDelete)
                Utilities.DeleteFile(fileName, true);

            string destination = Path.Combine(VeldeBex.AppContext.ApplicationTempPath, "Reports");

            string[] reportFiles = Directory.GetFiles(sourceFolder, "*.*", SearchOption.AllDirectories);
            string destinationFile = "";
            foreach (string reportFile in reportFiles)
            {
                destinationFile = Path.Combine(path, Path.GetFileName(reportFile));
                Utilities.CopyFile(reportFile, destinationFile, true, true);
            }

        }

        /// <summary>
        /// Uses the same clean-up as the static graphics variant, but copies the files flat into
        /// the application folder.
        /// </summary>
        private static void MoveTextReports(string sourceFolder)
        {
            string[] filesToDelete = Directory.GetFiles(sourceFolder, "*.xml");
            foreach (string fileName in filesToDelete)
                Utilities.DeleteFile(fileName, true);

            filesToDelete = Directory.GetFiles(sourceFolder, "*.jpg");
            foreach (string fileName in filesToDelete)
                Utilities.DeleteFile(fileName, true);

            string destination = VeldeBex.AppContext.ApplicationPath;

            string[] reportFiles = Directory.GetFiles(sourceFolder, "*.*", SearchOption.AllDirectories);
            string destinationFile = "";
            foreach (string reportFile in reportFiles)
            {
                destinationFile = Path.Combine(destination, Path.GetFileName(reportFile));
                Utilities.CopyFile(reportFile, destinationFile, true, true);
            }
        }

        private void MoveGraphicsReports(string sourceFolder, string reportlayoutName, string reportType)
        {
            // Only files directly in the extracted folder are deleted, because GetFiles without a
            // search option searches the top level only. The .rpt search below includes
            // subfolders.
            string[] filesToDelete = Directory.GetFiles(sourceFolder, "*.xml");
            foreach (string fileName in filesToDelete)
                Utilities.DeleteFile(fileName, true);

            filesToDelete = Directory.GetFiles(sourceFolder, "*.jpg");
            foreach (string fileName in filesToDelete)
                Utilities.DeleteFile(fileName, true);

            filesToDelete = Directory.GetFiles(sourceFolder, "*.zip");
            foreach (string fileName in filesToDelete)
                Utilities.DeleteFile(fileName, true);

            string[] reportFiles = Directory.GetFiles(sourceFolder, "*.rpt", SearchOption.AllDirectories);
            string destinationFile = "";
            foreach (string reportFile in reportFiles)
            {
                // The category is compared case-insensitively. For "Invoice" or "POSOrder", every
                // .rpt is renamed after the layout, so layout "ShopA" with category "invoice"
                // gives LayoutPath\ShopA.rpt; other categories keep the original file name.
                // Several .rpt files under these categories all target the same name.
                if (reportType.ToUpper() == "INVOICE" || reportType.ToUpper() == "POSORDER")
                    destinationFile = Path.Combine(LayoutPath, reportlayoutName + ".rpt");
                else
                    destinationFile = Path.Combine(LayoutPath, Path.GetFileName(reportFile));
                Utilities.CopyFile(reportFile, destinationFile, true, true);
            }

        }

        private void MoveTextReports(string sourceFolder, string posReportLayoutName, string reportType)
        {
            string[] filesToDelete = Directory.GetFiles(sourceFolder, "*.xml");
            foreach (string fileName in filesToDelete)
                Utilities.DeleteFile(fileName, true);

            filesToDelete = Directory.GetFiles(sourceFolder, "*.jpg");
            foreach (string fileName in filesToDelete)
                Utilities.DeleteFile(fileName, true);

            filesToDelete = Directory.GetFiles(sourceFolder, "*.zip");
            foreach (string fileName in filesToDelete)
                Utilities.DeleteFile(fileName, true);

            // Text reports go to the chosen export folder in LayoutPath.
            string destination = LayoutPath;

            string[] reportFiles = Directory.GetFiles(sourceFolder, "*.*", SearchOption.AllDirectories);
            string destinationFile = "";
            foreach (string reportFile in reportFiles)
            {
                // EndsWith is case-sensitive here, so a ".RPT" file skips the renaming and keeps
                // its own name.
                if (reportFile.EndsWith(".rpt"))
                {
                    // Unlike the graphics branch, report types are matched case-sensitively.
                    // "GVBill" writes GVInvoice.rpt, "POSInvoice" and "POSOrder" use the layout
                    // name, and an unmatched type such as "gvbill" keeps the file's own name.
                    switch (reportType)
                    {
                        case "GVBill":
                            {
                                destinationFile = Path.Combine(destination, "GVInvoice.rpt");
                                break;
                            }
                        case "DepositBill":
                            {
                                destinationFile = Path.Combine(destination, "DepositBill.rpt");
                                break;
                            }
                        case "RefundBill":
                            {
                                destinationFile = Path.Combine(destination, "RefundBill.rpt");
                                break;
                            }
                        case "PTCBill":
                            {
                                destinationFile = Path.Combine(destination, "PettyCashBill.rpt");
                                break;
                            }
                        case "GRT":
                            {
                                destinationFile = Path.Combine(destination, "GRTDocument.rpt");
                                break;
                            }
                        case "POSInvoice":
                            {
                                destinationFile = Path.Combine(destination, posReportLayoutName + ".rpt"); 
                                break;
                            }
                        case "VoidPOSBill":
                            {
                                destinationFile = Path.Combine(destination, "POSVoidBill.rpt");
                                break;
                            }
                        case "POSOrder":
                            {
                                destinationFile = Path.Combine(destination, posReportLayoutName+".rpt");
                                break;
                            }
                        case "DeliverySlip":
                            {
                                destinationFile = Path.Combine(destination, "DeliverySlip.rpt");
                                break;
                            }
                        case "DeliverySlipVoid":
                            {
                                destinationFile = Path.Combine(destination, "DeliverySlipVoid.rpt");
                                break;
                            }
                        default:
                            {
                                destinationFile = Path.Combine(destination, Path.GetFileName(reportFile));
                                break;
                            }
                    }

                }
                else
                {
                    // Files other than reports are copied flat under their own names next to the
                    // reports.
                    destinationFile = Path.Combine(destination, Path.GetFileName(reportFile));
                }
                Utilities.CopyFile(reportFile,destinationFile, true, true);
            }

        }


        #region Event Handlers

        private void btnClose_Click(object sender, EventArgs e)
        {
            // Closes the hosting form without exporting anything.
            _ui.FindForm().Close();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                ExportLayouts();
            }
            catch (Exception ex)
            {
                // Failures go through the "WinFormUIPolicy" exception policy; the exception is
                // rethrown with its original stack only when the policy asks for it.
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                    throw;

            }

        }

        private void btnSelectFolder_Click(object sender, EventArgs e)
        {
            try
            {
                // The dialog result is ignored and SelectedPath decides the outcome. The dialog
                // keeps its last selection, so cancelling after an earlier choice leaves that path
                // set and OK enabled, while cancelling with no prior choice disables OK.
                _ui.fbdLayoutPath.ShowDialog();
                if (!string.IsNullOrEmpty(_ui.fbdLayoutPath.SelectedPath))
                {
                    this.LayoutPath = _ui.fbdLayoutPath.SelectedPath;
                    _ui.btnSelect.Text = _ui.fbdLayoutPath.SelectedPath;
                    _ui.btnOk.Enabled = true; 
                    }
                else
                {
                    _ui.btnOk.Enabled = false;
                }
            }

            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                    throw;
            }
        }

        #endregion


    }
}
