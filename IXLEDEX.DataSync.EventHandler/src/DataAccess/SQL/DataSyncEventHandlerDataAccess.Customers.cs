/*
 * Writes GV leaves, customers and cities to the local database by running one stored procedure per
 * call. Each method asks POSDB for a stored-procedure command, attaches named input parameters,
 * and hands the command to RunLoggedExecuteNonQuery_Local, so none of them returns data to its
 * caller. String arguments pass through CLRToDBValueConverter.ConvertString before they are
 * attached, while nullable dates, decimals and ints are attached as they arrive. UpsertCustomer is
 * the only method that makes a decision: it calls GetCustomer first and picks the insert or the
 * update procedure from the row count, whereas UpdateCustomer always runs the update procedure.
 * None of these methods keeps fields of its own, and each builds a fresh command, so they can be
 * called in any order.
 */
using System;
using System.Data;
using System.Data.Common;
using VeldeBex;
using VeldeBex.Core;
using Microsoft.Practices.EnterpriseLibrary.Data;
using NPOS.Types.DataSync;


namespace IXLEDEX.DataSync.EventHandler.DataAccess.SQL
{
    public partial class DataSyncEventHandlerDataAccess : DataAccessBaseSQL, IDataSyncEventHandlerDataAccess
        {
        public void UpdateGVLeaves(string GVLeavesId, string GVBookletNo, decimal? value,
                                   DateTime? expiresOn, int? validityInDays)
        {
            string sSQL = "";

            sSQL = "spDxGVLeavesUpd";

            // GetStoredProcCommand builds a command of type StoredProcedure, so sSQL must hold
            // only the procedure name and never SQL text.
            DbCommand dbCommand = POSDB.GetStoredProcCommand(sSQL);
            POSDB.AddInParameter(dbCommand, "GVLeavesId", DbType.String, CLRToDBValueConverter.ConvertString(GVLeavesId));
            POSDB.AddInParameter(dbCommand, "GVBookletNo", DbType.String, CLRToDBValueConverter.ConvertString(GVBookletNo));
            POSDB.AddInParameter(dbCommand, "Value", DbType.Decimal, value);
            POSDB.AddInParameter(dbCommand, "ExpiresOn", DbType.DateTime, expiresOn);
            // The argument validityInDays is sent under the name ValidityDays. The procedure binds
            // to this string, not to the C# argument name, so renaming the argument is harmless
            // but editing the string is not.
            POSDB.AddInParameter(dbCommand, "ValidityDays", DbType.Int32, validityInDays);

            // Execution is handed to RunLoggedExecuteNonQuery_Local. The method is void, so its
            // caller gets no row count or result from this call.
            this.RunLoggedExecuteNonQuery_Local(dbCommand);
        }

