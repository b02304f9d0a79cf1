/*
 * Maps data-sync interfaces to their implementations in the shared Unity container, so that code
 * such as DataExchangeEvent can later obtain them through Unity.Instance.Resolve. RegisterTypes is
 * the entry point. It first registers business, infrastructure and event-handler types, then reads
 * the DatabaseType setting to choose how data-access types are registered. Types are named by
 * assembly-qualified strings and looked up with System.Type.GetType(..., true), which throws if an
 * assembly or type can't be found. Each private method wraps all its registrations in a single
 * try, so one failed lookup skips every registration after it in that method. That failure is
 * written to the file log and is not passed back to the caller.
 */
using System;
using Microsoft.Practices.Unity;
using VeldeBex;
using VeldeBex.Security;
using VeldeBex.Core;

namespace Common.DataSync.Business
{
    /// <summary>
    /// Holds no state of its own; every method acts directly on Unity.Instance, so RegisterTypes
    /// should run before anything resolves these interfaces.
    /// </summary>
    public static class RegistrarALMEREL
    {
        #region class types ----------------------------------------------

        #endregion

        #region class data members ----------------------------------------------
        #endregion

        #region methods ---------------------------------------------------------

        /// <summary>
        /// registers datasync business objects as interfaces
        /// </summary>
        public static void RegisterTypes()
        {
            // Business objects
            try
            {
                // Runs first and catches its own exceptions, so a failure in it doesn't prevent
                // the data-access registration below.
                RegisterBusinessTypes();

                // The setting is upper-cased before the comparison, so "oracle", "Oracle" and
                // "ORACLE" all choose the Oracle branch; any other value goes to
                // RegisterDataAccessTypesSQL.
                if (VeldeBex.AppContext.AppSettings.Settings["DatabaseType"].Value.ToUpper() == "ORACLE")
                    RegisterDataAccessTypesOracle();
                else
                    RegisterDataAccessTypesSQL();
            }
            catch (Exception exc)
            {
                // Only failures that escape the private methods reach here; both of them catch
                // their own registration errors, so this mainly covers reading the DatabaseType
                // setting.
                VeldeBex.Logger.LogError(exc);
                // A bare throw rethrows after logging and keeps the original stack trace, so a
                // startup failure here still stops the caller.
                throw;
            }
        }

