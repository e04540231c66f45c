/*
 * Reads and writes rows of the [Right] table over an OleDb connection, using static methods only.
 * A static constructor builds the fixed insert, update, delete and by-id select SQL once from the
 * field name strings. Ad-hoc selects get their column list from GetSelectFields, and
 * GetSelectValues reads each row back by walking the same flags in the same order. Add, Mod and
 * Del each run one parameterized command in their own transaction on a connection that must
 * already be open. GetEditTable and UpdateTable let a caller edit a DataTable and save its row
 * changes through the same fixed commands, with parameters bound to columns by SetParams. Failures
 * inside the try blocks are shown through Common.ShowError and not rethrown.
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
    public class Right
    {
		#region Table
		/// <summary>
		/// Declared before the Field_ strings because static initializers run in textual order and
		/// each Field_ string concatenates this prefix, a dot and a bracketed column, such as
		/// "[Right].[id]".
		/// </summary>
		public static string Table_Right = "[Right]";
        public static string Field_ID = Table_Right + ".[id]";
        public static string Field_Name = Table_Right + ".[rightname]";
        public static string Field_NameEnglish = Table_Right + ".[rightnameEnglish]";
        public static string Field_NameSpanish = Table_Right + ".[rightnamespanish]";
        public static string Field_RightGroupID = Table_Right + ".[rightgroupid]";
        public static string Field_LongName = Table_Right + ".[longname]";
        public static string Field_LongNameEnglish = Table_Right + ".[longnameEnglish]";
        public static string Field_LongNameSpanish = Table_Right + ".[longnamespanish]";
        public static string Field_FormName = Table_Right + ".[formname]";
        public static string Field_FormMode = Table_Right + ".[formmode]";
		#endregion

		#region Строки и коммманды для работы с данными
		/// <summary>
		/// Set once by the static constructor. The OleDb provider fills @ placeholders by position,
		/// not by name, so every command must add its parameters in the exact order its SQL lists
		/// the placeholders.
		/// </summary>
		private static readonly string InsertCommand;
        private static readonly string UpdateCommand;
        private static readonly string DeleteCommand;
        private static readonly string SelectCommand;

		//Константы параметров в SQL запросах
		private const string Param_ID = "@id";
		private const string Param_Name = "@rightname";
		private const string Param_NameEnglish = "@rightnameEnglish";
		private const string Param_NameSpanish = "@rightnamespanish";
		private const string Param_RightGroupID = "@rightgroupid";
		private const string Param_LongName = "@longname";
		private const string Param_LongNameEnglish = "@longnameEnglish";
		private const string Param_LongNameSpanish = "@longnamespanish";
		private const string Param_FormName = "@formname";
		private const string Param_FormMode = "@formmode";


		/// <summary>
		/// Runs after all the field initializers above, so the Field_ and Param_ strings are
		/// already set. Split('.')[1] strips the table prefix, turning "[Right].[formname]" into
		/// "[formname]", because the insert column list takes bare names while update, delete and
		/// select use qualified ones.
		/// </summary>
		static Right()
        {
            // The column list and the values list share one order: id, name, group id, long name,
            // form name, form mode, then the English and Spanish names. Add and SetParams(Insert)
            // add their ten parameters in this order.
            InsertCommand = "insert into " + Table_Right + 
                " (" + Field_ID.Split('.')[1] + 
                "," + Field_Name.Split('.')[1] + 
                "," + Field_RightGroupID.Split('.')[1] + 
                "," + Field_LongName.Split('.')[1] + 
                "," + Field_FormName.Split('.')[1] + 
                "," + Field_FormMode.Split('.')[1] +
                "," + Field_NameEnglish.Split('.')[1] +
                "," + Field_LongNameEnglish.Split('.')[1] +
                "," + Field_NameSpanish.Split('.')[1] +
                "," + Field_LongNameSpanish.Split('.')[1] +
                ") values (" + Param_ID + "," + Param_Name + "," + Param_RightGroupID + "," + Param_LongName + "," + Param_FormName + "," + Param_FormMode + "," + Param_NameEnglish + "," + Param_LongNameEnglish + "," + Param_NameSpanish +"," + Param_LongNameSpanish + ")";
            // Nine SET pairs come first and the id comes last in WHERE, so the id is the tenth
            // parameter in Mod and SetParams(Update).
            UpdateCommand = "update " + Table_Right + " set " + 
                Field_Name + "="+Param_Name + 
                ", " + Field_RightGroupID + "="+Param_RightGroupID + 
                ", " + Field_LongName + "=" + Param_LongName + 
                ", " + Field_FormName+ "=" + Param_FormName + 
                ", " + Field_FormMode + "=" + Param_FormMode +
                ", " + Field_NameEnglish + "=" + Param_NameEnglish +
                ", " + Field_LongNameEnglish + "=" + Param_LongNameEnglish +
                ", " + Field_NameSpanish + "=" + Param_NameSpanish +
                ", " + Field_LongNameSpanish + "=" + Param_LongNameSpanish +
                " where " + Field_ID + "=" + Param_ID;
            DeleteCommand = "delete * from " + Table_Right + " where " + Field_ID + "=" + Param_ID;
            // The fixed column order is the same as the insert's. GetRightByID reads these columns
            // by ordinal 0 to 9, so any reordering here must be matched there.
            SelectCommand = "select " + Field_ID + ", " + Field_Name + 
                ", " + Field_RightGroupID + 
                ", " + Field_LongName + 
                ", " + Field_FormName +
                ", " + Field_FormMode +
                ", " + Field_NameEnglish +
                ", " + Field_LongNameEnglish +
                ", " + Field_NameSpanish +
                ", " + Field_LongNameSpanish + 
                " from " + Table_Right +
                " where " + Field_ID + "=" + Param_ID;
        }

		#endregion

		#region Вспомогательные методы
		/// <summary>
		/// Appends the qualified column for each set flag in a fixed order that does not depend on
		/// how the flags were combined, then cuts the trailing ", ". For example, ID | FormName
		/// builds "[Right].[id], [Right].[formname], " and returns "[Right].[id],
		/// [Right].[formname]". If no listed flag is set, the string stays empty and Remove(-2, 2)
		/// throws ArgumentOutOfRangeException.
		/// </summary>
		public static string GetSelectFields(RightFields fields)
        {
            string returnString = string.Empty;
            if ((fields & RightFields.ID) == RightFields.ID)
                returnString += Field_ID + ", ";
            if ((fields & RightFields.Name) == RightFields.Name)
                returnString += Field_Name + ", ";
            if ((fields & RightFields.RightGroupID) == RightFields.RightGroupID)
                returnString += Field_RightGroupID + ", ";
            if ((fields & RightFields.LongName) == RightFields.LongName)
                returnString += Field_LongName + ", ";
            if ((fields & RightFields.FormName) == RightFields.FormName)
                returnString += Field_FormName + ", ";
            if ((fields & RightFields.FormMode) == RightFields.FormMode)
                returnString += Field_FormMode + ", ";
            if ((fields & RightFields.NameEnglish) == RightFields.NameEnglish)
                returnString += Field_NameEnglish + ", ";
            if ((fields & RightFields.LongNameEnglish) == RightFields.LongNameEnglish)
                returnString += Field_LongNameEnglish + ", ";
            if ((fields & RightFields.NameSpanish) == RightFields.NameSpanish)
                returnString += Field_NameSpanish + ", ";
            if ((fields & RightFields.LongNameSpanish) == RightFields.LongNameSpanish)
                returnString += Field_LongNameSpanish + ", ";
            return returnString.Remove(returnString.Length - 2, 2);
        }

		/// <summary>
		/// Получить данные об идеинтифицированным составом(fields) текущей записи 
		/// </summary>
		public static RightsRecord GetSelectValues(OleDbDataReader reader, RightFields fields)
		{
			// The ordinal i advances only for selected flags, so the flags must be tested in the
			// same order GetSelectFields used to build the select. For example, Name | FormMode
			// reads the name at ordinal 0 and the form mode at 1. A DB-null column leaves its
			// property as RightsRecord's constructor set it.
			RightsRecord record = new RightsRecord();
			int i = 0;
			// The id is read with no null check, so a DB-null id throws here.
			if ((fields & RightFields.ID) == RightFields.ID)
				record.Id = reader.GetInt32(i++);
			// i++ inside IsDBNull moves past the column even when it is null. i - 1 then reads the
			// column that was just tested.
			if ((fields & RightFields.Name) == RightFields.Name)
				if (!reader.IsDBNull(i++)) record.Name = reader.GetString(i - 1);
			if ((fields & RightFields.RightGroupID) == RightFields.RightGroupID)
				if (!reader.IsDBNull(i++)) record.RightGroupID = reader.GetInt32(i - 1);
			if ((fields & RightFields.LongName) == RightFields.LongName)
				if (!reader.IsDBNull(i++)) record.LongName = reader.GetString(i - 1);
			if ((fields & RightFields.FormName) == RightFields.FormName)
				if (!reader.IsDBNull(i++)) record.FormName = reader.GetString(i - 1);
			if ((fields & RightFields.FormMode) == RightFields.FormMode)
				if (!reader.IsDBNull(i++)) record.FormMode = reader.GetInt32(i - 1);
			if ((fields & RightFields.NameEnglish) == RightFields.NameEnglish)
				if (!reader.IsDBNull(i++)) record.NameEnglish = reader.GetString(i - 1);
			if ((fields & RightFields.LongNameEnglish) == RightFields.LongNameEnglish)
				if (!reader.IsDBNull(i++)) record.LongNameEnglish = reader.GetString(i - 1);
			if ((fields & RightFields.NameSpanish) == RightFields.NameSpanish)
				if (!reader.IsDBNull(i++)) record.NameSpanish = reader.GetString(i - 1);
			if ((fields & RightFields.LongNameSpanish) == RightFields.LongNameSpanish)
				if (!reader.IsDBNull(i++)) record.LongNameSpanish = reader.GetString(i - 1);
			return record;
		}

		#endregion

		#region Методы взаимодействия с базой данных
        /// <summary>
        /// Takes a new id from CommonFunctions.GetUniqueID before the transaction begins, stores it
        /// in rightRecord.Id, then inserts all ten columns inside the transaction. The id is
        /// returned and left on the record even when the insert fails and is rolled back, so the
        /// return value alone does not show success.
        /// </summary>
        public static int Add(OleDbConnection connection, RightsRecord rightRecord)
        {
            int uniqueID = CommonFunctions.GetUniqueID(connection, Table_Right, Field_ID);
            OleDbTransaction transaction = connection.BeginTransaction();
            try
            {
                OleDbCommand command = new OleDbCommand(InsertCommand, connection, transaction);
                rightRecord.Id = uniqueID;
				// Parameters are added in InsertCommand's column order. The source-column argument
				// has no effect on a direct ExecuteNonQuery.
				command.Parameters.Add(Param_ID, OleDbType.Integer, 0, Field_ID).Value = rightRecord.Id;
                command.Parameters.Add(Param_Name, OleDbType.VarChar, 0, Field_Name).Value = rightRecord.Name;
                command.Parameters.Add(Param_RightGroupID, OleDbType.Integer, 0, Field_RightGroupID).Value = rightRecord.RightGroupID;
                command.Parameters.Add(Param_LongName, OleDbType.VarChar, 0, Field_LongName).Value = rightRecord.LongName;
                command.Parameters.Add(Param_FormName, OleDbType.VarChar, 0, Field_FormName).Value = rightRecord.FormName;
                command.Parameters.Add(Param_FormMode, OleDbType.Integer, 0, Field_FormMode).Value = rightRecord.FormMode;
                command.Parameters.Add(Param_NameEnglish, OleDbType.VarChar, 0, Field_NameEnglish).Value = rightRecord.NameEnglish;
                command.Parameters.Add(Param_LongNameEnglish, OleDbType.VarChar, 0, Field_LongNameEnglish).Value = rightRecord.LongNameEnglish;
                command.Parameters.Add(Param_NameSpanish, OleDbType.VarChar, 0, Field_NameSpanish).Value = rightRecord.NameSpanish;
                command.Parameters.Add(Param_LongNameSpanish, OleDbType.VarChar, 0, Field_LongNameSpanish).Value = rightRecord.LongNameSpanish;
                command.ExecuteNonQuery();
                transaction.Commit();
            }
            catch (System.Exception ex)
            {
                // The rollback undoes the failed insert, and the error is shown to the user rather
                // than thrown.
                transaction.Rollback();
                Melrevio.Common.Common.ShowError(Resources.Melrevio_ARM_DBAddError + Table_Right,ex);
            }
            return uniqueID;
        }

        /// <summary>
        /// Overwrites every non-id column of the row whose id equals rightRecord.Id. If no row has
        /// that id, the update changes nothing and raises no error.
        /// </summary>
        public static void Mod(OleDbConnection connection,RightsRecord rightRecord)
        {
            OleDbTransaction transaction = connection.BeginTransaction();
            try
            {
                OleDbCommand command = new OleDbCommand(UpdateCommand, connection, transaction);
                command.Parameters.Add(Param_Name, OleDbType.VarChar, 0, Field_Name).Value = rightRecord.Name;
                command.Parameters.Add(Param_RightGroupID, OleDbType.Integer, 0, Field_RightGroupID).Value = rightRecord.RightGroupID;
                command.Parameters.Add(Param_LongName, OleDbType.VarChar, 0, Field_LongName).Value = rightRecord.LongName;
                command.Parameters.Add(Param_FormName, OleDbType.VarChar, 0, Field_FormName).Value = rightRecord.FormName;
                command.Parameters.Add(Param_FormMode, OleDbType.Integer, 0, Field_FormMode).Value = rightRecord.FormMode;
                command.Parameters.Add(Param_NameEnglish, OleDbType.VarChar, 0, Field_NameEnglish).Value = rightRecord.NameEnglish;
                command.Parameters.Add(Param_LongNameEnglish, OleDbType.VarChar, 0, Field_LongNameEnglish).Value = rightRecord.LongNameEnglish;
                command.Parameters.Add(Param_NameSpanish, OleDbType.VarChar, 0, Field_NameSpanish).Value = rightRecord.NameSpanish;
                command.Parameters.Add(Param_LongNameSpanish, OleDbType.VarChar, 0, Field_LongNameSpanish).Value = rightRecord.LongNameSpanish;
                // The id is added last because it fills the WHERE placeholder that follows the
                // nine SET placeholders.
                command.Parameters.Add(Param_ID, OleDbType.Integer, 0, Field_ID).Value = rightRecord.Id;
                command.ExecuteNonQuery();
                transaction.Commit();
            }
            catch (System.Exception ex)
            {
                transaction.Rollback();
                Melrevio.Common.Common.ShowError(Resources.Melrevio_ARM_DBModError + Table_Right, ex);
            }
        }

        /// <summary>
        /// Deletes by rightRecord.Id alone and ignores the record's other fields.
        /// </summary>
        public static void Del(OleDbConnection connection, RightsRecord rightRecord)
        {
            OleDbTransaction transaction = connection.BeginTransaction();
            try
            {
                OleDbCommand command = new OleDbCommand(DeleteCommand, connection, transaction);
                command.Parameters.Add(Param_ID, OleDbType.Integer, 0, Field_ID).Value = rightRecord.Id;
                command.ExecuteNonQuery();
                transaction.Commit();
            }
            catch (System.Exception ex)
            {
                transaction.Rollback();
                Melrevio.Common.Common.ShowError(Resources.Melrevio_ARM_DBDelError + Table_Right, ex);
            }
        }

        /// <summary>
        /// Selects the chosen columns from every row and maps each row through GetSelectValues with
        /// the same flags, so the ordinals line up. ExecuteReader runs before the try, so a failing
        /// query reaches the caller. A failure while reading is shown, and the rows read so far are
        /// returned.
        /// </summary>
        public static RightsRecord[] GetRights(OleDbConnection connection, RightFields fields)
        {
            string selectCommand = "select " + GetSelectFields(fields) + " from " + Table_Right;
            List<RightsRecord> list = new List<RightsRecord>(); ;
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
                Melrevio.Common.Common.ShowError(Resources.Melrevio_ARM_DBSelectError + Table_Right, ex);
            }
            finally
            {
                // The reader is closed on every path, including after a read error.
                if (reader != null)
                    reader.Close();
            }
            return list.ToArray();
        }

        /// <summary>
        /// Works like the overload above, but keeps only rows whose form name equals
        /// terminalform.ToString(). That value is passed as a parameter, not spliced into the SQL.
        /// </summary>
        public static RightsRecord[] GetRights(OleDbConnection connection, RightFields fields, TerminalForm terminalform)
        {
            string selectCommand = "select " + GetSelectFields(fields) + " from " + Table_Right + " where " + Field_FormName + "=" + Param_FormName;
			List<RightsRecord> list = new List<RightsRecord>();

            OleDbCommand command = new OleDbCommand(selectCommand, connection);
            command.Parameters.Add(Param_FormName, OleDbType.VarChar, 0, Field_FormName).Value = terminalform.ToString();
            OleDbDataReader reader = command.ExecuteReader();
            try
            {
                if (reader != null)
                    while (reader.Read())
                        list.Add(GetSelectValues(reader, fields));
            }
            catch(System.Exception ex)
            {
                Melrevio.Common.Common.ShowError(Resources.Melrevio_ARM_DBSelectError + Table_Right, ex);
            }
            finally
            {
                if (reader != null)
                    reader.Close();
            }
            return list.ToArray();
        }

        public static RightsRecord[] GetForms(OleDbConnection connection)
        {
            // DISTINCT applies to all four columns together, so one form name appears more than
            // once when its long names differ between rows.
            string selectCommand = "select distinct " + GetSelectFields(RightFields.LongName | RightFields.FormName | RightFields.LongNameEnglish | RightFields.LongNameSpanish) + " from " + Table_Right;
            List<RightsRecord> list = new List<RightsRecord>(); ;
            OleDbCommand command = new OleDbCommand(selectCommand, connection);
            OleDbDataReader reader = command.ExecuteReader();
            try
            {
                // The same four flags go to GetSelectFields and GetSelectValues, so each record
                // has only long name, form name and the two translated long names filled in.
                if (reader != null)
                    while (reader.Read())
                        list.Add(GetSelectValues(reader, RightFields.LongName | RightFields.FormName | RightFields.LongNameEnglish | RightFields.LongNameSpanish));
            }
            catch (System.Exception ex)
            {
                // This error text names the form-name column instead of the table.
                Melrevio.Common.Common.ShowError(Resources.Melrevio_ARM_DBSelectError + Field_FormName, ex);
            }
            finally
            {
                if (reader != null)
                    reader.Close();
            }
            return list.ToArray();
        }

        /// <summary>
        /// Reads one row with the fixed SelectCommand and turns each null text column into
        /// string.Empty. Returns null when no row matches, and also on any failure, including one
        /// in ExecuteReader, because the whole body sits inside the try.
        /// </summary>
        public static RightsRecord GetRightByID(OleDbConnection connection, int id)
        {
            RightsRecord rightRecord = null;
            try
            {
                OleDbCommand command = new OleDbCommand(SelectCommand, connection);
				command.Parameters.Add(Param_ID, OleDbType.Integer, 0, Field_ID).Value = id;

                OleDbDataReader reader = command.ExecuteReader();
                try
                {
                    // The object initializer assigns rightRecord only after every column has been
                    // read. GetInt32 on a null group id or form mode therefore throws before the
                    // assignment, and the method returns null.
                    if (reader != null)
                        if (reader.Read())
                            rightRecord = new RightsRecord() { Id = reader.GetInt32(0), Name = reader.GetValue(1) == System.DBNull.Value ? string.Empty : reader.GetString(1), RightGroupID = reader.GetInt32(2), LongName = reader.GetValue(3) == System.DBNull.Value ? string.Empty : reader.GetString(3), FormName = reader.GetValue(4) == System.DBNull.Value ? string.Empty : reader.GetString(4), FormMode = reader.GetInt32(5), NameEnglish = reader.GetValue(6) == System.DBNull.Value ? string.Empty : reader.GetString(6), LongNameEnglish = reader.GetValue(7) == System.DBNull.Value ? string.Empty : reader.GetString(7), NameSpanish = reader.GetValue(8) == System.DBNull.Value ? string.Empty : reader.GetString(8), LongNameSpanish = reader.GetValue(9) == System.DBNull.Value ? string.Empty : reader.GetString(9) };
                }
                finally
                {
                    if (reader != null)
                        reader.Close();
                }
            }
            catch (System.Exception ex)
            {
                Melrevio.Common.Common.ShowError(Resources.Melrevio_ARM_DBSelectError + Table_Right, ex);
            }
            return rightRecord;
        }
		#endregion


		#region internal

		/// <summary>
		///	Возвращает таблицу данных, которую можно редактировать
		/// </summary>
		/// <param name="fields">Выбранные поля</param>
		public static System.Data.DataTable GetEditTable(OleDbConnection connection, RightFields fields)
        {
            // Fill loads the chosen columns of every row into a new DataTable for editing. When
            // the table is saved through UpdateTable, each insert and update parameter takes its
            // value from the row column named in SetParams, so all ten columns should be present.
            OleDbDataAdapter adapter = new OleDbDataAdapter(@"select " + GetSelectFields(fields) + " from " + Table_Right, connection);
            System.Data.DataTable dataTable = new System.Data.DataTable();
            adapter.Fill(dataTable);
            return dataTable;
        }

		/// <summary>
		/// Puts the fixed insert, update and delete commands on one adapter, all enlisted in a
		/// single transaction. adapter.Update then runs the matching command for each added,
		/// modified or deleted row. No id is generated here, so new rows must already carry their
		/// own id. Any failure rolls back every change the transaction made and is shown, not
		/// rethrown.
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

                dataTable.TableName = Table_Right;

                adapter.Update(dataTable);
                transaction.Commit();
            }
            catch (System.Exception ex)
            {
                transaction.Rollback();
                Melrevio.Common.Common.ShowError(Resources.Melrevio_ARM_DBSaveError + Table_Right, ex);
            }
        }

		/// <summary>
		/// Устанавливает для комманды параметры в соответствии с указанным типом запроса
		/// </summary>
		public static void SetParams(ref OleDbCommand command, CommandType commandType)
		{
			// Clearing first means a command can be passed in again without collecting duplicate
			// parameters. Each parameter is bound through SourceColumn, so a DataAdapter fills it
			// from the current row. The parameter order follows the placeholder order of the
			// matching SQL, and Select gets no parameters.
			command.Parameters.Clear();
			switch (commandType)
			{
				case CommandType.CommandTypeSelect:
					break;
				case CommandType.CommandTypeInsert:
					// Split('.')[1] leaves the bracketed column, such as "[rightname]". The loop
					// after the switch strips the brackets.
					command.Parameters.Add(Param_ID, OleDbType.Integer, 0, Field_ID.Split('.')[1]);
					command.Parameters.Add(Param_Name, OleDbType.VarChar, 0, Field_Name.Split('.')[1]);
					command.Parameters.Add(Param_RightGroupID, OleDbType.Integer, 0, Field_RightGroupID.Split('.')[1]);
					command.Parameters.Add(Param_LongName, OleDbType.VarChar, 0, Field_LongName.Split('.')[1]);
					command.Parameters.Add(Param_FormName, OleDbType.VarChar, 0, Field_FormName.Split('.')[1]);
					command.Parameters.Add(Param_FormMode, OleDbType.Integer, 0, Field_FormMode.Split('.')[1]);
					command.Parameters.Add(Param_NameEnglish, OleDbType.VarChar, 0, Field_NameEnglish.Split('.')[1]);
					command.Parameters.Add(Param_LongNameEnglish, OleDbType.VarChar, 0, Field_LongNameEnglish.Split('.')[1]);
					command.Parameters.Add(Param_NameSpanish, OleDbType.VarChar, 0, Field_NameSpanish.Split('.')[1]);
					command.Parameters.Add(Param_LongNameSpanish, OleDbType.VarChar, 0, Field_LongNameSpanish.Split('.')[1]);
					break;
				case CommandType.CommandTypeUpdate:
					command.Parameters.Add(Param_Name, OleDbType.VarChar, 0, Field_Name.Split('.')[1]);
					command.Parameters.Add(Param_RightGroupID, OleDbType.Integer, 0, Field_RightGroupID.Split('.')[1]);
					command.Parameters.Add(Param_LongName, OleDbType.VarChar, 0, Field_LongName.Split('.')[1]);
					command.Parameters.Add(Param_FormName, OleDbType.VarChar, 0, Field_FormName.Split('.')[1]);
					command.Parameters.Add(Param_FormMode, OleDbType.Integer, 0, Field_FormMode.Split('.')[1]);
					command.Parameters.Add(Param_NameEnglish, OleDbType.VarChar, 0, Field_NameEnglish.Split('.')[1]);
					command.Parameters.Add(Param_LongNameEnglish, OleDbType.VarChar, 0, Field_LongNameEnglish.Split('.')[1]);
					command.Parameters.Add(Param_NameSpanish, OleDbType.VarChar, 0, Field_NameSpanish.Split('.')[1]);
					command.Parameters.Add(Param_LongNameSpanish, OleDbType.VarChar, 0, Field_LongNameSpanish.Split('.')[1]);
					command.Parameters.Add(Param_ID, OleDbType.Integer, 0, Field_ID.Split('.')[1]);
					break;
				case CommandType.CommandTypeDelete:
					command.Parameters.Add(Param_ID, OleDbType.Integer, 0, Field_ID.Split('.')[1]);
					break;
			}
			// Trim strips brackets at both ends, turning "[rightname]" into "rightname", which is
			// the plain name the adapter looks up in each row.
			foreach (OleDbParameter parameter in command.Parameters)
				parameter.SourceColumn = parameter.SourceColumn.Trim('[', ']');
		}
		#endregion

	}
}
