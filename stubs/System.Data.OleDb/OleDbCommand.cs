// Stand-in for the Jet OLE DB provider (System.Data.OleDb, which Mono lacks): the command and its
// parameters. The command runs on the connection's SQLite database. As in OLE DB, parameters are
// bound by position: each "@name" or "?" placeholder takes the next parameter. Of the given Jet
// SQL only what SQLite refuses is translated: "delete * from" and table-qualified columns in
// "update ... set".
using System.Collections;
using System.Collections.Generic;
using System.Data.Common;
using System.Text.RegularExpressions;

namespace System.Data.OleDb
{
    public enum OleDbType
    {
        Integer = 3,
        Boolean = 11,
        VarChar = 200
    }

    public sealed class OleDbCommand : DbCommand
    {
        // string literals and [names] are passed over; @name and ? are placeholders
        private static readonly Regex Placeholders = new Regex(@"'[^']*'|\[[^\]]*\]|@\w+|\?");
        private static readonly Regex DeleteAll = new Regex(@"^\s*delete\s+\*\s+from\b", RegexOptions.IgnoreCase);
        private static readonly Regex UpdateSet = new Regex(@"^\s*update\s+(\S+)\s+set\b", RegexOptions.IgnoreCase);

        private readonly OleDbParameterCollection parameters = new OleDbParameterCollection();

        public OleDbCommand()
        {
        }

        public OleDbCommand(string commandText, OleDbConnection connection)
        {
            CommandText = commandText;
            Connection = connection;
        }

        public OleDbCommand(string commandText, OleDbConnection connection, OleDbTransaction transaction)
            : this(commandText, connection)
        {
            Transaction = transaction;
        }

        public override string CommandText { get; set; }
        /// <summary>
        /// This value is stored but never applied, and it is 0 until set, where OleDbCommand
        /// defaults to 30 seconds.
        /// </summary>
        public override int CommandTimeout { get; set; }
        /// <summary>
        /// Only text commands run, because CreateInner ignores this value; OleDbCommand also
        /// supports StoredProcedure and TableDirect.
        /// </summary>
        public override CommandType CommandType { get; set; } = CommandType.Text;
        public override bool DesignTimeVisible { get; set; }
        public override UpdateRowSource UpdatedRowSource { get; set; }
        public new OleDbConnection Connection { get; set; }
        public new OleDbTransaction Transaction { get; set; }
        public new OleDbParameterCollection Parameters { get { return parameters; } }

        protected override DbConnection DbConnection
        {
            get { return Connection; }
            set { Connection = (OleDbConnection)value; }
        }

        protected override DbTransaction DbTransaction
        {
            get { return Transaction; }
            set { Transaction = (OleDbTransaction)value; }
        }

        protected override DbParameterCollection DbParameterCollection { get { return parameters; } }

        public new OleDbDataReader ExecuteReader()
        {
            return (OleDbDataReader)ExecuteDbDataReader(CommandBehavior.Default);
        }

        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
        {
            try
            {
                return new OleDbDataReader(CreateInner().ExecuteReader(behavior));
            }
            catch (DbException e)
            {
                throw new OleDbException(e.Message, e);
            }
        }

        public override int ExecuteNonQuery()
        {
            try
            {
                using (var inner = CreateInner())
                    return inner.ExecuteNonQuery();
            }
            catch (DbException e)
            {
                throw new OleDbException(e.Message, e);
            }
        }

        public override object ExecuteScalar()
        {
            using (var reader = ExecuteReader())
                return reader.Read() ? reader.GetValue(0) : null;
        }

        /// <summary>
        /// Cancel and Prepare do nothing in this stub; OleDbCommand.Cancel tries to stop the
        /// running command, and Prepare builds a prepared command on the provider.
        /// </summary>
        public override void Cancel()
        {
        }

        public override void Prepare()
        {
        }

        protected override DbParameter CreateDbParameter()
        {
            return new OleDbParameter();
        }

