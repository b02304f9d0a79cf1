/*
 * Writes rows into the database reached through POSDB, one command per public method, and returns
 * nothing to the caller. Each method builds a DbCommand, either for a named stored procedure or
 * for an inline SQL string, binds its arguments as input parameters in a fixed order, and passes
 * the command to RunLoggedExecuteNonQuery_Local to run it. The methods share no state beyond POSDB
 * and that execution helper, so they can be called in any order. UpdateReplnSource is the one
 * exception that reads before it writes: it asks GetReplenishmentSource whether the id already
 * exists and picks an update or an insert procedure from the answer. Most string arguments pass
 * through CLRToDBValueConverter.ConvertString before binding, while a few are bound exactly as
 * received.
 */
using VeldeBex;
using VeldeBex.Core;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System;
using System.Data;
using System.Data.Common;
using NPOS.Types.DataSync;

namespace IXLEDEX.DataSync.EventHandler.DataAccess.SQL
{
    public partial class DataSyncEventHandlerDataAccess : DataAccessBaseSQL, IDataSyncEventHandlerDataAccess
    {
        public void InsertGRCAdvicePacket(string grcAdvicePacketId, string grcAdviceDocId, string packetNo, string packetDocNo, string status)
        {
            string spName = "";
            spName = "spDxGRCAdvicePacketIns";

            DbCommand dbCommand = POSDB.GetStoredProcCommand(spName);
            // Every value here goes through the converter first, so whatever ConvertString does
            // with a null or empty string applies equally to all five parameters.
            POSDB.AddInParameter(dbCommand, "GRCAdvicePacketId", DbType.String, CLRToDBValueConverter.ConvertString(grcAdvicePacketId));
            POSDB.AddInParameter(dbCommand, "GRCAdviceId", DbType.String, CLRToDBValueConverter.ConvertString(grcAdviceDocId));
            POSDB.AddInParameter(dbCommand, "PacketNo", DbType.String, CLRToDBValueConverter.ConvertString(packetNo));
            POSDB.AddInParameter(dbCommand, "PacketDocNo", DbType.String, CLRToDBValueConverter.ConvertString(packetDocNo));
            POSDB.AddInParameter(dbCommand, "Status", DbType.String, CLRToDBValueConverter.ConvertString(status));
            RunLoggedExecuteNonQuery_Local(dbCommand);
        }

        public void InsertGRCAdviceValue(string grcAdviceDocId, int displayOrder, string particulars, decimal value, int isTotal)
        {
            string spName = "";
            spName = "spDxGRCAdviceValueIns";

            DbCommand dbCommand = POSDB.GetStoredProcCommand(spName);
            POSDB.AddInParameter(dbCommand, "GRCAdviceDocId", DbType.String, CLRToDBValueConverter.ConvertString(grcAdviceDocId));
            // displayOrder, value and isTotal are value types, so they cannot be null and are
            // bound directly without the converter. A zero is sent as a real zero, not as a
            // missing value.
            POSDB.AddInParameter(dbCommand, "DisplayOrder", DbType.Int32, displayOrder);
            POSDB.AddInParameter(dbCommand, "Particulars", DbType.String, CLRToDBValueConverter.ConvertString(particulars));
            POSDB.AddInParameter(dbCommand, "Value", DbType.Decimal, value);
            POSDB.AddInParameter(dbCommand, "IsTotal", DbType.Int32, isTotal);

            RunLoggedExecuteNonQuery_Local(dbCommand);
        }

        public void PromoRemove(string promoApplicableId)
        {
            string spName = "";

            spName = "spDxPromoRemove";

            DbCommand dbCommand = POSDB.GetStoredProcCommand(spName);
            POSDB.AddInParameter(dbCommand, "PromoApplicableId", DbType.String, promoApplicableId);
            RunLoggedExecuteNonQuery_Local(dbCommand);
        }

        public void PromoAllocationRemove()
        {
            string spName = "";

            spName = "spDxPromoAllocationRemove";

            DbCommand dbCommand = POSDB.GetStoredProcCommand(spName);
            RunLoggedExecuteNonQuery_Local(dbCommand);
        }

