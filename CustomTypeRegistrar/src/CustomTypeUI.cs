/*
 * Edits a single custom type registration (customer, category, interface type and assembly,
 * concrete type and assembly, registered name, lifetime manager, application and active flag) and
 * writes it through an Oracle or SQL data-access class chosen from the application's database
 * type. The constructor picks add or edit mode: a null row means a new record, otherwise the row's
 * key is kept and its fields are copied into the controls. Choosing a .dll with the assembly box's
 * button loads it by reflection and fills the concrete-type lookup with its types whose full names
 * contain "DataService". Picking an entry there copies its assembly and registered name into the
 * text boxes. Save checks the required fields in form order, then inserts when the key is 0 or
 * updates by key otherwise, and closes the form only when that succeeds.
 */
using System;
using System.IO;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Reflection;
using System.Collections.Generic;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using VeldeBex;
using VeldeBex.Windows.Forms;
using VeldeBex.Core;
using CustomTypeRegistrar.Data;

namespace CustomTypeRegistrar
{
    public partial class CustomTypeUI : Form
    {
        #region Member Variables

        public int _commandTimeout = 0;
        public string _commandTimeoutstring = "";
        /// <summary>
        /// Only assigned in add mode.
        /// </summary>
        CustomDBType.CUSTOMTYPEDataTable _customTypedt = null;
        /// <summary>
        /// The record being edited; stays null in add mode, which also makes PopulateCustomType do
        /// nothing.
        /// </summary>
        DataRow _customTypeRow = null;
        /// <summary>
        /// Key of the edited record; 0 means the Save button inserts a new row instead of updating.
        /// </summary>
        private int _code = 0;
        /// <summary>
        /// True when the application database type is Oracle; selects DAL.Oracle over DAL.SQL and
        /// the CODE key column over ID.
        /// </summary>
        public bool _isRunningParent = false;
        #endregion

        #region Constructors

