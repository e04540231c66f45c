/*
 * Defines the record types for users, user groups, rights, right groups and per-group access
 * flags. All of them except AccessRightsRecord are built on Row, which keeps one name in three
 * language fields. The localized name properties, and the name-taking constructors of
 * UserGroupRecord, RightsRecord and GroupRightsRecord, ask CommFunc.GetCurrentLanguage at that
 * moment and pick the English, Spanish or default field. BDIDs supplies three fixed group IDs:
 * UserRecord turns them into role checks, and UserGroupRecord uses them to keep the built-in
 * groups from being modified.
 */
using System;
using Melrevio.CZGLib.CZG;
using Melrevio.ARM.Classes;

namespace Melrevio.ARMLib.Data
{
    #region Соподчинённый справочник

    /// <summary>
    /// Base record with an integer Id and one name per language; Name is the field used for any
    /// language other than English or Spanish. The parameterless constructor sets every string to
    /// empty, so the name fields are not null unless null is assigned later.
    /// </summary>
    [Serializable]
    public class Row
    {
        #region Fields and constants

        public int Id;
        public string Name;
        public string NameEnglish;
        public string NameSpanish;

        #endregion

        #region Constructors

        public Row()
        {
            Id = 0;
            Name = string.Empty;
            NameEnglish = string.Empty;
            NameSpanish = string.Empty;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Returns the name for the current language, so anything that formats the record as text
        /// shows that language's name, or an empty string when that field was never filled.
        /// </summary>
        public override string ToString()
        {
            return NameCurrentLanguage;
        }
        #endregion

        #region Properties

        /// <summary>
        /// Both accessors call CommFunc.GetCurrentLanguage on each use, so the same record reads
        /// and writes a different field after the language changes. For example, a record filled
        /// only through Name returns an empty string here while the language is English.
        /// </summary>
        public string NameCurrentLanguage
        {
            get
            {
                switch (CommFunc.GetCurrentLanguage())
                {
                    case CzgConfigLanguage.English:
                        return NameEnglish;
                    case CzgConfigLanguage.Spanish:
                        return NameSpanish;
                    default:
                        return Name;
                }
            }
            set
            {
                switch (CommFunc.GetCurrentLanguage())
                {
                    case CzgConfigLanguage.English:
                        NameEnglish = value;
                        break;
                    case CzgConfigLanguage.Spanish:
                        NameSpanish = value;
                        break;
                    default:
                        Name = value;
                        break;
                }
            }
        }

        #endregion
    }

    /// <summary>
    /// Fixed IDs of the three built-in user groups; UserRecord compares its GroupId and
    /// UserGroupRecord compares its Id against them.
    /// </summary>
    public class BDIDs
    {
        public const int AdminGroupId = 748068744;
        public const int AdjusterGroupId = 1264048827;
        public const int UserGroupId = 423830650;
    }

    /// <summary>
    /// A user row with a group reference and a password; the role properties below are computed
    /// from GroupId on each read, so changing GroupId changes the role at once.
    /// </summary>
    [Serializable]
    public class UserRecord : Row
    {
        public int GroupId;
        public string Password;

        public UserRecord()
        {
            Password = null;
            GroupId = 0;

        }

        /// <summary>
        /// Sets only the Russian field Name, whatever the current language is. NameEnglish and
        /// NameSpanish stay empty.
        /// </summary>
        /// <summary>A record with no password and no group (a program acting as the user, e.g. the ADC calculator).</summary>
        public UserRecord(int id, string name) : this(id, name, null, 0)
        {
        }

        /// <summary>
        /// Unlike the UserGroupRecord and RightsRecord constructors, the name goes straight to Name
        /// with no language switch.
        /// </summary>
        public UserRecord(int id, string name, string password, int groupid)
        {
            Id = id;
            Name = name;
            Password = password;
            GroupId = groupid;
        }

        public bool IsAdmin
        {
            get { return GroupId == BDIDs.AdminGroupId; }
        }

        public bool IsAdjuster
        {
            get { return GroupId == BDIDs.AdjusterGroupId; }
        }

        public bool IsUser
        {
            get { return GroupId == BDIDs.UserGroupId; }
        }

        /// <summary>
        /// Maps the three BDIDs constants to their roles. Any other GroupId, including the default
        /// 0, yields UserGroupRole.None, and in that case IsAdmin, IsAdjuster and IsUser are all
        /// false.
        /// </summary>
        public Common.UserGroupRole UserRole
        {
            get
            {
                switch (GroupId)
                {
                    case BDIDs.AdminGroupId:
                        return Common.UserGroupRole.Admin;
                    case BDIDs.AdjusterGroupId:
                        return Common.UserGroupRole.Adjuster;
                    case BDIDs.UserGroupId:
                        return Common.UserGroupRole.User;
                    default:
                        return Common.UserGroupRole.None;
                }                
            }
        }
    }

