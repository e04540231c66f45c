namespace Melrevio.ARMLib.MemoryMap
{
    /// <summary>
    /// What the ARM tells the terminal it is about to write (the ARM identification record written to
    /// the WriteCommand block; the first byte of the record). SmartMonitor's ArmIdCommandType uses the same codes.
    /// </summary>
    public enum CommandType : byte
    {
        None = 0,
        Configuration = 1,
        Firmware = 2,
        Settings = 3,
        // The firmware updater's (035 TerminalSoftwareUpdater) names; no file shows their codes, so
        // they take the codes SmartMonitor's ArmIdCommandType uses: a refused try at writing an older
        // version (TryWritingOlderConf = 6), a firmware-only write, a write that carries a configuration.
        TryWrite = 6,
        WriteCoreOnly = Firmware,
        WriteCoreOnlyRebootRuncZG = Configuration
    }

    /// <summary>
    /// Second byte of the ARM identification record.
    /// </summary>
    public enum Command : byte
    {
        /// <summary>Set the writer's state: five components follow (command, version, login, computer name, IP).</summary>
        SetState = 5
    }
}

namespace Melrevio.ARMLib.Data
{
    /// <summary>
    /// Which query of a table class SetParams fills the parameters for.
    /// </summary>
    public enum CommandType
    {
        CommandTypeSelect,
        CommandTypeInsert,
        CommandTypeUpdate,
        CommandTypeDelete
    }
}
