// Stand-in for the Jet OLE DB provider: the project's files say "using System.Data.OleDb;", and
// System.Data holds the same type names; these aliases (compiled into 025, 035, 011 and 013, which
// reference the stand-in as OleDbStandIn) bind the names to the stand-in.
extern alias OleDbStandIn;
global using OleDbCommand = OleDbStandIn::System.Data.OleDb.OleDbCommand;
global using OleDbConnection = OleDbStandIn::System.Data.OleDb.OleDbConnection;
global using OleDbDataAdapter = OleDbStandIn::System.Data.OleDb.OleDbDataAdapter;
global using OleDbDataReader = OleDbStandIn::System.Data.OleDb.OleDbDataReader;
global using OleDbException = OleDbStandIn::System.Data.OleDb.OleDbException;
global using OleDbParameter = OleDbStandIn::System.Data.OleDb.OleDbParameter;
global using OleDbParameterCollection = OleDbStandIn::System.Data.OleDb.OleDbParameterCollection;
global using OleDbTransaction = OleDbStandIn::System.Data.OleDb.OleDbTransaction;
global using OleDbType = OleDbStandIn::System.Data.OleDb.OleDbType;
