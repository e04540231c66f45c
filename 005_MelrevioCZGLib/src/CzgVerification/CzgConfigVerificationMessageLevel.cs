/*
 * Levels for configuration verification messages, numbered by position: None 0, Warning 1, Error
 * 2, ConfigError 3. Inserting a member would renumber those after it.
 */
using Melrevio.CZGLib.CZG2.MnemoScheme;
using Melrevio.CZGLib.CZGFileIO;
using Melrevio.CZGLib.LZG;
using Melrevio.CZGLib.CZG2.Chains;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Logic;
using Melrevio.CZGLib.CZG2.Protocols.Iec104Server;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.CZG2.MeasurementLogger.Settings;
using Melrevio.CZGLib.CZG2.MeasurementLogger;
using Melrevio.CZGLib.CZG2.Measurings;
using Melrevio.CZGLib.CZG2.SettlementCycle;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.CZG2.Iec61850;

namespace Melrevio.CZGLib.CzgVerification
{
    public enum CzgConfigVerificationMessageLevel
    {
        None,
        Warning,
        Error,
        ConfigError,
    }
}
