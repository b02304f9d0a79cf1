/*
 * Holds, in a typed DataSet, one AssortmentList table whose rows carry two int ids and thirteen
 * string columns, DISCOUNTNAME among them. The DataSet constructor builds the table and adds it to
 * Tables; the table constructor creates the fifteen columns, keeps each in a field and exposes it
 * through a Column property. Rows read and write values by casting through those fields, so every
 * field must point at a column of the row's own table. InitVars rebinds the fields by name after
 * deserialization and after Clone. Check null cells with the Is...Null methods before reading a
 * getter.
 */
using System;
using System.Data;

namespace NPOS.Types.Discount
{
    /// <summary>
    /// Assortments blocked from a discount.
    /// </summary>
    [Serializable]
    public partial class DiscountCollection : DataSet
    {
        /// <summary>
        /// Set only in the constructor and returned by AssortmentList. Clone builds a new instance,
        /// so the field never changes on an existing object.
        /// </summary>
        private AssortmentListDataTable _tableAssortmentList;

        public DiscountCollection()
        {
            // The name of the DataSet, used for example as the root element name when it is
            // written as XML.
            DataSetName = "DiscountCollection";
            _tableAssortmentList = new AssortmentListDataTable();
            Tables.Add(_tableAssortmentList);
        }

        public AssortmentListDataTable AssortmentList { get { return _tableAssortmentList; } }

        /// <summary>
        /// Returns a new DiscountCollection with an empty AssortmentList table: structure only, no
        /// rows, as DataSet.Clone promises. A table added to Tables after construction is not
        /// carried over.
        /// </summary>
        public override DataSet Clone()
        {
            return new DiscountCollection();
        }

        /// <summary>The AssortmentList table.</summary>
        [Serializable]
        public partial class AssortmentListDataTable : TypedTableBase<AssortmentListRow>
        {
            /// <summary>
            /// Each column field is filled in the constructor and refilled by InitVars. The row
            /// properties index through these fields, so a field left pointing at another table's
            /// column makes the DataRow indexer throw.
            /// </summary>
            private DataColumn _columnASSORTMENTID;
            private DataColumn _columnCALLERID;
            private DataColumn _columnDISCOUNTNAME;
            private DataColumn _columnDIVISION;
            private DataColumn _columnSECTION;
            private DataColumn _columnDEPARTMENT;
            private DataColumn _columnARTICLE;
            private DataColumn _columnCAT1;
            private DataColumn _columnCAT2;
            private DataColumn _columnCAT3;
            private DataColumn _columnCAT4;
            private DataColumn _columnCAT5;
            private DataColumn _columnCAT6;
            private DataColumn _columnITEMID;
            private DataColumn _columnBARCODE;

            public AssortmentListDataTable()
            {
                // Column names here must match those InitVars looks up. Renaming one side only
                // leaves that field null after deserialization or Clone.
                TableName = "AssortmentList";
                // ASSORTMENTID and CALLERID are the only int columns; the other thirteen are
                // strings, ITEMID included.
                _columnASSORTMENTID = new DataColumn("ASSORTMENTID", typeof(int));
                Columns.Add(_columnASSORTMENTID);
                _columnCALLERID = new DataColumn("CALLERID", typeof(int));
                Columns.Add(_columnCALLERID);
                _columnDISCOUNTNAME = new DataColumn("DISCOUNTNAME", typeof(string));
                Columns.Add(_columnDISCOUNTNAME);
                _columnDIVISION = new DataColumn("DIVISION", typeof(string));
                Columns.Add(_columnDIVISION);
                _columnSECTION = new DataColumn("SECTION", typeof(string));
                Columns.Add(_columnSECTION);
                _columnDEPARTMENT = new DataColumn("DEPARTMENT", typeof(string));
                Columns.Add(_columnDEPARTMENT);
                _columnARTICLE = new DataColumn("ARTICLE", typeof(string));
                Columns.Add(_columnARTICLE);
                _columnCAT1 = new DataColumn("CAT1", typeof(string));
                Columns.Add(_columnCAT1);
                _columnCAT2 = new DataColumn("CAT2", typeof(string));
                Columns.Add(_columnCAT2);
                _columnCAT3 = new DataColumn("CAT3", typeof(string));
                Columns.Add(_columnCAT3);
                _columnCAT4 = new DataColumn("CAT4", typeof(string));
                Columns.Add(_columnCAT4);
                _columnCAT5 = new DataColumn("CAT5", typeof(string));
                Columns.Add(_columnCAT5);
                _columnCAT6 = new DataColumn("CAT6", typeof(string));
                Columns.Add(_columnCAT6);
                _columnITEMID = new DataColumn("ITEMID", typeof(string));
                Columns.Add(_columnITEMID);
                _columnBARCODE = new DataColumn("BARCODE", typeof(string));
                Columns.Add(_columnBARCODE);
            }

