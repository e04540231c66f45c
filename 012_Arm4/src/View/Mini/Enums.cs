using System.Collections;
using System.Collections.Generic;
using Arm4.Model;
using Melrevio.Base;
using Melrevio.Common;

namespace Arm4.View.Mini
{
    /// <summary>Сортировка сообщений по времени.</summary>
    internal enum TimeSortingType { New, Old }

    /// <summary>
    /// The first member is 0, so an unset field of this type reads as Primari.
    /// </summary>
    internal enum RegistratorValueType { Primari, Secondary }

    internal enum UcfParameterType { G, A0, N, M }
}
namespace Arm4.View
{
    /// <summary>Режимы функциональных вводов и дискретных входов.</summary>
    public enum TerminalModes { Work, Block, Test, TestBlock, Output, Unknown,
    // Members the callers (012 SmartMonitor) use by name; no value shown anywhere, so the next free values.
    Switch_off = 6 }

    /// <summary>Флаги состояния выходных рес.</summary>
    [System.Flags]
    public enum TransmitterStates { Work = 1, Out = 2, Test = 4, Defect = 128 }

    /// <summary>Состояние терминалов (дискретных выходов).</summary>
    public enum TerminalState { Off, On }

    /// <summary>Типы внутренних буферов.</summary>
    public enum SubBufferType { None = -1, Inputs, Outputs, TempValues, SettingValues, WorkingSettings, OpControlState }

    /// <summary>Типы обновлений.</summary>
    internal enum UpdateType { Cfg, Core }
}
namespace Arm4.View.Settings
{
    /// <summary>Статус записи уставок.</summary>
    public enum WriteSettingsStatus
    {
        /// <summary>
        /// Positive values mean the write succeeded or is still running, zero and negative values
        /// are failures. The members are not in value order, so compare by name or value, never by
        /// position.
        /// </summary>
        ECSR_SETTINGS_CHANGED = 2,
        ECSR_PROCESS_OF_CHANGE = 1,
        ECSR_UNKNOWN_ERROR = 0,
        ECSR_ERROR_STATE = -2,
        ECSR_ERROR_WRITE_TO_DSP = -3,
        ECSR_NOT_SAVE_SETTINGS = -10,
        ECSR_WAITING_TIMEOUT = -20,
        ECSR_EXEPTION = -99,
        ECSR_CFG_CREATED_FROM_OLD_CFG = -4
    }
}
