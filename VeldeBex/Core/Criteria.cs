using System;
using System.Collections.Generic;
using System.Text;

namespace VeldeBex
{
    /// <summary>
    /// Direction of one sort column.
    /// </summary>
    public enum SortOrders
    {
        ASCENDING,
        DESCENDING,
        Ascending = ASCENDING,
        Descending = DESCENDING
    }
}

namespace VeldeBex.Core
{
    /// <summary>
    /// How a condition is joined to the earlier conditions of a FilterCriteria.
    /// </summary>
    public enum FilterCriteriaJoinTypes
    {
        And,
        Or
    }

    /// <summary>
    /// The WHERE condition of a query, as T-SQL text without the WHERE keyword. Conditions added
    /// with Add are joined with AND.
    /// </summary>
    [Serializable]
    public class FilterCriteria
    {
        private readonly List<string> _conditions = new List<string>();

        public FilterCriteria()
        {
        }

        public FilterCriteria(string criteria)
        {
            Add(criteria);
        }

        /// <summary>
        /// Adds a condition; it is joined to the earlier ones with AND.
        /// </summary>
        public void Add(string criteria)
        {
            Add(FilterCriteriaJoinTypes.And, criteria);
        }

        /// <summary>
        /// Adds a condition joined to the earlier ones with AND or OR (the earlier conditions
        /// are grouped first).
        /// </summary>
        public void Add(FilterCriteriaJoinTypes joinType, string criteria)
        {
            if (string.IsNullOrEmpty(criteria) || criteria.Trim().Length == 0)
                return;
            if (joinType == FilterCriteriaJoinTypes.Or && _conditions.Count > 0)
            {
                string earlier = ToString();
                _conditions.Clear();
                _conditions.Add("(" + earlier + ") OR (" + criteria.Trim() + ")");
                return;
            }
            _conditions.Add(criteria.Trim());
        }

        public void Clear()
        {
            _conditions.Clear();
        }

        public bool IsEmpty
        {
            get { return _conditions.Count == 0; }
        }

        /// <summary>
        /// The condition text (empty when there is none).
        /// </summary>
        public override string ToString()
        {
            if (_conditions.Count == 0)
                return string.Empty;
            if (_conditions.Count == 1)
                return _conditions[0];
            StringBuilder text = new StringBuilder();
            foreach (string condition in _conditions)
            {
                if (text.Length > 0)
                    text.Append(" AND ");
                text.Append("(").Append(condition).Append(")");
            }
            return text.ToString();
        }
    }

    /// <summary>
    /// The column list of a query; empty means all columns (*).
    /// </summary>
    [Serializable]
    public class ColumnList
    {
        private readonly List<string> _columns = new List<string>();

        public ColumnList()
        {
        }

        public ColumnList(params string[] columns)
        {
            if (columns != null)
                foreach (string column in columns)
                    Add(column);
        }

        public void Add(string column)
        {
            if (!string.IsNullOrEmpty(column) && column.Trim().Length > 0)
                _columns.Add(column.Trim());
        }

        public int Count
        {
            get { return _columns.Count; }
        }

        /// <summary>
        /// The columns joined with ", ", or "*" when none were given.
        /// </summary>
        public override string ToString()
        {
            return _columns.Count == 0 ? "*" : string.Join(", ", _columns.ToArray());
        }
    }

    /// <summary>
    /// The ORDER BY list of a query, as T-SQL text without the ORDER BY keywords.
    /// </summary>
    [Serializable]
    public class SortOrder
    {
        private readonly List<string> _items = new List<string>();

        /// <summary>
        /// Sort items as T-SQL text ("Name", "Date DESC"), in order.
        /// </summary>
        public SortOrder(params string[] order)
        {
            if (order == null)
                return;
            foreach (string item in order)
                if (!string.IsNullOrEmpty(item) && item.Trim().Length > 0)
                    _items.Add(item.Trim());
        }

        public void Add(string column)
        {
            Add(column, SortOrders.ASCENDING);
        }

        public void Add(string column, SortOrders direction)
        {
            if (string.IsNullOrEmpty(column) || column.Trim().Length == 0)
                return;
            _items.Add(column.Trim() + (direction == SortOrders.DESCENDING ? " DESC" : " ASC"));
        }

        public bool IsEmpty
        {
            get { return _items.Count == 0; }
        }

        public override string ToString()
        {
            return string.Join(", ", _items.ToArray());
        }
    }
}
