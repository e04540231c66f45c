/*
 * Reads and writes the gateway's XML configuration. Settings turns the file into one
 * CommonSettings object and a list of LineSettings, and each line loads and saves its own
 * attributes, port settings and mail settings. Values live in ChangableParameter wrappers that are
 * registered in a per-line ChangeController, so edits can be accepted after a load or save, or
 * declined by Cancel. If Load fails, the bad file is archived and defaults are written in its
 * place. Save runs on a background task: it applies pending line removals and additions, renumbers
 * the lines, calls Apply and writes the whole document.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml;
using Melrevio.CZGLib;
using Melrevio.Common;
using Melrevio.Gate.DeviceConnection.PhysicalPort;
using Melrevio.Gate.DeviceConnection.PhysicalPort.COM;
using Melrevio.Gate.DeviceConnection.PhysicalPort.Ethernet;
using Melrevio.Gate.DeviceConnection.PhysicalPort.USB;
using Melrevio.Gate.DeviceProtocols;
using Melrevio.Gate.Properties;
using Microsoft.Win32;
using NLog;
using Formatting = System.Xml.Formatting;

namespace Melrevio.Gate
{
    /// <summary>
    /// One communication line. The field initializers give the defaults, and a constructor either
    /// keeps them (new line) or overwrites them from a Line element. A port settings object is
    /// chosen from PrtType.
    /// </summary>
    public class LineSettings
    {
        /// <summary>
        /// Each parameter pairs a caption from Resources with a default value. In LoadLineSettings,
        /// an attribute that is absent reads as an empty string, which Convert and Enum.Parse
        /// reject with an exception that Settings.Load catches.
        /// </summary>
        public ChangableParameter<bool> Enabled = new ChangableParameter<bool>(Resources.LineSettings_Enabled, true);
        public ChangableParameter<int> ID = new ChangableParameter<int>(Resources.LineSettings_ID, 0);
        public ChangableParameter<string> Name = new ChangableParameter<string>(Resources.LineSettings_Name, Resources.Line + "1");
        public ChangableParameter<bool> OscLoadEnable = new ChangableParameter<bool>(Resources.LineSettings_OscLoadEnable, false);
        /// <summary>
        /// default(DateTime) is DateTime.MinValue. It stays that way unless the XML has an
        /// OscLoadDate attribute.
        /// </summary>
        public ChangableParameter<DateTime> OscLoadDate = new ChangableParameter<DateTime>(Resources.LineSettings_OscLoadDate, default(DateTime));
        public ChangableParameter<int> OscLoadRepeatsCount = new ChangableParameter<int>(Resources.LineSettings_OscLoadRepeatsCount, 2);
        public ChangableParameterList<int> OscLoadTerminalList = new ChangableParameterList<int>(Resources.LineSettings_OscLoadTerminalList, new[] { 1 });

        /// <summary>
        /// Comma-joined text form of OscLoadTerminalList, used by Save. For example, {1,3,7}
        /// becomes "1,3,7" and an empty list becomes "".
        /// </summary>
        public string OscLoadTeminalListStr
        {
            get
            {
                // The aggregate adds a comma after every item, so {1,3,7} gives "1,3,7,". The next
                // step cuts that last comma only when the list had items.
                string strList = OscLoadTerminalList.Aggregate(string.Empty, (current, t) => current + (t + ","));
                if (strList.Length > 0)
                    strList = strList.Remove(strList.Length - 1);
                return strList;
            }

            set
            {
                // The list is cleared before parsing. If an entry is not a number, ToArray throws
                // before AddRange runs, so the list is left empty.
                OscLoadTerminalList.Clear();
                // RemoveEmptyEntries drops only truly empty pieces. " 2,,5 " parses to [2,5], but
                // "2, ,5" keeps " " as a piece, which trims to "" and makes Convert.ToInt32 throw.
                OscLoadTerminalList.AddRange(value.Trim().Split(new[] {","}, StringSplitOptions.RemoveEmptyEntries)
                    .Select(s => Convert.ToInt32(s.Trim())).ToArray());
            }
        }

        public ChangableParameter<int> OscLoadUpdatesPeiod = new ChangableParameter<int>(Resources.LineSettings_OscLoadUpdatesPeiod, 30000);

        public ChangableParameter<OscNameFormat> OscNameFormat = new ChangableParameter<OscNameFormat>(Resources.LineSettings_OscNameFormat, Melrevio.Gate.OscNameFormat.Default);
        public ChangableParameter<OscFileFormat> OscFileFormat = new ChangableParameter<OscFileFormat>("Формат файлов осциллограмм", Melrevio.Gate.OscFileFormat.Default);

        public ChangableParameter<string> OscNamePrefix = new ChangableParameter<string>(Resources.LineSettings_OscNamePrefix, string.Empty);

        public ChangableParameter<DevProtocolType> ProtocolType = new ChangableParameter<DevProtocolType>(Resources.LineSettings_ProtocolType, DevProtocolType.ModbusRTU);
        public ChangableParameter<PortType> PrtType = new ChangableParameter<PortType>(Resources.LineSettings_PrtType, PortType.COM);
        public ChangableParameter<int> RepeatsCount = new ChangableParameter<int>(Resources.LineSettings_RepeatsCount, 3);

        public ChangableParameter<int> RequestPeiod = new ChangableParameter<int>(Resources.LineSettings_RequestPeiod, 100000);
        public ChangableParameter<bool> SyncEnable = new ChangableParameter<bool>(Resources.LineSettings_SyncEnable, false);
        public ChangableParameter<int> SyncRepeatsCount = new ChangableParameter<int>(Resources.LineSettings_SyncRepeatsCount, 2);
        public ChangableParameter<int> SyncRequestPeiod = new ChangableParameter<int>(Resources.LineSettings_SyncRequestPeiod, 100000);

        public ChangableParameterList<int> SyncTerminalList = new ChangableParameterList<int>(Resources.LineSettings_SyncTerminalList, new[] { 0 });

        /// <summary>
        /// Same join and parse as OscLoadTeminalListStr, for SyncTerminalList.
        /// </summary>
        public string SyncTeminalListStr
        {
            get
            {
                string strList = SyncTerminalList.Aggregate(string.Empty, (current, t) => current + (t + ","));
                if (strList.Length > 0)
                    strList = strList.Remove(strList.Length - 1);
                return strList;
            }

            set
            {
                SyncTerminalList.Clear();
                // Unlike the other two setters, the whole value is not trimmed first. Each piece
                // is still trimmed, so " 3, 4" gives [3,4].
                SyncTerminalList.AddRange(value.Split(new[] {","}, StringSplitOptions.RemoveEmptyEntries)
                    .Select(s => Convert.ToInt32(s.Trim())).ToArray());
            }
        }

        public ChangableParameter<SyncFunction> SyncTime = new ChangableParameter<SyncFunction>(Resources.LineSettings_SyncTime, SyncFunction.SYBENOR);

        public ChangableParameterList<int> TeminalList = new ChangableParameterList<int>(Resources.LineSettings_TeminalList, new[] { 1 });

        /// <summary>
        /// Text form of TeminalList. Save writes it as the TerminalList attribute, and
        /// LineSettingsComparer compares it. Order matters there, so "1,2" and "2,1" count as
        /// different.
        /// </summary>
        public string TeminalListStr
        {
            get
            {
                string strList = TeminalList.Aggregate(string.Empty, (current, t) => current + (t + ","));
                if (strList.Length > 0)
                    strList = strList.Remove(strList.Length - 1);
                return strList;
            }

            set
            {
                TeminalList.Clear();
                TeminalList.AddRange(value.Trim().Split(new[] { "," }, StringSplitOptions.RemoveEmptyEntries)
                    .Select(s => Convert.ToInt32(s.Trim())).ToArray());
            }
        }

        public ChangableParameter<int> Timeout = new ChangableParameter<int>(Resources.LineSettings_Timeout, 3000);

        public ChangableParameter<string> Group = new ChangableParameter<string>(Resources.LineSettings_Group, string.Empty);
        /// <summary>
        /// Mail settings are not a ChangableParameter and are not registered in ChangeController.
        /// Save loads, saves and accepts them separately, and Cancel does not decline them.
        /// </summary>
        public OscMailSettings OscMailSettings = new OscMailSettings();
        public ChangableParameter<bool> ExtendedFileFuncs = new ChangableParameter<bool>(Resources.LineSettings_ExtendedFileFuncs, true);

        /// <summary>
        /// Semicolon-separated level names. The constructors give it a LogPrefix of the line name
        /// followed by "|".
        /// </summary>
        public ChangableParameter<string> LogLevel = new ChangableParameter<string>("Log Level", "Info;Warn;Error;Fatal");
        /// <summary>
        /// Settings whose line lists Remove edits.
        /// </summary>
        public Settings Owner;
        /// <summary>
        /// Concrete type follows PrtType: COMPortSettings, USBSettings, TCPSettings or
        /// BE2704Settings.
        /// </summary>
        public PortSettings PortSettings;

        private const string OscMailSettingsNodeName = "OscMailSettings";
        /// <summary>
        /// Rebuilt by CreateDefaultPortSettings or by Load. The set built by
        /// CreateDefaultPortSettings leaves out OscLoadDate, while the set built by Load includes
        /// it.
        /// </summary>
        public ChangableParametersController ChangeController;
        /// <summary>
        /// Used for a new line. PrtType is set before CreateDefaultPortSettings so that its switch
        /// picks the matching port class. The prefix uses the name at construction; later renames
        /// in Settings.Save do not update it.
        /// </summary>
        public LineSettings(Settings owner, PortType pType)
        {
            Owner = owner;
            PrtType.Value = pType;
            CreateDefaultPortSettings();
            if (!string.IsNullOrEmpty(Name.Value))
                LogLevel.LogPrefix = Name.Value + "|";
        }

        /// <summary>
        /// Used for a line read from XML. PortSettings is created only when the element has a
        /// PortSettings child.
        /// </summary>
        public LineSettings(Settings owner, XmlElement element)
        {
            Owner = owner;
            Load(element);
            if (!string.IsNullOrEmpty(Name.Value))
                LogLevel.LogPrefix = Name.Value + "|";
        }

        /// <summary>
        /// Creates port settings only when none exist yet, then registers the parameters in a fresh
        /// controller. A port type outside the four cases leaves PortSettings null.
        /// </summary>
        private void CreateDefaultPortSettings()
        {
            if (PortSettings == null)
                switch (PrtType.Value)
                {
                    case PortType.COM:
                        PortSettings = new COMPortSettings();
                        break;
                    case PortType.USB:
                        PortSettings = new USBSettings();
                        break;
                    case PortType.TCP:
                        PortSettings = new TCPSettings();
                        break;
                    case PortType.BE2704:
                        PortSettings = new BE2704Settings();
                        break;
                }
            ChangeController = new ChangableParametersController();
            ChangeController.AddRange(ID, Enabled, Name, ProtocolType, PrtType, Timeout, TeminalList, RequestPeiod, RepeatsCount, SyncEnable, SyncTerminalList, SyncRequestPeiod, SyncRepeatsCount, SyncTime, OscLoadEnable, OscLoadTerminalList, OscLoadUpdatesPeiod,
                OscLoadRepeatsCount, Group, OscNameFormat, OscNamePrefix, ExtendedFileFuncs, LogLevel);
        }

        /// <summary>
        /// The controller is built before any value is read, so the AcceptChanges calls at the end
        /// take the loaded values as the baseline. A null element keeps the field defaults.
        /// </summary>
        public void Load(XmlElement element)
        {
            ChangeController = new ChangableParametersController();
            ChangeController.AddRange(ID, Enabled, Name, ProtocolType, PrtType, Timeout, TeminalList, RequestPeiod, RepeatsCount, SyncEnable, SyncTerminalList, SyncRequestPeiod, SyncRepeatsCount, SyncTime, OscLoadEnable, OscLoadDate, OscLoadTerminalList, OscLoadUpdatesPeiod,
                OscLoadRepeatsCount, Group, OscNameFormat, OscNamePrefix, ExtendedFileFuncs, LogLevel);
            if (element == null)
                return;


            // GetAttribute already returns an empty string for a missing attribute, so both
            // branches give "" in that case.
            Group.Value = string.IsNullOrEmpty(element.GetAttribute("Group")) ? string.Empty : element.GetAttribute("Group");

            // Order matters: LoadLineSettings sets PrtType, and LoadPortSettings switches on it to
            // pick the port class.
            LoadLineSettings(element["LineSetting"]);
            LoadPortSettings(element["PortSettings"]);

            // The indexer returns null when there is no OscMailSettings child, and that null is
            // passed on as is.
            OscMailSettings.Load(element[OscMailSettingsNodeName]);

            ChangeController.AcceptChanges();
        }

        /// <summary>
        /// Reads the LineSetting attributes. Most of them are required, and OscLoadDate,
        /// ExtendedFileFuncs and LogLevel are optional.
        /// </summary>
        private void LoadLineSettings(XmlElement element)
        {
            if (element == null)
                return;
            ID.Value = Convert.ToInt32(element.GetAttribute("ID"));
            Name.Value = element.GetAttribute("Name");
            Enabled.Value = Convert.ToBoolean(element.GetAttribute("Enabled"));
            // Enum.Parse is case-sensitive here and matches the names that Save writes with
            // ToString. It also accepts a numeric string.
            var parsedProtocolType = (DevProtocolType)Enum.Parse(typeof(DevProtocolType), element.GetAttribute("ProtocolType"));
            ProtocolType.Value = parsedProtocolType;
            var parsedPortType = (PortType)Enum.Parse(typeof(PortType), element.GetAttribute("PortType"));
            PrtType.Value = parsedPortType;
            Timeout.Value = Convert.ToInt32(element.GetAttribute("Timeout"));
            TeminalList.Clear();
            // Pieces are trimmed and empty pieces are skipped, so "1, 2,,3" parses to [1,2,3].
            TeminalList.AddRange(element.GetAttribute("TerminalList").Split(new[] {","}, StringSplitOptions.RemoveEmptyEntries)
                .Select(s => Convert.ToInt32(s.Trim())).ToArray());
            RequestPeiod.Value = Convert.ToInt32(element.GetAttribute("RequestPeiod"));
            RepeatsCount.Value = Convert.ToInt32(element.GetAttribute("RepeatsCount"));
            SyncEnable.Value = Convert.ToBoolean(element.GetAttribute("SyncEnable"));
            SyncTerminalList.Clear();
            SyncTerminalList.AddRange(element.GetAttribute("SyncTerminalList").Split(new[] {","}, StringSplitOptions.RemoveEmptyEntries)
                .Select(s => Convert.ToInt32(s.Trim())).ToArray());
            SyncRequestPeiod.Value = Convert.ToInt32(element.GetAttribute("SyncRequestPeiod"));
            SyncRepeatsCount.Value = Convert.ToInt32(element.GetAttribute("SyncRepeatsCount"));
            SyncTime.Value = (SyncFunction)Enum.Parse(typeof(SyncFunction), element.GetAttribute("SyncTime"));
            OscLoadEnable.Value = Convert.ToBoolean(element.GetAttribute("OscLoadEnable"));
            // Convert.ToDateTime uses the thread culture, and Save writes the date with the thread
            // culture. Settings calls ApplyLanguage before building lines and again at the start
            // of Save, so both steps run under the same culture.
            if (element.HasAttribute("OscLoadDate"))
                OscLoadDate.Value = Convert.ToDateTime(element.GetAttribute("OscLoadDate"));

            OscLoadTerminalList.Clear();
            OscLoadTerminalList.AddRange(element.GetAttribute("OscLoadTerminalList").Split(new[] {","}, StringSplitOptions.RemoveEmptyEntries)
                .Select(s => Convert.ToInt32(s.Trim())).ToArray());

            OscLoadUpdatesPeiod.Value = Convert.ToInt32(element.GetAttribute("OscLoadUpdatesPeiod"));
            OscLoadRepeatsCount.Value = Convert.ToInt32(element.GetAttribute("OscLoadRepeatsCount"));

            // Stored as an integer and cast without a range check, so any int is accepted.
            OscNameFormat.Value = (OscNameFormat)Convert.ToInt32(element.GetAttribute("OscNameFormat"));
            OscNamePrefix.Value = element.GetAttribute("OscNamePrefix");
            // bool.Parse ignores case, so "True" written by ToString reads back as true.
            if (element.HasAttribute("ExtendedFileFuncs"))
                ExtendedFileFuncs.Value = bool.Parse(element.GetAttribute("ExtendedFileFuncs"));
            // An empty LogLevel attribute is not kept as the value; DeclineChanges is called on it
            // instead.
            if (element.HasAttribute("LogLevel"))
            {
                LogLevel.Value = element.GetAttribute("LogLevel");
                if (LogLevel.Value == string.Empty)
                    LogLevel.DeclineChanges();
            }
            ChangeController.AcceptChanges();
        }

        /// <summary>
        /// Builds a new port object every time from the already loaded PrtType, clears it, and
        /// fills it from the element.
        /// </summary>
        private void LoadPortSettings(XmlElement element)
        {
            if (element == null)
                return;

            switch (PrtType.Value)
            {
                case PortType.COM:
                    PortSettings = new COMPortSettings();
                    break;
                case PortType.USB:
                    PortSettings = new USBSettings();
                    break;
                case PortType.TCP:
                    PortSettings = new TCPSettings();
                    break;
                case PortType.BE2704:
                    PortSettings = new BE2704Settings();
                    break;
            }

            PortSettings.Clear();
            PortSettings.Load(element);
        }

        /// <summary>
        /// Builds &lt;Line Group=...&gt; with LineSetting, PortSettings and OscMailSettings
        /// children, and appends it to xmlRootElem. It returns xmlRootElem rather than the Line
        /// element. Afterwards it accepts the port, line and mail changes, so the saved values
        /// become the new baseline.
        /// </summary>
        public XmlElement Save(XmlDocument document, XmlElement xmlRootElem)
        {
            XmlElement xmlElemLine = document.CreateElement("Line");
            XmlAttribute attrGr = document.CreateAttribute("Group");
            attrGr.Value = Group.Value;
            xmlElemLine.Attributes.Append(attrGr);

            XmlElement xmlElemLineSettings = document.CreateElement("LineSetting");
            XmlAttribute attr = document.CreateAttribute("Name");
            attr.Value = Name.Value;
            xmlElemLineSettings.Attributes.Append(attr);

            attr = document.CreateAttribute("ID");
            attr.Value = ID.Value.ToString();
            xmlElemLineSettings.Attributes.Append(attr);

            attr = document.CreateAttribute("Enabled");
            attr.Value = Enabled.Value.ToString();
            xmlElemLineSettings.Attributes.Append(attr);

            attr = document.CreateAttribute("ProtocolType");
            attr.Value = ProtocolType.Value.ToString();
            xmlElemLineSettings.Attributes.Append(attr);

            attr = document.CreateAttribute("PortType");
            attr.Value = PrtType.Value.ToString();
            xmlElemLineSettings.Attributes.Append(attr);

            attr = document.CreateAttribute("Timeout");
            attr.Value = Timeout.Value.ToString();
            xmlElemLineSettings.Attributes.Append(attr);

            attr = document.CreateAttribute("TerminalList");
            attr.Value = TeminalListStr;
            xmlElemLineSettings.Attributes.Append(attr);

            attr = document.CreateAttribute("RequestPeiod");
            attr.Value = RequestPeiod.Value.ToString();
            xmlElemLineSettings.Attributes.Append(attr);

            attr = document.CreateAttribute("RepeatsCount");
            attr.Value = RepeatsCount.Value.ToString();
            xmlElemLineSettings.Attributes.Append(attr);

            attr = document.CreateAttribute("SyncEnable");
            attr.Value = SyncEnable.Value.ToString();
            xmlElemLineSettings.Attributes.Append(attr);

            attr = document.CreateAttribute("SyncTerminalList");
            attr.Value = SyncTeminalListStr;
            xmlElemLineSettings.Attributes.Append(attr);

            attr = document.CreateAttribute("SyncRequestPeiod");
            attr.Value = SyncRequestPeiod.Value.ToString();
            xmlElemLineSettings.Attributes.Append(attr);

            attr = document.CreateAttribute("SyncRepeatsCount");
            attr.Value = SyncRepeatsCount.Value.ToString();
            xmlElemLineSettings.Attributes.Append(attr);

            attr = document.CreateAttribute("SyncTime");
            attr.Value = SyncTime.Value.ToString();
            xmlElemLineSettings.Attributes.Append(attr);

            attr = document.CreateAttribute("OscLoadEnable");
            attr.Value = OscLoadEnable.Value.ToString();
            xmlElemLineSettings.Attributes.Append(attr);

            // Written with DateTime.ToString under the thread culture. LoadLineSettings reads it
            // back with Convert.ToDateTime.
            attr = document.CreateAttribute("OscLoadDate");
            attr.Value = OscLoadDate.Value.ToString();
            xmlElemLineSettings.Attributes.Append(attr);

            attr = document.CreateAttribute("OscLoadTerminalList");
            attr.Value = OscLoadTeminalListStr;
            xmlElemLineSettings.Attributes.Append(attr);

            attr = document.CreateAttribute("OscLoadUpdatesPeiod");
            attr.Value = OscLoadUpdatesPeiod.Value.ToString();
            xmlElemLineSettings.Attributes.Append(attr);

            attr = document.CreateAttribute("OscLoadRepeatsCount");
            attr.Value = OscLoadRepeatsCount.Value.ToString();
            xmlElemLineSettings.Attributes.Append(attr);

            // Written as the enum's integer value, matching the integer cast in LoadLineSettings.
            attr = document.CreateAttribute("OscNameFormat");
            attr.Value = ((int)OscNameFormat.Value).ToString();
            xmlElemLineSettings.Attributes.Append(attr);

            attr = document.CreateAttribute("OscNamePrefix");
            attr.Value = OscNamePrefix.Value;
            xmlElemLineSettings.Attributes.Append(attr);

            attr = document.CreateAttribute("ExtendedFileFuncs");
            attr.Value = ExtendedFileFuncs.Value.ToString();
            xmlElemLineSettings.Attributes.Append(attr);

            // Written even when empty. LoadLineSettings then declines the empty value on the next
            // load.
            attr = document.CreateAttribute("LogLevel");
            attr.Value = LogLevel.Value;
            xmlElemLineSettings.Attributes.Append(attr);

            xmlElemLine.AppendChild(xmlElemLineSettings);

            // The variable is reused for the PortSettings and OscMailSettings child elements.
            xmlElemLineSettings = document.CreateElement("PortSettings");
            PortSettings.Save(xmlElemLineSettings);
            xmlElemLine.AppendChild(xmlElemLineSettings);
            xmlElemLineSettings = document.CreateElement(OscMailSettingsNodeName);
            OscMailSettings.Save(xmlElemLineSettings);
            xmlElemLine.AppendChild(xmlElemLineSettings);

            xmlRootElem.AppendChild(xmlElemLine);
            PortSettings.AcceptChanges();
            ChangeController.AcceptChanges();
            OscMailSettings.AcceptChanges();

            return xmlRootElem;
        }

        /// <summary>
        /// Moves this line into the owner's RemovedLineSettingList only when it is still in
        /// LineSettingList, so a second call does nothing. Settings.Save later removes it again,
        /// and that finds nothing.
        /// </summary>
        public void Remove()
        {
            if (Owner != null)
                if (Owner.LineSettingList.Contains(this))
                {
                    Owner.LineSettingList.Remove(this);
                    Owner.RemovedLineSettingList.Add(this);
                }
        }
    }

    /// <summary>
    /// Two lines are equal when both have a non-null Host parameter with equal Value and identical
    /// TeminalListStr. A line without Host is never equal to anything, itself included, so Distinct
    /// always keeps such lines.
    /// </summary>
    class LineSettingsComparer : IEqualityComparer<LineSettings>
    {
        public bool Equals(LineSettings settings1, LineSettings settings2)
        {
            // Every null or missing-Host case returns false before the indexer is used, so a
            // missing key never throws.
            if (settings1 == null || settings2 == null || settings1.PortSettings == null || settings2.PortSettings == null
                || !settings1.PortSettings.Parameters.ContainsKey("Host") || settings1.PortSettings.Parameters["Host"] == null
                || !settings2.PortSettings.Parameters.ContainsKey("Host") || settings2.PortSettings.Parameters["Host"] == null)
                return false;

            return settings1.PortSettings.Parameters["Host"].Value == settings2.PortSettings.Parameters["Host"].Value && settings1.TeminalListStr == settings2.TeminalListStr;
        }

        /// <summary>
        /// Combines the same two inputs that Equals compares. Lines without Host all hash to 0,
        /// which matches Equals never pairing them.
        /// </summary>
        public int GetHashCode(LineSettings settings)
        {
            if (settings == null || settings.PortSettings == null
                || !settings.PortSettings.Parameters.ContainsKey("Host") || settings.PortSettings.Parameters["Host"] == null)
                return 0;

            int hcP = settings.PortSettings.Parameters["Host"].Value.GetHashCode();
            int hcl = settings.TeminalListStr.GetHashCode();

            return hcP ^ hcl;
        }
    }

    /// <summary>
    /// Owns the configuration file and the in-memory settings, and applies their side effects: the
    /// Changed event, the autorun registry entry, logging and the thread culture.
    /// </summary>
    public class Settings
    {
        private readonly string FileName;
        private readonly Gate Owner;

        /// <summary>
        /// Command-line argument written after the executable path in the autorun registry entry.
        /// </summary>
        public static string AutoRunParameter = "autorun";


        public CommonSettings CommonSettingsObj;
        public List<LineSettings> LineSettingList;

        /// <summary>
        /// Static, so every instance and thread shares it. It stays null until InitFromXml or Apply
        /// reads the language parameter.
        /// </summary>
        public static CultureInfo Language { get; private set; }


        /// <summary>
        /// Lines added but not yet merged. Save appends them to LineSettingList after it handles
        /// removals.
        /// </summary>
        public List<LineSettings> AddedLineSettingList = new List<LineSettings>();
        public List<LineSettings> RemovedLineSettingList = new List<LineSettings>();

        public Settings(Gate owner, string fileName)
        {
            Owner = owner;
            FileName = fileName;
        }

        /// <summary>
        /// Starts as an empty delegate, so Changed can be invoked without a null check.
        /// </summary>
        public event EventHandler Changed = (a, b) => { };

        /// <summary>
        /// Parses the file, builds the object model and applies it. Any exception on the way,
        /// including a missing file, falls to the recovery path.
        /// </summary>
        public void Load()
        {
            Gate.Log.Debug(Resources.Settings_Load_1 + FileName);
            try
            {
                var xmlDoc = new XmlDocument();

                xmlDoc.Load(FileName);
                Gate.Log.Debug(Resources.Settings_Load_2);
                InitFromXml(xmlDoc.DocumentElement);
                Apply();
            }
            catch (Exception e)
            {
                Gate.Log.Debug(Resources.Settings_Load_3 + e.Message);
                // The bad file is moved, not copied, into the archive folder. Its name is
                // "GateSettings_" plus a 14-digit day-month-year-hour-minute-second stamp.
                if (File.Exists(FileName))
                {
                    string newFile = "GateSettings_" + DateTime.Now.ToString("ddMMyyyyHHmmss") + Features.XmlFileExtension;
                    File.Move(FileName, Path.Combine(Owner.GatePathSettings.ArcFolder, newFile));
                    Gate.Log.Debug("Invalid settings were moved to " + newFile);
                }
                // An empty XmlDocument has a null DocumentElement, so InitFromXml builds default
                // common settings and an empty line list. Save then writes them to FileName and
                // runs Apply on its task.
                var xmlDoc = new XmlDocument();
                InitFromXml(xmlDoc.DocumentElement);
                Save();
                Gate.Log.Debug(Resources.Settings_Load_4);
            }
        }

        /// <summary>
        /// Only reads the XML into memory. Side effects such as registry and logging are left to
        /// Apply.
        /// </summary>
        private void InitFromXml(XmlElement xmlElement)
        {
            XmlElement xmlElemGateSettings = xmlElement;

            XmlElement xmlElemCommonSettings = xmlElemGateSettings == null ? null : xmlElemGateSettings["CommonSettings"];
            XmlElement xmlElemLineSettingList = xmlElemGateSettings == null ? null : xmlElemGateSettings["LineSettingList"];
            // Obtained from CommonSettings.GetInstance rather than constructed here.
            CommonSettingsObj = CommonSettings.GetInstance();
            CommonSettingsObj.Load(xmlElemCommonSettings, Owner.GatePathSettings.OscFolder);
            // Language is applied before any LineSettings is built, so dates and numbers in line
            // attributes parse under the configured culture.
            Language = CultureInfo.GetCultureInfo(ResourceHelper.GetParameter(CommonParamType.Language).ToString());
            ApplyLanguage();

            LineSettingList = new List<LineSettings>();
            if (xmlElemLineSettingList != null)
            {
                // Lazy query: every enumeration constructs new LineSettings objects. Distinct
                // keeps the first line for each Host and terminal-list pair.
                IEnumerable<LineSettings> configedLineSettingList = xmlElemLineSettingList.OfType<XmlElement>().Select(xmlElemLine => new LineSettings(this, xmlElemLine));
                LineSettingList.AddRange(configedLineSettingList.Distinct(new LineSettingsComparer()));
                // Count() runs the query again and counts every Line element. For example, three
                // elements where two share a Host and "1" give a count of 3 against a list of 2,
                // so the file is copied to the archive and the deduplicated list is kept.
                if (configedLineSettingList.Count() != LineSettingList.Count)
                {
                    Gate.Log.Warn(Resources.Settings_Load_Warning);
                    if (File.Exists(FileName))
                    {
                        string newFile = "GateSettings_" + DateTime.Now.ToString("ddMMyyyyHHmmss") + Features.XmlFileExtension;
                        File.Copy(FileName, Path.Combine(Owner.GatePathSettings.ArcFolder, newFile));
                        Gate.Log.Debug(string.Format(Resources.Settings_InvalidSettings_Copied, newFile));
                    }
                }
            }
            return;
        }

        /// <summary>
        /// Returns at once and does the work on a thread-pool task, so the file may not be written
        /// yet when Save returns. ApplyLanguage runs first because culture is per thread and the
        /// attribute values are formatted with ToString.
        /// </summary>
        public void Save()
        {
            Task.Factory.StartNew(() =>
            {
                ApplyLanguage();

                if (LineSettingList != null)
                {
                    // Pending removals are applied before pending additions. Both lists are
                    // cleared by the Changed handler that Apply raises below.
                    foreach (var lineSet in RemovedLineSettingList)
                    {
                        LineSettingList.Remove(lineSet);
                    }

                    foreach (var lineSet in AddedLineSettingList)
                    {
                        LineSettingList.Add(lineSet);
                    }

                    // Renumbers from 1 in list order and renames to match. After the middle one of
                    // three lines is removed, the other two become IDs 1 and 2.
                    foreach (LineSettings lineSetting in LineSettingList)
                    {
                        lineSetting.ID.Value = LineSettingList.IndexOf(lineSetting) + 1;
                        lineSetting.Name.Value = Resources.Line + lineSetting.ID.Value;
                    }
                }

                // Apply runs before writing, so Changed handlers see the merged, renumbered list.
                Apply();
                var xmlDoc = new XmlDocument();

                xmlDoc.AppendChild(xmlDoc.CreateXmlDeclaration("1.0", "utf-8", ""));

                var xmlElemGateSettings = xmlDoc.AppendChild(xmlDoc.CreateElement("GateSettings"));

                if (CommonSettingsObj != null)
                {
                    xmlElemGateSettings.AppendChild(CommonSettingsObj.Save(xmlDoc));
                }

                // This element enters the document only through the value returned by
                // lSetting.Save. With no lines, the file has no LineSettingList, which InitFromXml
                // reads as an empty list.
                XmlElement xmlElemLineSettingList = xmlDoc.CreateElement("LineSettingList");


                if (LineSettingList != null)
                {
                    foreach (LineSettings lSetting in LineSettingList)
                    {
                        lSetting.ChangeController.AcceptChanges();
                        lSetting.PortSettings.AcceptChanges();
                    }

                    foreach (LineSettings lSetting in LineSettingList)
                    {
                        // Every call returns the same LineSettingList element. AppendChild moves a
                        // node that is already in the tree, so it ends up once, as the last child
                        // of GateSettings.
                        xmlElemGateSettings.AppendChild(lSetting.Save(xmlDoc, xmlElemLineSettingList));
                    }
                }


                // Overwrites FileName with the complete document.
                xmlDoc.Save(FileName);
            });
        }

        private void OnChanged(EventArgs e)
        {
            Changed(this, e);
        }

        /// <summary>
        /// Reverts uncommitted edits in common settings and in each line's parameters and port
        /// settings. Mail settings and the pending added and removed lists are left as they are.
        /// </summary>
        public void Cancel()
        {
            CommonSettingsObj.ChangeController.DeclineChanges();
            if (LineSettingList != null)
            {
                foreach (LineSettings lSetting in LineSettingList)
                {
                    lSetting.ChangeController.DeclineChanges();
                    lSetting.PortSettings.DeclineChanges();
                }
            }
        }

        /// <summary>
        /// Sets both the UI culture and the formatting culture, and only on the calling thread.
        /// Before Language is first set, it does nothing.
        /// </summary>
        public static void ApplyLanguage()
        {
            if (Language != null)
            {
                System.Threading.Thread.CurrentThread.CurrentUICulture = Language;
                System.Threading.Thread.CurrentThread.CurrentCulture = Language;
            }
        }

        /// <summary>
        /// Changed is raised first, then autorun and logging are synced. Language is read again
        /// because the common settings may have changed it.
        /// </summary>
        public void Apply()
        {
            OnChanged(EventArgs.Empty);
            CheckAutorun();
            SetupLogging();

            Language = CultureInfo.GetCultureInfo(ResourceHelper.GetParameter(CommonParamType.Language).ToString());
            ApplyLanguage();
        }

        /// <summary>
        /// Works on the current user's Run key. It writes the entry only when autorun is on and the
        /// value is missing, and deletes it only when autorun is off and the value exists. An
        /// existing value is never rewritten.
        /// </summary>
        private void CheckAutorun()
        {
            RegistryKey rk = Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Run", true);
            var value = rk.GetValue(@"DALBEZAGATE", null);

            if (CommonSettingsObj.Autorun && value == null)
            {
                // The executable path is quoted so paths with spaces stay one argument, and
                // AutoRunParameter follows after a space.
                rk.SetValue(@"DALBEZAGATE", "\"" + Application.ExecutablePath + "\" " + AutoRunParameter);
                rk.Close();
                Gate.Log.Debug(Resources.Settings_CheckAutorun_On);
            }
            else if (!CommonSettingsObj.Autorun && value != null)
            {
                rk.DeleteValue(@"DALBEZAGATE");
                rk.Close();
                Gate.Log.Debug(Resources.Settings_CheckAutorun_Off);
            }
        }

        /// <summary>
        /// The IsLoggingEnabled checks mean NLog's enable and disable calls are made only when the
        /// state actually changes. Logging is then reconfigured for the owner in every case.
        /// </summary>
        private void SetupLogging()
        {
            if (CommonSettingsObj.LogEnable.Value && !LogManager.IsLoggingEnabled())
            {
                LogManager.EnableLogging();
            }
            else if (!CommonSettingsObj.LogEnable.Value && LogManager.IsLoggingEnabled())
            {
                // Logged before DisableLogging so this message is still written.
                Gate.Log.Debug(Resources.Settings_SetupLogging_Disabled);
                LogManager.DisableLogging();
            }

            LogUtil.ReConfigureLogging(Owner);
        }
    }
}
