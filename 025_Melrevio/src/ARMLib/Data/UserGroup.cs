/*
 * Manages the UserGroup table through OLE DB, mapping each row to a UserGroupRecord with an id and
 * a name in three columns. GetSelectFields and GetSelectValues share UserGroupFields flags so that
 * column positions align. Each write runs in its own transaction on an open connection, and errors
 * go to Common.Common.ShowError. Adding a group also creates one access-right row for each right.
 * Deleting a group first asks the user to confirm, then deletes that group's users through
 * User.DelUsersByGroupID.
 */
using System;
using System.Data.OleDb;
using System.Windows.Forms;

using Melrevio.Common;
using System.Collections.Generic;
using System.Data;

namespace Melrevio.ARMLib.Data
{
    /// <summary>
    /// Static-only access class; all state lives in the connection passed in.
    /// </summary>
    public class UserGroup
    {
        /// <summary>
        /// The Field_ values and commands are built from this at type initialization, so
        /// reassigning it later changes none of them.
        /// </summary>
        public static string Table_UserGroup = "[UserGroup]";
        /// <summary>
        /// Table-qualified names such as "[UserGroup].[id]"; callers strip the table part with
        /// Split('.')[1], so the names must contain no other dot.
        /// </summary>
        public static string Field_ID = Table_UserGroup + ".[id]";
        public static string Field_Name = Table_UserGroup + ".[groupname]";
        public static string Field_NameEnglish = Table_UserGroup + ".[groupnameEnglish]";
        public static string Field_NameSpanish = Table_UserGroup + ".[groupnameSpanish]";

        /// <summary>
        /// The OLE DB provider binds parameters by position, so each command adds its parameters in
        /// the order of its SQL placeholders, whatever these names say.
        /// </summary>
        private const string Param_ID = "@id";
        private const string Param_Name = "@groupname";
        private const string Param_NameEnglish = "@groupnameenglish";
        private const string Param_NameSpanish = "@groupnamespanish";

        //------------------------------------------------------------------
        private static readonly string InsertCommand =
            "insert into " + Table_UserGroup +
            " (" + Field_ID.Split('.')[1] +
            "," + Field_Name.Split('.')[1] +
            "," + Field_NameEnglish.Split('.')[1] +
            "," + Field_NameSpanish.Split('.')[1] +
            ") values (@id,@groupname,@groupnameenglish,@groupnamespanish)";
        
