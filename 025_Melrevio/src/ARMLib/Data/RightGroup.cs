/*
 * Reads and writes rows of the [RightGroup] table over an open OleDb connection through static
 * methods. A static constructor builds the fixed insert, update, delete and by-id select SQL once.
 * Flag-driven column lists from GetSelectFields are read back in the same order by
 * GetSelectValues. Each change runs in its own transaction, and DataTable editing goes through
 * GetEditTable and UpdateTable. The fixed commands cover only id, name and English name; the
 * Spanish name column is reached only through the flag-driven select. Failures inside the try
 * blocks are shown through Common.ShowError and not rethrown.
 */
using System.Data.OleDb;
using Melrevio.Common;
using System.Collections.Generic;
using System.Windows.Forms;
using NLog;
using Melrevio.Common.Properties;
using static Melrevio.Common.Types;

namespace Melrevio.ARMLib.Data
{
    public class RightGroup
    {
		#region Table
		/// <summary>
		/// Declared first because static initializers run in textual order and the Field_ strings
		/// below are built from it.
		/// </summary>
		public static string Table_RightGroup = "[RightGroup]";
        public static string Field_ID = Table_RightGroup + ".[id]";
        public static string Field_Name = Table_RightGroup + ".[rightgroupname]";
        public static string Field_NameEnglish = Table_RightGroup + ".[rightgroupnameEnglish]";
        public static string Field_NameSpanish = Table_RightGroup + ".[rightgroupnameSpanish]";

		#endregion
		
		#region Строки и коммманды для работы с данными

		/// <summary>
		/// Set once by the static constructor. Placeholders are filled by position, so parameters
		/// must be added in the order each string lists them.
		/// </summary>
		private static readonly string InsertCommand;
        private static readonly string UpdateCommand;
        private static readonly string DeleteCommand;
        private static readonly string SelectCommand;
        //Названия параметров
        private static readonly string Param_ID = "@id";
        private static readonly string Param_Name = "@rightgroupname";
        private static readonly string Param_NameEnglish = "@rightgroupnameEnglish";

        /// <summary>
        /// Split('.')[1] turns "[RightGroup].[rightgroupname]" into "[rightgroupname]" for the
        /// insert column list, while the other statements keep the qualified names. All field
        /// initializers, including the parameter names, have run before this body.
        /// </summary>
        static RightGroup()
        {        
            // Three columns and three placeholders, in the same order: id, name, English name.
            InsertCommand = "insert into " + Table_RightGroup +
                " (" + Field_ID.Split('.')[1] + 
                "," + Field_Name.Split('.')[1] + 
                "," + Field_NameEnglish.Split('.')[1] +
                ") values (" + Param_ID + "," + Param_Name + "," + Param_NameEnglish + ")";
            // Two SET pairs come before the id, so the id parameter goes third.
            UpdateCommand = "update " + Table_RightGroup + " set " +
                Field_Name + "=" + Param_Name +
                "," + Field_NameEnglish + "=" + Param_NameEnglish +
                " where " + Field_ID + "=" + Param_ID;
            DeleteCommand = "delete * from " + Table_RightGroup + " where " + Field_ID + "="+Param_ID;
            // GetRightGroupByID reads this row by ordinal: 0 is the id, 1 the name and 2 the
            // English name.
            SelectCommand = "select " + Field_ID + ", " + Field_Name + 
                ", " + Field_NameEnglish + 
                " from " + Table_RightGroup +
                " where " + Field_ID + "=" + Param_ID;
        }

		#endregion
		
		#region Вспомогательные методы
        /// <summary>
        /// Joins the qualified columns for the set flags in a fixed order and cuts the last ", ".
        /// For example, ID | NameSpanish returns "[RightGroup].[id],
        /// [RightGroup].[rightgroupnameSpanish]". With no flag set the string is empty, and Remove
        /// throws ArgumentOutOfRangeException.
        /// </summary>
        public static string GetSelectFields (RightGroupFields fields)
        {
            string returnString = string.Empty;
            if ((fields & RightGroupFields.ID) == RightGroupFields.ID)
                returnString += Field_ID + ", ";
            if ((fields & RightGroupFields.Name) == RightGroupFields.Name)
                returnString += Field_Name + ", ";
            if ((fields & RightGroupFields.NameEnglish) == RightGroupFields.NameEnglish)
                returnString += Field_NameEnglish + ", ";
            if ((fields & RightGroupFields.NameSpanish) == RightGroupFields.NameSpanish)
                returnString += Field_NameSpanish + ", ";
            return returnString.Remove(returnString.Length - 2, 2);
        }

