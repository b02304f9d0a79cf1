/*
 * Handles a data-exchange event that removes one promotion applicability record. It reads the
 * PromoApplicableId from the event's PromoApplicable table and passes it to the data-access object
 * resolved from the Unity container.
 */
using System;
using System.Data;
using Common.DataSync.Business;
using Common.Types.DataSync;
using VeldeBex;
using NPOS.Types.DataSync;
using Microsoft.Practices.Unity;

namespace IXLEDEX.DataSync.EventHandler.Business
{
    public class DXPromoAssignRemoveHandler : DXEventHandlerBase
    {
        #region  Instance directives
        /// <summary>
        /// Data-access object resolved once per handler instance; it performs the removal.
        /// </summary>
        private IDataSyncEventHandlerDataAccess _DAL;
        #endregion Instance directives

        #region Constructors
        public DXPromoAssignRemoveHandler()
        {
            _DAL = VeldeBex.Unity.Instance.Resolve<IDataSyncEventHandlerDataAccess>();
        }
        #endregion Constructors
        #region Protected functions directives
        protected override void HandleEvent(IDataExchangeEvent dxEvent)
        {
            try
            {
                Logger.IndentLevel++;
                DataSet dataSet = dxEvent.Data;


                Logger.Log(LoggerLogLevel.Debug, String.Format("DXPromoAssignRemoveHandler: Removing Promotion..."), true);
                // Only the first PromoApplicable row is used, with "" as the fallback; an empty
                // table makes Rows[0] throw before anything is removed.
                var promoApplicableId = DBValueToCLRConverter.ToString(dataSet.Tables["PromoApplicable"].Rows[0]["PromoApplicableId"], "");
                PromoRemove(promoApplicableId);
            }
            finally
            {
                // Undone in finally so the logger's indent is restored even when the removal
                // throws.
                Logger.IndentLevel--;
            }
        }
        private void PromoRemove(string promoApplicableId)
        {
            _DAL.PromoRemove(promoApplicableId);
        }

        #endregion  Protected functions directives
    }
}
