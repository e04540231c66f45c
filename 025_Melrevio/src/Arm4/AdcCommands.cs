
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
        // Members the callers (012 SmartMonitor) use by name; no value shown anywhere, so the next free values.
        ResetTimer = 13,
        SetData = 14,
        SetData2 = 15,
        SetMasks = 16,
        Stop = 17,
        Undo = 18
    }
}
