/*
 * Reads and writes rows of the Menus table over an OleDb connection; each row holds a menu name
 * and menu XML in a default, an English and a Spanish form. Add, GetMenuByID, Mod and Del bind one
 * MenuRecord to prebuilt SQL strings. GetMenus and GetEditTable build their select list from a
 * MenuFields flag set through GetSelectFields, and GetSelectValues reads a row back in that same
 * column order. UpdateTable saves an edited DataTable with adapter commands whose parameters
 * SetParams binds to table columns. Caught errors go to ShowError and are not rethrown, so callers
 * get a default result instead.
 */
namespace Melrevio.ARMLib.Data
{
    using Melrevio.Common;
    using Common = Melrevio.Common;
    using Melrevio.Common.Properties;
    using System;
    using System.Collections.Generic;
    using System.Data;

    /// <summary>
    /// All members are static and the class keeps no per-call state; every method takes the
    /// connection to use.
    /// </summary>
    public class ARMMenuDB
    {
        /// <summary>
        /// Field names are table-qualified, e.g. "[Menus].[id]"; the commands split them on '.' and
        /// take element 1 to get the bare "[id]" where a qualified name is not wanted.
        /// </summary>
        public static string Table_Menu = "[Menus]";
        public static string Field_ID = (Table_Menu + ".[id]");
        public static string Field_MenuName = (Table_Menu + ".[MenuName]");
        public static string Field_MenuNameEnglish = (Table_Menu + ".[MenuNameEnglish]");
        public static string Field_MenuNameSpanish = (Table_Menu + ".[MenuNameSpanish]");
        public static string Field_XmlMenuName = (Table_Menu + ".[XmlMenu]");
        public static string Field_XmlMenuEnglish = (Table_Menu + ".[XmlMenuEnglish]");
        public static string Field_XmlMenuSpanish = (Table_Menu + ".[XmlMenuSpanish]");
        /// <summary>
        /// Columns and @-placeholders follow one order: id, MenuName, XmlMenu, XmlMenuEnglish,
        /// MenuNameEnglish, XmlMenuSpanish, MenuNameSpanish. Add and SetParams add parameters in
        /// this order because OleDb binds parameters by position, not by name.
        /// </summary>
        private static readonly string InsertCommand = string.Concat(new object[] { "insert into ", Table_Menu, " (", Field_ID.Split(new char[] { '.' })[1], ",", Field_MenuName.Split(new char[] { '.' })[1], ",", Field_XmlMenuName.Split(new char[] { '.' })[1], ",", Field_XmlMenuEnglish.Split(new char[] { '.' })[1], ",", Field_MenuNameEnglish.Split(new char[] { '.' })[1], ",", Field_XmlMenuSpanish.Split(new char[] { '.' })[1], ",", Field_MenuNameSpanish.Split(new char[] { '.' })[1], ") values (@id,@menuname,@xmlmenu,@xmlmenuenglish,@menunameenglish,@xmlmenuspanish,@menunamespanish)" });
        /// <summary>
        /// These names label the parameters; with OleDb the value that fills each placeholder is
        /// decided by the order in which parameters are added.
        /// </summary>
        private const string Param_ID = "@id";
        private const string Param_MenuName = "@menuname";
        private const string Param_MenuNameEnglish = "@menunameenglish";
        private const string Param_MenuNameSpanish = "@menunamespanish";
        private const string Param_XmlMenuName = "@xmlmenu";
        private const string Param_XmlMenuEnglish = "@xmlmenuenglish";
        private const string Param_XmlMenuSpanish = "@xmlmenuspanish";
        /// <summary>
        /// Selects all seven columns in the order GetMenuByID reads them back, ordinals 0 to 6.
        /// </summary>
        private static readonly string SelectCommand = string.Concat(new object[] { "select ", Field_ID, ", ", Field_MenuName, ", ", Field_XmlMenuName, ", ", Field_XmlMenuEnglish, ", ", Field_MenuNameEnglish, ", ", Field_XmlMenuSpanish, ", ", Field_MenuNameSpanish, " from ", Table_Menu, " where ", Field_ID, "=@id" });
        private static readonly string UpdateCommand = string.Concat(new object[] { "update ", Table_Menu, " set ", Field_MenuName.Split(new char[] { '.' })[1], "=@menuname, ", Field_XmlMenuName.Split(new char[] { '.' })[1], "=@xmlmenu, ", Field_XmlMenuEnglish.Split(new char[] { '.' })[1], "=@xmlmenuenglish, ", Field_MenuNameEnglish.Split(new char[] { '.' })[1], "=@menunameenglish, ", Field_XmlMenuSpanish.Split(new char[] { '.' })[1], "=@xmlmenuspanish, ", Field_MenuNameSpanish.Split(new char[] { '.' })[1], "=@menunamespanish where ", Field_ID.Split(new char[] { '.' })[1], "=@id" });
        private static readonly string DeleteCommand = string.Concat(new object[] { "delete * from ", Table_Menu, " where ", Field_ID, "=@id" });


