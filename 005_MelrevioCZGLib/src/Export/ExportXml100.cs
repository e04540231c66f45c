/*
 * Writes a configuration object out as an XML document with a declaration and a single Config root
 * element marked FileVersion 1. Save stores the configuration and the root in static fields, then
 * calls the Export methods in a fixed order; each one reads those fields and appends one group
 * under the root, so the group order in the file follows the call order. Items are numbered from
 * one by their list position, and numbers are written with the invariant culture.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Xml;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.LZG;
using Melrevio.CZGLib.LZG.Protects;
using Melrevio.CZGLib.CZG.Chains;
using Melrevio.CZGLib.CZG.Protects;
using Melrevio.CZGLib.CZG.Blocks;
using Melrevio.CZGLib.CZG.Logic;
using Melrevio.CZGLib.CZG.Matrix;

namespace Melrevio.CZGLib.Export {
    public static class ExportXml100 {

        /// <summary>
        /// Set by Save before any Export method runs; the Export methods read the configuration
        /// from here instead of taking it as a parameter.
        /// </summary>
        private static CZGConfig _conf;
        private static XmlDocument _doc;
        /// <summary>
        /// The root Config element that every top-level group is appended to; it must be created
        /// before the Export methods are called.
        /// </summary>
        private static XmlElement _config;

        public static void Save(CZGConfig conf, string fileName) {
            _doc = new XmlDocument();
            var declaration = _doc.CreateXmlDeclaration("1.0", "UTF-8", null);
            // On a freshly created document this is null, so InsertBefore places the declaration
            // at the end of the still-empty document, ahead of the Config element appended next.
            var root = _doc.DocumentElement;
            _doc.InsertBefore(declaration, root);

            _config = _doc.CreateElement(string.Empty, "Config", string.Empty);
            _config.AddAttr("FileVersion", "1");
            _doc.AppendChild(_config);

            _conf = conf;
            ExportCommonParams();
            ExportChains();
            ExportDigitalOuts();
            ExportProtects();
            ExportOscillParams();
            ExportLogicSignals();
            ExportOutageMatrix();
            _doc.Save(fileName);
        }

        private static void ExportCommonParams() {
            XmlElement group = _config.AddGroup("Common");

            group.AddParam("CzgVersion", _conf.CzgVersion.ToString());
            group.AddParam("TerminalName", _conf.Client.Name);
            group.AddParam("TerminalNum", _conf.Client.Num.ToString());
            group.AddParam("CubicleName", _conf.Client.CubicleName);
            group.AddParam("CubicleNum", _conf.Client.UniqueNum.ToString());
            group.AddParam("DeliveryName", _conf.Client.DeliveryName);
            group.AddParam("ProtectObject", _conf.Client.ProtectObject);

        }

        private static void ExportChains() {
            XmlElement group = _config.AddGroup("Chains");

            // Each chain becomes a group keyed by its one-based position, so the third vector in
            // VectorList gets the group "3".
            for (int p = 0; p < _conf.VectorList.Count; p++) {
                CZGVector czgVector = _conf.VectorList[p];
                XmlElement chainGroup = group.AddGroup((p + 1).ToString()).AddAttr("Name", czgVector.Name);

                chainGroup
                    .AddParam("Nominal", czgVector.Nominal.ToString(CultureInfo.InvariantCulture))
                    .AddAttr("Min", czgVector.GetSensorMinValue().ToString(CultureInfo.InvariantCulture))
                    .AddAttr("Max", czgVector.GetSensorMaxValue().ToString(CultureInfo.InvariantCulture))
                    .AddAttr("Unit", czgVector.GetSensorType() == SensorInputType.Current ? "А" : "В");

                // The KT range is fixed at 1 to 10000 rather than taken from the vector.
                chainGroup
                    .AddParam("KT", czgVector.Transformation.ToString(CultureInfo.InvariantCulture))
                    .AddAttr("Min", "1")
                    .AddAttr("Max", "10000");

                CZGRealChain vector = czgVector.SourceRealChain;
                // The Osc flag is written only for vectors that have a source real chain; other
                // chains get no Osc parameter.
                if (vector != null) {
                    chainGroup
                        .AddParam("Osc", vector.Oscillography ? "1" : "0")
                        .AddAttr("PossibleValues", "[0,1]");
                }
            }
        }

        private static void ExportDigitalOuts() {
            XmlElement group = _config.AddGroup("DigitalOuts");
            for (int q = 0; q < _conf.BlockList.OutputCircuits.Count; q++) {
                CZGOutputBlockCircuit outV = _conf.BlockList.OutputCircuits[q];
                group.AddGroup((q + 1).ToString()).AddAttr("Name", outV.Name).AddAttr("Type", outV.Relay ? "Relay" : "Led");
            }
        }


        private static void ExportProtects() {
            // Every shown protect goes into one group "1" named "All", which also holds the
            // LogicElements group added after the loop.
            XmlElement group = _config.AddGroup("Protects").AddGroup("1").AddAttr("Name", "All");
            for (int r = 0; r < _conf.ProtectList.Count; r++) {
                CZGProtect protect = _conf.ProtectList[r];
                if (!protect.ShowInARM) continue;

                // The key is the position in ProtectList, not a running count, so skipped protects
                // leave gaps: if the second protect is hidden, the groups are "1", "3" and so on.
                XmlElement protGroup = group.AddGroup((r + 1).ToString()).AddAttr("Name", protect.Name);

                // LibProtect takes precedence over LZGProtect; if both are null, the group gets no
                // TypeId or Description.
                if (protect.LibProtect != null) {
                    protGroup
                        .AddAttr("TypeId", (protect.LibProtect.Index + 1).ToString())
                        .AddAttr("Description", protect.FullName);
                }
                else if (protect.LZGProtect != null) {
                    protGroup
                        .AddAttr("TypeId", (protect.LZGProtect.Index + 1).ToString())
                        .AddAttr("Description", protect.LZGProtect.FullName);
                }

                protGroup
                    .AddParam("Enabled", protect.Enabled ? "1" : "0")
                    .AddAttr("PossibleValues", "[0,1]");

                // Only settings whose edit permission is Enable are exported, and each one's
                // Value_Param must be a CZGParameter<double> for the cast below to succeed.
                var ustList = protect.UstavkaList.Where(s => s.EditPermission == ProtectUstavkaEditPermission.Enable);
                foreach (CZGProtectUstavka u in ustList) {
                    protGroup
                        .AddParam(u.Name)
                        .AddValue((CZGParameter<double>)u.Value_Param)
                        .AddAttr("Min", u.Min.ToString(CultureInfo.InvariantCulture))
                        .AddAttr("Max", u.Max.ToString(CultureInfo.InvariantCulture))
                        .AddAttr("Unit", u.Unit.Name)
                        .AddAttr("Description", "");
                }

            }

            XmlElement logicGroup = group.AddGroup("LogicElements");

            // Work delays are written as Type "0" and return delays as "1".
            foreach (var dt in _conf.DTList) {
                // A delay with Index 0 is named "DT1".
                logicGroup
                    .AddParam("DT" + (dt.Index + 1))
                    .AddAttr("Type", dt.DTType == CZGDTType.Work ? "0" : "1")
                    .AddValue((CZGParameter<double>)dt.DTValue_Param)
                    .AddAttr("Min", "0")
                    .AddAttr("Max", "9999")
                    .AddAttr("Unit", "с");
            }

            // Program linings are stored in the same LogicElements group with Type "4", and their
            // boolean value is written as a Value attribute.
            foreach (var lining in _conf.ProgramLinings) {
                logicGroup
                    .AddParam("VXN" + (lining.Index + 1))
                    .AddAttr("Type", "4")
                    .AddAttr("Value", lining.Value ? "1" : "0")
                    .AddAttr("PossibleValues", "[0,1]")
                    .AddAttr("Description", lining.FullName);
            }
        }

        private static void ExportOscillParams() {
            XmlElement group = _config.AddGroup("OscillParams");
            // The configured maximum recording time serves as the upper bound for both
            // oscillography parameters below, while their lower bounds are fixed.
            double maxOscTime = _conf.Soft.OscillographParameters.MaxOscillographyTime;
            group
                .AddParam("TimeBeforeCrash", XmlExt.Dstr(_conf.Soft.OscillographParameters.PreModeOscillographyTime))
                .AddAttr("Min", "0.2")
                .AddAttr("Max", maxOscTime.ToString(CultureInfo.InvariantCulture))
                .AddAttr("Unit", "с")
                .AddAttr("Description", "Время предаварийной записи");
            group
                .AddParam("MaximumCrashTime", XmlExt.Dstr(_conf.Soft.OscillographParameters.OscillographyTime))
                .AddAttr("Min", "0.5")
                .AddAttr("Max", maxOscTime.ToString(CultureInfo.InvariantCulture))
                .AddAttr("Unit", "с")
                .AddAttr("Description", "Максимальное длительность аварии");
        }

        private static void ExportLogicSignals() {
            XmlElement group = _config.AddGroup("LogicSignals");
            // Signals are numbered by their position in Matrix.
            for (int p = 0; p < _conf.Matrix.Count; p++) {
                CZGIMOS imos = _conf.Matrix[p];
                group.AddParam((p + 1).ToString())
                    .AddAttr("Name", imos.Name)
                    .AddAttr("Oscillography", imos.OscillographyEnable ? "1" : "0");
            }
        }

        /// <summary>
        /// Writes only the matrix cells that are set. The cell key joins the signal's Index plus
        /// one with the output's position plus one, so a signal with Index 2 wired to the first
        /// output gives "3:1".
        /// </summary>
        private static void ExportOutageMatrix() {
            XmlElement group = _config.AddGroup("TableOut");
            foreach (var imos in _conf.Matrix) {
                for (int l = 0; l < _conf.BlockList.OutputCircuits.Count; l++) {
                    CZGOutputBlockCircuit outV = _conf.BlockList.OutputCircuits[l];
                    var check = _conf.Matrix.GetMatrixValue(imos, outV);
                    if (!check) {
                        continue;
                    }
                    string cell = string.Format("{0}:{1}", imos.Index + 1, l + 1);
                    group.AddParam(cell)
                        .AddAttr("Signal", imos.Name)
                        .AddAttr("Out", outV.Name)
                        .AddAttr("Type", outV.Relay ? "Relay" : "Led")
                        .AddAttr("Value", "1");
                }
            }
        }



    }
}
