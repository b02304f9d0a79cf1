/*
 * A window that hosts the Crystal Reports viewer control and shows one report bound to a DataSet.
 * Its constructor hooks toolbar buttons so that clicking them runs the callback held in
 * CustomPrintMethod. ShowReport loads and binds the report, displays it, and returns the loaded
 * document to the caller. The caller must set CustomPrintMethod before a button is clicked, or the
 * click does nothing.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Windows.Forms;
using VeldeBex.Core;
using VeldeBex;

namespace IXLEDEX.CrystalReports
{
    public partial class CrystalReportViewer : Form
    {
        private string _reportName;
        private string _rptFile;
        private DataSet _data;
        private int _noOfCopies;
        /// <summary>
        /// Set to false in the constructor and not read anywhere in the class.
        /// </summary>
        private bool _reportParametersSet;

        public CrystalReportViewer()
        {
            InitializeComponent();
            _reportParametersSet = false;

            // skip #0 as we can't use subscript item
            foreach (Control control in reportViewer.Controls)
            {
                if (control is ToolStrip)
                {
                    // Every ToolStrip inside the viewer control has its second item wired to the
                    // custom print callback.
                    ToolStripItem ts = ((ToolStrip)control).Items[1];
                    ts.Click += new EventHandler(tsItem_Click);
                    // Add a new Toolstrip button to the toolbar.  

                    ToolStripItem customPrintButton = ((ToolStrip)control).Items.Add("");
                    customPrintButton.ToolTipText = "Custom Print Button";
                    customPrintButton.Image = Properties.Resources.Print;
                    // The tag "99" is not read anywhere in this class.
                    customPrintButton.Tag = "99";
                    ((ToolStrip)control).Items.Insert(0, customPrintButton);
                    // Both this new button and the existing item at index 1 call the same
                    // callback.
                    customPrintButton.Click += new EventHandler(tsNewItem_Click);
                }
            }
        }

        public void ShowReport(string reportName, string rptFile, DataSet data, bool showDialog, out ReportDocument reportDocument)
        {
            if (string.IsNullOrEmpty(reportName)) throw new BLLException(string.Format("No name has been specified for the report. Please specify a name."));
            if (!File.Exists(rptFile)) throw new BLLException(string.Format("Crystal Report file '{0}' was not found at the specified location.", rptFile));
            if (data.Tables.Count == 0) throw new BLLException(string.Format("The specified dataset does not contain any datatables."));

            // The window title is the application name and the report name joined by " - ".
            this.Text = VeldeBex.AppContext.ApplicationName + " - " + reportName;

            ReportDocument lreportDocument = new ReportDocument();
            lreportDocument.Load(rptFile);
            lreportDocument.SetDataSource(data);
            
            if (data.Tables.Contains("GlobalSettings"))
                lreportDocument.Database.Tables["GlobalSettings"].SetDataSource(data.Tables["GlobalSettings"]);

            reportViewer.ReportSource = lreportDocument;
            // Returned so the caller can print exactly the document being displayed.
            reportDocument = lreportDocument;

            // With showDialog the call blocks until the window closes. Otherwise it returns right
            // away while the window stays open.
            if (showDialog) this.ShowDialog();
            else this.Show();
        }
        public delegate void CustomPrintDelegate();
        public Delegate CustomPrintMethod { get; set; }
        private void tsNewItem_Click(object sender, EventArgs e)
        {
            if (CustomPrintMethod != null)
            {
                // DynamicInvoke passes no arguments, so the assigned delegate must take no
                // parameters. Any exception it throws reaches this handler wrapped in a
                // TargetInvocationException.
                CustomPrintMethod.DynamicInvoke();
            }
        }
        private void CrystalReportViewer_Load(object sender, EventArgs e)
        {
        }
        private void tsItem_Click(object sender, EventArgs e)
        {
            if (CustomPrintMethod != null)
            {
                // Same behaviour as the custom button's handler, for the existing toolbar item.
                CustomPrintMethod.DynamicInvoke();
            }
        }
    }
}
