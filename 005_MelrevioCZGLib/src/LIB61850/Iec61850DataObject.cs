/*
 * Models one node of an IEC 61850 data tree below a logical node: a data object, sub-object or
 * attribute, as given by its Lib61850Class. AddAttribute builds children from library type
 * definitions. For SDO and SDA children it recurses through InflateDO and InflateDA, which add
 * only the mandatory members. Save and Load turn the tree into nested XML elements and back. Links
 * are held in memory as object Id strings but written as 1-based positions in the configuration's
 * lists, and GetLinkIndex and GetLinkId convert between the two. Structural and link edits set the
 * configuration's restart flag, and the object also serves as a data set entry whose Index is its
 * position among the linked signals.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Iec61850;
using Melrevio.CZGLib.LZG.Units;
using Melrevio.CZGLib.Properties;

namespace Melrevio.CZGLib.LIB61850
{
    public class Iec61850DataObject : CZGObject<CZGObject>, ICzgElement, IDataSetViewModel
    {
        /// <summary>
        /// Each property below reads and writes its value through one of these parameters.
        /// </summary>
        public ICzgParameter<Lib61850Class> Class_Param { get; private set; }
        public ICzgParameter<string> Type_Param { get; private set; }
        public ICzgParameter<string> Fc_Param { get; private set; }
        public ICzgParameter<Int32> Instance_Param { get; private set; }
        public ICzgParameter<Int32> LinkType_Param { get; private set; }
        public ICzgParameter<string> LinkValue_Param { get; private set; }

        public Lib61850Class Class
        {
            get { return GetCzgParameterValue(Class_Param); }
            set { SetCzgParameterValue(Class_Param, value); }
        }

        public string Type
        {
            get { return GetCzgParameterValue(Type_Param); }
            set { SetCzgParameterValue(Type_Param, value); }
        }
        public string Fc
        {
            get { return GetCzgParameterValue(Fc_Param); }
            set { SetCzgParameterValue(Fc_Param, value); }
        }

        public int Instance
        {
            get { return GetCzgParameterValue(Instance_Param); }
            // Only the Instance, LinkType and LinkValue setters set the restart flag; Class, Type
            // and Fc change silently.
            set { SetCzgParameterValue(Instance_Param, value); Iec61850LNode.NotifyAboutRestart(this); }
        }
        public int LinkType
        {
            get { return GetCzgParameterValue(LinkType_Param); }
            set { SetCzgParameterValue(LinkType_Param, value); Iec61850LNode.NotifyAboutRestart(this); }
        }
        public string LinkValue
        {
            get { return GetCzgParameterValue(LinkValue_Param); }
            set { SetCzgParameterValue(LinkValue_Param, value); Iec61850LNode.NotifyAboutRestart(this); }
        }

        /// <summary>
        /// Nested members of this node; every child created here gets this object as its Owner.
        /// </summary>
        public CzgChildObjectList<Iec61850DataObject> Attributes { get; private set; }

        /// <summary>
        /// Путь к атрибуту LN
        /// </summary>
        public string Path
        {
            // Recurses up through parent data objects until the owner is the logical node, whose
            // Title starts the path: stVal under Pos under XCBR1 gives "XCBR1/Pos/stVal". An owner
            // of any other type makes the cast throw.
            get
            {
                var parent = Owner as Iec61850DataObject;
                return (parent != null ? parent.Path : ((Iec61850LNode)Owner).Title) + "/" + Name;
            }
        }

        public Iec61850DataObject(CZGObject owner) : base(owner)
        {
            Class_Param = CreateCzgParameter<Lib61850Class>();
            Type_Param = CreateCzgParameter("");
            Fc_Param = CreateCzgParameter("");
            LinkType_Param = CreateCzgParameter(0);
            LinkValue_Param = CreateCzgParameter("");
            Instance_Param = CreateCzgParameter(0);
            Allowed = true;
            RegisterChildEntities(
                Attributes = new CzgChildObjectList<Iec61850DataObject>(this)
                );
        }

        public Iec61850DataObject AddAttribute(Lib61850 lib, Lib61850_A lib61850A)
        {
            var obj = new Iec61850DataObject(this)
            {
                Class = lib61850A.Class,
                Name = lib61850A.Name,
                Type = lib61850A.Type,
                Fc = lib61850A.Fc,
            };
            Attributes.Add(obj);
            // Only structured classes are expanded further; any other class stays a leaf.
            if (lib61850A.Class == Lib61850Class.SDO)
                obj.InflateDO(lib, lib61850A.Type);
            else if (lib61850A.Class == Lib61850Class.SDA)
                obj.InflateDA(lib, lib61850A.Type);

            // Runs once for every child added, including each one added during recursive
            // inflation.
            Iec61850LNode.NotifyAboutRestart(this);

            return obj;
        }
        public void InflateDO(Lib61850 lib, string type)
        {
            // Takes the first type whose Id matches, then adds only members with Use "M"; each
            // added member may recurse again through AddAttribute.
            var doType = lib.DoTypes.Find(d => d.Id == type);
            foreach (var a in doType.Data.Where(a => a.Use == "M"))
                AddAttribute(lib, a);
        }

        public void InflateDA(Lib61850 lib, string type)
        {
            var doType = lib.DaTypes.Find(d => d.Id == type);
            foreach (var a in doType.Data.Where(a => a.Use == "M"))
                AddAttribute(lib, a);
        }

        /// <summary>
        /// Detaches this node from whichever container holds it, either a parent data object or the
        /// logical node.
        /// </summary>
        public void Remove()
        {
            if(Owner is Iec61850DataObject)
                ((Iec61850DataObject)Owner).Attributes.Remove(this);
            else if(Owner is Iec61850LNode)
                ((Iec61850LNode) Owner).DataObjects.Remove(this);
            
            Iec61850LNode.NotifyAboutRestart(this);
        }

        private CzgConfig2 GetCfg()
        {
            // Climbs the owner chain until it reaches the CzgConfig2 that holds the link target
            // lists.
            ICZGOwner owner = Owner;
            while(!(owner is CzgConfig2))
                owner = owner.Owner;
            return (CzgConfig2)owner;
        }

        /// <summary>
        /// Turns the stored Id into a 1-based list position. For example, LinkType 2 with the Id of
        /// a DspStates entry whose Index is 2 gives "3". An Id that matches no entry gives null,
        /// and any other LinkType returns LinkValue unchanged.
        /// </summary>
        public string GetLinkIndex()
        {
            if (string.IsNullOrEmpty(LinkValue))
                return null;
            var czg = GetCfg();
            switch (LinkType)
            {
                case 1:
                    var imos = czg.Matrix.ImosList.FirstOrDefault(i => i.Id.ToString() == LinkValue);
                    return imos != null ? (imos.Index + 1).ToString() : null;
                case 2:
                    var dsp = czg.DspStates.FirstOrDefault(i => i.Id.ToString() == LinkValue);
                    return dsp != null ? (dsp.Index + 1).ToString() : null;
                case 3:
                    var ssf = czg.SSFStates.FirstOrDefault(i => i.Id.ToString() == LinkValue);
                    return ssf != null ? (ssf.Index + 1).ToString() : null;
            }

            return LinkValue;
        }

        /// <summary>
        /// Reverses GetLinkIndex: "3" with type 2 returns the Id of DspStates[2]. For types 1 to 3,
        /// text that is not an integer makes Int32.Parse throw, and a position outside the list
        /// throws as well.
        /// </summary>
        private string GetLinkId(int objLinkType, string val)
        {
            if (string.IsNullOrEmpty(val))
                return null;
            var czg = GetCfg();
            switch (objLinkType)
            {
                case 1:
                    return czg.Matrix.ImosList[Int32.Parse(val) - 1].Id.ToString();
                case 2:
                    return czg.DspStates[Int32.Parse(val) - 1].Id.ToString();
                case 3:
                    return czg.SSFStates[Int32.Parse(val) - 1].Id.ToString();
            }
            return val;
        }

        public XmlElement Save(XmlDocument doc)
        {
            // The element name is the class name, for example "DO", which Load turns back into the
            // enum with Enum.Parse.
            var elem = doc.CreateElement(string.Empty, Class.ToString(), string.Empty);
            Iec61850LNodeList.AddAttr(doc, elem, "name", Name);
            Iec61850LNodeList.AddAttr(doc, elem, "type", Type);

            // A DO writes its instance, an SDO writes neither instance nor fc, and every other
            // class writes fc; Load likewise reads fc for every class except SDO.
            if (Class == Lib61850Class.DO)
                Iec61850LNodeList.AddAttr(doc, elem, "instance", Instance.ToString());
            else if (Class != Lib61850Class.SDO)
                Iec61850LNodeList.AddAttr(doc, elem, "fc", Fc);

            // The Link child is written only for positive link types, and its text is the 1-based
            // position rather than the stored Id.
            if (LinkType > 0)
            {
                var link = doc.CreateElement(string.Empty, "Link", string.Empty);
                Iec61850LNodeList.AddAttr(doc, link, "type", LinkType.ToString());
                link.InnerText = GetLinkIndex();
                elem.AppendChild(link);
            }
            foreach (var attr in Attributes)
                elem.AppendChild(attr.Save(doc));
            return elem;
        }

        public void Load(XmlElement element)
        {
            // Builds one child per XML element. SDO and SDA children recurse into their own
            // elements, and the other children read their optional Link element.
            foreach (var a in element.ChildNodes.OfType<XmlElement>())
            {
                var attr = new Iec61850DataObject(this)
                {
                    Class = (Lib61850Class)Enum.Parse(typeof(Lib61850Class), a.LocalName),
                    Name = a.Attributes["name"].Value,
                    Type = a.Attributes["type"].Value
                };
                if (attr.Class != Lib61850Class.SDO)
                    attr.Fc = a.Attributes["fc"].Value;
                Attributes.Add(attr);
                if (attr.Class == Lib61850Class.SDO || attr.Class == Lib61850Class.SDA)
                    attr.Load(a);
                else
                {
                    var link = a.ChildNodes.OfType<XmlElement>().FirstOrDefault(e => e.Name == "Link");
                    if (link != null)
                    {
                        // LinkType is set before LinkValue so that GetLinkId converts the position
                        // for the right list.
                        attr.LinkType = int.Parse(link.Attributes["type"].Value);
                        if (link.FirstChild != null)
                            attr.LinkValue = GetLinkId(attr.LinkType, link.FirstChild.InnerText);
                    }
                }
            }
        }

        public string Title => Path;
        public bool Selected { get; set; }
        public bool Allowed { get; set; }
        public object Signal => this;
        public int DataSetSignalsIndex { get; set; }
        public int DisplayIndex => DataSetSignalsIndex + 1;
        /// <summary>
        /// Converts the zero-based Index into a 1-based number; a node missing from the linked list
        /// has Index -1 and gets 0.
        /// </summary>
        public int GroupIndex => Index + 1;
        public string GroupName => Resources.DataSetSettingsViewModel_UpdateProperties_AdditionalNodes;

        public ICzgComponent CzgComponent => null;

        public int Index
        {
            get
            {
                // Climbs to the logical node, then asks that node's owning list for the linked
                // signals and finds this object's position in it.
                ICZGOwner owner = Owner;
                while (!(owner is Iec61850LNode))
                {
                    owner = owner.Owner;
                }
                var list = ((Iec61850LNode)owner).Owner.GetLinkedSignals();
                return list.IndexOf(this);
            }
        }

        public LZGUnit MeasuringUnit { get; set; }

        public Originator Originator { get; set; }
        public IecDataSetType DataSetType => IecDataSetType.Mixed;

        public SyncDataSet SyncDataSet { get; set; } = new SyncDataSet();

        public string SourceSignal { get; set; }
        public IEC61850.CidEnums.ObjectTypesEnum TypeSourceSignal { get; set; }

        /// <summary>
        /// For example, "3: XCBR1/Pos/stVal".
        /// </summary>
        public string TitleWithNumber => $"{GroupIndex}: {Title}";
    }
}