        public void UpdateStore(string storeId, string storeName, string shortName, string CUID, string parentCUID,
            string parentName, string modeOfOperation, string address, string city,
            string district, string state, string country, string STD, string PIN,
            string offPhone1, string offPhone2, string offPhone3, string residencePhone,
            string mobile, string fax, string email1, string email2, string webSite,
            string contactPerson, string lstNo, DateTime? lstDate,
            string cstNo, DateTime? cstDate, decimal targetSales, int sqftSize, DateTime? startDate,
            string taxGroup, DateTime lastModifiedOn, string priceType, decimal? priceFactor, string timeZone,
            string siteType, string taxGroupId,
            int isCentrallyManaged, int isCentralizedSalesman, string CINNo,
            string gstStateCode, string gstin, DateTime? gstDate,
            string SiteDocIN, string legalName, string billingLegalName, string billingCINNo,
            string billingAddress, string billingCity, string billingDistrict, string billingState,
            string billingCountry, string billingSTD, string billingPin, string billingOfficePhone1,
            string billingOfficePhone2, string billingOfficePhone3, string billingResidencePhone,
            string billingMobile, string billingFax, string billingEmail1, string billingEmail2, string billingWebsite,
            string billingContactPerson, string billingGSTINNo, string billingGSTStateCode, DateTime? billingGSTINDate,int? ISDCode, int isGlobalPOSReturn)
        {
            string spName = "";
            spName = "spDxStoreUpd";
            DbCommand dbCommand = POSDB.GetStoredProcCommand(spName);
            // Parameter names are spelled the way the procedure declares them, not the way the C#
            // arguments are named. For example, PIN is bound as "Pin" and offPhone1 as
            // "OfficePhone1".
            POSDB.AddInParameter(dbCommand, "StoreId", DbType.String, CLRToDBValueConverter.ConvertString(storeId));
            POSDB.AddInParameter(dbCommand, "StoreName", DbType.String, CLRToDBValueConverter.ConvertString(storeName));
            POSDB.AddInParameter(dbCommand, "ShortName", DbType.String, CLRToDBValueConverter.ConvertString(shortName));
            POSDB.AddInParameter(dbCommand, "CUID", DbType.String, CLRToDBValueConverter.ConvertString(CUID));
            POSDB.AddInParameter(dbCommand, "ParentCUID", DbType.String, CLRToDBValueConverter.ConvertString(parentCUID));
            POSDB.AddInParameter(dbCommand, "ParentName", DbType.String, CLRToDBValueConverter.ConvertString(parentName));
            POSDB.AddInParameter(dbCommand, "ModeOfOperation", DbType.String, CLRToDBValueConverter.ConvertString(modeOfOperation));
            POSDB.AddInParameter(dbCommand, "Address", DbType.String, CLRToDBValueConverter.ConvertString(address));
            POSDB.AddInParameter(dbCommand, "City", DbType.String, CLRToDBValueConverter.ConvertString(city));
            POSDB.AddInParameter(dbCommand, "District", DbType.String, CLRToDBValueConverter.ConvertString(district));
            POSDB.AddInParameter(dbCommand, "State", DbType.String, CLRToDBValueConverter.ConvertString(state));
            POSDB.AddInParameter(dbCommand, "Country", DbType.String, CLRToDBValueConverter.ConvertString(country));
            POSDB.AddInParameter(dbCommand, "STD", DbType.String, CLRToDBValueConverter.ConvertString(STD));
            POSDB.AddInParameter(dbCommand, "Pin", DbType.String, CLRToDBValueConverter.ConvertString(PIN));
            POSDB.AddInParameter(dbCommand, "OfficePhone1", DbType.String, CLRToDBValueConverter.ConvertString(offPhone1));
            POSDB.AddInParameter(dbCommand, "OfficePhone2", DbType.String, CLRToDBValueConverter.ConvertString(offPhone2));
            POSDB.AddInParameter(dbCommand, "OfficePhone3", DbType.String, CLRToDBValueConverter.ConvertString(offPhone3));
            POSDB.AddInParameter(dbCommand, "ResidencePhone", DbType.String, CLRToDBValueConverter.ConvertString(residencePhone));
            POSDB.AddInParameter(dbCommand, "Mobile", DbType.String, CLRToDBValueConverter.ConvertString(mobile));
            POSDB.AddInParameter(dbCommand, "Fax", DbType.String, CLRToDBValueConverter.ConvertString(fax));
            POSDB.AddInParameter(dbCommand, "Email1", DbType.String, CLRToDBValueConverter.ConvertString(email1));
            POSDB.AddInParameter(dbCommand, "Email2", DbType.String, CLRToDBValueConverter.ConvertString(email2));
            POSDB.AddInParameter(dbCommand, "WebSite", DbType.String, CLRToDBValueConverter.ConvertString(webSite));
            POSDB.AddInParameter(dbCommand, "ContactPerson", DbType.String, CLRToDBValueConverter.ConvertString(contactPerson));
            POSDB.AddInParameter(dbCommand, "LSTNo", DbType.String, CLRToDBValueConverter.ConvertString(lstNo));
            // The nullable dates are boxed when passed. A DateTime? with no value boxes to a null
            // reference instead of a date, and it reaches the parameter without going through the
            // converter.
            POSDB.AddInParameter(dbCommand, "LSTDate", DbType.DateTime, lstDate);
            POSDB.AddInParameter(dbCommand, "CSTNo", DbType.String, CLRToDBValueConverter.ConvertString(cstNo));
            POSDB.AddInParameter(dbCommand, "CSTDate", DbType.DateTime, cstDate);
            // targetSales and sqftSize are non-nullable, so a value is always sent. A store with
            // no recorded size goes to the database as 0.
            POSDB.AddInParameter(dbCommand, "TargetSales", DbType.Decimal, targetSales);
            POSDB.AddInParameter(dbCommand, "SQFTSize", DbType.Int32, sqftSize);
            POSDB.AddInParameter(dbCommand, "StartDate", DbType.DateTime, startDate);
            POSDB.AddInParameter(dbCommand, "TaxGroup", DbType.String, CLRToDBValueConverter.ConvertString(taxGroup));
            // lastModifiedOn is the only non-nullable date in this call, so the caller must always
            // supply a value.
            POSDB.AddInParameter(dbCommand, "LastModifiedOn", DbType.DateTime, lastModifiedOn);
            POSDB.AddInParameter(dbCommand, "PriceType", DbType.String, CLRToDBValueConverter.ConvertString(priceType));
            // priceFactor is a decimal?, so a missing factor is boxed to a null reference in the
            // same way as the nullable dates.
            POSDB.AddInParameter(dbCommand, "PriceFactor", DbType.Decimal, priceFactor);
            // timeZone, siteType, taxGroupId and, a few lines further on, CINNo are bound as
            // received. They skip the ConvertString step that the neighbouring string parameters
            // go through.
            POSDB.AddInParameter(dbCommand, "TimeZone", DbType.String, timeZone);
            POSDB.AddInParameter(dbCommand, "SiteType", DbType.String, siteType);
            POSDB.AddInParameter(dbCommand, "TaxGroupId", DbType.String, taxGroupId);
            POSDB.AddInParameter(dbCommand, "IsCentrallyManaged", DbType.Int32, isCentrallyManaged);
            // The argument isCentralizedSalesman is bound under the name "IsSalesPersonManaged".
            // The procedure's parameter name is what counts here, not the C# name.
            POSDB.AddInParameter(dbCommand, "IsSalesPersonManaged", DbType.Int32, isCentralizedSalesman);
            POSDB.AddInParameter(dbCommand, "CINNo", DbType.String, CINNo);
            POSDB.AddInParameter(dbCommand, "GSTStateCode", DbType.String, CLRToDBValueConverter.ConvertString(gstStateCode));
            POSDB.AddInParameter(dbCommand, "GSTINNo", DbType.String, CLRToDBValueConverter.ConvertString(gstin));
            // The GST dates use DbType.Date, while LSTDate, CSTDate and StartDate use
            // DbType.DateTime. Any time-of-day portion of gstDate is therefore not carried by this
            // parameter's type.
            POSDB.AddInParameter(dbCommand, "GSTINDate", DbType.Date, gstDate);
            // From here down, the site document id, legal names and the full billing address block
            // are bound with upper-case names. This block mirrors the earlier address fields one
            // for one, each with a BILLING prefix.
            POSDB.AddInParameter(dbCommand, "SITEDOCIN", DbType.String, CLRToDBValueConverter.ConvertString(SiteDocIN));
            POSDB.AddInParameter(dbCommand, "LEGALNAME", DbType.String, CLRToDBValueConverter.ConvertString(legalName));
            POSDB.AddInParameter(dbCommand, "BILLINGLEGALNAME", DbType.String, CLRToDBValueConverter.ConvertString(billingLegalName));
            POSDB.AddInParameter(dbCommand, "BILLINGCINNO", DbType.String, CLRToDBValueConverter.ConvertString(billingCINNo));
            POSDB.AddInParameter(dbCommand, "BILLINGADDRESS", DbType.String, CLRToDBValueConverter.ConvertString(billingAddress));
            POSDB.AddInParameter(dbCommand, "BILLINGCITY", DbType.String, CLRToDBValueConverter.ConvertString(billingCity));
            POSDB.AddInParameter(dbCommand, "BILLINGDISTRICT", DbType.String, CLRToDBValueConverter.ConvertString(billingDistrict));
            POSDB.AddInParameter(dbCommand, "BILLINGSTATE", DbType.String, CLRToDBValueConverter.ConvertString(billingState));
            POSDB.AddInParameter(dbCommand, "BILLINGCOUNTRY", DbType.String, CLRToDBValueConverter.ConvertString(billingCountry));
            POSDB.AddInParameter(dbCommand, "BILLINGSTD", DbType.String, CLRToDBValueConverter.ConvertString(billingSTD));
            POSDB.AddInParameter(dbCommand, "BILLINGPIN", DbType.String, CLRToDBValueConverter.ConvertString(billingPin));
            POSDB.AddInParameter(dbCommand, "BILLINGOFFICEPHONE1", DbType.String, CLRToDBValueConverter.ConvertString(billingOfficePhone1));
            POSDB.AddInParameter(dbCommand, "BILLINGOFFICEPHONE2", DbType.String, CLRToDBValueConverter.ConvertString(billingOfficePhone2));
            POSDB.AddInParameter(dbCommand, "BILLINGOFFICEPHONE3", DbType.String, CLRToDBValueConverter.ConvertString(billingOfficePhone3));
            POSDB.AddInParameter(dbCommand, "BILLINGRESIDENCEPHONE", DbType.String, CLRToDBValueConverter.ConvertString(billingResidencePhone));
            POSDB.AddInParameter(dbCommand, "BILLINGMOBILE", DbType.String, CLRToDBValueConverter.ConvertString(billingMobile));
            POSDB.AddInParameter(dbCommand, "BILLINGFAX", DbType.String, CLRToDBValueConverter.ConvertString(billingFax));
            POSDB.AddInParameter(dbCommand, "BILLINGEMAIL1", DbType.String, CLRToDBValueConverter.ConvertString(billingEmail1));
            POSDB.AddInParameter(dbCommand, "BILLINGEMAIL2", DbType.String, CLRToDBValueConverter.ConvertString(billingEmail2));
            POSDB.AddInParameter(dbCommand, "BILLINGWEBSITE", DbType.String, CLRToDBValueConverter.ConvertString(billingWebsite));
            POSDB.AddInParameter(dbCommand, "BILLINGCONTACTPERSON", DbType.String, CLRToDBValueConverter.ConvertString(billingContactPerson));
            POSDB.AddInParameter(dbCommand, "BILLINGGSTINNO", DbType.String, CLRToDBValueConverter.ConvertString(billingGSTINNo));
            POSDB.AddInParameter(dbCommand, "BILLINGGSTSTATECODE", DbType.String, CLRToDBValueConverter.ConvertString(billingGSTStateCode));
            // billingGSTINDate also uses DbType.Date, the same as GSTINDate above.
            POSDB.AddInParameter(dbCommand, "BILLINGGSTINDATE", DbType.Date, billingGSTINDate);
            // The nullable ISDCode is bound under the name "MDISDId", and a null code is boxed to
            // a null reference.
            POSDB.AddInParameter(dbCommand, "MDISDId", DbType.Int32, ISDCode);
            // isGlobalPOSReturn goes to "IsGlobalPOSReturnAllowed" as an Int32 flag. It is the
            // last parameter, after which the command runs.
            POSDB.AddInParameter(dbCommand, "IsGlobalPOSReturnAllowed", DbType.Int32, isGlobalPOSReturn);
            RunLoggedExecuteNonQuery_Local(dbCommand);
        }