        /// <summary>
        /// registers all the business type objects with the Unit of Work mechanism
        /// </summary>
        private static void RegisterBusinessTypes()
        {
            // Everything below shares one try, so the order of the calls matters: if a GetType
            // lookup throws partway through, only the mappings above that point exist in the
            // container.
            try
            {
                // No lifetime manager is passed, so Unity's default applies and each Resolve of
                // ISession builds a new Session.
                Unity.Instance.RegisterType(
                    System.Type.GetType("Common.Types.DataSync.ISession, Common.Types", true), 
                    System.Type.GetType("Common.DataSync.Business.Session, Common.DataSync", true)
                    );

                // ContainerControlledLifetimeManager makes this mapping a singleton for the
                // container, so every Resolve of ISessionManager returns the same SessionManager
                // instance.
                Unity.Instance.RegisterType(
                    System.Type.GetType("Common.Types.DataSync.ISessionManager, Common.Types", true),
                    System.Type.GetType("Common.DataSync.Business.SessionManager, Common.DataSync", true),
                    new ContainerControlledLifetimeManager()
                    );

                Unity.Instance.RegisterType(
                    System.Type.GetType("Common.Types.DataSync.IPeer, Common.Types", true),
                    System.Type.GetType("Common.DataSync.Business.Peer, Common.DataSync", true)
                    );

                // A singleton, like the session manager. DataExchangeEvent.Load resolves
                // IPeerManager to turn the SENDER and RECEIVER ids it reads into peer objects, so
                // all events loaded share this one manager.
                Unity.Instance.RegisterType(
                    System.Type.GetType("Common.Types.DataSync.IPeerManager, Common.Types", true),
                    System.Type.GetType("Common.DataSync.Business.PeerManagerALMEREL, Common.DataSync", true),
                    new ContainerControlledLifetimeManager()
                    );

                Unity.Instance.RegisterType(
                    System.Type.GetType("Common.Types.DataSync.IQueuedPublisher, Common.Types", true),
                    System.Type.GetType("Common.DataSync.Business.QueuedPublisher, Common.DataSync", true)
                    );

                Unity.Instance.RegisterType(
                    System.Type.GetType("Common.Types.DataSync.IStatusSynchronizer, Common.Types", true),
                    System.Type.GetType("Common.DataSync.Business.StatusSynchronizer, Common.DataSync", true)
                    );

                // Maps the interface to DataExchangeEvent. The class in this document creates its
                // own instances through its static Create and Load methods, and its constructor is
                // private.
                Unity.Instance.RegisterType(
                    System.Type.GetType("Common.Types.DataSync.IDataExchangeEvent, Common.Types", true),
                    System.Type.GetType("Common.DataSync.Business.DataExchangeEvent, Common.DataSync", true)
                    );

                Unity.Instance.RegisterType(
                    System.Type.GetType("Common.Types.DataSync.IUnpublishedEvents, Common.Types", true),
                    System.Type.GetType("Common.DataSync.Business.UnpublishedEventsALMEREL, Common.DataSync", true)
                    );

                Unity.Instance.RegisterType(
                    System.Type.GetType("Common.Types.DataSync.ITransmitter, Common.Types", true),
                    System.Type.GetType("Common.DataSync.Business.Transmitter, Common.DataSync", true)
                    );

                Unity.Instance.RegisterType(
                    System.Type.GetType("Common.Types.DataSync.IReceivedDataProcessor, Common.Types", true),
                    System.Type.GetType("Common.DataSync.Business.ReceivedDataProcessor, Common.DataSync", true)
                    );
                Unity.Instance.RegisterType(
                    System.Type.GetType("Common.Types.DataSync.IReceiver, Common.Types", true),
                    System.Type.GetType("Common.DataSync.Business.Receiver, Common.DataSync", true)
                    );

                // The default, unnamed IDXEventHandler mapping. The named registrations further
                // down add more handlers under keys, and a Resolve with no name still returns this
                // base type.
                Unity.Instance.RegisterType(
                    System.Type.GetType("Common.Types.DataSync.IDXEventHandler, Common.Types", true),
                    System.Type.GetType("Common.DataSync.Business.DXEventHandlerBase, Common.DataSync", true)
                    );

                Unity.Instance.RegisterType(
                    System.Type.GetType("Common.Types.DataSync.IVersionManager, Common.Types", true),
                    System.Type.GetType("Common.DataSync.Business.VersionManager, Common.DataSync", true)
                    );


                Unity.Instance.RegisterType(
                    System.Type.GetType("Common.Types.DataSync.IWebDBManager, Common.Types", true),
                    System.Type.GetType("Common.DataSync.Business.WebDBManager, Common.DataSync", true)
                    );
                Unity.Instance.RegisterType(
                    System.Type.GetType("Common.Types.DataSync.ICustomPatchCirculator, Common.Types", true),
                    System.Type.GetType("Common.DataSync.Business.CustomPatchCirculator, Common.DataSync", true)
                    );
                Unity.Instance.RegisterType(
                    System.Type.GetType("Common.Types.DataSync.IWebEventUpdater, Common.Types", true),
                    System.Type.GetType("Common.DataSync.Business.WebEventUpdater, Common.DataSync", true)
                    );
                Unity.Instance.RegisterType(
                    System.Type.GetType("Common.Types.DataSync.IWebEventRetriever, Common.Types", true),
                    System.Type.GetType("Common.DataSync.Business.WebEventRetriever, Common.DataSync", true)
                    );
                //infrastructure
                Unity.Instance.RegisterType(
                    System.Type.GetType("Common.Types.DataSync.ILogger, Common.Types", true),
                    System.Type.GetType("Common.DataSync.Infrastructure.FlatFileLogger, Common.DataSync.Infrastructure", true),
                    new ContainerControlledLifetimeManager()
                    );

                #region DataExchange Event handler instances

                // This handler and the next one use their own interfaces and come from the
                // ALMEREL.DataSync.EventHandler assembly. If that assembly can't be loaded, this
                // lookup throws and every registration after it is skipped.
                Unity.Instance.RegisterType(
                    System.Type.GetType("Common.Types.DataSync.IDXSessionCreatedHandler, Common.Types", true),
                    System.Type.GetType("ALMEREL.DataSync.EventHandler.Business.DXSessionCreatedHandler, ALMEREL.DataSync.EventHandler", true)
                );
                Unity.Instance.RegisterType(
                    System.Type.GetType("Common.Types.DataSync.IDXEventPublishedHandler, Common.Types", true),
                    System.Type.GetType("ALMEREL.DataSync.EventHandler.Business.DXEventPublishedHandler, ALMEREL.DataSync.EventHandler", true)
                );
                // Named registration: the third argument is the key under which this handler is
                // stored. For example, Resolve<IDXEventHandler>("GRC") returns a DXGRCHandler,
                // while a Resolve with no name returns the base handler above.
                Unity.Instance.RegisterType(
                    System.Type.GetType("Common.Types.DataSync.IDXEventHandler, Common.Types", true),
                    System.Type.GetType("ALMEREL.DataSync.EventHandler.Business.DXGRCHandler, ALMEREL.DataSync.EventHandler", true),
                    "GRC"
                );
                Unity.Instance.RegisterType(
                    System.Type.GetType("Common.Types.DataSync.IDXEventHandler, Common.Types", true),
                    System.Type.GetType("ALMEREL.DataSync.EventHandler.Business.DXGRTHandler, ALMEREL.DataSync.EventHandler", true),
                    "GRT"
                );
                // Each key in this region appears only once, so no named mapping overwrites
                // another. A new event handler needs its own distinct key here and its type string
                // spelled exactly as in its assembly.
                Unity.Instance.RegisterType(
                    System.Type.GetType("Common.Types.DataSync.IDXEventHandler, Common.Types", true),
                    System.Type.GetType("ALMEREL.DataSync.EventHandler.Business.DXPOSBillHandler, ALMEREL.DataSync.EventHandler", true),
                    "POSBILL"
                );

                Unity.Instance.RegisterType(
                    System.Type.GetType("Common.Types.DataSync.IDXEventHandler, Common.Types", true),
                    System.Type.GetType("ALMEREL.DataSync.EventHandler.Business.DXPOSBillVoidHandler, ALMEREL.DataSync.EventHandler", true),
                    "POSBILLVOID"
                );
                Unity.Instance.RegisterType(
                    System.Type.GetType("Common.Types.DataSync.IDXEventHandler, Common.Types", true),
                    System.Type.GetType("ALMEREL.DataSync.EventHandler.Business.DXPOSPayoutHandler, ALMEREL.DataSync.EventHandler", true),
                    "POSPAYOUT"
                );
                Unity.Instance.RegisterType(
                    System.Type.GetType("Common.Types.DataSync.IDXEventHandler, Common.Types", true),
                    System.Type.GetType("ALMEREL.DataSync.EventHandler.Business.DXPOSSessionHandler, ALMEREL.DataSync.EventHandler", true),
                    "POSSESSION"
                );
                Unity.Instance.RegisterType(
                    System.Type.GetType("Common.Types.DataSync.IDXEventHandler, Common.Types", true),
                    System.Type.GetType("ALMEREL.DataSync.EventHandler.Business.DXPOSSettlementHandler, ALMEREL.DataSync.EventHandler", true),
                    "SETTLEMENT"
                );
                Unity.Instance.RegisterType(
                    System.Type.GetType("Common.Types.DataSync.IDXEventHandler, Common.Types", true),
                    System.Type.GetType("ALMEREL.DataSync.EventHandler.Business.DXAuditJournalHandler, ALMEREL.DataSync.EventHandler", true),
                    "AUDITJRN"
                );
                Unity.Instance.RegisterType(
                    System.Type.GetType("Common.Types.DataSync.IDXEventHandler, Common.Types", true),
                    System.Type.GetType("ALMEREL.DataSync.EventHandler.Business.DXStoreCreatedHandler, ALMEREL.DataSync.EventHandler", true),
                    "STORECREATED"
                );
                Unity.Instance.RegisterType(
                    System.Type.GetType("Common.Types.DataSync.IDXEventHandler, Common.Types", true),
                    System.Type.GetType("ALMEREL.DataSync.EventHandler.Business.DXUserChangeHandler, ALMEREL.DataSync.EventHandler", true),
                    "CHANGEUSER"
                );
                Unity.Instance.RegisterType(
                    System.Type.GetType("Common.Types.DataSync.IDXEventHandler, Common.Types", true),
                    System.Type.GetType("ALMEREL.DataSync.EventHandler.Business.DXCustomerChangeHandler, ALMEREL.DataSync.EventHandler", true),
                    "CUSTOMERCHANGE"
                );
                Unity.Instance.RegisterType(
                   System.Type.GetType("Common.Types.DataSync.IDXEventHandler, Common.Types", true),
                   System.Type.GetType("ALMEREL.DataSync.EventHandler.Business.DXSalesPersonChangeHandler, ALMEREL.DataSync.EventHandler", true),
                   "SALESPERSONCHANGE"
               );
                Unity.Instance.RegisterType(
                    System.Type.GetType("Common.Types.DataSync.IDXEventHandler, Common.Types", true),
                    System.Type.GetType("ALMEREL.DataSync.EventHandler.Business.DXTerminalChangeHandler, ALMEREL.DataSync.EventHandler", true),
                    "TERMINALCHANGE"
                );
                Unity.Instance.RegisterType(
                    System.Type.GetType("Common.Types.DataSync.IDXEventHandler, Common.Types", true),
                    System.Type.GetType("ALMEREL.DataSync.EventHandler.Business.DXStockPointChangeHandler, ALMEREL.DataSync.EventHandler", true),
                    "STOCKPOINTCHANGE"
                );
                Unity.Instance.RegisterType(
                    System.Type.GetType("Common.Types.DataSync.IDXEventHandler, Common.Types", true),
                    System.Type.GetType("ALMEREL.DataSync.EventHandler.Business.DXAppSettingChangeHandler, ALMEREL.DataSync.EventHandler", true),
                    "APPSETTINGCHANGE"
                );
                // The implementation type name is used exactly as written, without a Handler
                // suffix. GetType must find that exact name, or this line throws and the remaining
                // registrations are lost.
                Unity.Instance.RegisterType(
                    System.Type.GetType("Common.Types.DataSync.IDXEventHandler, Common.Types", true),
                    System.Type.GetType("ALMEREL.DataSync.EventHandler.Business.DXSysInfoChange, ALMEREL.DataSync.EventHandler", true),
                    "SYSINFOCHANGE"
                );
                Unity.Instance.RegisterType(
                    System.Type.GetType("Common.Types.DataSync.IDXEventHandler, Common.Types", true),
                    System.Type.GetType("ALMEREL.DataSync.EventHandler.Business.DXSTFHandler, ALMEREL.DataSync.EventHandler", true),
                    "STF"
                );

                Unity.Instance.RegisterType(
                    System.Type.GetType("Common.Types.DataSync.IDXEventHandler, Common.Types", true),
                    System.Type.GetType("ALMEREL.DataSync.EventHandler.Business.DXRoleChangeHandler, ALMEREL.DataSync.EventHandler", true),
                    "ROLECHANGE"
                );

                Unity.Instance.RegisterType(
                    System.Type.GetType("Common.Types.DataSync.IDXEventHandler, Common.Types", true),
                    System.Type.GetType("ALMEREL.DataSync.EventHandler.Business.DXCardDownloadHandler, ALMEREL.DataSync.EventHandler", true),
                    "CARDDOWNLOAD"
                );
                Unity.Instance.RegisterType(
                    System.Type.GetType("Common.Types.DataSync.IDXEventHandler, Common.Types", true),
                    System.Type.GetType("ALMEREL.DataSync.EventHandler.Business.DXCardInfoChangeHandler, ALMEREL.DataSync.EventHandler", true),
                    "CARDINFOCHANGE"
                );
                Unity.Instance.RegisterType(
                    System.Type.GetType("Common.Types.DataSync.IDXEventHandler, Common.Types", true),
                    System.Type.GetType("ALMEREL.DataSync.EventHandler.Business.DXCardIssueHandler, ALMEREL.DataSync.EventHandler", true),
                    "CARDISSUE"
                );
                Unity.Instance.RegisterType(
                    System.Type.GetType("Common.Types.DataSync.IDXEventHandler, Common.Types", true),
                    System.Type.GetType("ALMEREL.DataSync.EventHandler.Business.DXRedemptionTokenAddHandler, ALMEREL.DataSync.EventHandler", true),
                    "REDEMPTIONTOKENADD"
                );
                Unity.Instance.RegisterType(
                    System.Type.GetType("Common.Types.DataSync.IDXEventHandler, Common.Types", true),
                    System.Type.GetType("ALMEREL.DataSync.EventHandler.Business.DXRedemptionTokenChangeHandler, ALMEREL.DataSync.EventHandler", true),
                    "REDEMPTIONTOKENCHANGE"
                );
                // The last named handler. The region ends here, and the detection services below
                // are registered only if still missing.
                Unity.Instance.RegisterType(
                     System.Type.GetType("Common.Types.DataSync.IDXEventHandler, Common.Types", true),
                     System.Type.GetType("ALMEREL.DataSync.EventHandler.Business.DXGVBillHandler, ALMEREL.DataSync.EventHandler", true),
                     "GVBILL"
                 );
                #endregion

                //parent / child detection interfaces
                if (!Unity.Instance.IsRegistered<IParentChildDetectionService>())
                    Unity.Instance.RegisterType(
                        System.Type.GetType("VeldeBex.Security.IParentChildDetectionService,VeldeBex", true),
                        System.Type.GetType("ALMEREL.Security.Business.ParentChildDetector, ALMEREL.Security", true)
                        );

                // Like the parent/child check just above, this registers only when nothing is
                // registered yet. A mapping already made by the host keeps precedence over the
                // ALMEREL.Security detector.
                if (!Unity.Instance.IsRegistered<IServerMachineDetectionService>())
                    Unity.Instance.RegisterType(
                        System.Type.GetType("VeldeBex.Core.IServerMachineDetectionService, VeldeBex", true),
                        System.Type.GetType("ALMEREL.Security.Business.ServerMachineDetector, ALMEREL.Security", true)
                        );
            }
            catch (Exception exc)
            {
                // Only the exception message goes to the file log, and the exception is not
                // rethrown. RegisterTypes therefore continues to data-access registration with
                // whatever mappings were made before the failure.
                Logger.LogToFile(exc.Message);
            }
        }

