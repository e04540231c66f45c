/*
 * Reads and writes rows of the AccessRight table, each linking a right id to a user group id with
 * a boolean access flag. Single-record methods bind an AccessRightsRecord to prebuilt SQL; list
 * methods select the columns chosen by AccessRightFields through GetSelectFields and map rows back
 * with GetSelectValues in the same order; UpdateTable saves an edited DataTable with adapter
 * commands from SetParams. Records keep the loaded flag in OldAccess, so UpdateChanges writes back
 * only those whose Access changed. AddDefaultRightsForUserGroup gives a group one denied entry per
 * right read from Right. Caught errors go to ShowError and are not rethrown.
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
    /// All members are static and every method takes the connection to use.
    /// </summary>
    public class AccessRight
    {
        /// <summary>
        /// Fields are qualified, e.g. "[AccessRight].[rightid]"; Split on '.' with element 1 yields
        /// the bare "[rightid]" used in the insert column list.
        /// </summary>
        public static string Table_AccessRight = "[AccessRight]";
        public static string Field_ID = (Table_AccessRight + ".[id]");
        public static string Field_RightID = (Table_AccessRight + ".[rightid]");
        public static string Field_UserGroupID = (Table_AccessRight + ".[usergroupid]");
        public static string Field_Access = (Table_AccessRight + ".[access]");
        /// <summary>
        /// Column and placeholder order id, rightid, usergroupid, access matches the order in which
        /// Add, AddDefaultRightsForUserGroup and SetParams add parameters, since OleDb binds them
        /// by position.
        /// </summary>
        private static readonly string InsertCommand = string.Concat(new object[] { "insert into ", Table_AccessRight, " (", Field_ID.Split(new char[] { '.' })[1], ",", Field_RightID.Split(new char[] { '.' })[1], ",", Field_UserGroupID.Split(new char[] { '.' })[1], ",", Field_Access.Split(new char[] { '.' })[1], ") values (@id,@rightid,@usergroupid,@access)" });
        private const string Param_Access = "@access";
        private const string Param_ID = "@id";
        private const string Param_RightID = "@rightid";
        private const string Param_UserGroupID = "@usergroupid";
        /// <summary>
        /// Used only by GetAccessRightsByGroupIDForRightGroup, whose filter reaches into the Right
        /// table.
        /// </summary>
        private const string Param_RightGroupID = "@rightgroupid";
        private static readonly string SelectCommand = string.Concat(new object[] { "select ", Field_ID, ", ", Field_RightID, ", ", Field_UserGroupID, ", ", Field_Access, " from ", Table_AccessRight, " where ", Field_ID, "=@id" });
        private static readonly string UpdateCommand = string.Concat(new object[] { "update ", Table_AccessRight, " set ", Field_RightID, "=@rightid, ", Field_UserGroupID, "=@usergroupid, ", Field_Access, "=@access where ", Field_ID, "=@id" });
        private static readonly string DeleteCommand = string.Concat(new object[] { "delete * from ", Table_AccessRight, " where ", Field_ID, "=@id" });

        /// <summary>
        /// Creates one AccessRight row for every right returned by Right.GetRights, with access
        /// false for usergroupid. The rights are read before the transaction begins. All inserts
        /// share one transaction, so a failure on any right rolls back the rows already inserted
        /// for the group, and the error is reported.
        /// </summary>
        public static void AddDefaultRightsForUserGroup(OleDbConnection connection, int usergroupid)
        {
            RightsRecord[] rights = Right.GetRights(connection, RightFields.All);
            OleDbTransaction dbTransaction = connection.BeginTransaction();
            try
            {
                OleDbCommand cmd = new OleDbCommand(InsertCommand, connection, dbTransaction);
                foreach (RightsRecord right in rights)
                {
                    // The command is reused, so its parameters are cleared and rebuilt for each
                    // right in placeholder order.
                    cmd.Parameters.Clear();
                    // A fresh id is requested for each row just before it is inserted.
                    cmd.Parameters.Add(Param_ID, OleDbType.Integer, 0, Field_ID).Value = CommonFunctions.GetUniqueID(connection, Table_AccessRight, Field_ID);
                    cmd.Parameters.Add(Param_RightID, OleDbType.Integer, 0, Field_RightID).Value = right.Id;
                    cmd.Parameters.Add(Param_UserGroupID, OleDbType.Integer, 0, Field_UserGroupID).Value = usergroupid;
                    cmd.Parameters.Add(Param_Access, OleDbType.Boolean, 0, Field_Access).Value = false;
                    cmd.ExecuteNonQuery();
                }
                dbTransaction.Commit();
            }
            catch (Exception ex)
            {
                dbTransaction.Rollback();
                Common.Common.ShowError(Resources.Melrevio_ARM_DBAddError + Table_AccessRight, ex);
            }
        }

        /// <summary>
        /// Inserts accessRightRecord under a newly generated id, stores that id in the record and
        /// returns it. On failure the insert is rolled back and reported, and the generated id is
        /// still returned.
        /// </summary>
        public static int Add(OleDbConnection connection, AccessRightsRecord accessRightRecord)
        {
            int newid = CommonFunctions.GetUniqueID(connection, Table_AccessRight, Field_ID);

            OleDbTransaction dbTransaction = connection.BeginTransaction();
            try
            {
                OleDbCommand dbCommand = new OleDbCommand(InsertCommand, connection, dbTransaction);

                accessRightRecord.ID = newid;

                dbCommand.Parameters.Add(Param_ID, OleDbType.Integer, 0, Field_ID).Value = accessRightRecord.ID;
                dbCommand.Parameters.Add(Param_RightID, OleDbType.Integer, 0, Field_RightID).Value = accessRightRecord.RightID;
                dbCommand.Parameters.Add(Param_UserGroupID, OleDbType.Integer, 0, Field_UserGroupID).Value = accessRightRecord.UserGroupID;
                dbCommand.Parameters.Add(Param_Access, OleDbType.Boolean, 0, Field_Access).Value = accessRightRecord.Access;

                dbCommand.ExecuteNonQuery();
                dbTransaction.Commit();
            }
            catch (Exception ex)
            {
                dbTransaction.Rollback();
                Common.Common.ShowError(Resources.Melrevio_ARM_DBAddError + Table_AccessRight, ex);
            }
            return newid;
        }

        /// <summary>
        /// Returns the row with the given id, or null when none matches or reading fails; a DBNull
        /// column makes a Get call throw, leaving record null.
        /// </summary>
        public static AccessRightsRecord GetAccessRightByID(OleDbConnection connection, int id)
        {
            AccessRightsRecord record = null;
            try
            {
                OleDbCommand command = new OleDbCommand(SelectCommand, connection);
                command.Parameters.Add(Param_ID, OleDbType.Integer, 0, Field_ID).Value = id;
                OleDbDataReader oleDbDataReader = command.ExecuteReader();
                try
                {
                    if (oleDbDataReader != null)
                        if (oleDbDataReader.Read())
                        {
                            record = new AccessRightsRecord
                            {
                                ID = oleDbDataReader.GetInt32(0),
                                RightID = oleDbDataReader.GetInt32(1),
                                UserGroupID = oleDbDataReader.GetInt32(2),
                                Access = oleDbDataReader.GetBoolean(3)
                            };
                            // Starting with OldAccess equal to Access makes a freshly read record
                            // count as unchanged for UpdateChanges.
                            record.OldAccess = record.Access;
                        }
                }
                finally
                {
                    if (oleDbDataReader != null)
                        oleDbDataReader.Close();
                }
            }
            catch (Exception ex)
            {
                Common.Common.ShowError(Resources.Melrevio_ARM_DBSelectError + Table_AccessRight, ex);
            }

            return record;
        }

        /// <summary>
        /// Returns the requested columns of every row belonging to one user group. The group id
        /// travels as a parameter rather than being placed into the SQL text. Rows read before an
        /// error are returned; an error from ExecuteReader reaches the caller.
        /// </summary>
        public static AccessRightsRecord[] GetAccessRightsByGroupID(OleDbConnection connection, AccessRightFields fields, int usergroupid)
        {
            string sqlString = "select " + GetSelectFields(fields) + " from " + Table_AccessRight + " where " + Field_UserGroupID + "=" + Param_UserGroupID;
            List<AccessRightsRecord> recordList = new List<AccessRightsRecord>();
            OleDbCommand cmd = new OleDbCommand(sqlString, connection);
            cmd.Parameters.Add(Param_UserGroupID, OleDbType.Integer).Value = usergroupid;
            OleDbDataReader reader = cmd.ExecuteReader();
            try
            {
                if (reader != null)
                    while (reader.Read())
                        recordList.Add(GetSelectValues(reader, fields));
            }
            catch (Exception ex)
            {
                Common.Common.ShowError(Resources.Melrevio_ARM_DBSelectError + Table_AccessRight, ex);
            }
            finally
            {
                if (reader != null)
                    reader.Close();
            }
            return recordList.ToArray();
        }

        /// <summary>
        /// Returns the requested columns of the group's access rows whose right belongs to
        /// rightgroupid, by matching AccessRight.rightid to Right.id and filtering on Right's right
        /// group column. The select list from GetSelectFields is table-qualified, which keeps
        /// column names unambiguous across the tables in the from clause.
        /// </summary>
        public static AccessRightsRecord[] GetAccessRightsByGroupIDForRightGroup(OleDbConnection connection, AccessRightFields fields, int usergroupid, int rightgroupid)
        {
            string sqlString = "select " + GetSelectFields(fields)
                             + " from " + Table_AccessRight + ", " + UserGroup.Table_UserGroup + ", " + RightGroup.Table_RightGroup + ", " + Right.Table_Right
                             + " where " + Field_UserGroupID + "=" + Param_UserGroupID
                             + " and " + Field_RightID + "=" + Right.Field_ID
                             + " and " + Right.Field_RightGroupID + "=" + Param_RightGroupID;
            List<AccessRightsRecord> recordList = new List<AccessRightsRecord>();
            OleDbCommand cmd = new OleDbCommand(sqlString, connection);
            // Parameters are added in the order their placeholders appear in the where clause:
            // user group first, then right group.
            cmd.Parameters.Add(Param_UserGroupID, OleDbType.Integer).Value = usergroupid;
            cmd.Parameters.Add(Param_RightGroupID, OleDbType.Integer).Value = rightgroupid;
            OleDbDataReader reader = cmd.ExecuteReader();
            try
            {
                if (reader != null)
                    while (reader.Read())
                        recordList.Add(GetSelectValues(reader, fields));
            }
            catch (Exception ex)
            {
                Common.Common.ShowError(Resources.Melrevio_ARM_DBSelectError + Table_AccessRight, ex);
            }
            finally
            {
                if (reader != null)
                    reader.Close();
            }
            return recordList.ToArray();
        }

        /// <summary>
        /// Fills a DataTable with the requested columns of every row for editing and saving through
        /// UpdateTable; nothing is caught here.
        /// </summary>
        public static DataTable GetEditTable(OleDbConnection connection, AccessRightFields fields)
        {
            OleDbDataAdapter odda = new OleDbDataAdapter("select " + GetSelectFields(fields) + " from " + Table_AccessRight, connection);

            DataTable dt = new DataTable();

            odda.Fill(dt);
            return dt;
        }

        /// <summary>
        /// Reads every row into records holding only the requested fields; rows read before an
        /// error are returned.
        /// </summary>
        public static AccessRightsRecord[] GetAccessRights(OleDbConnection connection, AccessRightFields fields)
        {
            string sqlString = "select " + GetSelectFields(fields) + " from " + Table_AccessRight;
            List<AccessRightsRecord> recordList = new List<AccessRightsRecord>();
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
                Common.Common.ShowError(Resources.Melrevio_ARM_DBSelectError + Table_AccessRight, ex);
            }
            finally
            {
                if (reader != null)
                    reader.Close();
            }
            return recordList.ToArray();
        }

        /// <summary>
        /// Same pattern as the menu version: AccessRightFields.RightID|Access yields
        /// "[AccessRight].[rightid], [AccessRight].[access]". With none of the four flags set,
        /// Remove on the empty string throws ArgumentOutOfRangeException.
        /// </summary>
        public static string GetSelectFields(AccessRightFields fields)
        {
            string select = string.Empty;
            if ((fields & AccessRightFields.ID) == AccessRightFields.ID)
                select += Field_ID + ", ";
            if ((fields & AccessRightFields.RightID) == AccessRightFields.RightID)
                select += Field_RightID + ", ";
            if ((fields & AccessRightFields.UserGroupID) == AccessRightFields.UserGroupID)
                select += Field_UserGroupID + ", ";
            if ((fields & AccessRightFields.Access) == AccessRightFields.Access)
                select += Field_Access + ", ";
            return select.Remove(select.Length - 2, 2);
        }

        /// <summary>
        /// Maps the current row to a record, testing flags in the same order as GetSelectFields so
        /// ordinal i follows the select list; a DBNull column advances i but leaves the property at
        /// its default.
        /// </summary>
        public static AccessRightsRecord GetSelectValues(OleDbDataReader reader, AccessRightFields fields)
        {
            AccessRightsRecord record = new AccessRightsRecord();
            int i = 0;
            if ((fields & AccessRightFields.ID) == AccessRightFields.ID)
                record.ID = reader.GetInt32(i++);
            if ((fields & AccessRightFields.RightID) == AccessRightFields.RightID)
                if (!reader.IsDBNull(i++)) record.RightID = reader.GetInt32(i - 1);
            if ((fields & AccessRightFields.UserGroupID) == AccessRightFields.UserGroupID)
                if (!reader.IsDBNull(i++)) record.UserGroupID = reader.GetInt32(i - 1);
            if ((fields & AccessRightFields.Access) == AccessRightFields.Access)
                if (!reader.IsDBNull(i++)) record.Access = reader.GetBoolean(i - 1);
            // OldAccess copies Access, so when Access is not requested or is DBNull both stay
            // false.
            record.OldAccess = record.Access;
            return record;
        }

        /// <summary>
        /// Writes rightid, usergroupid and access for the row whose id is accessRightRecord.ID; a
        /// failure is rolled back and reported. OldAccess on the record is left as it was.
        /// </summary>
        public static void Mod(OleDbConnection connection, AccessRightsRecord accessRightRecord)
        {
            OleDbTransaction dbTransaction = connection.BeginTransaction();
            try
            {
                OleDbCommand dbCommand = new OleDbCommand(UpdateCommand, connection, dbTransaction);

                dbCommand.Parameters.Add(Param_RightID, OleDbType.Integer, 0, Field_RightID).Value = accessRightRecord.RightID;
                dbCommand.Parameters.Add(Param_UserGroupID, OleDbType.Integer, 0, Field_UserGroupID).Value = accessRightRecord.UserGroupID;
                dbCommand.Parameters.Add(Param_Access, OleDbType.Boolean, 0, Field_Access).Value = accessRightRecord.Access;

                // Added last to match @id's position as the final placeholder in UpdateCommand.
                dbCommand.Parameters.Add(Param_ID, OleDbType.Integer, 0, Field_ID).Value = accessRightRecord.ID;

                dbCommand.ExecuteNonQuery();
                dbTransaction.Commit();
            }
            catch (Exception ex)
            {
                dbTransaction.Rollback();
                Common.Common.ShowError(Resources.Melrevio_ARM_DBModError + Table_AccessRight, ex);
            }
        }

        /// <summary>
        /// Deletes by accessRightRecord.ID only; the record's other fields are not used.
        /// </summary>
        public static void Del(OleDbConnection connection, AccessRightsRecord accessRightRecord)
        {
            OleDbTransaction dbTransaction = connection.BeginTransaction();
            try
            {
                OleDbCommand dbCommand = new OleDbCommand(DeleteCommand, connection, dbTransaction);

                dbCommand.Parameters.Add(Param_ID, OleDbType.Integer, 0, Field_ID).Value = accessRightRecord.ID;

                dbCommand.ExecuteNonQuery();
                dbTransaction.Commit();
            }
            catch (Exception ex)
            {
                dbTransaction.Rollback();
                Common.Common.ShowError(Resources.Melrevio_ARM_DBDelError + Table_AccessRight, ex);
            }
        }

        /// <summary>
        /// Builds adapter parameters for insert, update or delete in placeholder order, with
        /// SourceColumn set to bare column names so the adapter reads each value from the matching
        /// DataTable column. Other command types leave the command with no parameters.
        /// </summary>
        public static void SetParams(ref OleDbCommand command, CommandType commandType)
        {
            command.Parameters.Clear();
            switch (commandType)
            {
                case CommandType.CommandTypeInsert:
                    command.Parameters.Add(Param_ID, OleDbType.Integer, 0, Field_ID.Split(new char[] { '.' })[1]);
                    command.Parameters.Add(Param_RightID, OleDbType.VarChar, 0, Field_RightID.Split(new char[] { '.' })[1]);
                    command.Parameters.Add(Param_UserGroupID, OleDbType.Integer, 0, Field_UserGroupID.Split(new char[] { '.' })[1]);
                    command.Parameters.Add(Param_Access, OleDbType.Boolean, 0, Field_Access.Split(new char[] { '.' })[1]);
                    break;

                case CommandType.CommandTypeUpdate:
                    command.Parameters.Add(Param_RightID, OleDbType.VarChar, 0, Field_RightID.Split(new char[] { '.' })[1]);
                    command.Parameters.Add(Param_UserGroupID, OleDbType.Integer, 0, Field_UserGroupID.Split(new char[] { '.' })[1]);
                    command.Parameters.Add(Param_Access, OleDbType.Boolean, 0, Field_Access.Split(new char[] { '.' })[1]);
                    command.Parameters.Add(Param_ID, OleDbType.Integer, 0, Field_ID.Split(new char[] { '.' })[1]);
                    break;

                case CommandType.CommandTypeDelete:
                    command.Parameters.Add(Param_ID, OleDbType.Integer, 0, Field_ID.Split(new char[] { '.' })[1]);
                    break;
            }
            // Trims the brackets kept by Split, e.g. "[usergroupid]" becomes "usergroupid".
            foreach (OleDbParameter parameter in command.Parameters)
                parameter.SourceColumn = parameter.SourceColumn.Trim('[', ']');
        }

        /// <summary>
        /// Saves a DataTable's added, modified and deleted rows in one transaction through the
        /// adapter, using the commands SetParams configures. Added rows must already carry an id,
        /// since none is generated here. Any failure rolls back every row's change and is reported.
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

                dataTable.TableName = Table_AccessRight;

                odda.Update(dataTable);
                dbTransaction.Commit();
            }
            catch (Exception ex)
            {
                dbTransaction.Rollback();
                Common.Common.ShowError(Resources.Melrevio_ARM_DBSaveError + Table_AccessRight, ex);
            }
        }

        /// <summary>
        /// Writes back only records whose Access differs from OldAccess: one loaded false and set
        /// true is saved, one set true and back to false is skipped. Each Mod runs its own
        /// transaction, so a failure on one record does not undo records saved before it. A null
        /// array throws when the loop starts.
        /// </summary>
        public static void UpdateChanges(OleDbConnection connection, AccessRightsRecord[] accesses)
        {
            foreach (AccessRightsRecord accprightr in accesses)
            {
                if (accprightr.OldAccess != accprightr.Access)
                {
                    Mod(connection, accprightr);
                }
            }

        }
    }
}
