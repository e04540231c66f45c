using System;
using System.Configuration;
using System.Xml;
using NLog;

namespace Melrevio.ARM
{
    /// <summary>
    /// Export and import of the workstation's options (Melrevio.ARM.Properties.Settings) as an XML
    /// file of serialized values, one Setting element per option.
    /// </summary>
    public static class ArmSettings
    {
        private const string RootTagName = "ArmSettings";
        private const string SettingTagName = "Setting";
        private const string NameAttributeName = "Name";

        public static void SaveTo(string fileName)
        {
            var settings = Properties.Settings.Default;
            var document = new XmlDocument();
            var root = document.CreateElement(RootTagName);
            document.AppendChild(root);
            foreach (SettingsProperty property in settings.Properties)
            {
                // Reading the value loads it, so that its serialized form is there.
                if (settings[property.Name] == null)
                    continue;
                var element = document.CreateElement(SettingTagName);
                element.SetAttribute(NameAttributeName, property.Name);
                element.InnerText = Convert.ToString(settings.PropertyValues[property.Name].SerializedValue);
                root.AppendChild(element);
            }
            document.Save(fileName);
        }

        /// <summary>
        /// Takes the options of an exported file and saves them; options the file does not name
        /// keep their values. False (with the error shown) when the file is not such an export.
        /// </summary>
        public static bool Restore(string fileName)
        {
            try
            {
                var document = new XmlDocument();
                document.Load(fileName);
                if (document.DocumentElement == null || document.DocumentElement.Name != RootTagName)
                    throw new ConfigurationErrorsException(Common.Properties.Resources.Melrevio_ARM_CantLoadFormSettings, fileName, 0);
                var settings = Properties.Settings.Default;
                foreach (XmlElement element in document.DocumentElement.GetElementsByTagName(SettingTagName))
                {
                    var property = settings.Properties[element.GetAttribute(NameAttributeName)];
                    if (property == null)
                        continue;
                    var value = new SettingsPropertyValue(property) { SerializedValue = element.InnerText, Deserialized = false };
                    settings[property.Name] = value.PropertyValue;
                }
                settings.Save();
                return true;
            }
            catch (Exception ex)
            {
                Common.Common.ShowError(Common.Properties.Resources.Melrevio_ARM_CantLoadFormSettings, ex);
                return false;
            }
        }
    }

    /// <summary>Helpers for work done away from the form's thread.</summary>
    internal static class FormsUtilities
    {
        private static readonly Logger Log = LogManager.GetLogger("Melrevio.ARM");

        /// <summary>Runs the action; an exception it throws is logged instead of escaping.</summary>
        public static void DoWithoutException(Action action)
        {
            try
            {
                action();
            }
            catch (Exception ex)
            {
                Log.Error(ex, ex.Message);
            }
        }
    }
}