		/// <summary>
		/// Tests the flags in GetSelectFields' order and advances the ordinal only for selected
		/// ones. For example, Name | NameSpanish reads the name at 0 and the Spanish name at 1. The
		/// id has no null check, and a DB-null text column leaves its property at its default.
		/// </summary>
		public static GroupRightsRecord GetSelectValues(OleDbDataReader reader, RightGroupFields fields)
		{
			GroupRightsRecord record = new GroupRightsRecord();
			int i = 0;
			if ((fields & RightGroupFields.ID) == RightGroupFields.ID)
				record.Id = reader.GetInt32(i++);
			if ((fields & RightGroupFields.Name) == RightGroupFields.Name)
				if (!reader.IsDBNull(i++)) record.Name = reader.GetString(i - 1);
			if ((fields & RightGroupFields.NameEnglish) == RightGroupFields.NameEnglish)
				if (!reader.IsDBNull(i++)) record.NameEnglish = reader.GetString(i - 1);
			if ((fields & RightGroupFields.NameSpanish) == RightGroupFields.NameSpanish)
				if (!reader.IsDBNull(i++)) record.NameSpanish = reader.GetString(i - 1);
			return record;
		}

		#endregion

		#region Методы взаимодействия с базой данных
        /// <summary>
        /// Gets a new id before the transaction starts, stores it on the record, then inserts the
        /// id, name and English name. The id is returned even if the insert fails and is rolled
        /// back.
        /// </summary>
        public static int Add(OleDbConnection connection, GroupRightsRecord rightGroupRecord)
        {
            int uniqueID = CommonFunctions.GetUniqueID(connection, Table_RightGroup, Field_ID);
            OleDbTransaction transaction = connection.BeginTransaction();
            try
            {
                OleDbCommand command = new OleDbCommand(InsertCommand, connection, transaction);
                rightGroupRecord.Id = uniqueID;
				command.Parameters.Add(Param_ID, OleDbType.Integer, 0, Field_ID).Value = rightGroupRecord.Id;
                command.Parameters.Add(Param_Name, OleDbType.VarChar, 0, Field_Name).Value = rightGroupRecord.Name;
                command.Parameters.Add(Param_NameEnglish, OleDbType.VarChar, 0, Field_NameEnglish).Value = rightGroupRecord.NameEnglish;
                command.ExecuteNonQuery();
                transaction.Commit();
            }
            catch (System.Exception ex)
            {
                transaction.Rollback();
                Melrevio.Common.Common.ShowError(Resources.Melrevio_ARM_DBAddError + Table_RightGroup, ex);
            }
            return uniqueID;
        }

        /// <summary>
        /// Updates the name and English name of the row with the record's id. The id is added last
        /// to fill the WHERE placeholder.
        /// </summary>
        public static void Mod(OleDbConnection connection, GroupRightsRecord rightGroupRecord)
        {
            OleDbTransaction transaction = connection.BeginTransaction();
            try
            {
                OleDbCommand command = new OleDbCommand(UpdateCommand, connection, transaction);
                command.Parameters.Add(Param_Name, OleDbType.VarChar, 0, Field_Name).Value = rightGroupRecord.Name;
                command.Parameters.Add(Param_NameEnglish, OleDbType.VarChar, 0, Field_NameEnglish).Value = rightGroupRecord.NameEnglish;
				command.Parameters.Add(Param_ID, OleDbType.Integer, 0, Field_ID).Value = rightGroupRecord.Id;
                command.ExecuteNonQuery();
                transaction.Commit();
            }
            catch (System.Exception ex)
            {
                transaction.Rollback();
                Melrevio.Common.Common.ShowError(Resources.Melrevio_ARM_DBModError + Table_RightGroup, ex);
            }
        }

        /// <summary>
        /// Deletes the row whose id matches the record's id and ignores the other fields.
        /// </summary>
        public static void Del(OleDbConnection connection, GroupRightsRecord rightGroupRecord)
        {
            OleDbTransaction transaction = connection.BeginTransaction();
            try
            {
                OleDbCommand command = new OleDbCommand(DeleteCommand, connection, transaction);
				command.Parameters.Add(Param_ID, OleDbType.Integer, 0, Field_ID).Value = rightGroupRecord.Id;
                command.ExecuteNonQuery();
                transaction.Commit();
            }
            catch (System.Exception ex)
            {
                transaction.Rollback();
                Melrevio.Common.Common.ShowError(Resources.Melrevio_ARM_DBDelError + Table_RightGroup, ex);
            }
        }

        /// <summary>
        /// ExecuteReader runs outside the try, so a query error reaches the caller. An error while
        /// reading is shown, and the groups read so far are returned.
        /// </summary>
        public static GroupRightsRecord[] GetRightGroups(OleDbConnection connection, RightGroupFields fields)
        {
            string selectCommand = "select " + GetSelectFields(fields) + " from " + Table_RightGroup;
            List<GroupRightsRecord> list = new List<GroupRightsRecord>(); ;
            OleDbCommand command = new OleDbCommand(selectCommand, connection);
            OleDbDataReader reader = command.ExecuteReader();
            try
            {
                if (reader != null)
                    while (reader.Read())
                        list.Add(GetSelectValues(reader, fields));
            }
            catch(System.Exception ex)
            {
                Melrevio.Common.Common.ShowError(Resources.Melrevio_ARM_DBSelectError + Table_RightGroup, ex);
            }
            finally
            {
                if (reader != null)
                    reader.Close();
            }
            return list.ToArray();
        }

