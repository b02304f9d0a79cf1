/*
 * Checks a packet model before saving and logs one result per failed rule rather than stopping at
 * the first. It requires a numbering scheme for new packets, an out stock point, a replenishment
 * source and at least one item, and it rejects items under stock counting. It also keeps items
 * consistent with the creation mode. Adhoc packets may hold no transfer order items and transfer
 * packets may hold no adhoc ones, told apart by whether GRTAdviceItemId is null.
 */
using System;
using System.Data;
using System.Globalization;
using System.Linq;

using Microsoft.Practices.EnterpriseLibrary.Validation;
using Microsoft.Practices.EnterpriseLibrary.Validation.Validators;

using NPOS.Types.Packet;
using VeldeBex;

namespace IXLEDEX.Packet.Business.Validators
{
    public class PacketValidator : Validator<PacketModel>
    {
        public PacketValidator() : this(null) { }
        public PacketValidator(string messageTemplate) : base(messageTemplate, null) { }

        protected override void DoValidate(PacketModel objectToValidate, object currentTarget, string key, ValidationResults validationResults)
        {
            PacketModel current = objectToValidate;

            if (current.IsNew && String.IsNullOrEmpty(current.CurrentDocNumberingScheme))
            {
                LogValidationResult(validationResults, VeldeBex.AppContext.ResourceManager.GetString("Packet_DocSchemeRequired"), currentTarget, key);
            }

            if (!current.OutStockPoint.HasValue)
            {
                LogValidationResult(validationResults, VeldeBex.AppContext.ResourceManager.GetString("Packet_StockPointRequired"), currentTarget, key);
            }

            if (!current.ReplenishmentSource.HasValue)
            {
                LogValidationResult(validationResults, VeldeBex.AppContext.ResourceManager.GetString("Packet_ReplSourceRequire"), currentTarget, key);
            }

            // An empty item table fails here and again in the final check, so it yields two
            // results.
            if (!(current.PacketItems.Rows.Count > 0))
            {
                LogValidationResult(validationResults, VeldeBex.AppContext.ResourceManager.GetString("Packet_NoItemsToSave"), currentTarget, key);
            }

            if (current.IsItemExsistsInStockCounting())
            {
                LogValidationResult(validationResults, VeldeBex.AppContext.ResourceManager.GetString("Generic_StockCountingProgress"), currentTarget, key);
            }
                        
            if(current.PacketCreationMode == PacketCreationMode.Adhoc)
            {
                // DataTable.Select takes a filter expression, and any match is a row of the wrong
                // kind, such as one scanned transfer line in an adhoc packet. Modes other than
                // Adhoc and Transfer skip both checks.
                if(current.PacketItems.Select("GRTAdviceItemId is not null").Length > 0)
                {
                    LogValidationResult(validationResults, "Packet should contain adhoc items only. One or more transfer order items have been scanned.\nPlease remove them and try saving again.", currentTarget, key);
                }
            }

            if (current.PacketCreationMode == PacketCreationMode.Transfer)
            {
                if (current.PacketItems.Select("GRTAdviceItemId is null").Length > 0)
                {
                    LogValidationResult(validationResults, "Packet should contain transfer order items only. One or more adhoc items have been scanned.\nPlease remove them and try saving again.", currentTarget, key);
                }
            }

            // Check items exists in packet
            if (current.PacketItems.Rows.Count == 0)
            {
                LogValidationResult(validationResults, "Packet should contain atleast one item.", currentTarget, key);
            }
        }

        protected override string DefaultMessageTemplate
        {
            get { return "Invalid data. Cannot save."; }
        }

        protected override string GetMessage(object objectToValidate, string key)
        {
            // Fills {0} and {1} with the value and key; the default template has no placeholders,
            // so its text comes out unchanged.
            return String.Format(CultureInfo.CurrentCulture, this.DefaultMessageTemplate, objectToValidate, key);
        }
    }
}
