/*
 * Builds the rows for an item barcode pick-list. Up to four names (division, section, department
 * and article) become a filter, and SharedDataAccess.GetBarcodes returns a barcode and an item
 * name for each row, sorted by barcode. The two columns then get display captions. GetData() is
 * the same as GetData(false); passing true puts a "Selected" check column first. The filter values
 * are fixed when the reader is built.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VeldeBex.Types.Lookup;
using System.Data;
using VeldeBex.Core;
using VeldeBex.Types;
using IXLEDEX.SharedBusiness.DataAccess.SQL;
using VeldeBex;
using VeldeBex.Security;
using Microsoft.Practices.Unity;

namespace IXLEDEX.SharedBusiness.Business
{
    public class BarcodeLookupReader : ILookupReader
    {
        private SharedDataAccess _DAL;
        private IParentChildDetectionService _parentChildDetector;

        private string _division;
        private string _section;
        private string _department;
        private string _article;

        public BarcodeLookupReader(string division, string section, string department, string article)
        {
            _DAL = new SharedDataAccess();
            _division = division;
            _section = section;
            _department = department;
            _article = article;
            _parentChildDetector = Unity.Instance.Resolve<IParentChildDetectionService>();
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
            DataSet resultSet = new DataSet();

            // Barcode falls back to the item id when barcode is null. ItemName falls back to Cat1
            // through Cat6 joined by single spaces when name is null. The aliases Barcode and
            // ItemName are the names that the sort and the captions below refer to.
            ColumnList columnsToFetch = new ColumnList("IsNull(barcode,itemid) Barcode", "IsNull(name, Cat1 + ' ' + Cat2 + ' ' + Cat3 + ' ' + Cat4 + ' ' + Cat5 + ' ' + Cat6) ItemName");
            FilterCriteria criteria = null;
            SortOrder sortOrder = new SortOrder("Barcode");

            //Filter
            string filter = string.Empty;

            if (!string.IsNullOrEmpty(_division))
                filter += "DivisionName = '" + _division.Replace("'", "''") + "' AND ";

            if (!string.IsNullOrEmpty(_section))
                filter += "SectionName = '" + _section.Replace("'", "''") + "' AND ";

            if (!string.IsNullOrEmpty(_department))
                filter += "DepartmentName = '" + _department.Replace("'", "''") + "' AND ";

            // The article value is compared with the Article column, while the other three values
            // are compared with their ...Name columns.
            if (!string.IsNullOrEmpty(_article))
                filter += "Article = '" + _article.Replace("'", "''") + "' AND ";

            // Drops the trailing AND, so an article X1 given alone gives "Article = 'X1' ".
            if (!string.IsNullOrEmpty(filter))
                filter = filter.Remove(filter.LastIndexOf("AND"));


            // When all four values are empty, null criteria is passed and every barcode row is
            // returned.
            if (string.IsNullOrEmpty(_division) && string.IsNullOrEmpty(_section) && string.IsNullOrEmpty(_department) && string.IsNullOrEmpty(_article))
                resultSet = _DAL.GetBarcodes(columnsToFetch, criteria, sortOrder);
            else
                resultSet = _DAL.GetBarcodes(columnsToFetch, new FilterCriteria(filter), sortOrder);


            if (withSelection)
            {
                //Add a column ("Selected") with default value false as the first column(ordinal) of the result table
                DataColumn chkCol = new DataColumn("Selected", typeof(bool));
                chkCol.DefaultValue = 0;
                resultSet.Tables[0].Columns.Add(chkCol);
                resultSet.Tables[0].Columns["Selected"].SetOrdinal(0);
            }

            // Captions are found by column name, so moving the Selected column to ordinal 0 above
            // does not change which columns they reach.
            Utilities.AddColumnProperty(resultSet.Tables[0], "BARCODE", ExtendedColumnProperties.Caption, "Barcode");
            Utilities.AddColumnProperty(resultSet.Tables[0], "ItemName", ExtendedColumnProperties.Caption, "Item Name");

            return resultSet;
        }
    }
}
