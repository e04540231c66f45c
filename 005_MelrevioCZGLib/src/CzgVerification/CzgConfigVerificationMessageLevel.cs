using Melrevio.CZGLib.CZG2.MnemoScheme;
using Melrevio.CZGLib.CZGFileIO;
using Melrevio.CZGLib.CZGVerification;
using Melrevio.CZGLib.CZGVerification.RuleCollection;
using Melrevio.CZGLib.LZG;
using Melrevio.CZGLib.CZG2.Chains;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.FaultOscillography;
using Melrevio.CZGLib.CZG2.Diflex;
using Melrevio.CZGLib.CZG2.Logic;
using Melrevio.CZGLib.Protocols;
using Melrevio.CZGLib.CZG2.Protocols.Iec104Server;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.CZG2.MeasurementLogger.Settings;
using Melrevio.CZGLib.CZG2.MeasurementLogger;
using Melrevio.CZGLib.CZG2.Measurings;
using Melrevio.CZGLib.LZG2.MmsServer;
using Melrevio.CZGLib.CZG2.Twfl;
using Melrevio.CZGLib.CZG2.SettlementCycle;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.CZG2.Iec61850;
using Melrevio.CZGLib.CZG2.Iec61850.Models;
using Melrevio.CZGLib.CZG2.Logic.V2;

namespace Melrevio.CZGLib.CzgVerification
{
    /// <summary>
    /// The levels rise with severity, but ConfigError comes after Error. None is zero and means no
    /// message.
    /// </summary>
    public enum CzgConfigVerificationMessageLevel
    {
        /// <summary>
        /// Comparisons such as level &gt;= Error also include ConfigError.
        /// </summary>
        None,
        Warning,
        Error,
        ConfigError,
    }
}
