/*
 * Declares the contract for a customer display settings model. It covers two text lines for each
 * of five moments (idle, item entry, customer tag, payment and bill save), the display entry id,
 * the typed settings table, creator and modifier fields, and a name check that also takes an id.
 */
using System;
using System.Collections.Generic;
using System.Data;
using VeldeBex.Core;

namespace NPOS.Types.VFDSettings
{
    /// <summary>
    /// Implemented by VFDSettingsModel.
    /// </summary>
    public interface IVFDSettings : IRootBusinessObject, ISavableBusinessObject, ICreationTrackingTarget, IModificationTrackingTarget, IDisposable
    {
        bool IsNameUnique(string nameToCheck, int currentVFDlId);
        int VFDMasterId { get; set; }
        string OnIdleLine1 { get; set; }
        string OnIdleLine2 { get; set; }
        string OnItemEntryLine1 { get; set; }
        string OnItemEntryLine2 { get; set; }
        string OnCustomerTagLine1 { get; set; }
        string OnCustomerTagLine2 { get; set; }
        string OnPaymentLine1 { get; set; }
        string OnPaymentLine2 { get; set; }
        string OnBillSaveLine1 { get; set; }
        string OnBillSaveLine2 { get; set; }
        /// <summary>
        /// Rows are SettingName and Value pairs from VFDSettingsCollection.
        /// </summary>
        VFDSettingsCollection.VFDSettingsDataTable VFDSettings { get; }
        int CreatorId { get; set; }
        DateTime CreatedOn { get; set; }
        int ModifierId { get; set; }
        string ModifierName { get; set; }
        DateTime ModifiedOn { get; set; }
    }
}
