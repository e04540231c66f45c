using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Linq;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.Properties;

namespace Melrevio.CZGLib.CZGFileIO
{
    /// <summary>
    /// Раздел шаблона CZG-файла: its section type and whether the writer regenerates it from
    /// the model (Loaded) or copies it from the source file.
    /// </summary>
    internal class CzgFilePlaceholder
    {
        public string SectionType { get; set; }
        public bool Loaded { get; set; }
    }

    /// <summary>
    /// Part of a section in the template: the parts are written in this order.
    /// </summary>
    internal class CzgFileSectionPartHolder
    {
        public string SectionPartName { get; set; }
        public string Description { get; set; }
    }

    /// <summary>
    /// Шаблон CZG-файла: the order of the sections the writer puts in a file, their level
    /// (a section, or subsections that follow an owner section), their descriptions, the order of
    /// their parts, and the name patterns of unknown sections copied through from the source.
    /// It is read from Resources.CZGFileTemplate, an XML text:
    /// &lt;CzgFileTemplate&gt;&lt;Retain pattern="..."/&gt;&lt;Section type="Client" from="4.3.0.0"
    /// loaded="true"&gt;&lt;Description&gt;...&lt;/Description&gt;&lt;Part name="Caption"&gt;...&lt;/Part&gt;
    /// &lt;/Section&gt;&lt;Section type="Block" owner="Blocks"/&gt;&lt;/CzgFileTemplate&gt;.
    /// Sections whose "from" version is above the file's version are not part of the layout.
    /// </summary>
    internal class CzgFileTemplate
    {
        private readonly Dictionary<string, XElement> _sections = new Dictionary<string, XElement>(StringComparer.Ordinal);
        private readonly List<CzgFilePlaceholder> _structure = new List<CzgFilePlaceholder>();
        private readonly List<Regex> _retainingPatterns = new List<Regex>();

        public CzgFileTemplate(CZGVersion czgVersion) : this(czgVersion, Resources.CZGFileTemplate)
        {
        }

        public CzgFileTemplate(CZGVersion czgVersion, string templateText)
        {
            XElement root;
            try
            {
                root = XElement.Parse(templateText ?? string.Empty);
            }
            catch (XmlException)
            {
                // Text that is no template gives an empty layout.
                return;
            }
            foreach (var retain in root.Elements("Retain"))
                _retainingPatterns.Add(new Regex((string)retain.Attribute("pattern") ?? "^$"));
            foreach (var section in root.Elements("Section"))
            {
                var type = (string)section.Attribute("type");
                var from = (string)section.Attribute("from");
                if (string.IsNullOrEmpty(type) || (from != null && czgVersion < from) || _sections.ContainsKey(type))
                    continue;
                _sections[type] = section;
                _structure.Add(new CzgFilePlaceholder { SectionType = type, Loaded = (bool?)section.Attribute("loaded") ?? true });
            }
        }

        /// <summary>Sections in file order.</summary>
        public IEnumerable<CzgFilePlaceholder> CzgFileStucture => _structure;

        /// <summary>Unknown sections whose names match one of these are kept from the source file.</summary>
        public IEnumerable<Regex> RetainingUnkownSectionNamePatterns => _retainingPatterns;

        public CzgFileSectionLevelType GetSectionLevel(string sectionType)
        {
            return GetOwnerSectionType(sectionType) == null ? CzgFileSectionLevelType.Section : CzgFileSectionLevelType.Subsection;
        }

        /// <summary>Section type the subsections of this type follow; null for a section.</summary>
        public string GetOwnerSectionType(string sectionType)
        {
            XElement section;
            return _sections.TryGetValue(sectionType, out section) ? (string)section.Attribute("owner") : null;
        }

        public string GetSectionDescription(string sectionType)
        {
            XElement section;
            return _sections.TryGetValue(sectionType, out section) ? (string)section.Element("Description") : null;
        }

        /// <summary>Parts of the section in order; null when the template lists none, so all are written.</summary>
        public IEnumerable<CzgFileSectionPartHolder> GetSectionStructure(string sectionType)
        {
            XElement section;
            if (!_sections.TryGetValue(sectionType, out section) || !section.Elements("Part").Any())
                return null;
            return section.Elements("Part")
                .Select(part => new CzgFileSectionPartHolder { SectionPartName = (string)part.Attribute("name"), Description = part.Value })
                .ToList();
        }

        public string GetSectionPartDescription(string sectionType, string sectionPartName)
        {
            return GetSectionStructure(sectionType)?.FirstOrDefault(part => part.SectionPartName == sectionPartName)?.Description;
        }
    }
}
