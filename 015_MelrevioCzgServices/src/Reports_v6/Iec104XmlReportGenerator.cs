/*
 * Builds the sheets of an IEC 104 XML report. There is one sheet per client, named after the
 * client, in which each non-empty signal group gets a heading row followed by numbered rows of
 * description and address. A last sheet lists all server commands, grouped by command group. Cells
 * starting with "#" are headings for the base class to style, and the sheets are yielded lazily,
 * so each one is built only when the caller reaches it.
 */
using System.Collections.Generic;
using System.Linq;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Protocols.Iec104Server;
using Melrevio.CzgServices.Properties;

namespace Melrevio.CzgServices.Reports_v6
{
    /// <summary>
    /// Отчет по серверу МЭК 60870-5-104 в XML: на каждого клиента лист с его группами сигналов
    /// (описание и адрес объекта информации), затем лист команд сервера.
    /// </summary>
    public class Iec104XmlReportGenerator : XmlSheetsReportGenerator
    {
        protected override IEnumerable<KeyValuePair<string, List<string[]>>> GetSheets(CzgConfig2 czgConfig)
        {
            foreach (CzgIec104Client client in czgConfig.Iec104ClientList)
            {
                // Every client sheet starts with the same three-column header row.
                var rows = new List<string[]>
                {
                    new[] { "#" + Resources.protocol104_numberSignN, "#" + Resources.protocol104_discreteSignals_eventName, "#" + Resources.protocol104_discreteSignals_adressInfoObject }
                };
                foreach (CzgIec104ClientGroup group in client.Groups)
                {
                    var signals = group.Signals.Cast<CzgIec104ClientSignal>().ToList();
                    // Empty groups are skipped entirely, so no heading is written without rows
                    // under it.
                    if (signals.Count == 0)
                        continue;
                    // Groups without a name in the library (added after the four base ones) show the group type.
                    rows.Add(new[] { "#" + (group.GroupType <= Iec104SignalGroup.ValueWithTransientStateIndication
                        ? CzgIec104ClientGroupList.GetGroupName(group.GroupType) : group.GroupType.ToString()) });
                    // Numbering restarts at 1 in each group.
                    int number = 1;
                    foreach (var signal in signals)
                        rows.Add(new[] { (number++).ToString(), signal.Description, signal.Address.ToString() });
                }
                yield return new KeyValuePair<string, List<string[]>>(client.Name, rows);
            }

            var commands = new List<string[]>
            {
                new[] { "#" + Resources.protocol104_numberSignN, "#" + Resources.protocol104_discreteSignals_eventName, "#" + Resources.protocol104_discreteSignals_adressInfoObject }
            };
            // GroupBy keeps groups in the order their key first appears in the command list, and
            // commands inside a group keep list order.
            foreach (var byGroup in czgConfig.Iec104CommandList.Cast<CzgIec104Command>().GroupBy(c => c.Group))
            {
                // The group key is cast to int for the name lookup.
                commands.Add(new[] { "#" + CzgIec104CommandList.GetGroupName((int)byGroup.Key) });
                int number = 1;
                foreach (var command in byGroup)
                    commands.Add(new[] { (number++).ToString(), command.Name, command.Address.ToString() });
            }
            yield return new KeyValuePair<string, List<string[]>>(Resources.ProtocolData103_104SheetName_Commands, commands);
        }
    }
}
