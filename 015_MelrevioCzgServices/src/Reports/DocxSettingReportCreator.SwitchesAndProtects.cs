/*
 * Builds the row and table content for a settings report from the loaded configuration: delay
 * times of digital input and output blocks, a view per switch, and one row per protection. Each
 * member is an iterator, so nothing is read from the configuration until the caller enumerates,
 * and every enumeration rebuilds the tables. Input circuits are grouped into one table per run of
 * consecutive circuits with the same owner block, while each real digital output block always gets
 * its own table. Protection rows depend on a setting-group index passed by the caller.
 */
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Switch;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZGConceptModel.Blocks;
using Melrevio.CZGLib.CZGConceptModel.Matrix;
using Melrevio.CZGLib.LZG.Units;
using Melrevio.CzgServices.DocxGenerator;
using Melrevio.CzgServices.Properties;
using Melrevio.CzgServices.Reports;
using Melrevio.CzgServices.Utils;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Melrevio.CzgServices.Reports
{
    public partial class DocxSettingReportCreator : DocxCreator
    {


        /// <summary>
        /// Занести настройки входов и выходов цифровых блоков в отчет
        /// </summary>
        private IEnumerable<TableBlock> GetDigitalBlocksTableRow
        {
            get
            {
                // With no receive circuits the input section is skipped entirely and only output
                // block tables are produced.
                if (this._config.BlockList.ReceptCircuits.Count > 0)
                {
                    // oldOwner and rowInfo track the current run, so grouping is by consecutive
                    // owner, not by distinct owner: owners A, A, B, A produce tables A (2 rows), B
                    // (1 row), A (1 row).
                    ICzgBlock oldOwner = null;
                    List<IEnumerable<string>> rowInfo = null;
                    int number = 1;

                    foreach (var circuitI in this._config.BlockList.ReceptCircuits)
                    {
                        CzgDigitalBlock newOwner = circuitI.Owner;

                        if (newOwner != oldOwner)
                        {
                            // rowInfo is null only before the first group starts, so no empty
                            // table is emitted on the first owner change.
                            if (rowInfo != null)
                            {
                                yield return new TableBlock(String.Format(Resources.InputBlockDelayTimes, oldOwner?.Name ?? String.Empty, oldOwner?.LzgName ?? String.Empty), rowInfo);
                            }

                            rowInfo = new List<IEnumerable<string>>
                            {
                               new[] { "N", Resources.CzgConfigUstavkaTxtReportGenerator_GenerateReport2_Имя, Resources.DTOper, Resources.DTReturn }
                            };

                            // Numbering restarts for every owner, giving labels DT1, DT2 and so on
                            // within each table.
                            number = 1;
                            oldOwner = newOwner;
                        }

                        // The post-increment gives the first row the number 1, and times are
                        // written in milliseconds with the invariant culture, so 1.5 ms becomes
                        // "1.5". If leading circuits have a null Owner, it equals the initial null
                        // oldOwner, rowInfo stays null and the null-conditional call drops those
                        // rows.
                        rowInfo?.Add(new[] { Resources.DT + number++, circuitI.Name, circuitI.WorkDt.TotalMilliseconds.ToString(CultureInfo.InvariantCulture), circuitI.ReturnDt.TotalMilliseconds.ToString(CultureInfo.InvariantCulture) });
                    }

                    // Flushes the last run, which the loop itself never emits.
                    if (rowInfo != null)
                    {
                        yield return new TableBlock(String.Format(Resources.InputBlockDelayTimes, oldOwner?.Name ?? String.Empty, oldOwner?.LzgName ?? String.Empty), rowInfo);
                    }
                }

                // Every returned output block yields a table, even one with no relay circuits,
                // which then holds only the header row.
                List<CzgDigitalBlock> blocks = this._config.BlockList.GetRealDigitalOutputsBlocks;
                foreach (var digitalOutBlock in blocks)
                {
                    int rowNumber = 1;
                    List<IEnumerable<string>> outputRows = new List<IEnumerable<string>>
                    {
                        new[] { "N", Resources.CzgConfigUstavkaTxtReportGenerator_GenerateReport2_Имя, Resources.DTReturn }
                    };
                    // Only relay circuits are listed; AddRange enumerates the query at once, so
                    // the captured rowNumber numbers the rows 1 to n in circuit order.
                    outputRows.AddRange(from circuit in digitalOutBlock.Circuits.OfType<CzgRelayBlockCircuit>() select FormTableRowInfo(circuit, rowNumber++));
                    yield return new TableBlock(String.Format(Resources.OutputBlockDelayTimes, digitalOutBlock.Name, digitalOutBlock.LzgName), outputRows);
                }
            }
        }

        /// <summary>
        /// Занесение настроек выключателей в отчет
        /// </summary>
        private IEnumerable<SwitchPhaseView> GetSwitchInfo
        {
            get
            {
                // A null or empty switch list yields no views at all.
                if (this._config.SwitchList == null || this._config.SwitchList.IsEmpty())
                    yield break;

                foreach (var switchI in this._config.SwitchList)
                {
                    SwitchPhaseView phaseView = new SwitchPhaseView
                    {
                        SwitchName = switchI.Name.Trim(),
                        IsOn = switchI.On
                    };

                    // One PhaseView per phase collects the names of that phase's switch vectors.
                    for (int phase = 0; phase < switchI.PhaseCount; phase++)
                    {
                        CZGSwitchPhase phaseI = switchI.GetPhase(phase);
                        PhaseView viewI = new PhaseView { Name = phaseI.Name, VectorNames = new List<string>() };
                        foreach (var vectorI in phaseI.SwitchVectors)
                            viewI.VectorNames.Add(vectorI.Name);

                        phaseView.Phases.Add(viewI);
                    }

                    // The On table is always built before the Off table, so Tables holds them in
                    // that order.
                    SwitchTableInfoType[] types = new[] { SwitchTableInfoType.On, SwitchTableInfoType.Off };
                    for (int type = 0; type < types.Length; type++)
                    {
                        var actualType = types[type];
                        string switchTableName = actualType == SwitchTableInfoType.On ? Resources.SwitchOnTable : Resources.SwitchOffTable;
                        List<IEnumerable<string>> rows = new List<IEnumerable<string>>
                    {
                        new[]{Resources.SwitchCurrent_kA, actualType == SwitchTableInfoType.On ? Resources.SwitchOnCount : Resources.SwitchOffCount, Resources.SwitchPhaseA, Resources.SwitchPhaseB, Resources.SwitchPhaseC }
                    };
                        CZGSwitchTable table = actualType == SwitchTableInfoType.On ? switchI.SwitchTableOn : switchI.SwitchTableOff;
                        // Each row also indexes every phase's start-switch table for the same type
                        // by the same row number, so those tables must hold at least table.Count
                        // entries.
                        for (int row = 0; row < table.Count; row++)
                        {
                            var rowData = new List<string>
                        {
                            table[row].SwitchValue.ToString(CultureInfo.InvariantCulture),
                            table[row].SwitchesCount.ToString()
                        };
                            // The layout always has three phase columns (A, B, C); a phase the
                            // switch lacks is shown as a single space, so a two-phase switch
                            // leaves column C blank.
                            rowData.Add(switchI.PhaseCount <= 0 ? " " : switchI.GetPhase(0).GetStartSwitchTable(actualType)[row].ToString());
                            rowData.Add(switchI.PhaseCount <= 1 ? " " : switchI.GetPhase(1).GetStartSwitchTable(actualType)[row].ToString());
                            rowData.Add(switchI.PhaseCount <= 2 ? " " : switchI.GetPhase(2).GetStartSwitchTable(actualType)[row].ToString());

                            rows.Add(rowData);
                        }

                        phaseView.Tables.Add(new TableBlock(switchTableName, rows));
                    }

                    int parameterCount = this._config.CzgVersion >= (CZGVersion)"4.0.5.1" ? 4 : 2;

                    List<IEnumerable<string>> condList = new List<IEnumerable<string>>
                {
                    new List<string>
                    {
                        Resources.SwitchPhase,
                        Resources.SwitchIMOSOff,
                        Resources.SwitchIMOSOn,
                        Resources.SwitchIMOSOffCommand,
                        Resources.SwitchIMOSOnCommand
                    }
                };

                    for (int phase = 0; phase < switchI.PhaseCount; phase++)
                    {
                        CZGSwitchPhase phaseI = switchI.GetPhase(phase);
                        // Only the first switch condition of each phase is read, so every phase
                        // needs at least one condition. Each parameter is treated as an ICzgImos,
                        // and an absent or null parameter gives an empty cell.
                        CzgList<Object> parameters = phaseI.SwitchConditions[0].Parameters;
                        condList.Add(new List<string>
                        {
                            phaseI.Name,
                            parameters.Count > 0 && parameters[0] != null ? ((ICzgImos)parameters[0]).Name : string.Empty,
                            parameters.Count > 1 && parameters[1] != null ? ((ICzgImos)parameters[1]).Name : string.Empty,
                            parameterCount == 4 && parameters.Count > 2 && parameters[2] != null ? ((ICzgImos)parameters[2]).Name : string.Empty,
                            parameterCount == 4 && parameters.Count > 3 && parameters[3] != null ? ((ICzgImos)parameters[3]).Name : string.Empty,
                        });
                    }

                    phaseView.SwitchConditionsTable = new SwitchConditionBlock
                    {
                        Table = condList
                    };


                    List<IEnumerable<string>> operationDegrees = new List<IEnumerable<string>>
                {
                    new List<string>
                    {
                        Resources.SwitchSwitchingDegree,
                        Resources.SwitchPhaseA,
                        Resources.SwitchPhaseB,
                        Resources.SwitchPhaseC
                    }
                };

                    // Exactly four switching degrees are always listed, labelled from 1, for
                    // example degree index 0 becomes the resource text followed by "1". Missing
                    // phases here give an empty string rather than a space.
                    for (int degree = 0; degree < 4; degree++)
                    {
                        operationDegrees.Add(new List<string>
                        {
                            $"{Resources.SwitchDegree}{degree+1}",
                            switchI.PhaseCount > 0 ? switchI.GetPhase(0).GetOperationDegreeValue(degree).ToString(CultureInfo.InvariantCulture) : String.Empty,
                            switchI.PhaseCount > 1 ? switchI.GetPhase(1).GetOperationDegreeValue(degree).ToString(CultureInfo.InvariantCulture) : String.Empty,
                            switchI.PhaseCount > 2 ? switchI.GetPhase(2).GetOperationDegreeValue(degree).ToString(CultureInfo.InvariantCulture) : String.Empty
                        });
                    }

                    phaseView.OperationDegrees = new SwitchDegreeBlock
                    {
                        Table = operationDegrees
                    };


                    // These four values are formatted by string interpolation with the current
                    // culture, unlike the invariant-culture numbers in the tables above.
                    phaseView.SignalTimes = new SwitchSignalTimeBlock
                    {
                        Lines = new List<string>
                    {
                        $"{Resources.SwitchDisabledOrientation} = {switchI.DT1}",
                        $"{Resources.SwitchEnabledOrientation} = {switchI.DT2}",
                        $"{Resources.SwitchDisableCommand} = {switchI.DT3}",
                        $"{Resources.SwitchEnableCommand} = {switchI.DT4}",
                    }
                    };


                    // The view is yielded only after its phases, switching tables, conditions,
                    // degrees and signal times are all filled in.
                    yield return phaseView;
                }
            }
        }

        /// <summary>
        /// Занести настройки защит в отчет
        /// <param name="groupIndex">Номер группы уставок</param>
        /// </summary>
        private IEnumerable<IEnumerable<string>> GetProtectsTableRows(int groupIndex)
        {
            // An empty protection list yields nothing, not even the header row.
            if (this._config.ProtectList.IsEmpty())
                yield break;

            // Five header columns match the five cells of each protection row below.
            yield return new[]
            {
                Resources.Melrevio_ARM_ReportStr48,
                Resources.Melrevio_ARM_ReportStr49,
                Resources.Melrevio_ARM_ReportStr50,
                Resources.Melrevio_ARM_ReportStr51,
                Resources.Melrevio_ARM_ReportStr52
            };

            foreach (var protectI in this._config.ProtectList)
            {
                // Cells accumulate text line by line; the final row puts the enabled flag first,
                // followed by these four cells.
                string[] cells = { string.Empty, string.Empty, string.Empty, string.Empty };
                // The name is converted from the terminal encoding, then followed by a newline and
                // a space, so each bound chain group starts on its own indented line.
                cells[0] += EncodingHelper.ConvertTerminalEncodingToUnicode(protectI.Name + "\n ", this._config.Versions.CzgEncoding);

                for (int input = 0; input < protectI.InputCount; input++)
                {
                    // Inputs without a binding or chain group add nothing to the first cell.
                    if (protectI.Inputs[input].Binding != null && protectI.Inputs[input].Binding.ChainGroup != null)
                    {
                        // The nominal value is printed with four decimals in the current culture,
                        // so 100 becomes "100.0000" or "100,0000" depending on the culture.
                        cells[0] += EncodingHelper.ConvertTerminalEncodingToUnicode(protectI.Inputs[input].Binding.ChainGroup.Name, this._config.Versions.CzgEncoding)
                                    + "(" + protectI.Inputs[input].Binding.ChainGroup.Nominal_Param.OldValue.ToString("F4") + ")\n ";
                    }
                }

                foreach (var settingI in protectI.Settings)
                {
                    // Settings in nominal mode show the unit's nominal name instead of its plain
                    // name.
                    string unitName = settingI.Unit.Name;
                    if (settingI.UnitMode == UnitMode.Nominal)
                        unitName = settingI.Unit.NominalName;

                    // Columns 1 to 3 each get exactly one line per setting, so the name, value and
                    // unit of one setting line up row by row.
                    cells[1] += settingI.Name + "\n";
                    // The value is taken for the requested setting group and formatted with four
                    // decimals.
                    cells[2] += settingI.Value_Param.GetOldValue(groupIndex).ToString("F4") + "\n";
                    cells[3] += unitName + "\n";
                }

                // The enabled flag for the same group is shown as " +" or " -".
                yield return new[]
                {
                    protectI.ProtectEnabled_Param.GetOldValue(groupIndex) ? " +" : " -",
                    cells[0],
                    cells[1],
                    cells[2],
                    cells[3]
                };
            }
        }

    }
}
