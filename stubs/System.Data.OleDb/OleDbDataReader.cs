// Stand-in for the Jet OLE DB provider (System.Data.OleDb, which Mono lacks): the data reader,
// reading the rows of the SQLite command that the OleDbCommand ran.
using System.Collections;
using System.Data.Common;

namespace System.Data.OleDb
{
    public sealed class OleDbDataReader : DbDataReader
    {
        private readonly DbDataReader inner;

        internal OleDbDataReader(DbDataReader inner)
        {
            this.inner = inner;
        }

        public override bool Read() { return inner.Read(); }
        public override void Close() { inner.Close(); }
        public override bool IsDBNull(int ordinal) { return inner.IsDBNull(ordinal); }
        public override int GetInt32(int ordinal) { return Convert.ToInt32(inner.GetValue(ordinal)); }
        public override string GetString(int ordinal) { return inner.GetString(ordinal); }
        public override bool GetBoolean(int ordinal) { return Convert.ToBoolean(inner.GetValue(ordinal)); }
        public override object GetValue(int ordinal) { return inner.GetValue(ordinal); }

        // the rest as the base class asks, for the data adapter's Fill
        public override int FieldCount { get { return inner.FieldCount; } }
        public override bool HasRows { get { return inner.HasRows; } }
        public override bool IsClosed { get { return inner.IsClosed; } }
        public override int RecordsAffected { get { return inner.RecordsAffected; } }
        public override int Depth { get { return inner.Depth; } }
        public override object this[int ordinal] { get { return inner[ordinal]; } }
        public override object this[string name] { get { return inner[name]; } }
        public override bool NextResult() { return inner.NextResult(); }
        public override string GetName(int ordinal) { return inner.GetName(ordinal); }
        public override int GetOrdinal(string name) { return inner.GetOrdinal(name); }
        public override Type GetFieldType(int ordinal) { return inner.GetFieldType(ordinal); }
        public override string GetDataTypeName(int ordinal) { return inner.GetDataTypeName(ordinal); }
        public override int GetValues(object[] values) { return inner.GetValues(values); }
        public override DataTable GetSchemaTable() { return inner.GetSchemaTable(); }
        public override IEnumerator GetEnumerator() { return new DbEnumerator(this); }
        public override byte GetByte(int ordinal) { return inner.GetByte(ordinal); }
        public override long GetBytes(int ordinal, long dataOffset, byte[] buffer, int bufferOffset, int length) { return inner.GetBytes(ordinal, dataOffset, buffer, bufferOffset, length); }
        public override char GetChar(int ordinal) { return inner.GetChar(ordinal); }
        public override long GetChars(int ordinal, long dataOffset, char[] buffer, int bufferOffset, int length) { return inner.GetChars(ordinal, dataOffset, buffer, bufferOffset, length); }
        public override DateTime GetDateTime(int ordinal) { return inner.GetDateTime(ordinal); }
        public override decimal GetDecimal(int ordinal) { return inner.GetDecimal(ordinal); }
        public override double GetDouble(int ordinal) { return inner.GetDouble(ordinal); }
        public override float GetFloat(int ordinal) { return inner.GetFloat(ordinal); }
        public override Guid GetGuid(int ordinal) { return inner.GetGuid(ordinal); }
        public override short GetInt16(int ordinal) { return inner.GetInt16(ordinal); }
        public override long GetInt64(int ordinal) { return inner.GetInt64(ordinal); }
    }
}
