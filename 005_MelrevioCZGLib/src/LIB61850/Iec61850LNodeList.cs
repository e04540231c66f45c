/*
 * Keeps the logical nodes of an IEC 61850 configuration and moves them between memory and XML.
 * AddLNode builds a node from a library node type. Load rebuilds nodes and their DO children from
 * XML text, and Save writes the same LNodeList/LNode/DO layout back, tagged with the owner's 61850
 * library version. Save and Load share the attribute names lnClass, prefix and instance, so a
 * change to one must be matched in the other. GetLinkedSignals walks each node's data object tree
 * and collects the objects that carry a link.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG2;

namespace Melrevio.CZGLib.LIB61850
{
    public class Iec61850LNodeList : CzgElementListComponent2<Iec61850LNode>
    {
        public string Lib61850PathInArm;

        public override string ComponentName
        {
            get { return null; }
        }
        
        public Iec61850LNodeList(CzgConfig2 owner)
            : base(owner)
        {
            
        }

        /// <summary>
        /// Copies the class from the library type and takes the instance from the caller; the
        /// prefix is left unset. Only data objects whose Use is exactly "M" are created. The node
        /// is added to the list after its data objects exist.
        /// </summary>
        public Iec61850LNode AddLNode(Lib61850 lib, Lib61850LNodeType libNode, int inst)
        {
            var newIec61850LNode = new Iec61850LNode(this);
            newIec61850LNode.LnClass = libNode.LnClass;
            newIec61850LNode.Instance = inst;

            foreach (var dObj in libNode.DoList.Where(d => d.Use == "M"))
                newIec61850LNode.AddDataObject(lib, dObj);

            Add(newIec61850LNode);
            return newIec61850LNode;
        }

        public void Save(Stream stream)
        {
            var xmlDoc = new XmlDocument();
            var xmlDeclaration = xmlDoc.CreateXmlDeclaration("1.0", "UTF-8", null);
            // The document is still empty here, so root is null and InsertBefore appends the
            // declaration as the first child.
            var root = xmlDoc.DocumentElement;
            xmlDoc.InsertBefore(xmlDeclaration, root);

            var lNodeList = xmlDoc.CreateElement(string.Empty, "LNodeList", string.Empty);
            AddAttr(xmlDoc, lNodeList, "libVersion", this.Owner.LZGConfig.VerLibrary61850.ToString());
            xmlDoc.AppendChild(lNodeList);
            foreach (var lNode in this)
            {
                var xmlLNode = xmlDoc.CreateElement(string.Empty, "LNode", string.Empty);
                AddAttr(xmlDoc, xmlLNode, "lnClass", lNode.LnClass);
                AddAttr(xmlDoc, xmlLNode, "prefix", lNode.Prefix);
                AddAttr(xmlDoc, xmlLNode, "instance", lNode.Instance.ToString());
                lNodeList.AppendChild(xmlLNode);

                // Each data object serialises itself, children included, into an element of the
                // same document.
                foreach (var dobj in lNode.DataObjects)
                    xmlLNode.AppendChild(dobj.Save(xmlDoc));
            }

            using (var stringWriter = new StringWriter())
            {
                using (var xw = XmlWriter.Create(stringWriter, new XmlWriterSettings { Indent = true }))
                {
                    xmlDoc.WriteTo(xw);
                    xw.Flush();
                    // The text is encoded as UTF-8 and written at the stream's current position;
                    // the caller keeps ownership of the stream, which is not closed or rewound.
                    var res = stringWriter.GetStringBuilder().ToString();
                    byte[] buffer = res.GetBytes(Encoding.UTF8);
                    stream.Write(buffer, 0, buffer.Length);
                }
            }
        }

        public static void AddAttr(XmlDocument doc, XmlElement element, string name, string value)
        {
            element.Attributes.Append(doc.CreateAttribute(name));
            element.Attributes[name].Value = value;
        }

        /// <summary>
        /// Each LNode must carry lnClass, prefix and instance attributes, and each DO must carry
        /// name, type and instance. A missing attribute gives a null lookup and an exception.
        /// Elements with other names are ignored.
        /// </summary>
        public void Load(string content)
        {
            var xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;
            xmlDoc.LoadXml(content);
            var lNodeList = xmlDoc.DocumentElement;
            if (lNodeList == null)
                return;
            foreach (var xmlLNode in lNodeList.ChildNodes.OfType<XmlElement>().Where(e => e.Name == "LNode"))
            {
                var lNode = new Iec61850LNode(this);
                lNode.LnClass = xmlLNode.Attributes["lnClass"].Value;
                lNode.Prefix = xmlLNode.Attributes["prefix"].Value;
                lNode.Instance = int.Parse(xmlLNode.Attributes["instance"].Value);
                // The node is added before its data objects are read, so each data object is built
                // with a parent that already belongs to this list.
                Add(lNode);
                foreach (var xmlObj in xmlLNode.ChildNodes.OfType<XmlElement>().Where(e => e.Name == "DO"))
                {
                    var da = new Iec61850DataObject(lNode);
                    da.Class = Lib61850Class.DO;
                    da.Name = xmlObj.Attributes["name"].Value;
                    da.Type = xmlObj.Attributes["type"].Value;
                    da.Instance = int.Parse(xmlObj.Attributes["instance"].Value);
                    lNode.DataObjects.Add(da);
                    da.Load(xmlObj);
                }
            }

            // Runs once, after every node and data object has been loaded.
            Iec61850LNode.NotifyAboutRestart(this, false);
        }

        public List<Iec61850DataObject> GetLinkedSignals()
        {
            var res = new List<Iec61850DataObject>();
            foreach (var lnode in this)
            {
                foreach (var dobj in lnode.DataObjects)
                    res.AddRange(GetLinkedObjSignals(dobj));
            }
            return res;
        }

        /// <summary>
        /// Depth-first: an object with LinkType 1 to 9 is taken and its attributes are not
        /// searched. Any other value descends into Attributes. Example: a DO with LinkType 0 whose
        /// attributes have LinkType 3 and 0 yields the first attribute and then searches the second
        /// attribute's children.
        /// </summary>
        private List<Iec61850DataObject> GetLinkedObjSignals(Iec61850DataObject obj)
        {
            var result = new List<Iec61850DataObject>();
            if (obj.LinkType > 0 && obj.LinkType < 10)
                result.Add(obj);
            else
                foreach(var cild in obj.Attributes)
                    result.AddRange(GetLinkedObjSignals(cild));
            return result;
        }
    }
}
