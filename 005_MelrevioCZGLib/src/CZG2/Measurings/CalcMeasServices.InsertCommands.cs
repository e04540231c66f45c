/*
 * Builds the list of pairs an editor can offer for inserting a reference to one kind of
 * calculated-measurement argument, chosen by a CalcMeasFuncTypes value. For most kinds, a helper
 * reads the matching names from the CzgConfig2 object, and each name becomes a pair: the key is
 * the name and the value is InsertTemplate formatted with that name. Combined kinds chain together
 * the results of GetCalcMeasVariablesByType for their parts, in a fixed order. The method is an
 * iterator, so nothing reads the configuration until the caller enumerates the result, and each
 * new enumeration reads it again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melrevio.CZGLib.CZG2.Chains;
using Melrevio.CZGLib.LZG;
using Melrevio.CZGLib.LZG2;
using Melrevio.CZGLib.LZG2.CalcMeasuring;


namespace Melrevio.CZGLib.CZG2.Measurings
{
    public static partial class CalcMeasServices
    {
        #region Получение списка параметров для redactor-insert-command-list

        /// <summary>
        /// Returns the pairs lazily, one kind per call. The key is the visible name and the value
        /// is the text built from InsertTemplate. Because this is an iterator, even a null config
        /// only fails when enumeration starts, not at the call itself. A type with no case below
        /// gives an empty sequence rather than an error.
        /// </summary>
        public static IEnumerable<KeyValuePair<string, object>> GetCalcMeasVariablesResultByType(
            CzgConfig2 config, CalcMeasFuncTypes type)
        {
            // Each case yields the whole output of its source and then breaks, so pairs come out
            // in the order the source returns them, and no case falls through to another.
            switch (type)
            {
                // Chains are the one kind read straight from config.ChainList rather than through
                // a helper. FullName serves as both the key and the argument to InsertTemplate, so
                // the shown name and the inserted text always come from the same string.
                case CalcMeasFuncTypes.AnyChain:
                    foreach (var item in config.ChainList.Select(x => new KeyValuePair<string, object>(x.FullName, string.Format(InsertTemplate, x.FullName))))
                        yield return item;
                    break;
                // DC and DV chains, like most cases below, get plain name strings from a helper
                // and wrap each as (name, InsertTemplate formatted with name).
                case CalcMeasFuncTypes.DCChain:
                    foreach (var item in GetDCChain(config).Select(x => new KeyValuePair<string, object>(x, string.Format(InsertTemplate, x))))
                        yield return item;
                    break;
                case CalcMeasFuncTypes.DVChain:
                    foreach (var item in GetDVChain(config).Select(x => new KeyValuePair<string, object>(x, string.Format(InsertTemplate, x))))
                        yield return item;
                    break;
                case CalcMeasFuncTypes.PhaseACChain:
                    foreach (var item in GetPhaseACChain(config).Select(x => new KeyValuePair<string, object>(x, string.Format(InsertTemplate, x))))
                        yield return item;
                    break;
                case CalcMeasFuncTypes.LinearACChain:
                    foreach (var item in GetLinearACChain(config).Select(x => new KeyValuePair<string, object>(x, string.Format(InsertTemplate, x))))
                        yield return item;
                    break;
                case CalcMeasFuncTypes.PhaseAVChain:
                    foreach (var item in GetPhaseAVChain(config).Select(x => new KeyValuePair<string, object>(x, string.Format(InsertTemplate, x))))
                        yield return item;
                    break;
                case CalcMeasFuncTypes.LinearAVChain:
                    foreach (var item in GetLinearAVChain(config).Select(x => new KeyValuePair<string, object>(x, string.Format(InsertTemplate, x))))
                        yield return item;
                    break;
                // The four three-phase cases share Get3PhaseChain and differ only in the sensor
                // input type (Current or Voltage) and chain mode (Phase or Linear), so together
                // they cover all four combinations.
                case CalcMeasFuncTypes.Phase3CurrentChain:
                    foreach (var item in Get3PhaseChain(config, SensorInputType.Current, CzgChainMode.Phase).Select(x => new KeyValuePair<string, object>(x, string.Format(InsertTemplate, x))))
                        yield return item;
                    break;
                case CalcMeasFuncTypes.Linear3CurrentChain:
                    foreach (var item in Get3PhaseChain(config, SensorInputType.Current, CzgChainMode.Linear).Select(x => new KeyValuePair<string, object>(x, string.Format(InsertTemplate, x))))
                        yield return item;
                    break;
                case CalcMeasFuncTypes.Phase3VoltageChain:
                    foreach (var item in Get3PhaseChain(config, SensorInputType.Voltage, CzgChainMode.Phase).Select(x => new KeyValuePair<string, object>(x, string.Format(InsertTemplate, x))))
                        yield return item;
                    break;
                case CalcMeasFuncTypes.Linear3VoltageChain:
                    foreach (var item in Get3PhaseChain(config, SensorInputType.Voltage, CzgChainMode.Linear).Select(x => new KeyValuePair<string, object>(x, string.Format(InsertTemplate, x))))
                        yield return item;
                    break;
                // Discrete inputs have two separate sources, with and without default, so that an
                // argument kind can limit which inputs are offered.
                case CalcMeasFuncTypes.DiscreteInput:
                    foreach (var item in GetDiscreteInput(config).Select(x => new KeyValuePair<string, object>(x, string.Format(InsertTemplate, x))))
                        yield return item;
                    break;
                case CalcMeasFuncTypes.DiscreteInputWithDefault:
                    foreach (var item in GetDiscreteInputWithDefault(config).Select(x => new KeyValuePair<string, object>(x, string.Format(InsertTemplate, x))))
                        yield return item;
                    break;
                case CalcMeasFuncTypes.CalcMeasure:
                    foreach (var item in GetCalcMeasure(config).Select(x => new KeyValuePair<string, object>(x, string.Format(InsertTemplate, x))))
                        yield return item;
                    break;
                case CalcMeasFuncTypes.Protect:
                    foreach (var item in GetProtect(config).Select(x => new KeyValuePair<string, object>(x, string.Format(InsertTemplate, x))))
                        yield return item;
                    break;
                case CalcMeasFuncTypes.ProtectSetting:
                    foreach (var item in GetProtectSettings(config).Select(x => new KeyValuePair<string, object>(x, string.Format(InsertTemplate, x))))
                        yield return item;
                    break;
                case CalcMeasFuncTypes.ModbusClient:
                    foreach (var item in GetModbusClient(config).Select(x => new KeyValuePair<string, object>(x, string.Format(InsertTemplate, x))))
                        yield return item;
                    break;
                case CalcMeasFuncTypes.Switch:
                    foreach (var item in GetSwitch(config).Select(x => new KeyValuePair<string, object>(x, string.Format(InsertTemplate, x))))
                        yield return item;
                    break;
                case CalcMeasFuncTypes.SwitchPhase:
                    foreach (var item in GetSwitchPhase(config).Select(x => new KeyValuePair<string, object>(x, string.Format(InsertTemplate, x))))
                        yield return item;
                    break;
                // Despite its name, this case lists every function in CalcMeasuringFuncList of any
                // type, not only formulas. Functions are walked group by group in the order of
                // FuncGroups, and within each group in list order. A function whose GroupID
                // matches no group is left out, and a group ID listed twice yields its functions
                // twice. The whole list is built before the first pair is yielded.
                case CalcMeasFuncTypes.Formula:
                    var list = new List<KeyValuePair<string, object>>();

                    // обойдём все группы функций и функции в этих группах, сохраняя их имена в список
                    config.LZGConfig.CalcMeasuringFuncList.FuncGroups.ForEach(g => config.LZGConfig.CalcMeasuringFuncList.Where(f => f.GroupID == g.GroupID).ToList()
                        .ForEach(f => list.Add(new KeyValuePair<string, object>(f.Name,
                            string.Format(InsertTemplate + (f.Type == CalcMeasFuncTypes.Formula ? "1" : ""), f.Name)))));

                    // Yielding from the finished list means the function list is read in one pass
                    // at the start of enumeration, instead of step by step as the caller advances.
                    foreach (var item in list)
                        yield return item;
                    break;
                // Phase and linear AC chains are chained, phases first. Nothing removes
                // duplicates, so a name returned for both parts appears twice.
                case CalcMeasFuncTypes.PhaseLinearACChain:
                    foreach (var item in GetCalcMeasVariablesByType(config, CalcMeasFuncTypes.PhaseACChain))
                        yield return item;
                    foreach (var item in GetCalcMeasVariablesByType(config, CalcMeasFuncTypes.LinearACChain))
                        yield return item;
                    break;
                // Any AC chain chains four sources in a fixed order: phase AC, linear AC, phase
                // AV, then linear AV. It therefore gives the same pairs as PhaseLinearACChain
                // followed by PhaseLinearAVChain.
                case CalcMeasFuncTypes.AnyACChain:
                    foreach (var item in GetCalcMeasVariablesByType(config, CalcMeasFuncTypes.PhaseACChain))
                        yield return item;
                    foreach (var item in GetCalcMeasVariablesByType(config, CalcMeasFuncTypes.LinearACChain))
                        yield return item;
                    foreach (var item in GetCalcMeasVariablesByType(config, CalcMeasFuncTypes.PhaseAVChain))
                        yield return item;
                    foreach (var item in GetCalcMeasVariablesByType(config, CalcMeasFuncTypes.LinearAVChain))
                        yield return item;
                    break;
                // Phase then linear AV chains, built the same way as the AC pair above.
                case CalcMeasFuncTypes.PhaseLinearAVChain:
                    foreach (var item in GetCalcMeasVariablesByType(config, CalcMeasFuncTypes.PhaseAVChain))
                        yield return item;
                    foreach (var item in GetCalcMeasVariablesByType(config, CalcMeasFuncTypes.LinearAVChain))
                        yield return item;
                    break;
                case CalcMeasFuncTypes.CalcMeaSetting:
                    foreach (var item in GetCalcMeaSettins(config).Select(x => new KeyValuePair<string, object>(x, string.Format(InsertTemplate, x))))
                        yield return item;
                    break;
                case CalcMeasFuncTypes.Iec103Var:
                    foreach (var item in GetIec103Var(config).Select(x => new KeyValuePair<string, object>(x, string.Format(InsertTemplate, x))))
                        yield return item;
                    break;
                case CalcMeasFuncTypes.Iec61850MMSSignal:
                    foreach (var item in GetIec61850MMSSignal(config).Select(x => new KeyValuePair<string, object>(x, string.Format(InsertTemplate, x))))
                        yield return item;
                    break;
                // The three-phase current case combines the Phase3CurrentChain and
                // Linear3CurrentChain results, phase first, with no duplicate check.
                case CalcMeasFuncTypes.Phase3PhaseLinearCurrentChain:
                    foreach (var item in GetCalcMeasVariablesByType(config, CalcMeasFuncTypes.Phase3CurrentChain))
                        yield return item;
                    foreach (var item in GetCalcMeasVariablesByType(config, CalcMeasFuncTypes.Linear3CurrentChain))
                        yield return item;
                    break;
                case CalcMeasFuncTypes.Counter:
                    foreach (var item in GetCounter(config).Select(x => new KeyValuePair<string, object>(x, string.Format(InsertTemplate, x))))
                        yield return item;
                    break;
                // StepsCounter takes its names from GetChrom, not from a helper named after steps.
                // A change to the steps-counter list has to go through that helper.
                case CalcMeasFuncTypes.StepsCounter:
                    foreach (var item in GetChrom(config).Select(x => new KeyValuePair<string, object>(x, string.Format(InsertTemplate, x))))
                        yield return item;
                    break;
                // The three-phase voltage counterpart of the combined current case:
                // Phase3VoltageChain results come first, then Linear3VoltageChain.
                case CalcMeasFuncTypes.PhaseLinear3VoltageChain:
                    foreach (var item in GetCalcMeasVariablesByType(config, CalcMeasFuncTypes.Phase3VoltageChain))
                        yield return item;
                    foreach (var item in GetCalcMeasVariablesByType(config, CalcMeasFuncTypes.Linear3VoltageChain))
                        yield return item;
                    break;
                // Matrix outputs take their names from GetOutputBlockCulture, while matrix "off"
                // entries use their own helper just below.
                case CalcMeasFuncTypes.OutputMatrixOutputs:
                    foreach (var item in GetOutputBlockCulture(config).Select(x => new KeyValuePair<string, object>(x, string.Format(InsertTemplate, x))))
                        yield return item;
                    break;
                case CalcMeasFuncTypes.OutputMatrixOff:
                    foreach (var item in GetOutputMatrixOff(config).Select(x => new KeyValuePair<string, object>(x, string.Format(InsertTemplate, x))))
                        yield return item;
                    break;
                case CalcMeasFuncTypes.GooseIn:
                    foreach (var item in GetGooseIn(config).Select(x => new KeyValuePair<string, object>(x, string.Format(InsertTemplate, x))))
                        yield return item;
                    break;
                // Event numbers do not depend on the configuration: they are always the ten
                // integers 1 to 10. The key is the number as text, and the integer itself goes to
                // string.Format. For example, 3 gives the key "3" and InsertTemplate formatted
                // with 3.
                case CalcMeasFuncTypes.SwitchEventNumber:
                    foreach (var item in Enumerable.Range(1, 10).Select(x => new KeyValuePair<string, object>(x.ToString(), string.Format(InsertTemplate, x))))
                        yield return item;
                    break;
                case CalcMeasFuncTypes.DDTSensor:
                    foreach (var item in GetDDTSensors(config).Select(x => new KeyValuePair<string, object>(x, string.Format(InsertTemplate, x))))
                        yield return item;
                    break;
                case CalcMeasFuncTypes.IEC61850PathForVarTable:
                    foreach (var item in GetIEC61850Attributes(config).Select(x => new KeyValuePair<string, object>(x, string.Format(InsertTemplate, x))))
                        yield return item;
                    break;
                // The Bool source takes no config, so its list is the same for every
                // configuration.
                case CalcMeasFuncTypes.Bool:
                    foreach (var item in GetBool().Select(x => new KeyValuePair<string, object>(x, string.Format(InsertTemplate, x))))
                        yield return item;
                    break;
                // The three CpLogic cases share GetSlOutputs and differ only in the
                // LogicSignalType filter: @bool for binary outputs, dp for double-bit outputs and
                // @float for analog outputs.
                case CalcMeasFuncTypes.CpLogicBinaryOut:
                    foreach (var item in GetSlOutputs(config, LogicOutputs.LogicSignalType.@bool).Select(x => new KeyValuePair<string, object>(x, string.Format(InsertTemplate, x))))
                        yield return item;
                    break;
                case CalcMeasFuncTypes.CpLogicDbitOut:
                    foreach (var item in GetSlOutputs(config, LogicOutputs.LogicSignalType.dp).Select(x => new KeyValuePair<string, object>(x, string.Format(InsertTemplate, x))))
                        yield return item;
                    break;
                case CalcMeasFuncTypes.CpLogicAnalogOut:
                    foreach (var item in GetSlOutputs(config, LogicOutputs.LogicSignalType.@float).Select(x => new KeyValuePair<string, object>(x, string.Format(InsertTemplate, x))))
                        yield return item;
                    break;
                // IEC 104 signals and IEC 104 control commands come from separate helpers, so the
                // two lists stay apart.
                case CalcMeasFuncTypes.SignalIec104:
                    foreach (var item in GetProtocol104Signals(config).Select(x => new KeyValuePair<string, object>(x, string.Format(InsertTemplate, x))))
                        yield return item;
                    break;
                case CalcMeasFuncTypes.Iec104Command:
                    foreach (var item in GetIec104ControlCommandsNames(config).Select(x => new KeyValuePair<string, object>(x, string.Format(InsertTemplate, x))))
                        yield return item;
                    break;
                // Setting type names are read from the configuration and wrapped like every other
                // plain name list.
                case CalcMeasFuncTypes.SettingType:
                    foreach (var item in GetSettingTypeNames(config).Select(x => new KeyValuePair<string, object>(x, string.Format(InsertTemplate, x))))
                        yield return item;
                    break;
                // Any other enum value, including values added later, yields nothing. Callers get
                // an empty list, not an exception, so a new kind needs its own case here before it
                // shows any entries.
                default:
                    yield break;
            }
        }

        #endregion
    }
}
