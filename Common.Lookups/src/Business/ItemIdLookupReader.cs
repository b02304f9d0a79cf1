/*
 * Lists item barcodes for a lookup form, narrowed by any mix of division, section, department and
 * article names. GetData turns each non-empty name into an equality clause on its matching
 * grouping column and joins the clauses with AND. It passes the resulting raw filter string to the
 * data access service and can add a leading check-box column. It then sets captions for the
 * barcode and item name columns.
 */
using System;
using System.Collections.Generic;
using System.Data;

using VeldeBex.Types.Lookup;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Security;

using Common.Types.Lookups;
using Microsoft.Practices.Unity;


namespace Common.Lookups.Business
{
    /// <summary>
    /// Reader for item barcode lookup.
    /// </summary>
    public class ItemIdLookupReader : ILookupReader
    {
        ILookupDataAccess _DAL;
        IParentChildDetectionService _parentChildDetector;

        string _division;
        string _section;
        string _department;
        string _article;

        public ItemIdLookupReader(string division, string section, string department, string article)
        {
              // Both services are resolved from the container at construction, so their
              // registrations must exist before a reader is created.
              _DAL = Unity.Instance.Resolve<ILookupDataAccess>();
            _division = division;
            _section = section;
            _department = department;
            _article = article;
            _parentChildDetector = Unity.Instance.Resolve<IParentChildDetectionService>();
        }



        #region ILookupReader Members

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
            get { return "ItemId  Lookup"; }
        }

        /// <summary>
        /// Gets items (barcode,name).
        /// </summary>
        public DataSet GetData()
        {
            return GetData(false);
           
        }

        /// <summary>
        /// Gets items (barcode,name).
        /// </summary>
        /// <param name="withSelection">True if selection is required.</param>
        public DataSet GetData(bool withSelection)
        {
            DataSet data = new DataSet();
            string strfilter = string.Empty;
            // The names map to columns as follows: division to lev1grpname, section to
            // lev2grpname, department to grpname and article to articlename. Single quotes inside
            // names are doubled.
            if(!string.IsNullOrEmpty(_division))
                strfilter=strfilter +  "lev1grpname = '" + _division.Replace("'", "''") + "' AND ";
            if(!string.IsNullOrEmpty(_section))
                strfilter=strfilter +  "lev2grpname = '" + _section.Replace("'", "''") + "' AND ";
            if(!string.IsNullOrEmpty(_department))
                strfilter = strfilter + "grpname = '" + _department.Replace("'", "''") + "' AND ";
            if (!string.IsNullOrEmpty(_article))
                strfilter = strfilter + "articlename = '" + _article.Replace("'", "''") + "' AND ";
            // Example: division "A" and article "B" give "lev1grpname = 'A' AND articlename = 'B'
            // AND ". Cutting at the last AND leaves "lev1grpname = 'A' AND articlename = 'B' ".
            if (!string.IsNullOrEmpty(strfilter))
                strfilter = strfilter.Remove(strfilter.LastIndexOf("AND"));
            // When no name is given, null rather than an empty string is passed as the filter.
            if(string.IsNullOrEmpty(_division) && string.IsNullOrEmpty(_section) && string.IsNullOrEmpty(_department) && string.IsNullOrEmpty(_article))
                data = _DAL.GetBarcodes(null);
            else
                data = _DAL.GetBarcodes(strfilter);
            if(withSelection)
            {
                DataColumn Selected = new DataColumn("Selected", typeof(bool));
                Selected.DefaultValue = 0;
                data.Tables[0].Columns.Add(Selected);
                data.Tables[0].Columns["Selected"].SetOrdinal(0);
            }
            // Only captions are set on this table. No visibility or width properties are added,
            // unlike the other lookup readers.
            Utilities.AddColumnProperty(data.Tables[0], "BARCODE", ExtendedColumnProperties.Caption, "Barcode");
            Utilities.AddColumnProperty(data.Tables[0], "ItemName", ExtendedColumnProperties.Caption, "Item Name");
            return data;
        }

        #endregion
    }
}
