/*
 * Writes synchronised master records and documents into the local database through stored
 * procedures, one command per record. Each method names a procedure, gets a command from POSDB,
 * adds one typed input parameter per field and runs it through RunLoggedExecuteNonQuery_Local.
 * Each Upsert method first calls a lookup method of this class for the key and picks the insert or
 * the update procedure from the row count it gets back. The city, document and item inserts read
 * the key the database generated from an Int32 output parameter named NewId. The item inserts take
 * an int document key as their first argument.
 */
using System;
using VeldeBex;
using VeldeBex.Core;
using Microsoft.Practices.EnterpriseLibrary.Data;

using NPOS.Types.DataSync;

namespace IXLEDEX.DataSync.EventHandler.DataAccess.SQL
{
    public partial class DataSyncEventHandlerDataAccess : DataAccessBaseSQL, IDataSyncEventHandlerDataAccess
    {
        /// <summary>
        /// Always calls the insert procedure with no lookup first, so what happens to a repeated
        /// city is decided by spCityIns alone. cityId is typed int? but is always set to a parsed
        /// int, never null, when the method returns normally.
        /// </summary>
        public void InsertCity(string city, string district, string state, string country, string STD, out int? cityId)
        {
            string sqlCommand = "";

            sqlCommand = "spCityIns";


            var sqlCmd = POSDB.GetStoredProcCommand(sqlCommand);

            // Every string field in this method goes through CLRToDBValueConverter.ConvertString
            // before it is bound to its parameter.
            POSDB.AddInParameter(sqlCmd, "Country", System.Data.DbType.String, CLRToDBValueConverter.ConvertString(country));
            POSDB.AddInParameter(sqlCmd, "State", System.Data.DbType.String, CLRToDBValueConverter.ConvertString(state));
            POSDB.AddInParameter(sqlCmd, "District", System.Data.DbType.String, CLRToDBValueConverter.ConvertString(district));
            POSDB.AddInParameter(sqlCmd, "City", System.Data.DbType.String, CLRToDBValueConverter.ConvertString(city));
            POSDB.AddInParameter(sqlCmd, "STD", System.Data.DbType.String, CLRToDBValueConverter.ConvertString(STD));
            // An output parameter only holds its value after the command has run, so NewId is read
            // after RunLoggedExecuteNonQuery_Local and not before.
            POSDB.AddOutParameter(sqlCmd, "NewId", System.Data.DbType.Int32, 10);


            RunLoggedExecuteNonQuery_Local(sqlCmd);

            // The output value is turned into text and parsed back to int. A value that does not
            // read as an integer, such as a database null, makes int.Parse throw FormatException,
            // and that exception reaches the caller.
            cityId = int.Parse(POSDB.GetParameterValue(sqlCmd, "NewId").ToString());
        }

