/*
 * Supplies the data for the discrete-signals sheet of the IEC 104 report from a configuration
 * stored by Initialize. Initialize must be called first, because every other member reads that
 * configuration. Besides the signal, output-block and event lists, it exposes version flags,
 * signal descriptions that depend on the configuration version, and base addresses parsed from the
 * IEC 104 additional parameters.
 */
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Registrator;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.CZG2.Blocks;


namespace Melrevio.CzgServices.Reports_v6.Protocol104DataReport
{
    using System.Collections.ObjectModel;

    using Properties;

    internal class DiscreteSignalsSheetModel : ExcelReportSheetModel
    {
        private CzgConfig2 _config;

        public override string SheetName
        {
            get { return Resources.ProtocolData103_104SheetName_BinarySignals; }
        }

        public ReadOnlyCollection<CzgImos2> Signals
        {
            get { return _config.Matrix.ImosList; }
        }

        public ReadOnlyCollection<CzgDigitalBlock> OutputBlocks
        {
            get { return _config.Matrix.OutputBlocks; }
        }

        public readonly int StartInfNumber = 257;        
        public readonly int StartInfNumberOut = 1025;


        /// <summary>
        /// Keeps only a reference; later changes to the configuration show through the properties.
        /// </summary>
        public override void Initialize(CzgConfig2 czgConfig)
        {
            _config = czgConfig;
        }

        public string GetSignalDescription(CzgImos2 signal)
        {
            bool czgVer45Xx = _config.CzgVersion >= (CZGVersion)"4.5.0.0";
            switch (signal.ImosSignalSeriousness)
            {
                case ImosSignalSeriousness.Abnormal:
                    return czgVer45Xx ? "+" : Resources.Report103_IMOS_discreteSignalDescription_abnormal;
                case ImosSignalSeriousness.Warning:
                    return czgVer45Xx ? " " : Resources.Report103_IMOS_discreteSignalDescription_warning;
                default:
                    return string.Empty;
            }
        }

        public CzgChildObjectList<CZGRegistratorGroup> Events
        {
            get { return _config.Registrator.ElementList; }
        }


        public bool CzgVersion4503
        {
            get { return this._config.CzgVersion >= (CZGVersion) "4.5.0.3"; }
        }

        public bool CzgVersion4511AndHigher
        {
            get { return this._config.CzgVersion >= (CZGVersion)"4.5.1.1"; }
        }

        public bool SkipEventForReport(CzgImos2 imos)
        {
            return _config.SkipEventFor103And104Reports(imos);
        }

        public bool VerCore7100
        {
            get
            {
                // Without IEC 104 settings this is false, and the core version is not read at all.
                return _config.EthernetProtocols.Iec104 != null && _config.LZGConfig.VerCore >= (CZGVersion)"7.1.0.0";
            }
        }

        /// <summary>
        /// The null-conditional stops the whole chain when IEC 104 is absent, and a null or
        /// non-integer value makes TryParse fail, so the result is 0 in both cases.
        /// </summary>
        private int BaseAddr(int param)
        {
            int baseAddr;
            int.TryParse(_config.EthernetProtocols.Iec104?.AdditionalParameters[param].Value.ToString(), out baseAddr);
            return baseAddr;
        } 

        /// <summary>
        /// Read from the IEC 104 additional parameter at index 7; DiscreteSignalBaseOut uses index
        /// 8.
        /// </summary>
        public int DiscreteSignalBase
        {
            get { return BaseAddr(7);} 
        }

        public int DiscreteSignalBaseOut
        {
            get { return BaseAddr(8);}
        }
               
    }
}
