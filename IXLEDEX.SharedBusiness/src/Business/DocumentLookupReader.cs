/*
 * Builds the data for a document lookup. The document type code passed to the constructor picks
 * one data access query. GetData can put a boolean "Selected" column in front. It then tags the
 * columns of the first table with captions, visibility, width percentages and a date format
 * through Utilities.AddColumnProperty. The parameterless GetData calls the overload with
 * withSelection false. The form size and display name are fixed constants.
 */
using System.Data;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Types.Lookup;
using IXLEDEX.SharedBusiness.DataAccess.SQL;

namespace IXLEDEX.SharedBusiness.Business
{
    public class DocumentLookupReader : ILookupReader
    {
        /// <summary>
        /// Created once in the constructor and reused by every GetData call on this reader.
        /// </summary>
        private SharedDataAccess _DAL;
        /// <summary>
        /// Compared in GetData against literal codes such as "GRC" or "PKT"; the comparison is
        /// exact and case-sensitive.
        /// </summary>
        private string _documentType;


        /// <summary>
        /// The code is stored as given and is not checked here; it is only interpreted when GetData
        /// runs.
        /// </summary>
        public DocumentLookupReader(string DocumentType)
        {
            _DAL = new SharedDataAccess();

            _documentType = DocumentType;
        }

        public int LookupFormHeight
        {
            get { return 400; }
        }

        public int LookupFormWidth
        {
            get { return 550; }
        }

        public string DisplayName
        {
            get { return "Document Lookup"; }
        }

        public DataSet GetData()
        {
            return GetData(false);
        }

        public DataSet GetData(bool withSelection)
        {
            DataSet l_dsData = new DataSet();

            // A null or empty type code returns null rather than an empty DataSet, so callers must
            // test the result for null.
            if (string.IsNullOrEmpty(_documentType))
                return null;

            // The four typed queries each alias their own key column as DocId and sort by DocNo.
            // That lets the column properties set below find DocId, DocNo and DocDate by name
            // whichever of these types was chosen.
            if (_documentType == "GRC")
            {
                l_dsData = _DAL.GetGRCDocument(new ColumnList("GRCDocId As DocId", "DocNo", "DocDate"), null, new SortOrder("DocNo"));
            }

            if (_documentType == "GRT")
            {
                l_dsData = _DAL.GetGRTDocument(new ColumnList("GRTDocId As DocId", "DocNo", "DocDate"), null, new SortOrder("DocNo"));
            }

            if (_documentType == "PUR")
            {
                l_dsData = _DAL.GetPURDocument(new ColumnList("PurDocId As DocId", "DocNo", "DocDate"), null, new SortOrder("DocNo"));
            }

            if (_documentType == "PURRT")
            {
                l_dsData = _DAL.GetPURRTDocument(new ColumnList("PurRTDocId As DocId", "DocNo", "DocDate"), null, new SortOrder("DocNo"));
            }

            // These calls pass no column list, filter or sort order, so the columns are whatever
            // the data access method returns. ProcessName is handled below only for the two
            // conversion types.
            if (_documentType == "CONVI")
            {
                l_dsData = _DAL.GetConversionInDocuments();
            }

            if (_documentType == "CONVR")
            {
                l_dsData = _DAL.GetConversionOutDocuments();
            }

            if (_documentType == "MISI")
            {
                l_dsData = _DAL.GetMiscInDocuments();
            }

            if (_documentType == "MISO")
            {
                l_dsData = _DAL.GetMiscOutDocuments();
            }
            // Aliases PacketNo and PacketDate to DocNo and DocDate, adds Status and Mode, and
            // keeps only rows whose Status is 'V' and whose creation mode is 'Adhoc'.
            if (_documentType == "PKT")
            {
                l_dsData = _DAL.GetPacketDocuments(new ColumnList("PacketId As DocId", "PacketNo as DocNo", "PacketDate as DocDate", "StatusDisplay as Status", "PacketCreationMode as Mode"), new FilterCriteria("Status = 'V' and PacketCreationMode = 'Adhoc'"), new SortOrder("PacketNo"));
            }

            // The new column is added to the first table and moved to ordinal 0 so it comes first;
            // for example DocId, DocNo, DocDate becomes Selected, DocId, DocNo, DocDate.
            if (withSelection)
            {
                DataColumn l_dataColumn = new DataColumn("Selected", typeof(bool));
                l_dataColumn.DefaultValue = 0;
                l_dsData.Tables[0].Columns.Add(l_dataColumn);
                l_dsData.Tables[0].Columns["Selected"].SetOrdinal(0);
            }

            Utilities.AddColumnProperty(l_dsData.Tables[0], "DocNo", ExtendedColumnProperties.Caption, "Document Number");
            Utilities.AddColumnProperty(l_dsData.Tables[0], "DocDate", ExtendedColumnProperties.Caption, "Document Date");

            // DocId stays in the table but is marked invisible, so a chosen row still carries its
            // id.
            Utilities.AddColumnProperty(l_dsData.Tables[0], "DocId", ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(l_dsData.Tables[0], "DocNo", ExtendedColumnProperties.Visible, true);
            Utilities.AddColumnProperty(l_dsData.Tables[0], "DocDate", ExtendedColumnProperties.Visible, true);
            // ProcessName is marked visible only for the conversion types CONVI and CONVR.
            if(_documentType == "CONVI" || _documentType == "CONVR")
                Utilities.AddColumnProperty(l_dsData.Tables[0], "ProcessName", ExtendedColumnProperties.Visible, true);

            
            // Widths add up to 100 in both branches: DocNo 30 plus ProcessName 30 and DocDate 40
            // for conversions, or DocNo 30 plus DocDate 70 for every other type.
            Utilities.AddColumnProperty(l_dsData.Tables[0], "DocNo", ExtendedColumnProperties.WidthInPercentage, 30);
            if (_documentType == "CONVI" || _documentType == "CONVR")
            {
                Utilities.AddColumnProperty(l_dsData.Tables[0], "ProcessName", ExtendedColumnProperties.WidthInPercentage, 30);
                Utilities.AddColumnProperty(l_dsData.Tables[0], "DocDate", ExtendedColumnProperties.WidthInPercentage, 40);
            }
            else
            {
                Utilities.AddColumnProperty(l_dsData.Tables[0], "DocDate", ExtendedColumnProperties.WidthInPercentage, 70);
            }

            // Two-digit day, two-digit month and four-digit year, separated by slashes.
            Utilities.AddColumnProperty(l_dsData.Tables[0], "DocDate", ExtendedColumnProperties.Format, "dd/MM/yyyy");            

            return l_dsData;
        }
    }
}
