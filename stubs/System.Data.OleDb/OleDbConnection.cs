// Stand-in for the Jet OLE DB provider (System.Data.OleDb, which Mono lacks): the connection, its
// transaction and its error. The Access database is an SQLite file opened through Mono's own
// provider (DbProviderFactories "Mono.Data.Sqlite"); the connection string's Data Source names it,
// the Jet password is not used. A database without tables gets the schema and first rows of the
// script of the same name in the Data folder beside the stand-in, i.e. beside the program (e.g.
// Data/ARMDB.sql for ARMDB.mdb).
using System.Data.Common;
using System.IO;
using System.Text.RegularExpressions;

namespace System.Data.OleDb
{
    public sealed class OleDbConnection : DbConnection
    {
        private static readonly Regex DataSourcePattern = new Regex(@"Data Source\s*=\s*(?:""(?<v>[^""]*)""|(?<v>[^;]*))", RegexOptions.IgnoreCase);

        private string connectionString;
        private string dataSource;
        internal readonly DbConnection Inner;

        public OleDbConnection(string connectionString)
        {
            Inner = DbProviderFactories.GetFactory("Mono.Data.Sqlite").CreateConnection();
            ConnectionString = connectionString;
        }

        public override string ConnectionString
        {
            get { return connectionString; }
            set
            {
                connectionString = value;
                var match = DataSourcePattern.Match(value ?? string.Empty);
                dataSource = match.Success ? match.Groups["v"].Value.Trim().Replace('\\', '/') : string.Empty;
            }
        }

        public override string Database { get { return string.Empty; } }
        public override string DataSource { get { return dataSource; } }
        public override string ServerVersion { get { return Inner.ServerVersion; } }
        public override ConnectionState State { get { return Inner.State; } }

        public override void ChangeDatabase(string databaseName)
        {
            throw new NotSupportedException();
        }

        public override void Open()
        {
            try
            {
                var builder = new DbConnectionStringBuilder();
                builder["Data Source"] = dataSource;
                builder["FailIfMissing"] = "True";
                Inner.ConnectionString = builder.ConnectionString;
                Inner.Open();
                using (var command = Inner.CreateCommand())
                {
                    command.CommandText = "select count(*) from sqlite_master where type='table'";
                    var script = Path.Combine(Path.GetDirectoryName(typeof(OleDbConnection).Assembly.Location), "Data", Path.GetFileNameWithoutExtension(dataSource) + ".sql");
                    if (Convert.ToInt32(command.ExecuteScalar()) == 0 && File.Exists(script))
                    {
                        command.CommandText = File.ReadAllText(script);
                        command.ExecuteNonQuery();
                    }
                }
            }
            catch (DbException e)
            {
                Inner.Close();
                throw new OleDbException(e.Message + " (" + dataSource + ")", e);
            }
        }

        public override void Close()
        {
            Inner.Close();
        }

        public new OleDbTransaction BeginTransaction()
        {
            return (OleDbTransaction)BeginDbTransaction(IsolationLevel.Unspecified);
        }

        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
        {
            return new OleDbTransaction(this, Inner.BeginTransaction());
        }

        protected override DbCommand CreateDbCommand()
        {
            return new OleDbCommand(null, this);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                Inner.Dispose();
            base.Dispose(disposing);
        }
    }

    public sealed class OleDbTransaction : DbTransaction
    {
        private readonly OleDbConnection connection;
        internal readonly DbTransaction Inner;

        internal OleDbTransaction(OleDbConnection connection, DbTransaction inner)
        {
            this.connection = connection;
            Inner = inner;
        }

        protected override DbConnection DbConnection { get { return connection; } }
        public override IsolationLevel IsolationLevel { get { return Inner.IsolationLevel; } }

        public override void Commit()
        {
            try
            {
                Inner.Commit();
            }
            catch (DbException e)
            {
                throw new OleDbException(e.Message, e);
            }
        }

        public override void Rollback()
        {
            Inner.Rollback();
        }
    }

    /// <summary>A database error, as the provider reports it.</summary>
    public sealed class OleDbException : DbException
    {
        internal OleDbException(string message, Exception inner) : base(message, inner)
        {
        }
    }
}