        /// <summary>
        /// Looks up the card first and then builds one of two commands with different shapes. Only
        /// the insert sends Seq, so sequence is written once, when the card is created, and is not
        /// passed on any later update.
        /// </summary>
        public void UpsertLPCard(string cardNo, int? sequence, string status, DateTime? issuedOn, int? validityInMonths, DateTime? validUpto, string customerId)
        {
            string sqlCommand = "";
            // Declared without a value because each branch builds its own command. Both branches
            // assign it, which the shared execute call at the end needs.
            System.Data.Common.DbCommand sqlCmd;
            // GetLPCards returns a DataSet, and an empty first table means no row for this card
            // number. Any rows at all, one or several, send the call to the update branch.
            if (GetLPCards(cardNo).Tables[0].Rows.Count == 0)
            {

                sqlCommand = "spDxLPCardIns";
                sqlCmd = POSDB.GetStoredProcCommand(sqlCommand);

                POSDB.AddInParameter(sqlCmd, "CardNo", System.Data.DbType.String, CLRToDBValueConverter.ConvertString(cardNo));
                POSDB.AddInParameter(sqlCmd, "Seq", System.Data.DbType.Int32, sequence);
                POSDB.AddInParameter(sqlCmd, "Status", System.Data.DbType.String, CLRToDBValueConverter.ConvertString(status));
                POSDB.AddInParameter(sqlCmd, "IssuedOn", System.Data.DbType.DateTime, issuedOn);
                POSDB.AddInParameter(sqlCmd, "ValidityInMonths", System.Data.DbType.Int32, validityInMonths);
                POSDB.AddInParameter(sqlCmd, "ValidUpto", System.Data.DbType.DateTime, validUpto);
                // CustomerId is bound straight from the argument in both branches, without the
                // ConvertString call that the other string fields get.
                POSDB.AddInParameter(sqlCmd, "CustomerId", System.Data.DbType.String, customerId);
                
            }
            else
            {
                

                // spDxLPCardUpd
                sqlCommand = "spDxLPCardUpd";
                sqlCmd = POSDB.GetStoredProcCommand(sqlCommand);

                // The update names the card by CardNo and sends status, both dates, validity and
                // customer again, leaving out only Seq.
                POSDB.AddInParameter(sqlCmd, "CardNo", System.Data.DbType.String, CLRToDBValueConverter.ConvertString(cardNo));
                POSDB.AddInParameter(sqlCmd, "Status", System.Data.DbType.String, CLRToDBValueConverter.ConvertString(status));
                POSDB.AddInParameter(sqlCmd, "IssuedOn", System.Data.DbType.DateTime, issuedOn);
                POSDB.AddInParameter(sqlCmd, "ValidityInMonths", System.Data.DbType.Int32, validityInMonths);
                POSDB.AddInParameter(sqlCmd, "ValidUpto", System.Data.DbType.DateTime, validUpto);
                POSDB.AddInParameter(sqlCmd, "CustomerId", System.Data.DbType.String, customerId);
            }



            // Runs whichever command the branch built. The lookup above and this call are two
            // separate database round trips.
            RunLoggedExecuteNonQuery_Local(sqlCmd);
        }

        /// <summary>
        /// Unlike UpsertLPCard, the insert and the update procedures here get the same fifteen
        /// parameters. Only the procedure name depends on the lookup.
        /// </summary>
        public void UpsertLPBenefit(string benefitId, string benefit, string mode, string description, decimal? disFactor, decimal? pntAmountSpend, decimal? pntPointEarned, decimal? pntPointRemeemed, decimal? pntAmountRewarded, string isApplicableForBillPromoItem, string roundBasis, decimal? roundMultiples, int? roundLimit, int isApplicableForPromoItem, int OTPEnabled)
        {
            string sqlCommand = "";
            // Zero rows in the first table from GetLPBenefit for this id selects the insert
            // procedure, and one or more rows selects the update.
            if (GetLPBenefit(benefitId).Tables[0].Rows.Count == 0)
                sqlCommand = "spDxLPBenefitIns";
            else
                sqlCommand = "spDxLPBenefitUpd";


            var sqlCmd = POSDB.GetStoredProcCommand(sqlCommand);

            POSDB.AddInParameter(sqlCmd, "LPBenefitId", System.Data.DbType.String, CLRToDBValueConverter.ConvertString(benefitId));
            POSDB.AddInParameter(sqlCmd, "Benefit", System.Data.DbType.String, CLRToDBValueConverter.ConvertString(benefit));
            POSDB.AddInParameter(sqlCmd, "Mode", System.Data.DbType.String, CLRToDBValueConverter.ConvertString(mode));
            POSDB.AddInParameter(sqlCmd, "Description", System.Data.DbType.String, CLRToDBValueConverter.ConvertString(description));
            POSDB.AddInParameter(sqlCmd, "DisFactor", System.Data.DbType.Decimal, disFactor);
            POSDB.AddInParameter(sqlCmd, "PntAmountSpend", System.Data.DbType.Decimal, pntAmountSpend);
            POSDB.AddInParameter(sqlCmd, "PntPointEarned", System.Data.DbType.Decimal, pntPointEarned);
            // Several database names differ from the C# names in this list: pntPointRemeemed goes
            // out as PntPointRedeem, pntAmountRewarded as PntAmountReward, and OTPEnabled as
            // IsOTPEnabled. To trace a field, match it by the argument bound on each line, not by
            // the parameter name.
            POSDB.AddInParameter(sqlCmd, "PntPointRedeem", System.Data.DbType.Decimal, pntPointRemeemed);
            POSDB.AddInParameter(sqlCmd, "PntAmountReward", System.Data.DbType.Decimal, pntAmountRewarded);
            // This string flag is bound without ConvertString, unlike the string fields around it.
            POSDB.AddInParameter(sqlCmd, "IsApplOnBillPromoItem", System.Data.DbType.String, isApplicableForBillPromoItem);
            POSDB.AddInParameter(sqlCmd, "RoundBasis", System.Data.DbType.String, CLRToDBValueConverter.ConvertString(roundBasis));
            POSDB.AddInParameter(sqlCmd, "RoundMultiples", System.Data.DbType.Decimal, roundMultiples);
            POSDB.AddInParameter(sqlCmd, "RoundLimit", System.Data.DbType.Int32, roundLimit);
            // The two int flags are non-nullable, so the caller always supplies a value. Unlike
            // the nullable decimals around them, they cannot be passed as absent.
            POSDB.AddInParameter(sqlCmd, "IsapplicableForPromoItem", System.Data.DbType.Int32, isApplicableForPromoItem);
            POSDB.AddInParameter(sqlCmd, "IsOTPEnabled", System.Data.DbType.Int32, OTPEnabled);

            RunLoggedExecuteNonQuery_Local(sqlCmd);

        }