        /// <summary>
        /// Used when DatabaseType is ORACLE. It registers IDataSyncDataAccess, which
        /// DataExchangeEvent resolves in its constructor and in both Create overloads to read event
        /// metadata.
        /// </summary>
        private static void RegisterDataAccessTypesOracle()
        {
            // Same pattern as the business registrations: a failed lookup is logged by message and
            // swallowed, so RegisterTypes does not see the error.
            try
            {
                // The first registration supplies the Oracle implementation of the common
                // data-sync data access, found in the Common.DataSync assembly.
                Unity.Instance.RegisterType(
                    System.Type.GetType("Common.Types.DataSync.IDataSyncDataAccess, Common.Types", true),
                    System.Type.GetType("Common.DataSync.DataAccess.Oracle.DataSyncDataAccess, Common.DataSync", true)
                    );

                // The second registration supplies the Oracle data access used by the event
                // handlers, from the ALMEREL assemblies. If the first lookup throws, this line
                // never runs.
                Unity.Instance.RegisterType(
                    System.Type.GetType("ALMEREL.Types.DataSync.IDataSyncEventHandlerDataAccess, ALMEREL.Types", true),
                    System.Type.GetType("ALMEREL.DataSync.EventHandler.DataAccess.Oracle.DataSyncEventHandlerDataAccess, ALMEREL.DataSync.EventHandler", true)
                    );

            }
            catch (Exception e)
            { Logger.LogToFile(e.Message); }
        }

        /// <summary>
        /// Has an empty body, so when DatabaseType is not ORACLE, this class adds no data-access
        /// mappings to the container.
        /// </summary>
        private static void RegisterDataAccessTypesSQL()
        {
        }

        #endregion
    }
}