        /// <summary>
        /// Inserts menuRecord under a newly generated id, writes that id into menuRecord.ID and
        /// returns it. The id is taken before the transaction begins. On failure the insert is
        /// rolled back and reported through ShowError, and the generated id is returned all the
        /// same, so callers cannot tell success from the return value.
        /// </summary>
        public static int Add(OleDbConnection connection, MenuRecord menuRecord)
        {
            int newid = CommonFunctions.GetUniqueID(connection, Table_Menu, Field_ID);

            OleDbTransaction dbTransaction = connection.BeginTransaction();
            try
            {
                OleDbCommand dbCommand = new OleDbCommand(InsertCommand, connection, dbTransaction);

                menuRecord.ID = newid;

                dbCommand.Parameters.Add(Param_ID, OleDbType.Integer, 0, Field_ID).Value = menuRecord.ID;
                // A null or whitespace-only MenuName is replaced by a resource default name, so
                // the stored name is never blank; e.g. "  " stores the default. The English and
                // Spanish names get no such substitution.
                dbCommand.Parameters.Add(Param_MenuName, OleDbType.VarChar, 0, Field_MenuName).Value = (menuRecord.MenuName != null && !menuRecord.MenuName.Trim().Equals(string.Empty)) ? menuRecord.MenuName : Resources.Melrevio_ARM_Menu_StrMenuName;
                dbCommand.Parameters.Add(Param_XmlMenuName, OleDbType.VarChar, 0, Field_XmlMenuName).Value = menuRecord.XmlMenu;
                dbCommand.Parameters.Add(Param_XmlMenuEnglish, OleDbType.VarChar, 0, Field_XmlMenuEnglish).Value = menuRecord.XmlMenuEnglish;
                dbCommand.Parameters.Add(Param_MenuNameEnglish, OleDbType.VarChar, 0, Field_MenuNameEnglish).Value = menuRecord.MenuNameEnglish;
                dbCommand.Parameters.Add(Param_XmlMenuSpanish, OleDbType.VarChar, 0, Field_XmlMenuSpanish).Value = menuRecord.XmlMenuSpanish;
                dbCommand.Parameters.Add(Param_MenuNameSpanish, OleDbType.VarChar, 0, Field_MenuNameSpanish).Value = menuRecord.MenuNameSpanish;

                // Commit runs only after the insert succeeds; any exception from building
                // parameters or executing lands in the catch and rolls back.
                dbCommand.ExecuteNonQuery();
                dbTransaction.Commit();
            }
            catch (Exception ex)
            {
                dbTransaction.Rollback();
                Common.Common.ShowError(Resources.Melrevio_ARM_DBAddError + Table_Menu, ex);
            }
            return newid;
        }

        /// <summary>
        /// Returns the menu with the given id, or null when no row matches or reading fails.
        /// GetString throws on a DBNull column; since the object initializer then never completes,
        /// record stays null and the error is reported.
        /// </summary>
        public static MenuRecord GetMenuByID(OleDbConnection connection, int id)
        {
            MenuRecord record = null;
            try
            {
                OleDbCommand command = new OleDbCommand(SelectCommand, connection);
                command.Parameters.Add(Param_ID, OleDbType.Integer, 0, Field_ID).Value = id;
                OleDbDataReader oleDbDataReader = command.ExecuteReader();
                try
                {
                    // Only the first matching row is read.
                    if (oleDbDataReader != null)
                        if (oleDbDataReader.Read())
                        {
                            record = new MenuRecord
                            {
                                ID = oleDbDataReader.GetInt32(0),
                                MenuName = oleDbDataReader.GetString(1),
                                XmlMenu = oleDbDataReader.GetString(2),
                                XmlMenuEnglish = oleDbDataReader.GetString(3),
                                MenuNameEnglish = oleDbDataReader.GetString(4),
                                XmlMenuSpanish = oleDbDataReader.GetString(5),
                                MenuNameSpanish = oleDbDataReader.GetString(6)
                            };
                        }
                }
                finally
                {
                    // Closing in finally frees the reader even when building the record throws,
                    // before the outer catch reports the error.
                    if (oleDbDataReader != null)
                        oleDbDataReader.Close();
                }
            }
            catch (Exception ex)
            {
                Common.Common.ShowError(Resources.Melrevio_ARM_DBSelectError + Table_Menu, ex);
            }

            return record;
        }