        /// <summary>
        /// Pass null to create a record, or an existing CUSTOMTYPE row to edit it.
        /// </summary>
        public CustomTypeUI(DataRow customTypeRow)
        {
            InitializeComponent();

            ((RepositoryItemButtonEdit)cmbClassName.Properties).TextEditStyle = TextEditStyles.DisableTextEditor;
            ((RepositoryItemLookUpEditBase)cmbClassName.Properties).DisplayMember = "ConcreteType";
            ((RepositoryItemLookUpEditBase)cmbClassName.Properties).ValueMember = "ConcreteType";
            // Starts the lookup with one blank entry so it has a data source before any assembly
            // is chosen.
            clearComboClass();
            // The comparison is made on the upper-cased name, so any casing of Oracle matches.
            if(VeldeBex.AppContext.AppDatabaseType.ToString().ToUpper() == "ORACLE")
            {
                _isRunningParent = true;
            }
            _customTypeRow = customTypeRow;
            if(customTypeRow == null)
            {
                _customTypedt = new CustomDBType.CUSTOMTYPEDataTable();
            }
            else
            {
                // The key column differs by provider, so it must be read after _isRunningParent is
                // set; a missing or unconvertible value falls back to 0, which Save treats as a
                // new record.
                if(_isRunningParent)
                {
                    _code = DBValueToCLRConverter.ToInt(customTypeRow["CODE"], 0);
                }
                else
                {
                    _code = DBValueToCLRConverter.ToInt(customTypeRow["ID"], 0);
                }
                 // Runs last because it depends on both _customTypeRow and _isRunningParent being
                 // set.
                 PopulateCustomType();
            }
        }
        #endregion
        #region Methods
        /// <summary>
        /// Returns every CUSTOMTYPE row in the given category as a typed table, copied from the
        /// first table of the data set the provider returns.
        /// </summary>
        CustomDBType.CUSTOMTYPEDataTable GetType(string category)
        {
            CustomDBType.CUSTOMTYPEDataTable CUSTOMTYPEDataTable = new CustomDBType.CUSTOMTYPEDataTable();
            DataSet dSet = new DataSet();
            try
            {
                // Single quotes are doubled so a value such as O'Brien becomes O''Brien inside the
                // literal; a null category queries for an empty string.
                string sql = "SELECT * FROM CUSTOMTYPE WHERE CATEGORY ='" + (category ?? string.Empty).Replace("'", "''") + "'";
                if(_isRunningParent)
                {
                    DAL.Oracle.CustomTypeDataAccess customType = new DAL.Oracle.CustomTypeDataAccess();
                    dSet = customType.GetDataSet(sql);
                }
                else
                {
                    DAL.SQL.CustomTypeDataAccess customType = new DAL.SQL.CustomTypeDataAccess();
                    dSet = customType.GetDataSet(sql);
                }
                // Assumes the provider returned at least one table; indexing Tables[0] on an empty
                // data set throws.
                Utilities.BuildTypedDataTable(CUSTOMTYPEDataTable, dSet.Tables[0], false);
                return CUSTOMTYPEDataTable;
            }
            catch (Exception ex)
            {

                throw ex;
            }
        }
        /// <summary>
        /// SaveCustomType()
        /// </summary>
        /// <returns></returns>
        private bool SaveCustomType()
        {
            bool exitcode = false;
            try
            {
                if (ValidateCustomType())
                {
                    if (_isRunningParent)
                    {
                        DAL.Oracle.CustomTypeDataAccess customType = new DAL.Oracle.CustomTypeDataAccess();
                        // The fixed 0 and empty-string arguments are passed unchanged on every
                        // insert; the active flag goes through DBValueToCLRConverter.ToInt with a
                        // fallback of 0.
                        customType.InsertCustomType(txtCustomerName.Text, cmbCategory.Text, txtInterfaceType.Text,
                            txtInterfaceAssembly.Text, cmbClassName.Text,
                            txtAssemblyPath.Text, txtRegisteredName.Text, cmbLifeTimeManager.Text, 0,
                            DBValueToCLRConverter.ToInt(chkIsActive.Checked, 0), cmbApplication.Text, "");
                        exitcode = true;
                    }
                    else
                    {
                        DAL.SQL.CustomTypeDataAccess customType = new DAL.SQL.CustomTypeDataAccess();
                        customType.InsertCustomType(txtCustomerName.Text, cmbCategory.Text, txtInterfaceType.Text,
                            txtInterfaceAssembly.Text, cmbClassName.Text,
                            txtAssemblyPath.Text, txtRegisteredName.Text, cmbLifeTimeManager.Text, 0,
                            DBValueToCLRConverter.ToInt(chkIsActive.Checked, 0), cmbApplication.Text, "");
                        exitcode = true;
                    }
                }
                return exitcode;
            }
            catch (Exception ex)
            {

                throw ex;
            }
        }