        public void UpdateCustomer(string customerId, string FName, string MName, string LName, string address1, string address2, string address3, 
            										string pin, string phone1, string phone2, string mobile, string email, DateTime? DOB, DateTime? DOA, string spouseName, 
                                                    string gender, string salutation, string profession, string religion, string city, string district, 
                                                    string state, string country, DateTime? membersince, string remarks, 
            										int? receiveMessege, string prefCommunicationMode, string LPCardNo, DateTime? lastModifiedOn, 
            										int? lastmodifiedById, string lastMOdifiedBy, string membershipNumber, string PAN, int allowCreditSale,
                                                    string gstin, DateTime? gstDate, string gstStateCode, int isEmployee, int? codeISD)
        {
            string sSQL = "";

            sSQL = "spDxCustomerUpd";

            DbCommand dbCommand = POSDB.GetStoredProcCommand(sSQL);
            // Every text field is wrapped in ConvertString before it is attached. A new string
            // parameter should get the same wrapper so that it is handled like its neighbours.
            POSDB.AddInParameter(dbCommand, "CustomerId", DbType.String, CLRToDBValueConverter.ConvertString(customerId));
            POSDB.AddInParameter(dbCommand, "FName", DbType.String, CLRToDBValueConverter.ConvertString(FName));
            POSDB.AddInParameter(dbCommand, "MName", DbType.String, CLRToDBValueConverter.ConvertString(MName));
            POSDB.AddInParameter(dbCommand, "LName", DbType.String, CLRToDBValueConverter.ConvertString(LName));
            POSDB.AddInParameter(dbCommand, "Address1", DbType.String, CLRToDBValueConverter.ConvertString(address1));
            POSDB.AddInParameter(dbCommand, "Address2", DbType.String, CLRToDBValueConverter.ConvertString(address2));
            POSDB.AddInParameter(dbCommand, "Address3", DbType.String, CLRToDBValueConverter.ConvertString(address3));
            POSDB.AddInParameter(dbCommand, "Pin", DbType.String, CLRToDBValueConverter.ConvertString(pin));
            POSDB.AddInParameter(dbCommand, "Phone1", DbType.String, CLRToDBValueConverter.ConvertString(phone1));
            POSDB.AddInParameter(dbCommand, "Phone2", DbType.String, CLRToDBValueConverter.ConvertString(phone2));
            POSDB.AddInParameter(dbCommand, "Mobile", DbType.String, CLRToDBValueConverter.ConvertString(mobile));
            POSDB.AddInParameter(dbCommand, "Email", DbType.String,  CLRToDBValueConverter.ConvertString(email));
            // DOB and DOA are nullable and are attached unchanged, so a customer with no recorded
            // date sends a null parameter value.
            POSDB.AddInParameter(dbCommand, "DOB", DbType.DateTime,  DOB);
            POSDB.AddInParameter(dbCommand, "DOA", DbType.DateTime,  DOA);
            POSDB.AddInParameter(dbCommand, "SpouseName", DbType.String, CLRToDBValueConverter.ConvertString(spouseName));
            POSDB.AddInParameter(dbCommand, "Gender", DbType.String, CLRToDBValueConverter.ConvertString(gender));
            POSDB.AddInParameter(dbCommand, "Salutation", DbType.String, CLRToDBValueConverter.ConvertString(salutation));
            POSDB.AddInParameter(dbCommand, "Profession", DbType.String, CLRToDBValueConverter.ConvertString(profession));
            POSDB.AddInParameter(dbCommand, "Religion", DbType.String, CLRToDBValueConverter.ConvertString(religion));
            POSDB.AddInParameter(dbCommand, "City", DbType.String, CLRToDBValueConverter.ConvertString(city));
            POSDB.AddInParameter(dbCommand, "District", DbType.String, CLRToDBValueConverter.ConvertString(district));
            POSDB.AddInParameter(dbCommand, "State", DbType.String, CLRToDBValueConverter.ConvertString(state));
            POSDB.AddInParameter(dbCommand, "Country", DbType.String, CLRToDBValueConverter.ConvertString(country));
            POSDB.AddInParameter(dbCommand, "Membersince", DbType.DateTime, membersince);
            // membershipNumber comes near the end of the argument list but is attached here under
            // the name LoyaltyMembershipNo, between Membersince and Remarks.
            POSDB.AddInParameter(dbCommand, "LoyaltyMembershipNo", DbType.String, CLRToDBValueConverter.ConvertString(membershipNumber));
            POSDB.AddInParameter(dbCommand, "Remarks", DbType.String, CLRToDBValueConverter.ConvertString(remarks));
            POSDB.AddInParameter(dbCommand, "Receivemessage", DbType.Int32, receiveMessege);
            POSDB.AddInParameter(dbCommand, "PrefCommunicationMode", DbType.String, CLRToDBValueConverter.ConvertString(prefCommunicationMode));
            POSDB.AddInParameter(dbCommand, "LPCardNo", DbType.String, CLRToDBValueConverter.ConvertString(LPCardNo));
            POSDB.AddInParameter(dbCommand, "LastModifiedOn", DbType.DateTime, lastModifiedOn);
            POSDB.AddInParameter(dbCommand, "LastModifiedById", DbType.Int32, lastmodifiedById);
            POSDB.AddInParameter(dbCommand, "LastModifiedBy", DbType.String, CLRToDBValueConverter.ConvertString(lastMOdifiedBy));
            POSDB.AddInParameter(dbCommand, "PANNo", DbType.String, CLRToDBValueConverter.ConvertString(PAN));
            
            // allowCreditSale is a plain int, like isEmployee, unlike the nullable receiveMessege
            // and lastmodifiedById. These two therefore always carry a number, and a caller cannot
            // leave them empty.
            POSDB.AddInParameter(dbCommand, "AllowCreditSale", DbType.Int32, allowCreditSale);
            
            POSDB.AddInParameter(dbCommand, "CpGSTINNo", DbType.String, CLRToDBValueConverter.ConvertString(gstin));
            // The GST date is typed DbType.Date, while every other date in this file uses
            // DbType.DateTime. The insert branch of UpsertCustomer and its update branch use the
            // same typing, and the three places should stay in step.
            POSDB.AddInParameter(dbCommand, "CpGSTINDate", DbType.Date, gstDate);
            POSDB.AddInParameter(dbCommand, "CpGSTStateCode", DbType.String, CLRToDBValueConverter.ConvertString(gstStateCode));
            POSDB.AddInParameter(dbCommand, "IsEmployee", DbType.Int32, isEmployee);
            // codeISD is nullable and is sent under the name MDISDId.
            POSDB.AddInParameter(dbCommand, "MDISDId", DbType.Int32, codeISD);

            this.RunLoggedExecuteNonQuery_Local(dbCommand);
        }

