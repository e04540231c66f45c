/*
 * Reads and writes rows of the Users table through OLE DB, mapping each row to a UserRecord of id,
 * name, password and group id. Add, Mod, Del and DelUsersByGroupID each begin their own
 * transaction, so the connection must be open with no transaction pending. Passwords are stored
 * XOR-encrypted with Common.Cryptography.KeyValue: writes encode the password's Unicode bytes and
 * turn each byte into one char, and reads reverse that. The list methods pass the same UserFileds
 * flags to GetSelectFields and GetSelectValues so that column positions line up. Failures go to
 * Common.Common.ShowError, except in Find and FindByName, which return null.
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
    /// Static-only data access; every member works on the connection passed in and keeps no
    /// per-instance state.
    /// </summary>
    public class User
    {
        /// <summary>
        /// The Field_ values and command strings are built from this at type initialization, so
        /// reassigning it later changes none of them.
        /// </summary>
        public static string Table_User = "[Users]";
        /// <summary>
        /// Fields are table-qualified, as in "[Users].[id]"; code that needs the bare column splits
        /// on '.' and takes index 1, so field names must not contain a dot.
        /// </summary>
        public static string Field_ID = Table_User + ".[id]";
        public static string Field_Name = Table_User + ".[username]";
        public static string Field_Password = Table_User + ".[password]";
        public static string Field_GroupID = Table_User + ".[groupid]";

        /// <summary>
        /// The OLE DB provider binds parameters by position, not by these names, so each command
        /// adds its parameters in the order its SQL text uses them.
        /// </summary>
        private const string Param_ID = "@id";
        private const string Param_Name = "@username";
        private const string Param_Password = "@password";
        private const string Param_GroupID = "@groupid";
        //------------------------------------------------------------------
        private static readonly string InsertCommand =
            "insert into " + Table_User +
            " (" + Field_ID.Split('.')[1] +
            "," + Field_Name.Split('.')[1] +
            "," + Field_Password.Split('.')[1] +
            "," + Field_GroupID.Split('.')[1] +
            ") values (@id,@username,@password,@groupid)";
        //-------------------------------------------------------------------------
        private static readonly string UpdateCommand =
            "update " + Table_User +
            " set " +
            Field_Name + "=@username, " +
            Field_Password + "=@password, " +
            Field_GroupID + "=@groupid" +
            " where " +
            Field_ID + "=@id";
        //-------------------------------------------------------------------------
        private static readonly string DeleteCommand =
            "delete * from " + Table_User +
            " where " +
            Field_ID + "=@id";
        //-------------------------------------------------------------------------
        private static readonly string SelectCommand =
            "select " +
            Field_ID + ", " +
            Field_Name + ", " +
            Field_Password + ", " +
            Field_GroupID +
            " from " + Table_User +
            " where " +
            Field_ID + "=@id";
        //-------------------------------------------------------------------------
        private static readonly string DeleteByGroupCommand =
            "delete * from " + Table_User +
            " where " +
            Field_GroupID + "=@groupid";
        //-------------------------------------------------------------------------
        private static readonly string FindUserByNameAndPassCommand =
            "select " +
            Field_ID + ", " +
            Field_Name + ", " +
            Field_Password + ", " +
            Field_GroupID +
            " from " + Table_User +
            " where " +
            Field_Name + "=@username" +
            " and " +
            Field_Password + "=@password";
        //-------------------------------------------------------------------------
        private static readonly string FindUserByNameCommand =
            "select " +
            Field_ID + ", " +
            Field_Name + ", " +
            Field_Password + ", " +
            Field_GroupID +
            " from " + Table_User +
            " where " +
            Field_Name + "=@username";
        //-------------------------------------------------------------------------
        //-------------------------------------------------------------------------
        //-------------------------------------------------------------------------
        public static string GetSelectFields(UserFileds fields)
        {
            // Builds a comma-separated, table-qualified column list in the fixed order ID, Name,
            // Password, GroupID, which is the order GetSelectValues reads.
            string result = string.Empty;
            if ((fields & UserFileds.ID) == UserFileds.ID)
                result += Field_ID + ", ";
            if ((fields & UserFileds.Name) == UserFileds.Name)
                result += Field_Name + ", ";
            if ((fields & UserFileds.Password) == UserFileds.Password)
                result += Field_Password + ", ";
            if ((fields & UserFileds.GroupID) == UserFileds.GroupID)
                result += Field_GroupID + ", ";
    
            // Drops the trailing ", ": with ID|Name the string "[Users].[id], [Users].[username],
            // " becomes "[Users].[id], [Users].[username]". If no flag is set, the string is
            // empty, Remove gets a start of -2 and throws ArgumentOutOfRangeException.
            result = result.Remove(result.Length - 2, 2);
            return result;
        }
        //-------------------------------------------------------------------------
        public static UserRecord GetSelectValues(OleDbDataReader reader, UserFileds fields)
        {
            // Maps the reader's current row into a new UserRecord; only flagged fields are set,
            // and the rest keep their defaults.
            UserRecord userRecord = new UserRecord();
    
            // i is the next column ordinal and advances only for flagged fields, because && skips
            // the IsDBNull(i++) call when a flag is clear; with Name|GroupID, Name reads column 0
            // and GroupID reads column 1.
            int i = 0;
            // The id is read without a null check, so a null id makes GetInt32 throw.
            if ((fields & UserFileds.ID) == UserFileds.ID)
                userRecord.Id = reader.GetInt32(i++);
            // IsDBNull(i++) tests the column and then advances, so the value is read at i - 1; a
            // null column still advances i and leaves its property unset.
            if ((fields & UserFileds.Name) == UserFileds.Name && !reader.IsDBNull(i++))
                userRecord.Name = reader.GetString(i - 1);
            // Recovers the password by XORing the stored string with KeyValue and reading the
            // resulting bytes as Unicode chars.
            if ((fields & UserFileds.Password) == UserFileds.Password && !reader.IsDBNull(i++))
                userRecord.Password = new string(System.Text.Encoding.Unicode.GetChars(Common.Cryptography.XOR_Crypt(
                    reader.GetString(i - 1),
                    Common.Cryptography.KeyValue)));
            if ((fields & UserFileds.GroupID) == UserFileds.GroupID && !reader.IsDBNull(i++))
                userRecord.GroupId = reader.GetInt32(i - 1);
    
            return userRecord;
        }
        //-------------------------------------------------------------------------
        public static int Add(OleDbConnection connection, UserRecord userRecord)
        {
            // The new id comes from CommonFunctions.GetUniqueID and is taken before the
            // transaction begins.
            int ID_ = CommonFunctions.GetUniqueID(connection, Table_User, Field_ID);
    
            OleDbTransaction trans = connection.BeginTransaction();
            try
            {
                // The command is bound to trans because a command on a connection with a pending
                // transaction must be enlisted in it, or ExecuteNonQuery throws.
                OleDbCommand command = new OleDbCommand(
                    InsertCommand,
                    connection,
                    trans
                    );
                // The record receives the new id before the insert runs, so it keeps that id even
                // if the insert later rolls back.
                userRecord.Id = ID_;
                // Parameters are added in the order of InsertCommand's placeholders, since the
                // provider matches them by position.
                command.Parameters.Add(Param_ID, OleDbType.Integer, 0, Field_ID).Value = userRecord.Id;
                command.Parameters.Add(Param_Name, OleDbType.VarChar, 0, Field_Name).Value = userRecord.Name;
                // Stores the password as one char per XORed byte of its Unicode encoding; Find and
                // FindByName undo this with CharToByte.
                command.Parameters.Add(Param_Password, OleDbType.VarChar, 0, Field_Password).Value =
                    new string(Array.ConvertAll(
                    Common.Cryptography.XOR_Crypt(System.Text.Encoding.Unicode.GetBytes(userRecord.Password), Common.Cryptography.KeyValue)
                    , new Converter<byte, char>(CommonFunctions.ByteToChar)));
                command.Parameters.Add(Param_GroupID, OleDbType.Integer, 0, Field_GroupID).Value = userRecord.GroupId;
                command.ExecuteNonQuery();

                trans.Commit();
            }
            catch (Exception exc)
            {
                // The insert is discarded and the error is shown rather than thrown, so the return
                // value alone does not tell the caller whether it failed.
                trans.Rollback();
                Common.Common.ShowError(
                    Common.Properties.Resources.Melrevio_ARM_DBAddError + Table_User,
                    exc);
            };
            // ID_ is returned whether or not the insert committed.
            return ID_;
        }
        //-------------------------------------------------------------------------
        public static void Mod(OleDbConnection connection, UserRecord userRecord)
        {
            // Overwrites the name, password and group id of the row whose id equals userRecord.Id;
            // the record must hold the plain password, because it is encrypted again here.
            OleDbTransaction trans = connection.BeginTransaction();
            try
            {
                OleDbCommand command = new OleDbCommand(
                    UpdateCommand,
                    connection,
                    trans
                    );
                // Name, Password, GroupID and then ID follow the placeholder order of
                // UpdateCommand; moving ID first would bind values to the wrong columns.
                command.Parameters.Add(Param_Name, OleDbType.VarChar, 0, Field_Name).Value = userRecord.Name;
                command.Parameters.Add(Param_Password, OleDbType.VarChar, 0, Field_Password).Value =
                    new string(Array.ConvertAll(
                    Common.Cryptography.XOR_Crypt(System.Text.Encoding.Unicode.GetBytes(userRecord.Password), Common.Cryptography.KeyValue)
                    , new Converter<byte, char>(CommonFunctions.ByteToChar)));
                command.Parameters.Add(Param_GroupID, OleDbType.Integer, 0, Field_GroupID).Value = userRecord.GroupId;
                command.Parameters.Add(Param_ID, OleDbType.Integer, 0, Field_ID).Value = userRecord.Id;
                command.ExecuteNonQuery();

                trans.Commit();
            }
            catch (Exception exc)
            {
                trans.Rollback();
                Common.Common.ShowError(
                    Common.Properties.Resources.Melrevio_ARM_DBModError + Table_User,
                    exc);
            };
        }
        //-------------------------------------------------------------------------
        public static void Del(OleDbConnection connection, UserRecord userRecord)
        {
            // Deletes only the row whose id equals userRecord.Id, and reads nothing else from the
            // record; if no row matches, nothing is deleted and no error is raised.
            OleDbTransaction trans = connection.BeginTransaction();
            try
            {
                OleDbCommand command = new OleDbCommand(
                    DeleteCommand,
                    connection,
                    trans
                    );
                command.Parameters.Add(Param_ID, OleDbType.Integer, 0, Field_ID).Value =
                    userRecord.Id;
                command.ExecuteNonQuery();

                trans.Commit();
            }
            catch (Exception exc)
            {
                trans.Rollback();
                Common.Common.ShowError(
                    Common.Properties.Resources.Melrevio_ARM_DBDelError + Table_User,
                    exc);
            };
        }
        //-------------------------------------------------------------------------
        public static void DelUsersByGroupID(OleDbConnection connection, int groupid)
        {
            // Deletes every user whose group id matches; UserGroup.Del calls this before it
            // removes the group itself.
            OleDbTransaction trans = connection.BeginTransaction();
            try
            {
                OleDbCommand command = new OleDbCommand(
                    DeleteByGroupCommand,
                    connection,
                    trans
                    );
                command.Parameters.Add(Param_GroupID, OleDbType.Integer, 0, Field_GroupID).Value =
                    groupid;
                command.ExecuteNonQuery();

                trans.Commit();
            }
            catch (Exception exc)
            {
                trans.Rollback();
                Common.Common.ShowError(
                    Common.Properties.Resources.Melrevio_ARM_DBDelError + Table_User,
                    exc);
            };

        }
        //-------------------------------------------------------------------------
        public static UserRecord[] GetUsers(OleDbConnection connection, UserFileds fields)
        {
            // Loads all users with the flagged columns, one UserRecord per row, in the order the
            // provider returns them.
            string strSQLCommand;
    
            strSQLCommand = "select " + GetSelectFields(fields) +
                " from " + Table_User;
    
            List<UserRecord> Users = new List<UserRecord>();
            OleDbCommand command = new OleDbCommand(strSQLCommand, connection);
            // ExecuteReader runs before the try, so a failing query throws to the caller instead
            // of reaching ShowError.
            OleDbDataReader data = command.ExecuteReader();
            try
            {
                if (data != null)
                    while (data.Read())
                        Users.Add(GetSelectValues(data, fields));
            }
            catch (Exception exc)
            {
                // An error while reading shows a message, and the rows read before it are still
                // returned.
                Common.Common.ShowError(
                    Common.Properties.Resources.Melrevio_ARM_DBSelectError + Table_User,
                    exc);
            }
            finally
            {
                if (data != null)
                    data.Close();
            }
            return Users.ToArray();
        }
        //-------------------------------------------------------------------------
        public static UserRecord[] GetUsersByGroupID(OleDbConnection connection, UserFileds fields,
            int GroupID)
        {
            string strSQLCommand;
    
            // GroupID is an int, so it is appended to the SQL as decimal digits rather than passed
            // as a parameter; for example, 3 gives "where [Users].[groupid]=3".
            strSQLCommand = "select " + GetSelectFields(fields) +
                " from " + Table_User +
                " where " + Field_GroupID + "=" + GroupID;
    
            List<UserRecord> User = new List<UserRecord>();
            OleDbCommand command = new OleDbCommand(strSQLCommand, connection);
            OleDbDataReader data = command.ExecuteReader();
            try
            {
                if (data != null)
                    while (data.Read())
                        User.Add(GetSelectValues(data, fields));
            }
            catch (Exception exc)
            {
                Common.Common.ShowError(
                    Common.Properties.Resources.Melrevio_ARM_DBSelectError + Table_User,
                    exc);
            }
            finally
            {
                if (data != null)
                    data.Close();
            }

            return User.ToArray();
        }
        //-------------------------------------------------------------------------
        public static UserRecord GetUserByID(OleDbConnection connection, int id)
        {
            // Stays null when no row has the id or when reading fails.
            UserRecord userRecord = null;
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
                            // Reads all four columns by ordinal in SelectCommand's order. A null
                            // name, password or group id makes its Get call throw, which the outer
                            // catch reports, and null is returned.
                            userRecord = new UserRecord
                            {
                                Id = data.GetInt32(0),
                                Name = data.GetString(1),
                                Password = new string(System.Text.Encoding.Unicode.GetChars(Common.Cryptography.XOR_Crypt(
                                    data.GetString(2),
                                    Common.Cryptography.KeyValue))),
                                GroupId = data.GetInt32(3)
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
                    Common.Properties.Resources.Melrevio_ARM_DBSelectError + Table_User,
                    exc);
            };
            
            

            return userRecord;
        }
        //-------------------------------------------------------------------------
        public static DataTable GetEditTable(OleDbConnection connection, UserFileds fields)
        {
            // Fills an untyped DataTable with the flagged columns for editing. SetParams maps
            // parameters to columns named id, username, password and groupid, so a table passed
            // back to UpdateTable needs those column names.
            string insertCommand =
                "select " + GetSelectFields(fields) 
                + " from " + Table_User;

            OleDbDataAdapter data = new OleDbDataAdapter(insertCommand, connection);
            DataTable dataTable = new DataTable();
            data.Fill(dataTable);
            return dataTable;
        }
        //-------------------------------------------------------------------------
        public static void UpdateTable(OleDbConnection connection, DataTable dataTable)
        {
            // Writes every added, changed and deleted row of dataTable in one transaction, so all
            // changes commit together or all roll back.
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
                // SetParams attaches parameters whose source columns tell the adapter which
                // DataTable column feeds each placeholder.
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

                dataTable.TableName = Table_User;
                // The adapter runs the insert, update or delete command for each row according to
                // its RowState; unchanged rows are skipped.
                data.Update(dataTable);

                trans.Commit();
            }
            catch (Exception exc)
            {
                trans.Rollback();
                Common.Common.ShowError(
                    Common.Properties.Resources.Melrevio_ARM_DBSaveError + Table_User,
                    exc);
            };

        }
        //-------------------------------------------------------------------------
        public static void SetParams(ref OleDbCommand command, CommandType commandType)
        {
            // Clearing first keeps repeated calls from stacking parameters. Each source column is
            // the bare field name, so "[Users].[id]" splits to "[id]" and is trimmed to "id".
            command.Parameters.Clear();
            switch (commandType)
            {
                // Select commands take no parameters, so the list stays empty.
                case CommandType.CommandTypeSelect: break;
                case CommandType.CommandTypeInsert:
                    {
                        command.Parameters.Add(Param_ID, OleDbType.Integer, 0, Field_ID.Split('.')[1].Trim('[', ']'));
                        command.Parameters.Add(Param_Name, OleDbType.VarChar, 0, Field_Name.Split('.')[1].Trim('[', ']'));
                        command.Parameters.Add(Param_Password, OleDbType.VarChar, 0, Field_Password.Split('.')[1].Trim('[', ']'));
                        command.Parameters.Add(Param_GroupID, OleDbType.Integer, 0, Field_GroupID.Split('.')[1].Trim('[', ']'));
                        break;
                    };
                // Same order as UpdateCommand's placeholders, with ID last for the where clause.
                case CommandType.CommandTypeUpdate:
                    {
                        command.Parameters.Add(Param_Name, OleDbType.VarChar, 0, Field_Name.Split('.')[1].Trim('[', ']'));
                        command.Parameters.Add(Param_Password, OleDbType.VarChar, 0, Field_Password.Split('.')[1].Trim('[', ']'));
                        command.Parameters.Add(Param_GroupID, OleDbType.Integer, 0, Field_GroupID.Split('.')[1].Trim('[', ']'));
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
        //-------------------------------------------------------------------------
        public static UserRecord Find(OleDbConnection connection, string name, string password)
        {
            // Returns the user only if the stored name matches ignoring case and the decrypted
            // stored password equals password exactly; otherwise, or on any error, it returns
            // null.
            UserRecord userRecord = null;
            try
            {
                OleDbCommand command = new OleDbCommand(FindUserByNameAndPassCommand, connection);
                command.Parameters.Add(Param_Name, OleDbType.VarChar, 0, Field_Name).Value = name;
                // Encodes the given password the same way Add does, so the query can compare it
                // with the stored string.
                command.Parameters.Add(Param_Password, OleDbType.VarChar, 0, Field_Password).Value =
                    new string(Array.ConvertAll(
                    Common.Cryptography.XOR_Crypt(System.Text.Encoding.Unicode.GetBytes(password), Common.Cryptography.KeyValue)
                    , new Converter<byte, char>(CommonFunctions.ByteToChar)));
                // Only the first matching row is examined.
                OleDbDataReader data = command.ExecuteReader();
                try
                {
                    if (data != null)
                        if (data.Read())
                        {
                            string name1 = data.GetString(1);
                            // Turns each stored char back into a byte with CharToByte, XORs the
                            // bytes with KeyValue and decodes them as Unicode to recover the plain
                            // password.
                            string password1 = new string(System.Text.Encoding.Unicode.GetChars(Common.Cryptography.XOR_Crypt(
                                    Array.ConvertAll(
                                    data.GetString(2).ToCharArray(),
                                    new Converter<char, byte>(CommonFunctions.CharToByte)),
                                    Common.Cryptography.KeyValue)));
                            
                            // A second check in code: the name is compared case-insensitively
                            // through ToLower, and the password is compared exactly.
                            if (password != null && 
                                name1 != null &&
                                name1.ToLower().Equals(name.ToLower()) &&                                
                                password1 == password)
                            {
                                userRecord = new UserRecord
                                {
                                    Id = data.GetInt32(0),
                                    Name = name1,
                                    Password = password1,
                                    GroupId = data.GetInt32(3)
                                };
                            }
                        }
                }
                finally
                {
                    if (data != null)
                        data.Close();
                }

            }
            catch
            {
                // Any exception, including a failed query, yields null and shows no message.
                return null;
            };

            return userRecord;
        }
        //-------------------------------------------------------------------------

        public static UserRecord FindByName(OleDbConnection connection, string name)
        {
            // Looks up a user by name alone and returns the record with its decrypted password, or
            // null if no row is found or an error occurs.
            UserRecord userRecord = null;
            try
            {
                OleDbCommand command = new OleDbCommand(FindUserByNameCommand, connection);
                command.Parameters.Add(Param_Name, OleDbType.VarChar, 0, Field_Name).Value = name;
                OleDbDataReader data = command.ExecuteReader();
                try
                {
                    if (data != null)
                        if (data.Read())
                        {
                            string name1 = data.GetString(1);
                            string password1 = new string(System.Text.Encoding.Unicode.GetChars(Common.Cryptography.XOR_Crypt(
                                    Array.ConvertAll(
                                    data.GetString(2).ToCharArray(),
                                    new Converter<char, byte>(CommonFunctions.CharToByte)),
                                    Common.Cryptography.KeyValue)));

                            // Compares names case-insensitively through ToLower; a null name
                            // throws here, and the catch then returns null.
                            if (name1.ToLower().Equals(name.ToLower()))
                            {
                                userRecord = new UserRecord
                                {
                                    Id = data.GetInt32(0),
                                    Name = name1,
                                    Password = password1,
                                    GroupId = data.GetInt32(3)
                                };
                            }
                        }
                }
                finally
                {
                    if (data != null)
                        data.Close();
                }

            }
            catch
            {
                return null;
            };
            return userRecord;
        }

    }
}
