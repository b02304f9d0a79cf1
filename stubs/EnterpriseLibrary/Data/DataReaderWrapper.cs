// Stand-in for Microsoft Enterprise Library Data Access Application Block: DataReaderWrapper,
// a data reader that hands every call to the reader it wraps.
using System;
using System.Data;

namespace Microsoft.Practices.EnterpriseLibrary.Data
{
    /// <summary>
    /// Wraps a data reader; InnerReader is the provider's own reader.
    /// </summary>
    public class DataReaderWrapper : MarshalByRefObject, IDataReader
    {
        private readonly IDataReader innerReader;

        public DataReaderWrapper(IDataReader innerReader)
        {
            if (innerReader == null)
                throw new ArgumentNullException("innerReader");
            this.innerReader = innerReader;
        }

        public IDataReader InnerReader
        {
            get { return innerReader; }
        }

        public virtual int Depth { get { return innerReader.Depth; } }
        public virtual bool IsClosed { get { return innerReader.IsClosed; } }
        public virtual int RecordsAffected { get { return innerReader.RecordsAffected; } }
        public virtual int FieldCount { get { return innerReader.FieldCount; } }
        public virtual object this[int i] { get { return innerReader[i]; } }
        public virtual object this[string name] { get { return innerReader[name]; } }

        public virtual void Close() { innerReader.Close(); }
        public virtual DataTable GetSchemaTable() { return innerReader.GetSchemaTable(); }
        public virtual bool NextResult() { return innerReader.NextResult(); }
        public virtual bool Read() { return innerReader.Read(); }
        public virtual bool GetBoolean(int i) { return innerReader.GetBoolean(i); }
        public virtual byte GetByte(int i) { return innerReader.GetByte(i); }
        public virtual long GetBytes(int i, long fieldOffset, byte[] buffer, int bufferoffset, int length) { return innerReader.GetBytes(i, fieldOffset, buffer, bufferoffset, length); }
        public virtual char GetChar(int i) { return innerReader.GetChar(i); }
        public virtual long GetChars(int i, long fieldoffset, char[] buffer, int bufferoffset, int length) { return innerReader.GetChars(i, fieldoffset, buffer, bufferoffset, length); }
        public virtual IDataReader GetData(int i) { return innerReader.GetData(i); }
        public virtual string GetDataTypeName(int i) { return innerReader.GetDataTypeName(i); }
        public virtual DateTime GetDateTime(int i) { return innerReader.GetDateTime(i); }
        public virtual decimal GetDecimal(int i) { return innerReader.GetDecimal(i); }
        public virtual double GetDouble(int i) { return innerReader.GetDouble(i); }
        public virtual Type GetFieldType(int i) { return innerReader.GetFieldType(i); }
        public virtual float GetFloat(int i) { return innerReader.GetFloat(i); }
        public virtual Guid GetGuid(int i) { return innerReader.GetGuid(i); }
        public virtual short GetInt16(int i) { return innerReader.GetInt16(i); }
        public virtual int GetInt32(int i) { return innerReader.GetInt32(i); }
        public virtual long GetInt64(int i) { return innerReader.GetInt64(i); }
        public virtual string GetName(int i) { return innerReader.GetName(i); }
        public virtual int GetOrdinal(string name) { return innerReader.GetOrdinal(name); }
        public virtual string GetString(int i) { return innerReader.GetString(i); }
        public virtual object GetValue(int i) { return innerReader.GetValue(i); }
        public virtual int GetValues(object[] values) { return innerReader.GetValues(values); }
        public virtual bool IsDBNull(int i) { return innerReader.IsDBNull(i); }

        /// <summary>
        /// Disposing goes straight to the inner reader, with no protected virtual Dispose(bool) for
        /// a subclass to override, unlike the Enterprise Library class, whose public Dispose calls
        /// such a method.
        /// </summary>
        public void Dispose()
        {
            innerReader.Dispose();
        }
    }
}