        /// <summary>
        /// Inserts or updates a customer in a single call. It takes the same fields as
        /// UpdateCustomer plus a createdOn, createdById and createdBy trio. Only one audit trio
        /// reaches the database, depending on the branch taken, and the other trio is ignored.
        /// </summary>
        public void UpsertCustomer(string customerId, string FName, string MName, string LName, string address1, string address2, string address3,
                                                    string pin, string phone1, string phone2, string mobile, string email, DateTime? DOB, DateTime? DOA, string spouseName,
                                                    string gender, string salutation, string profession, string religion, string city, string district,
                                                    string state, string country, DateTime? membersince, string remarks,
                                                    int? receiveMessege, string prefCommunicationMode, string LPCardNo, DateTime? createdOn,
                                                    int? createdById, string createdBy, DateTime? lastModifiedOn,
                                                    int? lastmodifiedById, string lastMOdifiedBy, string membershipNumber, string PAN, int allowCreditSale,
                                                    string gstin, DateTime? gstDate, string gstStateCode, int isEmployee, int? codeISD)
        {
            string sSQL = "";
            DbCommand dbCommand;

           // Existence is decided by the row count of the first table that GetCustomer returns.
           // For example, an id with no stored row gives a count of 0 and takes the insert branch,
           // which sends createdOn, createdById and createdBy and ignores the three lastModified
           // arguments. An id with one or more rows takes the update branch and does the reverse.
           if (GetCustomer(customerId).Tables[0].Rows.Count == 0)
           {
            // Both branches attach the same customer fields in the same order, and only the audit
            // parameters differ. A new customer field therefore has to be added here, in the
            // update branch below, and in UpdateCustomer.
            sSQL = "spDxCustomerIns";


            dbCommand = POSDB.GetStoredProcCommand(sSQL);
            POSDB.AddInParameter(dbCommand, "CustomerId", DbType.String, CLRToDBValueConverter.ConvertString(customerId));
            POSDB.AddInParameter(dbCommand, "FName", DbType.String, CLRToDBValueConverter.ConvertString(FName));
            POSDB.AddInParameter(dbCommand, "MName", DbType.String, CLRToDBValueConverter.ConvertString(MName));
            POSDB.AddInParameter(dbCommand, "LName", DbType.String, CLRToDBValueConverter.ConvertString(LName));
            POSDB.AddInParameter(dbCommand, "Address1", DbType.String, CLRToDBValueConverter.ConvertString(address1));
            POSDB.AddInParameter(dbCommand, "Address2", DbType.String, CLRToDBValueConverter.ConvertString(address2));
            POSDB.AddInParameter(dbCommand, "Address3", DbType.String, CLRToDBValueConverter.ConvertString(address3));
            POSDB.AddInParameter(dbCommand, "Pin", DbType.String, CLRToDBValueConverter.ConvertString(pin));
            POSDB.AddInParameter(dbCommand, "Phone1", DbType.String, CLRToDBValueConverter.ConvertString(phone1));
            POSDB.AddInParameter(dbCommand, "Phone2", DbType.String, CLRToDBValueConverter.ConvertString(phone2));
            POSDB.AddInParameter(dbCommand, "Mobile", DbType.String, CLRToDBValueConverter.ConvertString(mobile));
            POSDB.AddInParameter(dbCommand, "Email", DbType.String, CLRToDBValueConverter.ConvertString(email));
            POSDB.AddInParameter(dbCommand, "DOB", DbType.DateTime, DOB);
            POSDB.AddInParameter(dbCommand, "DOA", DbType.DateTime, DOA);
            POSDB.AddInParameter(dbCommand, "SpouseName", DbType.String, CLRToDBValueConverter.ConvertString(spouseName));
            POSDB.AddInParameter(dbCommand, "Gender", DbType.String, CLRToDBValueConverter.ConvertString(gender));
            POSDB.AddInParameter(dbCommand, "Salutation", DbType.String, CLRToDBValueConverter.ConvertString(salutation));
            POSDB.AddInParameter(dbCommand, "Profession", DbType.String, CLRToDBValueConverter.ConvertString(profession));
            POSDB.AddInParameter(dbCommand, "Religion", DbType.String, CLRToDBValueConverter.ConvertString(religion));
            POSDB.AddInParameter(dbCommand, "City", DbType.String, CLRToDBValueConverter.ConvertString(city));
            POSDB.AddInParameter(dbCommand, "District", DbType.String, CLRToDBValueConverter.ConvertString(district));
            POSDB.AddInParameter(dbCommand, "State", DbType.String, CLRToDBValueConverter.ConvertString(state));
            POSDB.AddInParameter(dbCommand, "Country", DbType.String, CLRToDBValueConverter.ConvertString(country));
            POSDB.AddInParameter(dbCommand, "Membersince", DbType.DateTime, membersince);
            POSDB.AddInParameter(dbCommand, "LoyaltyMembershipNo", DbType.String, CLRToDBValueConverter.ConvertString(membershipNumber));
            POSDB.AddInParameter(dbCommand, "Remarks", DbType.String, CLRToDBValueConverter.ConvertString(remarks));
            POSDB.AddInParameter(dbCommand, "Receivemessage", DbType.Int32, receiveMessege);
            POSDB.AddInParameter(dbCommand, "PrefCommunicationMode", DbType.String, CLRToDBValueConverter.ConvertString(prefCommunicationMode));
            POSDB.AddInParameter(dbCommand, "LPCardNo", DbType.String, CLRToDBValueConverter.ConvertString(LPCardNo));
            // The creation audit values are sent only on insert. CreatedByid, with a lowercase
            // "id", is the parameter name used for createdById.
            POSDB.AddInParameter(dbCommand, "CreatedOn", DbType.DateTime, createdOn);
            POSDB.AddInParameter(dbCommand, "CreatedByid", DbType.Int32, createdById);
            POSDB.AddInParameter(dbCommand, "CreatedBy", DbType.String, CLRToDBValueConverter.ConvertString(createdBy));
            POSDB.AddInParameter(dbCommand, "PANNo", DbType.String, CLRToDBValueConverter.ConvertString(PAN));

            POSDB.AddInParameter(dbCommand, "AllowCreditSale", DbType.Int32, allowCreditSale);

            POSDB.AddInParameter(dbCommand, "CpGSTINNo", DbType.String, CLRToDBValueConverter.ConvertString(gstin));
            POSDB.AddInParameter(dbCommand, "CpGSTINDate", DbType.Date, gstDate);
            POSDB.AddInParameter(dbCommand, "CpGSTStateCode", DbType.String, CLRToDBValueConverter.ConvertString(gstStateCode));
            POSDB.AddInParameter(dbCommand, "IsEmployee", DbType.Int32, isEmployee);
            POSDB.AddInParameter(dbCommand, "MDISDId", DbType.Int32, codeISD);
            }
        else
        {
            // From here on, the parameter set matches UpdateCustomer, so an existing customer is
            // written the same way whichever of the two methods is called.
            sSQL = "spDxCustomerUpd";

            dbCommand = POSDB.GetStoredProcCommand(sSQL);
            POSDB.AddInParameter(dbCommand, "CustomerId", DbType.String, CLRToDBValueConverter.ConvertString(customerId));
            POSDB.AddInParameter(dbCommand, "FName", DbType.String, CLRToDBValueConverter.ConvertString(FName));
            POSDB.AddInParameter(dbCommand, "MName", DbType.String, CLRToDBValueConverter.ConvertString(MName));
            POSDB.AddInParameter(dbCommand, "LName", DbType.String, CLRToDBValueConverter.ConvertString(LName));
            POSDB.AddInParameter(dbCommand, "Address1", DbType.String, CLRToDBValueConverter.ConvertString(address1));
            POSDB.AddInParameter(dbCommand, "Address2", DbType.String, CLRToDBValueConverter.ConvertString(address2));
            POSDB.AddInParameter(dbCommand, "Address3", DbType.String, CLRToDBValueConverter.ConvertString(address3));
            POSDB.AddInParameter(dbCommand, "Pin", DbType.String, CLRToDBValueConverter.ConvertString(pin));
            POSDB.AddInParameter(dbCommand, "Phone1", DbType.String, CLRToDBValueConverter.ConvertString(phone1));
            POSDB.AddInParameter(dbCommand, "Phone2", DbType.String, CLRToDBValueConverter.ConvertString(phone2));
            POSDB.AddInParameter(dbCommand, "Mobile", DbType.String, CLRToDBValueConverter.ConvertString(mobile));
            POSDB.AddInParameter(dbCommand, "Email", DbType.String, CLRToDBValueConverter.ConvertString(email));
            POSDB.AddInParameter(dbCommand, "DOB", DbType.DateTime, DOB);
            POSDB.AddInParameter(dbCommand, "DOA", DbType.DateTime, DOA);
            POSDB.AddInParameter(dbCommand, "SpouseName", DbType.String, CLRToDBValueConverter.ConvertString(spouseName));
            POSDB.AddInParameter(dbCommand, "Gender", DbType.String, CLRToDBValueConverter.ConvertString(gender));
            POSDB.AddInParameter(dbCommand, "Salutation", DbType.String, CLRToDBValueConverter.ConvertString(salutation));
            POSDB.AddInParameter(dbCommand, "Profession", DbType.String, CLRToDBValueConverter.ConvertString(profession));
            POSDB.AddInParameter(dbCommand, "Religion", DbType.String, CLRToDBValueConverter.ConvertString(religion));
            POSDB.AddInParameter(dbCommand, "City", DbType.String, CLRToDBValueConverter.ConvertString(city));
            POSDB.AddInParameter(dbCommand, "District", DbType.String, CLRToDBValueConverter.ConvertString(district));
            POSDB.AddInParameter(dbCommand, "State", DbType.String, CLRToDBValueConverter.ConvertString(state));
            POSDB.AddInParameter(dbCommand, "Country", DbType.String, CLRToDBValueConverter.ConvertString(country));
            POSDB.AddInParameter(dbCommand, "Membersince", DbType.DateTime, membersince);
            POSDB.AddInParameter(dbCommand, "LoyaltyMembershipNo", DbType.String, CLRToDBValueConverter.ConvertString(membershipNumber));
            POSDB.AddInParameter(dbCommand, "Remarks", DbType.String, CLRToDBValueConverter.ConvertString(remarks));
            POSDB.AddInParameter(dbCommand, "Receivemessage", DbType.Int32, receiveMessege);
            POSDB.AddInParameter(dbCommand, "PrefCommunicationMode", DbType.String, CLRToDBValueConverter.ConvertString(prefCommunicationMode));
            POSDB.AddInParameter(dbCommand, "LPCardNo", DbType.String, CLRToDBValueConverter.ConvertString(LPCardNo));
            // On update, lastModifiedOn, lastmodifiedById and lastMOdifiedBy replace the creation
            // trio used in the insert branch.
            POSDB.AddInParameter(dbCommand, "LastModifiedOn", DbType.DateTime, lastModifiedOn);
            POSDB.AddInParameter(dbCommand, "LastModifiedById", DbType.Int32, lastmodifiedById);
            POSDB.AddInParameter(dbCommand, "LastModifiedBy", DbType.String, CLRToDBValueConverter.ConvertString(lastMOdifiedBy));
            POSDB.AddInParameter(dbCommand, "PANNo", DbType.String, CLRToDBValueConverter.ConvertString(PAN));

            POSDB.AddInParameter(dbCommand, "AllowCreditSale", DbType.Int32, allowCreditSale);

            POSDB.AddInParameter(dbCommand, "CpGSTINNo", DbType.String, CLRToDBValueConverter.ConvertString(gstin));
            POSDB.AddInParameter(dbCommand, "CpGSTINDate", DbType.Date, gstDate);
            POSDB.AddInParameter(dbCommand, "CpGSTStateCode", DbType.String, CLRToDBValueConverter.ConvertString(gstStateCode));
            POSDB.AddInParameter(dbCommand, "IsEmployee", DbType.Int32, isEmployee);
            POSDB.AddInParameter(dbCommand, "MDISDId", DbType.Int32, codeISD);

        }
            // Both branches assign dbCommand, which lets the single execution call after the
            // if/else use it. Any new branch must assign it as well, or the method will not
            // compile because of C# definite-assignment rules.
            this.RunLoggedExecuteNonQuery_Local(dbCommand);
        }

