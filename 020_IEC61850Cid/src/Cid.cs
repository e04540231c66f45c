/*
 * Models an SCL document as a tree of CidBase nodes, loads it from a file and writes it back to a
 * file or a stream. The Cid file constructor parses the XML, records extra namespace declarations,
 * then Load reads revision and version and builds the Header, Communication, IED and
 * DataTypeTemplates children before setting CidScl on every descendant. Saving runs the other way:
 * GetDocument builds a fresh SCL root carrying the recorded namespaces, and each Save(doc,
 * element) call appends its own element and recurses into its children in list order.
 * CidAnyContentFromOtherNamespace keeps attributes and child nodes from namespaces the model does
 * not handle and puts them back on save, so they survive a round trip. Attribute reads and writes
 * take a lambda such as () => revision, so the C# member name doubles as the XML attribute name.
 */
namespace IEC61850.Cid
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Linq.Expressions;
    using System.Text;
    using System.Xml;
    using System.ComponentModel;
    using IEC61850.Types;

    public abstract class CidAnyContentFromOtherNamespace : CidBase
    {
        protected CidAnyContentFromOtherNamespace(CidEnums.CidNodeTypes nType, XmlElement xmlElement) : base(nType, xmlElement) { }

        /// <summary>
        /// Filled by Load and kept as nodes of the source document; Save imports copies into the
        /// target document.
        /// </summary>
        public List<XmlAttribute> anyAttrField = new List<XmlAttribute>();
        public List<XmlNode> anyField = new List<XmlNode>();

        /// <summary>
        /// Anything not in the SCL namespace, the melrevio namespace or no namespace is kept;
        /// elements whose name differs from NodeName are skipped entirely.
        /// </summary>
        public override void Load(XmlElement xmlElement)
        {
            // The base load runs first; the capture below is added on top of it.
            base.Load(xmlElement);
            // A null element, or one whose name differs from NodeName, leaves both lists
            // untouched; for example, an element named Header given to a node whose NodeName is
            // Communication captures nothing.
            if(xmlElement == null || xmlElement.Name != NodeName)
                return;

            for (int i = 0; i < xmlElement.Attributes.Count; i++)
            {
                XmlAttribute attr = xmlElement.Attributes[i];
                // Unprefixed attributes have an empty NamespaceURI, so ordinary SCL attributes
                // such as name="x" are never captured here.
                if (attr.NamespaceURI != String.Empty && attr.NamespaceURI != xmlns && attr.NamespaceURI != sybenor3Namespace)
                {
                    this.anyAttrField.Add(attr);
                }
            }

            for (int i = 0; i < xmlElement.ChildNodes.Count; i++)
            {
                XmlNode node = xmlElement.ChildNodes[i];
                // Text and whitespace nodes have an empty NamespaceURI and are not captured; kept
                // nodes stay in document order.
                if (node.NamespaceURI != String.Empty && node.NamespaceURI != xmlns && node.NamespaceURI != sybenor3Namespace)
                {
                    this.anyField.Add(node);
                }
            }
        }

        public override XmlElement Save(XmlDocument doc, XmlElement xmlElement)
        {
            // The base Save creates this node's element and saves all modeled children first, so
            // foreign attributes and children are added after them.
            var ret = base.Save(doc, xmlElement);

            foreach (var attr in anyAttrField)
            {
                // ImportNode makes a copy owned by doc, because a node from the loaded document
                // cannot be attached to a different document.
                var cloneAttr = (XmlAttribute)doc.ImportNode(attr, true);
                ret.SetAttributeNode(cloneAttr);
            }

            foreach (var node in anyField)
            {
                // The nodes are copied on each call, so the captured lists stay unchanged and
                // repeated saves give the same output.
                var cloneNode = node.CloneNode(true);
                var importedNode = doc.ImportNode(cloneNode, true);
                ret.AppendChild(importedNode);
            }

            return ret;
        }
    }

    public abstract class CidBase
    {
        /// <summary>
        /// Set by AddChild; a node that was never added keeps null.
        /// </summary>
        public CidBase Parent;

        public XmlElement XmlElement { get; set; }

        public Cid CidScl { get; set; }

        /// <summary>
        /// Starts at the direct parent, not at this node, and returns the nearest ancestor
        /// assignable to TParent, or null once the top of the tree is passed.
        /// </summary>
        public TParent GetParent<TParent>() where TParent : CidBase
        {
            for (CidBase p = Parent; p != null; p = p.Parent)
            {
                TParent tp;
                if ((tp = p as TParent) != null)
                    return tp;
            }
            return null;
        }

        /// <summary>
        /// A new snapshot of the source element's attributes as name/value pairs on each read; null
        /// when the node has no source element.
        /// </summary>
        public List<KeyValuePair<string, string>> Attributes =>
            XmlElement?.Attributes.OfType<XmlAttribute>().Select(x =>
                new KeyValuePair<string, string>(x.Name, x.Value)).ToList();

        /// <summary>
        /// Returns a copy, so callers can add or remove children while they enumerate it.
        /// </summary>
        public List<CidBase> Childs => childs.ToList();

        /// <summary>
        /// Duplicates are not checked: adding the same node twice lists it, and saves it, twice.
        /// </summary>
        public void AddChild(CidBase node)
        {
            node.Parent = this;
            childs.Add(node);
        }

        /// <summary>
        /// Removes only the first occurrence and leaves Parent unchanged; a node that is not in the
        /// list, null included, is ignored.
        /// </summary>
        public void RemoveChild(CidBase node)
        {
            childs.Remove(node);
        }

        public void AddChilds(IEnumerable<CidBase> nodes)
        {
            foreach (var node in nodes)
                AddChild(node);
        }

        private List<CidBase> _allChilds;
        /// <summary>
        /// Direct children first, then each child's own descendants in child order; for children A
        /// and B where A has child A1, the result is A, B, A1.
        /// </summary>
        public List<CidBase> AllChilds => _allChilds ?? childs.Concat(childs.SelectMany(x => x.AllChilds)).ToList();

        protected readonly List<CidBase> childs = new List<CidBase>();
        public CidEnums.CidNodeTypes NodeType = CidEnums.CidNodeTypes.None;

        protected CidBase(CidEnums.CidNodeTypes nType, XmlElement xmlElement = null)
        {
            NodeType = nType;
            if (xmlElement == null)
                return;
            XmlElement = xmlElement;
        }

        /// <summary>
        /// The element name used by Save and matched by the foreign-content Load; by default the
        /// enum member name, so CidNodeTypes.Header gives "Header".
        /// </summary>
        protected virtual string NodeName => NodeType.ToString();

        protected virtual string NodeNamespace => xmlns;

        /// <summary>
        /// An empty prefix together with NodeNamespace places elements in the default SCL namespace
        /// that is declared on the root.
        /// </summary>
        protected virtual string NodeNamespacePrefix => "";

        public virtual void Load(XmlElement xmlElement)
        {
        }
        /// <summary>
        /// A null parent returns null. Otherwise this node's element is appended under xmlElement
        /// and the children are saved in list order, which sets element order in the output.
        /// </summary>
        public virtual XmlElement Save(XmlDocument doc, XmlElement xmlElement)
        {
            if (xmlElement == null)
                return null;

            var node = AddNode(doc, xmlElement, NodeName);

            childs.ForEach(x => x.Save(doc, node));

            return node;
        }

        /// <summary>
        /// The value goes through GetString, so null is written as an empty attribute and numbers
        /// use invariant culture.
        /// </summary>
        public static void AddAttr(XmlDocument doc, XmlElement xmlElement, string name, object value)
        {
            if (xmlElement == null)
                return;
            var attr = doc.CreateAttribute(name);
            attr.Value = GetString(value);
            xmlElement.Attributes.Append(attr);
        }

        public void AddAttr(XmlDocument doc, XmlElement xmlElement, Expression<Func<object>> o)
        {
            if (xmlElement == null)
                return;
            // The lambda is compiled and invoked to read the member's current value; () =>
            // revision holding "A" writes revision="A".
            object value = o.Compile().Invoke();
            AddAttr(doc, xmlElement, o, value);
        }

        public void AddAttr(XmlDocument doc, XmlElement xmlElement, Expression<Func<object>> o, object value)
        {
            if (xmlElement == null)
                return;
            var name = GetName(o);
            AddAttr(doc, xmlElement, name, value);
        }

        public XmlElement AddNode(XmlDocument doc, XmlElement xmlElement, string name)
        {
            var node = doc.CreateElement(NodeNamespacePrefix, name, NodeNamespace); //XmlElement
            xmlElement.AppendChild(node);
            return node;
        }

        /// <summary>
        /// When a value-type member is boxed to object, the body is wrapped in a Convert node, so
        /// its operand is unwrapped first; a body that is not a member access throws
        /// InvalidCastException.
        /// </summary>
        public static string GetName(Expression<Func<object>> o)
        {
            var expression = o.Body.NodeType == ExpressionType.Convert
                ? (MemberExpression)((UnaryExpression)o.Body).Operand
                : (MemberExpression)o.Body;
            return expression.Member.Name;
        }

        /// <summary>
        /// A missing element or missing attribute returns defVal. A present value is parsed by T's
        /// TypeConverter in invariant culture, and any failure also returns defVal; for example,
        /// "abc" read as int gives defVal.
        /// </summary>
        public static T GetAttrValue<T>(XmlElement xmlElement, Expression<Func<object>> o, T defVal = default(T), bool isOptional = false)
        {
            var defaultValue = string.Empty;
            // defaultValue starts empty and is reused as the out variable for the raw attribute
            // text.
            if (!TryGetAttrStringValue(xmlElement, o, defaultValue, out defaultValue))
                return defVal;

            try
            {
                var c = TypeDescriptor.GetConverter(typeof(T));
                return (T)c.ConvertFromString(null, System.Globalization.CultureInfo.InvariantCulture, defaultValue);
            }
            catch
            {
                return defVal;
            }
        }

        /// <summary>
        /// Same conversion as above but takes the attribute name directly; xmlElement is
        /// dereferenced without a null check.
        /// </summary>
        public static T GetAttrValue<T>(XmlElement xmlElement, string attrName, T defVal, bool isOptional = false)
        {
            var attr = xmlElement.Attributes[attrName];
            if (attr == null)
                return defVal;
            var value = attr.Value;
            try
            {
                var c = TypeDescriptor.GetConverter(typeof(T));
                return (T)c.ConvertFromString(null, System.Globalization.CultureInfo.InvariantCulture, value);
            }
            catch
            {
                return defVal;
            }
        }

        public T GetAttrValueOptional<T>(XmlElement xmlElement, Expression<Func<object>> o, T defVal)
        {
            return GetAttrValue(xmlElement, o, defVal, true);
        }

        /// <summary>
        /// Returns true whenever the attribute exists, even with an empty value; value keeps defVal
        /// otherwise.
        /// </summary>
        public static bool TryGetAttrStringValue(XmlElement xmlElement, Expression<Func<object>> o, string defVal, out string value)
        {
            value = defVal;
            if (xmlElement == null)
                return false;
            string name = GetName(o);
            if (xmlElement.Attributes[name] != null)
            {
                value = xmlElement.Attributes[name].Value;
                return true;
            }
            return false;
        }


        /// <summary>
        /// Null gives an empty string; other values go through their TypeConverter in invariant
        /// culture, so 1.5 is written "1.5" and never "1,5".
        /// </summary>
        public static string GetString(object value)
        {
            if (value == null)
                return string.Empty;
            var valueType = value.GetType();
            var c = TypeDescriptor.GetConverter(valueType);
            return c.ConvertToString(null, System.Globalization.CultureInfo.InvariantCulture, value);
        }

        /// <summary>
        /// Namespace of every modeled element, and excluded from foreign-content capture.
        /// </summary>
        protected static string xmlns = "http://www.iec.ch/61850/2003/SCL";
        protected static string xsdNamespace = "http://www.w3.org/2001/XMLSchema";
        protected static string xsiNamespace = "http://www.w3.org/2001/XMLSchema-instance";
        /// <summary>
        /// Bound to the melrevio prefix on every root that GetDocument creates, and excluded from
        /// foreign-content capture.
        /// </summary>
        protected static string sybenor3Namespace = "http://www.sybenor.example/2017/e3/SCL";
        protected static string melrevio = "melrevio";
    }

    /// <summary>
    /// The document root; its Save override writes into the given SCL element itself instead of
    /// creating a child element.
    /// </summary>
    public class Cid : CidBaseElement
    {
        private XmlDocument _document;
        private XmlElement _root;
        /// <summary>
        /// Extra prefixed declarations keyed by attribute name, e.g. "xmlns:xsi", written back onto
        /// the new root by GetDocument.
        /// </summary>
        public Dictionary<string, string> Namespaces = new Dictionary<string, string>();

        public Cid(XmlElement xmlElement = null) : base(CidEnums.CidNodeTypes.CID, xmlElement)
        {
        }

        public Cid(string fileName = "") : base(CidEnums.CidNodeTypes.CID)
        {
            // A missing file leaves an empty model with SCLFileType CID.
            if (!System.IO.File.Exists(fileName))
                return;

            var extension = System.IO.Path.GetExtension(fileName)?.TrimStart('.');
            // The extension without its dot is matched to an SCLFileType name ignoring case; no
            // match gives UnKnown.
            SCLFileType = Enum.TryParse(extension, true, out CidEnums.SCLFileType fileExtType) ? fileExtType : CidEnums.SCLFileType.UnKnown;
            _document = new XmlDocument();
            _document.Load(fileName);
            // Selects each namespace node whose URI is not already in scope on the parent element,
            // so declarations made on nested elements are collected as well as those on the root.
            var nodes = _document.SelectNodes("//namespace::*[not(. = ../../namespace::*)]");
            // The first declaration of a prefix wins; a later one with a different URI is dropped
            // by the ContainsKey check.
            foreach (var n in nodes)
            {
                var xmlAttr = n as XmlAttribute;
                // The default SCL namespace, the xml prefix and melrevio are skipped because
                // GetDocument always writes or implies them.
                if (xmlAttr != null && !Namespaces.ContainsKey(xmlAttr.Name) && xmlAttr.Name != "xmlns:melrevio" && xmlAttr.Name != "xmlns" && xmlAttr.Name != "xmlns:xml")
                    Namespaces.Add(xmlAttr.Name, xmlAttr.Value);
            }
            _root = _document.DocumentElement;
            if (_root == null)
                return;
            // Load only runs when the document has a root element.
            Load(_root);
        }

        public Cid() : base(CidEnums.CidNodeTypes.CID)
        {
        }

        public string revision;
        public string version;
        private CidHeader header;
        /// <summary>
        /// The getter returns the first Header in the child list, while the setter swaps the
        /// backing field out of the list, so assigning keeps a single Header; the value must not be
        /// null, since AddChild dereferences it.
        /// </summary>
        public CidHeader Header
        {
            get { return childs.FirstOrDefault(x => x.NodeType == CidEnums.CidNodeTypes.Header) as CidHeader; }
            set
            {
                RemoveChild(header);
                header = value;
                AddChild(header);
            }
        }

        private CidCommunication communication;
        public CidCommunication Communication
        {
            get { return childs.FirstOrDefault(x => x.NodeType == CidEnums.CidNodeTypes.Communication) as CidCommunication; }
            set
            {
                RemoveChild(communication);
                communication = value;
                AddChild(communication);
            }
        }

        public List<CidIed> IedList => childs.OfType<CidIed>().ToList();

        /// <summary>
        /// A null IED is ignored; CidScl is set at once so the IED can reach the root before Load's
        /// final pass.
        /// </summary>
        public void AddIed(CidIed Ied)
        {
            if (Ied == null)
                return;
            Ied.CidScl = this;
            AddChild(Ied);
        }

        public CidEnums.SCLFileType _sclFileType = CidEnums.SCLFileType.CID;
        public CidEnums.SCLFileType SCLFileType
        {
            get { return _sclFileType; }
            set { _sclFileType = value; }
        }

        private CidDataTypeTemplates dataTypeTemplates;
        public CidDataTypeTemplates DataTypeTemplates
        {
            get { return childs.FirstOrDefault(x => x.NodeType == CidEnums.CidNodeTypes.DataTypeTemplates) as CidDataTypeTemplates; }
            set
            {
                RemoveChild(dataTypeTemplates);
                dataTypeTemplates = value;
                AddChild(dataTypeTemplates);
            }
        }

        /// <summary>
        /// Children are added as Header, Communication, the IEDs, then DataTypeTemplates, and Save
        /// writes them in that order. A missing section passes a null element to its constructor
        /// and the node is still added.
        /// </summary>
        public override void Load(XmlElement xmlElement)
        {
            base.Load(xmlElement);

            if (xmlElement == null)
                return;
            
            var el = xmlElement;

            // When the attributes are absent, the defaults "A" and "2007" are used.
            revision = GetAttrValue(el, () => revision, "A");
            version = GetAttrValue(el, () => version, "2007");
            
            Header = new CidHeader(el["Header"]);
            Communication = new CidCommunication(el["Communication"]);

            foreach (XmlNode node in xmlElement.ChildNodes)
            {
                if (node.Name == "IED")
                    AddIed(new CidIed((XmlElement)node));
            }

            DataTypeTemplates = new CidDataTypeTemplates(el["DataTypeTemplates"]);

            // Runs after the whole tree is built, so nodes created inside child constructors also
            // get the root reference.
            foreach (var childNode in Childs.Concat(Childs.SelectMany(x => x.AllChilds)))
                childNode.CidScl = this;
        }

        public void Save(string fileName = "")
        {
            // The output is built in a new document rather than the loaded one, so only modeled
            // data, recorded namespaces and captured foreign content are written.
            var doc = GetDocument();
            _root = doc.DocumentElement;

            Save(doc, _root);

            doc.Save(fileName);
        }

        /// <summary>
        /// Replaces _document and _root on each call; the root carries no attributes until
        /// Save(doc, element) adds revision and version.
        /// </summary>
        public XmlDocument GetDocument()
        {
            _document = new XmlDocument();

            var aa = _document.CreateXmlDeclaration("1.0", "UTF-8", null);
            _document.AppendChild(aa);

            _root = _document.CreateElement("SCL", xmlns);
            // The melrevio prefix is written here on every save, which is why the constructor
            // skips it when it collects namespaces.
            _root.SetAttribute("xmlns:melrevio", sybenor3Namespace);
            foreach (var namespc in Namespaces)
                _root.SetAttribute(namespc.Key, namespc.Value);
            _document.AppendChild(_root);

            return _document;
        }

        private sealed class Utf8StringWriter : System.IO.StringWriter
        {
            /// <summary>
            /// Overrides StringWriter's default UTF-16, which XmlWriter would otherwise copy into
            /// the declaration.
            /// </summary>
            public override Encoding Encoding => new UTF8Encoding(false);
        }

        public void Save(System.IO.Stream stream)
        {
            var doc = GetDocument();
            _root = doc.DocumentElement;
            Save(doc, _root);
            // The text is built in memory and then encoded as UTF-8. The writer reports
            // UTF-8, so the declaration matches the bytes.
            using (var sw = new Utf8StringWriter())
            {
                using (var xw = XmlWriter.Create(sw, new XmlWriterSettings() { Indent = true }))
                {
                    doc.WriteTo(xw);
                    xw.Flush();
                    var ss = sw.GetStringBuilder().ToString();
                    // Encoding.UTF8.GetBytes writes no byte-order mark, so the stream starts with
                    // the declaration.
                    var bytes = System.Text.Encoding.UTF8.GetBytes(ss);
                    // The stream is neither closed nor rewound; the caller keeps ownership of it.
                    stream.Write(bytes, 0, bytes.Length);
                }
            }
        }

        /// <summary>
        /// Unlike CidBase.Save, no new element is created, because the root passed in already is
        /// the SCL element.
        /// </summary>
        public override XmlElement Save(XmlDocument doc, XmlElement xmlElement)
        {
            AddAttr(doc, xmlElement, () => revision);
            AddAttr(doc, xmlElement, () => version);
            Childs.ForEach(x => x.Save(doc, xmlElement));
            return xmlElement;
        }

        public uint GetGroupsCount()
        {
            // Follows the first IED, its first access point, server, first logical device and Ln0
            // setting control; a missing link anywhere gives 1.
            var num =
                IedList?.FirstOrDefault()
                    ?.AccessPointList?.FirstOrDefault()
                    ?.Server?.LDeviceList?.FirstOrDefault()
                    ?.Ln0?.SettingControl?.numOfSGs;
            return num ?? (uint)1;
        }
    }
}
