/*
 * Loads every row of the CUSTOMTYPE table into a read-only grid and lets the user add, edit or
 * delete entries after a support check. The constructor picks the Oracle or SQL data-access
 * classes once, and every later query and delete branches on that flag. Add and Edit open
 * CustomTypeUI modally, passing either null or the focused row. Every action, Delete included,
 * ends by reloading the whole table so the grid matches the database.
 */
using System;
using System.Data;
using System.Windows.Forms;
using VeldeBex;
using DevExpress.XtraGrid;
using VeldeBex.Core;
using static CustomTypeRegistrar.Data.CustomDBType;
using CustomTypeRegistrar.DAL.SQL;
using CustomTypeRegistrar.DAL.Oracle;
using CustomTypeRegistrar.Data;
using CustomTypeRegistrar.Utils;
using DevExpress.XtraGrid.Views.Grid;

namespace CustomTypeRegistrar
{
    public partial class CustomTypeList : Form
    {
        #region Private Members
        /// <summary>
        /// True selects the Oracle data-access classes and the "Code" key column; false selects the
        /// SQL classes and the "Id" column.
        /// </summary>
        public bool _isRunningParent = false;
        VeldeBex.Core.DataAccessBase _DB;
        public int _commandTimeout = 0;
        public string _commandTimeoutstring = "";
        #endregion

        #region Constructors
        public CustomTypeList()
        {
            InitializeComponent();
            // The database type name is upper-cased before comparing, so "Oracle" and "oracle"
            // both switch to the Oracle path.
            if (VeldeBex.AppContext.AppDatabaseType.ToString().ToUpper() == "ORACLE")
            {
                _isRunningParent = true;
            }

            // The load runs after InitializeComponent because the grid must already exist before
            // its DataSource is assigned.
            GetDataCustomType();
        }
        #endregion

        #region Get Data Custom Type
        private void GetDataCustomType()
        {
            CUSTOMTYPEDataTable sqlDt = new CUSTOMTYPEDataTable();
            DataSet dsCustomType = new DataSet();
            try
            {
                string strCommand = @"SELECT * FROM CUSTOMTYPE ";
                if (_isRunningParent == true)
                {
                    CustomTypeRegistrar.DAL.Oracle.CustomTypeDataAccess dataaccess = new CustomTypeRegistrar.DAL.Oracle.CustomTypeDataAccess();
                    dsCustomType = dataaccess.GetDataSet(strCommand);
                }
                else
                {
                    CustomTypeRegistrar.DAL.SQL.CustomTypeDataAccess dataaccess = new CustomTypeRegistrar.DAL.SQL.CustomTypeDataAccess();
                    dsCustomType = dataaccess.GetDataSet(strCommand);
                }

                // Only the first result table is used, and its untyped rows are copied into the
                // typed CUSTOMTYPEDataTable before binding.
                Utilities.BuildTypedDataTable(sqlDt, dsCustomType.Tables[0], false);

                // Each reload binds a fresh table, replacing the binding source that the designer
                // set up, so earlier grid contents are discarded.
                gridCustomType.DataSource = sqlDt;
            }
            catch (Exception e)
            {

                throw e;
            }
        }

        #endregion

        #region Toolbar Button events

        private void btnAdd_Click(object sender, EventArgs e)
        {
            try
            {
                // Each of the Add, Edit and Delete actions first calls Global.AuthenticateSupport;
                // on false it shows a message and stops.
                if (Global.AuthenticateSupport() == false)
                {
                    MessageBox.Show("Access denied.", "Error");
                    return;
                }
           
                // Passing null where Edit passes the focused row is the only difference between
                // the Add and Edit paths.
                System.Data.DataRow drv = null;

                CustomTypeUI ctUI = new CustomTypeUI(drv);
                ctUI.ShowDialog(this);

                // The reload runs once the modal dialog closes, whatever result it returned.
                GetDataCustomType();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        private void btnEdit_Click(object sender, EventArgs e)
        {
            try
            {
                if (Global.AuthenticateSupport() == false)
                {
                    MessageBox.Show("Access denied.", "Error");
                    return;
                }
           
                // The DataRow behind the focused grid row is handed to the editor directly.
                DataRow drv = gvCustomTypeList.GetFocusedDataRow();

                CustomTypeUI ctUI = new CustomTypeUI(drv);
                ctUI.ShowDialog(this);

                GetDataCustomType();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Routes the delete to the provider chosen in the constructor and returns that provider's
        /// result.
        /// </summary>
        private Boolean DeleteCustomType(int code)
        {
            Boolean result = false;
            if (_isRunningParent == true)
            {
                CustomTypeRegistrar.DAL.Oracle.CustomTypeDataAccess dataaccess = new CustomTypeRegistrar.DAL.Oracle.CustomTypeDataAccess();
                result = dataaccess.DeleteCustomType(code);
            }
            else
            {
                CustomTypeRegistrar.DAL.SQL.CustomTypeDataAccess dataccess = new CustomTypeRegistrar.DAL.SQL.CustomTypeDataAccess();
                result = dataccess.DeleteCustomType(code);
            }
            return result;
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            try
            {
                if (Global.AuthenticateSupport() == false)
                {
                    MessageBox.Show("Access denied.", "Error");
                    return;
                }

                int typeCode = 0;
                DataRow rows = gvCustomTypeList.GetFocusedDataRow();
                if (rows != null)
                {
                    // The key column depends on the provider: Oracle reads rows["Code"] and SQL
                    // reads rows["Id"].
                    if (_isRunningParent == true)
                    {
                        typeCode = DBValueToCLRConverter.ToInt(rows["Code"], 0);
                    }
                    else
                    {
                        typeCode = DBValueToCLRConverter.ToInt(rows["Id"], 0);
                    }

                }

                DeleteCustomType(typeCode);

                GetDataCustomType();

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// The button also has DialogResult set to Cancel, so a caller using ShowDialog sees
        /// Cancel.
        /// </summary>
        private void btnClose_Click(object sender, EventArgs e)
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
        #endregion


    }
}