        /// <summary>The SQLite command: the translated text with @p0, @p1, ... for the placeholders in order.</summary>
        private DbCommand CreateInner()
        {
            if (Connection == null || Connection.State != ConnectionState.Open)
                throw new InvalidOperationException("The connection is not open.");
            var text = DeleteAll.Replace(CommandText, "delete from");
            var update = UpdateSet.Match(text);
            if (update.Success)
                text = update.Value + text.Substring(update.Length).Replace(update.Groups[1].Value + ".", string.Empty);
            var count = 0;
            text = Placeholders.Replace(text, m => m.Value[0] == '@' || m.Value[0] == '?' ? "@p" + count++ : m.Value);
            if (count > parameters.Count)
                throw new OleDbException("No value given for one or more required parameters.", null);

            var inner = Connection.Inner.CreateCommand();
            inner.CommandText = text;
            // Unlike OleDbCommand, this raises no error when the connection has a pending
            // transaction and Transaction is left null.
            if (Transaction != null)
                inner.Transaction = Transaction.Inner;
            for (var i = 0; i < count; i++)
            {
                var parameter = inner.CreateParameter();
                parameter.ParameterName = "@p" + i;
                parameter.Value = parameters[i].Value ?? DBNull.Value;
                inner.Parameters.Add(parameter);
            }
            return inner;
        }
    }

    public sealed class OleDbParameter : DbParameter
    {
        /// <summary>
        /// OleDbType and DbType are independent here, and binding uses neither; in OleDbParameter
        /// setting one sets the other, and ResetDbType does nothing in this stub.
        /// </summary>
        public OleDbType OleDbType { get; set; }
        public override DbType DbType { get; set; }
        public override ParameterDirection Direction { get; set; } = ParameterDirection.Input;
        public override bool IsNullable { get; set; }
        public override string ParameterName { get; set; }
        public override int Size { get; set; }
        public override string SourceColumn { get; set; }
        public override bool SourceColumnNullMapping { get; set; }
        public override DataRowVersion SourceVersion { get; set; } = DataRowVersion.Current;
        public override object Value { get; set; }

        public override void ResetDbType()
        {
        }
    }

    public sealed class OleDbParameterCollection : DbParameterCollection
    {
        private readonly List<OleDbParameter> items = new List<OleDbParameter>();

        public new OleDbParameter this[int index] { get { return items[index]; } }

        public OleDbParameter Add(string parameterName, OleDbType oleDbType, int size, string sourceColumn)
        {
            var parameter = new OleDbParameter { ParameterName = parameterName, OleDbType = oleDbType, Size = size, SourceColumn = sourceColumn };
            items.Add(parameter);
            return parameter;
        }

        public OleDbParameter Add(string parameterName, OleDbType oleDbType)
        {
            return Add(parameterName, oleDbType, 0, null);
        }

        public OleDbParameter AddWithValue(string parameterName, object value)
        {
            var parameter = new OleDbParameter { ParameterName = parameterName, Value = value };
            items.Add(parameter);
            return parameter;
        }

        public override int Count { get { return items.Count; } }
        public override object SyncRoot { get { return items; } }
        public override bool IsFixedSize { get { return false; } }
        public override bool IsReadOnly { get { return false; } }
        public override bool IsSynchronized { get { return false; } }

        /// <summary>
        /// A null value is added as it is, where OleDbParameterCollection.Add throws
        /// ArgumentNullException.
        /// </summary>
        public override int Add(object value)
        {
            items.Add((OleDbParameter)value);
            return items.Count - 1;
        }

        public override void AddRange(Array values)
        {
            foreach (var value in values)
                Add(value);
        }

        public override void Clear() { items.Clear(); }
        public override bool Contains(object value) { return items.Contains(value as OleDbParameter); }
        public override bool Contains(string value) { return IndexOf(value) >= 0; }
        public override void CopyTo(Array array, int index) { ((ICollection)items).CopyTo(array, index); }
        public override IEnumerator GetEnumerator() { return items.GetEnumerator(); }
        public override int IndexOf(object value) { return items.IndexOf(value as OleDbParameter); }
        public override int IndexOf(string parameterName) { return items.FindIndex(p => p.ParameterName == parameterName); }
        public override void Insert(int index, object value) { items.Insert(index, (OleDbParameter)value); }
        public override void Remove(object value) { items.Remove(value as OleDbParameter); }
        public override void RemoveAt(int index) { items.RemoveAt(index); }
        public override void RemoveAt(string parameterName) { items.RemoveAt(IndexOf(parameterName)); }
        protected override DbParameter GetParameter(int index) { return items[index]; }
        protected override DbParameter GetParameter(string parameterName) { return items[IndexOf(parameterName)]; }
        protected override void SetParameter(int index, DbParameter value) { items[index] = (OleDbParameter)value; }
        protected override void SetParameter(string parameterName, DbParameter value) { items[IndexOf(parameterName)] = (OleDbParameter)value; }
    }
}
