/*
 * Fills the shared dependency-injection container with the mappings that the data-sync part of the
 * program resolves at run time. RegisterTypes is the only entry point. It first maps the sync
 * business interfaces, the keyed event handlers, the security detectors and the alert types. It
 * then reads the DatabaseType setting and adds the SQL data-access mappings, or none when the
 * setting is ORACLE. Every mapped type is loaded by assembly-qualified name with errors turned on,
 * so a type that cannot be found stops registration at that point, and the exception is logged and
 * rethrown. Most mappings give a new object per resolve, while three are kept as one shared
 * instance per container.
 */
using System;
using Microsoft.Practices.Unity;
using VeldeBex;
using static VeldeBex.Unity;
using Common.Types.Alerts;
using Common.DataSync.Infrastructure;

namespace Common.DataSync.Business
{
	/// <summary>
	/// The class holds no state, and each call writes straight into the container reached through
	/// Instance. Its effect lasts as long as that container does. If the class is run a second
	/// time, Unity lets a later mapping under the same interface and name replace the earlier one.
	/// </summary>
	public static class RegistrarNPOS
	{
        #region Methods

        /// <summary>
        /// Business types are registered before the DatabaseType branch. A failure while loading
        /// any of them therefore leaves the data-access mappings unregistered. Mappings made before
        /// the failing call stay in the container, because nothing is rolled back.
        /// </summary>
        public static void RegisterTypes()
		{
			// The try covers both registration phases and the setting lookup, so an exception from
			// type loading or from reading DatabaseType reaches the same catch.
			try
			{
				RegisterBusinessTypes();
				// ToUpper makes the test case-insensitive and uses the current culture's
				// upper-casing. For example, "oracle" becomes "ORACLE" and takes the Oracle
				// branch. Any other text, such as "SQL" or an unknown word, falls through to the
				// SQL registrations.
				if (VeldeBex.AppContext.AppSettings.Settings["DatabaseType"].Value.ToUpper() == "ORACLE")
					RegisterDataAccessTypesOracle();
				else
					RegisterDataAccessTypesSQL();

			}
			catch (Exception e)
			{
				
				// The exception is logged first and then rethrown with a bare throw, which keeps
				// its original stack trace. Code that calls RegisterTypes still sees the failure
				// and must handle it.
				Logger.LogError(e);
				throw;
			}
		}
		
