/*
 * Builds a formula grammar from the configured calculation functions, and provides pairs of
 * helpers over the same configuration: one lists the display names of a kind of object, the other
 * maps a chosen name back to a 1-based index string. The kinds are signal chains, calculated
 * measurings, matrix rows, digital output circuits, off-matrix outputs, virtual IOs, chain groups
 * and protect measurands. Within each pair the lister and the index lookup repeat the same filter
 * predicate, so a filter change must be made in both or names listed by one will not resolve in
 * the other. A lookup that finds nothing returns an empty string, an empty sequence or "0",
 * depending on the method.
 */
using Melrevio.Common;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Chains;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.CZG2.Protects;
using Melrevio.CZGLib.CZGConceptModel.Blocks;
using Melrevio.CZGLib.LZG;
using Melrevio.CZGLib.LZG2.Blocks;
using Melrevio.CZGLib.LZG2.CalcMeasuring;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using CZG2Matrix = Melrevio.CZGLib.CZG2.Matrix;
using CZGMatrix = Melrevio.CZGLib.CZG.Matrix;

namespace Melrevio.CZGLib.CZG2.Measurings
{
    public static partial class CalcMeasServices
    {

        /// <summary>
        /// Wraps a value in double quotes when used with string.Format, and most index lookups
        /// compare the incoming value against that quoted form. Calls to
        /// InsertTemplate.Replace("\"{0}\"", x) replace the whole template, so they yield x bare,
        /// with no quotes.
        /// </summary>
        private const string InsertTemplate = "\"{0}\"";
        private const string unop = "unop";
        private const string binop = "binop";

        /// <summary>
        /// Returns null when the config, its LZGConfig or the function list is missing. Otherwise
        /// each function's CalcVarName is added with one flag per parameter, true where the
        /// parameter type is Formula; for example, parameters [Formula, other, Formula] give [true,
        /// false, true].
        /// </summary>
        public static CalculatedMeasurandFormulaGrammar GetPreparedGrammar(CzgConfig2 config)
        {
            if (config?.LZGConfig?.CalcMeasuringFuncList == null) return null;

            CalculatedMeasurandFormulaGrammar grammar = CalculatedMeasurandFormulaGrammar.GetNewInstance();
            foreach (LZGCalcMeasuringFunc func in config.LZGConfig.CalcMeasuringFuncList)
            {
                grammar.AddFunc(func.CalcVarName, func.Parameters.Select((x) => (x == CalcMeasFuncTypes.Formula)).ToList());
            }

            // The parser is initialised only after every function has been added, so it is built
            // from the complete function set.
            grammar.InitParser();

            return grammar;
        }

        /// <summary>
        /// Lists current chains that are pure DC, or DC_AC with HarmonicForCreatingVector equal to
        /// 0.
        /// </summary>
        private static IEnumerable<string> GetDCChain(CzgConfig2 config)
        {
            return from ch in config.ChainList
                    where ch.SensorInputType == SensorInputType.Current
                    where ch.SensorInputMode == InputSensorMode.DC || (ch.SensorInputMode == InputSensorMode.DC_AC && ch.HarmonicForCreatingVector == 0)
                    select ch.FullName;
        }

        /// <summary>
        /// Uses the same filter as GetDCChain but matches the quoted FullName and returns Index +
        /// 1; a chain with Index 4 and FullName Ia, looked up with "\"Ia\"", gives "5".
        /// </summary>
        private static string GetIndexDCChain(CzgConfig2 config, string value)
        {
            CzgChain2 chain = config.ChainList
                .Where(ch => ch.SensorInputType == SensorInputType.Current && string.Format(InsertTemplate, ch.FullName) == value)
                .Where(ch => ch.SensorInputMode == InputSensorMode.DC || (ch.SensorInputMode == InputSensorMode.DC_AC && ch.HarmonicForCreatingVector == 0))
                .FirstOrDefault();

            return chain != null ? (chain.Index + 1).ToString() : string.Empty;
        }


