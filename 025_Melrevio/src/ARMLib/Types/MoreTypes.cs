using System;

namespace Melrevio.ARMLib.ADCParamCalc
{
    /// <summary>
    /// How an ADC channel's value is checked against its limits.
    /// </summary>
    public enum CheckMode
    {
        None,
        Rought,
        Precise
    }

    /// <summary>
    /// Steps of the zero-offset calculation in ADCOffsetCalc, in the order they run.
    /// </summary>
    public enum OffsetAlgState
    {
        SettingsWrite,
        DisconnectClemms,
        StartOscill,
        ReadOscill,
        ReadLastOscill,
        CalcOffset,
        SettingsRestore
    }
}

namespace Melrevio.ARMLib.Data
{
    /// <summary>
    /// Which name of a right TerminalUsersParser.GetRights gives: the short or the long one.
    /// </summary>
    public enum RightNameType
    {
        Short,
        Long
    }
}

namespace Melrevio.ARMLib.Discretes.BlockStates
{
    /// <summary>
    /// Bit buffers of the terminal that the block states are read from.
    /// </summary>
    public enum BitBufferType
    {
        ReceptBlock,
        InOutProtect,
        MatrixOut,
        PSW
    }
}

namespace Melrevio.ARMLib.MemoryMap
{
    /// <summary>
    /// How memory words are shown; in the order of the memory-map form's mode list.
    /// </summary>
    public enum MemDataMode
    {
        Word,
        DoubleDirect,
        DoubleInverse,
        FloatDirect
    }

    /// <summary>
    /// Whether a memory-map view is being read.
    /// </summary>
    public enum MemState
    {
        Work,
        Active,
        Disactive,
        MEM_START,
        MEM_STOP
    }

    /// <summary>
    /// Measures a series-100 subscriber asks for.
    /// </summary>
    [Flags]
    public enum MeasureTypeSerie100
    {
        None = 0,
        Analogue = 1
    }
}

namespace Melrevio.ARMLib
{
    /// <summary>
    /// What an archive of a terminal holds.
    /// </summary>
    public enum ArhType
    {
        None,
        Config,
        FirmWare,
        Core,
        Entire
    }
}

namespace Melrevio.ARMLib.Terminals.TerminalE3
{
    /// <summary>
    /// Life state of a terminal object.
    /// </summary>
    public enum TerminalMode
    {
        None,
        Init,
        Ready,
        Deleting
    }

    /// <summary>
    /// How the wait for a terminal's configuration files ended.
    /// </summary>
    public enum ConfigWaitCompleteCode
    {
        Unchanged,
        Changed,
        Error
    }

    /// <summary>
    /// State of the ADC calibration manager's tag reads and writes.
    /// </summary>
    public enum AdcManagerStatusCode
    {
        TagsReaded,
        TagsReadError,
        TagsWrited,
        TagsWriteError,
        AdcServiceBusy
    }

    /// <summary>
    /// What the emulator drives.
    /// </summary>
    public enum EmulationType
    {
        Imos,
        Logic,
        Checking,
        Preserve
    }

    /// <summary>
    /// Whose files the garbage collector removes.
    /// </summary>
    public enum GarbageType
    {
        Terminal
    }
}