        /// <summary>
        /// UpdateCustomType()
        /// </summary>
        /// <param name="code"></param>
        /// <returns></returns>
        private bool UpdateCustomType(int code)
        {
            bool exitcode = false;
            try
            {
                if (_isRunningParent)
                {
                    DAL.Oracle.CustomTypeDataAccess customType = new DAL.Oracle.CustomTypeDataAccess();
                    customType.UpdateCustomType(txtCustomerName.Text, cmbCategory.Text, txtInterfaceType.Text,
                            txtInterfaceAssembly.Text, cmbClassName.Text,
                            txtAssemblyPath.Text, txtRegisteredName.Text, cmbLifeTimeManager.Text, 0,
                            DBValueToCLRConverter.ToInt(chkIsActive.Checked, 0), cmbApplication.Text, "", code);
                    exitcode = true;
                }
                else
                {
                    DAL.SQL.CustomTypeDataAccess customType = new DAL.SQL.CustomTypeDataAccess();
                    customType.UpdateCustomType(txtCustomerName.Text, cmbCategory.Text, txtInterfaceType.Text,
                            txtInterfaceAssembly.Text, cmbClassName.Text, 
                            txtAssemblyPath.Text, txtRegisteredName.Text, cmbLifeTimeManager.Text, 0,
                            DBValueToCLRConverter.ToInt(chkIsActive.Checked, 0), cmbApplication.Text, "", code);
                    exitcode = true;
                }
                return exitcode;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        #endregion

        #region Events

        /// <summary>
        /// Chooses update or insert from _code, and leaves the form open whenever validation fails
        /// so the user can correct the field named in the message.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            bool exitcode = false;
            try
            {
                if (_code > 0)
                {
                    // The && short-circuits, so UpdateCustomType is never reached when validation
                    // fails.
                    exitcode = ValidateCustomType() && UpdateCustomType(_code);
                    if (exitcode)
                    {
                        VeldeBex.Windows.Forms.WindowsHelper.ShowMessage("Records updated successfully.", MessageBoxIcon.Information);
                        this.Close();
                    }
                }
                else
                {
                    // Insert validates inside SaveCustomType, which is why no separate check
                    // appears here.
                    exitcode = SaveCustomType();
                    if (exitcode)
                    {
                        VeldeBex.Windows.Forms.WindowsHelper.ShowSaveSuccessful();
                        this.Close();
                    }
                }
            }
            catch (Exception ex)
            {

                throw ex;
            }
        }

        private void cmbCategory_EditValueChanged(object sender, EventArgs e)
        {
            try
            {
                string category = cmbCategory.Text;
                // Runs the category query on each category change; any database error leaves this
                // handler as an exception.
                GetType(category);
            }
            catch (Exception ex)
            {

                throw ex;
            }
        }

        /// <summary>
        /// Loads the edited row into the controls, including the category's rows into the
        /// CUSTOMTYPE binding source.
        /// </summary>
        private void PopulateCustomType()
        {
            string _category = "";
            try
            {
                if (_customTypeRow != null)
                {
                    _category = DBValueToCLRConverter.ToString(_customTypeRow["Category"], "");
                    CustomDBType.CUSTOMTYPEDataTable dataTable = GetType(_category);
                    cUSTOMTYPEBindingSource.DataSource = dataTable;
                    cmbCategory.Text = DBValueToCLRConverter.ToString(_customTypeRow["Category"],"");
                    txtCustomerName.Text = DBValueToCLRConverter.ToString(_customTypeRow["CustomerName"], ""); ;
                    txtInterfaceType.Text = DBValueToCLRConverter.ToString(_customTypeRow["InterfaceType"], ""); ;
                    txtInterfaceAssembly.Text = DBValueToCLRConverter.ToString(_customTypeRow["InterfaceAssembly"], "");
                    cmbLifeTimeManager.Text = DBValueToCLRConverter.ToString(_customTypeRow["LifeTimeManager"], ""); ;
                    // ACTIVE is stored as a number, so any nonzero value ticks the box and 0 or an
                    // unreadable value clears it.
                    chkIsActive.Checked = System.Convert.ToBoolean(DBValueToCLRConverter.ToInt(_customTypeRow["ACTIVE"], 0));
                    cmbApplication.Text = DBValueToCLRConverter.ToString(_customTypeRow["APPLICATIONS"], "");
                    List<AssemblyConcreteType> customTypeList = new List<AssemblyConcreteType>();
                    // A one-entry list holding the saved concrete type lets the lookup, whose
                    // value member is ConcreteType, find and display the stored value without
                    // loading the assembly again.
                    customTypeList.Add(new AssemblyConcreteType() { ConcreteType = DBValueToCLRConverter.ToString(_customTypeRow["ConcreteType"], ""),
                            ConcreteAssembly =DBValueToCLRConverter.ToString(_customTypeRow["ConcreteAssembly"], ""),
                            RegisteredName  =DBValueToCLRConverter.ToString(_customTypeRow["RegisteredName"], "")   });
                    ((RepositoryItemLookUpEditBase)cmbClassName.Properties).DataSource = customTypeList;
                    // Setting EditValue fires cmbClassName_EditValueChanged, which clears and
                    // refills the assembly path from the lookup entry.
                    cmbClassName.EditValue = DBValueToCLRConverter.ToString(_customTypeRow["ConcreteType"], "");
                    // Assigned after EditValue so these two boxes end up holding the row's own
                    // values, whatever the change handler wrote.
                    txtAssemblyPath.Text = DBValueToCLRConverter.ToString(_customTypeRow["ConcreteAssembly"], "");
                    txtRegisteredName.Text = DBValueToCLRConverter.ToString(_customTypeRow["RegisteredName"], "");
                }

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion

        private void txtInterfaceType_EditValueChanged(object sender, EventArgs e)
        {

        }

        private void txtInterfaceAssembly_EditValueChanged(object sender, EventArgs e)
        {

        }

        private void txtConcreteType_EditValueChanged(object sender, EventArgs e)
        {

        }

        private void txtConcreteAssembly_EditValueChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Checks the required fields in order from top to bottom, shows a message for the first
        /// empty one and stops there, so one attempt reports at most one field; whitespace-only
        /// text passes.
        /// </summary>
        private bool ValidateCustomType()
        {
            bool retVal = true;
            try
            {
                
                if (string.IsNullOrEmpty(txtCustomerName.Text))
                {
                    VeldeBex.Windows.Forms.WindowsHelper.ShowMessage("Customer name is mandatory.", MessageBoxIcon.Error);
                    return retVal = false;
                }
                if (string.IsNullOrEmpty(cmbCategory.Text))
                {
                    VeldeBex.Windows.Forms.WindowsHelper.ShowMessage("Category is mandatory.", MessageBoxIcon.Error);
                    return retVal = false;
                }
                if (string.IsNullOrEmpty(txtInterfaceType.Text))
                {
                    VeldeBex.Windows.Forms.WindowsHelper.ShowMessage("Interface type is mandatory.", MessageBoxIcon.Error);
                    return retVal = false;
                }
                if (string.IsNullOrEmpty(txtInterfaceAssembly.Text))
                {
                    VeldeBex.Windows.Forms.WindowsHelper.ShowMessage("Interface assembly is mandatory.", MessageBoxIcon.Error);
                    return retVal = false;
                }
                if (string.IsNullOrEmpty(cmbClassName.Text))
                {
                    VeldeBex.Windows.Forms.WindowsHelper.ShowMessage("Concrete type is mandatory.", MessageBoxIcon.Error);
                    return retVal = false;
                }
                if (string.IsNullOrEmpty(txtAssemblyPath.Text))
                {
                    VeldeBex.Windows.Forms.WindowsHelper.ShowMessage("Concrete assembly is mandatory.", MessageBoxIcon.Error);
                    return retVal = false;
                }
                if (string.IsNullOrEmpty(txtRegisteredName.Text))
                {
                    VeldeBex.Windows.Forms.WindowsHelper.ShowMessage("Registered name is mandatory.", MessageBoxIcon.Error);
                    return retVal = false;
                }
                if (string.IsNullOrEmpty(cmbLifeTimeManager.Text))
                {
                    VeldeBex.Windows.Forms.WindowsHelper.ShowMessage("Lifetime manager is mandatory.", MessageBoxIcon.Error);
                    return retVal = false;
                }
                if (string.IsNullOrEmpty(cmbApplication.Text))
                {
                    VeldeBex.Windows.Forms.WindowsHelper.ShowMessage("Application is mandatory.", MessageBoxIcon.Error);
                    return retVal = false;
                }
                return retVal;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            try
            {
                this.Close();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Handles the ellipsis button on the assembly path box: it resets the path, the selected
        /// class and the lookup, then lets the user pick one .dll.
        /// </summary>
        private void txtConcreteType_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            try
            {
                txtAssemblyPath.Text = string.Empty;
                // Clearing the value also fires cmbClassName_EditValueChanged, which empties the
                // path again.
                cmbClassName.EditValue = string.Empty;
                clearComboClass();

                openFileDialog1.Multiselect = false;
                openFileDialog1.Filter = @"Component files|*.dll";
                openFileDialog1.CheckFileExists = true;
                openFileDialog1.FileName = string.Empty;

                // Cancelling leaves all three controls cleared.
                DialogResult result = openFileDialog1.ShowDialog();
                // validate the filename in the OpenFileDialog
                if (result == DialogResult.OK)
                {
                    string assemblyText = openFileDialog1.SafeFileName;
                    // Strips the last four characters, the extension, keeping only the file name;
                    // for example "Shop.Reports.dll" becomes "Shop.Reports".
                    txtAssemblyPath.Text = assemblyText.Substring(0, assemblyText.Length - 4);
                    if (!string.IsNullOrEmpty(openFileDialog1.FileName))
                    {
                        populatePublicClasses(openFileDialog1.FileName);
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors from loading or scanning the assembly are shown here rather than
                // rethrown, so the form stays open.
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);

            }
        }

        /// <summary>
        /// Replaces the lookup's entries with one per type in the file whose full name contains
        /// "DataService"; a path that does not exist leaves only the blank entry from
        /// clearComboClass.
        /// </summary>
        void populatePublicClasses(string dllNameWithPath)
        {
            string type = "";
            string assemblyName = "";
            string RegisteredName = "";
            try
            {
                clearComboClass();
                if (File.Exists(dllNameWithPath))
                {
                    Assembly currentAssembly = null;
                    // LoadFrom loads the assembly into the running application, where it stays
                    // loaded after the lookup is refilled.
                    currentAssembly = Assembly.LoadFrom(dllNameWithPath);
                    // GetTypes returns every type defined in the assembly, public or not, so the
                    // only filter below is the case-sensitive substring test.
                    Type[] types = currentAssembly.GetTypes();

                    List<AssemblyConcreteType> assemblyList = new List<AssemblyConcreteType>();

                    foreach (Type itemType in types)
                    {
                        if (itemType.FullName.Contains("DataService") )
                        {
                            Type instance = itemType;
                            type = instance.ToString();
                            assemblyName = Path.GetFileNameWithoutExtension(itemType.Module.Name);
                            // Every "DataService" in the short name is removed; for example
                            // OrderDataServiceHelper gives the registered name OrderHelper.
                            RegisteredName = itemType.Name.Replace("DataService", "");
                            assemblyList.Add(new AssemblyConcreteType() { ConcreteType = type, ConcreteAssembly=assemblyName, RegisteredName=RegisteredName});
                        }
                    }
                    ((RepositoryItemLookUpEditBase)cmbClassName.Properties).DataSource = assemblyList;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }

        /// <summary>
        /// Resets the lookup to a single empty AssemblyConcreteType and clears its text; the
        /// constructor, the browse handler and populatePublicClasses all call it.
        /// </summary>
        void clearComboClass()
        {
            List<AssemblyConcreteType> assemblyList = new List<AssemblyConcreteType>();
            assemblyList.Add(new AssemblyConcreteType());
            ((RepositoryItemLookUpEditBase)cmbClassName.Properties).DataSource = assemblyList;
            cmbClassName.Text = string.Empty;
    }

    /// <summary>
    /// Fills the assembly path, and the registered name too when a class is chosen, from the
    /// selected lookup entry; an empty selection clears the path but keeps the registered name.
    /// </summary>
    private void cmbClassName_EditValueChanged(object sender, EventArgs e)
        {
            try
            {
                txtAssemblyPath.Text = string.Empty;
                if (cmbClassName.Text != string.Empty)
                {
                    // GetSelectedDataRow returns the data-source object behind the current value,
                    // an AssemblyConcreteType from one of the lists this form builds.
                    txtAssemblyPath.Text = ((AssemblyConcreteType)cmbClassName.GetSelectedDataRow()).ConcreteAssembly;
                    txtRegisteredName.Text = ((AssemblyConcreteType)cmbClassName.GetSelectedDataRow()).RegisteredName;
                }
            }
            catch (Exception ex)
            {
                // Any exception from the lookup or the cast is shown to the user and the path is
                // left empty.
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
        }

        private void grpCustomType_Paint(Object sender, PaintEventArgs e)
        {

        }
    }
}