        /// <summary>
        /// Adds a city, with its district, state and country, through spCityIns, declaring an
        /// output parameter for the new id as well as the inputs.
        /// </summary>
        public void InsertCity(string city, string district, string state, string country)
        {
            string sSQL = "";

            sSQL = "spCityIns";

            DbCommand dbCommand = POSDB.GetStoredProcCommand(sSQL);
            // The location parameters are attached from Country down to City, the reverse of the
            // argument order. Each one is bound by its name.
            POSDB.AddInParameter(dbCommand, "Country", DbType.String, CLRToDBValueConverter.ConvertString(country));
            POSDB.AddInParameter(dbCommand, "State", DbType.String, CLRToDBValueConverter.ConvertString(state));
            POSDB.AddInParameter(dbCommand, "District", DbType.String, CLRToDBValueConverter.ConvertString(district));
            POSDB.AddInParameter(dbCommand, "City", DbType.String, CLRToDBValueConverter.ConvertString(city));
            // STD is always sent with a null value, because the method takes no argument that
            // could supply it.
            POSDB.AddInParameter(dbCommand, "STD", DbType.String, null);
            //We get back the new ID
            POSDB.AddOutParameter(dbCommand, "NewId", DbType.Int32, 10);

            this.RunLoggedExecuteNonQuery_Local(dbCommand);
        }

        }
    }
