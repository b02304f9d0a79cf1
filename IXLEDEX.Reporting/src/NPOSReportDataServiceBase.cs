using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using VeldeBex.CrystalReports13.Infrastructure;
using VeldeBex.Reporting;
using Microsoft.Practices.EnterpriseLibrary.Data;
using Microsoft.Practices.Unity;
using NPOS.Types.Terminal;
using System.Windows.Forms;
using VeldeBex;

namespace IXLEDEX.Reporting
{
    public abstract class NPOSReportDataServiceBase
        : ReportDataServiceBase
    {
        #region Member Variables
        private NPOSReportDataAccess _DAL;
        private DataTable _dtReportMetaData;
        #endregion

        #region Constructor
        public NPOSReportDataServiceBase() : base()
        {
            // The terminal is looked up by machine name only on the first construction; later
            // instances reuse the Unity instance, so a change to the terminal record is not seen
            // until the container is rebuilt.
            if (!Unity.Instance.IsRegistered<TerminalInfo>("CurrentTerminalInfoForReporting"))
            {
                TerminalInfo terminalInfo = TerminalInfo.Get(System.Environment.MachineName);
                Unity.Instance.RegisterInstance("CurrentTerminalInfoForReporting", terminalInfo);
            }

            this._DAL = new NPOSReportDataAccess();
        }
        #endregion
        #region Protected Properties
        protected TerminalInfo CurrentTerminal
        {
            get { return Unity.Instance.Resolve<TerminalInfo>("CurrentTerminalInfoForReporting"); }
        }

        protected NPOSReportDataAccess DAL
        {
            get { return this._DAL; }
        }
        #endregion

                /// <summary>
        /// This method decides if report is layout based or not.
        /// </summary>
        /// <param name="reportName">The report class name.</param>
        /// <returns>Is true if the report is layout based. Else false is returned.</returns>
        protected bool IsLayoutBased(string reportName)
        {
            // A report counts as layout based when "<reportName>Layout.config" exists next to the
            // executable, e.g. "SalesLayout.config" for "Sales".
            string strXMLFileName = reportName + "Layout.config";
            string strXMLFilePath = Path.Combine(Application.StartupPath, strXMLFileName);
            if (!File.Exists(strXMLFilePath))
            {
                return false;
            }
            else
            return true;
        }
        

         /// <summary>
        /// This method decides if report is custom or not. If a custom data transfer SP
        /// is available, the method returns true.
        /// </summary>
        /// <param name="reportName">The report class name.</param>
        /// <returns>Is true if the report is custom. Else false is returned.</returns>
        protected bool IsSPBased(string reportName)
        {
            //For Common, Default and Tax Warranty and Registration Report Settings are stored in Report.Config

            string strXMLFileName = "Report.config";
            string strXMLFilePath = Path.Combine(Application.StartupPath, strXMLFileName);

            if (!File.Exists(strXMLFilePath))
            {
                return false;
            }
            else
            {
                DataSet dsReportSources = new DataSet();
                // Report.config is read as a dataset whose first row holds one column per report
                // name; a report with no column there raises an exception instead of returning
                // false.
                dsReportSources.ReadXml(strXMLFilePath);
                string strDataSource = DBValueToCLRConverter.ToString(dsReportSources.Tables[0].Rows[0][reportName], "");
                // Only the exact, case-sensitive value "SP" selects stored procedure data.
                if (strDataSource == "SP")
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// This method decides if report is custom or not. If a custom data transfer SP
        /// is available, the method returns true.
        /// </summary>
        /// <param name="reportName">The report class name.</param>
        /// <returns>Is true if the report is custom. Else false is returned.</returns>
        protected bool IsCustomSP(string reportName)
        {
            string strXMLFileName = reportName + ".config";
            string strXMLFilePath = Path.Combine(Application.StartupPath, strXMLFileName);

            if (!File.Exists(strXMLFilePath))
            {
                return false;
            }
            else
                return true;
        }

        /// <summary>
        /// This method defines the overall process of retrieving data from database to fill in the
        /// report dataset.
        /// </summary>
        /// <param name="reportName">The report class name.</param>
        /// <param name="reportParameter">The input parameter to the report.</param>
        /// <returns>The report dataset.</returns>
        protected DataSet Get_ReportDataFromSP(string reportName, IReportParameter reportParameter)
        {
            string strCommandName = "";
            string strParameterName = "";
            string strOutputTableName = "";

            // When "<reportName>.config" exists, the custom procedure is called, e.g.
            // "spGetSalesCustom" in place of "spGetSales".
            if (IsCustomSP(reportName))
                strCommandName = "spGet" + reportName + "Custom";
            else
                strCommandName = "spGet" + reportName;


            //Check if the report parameter implements the IReportSPParameter interface.
            if (!typeof(IReportSPParameter).IsAssignableFrom(reportParameter.GetType()))
                throw new System.Exception(string.Format(reportParameter.ToString() + " does not implement IReportSPParameter."));

            Dictionary<string, object> dictInputParameters = ((IReportSPParameter)reportParameter).GetInputParameters();

            // The timeout is read on every call with the same 300-second fallback used by
            // NPOSReportDataAccess.
            string strTimeout = VeldeBex.AppContext.AppSettings.Settings["CommandTimeout"]?.Value;
            int iTimeout = 300;
            if (!string.IsNullOrEmpty(strTimeout))
                iTimeout = DBValueToCLRConverter.ToInt(strTimeout, 300);
            else
                iTimeout = 300;

            SqlCommand cmdFrmAppSetLogin = new SqlCommand(strCommandName);
            cmdFrmAppSetLogin.CommandType = CommandType.StoredProcedure;
            cmdFrmAppSetLogin.CommandTimeout = iTimeout;

            // Parameters are bound by position in dictionary order as inparam1, inparam2, …, so
            // the stored procedure must declare them under those names in the same order; the
            // dictionary keys are not used.
            int paramIndex = 0;
            foreach (KeyValuePair<string, object> pair in dictInputParameters)
            {
                paramIndex = paramIndex + 1;
                strParameterName = "inparam" + paramIndex.ToString();

                // Only Int32, Int64, Decimal, Boolean, String and DateTime values are bound; an Object-typed value is
                // dropped without advancing anything but the name counter, so the following
                // parameter keeps its later number. A null value throws on GetType.
                switch (Type.GetTypeCode(pair.Value.GetType()))
                {
                    case TypeCode.Int32:
                    case TypeCode.Int64:
                    case TypeCode.Decimal:
                    case TypeCode.Boolean:
                        cmdFrmAppSetLogin.Parameters.Add(new SqlParameter(strParameterName, pair.Value)).Direction = ParameterDirection.Input;
                        break;
                    case TypeCode.String:
                        cmdFrmAppSetLogin.Parameters.Add(new SqlParameter(strParameterName, pair.Value)).Direction = ParameterDirection.Input;
                        break;
                    case TypeCode.DateTime:
                        cmdFrmAppSetLogin.Parameters.Add(new SqlParameter(strParameterName, pair.Value)).Direction = ParameterDirection.Input;
                        break;
                    case TypeCode.Object:
                        break;
                }
            }

            DataSet dsMessages = new DataSet();

            //Get Connection information from Main Application's App.Config file.
            SqlConnection conPOS = new SqlConnection(VeldeBex.AppContext.ConnectionString);
            conPOS.Open();

            cmdFrmAppSetLogin.Connection = conPOS;

            SqlDataAdapter da = new SqlDataAdapter(cmdFrmAppSetLogin);
            da.Fill(dsMessages);
            conPOS.Close();

            // The procedure must return, as its first result set ("Table"), a map with Source and
            // Mapped columns naming each later result table, e.g. Source "Table1" renamed to
            // Mapped "SaleDetail".
            DataTable dtTableSource = dsMessages.Tables["Table"];

            foreach (DataRow dtRow in dtTableSource.Rows)
            {
                String strSource = dtRow["Source"].ToString();
                String strMapped = dtRow["Mapped"].ToString();
                dsMessages.Tables[strSource].TableName = strMapped;
            }

            // The mapping table is removed after renaming so the returned dataset holds only
            // report tables.
            dsMessages.Tables.Remove("Table");

            return dsMessages;
        }

       
    }
}
