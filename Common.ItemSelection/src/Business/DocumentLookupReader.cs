/*
 * Gives the document lookup form the document numbers and dates for one document type chosen at
 * construction. GetData picks the data-layer query that matches the type code. Each query renames
 * its own id column to DocId, so the rest of the method treats all types alike. It can then add a
 * leading Selected column and sets captions, visibility, widths and a date format for the grid.
 */
using System.Linq;
using VeldeBex.Types.Lookup;
using System.Data;
using VeldeBex;
using VeldeBex.Core;
using Common.Types.ItemSelection;
using Microsoft.Practices.Unity;
using VeldeBex.Security;

namespace Common.ItemSelection.Business
{
    public class DocumentLookupReader : ILookupReader
    {
        private IItemSelectionDataAccess _DAL;
        /// <summary>
        /// Type code that selects which query GetData runs; it is fixed for the reader's lifetime.
        /// </summary>
        private string _documentType;
        
        /// <summary>
        /// Initialize the instances 
        /// </summary>
        public DocumentLookupReader(string DocumentType)
        {
            _DAL = Unity.Instance.Resolve<IItemSelectionDataAccess>();
            _documentType = DocumentType;
        }

        #region ILookupReader implementation
        /// <summary>
        /// Height of the lookup form
        /// </summary>
        public int LookupFormHeight
        { get { return 400; } }

        /// <summary>
        /// Width of the lookup form
        /// </summary>
        public int LookupFormWidth
        { get { return 550; } }

        /// <summary>
        /// Display name of the lookup form
        /// </summary>
        public string DisplayName
        {
            get { return "Document Lookup"; }
        }

        /// <summary>
        /// Lookup reader interface method to get the list of documents from the DAL
        /// </summary>
        /// <returns>list of documents</returns>
        public DataSet GetData()
        {
            return GetData(false);
        }

        public DataSet GetData(bool withSelection)
        {
            DataSet dsDocument = new DataSet();
            DataColumn selectionColumn;

            // With no document type there is nothing to query. Null is returned instead of a
            // DataSet, so callers must check for null.
            if (string.IsNullOrEmpty(_documentType))
                return null;

            // Type codes are compared exactly, case included. GRC, GRT, PUR and PURRT each map to
            // their own data-layer method, all sorted by DocNo. The separate if statements cannot
            // both match, because the codes differ.
            if (_documentType == "GRC") 
                dsDocument = _DAL.GetGRCDocument(new ColumnList("GRCDocId As DocId", "DocNo", "DocDate"), null, new SortOrder("DocNo"));
            
            if(_documentType == "GRT")
                dsDocument = _DAL.GetGRTDocument(new ColumnList("GRTDocId As DocId", "DocNo", "DocDate"), null, new SortOrder("DocNo"));

            if (_documentType == "PUR")
                dsDocument = _DAL.GetPURDocument(new ColumnList("PurDocId As DocId", "DocNo", "DocDate"), null, new SortOrder("DocNo"));

            if (_documentType == "PURRT")
                dsDocument = _DAL.GetPURRTDocument(new ColumnList("PurRTDocId As DocId", "DocNo", "DocDate"), null, new SortOrder("DocNo"));

            // The checkbox column is added after the query and moved to ordinal 0 so it renders
            // first.
            if (withSelection)
            {
                selectionColumn = new DataColumn("Selected", typeof(bool));
                selectionColumn.DefaultValue = 0;
                dsDocument.Tables[0].Columns.Add(selectionColumn);
                dsDocument.Tables[0].Columns["Selected"].SetOrdinal(0);
            }

            // Set the caption, visible and width properties of the columns
            Utilities.AddColumnProperty(dsDocument.Tables[0], "DocNo", ExtendedColumnProperties.Caption, "Document Number");
            Utilities.AddColumnProperty(dsDocument.Tables[0], "DocDate", ExtendedColumnProperties.Caption, "Document Date");
            // DocId stays in the table but is hidden. Only number and date are shown, at 30 and 70
            // percent of the width.
            Utilities.AddColumnProperty(dsDocument.Tables[0], "DocId", ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(dsDocument.Tables[0], "DocNo", ExtendedColumnProperties.Visible, true);
            Utilities.AddColumnProperty(dsDocument.Tables[0], "DocDate", ExtendedColumnProperties.Visible, true);
            Utilities.AddColumnProperty(dsDocument.Tables[0], "DocNo", ExtendedColumnProperties.WidthInPercentage, 30);
            Utilities.AddColumnProperty(dsDocument.Tables[0], "DocDate", ExtendedColumnProperties.WidthInPercentage, 70);
            // Dates show as two-digit day, two-digit month and four-digit year, separated by
            // slashes.
            Utilities.AddColumnProperty(dsDocument.Tables[0], "DocDate", ExtendedColumnProperties.Format, "dd/MM/yyyy");

            return dsDocument;
        }
        #endregion
    }
}
