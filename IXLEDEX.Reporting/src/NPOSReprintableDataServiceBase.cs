using IXLEDEX.Reporting;
using NPOS.Types.Terminal;
using VeldeBex.Reporting;
using VeldeBex.Core;

namespace IXLEDEX.Reporting
{
    /// <summary>
    /// This is a base class to be inherited from concrete Report Data Service
    /// classes dealing with reprintable reports. Reprintable report means
    /// one can print a report multiple times just like an invoice.
    /// Example - Invoices, Challans, any document having a unique business identification number.
    /// </summary>
    public abstract class NPOSReprintableDataServiceBase
        : NPOSReportDataServiceBase, IReprintTracking
    {
        #region Protected Methods
        /// <summary>
        /// Abstract method to be implemented in concrete implementation - Get_PrintedCopiesCount.
        /// Implements the logic to retrieve and return the count for printed copies for
        /// the report under consideration from the table storing the reprint information.
        /// </summary>
        /// <returns>
        /// Returns an integer number equal to number of copies of the document which
        /// have been printed earlier.
        /// </returns>
        protected abstract int Get_PrintedCopiesCount();
        #endregion

        #region Protected Properties
        /// <summary>
        /// The terminal comes from the shared Unity registration that the base constructor makes
        /// once per container.
        /// </summary>
        protected TerminalInfo CurrentTerminal
        {
            get { return base.CurrentTerminal; }
        }

        /// <summary>
        /// Both properties forward to the base class; they are declared again here with the same
        /// names, which hides the base members.
        /// </summary>
        protected NPOSReportDataAccess DAL
        {
            get { return base.DAL; }
        }
        #endregion

        #region IReprintTracking Methods
        /// <summary>
        /// Method to be used by concrete report Data service to retrieve the count
        /// of number of physical copies of the document which have already been printed.
        /// The method has been declared final by not writing virtual on its signature.
        /// </summary>
        /// <returns>
        /// Returns an integer number equal to number of copies of the document which
        /// have been printed earlier.
        /// </returns>
        public int GetPrintedCopiesCount()
        {
            // Count retrieval always goes through the concrete override; this public method has no
            // virtual slot, so derived classes change the lookup only by implementing
            // Get_PrintedCopiesCount.
            return this.Get_PrintedCopiesCount();
        }
        #endregion
    }
}
