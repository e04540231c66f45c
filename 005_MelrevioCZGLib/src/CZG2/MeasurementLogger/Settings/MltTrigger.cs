/*
 * Gives the trigger condition (Front or Downturn) and the trigger source kind (Imos or Timer) for
 * measurement logging, each numbered 0 and 1 by position.
 */
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.CZGFileIO;
using Melrevio.CZGLib.LZG2;
using MementoMaster;

namespace Melrevio.CZGLib.CZG2.MeasurementLogger.Settings
{
    /// <summary>
    /// Условие срабатывания
    /// </summary>
    public enum MeasurementTriggerCondition
    {
        Front,
        Downturn,
    }

    /// <summary>
    /// Тип триггера
    /// </summary>
    public enum MeasurementTriggerType
    {
        Imos,
        Timer
    }
}
