
namespace Arm4.View
{
    /// <summary>
    /// ADC service commands. Values start at 1 and are sent to the terminal.
    /// </summary>
    public enum AdcCommands
    {
        AdcCalibration = 1,
        WriteValues = 2,
        ReturnPreviousValues = 3,
        ResetTimeout = 4,
        CompleteCalibration = 5,
        CompleteWork = 6,
        ModeAutoсhangeOfCoefficients = 7,
        ViewMode = 8,
        SelectBlock = 9,
        SelectRange = 10,
        SetValueOfPreciceChannel = 11,
        SetValueOfRoughChannel = 12,
        ResetCoeffP,
        ResetCoeffR,
        ResetMasks,
        CheckMasks,
        // Members the callers (012 SmartMonitor) use by name; no value shown anywhere, so the next free values.
        ResetTimer = 17,
        SetData = 18,
        SetData2 = 19,
        SetMasks = 20,
        Stop = 21,
        Undo = 22
    }
}