            /// <summary>
            /// Serialization constructor. The base restores the columns from info, but the public
            /// constructor's field assignments never run here, so InitVars has to bind the fields.
            /// </summary>
            protected AssortmentListDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            /// <summary>
            /// Looks each column up by name. A missing name yields null rather than an exception,
            /// so the error only shows later, when a row property touches that column.
            /// </summary>
            internal void InitVars()
            {
                _columnASSORTMENTID = Columns["ASSORTMENTID"];
                _columnCALLERID = Columns["CALLERID"];
                _columnDISCOUNTNAME = Columns["DISCOUNTNAME"];
                _columnDIVISION = Columns["DIVISION"];
                _columnSECTION = Columns["SECTION"];
                _columnDEPARTMENT = Columns["DEPARTMENT"];
                _columnARTICLE = Columns["ARTICLE"];
                _columnCAT1 = Columns["CAT1"];
                _columnCAT2 = Columns["CAT2"];
                _columnCAT3 = Columns["CAT3"];
                _columnCAT4 = Columns["CAT4"];
                _columnCAT5 = Columns["CAT5"];
                _columnCAT6 = Columns["CAT6"];
                _columnITEMID = Columns["ITEMID"];
                _columnBARCODE = Columns["BARCODE"];
            }

            public DataColumn ASSORTMENTIDColumn { get { return _columnASSORTMENTID; } }
            public DataColumn CALLERIDColumn { get { return _columnCALLERID; } }
            public DataColumn DISCOUNTNAMEColumn { get { return _columnDISCOUNTNAME; } }
            public DataColumn DIVISIONColumn { get { return _columnDIVISION; } }
            public DataColumn SECTIONColumn { get { return _columnSECTION; } }
            public DataColumn DEPARTMENTColumn { get { return _columnDEPARTMENT; } }
            public DataColumn ARTICLEColumn { get { return _columnARTICLE; } }
            public DataColumn CAT1Column { get { return _columnCAT1; } }
            public DataColumn CAT2Column { get { return _columnCAT2; } }
            public DataColumn CAT3Column { get { return _columnCAT3; } }
            public DataColumn CAT4Column { get { return _columnCAT4; } }
            public DataColumn CAT5Column { get { return _columnCAT5; } }
            public DataColumn CAT6Column { get { return _columnCAT6; } }
            public DataColumn ITEMIDColumn { get { return _columnITEMID; } }
            public DataColumn BARCODEColumn { get { return _columnBARCODE; } }

            /// <summary>
            /// Counts Rows directly, so rows marked Deleted but not yet accepted are included.
            /// </summary>
            public int Count { get { return Rows.Count; } }

            /// <summary>
            /// Casts the row at index. An index outside 0 to Count - 1 throws from Rows.
            /// </summary>
            public AssortmentListRow this[int index] { get { return (AssortmentListRow)Rows[index]; } }

            /// <summary>
            /// NewRow goes through NewRowFromBuilder, so the cast holds. The row stays detached
            /// until AddAssortmentListRow, and every cell starts as DBNull because no column sets a
            /// default.
            /// </summary>
            public AssortmentListRow NewAssortmentListRow() { return (AssortmentListRow)NewRow(); }

