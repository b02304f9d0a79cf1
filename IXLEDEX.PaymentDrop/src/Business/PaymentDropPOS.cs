/*
 * Payment drop type used at the terminal, with PaymentDropModelValidator attached through the
 * PaymentDropValidator attribute. Its member authorization hooks add no rules. Its object rules
 * grant create, get and edit to a single role list, read from the module rights reader for the
 * terminal's POS mode.
 */
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Security;
using Microsoft.Practices.Unity;
using IXLEDEX.DocNumbering.Business;
using IXLEDEX.PaymentDrop.Business.Validators;
using IXLEDEX.POS.Terminal.Business;
using NPOS.Types.DocNumbering;
using NPOS.Types.MyStore;
using NPOS.Types.PaymentDrop;
using NPOS.Types.Security;
using NPOS.Types.Terminal;
using System;
using System.Collections.Generic;
using System.Linq;
using TerminalInfo = NPOS.Types.Terminal.TerminalInfo;
using Types = NPOS.Types;
namespace IXLEDEX.PaymentDrop.Business
{
    [PaymentDropValidator]
    public class PaymentDropPOS : PaymentDropBase, IPaymentDropPOS
    {

        protected override void AddMemberAuthorizationRulesForType()
        {
        }

        protected override void AddMemberAuthorizationRulesForInstance()
        {
        }

        /// <summary>
        /// The terminal's POSMode picks which role list is requested: "POS" or "CollectionCentre".
        /// The same array of roles is then granted create, get and edit on PaymentDropPOS.
        /// </summary>
        protected static void AddObjectAuthorizationRules()
        {
            INPOSModuleRightsReader rightsRdr = Unity.Instance.Resolve<INPOSModuleRightsReader>();

            List<string> createRoles = null;
            var poSMode = TerminalInfo.Get(Environment.MachineName);

            if (poSMode.POSMode ==Types.Terminal.POSMode.POS)
                createRoles = rightsRdr.GetPayDropCreateAllowedRoles("POS");
            else if (poSMode.POSMode == Types.Terminal.POSMode.CollectionCentre)
                createRoles = rightsRdr.GetPayDropCreateAllowedRoles("CollectionCentre");

            var rolestr = createRoles.ToArray();
            AuthorizationRules.AllowCreate(typeof(PaymentDropPOS), rolestr);
            AuthorizationRules.AllowGet(typeof(PaymentDropPOS), rolestr);
            AuthorizationRules.AllowEdit(typeof(PaymentDropPOS), rolestr);
        }
    }
}
