/*
 * Reads and edits rows of the CUSTOMTYPE table with SQL text built by concatenation and run
 * through the base class's GetDataSet and POSDB. String values are passed through Escape before
 * being quoted, and integers are written in as they are. InsertCustomType calls GetMaxId to pick
 * the new ID, and the update and delete methods find their row by that ID.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using VeldeBex;
using VeldeBex.Core;

namespace CustomTypeRegistrar.DAL.SQL
{
    public class CustomTypeDataAccess : DataAccessBaseSQL
    {

        /// <summary>
        /// Returns every column of the rows whose CATEGORY exactly matches category.
        /// </summary>
        public DataSet GetType(string category)
        {
            string rSQL = "SELECT * FROM CUSTOMTYPE WHERE CATEGORY ='" + Escape(category) + "'";
            return base.GetDataSet(rSQL);
        }
        /// <summary>
        /// Next ID is the current maximum plus one, so a largest ID of 41 gives 42. The converter
        /// is given 0 for the value read from the result.
        /// </summary>
        public int GetMaxId()
        {
            int code = 0;
            DataSet ds = new DataSet();
            const string rSQL = @"SELECT MAX(ID) as ID FROM CustomType";
            ds = GetDataSet(rSQL);
            code = DBValueToCLRConverter.ToInt(ds.Tables[0].Rows[0][0], 0);
            code++;
            return code;
        }

        public bool InsertCustomType(string customername, string category, string interfacetype, string interfaceAssembly, string concreteType, string concreteAssembly, string registeredName, string lifetimeManager, int thrownFaliure, int isActive, string application, string exceptions)
        {

            string rSQL = "";
            DbCommand rCmd = null;
            // A separate query runs before the insert to fetch the next ID.
            int code = (GetMaxId());

            // REGISTRATIONORDER is always written as 0 here. A null string becomes '' because
            // concatenation treats null as empty.
            rSQL = @"Insert into CUSTOMTYPE (CUSTOMERNAME, ID, CATEGORY, INTERFACETYPE, INTERFACEASSEMBLY, CONCRETETYPE, CONCRETEASSEMBLY, REGISTEREDNAME,LIFETIMEMANAGER, THROWONFAILURE, ACTIVE, REGISTRATIONORDER, APPLICATIONS, EXCEPTIONS)  Values  ('" + Escape(customername) + "', " + code + ",'" + Escape(category) + "', '" + Escape(interfacetype) + "', '" + Escape(interfaceAssembly) + "', '" + Escape(concreteType) + "', '" + Escape(concreteAssembly) + "', '" + Escape(registeredName) + "', '" + Escape(lifetimeManager) + "'," + thrownFaliure + ", " + isActive + ", " + "" + 0 + ",'" + Escape(application) + "', '" + Escape(exceptions) +"')";

            rCmd = POSDB.GetSqlStringCommand(rSQL);
            POSDB.ExecuteNonQuery(rCmd);
            // The result is true whenever no exception was thrown. The number of affected rows is
            // not checked, and the update and delete methods behave the same way.
            return true;
        }

        public bool UpdateCustomType(string customername, string category, string interfacetype, string interfaceAssembly, string concreteType, string concreteAssembly, string registeredName, string lifetimeManager, int thrownFaliure, int isActive, string application, string exceptions, int code)
        {

            string rSQL = "";
            DbCommand rCmd = null;

            // ID and REGISTRATIONORDER are left unchanged, and every other column is overwritten.
            rSQL = "UPDATE CUSTOMTYPE SET CUSTOMERNAME ='" + Escape(customername) + "', CATEGORY ='" + Escape(category) + "', INTERFACETYPE ='" + Escape(interfacetype) + "', INTERFACEASSEMBLY ='" + Escape(interfaceAssembly) + "', CONCRETETYPE ='" + Escape(concreteType) + "', CONCRETEASSEMBLY ='" + Escape(concreteAssembly) + "', REGISTEREDNAME ='" + Escape(registeredName) + "', LIFETIMEMANAGER ='" + Escape(lifetimeManager) + "', THROWONFAILURE =" + thrownFaliure + ", ACTIVE =" + isActive + ", APPLICATIONS ='" + Escape(application) +"', EXCEPTIONS ='" + Escape(exceptions) + "'" + " WHERE ID = " + code;

            rCmd = POSDB.GetSqlStringCommand(rSQL);
            POSDB.ExecuteNonQuery(rCmd);
            return true;
        }

        public bool DeleteCustomType(int id)
        {
            bool bDelete = false;
            string rSQL = "";
            DbCommand rCmd = null;
           
            rSQL = "DELETE FROM CUSTOMTYPE WHERE ID = " + id;
            rCmd = POSDB.GetSqlStringCommand(rSQL);
            POSDB.ExecuteNonQuery(rCmd);
            bDelete = true;

            return bDelete;
        }

        /// <summary>
        /// Doubles each single quote so the value stays inside its quoted SQL literal, turning it's
        /// into it''s. Null passes through as null.
        /// </summary>
        private static string Escape(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }
    }
}
