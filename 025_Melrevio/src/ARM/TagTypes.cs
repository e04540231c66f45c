using System;

namespace Melrevio.ARM
{
    // The OPC tag model that TermTagManager gives its tags. No part holds it; the members are the
    // ones TermTagManager names. A tag's TagType byte carries the SYS_TT codes of TagTypeEnum
    // (TermTagManager.DiscreteTags marks its discrete 0/1 tags TagType = 1, SYS_TT_Boolean), so the kinds
    // take the code of their SYS_TT match; kinds with no match take the next free code.

    /// <summary>
    /// Value kinds of the tags built from the configuration (TermTagManager, TermTagManager.ConfigTags).
    /// </summary>
    public enum TagTypes
    {
        Discrete = 1,   // SYS_TT_Boolean
        BINARY = 1,     // SYS_TT_Boolean
        UINT = 2,       // SYS_TT_Integer
        Byte = 2,       // SYS_TT_Integer
        REAL = 5,       // SYS_TT_Real
        STRING = 9,     // SYS_TT_AnsiString
        UINT_MAS = 12   // array of UINT (dead levels of a ChRom element)
    }

    /// <summary>
    /// Value kinds of the subscriber (service) tags of TermTagManager.ServiceTags.
    /// </summary>
    public enum SubsTagType
    {
        BoolSubsTagType = 1,            // SYS_TT_Boolean
        IntegerSubsTagType = 2,         // SYS_TT_Integer
        FloatSubsTagType = 5,           // SYS_TT_Real
        StringSubsTagType = 9,          // SYS_TT_AnsiString
        UnicodeStringSubsTagType = 10   // SYS_TT_UnicodeString
    }

    /// <summary>
    /// Who a subscriber tag is for. Bit flags: TermTagManager.ServiceTags ORs them into one Category.
    /// </summary>
    [Flags]
    public enum SubsTagCategory : uint
    {
        OneView = 0x01,
        Archiver = 0x02,
        ManufacturerData = 0x04,
        Keyboard = 0x08,
        Oscillography = 0x10
    }

    /// <summary>
    /// Categories of the tags of ARM1 (ADSP2191) terminals.
    /// </summary>
    public enum ARM1TagCategories
    {
        Protect,
        Analogue,
        Hardware,
        SettGR
    }

    /// <summary>
    /// Positions in TermTagManager.LogicBuffersTags of the buffers switched by hand. The positions
    /// follow the buffer names there and the index constants of TermTagManager (ServiceIndex 8,
    /// KeybdEventsIndex 10, SwitchesIndex 12, RecCircBufferIndex 1, EmulBufferIndex 0,
    /// InOutProtectBufferIndex 2, PermissionsMatrixIndex 14).
    /// </summary>
    public enum HandSwitchingBuffers
    {
        DangerOscilograms = 0,      // "Входы логики": protect outputs
        Oscilograms = 1,            // "Приемные цепи": recept circuits
        AlarmlyDataSaving = 2,      // "В/в защит": one tag a protection
        LogicIndicationsOff = 3,    // "Выходы логики": program linings
        SingleRelay = 4,            // "Уставки логики": flex program linings
        ServiceSignals = 8,         // "Буфер служебных сигналов DSP"
        KeyboardEvents = 10,        // "Буфер событий клавиатуры"
        Mnemoscheme = 12,           // "Буфер управления выключателями"
        UserFunctions = 14          // "Выходы матр. доступа"
    }

    /// <summary>
    /// Modes of the test-block buffer (its mode tag's range: 0 - off, 1 - indication, 2 - relays).
    /// </summary>
    public enum TestBlock
    {
        Off = 0
    }
}