            /// <summary>
            /// Rows.Add throws if the row already belongs to a table.
            /// </summary>
            public void AddAssortmentListRow(AssortmentListRow row) { Rows.Add(row); }

            /// <summary>
            /// Removes the row from Rows outright, unlike row.Delete, which would leave it in the
            /// table marked Deleted.
            /// </summary>
            public void RemoveAssortmentListRow(AssortmentListRow row) { Rows.Remove(row); }

            /// <summary>
            /// base.Clone builds the new table through CreateInstance. InitVars then points the
            /// clone's fields at its own columns; without that, the clone's rows would index with
            /// this table's columns.
            /// </summary>
            public override DataTable Clone()
            {
                AssortmentListDataTable clone = (AssortmentListDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            /// <summary>
            /// Lets the base Clone and Copy build an AssortmentListDataTable rather than a plain
            /// DataTable.
            /// </summary>
            protected override DataTable CreateInstance() { return new AssortmentListDataTable(); }

            /// <summary>
            /// Makes every row this table creates an AssortmentListRow, which the casts in the
            /// indexer and in NewAssortmentListRow rely on.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new AssortmentListRow(builder); }

            protected override Type GetRowType() { return typeof(AssortmentListRow); }
        }

        /// <summary>A row of the AssortmentList table.</summary>
        public partial class AssortmentListRow : DataRow
        {
            /// <summary>
            /// Cached once per row. Rows come only from NewRowFromBuilder of an
            /// AssortmentListDataTable, so the cast in the constructor succeeds.
            /// </summary>
            private readonly AssortmentListDataTable _table;

            internal AssortmentListRow(DataRowBuilder builder)
                : base(builder)
            {
                _table = (AssortmentListDataTable)Table;
            }

            /// <summary>
            /// The getter unboxes the cell, so a DBNull cell throws InvalidCastException, for
            /// example on a new row whose ASSORTMENTID was never set. Call IsASSORTMENTIDNull
            /// first.
            /// </summary>
            public int ASSORTMENTID
            {
                get { return (int)this[_table.ASSORTMENTIDColumn]; }
                set { this[_table.ASSORTMENTIDColumn] = value; }
            }

            public bool IsASSORTMENTIDNull() { return IsNull(_table.ASSORTMENTIDColumn); }

            /// <summary>
            /// Convert.DBNull is DBNull.Value, the same value IsASSORTMENTIDNull tests for.
            /// </summary>
            public void SetASSORTMENTIDNull() { this[_table.ASSORTMENTIDColumn] = Convert.DBNull; }

            /// <summary>
            /// Same pattern as ASSORTMENTID: the int getter throws on a DBNull cell.
            /// </summary>
            public int CALLERID
            {
                get { return (int)this[_table.CALLERIDColumn]; }
                set { this[_table.CALLERIDColumn] = value; }
            }

            public bool IsCALLERIDNull() { return IsNull(_table.CALLERIDColumn); }

            public void SetCALLERIDNull() { this[_table.CALLERIDColumn] = Convert.DBNull; }

            /// <summary>
            /// String getters cast as well, so a DBNull DISCOUNTNAME throws InvalidCastException
            /// instead of returning null or an empty string. The same holds for every string column
            /// below.
            /// </summary>
            public string DISCOUNTNAME
            {
                get { return (string)this[_table.DISCOUNTNAMEColumn]; }
                set { this[_table.DISCOUNTNAMEColumn] = value; }
            }

            public bool IsDISCOUNTNAMENull() { return IsNull(_table.DISCOUNTNAMEColumn); }

            public void SetDISCOUNTNAMENull() { this[_table.DISCOUNTNAMEColumn] = Convert.DBNull; }

            public string DIVISION
            {
                get { return (string)this[_table.DIVISIONColumn]; }
                set { this[_table.DIVISIONColumn] = value; }
            }

            public bool IsDIVISIONNull() { return IsNull(_table.DIVISIONColumn); }

            public void SetDIVISIONNull() { this[_table.DIVISIONColumn] = Convert.DBNull; }

            public string SECTION
            {
                get { return (string)this[_table.SECTIONColumn]; }
                set { this[_table.SECTIONColumn] = value; }
            }

            public bool IsSECTIONNull() { return IsNull(_table.SECTIONColumn); }

            public void SetSECTIONNull() { this[_table.SECTIONColumn] = Convert.DBNull; }

            public string DEPARTMENT
            {
                get { return (string)this[_table.DEPARTMENTColumn]; }
                set { this[_table.DEPARTMENTColumn] = value; }
            }

            public bool IsDEPARTMENTNull() { return IsNull(_table.DEPARTMENTColumn); }

            public void SetDEPARTMENTNull() { this[_table.DEPARTMENTColumn] = Convert.DBNull; }

            public string ARTICLE
            {
                get { return (string)this[_table.ARTICLEColumn]; }
                set { this[_table.ARTICLEColumn] = value; }
            }

            public bool IsARTICLENull() { return IsNull(_table.ARTICLEColumn); }

            public void SetARTICLENull() { this[_table.ARTICLEColumn] = Convert.DBNull; }

            public string CAT1
            {
                get { return (string)this[_table.CAT1Column]; }
                set { this[_table.CAT1Column] = value; }
            }

            public bool IsCAT1Null() { return IsNull(_table.CAT1Column); }

            public void SetCAT1Null() { this[_table.CAT1Column] = Convert.DBNull; }

            public string CAT2
            {
                get { return (string)this[_table.CAT2Column]; }
                set { this[_table.CAT2Column] = value; }
            }

            public bool IsCAT2Null() { return IsNull(_table.CAT2Column); }

            public void SetCAT2Null() { this[_table.CAT2Column] = Convert.DBNull; }

            public string CAT3
            {
                get { return (string)this[_table.CAT3Column]; }
                set { this[_table.CAT3Column] = value; }
            }

            public bool IsCAT3Null() { return IsNull(_table.CAT3Column); }

            public void SetCAT3Null() { this[_table.CAT3Column] = Convert.DBNull; }

            public string CAT4
            {
                get { return (string)this[_table.CAT4Column]; }
                set { this[_table.CAT4Column] = value; }
            }

            public bool IsCAT4Null() { return IsNull(_table.CAT4Column); }

            public void SetCAT4Null() { this[_table.CAT4Column] = Convert.DBNull; }

            public string CAT5
            {
                get { return (string)this[_table.CAT5Column]; }
                set { this[_table.CAT5Column] = value; }
            }

            public bool IsCAT5Null() { return IsNull(_table.CAT5Column); }

            public void SetCAT5Null() { this[_table.CAT5Column] = Convert.DBNull; }

            public string CAT6
            {
                get { return (string)this[_table.CAT6Column]; }
                set { this[_table.CAT6Column] = value; }
            }

            public bool IsCAT6Null() { return IsNull(_table.CAT6Column); }

            public void SetCAT6Null() { this[_table.CAT6Column] = Convert.DBNull; }

            /// <summary>
            /// Stored as a string, unlike ASSORTMENTID and CALLERID, so values compare as text.
            /// </summary>
            public string ITEMID
            {
                get { return (string)this[_table.ITEMIDColumn]; }
                set { this[_table.ITEMIDColumn] = value; }
            }

            public bool IsITEMIDNull() { return IsNull(_table.ITEMIDColumn); }

            public void SetITEMIDNull() { this[_table.ITEMIDColumn] = Convert.DBNull; }

            /// <summary>
            /// The last column. A new column needs its own field, constructor lines, an InitVars
            /// line, a Column property and a property group like this one.
            /// </summary>
            public string BARCODE
            {
                get { return (string)this[_table.BARCODEColumn]; }
                set { this[_table.BARCODEColumn] = value; }
            }

            public bool IsBARCODENull() { return IsNull(_table.BARCODEColumn); }

            /// <summary>
            /// Like the other Set...Null methods, writing DBNull is an ordinary cell change, so an
            /// Unchanged row becomes Modified.
            /// </summary>
            public void SetBARCODENull() { this[_table.BARCODEColumn] = Convert.DBNull; }
        }
    }
}
