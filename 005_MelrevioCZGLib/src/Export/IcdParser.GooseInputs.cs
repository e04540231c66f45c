/*
 * Reads GOOSE input settings from an IEC 61850 XML file into plain objects. Parse selects LN
 * elements of class GGIO with the gi prefix and reads each one's giParams block into a GiGGIOObj.
 * It then turns each giDS entry into a GiDSObj, giving it a type, a signal name taken from the
 * GGIO's own DOI/DAI elements, and the ExtRef whose intAddr equals its id. Results are appended to
 * giGGIOObjList, so calling Parse again on the same instance adds to the earlier results. The
 * extension helpers at the end read attributes and return empty, zero or false when an attribute
 * is missing or does not parse.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Globalization;
using Melrevio.CZGLib.CZG2.Iec61850;
using Melrevio.CZGLib.Properties;

namespace Melrevio.CZGLib.Export
{
    public class GiDSObj
    {
        /// <summary>
        /// Used with a type-specific prefix to build the DOI name searched in GetSignalName.
        /// </summary>
        public int Num;
        public InGoosePacketDataEntryType Type;
        /// <summary>
        /// Matched against ExtRefObjData.IntAddr to link this entry to its ExtRef.
        /// </summary>
        public string Id;
        public string DefaultVal;
        public string Name;
        /// <summary>
        /// Null when no ExtRef of the same GGIO has an intAddr equal to Id.
        /// </summary>
        public ExtRefObjData ExtRefObj;
    }

    public class ExtRefObjData
    {
        public string IedName;
        public string LdInst;
        public string Prefix;
        public string LnClass;
        public string LnInst;
        public string DoName;
        public string DaName;
        public string IntAddr;
        public string Desc;
        public string ServiceType;

        // Для поиска описания параметра
        public string SrcLDInst;
        public string SrcPrefix;
        public string SrcLNClass;
        public string SrcLNInst;
        public string SrcCBName;
    }

    public class GiGGIOObj
    {
        public string MacAddress;
        /// <summary>
        /// Read from the file as hexadecimal, so "1A" becomes 26.
        /// </summary>
        public int AppId;
        public string ControlBlock;
        public string DataSet;
        public string GooseId;
        public int GooseConfigVersion;
        public bool UseVLAN;
        public int IdVLAN;
        public bool FixLength;
        public int NoDataBeh;

        public List<GooseDataElement> PacketData;
        public List<GiDSObj> GiDSList;

        public GiGGIOObj()
        {
            PacketData = new List<GooseDataElement>();
            GiDSList = new List<GiDSObj>();
        }
    }

    public class IcdParserYourFile
    {
        /// <summary>
        /// Never cleared, so each Parse call appends to what earlier calls found.
        /// </summary>
        public List<GiGGIOObj> giGGIOObjList;

        /// <summary>
        /// LN, DOI, DAI and ExtRef elements are looked up in this namespace, while giParams and
        /// giDS use ns2017.
        /// </summary>
        private string ns = Resources.IcdParser_ns2003;

        string ns2017 = Resources.IcdParser_ns2017;

        public IcdParserYourFile()
        {
            giGGIOObjList = new List<GiGGIOObj>();
        }

        /// <summary>
        /// Returns true whenever it finishes. Errors from loading the XML are not caught and reach
        /// the caller.
        /// </summary>
        public bool Parse(string fileName)
        {
            var root = XElement.Load(fileName);
            var giGGIOObjData = root.Descendants(ns + Resources.IcdParser_LN);

            //1) Получение списка элементов GGIO для gi
            var ggioElements = giGGIOObjData.Where(ln => ln.Attribute(Resources.IcdParser_lnClass).Value == Resources.IcdParser_GGIO && ln.Attribute(Resources.IcdParser_prefix)?.Value == Resources.IcdParser_gi).ToList();

            foreach (var ggio in ggioElements)
            {
                var giGgioObj = new GiGGIOObj();

                // 2) Получение параметров нового GGIO
                var giParamsRoot = ggio.Descendants(ns2017 + Resources.IcdParser_giParams).FirstOrDefault();
                // A GGIO without giParams is skipped entirely and is not added to giGGIOObjList.
                if (giParamsRoot == null) 
                    continue;

                // Missing attributes give an empty string, 0, or false through the helper methods.
                // This means a missing appID and an appID of "0" cannot be told apart.
                giGgioObj.MacAddress = giParamsRoot.GetValueToString(Resources.IcdParser_macAddr);
                giGgioObj.AppId = giParamsRoot.GetValueToInt(Resources.IcdParser_Parse_appID, NumberStyles.HexNumber);
                giGgioObj.DataSet = giParamsRoot.GetValueToString(Resources.IcdParser_dataset);
                giGgioObj.ControlBlock = giParamsRoot.GetValueToString(Resources.IcdParser_gooseCB);
                giGgioObj.GooseId = giParamsRoot.GetValueToString(Resources.IcdParser_gooseID);
                giGgioObj.GooseConfigVersion = giParamsRoot.GetValueToInt(Resources.IcdParser_confVer);
                giGgioObj.UseVLAN = giParamsRoot.GetValueToBool(Resources.IcdParser_useVLAN);
                giGgioObj.IdVLAN = giParamsRoot.GetValueToInt(Resources.IcdParser_idVLAN);
                giGgioObj.FixLength = giParamsRoot.GetValueToBool(Resources.IcdParser_fixLength);
                giGgioObj.NoDataBeh = giParamsRoot.GetValueToInt(Resources.IcdParser_noDataBeh);

                // ExtRefs are collected from this GGIO's subtree only, so links never cross to
                // another GGIO.
                var extRefList = ReadExtRefList(ggio);

                // 3) Получение параметров группы данных (набор данных)

                var giDSList = giParamsRoot.Descendants(ns2017 + Resources.IcdParser_giDS).ToList();
                foreach (var gids in giDSList)
                {
                    var giDSObj = new GiDSObj();
                    giDSObj.Num = gids.GetValueToInt(Resources.IcdParser_num);
                    var typeName = gids.GetValueToString(Resources.IcdParser_type);
                    // Type must be set before GetSignalName runs, because the name lookup depends
                    // on it.
                    giDSObj.Type = GetInGoosePacketDataEntryType(typeName);
                    giDSObj.Id = gids.GetValueToString(Resources.IcdParser_id);

                    giDSObj.DefaultVal = gids.GetValueToString(Resources.IcdParser_defaultVal);
                    giDSObj.Name = GetSignalName(ggio, giDSObj);
                    // When several ExtRefs share the same intAddr, only the first one in document
                    // order is linked.
                    giDSObj.ExtRefObj = extRefList.FirstOrDefault(e => e.IntAddr == giDSObj.Id);

                    giGgioObj.GiDSList.Add(giDSObj);
                }

                giGGIOObjList.Add(giGgioObj);
            }

            return true;
        }

        /// <summary>
        /// Checks are tried in order and the first match wins. Every check except INT needs an
        /// exact match. INT is a substring test, so any type name that contains that text maps to
        /// int before the later checks are reached. A null or unrecognised name gives none.
        /// </summary>
        private static InGoosePacketDataEntryType GetInGoosePacketDataEntryType(string typeName)
        {
            if (typeName != null)
            {
                if (typeName.Equals(Resources.IcdParser_BOOLEAN)) return InGoosePacketDataEntryType.@bool;
                if (typeName.Equals(Resources.IcdParser_Dbpos)) return InGoosePacketDataEntryType.bitstring2;
                if (typeName.IndexOf(Resources.IcdParser_INT, StringComparison.Ordinal) >= 0) return InGoosePacketDataEntryType.@int;
                if (typeName.Equals(Resources.IcdParser_FLOAT32)) return InGoosePacketDataEntryType.@float;
                if (typeName.Equals(Resources.IcdParser_Quality)) return InGoosePacketDataEntryType.quality;
                if (typeName.Equals(Resources.IcdParser_Timestamp)) return InGoosePacketDataEntryType.timestamp;
                if (typeName.Equals(Resources.IcdParser_SPS)) return InGoosePacketDataEntryType.sps;
            }

            return InGoosePacketDataEntryType.none;
        }


        /// <summary>
        /// Finds a DOI directly under the GGIO named prefix plus Num, then returns the text of its
        /// dU DAI. For example, a float entry with Num 3 looks for the DOI named by the
        /// IcdParser_AnIn value followed by "3". The method returns null for other types, or when
        /// the DOI or DAI is missing.
        /// </summary>
        private string GetSignalName(XElement root, GiDSObj giDSObj)
        {
            var prefix = string.Empty;
            if ((giDSObj.Type == InGoosePacketDataEntryType.bitstring2) || (giDSObj.Type == InGoosePacketDataEntryType.@bool) || giDSObj.Type == InGoosePacketDataEntryType.sps)
                prefix = Resources.IcdParser_Ind;

            if (giDSObj.Type == InGoosePacketDataEntryType.@float)
                prefix = Resources.IcdParser_AnIn;

            // This check comes after the Ind assignment, so bitstring2 entries end up with the
            // DPCSO prefix.
            if (giDSObj.Type == InGoosePacketDataEntryType.bitstring2)
                prefix = Resources.IcdParser_DPCSO;

            if (string.IsNullOrEmpty(prefix))
                return null;

            // Elements, not Descendants, is used here, so only DOIs that are direct children of
            // the GGIO are considered.
            var doi = root.Elements(ns + Resources.IcdParser_DOI).ToList().FirstOrDefault(n => (string)n.Attribute(Resources.IcdParser_name) == prefix + giDSObj.Num);
            if (doi != null)
            {
                var da = doi.Elements(ns + Resources.IcdParser_DAI).ToList().FirstOrDefault(n => (string)n.Attribute(Resources.IcdParser_name) == Resources.IcdParser_dU);
                if (da != null)
                    return da.Value;
            }

            return null;
        }

        private List<ExtRefObjData> ReadExtRefList(XElement root)
        {
            var extRefList = new List<ExtRefObjData>();
            // Every ExtRef found at any depth under the GGIO is read, with empty strings for any
            // missing attributes.
            var extRefs = root.Descendants(ns + Resources.IcdParser_ExtRef).ToList();
            foreach (var extRef in extRefs)
            {
                var extRefObj = new ExtRefObjData();
                extRefObj.IedName = extRef.GetValueToString(Resources.IcdParser_iedName);
                extRefObj.LdInst = extRef.GetValueToString(Resources.IcdParser_ldInst);
                extRefObj.Prefix = extRef.GetValueToString(Resources.IcdParser_prefix);
                extRefObj.LnClass = extRef.GetValueToString(Resources.IcdParser_lnClass);
                extRefObj.LnInst = extRef.GetValueToString(Resources.IcdParser_lnInst);
                extRefObj.DoName = extRef.GetValueToString(Resources.IcdParser_doName);
                extRefObj.DaName = extRef.GetValueToString(Resources.IcdParser_daName);
                extRefObj.IntAddr = extRef.GetValueToString(Resources.IcdParser_intAddr);
                extRefObj.Desc = extRef.GetValueToString(Resources.IcdParser_desc);

                extRefObj.ServiceType = extRef.GetValueToString(Resources.IcdParser_serviceType);

                extRefObj.SrcLDInst = extRef.GetValueToString(Resources.IcdParser_srcLDInst);
                extRefObj.SrcPrefix = extRef.GetValueToString(Resources.IcdParser_srcPrefix);
                extRefObj.SrcLNClass = extRef.GetValueToString(Resources.IcdParser_srcLNClass);
                extRefObj.SrcLNInst = extRef.GetValueToString(Resources.IcdParser_srcLNInst);
                extRefObj.SrcCBName = extRef.GetValueToString(Resources.IcdParser_srcCBName);

                extRefList.Add(extRefObj);
            }

            return extRefList;
        }
    }

    // ReSharper disable once InconsistentNaming
    public static class GetDataXContainerValue
    {
        public static string GetValueToString(this XElement xContainer, string attribute)
        {
            // Returns string.Empty rather than null, so callers can compare the result without
            // null checks.
            return xContainer.Attribute(attribute) != null ? xContainer.Attribute(attribute).Value : string.Empty;
        }

       public static int GetValueToInt(this XElement xContainer, string attribute, 
           NumberStyles numberStyles = NumberStyles.Integer)
        {
            int value;

            // Parsing uses the invariant culture and falls back to 0 when the attribute is missing
            // or does not parse. With HexNumber, a "0x" prefix does not parse and also gives 0.
            return xContainer.Attribute(attribute) != null &&
                   int.TryParse(xContainer.Attribute(attribute).Value, numberStyles, NumberFormatInfo.InvariantInfo,
                       out value)
                ? value
                : 0;
        }

        public static uint GetValueToUInt(this XElement xContainer, string attribute,
            NumberStyles numberStyles = NumberStyles.Integer)
        {
            uint value;

            // Same as GetValueToInt but unsigned, so a negative value such as "-1" fails to parse
            // and gives 0u.
            return xContainer.Attribute(attribute) != null &&
                   uint.TryParse(xContainer.Attribute(attribute).Value, numberStyles, NumberFormatInfo.InvariantInfo,
                       out value)
                ? value
                : 0u;
        }

        public static bool GetValueToBool(this XElement xContainer, string attribute)
        {
            // Only the exact text "1" counts as true. "true", "True" or " 1" all give false.
            return xContainer.Attribute(attribute) != null && xContainer.Attribute(attribute).Value == "1";
        }
    }
}