        /// <summary>
        /// Fills a DataTable with the requested columns of every row, in GetSelectFields order, for
        /// editing and later saving through UpdateTable. Nothing is caught here, so a failing query
        /// throws to the caller.
        /// </summary>
        public static DataTable GetEditTable(OleDbConnection connection, MenuFields fields)
        {
            OleDbDataAdapter odda = new OleDbDataAdapter("select " + GetSelectFields(fields) + " from " + Table_Menu, connection);

            DataTable dt = new DataTable();

            odda.Fill(dt);
            return dt;
        }

        /// <summary>
        /// Reads every row into MenuRecord objects that hold only the requested fields. A read
        /// error is reported and the rows read before it are returned; ExecuteReader sits before
        /// the try, so an error there reaches the caller instead.
        /// </summary>
        public static MenuRecord[] GetMenus(OleDbConnection connection, MenuFields fields)
        {
            string sqlString = "select " + GetSelectFields(fields) + " from " + Table_Menu;
            List<MenuRecord> recordList = new List<MenuRecord>();
            OleDbCommand cmd = new OleDbCommand(sqlString, connection);
            OleDbDataReader reader = cmd.ExecuteReader();
            try
            {
                if (reader != null)
                    while (reader.Read())
                        recordList.Add(GetSelectValues(reader, fields));
            }
            catch (Exception ex)
            {
                Common.Common.ShowError(Resources.Melrevio_ARM_DBSelectError + Table_Menu, ex);
            }
            finally
            {
                if (reader != null)
                    reader.Close();
            }
            return recordList.ToArray();
        }

        /// <summary>
        /// Builds a comma-separated list of qualified columns for the flags set in fields, always
        /// in the same fixed order. Each chosen column adds ", " and the last two characters are
        /// cut at the end: ID|MenuName gives "[Menus].[id], [Menus].[MenuName], " and returns
        /// "[Menus].[id], [Menus].[MenuName]". When none of the seven flags is set the string is
        /// empty and Remove throws ArgumentOutOfRangeException.
        /// </summary>
        public static string GetSelectFields(MenuFields fields)
        {
            string select = string.Empty;
            if ((fields & MenuFields.ID) == MenuFields.ID)
                select += Field_ID + ", ";
            if ((fields & MenuFields.MenuName) == MenuFields.MenuName)
                select += Field_MenuName + ", ";
            if ((fields & MenuFields.XmlMenu) == MenuFields.XmlMenu)
                select += Field_XmlMenuName + ", ";
            if ((fields & MenuFields.XmlMenuEnglish) == MenuFields.XmlMenuEnglish)
                select += Field_XmlMenuEnglish + ", ";
            if ((fields & MenuFields.MenuNameEnglish) == MenuFields.MenuNameEnglish)
                select += Field_MenuNameEnglish + ", ";
            if ((fields & MenuFields.XmlMenuSpanish) == MenuFields.XmlMenuSpanish)
                select += Field_XmlMenuSpanish + ", ";
            if ((fields & MenuFields.MenuNameSpanish) == MenuFields.MenuNameSpanish)
                select += Field_MenuNameSpanish + ", ";

            return select.Remove(select.Length - 2, 2);
        }

