/*
 * Keeps one flag per file, keyed by the bare file name of a config, and moves it between config
 * objects and an XML string. SaveCzgFileSettings reads a config's DisableRecalcOnSave into the
 * dictionary, and LoadCzgFileSettings writes a stored value back. GetAsString and LoadFromString
 * save and restore the whole dictionary as a CzgFileSettingsList root with one CzgFileSettings
 * element per entry. The dictionary is the only shared state, so a string must be restored before
 * its settings can be loaded into configs.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2;

namespace Melrevio.CZGGenerator
{
    public class CzgFileSettingsManager
    {
        const string XmlElement_DocumentElement = "CzgFileSettingsList";
        const string XmlElement_CzgFileSettings = "CzgFileSettings";

        const string XmlAttr_FilePath = "FilePath";
        const string XmlAttr_SuppressAssigningSamplesToProtects = "SuppressAssigningSamplesToProtects";

        class CzgFileSettings
        {
            public bool SuppressAssigningSamplesToProtects { get; set; }
        }

        /// <summary>
        /// Keys hold no directory, so files with the same name in different folders share one
        /// entry.
        /// </summary>
        private readonly Dictionary<string, CzgFileSettings> _czgFilesSettings;

        public CzgFileSettingsManager()
        {
            _czgFilesSettings = new Dictionary<string, CzgFileSettings>();
        }

        public void LoadCzgFileSettings(ICzgConfig czgConfig)
        {
            if(czgConfig == null)
                throw new ArgumentNullException("czgConfig");

            var czgFileSettings = GetCzgFileSettings(GetCzgFileSettingsKey(czgConfig));

            // A file with no stored entry leaves the config unchanged.
            if (czgFileSettings == null) return;

            czgConfig.IfIs<CzgConfig2>(czgConfig2 =>
            {
                czgConfig2.Soft.DisableRecalcOnSave = czgFileSettings.SuppressAssigningSamplesToProtects;
            });
        }

        public void SaveCzgFileSettings(ICzgConfig czgConfig)
        {
            // Configs that are not CzgConfig2 are given false as the fallback value.
            var czgFileSettings = new CzgFileSettings
            {
                SuppressAssigningSamplesToProtects = czgConfig.As<CzgConfig2>().Maybe(x => x.Soft.DisableRecalcOnSave, false)
            };

            _czgFilesSettings[GetCzgFileSettingsKey(czgConfig)] = czgFileSettings;
        }

        public void LoadFromString(string str)
        {
            // Clearing first means an empty string or a missing root element leaves the manager
            // with no entries.
            _czgFilesSettings.Clear();

            if (String.IsNullOrEmpty(str)) return;

            var doc = new XmlDocument();
            // With a null resolver, the parser does not fetch external resources referenced by the
            // XML.
            doc.XmlResolver = null;
            doc.LoadXml(str);

            var docElement = doc[XmlElement_DocumentElement];
            if (docElement == null) return;

            foreach (XmlElement element in docElement)
            {
                // Dictionary.Add throws on a repeated FilePath, and a missing FilePath becomes an
                // empty-string key; a missing flag reads as false, while text other than True or
                // False makes Boolean.Parse throw.
                _czgFilesSettings.Add(element.GetAttribute(XmlAttr_FilePath),
                    new CzgFileSettings
                    {
                        SuppressAssigningSamplesToProtects =
                            element.HasAttribute(XmlAttr_SuppressAssigningSamplesToProtects) &&
                            Boolean.Parse(element.GetAttribute(XmlAttr_SuppressAssigningSamplesToProtects))
                    });
            }
        }

        public string GetAsString()
        {
            var doc = new XmlDocument();

            var docElement = doc.CreateElement(XmlElement_DocumentElement);
            doc.AppendChild(docElement);

            foreach (var czgFilePath in _czgFilesSettings.Keys)
            {
                var elem = doc.CreateElement(XmlElement_CzgFileSettings);
                docElement.AppendChild(elem);
                elem.SetAttribute(XmlAttr_FilePath, czgFilePath);
                // Booleans are written as True or False, which Boolean.Parse reads back in
                // LoadFromString.
                elem.SetAttribute(XmlAttr_SuppressAssigningSamplesToProtects,
                    _czgFilesSettings[czgFilePath].SuppressAssigningSamplesToProtects.ToString(CultureInfo.InvariantCulture));
            }

            return doc.OuterXml;
        }

        private static string GetCzgFileSettingsKey(ICzgConfig czgConfig)
        {
            return Path.GetFileName(czgConfig.FileName);
        }

        private CzgFileSettings GetCzgFileSettings(string key)
        {
            // Returns null for an absent key, which LoadCzgFileSettings treats as nothing stored.
            return _czgFilesSettings.ContainsKey(key) ? _czgFilesSettings[key] : null;
        }
    }
}
