// Stand-in for the Oracle data provider (ODP.NET): OracleParameter, its collection and the
// provider's type enumerations.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

#if ODP_UNMANAGED
namespace Oracle.DataAccess.Client
#else
namespace Oracle.ManagedDataAccess.Client
#endif
{
    /// <summary>Oracle data types of a parameter.</summary>
    public enum OracleDbType
    {
        Blob = 102,
        Byte = 103,
        Char = 104,
        Clob = 105,
        Date = 106,
        Decimal = 107,
        Double = 108,
        Int16 = 111,
        Int32 = 112,
        Int64 = 113,
        NVarchar2 = 119,
        Raw = 120,
        RefCursor = 121,
        Single = 122,
        TimeStamp = 123,
        Varchar2 = 126
    }

    /// <summary>Whether a parameter is bound as a PL/SQL associative array.</summary>
    public enum OracleCollectionType
    {
        None = 0,
        PLSQLAssociativeArray = 1
    }

    /// <summary>A parameter of an OracleCommand.</summary>
    public sealed class OracleParameter : DbParameter, ICloneable
    {
        private string parameterName = string.Empty;
        private OracleDbType oracleDbType = OracleDbType.Varchar2;
        private ParameterDirection direction = ParameterDirection.Input;
        private string sourceColumn = string.Empty;
        private DataRowVersion sourceVersion = DataRowVersion.Current;
        private object value;

        public OracleParameter()
        {
        }

        public OracleParameter(string parameterName, object obj)
        {
            ParameterName = parameterName;
            Value = obj;
            if (obj != null && obj != DBNull.Value)
                oracleDbType = InferType(obj.GetType());
        }

        public OracleParameter(string parameterName, OracleDbType type)
        {
            ParameterName = parameterName;
            oracleDbType = type;
        }

        public OracleParameter(string parameterName, OracleDbType type, ParameterDirection direction)
            : this(parameterName, type)
        {
            this.direction = direction;
        }

        public OracleParameter(string parameterName, OracleDbType type, object obj, ParameterDirection direction)
            : this(parameterName, type, direction)
        {
            Value = obj;
        }

        public OracleDbType OracleDbType
        {
            get { return oracleDbType; }
            set { oracleDbType = value; }
        }

        public OracleCollectionType CollectionType { get; set; }

        public int[] ArrayBindSize { get; set; }

        public override DbType DbType
        {
            get { return ToDbType(oracleDbType); }
            set { oracleDbType = FromDbType(value); }
        }

        public override ParameterDirection Direction
        {
            get { return direction; }
            set { direction = value; }
        }

        public override bool IsNullable { get; set; }

        public override string ParameterName
        {
            get { return parameterName; }
            set { parameterName = value ?? string.Empty; }
        }

        public override int Size { get; set; }

        public override string SourceColumn
        {
            get { return sourceColumn; }
            set { sourceColumn = value ?? string.Empty; }
        }

        public override bool SourceColumnNullMapping { get; set; }

        public override DataRowVersion SourceVersion
        {
            get { return sourceVersion; }
            set { sourceVersion = value; }
        }

        public override object Value
        {
            get { return value; }
            set { this.value = value; }
        }

        public override void ResetDbType()
        {
            oracleDbType = value != null && value != DBNull.Value ? InferType(value.GetType()) : OracleDbType.Varchar2;
        }

        public object Clone()
        {
            return MemberwiseClone();
        }

        private static OracleDbType InferType(Type type)
        {
            if (type.IsArray && type != typeof(byte[]))
                type = type.GetElementType();
            switch (Type.GetTypeCode(type))
            {
                case TypeCode.Byte: return OracleDbType.Byte;
                case TypeCode.Int16: return OracleDbType.Int16;
                case TypeCode.Int32: return OracleDbType.Int32;
                case TypeCode.Int64: return OracleDbType.Int64;
                case TypeCode.Single: return OracleDbType.Single;
                case TypeCode.Double: return OracleDbType.Double;
                case TypeCode.Decimal: return OracleDbType.Decimal;
                case TypeCode.DateTime: return OracleDbType.Date;
                case TypeCode.Char: return OracleDbType.Char;
                case TypeCode.String: return OracleDbType.Varchar2;
            }
            if (type == typeof(byte[])) return OracleDbType.Raw;
            return OracleDbType.Varchar2;
        }

        private static DbType ToDbType(OracleDbType type)
        {
            switch (type)
            {
                case OracleDbType.Blob:
                case OracleDbType.Raw: return DbType.Binary;
                case OracleDbType.Byte: return DbType.Byte;
                case OracleDbType.Char: return DbType.AnsiStringFixedLength;
                case OracleDbType.Date: return DbType.Date;
                case OracleDbType.TimeStamp: return DbType.DateTime;
                case OracleDbType.Decimal: return DbType.Decimal;
                case OracleDbType.Double: return DbType.Double;
                case OracleDbType.Single: return DbType.Single;
                case OracleDbType.Int16: return DbType.Int16;
                case OracleDbType.Int32: return DbType.Int32;
                case OracleDbType.Int64: return DbType.Int64;
                case OracleDbType.NVarchar2:
                case OracleDbType.Clob: return DbType.String;
                case OracleDbType.RefCursor: return DbType.Object;
                default: return DbType.AnsiString;
            }
        }

        private static OracleDbType FromDbType(DbType type)
        {
            switch (type)
            {
                case DbType.Binary: return OracleDbType.Raw;
                case DbType.Byte: return OracleDbType.Byte;
                case DbType.Boolean:
                case DbType.Int16: return OracleDbType.Int16;
                case DbType.Int32: return OracleDbType.Int32;
                case DbType.Int64: return OracleDbType.Int64;
                case DbType.Single: return OracleDbType.Single;
                case DbType.Double: return OracleDbType.Double;
                case DbType.Currency:
                case DbType.Decimal:
                case DbType.VarNumeric: return OracleDbType.Decimal;
                case DbType.Date: return OracleDbType.Date;
                case DbType.DateTime:
                case DbType.DateTime2:
                case DbType.DateTimeOffset:
                case DbType.Time: return OracleDbType.TimeStamp;
                case DbType.AnsiStringFixedLength:
                case DbType.StringFixedLength: return OracleDbType.Char;
                case DbType.String: return OracleDbType.NVarchar2;
                default: return OracleDbType.Varchar2;
            }
        }
    }

    /// <summary>The parameters of an OracleCommand.</summary>
    public sealed class OracleParameterCollection : DbParameterCollection
    {
        private readonly List<OracleParameter> items = new List<OracleParameter>();
        private readonly object syncRoot = new object();

        public OracleParameter Add(OracleParameter paramObj)
        {
            if (paramObj == null) throw new ArgumentNullException("paramObj");
            items.Add(paramObj);
            return paramObj;
        }

        public OracleParameter Add(string name, object val)
        {
            return Add(new OracleParameter(name, val));
        }

        public OracleParameter Add(string name, OracleDbType dbType)
        {
            return Add(new OracleParameter(name, dbType));
        }

        public OracleParameter Add(string name, OracleDbType dbType, ParameterDirection direction)
        {
            return Add(new OracleParameter(name, dbType, direction));
        }

        public OracleParameter Add(string name, OracleDbType dbType, object val, ParameterDirection dir)
        {
            return Add(new OracleParameter(name, dbType, val, dir));
        }

        public new OracleParameter this[int index]
        {
            get { return items[index]; }
            set { items[index] = value; }
        }

        public new OracleParameter this[string parameterName]
        {
            get { return (OracleParameter)GetParameter(parameterName); }
            set { SetParameter(parameterName, value); }
        }

        public override int Add(object value)
        {
            items.Add((OracleParameter)value);
            return items.Count - 1;
        }

        public override void AddRange(Array values)
        {
            foreach (object value in values)
                Add(value);
        }

        public override void Clear()
        {
            items.Clear();
        }

        public override bool Contains(object value)
        {
            return items.Contains(value as OracleParameter);
        }

        public override bool Contains(string value)
        {
            return IndexOf(value) >= 0;
        }

        public override void CopyTo(Array array, int index)
        {
            ((ICollection)items).CopyTo(array, index);
        }

        public override int Count
        {
            get { return items.Count; }
        }

        public override IEnumerator GetEnumerator()
        {
            return items.GetEnumerator();
        }

        protected override DbParameter GetParameter(int index)
        {
            return items[index];
        }

        protected override DbParameter GetParameter(string parameterName)
        {
            int index = IndexOf(parameterName);
            if (index < 0)
                throw new IndexOutOfRangeException("No parameter named " + parameterName + ".");
            return items[index];
        }

        public override int IndexOf(object value)
        {
            return items.IndexOf(value as OracleParameter);
        }

        public override int IndexOf(string parameterName)
        {
            for (int i = 0; i < items.Count; i++)
            {
                if (string.Equals(items[i].ParameterName, parameterName, StringComparison.OrdinalIgnoreCase))
                    return i;
            }
            return -1;
        }

        public override void Insert(int index, object value)
        {
            items.Insert(index, (OracleParameter)value);
        }

        public override bool IsFixedSize
        {
            get { return false; }
        }

        public override bool IsReadOnly
        {
            get { return false; }
        }

        public override bool IsSynchronized
        {
            get { return false; }
        }

        public override void Remove(object value)
        {
            items.Remove((OracleParameter)value);
        }

        public override void RemoveAt(int index)
        {
            items.RemoveAt(index);
        }

        public override void RemoveAt(string parameterName)
        {
            int index = IndexOf(parameterName);
            if (index >= 0)
                items.RemoveAt(index);
        }

        protected override void SetParameter(int index, DbParameter value)
        {
            items[index] = (OracleParameter)value;
        }

        protected override void SetParameter(string parameterName, DbParameter value)
        {
            int index = IndexOf(parameterName);
            if (index < 0)
                throw new IndexOutOfRangeException("No parameter named " + parameterName + ".");
            items[index] = (OracleParameter)value;
        }

        public override object SyncRoot
        {
            get { return syncRoot; }
        }
    }
}