        //-------------------------------------------------------------------------
        private static readonly string UpdateCommand =
            "update " + Table_UserGroup +
            " set " +
            Field_Name + "=@groupname" + "," +
            Field_NameEnglish + "=@groupnameenglish," +
            Field_NameSpanish + "=@groupnamespanish" +
            " where " +
            Field_ID + "=@id";
        //-------------------------------------------------------------------------
        private static readonly string DeleteCommand =
            "delete * from " + Table_UserGroup +
            " where " +
            Field_ID + "=@id";
        //-------------------------------------------------------------------------
        private static readonly string SelectCommand =
            "select " +
            Field_ID + ", " +
            Field_Name + ", " +
            Field_NameEnglish + ", " +
            Field_NameSpanish +
            " from " + Table_UserGroup +
            " where " +
            Field_ID + "=@id";
        //-------------------------------------------------------------------------
        //-------------------------------------------------------------------------
        //-------------------------------------------------------------------------
        public static string GetSelectFields(UserGroupFields fields)
        {
            // Builds a table-qualified column list in the fixed order ID, Name, NameEnglish,
            // NameSpanish, the same order GetSelectValues reads.
            string result = string.Empty;
            if ((fields & UserGroupFields.ID) == UserGroupFields.ID)
                result += Field_ID + ", ";
            if ((fields & UserGroupFields.Name) == UserGroupFields.Name)
                result += Field_Name + ", ";
            if ((fields & UserGroupFields.NameEnglish) == UserGroupFields.NameEnglish)
                result += Field_NameEnglish + ", ";
            if ((fields & UserGroupFields.NameSpanish) == UserGroupFields.NameSpanish)
                result += Field_NameSpanish + ", ";

            // Strips the final ", ": Name|NameEnglish yields "[UserGroup].[groupname],
            // [UserGroup].[groupnameEnglish]". With no flag set the string is empty and Remove
            // throws ArgumentOutOfRangeException.
            result = result.Remove(result.Length - 2, 2);
            return result;
        }
        //-------------------------------------------------------------------------
        public static UserGroupRecord GetSelectValues(OleDbDataReader reader, UserGroupFields fields)
        {
            UserGroupRecord UserGroupRecord = new UserGroupRecord();

            // i is the next ordinal and advances only for flagged fields, since && skips
            // IsDBNull(i++) when a flag is clear; a null column still advances i and leaves its
            // property unset.
            int i = 0;
            // The id is read without a null check, so a null id makes GetInt32 throw.
            if ((fields & UserGroupFields.ID) == UserGroupFields.ID)
                UserGroupRecord.Id = reader.GetInt32(i++);
            if ((fields & UserGroupFields.Name) == UserGroupFields.Name && !reader.IsDBNull(i++))
                UserGroupRecord.Name = reader.GetString(i - 1);
            if ((fields & UserGroupFields.NameEnglish) == UserGroupFields.NameEnglish && !reader.IsDBNull(i++))
                UserGroupRecord.NameEnglish = reader.GetString(i - 1);
            if ((fields & UserGroupFields.NameSpanish) == UserGroupFields.NameSpanish && !reader.IsDBNull(i++))
                UserGroupRecord.NameSpanish = reader.GetString(i - 1);

            return UserGroupRecord;
        }
        //-------------------------------------------------------------------------
        public static int Add(OleDbConnection connection, UserGroupRecord userGroupRecord)
        {
            // Takes a new id from CommonFunctions.GetUniqueID before the transaction starts.
            int ID_ = CommonFunctions.GetUniqueID(connection, Table_UserGroup, Field_ID);

            OleDbTransaction trans = connection.BeginTransaction();
            try
            {
                OleDbCommand command = new OleDbCommand(InsertCommand, connection, trans);
                userGroupRecord.Id = ID_;
                command.Parameters.Add(Param_ID, OleDbType.Integer, 0, Field_ID).Value = userGroupRecord.Id;
                // All three name columns receive NameCurrentLanguage, so a new group starts with
                // the same name in each.
                command.Parameters.Add(Param_Name, OleDbType.VarChar, 0, Field_Name).Value = userGroupRecord.NameCurrentLanguage;
                command.Parameters.Add(Param_NameEnglish, OleDbType.VarChar, 0, Field_NameEnglish).Value = userGroupRecord.NameCurrentLanguage;
                command.Parameters.Add(Param_NameSpanish, OleDbType.VarChar, 0, Field_NameSpanish).Value = userGroupRecord.NameCurrentLanguage;
                command.ExecuteNonQuery();
                trans.Commit();
            }
            catch (Exception exc)
            {
                trans.Rollback();
                Common.Common.ShowError(
                    Common.Properties.Resources.Melrevio_ARM_DBAddError + Table_UserGroup,
                    exc);
                // Returns -1 on failure, and the access-right rows below are not created.
                return -1;
            };

            //добавляем запись в таблицу прав доступа
            RightsRecord[] rights = Right.GetRights(connection, RightFields.All);
            // Runs after the group's transaction has committed and outside it, adding one record
            // per right from Right.GetRights, each built from -1, the right's id, the new group id
            // and false.
            foreach (RightsRecord r in rights)
                AccessRight.Add(connection, new AccessRightsRecord(-1, r.Id, ID_, false));


            return ID_;
        }
        //-------------------------------------------------------------------------
        public static void Mod(OleDbConnection connection, UserGroupRecord userGroupRecord)
        {
            OleDbTransaction trans = connection.BeginTransaction();
            try
            {
               
                OleDbCommand command = new OleDbCommand(
                    UpdateCommand,
                    connection,
                    trans
                    );
                // Unlike Add, this writes each language's own name; the parameters follow
                // UpdateCommand's placeholder order, with ID last for the where clause.
                command.Parameters.Add(Param_Name, OleDbType.VarChar, 0, Field_Name).Value = userGroupRecord.Name;
                command.Parameters.Add(Param_NameEnglish, OleDbType.VarChar, 0, Field_NameEnglish).Value = userGroupRecord.NameEnglish;
                command.Parameters.Add(Param_NameSpanish, OleDbType.VarChar, 0, Field_NameSpanish).Value = userGroupRecord.NameSpanish;
                command.Parameters.Add(Param_ID, OleDbType.Integer, 0, Field_ID).Value = userGroupRecord.Id;
                command.ExecuteNonQuery();
                trans.Commit();
            }
            catch (Exception exc)
            {
                trans.Rollback();
                Common.Common.ShowError(
                    Common.Properties.Resources.Melrevio_ARM_DBModError + Table_UserGroup,
                    exc);
            };
        }
        //-------------------------------------------------------------------------
        public static bool Del(OleDbConnection connection,
            UserGroupRecord userGroupRecord)
        {
            // Asks for confirmation in a Yes/No box; any answer other than Yes returns false and
            // deletes nothing.
            if (MessageBox.Show(Common.Properties.Resources.Melrevio_ARM_DBGroupDelToUsersDel,
                Common.Properties.Resources.Melrevio_Common_WarningText, MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                // The group's users are removed first, in their own committed transaction, so a
                // later rollback of the group delete does not bring them back.
                User.DelUsersByGroupID(connection, userGroupRecord.Id);

                OleDbTransaction trans = connection.BeginTransaction();
                try
                {
                    OleDbCommand command = new OleDbCommand(
                        DeleteCommand,
                        connection,
                        trans
                        );
                    command.Parameters.Add(Param_ID, OleDbType.Integer, 0, Field_ID).Value =
                        userGroupRecord.Id;
                    command.ExecuteNonQuery();

                    trans.Commit();
                }
                catch (Exception exc)
                {
                    trans.Rollback();
                    Common.Common.ShowError(
                        Common.Properties.Resources.Melrevio_ARM_DBDelError + Table_UserGroup,
                        exc);
                    return false;
                };

                // True is returned only when the group delete has committed.
                return true;
            }
            else
                return false;
        }
        //-------------------------------------------------------------------------
        public static UserGroupRecord[] GetUserGroups(OleDbConnection connection,
            UserGroupFields fields)
        {
            // Loads all groups with the flagged columns; the same flags go to GetSelectValues so
            // that the ordinals line up.
            string strSQLCommand =
                "select " + GetSelectFields(fields) +
                " from " + Table_UserGroup;

            List<UserGroupRecord> UserGroups = new List<UserGroupRecord>();
            OleDbCommand command = new OleDbCommand(strSQLCommand, connection);
            // ExecuteReader is outside the try, so a query failure throws to the caller rather
            // than being shown.
            OleDbDataReader data = command.ExecuteReader();
            try
            {
                if (data != null)
                    while (data.Read())
                        UserGroups.Add(GetSelectValues(data, fields));
            }
            catch (Exception exc)
            {
                // On a read error, the groups read before it are still returned.
                Common.Common.ShowError(
                    Common.Properties.Resources.Melrevio_ARM_DBSelectError + Table_UserGroup,
                    exc);
            }
            finally
            {
                if (data != null)
                    data.Close();
            }

            return UserGroups.ToArray();
        }
        //-------------------------------------------------------------------------
        public static UserGroupRecord GetUserGroupByID(OleDbConnection connection, int id)
        {
            // Stays null when no row has the id or when reading fails.
            UserGroupRecord userGroupRecord = null;
            try
            {
                OleDbCommand command = new OleDbCommand(SelectCommand, connection);
                command.Parameters.Add(Param_ID, OleDbType.Integer, 0, Field_ID).Value = id;
                OleDbDataReader data = command.ExecuteReader();
                try
                {
                    if (data != null)
                        if (data.Read())
                        {
                            // Reads by ordinal in SelectCommand's order; a null name column makes
                            // GetString throw, the catch reports it, and null is returned.
                            userGroupRecord = new UserGroupRecord
                            {
                                Id = data.GetInt32(0),
                                Name = data.GetString(1),
                                NameEnglish = data.GetString(2),
                                NameSpanish = data.GetString(3),
                            };
                        }
                }
                finally
                {
                    if (data != null)
                        data.Close();
                }
            }
            catch (Exception exc)
            {
                Common.Common.ShowError(
                    Common.Properties.Resources.Melrevio_ARM_DBSelectError + Table_UserGroup,
                    exc);
            };

            return userGroupRecord;
        }
        //-------------------------------------------------------------------------
        public static DataTable GetEditTable(OleDbConnection connection, UserGroupFields fields)
        {
            // SetParams maps parameters to columns named id, groupname, groupnameEnglish and
            // groupnameSpanish, so a table passed back to UpdateTable needs those column names.
            string selectCommand =
                "select " + GetSelectFields(fields) +
                " from " + Table_UserGroup;

            OleDbDataAdapter data = new OleDbDataAdapter(selectCommand, connection);
            DataTable dataTable = new DataTable();
            data.Fill(dataTable);
            return dataTable;
        }
        //-------------------------------------------------------------------------
        public static void UpdateTable(OleDbConnection connection, DataTable dataTable)
        {
            // All inserts, updates and deletes in dataTable run in one transaction, so they commit
            // together or all roll back.
            OleDbTransaction trans = connection.BeginTransaction();
            try
            {
                OleDbDataAdapter data = new OleDbDataAdapter();

                // Create the INSERT Command
                OleDbCommand insertCommand = new OleDbCommand(
                    InsertCommand,
                    connection,
                    trans
                    );
                SetParams(ref insertCommand, CommandType.CommandTypeInsert);

                OleDbCommand updateCommand = new OleDbCommand(
                    UpdateCommand,
                    connection,
                    trans
                    );
                SetParams(ref updateCommand, CommandType.CommandTypeUpdate);

                OleDbCommand deleteCommand = new OleDbCommand(
                    DeleteCommand,
                    connection,
                    trans
                    );
                SetParams(ref deleteCommand, CommandType.CommandTypeDelete);

                data.InsertCommand = insertCommand;
                data.UpdateCommand = updateCommand;
                data.DeleteCommand = deleteCommand;

                dataTable.TableName = Table_UserGroup;
                // The adapter picks the insert, update or delete command for each row from its
                // RowState and takes parameter values from that row through the source columns.
                data.Update(dataTable);

                trans.Commit();
            }
            catch (Exception exc)
            {
                trans.Rollback();
                Common.Common.ShowError(
                    Common.Properties.Resources.Melrevio_ARM_DBSaveError + Table_UserGroup,
                    exc);
            };

        }
        //-------------------------------------------------------------------------
        public static void SetParams(ref OleDbCommand command, CommandType commandType)
        {
            // Clearing first keeps repeated calls from stacking parameters; source columns are the
            // bare field names, so "[UserGroup].[groupnameEnglish]" becomes "groupnameEnglish".
            command.Parameters.Clear();
            switch (commandType)
            {
                case CommandType.CommandTypeSelect: break;
                case CommandType.CommandTypeInsert:
                    {
                        command.Parameters.Add(Param_ID, OleDbType.Integer, 0, Field_ID.Split('.')[1].Trim('[', ']'));
                        command.Parameters.Add(Param_Name, OleDbType.VarChar, 0, Field_Name.Split('.')[1].Trim('[', ']'));
                        command.Parameters.Add(Param_NameEnglish, OleDbType.VarChar, 0, Field_NameEnglish.Split('.')[1].Trim('[', ']'));
                        command.Parameters.Add(Param_NameSpanish, OleDbType.VarChar, 0, Field_NameSpanish.Split('.')[1].Trim('[', ']'));
                        break;
                    };
                // Same order as UpdateCommand's placeholders, with ID last for the where clause.
                case CommandType.CommandTypeUpdate:
                    {
                        command.Parameters.Add(Param_Name, OleDbType.VarChar, 0, Field_Name.Split('.')[1].Trim('[', ']'));
                        command.Parameters.Add(Param_NameEnglish, OleDbType.VarChar, 0, Field_NameEnglish.Split('.')[1].Trim('[', ']'));
                        command.Parameters.Add(Param_NameSpanish, OleDbType.VarChar, 0, Field_NameSpanish.Split('.')[1].Trim('[', ']'));
                        command.Parameters.Add(Param_ID, OleDbType.Integer, 0, Field_ID.Split('.')[1].Trim('[', ']'));
                        break;
                    };
                case CommandType.CommandTypeDelete:
                    {
                        command.Parameters.Add(Param_ID, OleDbType.Integer, 0, Field_ID.Split('.')[1].Trim('[', ']'));
                        break;
                    };
            }
        }
    }
}
