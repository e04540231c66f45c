/*
 * Reads an XML configuration file with LINQ to XML in two independent passes. Parse walks every
 * GSE element and pairs it with its GSEControl by control-block name, access point, logical device
 * and IED. It then reads the linked DataSet's FCDA entries and resolves each entry's description
 * and basic type through the DOType and DAType templates, collecting the results in GSEList.
 * ParseSignals instead walks LN elements and sorts those carrying a dU text into DiscreteSignals
 * or AnalogueSignals. Both methods append to lists created once in the constructor, so repeated
 * calls accumulate results; the static IsYourFile and GetIedName need no instance.
 */
using Melrevio.CZGLib.Properties;
using Syrotec.AltFXtension;
using NLog;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Xml.Linq;

namespace Melrevio.CZGLib.Export
{
    /// <summary>
    /// Holds parse results in public lists; nothing is cleared between calls, so one instance
    /// reused on several files gathers all of them.
    /// </summary>
    public class IcdParser
    {
        private readonly Logger _log = LogManager.GetCurrentClassLogger();
        public string ConfigName;
        public List<GSEObj> GSEList;
        public string IedName;
        public List<SignalData> DiscreteSignals;
        public List<SignalData> AnalogueSignals;

        /// <summary>
        /// XML namespace joined to every element name the instance methods look up; the static
        /// methods use the same resource directly because they cannot reach this field.
        /// </summary>
        private string ns = Resources.IcdParser_ns2003;

        /// <summary>
        /// Suffixes used when an FCDA names no attribute: the first flattened attribute path ending
        /// in any of these, compared ordinally, becomes the entry's value attribute.
        /// </summary>
        readonly List<string> valueAttributes = new List<string> { Resources.IcdParser_stVal, Resources.IcdParser_mag_f, Resources.IcdParser_ang_f, Resources.IcdParser_instMag_f, Resources.IcdParser_general, Resources.IcdParser_cnt };

