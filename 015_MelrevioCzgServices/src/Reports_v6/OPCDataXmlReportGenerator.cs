/*
 * Builds a single XML sheet listing PCS signals. A title row carries the client name, the cabinet
 * model and configuration cut from that name, and the client number. Then, for each protected
 * object in Index order, come alarm and then warning signals of its protections, followed by a
 * blank row and the signals of the receiving circuits. orderNumber runs on across both sections.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Matrix;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.CZG2.Protects;
using Melrevio.CZGLib.LZG2.Protects;

namespace Melrevio.CzgServices.Reports_v6
{
    /// <summary>
    /// Перечень сигналов АСУ ТП (OPC) в XML: те же сигналы и порядок, что у OPCDataReportGenerator
    /// (сигналы защит по защищаемым объектам, затем сигналы цепей приема; аварийные перед предупредительными).
    /// </summary>
    public class OPCDataXmlReportGenerator : XmlSheetsReportGenerator
    {
        /// <summary>
        /// Titles exist only for Abnormal and Warning; Types holds exactly these keys, so the
        /// lookups below never miss.
        /// </summary>
        private static readonly Dictionary<ImosSignalSeriousness, string> SignalTypeTitles =
            new Dictionary<ImosSignalSeriousness, string>
            {
                { ImosSignalSeriousness.Abnormal, Properties.Resources.Modbus_ListOfPCSSignalsField_AlarmSignals },
                { ImosSignalSeriousness.Warning, Properties.Resources.Modbus_ListOfPCSSignalsField_WarningSignals }
            };

        /// <summary>
        /// The order here puts alarm signals before warning signals in every section.
        /// </summary>
        private static readonly ImosSignalSeriousness[] Types = { ImosSignalSeriousness.Abnormal, ImosSignalSeriousness.Warning };

        protected override IEnumerable<KeyValuePair<string, List<string[]>>> GetSheets(CzgConfig2 czgConfig)
        {
            var rows = new List<string[]>();
            // Cabinet model and configuration are split from the name as the Excel report does.
            var match = Regex.Match(czgConfig.Client.Name, "ШЭ(.*)[-.](.*)");
            // Greedy (.*) backtracks to the last '-' or '.', e.g. "ШЭ1.2-3" gives model "1.2" and
            // configuration "3"; with no match, question marks are written instead.
            rows.Add(new[] { "#" + Properties.Resources.TitlePcsSignals, czgConfig.Client.Name,
                match.Success ? match.Groups[1].Value : "??????", match.Success ? match.Groups[2].Value : "???", czgConfig.Client.Num.ToString() });

            int orderNumber = 1;
            // Only signals coming from protections, keyed by protection; protections without such
            // signals are absent from the dictionary.
            var imosByProtect = czgConfig.Matrix.ImosList.Where(item => item.DiscreteSignal is CzgProtectDiscreteSignal)
                .GroupBy(item => ((CzgProtectDiscreteSignal)item.DiscreteSignal).Protect)
                .ToDictionary(item => item.Key, item => item.ToList());

            foreach (var protectObject in czgConfig.ProtectList.Select(p => p.LzgProtect.ProtectObject).Distinct().OrderBy(o => o.Index))
            {
                rows.Add(new[] { "#" + protectObject.Name });
                var protects = czgConfig.ProtectList.Where(p => p.LzgProtect.ProtectObject == protectObject).ToList();
                foreach (var signalType in Types)
                {
                    // ContainsKey filters out protections with no signals, which would otherwise
                    // make the indexer throw KeyNotFoundException.
                    var ofType = protects.Where(imosByProtect.ContainsKey)
                        .SelectMany(p => imosByProtect[p]).Where(i => i.ImosSignalSeriousness == signalType).ToList();
                    // No heading is written for a signal type with no signals.
                    if (ofType.Count == 0)
                        continue;
                    rows.Add(new[] { "#" + SignalTypeTitles[signalType] });
                    // Walking protections in ProtectList order groups the rows by protection in
                    // that order, not in ImosList order.
                    foreach (CzgProtect2 protect in protects)
                    {
                        foreach (var imos in ofType.Where(i => ((CzgProtectDiscreteSignal)i.DiscreteSignal).Protect == protect))
                        {
                            // The short name is the signal name after the protection name, as in the Excel report.
                            var nameMatch = Regex.Match(imos.Name, string.Format("{0}(.*)$", Regex.Escape(protect.Name)));
                            // The second column is the 1-based signal index; the short name is the
                            // trimmed text after the first occurrence of the protection name, e.g.
                            // "P1 Start" under "P1" gives "Start", else the full name.
                            rows.Add(new[] { (orderNumber++).ToString(), (imos.Index + 1).ToString(),
                                nameMatch.Success ? nameMatch.Groups[1].Value.Trim() : imos.Name, protect.LzgProtect.FullName, protect.Name });
                        }
                    }
                }
            }

            // Signals of the receiving circuits follow in their own section, numbering goes on.
            var receptImos = czgConfig.Matrix.ImosList.Where(item => item.DiscreteSignal is CzgReceptCircuitDiscreteSignal).ToList();
            // An empty row, written as a row with no cells, separates the receiving-circuit
            // section.
            rows.Add(new string[0]);
            foreach (var signalType in Types)
            {
                // Within each type, receiving-circuit signals keep ImosList order.
                var ofType = receptImos.Where(i => i.ImosSignalSeriousness == signalType).ToList();
                if (ofType.Count == 0)
                    continue;
                rows.Add(new[] { "#" + SignalTypeTitles[signalType] });
                foreach (var imos in ofType)
                    rows.Add(new[] { (orderNumber++).ToString(), (imos.Index + 1).ToString(), imos.Name });
            }

            yield return new KeyValuePair<string, List<string[]>>(Properties.Resources.ModbusSheetName_ListOfPCSSignals, rows);
        }
    }
}
