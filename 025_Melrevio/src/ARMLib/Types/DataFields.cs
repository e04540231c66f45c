using System;

namespace Melrevio.ARMLib.Data
{
    // Columns to read from each ARM database table; the Get...(fields) methods select and fill only
    // the columns whose flag is set.

    [Flags]
    public enum MenuFields
    {
        ID = 1,
        MenuName = 2,
        XmlMenu = 4,
        XmlMenuEnglish = 8,
        MenuNameEnglish = 16,
        XmlMenuSpanish = 32,
        MenuNameSpanish = 64,
        All = ID | MenuName | XmlMenu | XmlMenuEnglish | MenuNameEnglish | XmlMenuSpanish | MenuNameSpanish
    }

    [Flags]
    public enum UserFileds
    {
        ID = 1,
        Name = 2,
        Password = 4,
        GroupID = 8,
        All = ID | Name | Password | GroupID
    }

    [Flags]
    public enum UserGroupFields
    {
        ID = 1,
        Name = 2,
        NameEnglish = 4,
        NameSpanish = 8,
        All = ID | Name | NameEnglish | NameSpanish
    }

    [Flags]
    public enum RightGroupFields
    {
        ID = 1,
        Name = 2,
        NameEnglish = 4,
        NameSpanish = 8,
        All = ID | Name | NameEnglish | NameSpanish
    }

    [Flags]
    public enum RightFields
    {
        ID = 1,
        Name = 2,
        NameEnglish = 4,
        NameSpanish = 8,
        LongName = 16,
        LongNameEnglish = 32,
        LongNameSpanish = 64,
        RightGroupID = 128,
        FormName = 256,
        FormMode = 512,
        All = ID | Name | NameEnglish | NameSpanish | LongName | LongNameEnglish | LongNameSpanish | RightGroupID | FormName | FormMode
    }

    [Flags]
    public enum AccessRightFields
    {
        ID = 1,
        UserGroupID = 2,
        RightID = 4,
        Access = 8,
        All = ID | UserGroupID | RightID | Access
    }

    // Rights of a user on a terminal (TermAccessRights): sets of flags, None when nothing is allowed.

    [Flags]
    public enum MeasureShow
    {
        None = 0
    }

    [Flags]
    public enum SettingsRights
    {
        None = 0
    }

    [Flags]
    public enum UserEditParam
    {
        None = 0
    }

    [Flags]
    public enum OtherRightParam
    {
        None = 0
    }
}

namespace Melrevio.ARMLib.Data
{
    /// <summary>
    /// Which users and rights a user-admin form lists: the ARM's own, a terminal's, or all of them.
    /// </summary>
    public enum ListLayer
    {
        All,
        ARM,
        Terminal,
        UserCoords,
        LowLayer,
        RootUserControl
    }
}

namespace Melrevio.ARMLib.Data
{
    /// <summary>
    /// Whose terminals a user's group may work with (FormAllows.UserBelonging, from the group's rights 105 and 106).
    /// </summary>
    public enum Belonging
    {
        Own,
        OwnAndOther
    }
}
