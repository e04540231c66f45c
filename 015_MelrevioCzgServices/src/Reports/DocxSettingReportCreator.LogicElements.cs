/*
 * Builds the rows of the DOCX setting report's tables for sensor blocks and for the logic elements
 * held in _config. Each method is a lazy iterator that yields a header row followed by one string
 * row per element, so no configuration data is read until the caller enumerates the result. The
 * logic-element tables take a group index that is passed to each element's setting parameter to
 * pick which settings group's value is printed. When IsEmpty reports no matching element, a table
 * yields nothing at all, header included.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Syrotec.AltFXtension;
using Melrevio.CZGLib;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Logic;
using Melrevio.CZGLib.LZG;
using Melrevio.CZGLib.LZG2;
using Melrevio.CZGLib.LZG2.Blocks;
using Melrevio.CzgServices.DocxGenerator;
using Melrevio.CzgServices.Properties;

namespace Melrevio.CzgServices.Reports
{
    public partial class DocxSettingReportCreator : DocxCreator
    {
        /// <summary>
        /// Pairs a numbered title with the rows of each CzgSensorBlock2 in BlockList order; the
        /// rows themselves stay deferred until the table is enumerated.
        /// </summary>
        private IEnumerable<TableBlock> GetSensorBlockTables()
        {
            // Incremented before use, so the first block's title gets 1, the second 2, and so on.
            int i = 0;
            foreach (CzgSensorBlock2 czgBlock2 in _config.BlockList.OfType<CzgSensorBlock2>())
            {
                yield return new TableBlock(
                    string.Format(Resources.TerminalSettingsDocXReportGenerator_GenerateReport2_Unit, ++i, czgBlock2.Name, czgBlock2.LzgBlock.Name),
                    GetSensorBlockTable(czgBlock2));
            }
        }

        /// <summary>
        /// Each output expands into two rows, precise then rough, with channel numbers running
        /// across all outputs.
        /// </summary>
        private IEnumerable<IEnumerable<string>> GetSensorBlockTable(CzgSensorBlock2 czgBlock2)
        {
            // A block without outputs yields no rows, so its table is empty even though its title
            // was still produced.
            if (czgBlock2.Outputs.IsEmpty())
            {
                yield break;
            }

            yield return new[]
            {
                Resources.TerminalSettingsDocXReportGenerator_GenerateReport2___ADC_ChannelNum,
                Resources.TerminalSettingsDocXReportGenerator_GenerateReport2_ADC_Coef,
                Resources.TerminalSettingsDocXReportGenerator_GenerateReport2_ZeroOffset
            };

            // Shared by both rows of every output: output 1 gives channels 1 and 2, output 2 gives
            // channels 3 and 4.
            int channelNum = 0;
            foreach (CzgSensorOutput2 czgBlock2Output in czgBlock2.Outputs)
            {
                // Precise row: coefficient to four decimals and zero offset to none, e.g. 1.23456
                // prints as "1.2346" in the current culture.
                yield return new[]
                {
                    (++channelNum).ToString(),
                    czgBlock2Output.PreciseAdcChannelCoeff_Param.OldValue.ToString("F4"),
                    czgBlock2Output.PreciseAdcChannelZeroOffset_Param.OldValue.ToString("F0")
                };
                // Rough row, numbered right after the precise row of the same output.
                yield return new[]
                {
                    (++channelNum).ToString(),
                    czgBlock2Output.RoughAdcChannelCoeff_Param.OldValue.ToString("F4"),
                    czgBlock2Output.RoughAdcChannelZeroOffset_Param.OldValue.ToString("F0")
                };
            }
        }

        /// <summary>
        /// Lists delay elements with their setting for the given group and whether they are of the
        /// work or return kind.
        /// </summary>
        public IEnumerable<IEnumerable<string>> GetTimeRelayTable(int groupIndex)
        {
            // Rows come out in the reverse of their order in LogicElements.
            IEnumerable<Delay> relays = _config.LogicElements.OfType<Delay>().Reverse();
            if (relays.IsEmpty())
            {
                yield break;
            }

            yield return new[]
            {
                Resources.TerminalSettingsDocXReportGenerator_GenerateReport_Name,
                Resources.TerminalSettingsDocXReportGenerator_GenerateReport_Value,
                Resources.TerminalSettingsDocXReportGenerator_GenerateReport_Type
            };

            foreach (Delay czgLogicElement in relays)
            {
                // The third column is chosen from the delay type; the value column is formatted
                // the same way in both cases, to three decimals in the current culture.
                switch (czgLogicElement.DelayType_Param.OldValue)
                {
                    case DelayType.Work:
                        yield return new[]
                        {
                            czgLogicElement.Name,
                            czgLogicElement.SettingValue_Param.GetOldValue(groupIndex).ToString("F3"),
                            Resources.Melrevio_ARM_ReportStr13
                        };
                        break;
                    case DelayType.Return:
                        yield return new[]
                        {
                            czgLogicElement.Name,
                            czgLogicElement.SettingValue_Param.GetOldValue(groupIndex).ToString("F3"),
                            Resources.Melrevio_ARM_ReportStr14
                        };
                        break;
                    default:
                        // Any other delay type stops enumeration here, after the rows already
                        // yielded have been handed out.
                        throw new ArgumentOutOfRangeException();
                }
            }
        }

        /// <summary>
        /// Unlike the delay table, the value comes from GetValue rather than GetOldValue and is
        /// printed with the invariant culture.
        /// </summary>
        public IEnumerable<IEnumerable<string>> GetMonostableConstantTable(int groupIndex)
        {
            IEnumerable<MonostableConstant> constants = _config.LogicElements.OfType<MonostableConstant>();
            if (constants.IsEmpty())
            {
                yield break;
            }

            yield return new[]
            {
                Resources.TerminalSettingsDocXReportGenerator_GenerateReport2_Name1,
                Resources.TerminalSettingsDocXReportGenerator_GenerateReport_Value,
                Resources.CzgConfigUstavkaTxtReportGenerator_GenerateReport2_Принадлежность,
                Resources.CzgConfigUstavkaTxtReportGenerator_GenerateReport2_Тип
            };

            foreach (MonostableConstant constant in constants)
            {
                // Looked up again for every element; if the entry is not an LzgLimitEnumWithValue,
                // the cast gives null and the fixed resource text is used instead.
                var belongingLimit = _config.LZGConfig.LimitsList["LE_Belonging"] as LzgLimitEnumWithValue;
                // Otherwise the element's Belonging enum value, cast to int, indexes Values, so
                // belonging 2 prints the name of Values[2].
                string belonging = belongingLimit == null
                    ? Resources.CzgConfigUstavkaTxtReportGenerator_GenerateReport2_жесткая_логика
                    : belongingLimit.Values[(int) constant.Belonging].Name;
                // The last column depends only on WithInterruption; every other
                // MonostableConstantType prints the other resource text.
                yield return new[]
                {
                    constant.Name,
                    constant.SettingValue_Param.GetValue(groupIndex).ToString(CultureInfo.InvariantCulture),
                    belonging,
                    constant.MonostableConstantType == MonostableConstantType.WithInterruption
                        ? Resources.CzgConfigUstavkaTxtReportGenerator_GenerateReport2_с_прерыванием
                        : Resources.CzgConfigUstavkaTxtReportGenerator_GenerateReport2_без_прерывания
                };
            }
        }

        /// <summary>
        /// Same layout as the monostable constant table minus the type column; the value uses
        /// GetValue and invariant culture.
        /// </summary>
        public IEnumerable<IEnumerable<string>> GetCountTable(int groupIndex)
        {
            // выбираем все счетчики из логики
            IEnumerable<Counter> counters = _config.LogicElements.OfType<Counter>();
            if (counters.IsEmpty())
            {
                yield break;
            }

            // Заголовок параметров
            yield return new[]
            {
                Resources.TerminalSettingsDocXReportGenerator_GenerateReport2_Name1,
                Resources.TerminalSettingsDocXReportGenerator_GenerateReport_Value,
                Resources.CzgConfigUstavkaTxtReportGenerator_GenerateReport2_Принадлежность
            };

            foreach (Counter counter in counters)
            {
                // Same belonging lookup as for monostable constants, with the fixed resource text
                // when the cast yields null.
                var belongingLimit = _config.LZGConfig.LimitsList["LE_Belonging"] as LzgLimitEnumWithValue;
                string belonging = belongingLimit == null
                    ? Resources.CzgConfigUstavkaTxtReportGenerator_GenerateReport2_жесткая_логика
                    : belongingLimit.Values[(int) counter.Belonging].Name;
                yield return new[]
                {
                    counter.Name,
                    counter.SettingValue_Param.GetValue(groupIndex).ToString(CultureInfo.InvariantCulture),
                    belonging
                };
            }

        }

        /// <summary>
        /// Reduces each lining's setting for the group to a flag shown as "1" or "0".
        /// </summary>
        public IEnumerable<IEnumerable<string>> GetProgramLiningTable(int groupIndex)
        {
            IEnumerable<ProgramLining> linings = _config.LogicElements.OfType<ProgramLining>();
            if (linings.IsEmpty())
            {
                yield break;
            }
            
            yield return new[]
            {
                Resources.TerminalSettingsDocXReportGenerator_GenerateReport2_Name1,
                Resources.TerminalSettingsDocXReportGenerator_GenerateReport_Value
            };

            foreach (ProgramLining lining in linings)
            {
                // Any value whose magnitude exceeds double.Epsilon counts as set: 0.5 and -2 print
                // "1", while 0 prints "0".
                yield return new[]
                {
                    lining.Name,
                    Math.Abs(lining.SettingValue_Param.GetOldValue(groupIndex)) > double.Epsilon ? "1" : "0"
                };
            }
        }
    }
}
