/*
 * Defines the point-of-sale variant of the POS order business object, where a single role list,
 * looked up by the POS control type, governs most access. That list grants edits on order-line and
 * cancelled-line columns and also create, get and edit on the whole type. AddCustomer and Deposit
 * execution use their own lists, no instance rules are added, and the lock details match the
 * back-office variant.
 */
using System.Collections.Generic;
using System.Security;

using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Security;
using Microsoft.Practices.Unity;
using NPOS.Types;
using NPOS.Types.POSOrder;
using NPOS.Types.Security;
using NPOS.Types.Terminal;

namespace IXLEDEX.POSOrder.Business
{
	[PessimisticEdit()]
	public class POSOrderPOS : POSOrderModel, IPOSOrderPOS, IPOSOrder
	{

		/// <summary>
		/// Only the create-role list from the POS lookup is used for column edits here, and there
		/// is no grant for Amount or Reprint as in the back-office class.
		/// </summary>
		protected override void AddMemberAuthorizationRulesForType()
		{
			INPOSModuleRightsReader ixleDexModuleReader = Unity.Instance.Resolve<INPOSModuleRightsReader>();
			List<string> rolesCanCreate = null;
			rolesCanCreate = ixleDexModuleReader.GetPOSOrderCreateAllowedRoles(nameof(ControlTypes.POS));
			
			base.AuthorizationRules.AllowEditColumn(nameof(IPOSOrder.POSOrderItems), nameof(IPOSOrderModelItem.Qty), rolesCanCreate.ToArray());
			base.AuthorizationRules.AllowEditColumn(nameof(IPOSOrder.POSOrderItems), nameof(IPOSOrderModelItem.DueDate), rolesCanCreate.ToArray());
			base.AuthorizationRules.AllowEditColumn(nameof(IPOSOrder.POSOrderItems), nameof(IPOSOrderModelItem.Remarks), rolesCanCreate.ToArray());
			base.AuthorizationRules.AllowEditColumn(nameof(IPOSOrder.POSOrderItems), nameof(IPOSOrderModelItem.Salesperson), rolesCanCreate.ToArray());
			base.AuthorizationRules.AllowEditColumn(nameof(IPOSOrder.POSOrderItems), nameof(IPOSOrderModelItem.SalespersonId), rolesCanCreate.ToArray());

			
			base.AuthorizationRules.AllowEditColumn(nameof(IPOSOrder.CancelledOrderItems), nameof(IPOSOrderCancelledItem.CancelQty), rolesCanCreate.ToArray());
			base.AuthorizationRules.AllowEditColumn(nameof(IPOSOrder.CancelledOrderItems), nameof(IPOSOrderCancelledItem.Remarks), rolesCanCreate.ToArray());

			base.AuthorizationRules.AllowEditColumn(nameof(IPOSOrder.POSOrderItems), nameof(IPOSOrderModelItem.Rate), rolesCanCreate.ToArray());

			// The lookup key is nameof(POSMode.POS) rather than nameof(ControlTypes.POS), but both
			// yield the same string "POS".
			List<string> addCustomerAllowedRoles = ixleDexModuleReader.GetCustomerAdditionAllowedRoles(nameof(POSMode.POS));
			base.AuthorizationRules.AllowExecute(nameof(IPOSOrder.AddCustomer), addCustomerAllowedRoles.ToArray());

			List<string> depositBillCreateAllowedRoles = ixleDexModuleReader.GetPOSDepositBillCreateAllowedRoles(nameof(ControlTypes.POS));
			base.AuthorizationRules.AllowExecute(nameof(IPOSOrder.Deposit), depositBillCreateAllowedRoles.ToArray());

		}
		/// <summary>
		/// Left empty, so a partially cancelled order gets no instance rule here, unlike the
		/// back-office variant.
		/// </summary>
		protected override void AddMemberAuthorizationRulesForInstance()
		{
		}
		/// <summary>
		/// One list grants create, get and edit alike, so any role that can create a POS order can
		/// also open and edit it.
		/// </summary>
		protected static void AddObjectAuthorizationRules()
		{

			INPOSModuleRightsReader ixleDexModuleReader = Unity.Instance.Resolve<INPOSModuleRightsReader>();
			List<string> moduleAccessings = null;
			moduleAccessings = ixleDexModuleReader.GetPOSOrderCreateAllowedRoles(nameof(ControlTypes.POS));
			AuthorizationRules.AllowCreate(typeof(POSOrderPOS), moduleAccessings.ToArray());
			AuthorizationRules.AllowGet(typeof(POSOrderPOS), moduleAccessings.ToArray());
			AuthorizationRules.AllowEdit(typeof(POSOrderPOS), moduleAccessings.ToArray());
		}

		/// <summary>
		/// Checks if the specified application operation id marked as allowed
		/// for current user and current context.
		/// </summary>
		/// <param name="appOperations">Specifies the application operation to be checked.</param>
		public bool CanExecuteOperation(string appOperations)
		{
			// Only AddCustomer and Deposit are granted execute rights in this class, so those are
			// the names that can match here.
			return base.AuthorizationRules.IsExecuteAllowed(appOperations);
		}

		/// <summary>
		/// Builds the same lock values as the back-office variant, for example "POSOrder_42" for
		/// OrderId 42, with OrderNo as the document number.
		/// </summary>
		protected override void Get_LockDetail(out LockedDocumentTypes documentType, out string documentNo, out string lockSignature, out LockReason lockReason, out string lockMessage)
		{
			documentType = LockedDocumentTypes.POSOrder;
			documentNo = OrderNo;
			lockSignature = LockedDocumentTypes.POSOrder + "_" + OrderId;
			lockReason = LockReason.UsedInDoc;
			lockMessage = "";
		}

	}
}
