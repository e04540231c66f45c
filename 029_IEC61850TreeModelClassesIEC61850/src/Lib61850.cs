/*
 * Loads the IEC 61850 type library from XML into lists of enum, DA, DO and LN types and answers
 * lookups by id. A process-wide instance is loaded lazily from SclLibrary\lib61850.xml under the
 * application base directory, unless one is assigned first. LoadFromXml reads the four sections in
 * order and resolves each LN type's DOs against the DO types already read. It also normalises
 * numeric-suffix ranges. CreateCidDataTypeTemplates turns the kept XML document into an SCL
 * DataTypeTemplates element.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using IEC61850.Cid;

namespace IEC61850TreeModel.Classes.IEC61850Project
{
    public class Lib61850
    {
        /// <summary>
        /// Shared instance behind Library; it stays null until the first read or assignment.
        /// </summary>
        private static Lib61850 _lib;

        /// <summary>
        /// Read by CreateCidDataTypeTemplates; an instance built through CreateFromLib61850 keeps
        /// this empty initial document.
        /// </summary>
        private XmlDocument _libXml = new XmlDocument();

        public List<EnumType> Enums;
        public List<Lib61850DAType> DaTypes;
        public List<Lib61850DOType> DoTypes;
        public List<Lib61850LNodeType> LnTypes;

        private const string str_UseNumericSuffix = "useNumericSuffix";

        public static Lib61850 Library
        {
            get
            {
                _lib = _lib ?? new Lib61850(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SclLibrary\\lib61850.xml"));
                return _lib;
            }
            set
            {
                // An assignment only takes effect while no instance exists; after the first read
                // or set, later values are ignored.
                if (_lib == null)
                    _lib = value;
            }
        }

        private Lib61850() { }

        public Lib61850(string fName)
        {
            // A missing file throws FileNotFoundException; malformed XML throws from
            // XmlDocument.Load.
            if (!File.Exists(fName))
                throw new FileNotFoundException("Lib61850 loading error", fName);

            _libXml = new XmlDocument();
            _libXml.Load(fName);
            var root = _libXml.DocumentElement;
            LoadFromXml(root);
            LoadFromCidXml((XmlElement) root.CloneNode(true));
        }

        private void LoadFromCidXml(XmlElement root)
        {
            var dt = _libXml.CreateElement("DataTypeTemplates");
            foreach (var lntypes in root.ChildNodes.OfType<XmlElement>())
            {
                foreach (var child in lntypes.ChildNodes.OfType<XmlElement>())
                {
                    dt.AppendChild(child);
                }
            }
        }

        public void LoadFromXml(XmlElement root)
        {
            #region enum types

            Enums = new List<EnumType>();
            // First throws InvalidOperationException when a section is missing, so enums, daTypes,
            // doTypes and lnTypes must all be direct children of the root.
            var enums = root.ChildNodes.OfType<XmlElement>().First(e => e.Name == "enums");
            foreach (var en in enums.ChildNodes.OfType<XmlElement>().Where(e => e.Name == "EnumType"))
            {
                // id is required, ord must parse as an integer, and the value text comes from the
                // element's inner text.
                var em = new EnumType {Id = en.Attributes["id"].Value};
                foreach (var ev in en.ChildNodes.OfType<XmlElement>().Where(ev => ev.Name == "EnumVal"))
                    em.Values
                        .Add(new EnumVal {Ord = Int32.Parse(ev.Attributes["ord"].Value), Val = ev.InnerText});
                Enums.Add(em);
            }

            #endregion

            #region da types

            DaTypes = new List<Lib61850DAType>();
            var dat = root.ChildNodes.OfType<XmlElement>().First(e => e.Name == "daTypes");
            foreach (var don in dat.ChildNodes.OfType<XmlElement>().Where(e => e.Name == "DAType"))
            {
                var da = new Lib61850DAType();
                da.Id = don.Attributes["id"].Value;
                LoadTypeElements(don, da);
                DaTypes.Add(da);
            }

            #endregion

            #region do tpes

            // DO types are read before LN types because each LN's DO entry resolves its DoType by
            // id from this list.
            DoTypes = new List<Lib61850DOType>();
            var dot = root.ChildNodes.OfType<XmlElement>().First(e => e.Name == "doTypes");
            foreach (var don in dot.ChildNodes.OfType<XmlElement>().Where(e => e.Name == "DOType"))
            {
                var dotype = new Lib61850DOType();
                dotype.Id = don.Attributes["id"].Value;
                dotype.Cdc = don.Attributes["cdc"].Value;
                LoadTypeElements(don, dotype);
                DoTypes.Add(dotype);
            }

            #endregion

            #region ln types

            LnTypes = new List<Lib61850LNodeType>();
            var lnodes = root.ChildNodes.OfType<XmlElement>().First(e => e.Name == "lnTypes");
            foreach (var ln in lnodes.ChildNodes.OfType<XmlElement>().Where(e => e.Name == "LNodeType"))
            {
                // LN types without lnClass are skipped entirely.
                if (!ln.HasAttribute("lnClass")) continue;
                var lnode = new Lib61850LNodeType();

                lnode.LnClass = ln.Attributes["lnClass"].Value;
                if (ln.HasAttribute("desc")) lnode.Desc = ln.Attributes["desc"].Value;
                if (ln.HasAttribute("custom")) lnode.Custom = Int32.Parse(ln.Attributes["custom"].Value);
                // Only the exact text "1" sets Conf; any other text, including "true", gives
                // false.
                if (ln.HasAttribute("conf")) lnode.Conf = ln.Attributes["conf"].Value.Equals("1");
                if (ln.HasAttribute("sinst")) lnode.SInst = Int32.Parse(ln.Attributes["sinst"].Value);
                if (ln.HasAttribute("finst")) lnode.FInst = Int32.Parse(ln.Attributes["finst"].Value);

                {
                    bool b;
                    // Accepts "1" or "true" in any casing; any other value, or no attribute,
                    // leaves false.
                    if (ln.HasAttribute(str_UseNumericSuffix))
                        lnode.UseNumericSuffix = ln.Attributes[str_UseNumericSuffix].Value == "1" ||
                                                 Boolean.TryParse(ln.Attributes[str_UseNumericSuffix].Value, out b) && b;
                }
                foreach (var doo in ln.ChildNodes.OfType<XmlElement>().Where(e => e.Name == "DO"))
                {
                    var ldo = new Lib61850DO();
                    ldo.Name = doo.Attributes["name"].Value;
                    ldo.Class = doo.Attributes["type"].Value;
                    // Null when no DO type with that id was loaded.
                    ldo.DoType = DoTypes.FirstOrDefault(x => x.Id == ldo.Class);
                    if (doo.HasAttribute("desc")) ldo.Desc = doo.Attributes["desc"].Value;
                    if (doo.HasAttribute("use")) ldo.Use = doo.Attributes["use"].Value;
                    if (doo.HasAttribute("custom")) ldo.Custom = Int32.Parse(doo.Attributes["custom"].Value);
                    if (doo.HasAttribute("sinst")) ldo.SInst = Int32.Parse(doo.Attributes["sinst"].Value);
                    if (doo.HasAttribute("finst")) ldo.FInst = Int32.Parse(doo.Attributes["finst"].Value);

                    {
                        bool b;
                        if (doo.HasAttribute(str_UseNumericSuffix))
                            ldo.UseNumericSuffix = doo.Attributes[str_UseNumericSuffix].Value == "1" ||
                                                   Boolean.TryParse(doo.Attributes[str_UseNumericSuffix].Value, out b) &&
                                                   b;
                    }

                    // A suffix flag with no range means any number from 1 upward (SInst 1, FInst
                    // int.MaxValue), and a range given without the flag, e.g. sinst 1 and finst 4,
                    // turns the flag on; LN-level values are read but not adjusted.
                    if (ldo.UseNumericSuffix && ldo.SInst == 0 && ldo.FInst == 0)
                    {
                        ldo.SInst = 1;
                        ldo.FInst = int.MaxValue;
                    }
                    else if (ldo.SInst != 0 || ldo.FInst != 0)
                        ldo.UseNumericSuffix = true;

                    lnode.DoList.Add(ldo);
                }

                LnTypes.Add(lnode);
            }

            #endregion
        }


        /// <summary>
        /// Shared by DA and DO types: each child element becomes one entry whose kind is its local
        /// name parsed as Lib61850Class, so an unknown element name throws ArgumentException.
        /// </summary>
        private static void LoadTypeElements(XmlElement xmlElement, Lib61850DAList dType)
        {
            foreach (var doo in xmlElement.ChildNodes.OfType<XmlElement>())
            {
                var da = new Lib61850Type();

                da.Type = (Lib61850Class) Enum.Parse(typeof (Lib61850Class), doo.LocalName);
                da.Name = doo.Attributes["name"].Value;
                da.Class = doo.Attributes["type"].Value;

                bool result;
                // Unlike useNumericSuffix, these flags accept only true/false text; "1" or
                // unparseable text leaves false.
                if (doo.HasAttribute("dchg") && Boolean.TryParse(doo.Attributes["dchg"].Value, out result))
                    da.Dchg = result;

                bool result_q;
                if (doo.HasAttribute("qchg") && Boolean.TryParse(doo.Attributes["qchg"].Value, out result_q))
                    da.Qchg = result_q;

                bool result_u;
                if (doo.HasAttribute("dupd") && Boolean.TryParse(doo.Attributes["dupd"].Value, out result_u))
                    da.Dupd = result_u;

                if (doo.HasAttribute("fc")) da.Fc = doo.Attributes["fc"].Value;
                if (doo.HasAttribute("use")) da.Use = doo.Attributes["use"].Value;
                // Only the exact text "1" sets Lastrp.
                if (doo.HasAttribute("lastrp")) da.Lastrp = doo.Attributes["lastrp"].Value.Equals("1");

                {
                    bool b;
                    if (doo.HasAttribute(str_UseNumericSuffix))
                        da.UseNumericSuffix = doo.Attributes[str_UseNumericSuffix].Value == "1" ||
                                              Boolean.TryParse(doo.Attributes[str_UseNumericSuffix].Value, out b)
                                              && b;
                }

                foreach (var link in doo.ChildNodes.OfType<XmlElement>().Where(e => e.Name == "Link"))
                {
                    var l = new Lib61850Link();
                    l.Type = Int32.Parse(link.Attributes["type"].Value);
                    // The link value is the inner text of the Link element's first child node, and
                    // type must parse as an integer.
                    l.Value = link.FirstChild.InnerText;
                    da.Links.Add(l);
                }

                dType.DList.Add(da);
            }
        }


        /// <summary>
        /// Returns the enum's ord/value pairs in file order, or null for an unknown id; with
        /// duplicate ids, the first wins.
        /// </summary>
        public List<KeyValuePair<int, string>> GetEnumById(string id)
        {
            var en = Enums.FirstOrDefault(e => e.Id == id);
            if (en != null)
                return en.Values.Select(x => new KeyValuePair<int, string>(x.Ord, x.Val)).ToList();
            return null;
        }

        public Lib61850DAType GetDaTypeById(string id)
        {
            // First DA type with the given id, or null.
            var type = DaTypes.FirstOrDefault(e => e.Id == id);
            return type;
        }

        public Lib61850DOType GetDoTypeById(string id)
        {
            return DoTypes.FirstOrDefault(e => e.Id == id);
        }

        /// <summary>
        /// Builds a library from an already-loaded root without a file, so _libXml stays the empty
        /// initial document.
        /// </summary>
        public static Lib61850 CreateFromLib61850(XmlElement root)
        {
            var l = new Lib61850();
            l.LoadFromXml(root);
            return l;
        }

        /// <summary>
        /// Creates the cid data type templates.
        /// </summary>
        /// <param name="lib">The library.</param>
        public static CidDataTypeTemplates CreateCidDataTypeTemplates(Lib61850 lib)
        {
            // A null library gives null rather than an empty template set.
            if (lib == null || lib._libXml == null)
                return null;
            var doc1 = lib._libXml;
            var dt = lib._libXml.CreateElement("DataTypeTemplates");
            // Copies every grandchild of the root element, i.e. the elements inside each section
            // such as EnumType and DOType, flattened into one DataTypeTemplates element.
            foreach (
                    var lntypes in
                        doc1.ChildNodes.OfType<XmlElement>().SelectMany(x => x.ChildNodes.OfType<XmlElement>())
                            .SelectMany(x => x.ChildNodes.OfType<XmlElement>()))
            {
                // Cloning leaves the library's own document unchanged; appending the original
                // nodes would move them out of it.
                dt.AppendChild(lntypes.CloneNode(true));
            }
            return new CidDataTypeTemplates(dt);
        }
    }
}