        /// <summary>
        /// Always runs the update procedure and never checks that the head exists. UpsertPTCHeads
        /// below sends the same six parameters but picks the insert when its lookup finds nothing,
        /// so use that one when the row may be new.
        /// </summary>
        public void UpdatePTCHeads(string PTCHeadId, string PTCHeadName, string PTCHeadMode, string description, int isExtinct, DateTime? lastModifiedOn)
        {
            string sqlCommand = "";
            sqlCommand = "spDxPTCHeadUpd";


            var sqlCmd = POSDB.GetStoredProcCommand(sqlCommand);

            POSDB.AddInParameter(sqlCmd, "PTCHeadId", System.Data.DbType.String, CLRToDBValueConverter.ConvertString(PTCHeadId));
            POSDB.AddInParameter(sqlCmd, "PTCHeadName", System.Data.DbType.String, CLRToDBValueConverter.ConvertString(PTCHeadName));
            POSDB.AddInParameter(sqlCmd, "PTCHeadMode", System.Data.DbType.String, CLRToDBValueConverter.ConvertString(PTCHeadMode));
            POSDB.AddInParameter(sqlCmd, "Description", System.Data.DbType.String, CLRToDBValueConverter.ConvertString(description));
            POSDB.AddInParameter(sqlCmd, "IsExtinct", System.Data.DbType.Int32, isExtinct);
            POSDB.AddInParameter(sqlCmd, "LastModifiedOn", System.Data.DbType.DateTime, lastModifiedOn);

            RunLoggedExecuteNonQuery_Local(sqlCmd);

        }

        public void UpsertPTCHeads(string PTCHeadId, string PTCHeadName, string PTCHeadMode, string description, int isExtinct, DateTime? lastModifiedOn)
        {
            string sqlCommand = "";
            // Same rule as the other upserts: an empty first table from GetPTCHeads means insert,
            // and any row means update.
            if (GetPTCHeads(PTCHeadId).Tables[0].Rows.Count == 0)
                sqlCommand = "spDxPTCHeadIns";
            else
                sqlCommand = "spDxPTCHeadUpd";


            var sqlCmd = POSDB.GetStoredProcCommand(sqlCommand);

            POSDB.AddInParameter(sqlCmd, "PTCHeadId", System.Data.DbType.String, CLRToDBValueConverter.ConvertString(PTCHeadId));
            POSDB.AddInParameter(sqlCmd, "PTCHeadName", System.Data.DbType.String, CLRToDBValueConverter.ConvertString(PTCHeadName));
            POSDB.AddInParameter(sqlCmd, "PTCHeadMode", System.Data.DbType.String, CLRToDBValueConverter.ConvertString(PTCHeadMode));
            POSDB.AddInParameter(sqlCmd, "Description", System.Data.DbType.String, CLRToDBValueConverter.ConvertString(description));
            POSDB.AddInParameter(sqlCmd, "IsExtinct", System.Data.DbType.Int32, isExtinct);
            POSDB.AddInParameter(sqlCmd, "LastModifiedOn", System.Data.DbType.DateTime, lastModifiedOn);

            RunLoggedExecuteNonQuery_Local(sqlCmd);

        }