        public void UpdateReplnSource(string storeReplnSourceId, string storeReplnSourceName, string address, string city,
            string PIN, string offPhone1, string offPhone2,
            string offPhone3, string residencePhone, string mobile,
            string fax, string email1, string taxGroup,
            int isExtinct, DateTime lastModifiedOn, int? includeTaxInCost,
            string cstNo, string lstNo, string siteType, int formApplicable,
            string TransitViaStoreReplSourceId, int strictlyFollowTransitRoute, string taxGroupId,
            string tradeGroupId, string returnRateBasis, int? returnPriceListId, string shortName, string packetCreationMode
            , string gstStateCode, string gstin, DateTime? gstDate)
        {
            string spName = "";

            if (GetReplenishmentSource(storeReplnSourceId).Tables[0].Rows.Count > 0)
                spName = "spDxStoreReplnSourceUpd";
            else
                spName = "spDxStoreReplnSourceIns";

            DbCommand dbCommand = POSDB.GetStoredProcCommand(spName);
            POSDB.AddInParameter(dbCommand, "StoreReplnSourceId", DbType.String, CLRToDBValueConverter.ConvertString(storeReplnSourceId));
            POSDB.AddInParameter(dbCommand, "StoreReplnSourceName", DbType.String, CLRToDBValueConverter.ConvertString(storeReplnSourceName));
            POSDB.AddInParameter(dbCommand, "Address", DbType.String, CLRToDBValueConverter.ConvertString(address));
            POSDB.AddInParameter(dbCommand, "City", DbType.String, CLRToDBValueConverter.ConvertString(city));
            POSDB.AddInParameter(dbCommand, "Pin", DbType.String, CLRToDBValueConverter.ConvertString(PIN));
            POSDB.AddInParameter(dbCommand, "OfficePhone1", DbType.String, CLRToDBValueConverter.ConvertString(offPhone1));
            POSDB.AddInParameter(dbCommand, "OfficePhone2", DbType.String, CLRToDBValueConverter.ConvertString(offPhone2));
            POSDB.AddInParameter(dbCommand, "OfficePhone3", DbType.String, CLRToDBValueConverter.ConvertString(offPhone3));
            POSDB.AddInParameter(dbCommand, "ResidencePhone", DbType.String, CLRToDBValueConverter.ConvertString(residencePhone));
            POSDB.AddInParameter(dbCommand, "Mobile", DbType.String, CLRToDBValueConverter.ConvertString(mobile));
            POSDB.AddInParameter(dbCommand, "Fax", DbType.String, CLRToDBValueConverter.ConvertString(fax));
            POSDB.AddInParameter(dbCommand, "Email1", DbType.String, CLRToDBValueConverter.ConvertString(email1));
            POSDB.AddInParameter(dbCommand, "Taxgroup", DbType.String, CLRToDBValueConverter.ConvertString(taxGroup));
            // isExtinct and formApplicable are non-nullable ints, so they always send a value.
            // includeTaxInCost and returnPriceListId are int?, so a missing value is boxed to a
            // null reference.
            POSDB.AddInParameter(dbCommand, "IsExtinct", DbType.Int32, isExtinct);
            POSDB.AddInParameter(dbCommand, "IncludeTaxInCost", DbType.Int32, includeTaxInCost);
            // cstNo, lstNo, siteType and TransitViaStoreReplSourceId are bound as received,
            // without the converter used for most other strings here.
            POSDB.AddInParameter(dbCommand, "CSTNO", DbType.String, cstNo);
            POSDB.AddInParameter(dbCommand, "LSTNO", DbType.String, lstNo);
            POSDB.AddInParameter(dbCommand, "LastModifiedOn", DbType.DateTime, lastModifiedOn);
            POSDB.AddInParameter(dbCommand, "SiteType", DbType.String, siteType);
            POSDB.AddInParameter(dbCommand, "FormApplicable", DbType.Int32, formApplicable);
            // The argument is spelled "ReplSource", but the parameter name is
            // "TransitViaStoreReplnSourceId". Only the parameter name has to match the procedure.
            POSDB.AddInParameter(dbCommand, "TransitViaStoreReplnSourceId", DbType.String, TransitViaStoreReplSourceId);
            POSDB.AddInParameter(dbCommand, "StrictlyFollowTransitRoute", DbType.Int32, strictlyFollowTransitRoute);
            POSDB.AddInParameter(dbCommand, "TaxGroupId", DbType.String, CLRToDBValueConverter.ConvertString(taxGroupId));
            POSDB.AddInParameter(dbCommand, "TradeGroupId", DbType.String, CLRToDBValueConverter.ConvertString(tradeGroupId));
            POSDB.AddInParameter(dbCommand, "ReturnRateBasis", DbType.String, CLRToDBValueConverter.ConvertString(returnRateBasis));
            POSDB.AddInParameter(dbCommand, "ReturnPriceListId", DbType.Int32, returnPriceListId);
            POSDB.AddInParameter(dbCommand, "ShortName", DbType.String, CLRToDBValueConverter.ConvertString(shortName));
            POSDB.AddInParameter(dbCommand, "PacketCreationMode", DbType.String, CLRToDBValueConverter.ConvertString(packetCreationMode));
            POSDB.AddInParameter(dbCommand, "GSTStateCode", DbType.String, CLRToDBValueConverter.ConvertString(gstStateCode));
            POSDB.AddInParameter(dbCommand, "GSTINNo", DbType.String, CLRToDBValueConverter.ConvertString(gstin));
            // GSTINDate is bound as DbType.Date, matching how UpdateStore binds its GST date.
            POSDB.AddInParameter(dbCommand, "GSTINDate", DbType.Date, gstDate);
            RunLoggedExecuteNonQuery_Local(dbCommand);
        }

