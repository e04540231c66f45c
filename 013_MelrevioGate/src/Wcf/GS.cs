/*
 * Implements IGateService: reports the WinForms product version and checks logins against the
 * database named by the connection string entry connection.
 */
using System;
using System.Data.OleDb;
using Configuration = System.Configuration.ConfigurationManager;
using Melrevio.ARMLib.Data;
using NLog;
using Application = System.Windows.Forms.Application;

namespace Melrevio.Gate.Wcf
{
    public class GS : IGateService
    {
        private Logger _log = LogManager.GetLogger("Melrevio.Gate");

        public string GetServerVersion()
        {
            return Application.ProductVersion;
        }

        public FormAllows Login(string userName, string password)
        {
            // A new connection per call, closed in finally; null means either no matching user or
            // an exception, which is only logged at Info level, so callers cannot tell the two
            // apart.
            var connection = new OleDbConnection(Configuration.ConnectionStrings["connection"].ConnectionString);
            try
            {
                connection.Open();
                var user = User.Find(connection, userName, password);
                if (user != null)
                {
                    return CommonFunctions.GetMainFormAllows(connection, user);
                }
            }
            catch (Exception ex)
            {
                _log.Info(ex.Message);
            }
            finally
            {
                connection.Close();
            }
            return null;
        }
    }
}
