/*
 * Defines the back-office variant of the POS order business object, which differs from the shared
 * model mainly in who may do what. Per-type rules grant column edits on order lines and cancelled
 * lines, and the right to run AddCustomer, Reprint and Deposit, to roles read from two resolved
 * rights readers under the module code. A static method grants create, get and edit on the whole
 * type, and per-instance rules restrict orders whose status is PartiallyCancelled.
 * CanExecuteOperation checks the execute grants made here, and Get_LockDetail supplies the
 * identity used for the pessimistic edit lock.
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

namespace IXLEDEX.POSOrder.Business
{
	[PessimisticEdit]
	public class POSOrderBackOffice : POSOrderModel, IPOSOrderBackOffice, IPOSOrder
	{
		#region Business Methods

		/// <summary>
		/// Key passed to both rights readers for every role lookup in this class; the POS variant
		/// keys its lookups by the name of a control type instead.
		/// </summary>
		private const string ModuleShortCode = "POSOrder";

		/// <summary>
		/// Each editable column is granted twice, once to edit roles and once to create roles, so a
		/// user in either list may change Qty, Rate, DueDate, Remarks, Salesperson, SalespersonId
		/// and Amount on order lines, and CancelQty and Remarks on cancelled lines.
		/// </summary>
		protected override void AddMemberAuthorizationRulesForType()
		{
			IModuleRightsReader rightsReader = Unity.Instance.Resolve<IModuleRightsReader>();
			var rolesCanCreate = rightsReader.GetCreateAllowedRoles(ModuleShortCode);
			var rolesCanEdit = rightsReader.GetEditAllowedRoles(ModuleShortCode);

			base.AuthorizationRules.AllowEditColumn(nameof(IPOSOrder.POSOrderItems), nameof(IPOSOrderModelItem.Qty), rolesCanEdit.ToArray());
			base.AuthorizationRules.AllowEditColumn(nameof(IPOSOrder.POSOrderItems), nameof(IPOSOrderModelItem.Qty), rolesCanCreate.ToArray());

			base.AuthorizationRules.AllowEditColumn(nameof(IPOSOrder.POSOrderItems), nameof(IPOSOrderModelItem.Rate), rolesCanEdit.ToArray());
			base.AuthorizationRules.AllowEditColumn(nameof(IPOSOrder.POSOrderItems), nameof(IPOSOrderModelItem.Rate), rolesCanCreate.ToArray());

			base.AuthorizationRules.AllowEditColumn(nameof(IPOSOrder.POSOrderItems), nameof(IPOSOrderModelItem.DueDate), rolesCanEdit.ToArray());
			base.AuthorizationRules.AllowEditColumn(nameof(IPOSOrder.POSOrderItems), nameof(IPOSOrderModelItem.DueDate),rolesCanCreate.ToArray());

			base.AuthorizationRules.AllowEditColumn(nameof(IPOSOrder.POSOrderItems), nameof(IPOSOrderModelItem.Remarks),rolesCanEdit.ToArray());
			base.AuthorizationRules.AllowEditColumn(nameof(IPOSOrder.POSOrderItems), nameof(IPOSOrderModelItem.Remarks),rolesCanCreate.ToArray());

			base.AuthorizationRules.AllowEditColumn(nameof(IPOSOrder.POSOrderItems), nameof(IPOSOrderModelItem.Salesperson),rolesCanEdit.ToArray());
			base.AuthorizationRules.AllowEditColumn(nameof(IPOSOrder.POSOrderItems), nameof(IPOSOrderModelItem.Salesperson),rolesCanCreate.ToArray());

			base.AuthorizationRules.AllowEditColumn(nameof(IPOSOrder.POSOrderItems), nameof(IPOSOrderModelItem.SalespersonId),rolesCanEdit.ToArray());
			base.AuthorizationRules.AllowEditColumn(nameof(IPOSOrder.POSOrderItems), nameof(IPOSOrderModelItem.SalespersonId),rolesCanCreate.ToArray());


			// Amount is named by a string literal rather than nameof, so renaming that property
			// does not update this rule.
			base.AuthorizationRules.AllowEditColumn(nameof(IPOSOrder.POSOrderItems), "Amount", rolesCanEdit.ToArray());
			base.AuthorizationRules.AllowEditColumn(nameof(IPOSOrder.POSOrderItems), "Amount", rolesCanCreate.ToArray());

			base.AuthorizationRules.AllowEditColumn(nameof(IPOSOrder.CancelledOrderItems),
				nameof(IPOSOrderCancelledItem.CancelQty), rolesCanEdit.ToArray());
			base.AuthorizationRules.AllowEditColumn(nameof(IPOSOrder.CancelledOrderItems),
				nameof(IPOSOrderCancelledItem.CancelQty), rolesCanCreate.ToArray());
			base.AuthorizationRules.AllowEditColumn(nameof(IPOSOrder.CancelledOrderItems),
				nameof(IPOSOrderCancelledItem.Remarks), rolesCanEdit.ToArray());
			base.AuthorizationRules.AllowEditColumn(nameof(IPOSOrder.CancelledOrderItems),
				nameof(IPOSOrderCancelledItem.Remarks), rolesCanCreate.ToArray());

			// A second reader supplies the roles for customer addition, reprint and deposit, which
			// the module rights reader above does not cover.
			INPOSModuleRightsReader ixleDexModuleReader = Unity.Instance.Resolve<INPOSModuleRightsReader>();
			List<string> addCustomerAllowedRoles = null;
			addCustomerAllowedRoles = ixleDexModuleReader.GetCustomerAdditionAllowedRoles(ModuleShortCode);
			base.AuthorizationRules.AllowExecute("AddCustomer", addCustomerAllowedRoles.ToArray());
			base.AuthorizationRules.AllowExecute("AddCustomer", addCustomerAllowedRoles.ToArray());

			// Reprint roles come from the IXLEDEX rights reader, not the module rights reader
			// used above.
			var reprintAllowedRole = ixleDexModuleReader.GetReprintAllowedRoles(ModuleShortCode.ToString());
			base.AuthorizationRules.AllowExecute(nameof(IPOSOrderBackOffice.Reprint), reprintAllowedRole.ToArray());

			// Unlike the other lookups, this back-office deposit getter takes no module code.
			var depositBillCreateAllowedRoles = ixleDexModuleReader.GetBackofficeDepositBillCreateAllowedRoles();
			base.AuthorizationRules.AllowExecute(nameof(IPOSOrderBackOffice.Deposit), depositBillCreateAllowedRoles.ToArray());
		}
		/// <summary>
		/// Rules here depend on the current order's state, so they are applied per instance rather
		/// than per type.
		/// </summary>
		protected override void AddMemberAuthorizationRulesForInstance()
		{
			string rolesForEditCancel = string.Empty;
			// A partially cancelled order gets InstanceMarkReadOnly; orders in any other status
			// receive no instance rule.
			if (OrderStatus == POSOrderStatus.PartiallyCancelled)
				base.AuthorizationRules.InstanceMarkReadOnly(rolesForEditCancel);


		}
		/// <summary>
		/// Create, get and edit each come from their own role list for the module, whereas the POS
		/// variant uses one list for all three.
		/// </summary>
		protected static void AddObjectAuthorizationRules()
		{
			IModuleRightsReader rightsReader = Unity.Instance.Resolve<IModuleRightsReader>();

			var rolesCanCreate = rightsReader.GetCreateAllowedRoles(ModuleShortCode);
			AuthorizationRules.AllowCreate(typeof (POSOrderBackOffice), rolesCanCreate.ToArray());

			var rolesCanGet = rightsReader.GetGetAllowedRoles(ModuleShortCode);
			AuthorizationRules.AllowGet(typeof(POSOrderBackOffice), rolesCanGet.ToArray());

			var rolesCanEdit = rightsReader.GetEditAllowedRoles(ModuleShortCode);
			AuthorizationRules.AllowEdit(typeof(POSOrderBackOffice), rolesCanEdit.ToArray());
		}

		/// <summary>
		/// Checks if the specified application operation id marked as allowed
		/// for current user and current context.
		/// </summary>
		/// <param name="appOperations">Specifies the application operation to be checked.</param>
		public bool CanExecuteOperation(string appOperations)
		{
			// Pass the same operation name used in AllowExecute, such as nameof(Reprint) or
			// nameof(Deposit), for the check to match a grant made in this class.
			return base.AuthorizationRules.IsExecuteAllowed(appOperations);
		}

		/// <summary>
		/// For OrderId 42 the signature is "POSOrder_42", since the enum value is turned into its
		/// name; the POS variant builds the identical string for the same order.
		/// </summary>
		protected override void Get_LockDetail(out LockedDocumentTypes documentType, out string documentNo, out string lockSignature, out LockReason lockReason, out string lockMessage)
		{
			documentType = LockedDocumentTypes.POSOrder;
			documentNo = OrderNo;
			lockSignature = LockedDocumentTypes.POSOrder + "_" + OrderId;
			lockReason = LockReason.UsedInDoc;
			lockMessage = "";
		}

		#endregion Business Methods
	}
}
