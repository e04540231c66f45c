namespace Melrevio.CZGLib.CZG2.Logic
{
    /// <summary>
    /// Тип выдержки времени.
    /// </summary>
    public enum DelayType
    {
        Work = 0,
        Return = 1,
        // Members the callers (012 SmartMonitor) use by name; no value shown anywhere, so the next free values.
        oneInSecond = 2,
        Repeating = 3, // named by 031's logic views
        Timer = 4
    }

    /// <summary>
    /// Категория элемента логики.
    /// </summary>
    public enum LogicElementCategory
    {
        Element = 0,
        FunctionalBlock = 1,
        // Members the callers (012 SmartMonitor) use by name; no value shown anywhere, so the next free values.
        FreeSpace = 2,
        FixedSetting = 3, // named by 031's LogicElementsEditor2
        OutputLogicElement = 4
    }

    /// <summary>
    /// Тип постоянной времени одновибратора.
    /// </summary>
    public enum MonostableConstantType
    {
        NotInterrupted = 0,
        Interrupted = 1,
        // Members the callers (012 SmartMonitor) use by name; no value shown anywhere, so the next free values.
        Pulse = 2,
        WithInterruption = 3
    }

    /// <summary>
    /// Тип триггера.
    /// </summary>
    public enum TriggerType
    {
        /// <summary>
        /// The explicit values start at 8 rather than 0, so a default-initialized field holds no
        /// defined trigger.
        /// </summary>
        FTrig = 8,
        RTrig = 9,
        FR = 10, // named by 031's logic views
        R = 11,
        FRTriggerSR = 12,
        FRTriggerT = 13
    }
}
