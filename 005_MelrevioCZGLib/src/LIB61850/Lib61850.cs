/*
 * Reads an IEC 61850 type library from an XML file into four lists: enumerations, data attribute
 * types, data object types and logical node types. LoadFromFile walks the sections enums, daTypes,
 * doTypes and lnTypes in that order. It replaces each list with a new one. DA and DO types share
 * one parser, LoadTypeElements, which fills the Data list of the common Lib61850Type base. The
 * node types' DoList entries are what Iec61850LNodeList.AddLNode copies from when it builds a
 * logical node.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;

namespace Melrevio.CZGLib.LIB61850
{
    public class Lib61850 : CZG.CZGObject<CZG2.CzgConfig2>
    {
        public List<Lib61850Enum> Enums;
        public List<Lib61850DaType> DaTypes;
        public List<Lib61850DoType> DoTypes;
        public List<Lib61850LNodeType> LnTypes;

        public Lib61850(CZG2.CzgConfig2 config)
            : base(config)
        {
        }

        public void LoadFromFile(string fileName)
        {
            var xmlDoc = new XmlDocument();
            // With no resolver, external DTDs and entities named in the file are not fetched.
            xmlDoc.XmlResolver = null;
            using(var fs = new FileStream(fileName, FileMode.Open, FileAccess.Read))
            {
                xmlDoc.Load(fs);
            }
            var libNode = xmlDoc.DocumentElement;
            Enums = new List<Lib61850Enum>();
            // First throws InvalidOperationException if a section is absent, so all four sections
            // are required even when empty.
            var xmlEnums = libNode.ChildNodes.OfType<XmlElement>().First(e => e.Name == "enums");
            foreach (var xmlEnum in xmlEnums.ChildNodes.OfType<XmlElement>().Where(e => e.Name == "EnumType"))
            {
                var Enum = new Lib61850Enum();
                Enum.Id = xmlEnum.Attributes["id"].Value;
                // An empty EnumVal element gives an empty string, so value positions stay aligned
                // with the element order.
                Enum.Values = xmlEnum.ChildNodes.OfType<XmlElement>().Where(el => el.Name == "EnumVal").Select(el => el.FirstChild != null ? el.FirstChild.InnerText : "").ToArray();
                Enums.Add(Enum);
            }

            DaTypes = new List<Lib61850DaType>();
            var xmlDaTypes = libNode.ChildNodes.OfType<XmlElement>().First(e => e.Name == "daTypes");
            foreach (var xmlDaType in xmlDaTypes.ChildNodes.OfType<XmlElement>().Where(e => e.Name == "DAType"))
            {
                var daType = new Lib61850DaType();
                daType.Id = xmlDaType.Attributes["id"].Value;
                LoadTypeElements(xmlDaType, daType);
                DaTypes.Add(daType);
            }

            DoTypes = new List<Lib61850DoType>();
            var xmlDoTypes = libNode.ChildNodes.OfType<XmlElement>().First(e => e.Name == "doTypes");
            foreach (var xmlDoType in xmlDoTypes.ChildNodes.OfType<XmlElement>().Where(e => e.Name == "DOType"))
            {
                var doType = new Lib61850DoType();
                doType.Id = xmlDoType.Attributes["id"].Value;
                // DOType needs both id and cdc. DAType only needs id.
                doType.Cdc = xmlDoType.Attributes["cdc"].Value;
                LoadTypeElements(xmlDoType, doType);
                DoTypes.Add(doType);
            }

            LnTypes = new List<Lib61850LNodeType>();
            var xmlLnTypes = libNode.ChildNodes.OfType<XmlElement>().First(e => e.Name == "lnTypes");
            foreach (var xmlLnType in xmlLnTypes.ChildNodes.OfType<XmlElement>().Where(e => e.Name == "LNodeType"))
            {
                // Node types without lnClass are skipped entirely. Optional attributes that are
                // absent keep their defaults: null, 0 or false.
                if (!xmlLnType.HasAttribute("lnClass"))
                    continue;
                var lnType = new Lib61850LNodeType();
                lnType.LnClass = xmlLnType.Attributes["lnClass"].Value;
                if (xmlLnType.HasAttribute("desc"))
                    lnType.Desc = xmlLnType.Attributes["desc"].Value;
                if (xmlLnType.HasAttribute("custom"))
                    lnType.Custom = int.Parse(xmlLnType.Attributes["custom"].Value);
                // Only the exact text "1" gives true; any other value, such as "true", gives
                // false.
                if (xmlLnType.HasAttribute("conf"))
                    lnType.Conf = xmlLnType.Attributes["conf"].Value.Equals("1");
                if (xmlLnType.HasAttribute("sinst"))
                    lnType.SInst = int.Parse(xmlLnType.Attributes["sinst"].Value);
                if (xmlLnType.HasAttribute("finst"))
                    lnType.FInst = int.Parse(xmlLnType.Attributes["finst"].Value);

                // The name and type attributes are required on each DO; the rest are optional.
                foreach (var xmlLnTypeDo in xmlLnType.ChildNodes.OfType<XmlElement>().Where(e => e.Name == "DO"))
                {
                    var currDO = new Lib61850DO();
                    currDO.Name = xmlLnTypeDo.Attributes["name"].Value;
                    currDO.Type = xmlLnTypeDo.Attributes["type"].Value;
                    if (xmlLnTypeDo.HasAttribute("desc"))
                        currDO.Desc = xmlLnTypeDo.Attributes["desc"].Value;
                    if (xmlLnTypeDo.HasAttribute("use"))
                        currDO.Use = xmlLnTypeDo.Attributes["use"].Value;
                    if (xmlLnTypeDo.HasAttribute("custom"))
                        currDO.Custom = int.Parse(xmlLnTypeDo.Attributes["custom"].Value);
                    if (xmlLnTypeDo.HasAttribute("sinst"))
                        currDO.SInst = int.Parse(xmlLnTypeDo.Attributes["sinst"].Value);
                    if (xmlLnTypeDo.HasAttribute("finst"))
                        currDO.FInst = int.Parse(xmlLnTypeDo.Attributes["finst"].Value);

                    lnType.DoList.Add(currDO);
                }
                LnTypes.Add(lnType);
            }
        }

        /// <summary>
        /// Every child element is parsed, whatever its name. Its local name must match a
        /// Lib61850Class member exactly, or Enum.Parse throws ArgumentException.
        /// </summary>
        private static void LoadTypeElements(XmlElement xmlElement, Lib61850Type dType)
        {
            foreach (var da in xmlElement.ChildNodes.OfType<XmlElement>())
            {
                var lib61850A = new Lib61850_A();
                lib61850A.Class = (Lib61850Class) Enum.Parse(typeof (Lib61850Class), da.LocalName);
                lib61850A.Name = da.Attributes["name"].Value;
                lib61850A.Type = da.Attributes["type"].Value;
                if (da.HasAttribute("fc"))
                    lib61850A.Fc = da.Attributes["fc"].Value;
                if (da.HasAttribute("use"))
                    lib61850A.Use = da.Attributes["use"].Value;
                if (da.HasAttribute("lastrp"))
                    lib61850A.Lastrp = da.Attributes["lastrp"].Value.Equals("1");

                foreach (var link in da.ChildNodes.OfType<XmlElement>().Where(e => e.Name == "Link"))
                {
                    var lib61850Link = new Lib61850Link();
                    lib61850Link.Type = int.Parse(link.Attributes["type"].Value);
                    // The link value is the text of the Link element's first child. An empty Link
                    // element has no child and makes this line throw.
                    lib61850Link.Value = link.FirstChild.InnerText;
                    lib61850A.Links.Add(lib61850Link);
                }

                dType.Data.Add(lib61850A);
            }
        }
    }

    public class Lib61850Enum
    {
        public string Id;
        public string[] Values;
    }

    public class Lib61850Link
    {
        public string Value { get; set; }
        public int Type { get; set; }
    }
    
    /// <summary>
    /// A single child entry of a DA or DO type. Its Class comes from the XML element name, and its
    /// Links are read from nested Link elements.
    /// </summary>
    public class Lib61850_A
    {
        public Lib61850Class Class;
        public string Name;
        public string Type;
        public string Fc;
        public string Use;
        public bool Lastrp;

        public string Title
        {
            get { return Name; }
        }

        public List<Lib61850Link> Links = new List<Lib61850Link>();
    }

    /// <summary>
    /// Shared base for DA and DO types, so LoadTypeElements can fill either one through Data.
    /// </summary>
    public abstract class Lib61850Type
    {
        public string Id;
        public List<Lib61850_A> Data = new List<Lib61850_A>();
    }

    public class Lib61850DaType : Lib61850Type
    {
        
    }

    public class Lib61850DoType : Lib61850Type
    {
        public string Cdc;
    }

    public class Lib61850LNodeType
    {
        public string LnClass { get; set; }
        public string Desc;
        public int Custom;
        public bool Conf;
        public int SInst;
        public int FInst;
        /// <summary>
        /// AddLNode instantiates only the entries whose Use is "M".
        /// </summary>
        public List<Lib61850DO> DoList = new List<Lib61850DO>();
    }

    public class Lib61850DO
    {
        public string Name;
        public string Type;
        public string Desc;
        public string Use;
        public int Custom;
        public int SInst;
        public int FInst;

        public string Title
        {
            get { return Name; }
        }
    }
}
