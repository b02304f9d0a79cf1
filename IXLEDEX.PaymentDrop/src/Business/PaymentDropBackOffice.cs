/*
 * Grants roles to the payment drop back-office object. The roles come from rights readers resolved
 * from the Unity container and are looked up under one module code.
 * AddMemberAuthorizationRulesForType allows the named operations Add, Modify and Reprint.
 * AddObjectAuthorizationRules allows create, get and edit on the class as a whole. No per-instance
 * rules are added.
 */
using System.Collections.Generic;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Security;
using IXLEDEX.PaymentDrop.DataAccess;
using IXLEDEX.PaymentDrop.Business.Validators;
using Microsoft.Practices.Unity;
using NPOS.Types.Security;
using Microsoft.Practices.EnterpriseLibrary.Validation.Validators;
using NPOS.Types.PaymentDrop;

namespace IXLEDEX.PaymentDrop.Business
{
    [IXLEDEX.PaymentDrop.Business.Validators.PaymentDropValidator]

    public class PaymentDropBackOffice : PaymentDropBase, IPaymentDropBackOffice
    {
        #region Constants

        /// <summary>
        /// Every role lookup in this class uses this key, so all the rules here come from the roles
        /// configured for one module.
        /// </summary>
        private const string ModuleShortCode = "PayDrop";

        #endregion Constants

        #region Security Methods

        /// <summary>
        /// Maps operation names to role lists. Add and Modify use the general rights reader, but
        /// Reprint uses the POS-specific reader, so reprint roles can differ from create and edit
        /// roles.
        /// </summary>
        protected override void AddMemberAuthorizationRulesForType()
        {
            IModuleRightsReader objRightsReader = Unity.Instance.Resolve<IModuleRightsReader>();
            INPOSModuleRightsReader posRightsReader = Unity.Instance.Resolve<INPOSModuleRightsReader>();

            //add create rights
            List<string> createAllowedRoles = objRightsReader.GetCreateAllowedRoles(ModuleShortCode);
            // Add is allowed to the create roles, so anyone who may create a payment drop may also
            // run Add.
            AuthorizationRules.AllowExecute("Add", createAllowedRoles.ToArray());

            //add modify rights
            List<string> modifyAllowedRoles = objRightsReader.GetEditAllowedRoles(ModuleShortCode);
            AuthorizationRules.AllowExecute("Modify", modifyAllowedRoles.ToArray());

            //add reprint rights
            List<string> reprintAllowedRoles = posRightsReader.GetReprintAllowedRoles(ModuleShortCode);
            AuthorizationRules.AllowExecute("Reprint", reprintAllowedRoles.ToArray());

        }

        /// <summary>
        /// Left empty, so this class adds no rules that depend on a particular instance.
        /// </summary>
        protected override void AddMemberAuthorizationRulesForInstance()
        {
        }

        /// <summary>
        /// Type-level rules set on PaymentDropBackOffice through static calls. The get roles are
        /// read only here and are not used by any member rule above.
        /// </summary>
        protected static void AddObjectAuthorizationRules()
        {
            IModuleRightsReader rightsReader = Unity.Instance.Resolve<IModuleRightsReader>();

            List<string> createAllowedRoles = rightsReader.GetCreateAllowedRoles(ModuleShortCode);
            AuthorizationRules.AllowCreate(typeof(PaymentDropBackOffice), createAllowedRoles.ToArray());

            List<string> getAllowedRoles = rightsReader.GetGetAllowedRoles(ModuleShortCode);
            AuthorizationRules.AllowGet(typeof(PaymentDropBackOffice), getAllowedRoles.ToArray());

            List<string> editAllowedRoles = rightsReader.GetEditAllowedRoles(ModuleShortCode);
            AuthorizationRules.AllowEdit(typeof(PaymentDropBackOffice), editAllowedRoles.ToArray());
        }

        #endregion
    }
}