        public int InsertPurchaseDocument(string parentId, string DocNumber, DateTime DocDate, string RefDocNo, string vendorId, int stockPointId, string remarks,
                                  decimal? grossAmt, decimal? chargeAmt, decimal? netAmt, decimal? totalQty, string createdBy, DateTime? createdOn, string authorizedby,
                                  DateTime? authorizedOn, string lastModifiedBy, DateTime? lastModifiedOn)
        {
            string sqlCommand = "";

            sqlCommand = "spDxPurDocIns";

            var sqlCmd = POSDB.GetStoredProcCommand(sqlCommand);

            POSDB.AddInParameter(sqlCmd, "ParentId", System.Data.DbType.String, CLRToDBValueConverter.ConvertString( parentId));
            POSDB.AddInParameter(sqlCmd, "DocNo", System.Data.DbType.String, CLRToDBValueConverter.ConvertString(DocNumber));
            // DocDate is a non-nullable DateTime, so a date is always sent for it.
            POSDB.AddInParameter(sqlCmd, "DocDate", System.Data.DbType.DateTime, DocDate);
             POSDB.AddInParameter(sqlCmd, "RefDocNo", System.Data.DbType.String, CLRToDBValueConverter.ConvertString(RefDocNo));
            POSDB.AddInParameter(sqlCmd, "VendorId", System.Data.DbType.String, CLRToDBValueConverter.ConvertString(vendorId));
            // stockPointId arrives as int but is declared Int16, so it has to fit in -32768 to
            // 32767 for the provider to convert it. A value such as 40000 fails when the command
            // runs, not when this parameter is added.
            POSDB.AddInParameter(sqlCmd, "StockPointId", System.Data.DbType.Int16, stockPointId);
            POSDB.AddInParameter(sqlCmd, "Remarks", System.Data.DbType.String, CLRToDBValueConverter.ConvertString(remarks));
            POSDB.AddInParameter(sqlCmd, "GrossAmt", System.Data.DbType.Decimal, grossAmt);
            POSDB.AddInParameter(sqlCmd, "ChargeAmt", System.Data.DbType.Decimal, chargeAmt);
            POSDB.AddInParameter(sqlCmd, "NetAmt", System.Data.DbType.Decimal, netAmt);
            POSDB.AddInParameter(sqlCmd, "TotalQty", System.Data.DbType.Decimal, totalQty);
            POSDB.AddInParameter(sqlCmd, "CreatedBy", System.Data.DbType.String, CLRToDBValueConverter.ConvertString(createdBy));
            POSDB.AddInParameter(sqlCmd, "CreatedOn", System.Data.DbType.DateTime, createdOn);
            POSDB.AddInParameter(sqlCmd, "AuthorizedBy", System.Data.DbType.String, CLRToDBValueConverter.ConvertString(authorizedby));
            POSDB.AddInParameter(sqlCmd, "AuthorizedOn", System.Data.DbType.DateTime, authorizedOn);
            POSDB.AddInParameter(sqlCmd, "LastModifiedBy", System.Data.DbType.String, CLRToDBValueConverter.ConvertString(lastModifiedBy));
            POSDB.AddInParameter(sqlCmd, "LastModifiedOn", System.Data.DbType.DateTime, lastModifiedOn);
            // The procedure fills NewId, and that is the key this method returns.
            POSDB.AddOutParameter(sqlCmd, "NewId", System.Data.DbType.Int32, 10);

            RunLoggedExecuteNonQuery_Local(sqlCmd);

            // If NewId comes back null, int.Parse throws after the procedure has already run, and
            // no key is returned.
            return int.Parse(POSDB.GetParameterValue(sqlCmd, "NewId").ToString());
        }



