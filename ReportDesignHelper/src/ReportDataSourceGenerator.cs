/*
 * Lets a user pick a registered report data service, see the dataset it describes, build a
 * parameter for it, fetch sample data, publish the schema and a catalogue to a folder, and preview
 * or print a report file against the service. The constructor fills _reportDataServiceTypes and
 * the service list from a database view. Choosing a service resolves it from the Unity container
 * by the same registered name, loads its empty structure into _servicedDataSet and lists its
 * parameter types. Choosing a parameter type creates the _parameter instance edited in the
 * property grid. Fetch, Preview and Print pass that instance on, so a service and then a parameter
 * must be chosen first.
 */
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraReports.UI;
using VeldeBex;
using VeldeBex.CrystalReports13.Infrastructure;
using VeldeBex.Reporting;
using VeldeBex.Security;
using VeldeBex.Types;
using VeldeBex.Windows.Forms;
using Microsoft.Practices.EnterpriseLibrary.Data;
using Microsoft.Practices.Unity;
using IXLEDEX.Security.Business;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace ReportDesignHelper
{
    public partial class ReportDataSourceGenerator : Form
    {
        #region Member variables

        /// <summary>
        /// Holds the one dataset row for the current service, and at publish time the name/version
        /// row too; bound to the grid so a Description edited there is written out with it.
        /// </summary>
        private DataSourceCatalogue _catalog;
        /// <summary>
        /// Null until a service is resolved; first the empty structure from GetReportDataStructure,
        /// then replaced by fetched data. Publish, View, Export Schema and CanRunReport all refuse
        /// to run while it is null.
        /// </summary>
        private DataSet _servicedDataSet;
        /// <summary>
        /// One dialog instance serves both the publish-target button and schema export.
        /// </summary>
        private FolderBrowserDialog _folderBrowser;
        private TypeRegistration _typesDatabase;
        /// <summary>
        /// Stays null until a parameter type is chosen; btnFetch_Click refuses to run while it is
        /// null.
        /// </summary>
        private IReportParameter _parameter = null;
        private string _currentPrinter;
        /// <summary>
        /// Replaced as a whole by each service's GetSupportedParameters. The parameter combo shows
        /// each Type.Name and the change handler looks the shown text up as a key, so the service's
        /// keys must equal those type names.
        /// </summary>
        private Dictionary<string, Type> _parameterTypes = new Dictionary<string, Type>();
        /// <summary>
        /// Registered name mapped to "ConcreteType, ConcreteAssembly", the assembly-qualified form
        /// Type.GetType accepts.
        /// </summary>
        private Dictionary<string, string> _reportDataServiceTypes = new Dictionary<string, string>();
        /// <summary>
        /// One report object reused for every .repx preview: its layout is loaded when the file is
        /// picked and its data source is set at preview time.
        /// </summary>
        private XtraReport _xtraReportDoc;

        #endregion Member variables

        #region Constructors/Destructors

        public ReportDataSourceGenerator()
        {
            // Controls must exist before the code below fills the service, printer and grid
            // controls.
            InitializeComponent();

            this._catalog = new DataSourceCatalogue();
            this._folderBrowser = new FolderBrowserDialog();
            _typesDatabase = new TypeRegistration();

            // Uses the named Enterprise Library connection and keeps only active registrations
            // whose InterfaceType text contains IReportDataService; rows land in the v_MDType
            // table of the typed dataset.
            Database database = DatabaseFactory.CreateDatabase("POSLiteSQL");
            string sqlCommand = string.Format("SELECT * FROM v_MDType WHERE Active = 1 AND InterfaceType LIKE '%IReportDataService%'");
            database.LoadDataSet(CommandType.Text, sqlCommand, _typesDatabase, new string[] { "v_MDType" });

            string typeString;
            foreach (TypeRegistration.v_MDTypeRow row in _typesDatabase.v_MDType.Rows)
            {
                typeString = "";
                // For example ConcreteType "A.B.Svc" and assembly "A.B" give "A.B.Svc, A.B".
                typeString = row.ConcreteType + ", " + row.ConcreteAssembly;
                // Dictionary.Add throws on a duplicate registered name, which makes the
                // constructor fail and stops the form from opening.
                _reportDataServiceTypes.Add(row.RegisteredName, typeString);
            }

            // These keys are also the names passed to Resolve, to ReportManager and used for the
            // temp file name.
            foreach (string key in _reportDataServiceTypes.Keys)
            {
                this.cboServices.Properties.Items.Add(key);
            }

            // Only printer names are listed here; paper sizes are filled per printer in
            // cboPrinter_SelectedValueChanged.
            foreach (String strPrinter in PrinterSettings.InstalledPrinters)
                cboPrinter.Properties.Items.Add(strPrinter);

            // Binding to the Catalogue table makes the row added on service selection appear in
            // the grid without further code.
            this.grdSelectedDataSources.DataSource = this._catalog.Catalogue;

            _xtraReportDoc = new XtraReport();
        }

        private void SampleDataFetcher_Load(object sender, EventArgs e)
        {
            
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void cmbParameters_EditValueChanged(object sender, EventArgs e)
        {
            string selectedTypeName = (string)this.cmbParameters.EditValue;
            // The indexer throws KeyNotFoundException when the shown text is not a key; there is
            // no try block here.
            Type type = this._parameterTypes[selectedTypeName];
            // The parameter type needs a public parameterless constructor for
            // Activator.CreateInstance.
            this._parameter = (IReportParameter)Activator.CreateInstance(type);
            // Rows are cleared first so the grid rebuilds its rows for the new object's type
            // instead of keeping the old ones.
            this.pgrdParameter.Rows.Clear();
            this.pgrdParameter.SelectedObject = this._parameter;
        }

        #endregion Constructors/Destructors

        #region Event Handlers

        private void cboServices_EditValueChanged(object sender, EventArgs e)
        {
            string key = (string)this.cboServices.EditValue;
            string typeName = this._reportDataServiceTypes[key];
            Type serviceType = Type.GetType(typeName);
            IReportDataService factory = null;
            DataSourceCatalogue.CatalogueRow catalogueRow;
            try
            {
                // Resolved by registered name. On failure a warning is shown and the earlier
                // _servicedDataSet, catalogue and parameter list stay as they were.
                factory = VeldeBex.Unity.Instance.Resolve<IReportDataService>(key);
            }
            catch (Exception ex)
            {
                MessageBox.Show(string.Format("Cannot instantiate service. The service {0} is not registered properly.\n\nReason:\n\n{1}", key, ex.Message), "TORDARIX Report Design Helper", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // Any data fetched for an earlier service is overwritten here by the new, empty
            // structure.
            this._servicedDataSet = factory.GetReportDataStructure();
            if (this._servicedDataSet == null)
            {
                MessageBox.Show("The specified service does not return any datasets. Please check the 'GetReportDataStructure()' implementation in the service.", "TORDARIX Report Design Helper", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else
            {
                // Clearing before adding keeps exactly one dataset row. For example DataSetName
                // "Sales" gives Name "Sales" and DatasetName "Sales.xml", the same file name
                // btnOK_Click writes.
                this._catalog.Catalogue.Clear();
                catalogueRow = this._catalog.Catalogue.NewCatalogueRow();
                catalogueRow.Name = this._servicedDataSet.DataSetName;
                catalogueRow.DatasetName = this._servicedDataSet.DataSetName + ".xml";
                catalogueRow.Description = "Write data source description here...";
                this._catalog.Catalogue.AddCatalogueRow(catalogueRow);

                // With zero parameter types the combo keeps its previous items. In every case
                // _parameter keeps the instance built for an earlier choice until a new parameter
                // is picked.
                this._parameterTypes = factory.GetSupportedParameters();
                if (this._parameterTypes.Count == 0)
                {
                    MessageBox.Show("The specified service does not support any parameters. Please check the 'GetSupportedParameters()' implementation in the service.", "TORDARIX Report Design Helper", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                {
                    this.cmbParameters.Properties.Items.Clear();
                    foreach (Type type in this._parameterTypes.Values)
                    {
                        this.cmbParameters.Properties.Items.Add(type.Name);
                    }
                }
            }
        }

        private void txtTargetPath_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            // Cancel leaves the target path unchanged.
            if (this._folderBrowser.ShowDialog() == DialogResult.Cancel)
                return;

            this.txtTargetPath.Text = this._folderBrowser.SelectedPath;

            string path = this.txtTargetPath.Text;
            string[] fileNames = Directory.GetFiles(path, "*.xml");
            // Only warns and keeps the chosen path; btnOK_Click checks the folder again and
            // refuses to publish there.
            if (fileNames.Length > 0)
            {
                MessageBox.Show("The specified target folder is not empty. Please remove all files from the folder before publishing.", "TORDARIX Report Design Helper", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Checks in order: target folder, loaded dataset, catalogue name, version, and no .xml
        /// files already in the folder. It then writes the dataset with its schema, writes
        /// Catalogue.xml and copies the folder path to the clipboard.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(this.txtTargetPath.Text))
            {
                MessageBox.Show("Please select a target folder for publishing.", "TORDARIX Report Design Helper", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            if(this._servicedDataSet == null)
            {
                MessageBox.Show("No data sources have been loaded for publishing.", "TORDARIX Report Design Helper", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            if (string.IsNullOrEmpty(this.txtCatalogName.Text))
            {
                MessageBox.Show("Please enter the catalogue name. \n\nIt is recommended that you include the version in the name for easy identification, e.g. 'TORDARIX POS Back Office Data Sources v1.14.0'",
                                "TORDARIX Report Design Helper", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            if (string.IsNullOrEmpty(this.txtVersion.Text))
            {
                MessageBox.Show("Please enter the catalogue version. This is the TORDARIX POS version that the report datasource is compatible with.", "TORDARIX Report Design Helper", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            string path = this.txtTargetPath.Text;
            // Checked again here because files may have been added after the folder was picked.
            string[] fileNames = Directory.GetFiles(path, "*.xml");
            if (fileNames.Length > 0)
            {
                MessageBox.Show("The specified target folder already contains some '.xml' files. Cannot publish.", "TORDARIX Report Design Helper", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            string resultantSchemaFilePath = "";
            resultantSchemaFilePath = Path.Combine(this.txtTargetPath.Text, this._servicedDataSet.DataSetName + ".xml");
            // WriteSchema puts the inline XSD before the data, so an empty structure still
            // publishes its table layout.
            this._servicedDataSet.WriteXml(resultantSchemaFilePath, XmlWriteMode.WriteSchema);

            // Each publish adds another CatalogueInfo row to the same _catalog, so a second
            // publish in one session writes both rows.
            this._catalog.CatalogueInfo.AddCatalogueInfoRow(this.txtCatalogName.Text, this.txtVersion.Text);
            this._catalog.AcceptChanges();
            this._catalog.WriteXml(Path.Combine(this.txtTargetPath.Text, "Catalogue.xml"), XmlWriteMode.WriteSchema);
            Clipboard.SetText(this.txtTargetPath.Text, TextDataFormat.Text);

            if (MessageBox.Show(string.Format("Datasource version '{0}' published successfully.\n\nWould you like to view the published data now?", this.txtVersion.Text),
                            "TORDARIX Report Design Helper", MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.Yes)
            {
                // This viewer is given the folder path, not the in-memory dataset.
                ReportDataViewer viewer = new ReportDataViewer(this.txtTargetPath.Text);
                viewer.ShowDialog();
            }
        }

        private void btnFetch_Click(object sender, EventArgs e)
        {
            if (this._parameter == null)
            {
                MessageBox.Show("Parameter not selected. Please select a parameter to proceed.", "TORDARIX Report Design Helper", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            #region Login if not logged in

            // Login runs only while the current identity is unauthenticated, so later fetches skip
            // it.
            if (!VeldeBex.AppContext.User.Identity.IsAuthenticated)
            {
                if (string.IsNullOrEmpty(this.txtUsername.Text) || string.IsNullOrEmpty(this.txtPassword.Text))
                {
                    MessageBox.Show(string.Format("Need to login for parameter based fetching. Please enter username/password below first."),
                        "TORDARIX Report Design Helper", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                try
                {
                    NPOSUser user = new NPOSUser();
                    // Any exception from Login is reported with its message and the fetch stops.
                    user.Login(this.txtUsername.Text, this.txtPassword.Text);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(string.Format("Login failed for following reason, please check.\n\n{0}", ex.Message),
                        "TORDARIX Report Design Helper", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
            }

            #endregion Login if not logged in

            string key = (string)this.cboServices.EditValue;
            string typeName = this._reportDataServiceTypes[key];
            Type serviceType = Type.GetType(typeName);

            try
            {
                IReportDataService factory = VeldeBex.Unity.Instance.Resolve<IReportDataService>(key);
                // Real data replaces the structure. Publish, View, Export Schema and the report
                // checks use this data from now on.
                this._servicedDataSet = factory.GetReportData(this._parameter);
                if (MessageBox.Show("Report data loaded successfully.\n\nWould you like to view the data now?",
                    "TORDARIX Report Design Helper", MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.Yes)
                {
                    ReportDataViewer viewer = new ReportDataViewer(this._servicedDataSet);
                    viewer.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(string.Format("Following error occured while fetching data.\n\n" + ex.Message),
                    "TORDARIX Report Design Helper", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btnView_Click(object sender, EventArgs e)
        {
            if (this._servicedDataSet == null)
            {
                MessageBox.Show("No datasets are loaded for viewing. Please select a service, select the parameter, fill parameter value and then click 'Fetch' to populate the data first.",
                    "TORDARIX Report Design Helper", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // Shows whatever _servicedDataSet holds now: the empty structure or the fetched data.
            ReportDataViewer viewer = new ReportDataViewer(this._servicedDataSet);
            viewer.ShowDialog();
        }

        private void btnViewReport_Click(object sender, EventArgs e)
        {
            try
            {
                // CanRunReport shows its own message, so nothing more is needed here.
                if (!CanRunReport())
                    return;

                // Case-sensitive substring test: a path containing ".repx" uses the report object,
                // and any other path, including one ending in ".REPX", goes to ReportManager.
                if (txtReportFile.Text.Contains(".repx"))
                {
                    string localPath = Path.GetTempPath();
                    string xmlFilePath;
                    DataTable dt = null;
                    xmlFilePath = Path.Combine(localPath, cboServices.EditValue + ".xml");             
                    string key = (string)this.cboServices.EditValue;
                    IReportDataService factory = VeldeBex.Unity.Instance.Resolve<IReportDataService>(key);
                    DataSet dataFromDatabase = new DataSet();
                    // Fresh data is fetched from the service with the current _parameter rather
                    // than reusing _servicedDataSet. The layout must already be in _xtraReportDoc
                    // from txtReportFile_ButtonClick.
                    dataFromDatabase = factory.GetReportData(_parameter);
                    _xtraReportDoc.DataSource = dataFromDatabase;
                    _xtraReportDoc.ShowPreview();                    
                }
                else
                {
                    string serviceName = cboServices.SelectedItem.ToString();
                    string reportFileName = this.txtReportFile.Text;
                    Stopwatch stopWatch = new Stopwatch();
                    stopWatch.Start();
                    // Takes the service's registered name, the file path and the current
                    // parameter.
                    ReportManager.Preview(serviceName, reportFileName, this._parameter, true);
                    stopWatch.Stop();
                    // Parts are not zero-padded: an elapsed 1.25 s shows as "Time Taken : 0 : 0 :
                    // 1 : 250".
                    lblMessageCrystal.Text = "Time Taken : " + stopWatch.Elapsed.Hours.ToString() + " : " + stopWatch.Elapsed.Minutes.ToString() + " : " + stopWatch.Elapsed.Seconds.ToString() + " : " + stopWatch.Elapsed.Milliseconds.ToString();
                    MessageBox.Show("Time Taken : " + stopWatch.Elapsed.Hours.ToString() + " : " + stopWatch.Elapsed.Minutes.ToString() + " : " + stopWatch.Elapsed.Seconds.ToString() + " : " + stopWatch.Elapsed.Milliseconds.ToString());
                }
            }
            catch (Exception ex)
            {
                // Errors from either branch, including service resolution, end here with their
                // message only.
                MessageBox.Show("An error occured.\n\n" + ex.Message);
            }
        }

        private void txtReportFile_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            OpenFileDialog openDialog = new OpenFileDialog();
            openDialog.DefaultExt = "*.rpt;*.repx";
            openDialog.Filter = "Report Files(*.REPX/*.RPT)|*.RPT;*.REPX";
            // The file name filter accepts only .rpt and .repx files.
            if (openDialog.ShowDialog() == DialogResult.OK)
            {
                this.txtReportFile.Text = openDialog.FileName;

                if (txtReportFile.Text.Contains(".repx"))
                {
                    // The layout is read at pick time, so a path typed into the box afterward does
                    // not reload it.
                    _xtraReportDoc.LoadLayout(txtReportFile.Text);
                }
            }
        }

        /// <summary>
        /// Each check shows its own warning and returns false at the first failure: no dataset
        /// loaded, empty report path, or a path that does not exist.
        /// </summary>
        private bool CanRunReport()
        {
            if (_servicedDataSet == null)
            {
                MessageBox.Show("No datasets are loaded for viewing. Please select a service, select the parameter, fill parameter value and then click 'Fetch' to populate the data first.",
                    "TORDARIX Report Design Helper", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            if (string.IsNullOrEmpty(this.txtReportFile.Text))
            {
                MessageBox.Show("No report file is selected for viewing.", "TORDARIX Report Design Helper", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            if (!System.IO.File.Exists(this.txtReportFile.Text))
            {
                MessageBox.Show("Specified report file does not exist.", "TORDARIX Report Design Helper", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            return true;
        }

        private void cboPrinter_SelectedValueChanged(object sender, EventArgs e)
        {
            PrinterSettings settings = new PrinterSettings();
            // Setting PrinterName makes PaperSizes enumerate that printer's sizes rather than the
            // default printer's.
            settings.PrinterName = cboPrinter.SelectedItem.ToString();

            this.cboPaperSize.Properties.Items.Clear();
            foreach (PaperSize size in settings.PaperSizes)
                this.cboPaperSize.Properties.Items.Add(size.PaperName);

            // Defaults to the first item, Portrait, so the orientation read in btnPrint_Click has
            // a value once any printer is chosen.
            if (this.cboOrientation.SelectedItem == null)
                this.cboOrientation.SelectedIndex = 0;
        }

        private void btnPrint_Click(object sender, EventArgs e)
        {
            #region Checks

            // CanRunReport comes first, so its messages take priority over the selection checks
            // below.
            if (!CanRunReport())
                return;     
            if (cboServices.SelectedItem == null)
            {
                MessageBox.Show("No report service is selected.");
                return;
            }
            if (cboPrinter.SelectedItem == null)
            {
                MessageBox.Show("No printer is selected.");
                return;
            }
            if (cboPaperSize.SelectedItem == null)
            {
                MessageBox.Show("No paper size is selected.");
                return;
            }
            #endregion Checks

            Stopwatch stopWatch = new Stopwatch();
            stopWatch.Start();
            string serviceName = cboServices.SelectedItem.ToString();
            string printerName = cboPrinter.SelectedItem.ToString();
            string paperSize = cboPaperSize.SelectedItem.ToString();
            // "Portrait" in any case maps to "P"; every other value, here only "Landscape", maps
            // to "L".
            string chosenOrientation = (cboOrientation.SelectedItem.ToString().ToUpper() == "PORTRAIT" ? "P" : "L");
            string reportFileName = this.txtReportFile.Text;

            // Prints one copy on the chosen printer, paper and orientation, with the current
            // parameter.
            ReportManager.Print(serviceName, reportFileName, this._parameter, 1, printerName, paperSize, chosenOrientation, false, "");
            stopWatch.Stop();
            // Same unpadded hours : minutes : seconds : milliseconds format as the preview timing.
            lblMessageCrystal.Text = "Time Taken : " + stopWatch.Elapsed.Hours.ToString() + " : " + stopWatch.Elapsed.Minutes.ToString() + " : " + stopWatch.Elapsed.Seconds.ToString() + " : " + stopWatch.Elapsed.Milliseconds.ToString();
            MessageBox.Show("Time Taken : " + stopWatch.Elapsed.Hours.ToString() + " : " + stopWatch.Elapsed.Minutes.ToString() + " : " + stopWatch.Elapsed.Seconds.ToString() + " : " + stopWatch.Elapsed.Milliseconds.ToString());


        }             
           
        private void btnExportSchema_Click(object sender, EventArgs e)
        {
            if (this._servicedDataSet == null)
            {
                MessageBox.Show("No data sources have been loaded for publishing.", "TORDARIX Report Design Helper", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            if (this._folderBrowser.ShowDialog() == DialogResult.Cancel)
                return;

            string path = this._folderBrowser.SelectedPath;
            // A blank or whitespace-only DataSetName gives "DataSet" with no extension; otherwise,
            // for example, "Sales" gives "Sales.csv".
            string fileName = this._servicedDataSet.DataSetName.Trim().Length == 0 ? "DataSet" : this._servicedDataSet.DataSetName + ".csv";
            // File.CreateText overwrites an existing file of the same name; the using block closes
            // it even if writing throws.
            using (System.IO.StreamWriter sWriter = System.IO.File.CreateText(Path.Combine(path, fileName)))
            {
                foreach (DataTable aTable in this._servicedDataSet.Tables)
                {
                    // Each table's block starts with a header line naming the table.
                    sWriter.WriteLine(string.Format("Table: {0}", aTable.TableName));
                    foreach (DataColumn aColumn in aTable.Columns)
                    {
                        // One line per column, for example "Amount,Decimal", using the CLR type's
                        // short name.
                        sWriter.WriteLine(aColumn.ColumnName + "," + aColumn.DataType.Name);
                    }
                    // Two blank lines separate one table's block from the next.
                    sWriter.WriteLine();
                    sWriter.WriteLine();
                }
            }

        }

        private void btnCrystal13Runtime_Click(object sender, EventArgs e)
        {
            // The result only changes which message is shown; nothing else on the form depends on
            // it.
            bool isInstalled = ReportManager.IsCrystal13Installed();
            if (isInstalled)
                MessageBox.Show("Crystal 13 runtime is installed.", "Report Design Helper", MessageBoxButtons.OK, MessageBoxIcon.Information);
            else
                MessageBox.Show("Crystal 13 runtime is NOT installed.", "Report Design Helper", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        private void btnCrystal10Runtime_Click(object sender, EventArgs e)
        {

        }

        #endregion Event Handlers

    }
}
