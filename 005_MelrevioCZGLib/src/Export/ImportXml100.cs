/*
 * Imports an XML settings file into the older CZGConfig model: chain vectors, protection settings,
 * timer and lining values, two oscillography times, logic-signal flags and the output matrix. As
 * in the newer importer, static fields hold the config, the document and the root Config element
 * for the section methods, and a missing section node skips that section. Only the chain and
 * protection sections add messages. A non-numeric value in the protection or oscillography
 * sections makes double.Parse throw out of Import, and values written before that point stay in
 * the config.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml;
using Melrevio.CZGLib.CZG;

namespace Melrevio.CZGLib.Export
{
    public static class ImportXml100 //Только для 100 серии
    {
        private static CZGConfig _conf;
        private static XmlDocument _doc;
        private static XmlElement _config;

        public static List<string> Import(CZGConfig conf, string fileName)
        {
            _conf = conf;
            var msgList = new List<string>();
            _doc = new XmlDocument();
            _doc.Load(fileName);
            _config = _doc.ChildNodes.OfType<XmlElement>().FirstOrDefault(e => e.Name == "Config");
            if (_config == null)
            {
                msgList.Add(Melrevio.CZGLib.Properties.Resources.ConfigElementNotFount);
                return msgList;
            }
            // Sections run in this fixed order and write straight into the config.
            ImportChains(msgList);
            ImportProtects(msgList);
            ImportOscillParams();
            ImportLogicSignalsParams();
            ImportMatrixOut();
            return msgList;
        }

        private static void ImportChains(List<string> msgList)
        {
            XmlElement chainRootNode = _config.GetNodeWithId("Chains");
            if (chainRootNode == null) return;
            // Vector i is matched to node i+1 by its Name.
            for (int i = 0; i < _conf.VectorList.Count; i++)
            {
                CZG.Chains.CZGVector vector = _conf.VectorList[i];
                XmlElement chainNode = chainRootNode.GetNodeWithId((i + 1).ToString());
                if (chainNode == null) msgList.Add("Chain not found: " + (i + 1));
                else if (chainNode.Attributes["Name"].Value != vector.Name)
                {
                    msgList.Add("Chain not found: " + vector.Name);
                }
                else
                {
                    // Both Nominal and KT must be present. Only KT is range-checked (1 to 10000);
                    // any nominal that parses is stored.
                    if (chainNode.GetParamValue("Nominal", "") != null && chainNode.GetParamValue("KT", "") != null)
                    {
                        double nominal;
                        if (double.TryParse(chainNode.GetParamValue("Nominal", ""), NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out nominal))
                            vector.Nominal = nominal;
                        else msgList.Add(string.Format(Properties.Resources.ChainNominalNotValid, i + 1));
                        double kt;
                        if (double.TryParse(chainNode.GetParamValue("KT", ""), NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out kt) && kt >= 1 && kt <= 10000)
                            vector.Transformation = kt;
                        else msgList.Add("Chain KT not valid: " + (i + 1));
                        // The Osc flag goes to the vector's source real chain and is skipped when
                        // the vector has none.
                        var realChain = vector.SourceRealChain;
                        if (realChain != null) realChain.Oscillography = chainNode.GetParamValue("Osc", "") == "1";
                    }
                }
            }
        }

        private static void ImportProtects(List<string> msgList)
        {
            XmlElement protectsRootNode = _config.GetNodeWithId("Protects");
            XmlElement protectsRootNode1 = protectsRootNode == null ? null : protectsRootNode.GetNodeWithId("1");
            // The whole section, logic elements included, needs the Protects/1 node; without it
            // the method returns and adds no message.
            if (protectsRootNode1 == null) return;
            for (int p = 0; p < _conf.ProtectList.Count; p++)
            {
                CZGLib.CZG.Protects.CZGProtect protect = _conf.ProtectList[p];
                // Protections hidden from ARM are skipped, but p still counts them, so the node id
                // follows the position in the full list. For example, if the third protection is
                // hidden, the fourth is still read from node "4".
                if (!protect.ShowInARM) continue;
                XmlElement protectUnitNode = protectsRootNode1.GetNodeWithId((p + 1).ToString());
                if (protectUnitNode == null) msgList.Add("Protect not found: " + (p + 1));
                else if (protectUnitNode.Attributes["Name"].Value != protect.Name)
                {
                    msgList.Add("Protect not found: " + protect.Name);
                }
                else
                {
                    // Only settings whose edit permission is Enable are read; an empty value
                    // leaves the setting unchanged.
                    foreach (CZG.Protects.CZGProtectUstavka ustavka in protect.UstavkaList.Where(s =>
                        s.EditPermission == LZG.Protects.ProtectUstavkaEditPermission.Enable))
                    {
                        string pval = protectUnitNode.GetParamValue(ustavka.Name, "");
                        if (!string.IsNullOrEmpty(pval)) ustavka.Value = double.Parse(pval, CultureInfo.InvariantCulture);
                    }
                }
            }
            // Timers are read as "DT" plus Index+1 (Index 0 gives "DT1"), and linings as "VXN"
            // plus Index+1.
            XmlElement logicElementsNode = protectsRootNode1.GetNodeWithId("LogicElements");
            if (logicElementsNode == null) return;
            foreach (CZG.Program.CZGDT dt in _conf.DTList)
            {
                string pval = logicElementsNode.GetParamValue("DT" + (dt.Index + 1), "");
                if (!string.IsNullOrEmpty(pval)) dt.DTValue = double.Parse(pval, CultureInfo.InvariantCulture);
            }
            foreach (CZG.Logic.CzgProgramLining lining in _conf.ProgramLinings)
            {
                string pval = logicElementsNode.GetParamValue("VXN" + (lining.Index + 1), "");
                // "1" switches a lining on and any other non-empty text switches it off; empty
                // text leaves it unchanged.
                if (!string.IsNullOrEmpty(pval)) lining.Value = pval == "1";
            }
        }

        /// <summary>
        /// Neither time is range-checked; each non-empty value is stored as parsed.
        /// </summary>
        private static void ImportOscillParams()
        {
            XmlElement oscillParamsRootNode = _config.GetNodeWithId("OscillParams");
            if (oscillParamsRootNode == null) return;
            // The two times ExportXml100 writes: the pre-fault time and the fault time.
            string pval = oscillParamsRootNode.GetParamValue("TimeBeforeCrash", "");
            if (!string.IsNullOrEmpty(pval))
                _conf.Soft.OscillographParameters.PreModeOscillographyTime = double.Parse(pval, CultureInfo.InvariantCulture);
            pval = oscillParamsRootNode.GetParamValue("MaximumCrashTime", "");
            if (!string.IsNullOrEmpty(pval))
                _conf.Soft.OscillographParameters.OscillographyTime = double.Parse(pval, CultureInfo.InvariantCulture);
        }

        private static void ImportLogicSignalsParams()
        {
            XmlElement logicSignalsNode = _config.GetNodeWithId("LogicSignals");
            if (logicSignalsNode == null) return;
            // Matrix entry i is matched to the parameter with id i+1; a missing parameter leaves
            // the flag unchanged.
            for (int i = 0; i < _conf.Matrix.Count; i++)
            {
                CZG.Matrix.CZGIMOS imos = _conf.Matrix[i];
                XmlElement logicSignalNode = logicSignalsNode.GetParamWithId((i + 1).ToString());
                if (logicSignalNode == null) { continue; }
                imos.OscillographyEnable = logicSignalNode.Attributes["Oscillography"].Value == "1";
            }
        }
        /// <summary>
        /// Cells are keyed as "imos index+1 : output position+1" and carry one Value attribute; "1"
        /// sets the cell and anything else clears it.
        /// </summary>
        private static void ImportMatrixOut()
        {
            XmlElement tableOutNode = _config.GetNodeWithId("TableOut");
            if (tableOutNode == null) return;
            var digitalOutputCircuits = _conf.BlockList.OutputCircuits;
            for (int i = 0; i < _conf.Matrix.Count; i++)
            {
                CZG.Matrix.CZGIMOS imos = _conf.Matrix[i];
                for (int k = 0; k < digitalOutputCircuits.Count; k++)
                {
                    var circuit = digitalOutputCircuits[k];
                    bool circuitValue = _conf.Matrix.GetMatrixValue(imos, circuit);
                    string id = string.Format("{0}:{1}", imos.Index + 1, k + 1);
                    XmlElement matrixOut = tableOutNode.GetParamWithId(id);
                    // A cell absent from the file that is already false is skipped; one that is
                    // currently set is cleared below.
                    if (!circuitValue && matrixOut == null) { continue; }
                    if (matrixOut !=null)
                    {
                        _conf.Matrix.SetMatrixValue(imos, circuit, matrixOut.Attributes["Value"].Value == "1");
                    }
                    else
                    {
                        _conf.Matrix.SetMatrixValue(imos, circuit, false);
                    }
                }
            }
        }
    }
}