        public IcdParser()
        {
            GSEList = new List<GSEObj>();
            DiscreteSignals = new List<SignalData>();
            AnalogueSignals = new List<SignalData>();
        }
        /// <summary>
        /// Returns false only when the file cannot be loaded, after logging the message; any later
        /// failure, such as a malformed hex value, propagates as an exception. isExistsEmptyType
        /// reports whether any dataset entry ended without a resolved basic type.
        /// </summary>
        public bool Parse(string fileName, ref bool isExistsEmptyType)
        {
            XElement root;
            try
            {
                root = XElement.Load(fileName);
            }
            catch (Exception e)
            {
                _log.Info(e.Message);
                return false;
            }
            var gseChanels = root.Descendants(ns + Resources.IcdParser_GSE).ToList();
            // Reset only after a successful load, so on a load failure the caller's flag keeps its
            // prior value.
            isExistsEmptyType = false;
            foreach (var node in gseChanels) {
                var gse = new GSEObj();
                gse.ControlBlock = (string) node.Attribute(Resources.IcdParser_cbName);
                gse.IdInst = (string) node.Attribute(Resources.IcdParser_ldInst);
                // Taken from the nearest ConnectedAP ancestor, or null when there is none; the IED
                // name is replaced later when a matching GSEControl sits under an IED.
                gse.iedName = (string)node.Ancestors(ns + Resources.IcdParser_ConnectedAP).FirstOrDefault()?.Attribute(Resources.IcdParser_iedName);
                gse.ConnAp = (string)node.Ancestors(ns + Resources.IcdParser_ConnectedAP).FirstOrDefault()?.Attribute(Resources.IcdParser_apName);
                // Each address parameter is the first P descendant whose type attribute matches; a
                // missing one leaves the corresponding field at its default.
                var xMacAddress = node.Descendants(ns + Resources.IcdParser_P).FirstOrDefault(x => ((string)x.Attribute(Resources.IcdParser_type)).Maybe(a => a.Equals(Resources.IcdParser_MAC_Address), false));
                var xAppId = node.Descendants(ns + Resources.IcdParser_P).FirstOrDefault(x => ((string)x.Attribute(Resources.IcdParser_type)).Maybe(a => a.Equals(Resources.IcdParser_APPID), false));
                var xVLanId = node.Descendants(ns + Resources.IcdParser_P).FirstOrDefault(x => ((string)x.Attribute(Resources.IcdParser_type)).Maybe(a => a.Equals(Resources.IcdParser_VLAN_ID), false));
                var xVLanPriority = node.Descendants(ns + Resources.IcdParser_P).FirstOrDefault(x => ((string)x.Attribute(Resources.IcdParser_type)).Maybe(a => a.Equals(Resources.IcdParser_VLAN_PRIORITY), false));
                gse.MacAddress = (string)xMacAddress;
                // APPID and VLAN ID are read as hex, so "3001" becomes 12289; the priority below
                // is read as decimal.
                if (xAppId != null)
                    gse.AppId = Int32.Parse(xAppId.Value, NumberStyles.HexNumber);
                if (xVLanId != null)
                    gse.VLanId = Int32.Parse(xVLanId.Value, NumberStyles.HexNumber);
                // VLAN counts as enabled only for IDs of 2 or more, e.g. "0A" gives 10 and enables
                // it, while "1" or a missing parameter does not.
                gse.VLanEnabled = xVLanId != null && gse.VLanId >= 2;
                if (xVLanPriority != null)
                    gse.VLanPriority = Int32.Parse(xVLanPriority.Value);
                // Searches the whole document for a GSEControl matching all four keys: its name
                // equals the control block, and its nearest AccessPoint, LDevice and IED ancestors
                // carry the GSE's access point, inst and IED name. The == true comparisons turn a
                // missing ancestor into a non-match.
                var gseControl = root.Descendants(ns + Resources.IcdParser_GSEControl).FirstOrDefault(x =>
                {
                    var s = (string)x.Attribute(Resources.IcdParser_name);
                    return s.Maybe(a => a.Equals(gse.ControlBlock), false) && x.Ancestors(ns + Resources.IcdParser_AccessPoint).FirstOrDefault()?.Attribute(Resources.IcdParser_name).Value.Equals(gse.ConnAp) == true && x.Ancestors(ns + Resources.IcdParser_LDevice).FirstOrDefault()?.Attribute(Resources.IcdParser_inst).Value.Equals(gse.IdInst) == true && x.Ancestors(ns + Resources.IcdParser_IED).FirstOrDefault()?.Attribute(Resources.IcdParser_name).Value.Maybe(a => a.Equals(gse.iedName), false) == true;
                });
                if (gseControl != null)
                {
                    gse.DataSet = (string)gseControl.Attribute(Resources.IcdParser_datSet);
                    gse.GooseId = (string)gseControl.Attribute(Resources.IcdParser_Parse_appID);
                    // A missing confRev gives 0; a present but non-integer value throws.
                    gse.GooseConfigVersion = gseControl.Attribute(Resources.IcdParser_confRev) != null ? (int)gseControl.Attribute(Resources.IcdParser_confRev) : 0;
                    var nodeIed = gseControl.Ancestors(ns + Resources.IcdParser_IED).FirstOrDefault();
                    if (nodeIed != null)
                        gse.iedName = (string)nodeIed.Attribute(Resources.IcdParser_name);
                    var nodeLd = gseControl.Ancestors(ns + Resources.IcdParser_LDevice).FirstOrDefault();
                    if (nodeLd != null)
                        gse.srcLDinst = (string)nodeLd.Attribute(Resources.IcdParser_inst);
                }
                // With a control block, the FCDA list comes from the DataSet inside the same LN0
                // whose name equals datSet; without one, every DataSet in the document is matched
                // against gse.DataSet and their direct FCDA children are joined. A null at any
                // step yields an empty array, so the GSE is still added with no entries.
                var elements = (gseControl != null ? gseControl.Ancestors(ns + Resources.IcdParser_LN0).FirstOrDefault()?.Descendants(ns + Resources.IcdParser_Parse_DataSet).FirstOrDefault(x => x.Attribute(Resources.IcdParser_name).Value.Equals(gseControl.Attribute(Resources.IcdParser_datSet).Value))?.Descendants(ns + Resources.IcdParser_FCDA).ToArray() : root.Descendants(ns + Resources.IcdParser_Parse_DataSet).Where(x => ((string)x.Attribute(Resources.IcdParser_name)).Equals(gse.Maybe(g => g.DataSet, null))).Elements(ns + Resources.IcdParser_FCDA).ToArray()) ?? new XElement[0];
                int cnt = 0;
                foreach (var element in elements)
                {

                    // Index is the entry's zero-based position in dataset order.
                    var dataElement = new GooseDataElement()
                    {
                        Index = cnt,

                        ldInst = (string)element.Attribute(Resources.IcdParser_ldInst),
                        prefix = (string)element.Attribute(Resources.IcdParser_prefix),
                        lnClass = (string)element.Attribute(Resources.IcdParser_lnClass),
                        lnInst = (string)element.Attribute(Resources.IcdParser_lnInst),
                        doName = (string)element.Attribute(Resources.IcdParser_doName),
                        daName = (string)element.Attribute(Resources.IcdParser_daName),
                        fc = (string)element.Attribute(Resources.IcdParser_fc),
                    };
                    // The data object name may carry a sub-object, e.g. "A.phsA" splits into "A"
                    // and "phsA"; a null name becomes a one-item array holding null, so the first
                    // part can always be indexed.
                    var doNameArray = dataElement.doName != null ? dataElement.doName.Split('.') : new string[0];
                    if (!doNameArray.Any()) doNameArray = new[] { dataElement.doName };
                    // The description comes from the first DOI anywhere whose parent has the same
                    // lnClass, inst and prefix and whose name is the first doName part; ordinal
                    // comparison lets two nulls match, but not null against an empty string.
                    var xDoi = root.Descendants(ns + Resources.IcdParser_DOI).FirstOrDefault(x => string.CompareOrdinal((string)x.Parent.Attribute(Resources.IcdParser_lnClass), dataElement.lnClass) == 0 && string.CompareOrdinal((string)x.Parent.Attribute(Resources.IcdParser_inst), dataElement.lnInst) == 0 && string.CompareOrdinal((string)x.Attribute(Resources.IcdParser_name), doNameArray[0]) == 0 && string.CompareOrdinal((string)x.Parent.Attribute(Resources.IcdParser_prefix), dataElement.prefix) == 0);
                    if (xDoi != null)
                        dataElement.desc = (string)xDoi.Attribute(Resources.IcdParser_desc);


                    // Builds the display name, e.g. prefix "Q0", lnClass "XCBR", inst "1", doName
                    // "Pos", daName "stVal" gives "Q0XCBR1.Pos.stVal"; with no doName, only prefix
                    // and daName remain.
                    var sb = new StringBuilder(dataElement.prefix);
                    if (dataElement.doName != null)
                    {
                        sb.Append(dataElement.lnClass).Append(dataElement.lnInst).Append(".").Append(dataElement.doName);
                    }
                    if (!string.IsNullOrEmpty(dataElement.daName))
                        sb.Append(".").Append(dataElement.daName);
                    dataElement.Name = sb.ToString();
                    // Gathers LN0 elements when lnClass equals the LLN0 resource and LN elements
                    // otherwise, across every LDevice; ldInst is not used to narrow the set.
                    var xLds = root.Descendants(ns + Resources.IcdParser_LDevice).SelectMany(x =>
                                x.Descendants(ns + (dataElement.lnClass == Resources.IcdParser_LLN0 ? Resources.IcdParser_LN0 : Resources.IcdParser_LN)))
                        .ToArray();
                    // For LLN0 the first LN0 in document order is taken. Otherwise the first LN
                    // matching lnClass, inst and prefix wins; when the entry's prefix is empty,
                    // any prefix matches.
                    var xLn = dataElement.lnClass == Resources.IcdParser_LLN0
                        ? xLds.FirstOrDefault()
                        : xLds.FirstOrDefault(x =>  (((string)x.Attribute(Resources.IcdParser_prefix)).Maybe(a => a.Equals(dataElement.prefix), false) || string.IsNullOrEmpty(dataElement.prefix)) && ((string)x.Attribute(Resources.IcdParser_lnClass)).Maybe(a => a.Equals(dataElement.lnClass), false) && ((string)x.Attribute(Resources.IcdParser_inst)).Maybe(a => a.Equals(dataElement.lnInst), false) );
                    var logicalNodeType = string.Empty;
                    if (xLn != null)
                        logicalNodeType = (string)xLn.Attribute(Resources.IcdParser_lnType);
                    // Follows the node's lnType to its LNodeType and picks the DO named by the
                    // first doName part; that DO's type attribute names the DOType to resolve.
                    var xLnt = root.Descendants(ns + Resources.IcdParser_LNodeType).Where(x => ((string)x.Attribute(Resources.IcdParser_id)).Maybe(a => a.Equals(logicalNodeType), false)).Descendants(ns + Resources.IcdParser_DO).FirstOrDefault(x => ((string)x.Attribute(Resources.IcdParser_name)).Maybe(a => a.Equals(doNameArray[0]), false));
                    var logicaltype = string.Empty;
                    if (xLnt != null)
                    {
                        logicaltype = (string)xLnt.Attribute(Resources.IcdParser_type);
                    }
                    var doTypElement =
                        root.Descendants(ns + Resources.IcdParser_DOType).FirstOrDefault(x => x.Attribute(Resources.IcdParser_id).Value == logicaltype);
                    // A second doName part steps one level down, through the SDO of that name, to
                    // its own DOType; any further parts are not followed.
                    if (doNameArray.Length > 1 && doTypElement != null)
                    {

                        var sdoType = doTypElement.Descendants(ns + Resources.IcdParser_SDO).FirstOrDefault(x => ((string)x.Attribute(Resources.IcdParser_name)).Maybe(a => a.Equals(doNameArray[1]), false));
                        if (sdoType != null)
                            doTypElement =
                                root.Descendants(ns + Resources.IcdParser_DOType).FirstOrDefault(x => x.Attribute(Resources.IcdParser_id).Value == sdoType.Attribute(Resources.IcdParser_type).Value);
                    }
                    // With no daName the entry refers to a whole data object, so a value attribute
                    // is chosen from its flattened attributes filtered by fc. Name was built
                    // before this step, so the chosen daName does not appear in it.
                    if (string.IsNullOrEmpty(dataElement.daName))
                    {
                        dataElement.IsStructureType = true;
                        var attributeData = doTypElement != null ? GetDas(doTypElement, dataElement.fc).FirstOrDefault(x => valueAttributes.Any(va => x.Path.EndsWith(va, StringComparison.Ordinal))) : null;
                        if (attributeData != null)
                        {
                            dataElement.daName = attributeData.Path;
                            dataElement.Type = attributeData.bType;
                        }
                    }
                    else
                    {
                        // The type is resolved through at most three path levels: "x" reads the
                        // DA's bType, "x.y" goes through the DA's DAType to BDA y, and "x.y.z"
                        // goes one DAType further to BDA z. Parts beyond the third are ignored,
                        // and a miss anywhere leaves Type null.
                        var daNameArray = dataElement.daName.Split('.');
                        if (doTypElement != null && daNameArray.Any())
                        {
                            var xDa = doTypElement.Descendants(ns + Resources.IcdParser_DA).FirstOrDefault(x => (string)x.Attribute(Resources.IcdParser_name) == daNameArray[0]);
                            if (xDa != null)
                            {
                                if (daNameArray.Length == 1)
                                {
                                    dataElement.Type = (string)xDa.Attribute(Resources.IcdParser_bType);
                                }
                                else
                                {
                                    var bType = (string)xDa.Attribute(Resources.IcdParser_type);
                                    var daType = root.Descendants(ns + Resources.IcdParser_DAType).FirstOrDefault(x => x.Attribute(Resources.IcdParser_id).Value == bType);
                                    if (daType != null && daNameArray.Length > 1)
                                    {
                                        if (daNameArray.Length == 2)
                                        {
                                            var bda = daType.Descendants(ns + Resources.IcdParser_BDA)
                                                .FirstOrDefault(x => ((string)x.Attribute(Resources.IcdParser_name)).Maybe(a => a.Equals(daNameArray[1]), false));
                                            if (bda != null)
                                            {
                                                dataElement.Type = (string)bda.Attribute(Resources.IcdParser_bType);
                                            }
                                        }
                                        else
                                        {
                                            var bda = daType.Descendants(ns + Resources.IcdParser_BDA)
                                                .FirstOrDefault(x => ((string)x.Attribute(Resources.IcdParser_name)).Maybe(a => a.Equals(daNameArray[1]), false));
                                            if (bda != null)
                                            {
                                                var bdaType = (string)bda.Attribute(Resources.IcdParser_type);
                                                var typeAllTypes = root.Descendants(ns + Resources.IcdParser_DAType).FirstOrDefault(x => x.Attribute(Resources.IcdParser_id).Value == bdaType);
                                                if (typeAllTypes != null)
                                                {
                                                    var bda2 = typeAllTypes.Descendants(ns + Resources.IcdParser_BDA)
                                                        .FirstOrDefault(x => ((string)x.Attribute(Resources.IcdParser_name)).Maybe(a => a.Equals(daNameArray[2]), false));
                                                    if (bda2 != null)
                                                    {
                                                        dataElement.Type = (string)bda2.Attribute(Resources.IcdParser_bType);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    gse.PacketData.Add(dataElement);
                    cnt++;
                }
                // Once set, the flag stays true for the remaining GSEs, so it reports whether any
                // entry in the whole file is untyped.
                if (!isExistsEmptyType && gse.PacketData.Any(x => x.Type == null))
                    isExistsEmptyType = true;
                // Added even when no GSEControl or dataset matched.
                GSEList.Add(gse);
            }
              return true;
        }

        /// <summary>
        /// Enumerated lazily, so the caller's FirstOrDefault stops the walk at the first match.
        /// Template lookups are made within the DataTypeTemplates ancestor of the given DOType.
        /// </summary>
        private IEnumerable<AttributeData> GetDas(XElement doTypElement, string fc)
        {
            var root = doTypElement.Ancestors(ns + Resources.IcdParser_DataTypeTemplates).FirstOrDefault();
            foreach (var item in GetDaTypes(root, doTypElement, fc))
                yield return item;
        }

        /// <summary>
        /// Flattens a DOType or DAType into leaf paths with their basic types. Results from SDO
        /// sub-types come first and are not prefixed with the SDO name. Then each DA or BDA
        /// descendant is either emitted as a leaf or expanded through its DAType; for example, DA
        /// "mag" of a type whose BDA "f" has a bType yields the path "mag.f".
        /// </summary>
        private IEnumerable<AttributeData> GetDaTypes(XElement dataTypeTemplates, XElement doType, string fc)
        {
            var das = doType.Descendants(ns + Resources.IcdParser_DA) ?? new List<XElement>();
            // Union drops elements present in both sequences, so each element is visited once.
            var bdas = das.Union(doType.Descendants(ns + Resources.IcdParser_BDA));
            foreach (var sdo in doType.Descendants(ns + Resources.IcdParser_SDO))
            {
                var type = sdo.Attribute(Resources.IcdParser_type);

                var subDoType = dataTypeTemplates.Descendants(ns + Resources.IcdParser_DOType).FirstOrDefault(el => (string)el.Attribute(Resources.IcdParser_id) == (string)type);
                foreach (var subType in GetDaTypes(dataTypeTemplates, subDoType, fc))
                    yield return subType;
            }
            foreach (var bdaT in bdas)
            {
                var attr = (string)bdaT.Attribute(Resources.IcdParser_fc);
                // A missing or empty fc passes the filter, so only attributes explicitly tagged
                // with a different fc are dropped.
                if (!string.IsNullOrEmpty(attr) && attr != fc)
                    continue;
                var type = bdaT.Attribute(Resources.IcdParser_type);
                XElement bdaType = null;
                if (type != null)
                    bdaType = dataTypeTemplates.Descendants(ns + Resources.IcdParser_DAType).FirstOrDefault(el => (string)el.Attribute(Resources.IcdParser_id) == (string)type);
                // A DA with no type, or whose type names no DAType, is emitted as a leaf with its
                // own name and bType.
                if (type == null || bdaType == null)
                {
                    yield return new AttributeData { bType = (string)bdaT.Attribute(Resources.IcdParser_bType), Path = (string)bdaT.Attribute(Resources.IcdParser_name) };
                    continue;
                }
                var subBdAtType = dataTypeTemplates.Descendants(ns + Resources.IcdParser_DAType).FirstOrDefault(el => (string)el.Attribute(Resources.IcdParser_id) == (string)type);
                foreach (var subBda in GetDaTypes(dataTypeTemplates, subBdAtType, fc))
                    yield return new AttributeData { bType = subBda.bType, Path = (string)bdaT.Attribute(Resources.IcdParser_name) + "." + subBda.Path };
            }
        }

        /// <summary>
        /// Returns the first descendant with the given tag whose name attribute equals the value by
        /// ordinal string equality, or null.
        /// </summary>
        private static XElement GetNodeByTagName(XElement root, string xName, string attrNameValue)
        {
            return root.Descendants(xName).ToList().FirstOrDefault(n => attrNameValue == (string)n.Attribute(Resources.IcdParser_name));
        }

        void AddSignal(SignalData signal, bool isAnalog)
        {
            if(isAnalog)
                AnalogueSignals.Add(signal);
            else
                DiscreteSignals.Add(signal);
        }

        /// <summary>
        /// Loading is not guarded here, so an unreadable file throws to the caller. Signals are
        /// read only from LN elements, not from LN0.
        /// </summary>
        public void ParseSignals(string fileName)
        {
            var root = XElement.Load(fileName);
            // IedName takes the first IED in the document and is left unchanged when there is
            // none.
            var ied = root.Descendants(ns + Resources.IcdParser_IED).FirstOrDefault();
            if (ied != null)
                IedName = (string) ied.Attribute(Resources.IcdParser_name);
            var logicalNodes = root.Descendants(ns + Resources.IcdParser_LN);
            foreach (var lNode in logicalNodes)
            {
                var prefix = (string) lNode.Attribute(Resources.IcdParser_prefix);
                var lnClass = (string) lNode.Attribute(Resources.IcdParser_lnClass);
                var inst = (string) lNode.Attribute(Resources.IcdParser_inst);
                // Descendants reaches DOI elements at any depth below the node.
                var doi = lNode.Descendants(ns + Resources.IcdParser_DOI);
                foreach (var doiNode in doi)
                {
                    // Only a direct DAI child named dU counts at the DOI level; when it is absent,
                    // the direct SDI children are tried instead.
                    var dai = doiNode.Elements(ns + Resources.IcdParser_DAI).ToList().FirstOrDefault(n => Resources.IcdParser_dU == (string)n.Attribute(Resources.IcdParser_name));
                    var sdiList = doiNode.Elements(ns + Resources.IcdParser_SDI).ToList();
                    if (dai != null)
                    {
                        var signalName = dai.Value;
                        var doNameTag = (string) doiNode.Attribute(Resources.IcdParser_name);
                        // Address is prefix, lnClass, inst, a dot and the DOI name, e.g.
                        // "GGIO1.Ind1" when there is no prefix.
                        var sb = new StringBuilder(prefix);
                        sb.Append(lnClass).Append(inst).Append(".").Append(doNameTag);
                       
                        var signal = new SignalData
                                 {
                                     Name = signalName,
                                     Address = sb.ToString(),
                                 };
                        // The signal is analogue when any DAI named by the f resource exists
                        // anywhere under the DOI, and discrete otherwise.
                        var isAnalog = GetNodeByTagName(doiNode, ns + Resources.IcdParser_DAI, Resources.IcdParser_f) != null;
                        AddSignal(signal, isAnalog);
                    }

                    else if (sdiList.Any())
                    {
                        sdiList.ForEach(sdi =>
                                    {
                                        // For SDIs the address ends in the SDI name rather than
                                        // the DOI name.
                                        var doNameTag = (string) sdi.Attribute(Resources.IcdParser_name);
                                        var sb = new StringBuilder(prefix);
                                        sb.Append(lnClass).Append(inst).Append(".").Append(doNameTag);
                                        var signalNode = GetNodeByTagName(sdi, ns + Resources.IcdParser_DAI, Resources.IcdParser_dU);
                                        var signalName = signalNode != null ? signalNode.Value : string.Empty;
                                        // An SDI with no dU below it, or with an empty one,
                                        // produces no signal.
                                        if (string.IsNullOrEmpty(signalName)) return;
                                        
                                        var signal = new SignalData
                                                         {
                                                             Name = signalName,
                                                             Address = sb.ToString(),
                                                         };
                                        var isAnalog = GetNodeByTagName(sdi, ns + Resources.IcdParser_DAI, Resources.IcdParser_f) != null;
                                        AddSignal(signal, isAnalog);
                                    });
                    }
                }
            }
        }

        /// <summary>
        /// Returns true only when both names are non-empty and equal by case-sensitive ordinal
        /// comparison; a file without an IED name never matches.
        /// </summary>
        public static bool IsYourFile(string fileName, string cfgIedName)
        {
            var iedName = GetIedName(fileName);
            if (!string.IsNullOrEmpty(iedName) && !string.IsNullOrEmpty(cfgIedName))
            {
                return string.Equals(iedName, cfgIedName);
            }
            return false;
        }

        /// <summary>
        /// Throws if the file cannot be loaded; returns the iedName of the first ConnectedAP in
        /// document order, or null when there is none.
        /// </summary>
        public static string GetIedName(string fileName)
        {
            var root = XElement.Load(fileName);
            string result = null;
            var els = root.Descendants(Resources.IcdParser_ns2003 + Resources.IcdParser_ConnectedAP).ToList();
            if (els.Any())
            {
                result = (string)els.First().Attribute(Resources.IcdParser_iedName);
            }
            return result;
        }
    }
}