        /// <summary>
        /// Same rule as GetDCChain, applied to voltage chains.
        /// </summary>
        private static IEnumerable<string> GetDVChain(CzgConfig2 config)
        {
            return from ch in config.ChainList
                   where ch.SensorInputType == SensorInputType.Voltage
                   where ch.SensorInputMode == InputSensorMode.DC || (ch.SensorInputMode == InputSensorMode.DC_AC && ch.HarmonicForCreatingVector == 0)
                   select ch.FullName;
        }

        /// <summary>
        /// Voltage counterpart of GetIndexDCChain, with the same quoting and 1-based result.
        /// </summary>
        private static string GetIndexDVChain(CzgConfig2 config, string value)
        {
            CzgChain2 chain = config.ChainList
                .Where(ch => ch.SensorInputType == SensorInputType.Voltage && string.Format(InsertTemplate, ch.FullName) == value)
                .Where(ch => ch.SensorInputMode == InputSensorMode.DC || (ch.SensorInputMode == InputSensorMode.DC_AC && ch.HarmonicForCreatingVector == 0))
                .FirstOrDefault();

            return chain != null ? (chain.Index + 1).ToString() : string.Empty;
        }

        /// <summary>
        /// Lists current chains in Phase-mode groups that are AC, or DC_AC with a nonzero
        /// HarmonicForCreatingVector.
        /// </summary>
        private static IEnumerable<string> GetPhaseACChain(CzgConfig2 config)
        {
            return from ch in config.ChainList
                    where ch.SensorInputMode == InputSensorMode.AC || (ch.SensorInputMode == InputSensorMode.DC_AC && ch.HarmonicForCreatingVector > 0)
                    where ch.SensorInputType == SensorInputType.Current
                    where ch.ChainGroup.ChainMode == CzgChainMode.Phase
                    select ch.FullName;
        }

        /// <summary>
        /// Repeats the GetPhaseACChain filter in a single predicate, adding the quoted FullName
        /// match.
        /// </summary>
        private static string GetIndexPhaseACChain(CzgConfig2 config, string value)
        {
            CzgChain2 chain = config.ChainList.FirstOrDefault(ch => 
                (ch.SensorInputMode == InputSensorMode.AC || (ch.SensorInputMode == InputSensorMode.DC_AC && ch.HarmonicForCreatingVector > 0))
                && ch.SensorInputType == SensorInputType.Current
                && ch.ChainGroup.ChainMode == CzgChainMode.Phase
                && string.Format(InsertTemplate, ch.FullName) == value);

            return chain != null ? (chain.Index + 1).ToString() : string.Empty;
        }

        /// <summary>
        /// Only pure AC current chains in Linear groups qualify here, so DC_AC chains are not
        /// listed, unlike the voltage variant GetLinearAVChain.
        /// </summary>
        private static IEnumerable<string> GetLinearACChain(CzgConfig2 config)
        {
            return config.ChainList.Where(ch => ch.SensorInputMode == InputSensorMode.AC && ch.SensorInputType == SensorInputType.Current && ch.ChainGroup.ChainMode == CzgChainMode.Linear)
                .Select(ch => ch.FullName);
        }

        /// <summary>
        /// Must stay in step with GetLinearACChain, with pure AC only and no DC_AC branch.
        /// </summary>
        private static string GetIndexLinearACChain(CzgConfig2 config, string value)
        {
            CzgChain2 chain = config.ChainList.FirstOrDefault(ch => ch.SensorInputMode == InputSensorMode.AC && ch.SensorInputType == SensorInputType.Current && ch.ChainGroup.ChainMode == CzgChainMode.Linear
                                                                                    && string.Format(InsertTemplate, ch.FullName) == value);

            return chain != null ? (chain.Index + 1).ToString() : string.Empty;
        }

