using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;
using System.Xml;

namespace Melrevio.ARMLib.Data
{
    /// <summary>
    /// Image indexes of the terminal menu's image list for the menu lines a terminal builds itself (Terminal.GetMenu).
    /// </summary>
    public enum XmlForms
    {
        Oscillography = 10,
        RegEvent = 11
    }

    /// <summary>
    /// A line of a terminal menu kept as XML in the menus table (MenuRecord.XmlMenu): a group or a form.
    /// </summary>
    public abstract class XmlCommon
    {
        protected const string NameAttribute = "Name";
        protected const string ImageAttribute = "ImageIndex";

        public string Name;
        public int ImageIndex;
        public XmlGroup Parent;

        protected XmlCommon(string name, int imageIndex)
        {
            Name = name;
            ImageIndex = imageIndex;
        }

        /// <summary>Takes the line out of its group.</summary>
        public void Remove()
        {
            if (Parent == null)
                return;
            Parent.XmlGroups.Remove(this as XmlGroup);
            Parent.XmlForms.Remove(this as XmlForm);
            Parent = null;
        }

        /// <summary>A tree node showing the line (and its lines below), with the line in its Tag.</summary>
        public virtual TreeNode Export()
        {
            return new TreeNode(Name) { Tag = this, ImageIndex = ImageIndex, SelectedImageIndex = ImageIndex };
        }

        internal abstract XmlElement ToElement(XmlDocument document);

        protected XmlElement CreateElement(XmlDocument document, string elementName)
        {
            var element = document.CreateElement(elementName);
            element.SetAttribute(NameAttribute, Name ?? string.Empty);
            element.SetAttribute(ImageAttribute, ImageIndex.ToString(CultureInfo.InvariantCulture));
            return element;
        }

        protected static int ReadImage(XmlElement element)
        {
            int index;
            return int.TryParse(element.GetAttribute(ImageAttribute), NumberStyles.Integer, CultureInfo.InvariantCulture, out index) ? index : 0;
        }
    }

    /// <summary>A menu line that opens a terminal form; ClassName is the TerminalForm name.</summary>
    public class XmlForm : XmlCommon
    {
        internal const string ElementName = "Form";
        private const string ClassAttribute = "ClassName";

        public string ClassName;

        public XmlForm(string name, int imageIndex) : this(name, string.Empty, imageIndex)
        {
        }

        public XmlForm(string name, string className) : this(name, className, 0)
        {
        }

        public XmlForm(string name, string className, int imageIndex) : base(name, imageIndex)
        {
            ClassName = className ?? string.Empty;
        }

        internal static XmlForm FromElement(XmlElement element)
        {
            return new XmlForm(element.GetAttribute(NameAttribute), element.GetAttribute(ClassAttribute), ReadImage(element));
        }

        internal override XmlElement ToElement(XmlDocument document)
        {
            var element = CreateElement(document, ElementName);
            element.SetAttribute(ClassAttribute, ClassName);
            return element;
        }

        /// <summary>The TerminalForm the line opens, where a caller gives it (the ARM's fixed E1 menu); else -1.</summary>
        public int FormId = -1;

        public XmlForm(string name, string className, int formId, int imageIndex) : this(name, className, imageIndex)
        {
            FormId = formId;
        }
    }

    /// <summary>A group of menu lines; the whole menu is its root group.</summary>
    public class XmlGroup : XmlCommon
    {
        internal const string ElementName = "Group";

        public readonly List<XmlGroup> XmlGroups = new List<XmlGroup>();
        public readonly List<XmlForm> XmlForms = new List<XmlForm>();

        public XmlGroup() : base(string.Empty, 0)
        {
        }

        public XmlGroup(string name, int imageIndex) : base(name, imageIndex)
        {
        }

        /// <summary>Reads the menu from a document whose root element is the menu's group.</summary>
        public void LoadFromDocument(XmlDocument document)
        {
            XmlGroups.Clear();
            XmlForms.Clear();
            if (document.DocumentElement != null)
                Load(document.DocumentElement);
        }

        private void Load(XmlElement element)
        {
            Name = element.GetAttribute(NameAttribute);
            ImageIndex = ReadImage(element);
            foreach (XmlNode child in element.ChildNodes)
            {
                var childElement = child as XmlElement;
                if (childElement == null)
                    continue;
                if (childElement.Name == ElementName)
                {
                    var group = new XmlGroup();
                    group.Load(childElement);
                    Paste(group);
                }
                else if (childElement.Name == XmlForm.ElementName)
                    Paste(XmlForm.FromElement(childElement));
            }
        }

        /// <summary>Writes the menu as the document's root element.</summary>
        public void Save(XmlDocument document)
        {
            document.AppendChild(ToElement(document));
        }

        internal override XmlElement ToElement(XmlDocument document)
        {
            var element = CreateElement(document, ElementName);
            foreach (var group in XmlGroups)
                element.AppendChild(group.ToElement(document));
            foreach (var form in XmlForms)
                element.AppendChild(form.ToElement(document));
            return element;
        }

        /// <summary>A line can go into a group unless it is the group itself or one of the group's parents.</summary>
        public bool CanPaste(XmlCommon data)
        {
            if (data == null)
                return false;
            for (var group = this; group != null; group = group.Parent)
                if (ReferenceEquals(group, data))
                    return false;
            return true;
        }

        public void Paste(XmlCommon data)
        {
            if (!CanPaste(data))
                return;
            data.Remove();
            data.Parent = this;
            var group = data as XmlGroup;
            if (group != null)
                XmlGroups.Add(group);
            else
                XmlForms.Add((XmlForm)data);
        }

        public override TreeNode Export()
        {
            var node = base.Export();
            foreach (var group in XmlGroups)
                node.Nodes.Add(group.Export());
            foreach (var form in XmlForms)
                node.Nodes.Add(form.Export());
            return node;
        }
    }
}
