/*
 * Writes synchronised master data and document changes into the local POS database. Each public
 * method builds one stored-procedure or parameterised SQL command on POSDB and passes it to
 * RunLoggedExecuteNonQuery_Local, except the two readers, which return a DataSet from GetDataSet.
 * UpdateSalesperson and UpsertCouponOffer first read existing rows through GetCity and
 * GetCouponOffer to decide what to write. Several methods branch on a document-type code such as
 * GRC, GRT, PUR or PURRT after upper-casing and trimming it. TrackDocumentEvent, DeleteStock and
 * LocalProcurementDeleteStock also apply the shared _commandTimeout value to their commands.
 */
using System;
using System.Data;
using System.Linq;
using VeldeBex;
using VeldeBex.Core;
using NPOS.Types.DataSync;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace IXLEDEX.DataSync.EventHandler.DataAccess.SQL
{
    public partial class DataSyncEventHandlerDataAccess : DataAccessBaseSQL, IDataSyncEventHandlerDataAccess
    {
        public void UpdateSalesperson(string SPNo, string FName, string MName, string LName, string address1, string address2, string address3, string city, string district, string state, string country, string STD, string Pin, string phone1, string phone2, string mobile, string email, DateTime DOB, string gender, int isExtinct)
        {
            string spName = "";
            DbCommand dbCmd;
            
            // Stays null when city is null or empty, so the CityId parameter is sent as null and
            // no city lookup or insert happens.
            int? cityId = null;
            if (!string.IsNullOrEmpty(city))
            {
                // The lookup uses the trimmed name. Only row 0 of the first table is read, so if
                // two cities share the name, the first returned row supplies the id. If the table
                // is empty, InsertCity returns the new id through its out parameter.
                DataSet ds = GetCity(city.Trim());
                if (ds.Tables[0].Rows.Count == 0)
                    InsertCity(city, district, state, country, STD, out cityId);
                else
                    cityId = ds.Tables[0].Rows[0]["CityId"].ToNullableInt();
            }

            spName = "spDXSalesPersonUpd";
            dbCmd = this.POSDB.GetStoredProcCommand(spName);
            this.POSDB.AddInParameter(dbCmd, "SpNo", DbType.String, SPNo.ConvertString());
            this.POSDB.AddInParameter(dbCmd, "FName",DbType.String,FName.ConvertString());
            this.POSDB.AddInParameter(dbCmd, "MName", DbType.String, MName.ConvertString());
            this.POSDB.AddInParameter(dbCmd, "LName", DbType.String, LName.ConvertString());
            this.POSDB.AddInParameter(dbCmd, "Address1", DbType.String, address1.ConvertString());
            this.POSDB.AddInParameter(dbCmd, "Address2", DbType.String, address2.ConvertString());
            this.POSDB.AddInParameter(dbCmd, "Address3", DbType.String, address3.ConvertString());
            // cityId is an int? here, so one parameter can carry either a resolved id or null.
            this.POSDB.AddInParameter(dbCmd, "CityId", DbType.Int32, cityId);
            this.POSDB.AddInParameter(dbCmd, "Pin", DbType.String, Pin.ConvertString());
            this.POSDB.AddInParameter(dbCmd, "Phone1", DbType.String, phone1.ConvertString());
            this.POSDB.AddInParameter(dbCmd, "Phone2", DbType.String, phone2.ConvertString());
            this.POSDB.AddInParameter(dbCmd, "Mobile", DbType.String, mobile.ConvertString());
            this.POSDB.AddInParameter(dbCmd, "Email", DbType.String, email.ConvertString());
            // DOB is a non-nullable DateTime, so this parameter always carries a value. Callers
            // cannot send a missing date through this method.
            this.POSDB.AddInParameter(dbCmd, "DOB", DbType.DateTime, DOB);
            this.POSDB.AddInParameter(dbCmd, "Gender", DbType.String, gender.ConvertString());
            this.POSDB.AddInParameter(dbCmd, "IsExtinct", DbType.Int32, isExtinct);
            
            this.RunLoggedExecuteNonQuery_Local(dbCmd);
        }
        
        public void UpsertCouponOffer(string couponOfferId, string name, string shortCode, string description, string issueType, int isExtinct,int allowRedOnPromoItems, decimal minRedValue)
        {
            string spName = "";
            if (this.GetCouponOffer(couponOfferId).Tables[0].Rows.Count == 0)
                spName = "spDxCouponOfferIns";
            else
                spName = "spDxCouponOfferUpd";

            DbCommand dbCmd;
            dbCmd = this.POSDB.GetStoredProcCommand(spName);
            this.POSDB.AddInParameter(dbCmd, "CouponOfferId", DbType.String, couponOfferId.ConvertString());
            this.POSDB.AddInParameter(dbCmd, "Name", DbType.String, name.ConvertString());
            this.POSDB.AddInParameter(dbCmd, "ShortCode", DbType.String, shortCode.ConvertString());
            this.POSDB.AddInParameter(dbCmd, "Description", DbType.String, description.ConvertString());
            this.POSDB.AddInParameter(dbCmd, "IssueType", DbType.String, issueType.ConvertString());
            this.POSDB.AddInParameter(dbCmd, "IsExtinct", DbType.Int32, isExtinct);
            // Stored-procedure parameters are matched by name, so this must stay
            // AllowRedOnPromoItem even though the C# argument is plural.
            this.POSDB.AddInParameter(dbCmd, "AllowRedOnPromoItem", DbType.Int32, allowRedOnPromoItems);
            this.POSDB.AddInParameter(dbCmd, "MinimumRedValue", DbType.Decimal, minRedValue);
            this.RunLoggedExecuteNonQuery_Local(dbCmd);
        }

        /// <summary>
        /// Removes every assortment link stored for one offer in a single call.
        /// InsertCouponOfferAssort, by contrast, adds one link per call.
        /// </summary>
        public void DeleteCouponOfferAssort(string couponOfferId)
        {
            string spName = "spDxCouponAssrtDel";
            DbCommand dbCmd;
            dbCmd = this.POSDB.GetStoredProcCommand(spName);
            this.POSDB.AddInParameter(dbCmd, "CouponOfferId", DbType.String, couponOfferId.ConvertString());
            this.RunLoggedExecuteNonQuery_Local(dbCmd);
        }

        /// <summary>
        /// Adds one offer-to-assortment link, identified by couponAssortId. Calling it once per
        /// assortment builds the full list for an offer.
        /// </summary>
        public void InsertCouponOfferAssort(string couponAssortId, string couponOfferId, string assortid)
        {
            string spName = "";
            
            spName = "spDxCouponAssrtIns";

            DbCommand dbCmd;
            dbCmd = this.POSDB.GetStoredProcCommand(spName);
            this.POSDB.AddInParameter(dbCmd, "CouponAssrtId", DbType.String, couponAssortId.ConvertString());
            this.POSDB.AddInParameter(dbCmd, "CouponOfferId", DbType.String, couponOfferId.ConvertString());

            this.POSDB.AddInParameter(dbCmd, "AssrtId", DbType.String, assortid.ConvertString());
            this.RunLoggedExecuteNonQuery_Local(dbCmd);
        }
        
        /// <summary>
        /// Sets IsExtinct on the SalesPerson row or rows that match SpNo. A null salespersonNo
        /// becomes an empty string, so it matches only rows whose SpNo is empty.
        /// </summary>
        public void ExtinctSalesperson(string salespersonNo, int isExtinct, DateTime lastModifiedOn)
        {
            string sql;
            DbCommand dbCmd;

            sql = "Update SalesPerson set IsExtinct = @IsExtinct where SpNo = @SpNo";

            dbCmd = this.POSDB.GetSqlStringCommand(sql);
            this.POSDB.AddInParameter(dbCmd, "@IsExtinct", DbType.Int32, isExtinct);
            this.POSDB.AddInParameter(dbCmd, "@SpNo", DbType.String, salespersonNo ?? string.Empty);
            this.RunLoggedExecuteNonQuery_Local(dbCmd);
        }
      
        /// <summary>
        /// Overwrites CNRAdjAmount on the POSBillCN row or rows that match the global id. A null id
        /// becomes an empty string and then matches only rows with an empty id.
        /// </summary>
        public void UpdatePOSBillCN(string id,decimal CNRAdjAmount)
        {
            string sql;
            DbCommand dbCmd;
            sql = "Update POSBillCN set CNRAdjAmount = @CNRAdjAmount where globalPOSBillCNId = @GlobalPOSBillCNId";
            dbCmd = this.POSDB.GetSqlStringCommand(sql);
            this.POSDB.AddInParameter(dbCmd, "@CNRAdjAmount", DbType.Decimal, CNRAdjAmount);
            this.POSDB.AddInParameter(dbCmd, "@GlobalPOSBillCNId", DbType.String, id ?? string.Empty);
            this.RunLoggedExecuteNonQuery_Local(dbCmd);
        }
        /// <summary>
        /// The argument is bound as GlobalPOSBillCNId exactly as passed, with no null handling in
        /// this method, and the procedure decides what to delete and update.
        /// </summary>
        public void DeletePOSBillCNAdj(string CNAdjId)
        {
            string spName = "SPPOSBILLCNADJDELCNUPDSTORE";
            DbCommand dbCmd;
            dbCmd = this.POSDB.GetStoredProcCommand(spName);
            this.POSDB.AddInParameter(dbCmd, "GlobalPOSBillCNId", DbType.String, CNAdjId);
            this.RunLoggedExecuteNonQuery_Local(dbCmd);
        }
      
        public void InsertPOSBillCNAdj(int CNAdjId, DateTime CNRDate, int? CNRPOSBillId, string CNRBillType, decimal CNRAmount, string globalPOSBillCNId, string globalPOSBillCNAdjId, int CNIStoreId, string CNIBillNo, int CNRStoreId, string CNRBillNo)
        {
            string spName = "";
            
            spName = "spDXPOSBillCNAdjIns";

            DbCommand dbCmd;
           
            dbCmd = this.POSDB.GetStoredProcCommand(spName);
            // The parameter name POSBillCNId is what the procedure matches on, so it cannot be
            // renamed on the C# side alone.
            this.POSDB.AddInParameter(dbCmd, "POSBillCNId", DbType.Int32, CNAdjId);
            this.POSDB.AddInParameter(dbCmd, "CNRDate", DbType.DateTime, CNRDate);

            this.POSDB.AddInParameter(dbCmd, "CNRBillType", DbType.String, CNRBillType.ConvertString());
            this.POSDB.AddInParameter(dbCmd, "CNRAmount", DbType.Decimal, CNRAmount);
            this.POSDB.AddInParameter(dbCmd, "GlobalPOSBillCNId", DbType.String, globalPOSBillCNId.ConvertString());
            this.POSDB.AddInParameter(dbCmd, "GlobalPOSBillCNAdjId", DbType.String, globalPOSBillCNAdjId.ConvertString());
            this.POSDB.AddInParameter(dbCmd, "CNIStoreId", DbType.Int32, CNIStoreId);
            this.POSDB.AddInParameter(dbCmd, "CNIBillNo", DbType.String, CNIBillNo.ConvertString());
            this.POSDB.AddInParameter(dbCmd, "CNRStoreId", DbType.Int32, CNRStoreId);
            this.POSDB.AddInParameter(dbCmd, "CNRBillNo", DbType.String, CNRBillNo.ConvertString());
            this.RunLoggedExecuteNonQuery_Local(dbCmd);
        }

        #region WebDbInfo

        /// <summary>
        /// Adds one web database connection record, with an effective date, through
        /// spWEBDBConfigIns. DeleteWEBDBConfig is the only method here that removes these rows.
        /// </summary>
        public void InsertWEBDBConfiguration(string hostName, int port, string userName, string password, string databaseName, DateTime effectiveDate)
        {
            string spName = "";
            spName = "spWEBDBConfigIns";

            DbCommand dbCmd;
            dbCmd = this.POSDB.GetStoredProcCommand(spName);
            this.POSDB.AddInParameter(dbCmd, "HostName", DbType.String, hostName.ConvertString());
            this.POSDB.AddInParameter(dbCmd, "Port", DbType.Int32, port);
            this.POSDB.AddInParameter(dbCmd, "UserName", DbType.String, userName.ConvertString());
            this.POSDB.AddInParameter(dbCmd, "Password", DbType.String, password.ConvertString());
            this.POSDB.AddInParameter(dbCmd, "Database", DbType.String, databaseName.ConvertString());
            this.POSDB.AddInParameter(dbCmd, "EffectiveDate", DbType.DateTime, effectiveDate);
            this.RunLoggedExecuteNonQuery_Local(dbCmd);
            
        }

        public void DeleteWEBDBConfig()
        {
            string spName = "";
            DbCommand dbCmd;
           
            // Runs with no WHERE clause, so every row in WEBDBCONFIGURATION is removed.
            dbCmd = this.POSDB.GetSqlStringCommand("Delete From WEBDBCONFIGURATION");
            this.RunLoggedExecuteNonQuery_Local(dbCmd);
        }
        #endregion


        #region TrySettlement
        /// <summary>
        /// Returns the v_POSStlm rows whose StlmFor equals docDate. The filter text comes from
        /// Utilities.CreateSQLDateFilter and is appended directly after WHERE.
        /// </summary>
        public DataSet GetSettlementData(DateTime docDate)
        {
            string sql;
            string whereClause;
            whereClause = Utilities.CreateSQLDateFilter("StlmFor", "=", docDate, false);
                
            // Selects every column of the view, so callers see whatever columns the view defines.
            sql = "Select * from v_POSStlm where " + whereClause;
            return this.GetDataSet(sql);
        }

        #endregion

        #region TrackDocumentEvents
        /// <summary>
        /// Records an event row through spEventTrackIns, stamped with the application's current
        /// date rather than a caller-supplied time. All three branches bind the same four
        /// parameters. The GRC and GRT branches send the normalised literal, while every other type
        /// is sent exactly as given. For example, " grc " is sent as "GRC", but " pur " is sent as
        /// " pur ". A null documentType throws a NullReferenceException at ToUpper.
        /// </summary>
        public void TrackDocumentEvent(string documentType, int docId)
        {
            string spName = string.Empty;
            DbCommand dbCmd;

            if (documentType.ToUpper().Trim() == "GRC")
            {
                spName = "spEventTrackIns";

                dbCmd = this.POSDB.GetStoredProcCommand(spName);
                this.POSDB.AddInParameter(dbCmd, "EventType", DbType.String, "GRC");
                // The int docId is bound under a String-typed parameter, so RefCode holds the id
                // in text form, for example 42 as "42".
                this.POSDB.AddInParameter(dbCmd, "RefCode", DbType.String, docId);

                // apply general reference time of current date as tracking error in event is acceptable
                this.POSDB.AddInParameter(dbCmd, "EventTime", DbType.DateTime, VeldeBex.AppContext.CurrentDate);
                // NewId is declared as an output of size 10 because the procedure has that
                // parameter, but its value is not read after execution.
                this.POSDB.AddOutParameter(dbCmd, "NewId", DbType.Int32, 10);
                // _commandTimeout replaces the provider's default timeout for this command.
                // TrackEvent does not set it.
                dbCmd.CommandTimeout = _commandTimeout;
                this.RunLoggedExecuteNonQuery_Local(dbCmd);
            }

            else if (documentType.ToUpper().Trim() == "GRT")
            {
                spName = "spEventTrackIns";

                dbCmd = this.POSDB.GetStoredProcCommand(spName);
                this.POSDB.AddInParameter(dbCmd, "EventType", DbType.String, "GRT");
                this.POSDB.AddInParameter(dbCmd, "RefCode", DbType.String, docId);

                // apply general reference time of current date as tracking error in event is acceptable
                this.POSDB.AddInParameter(dbCmd, "EventTime", DbType.DateTime, VeldeBex.AppContext.CurrentDate);
                this.POSDB.AddOutParameter(dbCmd, "NewId", DbType.Int32, 10);
                dbCmd.CommandTimeout = _commandTimeout;
                this.RunLoggedExecuteNonQuery_Local(dbCmd);
            }


            else
            {
                spName = "spEventTrackIns";

                dbCmd = this.POSDB.GetStoredProcCommand(spName);
                this.POSDB.AddInParameter(dbCmd, "EventType", DbType.String, documentType);
                this.POSDB.AddInParameter(dbCmd, "RefCode", DbType.String, docId);

                // apply general reference time of current date as tracking error in event is acceptable
                this.POSDB.AddInParameter(dbCmd, "EventTime", DbType.DateTime, VeldeBex.AppContext.CurrentDate);
                this.POSDB.AddOutParameter(dbCmd, "NewId", DbType.Int32, 10);
                dbCmd.CommandTimeout = _commandTimeout;
                this.RunLoggedExecuteNonQuery_Local(dbCmd);
            }
        }

        /// <summary>
        /// Sets the status column on one GRCDoc or GRTDoc row, selected by Id. A null status is
        /// written as an empty string. Any other document type falls through both branches, so
        /// nothing is executed and no error is raised.
        /// </summary>
        public void UpdateDocumentStatus(string documentType, int docId, string status)
        {
            string spName = string.Empty;
            string sql;
            DbCommand dbCmd;            

            if (documentType.ToUpper().Trim() == "GRC")
            {
                sql = "UPDATE GRCDoc SET status = @Status where Id = @Id";
                dbCmd = this.POSDB.GetSqlStringCommand(sql);
                this.POSDB.AddInParameter(dbCmd, "@Status", DbType.String, status ?? string.Empty);
                this.POSDB.AddInParameter(dbCmd, "@Id", DbType.Int32, docId);
                this.RunLoggedExecuteNonQuery_Local(dbCmd);   
            }


            else if (documentType.ToUpper().Trim() == "GRT")
            {
                sql = "UPDATE GRTDoc SET status = @Status where Id = @Id";
                dbCmd = this.POSDB.GetSqlStringCommand(sql);
                this.POSDB.AddInParameter(dbCmd, "@Status", DbType.String, status ?? string.Empty);
                this.POSDB.AddInParameter(dbCmd, "@Id", DbType.Int32, docId);
                this.RunLoggedExecuteNonQuery_Local(dbCmd);   
            }   
        }
        #endregion


        #region DeleteStock
        /// <summary>
        /// Runs the stock-reversal procedure that matches the document type, passing docId as
        /// EntryId and using the shared command timeout. Types other than GRC and GRT do nothing.
        /// </summary>
        public void DeleteStock(string documentType, int docId)
        {
            string spName = string.Empty;
            DbCommand dbCmd;

            if (documentType.ToUpper().Trim() == "GRC")
            {
                spName = "spgrcrevertstockdel";
                
                dbCmd = this.POSDB.GetStoredProcCommand(spName);
                this.POSDB.AddInParameter(dbCmd, "EntryId", DbType.Int32, docId);
                dbCmd.CommandTimeout = _commandTimeout;
                this.RunLoggedExecuteNonQuery_Local(dbCmd);
            }

            else if (documentType.ToUpper().Trim() == "GRT")
            {
                spName = "spgrtrevertstockdel";
                
                dbCmd = this.POSDB.GetStoredProcCommand(spName);
                this.POSDB.AddInParameter(dbCmd, "EntryId", DbType.Int32, docId);
                dbCmd.CommandTimeout = _commandTimeout;
                this.RunLoggedExecuteNonQuery_Local(dbCmd);
            }
        }

        #endregion

        #region local procurement delete stock
        /// <summary>
        /// Reverts a local procurement document by calling spPURRevertDel for PUR or
        /// spPURRTRevertDel for PURRT, with docId sent as ParentId. The comparison is whole-string
        /// equality, so "PURRT" never takes the PUR branch. Any other type does nothing.
        /// </summary>
        public void LocalProcurementDeleteStock(string documentType, int docId)
        {
            string spName = string.Empty;
            DbCommand dbCmd;

            if (documentType.ToUpper().Trim() == "PUR")
            {
                 spName = "spPURRevertDel";
                 
                 dbCmd = this.POSDB.GetStoredProcCommand(spName);
                 this.POSDB.AddInParameter(dbCmd, "ParentId", DbType.Int32, docId);
                 dbCmd.CommandTimeout = _commandTimeout;
                 this.RunLoggedExecuteNonQuery_Local(dbCmd);
              }
            
            else if (documentType.ToUpper().Trim() == "PURRT")
            {
                 spName = "spPURRTRevertDel";
                 
                 dbCmd = this.POSDB.GetStoredProcCommand(spName);
                 this.POSDB.AddInParameter(dbCmd, "ParentId", DbType.Int32, docId);
                 dbCmd.CommandTimeout = _commandTimeout;
                 this.RunLoggedExecuteNonQuery_Local(dbCmd);
            } 
        }
        #endregion

        #region extract document details
        /// <summary>
        /// Returns a DataSet with the ID and DOCDATE of one GRC or GRT document. docId is an int,
        /// so the concatenated text can only contain digits and an optional minus sign. For any
        /// other type the method returns null, so callers must check for null before reading
        /// Tables.
        /// </summary>
        public DataSet GetDocumentData(string documentType, int docId)
        {
            string sql = string.Empty;

            if (documentType.ToUpper().Trim() == "GRC")
            {
                sql = "SELECT ID, DOCDATE FROM GRCDoc WHERE Id = " + docId ;
                return this.GetDataSet(sql);   
            }

            else if (documentType.ToUpper().Trim() == "GRT")
            {

                 sql = "SELECT ID, DOCDATE FROM GRTDoc WHERE Id = " + docId ;
                return this.GetDataSet(sql);   
            }   
            // Reached only when the type is neither GRC nor GRT after normalisation.
            return null;
        }
        #endregion
        
        #region update store license data
        /// <summary>
        /// Writes the given bytes into the ALWTRM column of every row in the store table, because
        /// the UPDATE has no WHERE clause.
        /// </summary>
        public void UpdateLicenseData(byte[] licensedData)
        {
            DbCommand dbCmd;
            string sql = "Update store set ALWTRM = @LICDATA";

            dbCmd = this.POSDB.GetSqlStringCommand(sql);
            
            // This call passes SqlDbType.Binary rather than a DbType, so it relies on the database
            // object accepting a SQL Server-specific type.
            this.POSDB.AddInParameter(dbCmd, "@LICDATA", SqlDbType.Binary, licensedData);
            this.RunLoggedExecuteNonQuery_Local(dbCmd);            
        }
        #endregion
        #region Event Track

        /// <summary>
        /// Records an event through the same spEventTrackIns procedure that TrackDocumentEvent
        /// uses, but with a caller-supplied eventTime and refCode. It does not set _commandTimeout.
        /// The NewId output is declared but not read.
        /// </summary>
        public void TrackEvent( string eventType, string refCode, DateTime eventTime)
        {
            string spName = "";

            spName = "spEventTrackIns";

            DbCommand dbCmd;
            dbCmd = this.POSDB.GetStoredProcCommand(spName);
            this.POSDB.AddInParameter(dbCmd, "EventType",DbType.String,eventType.ConvertString());            
            this.POSDB.AddInParameter(dbCmd, "RefCode", DbType.String, refCode.ConvertString());
            this.POSDB.AddInParameter(dbCmd, "EventTime", DbType.DateTime, eventTime);
            this.POSDB.AddOutParameter(dbCmd, "NewId", DbType.Int32, 10);
            
            this.RunLoggedExecuteNonQuery_Local(dbCmd);
        }
        #endregion
        /// <summary>
        /// Removes every buy-side assortment row for one promotion master id in a single call.
        /// InsertPromoBuy adds these rows one at a time.
        /// </summary>
        public void DeletePromoBuy(string promoMasterId)
        {
            string spName = "";
            spName = "spDxPromoBuyDel";

            DbCommand dbCmd;
            dbCmd = this.POSDB.GetStoredProcCommand(spName);
            this.POSDB.AddInParameter(dbCmd, "PromoMasterId", DbType.String, promoMasterId.ConvertString());
            this.RunLoggedExecuteNonQuery_Local(dbCmd);
        }
        /// <summary>
        /// Adds one buy-side assortment row to a promotion. The row carries its own integer id, the
        /// promotion master id, the assortment id and name, and an integer factor.
        /// </summary>
        public void InsertPromoBuy(int promoBuyId, string promoMasterId, string assortmentId, int factor, string assortmentName)
        {
            string spName = "";

            spName = "spDxPromoBuyIns";

            DbCommand dbCmd;
            dbCmd = this.POSDB.GetStoredProcCommand(spName);
            this.POSDB.AddInParameter(dbCmd, "PromoBuyId", DbType.Int32, promoBuyId);
            this.POSDB.AddInParameter(dbCmd, "PromoMasterId", DbType.String, promoMasterId.ConvertString());
            this.POSDB.AddInParameter(dbCmd, "AssortmentId", DbType.String, assortmentId.ConvertString());
            this.POSDB.AddInParameter(dbCmd, "Factor", DbType.Int32, factor);
            this.POSDB.AddInParameter(dbCmd, "AssortmentName", DbType.String, assortmentName.ConvertString());

            this.RunLoggedExecuteNonQuery_Local(dbCmd);
        }

        public void InsertGRTAdviceItemInBulk(DataTable GRTAdviceitem)
        {
            string spName = "";
            spName = "spDxGRTAdviceItemInsBatch";

            DbCommand dbCmd;
            
            dbCmd = this.POSDB.GetStoredProcCommand(spName);
            base.POSDB.AddInParameter(dbCmd, "GRTAdviceItemTableVar", SqlDbType.Structured, GRTAdviceitem);
            this.RunLoggedExecuteNonQuery_Local(dbCmd);

        }
        public void InsertGRTAdviceDoc(string GRTAdviceDocId, string DocNo, DateTime DocDate, DateTime DueDate, string storeReplnSourceId, string remarks, string status, DateTime createdOn, DateTime? lastModifiedOn,int? lastModifiedBy, decimal packetQty, decimal transferredQty, decimal cancelledQty)
        {
            string spName = "";

            spName = "spDxGRTAdviceDocIns";

            lastModifiedBy= GetSystemUserId();

            DbCommand dbCmd;
            dbCmd = this.POSDB.GetStoredProcCommand(spName);
            this.POSDB.AddInParameter(dbCmd, "GRTAdviceDocId", DbType.String, GRTAdviceDocId);
            this.POSDB.AddInParameter(dbCmd, "DocNo", DbType.String, DocNo.ConvertString());
            this.POSDB.AddInParameter(dbCmd, "DocDate",DbType.DateTime, DocDate);
            this.POSDB.AddInParameter(dbCmd, "DueDate", DbType.DateTime, DueDate);
            this.POSDB.AddInParameter(dbCmd, "StoreReplnSourceId", DbType.String, storeReplnSourceId.ConvertString());
            this.POSDB.AddInParameter(dbCmd, "Remarks", DbType.String, remarks.ConvertString());
            this.POSDB.AddInParameter(dbCmd, "Status", DbType.String, "O");
            this.POSDB.AddInParameter(dbCmd, "CreatedOn", DbType.DateTime, DocDate);
            this.POSDB.AddInParameter(dbCmd, "LastModifiedOn", DbType.DateTime, lastModifiedOn);
            this.POSDB.AddInParameter(dbCmd, "LastModifiedBy", DbType.Int32, lastModifiedBy);
            this.POSDB.AddInParameter(dbCmd, "PacketQty", DbType.Decimal, packetQty);
            this.POSDB.AddInParameter(dbCmd, "TransferredQty", DbType.Decimal, transferredQty);
            // The parameter name here includes a trailing space, and stored-procedure parameters
            // are matched by name, so changing it alters which procedure parameter receives this
            // value.
            this.POSDB.AddInParameter(dbCmd, "CancelledQty ", DbType.Decimal, cancelledQty);
            this.RunLoggedExecuteNonQuery_Local(dbCmd);

        }
    }
}
