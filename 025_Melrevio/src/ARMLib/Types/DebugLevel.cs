/*
 * Lists the kinds of log message, from subsystem sources to severity levels, each tagged with a
 * short Description text read through System.ComponentModel.
 */
using System.ComponentModel;

namespace Melrevio.ARMLib.Debug
{
    /// <summary>
    /// Kind of a message written through DebugManager; its description is the bracketed prefix in the log.
    /// </summary>
    public enum DebugLevel
    {
        /// <summary>
        /// Members have no explicit values, so each number is the member's position counted from
        /// zero; inserting or reordering members renumbers every member after that point.
        /// </summary>
        [Description("System")] SystemMessage,
        [Description("Server")] ServerMessage,
        [Description("Service")] ServiceMessage,
        [Description("Config")] ConfigMessage,
        [Description("Auto")] AutoMessage,
        [Description("Measures")] MeasuresMessage,
        [Description("Oscill")] OscillMessage,
        [Description("Registrator")] RegistratorMessage,
        [Description("File")] FileOperationMessage,
        [Description("Tag driver")] TagDeviceDriverMessage,
        [Description("Logic")] LogicControl,
        [Description("E3 import")] E3Import,
        /// <summary>
        /// E3_ARM_EXCEPTION and ExceptionMessage share the same description, so the log prefix
        /// alone does not tell them apart.
        /// </summary>
        [Description("Exception")] E3_ARM_EXCEPTION,
        [Description("Exception")] ExceptionMessage,
        [Description("Error")] Error,
        [Description("Warning")] Warning,
        [Description("Info")] Info,
        [Description("Debug")] Debug,
        [Description("Critical")] Critical
    }
}
