/*
 * Loads an XML settings file and writes its values straight into an existing CzgConfig2, one
 * section at a time: chains, protections with their logic elements, oscillography times,
 * calculated-value settings, logic-signal oscillography flags and the output matrix. Import puts
 * the config, the document and the root Config element into static fields that every section
 * method reads, so two imports must not run at the same time. A section whose node is missing is
 * skipped without a message. Problems with single items are added to a message list, and the
 * import goes on; the list is returned to the caller. In the chain and oscillography sections, a
 * rejected value leaves the current setting unchanged.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Chains;
using Melrevio.CZGLib.CZG2.Logic;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.CZG2.Protects;
using Melrevio.CZGLib.LZG2;
using Melrevio.CZGLib.Properties;

namespace Melrevio.CZGLib.Export
{
    public static class ImportXml 
    {
        /// <summary>
        /// Set by Import and read by every section method.
        /// </summary>
        private static CzgConfig2 _conf;
        private static XmlDocument _doc;
        private static XmlElement _config;
        
        /// <summary>
        /// Lower bounds in seconds for the oscillography times, used only when the LZG limits list
        /// has no matching entry.
        /// </summary>
        private const double DefaultMinTimeBeforeCrash = 0.2;
        private const double DefaultMinTimeAfterCrash = 0.2;
        private const double DefaultMinCrashTime = 0.5;
        
        /// <summary>
        /// XmlDocument.Load throws on a missing file or malformed XML, and that exception is not
        /// caught here. Sections already imported stay written into the config even if a later
        /// section throws.
        /// </summary>
        public static List<string> Import(CzgConfig2 conf, string fileName)
        {
            _conf = conf;
            var msgList = new List<string>();
            _doc = new XmlDocument();
            _doc.Load(fileName);
            // The document's children can include the XML declaration and comments, so only
            // element nodes are checked; the root element must be named exactly "Config".
            _config = _doc.ChildNodes.OfType<XmlElement>().FirstOrDefault(e => e.Name == "Config");
            if (_config == null)
            {
                msgList.Add(Resources.ConfigElementNotFount);
                return msgList;
            }
            
            ImportChains(msgList);
            ImportProtects(msgList);
            ImportOscillParams(msgList);
            ImportCalcValuesParams(msgList);
            ImportLogicSignalsParams(msgList);
            ImportMatrixOut(msgList);
            return msgList;
        }

        /// <summary>
        /// Chain i of the config is matched to the child with id i+1, and its Name attribute must
        /// equal the chain's FullName. A missing node is reported by number, a name mismatch by
        /// name.
        /// </summary>
        private static void ImportChains(ICollection<string> msgList)
        {
            XmlElement chainRootNode = _config.GetNodeWithId("Chains");
            if (chainRootNode == null) return;
            for (int i = 0; i < _conf.ChainList.Count; i++)
            {
                CzgChain2 chain = _conf.ChainList[i];
                XmlElement chainNode = chainRootNode.GetNodeWithId((i + 1).ToString());
                if (chainNode == null) msgList.Add(string.Format(Resources.ChainNotFound, i + 1));
                else if (chainNode.Attributes["Name"].Value != chain.FullName)
                {
                    msgList.Add(string.Format(Resources.ChainNotFound, chain.FullName));
                }
                else
                {
                    // Both Nominal and KT must be present, otherwise the chain is left untouched,
                    // including its Osc flag. With AllowThousands and the invariant culture,
                    // "1,000.5" parses as 1000.5.
                    if (chainNode.GetParamValue("Nominal", "") != null && chainNode.GetParamValue("KT", "") != null)
                    {
                        bool nominalParsed = double.TryParse(chainNode.GetParamValue("Nominal", ""),
                            NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out double nominal);
                        // The nominal must lie within the chain's own measuring range; outside it,
                        // the old nominal is kept and a message is added.
                        if (nominalParsed && nominal >= chain.MinMeasureValue && nominal <= chain.MaxMeasureValue)
                            chain.Nominal = nominal;
                        else msgList.Add(string.Format(Resources.ChainNominalNotValid, i + 1));
                        bool ktParsed = double.TryParse(chainNode.GetParamValue("KT", ""),
                            NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out double kt);
                        // KT is accepted from 1 to 10000 inclusive, so "0.5" is rejected and "100"
                        // is stored.
                        if (ktParsed && kt >= 1 && kt <= 10000)
                            chain.Transformation = kt;
                        else msgList.Add(string.Format(Resources.ChainKTNotValid, i + 1));
                        // Only the text "1" turns oscillography on; any other value, or an absent
                        // Osc, turns it off.
                        chain.Oscillography = chainNode.GetParamValue("Osc", "") == "1";
                    }
                }
            }
        }

        /// <summary>
        /// Under Protects, node "1" holds protections and logic elements that belong to no group,
        /// node "2" holds the LogicElementsCP values, and the protection group at index i is read
        /// from node i+3.
        /// </summary>
        private static void ImportProtects(ICollection<string> msgList)
        {
            var protectsRootNode = _config.GetNodeWithId("Protects");
            if (protectsRootNode == null) return;
            // Only changeable logic elements outside any group are taken, and flex elements only
            // when they are used in flex logic.
            var logicElements = _conf.LogicElements.Where(le => le.LinkedProtectGroup == null && le.SettingChangeable && (le.IsUseInFlexLogic || !le.IsFlex)).ToArray();
            var logicElementsCp = _conf.LogicElementsCP.Where(le => le.LinkedProtectGroup == null && le.SettingChangeable).ToArray();
            var protectsWithoutGroup = _conf.ProtectList.Where(p => p.ProtectGroup == null).ToList();
            var protectsRootNode1 = protectsRootNode.GetNodeWithId("1");
            var protectsRootNode2 = protectsRootNode.GetNodeWithId("2");
            // Ungrouped logic elements are read only when there are no ungrouped protections; when
            // both exist, only the protections are imported from node 1.
            if (protectsWithoutGroup.Any())
            {
                // A missing node 1 is reported with an empty id.
                if(protectsRootNode1 == null)
                    msgList.Add(string.Format(Resources.ProtectNotFound, string.Empty));
                else
                    for (int i = 0; i < protectsWithoutGroup.Count; i++)
                        ImportProtect(msgList, protectsRootNode1, i, protectsWithoutGroup[i]);
            }
            else
            {
                SetLogicElementsWithoutGroupParam(logicElements, protectsRootNode, protectsRootNode1, msgList);
                SetLogicElementsWithoutGroupParam(logicElementsCp, protectsRootNode, protectsRootNode2, msgList);
            }

            for (int i = 0; i < _conf.ProtectGroupList.Count; i++)
            {
                CzgProtectGroup protectGroup = _conf.ProtectGroupList[i];
                // Example: the first group is read from node "3" and the second from node "4"; the
                // node's Name attribute must match the group's Name.
                XmlElement protectGroupNode = protectsRootNode.GetNodeWithId((i + 3).ToString());
                if (protectGroupNode == null) msgList.Add(string.Format(Resources.ProtectNotFound, i + 3));
                else if (protectGroupNode.Attributes["Name"].Value != protectGroup.Name)
                {
                    msgList.Add(string.Format(Resources.ProtectNotFound, protectGroup.Name));
                }
                else
                {
                    for (int ip = 0; ip < protectGroup.Protects.Count; ip++)
                    {
                        CzgProtect2 protect = protectGroup.Protects[ip];
                        ImportProtect(msgList, protectGroupNode, ip, protect);
                    }

                    // Logic elements linked to this group are read from the group node's
                    // LogicElements child; a group with no such elements needs no such child.
                    var linkedLogicElements = _conf.LogicElements.Where(le =>
                        le.LinkedProtectGroup == protectGroup && le.SettingChangeable).ToArray();
                    if (!linkedLogicElements.Any()) continue;

                    var logicElementsNode = protectGroupNode.GetNodeWithId("LogicElements");
                    if (logicElementsNode == null)
                    {
                        msgList.Add(string.Format(Resources.LogicElementsNodeNotFound, protectGroupNode.Name));
                        continue;
                    }

                    // Elements without a setting parameter are skipped. Each remaining element
                    // that fails is reported with the XML element's tag name, and the next element
                    // is still read.
                    foreach (var le in linkedLogicElements.Where(el => el.SettingValue_Param != null))
                    {
                        try
                        {
                            logicElementsNode.GetParamValueG(le.Name, le.SettingValue_Param,
                                le.MinSettingValue,
                                le.MaxSettingValue);
                        }
                        catch (Exception)
                        {
                            msgList.Add(string.Format(Resources.LogicElementsParamNotFound, protectGroupNode.Name,
                                le.Name));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Values are read from param. protectsNode only supplies the tag name for error messages.
        /// Each element is handled in its own try block, so one failure does not stop the rest.
        /// </summary>
        private static void SetLogicElementsWithoutGroupParam(IEnumerable<CzgLogicElement2> logicElements, XmlElement protectsNode, XmlElement param,
            ICollection<string> msgList)
        {
            foreach (var le in logicElements.Where(el => el.SettingValue_Param != null))
            {
                try
                {
                    switch (le)
                    {
                        // A pulse generator stores two values, read from parameters named after
                        // the element with "_period" and "_width" appended.
                        case PulseGenerator pulseGenerator:
                            param.GetParamValueG(le.Name + "_period", le.SettingValue_Param,
                                le.MinSettingValue,
                                le.MaxSettingValue);
                            // The width is checked against the element's own setting limits, the
                            // same ones used for the period.
                            param.GetParamValueG(le.Name + "_width", pulseGenerator.PulseWidthInSeconds_Param, le.MinSettingValue,
                                le.MaxSettingValue);
                            break;
                        // A ChRom takes its start, minimum and maximum values together; a false
                        // result is reported with the element's limits.
                        case ChRom chRom:
                            if (!param.SetCHromParamAttributes(le.Name, chRom.NStart_Param, chRom.NMin_Param,
                                chRom.NMax_Param, le.MinSettingValue, le.MaxSettingValue))
                            {
                                msgList.Add(string.Format(Resources.ErrorWhenImportingCHromFromXML, chRom.Name, chRom.MinSettingValue, chRom.MaxSettingValue));
                            }
                            break;
                        default:
                            param.GetParamValueG(le.Name, le.SettingValue_Param,
                                le.MinSettingValue,
                                le.MaxSettingValue);
                            break;
                    }
                }
                catch (Exception)
                {
                    msgList.Add(string.Format(Resources.LogicElementsParamNotFound, protectsNode.Name,
                        le.Name));
                }
            }
        }

        /// <summary>
        /// p is the protection's zero-based position in its list, so the unit node id is p+1. The
        /// node's Name attribute must equal the protection's Name.
        /// </summary>
        private static void ImportProtect(ICollection<string> msgList, XmlElement protectGroupNode, int p, CzgProtect2 protect)
        {
            XmlElement protectUnitNode = protectGroupNode.GetNodeWithId((p + 1).ToString());
            if (protectUnitNode == null)
                msgList.Add(string.Format(Resources.ProtectUnitNotFound, p + 1));
            else if (protectUnitNode.Attributes["Name"].Value != protect.Name)
            {
                msgList.Add(string.Format(Resources.ProtectUnitNotFound, protect.Name));
            }
            else
            {
                // The protection is enabled only when Enabled is the text "1"; any other value, or
                // no value, disables it.
                protect.ProtectEnabled = protectUnitNode.GetParamValue("Enabled", "") == "1";
                // Only settings visible to the client are read, in DisplayIndex order. Each
                // setting is handled on its own, so a failure is reported and the next setting is
                // still read.
                foreach (var s in protect.Settings.Where(s => s.VisibleForClient).OrderBy(s => s.DisplayIndex))
                {
                    try
                    {
                        // A setting tied to an enumeration limit is written in the file as the
                        // value's name and stored as its 1-based position in the list.
                        if (!string.IsNullOrEmpty(s.LzgSetting.SettingsLimitName) && _conf.LZGConfig.LimitsList[s.LzgSetting.SettingsLimitName] is LzgLimitEnumWithValue limit)
                        {
                            string pval = protectUnitNode.GetParamValue(s.Name, "");
                            // Example: with values [A, B, C] and text "B", the position is 1 and
                            // the stored value is 2. An unknown name is not found, the position is
                            // -1, the result is 0, and a message is added.
                            int i = limit.Values.IndexOf(limit.Values.Find(ev => ev.Name == pval)) + 1;
                            if (i > 0)
                                s.Value = i;
                            else msgList.Add(string.Format(Resources.ProtectSettingNotValid, s.Name));
                        }
                        else
                        {
                            // A numeric setting is read within its minimum and maximum, and its
                            // nominal-based value is then recomputed from the new Value so the two
                            // agree.
                            protectUnitNode.GetParamValueG(s.Name, s.Value_Param, s.Minimum, s.Maximum);
                            s.SetCzgParameterValue(s.NominalValue_Param, s.ValueInNominal(s.Value));
                        }
                    }
                    catch (Exception)
                    {
                        msgList.Add(string.Format(Resources.ProtectSettingsImportError, protect.Name, s.Name));
                    }
                }
            }
        }

        /// <summary>
        /// Reads three times in seconds. Each must be at least its LZG limit minimum (or the
        /// default constant) and at most the current maximum oscillography time, and their sum must
        /// not exceed that maximum.
        /// </summary>
        private static void ImportOscillParams(ICollection<string> msgList)
        {
            XmlElement oscillParamsRootNode = _config.GetNodeWithId("OscillParams");
            if (oscillParamsRootNode == null) return;
            var oscillograms = _conf.Soft.OscillographySettings;
            var lzgLimitsList = _conf.LZGConfig.LimitsList;

            try
            {
                double currentMaxOscillographyTime = oscillograms.GetMaxOscillographyTime();
                // A missing or non-numeric value makes double.Parse throw; the catch below turns
                // that into a message.
                var timeBeforeCrash = double.Parse(oscillParamsRootNode.GetParamValue("TimeBeforeCrash", ""), CultureInfo.InvariantCulture);
                var maximumCrashTime = double.Parse(oscillParamsRootNode.GetParamValue("MaximumCrashTime", ""), CultureInfo.InvariantCulture);
                var timeAfterCrash = double.Parse(oscillParamsRootNode.GetParamValue("TimeAfterCrash", ""), CultureInfo.InvariantCulture);
                
                if (timeBeforeCrash < (lzgLimitsList.Soft_Oscill_0?.Min ?? DefaultMinTimeBeforeCrash) || timeBeforeCrash > currentMaxOscillographyTime)
                    throw new ArgumentOutOfRangeException(nameof(timeBeforeCrash), "TimeBeforeCrash out of range");
                if (maximumCrashTime < (lzgLimitsList.Soft_Oscill_1?.Min ?? DefaultMinCrashTime) || maximumCrashTime > currentMaxOscillographyTime)
                    throw new ArgumentOutOfRangeException(nameof(maximumCrashTime), "MaximumCrashTime out of range");
                if (timeAfterCrash < (lzgLimitsList.Soft_Oscill_2?.Min ?? DefaultMinTimeAfterCrash) || timeAfterCrash > currentMaxOscillographyTime)
                    throw new ArgumentOutOfRangeException(nameof(timeAfterCrash),  "TimeAfterCrash out of range");
                // Example: with a maximum of 3.0, the times 0.5, 2.0 and 0.6 add up to 3.1 and are
                // rejected, while a sum of exactly 3.0 passes.
                if (timeBeforeCrash + maximumCrashTime + timeAfterCrash > currentMaxOscillographyTime)
                    throw new ArgumentException("TimeBeforeCrash + MaximumCrashTime + TimeAfterCrash" +
                                                           " must be less than " + currentMaxOscillographyTime);
                
                // Assignment happens only after every check, so the three times change together or
                // not at all.
                oscillograms.TimeBeforeCrash = TimeSpan.FromSeconds(timeBeforeCrash);
                oscillograms.MaximumCrashTime = TimeSpan.FromSeconds(maximumCrashTime);
                oscillograms.TimeAfterCrash = TimeSpan.FromSeconds(timeAfterCrash);
            }
            catch (Exception e)
            {
                msgList.Add("OscillParams import error: " + e.Message);
            }
        }

        private static void ImportCalcValuesParams(ICollection<string> msgList)
        {
            XmlElement paramsRootNode = _config.GetNodeWithId("CalculatedValuesSettings");
            if (paramsRootNode == null) return;
            
            // Each calculated measuring setting is read by its Name within its own MinValue and
            // MaxValue; a failure is reported under that name and the loop goes on.
            foreach (var cms in _conf.CalculatedMeasuringSettingList)
            {
                try
                {
                    paramsRootNode.GetParamValueG(cms.Name, cms.Value_Param, cms.MinValue, cms.MaxValue);
                }
                catch (Exception)
                {
                    msgList.Add("Chain param import error: " + cms.Name);
                }
            }
        }

        /// <summary>
        /// The IMOS at list position i is matched to the parameter with id i+1. A missing parameter
        /// leaves its flag as it is, and "1" turns oscillography on.
        /// </summary>
        private static void ImportLogicSignalsParams(ICollection<string> msgList)
        {
            XmlElement logicSignalsNode = _config.GetNodeWithId("LogicSignals");
            if (logicSignalsNode == null) return;
            for (int i = 0; i < _conf.Matrix.ImosList.Count; i++)
            {
                CzgImos2 imos = _conf.Matrix.ImosList[i];  
                XmlElement logicSignalNode = logicSignalsNode.GetParamWithId((i + 1).ToString());
                if (logicSignalNode == null) { continue; }
                imos.Oscillography = logicSignalNode.Attributes["Oscillography"].Value == "1";
            }
        }
        /// <summary>
        /// Matrix cells are keyed as "imos index+1 : output position+1"; for example, IMOS index 0
        /// and the third output give "1:3". The outputs come from ExportXml.GetDigitalOuts, so
        /// positions line up with what the export wrote.
        /// </summary>
        private static void ImportMatrixOut(ICollection<string> msgList)
        {
            XmlElement tableOutNode = _config.GetNodeWithId("TableOut");
            if (tableOutNode == null) return;
            var digitalOutputCircuits = ExportXml.GetDigitalOuts(_conf);
            // The number of setting suites, used when a cell stores one value per suite.
            int groupCount = _conf.SettingSuiteList.Count;
            foreach (CzgImos2 imos in _conf.Matrix.ImosList)
            {
                for (int k = 0; k < digitalOutputCircuits.Count; k++)
                {
                    // Reads the cell's flags for suite 0. The length of matrixValues is used as
                    // the number of suite slots to write.
                    _conf.Matrix.GetMatrixValueEx(imos, digitalOutputCircuits[k], out bool haveToCheck, out bool defaultValue, out bool defaultUse, 0, out bool[] matrixValues);
                    string id = string.Format("{0}:{1}", imos.Index + 1, k + 1);
                    XmlElement matrixOut = tableOutNode.GetParamWithId(id);
                    // A cell absent from the file is left unchanged when it does not need checking
                    // and uses its default.
                    if (!haveToCheck && defaultUse && matrixOut == null) { continue; }
                    if (matrixOut !=null)
                    {
                        bool Convert(string number) => number == "1";
                        // A single Value attribute is written to every suite slot; otherwise
                        // Value1..ValueN each map to suite 0..N-1.
                        if (matrixOut.HasAttribute("Value"))
                        {
                            bool value = Convert(matrixOut.Attributes["Value"].Value);
                            for (var j = 0; j < matrixValues.Length; j++)
                                _conf.Matrix.SetMatrixValue(imos, digitalOutputCircuits[k], value, j);
                        }
                        else
                        {
                            // Example: with two suites and only Value1="1" present, suite 0
                            // becomes true and suite 1 false.
                            for (int indexOfSuit = 1; indexOfSuit <= groupCount; indexOfSuit++)
                            {
                                bool value = matrixOut.HasAttribute($"Value{indexOfSuit}") && 
                                             Convert(matrixOut.Attributes[$"Value{indexOfSuit}"].Value);
                                _conf.Matrix.SetMatrixValue(imos, digitalOutputCircuits[k], value, indexOfSuit - 1);
                            }

                        }
                    }
                    else
                    {
                        // Any other cell missing from the file is cleared in every suite slot.
                        for (var j = 0; j < matrixValues.Length; j++)
                            _conf.Matrix.SetMatrixValue(imos, digitalOutputCircuits[k], false, j);
                    }
                }
            }
        }
    }
}
