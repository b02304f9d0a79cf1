/*
 * Supplies the data for an item-barcode picker. The constructor keeps optional division, section,
 * department and article values and resolves services from the VeldeBex.Unity container. GetData
 * builds an AND-joined filter from the non-empty values and passes the raw text to GetBarcodes. It
 * can then put a Selected column first and sets captions for the BARCODE and ItemName columns. The
 * shown Oracle GetBarcodes reads v_Item, returning nvl(barcode,icode) as Barcode and item as
 * ItemName, sorted by Barcode.
 */
using System;
using System.Data;

using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Security;
using VeldeBex.Types.Lookup;

using Microsoft.Practices.Unity;

using Common.Types.Lookups;
using Common.Lookups.Properties;

namespace Common.Lookups.Business
{
    /// <summary>
    /// Class derived from ILookupReader
    /// </summary>
    public class BarcodeLookupReader : ILookupReader
    {
        /// <summary>
        /// Resolved in the constructor; GetData hands its filter text to this object's GetBarcodes.
        /// </summary>
        ILookupDataAccess _DAL;
        IParentChildDetectionService _parentChildDetector;
        string _division;
        string _section;
        string _department;
        /// <summary>
        /// Each of the four values may be null or empty, in which case it adds no clause.
        /// </summary>
        string _article;

        public BarcodeLookupReader(string division, string section, string department, string article)
        {
            this._DAL = VeldeBex.Unity.Instance.Resolve<ILookupDataAccess>();

            this._division = division;
            this._section = section;
            this._department = department;
            this._article = article;

            this._parentChildDetector = VeldeBex.Unity.Instance.Resolve<IParentChildDetectionService>();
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
            get { return "Item Barcode Lookup"; }
        }

        public DataSet GetData()
        {
            return GetData(false);
        }

        public DataSet GetData(bool withSelection)
        {
            DataSet barcodeDataSet = new DataSet();           
            // Clauses are built as in the article lookup: quotes are doubled and each clause ends
            // in " AND ". Example: department Toys and article A1 give "DepartmentName = 'Toys'
            // AND Article = 'A1' " after the trim below.
            string filterBy = string.Empty;
            if (!string.IsNullOrEmpty(this._division))
                filterBy += "DivisionName = '" + _division.Replace("'", "''") + "' AND ";

            if (!string.IsNullOrEmpty(this._section))
                filterBy += "SectionName = '" + _section.Replace("'", "''") + "' AND ";

            if (!string.IsNullOrEmpty(this._department))
                filterBy += "DepartmentName = '" + _department.Replace("'", "''") + "' AND ";

            if (!string.IsNullOrEmpty(this._article))
                filterBy += "Article = '" + _article.Replace("'", "''") + "' AND ";

            if (!string.IsNullOrEmpty(filterBy))
                filterBy = filterBy.Remove(filterBy.LastIndexOf("AND"));

            // When all four are empty, a null filter is sent. The Oracle GetBarcodes wraps
            // whatever it gets in a FilterCriteria.
            if (string.IsNullOrEmpty(this._division) && string.IsNullOrEmpty(this._section) && string.IsNullOrEmpty(this._department) && string.IsNullOrEmpty(this._article))
                barcodeDataSet = _DAL.GetBarcodes(null);
            else
                barcodeDataSet = _DAL.GetBarcodes(filterBy);
          
            if (withSelection)
            {
                DataColumn dcolSelected = new DataColumn("Selected", typeof(bool));
                dcolSelected.DefaultValue = 0;

                barcodeDataSet.Tables[0].Columns.Add(dcolSelected);
                // Ordinal 0 puts Selected at the head of the grid.
                barcodeDataSet.Tables[0].Columns["Selected"].SetOrdinal(0);
            }
           
            // In the Oracle query this column shows icode when barcode is null.
            Utilities.AddColumnProperty(barcodeDataSet.Tables[0], "BARCODE", ExtendedColumnProperties.Caption, "Barcode");            
            Utilities.AddColumnProperty(barcodeDataSet.Tables[0], "ItemName", ExtendedColumnProperties.Caption, "Item Name");
                      
            return barcodeDataSet;
        }
    }
}
