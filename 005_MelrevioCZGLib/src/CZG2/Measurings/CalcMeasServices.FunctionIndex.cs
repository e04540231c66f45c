/*
 * Turns a calculated-measurement function's text Value into zero or more index strings by
 * dispatching on func.Type to a per-kind lookup against the parser configuration. GetIndex is a
 * lazy iterator, so no lookup runs and no configuration is read until the caller enumerates it,
 * and any exception surfaces then. Kinds whose helper returns a sequence have their null or empty
 * entries dropped. Kinds whose helper returns one string pass it through unchecked. Combined chain
 * kinds try several chain kinds in a fixed priority and fall back only when the earlier kinds give
 * nothing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Melrevio.CZGLib.LZG2.CalcMeasuring;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG2.LogicOutputs;
using System.Xml.XPath;

namespace Melrevio.CZGLib.CZG2.Measurings {
    public static partial class CalcMeasServices {
        /// <summary>
        /// A null func yields an empty sequence, and a Type with no matching case also yields
        /// nothing because the switch has no default. A caller that needs one index must handle
        /// both an empty sequence and, for single-result kinds, a null or empty string.
        /// </summary>
        public static IEnumerable<string> GetIndex(this CalcMeasFunction func, CzgParserConfiguration config) {
            if (func != null) {
                switch (func.Type) {
                    case CalcMeasFuncTypes.Float:
                        // Float passes the literal text through unparsed, so "1.5" yields "1.5".
                        yield return func.Value;
                        break;
                    case CalcMeasFuncTypes.AnyChain:
                        // AnyChain matches a chain by exact, case-sensitive name and yields its
                        // Index plus one, so a chain whose Index is 0 yields "1". An unknown name
                        // yields nothing.
                        var chain = config.ChainList.FirstOrDefault(x => x.Name == func.Value);
                        if (chain != null) yield return (chain.Index + 1).ToString();
                        break;
                    // This and the other one-line cases yield the helper's string directly,
                    // without the empty check used for sequence helpers, so a failed lookup can
                    // reach the caller as null or empty rather than as no element.
                    case CalcMeasFuncTypes.DCChain: yield return GetIndexDCChain(config, func.Value); break;
                    case CalcMeasFuncTypes.DVChain: yield return GetIndexDVChain(config, func.Value); break;
                    case CalcMeasFuncTypes.PhaseACChain: yield return GetIndexPhaseACChain(config, func.Value); break;
                    case CalcMeasFuncTypes.LinearACChain: yield return GetIndexLinearACChain(config, func.Value); break;
                    case CalcMeasFuncTypes.PhaseAVChain: yield return GetIndexPhaseAVChain(config, func.Value); break;
                    case CalcMeasFuncTypes.LinearAVChain: yield return GetIndexLinearAVChain(config, func.Value); break;
                    // Three-phase current and voltage share one lookup, and the kind is not passed
                    // on, so Value alone picks the result.
                    case CalcMeasFuncTypes.Phase3CurrentChain:
                    case CalcMeasFuncTypes.Phase3VoltageChain:
                        foreach (var i in GetIndexPhaseChain(config, func.Value)) {
                            if (!string.IsNullOrEmpty(i)) yield return i;
                        }
                        break;
                    // Three-phase linear current and voltage likewise share one lookup that
                    // receives only Value.
                    case CalcMeasFuncTypes.Linear3CurrentChain:
                    case CalcMeasFuncTypes.Linear3VoltageChain:
                        foreach (var i in GetIndexLinearChain(config, func.Value)) {
                            if (!string.IsNullOrEmpty(i)) yield return i;
                        }
                        break;
                    case CalcMeasFuncTypes.DiscreteInput: yield return GetIndexDiscreteInput(config, func.Value); break;
                    case CalcMeasFuncTypes.DiscreteInputWithDefault: yield return GetIndexDiscreteInputWithDefault(config, func.Value); break;
                    case CalcMeasFuncTypes.CalcMeasure: yield return GetIndexCalcMeasure(config, func.Value); break;
                    case CalcMeasFuncTypes.Protect:
                        foreach (var i in GetIndexProtect(config, func.Value)) {
                            if (!string.IsNullOrEmpty(i)) yield return i;
                        }
                        break;
                    case CalcMeasFuncTypes.ProtectSetting:
                        foreach (var i in GetIndexProtectSettings(config, func.Value)) {
                            if (!string.IsNullOrEmpty(i)) yield return i;
                        }
                        break;
                    case CalcMeasFuncTypes.ModbusClient:
                        foreach (var i in GetIndexModbusClient(config, func.Value)) {
                            if (!string.IsNullOrEmpty(i)) yield return i;
                        }
                        break;
                    case CalcMeasFuncTypes.Switch:
                        foreach (var i in GetIndexSwitch(config, func.Value)) {
                            if (!string.IsNullOrEmpty(i)) yield return i;
                        }
                        break;
                    case CalcMeasFuncTypes.SwitchPhase:
                        foreach (var i in GetIndexSwitchPhase(config, func.Value)) {
                            if (!string.IsNullOrEmpty(i)) yield return i;
                        }
                        break;
                    case CalcMeasFuncTypes.PhaseLinearACChain:
                        // okay records whether any phase AC result was yielded. The linear AC
                        // lookup runs only if none was. Results stream, so the phase lookup
                        // returning only empty strings leaves okay false and falls through to
                        // linear.
                        var okay = false;
                        foreach (var i in GetIndexesByValue(config, func.Value, CalcMeasFuncTypes.PhaseACChain)) {
                            if (!string.IsNullOrEmpty(i)) {
                                okay = true;
                                yield return i;
                            }
                        }
                        if (!okay) {
                            foreach (var i in GetIndexesByValue(config, func.Value, CalcMeasFuncTypes.LinearACChain)) {
                                if (!string.IsNullOrEmpty(i)) yield return i;
                            }
                        }
                        break;
                    case CalcMeasFuncTypes.AnyACChain:
                        // AnyACChain buffers into a list and tries phase AC, linear AC, phase AV,
                        // then linear AV. Each later lookup runs only while the list is still
                        // empty, so the first kind that adds anything wins, and kinds are never
                        // mixed.
                        var list = new List<string>();
                        list.AddIfNotEmptyItemRange(GetIndexesByValue(config, func.Value, CalcMeasFuncTypes.PhaseACChain));
                        if (list.Count == 0) list.AddIfNotEmptyItemRange(GetIndexesByValue(config, func.Value, CalcMeasFuncTypes.LinearACChain));
                        if (list.Count == 0) list.AddIfNotEmptyItemRange(GetIndexesByValue(config, func.Value, CalcMeasFuncTypes.PhaseAVChain));
                        if (list.Count == 0) list.AddIfNotEmptyItemRange(GetIndexesByValue(config, func.Value, CalcMeasFuncTypes.LinearAVChain));
                        foreach (var res in list)
                            yield return res;
                        break;
                    case CalcMeasFuncTypes.PhaseLinearAVChain:
                        // Same buffered fallback as AnyACChain, limited to phase AV and then
                        // linear AV.
                        var list2 = new List<string>();
                        list2.AddIfNotEmptyItemRange(GetIndexesByValue(config, func.Value, CalcMeasFuncTypes.PhaseAVChain));
                        if (!list2.Any()) list2.AddIfNotEmptyItemRange(GetIndexesByValue(config, func.Value, CalcMeasFuncTypes.LinearAVChain));
                        foreach (var res in list2)
                            yield return res;
                        break;
                    case CalcMeasFuncTypes.CalcMeaSetting:
                        foreach (var i in GetIndexCalcMeaSettins(config, func.Value)) {
                            if (!string.IsNullOrEmpty(i)) yield return i;
                        }
                        break;
                    case CalcMeasFuncTypes.Iec103Var:
                        foreach (var i in GetIndexIec103Var(config, func.Value)) {
                            if (!string.IsNullOrEmpty(i)) yield return i;
                        }
                        break;
                    case CalcMeasFuncTypes.Iec61850MMSSignal:
                        foreach (var i in GetIndexIec61850MMSSignal(config, func.Value)) {
                            if (!string.IsNullOrEmpty(i)) yield return i;
                        }
                        break;
                    // The braces scope list3 to this case. Phase three-current results take
                    // priority, and linear three-current is consulted only when the list stayed
                    // empty.
                    case CalcMeasFuncTypes.Phase3PhaseLinearCurrentChain: {
                            var list3 = new List<string>();
                            list3.AddIfNotEmptyItemRange(GetIndexesByValue(config, func.Value, CalcMeasFuncTypes.Phase3CurrentChain));
                            if (!list3.Any()) list3.AddIfNotEmptyItemRange(GetIndexesByValue(config, func.Value, CalcMeasFuncTypes.Linear3CurrentChain));
                            foreach (var res in list3) {
                                yield return res;
                            }
                        } break;
                    case CalcMeasFuncTypes.Counter:
                        foreach (var i in GetIndexCounter(config, func.Value)) {
                            if (!string.IsNullOrEmpty(i)) yield return i;
                        }
                        break;
                    case CalcMeasFuncTypes.StepsCounter:
                        // StepsCounter is resolved through GetIndexChrom, not the Counter lookup
                        // used just above.
                        foreach (var i in GetIndexChrom(config, func.Value)) {
                            if (!string.IsNullOrEmpty(i)) yield return i;
                        }
                        break;
                    // Voltage counterpart of the three-current fallback. Phase three-voltage is
                    // tried first, then linear three-voltage when nothing was added.
                    case CalcMeasFuncTypes.PhaseLinear3VoltageChain: {
                            var list4 = new List<string>();
                            list4.AddIfNotEmptyItemRange(GetIndexesByValue(config, func.Value, CalcMeasFuncTypes.Phase3VoltageChain));
                            if (!list4.Any()) list4.AddIfNotEmptyItemRange(GetIndexesByValue(config, func.Value, CalcMeasFuncTypes.Linear3VoltageChain));
                            foreach (var res in list4) {
                                yield return res;
                            }
                        } break;
                    // OutputMatrixOutputs resolves through GetIndexOutputBlockCulture, and its
                    // single result is yielded unchecked.
                    case CalcMeasFuncTypes.OutputMatrixOutputs: yield return GetIndexOutputBlockCulture(config, func.Value); break;
                    case CalcMeasFuncTypes.OutputMatrixOff: yield return GetIndexOutputMatrixOff(config, func.Value); break;
                    case CalcMeasFuncTypes.GooseIn:
                        foreach (var i in GetIndexGooseIn(config, func.Value)) {
                            if (!string.IsNullOrEmpty(i)) yield return i;
                        }
                        break;
                    case CalcMeasFuncTypes.UserFunc: {
                            // A user function name must be wrapped in double quotes after
                            // trimming, with at least one character inside. For example, `  "abc"
                            // ` yields abc. `""` has length 2 and yields nothing, as does any
                            // unquoted text. Quotes inside the name are kept.
                            var val = func.Value.Trim();
                            if (val.Length > 2 && val[0] == '"' && val[val.Length - 1] == '"') {
                                yield return val.Substring(1, val.Length - 2);
                            }
                        } break;
                    case CalcMeasFuncTypes.SwitchEventNumber: {
                            int a = 0;
                            // Every double quote is stripped before parsing, and only 1 to 10
                            // inclusive is accepted. `"007"` parses to 7 and is re-emitted as "7",
                            // while "0", "11" or non-numeric text yield nothing.
                            if (int.TryParse(func.Value.Replace("\"", ""), out a) && a >= 1 && a <= 10) {
                                yield return a.ToString();
                            }
                        }
                        break;
                    case CalcMeasFuncTypes.DDTSensor:
                        foreach (var i in GetIndexDDTSensors(config, func.Value)) {
                            if (!string.IsNullOrEmpty(i)) yield return i;
                        }
                        break;
                    case CalcMeasFuncTypes.IEC61850PathForVarTable:
                        foreach (var i in GetIndexIEC61850Attributes(config, func.Value)) {
                            if (!string.IsNullOrEmpty(i)) yield return i;
                        }
                        break;
                    case CalcMeasFuncTypes.Bool:
                        // Bool is the only sequence kind whose helper gets no configuration, so
                        // its result depends on Value alone.
                        foreach (var i in GetNumericBool(func.Value)) {
                            if (!string.IsNullOrEmpty(i)) yield return i;
                        } break;
                    // The three CpLogic output kinds share one lookup and differ only in the
                    // LogicSignalType passed: @bool for binary, dp for double-bit and @float for
                    // analog.
                    case CalcMeasFuncTypes.CpLogicBinaryOut: yield return GetSlOutputsIndex(config, LogicSignalType.@bool, func.Value); break;
                    case CalcMeasFuncTypes.CpLogicDbitOut: yield return GetSlOutputsIndex(config, LogicSignalType.dp, func.Value); break;
                    case CalcMeasFuncTypes.CpLogicAnalogOut: yield return GetSlOutputsIndex(config, LogicSignalType.@float, func.Value); break;
                    case CalcMeasFuncTypes.SignalIec104: {
                            // Where drops null or empty entries, with the same effect as the
                            // explicit checks in the other sequence cases.
                            foreach (var x in GetProtocol104SignalsIndex(config, func.Value).Where(x => !string.IsNullOrEmpty(x))) {
                                yield return x;
                            }
                        }
                        break;
                    // Iec104Command and SettingType return single strings, yielded unchecked like
                    // the other one-line cases.
                    case CalcMeasFuncTypes.Iec104Command: yield return GetIec104CommandIndex(config, func.Value); break;
                    case CalcMeasFuncTypes.SettingType: yield return GetSettingTypeIndex(config, func.Value); break;
                }
            }
        }
    }
}
