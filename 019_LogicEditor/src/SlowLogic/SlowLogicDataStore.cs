/*
 * Declares a byte-backed scheme type enum and a sub-buffer kind enum.
 */
using LogicEditor.Classes;

namespace LogicEditor.SlowLogic
{
    public enum SlowLogicSchemeType : byte
    {
        MainScheme,
        CalculationBlock,
        Controlling // named by 031's LogicViewCP
    }

    public enum SubBufferType
    {
        /// <summary>
        /// None is -1, so Inputs is 0 and OpCtrlSettings is 5.
        /// </summary>
        None = -1,
        Inputs,
        Outputs,
        TempValues,
        SettingValues,
        WorkingSettings,
        OpCtrlSettings
    }
}