        /// <summary>
        /// Adds one line to a purchase document and returns its generated key. The line is tied to
        /// its header through purchaseDocId, bound as PurDocId, an int of the kind
        /// InsertPurchaseDocument returns. Quantity, rate and amount are non-nullable decimals.
        /// </summary>
        public int InsertPurchaseDocumentItem(int purchaseDocId, string parentId, string parentDetailId, string itemId, decimal quantity, decimal rate, decimal amount)
        {
            string sqlCommand = "";

            sqlCommand = "spDxPurDocItemIns";

            var sqlCmd = POSDB.GetStoredProcCommand(sqlCommand);

            POSDB.AddInParameter(sqlCmd, "PurDocId", System.Data.DbType.Int32, purchaseDocId);
            POSDB.AddInParameter(sqlCmd, "ParentId", System.Data.DbType.String, CLRToDBValueConverter.ConvertString(parentId));
            POSDB.AddInParameter(sqlCmd, "ParentDetailId", System.Data.DbType.String, CLRToDBValueConverter.ConvertString(parentDetailId));
            POSDB.AddInParameter(sqlCmd, "ItemId", System.Data.DbType.String, CLRToDBValueConverter.ConvertString(itemId));
            POSDB.AddInParameter(sqlCmd, "Qty", System.Data.DbType.Decimal, quantity);
            POSDB.AddInParameter(sqlCmd, "Rate", System.Data.DbType.Decimal, rate);
            // Amount is sent exactly as received, and nothing here checks it against quantity
            // times rate. A line of 3 at 2.50 passed with amount 8 is sent as 8.
            POSDB.AddInParameter(sqlCmd, "Amount", System.Data.DbType.Decimal, amount);
            POSDB.AddOutParameter(sqlCmd, "NewId", System.Data.DbType.Int32, 10);

            RunLoggedExecuteNonQuery_Local(sqlCmd);

            // Same NewId read as the header insert: the key is parsed from the output parameter,
            // and a null there throws FormatException.
            return int.Parse(POSDB.GetParameterValue(sqlCmd, "NewId").ToString());

        }

        //Vendor               

        public void UpsertVendors(string vendorId, string name, string address, string mobile, string contractPerson)
        {
            string sqlCommand = "";
            if (GetVendors(vendorId).Tables[0].Rows.Count == 0)
                sqlCommand = "spDxVendorIns";
            else
                sqlCommand = "spDxVendorUpd";

            var sqlCmd = POSDB.GetStoredProcCommand(sqlCommand);

            POSDB.AddInParameter(sqlCmd, "VendorId", System.Data.DbType.String, CLRToDBValueConverter.ConvertString(vendorId));
            POSDB.AddInParameter(sqlCmd, "Name", System.Data.DbType.String, CLRToDBValueConverter.ConvertString(name));
            POSDB.AddInParameter(sqlCmd, "Address", System.Data.DbType.String, CLRToDBValueConverter.ConvertString(address));
            POSDB.AddInParameter(sqlCmd, "Mobile", System.Data.DbType.String, CLRToDBValueConverter.ConvertString(mobile));
            // The contractPerson argument is the value bound to ContactPerson.
            POSDB.AddInParameter(sqlCmd, "ContactPerson", System.Data.DbType.String, CLRToDBValueConverter.ConvertString(contractPerson));

            RunLoggedExecuteNonQuery_Local(sqlCmd);

        }

