// Stand-in for the Oracle data provider (ODP.NET): OracleBlob, a BLOB value as a stream.
using System;
using System.IO;
#if ODP_UNMANAGED
using Oracle.DataAccess.Client;
#else
using Oracle.ManagedDataAccess.Client;
#endif

#if ODP_UNMANAGED
namespace Oracle.DataAccess.Types
#else
namespace Oracle.ManagedDataAccess.Types
#endif
{
    /// <summary>
    /// A BLOB: a temporary one made on an open connection, or one read from a row. Its bytes are
    /// kept in memory.
    /// </summary>
    public sealed class OracleBlob : Stream, ICloneable
    {
        private readonly MemoryStream data;
        private readonly bool isNull;

        /// <summary>A temporary BLOB on the connection, which must be open.</summary>
        public OracleBlob(OracleConnection con)
        {
            if (con == null) throw new ArgumentNullException("con");
            if (con.State != System.Data.ConnectionState.Open)
                throw new InvalidOperationException("Connection must be open for this operation.");
            data = new MemoryStream();
        }

        internal OracleBlob(byte[] value)
        {
            isNull = value == null;
            data = new MemoryStream();
            if (value != null)
            {
                data.Write(value, 0, value.Length);
                data.Position = 0;
            }
        }

        public bool IsNull
        {
            get { return isNull; }
        }

        /// <summary>All the bytes of the BLOB.</summary>
        public byte[] Value
        {
            get { return data.ToArray(); }
        }

        /// <summary>Marks the start of a series of writes (nothing to do in memory).</summary>
        public void BeginChunkWrite()
        {
        }

        /// <summary>Marks the end of a series of writes.</summary>
        public void EndChunkWrite()
        {
        }

        public override bool CanRead
        {
            get { return true; }
        }

        public override bool CanSeek
        {
            get { return true; }
        }

        public override bool CanWrite
        {
            get { return true; }
        }

        public override long Length
        {
            get { return data.Length; }
        }

        public override long Position
        {
            get { return data.Position; }
            set { data.Position = value; }
        }

        public override void Flush()
        {
        }

        public override int Read(byte[] buffer, int offset, int count)
        {
            return data.Read(buffer, offset, count);
        }

        public override long Seek(long offset, SeekOrigin origin)
        {
            return data.Seek(offset, origin);
        }

        public override void SetLength(long value)
        {
            data.SetLength(value);
        }

        public override void Write(byte[] buffer, int offset, int count)
        {
            data.Write(buffer, offset, count);
        }

        public object Clone()
        {
            return new OracleBlob(isNull ? null : Value);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                data.Dispose();
            base.Dispose(disposing);
        }
    }
}