        /// <summary>
        /// Maps the reader's current row to a MenuRecord, testing the same flags in the same order
        /// as GetSelectFields so the ordinal i stays aligned with the select list. Fields not
        /// requested keep their defaults.
        /// </summary>
        public static MenuRecord GetSelectValues(OleDbDataReader reader, MenuFields fields)
        {
            MenuRecord record = new MenuRecord();
            int i = 0;
            if ((fields & MenuFields.ID) == MenuFields.ID)
                record.ID = reader.GetInt32(i++);
            if ((fields & MenuFields.MenuName) == MenuFields.MenuName)
                if (!reader.IsDBNull(i++)) record.MenuName = reader.GetString(i - 1);
            if ((fields & MenuFields.XmlMenu) == MenuFields.XmlMenu)
                if (!reader.IsDBNull(i++)) record.XmlMenu = reader.GetString(i - 1);
            if ((fields & MenuFields.XmlMenuEnglish) == MenuFields.XmlMenuEnglish)
                if (!reader.IsDBNull(i++)) record.XmlMenuEnglish = reader.GetString(i - 1);
            if ((fields & MenuFields.MenuNameEnglish) == MenuFields.MenuNameEnglish)
                if (!reader.IsDBNull(i++)) record.MenuNameEnglish = reader.GetString(i - 1);
            if ((fields & MenuFields.XmlMenuSpanish) == MenuFields.XmlMenuSpanish)
                if (!reader.IsDBNull(i++)) record.XmlMenuSpanish = reader.GetString(i - 1);
            if ((fields & MenuFields.MenuNameSpanish) == MenuFields.MenuNameSpanish)
                if (!reader.IsDBNull(i++)) record.MenuNameSpanish = reader.GetString(i - 1);
            return record;
        }

        /// <summary>
        /// Overwrites all six value columns of the row whose id is menuRecord.ID; the id itself is
        /// not changed. The same blank-name default as Add applies. A failure is rolled back and
        /// reported; an id with no row updates nothing and raises no error.
        /// </summary>
        public static void Mod(OleDbConnection connection, MenuRecord menuRecord)
        {
            OleDbTransaction dbTransaction = connection.BeginTransaction();
            try
            {
                OleDbCommand dbCommand = new OleDbCommand(UpdateCommand, connection, dbTransaction);

                dbCommand.Parameters.Add(Param_MenuName, OleDbType.VarChar, 0, Field_MenuName).Value = (menuRecord.MenuName != null && !menuRecord.MenuName.Trim().Equals(string.Empty)) ? menuRecord.MenuName : Resources.Melrevio_ARM_Menu_StrMenuName;
                dbCommand.Parameters.Add(Param_XmlMenuName, OleDbType.VarChar, 0, Field_XmlMenuName).Value = menuRecord.XmlMenu;
                dbCommand.Parameters.Add(Param_XmlMenuEnglish, OleDbType.VarChar, 0, Field_XmlMenuEnglish).Value = menuRecord.XmlMenuEnglish;
                dbCommand.Parameters.Add(Param_MenuNameEnglish, OleDbType.VarChar, 0, Field_MenuNameEnglish).Value = menuRecord.MenuNameEnglish;
                dbCommand.Parameters.Add(Param_XmlMenuSpanish, OleDbType.VarChar, 0, Field_XmlMenuSpanish).Value = menuRecord.XmlMenuSpanish;
                dbCommand.Parameters.Add(Param_MenuNameSpanish, OleDbType.VarChar, 0, Field_MenuNameSpanish).Value = menuRecord.MenuNameSpanish;

                // Added last to match @id's position as the final placeholder in UpdateCommand.
                dbCommand.Parameters.Add(Param_ID, OleDbType.Integer, 0, Field_ID).Value = menuRecord.ID;

                dbCommand.ExecuteNonQuery();
                dbTransaction.Commit();
            }
            catch (Exception ex)
            {
                dbTransaction.Rollback();
                Common.Common.ShowError(Resources.Melrevio_ARM_DBModError + Table_Menu, ex);
            }
        }

        /// <summary>
        /// Deletes by menuRecord.ID only; the record's other fields are not used.
        /// </summary>
        public static void Del(OleDbConnection connection, MenuRecord menuRecord)
        {
            OleDbTransaction dbTransaction = connection.BeginTransaction();
            try
            {
                OleDbCommand dbCommand = new OleDbCommand(DeleteCommand, connection, dbTransaction);

                dbCommand.Parameters.Add(Param_ID, OleDbType.Integer, 0, Field_ID).Value = menuRecord.ID;

                dbCommand.ExecuteNonQuery();
                dbTransaction.Commit();
            }
            catch (Exception ex)
            {
                dbTransaction.Rollback();
                Common.Common.ShowError(Resources.Melrevio_ARM_DBDelError + Table_Menu, ex);
            }
        }

