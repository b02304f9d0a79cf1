/*
 * Holds a list's columns, filter criteria and sort order, plus per-column display settings
 * (captions, formats, checkbox flags, widths, visibility), and answers lookups for a single
 * column. Every lookup method upper-cases the column name before searching, so entries in these
 * collections only match if they are stored in upper case. The properties just hold references and
 * no collection is created here, so each collection must be assigned before its lookup is called.
 */
using VeldeBex.Core;
using System.Collections.Generic;

namespace VeldeBex.Types.Lists
{
    public class ConfiguredList
    {
        private ColumnList _columns;
        private FilterCriteria _criteria;
        private SortOrder _sortOrder;

        private Dictionary<string, string> _columnCaptions;
        private Dictionary<string, string> _columnFormats;
        private List<string> _checkboxColumns;
        private Dictionary<string, decimal> _columnWidths;
        private List<string> _visibleColumns;

        ////////////////////////////////
        // Public class properties
        ////////////////////////////////

        public ColumnList Columns
        {
            get { return _columns; }
            set { _columns = value; }
        }
        
        public FilterCriteria Criteria
        {
            get { return _criteria; }
            set { _criteria = value; }
        }

        public SortOrder SortOrder
        {
            get { return _sortOrder; }
            set { _sortOrder = value; }
        }

        public Dictionary<string, string> ColumnCaptions
        {
            get { return _columnCaptions; }
            set { _columnCaptions = value; }
        }

        public Dictionary<string, string> ColumnFormats
        {
            get { return _columnFormats; }
            set { _columnFormats = value; }
        }

        public List<string> CheckboxColumns
        {
            get { return _checkboxColumns; }
            set { _checkboxColumns = value; }
        }

        public List<string> VisibleColumns
        {
            get { return _visibleColumns; }
            set { _visibleColumns = value; }
        }

        public Dictionary<string, decimal> ColumnWidths
        {
            get { return _columnWidths; }
            set { _columnWidths = value; }
        }

        // Public methods
        public string GetCaption(string columnName)
        {
            // "amount" finds a key "AMOUNT" but not "Amount"; when no caption is found, the name
            // is returned exactly as passed in, not upper-cased.
            if (_columnCaptions.TryGetValue(columnName.ToUpper(), out string columnCaption))
            {
                return columnCaption;
            }
            else
            {
                return columnName;
            }
        }

        public string GetFormat(string columnName)
        {
            if (_columnFormats.TryGetValue(columnName.ToUpper(), out string format))
            {
                return format;
            }
            else
            {
                // A column with no stored format gets an empty string, never null.
                return "";
            }
        }

        public bool IsCheckboxFormat(string columnName)
        {
            // A column counts as a checkbox only if its upper-cased name is in the list, so
            // mixed-case entries never match.
            return _checkboxColumns.Contains(columnName.ToUpper());
        }
        
        public bool IsColumnVisible (string columnName)
        {
            // Visibility uses the same upper-case membership test, so a column missing from the
            // list reports as hidden.
            return _visibleColumns.Contains(columnName.ToUpper());
        }

        public decimal GetWidth(string columnName)
        {
            if (_columnWidths.TryGetValue(columnName.ToUpper(), out decimal widthRequired))
            {
                return widthRequired;
            }
            else
            {
                // Columns with no stored width fall back to a default width of 0.5.
                return (decimal).5;
            }
        }
    }
}
