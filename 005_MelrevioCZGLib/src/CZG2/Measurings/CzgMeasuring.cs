using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.CZG;
using MementoMaster;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Chains;
using Melrevio.CZGLib.CZG2.Logic;
using Melrevio.CZGLib.LZG;
using Melrevio.CZGLib.CZGFileIO;
using Melrevio.CZGLib.Helpers;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.LZG2;

namespace Melrevio.CZGLib.CZG2.Measurings
{
    /// <summary>
    /// Аналоговая измеряемая величина.
    /// </summary>
    public enum AnalogMeasuringComponent
    {
        /// <summary>
        /// The values are explicit. Only Magnitude* are magnitudes; Angle and Frequency are other
        /// quantities.
        /// </summary>
        MagnitudeInAbsolute = 0,
        MagnitudeInNominals = 1,
        MagnitudeInPrimary = 2,
        Angle = 3,
        Frequency = 4,
        // Members the callers (012 SmartMonitor) use by name; no value shown anywhere, so the next free values.
        Value = 5
    }

    /// <summary>
    /// Вид измеряемой величины
    /// </summary>
    public enum MeasuringType
    {
        /// <summary>
        /// The values are explicit. Values 7–9 have no short code, unlike 1–6.
        /// </summary>
        None = 0,
        AnalogInput = 1,       // КАВ
        ProtectAnalogInput = 2,// ПАВ
        ProtectOutput = 3,     // ПВвых
        ProtectVector = 4,     // ПВек
        ProtectCalculatedMeasurand = 5,   // ПРВ
        CalculatedMeasuring = 6,   // РВ
        MnemoScheme = 7,
        ECKMenuItem = 8,
        ECKCommand = 9,
        // Members the callers (012 SmartMonitor) use by name; no value shown anywhere, so the next free values.
        CDMeasuring = 10,
        CtrlCommand = 11,
        MeasuringCanal = 12,
        MeasuringElement = 13,
        Protect = 14
    }
}
