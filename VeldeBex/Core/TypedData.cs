using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;

namespace VeldeBex.Core
{
    /// <summary>
    /// Base of the typed tables of the typed data sets: the table's row type, its columns, and
    /// typed access to its rows.
    /// </summary>
    public abstract class TypedDataTable<TRow> : DataTable, IEnumerable<TRow> where TRow : DataRow
    {
        protected TypedDataTable(string tableName) : base(tableName)
        {
        }

        /// <summary>
        /// Adds a column of the given type.
        /// </summary>
        protected DataColumn AddColumn(string columnName, Type dataType)
        {
            return Columns.Add(columnName, dataType);
        }

        /// <summary>
        /// Sets the given columns as the primary key.
        /// </summary>
        protected void SetKey(params string[] columnNames)
        {
            DataColumn[] key = new DataColumn[columnNames.Length];
            for (int i = 0; i < columnNames.Length; i++)
                key[i] = Columns[columnNames[i]];
            PrimaryKey = key;
        }

        public int Count
        {
            get { return Rows.Count; }
        }

        public TRow this[int index]
        {
            get { return (TRow)Rows[index]; }
        }

        /// <summary>
        /// A new detached row of the table.
        /// </summary>
        public TRow NewTypedRow()
        {
            return (TRow)NewRow();
        }

        public void AddTypedRow(TRow row)
        {
            Rows.Add(row);
        }

        public void RemoveTypedRow(TRow row)
        {
            Rows.Remove(row);
        }

        /// <summary>
        /// The row whose primary key has the given value(s), or null.
        /// </summary>
        protected TRow FindByKey(params object[] keys)
        {
            return (TRow)Rows.Find(keys);
        }

        protected override Type GetRowType()
        {
            return typeof(TRow);
        }

        protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
        {
            return (TRow)Activator.CreateInstance(typeof(TRow), System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic, null, new object[] { builder }, null);
        }

        public IEnumerator<TRow> GetEnumerator()
        {
            foreach (DataRow row in Rows)
                yield return (TRow)row;
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    /// <summary>
    /// Base of the typed rows: typed reads and writes of a column by name. A DBNull read gives
    /// null for a reference type and throws StrongTypingException for a value type.
    /// </summary>
    public abstract class TypedDataRow : DataRow
    {
        protected TypedDataRow(DataRowBuilder builder) : base(builder)
        {
        }

        protected T Get<T>(string columnName)
        {
            object value = this[columnName];
            if (value == DBNull.Value && default(T) == null)
                return default(T);
            if (value == DBNull.Value)
                throw new StrongTypingException("The value for column '" + columnName + "' in table '" + Table.TableName + "' is DBNull.", null);
            return (T)value;
        }

        protected void Set(string columnName, object value)
        {
            this[columnName] = value ?? DBNull.Value;
        }

        protected void SetNull(string columnName)
        {
            this[columnName] = DBNull.Value;
        }
    }
}