        /// <summary>
        /// Deletes every row of StoreReplnSourceTerm through an inline SQL string, with no
        /// parameters and no filter. The overload below limits the delete to one source.
        /// </summary>
        public void DeleteStoreReplenishmentSourceTerm()
        {
            string sqlCommand = "";

            sqlCommand = "Delete from StoreReplnSourceTerm";

            // GetSqlStringCommand runs the text as written rather than as a stored procedure name.
            DbCommand dbCommand = POSDB.GetSqlStringCommand(sqlCommand);
            RunLoggedExecuteNonQuery_Local(dbCommand);

        }

        /// <summary>
        /// Deletes only the StoreReplnSourceTerm rows that belong to one source id, using a
        /// parameterised WHERE clause rather than text concatenation.
        /// </summary>
        public void DeleteStoreReplenishmentSourceTerm(string storeReplenishmentSourceId)
        {
            string sqlCommand = "";

            // The @StoreReplnSourceId placeholder in the text is filled by the parameter added on
            // the next lines.
            sqlCommand = "Delete from StoreReplnSourceTerm where StoreReplnSourceId = @StoreReplnSourceId";

            DbCommand dbCommand = POSDB.GetSqlStringCommand(sqlCommand);
            // A null id is replaced with an empty string before binding. With a null argument, the
            // statement therefore deletes rows whose StoreReplnSourceId equals an empty string,
            // not rows where it is NULL.
            POSDB.AddInParameter(dbCommand, "StoreReplnSourceId", DbType.String, storeReplenishmentSourceId ?? string.Empty);
            RunLoggedExecuteNonQuery_Local(dbCommand);

        }


    }
}