        /// <summary>
        /// Source columns are the bare names, as GetEditTable returns them. Insert and update share
        /// one parameter set, with id first for insert and last for update.
        /// </summary>
        public static void SetParams(ref OleDbCommand command, CommandType commandType)
        {
            // Clearing first lets the same command be configured again without keeping stale
            // parameters.
            command.Parameters.Clear();
            // Any other command type leaves the command with no parameters.
            switch (commandType)
            {
                case CommandType.CommandTypeInsert:
                case CommandType.CommandTypeUpdate:
                    if (commandType == CommandType.CommandTypeInsert)
                        command.Parameters.Add(Param_ID, OleDbType.Integer, 0, Field_ID.Split(new char[] { '.' })[1]);
                    command.Parameters.Add(Param_MenuName, OleDbType.VarChar, 0, Field_MenuName.Split(new char[] { '.' })[1]);
                    command.Parameters.Add(Param_XmlMenuName, OleDbType.VarChar, 0, Field_XmlMenuName.Split(new char[] { '.' })[1]);
                    command.Parameters.Add(Param_XmlMenuEnglish, OleDbType.VarChar, 0, Field_XmlMenuEnglish.Split(new char[] { '.' })[1]);
                    command.Parameters.Add(Param_MenuNameEnglish, OleDbType.VarChar, 0, Field_MenuNameEnglish.Split(new char[] { '.' })[1]);
                    command.Parameters.Add(Param_XmlMenuSpanish, OleDbType.VarChar, 0, Field_XmlMenuSpanish.Split(new char[] { '.' })[1]);
                    command.Parameters.Add(Param_MenuNameSpanish, OleDbType.VarChar, 0, Field_MenuNameSpanish.Split(new char[] { '.' })[1]);
                    if (commandType == CommandType.CommandTypeUpdate)
                        command.Parameters.Add(Param_ID, OleDbType.Integer, 0, Field_ID.Split(new char[] { '.' })[1]);
                    break;

                case CommandType.CommandTypeDelete:
                    command.Parameters.Add(Param_ID, OleDbType.Integer, 0, Field_ID.Split(new char[] { '.' })[1]);
                    break;
            }
            // Trims the brackets kept by Split, e.g. "[XmlMenuEnglish]" becomes "XmlMenuEnglish".
            foreach (OleDbParameter parameter in command.Parameters)
                parameter.SourceColumn = parameter.SourceColumn.Trim('[', ']');
        }

        /// <summary>
        /// Saves the pending changes of a DataTable, such as one from GetEditTable, in one
        /// transaction: the adapter runs the insert command for added rows, the update command for
        /// modified rows and the delete command for deleted rows, reading values from the columns
        /// SetParams names. No id is generated here, so added rows must already carry one. Any
        /// failure rolls back every row's change and is reported.
        /// </summary>
        public static void UpdateTable(OleDbConnection connection, DataTable dataTable)
        {
            OleDbTransaction dbTransaction = connection.BeginTransaction();
            try
            {
                OleDbDataAdapter odda = new OleDbDataAdapter();

                OleDbCommand insCommand = new OleDbCommand(InsertCommand, connection, dbTransaction);
                SetParams(ref insCommand, CommandType.CommandTypeInsert);

                OleDbCommand updCommand = new OleDbCommand(UpdateCommand, connection, dbTransaction);
                SetParams(ref updCommand, CommandType.CommandTypeUpdate);

                OleDbCommand delCommand = new OleDbCommand(DeleteCommand, connection, dbTransaction);
                SetParams(ref delCommand, CommandType.CommandTypeDelete);

                odda.InsertCommand = insCommand;
                odda.UpdateCommand = updCommand;
                odda.DeleteCommand = delCommand;

                dataTable.TableName = Table_Menu;

                odda.Update(dataTable);
                dbTransaction.Commit();
            }
            catch (Exception ex)
            {
                dbTransaction.Rollback();
                Common.Common.ShowError(Resources.Melrevio_ARM_DBSaveError + Table_Menu, ex);
            }
        }

    }
}