        /// <summary>
        /// Mirrors InsertPurchaseDocument for return documents with its own procedure, but it has
        /// no RefDocNo field. The generated key comes back through NewId in the same way.
        /// </summary>
        public int InsertPurchaseReturnDocument(string parentId, string DocNumber, DateTime DocDate, string vendorId, int stockPointId, string remarks,
                                   decimal? grossAmt, decimal? chargeAmt, decimal? netAmt, decimal? totalQty, string createdBy, DateTime? createdOn, string authorizedby,
                                   DateTime? authorizedOn, string lastModifiedBy, DateTime? lastModifiedOn)
        {
            string sqlCommand = "";

                sqlCommand = "spDxPurRTDocIns";

            var sqlCmd = POSDB.GetStoredProcCommand(sqlCommand);

            POSDB.AddInParameter(sqlCmd, "ParentId", System.Data.DbType.String, CLRToDBValueConverter.ConvertString(parentId));
            POSDB.AddInParameter(sqlCmd, "DocNo", System.Data.DbType.String, CLRToDBValueConverter.ConvertString(DocNumber));
            POSDB.AddInParameter(sqlCmd, "DocDate", System.Data.DbType.DateTime, DocDate);
            POSDB.AddInParameter(sqlCmd, "VendorId", System.Data.DbType.String, CLRToDBValueConverter.ConvertString(vendorId));
            // Same Int16 range limit on stockPointId as in the purchase document insert.
            POSDB.AddInParameter(sqlCmd, "StockPointId", System.Data.DbType.Int16, stockPointId);
            POSDB.AddInParameter(sqlCmd, "Remarks", System.Data.DbType.String, CLRToDBValueConverter.ConvertString(remarks));
            POSDB.AddInParameter(sqlCmd, "GrossAmt", System.Data.DbType.Decimal, grossAmt);
            POSDB.AddInParameter(sqlCmd, "ChargeAmt", System.Data.DbType.Decimal, chargeAmt);
            POSDB.AddInParameter(sqlCmd, "NetAmt", System.Data.DbType.Decimal, netAmt);
            POSDB.AddInParameter(sqlCmd, "TotalQty", System.Data.DbType.Decimal, totalQty);
            POSDB.AddInParameter(sqlCmd, "CreatedBy", System.Data.DbType.String, CLRToDBValueConverter.ConvertString(createdBy));
            POSDB.AddInParameter(sqlCmd, "CreatedOn", System.Data.DbType.DateTime, createdOn);
            POSDB.AddInParameter(sqlCmd, "AuthorizedBy", System.Data.DbType.String, CLRToDBValueConverter.ConvertString(authorizedby));
            POSDB.AddInParameter(sqlCmd, "AuthorizedOn", System.Data.DbType.DateTime, authorizedOn);
            POSDB.AddInParameter(sqlCmd, "LastModifiedBy", System.Data.DbType.String, CLRToDBValueConverter.ConvertString(lastModifiedBy));
            POSDB.AddInParameter(sqlCmd, "LastModifiedOn", System.Data.DbType.DateTime, lastModifiedOn);
            POSDB.AddOutParameter(sqlCmd, "NewId", System.Data.DbType.Int32, 10);

            RunLoggedExecuteNonQuery_Local(sqlCmd);

            // Parses the return document's generated key. A null NewId throws here, as in the
            // other inserts.
            return int.Parse(POSDB.GetParameterValue(sqlCmd, "NewId").ToString());
        }

