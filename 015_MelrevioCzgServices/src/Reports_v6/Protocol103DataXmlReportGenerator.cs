/*
 * Builds one sheet of IEC 103 binary signals: all ImosList inputs, then the circuits of output
 * blocks, each with a running number, name, function number, information number and description.
 * Addresses come from NextAddress, whose rules depend on version flags worked out at the start of
 * GetSheets. _skipInfZeros is set there and read by NextAddress, so GetSheets must run before any
 * address is computed. Inputs and outputs use separate address sequences.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.LZG2.Blocks;
using Melrevio.CzgServices.Properties;
using CZGVersion = Melrevio.CZGLib.CZG.Version.CZGVersion;

namespace Melrevio.CzgServices.Reports_v6
{
    /// <summary>
    /// Данные по протоколу МЭК 60870-5-103 в XML: дискретные сигналы (входы МВС и выходы блоков) с номерами
    /// функции и информации, вычисляемыми так же, как в Protocol103DataExcelReportGenerator.
    /// </summary>
    public class Protocol103DataXmlReportGenerator : XmlSheetsReportGenerator
    {
        /// <summary>
        /// Set on each GetSheets call and left on the instance afterwards.
        /// </summary>
        private bool _skipInfZeros;

        protected override IEnumerable<KeyValuePair<string, List<string[]>>> GetSheets(CzgConfig2 czgConfig)
        {
            var w103Protocol = czgConfig.SerialProtocols.FirstOrDefault(p => p.LzgProgramProtocol.IsIec103);
            _skipInfZeros = czgConfig.CzgVersion >= (CZGVersion)"4.5.0.7" && w103Protocol != null
                            && w103Protocol.AdditionalParameters.Count >= 10 && (bool)w103Protocol.AdditionalParameters[9].Value;
            bool filterEvents = czgConfig.CzgVersion >= (CZGVersion)"4.5.0.3";
            // Requiring more than six additional parameters makes indexes 5 and 6, read below,
            // exist.
            bool verCore7100 = czgConfig.LZGConfig.VerCore >= (CZGVersion)"7.1.0.0" && w103Protocol != null && w103Protocol.AdditionalParameters.Count > 6;
            bool version4500 = czgConfig.CzgVersion >= (CZGVersion)"4.5.0.0";

            var rows = new List<string[]>
            {
                new[] { "#" + string.Format(CultureInfo.InvariantCulture, "{0} {1}", czgConfig.Client.DeliveryName, czgConfig.Client.Name) }
            };

            // Without verCore7100, the first NextAddress call turns function 1, info 0 into
            // function 1, info 1.
            int infNumber = 0, functionNumber = 1, gi = 0, baseAddr = 0;
            int number = 1;
            // If parsing fails, TryParse sets baseAddr to 0.
            if (verCore7100)
                int.TryParse(w103Protocol.AdditionalParameters[5].Value.ToString(), out baseAddr);

            foreach (var imos in czgConfig.Matrix.ImosList)
            {
                // The address moves on before the filters, so skipped signals keep their addresses used.
                NextAddress(verCore7100, baseAddr, ref gi, ref infNumber, ref functionNumber);
                if (!imos.TransferingToAsu || (filterEvents && CzgConfigExtension.SkipEventFor103And104Reports(czgConfig, imos)))
                    continue;
                string description;
                switch (imos.ImosSignalSeriousness)
                {
                    case ImosSignalSeriousness.Abnormal:
                        description = version4500 ? "+" : Resources.Report103_IMOS_discreteSignalDescription_abnormal;
                        break;
                    case ImosSignalSeriousness.Warning:
                        description = version4500 ? " " : Resources.Report103_IMOS_discreteSignalDescription_warning;
                        break;
                    default:
                        description = string.Empty;
                        break;
                }
                rows.Add(new[] { (number++).ToString(), imos.Name, functionNumber.ToString(), infNumber.ToString(), description });
            }
            // As in the Excel report, the running number of outputs follows all inputs sent to the ASU.
            number = 1 + czgConfig.Matrix.ImosList.Count(i => i.TransferingToAsu);

            // Output blocks have their own address space: function 4, or the seventh additional parameter as base.
            infNumber = 0;
            // Outputs restart at function 4, so without verCore7100 the first output gets function
            // 4, info 1.
            functionNumber = 4;
            gi = 0;
            // The seventh additional parameter replaces the input base; a failed parse sets
            // baseAddr to 0, not to the old value.
            if (verCore7100)
                int.TryParse(w103Protocol.AdditionalParameters[6].Value.ToString(), out baseAddr);
            foreach (var block in czgConfig.Matrix.OutputBlocks)
            {
                bool first = true;
                foreach (var circuit in block.Circuits)
                {
                    // Input circuits inside output blocks use neither an address nor a running
                    // number.
                    if (circuit is CzgDigitalInputBlockCircuit)
                        continue;
                    NextAddress(verCore7100, baseAddr, ref gi, ref infNumber, ref functionNumber);
                    // Unregistered outputs use an address and a running number but produce no row.
                    if (filterEvents && circuit is CzgDigitalOutputBlockCircuit output && !output.RegistratratorEvent.RegistrationState.GetRegistration())
                    {
                        number++;
                        continue;
                    }
                    // Indication modules get the indication text; otherwise only the first written
                    // circuit of a block gets "Name(LzgName)", because first is cleared only after
                    // a row is added.
                    string description = block.BlockType == LzgBlockType2.Module_Indication
                        ? Resources.ProtocolData103_104Field_ind
                        : first ? string.Format("{0}({1})", block.Name, block.LzgName) : string.Empty;
                    rows.Add(new[] { (number++).ToString(), circuit.Name, functionNumber.ToString(), infNumber.ToString(), description });
                    first = false;
                }
            }

            yield return new KeyValuePair<string, List<string[]>>(Resources.ProtocolData103_104SheetName_BinarySignals, rows);
        }

        /// <summary>
        /// Адрес следующего сигнала, по тем же правилам, что и в Excel-отчете: без verCore7100 номер информации
        /// идет 1..255 с переходом к следующей функции, иначе оба номера считаются от базового адреса.
        /// </summary>
        private void NextAddress(bool verCore7100, int baseAddr, ref int index, ref int infNumber, ref int functionNumber)
        {
            // Classic rule: info runs 1..255, and the step to 256 wraps it to 1 with the next
            // function.
            if (!verCore7100)
            {
                if (++infNumber == 256)
                {
                    infNumber = 1;
                    functionNumber++;
                }
                return;
            }
            // With zeros skipped each function holds 255 numbers, e.g. base 300: index 0 gives
            // function 1, info 44, index 211 gives 1/255 and index 212 gives 2/1; otherwise base
            // 300, index 0 gives (300)/256 = 1 and 300 % 256 = 44.
            functionNumber = _skipInfZeros ? (index + baseAddr - 1 - baseAddr / 256) / 255 : (baseAddr + index) / 256;
            infNumber = _skipInfZeros ? ((index + baseAddr - 1 - baseAddr / 256) % 255) + 1 : (baseAddr + index) % 256;
            // index counts the calls within a sequence, starting at 0 because gi is reset for
            // each.
            index++;
        }
    }
}
