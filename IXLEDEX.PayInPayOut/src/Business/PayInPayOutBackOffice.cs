/*
 * Grants role-based permissions for the back-office variant of the pay-in/pay-out entry. Each
 * operation's allowed roles are read from module rights for one module code and registered with
 * the authorization rules, while all data handling comes from the base class.
 */
using VeldeBex;
using VeldeBex.Core;
using NPOS.Types.PayInPayOut;
using Microsoft.Practices.Unity;
using VeldeBex.Security;
using NPOS.Types.DocNumbering;
using IXLEDEX.PayInPayOut.Business.Validators;
using System.Collections.Generic;
using NPOS.Types.Security;

namespace IXLEDEX.PayInPayOut.Business
{
	/// <summary>
	/// Only users holding the back-office module rights for "BelroZaInout" may add, modify or
	/// reprint entries.
	/// </summary>
	[BelroZaInOutValidator]
	public class PayInPayOutBackOffice : PayInPayOutBase, IPayInPayOutBackOffice
	{
		const string ModuleShortCode = "BelroZaInout";
		/// <summary>
		/// The base Initialize calls this last. Add and Modify take the create and edit roles from
		/// the general rights reader, while Reprint takes its roles from the POS rights reader.
		/// </summary>
		protected override void AddMemberAuthorizationRulesForType()
		{
			IModuleRightsReader moduleRightsReader = Unity.Instance.Resolve<IModuleRightsReader>();
			INPOSModuleRightsReader posModuleRightsReader = Unity.Instance.Resolve<INPOSModuleRightsReader>();
			List<string> roles;

			roles = moduleRightsReader.GetCreateAllowedRoles(ModuleShortCode);
			AuthorizationRules.AllowExecute("Add", roles.ToArray());

			roles = moduleRightsReader.GetEditAllowedRoles(ModuleShortCode);
			AuthorizationRules.AllowExecute("Modify", roles.ToArray());

			roles = posModuleRightsReader.GetReprintAllowedRoles(ModuleShortCode);
			AuthorizationRules.AllowExecute("Reprint", roles.ToArray());
		}

		protected override void AddMemberAuthorizationRulesForInstance()
		{
		}

		/// <summary>
		/// Object-level rules for the whole type: create, get and edit are each tied to the
		/// matching role list of the same module.
		/// </summary>
		protected static void AddObjectAuthorizationRules()
		{
			IModuleRightsReader moduleRightsReader = Unity.Instance.Resolve<IModuleRightsReader>();
			List<string> roles;

			roles = moduleRightsReader.GetCreateAllowedRoles(ModuleShortCode);
			AuthorizationRules.AllowCreate(typeof(PayInPayOutBackOffice), roles.ToArray());

			roles = moduleRightsReader.GetGetAllowedRoles(ModuleShortCode);
			AuthorizationRules.AllowGet(typeof(PayInPayOutBackOffice), roles.ToArray());

			roles = moduleRightsReader.GetEditAllowedRoles(ModuleShortCode);
			AuthorizationRules.AllowEdit(typeof(PayInPayOutBackOffice), roles.ToArray());
		}
	}
}