        /// <summary>
        /// Returns null when no row matches, and also on any failure. The name and English name are
        /// read with GetString and no null check, so a null in either throws inside the
        /// initializer, is shown, and the method returns null.
        /// </summary>
        public static GroupRightsRecord GetRightGroupByID(OleDbConnection connection, int id)
        {
            GroupRightsRecord rightGroupRecord = null;
            try
            {
                OleDbCommand command = new OleDbCommand(SelectCommand, connection);
                command.Parameters.Add(Param_ID, OleDbType.Integer, 0, Field_ID).Value = id;
                OleDbDataReader reader = command.ExecuteReader();
                try
                {
                    if (reader != null)
                        if (reader.Read())
                            rightGroupRecord = new GroupRightsRecord() { Id = reader.GetInt32(0), Name = reader.GetString(1), NameEnglish = reader.GetString(2) };
                }
                finally
                {
                    if (reader != null)
                        reader.Close();
                }
            }
            catch (System.Exception ex)
            {
                Melrevio.Common.Common.ShowError(Resources.Melrevio_ARM_DBSelectError + Table_RightGroup, ex);
            }
            return rightGroupRecord;
        }
		#endregion
		
		#region internal

		/// <summary>
		///	Возвращает таблицу данных, которую можно редактировать
		/// </summary>
		/// <param name="fields">Выбранные поля</param>
        public static System.Data.DataTable GetEditTable(OleDbConnection connection, RightGroupFields fields)
        {
            // Loads the chosen columns of every row into a new DataTable, which a caller edits and
            // then saves with UpdateTable.
            OleDbDataAdapter adapter = new OleDbDataAdapter(@"select " + GetSelectFields(fields) + " from " + Table_RightGroup, connection);
            System.Data.DataTable dataTable = new System.Data.DataTable();
            adapter.Fill(dataTable);
            return dataTable;
        }

        /// <summary>
        /// Applies the table's added, modified and deleted rows with the three fixed commands
        /// inside one transaction. New rows must already carry an id, because none is generated
        /// here. Any failure rolls back all the changes and is shown, not rethrown.
        /// </summary>
        public static void UpdateTable(OleDbConnection connection, System.Data.DataTable dataTable)
        {
            OleDbTransaction transaction = connection.BeginTransaction();
            try
            {
                OleDbDataAdapter adapter = new OleDbDataAdapter();

                OleDbCommand commandInsert = new OleDbCommand(InsertCommand, connection, transaction);
                SetParams(ref commandInsert, CommandType.CommandTypeInsert);

                OleDbCommand commandUpdate = new OleDbCommand(UpdateCommand, connection, transaction);
                SetParams(ref commandUpdate, CommandType.CommandTypeUpdate);

                OleDbCommand commandDelete = new OleDbCommand(DeleteCommand, connection, transaction);
                SetParams(ref commandDelete, CommandType.CommandTypeDelete);

                adapter.InsertCommand = commandInsert;
                adapter.UpdateCommand = commandUpdate;
                adapter.DeleteCommand = commandDelete;

                dataTable.TableName = Table_RightGroup;

                adapter.Update(dataTable);
                transaction.Commit();
            }
            catch (System.Exception ex)
            {
                transaction.Rollback();
                Melrevio.Common.Common.ShowError(Resources.Melrevio_ARM_DBSaveError + Table_RightGroup, ex);
            }
        }

		/// <summary>
		/// Устанавливает для комманды параметры в соответствии с указанным типом запроса
		/// </summary>
		public static void SetParams(ref OleDbCommand command, CommandType commandType)
		{
			// Clears first so that a reused command does not build up parameters. Each source
			// column is trimmed inline, so "[rightgroupname]" becomes "rightgroupname" and the
			// adapter can find the row value by its plain column name. Select adds no parameters.
			command.Parameters.Clear();
			switch (commandType)
			{
				case CommandType.CommandTypeSelect:
					break;
				case CommandType.CommandTypeInsert:
					command.Parameters.Add(Param_ID, OleDbType.Integer, 0, Field_ID.Split('.')[1].Trim('[', ']'));
					command.Parameters.Add(Param_Name, OleDbType.VarChar, 0, Field_Name.Split('.')[1].Trim('[', ']'));
					command.Parameters.Add(Param_NameEnglish, OleDbType.VarChar, 0, Field_NameEnglish.Split('.')[1].Trim('[', ']'));
					break;
				case CommandType.CommandTypeUpdate:
					command.Parameters.Add(Param_Name, OleDbType.VarChar, 0, Field_Name.Split('.')[1].Trim('[', ']'));
					command.Parameters.Add(Param_NameEnglish, OleDbType.VarChar, 0, Field_NameEnglish.Split('.')[1].Trim('[', ']'));
					command.Parameters.Add(Param_ID, OleDbType.Integer, 0, Field_ID.Split('.')[1].Trim('[', ']'));
					break;
				case CommandType.CommandTypeDelete:
					command.Parameters.Add(Param_ID, OleDbType.Integer, 0, Field_ID.Split('.')[1].Trim('[', ']'));
					break;
			}
		}
		#endregion
    }
}
