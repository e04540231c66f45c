/*
 * Writes a stage configuration to an XML file as a Config root element that holds named groups of
 * parameters with attributes such as Min, Max, Unit and Description. Save creates the document,
 * stores it and the configuration in static fields, and then calls the section writers in a fixed
 * order. Each writer appends one top-level group under the root. ExportDigitalOuts fills the
 * shared circuit list, and ExportOutageMatrix later reads it to number the output columns, so the
 * digital outputs must be exported before the matrix. XmlExt builds the elements, and its nested
 * calls are read from the innermost one outward.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml;

using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Logic;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.CZG2.Measurings;
using Melrevio.CZGLib.CZG2.Protects;
using Melrevio.CZGLib.LZG;
using LZG2 = Melrevio.CZGLib.LZG2;

namespace Melrevio.CZGLib.Export
{
    /// <summary>
    /// Класс для экспорта конфигурации ступени в xml-файл определенного формата
    /// </summary>
    public static class ExportXml
    {
        #region Поля

        /// <summary>
        /// Конфигурация ступени
        /// </summary>
        private static CzgConfig2 _conf;

        /// <summary>
        /// Документ xml 
        /// </summary>
        private static XmlDocument _doc;

        /// <summary>
        /// Корневой элемент документа xml
        /// </summary>
        private static XmlElement _config;

        /// <summary>
        /// Список всех выходных цепей
        /// </summary>
        private static List<CzgDigitalOutputBlockCircuit> _circuits;

        #endregion

        #region Константы
        /// <summary>
        /// Суффикс для имени параметра, которым задается период широтно-импульсного генератора
        /// </summary>
        public const string PulseGeneratorPeriodSuffix = "_period";

        /// <summary>
        /// Суффикс для имени параметра, которым задается ширина широтно-импульсного генератора
        /// </summary>
        public const string PulseGeneratorWidthSuffix = "_width";
        #endregion

        #region Public Methods
        /// <summary>
        /// Метод, который записывает конфигурацию ступени в определенном формате
        /// </summary>
        /// <param name="conf">Конфигурация ступени</param>
        /// <param name="fileName">Имя файла, в который необходимо произвести запись</param>
        public static void Save(CzgConfig2 conf, string fileName)
        {
            // A fresh document is created on every call, so the static fields hold only the state
            // of the latest Save.
            _doc = new XmlDocument();
            var xmlDeclaration = _doc.CreateXmlDeclaration("1.0", "UTF-8", null);
            // The document is still empty here, so root is null and InsertBefore places the
            // declaration as the first node.
            var root = _doc.DocumentElement;
            _doc.InsertBefore(xmlDeclaration, root);
            _config = XmlExt.AddAttr(_doc.CreateElement(string.Empty, "Config", string.Empty), "FileVersion", "1");
            _doc.AppendChild(_config);
            _conf = conf;

            // The order of these calls matters: ExportDigitalOuts assigns _circuits, which
            // ExportOutageMatrix reads when it writes TableOut.
            ExportCommonParams();
            ExportChains();
            ExportDigitalOuts();
            ExportProtects();
            ExportOscillParams();
            ExportCalcValuesParams();
            ExportLogicSignals();
            ExportOutageMatrix();
            _doc.Save(fileName);
        }

        private static void ExportCommonParams()
        {
            var common = XmlExt.AddGroup(_config, "Common");
            XmlExt.AddParam(common, "CzgVersion", _conf.CzgVersion.ToString());
            XmlExt.AddParam(common, "TerminalName", _conf.Client.Name);
            XmlExt.AddParam(common, "TerminalNum", _conf.Client.Num.ToString());
            XmlExt.AddParam(common, "CubicleName", _conf.Client.CubicleName);
            XmlExt.AddParam(common, "CubicleNum", _conf.Client.UniqueNum.ToString());
            XmlExt.AddParam(common, "DeliveryName", _conf.Client.DeliveryName);
            XmlExt.AddParam(common, "ProtectObject", _conf.Client.ProtectObject);
            // The settings-group count and active group are written only for a stage version of at
            // least 4.5.0.7. The active index is zero-based in the configuration and is written
            // one-based, so index 0 becomes "1".
            if (_conf.CzgVersion >= (CZGVersion)"4.5.0.7")
            {
                XmlExt.AddParam(common, "NumSettingsGroups", _conf.SettingSuiteList.Count.ToString());
                XmlExt.AddParam(common, "ActiveSettingsGroup", (_conf.SettingSuiteList.ActiveSettingsIndex + 1).ToString());
            }
        }

        /// <summary>
        /// Метод, с помощью которого происходит экспорт каналов
        /// </summary>
        private static void ExportChains()
        {
            // Each chain becomes a subgroup named by its one-based position, so the first chain is
            // group "1".
            var chainsGr = XmlExt.AddGroup(_config, "Chains");
            for (int ind = 0; ind < _conf.ChainList.Count; ind++)
            {
                var chain = _conf.ChainList[ind];
                var chainGr = XmlExt.AddAttr(XmlExt.AddGroup(chainsGr, (ind + 1).ToString()), "Name", chain.FullName);
                // The Nominal parameter carries the measuring range as Min and Max. Its Unit is
                // "А" for a current sensor input and "В" for every other input type.
                XmlExt.AddAttr(XmlExt.AddAttr(XmlExt.AddAttr(XmlExt.AddParam(chainGr, "Nominal", chain.Nominal.ToString(CultureInfo.InvariantCulture)), "Min", chain.MinMeasureValue.ToString(CultureInfo.InvariantCulture)), "Max", chain.MaxMeasureValue.ToString(CultureInfo.InvariantCulture)), "Unit", chain.SensorInputType == SensorInputType.Current ? "А" : "В");
                // The transformation ratio is written with the fixed bounds 1 to 10000, not bounds
                // taken from the chain.
                XmlExt.AddAttr(XmlExt.AddAttr(XmlExt.AddParam(chainGr, "KT", chain.Transformation.ToString(CultureInfo.InvariantCulture)), "Min", "1"), "Max", "10000");
                XmlExt.AddAttr(XmlExt.AddParam(chainGr, "Osc", chain.Oscillography ? "1" : "0"), "PossibleValues", "[0,1]");
            }
        }

        /// <summary>
        /// Writes one subgroup per output circuit, named by its one-based position in _circuits.
        /// The same positions later form the column part of the TableOut keys.
        /// </summary>
        private static void ExportDigitalOuts()
        {
            var digOuts = XmlExt.AddGroup(_config, "DigitalOuts");
            // Kept in a static field so that ExportOutageMatrix iterates the circuits in exactly
            // this order.
            _circuits = GetDigitalOuts(_conf);
            for (int ind = 0; ind < _circuits.Count; ind++)
            {
                var circuit = _circuits[ind];
                var circuit_gr = XmlExt.AddAttr(XmlExt.AddAttr(XmlExt.AddGroup(digOuts, (ind + 1).ToString()), "Name", circuit.Name), "Type", GetCircuitType(circuit));
            }
        }

        /// <summary>
        /// Collects the output circuits of every binary-output, binary in/out, switchgear-control,
        /// V-output and indication module, in that type order. Union drops a block that appears
        /// more than once. Cast throws if any of these blocks is not a CzgDigitalBlock. OfType then
        /// keeps only output circuits, so the input circuits of in/out modules are left out.
        /// </summary>
        public static List<CzgDigitalOutputBlockCircuit> GetDigitalOuts(CzgConfig2 conf)
        {
            return conf.BlockList.GetBlocksOfType(LZG2.Blocks.LzgBlockType2.Module_BinaryOutput)
                .Union(conf.BlockList.GetBlocksOfType(LZG2.Blocks.LzgBlockType2.Module_BinaryInOut))
                .Union(conf.BlockList.GetBlocksOfType(LZG2.Blocks.LzgBlockType2.Module_SwitchgearControl))
                .Union(conf.BlockList.GetBlocksOfType(LZG2.Blocks.LzgBlockType2.Module_VOutput))
                .Union(conf.BlockList.GetBlocksOfType(LZG2.Blocks.LzgBlockType2.Module_Indication))
                .Cast<CzgDigitalBlock>()
                .SelectMany(b => b.Circuits)
                .OfType<CzgDigitalOutputBlockCircuit>()
                .ToList();
        }

        /// <summary>
        /// Relay circuits map to "Relay" and indication circuits to "Led". Every other output
        /// circuit is reported as "Virtual".
        /// </summary>
        private static string GetCircuitType(CzgDigitalOutputBlockCircuit circuit)
        {
            return circuit is CzgRelayBlockCircuit ? "Relay" : circuit is CzgIndicationBlockCircuit ? "Led" : "Virtual";
        }

        /// <summary>
        /// Builds the Protects section from fixed FP and CP groups followed by one group per
        /// protection group.
        /// </summary>
        private static void ExportProtects()
        {
            var protects = XmlExt.AddGroup(_config, "Protects");
            // Protections without a group go to FP. Logic elements count for FP only when they are
            // unlinked and have a changeable setting, and they must also be either used in
            // flexible logic or not flexible.
            var idProtects = _conf.ProtectList.Where(p => p.ProtectGroup == null).ToList();
            var idLogicElements = _conf.LogicElements.Where(le => le.LinkedProtectGroup == null && le.SettingChangeable && (le.IsUseInFlexLogic || !le.IsFlex)).ToArray();

            // Both fixed groups carry the name "0", so they are told apart by their Name attribute
            // and by the ID set below, which is 1 for FP and 2 for CP.
            var fp = XmlExt.AddAttr(XmlExt.AddGroup(protects, "0"), "Name", "FP");
            var cp = XmlExt.AddAttr(XmlExt.AddGroup(protects, "0"), "Name", "CP");
            fp.SetAttribute("ID", "1");
            cp.SetAttribute("ID", "2");


            var idLogicElementsCp = _conf.LogicElementsCP.Where(le => le.LinkedProtectGroup == null && le.SettingChangeable).ToArray();
            // FP holds either the ungrouped protections or the unlinked logic elements, never
            // both. If any ungrouped protection exists, those logic elements are not written at
            // all.
            if (idProtects.Any())
            {
                for (int i = 0; i < idProtects.Count; i++)
                    ExportProtect(fp, i, idProtects[i]);
            }
            else if (idLogicElements.Any())
                ExportLogicalElements(fp, idLogicElements);

            if (idLogicElementsCp.Any())
                ExportLogicalElements(cp, idLogicElementsCp);
            // Protection groups are named from 3 upward, so the first group in ProtectGroupList
            // becomes group "3".
            for (int ind = 0; ind < _conf.ProtectGroupList.Count; ind++)
            {
                var protectGroup = _conf.ProtectGroupList[ind];
                var pgParams = XmlExt.AddAttr(XmlExt.AddGroup(protects, (ind + 3).ToString()), "Name", protectGroup.Name);
                for (int i = 0; i < protectGroup.Protects.Count; i++)
                    ExportProtect(pgParams, i, protectGroup.Protects[i]);

                // A logic element belongs to this group only when it links to this exact group
                // object. No flexible-logic filter is applied here, unlike FP.
                var logicElements = _conf.LogicElements.Where(le => ReferenceEquals(le.LinkedProtectGroup,protectGroup) && le.SettingChangeable).ToArray();
                // The LogicElements subgroup is added only when the group has at least one
                // matching element.
                if (!logicElements.Any())
                    continue;
                var le_gr = XmlExt.AddGroup(pgParams, "LogicElements");
                ExportLogicalElements(le_gr, logicElements);
            }
        }

        /// <summary>
        /// Writes one parameter per logic element that has a setting value. Each parameter carries
        /// the element code as Type, plus attributes that depend on the element kind, and always
        /// ends with Description.
        /// </summary>
        private static void ExportLogicalElements(XmlElement @params, IEnumerable<CzgLogicElement2> logicElements)
        {
            foreach (CzgLogicElement2 logicElement in logicElements.Where(el => el.SettingValue_Param != null))
            {
                // A pulse generator's main parameter gets the period suffix, because a second
                // parameter with the width suffix is written for it below.
                string paramName = logicElement is PulseGenerator ? logicElement.Name + PulseGeneratorPeriodSuffix : logicElement.Name;
                var pg_param = XmlExt.AddAttr(XmlExt.AddParam(@params, paramName, null), "Type", logicElement.ElementCode.ToString());

                switch (logicElement)
                {
                    case ProgramLining _:
                        // Program linings are written as a plain on/off value without Min, Max or
                        // Unit.
                        XmlExt.AddAttr(XmlExt.AddValue(pg_param, logicElement.SettingValue_Param, false), "PossibleValues", "[0, 1]");
                        break;
                    case PulseGenerator prGen:
                        XmlExt.AddAttr(XmlExt.AddAttr(XmlExt.AddAttr(XmlExt.AddValue(pg_param, prGen.SettingValue_Param), "Min", prGen.MinSettingValue.ToString(CultureInfo.InvariantCulture)), "Max", prGen.MaxSettingValue.ToString(CultureInfo.InvariantCulture)), "Unit", prGen.GetSettingUnit());
                        // The width parameter reuses the period's Min, Max and Unit but takes its
                        // value from PulseWidthInSeconds_Param. For example, an element named G
                        // yields the parameters G_period and G_width.
                        XmlExt.AddAttr(XmlExt.AddAttr(XmlExt.AddAttr(XmlExt.AddValue(XmlExt.AddAttr(XmlExt.AddParam(@params, prGen.Name + PulseGeneratorWidthSuffix, null), "Type", prGen.ElementCode.ToString()), prGen.PulseWidthInSeconds_Param), "Min", prGen.MinSettingValue.ToString(CultureInfo.InvariantCulture)), "Max", prGen.MaxSettingValue.ToString(CultureInfo.InvariantCulture)), "Unit", prGen.GetSettingUnit());
                        break;
                    case ChRom chRom:
                        // ChRom writes no value element. The parameter carries only NStart, the
                        // setting bounds, NMax, NMin and Unit.
                        XmlExt.AddAttr(XmlExt.AddAttr(XmlExt.AddAttr(XmlExt.AddAttr(XmlExt.AddAttr(XmlExt.AddAttr(pg_param, "NStart", chRom.NStart.ToString(CultureInfo.InvariantCulture)), "Min", chRom.MinSettingValue.ToString(CultureInfo.InvariantCulture)), "Max", chRom.MaxSettingValue.ToString(CultureInfo.InvariantCulture)), "NMax", chRom.NMax.ToString(CultureInfo.InvariantCulture)), "NMin", chRom.NMin.ToString(CultureInfo.InvariantCulture)), "Unit", chRom.GetSettingUnit());
                        break;
                    default:
                        XmlExt.AddAttr(XmlExt.AddAttr(XmlExt.AddAttr(XmlExt.AddValue(pg_param, logicElement.SettingValue_Param), "Min", logicElement.MinSettingValue.ToString(CultureInfo.InvariantCulture)), "Max", logicElement.MaxSettingValue.ToString(CultureInfo.InvariantCulture)), "Unit", logicElement.GetSettingUnit());
                        break;
                }
                XmlExt.AddAttr(pg_param, "Description", logicElement.Description);
            }
        }

        /// <summary>
        /// Writes one protection as a subgroup named p + 1. TypeId is the one-based index of its
        /// protection type. Inside it go the Enabled flag and each client-visible setting in
        /// DisplayIndex order.
        /// </summary>
        private static void ExportProtect(XmlElement pgParams, int p, CzgProtect2 @protect)
        {
            var pr_gr = XmlExt.AddAttr(XmlExt.AddAttr(XmlExt.AddAttr(XmlExt.AddGroup(pgParams, (p + 1).ToString()), "Name", @protect.Name), "TypeId", (@protect.LzgProtect.Index + 1).ToString()), "Description", @protect.Description);
            XmlExt.AddAttr(XmlExt.AddParam(pr_gr, "Enabled", @protect.ProtectEnabled ? "1" : "0"), "PossibleValues", "[0,1]");
            foreach (var setting in @protect.Settings.Where(s => s.VisibleForClient).OrderBy(s => s.DisplayIndex))
            {
                // A setting whose limit name points to an enumeration limit is exported as the
                // name of the selected value, not as a number.
                if (!string.IsNullOrEmpty(setting.LzgSetting.SettingsLimitName) && _conf.LZGConfig.LimitsList[setting.LzgSetting.SettingsLimitName] is LZG2.LzgLimitEnumWithValue limit)
                {
                    // The stored value is a one-based position in the enumeration, so a value of 2
                    // selects Values[1], the second name.
                    int setInd = (int)setting.Value - 1;
                    // For the values A and B this builds "[A,B," and trims the trailing comma,
                    // which gives "[A,B]".
                    string poss_v = limit.Values.Aggregate("[", (current, v) => current + (v.Name + ",")).TrimEnd(',') + "]";
                    XmlExt.AddAttr(XmlExt.AddAttr(XmlExt.AddParam(pr_gr, setting.Name, limit.Values[setInd].Name), "PossibleValues", poss_v), "Description", setting.Description);
                    continue;
                }
                // Every other setting is written through AddValue with its numeric Min, Max, unit
                // name and description.
                XmlExt.AddAttr(XmlExt.AddAttr(XmlExt.AddAttr(XmlExt.AddAttr(XmlExt.AddValue(XmlExt.AddParam(pr_gr, setting.Name, null), setting.Value_Param), "Min", setting.Minimum.ToString(CultureInfo.InvariantCulture)), "Max", setting.Maximum.ToString(CultureInfo.InvariantCulture)), "Unit", setting.UnitName), "Description", setting.Description);
            }
        }

        private static void ExportOscillParams()
        {
            var osc_gr = XmlExt.AddGroup(_config, "OscillParams");
            // The same maximum oscillography time serves as the upper bound of all three time
            // parameters.
            int max_osc_time = _conf.Soft.OscillographySettings.GetMaxOscillographyTime();

            // Time spans are written in seconds through XmlExt.Dstr. The pre-fault time has a
            // lower bound of 0.2 s.
            var osc_GR1 = XmlExt.AddAttr(XmlExt.AddAttr(XmlExt.AddAttr(XmlExt.AddAttr(XmlExt.AddParam(osc_gr, "TimeBeforeCrash", XmlExt.Dstr(_conf.Soft.OscillographySettings.TimeBeforeCrash.TotalSeconds)), "Min", "0.2"), "Max", max_osc_time.ToString()), "Unit", "с"), "Description", "Время предаварийной записи");
            // The maximum fault duration has a lower bound of 0.5 s.
            var osc_GR2 = XmlExt.AddAttr(XmlExt.AddAttr(XmlExt.AddAttr(XmlExt.AddAttr(XmlExt.AddParam(osc_gr, "MaximumCrashTime", XmlExt.Dstr(_conf.Soft.OscillographySettings.MaximumCrashTime.TotalSeconds)), "Min", "0.5"), "Max", max_osc_time.ToString()), "Unit", "с"), "Description", "Максимальное длительность аварии");
            var osc_GR3 = XmlExt.AddAttr(XmlExt.AddAttr(XmlExt.AddAttr(XmlExt.AddAttr(XmlExt.AddParam(osc_gr, "TimeAfterCrash", XmlExt.Dstr(_conf.Soft.OscillographySettings.TimeAfterCrash.TotalSeconds)), "Min", "0.2"), "Max", max_osc_time.ToString()), "Unit", "с"), "Description", "Время послеаварийной записи");

        }

        private static void ExportCalcValuesParams()
        {
            // Each section is added only when its list is non-empty, so an empty list leaves no
            // CalculatedValues element in the file.
            if (_conf.CalculatedMeasuringList.Any())
            {
                var calc_values_GR = XmlExt.AddGroup(_config, "CalculatedValues");
                for (int i = 0; i < _conf.CalculatedMeasuringList.Count; i++)
                {
                    CalculatedMeasuring calculatedMeasuring = _conf.CalculatedMeasuringList[i];
                    // Calculated values are numbered from 1 by their position in the list.
                    var calcVAl_param = XmlExt.AddAttr(XmlExt.AddAttr(XmlExt.AddGroup(calc_values_GR, (i + 1).ToString()), "Name", calculatedMeasuring.Name), "Description", calculatedMeasuring.MeasuringDescription);
                    XmlExt.AddAttr(XmlExt.AddParam(calcVAl_param, "Oscillography", calculatedMeasuring.Oscillography ? "1" : "0"), "PossibleValues", "[0,1]");
                    XmlExt.AddParam(calcVAl_param, "MaxValue", calculatedMeasuring.MaxValue.ToString(CultureInfo.InvariantCulture));
                    XmlExt.AddParam(calcVAl_param, "DeadBand", calculatedMeasuring.DeadBand.ToString());

                }
            }
            if (_conf.CalculatedMeasuringSettingList.Any())
            {
                var calcVAlSet_gr = XmlExt.AddGroup(_config, "CalculatedValuesSettings");
                foreach (var calculatedMeasuringSetting in _conf.CalculatedMeasuringSettingList)
                {
                    // The settings are written under their own names with bounds, unit name and
                    // the Russian text of the description.
                    XmlExt.AddAttr(XmlExt.AddAttr(XmlExt.AddAttr(XmlExt.AddAttr(XmlExt.AddValue(XmlExt.AddParam(calcVAlSet_gr, calculatedMeasuringSetting.Name, null), calculatedMeasuringSetting.Value_Param), "Min", calculatedMeasuringSetting.MinValue.ToString(CultureInfo.InvariantCulture)), "Max", calculatedMeasuringSetting.MaxValue.ToString(CultureInfo.InvariantCulture)), "Unit", calculatedMeasuringSetting.MeasuringUnit.Name), "Description", calculatedMeasuringSetting.Description.Ru);
                }
            }
        }

        /// <summary>
        /// Метод, с помощью которого происходит экспорт логических сигналов
        /// </summary>
        private static void ExportLogicSignals()
        {
            // Each matrix signal becomes a parameter named by its one-based position, with its
            // name and oscillography flag as attributes.
            var logsignals = XmlExt.AddGroup(_config, "LogicSignals");
            for (int ind = 0; ind < _conf.Matrix.ImosList.Count; ind++)
            {
                var imos = _conf.Matrix.ImosList[ind];
                var imos_gr = XmlExt.AddAttr(XmlExt.AddAttr(XmlExt.AddParam(logsignals, (ind + 1).ToString(), null), "Name", imos.Name), "Oscillography", imos.Oscillography ? "1" : "0");
            }
        }

        /// <summary>
        /// Метод, с помощью которого происходит экспорт выходной матрицы
        /// </summary>
        private static void ExportOutageMatrix()
        {
            // Writes one TableOut entry for each pair of matrix signal and output circuit that the
            // matrix does not mark as inactive only.
            var outout = XmlExt.AddGroup(_config, "TableOut");
            foreach (var imos in _conf.Matrix.ImosList)
            {
                for (int j = 0; j < _circuits.Count; j++)
                {
                    bool havingEmpty, havingActive, havingInactive;
                    bool[] outputValues;
                    // The outputs report whether the cell has empty, active or inactive entries,
                    // along with a per-position array of output values.
                    _conf.Matrix.GetMatrixValueEx(imos, _circuits[j], out havingEmpty, out havingActive, out havingInactive, 0, out outputValues);
                    // A cell with inactive entries and no empty ones is skipped, so it gets no
                    // entry in the table.
                    if (!havingEmpty && havingInactive)
                        continue;
                    // The key uses the signal's own Index plus one and the circuit's one-based
                    // position in _circuits. For example, Index 0 and the third circuit give
                    // "1:3".
                    var mtrx_key = string.Format("{0}:{1}", imos.Index + 1, j + 1);
                    var mtrx_gr = XmlExt.AddAttr(XmlExt.AddAttr(XmlExt.AddAttr(XmlExt.AddParam(outout, mtrx_key, null), "Signal", imos.Name), "Out", _circuits[j].Name), "Type", GetCircuitType(_circuits[j]));
                    // Cells that reach this point with inactive entries also have empty ones, and
                    // they are written as a single Value of "1".
                    if (havingInactive)
                        XmlExt.AddAttr(mtrx_gr, "Value", "1");
                    else
                    {
                        // Otherwise each output value becomes its own numbered attribute, so
                        // [true, false] gives Value1="1" and Value2="0".
                        for (int nn = 0; nn < outputValues.Length; nn++)
                            XmlExt.AddAttr(mtrx_gr, "Value" + (nn + 1), outputValues[nn] ? "1" : "0");
                    }
                }
            }
        }
        #endregion
    }
}