        /// <summary>
        /// Voltage chains in Phase-mode groups, selected by the same AC or DC_AC harmonic rule as
        /// GetPhaseACChain.
        /// </summary>
        private static IEnumerable<string> GetPhaseAVChain(CzgConfig2 config)
        {
            return from ch in config.ChainList
                   where ch.SensorInputMode == InputSensorMode.AC || (ch.SensorInputMode == InputSensorMode.DC_AC && ch.HarmonicForCreatingVector > 0)
                   where ch.SensorInputType == SensorInputType.Voltage
                   where ch.ChainGroup.ChainMode == CzgChainMode.Phase
                   select ch.FullName;
        }

        private static string GetIndexPhaseAVChain(CzgConfig2 config, string value)
        {
            CzgChain2 chain = config.ChainList.FirstOrDefault(ch =>
                (ch.SensorInputMode == InputSensorMode.AC || (ch.SensorInputMode == InputSensorMode.DC_AC && ch.HarmonicForCreatingVector > 0))
                && ch.SensorInputType == SensorInputType.Voltage
                && ch.ChainGroup.ChainMode == CzgChainMode.Phase
                && string.Format(InsertTemplate, ch.FullName) == value);

            return chain != null ? (chain.Index + 1).ToString() : string.Empty;
        }

        /// <summary>
        /// Accepts DC_AC chains with a nonzero harmonic as well as pure AC.
        /// </summary>
        private static IEnumerable<string> GetLinearAVChain(CzgConfig2 config)
        {
            return from ch in config.ChainList
                   where ch.SensorInputMode == InputSensorMode.AC || (ch.SensorInputMode == InputSensorMode.DC_AC && ch.HarmonicForCreatingVector > 0)
                   where ch.SensorInputType == SensorInputType.Voltage
                   where ch.ChainGroup.ChainMode == CzgChainMode.Linear
                   select ch.FullName;
        }

        private static string GetIndexLinearAVChain(CzgConfig2 config, string value)
        {
            CzgChain2 chain = config.ChainList.FirstOrDefault(ch =>
                (ch.SensorInputMode == InputSensorMode.AC || (ch.SensorInputMode == InputSensorMode.DC_AC && ch.HarmonicForCreatingVector > 0))
                && ch.SensorInputType == SensorInputType.Voltage
                && ch.ChainGroup.ChainMode == CzgChainMode.Linear
                && string.Format(InsertTemplate, ch.FullName) == value);

            return chain != null ? (chain.Index + 1).ToString() : string.Empty;
        }


        /// <summary>
        /// Null propagation means a missing config or list returns null, not an empty sequence.
        /// </summary>
        public static IEnumerable<string> GetCalcMeasure(CzgConfig2 config)
        {
            return config?.CalculatedMeasuringList?.Select((cm) => cm.Name);
        }

        /// <summary>
        /// Matches by quoted Name and returns Index + 1, or an empty string when nothing matches.
        /// </summary>
        private static string GetIndexCalcMeasure(CzgConfig2 config, string value)
        {
            CalculatedMeasuring cm = config.CalculatedMeasuringList.FirstOrDefault((x) => string.Format(InsertTemplate, x.Name) == value);

            return cm == null ? string.Empty : (cm.Index + 1).ToString();
        }


        /// <summary>
        /// Lists FSAddress only for matrix rows whose Imos is not a CP signal.
        /// </summary>
        private static IEnumerable<string> GetDiscreteInput(CzgConfig2 config)
        {
            return config.Matrix.Where(x => !x.Imos.IsCPSignal).Select(x => x.Imos.FSAddress);
        }

