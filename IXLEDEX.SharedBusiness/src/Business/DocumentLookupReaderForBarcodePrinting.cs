/*
 * Lists documents of one type whose DocDate lies between two dates, for display in a lookup form.
 * The constructor stores a type code and two optional dates. GetData(bool) maps the code to one
 * SharedDataAccess call, passing a filter built from the dates. It then optionally puts a Selected
 * column first and sets captions, visibility, widths and a date format on DocId, DocNo and
 * DocDate. GetData() delegates to GetData(false).
 */
using System;
using System.Data;
using VeldeBex;
using VeldeBex.Types.Lookup;
using IXLEDEX.SharedBusiness.DataAccess.SQL;
using VeldeBex.Core;
using System.Linq;

namespace IXLEDEX.SharedBusiness.Business
{
    /// <summary>
    /// Business logic for fetching data and display lookup for Documents
    /// </summary>
    public class DocumentLookupReaderForBarcodePrinting : ILookupReader
    {
        private SharedDataAccess _DAL;
        /// <summary>
        /// Compared by exact, case-sensitive string equality in GetData. Null or empty makes
        /// GetData return null.
        /// </summary>
        private string _documentType;
        /// <summary>
        /// Both dates are read with .Value whenever the type code matches, so both must have values
        /// then; a null date with a matching code throws InvalidOperationException.
        /// </summary>
        private DateTime? _dtFrom;
        private DateTime? _dtTo;

        /// <summary>
        /// Constructor for the Business Logic
        /// </summary>
        public DocumentLookupReaderForBarcodePrinting(string DocumentType,DateTime? dtFrom,DateTime? dtTo)
        {
            _DAL = new SharedDataAccess();
            _documentType = DocumentType;
            _dtFrom = dtFrom;
            _dtTo = dtTo;
        }

        /// <summary>
        /// Returns the DataPanel height
        /// </summary>
        public int LookupFormHeight
        {
            get 
            {
                return 400;
            }
        }

        /// <summary>
        /// Returns the DataPanel width
        /// </summary>
        public int LookupFormWidth
        {
            get 
            {
                return 550;
            }
        }

        /// <summary>
        /// Returns the window title
        /// </summary>
        public string DisplayName
        {
            get 
            {
                return "Document Lookup";
            }
        }

        /// <summary>
        /// Gets the documents data and returns it
        /// </summary>
        /// <returns></returns>
        public DataSet GetData()
        {
            return GetData(false);
        }

        /// <summary>
        /// Gets the documents data and return with Selection option.
        /// </summary>
        /// <param name="withSelection">true to show the Selection Checkbox otherwise false</param>
        /// <returns></returns>
        public DataSet GetData(bool withSelection)
        {
            // Stays this empty DataSet if the code matches none of the eight types.
            DataSet dst = new DataSet();

            // Checked before the dates are read, so an empty type never touches the nullable
            // dates.
            if (String.IsNullOrEmpty(_documentType)) { return null; }

            // The checks are separate ifs, but the codes are distinct, so at most one query runs.
            // Both bounds are inclusive: DocDate >= from and DocDate <= to.
            if (_documentType == "GRC")
            {
                // The id column is aliased to DocId, so the DocId settings below apply to GRC,
                // GRT, PUR and PURRT alike.
                dst = _DAL.GetGRCDocument(new ColumnList("GRCDocId As DocId", "DocNo", "DocDate"), new FilterCriteria("DocDate >=" + Utilities.CreateSQLDateString(_dtFrom.Value,false) + " and DocDate <= " + Utilities.CreateSQLDateString(_dtTo.Value, false)), new SortOrder("DocNo"));
            }

            if (_documentType == "GRT")
            {
                dst = _DAL.GetGRTDocument(new ColumnList("GRTDocId As DocId", "DocNo", "DocDate"), new FilterCriteria("DocDate >=" + Utilities.CreateSQLDateString(_dtFrom.Value, false) + " and DocDate <= " + Utilities.CreateSQLDateString(_dtTo.Value, false)), new SortOrder("DocNo"));
            }
            if (_documentType == "PUR")
            {
                dst = _DAL.GetPURDocument(new ColumnList("PurDocId As DocId", "DocNo", "DocDate"), new FilterCriteria("DocDate >=" + Utilities.CreateSQLDateString(_dtFrom.Value, false) + " and DocDate <= " + Utilities.CreateSQLDateString(_dtTo.Value, false)), new SortOrder("DocNo"));
            }

            if (_documentType == "PURRT")
            {
                dst = _DAL.GetPURRTDocument(new ColumnList("PurRTDocId As DocId", "DocNo", "DocDate"), new FilterCriteria("DocDate >=" + Utilities.CreateSQLDateString(_dtFrom.Value, false) + " and DocDate <= " + Utilities.CreateSQLDateString(_dtTo.Value, false)), new SortOrder("DocNo"));
            }
            if (_documentType == "CONVI")
            {
                // The conversion and miscellaneous queries take only a filter string, with no
                // column list or sort order, so their columns and order come from those calls.
                dst = _DAL.GetConversionInDocuments("DocDate >=" + Utilities.CreateSQLDateString(_dtFrom.Value, false) + " and DocDate <= " + Utilities.CreateSQLDateString(_dtTo.Value, false));
            }
            if (_documentType == "CONVR")
            {
                dst = _DAL.GetConversionOutDocuments("DocDate >=" + Utilities.CreateSQLDateString(_dtFrom.Value, false) + " and DocDate <= " + Utilities.CreateSQLDateString(_dtTo.Value, false));
            }
            if (_documentType == "MISI")
            {
                dst = _DAL.GetMiscInDocuments("DocDate >=" + Utilities.CreateSQLDateString(_dtFrom.Value, false) + " and DocDate <= " + Utilities.CreateSQLDateString(_dtTo.Value, false));
            }
            if (_documentType == "MISO")
            {
                dst = _DAL.GetMiscOutDocuments("DocDate >=" + Utilities.CreateSQLDateString(_dtFrom.Value, false) + " and DocDate <= " + Utilities.CreateSQLDateString(_dtTo.Value, false));
            }


            // The Selected column is inserted at ordinal 0, so it is the first column.
            if (withSelection)
            {
                DataColumn selectCol = new DataColumn("Selected", typeof(Boolean));
                selectCol.DefaultValue = 0;
                dst.Tables[0].Columns.Add(selectCol);
                dst.Tables[0].Columns["Selected"].SetOrdinal(0);
            }

            Utilities.AddColumnProperty(dst.Tables[0], "DocNo", ExtendedColumnProperties.Caption, "Document Number");
            Utilities.AddColumnProperty(dst.Tables[0], "DocDate", ExtendedColumnProperties.Caption, "Document Date");
            
            // DocId stays in the table but is hidden; number and date are marked visible.
            Utilities.AddColumnProperty(dst.Tables[0], "DocId", ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(dst.Tables[0], "DocNo", ExtendedColumnProperties.Visible, true);
            Utilities.AddColumnProperty(dst.Tables[0], "DocDate", ExtendedColumnProperties.Visible, true);

            // Number and date split the width 30 to 70, and dates display as day/month/year.
            Utilities.AddColumnProperty(dst.Tables[0], "DocNo", ExtendedColumnProperties.WidthInPercentage, 30);
            Utilities.AddColumnProperty(dst.Tables[0], "DocDate", ExtendedColumnProperties.WidthInPercentage, 70);
            Utilities.AddColumnProperty(dst.Tables[0], "DocDate", ExtendedColumnProperties.Format, "dd/MM/yyyy");

            return dst;

        }
    }
}
