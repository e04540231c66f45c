/*
 * Builds a FormAllows snapshot of a user's permissions from the database, and provides helpers for
 * random unique keys and char/byte conversion. GetMainFormAllows loads the access-right records
 * for the user's group once. It passes that array to GetFormMode, GetTerminalWriteEnable and
 * GetUserBelonging, which match records to right definitions by RightID. Each GetFormMode call
 * queries the rights of one form, so filling the dictionary issues one query per TerminalForm
 * value. All methods are static and use the caller's open connection.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using Melrevio.Common;
using static Melrevio.Common.Types;
using Melrevio.ARMLib.Data;
using Melrevio.CZGLib.CZG2;
using System.Linq;
using Melrevio.ARMLib.Debug;

namespace Melrevio.ARMLib.Data
{
    /// <summary>
    /// Работа с правами доступа
    /// </summary>
    public class CommonFunctions
    {

        /// <summary>
        /// Right IDs that GetUserBelonging looks up among the group's access records.
        /// </summary>
        public const int rpaRightId = 105;
        public const int acsRightId = 106; 

        /// <summary>
        /// Генерация уникального ключа
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="tableName">Имя таблицы</param>
        /// <param name="fieldName">Имя поля, составляющего ключ</param>
        /// <returns></returns>
        public static int GetUniqueID(OleDbConnection connection, string tableName, string fieldName)
        {
            int uniqueID = 0;
            OleDbCommand cmd = new OleDbCommand();
            cmd.Connection = connection;
            bool flag = true;
            Random r = new Random();
            // Draws random IDs from 1 to Int32.MaxValue-1 and repeats while a row with that value
            // exists; flag holds whether the last lookup found a row. If reading throws, the error
            // is shown and flag keeps its previous value, so a failure on the first pass leads to
            // a retry.
            while ((uniqueID == 0) | (flag))
            {
                uniqueID = r.Next(1, Int32.MaxValue);
                cmd.CommandText = "select " + fieldName + " from " + tableName + " where " + fieldName + "=?";
                cmd.Parameters.Clear();
                cmd.Parameters.AddWithValue("@id", uniqueID);
                OleDbDataReader dr = cmd.ExecuteReader();
                try
                {
                    if (dr != null)
                        flag = dr.Read();
                }
                catch (Exception e)
                {
                    Melrevio.Common.Common.ShowError(Melrevio.Common.Properties.Resources.Melrevio_ARM_DBGenKeyError + fieldName + Melrevio.Common.Properties.Resources.Melrevio_ARM_DBStrTable + tableName + "!", e);
                }
                finally
                {
                    if (dr != null)
                        dr.Close();
                }

            }
            return uniqueID;
        }

        /// <summary>
        /// Convert.ToByte throws OverflowException for characters above code 255; ByteToChar maps
        /// 0–255 back to the same code points.
        /// </summary>
        public static byte CharToByte(char ch)
        {
            return Convert.ToByte(ch);
        }
        public static char ByteToChar(byte b)
        {
            return Convert.ToChar(b);
        }

        /// <summary>
        /// Создание объекта прав доступа для данного пользователя
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="user"></param>
        /// <returns></returns>
        public static FormAllows GetMainFormAllows(OleDbConnection connection, UserRecord user)
        {
            FormAllows res = new FormAllows() { UserRec = user };
            //Права пользователя
            AccessRightsRecord[] accessrights = AccessRight.GetAccessRightsByGroupID(connection, AccessRightFields.All, user.GroupId);

            res.UserAdminMode = GetFormMode(connection, TerminalForm.fUserRights, accessrights);
            res.MenuEditorFormMode = GetFormMode(connection, TerminalForm.MenuEditorForm, accessrights);
            res.UserEditFormMode = GetFormMode(connection, TerminalForm.fUserEdit, accessrights);
            res.FileManagerMode = GetFormMode(connection, TerminalForm.fmFileManager, accessrights);
            res.WriteEnabled = GetTerminalWriteEnable(connection, accessrights);

            res.MenuList = ARMMenuDB.GetMenus(connection, MenuFields.All);

            //Создание словаря режимов доступа к формам

            res.FormModes = new Dictionary<TerminalForm, FormMode>();
            // Every TerminalForm name gets an entry, including the forms already stored in the
            // dedicated properties above, which are queried again.
            foreach (string s in Enum.GetNames(typeof(TerminalForm)))
            {
                TerminalForm tf = (TerminalForm)Enum.Parse(typeof(TerminalForm), s);
                res.FormModes.Add(tf, GetFormMode(connection, tf, accessrights));
            }
            //Группа пользователя
            res.UserGroup = UserGroup.GetUserGroupByID(connection, user.GroupId);
            //Принадлежность
            res.UserBelonging = GetUserBelonging(accessrights);
            return res;
        }

        private static Belonging GetUserBelonging(AccessRightsRecord[] accessrights)
        {
            // SingleOrDefault throws if the group has more than one record with the same right ID.
            // With both records present, Own results only when right 105 is denied and 106 is
            // granted; equal Access values, or 105 granted, give OwnAndOther. If either record is
            // missing, the result is OwnAndOther.
            var isbelonging1 = accessrights.SingleOrDefault(x => x.RightID == rpaRightId);
            var isbelonging2 = accessrights.SingleOrDefault(x => x.RightID == acsRightId);

            if (isbelonging1 != null && isbelonging2 != null)
            {
                if (isbelonging1.Access == isbelonging2.Access)
                    return Belonging.OwnAndOther;
                else
                    return isbelonging1.Access ? Belonging.OwnAndOther : Belonging.Own;
            }

            return Belonging.OwnAndOther;
        }

        public static FormMode GetFormMode(OleDbConnection connection, TerminalForm form, AccessRightsRecord[] accessrights)
        {
            RightsRecord[] rights = Right.GetRights(connection, RightFields.All, form);
            // For each right defined for the form, its FormMode bits are ORed in once per granted
            // access record with that RightID, and repeats change nothing. Example: rights 7 and 8
            // are defined and only 7 is granted, so the result is right 7's FormMode. With nothing
            // granted the result is None.
            var res = rights.Aggregate(FormMode.None, (current1, t) => accessrights.Where(t1 => t1.RightID == t.Id && t1.Access).Aggregate(current1, (current, t1) => current | (FormMode)t.FormMode));
            return res;
        }

        private static bool GetTerminalWriteEnable(OleDbConnection connection, IEnumerable<AccessRightsRecord> accessrights)
        {
            RightsRecord[] rights = Right.GetRights(connection, RightFields.All, TerminalForm.TerminalWrite);
            // ANDs Access over every access record that matches a TerminalWrite right, starting
            // from true. One denied record disables writing, and no matching records at all leaves
            // it enabled.
            var res = rights.Aggregate(true, (current1, t) => accessrights.Where(t1 => t1.RightID == t.Id).Aggregate(current1, (current, t1) => current & t1.Access));
            return res;
        }
    }
}