        private static string GetIndexDiscreteInput(CzgConfig2 config, string value)
        {
            // The result is this row's position within the filtered list, not Imos.Index. If only
            // matrix rows 0 and 2 are non-CP, matching row 2 returns "2".
            List<CzgMatrixRow2> rows = config.Matrix.Where(x => !x.Imos.IsCPSignal).ToList();

            // A row matches on its quoted FSAddress, its Ru, En or Es FSAddress_Param text,
            // "FSAddress:Name", or FSAddress_Param.OldValue. Every test is an OR, so the placement
            // of the brackets does not change the result.
            CzgMatrixRow2 row = rows
                .FirstOrDefault(x => (string.Format(InsertTemplate, x.Imos.FSAddress) == value
                                      || string.Format(InsertTemplate, x.Imos.FSAddress_Param.Ru) == value 
                                      || string.Format(InsertTemplate, x.Imos.FSAddress_Param.En) == value
                                      || string.Format(InsertTemplate, x.Imos.FSAddress_Param.Es) == value
                                      || string.Format(InsertTemplate, x.Imos.FSAddress + ":" + x.Imos.Name) == value)
                                      || string.Format(InsertTemplate, x.Imos.FSAddress_Param.OldValue) == value);

            return row != null ? (rows.IndexOf(row) + 1).ToString() : string.Empty;
        }

        /// <summary>
        /// Starts with the bare text NONE, then yields the FSAddress of every matrix row, including
        /// CP signals.
        /// </summary>
        private static IEnumerable<string> GetDiscreteInputWithDefault(CzgConfig2 config)
        {
            yield return InsertTemplate.Replace("\"{0}\"", "NONE");
            foreach (CzgMatrixRow2 row in config.Matrix)
            {
                yield return row.Imos.FSAddress;
            }
        }

        private static string GetIndexDiscreteInputWithDefault(CzgConfig2 config, string value)
        {
            // Every candidate string here is quoted, so the bare NONE entry never matches and
            // falls through to "0".
            CzgMatrixRow2 row = config.Matrix
                .FirstOrDefault(x => (string.Format(InsertTemplate, x.Imos.FSAddress) == value
                                        || string.Format(InsertTemplate, x.Imos.FSAddress + ":" + x.Imos.Name) == value)
                                        || string.Format(InsertTemplate, x.Imos.FSAddress_Param.OldValue) == value);

            // Unlike GetIndexDiscreteInput, this returns Imos.Index + 1 and uses "0" rather than
            // an empty string for no match.
            return row != null ? (row.Imos.Index + 1).ToString() : "0";
        }

        /// <summary>
        /// Yields NONE, then one "Block: Circuit" entry for each output buffer circuit of each
        /// digital output block, formatted with the current culture and left unquoted by Replace.
        /// </summary>
        private static IEnumerable<string> GetOutputBlockCulture(CzgConfig2 config)
        {
            yield return InsertTemplate.Replace("\"{0}\"", "NONE");
            foreach (CzgDigitalBlock block in config.BlockList.GetDigitalOutputsBlocks)
            {
                foreach (CzgDigitalBlockCircuit circuit in block.OutputBufferCircuits)
                {
                    yield return InsertTemplate.Replace("\"{0}\"", string.Format(CultureInfo.CurrentCulture, "{0}: {1}", block.Name, circuit.Name));
                }
            }
        }