    [Serializable]
    public class UserGroupRecord : Row
    {
        /// <summary>
        /// Created with each instance, so Accesses is never null after construction and starts
        /// empty under both constructors.
        /// </summary>
        public System.Collections.Generic.List<AccessRightsRecord> Accesses =
            new System.Collections.Generic.List<AccessRightsRecord>();


        public UserGroupRecord()
        {
            
        }

        /// <summary>
        /// Stores the name only in the field for the language current at construction; the other
        /// two name fields stay empty from the base constructor.
        /// </summary>
        public UserGroupRecord(int id, string name)
        {
            Id = id;
            switch (CommFunc.GetCurrentLanguage())
            {
                case CzgConfigLanguage.English:
                    NameEnglish = name;
                    break;
                case CzgConfigLanguage.Spanish:
                    NameSpanish = name;
                    break;
                default:
                    Name = name;
                    break;
            }
        }

        /// <summary>
        /// False for the three built-in group IDs from BDIDs and true for any other Id, including 0
        /// on a record made with the parameterless constructor.
        /// </summary>
        public bool AllowToModify
        {
            get { return (Id != BDIDs.AdminGroupId && Id != BDIDs.AdjusterGroupId && Id != BDIDs.UserGroupId); }
        }
    }

    public class RightsRecord : Row
    {
        public string LongName;
        public string LongNameEnglish;
        public string LongNameSpanish;
        public string FormName;
        public int FormMode;
        public int RightGroupID;

        #region Constructors

        public RightsRecord()
        {
            RightGroupID = 0;
            LongName = string.Empty;
            FormName = string.Empty;
            FormMode = 0;
            LongNameEnglish = string.Empty;
            LongNameSpanish = string.Empty;
        }

        /// <summary>
        /// The long name goes through the same language switch as the short name, so both always
        /// land in fields of the same language and the other languages stay empty.
        /// </summary>
        public RightsRecord(int id, string name, int rightgroupid, string longname, string formname, int formmode)
        {
            Id = id;
            RightGroupID = rightgroupid;
            FormName = formname;
            FormMode = formmode;
            switch (CommFunc.GetCurrentLanguage())
            {
                case CzgConfigLanguage.English:
                    NameEnglish = name;
                    LongNameEnglish = longname;
                    break;
                case CzgConfigLanguage.Spanish:
                    NameSpanish = name;
                    LongNameSpanish = longname;
                    break;
                default:
                    Name = name;
                    LongName = longname;
                    break;
            }

        }

        #endregion

        #region Properties

        public string LongNameCurrentLanguage
        {
            get
            {
                switch (CommFunc.GetCurrentLanguage())
                {
                    case CzgConfigLanguage.English:
                        return LongNameEnglish;
                    case CzgConfigLanguage.Spanish:
                        return LongNameSpanish;
                    default:
                        return LongName;
                }
            }
            set
            {
                switch (CommFunc.GetCurrentLanguage())
                {

                    case CzgConfigLanguage.English:
                        LongNameEnglish = value;
                        break;
                    case CzgConfigLanguage.Spanish:
                        LongNameSpanish = value;
                        break;
                    default:
                        LongName = value;
                        break;
                }
            }
        }
        #endregion
    }

    /// <summary>
    /// A right group with only an Id and a name; TerminalUsersParser.GetRightGroups builds these
    /// with IDs 1 to 5.
    /// </summary>
    public class GroupRightsRecord : Row
    {
        public GroupRightsRecord()
        {
        }

        public GroupRightsRecord(int id, string name)
        {
            Id = id;
            switch (CommFunc.GetCurrentLanguage())
            {
                case CzgConfigLanguage.English:
                    NameEnglish = name;
                    break;
                case CzgConfigLanguage.Spanish:
                    NameSpanish = name;
                    break;
                default:
                    Name = name;
                    break;
            }
        }
    }

    /// <summary>
    /// One access flag for one right in one user group: ID numbers the record itself, while RightID
    /// and UserGroupID link it to a right and a group.
    /// </summary>
    [Serializable]
    public class AccessRightsRecord
    {
        public bool Access;
        public int ID;
        public bool OldAccess;
        public int RightID;
        public int UserGroupID;

        public AccessRightsRecord()
        {
            ID = 0;
            RightID = 0;
            UserGroupID = 0;
            Access = false;
            OldAccess = false;
        }

        public AccessRightsRecord(int id, int rightid, int usergroupid, bool access)
        {
            ID = id;
            RightID = rightid;
            UserGroupID = usergroupid;
            Access = access;
            // OldAccess starts equal to Access. Later edits to Access leave OldAccess holding the
            // value passed in, so the two differ only for flags changed since construction.
            OldAccess = Access;
        }
    }
    #endregion
}
