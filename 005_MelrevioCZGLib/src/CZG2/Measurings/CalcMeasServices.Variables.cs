/*
 * Builds the operand name lists shown for each calculated-measurement function type and finds
 * where a chosen operand sits in those lists, then expands user formulas into their detailed form.
 * Each source has a lister that returns bare names and an index finder that wraps each name with
 * InsertTemplate and looks up the given value, so both must walk the configuration in the same
 * order for a position to match the name the user picked. GetCalcMeasVariablesByType and
 * GetIndexesByValue dispatch on CalcMeasFuncTypes to these pairs. GetDetailedFormula parses a
 * formula, rewrites it and re-parses it, and shares the static replaceParamIndex and
 * userFuncParamList state with ReplaceUserFuncParam, so each call resets that state before it
 * starts.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Melrevio.CZGLib.CZG2.Protocols.Iec103Master;
using Melrevio.CZGLib.CZG2.Protects;
using Melrevio.CZGLib.CZG.Switch;
using Melrevio.CZGLib.CZG2.Logic;
using Melrevio.CZGLib.LZG2.CalcMeasuring;
using Melrevio.CZGLib.Properties;
using Irony;
using Resources = Melrevio.CZGLib.Properties.Resources;
using Irony.Parsing;
using static IEC61850.CidEnums;
using Melrevio.CZGLib.CZG2.LogicOutputs;
using Melrevio.CZGLib.CZG2.Protocols.Iec104Client;
using Melrevio.CZGLib.CZG2.Protocols.Iec104Server;
using Melrevio.CZGLib.LZG2;
using IEC61850TreeModel.Classes.IEC61850Project;
using Syrotec.AltFXtension;

namespace Melrevio.CZGLib.CZG2.Measurings
{
    public static partial class CalcMeasServices
    {
        /// <summary>
        /// Lists one "Protect:Setting" entry per setting of each protection; for example,
        /// protection P1 with settings A and B gives "P1:A" and "P1:B". Protections with no
        /// settings add nothing.
        /// </summary>
        private static IEnumerable<String> GetProtectSettings(CzgConfig2 config)
        {
            var result = config.ProtectList.Where(x => x.Settings.Any()).SelectMany(x => x.Settings.Select(c => x.Name + ":" + c.Name));
            return result;
        }

        private static IEnumerable<String> GetIndexProtectSettings(CzgConfig2 config, String value)
        {
            // Builds the same "Protect:Setting" names in the same order as GetProtectSettings,
            // each wrapped by InsertTemplate, so the returned one-based position lines up with the
            // picker list.
            var result = config.ProtectList.Where(x => x.Settings.Any()).SelectMany(x =>
                x.Settings.Select(c => String.Format(InsertTemplate, x.Name + ":" + c.Name)));

            return GetStringIndex(result, value);
        }

        private static IEnumerable<String> GetCalcMeaSettins(CzgConfig2 config)
        {
            // Names of the calculated-measurement settings, in configuration order, unwrapped.
            return config.CalculatedMeasuringSettingList.Select(x => x.Name);
        }

        private static IEnumerable<String> GetIndexCalcMeaSettins(CzgConfig2 config, String value)
        {
            // A null config gives an empty list, which GetIndexesByValue passes on as no index at
            // all rather than an empty-string index.
            if (config == null) return new List<String>();
            var result = config.CalculatedMeasuringSettingList.Select(x => String.Format(InsertTemplate, x.Name));
            return GetStringIndex(result, value);
        }

        private static IEnumerable<String> GetModbusClient(CzgConfig2 config)
        {
            // For each Modbus client, repeated requests and then repeated data elements are
            // dropped before naming, and the result is "Server:Element". Distinct runs per client,
            // so the same element name under two servers appears twice.
            return config.ModBusClients.SelectMany(x =>
                x.DataSetList.SelectMany(r => r.Requests).Distinct().SelectMany(r => r.DataList).Distinct()
                    .Select(r => x.ServerName + ":" + r.DataElementName));
        }

        private static IEnumerable<String> GetIndexModbusClient(CzgConfig2 config, String value)
        {
            // Repeats the Modbus naming and de-duplication of GetModbusClient step for step, so
            // positions stay aligned with the picker list.
            var result = config.ModBusClients.SelectMany(x =>
                x.DataSetList.SelectMany(r => r.Requests).Distinct().SelectMany(r => r.DataList).Distinct()
                    .Select(r => String.Format(InsertTemplate, x.ServerName + ":" + r.DataElementName)));

            return GetStringIndex(result, value);
        }

        /// <summary>
        /// Offers the fixed phases "1", "2" and "3", but only when the config is present and its
        /// first CZGASTUPhase2 element holds at least one ASTUOutputsElements control element.
        /// Otherwise the list is empty.
        /// </summary>
        private static IEnumerable<String> GetSwitchPhase(CzgConfig2 config)
        {
            if (config == null)
                return new List<String>();

            var first = config.AstuElementLists.OfType<CZGASTUPhase2>().FirstOrDefault();

            // Only the first phase element found is checked. Later CZGASTUPhase2 entries do not
            // affect the result.
            if (first == null || first.ControlElements.OfType<ASTUOutputsElements>().Any() == false)
                return new List<String>();

            var result = new List<String> { "1", "2", "3" };

            return result;
        }

        private static IEnumerable<String> GetIndexSwitchPhase(CzgConfig2 config, String value)
        {
            if (config == null)
                return new List<String>();

            // Reuses GetSwitchPhase, so a phase value resolves to its own one-based position; for
            // example, the wrapped "2" gives "2", and any value gives "" when no phase list
            // exists.
            var result = GetSwitchPhase(config).Select(x => String.Format(InsertTemplate, x));
            return GetStringIndex(result, value);
        }

        private static IEnumerable<String> GetSwitch(CzgConfig2 config)
        {
            // Switch names in SwitchList order. This must match GetIndexSwitch so that indexes
            // agree.
            return config.SwitchList.Select(x => x.Name);
        }

        private static IEnumerable<String> GetIndexSwitch(CzgConfig2 config, String value)
        {
            if (config == null)
                return new List<String>();

            var result = config.SwitchList.Select(x => String.Format(InsertTemplate, x.Name));
            return GetStringIndex(result, value);
        }

        private static IEnumerable<String> GetCounter(CzgConfig2 config)
        {
            // Only Counter logic elements count. Flex counters are kept only when IsUseInFlexLogic
            // is set, and non-flex counters are always kept.
            var counters = System.Linq.Enumerable.OfType<Counter>(config.LogicElements);

            return from x in counters where (!x.IsFlex || x.IsUseInFlexLogic) select x.Name;
        }

        private static IEnumerable<String> GetIndexCounter(CzgConfig2 config, String value)
        {
            if (config == null)
                return new List<String>();

            var counters = System.Linq.Enumerable.OfType<Counter>(config.LogicElements);

            // Uses the same flex filter as GetCounter. Without it, positions would shift against
            // the picker list.
            var result = from x in counters where (!x.IsFlex || x.IsUseInFlexLogic) select String.Format(InsertTemplate, x.Name);
            return GetStringIndex(result, value);
        }

        private static IEnumerable<String> GetChrom(CzgConfig2 config)
        {
            // Applies the same flex rule as the counters, but to ChRom logic elements.
            var chroms = System.Linq.Enumerable.OfType<ChRom>(config.LogicElements);
            return from x in chroms where (!x.IsFlex || x.IsUseInFlexLogic) select x.Name;
        }

        private static IEnumerable<String> GetIndexChrom(CzgConfig2 config, String value)
        {
            if (config == null)
            {
                return new List<String>();
            }
            var chroms = System.Linq.Enumerable.OfType<ChRom>(config.LogicElements);
            var result = from x in chroms where (!x.IsFlex || x.IsUseInFlexLogic) select String.Format(InsertTemplate, x.Name);
            return GetStringIndex(result, value);
        }

        private static IEnumerable<String> GetIec61850MMSSignal(CzgConfig2 config)
        {
            if (config == null)
                return new List<String>();

            // Only MMS signals with a DataSetInfo are offered. Signals without one are left out of
            // both the list and the index lookup.
            return config.IEC61850MMSSignalsList.Where(x => x.DataSetInfo != null).Select(x => x.SignalName);
        }

        private static IEnumerable<String> GetIndexIec61850MMSSignal(CzgConfig2 config, String value)
        {
            if (config == null)
                return new List<String>();

            var result = config.IEC61850MMSSignalsList.Where(x => x.DataSetInfo != null).Select(x =>
                String.Format(InsertTemplate, x.SignalName));

            return GetStringIndex(result, value);
        }

        private static IEnumerable<String> GetIEC61850Attributes(CzgConfig2 config)
        {
            // An attribute qualifies if its functional constraint is ST or MX, or if its basic
            // type is one of the listed ones. Either condition is enough.
            FCEnum[] fcl = { FCEnum.ST, FCEnum.MX };
            BType[] bTypes = { BType.BOOLEAN, BType.INT32, BType.INT64, BType.INT8, BType.VisString255 };
            // Any null along the IEDContainer, DevContainer or IEDs chain ends the whole query,
            // and the ?? turns that into an empty list instead of null.
            return config?.IEDContainer?.DevContainer?.IEDs?.SelectMany(ied => ied.GetAllSubElements<Attribute61850>())
                .Where(attr => fcl.Contains(attr.Fc) || bTypes.Contains(attr.bType)).Select(attr => attr.Path)
                ?? new List<String>();
        }

        private static IEnumerable<String> GetIndexIEC61850Attributes(CzgConfig2 config, String value)
        {
            FCEnum[] fcl = { FCEnum.ST, FCEnum.MX };
            BType[] bTypes = { BType.BOOLEAN, BType.INT32, BType.INT64, BType.INT8, BType.VisString255 };
            // The same filter and order as GetIEC61850Attributes. A null chain leaves items null,
            // which GetStringIndex treats as empty and so returns "".
            var items = config?.IEDContainer?.DevContainer?.IEDs?.SelectMany(ied => ied.GetAllSubElements<Attribute61850>())
                .Where(attr => fcl.Contains(attr.Fc) || bTypes.Contains(attr.bType)).Select(attr =>
                String.Format(InsertTemplate, attr.Path));

            return GetStringIndex(items, value);
        }

        private static IEnumerable<String> GetIec103Var(CzgConfig2 config)
        {
            // Entries read "Slave : ru en es", joined by spaces and then trimmed. Only the outer
            // spaces are removed; for example, slave S1 with names "Ia", "Ia" and "" gives "S1 :
            // Ia Ia".
            return config.Iec103Slaves.SelectMany(s => s.Variables.Select(v =>
                (s.Name + " : " + v.Name.Ru + " " + v.Name.En + " " + v.Name.Es).Trim()));
        }

        private static IEnumerable<String> GetIndexIec103Var(CzgConfig2 config, String value)
        {
            if (config == null)
                return new List<String>();

            var result = config.Iec103Slaves.SelectMany(s => s.Variables.Select(v =>
                String.Format(InsertTemplate, (s.Name + " : " + v.Name.Ru + " " + v.Name.En + " " + v.Name.Es).Trim())));
            return GetStringIndex(result, value);
        }

        private static IEnumerable<String> GetDDTSensors(CzgConfig2 config)
        {
            // Each sensor is labelled through a resource format with its protocol name and its
            // Index plus one, so a sensor with Index 0 is shown as number 1.
            return config.SerialProtocols.OfType<CzgDDTSensorProtocol>().SelectMany(protocol =>
                    protocol.CzgDDTSensorList.Select(sensor =>
                        String.Format(CultureInfo.InvariantCulture, Resources.CalcMeasServices_GetDDTSensors__0___sensor__1_, protocol.Name, sensor.Index + 1)));
        }

        private static IEnumerable<String> GetIndexDDTSensors(CzgConfig2 config, String value)
        {
            if (config == null)
                return new List<String>();

            var result = config.SerialProtocols.OfType<CzgDDTSensorProtocol>().SelectMany(protocol =>
                    protocol.CzgDDTSensorList.Select(sensor =>
                            String.Format(InsertTemplate, String.Format(CultureInfo.InvariantCulture, Resources.CalcMeasServices_GetDDTSensors__0___sensor__1_, protocol.Name, sensor.Index + 1))));
            return GetStringIndex(result, value);
        }

        /// <summary>
        /// One-based position of value among the wrapped names, as a single item; an empty string
        /// when it is not there, which the formula check reads as an unresolved operand.
        /// </summary>
        private static IEnumerable<String> GetStringIndex(IEnumerable<String> items, String value)
        {
            // List<String>.IndexOf compares strings exactly and finds the first match. If the
            // wrapped names are A and B and value equals B, the result is "2".
            var index = (items ?? new List<String>()).ToList().IndexOf(value);
            return (index < 0 ? String.Empty : (index + 1).ToString()).ToCollection();
        }

        private static IEnumerable<String> GetBool()
        {

            var result = new List<String> { "True", "False" };
            return result;
        }

        /// <summary>
        /// Bool and Number operands map a literal to a counterpart through the switch: "True" gives
        /// "0", "False" gives "1", "0" gives "True" and "1" gives "False". Any other value returns
        /// both names "True" and "False".
        /// </summary>
        private static IEnumerable<String> GetNumericBool(String value)
        {

            var result = new List<String> { "True", "False" };
            switch (value)
            {
                case "True":
                    return new List<String> { "0" };
                case "False":
                    return new List<String> { "1" };
                case "0":
                    return new List<String> { "True" };
                case "1":
                    return new List<String> { "False" };
            }
            return result;
        }

        private static IEnumerable<String> GetSlOutputs(CzgConfig2 config, LogicSignalType type)
        {
            // Addresses of the slow-logic outputs whose SignalType equals the given type, in list
            // order.
            return from x in config.SlowLogicOutputs where x.SignalType == type select x.Address;
        }

        /// <summary>
        /// Returns a single string rather than a sequence, so GetIndexesByValue wraps it with
        /// ToCollection.
        /// </summary>
        private static String GetSlOutputsIndex(CzgConfig2 config, LogicSignalType type, String value)
        {
            var result = config.SlowLogicOutputs.Where(x => x.SignalType == type).ToList();
            // The first output whose wrapped address equals value is used. Because IndexOf then
            // finds that same object, a repeated address resolves to its first position.
            var item = result.FirstOrDefault(x => String.Format(InsertTemplate, x.Address) == value);
            if (item == null) return String.Empty;

            // The result is one-based, like GetStringIndex; for example, the third matching output
            // gives "3".
            return (result.IndexOf(item) + 1).ToString();
        }

        private static IEnumerable<String> GetProtocol104Signals(CzgConfig2 config)
        {
            const String boolSignalType = "bool";
            const String spiFlagsTypeAnalog = "SPI";
            const String signalTypeAnalog = "VAL";

            var result = new List<string>();

            // Signals are taken from every IEC 104 client setting in order and named "Client:
            // Signal". The array keeps the name and the signal aligned by index in the loop below.
            var signals = config.CzgIec104ClientSettings.SelectMany(x => x.SignalsItems);

            var iec104Signals = signals.ToArray();
            string[] formulaNameSignals = iec104Signals.Select(x => $"{x.ClientServer.Name}: {x.SignalName}").ToArray();


            for (int i = 0; i < iec104Signals.Length; i++)
            {
                // Each signal first gets a value entry ending in ": SPI" when its TypeSignal text
                // is exactly "bool", and ending in ": VAL" otherwise.
                result.Add($"{formulaNameSignals[i]}: {(iec104Signals[i].TypeSignal.ToString().Equals(boolSignalType) ? spiFlagsTypeAnalog : signalTypeAnalog)}");
                // Then each flag with Flag set adds an entry; for example, client C1, bool signal
                // S and an enabled flag F give "C1: S: SPI" followed by "C1: S: F".
                result.AddRange(iec104Signals[i].Flags.Where(x => x.Flag).Select(flagBoolSignal => $"{formulaNameSignals[i]}: {flagBoolSignal.NameFlag}"));
            }
            return result.AsEnumerable();
        }

        private static IEnumerable<String> GetProtocol104SignalsIndex(CzgConfig2 config, String value)
        {
            // The list first holds one entry per signal whose "Client: Signal" name is wrapped by
            // InsertTemplate twice. The loop below then appends entries like those of
            // GetProtocol104Signals, wrapped once around an already wrapped name.
            var result = (from signal in config.CzgIec104ClientSettings.SelectMany(x => x.SignalsItems)
                          let nameSignalCertainClaimed = string.Format(InsertTemplate, $"{signal.ClientServer.Name}: {signal.SignalName}")
                          select string.Format(InsertTemplate, nameSignalCertainClaimed)).ToList();

            const String boolSignalType = "bool";
            const String spiFlagsTypeAnalog = "SPI";
            const String signalTypeAnalog = "VAL";

            var signals = config.CzgIec104ClientSettings.SelectMany(x => x.SignalsItems);

            var iec104Signals = signals.ToArray();
            string[] formulaNameSignals = iec104Signals.Select(x => string.Format(InsertTemplate, $"{x.ClientServer.Name}: {x.SignalName}")).ToArray();


            for (int i = 0; i < iec104Signals.Length; i++)
            {
                result.Add(string.Format(InsertTemplate, $"{formulaNameSignals[i]}: {(iec104Signals[i].TypeSignal.ToString().Equals(boolSignalType) ? spiFlagsTypeAnalog : signalTypeAnalog)}"));
                result.AddRange(iec104Signals[i].Flags.Where(x => x.Flag)
                    .Select(flagBoolSignal => string.Format(InsertTemplate, $"{formulaNameSignals[i]}: {flagBoolSignal.NameFlag}")));
            }

            // When value occurs anywhere, the result holds, for every entry, the zero-based
            // position of that entry's first occurrence. When value is absent, the result is
            // empty.
            return result.IndexOf(value) >= 0 ? result.Select(x => result.IndexOf(x).ToString()) : new List<string>();
        }


        /// <summary>
        /// Command names are wrapped and compared exactly. A match returns the zero-based position
        /// of the first equal entry, so the first command gives "0", and no match gives "".
        /// </summary>
        private static string GetIec104CommandIndex(CzgConfig2 config, string value)
        {
            var result = config.Iec104CommandList
                .Select((c) => string.Format(InsertTemplate, $"{String.Format(CultureInfo.InvariantCulture, "{0}", c.Name)}")).ToList();

            return result.Any(x => x == value) ? result.IndexOf(value).ToString() : string.Empty;

        }

        /// <summary>
        /// Bare command names from Iec104CommandList, in the same order the index lookup uses.
        /// </summary>
        private static IEnumerable<String> GetIec104ControlCommandsNames(CzgConfig2 config) =>
            config.Iec104CommandList.Select((c) => c.Name);



        private static string GetSettingTypeIndex(CzgConfig2 config, string value)
        {
            // Unlike the position lookups, this returns the Value stored on the parameter type
            // whose wrapped Name equals value. It gives "" when nothing matches or when that Value
            // is null.
            return config.LZGConfig.LimitsList.DPU_ParameterType.Values
                .FirstOrDefault(x => String.Format(InsertTemplate, String.Format(CultureInfo.InvariantCulture, "{0}", x.Name)) == value)?.Value
                ?? String.Empty;
        }

        private static IEnumerable<String> GetSettingTypeNames(CzgConfig2 config)
        {
            return config.LZGConfig.LimitsList.DPU_ParameterType.Values.Select((x) => x.Name);
        }

        /// <summary>
        /// Lazily yields each operand name as both key and value. The config is not read until
        /// enumeration starts, so a null config can only fail at that point, depending on the
        /// lister chosen.
        /// </summary>
        public static IEnumerable<KeyValuePair<String, Object>> GetCalcMeasVariablesByType(CzgConfig2 config, CalcMeasFuncTypes type)
        {
            IEnumerable<String> names = new List<String>();
            if (type == CalcMeasFuncTypes.DDTSensor) names = GetDDTSensors(config);
            if (type == CalcMeasFuncTypes.IEC61850PathForVarTable) names = GetIEC61850Attributes(config);
            if (type == CalcMeasFuncTypes.Iec103Var) names = GetIec103Var(config);
            if (type == CalcMeasFuncTypes.Iec61850MMSSignal) names = GetIec61850MMSSignal(config);
            if (type == CalcMeasFuncTypes.ModbusClient) names = GetModbusClient(config);
            if (type == CalcMeasFuncTypes.ProtectSetting) names = GetProtectSettings(config);
            if (type == CalcMeasFuncTypes.CalcMeaSetting) names = GetCalcMeaSettins(config);
            if (type == CalcMeasFuncTypes.Switch) names = GetSwitch(config);
            if (type == CalcMeasFuncTypes.Counter) names = GetCounter(config);
            if (type == CalcMeasFuncTypes.StepsCounter) names = GetChrom(config);
            if (type == CalcMeasFuncTypes.OutSA) names = GetSlOutputs(config, LogicSignalType.OUTPUT_SAIUS);
            if (type == CalcMeasFuncTypes.OutSP) names = GetSlOutputs(config, LogicSignalType.OUTPUT_SAIUS_PREPARED);
            if (type == CalcMeasFuncTypes.OutSAR) names = GetSlOutputs(config, LogicSignalType.OUTPUT_SAR);
            if (type == CalcMeasFuncTypes.OutFlex) names = GetSlOutputs(config, LogicSignalType.OUTPUT_FLEX);
            if (type == CalcMeasFuncTypes.SwitchPhase) names = GetSwitchPhase(config);
            if (type == CalcMeasFuncTypes.Bool) names = GetBool();
            // Number operands reuse the "True" and "False" list, the same as Bool.
            if (type == CalcMeasFuncTypes.Number) names = GetBool();
            if (type == CalcMeasFuncTypes.SignalIec104) names = GetProtocol104Signals(config);
            if (type == CalcMeasFuncTypes.Iec104Command) names = GetIec104ControlCommandsNames(config);
            if (type == CalcMeasFuncTypes.SettingType) names = GetSettingTypeNames(config);
            // A type that no branch handles leaves names empty, so nothing is yielded.
            foreach (var name in names)
                yield return new KeyValuePair<String, Object>(name, name);
        }

        private static String ResolveLoopLink(String sf, int lineIndex)
        {
            // Every "{CL}" placeholder becomes the given index; for example, "x{CL}+y{CL}" with 3
            // becomes "x3+y3".
            return sf.Replace("{CL}", lineIndex.ToString());
        }

        public static bool GetDetailedFormula(CzgConfig2 config, String sf, out String result,
            List<KeyValuePair<CalcMeasFuncTypes, String>> operands, Int32 calcMeasIndex = 0)
        {
            // The shared parameter counter and the user-function parameter list are reset first,
            // so values left from an earlier call cannot leak into this one.
            replaceParamIndex = 1;
            userFuncParamList.Clear();
            result = String.Empty;
            // With no config or no grammar, the method returns false and result stays empty. After
            // later failures, result may already hold intermediate text, so it should only be read
            // when true is returned.
            if (config == null) return false;
            var grammar = config.CalculatedMeasuringList.Grammar;
            if (grammar == null) return false;
            LogMessageList errors;
            ParseTree pt;
            // The formula is validated against the grammar with the chain count before expansion,
            // and the parse tree is expanded starting from its root.
            if (grammar.IsFormulaGood(sf, out errors, out pt, config.ChainList.Count))
            {
                if (GetFormulaByFuncNode(config, pt.Root, out result, operands))
                {
                    // Loop links are resolved only after expansion, so "{CL}" text produced by the
                    // expansion is also replaced with calcMeasIndex.
                    result = ResolveLoopLink(result, calcMeasIndex);
                    // The expanded text is parsed again. A failure here makes the whole call
                    // return false even though expansion succeeded.
                    if (grammar.IsFormulaGood(result, out errors, out pt, config.ChainList.Count))
                    {
                        // The final text comes from the new parse tree, not from the expanded
                        // string, so its form follows CombineFromTree.
                        result = ParserTreeAssistent.CombineFromTree(pt);
                        pt = null;
                        // Placeholders are put back last, after re-parsing, so the stored
                        // parameter text is not itself re-parsed.
                        result = ReplaceUserFuncParam(result);
                        return true;
                    }
                }
            }

            return false;
        }

        public static String EditFormula(String formula)
        {
            // A single leading quote and a single trailing quote are removed. Then
            // quote-plus-carriage-return pairs are deleted and doubled quotes become single
            // quotes.
            if (formula.StartsWith("\"", StringComparison.Ordinal)) formula = formula.Remove(0, 1);

            if (formula.EndsWith("\"", StringComparison.Ordinal)) formula = formula.Remove(formula.Length - 1);

            formula = formula.Replace("\"\r", "").Replace("\"\"", "\"");
            bool valid = false;

            // Spaces are removed outside parentheses and trimmed just inside them. Because valid
            // only records whether the last bracket seen was "(", depth is not tracked. For
            // example, "a + (b c )" becomes "a+(b c)".
            for (Int32 i = 0; i < formula.Length; i++)
            {
                int count = 0;
                switch (formula[i])
                {
                    // After "(", the run of spaces that directly follows is deleted, and spaces
                    // after it are kept until the next ")".
                    case '(':
                        valid = true;
                        while (formula[i + 1 + count] == ' ') count++;
                        formula = formula.Remove(i + 1, count);
                        break;
                    // Before ")", the run of spaces that directly precedes it is deleted, and i
                    // moves back by that count so it still points at ")".
                    case ')':
                        valid = false;
                        while (formula[i - 1 - count] == ' ') count++;
                        formula = formula.Remove(i - count, count);
                        i -= count;
                        break;
                    // Outside a bracket each space is deleted, and i is decremented so the
                    // character that slides into this slot is examined too.
                    case ' ':
                        if (!valid)
                        {
                            formula = formula.Remove(i, 1);
                            i--;
                        }
                        break;
                }
            }

            return formula;
        }

        private static String ReplaceUserFuncParam(String parseString)
        {
            var result = parseString;
            if (userFuncParamList.Any())
            {
                for (int i = 0; i < userFuncParamList.Count; i++)
                {
                    // "userFuncParam(n)" is replaced by the n-th stored parameter, counting from
                    // one. The closing parenthesis in the pattern keeps "userFuncParam(1)" from
                    // matching inside "userFuncParam(10)".
                    result = result.Replace(String.Format("userFuncParam({0})", i + 1), userFuncParamList[i]);
                }
            }
            return result;
        }

        private static LZGCalcMeasuringFunc GetFuncByName(CzgConfig2 config, String term)
        {
            // Returns the first function whose CalcVarName equals term exactly, or null when there
            // is none.
            return config.LZGConfig.CalcMeasuringFuncList.FirstOrDefault(x => x.CalcVarName == term);
        }

        /// <summary>
        /// Dispatches on the operand type. Helpers that return one string are wrapped with
        /// ToCollection, so every branch returns a sequence.
        /// </summary>
        private static IEnumerable<String> GetIndexesByValue(CzgConfig2 config, String value, CalcMeasFuncTypes type)
        {
            if (type == CalcMeasFuncTypes.DDTSensor) return GetIndexDDTSensors(config, value);
            if (type == CalcMeasFuncTypes.Iec104Command) return GetIec104CommandIndex(config, value).ToCollection();
            if (type == CalcMeasFuncTypes.SignalIec104) return GetProtocol104SignalsIndex(config, value);
            if (type == CalcMeasFuncTypes.IEC61850PathForVarTable) return GetIndexIEC61850Attributes(config, value);
            if (type == CalcMeasFuncTypes.Iec103Var) return GetIndexIec103Var(config, value);
            if (type == CalcMeasFuncTypes.Iec61850MMSSignal) return GetIndexIec61850MMSSignal(config, value);
            if (type == CalcMeasFuncTypes.ModbusClient) return GetIndexModbusClient(config, value);
            if (type == CalcMeasFuncTypes.ProtectSetting) return GetIndexProtectSettings(config, value);
            if (type == CalcMeasFuncTypes.CalcMeaSetting) return GetIndexCalcMeaSettins(config, value);
            if (type == CalcMeasFuncTypes.Switch) return GetIndexSwitch(config, value);
            if (type == CalcMeasFuncTypes.Counter) return GetIndexCounter(config, value);
            if (type == CalcMeasFuncTypes.StepsCounter) return GetIndexChrom(config, value);
            if (type == CalcMeasFuncTypes.OutSA) return GetSlOutputsIndex(config, LogicSignalType.OUTPUT_SAIUS, value).ToCollection();
            if (type == CalcMeasFuncTypes.OutSP) return GetSlOutputsIndex(config, LogicSignalType.OUTPUT_SAIUS_PREPARED, value).ToCollection();
            if (type == CalcMeasFuncTypes.OutSAR) return GetSlOutputsIndex(config, LogicSignalType.OUTPUT_SAR, value).ToCollection();
            if (type == CalcMeasFuncTypes.OutFlex) return GetSlOutputsIndex(config, LogicSignalType.OUTPUT_FLEX, value).ToCollection();
            if (type == CalcMeasFuncTypes.SwitchPhase) return GetIndexSwitchPhase(config, value);
            if (type == CalcMeasFuncTypes.Bool) return GetNumericBool(value);
            if (type == CalcMeasFuncTypes.Number) return GetNumericBool(value);
            if (type == CalcMeasFuncTypes.SettingType) return GetSettingTypeIndex(config, value).ToCollection();
            // Types with no branch give a single empty string, the same shape as an unresolved
            // lookup.
            return String.Empty.ToCollection();
        }

    }
}
