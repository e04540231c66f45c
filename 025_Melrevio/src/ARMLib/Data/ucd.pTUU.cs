/*
 * Turns the terminal's raw user table into UserRecord, UserGroupRecord and AccessRightsRecord
 * arrays, and builds the fixed catalogue of rights and right groups from localized resource
 * strings. Each parser first checks that the stream is at least the full table size and reads a
 * start offset and a record count from the first two 16-bit values. It then walks fixed-size
 * records, with CheckRange guarding each one. Rights are numbered in blocks starting at 1, 17, 33,
 * 49 and 65 for the five right groups, and GetRights and GetAccessRights use the same numbering so
 * their RightID values match. UserList and UserGroupList fill themselves from such a stream or
 * from the database and wrap a list with bounds-checked access.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melrevio.Common;
using Melrevio.UUtils;
using Melrevio.ARM.Classes;
using static Melrevio.Common.Types;
using Melrevio.ARMLib.Properties;


namespace Melrevio.ARMLib.Data
{
    #region Структуры для парсера

    /// <summary>
    /// Pairs a right ID with its short and long names and a TerminalForm value.
    /// </summary>
    public struct RightInfo
    {
        public int ID;
        public string LongName;
        public string ShortName;
        public TerminalForm TermForm;

        #region Constructors
        public RightInfo(int id, string shortname, string longname, TerminalForm termform)
        {
            ID = id;
            TermForm = termform;
            ShortName = shortname;
            LongName = longname;
        }
        #endregion
    }
    #endregion

    #region TerminalUsersParser

    /// <summary>
    /// Every member is static, so the class is used without an instance; its only state is the
    /// static tables below.
    /// </summary>
    public class TerminalUsersParser
    {
        /// <summary>
        /// Field widths in bytes of the terminal record layout. A user record is 2 (id) + 10 (name)
        /// + 8 (password) + 2 (group) = 22 bytes, and a group record is 2 (id) + 10 (name) + 10
        /// (five 16-bit right masks) = 22 bytes, matching UserSize and UserGroupSize below.
        /// </summary>
        private static int GroupNameLen = 10;
        private static int UserNameLen = 10;
        private static int PasswordLen = 8;
        /// <summary>
        /// Table capacities. The minimum stream length is MaxGroups * UserGroupSize + MaxUsers *
        /// UserSize + 8 = 10 * 22 + 20 * 22 + 8 = 668 bytes.
        /// </summary>
        private static int MaxGroups = 10;
        private static int MaxUsers = 20;
        private static int MaxRightGroups = 5;
        /// <summary>
        /// Right group IDs, equal to the third argument GetRights passes to each RightsRecord and
        /// to the IDs GetRightGroups assigns.
        /// </summary>
        public const int MeasureShowGroupID = 1;
        public const int SettingsShowGroupID = 2;
        public const int SettingsEditGroupID = 3;
        public const int UsersEditGroupID = 4;
        public const int OtherGroupID = 5;

        #region Структуры заполнения терминала

        /// <summary>
        /// Filled by the static constructor with three entries; static field initializers run
        /// before it, so the list exists by the time it is populated.
        /// </summary>
        public static List<RightInfo> MeasureShowRightInfos =
            new List<RightInfo>();

        /// <summary>
        /// Number of rights read from each 16-bit mask in GetAccessRights and listed by GetRights:
        /// bits 0 to 10 for measures, 0 to 6 for each settings mask, bit 0 for user editing and
        /// bits 0 to 4 for other rights.
        /// </summary>
        public static int MaxMeasures = 11;
        public static int MaxSettings = 7;
        public static int MaxUserEditParam = 1;
        public static int MaxRightParams = 5;
        public static int UserGroupSize = 22;
        public static int UserSize = 22;
        
        /// <summary>
        /// Each row is one measure right: column 0 is the short name and column 1 the long name.
        /// The strings are read from Resources once, when the type is initialized, so they keep the
        /// language in effect at that moment.
        /// </summary>
        public static string[,] MeasureShowNames = {
                                                       { Resources.TerminalUsersParser_TerminalUsersParser_CircuitMeasures, Resources.TerminalUsersParser_TerminalUsersParser_ViewCircuitMeasures },
                                                       { Resources.TerminalUsersParser_TerminalUsersParser_Vectors, Resources.TerminalUsersParser_TerminalUsersParser_ViewVectors },
                                                       { Resources.TerminalUsersParser_TerminalUsersParser_ProtectsMeasures, Resources.TerminalUsersParser_TerminalUsersParser_ViewProtectsMeasures },
                                                       { Resources.TerminalUsersParser_MeasureShowNames_Locus, Resources.TerminalUsersParser_MeasureShowNames_ViewLocus },
                                                       { Resources.TerminalUsersParser_MeasureShowNames_RecievingCircuits, Resources.TerminalUsersParser_MeasureShowNames_ViewStateOfRecvCircuits },
                                                       { Resources.TerminalUsersParser_MeasureShowNames_ADC, Resources.TerminalUsersParser_MeasureShowNames_ViewADCMeasures },
                                                       { Resources.TerminalUsersParser_MeasureShowNames_DiscreteValues, Resources.TerminalUsersParser_MeasureShowNames_ViewDiscreteValues },
                                                       { Resources.TerminalUsersParser_MeasureShowNames_MemoryMap, Resources.TerminalUsersParser_MeasureShowNames_ViewMemoryMap },
                                                       { Resources.TerminalUsersParser_MeasureShowNames_BlockState, Resources.TerminalUsersParser_MeasureShowNames_ViewBlocksState },
                                                       { Resources.TerminalUsersParser_MeasureShowNames_Registrator, Resources.TerminalUsersParser_MeasureShowNames_ViewRegistrator},
                                                       { Resources.TerminalUsersParser_MeasureShowNames_Oscillograms, Resources.TerminalUsersParser_MeasureShowNames_ViewOscillograms},
                                                   };
        
        /// <summary>
        /// Columns are short name, view name and edit name. GetRights uses column 0 for the short
        /// names of both settings groups, column 1 for long view names and column 2 for long edit
        /// names.
        /// </summary>
        public static string[,] SettingNames = {
                                                   { Resources.TerminalUsersParser_SettingNames_ProtectionSettings, Resources.TerminalUsersParser_SettingNames_ViewProtectionSettings, Resources.TerminalUsersParser_SettingNames_EditProtectionSettings },
                                                   { Resources.TerminalUsersParser_SettingNames_TimeDelays, Resources.TerminalUsersParser_SettingNames_ViewTimeDelays, Resources.TerminalUsersParser_SettingNames_EditTimeDelays },
                                                   { Resources.TerminalUsersParser_SettingNames_CircuitNominals, Resources.TerminalUsersParser_SettingNames_ViewCircuitNominals, Resources.TerminalUsersParser_SettingNames_EditCircuitNominals },
                                                   { Resources.TerminalUsersParser_SettingNames_Matrix, Resources.TerminalUsersParser_SettingNames_ViewMatrixSettings, Resources.TerminalUsersParser_SettingNames_EditMatrixSettings },
                                                   { Resources.TerminalUsersParser_SettingNames_ADC_Coefficients, Resources.TerminalUsersParser_SettingNames_ViewADC_Coefficients, Resources.TerminalUsersParser_SettingNames_EditADCCoefficients },
                                                   { Resources.TerminalUsersParser_SettingNames_OscilloscopeSettings, Resources.TerminalUsersParser_SettingNames_ViewOscilloscopeSettings, Resources.TerminalUsersParser_SettingNames_EditOscilloscopeSettings },
                                                   { Resources.TerminalUsersParser_SettingNames_IORecvCircuits, Resources.TerminalUsersParser_SettingNames_ViewIORecvCircuits, Resources.TerminalUsersParser_SettingNames_EditIORecvCircuits },
                                               };

        /// <summary>
        /// GetRights reads only the first MaxUserEditParam entries of this array, which is one.
        /// </summary>
        public static string[] UserEditParamNames = { 
                                                        Resources.TerminalUsersParser_UserEditParamNames_AlowEditUsers,
                                                        Resources.TerminalUsersParser_UserEditParamNames_AllowEditMenu 
                                                    };

        public static string[] OtherRightNames = 
                                               {
                                                   Resources.TerminalUsersParser_OtherRightNames_LogicEmulation,
                                                   Resources.TerminalUsersParser_OtherRightNames_IMOSEmulation,
                                                   Resources.TerminalUsersParser_OtherRightNames_ViewInBrowser,
                                                   Resources.TerminalUsersParser_OtherRightNames_WriteViaBrowser,
                                                   Resources.TerminalUsersParser_OtherRightNames_TEstingBlocks
                                               };

        public static string[] RightGroupNames =
                                               {
                                                 Resources.TerminalUsersParser_RightGroupNames_ViewMeasures, 
                                                 Resources.TerminalUsersParser_RightGroupNames_ViewSetpoints,
                                                 Resources.TerminalUsersParser_RightGroupNames_EditSetpoints,
                                                 Resources.TerminalUsersParser_RightGroupNames_EditUsers,
                                                 Resources.TerminalUsersParser_RightGroupNames_OtherAccessRights
                                               };
        #endregion

        #region Constructors
        /// <summary>
        /// IDs 1 to 3 here match the RightIDs that GetRights gives to the first three measure
        /// rights.
        /// </summary>
        static TerminalUsersParser()
        {
            MeasureShowRightInfos.Add(new RightInfo(1, Resources.TerminalUsersParser_TerminalUsersParser_CircuitMeasures, Resources.TerminalUsersParser_TerminalUsersParser_ViewCircuitMeasures, TerminalForm.MeasureDetail));
            MeasureShowRightInfos.Add(new RightInfo(2, Resources.TerminalUsersParser_TerminalUsersParser_Vectors, Resources.TerminalUsersParser_TerminalUsersParser_ViewVectors, TerminalForm.Vectors));
            MeasureShowRightInfos.Add(new RightInfo(3, Resources.TerminalUsersParser_TerminalUsersParser_ProtectsMeasures, Resources.TerminalUsersParser_TerminalUsersParser_ViewProtectsMeasures, TerminalForm.ProtectsMeasure));
        }
        #endregion

        /// <summary>
        /// Throws unless bytes offset through offset + count - 1 lie inside the stream. Writing the
        /// test as offset &gt; Length - count avoids the int overflow that offset + count could
        /// hit. Example: Length 668, offset 650 and count 22 fails because 650 &gt; 646.
        /// </summary>
        private static void CheckRange(byte[] stream, int offset, int count)
        {
            if (offset < 0 || count < 0 || offset > stream.Length - count)
                throw new ARMException(Melrevio.Common.Properties.Resources.Melrevio_ARM_Users_NotEnoughtInfo);
        }

        /// <summary>
        /// Reads the value in bytes 0 and 1 as a start position and the value in bytes 2 and 3 as
        /// the number of user records, then reads that many 22-byte records in a row.
        /// </summary>
        public static UserRecord[] GetUsers(byte[] stream)
        {
            var list = new List<UserRecord>();
            // A null stream is reported the same way as a short one. The length is checked against
            // the full table size rather than against the record count, so a short stream is
            // rejected even when it declares no records.
            if (stream == null || stream.Length < (MaxGroups * UserGroupSize + MaxUsers * UserSize + 8))
                throw new ARMException(Melrevio.Common.Properties.Resources.Melrevio_ARM_Users_NotEnoughtInfo);
            var dwtype = (int)Utils.ByteArrayToUShort(new[] { (byte)stream[0], (byte)stream[1] });
            var ndataunits = (int)Utils.ByteArrayToUShort(new[] { (byte)stream[2], (byte)stream[3] });
            // Records begin six bytes past the value read from bytes 0 and 1. For a value of 0
            // with two users, the records sit at bytes 6 to 27 and 28 to 49.
            int offset = dwtype + 2 + 2 + 2;
            for (var i = 0; i < ndataunits; i++)
            {
                // Checks the whole 22-byte record before any field is read, so a record count
                // larger than the stream can hold ends in ARMException rather than an index error.
                CheckRange(stream, offset, 2 + UserNameLen + PasswordLen + 2);
                var user = new UserRecord
                {
                    Id = Utils.ByteArrayToUShort(new[] { (byte)stream[offset], (byte)stream[offset + 1] })
                };
                offset += 2;
                var name = new byte[UserNameLen];
                for (var j = 0; j < UserNameLen; j++) name[j] = stream[offset + j];
                // Each byte becomes one character through CommonFunctions.ByteToChar and nothing
                // is trimmed, so Name always has exactly UserNameLen characters. The text goes to
                // Name whatever the current language is.
                user.Name = new string(Array.ConvertAll(name, CommonFunctions.ByteToChar));
                offset += UserNameLen;
                var password = new byte[PasswordLen];
                for (var j = 0; j < PasswordLen; j++) password[j] = stream[offset + j];
                // Stored as read, always PasswordLen characters long.
                user.Password = new string(Array.ConvertAll(password, CommonFunctions.ByteToChar));
                offset += PasswordLen;
                user.GroupId = (int)Utils.ByteArrayToUShort(new[] { (byte)stream[offset], (byte)stream[offset + 1] });
                offset += 2;
                list.Add(user);
            }
            return list.ToArray();
        }
        /// <summary>
        /// Uses the same header and start offset as GetUsers, but reads each 22-byte record as a
        /// group: id, a 10-byte name, then 10 bytes of right masks that this method steps over.
        /// </summary>
        public static UserGroupRecord[] GetUserGroups(byte[] stream)
        {
            var list = new List<UserGroupRecord>();
            if (stream == null || stream.Length < (MaxGroups * UserGroupSize + MaxUsers * UserSize + 8))
                throw new ARMException(Melrevio.Common.Properties.Resources.Melrevio_ARM_Users_NotEnoughtInfo);
            var dwtype = (int)Utils.ByteArrayToUShort(new[] { (byte)stream[0], (byte)stream[1] });
            var ndataunits = (int)Utils.ByteArrayToUShort(new[] { (byte)stream[2], (byte)stream[3] });
            int offset = dwtype + 2 + 2 + 2;
            for (var i = 0; i < ndataunits; i++)
            {
                CheckRange(stream, offset, 2 + GroupNameLen);
                var group = new UserGroupRecord
                {
                    Id = Utils.ByteArrayToUShort(new[] { (byte)stream[offset], (byte)stream[offset + 1] })
                };
                offset += 2;
                var groupname = new byte[UserNameLen];
                for (var j = 0; j < GroupNameLen; j++) groupname[j] = stream[offset + j];
                group.Name = new string(Array.ConvertAll(groupname, CommonFunctions.ByteToChar));
                offset += GroupNameLen;

                // Нет прав, пропускаем
                offset += 10;
                list.Add(group);
            }
            return list.ToArray();
        }

        /// <summary>
        /// Expands each group record into 31 AccessRightsRecord entries, one per right: 11 measure,
        /// 7 settings-view, 7 settings-edit, 1 user-edit and 5 other, taken from the five 16-bit
        /// masks after the id and name. The counter field is not reset between groups, so the first
        /// group's records get IDs 1 to 31 and the second group's get 32 to 62.
        /// </summary>
        public static AccessRightsRecord[] GetAccessRights(byte[] stream)
        {
            var list = new List<AccessRightsRecord>();
            if (stream == null || stream.Length < (MaxGroups * UserGroupSize + MaxUsers * UserSize + 8))
                throw new ARMException(Melrevio.Common.Properties.Resources.Melrevio_ARM_Users_NotEnoughtInfo);
            var dwtype = (int)Utils.ByteArrayToUShort(new[] { (byte)stream[0], (byte)stream[1] });
            var ndataunits = (int)Utils.ByteArrayToUShort(new[] { (byte)stream[2], (byte)stream[3] });
            int offset = dwtype + 2 + 2 + 2;
            AccessRightsRecord record = null;
            int field = 1;
            for (var i = 0; i < ndataunits; i++)
            {
                // Covers 2 bytes of id, GroupNameLen bytes of name and five 2-byte masks; the name
                // is skipped and only the id is kept, as UserGroupID.
                CheckRange(stream, offset, 2 + GroupNameLen + 5 * 2);
                var groupID = Utils.ByteArrayToUShort(new[] { (byte)stream[offset], (byte)stream[offset + 1] });
                offset += 2;
                offset += GroupNameLen;
                // Замеры
                int right = 1;
                var accesses = Utils.ByteArrayToUShort(new[] { (byte)stream[offset], (byte)stream[offset + 1] });
                // Bit j of the mask sets the access flag for RightID 1 + j. For example, a mask of
                // 0x0005 grants rights 1 and 3 and denies 2 and 4 to 11.
                for (var j = 0; j < MaxMeasures; j++)
                {
                    record = new AccessRightsRecord
                                 {
                                     ID = field++,
                                     RightID = right++,
                                     UserGroupID = groupID,
                                     Access = Convert.ToBoolean(accesses & (0x1 << j))
                                 };
                    // Both flags start equal to the value read from the terminal.
                    record.OldAccess = record.Access;
                    list.Add(record);
                }
                offset += 2;
                // Settings-view rights start at RightID 17, leaving 12 to 16 unused. The later
                // blocks start at 33, 49 and 65 in the same way, matching GetRights.
                right = 17;
                accesses = Utils.ByteArrayToUShort(new[] { (byte)stream[offset], (byte)stream[offset + 1] });
                for (var j = 0; j < MaxSettings; j++)
                {
                    record = new AccessRightsRecord
                    {
                        ID = field++,
                        RightID = right++,
                        UserGroupID = groupID,
                        Access = Convert.ToBoolean(accesses & (0x1 << j))
                    };
                    record.OldAccess = record.Access;
                    list.Add(record);
                }
                offset += 2;
                right = 33;
                accesses = Utils.ByteArrayToUShort(new[] { (byte)stream[offset], (byte)stream[offset + 1] });
                // Uses MaxSettings again because the edit mask covers the same seven settings as
                // the view mask.
                for (var j = 0; j < MaxSettings; j++)
                {
                    record = new AccessRightsRecord
                    {
                        ID = field++,
                        RightID = right++,
                        UserGroupID = groupID,
                        Access = Convert.ToBoolean(accesses & (0x1 << j))
                    };
                    record.OldAccess = record.Access;
                    list.Add(record);
                }
                offset += 2;
                right = 49;
                accesses = Utils.ByteArrayToUShort(new[] { (byte)stream[offset], (byte)stream[offset + 1] });
                for (var j = 0; j < MaxUserEditParam; j++)
                {
                    record = new AccessRightsRecord
                    {
                        ID = field++,
                        RightID = right++,
                        UserGroupID = groupID,
                        Access = Convert.ToBoolean(accesses & (0x1 << j))
                    };
                    record.OldAccess = record.Access;
                    list.Add(record);
                }
                offset += 2;
                right = 65;
                accesses = Utils.ByteArrayToUShort(new[] { (byte)stream[offset], (byte)stream[offset + 1] });
                for (var j = 0; j < MaxRightParams; j++)
                {
                    record = new AccessRightsRecord
                    {
                        ID = field++,
                        RightID = right++,
                        UserGroupID = groupID,
                        Access = Convert.ToBoolean(accesses & (0x1 << j))
                    };
                    record.OldAccess = record.Access;
                    list.Add(record);
                }
                offset += 2;
            }
            return list.ToArray();
        }

        /// <summary>
        /// Builds right groups 1 to MaxRightGroups from RightGroupNames in order, so the ID is the
        /// array index plus one; each name goes to the field of the current language.
        /// </summary>
        public static GroupRightsRecord[] GetRightGroups()
        {
            var list = new List<GroupRightsRecord>();
            for (var j = 0; j < MaxRightGroups; j++)
                list.Add(new GroupRightsRecord(j + 1, RightGroupNames[j]));
            return list.ToArray();
        }

        /// <summary>
        /// Builds the full catalogue of 31 rights in the same order and with the same RightIDs as
        /// GetAccessRights, so a RightsRecord and an AccessRightsRecord pair up by RightID.
        /// nameType picks the short or long column for the first three blocks; the user-edit and
        /// other blocks have one name each and ignore it. The long-name argument is always empty,
        /// so the chosen text ends up in the short name field for the current language.
        /// </summary>
        public static RightsRecord[] GetRights(RightNameType nameType)
        {
            var list = new List<RightsRecord>();
            var pos = 1;
            switch (nameType)
            {
                case RightNameType.Short:
                    for (var j = 0; j < MaxMeasures; j++)
                        list.Add(new RightsRecord(pos++, MeasureShowNames[j, 0], 1, string.Empty, string.Empty, 0));
                    break;
                case RightNameType.Long:
                    for (var j = 0; j < MaxMeasures; j++)
                        list.Add(new RightsRecord(pos++, MeasureShowNames[j, 1], 1, string.Empty, string.Empty, 0));
                    break;
            }
            pos = 17;
            switch (nameType)
            {
                case RightNameType.Short:
                    for (var j = 0; j < MaxSettings; j++)
                        list.Add(new RightsRecord(pos++, SettingNames[j, 0], 2, string.Empty, string.Empty, 0));
                    break;
                case RightNameType.Long:
                    for (var j = 0; j < MaxSettings; j++)
                        list.Add(new RightsRecord(pos++, SettingNames[j, 1], 2, string.Empty, string.Empty, 0));
                    break;
            }
            pos = 33;
            switch (nameType)
            {
                case RightNameType.Short:
                    for (var j = 0; j < MaxSettings; j++)
                        list.Add(new RightsRecord(pos++, SettingNames[j, 0], 3, string.Empty, string.Empty, 0));
                    break;
                // Settings-edit long names come from column 2 of SettingNames, while the short
                // names reuse column 0, the same short names as the settings-view block.
                case RightNameType.Long:
                    for (var j = 0; j < MaxSettings; j++)
                        list.Add(new RightsRecord(pos++, SettingNames[j, 2], 3, string.Empty, string.Empty, 0));
                    break;
            }
            pos = 49;
            for (var j = 0; j < MaxUserEditParam; j++)
                list.Add(new RightsRecord(pos++, UserEditParamNames[j], 4, string.Empty, string.Empty, 0));
            pos = 65;
            for (var j = 0; j < MaxRightParams; j++)
                list.Add(new RightsRecord(pos++, OtherRightNames[j], 5, string.Empty, string.Empty, 0));
            return list.ToArray();
        }
    }
    #endregion


    /// <summary>
    /// Wraps a list of UserRecord, filled at construction from either the terminal stream or the
    /// database depending on layer.
    /// </summary>
    public class UserList
    {
        #region Fields

        public List<UserRecord> Users = new List<UserRecord>();

        #endregion
        #region Constructors

        public UserList(OleDbConnection connection, ListLayer layer, byte[] stream)
        {
            Init(connection, layer, stream);
        }

        #endregion

        #region Properties
        public int Count
        {
            get { return Users.Count; }
        }

        /// <summary>
        /// Only the upper bound is checked here; a negative index reaches List&lt;T&gt;, which also
        /// throws ArgumentOutOfRangeException. The setter refuses null as well.
        /// </summary>
        public UserRecord this[int index]
        {
            get
            {
                if (Users.Count <= index)
                    throw new ArgumentOutOfRangeException("UserList.{public UserRecord this[int index]}-get");
                return Users[index];
            }
            set
            {
                if (Users.Count <= index)
                    throw new ArgumentOutOfRangeException("UserList.{public UserRecord this[int index]}-set");
                if (value == null)
                    throw new ArgumentNullException("UserList.{public UserRecord this[int index]}-set");
                Users[index] = value;
            }
        }
        #endregion

        public void Add(UserRecord user)
        {
            Users.Add(user);
        }

        /// <summary>
        /// Neither Row nor UserRecord overrides Equals, so Contains matches by reference. A record
        /// not in the list raises ArgumentNullException.
        /// </summary>
        public void Remove(UserRecord user)
        {
            if (Users.Contains(user))
                Users.Remove(user);
            else
                throw new ArgumentNullException("UserList.Remove(UserRecord user)");
        }

        /// <summary>
        /// Removes by value through Users.Remove, which deletes the first occurrence of that
        /// object. If the same instance also appears earlier in the list, that earlier entry is the
        /// one removed.
        /// </summary>
        public void Remove(int index)
        {
            if (Users.Count <= index)
                throw new ArgumentOutOfRangeException("UserList.Remove(int index)");
            Users.Remove(Users[index]);
        }

        public void Clear()
        {
            Users.Clear();
        }

        /// <summary>
        /// Appends to the existing list without clearing it, so calling Init again after
        /// construction duplicates entries unless Clear is called first. The Terminal layer uses
        /// only stream and the ARM layer uses only connection; any other layer adds nothing.
        /// </summary>
        public void Init(OleDbConnection connection, ListLayer layer, byte[] stream)
        {
            switch (layer)
            {
                case ListLayer.Terminal:
                    Users.AddRange(TerminalUsersParser.GetUsers(stream));
                    break;
                case ListLayer.ARM:
                    Users.AddRange(User.GetUsers(connection, UserFileds.All));
                    break;
            }
        }

        /// <summary>
        /// Filters by GroupId; an id with no users returns an empty array, not null.
        /// </summary>
        public UserRecord[] GetUsersByGroupID(int groupid)
        {
            return (from t in Users where t.GroupId == groupid select t).ToArray();
        }
    }


    /// <summary>
    /// The same wrapper as UserList, for UserGroupRecord, filled from GetUserGroups for the
    /// terminal layer or from the database for the ARM layer.
    /// </summary>
    public class UserGroupList
    {
        #region Fields

        public List<UserGroupRecord> UserGroups = new List<UserGroupRecord>();

        #endregion
        #region Constructors

        public UserGroupList(OleDbConnection connection, ListLayer layer, byte[] stream)
        {
            Init(connection, layer, stream);
        }

        #endregion

        #region Properties

        public int Count
        {
            get { return UserGroups.Count; }
        }

        public UserGroupRecord this[int index]
        {
            get
            {
                if (UserGroups.Count <= index)
                    throw new ArgumentOutOfRangeException("UserGroupList.{public UserGroupRecord this[int index]}-get");
                return UserGroups[index];
            }
            set
            {
                if (UserGroups.Count <= index)
                    throw new ArgumentOutOfRangeException("UserGroupList.{public UserGroupRecord this[int index]}-set");
                if (value == null)
                    throw new ArgumentNullException("UserGroupList.{public UserGroupRecord this[int index]}-set");
                UserGroups[index] = value;
            }
        }
        #endregion

        public void Add(UserGroupRecord usergroup)
        {
            UserGroups.Add(usergroup);
        }

        public void Remove(UserGroupRecord usergroup)
        {
            if (UserGroups.Contains(usergroup))
                UserGroups.Remove(usergroup);
            else
                throw new ArgumentNullException("UserGroupList.Remove(UserGroupRecord usergroup)");
        }

        public void Remove(int index)
        {
            if (UserGroups.Count <= index)
                throw new ArgumentOutOfRangeException("User.RemoveUserGroup(int index)");
            UserGroups.Remove(UserGroups[index]);
        }

        public void Clear()
        {
            UserGroups.Clear();
        }

        /// <summary>
        /// Appends like UserList.Init. Groups parsed from the terminal carry an empty Accesses
        /// list, since GetUserGroups reads no rights.
        /// </summary>
        public void Init(OleDbConnection connection, ListLayer layer, byte[] stream)
        {
            switch (layer)
            {
                case ListLayer.Terminal:
                    UserGroups.AddRange(TerminalUsersParser.GetUserGroups(stream));
                    break;
                case ListLayer.ARM:
                    UserGroups.AddRange(UserGroup.GetUserGroups(connection, UserGroupFields.All));
                    break;
            }
        }
    }
}
