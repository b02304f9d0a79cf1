/*
 * Runs two custom patch queries on the local database through POSDB with bound parameters: one
 * reads a patch's binary data file and the other sets the status of its circulation row. The
 * remaining members throw NotSupportedException, so callers must not reach them on this database.
 */
using System;
using System.Data;
using System.Data.Common;
using VeldeBex;
using VeldeBex.Core;
using Common.Types.DataSync;

namespace Common.DataSync.DataAccess.Oracle
{
    /// <summary>
    /// Members of <see cref="IDataSyncDataAccess"/> that the Oracle (head office) database serves
    /// differently from a store: the head office has no parent and keeps no store or store parent
    /// licence rows, as the Oracle SessionManagerDataAccess says for the same members.
    /// </summary>
    public partial class DataSyncDataAccess
    {
        public byte[] GetBinaryDataForCustomDataGathererPatch(int patchCirculationId)
        {
            DbCommand command = POSDB.GetSqlStringCommand("SELECT DataFile FROM V_CUSTOMPATCHDATA WHERE PatchCirculationId = :p_id");
            POSDB.AddInParameter(command, "p_id", DbType.Int32, patchCirculationId);
            object value = POSDB.ExecuteScalar(command);
            // A missing row (null) and a row whose DataFile is NULL (DBNull) both end in the same
            // exception, so callers get either bytes or an error, never null.
            if (value == null || value == DBNull.Value)
                throw new Exception(string.Format("No patch data found for patch circulation {0}.", patchCirculationId));
            // The cast expects the provider to return the column as a byte array; any other type
            // throws InvalidCastException.
            return (byte[])value;
        }

        public void UpdateCustomDataGatherPatchStatusInLocal(int patchCirculationId, int status)
        {
            DbCommand command = POSDB.GetSqlStringCommand("UPDATE CUSTOMPATCHCIRCULATION SET STATUS = :p_status WHERE PATCHCIRCULATIONID = :p_id");
            POSDB.AddInParameter(command, "p_status", DbType.Int32, status);
            POSDB.AddInParameter(command, "p_id", DbType.Int32, patchCirculationId);
            // The affected row count is not checked, so an id with no matching row updates nothing
            // and raises no error.
            POSDB.ExecuteNonQuery(command);
        }

        public DataSet GetSiteInfo_Local()
        {
            // Each site, licence and version member from here to the end throws at once, before
            // touching any database.
            throw new NotSupportedException();
        }

        public void UpdateSiteParent_Local(string licenseData)
        {
            throw new NotSupportedException();
        }

        public void UpdateSiteLICS_Local(string licenseData)
        {
            throw new NotSupportedException();
        }

        public void UpdateLICSACKData_Site_Web(int storeId, string licenseData)
        {
            throw new NotSupportedException();
        }

        public void UpdateParentVersions()
        {
            throw new NotSupportedException();
        }

        public void UpdateEnforcedVersionFromWeb(string basePeerCUID)
        {
            throw new NotSupportedException();
        }

        public string GetSiteLocal_Post_SC_UPDATE_Version()
        {
            throw new NotSupportedException();
        }

        public string GetSiteLocal_Post_SC_UPDATE_CP()
        {
            throw new NotSupportedException();
        }
    }
}
