/*
 * Point-of-sale variant of the entry with no execute rules for single operations. Its object-level
 * create, get and edit rights share one role list, chosen by whether this machine's terminal runs
 * in POS or collection-centre mode.
 */
using System;
using System.Collections.Generic;
using VeldeBex;
using VeldeBex.Core;
using NPOS.Types.PayInPayOut;
using Microsoft.Practices.Unity;
using VeldeBex.Security;
using NPOS.Types.DocNumbering;
using IXLEDEX.PayInPayOut.Business.Validators;
using NPOS.Types.Security;
using NPOS.Types.Terminal;

namespace IXLEDEX.PayInPayOut.Business
{
	[BelroZaInOutValidator]
	public class PayInPayOutPOS : PayInPayOutBase, IPayInPayOutPOS
	{
		protected override void AddMemberAuthorizationRulesForType()
		{
		}

		protected override void AddMemberAuthorizationRulesForInstance()
		{
		}

		/// <summary>
		/// The terminal is looked up by machine name when the rules are built, so the mode in
		/// effect at that moment decides which roles apply.
		/// </summary>
		protected static void AddObjectAuthorizationRules()
		{
			INPOSModuleRightsReader moduleRightsReader = Unity.Instance.Resolve<INPOSModuleRightsReader>();
			List<string> roles = null;
			var terminalConfiguration = TerminalInfo.Get(Environment.MachineName);
			if (terminalConfiguration.POSMode == POSMode.POS)
				roles = moduleRightsReader.GetPayInOutCreateAllowedRoles("POS");
			else if (terminalConfiguration.POSMode == POSMode.CollectionCentre)
				roles = moduleRightsReader.GetPayInOutCreateAllowedRoles("CollectionCentre");
			AuthorizationRules.AllowCreate(typeof(PayInPayOutPOS), roles.ToArray());
			AuthorizationRules.AllowGet(typeof(PayInPayOutPOS), roles.ToArray());
			AuthorizationRules.AllowEdit(typeof(PayInPayOutPOS), roles.ToArray());
		}
	}
}