        /// <summary>
        /// Adds one line to a return document and returns its generated key. The int passed as
        /// purchaseDocId is bound as PurRTDocId, not PurDocId, so it refers to a return document
        /// header.
        /// </summary>
        public int InsertPurchaseReturnDocumentItem(int purchaseDocId, string parentId, string parentDetailId, string itemId, decimal quantity, decimal rate,
                                       decimal amount,string remarks)
        {
            string sqlCommand = "";

            sqlCommand = "spDxPurRTDocItemIns";
            var sqlCmd = POSDB.GetStoredProcCommand(sqlCommand);

            // This PurRTDocId binding ties the line to its return header.
            POSDB.AddInParameter(sqlCmd, "PurRTDocId", System.Data.DbType.Int32, purchaseDocId);
            POSDB.AddInParameter(sqlCmd, "ParentId", System.Data.DbType.String, CLRToDBValueConverter.ConvertString(parentId));
            POSDB.AddInParameter(sqlCmd, "ParentDetailId", System.Data.DbType.String, CLRToDBValueConverter.ConvertString(parentDetailId));
            POSDB.AddInParameter(sqlCmd, "ItemId", System.Data.DbType.String, CLRToDBValueConverter.ConvertString(itemId));
            POSDB.AddInParameter(sqlCmd, "Qty", System.Data.DbType.Decimal, quantity);
            POSDB.AddInParameter(sqlCmd, "Rate", System.Data.DbType.Decimal, rate);
            POSDB.AddInParameter(sqlCmd, "Amount", System.Data.DbType.Decimal, amount);
            POSDB.AddOutParameter(sqlCmd, "NewId", System.Data.DbType.Int32, 10);

            RunLoggedExecuteNonQuery_Local(sqlCmd);

            return int.Parse(POSDB.GetParameterValue(sqlCmd, "NewId").ToString());

        }

        /// <summary>
        /// Inserts a document header with no vendor and no amount or quantity fields, only number,
        /// date, stock point, reference, remarks and audit fields. It returns the generated key
        /// from NewId.
        /// </summary>
        public int InsertMiscDocument(string parentId, string DocNumber, DateTime DocDate,
                                  int stockPointId, string refDocNo, string remarks, string createdBy, DateTime? createdOn, string authorizedby,
                                  DateTime? authorizedOn, string lastModifiedBy, DateTime? lastModifiedOn)
        {
            string sqlCommand = "";

            sqlCommand = "spDxMiscDocIns";

            var sqlCmd = POSDB.GetStoredProcCommand(sqlCommand);

            POSDB.AddInParameter(sqlCmd, "ParentId", System.Data.DbType.String, CLRToDBValueConverter.ConvertString( parentId));
            POSDB.AddInParameter(sqlCmd, "DocNo", System.Data.DbType.String, CLRToDBValueConverter.ConvertString(DocNumber));
            POSDB.AddInParameter(sqlCmd, "DocDate", System.Data.DbType.DateTime, DocDate);
            // stockPointId is declared Int16 here too, with the same range limit.
            POSDB.AddInParameter(sqlCmd, "StockPointId", System.Data.DbType.Int16, stockPointId);
            POSDB.AddInParameter(sqlCmd, "RefDocNo", System.Data.DbType.String, CLRToDBValueConverter.ConvertString(refDocNo));
            POSDB.AddInParameter(sqlCmd, "Remarks", System.Data.DbType.String, CLRToDBValueConverter.ConvertString(remarks));
            POSDB.AddInParameter(sqlCmd, "CreatedBy", System.Data.DbType.String, CLRToDBValueConverter.ConvertString(createdBy));
            POSDB.AddInParameter(sqlCmd, "CreatedOn", System.Data.DbType.DateTime, createdOn);
          
            POSDB.AddInParameter(sqlCmd, "LastModifiedBy", System.Data.DbType.String, CLRToDBValueConverter.ConvertString(lastModifiedBy));
            POSDB.AddInParameter(sqlCmd, "LastModifiedOn", System.Data.DbType.DateTime, lastModifiedOn);
            // The authorisation fields are added after the last-modified ones, an order different
            // from the purchase inserts. Each value is still added under its own parameter name.
            POSDB.AddInParameter(sqlCmd, "AuthorizedBy", System.Data.DbType.String, CLRToDBValueConverter.ConvertString(authorizedby));
            POSDB.AddInParameter(sqlCmd, "AuthorizedOn", System.Data.DbType.DateTime, authorizedOn);
            POSDB.AddOutParameter(sqlCmd, "NewId", System.Data.DbType.Int32, 10);

            RunLoggedExecuteNonQuery_Local(sqlCmd);

            // As with the other inserts, a null NewId makes int.Parse throw instead of returning a
            // key.
            return int.Parse(POSDB.GetParameterValue(sqlCmd, "NewId").ToString());
        }
    }
}
