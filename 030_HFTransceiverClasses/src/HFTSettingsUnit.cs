/*
 * Serves as the base node for a tree of settings units built on the Unit class. Each unit keeps
 * its parent, tag, name and comment in Parameter objects, and keeps its children in a SubThingList
 * registered with the base class. Children are attached through AddUnit, which also sets their
 * Parent. Save walks the tree recursively, writing one XML element per unit under the element the
 * caller passes in. Load does nothing at this level, and subclasses use AddXmlNode and AddXmlAttr
 * to write their own elements and invariant-culture attribute values.
 */
using MementoMaster.Classes;
using MementoMaster.Interfaces;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Xml;

namespace HFTransceiverClasses {
    public class HFTSettingsUnit : Unit {
        private Parameter<HFTSettingsUnit> ParentParam;
        private Parameter<object> TagParam;
        private Parameter<string> NameParam;
        private Parameter<string> CommentParam;

        protected const string NameOfAttribute = "value";

        public virtual HFTSettingsUnit Parent {
            get {
                return this.ParentParam.Value;
            }
            set {
                this.ParentParam.Value = value;
            }
        }

        /// <summary>
        /// Parent is set before the child is added, so the child already points here when it joins
        /// the list; null is ignored.
        /// </summary>
        protected void AddUnit(HFTSettingsUnit unit) {
            if (unit == null)
                return;
            unit.Parent = this;
            this.SubUnits.Add(unit);
        }

        /// <summary>
        /// Only removes the unit from the list; the removed unit's Parent still points at this
        /// unit.
        /// </summary>
        public void RemoveUnit(HFTSettingsUnit unit) {
            if (unit == null)
                return;
            this.SubUnits.Remove(unit);
        }

        public object Tag {
            get { return this.TagParam.Value; }
            set { this.TagParam.Value = value; }
        }

        public virtual string Name {
            // Whitespace at either end is dropped when reading, not when writing, so the stored
            // value can differ from what the getter returns.
            get { return this.NameParam.Value.Trim(); }
            set { this.NameParam.Value = value; }
        }

        public string Comment {
            get { return this.CommentParam.Value; }
            set { this.CommentParam.Value = value; }
        }

        protected readonly SubThingList<HFTSettingsUnit> SubUnits = new SubThingList<HFTSettingsUnit>();

        /// <summary>
        /// Registering SubUnits ties the child list to this unit; TagParam, NameParam and
        /// CommentParam are created here.
        /// </summary>
        protected HFTSettingsUnit() {
            this.ParentParam = new Parameter<HFTSettingsUnit>((IValueVerifyer)null);
            this.TagParam = new Parameter<object>((IValueVerifyer)null);
            this.NameParam = new Parameter<string>((IValueVerifyer)null);
            // Starts empty so the Trim in the Name getter has a string to work on before any name
            // is set.
            this.NameParam.Value = string.Empty;
            this.CommentParam = new Parameter<string>((IValueVerifyer)null);
            this.RegisterSubParticle(this.SubUnits);
        }

        /// <summary>
        /// Writes nothing and returns null when xmlElement is null; otherwise each child saves
        /// itself under the new node, so the nested elements follow the unit tree.
        /// </summary>
        public virtual XmlElement Save(XmlDocument doc, XmlElement xmlElement) {
            if (xmlElement == null)
                return null;
            var node = this.AddXmlNode(doc, xmlElement, "HFTSettingsUnit");
            this.SubUnits.ToList().ForEach(x => x.Save(doc, node));
            return node;
        }

        public virtual void Load(XmlNode xmlNode) {
        }

        /// <summary>
        /// Unlike AddXmlAttr, a null parent element throws here instead of being skipped.
        /// </summary>
        protected XmlElement AddXmlNode(XmlDocument doc, XmlElement xmlElement, string name) {
            if (xmlElement == null)
                throw new ArgumentNullException("xmlElement");
            var node = doc.CreateElement(name);
            xmlElement.AppendChild(node);
            return node;
        }

        protected void AddXmlAttr(XmlDocument doc, XmlElement xmlElement, string name, object value) {
            if (xmlElement == null)
                return;
            var attr = doc.CreateAttribute(name);
            attr.Value = GetString(value);
            xmlElement.Attributes.Append(attr);
        }

        /// <summary>
        /// Uses the type's TypeConverter with the invariant culture, so a double 1.5 becomes "1.5"
        /// whatever the current culture is; null becomes an empty string.
        /// </summary>
        private static string GetString(object value) {
            if (value == null)
                return string.Empty;
            var type = value.GetType();
            var converter = TypeDescriptor.GetConverter(type);
            return converter.ConvertToString(null, System.Globalization.CultureInfo.InvariantCulture, value);
        }


    }


}
