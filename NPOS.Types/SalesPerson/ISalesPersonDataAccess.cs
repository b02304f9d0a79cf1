/*
 * Declares the storage calls behind a sales person: filtered reads that return DataSets, a save
 * that takes every field as a separate argument, a delete by id, a city lookup and a
 * central-management check.
 */
using System;
using System.Collections.Generic;
using System.Data;
using VeldeBex.Core;
using NPOS.Types;

namespace NPOS.Types.SalesPerson
{
    /// <summary>
    /// Implemented by SalesPersonDataAccess.
    /// </summary>
    public interface ISalesPersonDataAccess
    {
        System.Data.DataSet GetSalesPersons(VeldeBex.Core.ColumnList columnsToFetch, VeldeBex.Core.FilterCriteria criteria, VeldeBex.Core.SortOrder sortOrder);
        System.Data.DataSet CheckMobileNumberUnique(VeldeBex.Core.ColumnList columnsToFetch, VeldeBex.Core.FilterCriteria criteria, VeldeBex.Core.SortOrder sortOrder);
        /// <summary>
        /// Save receives the city as a nullable id rather than a CityInfo, plus creator, modifier,
        /// their timestamps and a data version, and returns an int.
        /// </summary>
        int Save(int salesPersonId, string salesPersonNumber, string salesPersonFName, string salesPersonMName, string salesPersonLName, string address1, string address2, string address3, int? cityId, string pin, string phone1, string phone2, string mobile, string email, DateTime? dob, string gender, bool isExtinct, int creatorId, DateTime createdOn, int modifierId, DateTime modifiedOn, Int64 dataVersion);
        void Delete(int salesPersonId);
        DataSet GetCities(VeldeBex.Core.ColumnList columnsToFetch, VeldeBex.Core.FilterCriteria criteria);
        bool IsCentrallyManaged();
    }
}