        /// <summary>
        /// Compares value with the quoted "Block: Circuit" text, checking blocks in order, and
        /// hands the first matching circuit to GetOutputNum.
        /// </summary>
        private static string GetIndexOutputBlockCulture(CzgConfig2 config, string value)
        {
            foreach (CzgDigitalBlock block in config.BlockList.GetDigitalOutputsBlocks)
            {
                CzgDigitalBlockCircuit circuit = block.OutputBufferCircuits
                    .FirstOrDefault(c => value == string.Format(InsertTemplate, string.Format(CultureInfo.CurrentCulture, "{0}: {1}", block.Name, c.Name)));

                if (circuit != null)
                {
                    return GetOutputNum(config, circuit);
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Entries number the off-matrix outputs from 1 and pad ShortName plus a colon to five
        /// characters. With i = 0, ShortName K1 and Name Trip, the entry is "1: K1:   Trip". Only
        /// NONE is yielded when the component is absent.
        /// </summary>
        private static IEnumerable<string> GetOutputMatrixOff(CzgConfig2 config)
        {
            yield return InsertTemplate.Replace("\"{0}\"", "NONE");
            CZGMatrix.CZGOffMatrix matrix = config.GetComponent<CZGMatrix.CZGOffMatrix>();
            if (matrix != null)
            {
                for (int i = 0; i < matrix.Count; i++)
                {
                    yield return InsertTemplate.Replace("\"{0}\"", string.Format(CultureInfo.CurrentCulture, "{0}: {1, -5} {2}", i + 1, matrix[i].ShortName + ":", matrix[i].Name));
                }
            }
        }

        private static string GetIndexOutputMatrixOff(CzgConfig2 config, string value)
        {
            CZGMatrix.CZGOffMatrix matrix = config.GetComponent<CZGMatrix.CZGOffMatrix>();
            if (matrix != null)
            {
                for (int i = 0; i < matrix.Count; i++)
                {
                    CZGMatrix.CZGOffMatrixOutput output = matrix[i];
                    // An output matches only when the quoted text built the same way is equal to
                    // value and the output has at least one block circuit. Only the first circuit
                    // is used for numbering.
                    if (value == string.Format(InsertTemplate, string.Format(CultureInfo.CurrentCulture, "{0}: {1, -5} {2}", (i + 1), output.ShortName + ":", output.Name))
                        && output.BlockCircuits.Any())
                    {
                        return GetOutputNum(config, output.BlockCircuits[0] as CzgDigitalBlockCircuit);
                    }
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Numbers a circuit across DigitalOutputCircuitBlockList, whose blocks may differ from
        /// GetDigitalOutputsBlocks, and returns an empty string when no block holds the circuit.
        /// </summary>
        private static string GetOutputNum(CzgConfig2 config, CzgDigitalBlockCircuit circuit)
        {
            ReadOnlyCollection<CzgDigitalBlock> IOBlocks = config.BlockList.DigitalOutputCircuitBlockList;
            CzgDigitalBlock block = IOBlocks.FirstOrDefault(b => b.OutputBufferCircuits.Contains(circuit));
            // Sums OutputsWordsCount over the blocks that come before the owning block, found by
            // reference, and shifts it left by 4 (times 16). It then adds OutputIndex + 1:
            // preceding blocks of 1 and 2 words with OutputIndex 5 give 3 × 16 + 5 + 1 = 54.
            return block == null ? string.Empty : (((IOBlocks.TakeWhile(b => !ReferenceEquals(b, block)).Sum(b => b.OutputsWordsCount)) << 4) + circuit.OutputIndex + 1).ToString();
        }

        /// <summary>
        /// Yields NONE, then "n:Name" for each virtual IO, with n counted from 1 and no quotes.
        /// </summary>
        private static IEnumerable<string> GetGooseIn(CzgConfig2 config)
        {
            yield return InsertTemplate.Replace("\"{0}\"", "NONE");

            for (int i = 0; i < config.VirtualIos.Count; i++)
            {
                yield return InsertTemplate.Replace("\"{0}\"", string.Format("{0}:{1}", i + 1, config.VirtualIos[i].Name));
            }
        }

        /// <summary>
        /// Compares value with the same unquoted "n:Name" text. Because n is part of the text, at
        /// most one position can match, and that position is yielded.
        /// </summary>
        private static IEnumerable<string> GetIndexGooseIn(CzgConfig2 config, string value)
        {
            for (int i = 0; i < config.VirtualIos.Count; i++)
            {
                if (value == InsertTemplate.Replace("\"{0}\"", string.Format("{0}:{1}", i + 1, config.VirtualIos[i].Name)))
                {
                    yield return (i + 1).ToString();
                }
            }
        }

        /// <summary>
        /// Returns distinct group names, so a group with three qualifying chains appears once.
        /// Group size is not checked here.
        /// </summary>
        private static IEnumerable<string> Get3PhaseChain(CzgConfig2 config, SensorInputType sensorInputType, CzgChainMode chainMode)
        {
            return config.ChainList
                .Where((CzgChain2 ch) => (ch.SensorInputMode == InputSensorMode.AC || (ch.SensorInputMode == InputSensorMode.DC_AC && ch.HarmonicForCreatingVector > 0))
                                                && ch.SensorInputType == sensorInputType
                                                && ch.ChainGroup.ChainMode == chainMode).Select(ch => ch.ChainGroup.Name)
                .Distinct();
        }

        /// <summary>
        /// Takes the first chain whose group has exactly three chains and Phase mode, where the
        /// group's quoted Name or quoted OldValue equals value. There is no sensor type or mode
        /// filter.
        /// </summary>
        private static IEnumerable<string> GetIndexPhaseChain(CzgConfig2 config, string value)
        {
            CzgChain2 chain = config
                .ChainList
                    .Where((CzgChain2 ch) => ch.ChainGroup.Chains.Count == 3
                            && ch.ChainGroup.ChainMode == CzgChainMode.Phase
                            && (string.Format(CultureInfo.InvariantCulture, InsertTemplate, ch.ChainGroup.Name) == value
                                    || string.Format(CultureInfo.InvariantCulture, InsertTemplate, ch.ChainGroup.Name_Param.OldValue) == value))
                    .FirstOrDefault();

            // Returns the 1-based indices of all chains in the matched group, in group order and
            // formatted with the invariant culture, or an empty list when nothing matches.
            return chain == null ? new List<string>() : chain.ChainGroup.Chains.Select((CzgChain2 x) => (x.Index + 1).ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Checks DC-qualifying chains of any sensor type in Linear groups against the bare
        /// FullName, and yields Index + 1 for every chain that matches, not just the first.
        /// </summary>
        private static IEnumerable<string> GetIndexLinearChain(CzgConfig2 config, string value)
        {
            foreach (CzgChain2 chain in config.ChainList.Where((CzgChain2 ch) => (ch.SensorInputMode == InputSensorMode.DC || (ch.SensorInputMode == InputSensorMode.DC_AC && ch.HarmonicForCreatingVector == 0))
                                                                                 && ch.ChainGroup.ChainMode == CzgChainMode.Linear))
            {
                if (value == InsertTemplate.Replace("\"{0}\"", chain.FullName))
                {
                    yield return (chain.Index + 1).ToString();
                }
            }
        }

        /// <summary>
        /// Builds "Protect:Measurand" pairs, so a protect without calculated measurands contributes
        /// nothing.
        /// </summary>
        private static IEnumerable<string> GetProtect(CzgConfig2 config) 
        {
            return config.ProtectList
                    .Where((CzgProtect2 x) => x.CalculatedMeasurands.Any())
                    .SelectMany((CzgProtect2 x) => x.CalculatedMeasurands.Select((CzgProtectCalculatedMeasurand c) => x.Name + ":" + c.Name));
        }

        private static IEnumerable<string> GetIndexProtect(CzgConfig2 config, string value)
        {
            // Matches the bare protect name alone, not the "Protect:Measurand" text that
            // GetProtect lists.
            CzgProtect2 protect = config.ProtectList.FirstOrDefault((CzgProtect2 x) => value == InsertTemplate.Replace("\"{0}\"", x.Name));

            if (protect == null)
            {
                yield break;
            }

            // Yields the positions 1 to Count of the protect's calculated measurands; an unmatched
            // protect yields an empty sequence.
            for (int i = 0; i < protect.CalculatedMeasurands.Count; i++)
            {
                yield return (i + 1).ToString();
            }
        }
    }
}
