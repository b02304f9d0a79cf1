/*
 * Declares an editable sales person record that can be loaded by filter, saved, tracked for
 * creation and modification, and disposed; callers read and set its name, address, contact and
 * personal fields, and change its city only through AssignCity or RemoveCity.
 */
using System;
using System.Data;
using VeldeBex.Core;
using VeldeBex.Types;

namespace NPOS.Types.SalesPerson
{
    /// <summary>
    /// Implemented by SalesPersonModel.
    /// </summary>
    public interface ISalesPerson : IRootBusinessObject, ISavableBusinessObject, ICreationTrackingTarget, IModificationTrackingTarget, IDisposable
    {
        /// <summary>Loads the object matching the criteria (one Get for both base interfaces).</summary>
        new void Get(FilterCriteria criteria);

        int SalesPersonId { get; }
        string SalesPersonNumber { get; set; }
        string SalesPersonFName { get; set; }
        string SalesPersonMName { get; set; }
        string SalesPersonLName { get; set; }
        string Address1 { get; set; }
        string Address2 { get; set; }
        string Address3 { get; set; }
        /// <summary>
        /// City has no setter, so AssignCity, which takes a city name, and RemoveCity are the only
        /// members here that change it.
        /// </summary>
        CityInfo City { get; }
        string PIN { get; set; }
        string Phone1 { get; set; }
        string Phone2 { get; set; }
        string Mobile { get; set; }
        string Email { get; set; }
        DateTime? DOB { get; set; }
        string Gender { get; set; }
        bool IsExtinct { get; set; }
        void AssignCity(string cityName);
        void RemoveCity();
        bool IsSalesPersonNumberUnique(string salesPersonNumberToCheck, int currentId);
        bool IsCentrallyManaged();
    }
}
