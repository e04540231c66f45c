/*
 * Holds a settings group's data for the settings report. Most of it is lists and objects created
 * with the suite; matrix block outputs are kept per block name and created on demand by the string
 * indexer.
 */
using System.Collections.Generic;

namespace Melrevio.CZGLib.CZG2
{
    // Group settings the terminal's settings report (015 DocxSettingReportCreator) reads.
    public partial class CZGSettingSuite
    {
        /// <summary>
        /// Output lists keyed by block name; filled only through the indexer.
        /// </summary>
        private readonly Dictionary<string, List<CzgMatrixOutputValue>> _matrixOutputValues = new Dictionary<string, List<CzgMatrixOutputValue>>();

        public CzgOscConfig OscConfig { get; } = new CzgOscConfig();
        public CzgVectorValues VectorValues { get; } = new CzgVectorValues();
        public VectorType VectorType { get; set; }
        public List<RsUsk> Uskorenie { get; } = new List<RsUsk>();
        public List<LogRSUsk> UskoreniePriv { get; } = new List<LogRSUsk>();
        /// <summary>Формирователи импульсов группы (PulseFormerInterrupted91 и другие).</summary>
        public List<object> Impulses { get; } = new List<object>();
        public List<CzgCounterSetting> Counters { get; } = new List<CzgCounterSetting>();
        public List<CzgLinkageSetting> Linkages { get; } = new List<CzgLinkageSetting>();
        public List<CzgAnalogConfig> AnalogConfigs { get; } = new List<CzgAnalogConfig>();
        public CzgAnalogConfig AnalogConfigsMainPart { get; } = new CzgAnalogConfig();
        public List<CzgFirmwareConfig> DigitalConfig { get; } = new List<CzgFirmwareConfig>();
        public CzgFirmwareConfig PanelConfig { get; } = new CzgFirmwareConfig();
        public List<CzgProtectionSetting> Protections { get; } = new List<CzgProtectionSetting>();

        /// <summary>Значения выходов матричного блока с именем blockName в этой группе.</summary>
        public List<CzgMatrixOutputValue> this[string blockName]
        {
            get
            {
                List<CzgMatrixOutputValue> values;
                // A missing name gets a new empty list stored under it, and later reads return
                // that same list, so callers add outputs to it directly. A null name throws
                // ArgumentNullException from the dictionary.
                if (!_matrixOutputValues.TryGetValue(blockName, out values))
                    _matrixOutputValues[blockName] = values = new List<CzgMatrixOutputValue>();
                return values;
            }
        }
    }
}
