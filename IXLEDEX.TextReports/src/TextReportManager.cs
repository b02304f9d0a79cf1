/*
 * Prints text-mode reports to the default printer. The layout-based overloads build an
 * assembly-qualified class name and hand off to the string overloads. One string overload receives
 * a ready DataSet, and the other fetches one from an IReportDataService resolved by report name
 * through Unity. Each path validates its input, picks a temp file path, creates the renderer
 * through TextReportFactory, loads the data and generates the report into that file. The file is
 * then sent to the printer once per copy and deleted in finally.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing.Printing;
using System.IO;
using Common.Types.ReportLayout;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Reporting;
using VeldeBex.Windows.Forms.Printing;
using Microsoft.Practices.Unity;

namespace IXLEDEX.TextReports
{
    public class TextReportManager
    {
        /// <summary>
        /// A new PrinterSettings refers to the system's default printer. Its PrinterName is checked
        /// before each print.
        /// </summary>
        private PrinterSettings _printerSettings;
        public TextReportManager()
        {
            _printerSettings = new PrinterSettings();
        }

        public void PrintReport(string reportName, string reportHeaderBasis, ReportLayoutInfo reportLayout, DataSet data, int noOfCopies)
        {
            Guard.ArgumentNotNullOrEmptyString(reportName, "reportName");
            Guard.ArgumentNotNullOrEmptyString(reportHeaderBasis, "reportHeaderBasis");
            // The comparison is case-sensitive, so only upper-case "S" or "P" passes here, even
            // though renderers upper-case the value themselves.
            if (
                (reportHeaderBasis != "S") &&
                (reportHeaderBasis != "P"))
                throw new BLLException("reportHeaderBasis parameter can only be 'P' (Parent) or 'S' (Store)");

            IReportLayoutDataAccess reportLayoutDataAccess = Unity.Instance.Resolve<IReportLayoutDataAccess>();
            // Only layouts whose PrintingMode is "T" can be printed as text.
            if (reportLayout.PrintingMode != "T")
                throw new BLLException(string.Format("Specified report layout id {0} is not a Text mode report.", reportLayout.LayoutId));

            string assemblyQualifiedClassName = "";
            // A class name that already contains a comma is used as-is. Otherwise the DLL file
            // name without its extension is appended. For example, "X.GVBillDefault" with
            // "IXLEDEX.TextReports.dll" becomes "X.GVBillDefault, IXLEDEX.TextReports", which the
            // factory splits back apart.
            if (reportLayout.TextReportClassName.Contains(","))
                assemblyQualifiedClassName = reportLayout.TextReportClassName;
            else
                assemblyQualifiedClassName = reportLayout.TextReportClassName + ", " + Path.GetFileNameWithoutExtension(reportLayout.TextReportDLLName);

            PrintReport(reportName, reportHeaderBasis, assemblyQualifiedClassName, data, noOfCopies);
        }

        public void PrintReport(string reportName, string reportHeaderBasis, string assemblyQualifiedReportClassName, DataSet data, int noOfCopies)
        {
            Guard.ArgumentNotNullOrEmptyString(reportName, "reportName");
            Guard.ArgumentNotNullOrEmptyString(reportHeaderBasis, "reportHeaderBasis");
            if (
                (reportHeaderBasis != "S") &&
                (reportHeaderBasis != "P"))
                throw new BLLException("reportHeaderBasis parameter can only be 'P' (Parent) or 'S' (Store)");

            if (string.IsNullOrEmpty(reportName)) throw new BLLException(string.Format("No name has been specified for the report. Please specify a name."));
            if (data.Tables.Count == 0) throw new BLLException(string.Format("The specified dataset does not contain any datatables."));
            // Copies must be at least 1, because the print loop below sends the file once per
            // copy.
            if (noOfCopies <= 0) throw new BLLException(string.Format("Number of copies cannot be zero or negative."));

            // Only a path is computed here. Any older file with that name is removed, and the
            // renderer writes the new one.
            string tempFile = GetTempReportFile(reportName);
            if (string.IsNullOrEmpty(_printerSettings.PrinterName)) 
                throw new BLLException("No default printer found to print report. Cannot print.");


            try
            {

                ITextReportRenderer renderer = TextReportFactory.CreateTextReportRenderer(assemblyQualifiedReportClassName, reportHeaderBasis);
                // Data is loaded into the renderer before the report is generated into the temp
                // file.
                renderer.LoadData(data);
                renderer.GenerateReport(tempFile);

                for (int i = 0; i < noOfCopies; i++)
                    TextPrinter.SendFileToPrinter(_printerSettings.PrinterName, tempFile);
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                // The temp file is removed whether rendering and printing succeeded or threw.
                if (File.Exists(tempFile))
                    File.Delete(tempFile);
            }
        }

        public void ViewReport(string reportName, string assemblyQualifiedReportClassName, DataSet data, int noOfCopies, bool showDialog)
        {
            throw new NotImplementedException("Text report viewer is not ready. Will be implemented later.");
        }

        public void PrintReport(string reportName, string reportHeaderBasis, ReportLayoutInfo reportLayout, IReportParameter reportParam, int noOfCopies)
        {
            Guard.ArgumentNotNullOrEmptyString(reportName, "reportName");
            IReportLayoutDataAccess reportLayoutDataAccess = Unity.Instance.Resolve<IReportLayoutDataAccess>();
            if (reportLayout.PrintingMode != "T")
                throw new BLLException(string.Format("Specified report layout id {0} is not a Text mode report.", reportLayout.LayoutId));

            string assemblyQualifiedClassName = "";
            if (reportLayout.TextReportClassName.Contains(","))
                assemblyQualifiedClassName = reportLayout.TextReportClassName;
            else
                assemblyQualifiedClassName = reportLayout.TextReportClassName + ", " + Path.GetFileNameWithoutExtension(reportLayout.TextReportDLLName);

            PrintReport(reportName, reportHeaderBasis, assemblyQualifiedClassName, reportParam, noOfCopies);
        }

        public void PrintReport(string reportName, string reportHeaderBasis, string assemblyQualifiedReportClassName, IReportParameter reportParam, int noOfCopies)
        {
            if (string.IsNullOrEmpty(reportName)) throw new BLLException(string.Format("Report name not supplied."));
            // Each report's data service is registered in Unity under the report name, and that
            // name is used to look it up.
            if (!Unity.Instance.IsRegistered<IReportDataService>(reportName))
                throw new BLLException(
                    string.Format("Report data service not found for '{0}'.", reportName));

            IReportDataService dataService =
                Unity.Instance.Resolve<IReportDataService>(reportName);

            Dictionary<string, Type> supportedParams = dataService.GetSupportedParameters();
            // Parameters are matched by the simple type name of reportParam, without its
            // namespace, against the keys the service reports as supported.
            if (!supportedParams.ContainsKey(reportParam.GetType().Name))
                throw new BLLException(
                    string.Format("{0} does not support parameter '{1}'",
                                  dataService.GetType().Name, reportParam.GetType().Name));

            DataSet data = null;
            data = dataService.GetReportData(reportParam);

            if (data.Tables.Count == 0) throw new BLLException(string.Format("The specified dataset does not contain any datatables."));
            if (noOfCopies <= 0) throw new BLLException(string.Format("Number of copies cannot be zero or negative."));

            string tempFile = GetTempReportFile(reportName);
            if (string.IsNullOrEmpty(_printerSettings.PrinterName))
                throw new BLLException("No default printer found to print report. Cannot print.");


            try
            {

                ITextReportRenderer renderer = TextReportFactory.CreateTextReportRenderer(assemblyQualifiedReportClassName, reportHeaderBasis);
                renderer.LoadData(data);
                renderer.GenerateReport(tempFile);

                for (int i = 0; i < noOfCopies; i++)
                    TextPrinter.SendFileToPrinter(_printerSettings.PrinterName, tempFile);
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                if (File.Exists(tempFile))
                    File.Delete(tempFile);
            }
        }

        private string GetTempReportFile(string reportName)
        {
            // The name is reportName, an underscore, the day, month and year, then an underscore
            // and the 12-hour hour, minutes and seconds, with a .txt extension. Two prints of the
            // same report within the same second share a name, and the older file is deleted
            // first.
            string filename = reportName + "_" + DateTime.Now.ToString("ddMMyyyy_hhmmss") + ".txt";
            string tempDir = VeldeBex.AppContext.OfflineReportPath;
            string tempFile = Path.Combine(tempDir, filename);
            if (File.Exists(tempFile))
                File.Delete(tempFile);

            return tempFile;
        }
    }
}
