/*
 * Keeps the window layout, language, theme, first-start flag and one spare value in static state
 * and stores them as an XML file under the application data folder. AppName must be set before
 * Load, Save or GetOscillDir, since it forms part of every path. Load sets the file name that Save
 * later writes to, so Save depends on Load or SaveAs having run first. A missing or malformed
 * entry during Load is logged, and settings not yet read keep their current values.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using Microsoft.Win32;

namespace ToolsAndServices
{
    public static class ProgramSettings
    {
        /// <summary>
        /// These defaults apply until Load finds a WinSize or WinPos element.
        /// </summary>
        private static Size _winSize = new Size(500, 500);
        private static Point _winPos = new Point(0, 0);
        private static string _fileName;
        /// <summary>
        /// Spare string slots, saved as attributes Val1, Val2 and so on; with one slot, only index
        /// 0 can be used.
        /// </summary>
        private static readonly string[] additionalValues = new string[1];

        public static Size WinSize
        {
            get { return _winSize; }
            set { _winSize = value; }
        }

        public static Point WinPos
        {
            get { return _winPos; }
            set { _winPos = value; }
        }

        /// <summary>
        /// Defaults to "ru", the first entry of Langs.
        /// </summary>
        public static string CurrentLanguage { get; set; } = Langs.FirstOrDefault();
        public static string AppName { get; set; }
        public static string CurrentScheme { get; set; }
        private static string[] Langs => new[] { "ru", "en" };

        public static FormWindowState WinState { get; set; }
        public static bool IsNotFirstStart { get; set; }

        static ProgramSettings()
        {
            for (var i = 0; i < additionalValues.Length; i++)
                additionalValues[i] = string.Empty;
        }

        /// <summary>
        /// An index at or past the end returns "" instead of throwing.
        /// </summary>
        public static string GetValue(int index)
        {
            return (additionalValues.Length > index) ? additionalValues[index] : string.Empty;
        }

        /// <summary>
        /// An index at or past the end is silently ignored.
        /// </summary>
        public static void SetValue(string value, int index)
        {
            if (additionalValues.Length <= index)
                return;
            additionalValues[index] = value;
        }

        public static string GetOscillDir()
        {
            var roamingAppFolder = FuncHelper.GetAppDataPath();
            // Builds the recordings folder path under the application data folder and AppName; the
            // folder is not created here.
            return System.IO.Path.Combine(roamingAppFolder, AppName, "Oscillogramms");
        }

        public static void Load()
        {
            // Also fixes the target for a later Save, even when the file does not exist yet.
            _fileName = System.IO.Path.Combine(FuncHelper.GetAppDataPath(), AppName, "AppSettings.xml");
            if (!System.IO.File.Exists(_fileName))
                return;

            try
            {
                var xmlDoc = new XmlDocument();
                // With no resolver, external entities and DTDs referenced by the file are not
                // fetched.
                xmlDoc.XmlResolver = null;
                xmlDoc.Load(_fileName);
                var xmlRoot = xmlDoc.DocumentElement;

                //size
                var operateElem = xmlRoot["WinSize"];
                if (operateElem != null)
                {
                    // A missing attribute throws and jumps to the catch, keeping values already
                    // read. An unparsable number becomes 0.
                    int x; int.TryParse(operateElem.Attributes["Width"].Value, out x);
                    int y; int.TryParse(operateElem.Attributes["Height"].Value, out y);
                    WinSize = new Size(x, y);
                }

                //pos
                operateElem = xmlRoot["WinPos"];
                if (operateElem != null)
                {
                    int x; int.TryParse(operateElem.Attributes["X"].Value, out x);
                    int y; int.TryParse(operateElem.Attributes["Y"].Value, out y);
                    WinPos = new Point(x, y);
                }

                //Lang
                operateElem = xmlRoot["Language"];
                if (operateElem != null)
                    CurrentLanguage = operateElem.Attributes["Value"].Value;

                //WinState
                operateElem = xmlRoot["WinState"];
                // Enum.Parse reads a name such as "Maximized", the form Save writes. An unknown
                // name throws and stops loading here.
                if (operateElem != null)
                {   var r = (FormWindowState) Enum.Parse(typeof (FormWindowState), operateElem.Attributes["WindowsState"].Value);
                    WinState = r;
                }

                //Theme
                operateElem = xmlRoot["Theme"];
                if (operateElem != null)
                    CurrentScheme = operateElem.Attributes["Name"].Value;

                operateElem = xmlRoot["IsNotFirstStart"];
                // The element's presence alone sets the flag. Save always writes this element, so
                // the flag is true after the first save and reload.
                IsNotFirstStart = (operateElem != null);

                // If this element is missing, reading its attributes throws; the catch logs the
                // error and everything read before stays set.
                operateElem = xmlRoot["AdditionalValues"];
                for (var i = 0; i < additionalValues.Length; i++)
                {
                    // Val1 maps to index 0, and a missing attribute clears its slot to "".
                    var a = operateElem.Attributes["Val" + (i + 1)];
                    additionalValues[i] = (a != null) ? a.Value : string.Empty;
                }
            }
            catch (Exception ex)
            {
                LogService.LogError(ex);
            }
        }

        public static void SaveAs(string fileName)
        {
            _fileName = fileName;
            // Any error while saving is swallowed here, whereas Save itself lets it propagate.
            try { Save(); }
            catch { }
        }

        public static void Save()
        {
            var xmlDoc = new XmlDocument();
            var xmlDecl = xmlDoc.CreateXmlDeclaration("1.0", "UTF-8", null);
            xmlDoc.AppendChild(xmlDecl);

            // The layout mirrors what Load reads: one element per setting under a Settings root,
            // with values in attributes.
            var xmlRoot = xmlDoc.CreateElement("Settings");
            xmlDoc.AppendChild(xmlRoot);
            
            var operateElem = AddNode(xmlDoc, xmlRoot, "WinSize");
            AddAttr(xmlDoc, operateElem, "Width", WinSize.Width);
            AddAttr(xmlDoc, operateElem, "Height", WinSize.Height);

            operateElem = AddNode(xmlDoc, xmlRoot, "WinPos");
            AddAttr(xmlDoc, operateElem, "X", WinPos.X);
            AddAttr(xmlDoc, operateElem, "Y", WinPos.Y);

            operateElem = AddNode(xmlDoc, xmlRoot, "Language");
            AddAttr(xmlDoc, operateElem, "Value", CurrentLanguage);

            operateElem = AddNode(xmlDoc, xmlRoot, "WinState");
            // Written as the enum name so that Enum.Parse in Load can read it back.
            AddAttr(xmlDoc, operateElem, "WindowsState", WinState);
            
            operateElem = AddNode(xmlDoc, xmlRoot, "Theme");
            AddAttr(xmlDoc, operateElem, "Name", CurrentScheme);

            AddNode(xmlDoc, xmlRoot, "IsNotFirstStart");

            operateElem = AddNode(xmlDoc, xmlRoot, "AdditionalValues");
            for (var i = 0; i < additionalValues.Length; i++)
                AddAttr(xmlDoc, operateElem, "Val" + (i + 1), additionalValues[i]);

            // Creates the settings folder on the first save.
            if (!System.IO.Directory.Exists(System.IO.Path.GetDirectoryName(_fileName)))
                System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(_fileName));

            xmlDoc.Save(_fileName);
        }

        public static XmlElement AddNode(XmlDocument doc, XmlElement xmlElement, string name)
        {
            var newNode = doc.CreateElement(name);
            xmlElement.AppendChild(newNode);
            return newNode;
        }

        public static void AddAttr(XmlDocument doc, XmlElement xmlElement, string name, object value)
        {
            var attr = doc.CreateAttribute(name);
            // Null becomes "", so an unset CurrentScheme loads back as an empty string.
            attr.Value = (value != null) ? value.ToString() : "";
            xmlElement.Attributes.Append(attr);
        }

        /// <summary>
        /// Reads a value under HKEY_CURRENT_USER\Software\&lt;AppName&gt; and returns defaultValue
        /// when the key or the value is missing.
        /// </summary>
        private static string GetRegistryValue(string name, string defaultValue)
        {
            RegistryKey hkcu = Registry.CurrentUser;
            RegistryKey sys = hkcu.OpenSubKey("Software");
            if (sys != null)
            {
                RegistryKey appRegistry = sys.OpenSubKey(AppName);
                return (appRegistry != null ? appRegistry.GetValue(name, defaultValue).ToString() : defaultValue);
            }
            return defaultValue;
        }
    }
}
