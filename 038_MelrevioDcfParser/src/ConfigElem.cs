/*
 * Base class for every configuration node: it keeps a parent link and an ordered child list, and
 * subclasses supply Parse, the column count handed to DcfRegex.Split, and a shallow GetClone.
 * ChainClone, GetAllSubItems and GetChildByHash walk the tree recursively. GetMenu builds an XML
 * menu tree from a node's name, its children and its first child's type, and GetSettings is
 * overridden by nodes that have values to write.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Melrevio.IEC103.IO.Iec60870Part5.Protocol103;

namespace Melrevio.DcfParser {
    public abstract class ConfigElem {
        public string Name;
        public ConfigElem Parent;
        /// <summary>
        /// NewValue can be replaced as a whole, OldValue cannot; both start empty.
        /// </summary>
        private List<object> _newValue = new List<object>();
        private readonly List<object> _oldValue = new List<object>();
        private readonly List<ConfigElem> _childs = new List<ConfigElem>();

        public List<object> OldValue
        {
            get { return _oldValue; }
        }
        public List<object> NewValue
        {
            get { return _newValue; }
            set { _newValue = value; }
        }
        public bool IsChanged { get; set; }
        public byte DataSize { get; set; }
        public int Number { get; set; }
        public GenericDataType DataType { get; set; }
        public List<ConfigElem> Items
        {
            get { return _childs; }
        }
        private string _tag = string.Empty;
        public string Tag
        {
            get { return _tag; }
            set { _tag = value; }
        }

        /// <summary>
        /// Walks the ancestors only: it compares each parent's name, not the element's own, with
        /// "Уставки", so that node itself is not a setting but everything below it is.
        /// </summary>
        public bool IsSetting
        {
            get
            {
                for (ConfigElem parent = this; parent.Parent != null; parent = parent.Parent)
                {
                    if ("Уставки".Equals(parent.Parent.Name))
                        return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Inserted children take this entry as Parent, and if before is not a child the index is -1
        /// and InsertRange throws.
        /// </summary>
        public void InsertChilds(List<ConfigElem> e, ConfigElem before) {
            _childs.InsertRange(_childs.IndexOf(before), e); 
            foreach (var configElem in e) configElem.Parent = this;
        }

        /// <summary>
        /// Parent is set here and again in AddChild; the outcome is the same.
        /// </summary>
        public void AddChilds(List<ConfigElem> e) {
            foreach (var configElem in e) {
                configElem.Parent = this;
                AddChild(configElem);
            }
        }

        /// <summary>
        /// Appends at the end and returns the added element itself.
        /// </summary>
        public ConfigElem AddChild(ConfigElem e) {
            _childs.Add(e);
            e.Parent = this;
            return _childs.Last();
        }

        /// <summary>
        /// The removed element keeps its Parent reference.
        /// </summary>
        public void RemoveChild(ConfigElem e) {
            _childs.Remove(e);
        }

        public void RemoveChilds() {
            _childs.Clear();
        }

        public virtual string[] Split(string s) {
            return DcfRegex.Split(s, GetMaxElemCount());
        }

        protected abstract int GetMaxElemCount();
        public abstract void Parse(string s);
        /// <summary>
        /// Post-order: each child's subtree comes before the element, so the element passed in is
        /// last in the list.
        /// </summary>
        public List<ConfigElem> GetAllSubItems(ConfigElem elem) {
            var sum = new List<ConfigElem>();
            foreach (var item in elem._childs) {
                sum.AddRange(GetAllSubItems(item));
            }
            sum.Add(elem);
            return sum;
        }
        public List<ConfigElem> GetAllSubItems() {
            return GetAllSubItems(this);
        }
        /// <summary>
        /// Matches the Hash attribute that GetMenu writes, searching this node and all descendants;
        /// returns the first match in post-order, or null.
        /// </summary>
        public ConfigElem GetChildByHash(int hash) {
            List<ConfigElem> configElems = GetAllSubItems(this);
            ConfigElem retVal = configElems.Find(x => x.GetHashCode() == hash);
            return retVal;
        }

        /// <summary>
        /// Returns null to hide a node: the names "Аналоговые каналы" and "DS", alarms with Fun or
        /// Inf zero, and value or channel lines whose GIN has both parts zero. A leaf becomes a
        /// Form only for the three named views; a node named "Векторы" with children is also a
        /// Form. Otherwise the first child decides: if it has no children this node is a Form whose
        /// ClassName follows that child's type, else a Group holding the menus of all children.
        /// </summary>
        public virtual XmlElement GetMenu() {
            XmlDocument xml = new XmlDocument();
            XmlElement retVal;
            if ("Аналоговые каналы".Equals(Name))
                return null;
            else if ("DS".Equals(Name))
                return null;
            else if ((this is Alarm) && (((Alarm)this).Fun == 0 || ((Alarm)this).Inf == 0))
                return null;
            else if ((this is AnalogValueString) && (((AnalogValueString)this).Gin.Entry == 0 && ((AnalogValueString)this).Gin.Group == 0))
                return null;
            else if ((this is AnalogChanelString) && (((AnalogChanelString)this).Gin.Entry == 0 && ((AnalogChanelString)this).Gin.Group == 0))
                return null;
            else {
                if (_childs.Count == 0) {
                    // The three names map to ClassName Oscillogramms, E1Malfunction and E1Vectors
                    // in that order.
                    if ("Осциллограммы".Equals(Name) || "Неисправность".Equals(Name) || "Векторы".Equals(Name))
                    {
                        retVal = xml.CreateElement("Form");
                        retVal.SetAttribute("Name", Name);
                        retVal.SetAttribute("RightID", "-1");
                        retVal.SetAttribute("Hash", GetHashCode().ToString());
                        retVal.SetAttribute("ImageIndex", "9");
                        retVal.SetAttribute("ClassName",
                                            "Осциллограммы".Equals(Name)
                                                ? "Oscillogramms"
                                                : ("Неисправность".Equals(Name)
                                                    ? "E1Malfunction"
                                                    : "E1Vectors"));
                        
                    }
                    else return null;
                }
                else if ("Векторы".Equals(Name))
                {
                    retVal = xml.CreateElement("Form");
                    retVal.SetAttribute("Name", Name);
                    retVal.SetAttribute("RightID", "-1");
                    retVal.SetAttribute("Hash", GetHashCode().ToString());
                    retVal.SetAttribute("ImageIndex", "9");
                    retVal.SetAttribute("ClassName","E1Vectors");
                    return retVal;
                }else {
                    // Only the first child is inspected, so a mixed child list is classified by
                    // its first entry.
                    if (_childs[0]._childs.Count == 0) {
                        retVal = xml.CreateElement("Form");
                        retVal.SetAttribute("Name", Name);
                        retVal.SetAttribute("RightID", "-1");
                        retVal.SetAttribute("Hash", GetHashCode().ToString());
                        retVal.SetAttribute("ImageIndex", "9");
                        string className = "Default";
                        if (_childs[0] is AnalogChanelString)
                            className = "E1AnalogChanelForm";
                        else if (_childs[0] is AnalogValueString)
                            className = "E1AnalogValueForm";
                        else if (_childs[0] is Alarm)
                            className = "E1DiscretteForm";
                        retVal.SetAttribute("ClassName", className);
                    }
                    else {
                        retVal = xml.CreateElement("Group");
                        retVal.SetAttribute("Name", Name);
                        retVal.SetAttribute("RightID", "-1");
                        retVal.SetAttribute("ImageIndex", "9");
                        // ImageIndex defaults to 9 and is replaced for these three names.
                        if ("Уставки".Equals(Name)) retVal.SetAttribute("ImageIndex", "5");//Setting
                        if ("Aварийная сигнализация".Equals(Name)) retVal.SetAttribute("ImageIndex", "18");//Discrette
                        if ("Осциллограммы".Equals(Name)) retVal.SetAttribute("ImageIndex", "10");
                        var nodeList =
                            from element in _childs.Select(e=>e.GetMenu())
                            where element != null
                            select element;
                        foreach (XmlElement element in nodeList) {
                            retVal.AppendChild(xml.ImportNode(element, true));
                        }
                    }
                }
                return retVal;
            }
        }

        public virtual XmlElement GetSettings() {
            return null;
        }

        /// <summary>
        /// Keeps the child's position and throws if it is absent; the old child's Parent is not
        /// cleared.
        /// </summary>
        internal void ReplaceChild(ConfigElem oldChild, ConfigElem newChild) {
            if (!Items.Contains(oldChild))
                throw new ArgumentOutOfRangeException("oldChild", "ReplaceChild: can't find old child");
            Items[Items.IndexOf(oldChild)] = newChild;
            newChild.Parent = this;
        }

        /// <summary>
        /// Deep copy: each node is copied by its GetClone and its copied children are attached with
        /// AddChild, which sets their Parent; the root keeps whatever Parent GetClone gives it.
        /// </summary>
        public ConfigElem ChainClone() {
            ConfigElem retVal = GetClone();
            foreach (ConfigElem item in Items) {
                retVal.AddChild(item.ChainClone());
            }
            return retVal;
        }

        public abstract ConfigElem GetClone();
    }
}