		/// <summary>
		/// Lines here without a lifetime manager use Unity's default lifetime, which builds a new
		/// object on each resolve. The security and alert services at the end are added only when
		/// nothing is registered for them yet.
		/// </summary>
		private static void RegisterBusinessTypes()
		{
			// Each Type.GetType call passes true, so an unknown type or an assembly that cannot be
			// loaded throws here instead of returning null. This keeps a null type from reaching
			// RegisterType. ISession is transient, so every resolve creates a separate session
			// object.
			Instance.RegisterType(
				Type.GetType("Common.Types.DataSync.ISession, Common.Types", true), 
				Type.GetType("Common.DataSync.Business.Session, Common.DataSync", true));
			
			// ContainerControlledLifetimeManager makes the container create SessionManager once
			// and hand that same instance to every later resolve of ISessionManager. Any state it
			// holds is therefore shared by all its users in this container.
			Instance.RegisterType(
				Type.GetType("Common.Types.DataSync.ISessionManager, Common.Types", true), 
				Type.GetType("Common.DataSync.Business.SessionManager, Common.DataSync", true), 
				new ContainerControlledLifetimeManager());
			
			// Peer is transient, so each resolve yields a new peer, while the peer manager below
			// is one shared instance.
			Instance.RegisterType(
				Type.GetType("Common.Types.DataSync.IPeer, Common.Types", true), 
				Type.GetType("Common.DataSync.Business.Peer, Common.DataSync", true));
			
			// This maps to PeerManagerNPOS and, like the session manager, keeps one instance per
			// container.
			Instance.RegisterType(
                Type.GetType("Common.Types.DataSync.IPeerManager, Common.Types", true),
                Type.GetType("Common.DataSync.Business.PeerManagerNPOS, Common.DataSync", true),
                new ContainerControlledLifetimeManager() );
				
			Instance.RegisterType(
				Type.GetType("Common.Types.DataSync.IQueuedPublisher, Common.Types", true), 
				Type.GetType("Common.DataSync.Business.QueuedPublisher, Common.DataSync", true));
			
			Instance.RegisterType(
				Type.GetType("Common.Types.DataSync.IStatusSynchronizer, Common.Types", true), 
				Type.GetType("Common.DataSync.Business.StatusSynchronizer, Common.DataSync", true));
			
			Instance.RegisterType(
				Type.GetType("Common.Types.DataSync.IDataExchangeEvent, Common.Types", true), 
				Type.GetType("Common.DataSync.Business.DataExchangeEvent, Common.DataSync", true));
			
			Instance.RegisterType(
				Type.GetType("Common.Types.DataSync.IUnpublishedEvents, Common.Types", true), 
				Type.GetType("Common.DataSync.Business.UnpublishedEventsNPOS, Common.DataSync", true));
			
			Instance.RegisterType(
				Type.GetType("Common.Types.DataSync.ITransmitter, Common.Types", true), 
				Type.GetType("Common.DataSync.Business.Transmitter, Common.DataSync", true));
			
			Instance.RegisterType(
				Type.GetType("Common.Types.DataSync.IReceivedDataProcessor, Common.Types", true), 
				Type.GetType("Common.DataSync.Business.ReceivedDataProcessor, Common.DataSync", true));
			
			Instance.RegisterType(
				Type.GetType("Common.Types.DataSync.IReceiver, Common.Types", true), 
				Type.GetType("Common.DataSync.Business.Receiver, Common.DataSync", true));
			
			// This is the unnamed, default mapping for IDXEventHandler. The named registrations
			// further down are separate entries under the same interface. Resolving without a name
			// returns DXEventHandlerBase, while resolving with a key such as "ITEMCHANGE" returns
			// that key's handler. Adding a named entry does not replace this one.
			Instance.RegisterType(
				Type.GetType("Common.Types.DataSync.IDXEventHandler, Common.Types", true), 
				Type.GetType("Common.DataSync.Business.DXEventHandlerBase, Common.DataSync", true));
			
			Instance.RegisterType(
				Type.GetType("Common.Types.DataSync.IVersionManager, Common.Types", true), 
				Type.GetType("Common.DataSync.Business.VersionManager, Common.DataSync", true));
			
			Instance.RegisterType(
				Type.GetType("Common.Types.DataSync.IWebDBManager, Common.Types", true), 
				Type.GetType("Common.DataSync.Business.WebDBManager, Common.DataSync", true));
			
			Instance.RegisterType(
				Type.GetType("Common.Types.DataSync.ICustomPatchCirculator, Common.Types", true), 
				Type.GetType("Common.DataSync.Business.CustomPatchCirculator, Common.DataSync", true));
			
			Instance.RegisterType(
				Type.GetType("Common.Types.DataSync.IWebEventUpdater, Common.Types", true), 
				Type.GetType("Common.DataSync.Business.WebEventUpdater, Common.DataSync", true));
			
			Instance.RegisterType(
				Type.GetType("Common.Types.DataSync.IWebEventRetriever, Common.Types", true), 
				Type.GetType("Common.DataSync.Business.WebEventRetriever, Common.DataSync", true));

			//logger selection for POS
			Instance.RegisterType(
				Type.GetType("Common.Types.DataSync.ILogger, Common.Types", true),
				Type.GetType("Common.DataSync.Infrastructure.FlatFileLogger, Common.DataSync.Infrastructure", true),
				new ContainerControlledLifetimeManager());

            // The published-event handler comes from the NPOS.DataSync.EventHandler assembly, so
            // the runtime must be able to load that assembly or Type.GetType throws here.
            Instance.RegisterType(
                Type.GetType("Common.Types.DataSync.IDXEventPublishedHandler, Common.Types", true),
                Type.GetType("NPOS.DataSync.EventHandler.Business.DXEventPublishedHandler, NPOS.DataSync.EventHandler", true));
            // The sync-completed handler interface maps to the Backup type from NPOS.SQLDBManager.
            // It has no name and the default lifetime, so each resolve gets a new Backup object.
            Instance.RegisterType(
                Type.GetType("Common.Types.DataSync.IDXSyncCompletedHandler, Common.Types", true),
                Type.GetType("NPOS.SQLDBManager.Backup, NPOS.SQLDBManager", true));
            // From here on, each handler is registered under IDXEventHandler with a string name,
            // which forms a table from event-type key to handler class. Unity matches names as
            // exact strings, so the upper-case spelling here must match the key used by the code
            // that looks handlers up.
            Instance.RegisterType(
                Type.GetType("Common.Types.DataSync.IDXEventHandler, Common.Types", true),
                Type.GetType("NPOS.DataSync.EventHandler.Business.DXDiscountChangeHandler, NPOS.DataSync.EventHandler", true), "DISCOUNTCHANGE");
            // Each key has its own registration. Registering the same name twice would let the
            // later mapping replace the earlier one, so every key in this list has to stay unique.
            Instance.RegisterType(
                Type.GetType("Common.Types.DataSync.IDXEventHandler, Common.Types", true),
                Type.GetType("NPOS.DataSync.EventHandler.Business.DXMOPChangeHandler, NPOS.DataSync.EventHandler", true),
                "MOPCHANGE");
            Instance.RegisterType(
                Type.GetType("Common.Types.DataSync.IDXEventHandler, Common.Types", true),
                Type.GetType("NPOS.DataSync.EventHandler.Business.DXCurrencyChangeHandler, NPOS.DataSync.EventHandler", true),
                "CURRENCYCHANGE");
            Instance.RegisterType(
                Type.GetType("Common.Types.DataSync.IDXEventHandler, Common.Types", true),
                Type.GetType("NPOS.DataSync.EventHandler.Business.DXDocSchemeChangeHandler, NPOS.DataSync.EventHandler", true),
                "DOCSCHEMECHANGE");
            Instance.RegisterType(
                Type.GetType("Common.Types.DataSync.IDXEventHandler, Common.Types", true),
                Type.GetType("NPOS.DataSync.EventHandler.Business.DXAllocationChangeHandler, NPOS.DataSync.EventHandler", true),
                "ALLOCATIONCHANGE");
            Instance.RegisterType(
                Type.GetType("Common.Types.DataSync.IDXEventHandler, Common.Types", true),
                Type.GetType("NPOS.DataSync.EventHandler.Business.DXAllocationAssignHandler, NPOS.DataSync.EventHandler", true),
                "ALLOCATIONASSIGN");
            Instance.RegisterType(
                Type.GetType("Common.Types.DataSync.IDXEventHandler, Common.Types", true),
                Type.GetType("NPOS.DataSync.EventHandler.Business.DXArticleChangeHandler, NPOS.DataSync.EventHandler", true),
                "ARTICLECHANGE");
            Instance.RegisterType(
                Type.GetType("Common.Types.DataSync.IDXEventHandler, Common.Types", true),
                Type.GetType("NPOS.DataSync.EventHandler.Business.DXChargeChangeHandler, NPOS.DataSync.EventHandler", true),
                "CHARGECHANGE");
            Instance.RegisterType(
                Type.GetType("Common.Types.DataSync.IDXEventHandler, Common.Types", true),
                Type.GetType("NPOS.DataSync.EventHandler.Business.DXDepartmentChangeHandler, NPOS.DataSync.EventHandler", true),
                "DEPARTMENTCHANGE");
            // Change and remove events for the same entity use separate keys and separate handler
            // classes. This holds for DEPARTMENT here and for the DIVISION, POLICY, SECTION and
            // MOP keys below.
            Instance.RegisterType(
                Type.GetType("Common.Types.DataSync.IDXEventHandler, Common.Types", true),
                Type.GetType("NPOS.DataSync.EventHandler.Business.DXDepartmentRemoveHandler, NPOS.DataSync.EventHandler", true),
                "DEPARTMENTREMOVE");

            Instance.RegisterType(
                Type.GetType("Common.Types.DataSync.IDXEventHandler, Common.Types", true),
                Type.GetType("NPOS.DataSync.EventHandler.Business.DXDivisionChangeHandler, NPOS.DataSync.EventHandler", true),
                "DIVISIONCHANGE");
            Instance.RegisterType(
                Type.GetType("Common.Types.DataSync.IDXEventHandler, Common.Types", true),
                Type.GetType("NPOS.DataSync.EventHandler.Business.DXDivisionRemoveHandler, NPOS.DataSync.EventHandler", true),
                "DIVISIONREMOVE");

            Instance.RegisterType(
                Type.GetType("Common.Types.DataSync.IDXEventHandler, Common.Types", true),
                Type.GetType("NPOS.DataSync.EventHandler.Business.DXItemChangeHandler, NPOS.DataSync.EventHandler", true),
                "ITEMCHANGE");
            Instance.RegisterType(
                Type.GetType("Common.Types.DataSync.IDXEventHandler, Common.Types", true),
                Type.GetType("NPOS.DataSync.EventHandler.Business.DXAllocateItemHandler, NPOS.DataSync.EventHandler", true),
                "ALLOCATEITEM");
            Instance.RegisterType(
                Type.GetType("Common.Types.DataSync.IDXEventHandler, Common.Types", true),
                Type.GetType("NPOS.DataSync.EventHandler.Business.DXPolicyAssignHandler, NPOS.DataSync.EventHandler", true),
                "POLICYASSIGN");
            Instance.RegisterType(
                Type.GetType("Common.Types.DataSync.IDXEventHandler, Common.Types", true),
                Type.GetType("NPOS.DataSync.EventHandler.Business.DXPolicyChangeHandler, NPOS.DataSync.EventHandler", true),
                "POLICYCHANGE");
            Instance.RegisterType(
                Type.GetType("Common.Types.DataSync.IDXEventHandler, Common.Types", true),
                Type.GetType("NPOS.DataSync.EventHandler.Business.DXPolicyRemoveHandler, NPOS.DataSync.EventHandler", true),
                "POLICYREMOVE");

            // The promotion keys give six distinct names: allocation remove, assign and change,
            // adding to an allocation, and change or removal of the promotion itself. Each name
            // has its own handler.
            Instance.RegisterType(
                Type.GetType("Common.Types.DataSync.IDXEventHandler, Common.Types", true),
                Type.GetType("NPOS.DataSync.EventHandler.Business.DXPromoAllocationRemoveHandler, NPOS.DataSync.EventHandler", true),
                "PROMOALLOCATIONREMOVE");
            Instance.RegisterType(
                Type.GetType("Common.Types.DataSync.IDXEventHandler, Common.Types", true),
                Type.GetType("NPOS.DataSync.EventHandler.Business.DXPromoAllocationAssignHandler, NPOS.DataSync.EventHandler", true),
                "PROMOALLOCATIONASSIGN");
            Instance.RegisterType(
                Type.GetType("Common.Types.DataSync.IDXEventHandler, Common.Types", true),
                Type.GetType("NPOS.DataSync.EventHandler.Business.DXPromoAllocationChangeHandler, NPOS.DataSync.EventHandler", true),
                "PROMOALLOCATIONCHANGE");
            Instance.RegisterType(
                Type.GetType("Common.Types.DataSync.IDXEventHandler, Common.Types", true),
                Type.GetType("NPOS.DataSync.EventHandler.Business.DXPromoAddToAllocationHandler, NPOS.DataSync.EventHandler", true),
                "PROMOADDTOALLOCATION");
            Instance.RegisterType(
                Type.GetType("Common.Types.DataSync.IDXEventHandler, Common.Types", true),
                Type.GetType("NPOS.DataSync.EventHandler.Business.DXPromoChangeHandler, NPOS.DataSync.EventHandler", true),
                "PROMOCHANGE");
            Instance.RegisterType(
                Type.GetType("Common.Types.DataSync.IDXEventHandler, Common.Types", true),
                Type.GetType("NPOS.DataSync.EventHandler.Business.DXPromoRemoveHandler, NPOS.DataSync.EventHandler", true),
                "PROMOREMOVE");

            Instance.RegisterType(
                Type.GetType("Common.Types.DataSync.IDXEventHandler, Common.Types", true),
                Type.GetType("NPOS.DataSync.EventHandler.Business.DXReasonHandler, NPOS.DataSync.EventHandler", true),
                "REASON");

            Instance.RegisterType(
                Type.GetType("Common.Types.DataSync.IDXEventHandler, Common.Types", true),
                Type.GetType("NPOS.DataSync.EventHandler.Business.DXSectionChangeHandler, NPOS.DataSync.EventHandler", true),
                "SECTIONCHANGE");
            Instance.RegisterType(
                Type.GetType("Common.Types.DataSync.IDXEventHandler, Common.Types", true),
                Type.GetType("NPOS.DataSync.EventHandler.Business.DXSectionRemoveHandler, NPOS.DataSync.EventHandler", true),
                "SECTIONREMOVE");

            Instance.RegisterType(
                Type.GetType("Common.Types.DataSync.IDXEventHandler, Common.Types", true),
                Type.GetType("NPOS.DataSync.EventHandler.Business.DXStlmParamAccHandler, NPOS.DataSync.EventHandler", true),
                "STLMPARAMACC");
            Instance.RegisterType(
                Type.GetType("Common.Types.DataSync.IDXEventHandler, Common.Types", true),
                Type.GetType("NPOS.DataSync.EventHandler.Business.DXStlmParamOthHandler, NPOS.DataSync.EventHandler", true),
                "STLMPARAMOTH");

            Instance.RegisterType(
                Type.GetType("Common.Types.DataSync.IDXEventHandler, Common.Types", true),
                Type.GetType("NPOS.DataSync.EventHandler.Business.DXVATAssignHandler, NPOS.DataSync.EventHandler", true),
                "VATASSIGN");
            Instance.RegisterType(
                Type.GetType("Common.Types.DataSync.IDXEventHandler, Common.Types", true),
                Type.GetType("NPOS.DataSync.EventHandler.Business.DXVATChangeHandler, NPOS.DataSync.EventHandler", true),
                "VATCHANGE");

            Instance.RegisterType(
                Type.GetType("Common.Types.DataSync.IDXEventHandler, Common.Types", true),
                Type.GetType("NPOS.DataSync.EventHandler.Business.DXSiteChangeHandler, NPOS.DataSync.EventHandler", true),
                "SITECHANGE");
            Instance.RegisterType(
                Type.GetType("Common.Types.DataSync.IDXEventHandler, Common.Types", true),
                Type.GetType("NPOS.DataSync.EventHandler.Business.DXTransferHandler, NPOS.DataSync.EventHandler", true),
                "TRANSFER");

            // The SITEPUBLISH and SITERESET keys differ only by suffix. Names are compared in
            // full, so SITERESETITEM and SITERESETITEMGROUP are distinct entries and neither
            // shadows the other.
            Instance.RegisterType(
                Type.GetType("Common.Types.DataSync.IDXEventHandler, Common.Types", true),
                Type.GetType("NPOS.DataSync.EventHandler.Business.DXSitePublishHandler, NPOS.DataSync.EventHandler", true),
                "SITEPUBLISH");
            Instance.RegisterType(
                Type.GetType("Common.Types.DataSync.IDXEventHandler, Common.Types", true),
                Type.GetType("NPOS.DataSync.EventHandler.Business.DXSiteResetMasterHandler, NPOS.DataSync.EventHandler", true),
                "SITERESETMASTER");
            Instance.RegisterType(
                Type.GetType("Common.Types.DataSync.IDXEventHandler, Common.Types", true),
                Type.GetType("NPOS.DataSync.EventHandler.Business.DXSiteResetPromoHandler, NPOS.DataSync.EventHandler", true),
                "SITERESETPROMO");
            Instance.RegisterType(
                Type.GetType("Common.Types.DataSync.IDXEventHandler, Common.Types", true),
                Type.GetType("NPOS.DataSync.EventHandler.Business.DXSiteResetItemHandler, NPOS.DataSync.EventHandler", true),
                "SITERESETITEM");
            Instance.RegisterType(
                Type.GetType("Common.Types.DataSync.IDXEventHandler, Common.Types", true),
                Type.GetType("NPOS.DataSync.EventHandler.Business.DXSiteResetItemGroupHandler, NPOS.DataSync.EventHandler", true),
                "SITERESETITEMGROUP");

            // The key PIVOTLAYOUTCHANGE does not follow the class name DXLayoutChangeHandler. To
            // find the handler for a key, read this table rather than deriving the class from the
            // key.
            Instance.RegisterType(
                Type.GetType("Common.Types.DataSync.IDXEventHandler, Common.Types", true),
                Type.GetType("NPOS.DataSync.EventHandler.Business.DXLayoutChangeHandler, NPOS.DataSync.EventHandler", true),
                "PIVOTLAYOUTCHANGE");//Pivot Layout Change

            Instance.RegisterType(
                Type.GetType("Common.Types.DataSync.IDXEventHandler, Common.Types", true),
                Type.GetType("NPOS.DataSync.EventHandler.Business.DXReportLayoutChangeHandler, NPOS.DataSync.EventHandler", true),
                "REPORTLAYOUTCHANGE");//Report Layout Change

            Instance.RegisterType(
                Type.GetType("Common.Types.DataSync.IDXEventHandler, Common.Types", true),
                Type.GetType("NPOS.DataSync.EventHandler.Business.DXStlmRemoveHandler, NPOS.DataSync.EventHandler", true),
                "STLMREMOVE");
            Instance.RegisterType(
                Type.GetType("Common.Types.DataSync.IDXEventHandler, Common.Types", true),
                Type.GetType("NPOS.DataSync.EventHandler.Business.DXOPNStockHandler, NPOS.DataSync.EventHandler", true),
                "OPNSTOCK");
            Instance.RegisterType(
                Type.GetType("Common.Types.DataSync.IDXEventHandler, Common.Types", true),
                Type.GetType("NPOS.DataSync.EventHandler.Business.DXTermChangeHandler, NPOS.DataSync.EventHandler", true),
                "TERMCHANGE");

            Instance.RegisterType(
                Type.GetType("Common.Types.DataSync.IDXEventHandler, Common.Types", true),
                Type.GetType("NPOS.DataSync.EventHandler.Business.DXAutoTransferHandler, NPOS.DataSync.EventHandler", true),
                "AUTOTRANSFER");
            Instance.RegisterType(
               Type.GetType("Common.Types.DataSync.IDXEventHandler, Common.Types", true),
               Type.GetType("NPOS.DataSync.EventHandler.Business.DXBenefitChangeHandler, NPOS.DataSync.EventHandler", true),
               "BENEFITCHANGE");
            Instance.RegisterType(
               Type.GetType("Common.Types.DataSync.IDXEventHandler, Common.Types", true),
               Type.GetType("NPOS.DataSync.EventHandler.Business.DXCardInfoChangeHandler, NPOS.DataSync.EventHandler", true),
               "CARDINFOCHANGE");
            Instance.RegisterType(
               Type.GetType("Common.Types.DataSync.IDXEventHandler, Common.Types", true),
               Type.GetType("NPOS.DataSync.EventHandler.Business.DXCardSendHandler, NPOS.DataSync.EventHandler", true),
               "CARDSEND");
            Instance.RegisterType(
                Type.GetType("Common.Types.DataSync.IDXEventHandler, Common.Types", true),
                Type.GetType("NPOS.DataSync.EventHandler.Business.DXAuditPlanAssignHandler, NPOS.DataSync.EventHandler", true),
                "AUDITPLANASSIGN");
            Instance.RegisterType(
                Type.GetType("Common.Types.DataSync.IDXEventHandler, Common.Types", true),
                Type.GetType("NPOS.DataSync.EventHandler.Business.DXAuditPlanChangeHandler, NPOS.DataSync.EventHandler", true),
                "AUDITPLANCHANGE");
            Instance.RegisterType(
                Type.GetType("Common.Types.DataSync.IDXEventHandler, Common.Types", true),
                Type.GetType("NPOS.DataSync.EventHandler.Business.DXAuditPlanRemoveHandler, NPOS.DataSync.EventHandler", true),
                "AUDITPLANREMOVE");
            Instance.RegisterType(
               Type.GetType("Common.Types.DataSync.IDXEventHandler, Common.Types", true),
               Type.GetType("NPOS.DataSync.EventHandler.Business.DXMOPAssignHandler, NPOS.DataSync.EventHandler", true),
               "MOPASSIGN");

            Instance.RegisterType(
                Type.GetType("Common.Types.DataSync.IDXEventHandler, Common.Types", true),
                Type.GetType("NPOS.DataSync.EventHandler.Business.DXMOPRemoveHandler, NPOS.DataSync.EventHandler", true),
                "MOPREMOVE");

            Instance.RegisterType(
                Type.GetType("Common.Types.DataSync.IDXEventHandler, Common.Types", true),
                Type.GetType("NPOS.DataSync.EventHandler.Business.DXMOPAssignChangeHandler, NPOS.DataSync.EventHandler", true),
                "MOPASSIGNCHANGE");

            // GVALLOCATE is also not the class name written in capitals; its handler class is
            // DXGVAllocationHandler.
            Instance.RegisterType(
                Type.GetType("Common.Types.DataSync.IDXEventHandler, Common.Types", true),
                Type.GetType("NPOS.DataSync.EventHandler.Business.DXGVAllocationHandler, NPOS.DataSync.EventHandler", true),
                "GVALLOCATE");

            // This service is registered only when no unnamed mapping exists for it yet. A mapping
            // made earlier elsewhere in the program keeps precedence, and a repeat call of
            // RegisterTypes does not replace it. The generic check names the interface directly,
            // while the registration loads the same interface from a name string.
            if (!Instance.IsRegistered<VeldeBex.Security.IParentChildDetectionService>())
                Instance.RegisterType(
                                      Type.GetType("VeldeBex.Security.IParentChildDetectionService, VeldeBex", true),
                                      Type.GetType("NPOS.Security.Business.ParentChildDetector, NPOS.Security", true));

            // The same guard as above is applied to the server-machine detection service, which is
            // mapped to ServerMachineDetector from NPOS.Security only when absent.
            if (!Instance.IsRegistered<VeldeBex.Core.IServerMachineDetectionService>())
                Instance.RegisterType(
                                      Type.GetType("VeldeBex.Core.IServerMachineDetectionService, VeldeBex", true),
                                      Type.GetType("NPOS.Security.Business.ServerMachineDetector, NPOS.Security", true));
            // Only IAlerts is checked, and the four alert registrations in this block are made or
            // skipped together. If IAlerts is already mapped, the presenter, the "Alerts" view
            // part and the alert data access are not registered here either.
            if (!Instance.IsRegistered<IAlerts>())
            {
                Instance.RegisterType(
                    Type.GetType("Common.Types.Alerts.IAlerts, Common.Types", true),
                    Type.GetType("Common.Alerts.Business.AlertModel, Common.Alerts", true));

                // The single-argument overload registers AlertPresentation against itself, with no
                // interface and the default per-resolve lifetime.
                Instance.RegisterType(
                    Type.GetType("Common.Alerts.UI.Presentation.AlertPresentation, Common.Alerts.UI", true));

                // The alert UI is a ViewPart entry named "Alerts". It adds to, rather than
                // replaces, any unnamed or differently named ViewPart mapping.
                Instance.RegisterType(
                    Type.GetType("VeldeBex.Windows.Forms.Composite.ViewPart, VeldeBex.Windows.Forms", true),
                    Type.GetType("Common.Alerts.UI.AlertUI, Common.Alerts.UI", true), "Alerts");

                // This mapping names the SQL alert data access and sits inside the business
                // registrations. It is therefore made whatever DatabaseType holds, provided
                // IAlerts was not already registered.
                Instance.RegisterType(
                    Type.GetType("Common.Types.Alerts.IAlertsDataAccess, Common.Types", true),
                    Type.GetType("Common.Alerts.DataAccess.SQL.AlertDataAccess, Common.Alerts", true));
            }
		}//end method
		
		
		/// <summary>
		/// This method registers nothing. When DatabaseType is ORACLE, the container gets no
		/// mapping from this class for IDataSyncDataAccess or IDataSyncEventHandlerDataAccess.
		/// </summary>
		private static void RegisterDataAccessTypesOracle()
		{
		}
		
		/// <summary>
		/// This method runs for every DatabaseType value other than ORACLE. Both mappings are
		/// unnamed and transient, so each resolve gets a new data-access object.
		/// </summary>
		private static void RegisterDataAccessTypesSQL()
		{
			Instance.RegisterType(
				Type.GetType("Common.Types.DataSync.IDataSyncDataAccess, Common.Types", true), 
				Type.GetType("Common.DataSync.DataAccess.SQL.DataSyncDataAccess, Common.DataSync", true));

			// The interface is loaded from NPOS.Types and its implementation from
			// NPOS.DataSync.EventHandler, the same assembly as the keyed handlers. Both assemblies
			// must load for this call to succeed.
			Instance.RegisterType(
                Type.GetType("NPOS.Types.DataSync.IDataSyncEventHandlerDataAccess, NPOS.Types", true),
				Type.GetType("NPOS.DataSync.EventHandler.DataAccess.SQL.DataSyncEventHandlerDataAccess, NPOS.DataSync.EventHandler", true));
		}//end method
		
        #endregion
	}//end class
}//end namespace
