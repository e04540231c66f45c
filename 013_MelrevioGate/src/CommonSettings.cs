/*
 * Holds the gateway's general settings as change-tracked parameters with defaults, and reads and
 * writes them as attributes of one XML element that also carries the oscillogram folder settings.
 * Load must run before Save, because Load creates ChangeController and OscillParameters and Save
 * calls AcceptChanges on both. Each Load fills the fields from the element, builds new controllers
 * over the parameters and accepts the loaded values as their baseline. One shared instance is
 * reached through GetInstance. Other code, such as the logging setup, reads MaxSize and LogLevel
 * from a CommonSettings object.
 */
using System;
using System.Globalization;
using System.Xml;
using Melrevio.CZGLib;
using Melrevio.Common;
using Melrevio.Gate.OscManager;
using Melrevio.Gate.Properties;

namespace Melrevio.Gate
{
    public class CommonSettings
    {
        public ChangableParameter<bool> Autorun = new ChangableParameter<bool>(Resources.CommonSettings_Autorun, false);

        public ChangableParameter<bool> ExitOnClose = new ChangableParameter<bool>(Resources.CommonSettings_ExitOnClose, false);

        public ChangableParameter<CultureInfo> Language = new ChangableParameter<CultureInfo>(Resources.CommonSettings_Language, CultureInfo.GetCultureInfo("ru"));

        public ChangableParameter<bool> LogEnable = new ChangableParameter<bool>(Resources.CommonSettings_LogEnable, false);

        /// <summary>
        /// A semicolon-separated list of NLog level names that LogUtil splits on ';' and enables
        /// one by one for the log window. For example, "Info;Error" turns on Info and Error but not
        /// Warn, and an empty list or "Off" alone enables nothing.
        /// </summary>
        public ChangableParameter<String> LogLevel = new ChangableParameter<String>("Log Level", "Info");

        /// <summary>
        /// LogUtil multiplies this by 1024 to get the size in bytes above which a log file is
        /// archived, so the default 1024 rolls a file over once it passes 1,048,576 bytes.
        /// </summary>
        public ChangableParameter<int> MaxSize = new ChangableParameter<int>(Resources.CommonSettings_MaxSize, 1024);

        public ChangableParameter<int> MaxStringCount = new ChangableParameter<int>(Resources.CommonSettings_MaxStringCount, 100);

        public ChangableParameter<int> MaxWaitPeriod = new ChangableParameter<int>(Resources.CommonSettings_MaxWaitPeriod, 30000);

        public ChangableParameter<int> RequestListenPort = new ChangableParameter<int>(Resources.CommonSettings_RequestListenPort, 11000);

        public ChangableParameter<int> ResponsePort = new ChangableParameter<int>(Resources.CommonSettings_ResponsePort, 12000);

        public ChangableParameter<bool> ShowFirstCloseInfo = new ChangableParameter<bool>(Resources.CommonSettings_ShowFirstCloseInfo, true);

        public ChangableParameter<bool> ShowLog = new ChangableParameter<bool>(Resources.CommonSettings_ShowLog, true);
        
        public ChangableParameter<int> TCPPort = new ChangableParameter<int>(Resources.CommonSettings_TCPPort, 7500);

        public ChangableParameter<int> TaskLifeTime = new ChangableParameter<int>(Resources.CommonSettings_TaskLifeTime, 100000);

        public OscillFolderSettings OscillogrammFolderSettings = new OscillFolderSettings();

        public ChangableParameter<bool> AuthorizationDisable = new ChangableParameter<bool>(Resources.CommonSettings_AuthorizationDisable, false);

        /// <summary>
        /// This field and EventServicePort are stored under attribute names that differ from the
        /// field names: ModbusSyncMs and EventServiceTCPPort.
        /// </summary>
        public ChangableParameter<int> ModbusSyncMillisecond = new ChangableParameter<int>(Resources.ModbusSyncMillisecond, 100);
        // Параметры для сервиса опроса событий
        public ChangableParameter<int> EventServicePort = new ChangableParameter<int>(Resources.CommonSettings_EventServicePort_Порт_сервиса_опроса_событий, 7499); 
        public ChangableParameter<bool> EventServiceEnable = new ChangableParameter<bool>(Resources.CommonSettings_EventServiceEnable_Опрашивать_событий, false); 

        #region Singleton

        /// <summary>
        /// Created by the first GetInstance call; later calls return the same object.
        /// </summary>
        private static CommonSettings _instance;

        public static CommonSettings GetInstance()
        {
            return _instance ?? (_instance = new CommonSettings());
        }

        #endregion

        #region Contracted members
        
        /// <summary>
        /// Null until Load runs. Each Load replaces it with a controller over the eighteen general
        /// parameters, and Save calls AcceptChanges on it.
        /// </summary>
        public ChangableParametersController ChangeController { get; private set; }

        /// <summary>
        /// A separate tracker for the four oscillogram folder parameters, so their changes are
        /// accepted apart from the general ones.
        /// </summary>
        public OscillParametersSettings OscillParameters { get; private set; }

        public void Load(XmlElement element, String defaultOscillogramPath)
        {
            // Set before the null check, so a missing section still gets the caller's default
            // oscillogram folder.
            OscillogrammFolderSettings.BasePath = defaultOscillogramPath;
            // With a null element, every parameter keeps its field default or the value from an
            // earlier Load, and the controllers below are still rebuilt.
            if (element != null)
            {
                // These unconditional reads need each attribute to be present. GetAttribute
                // returns an empty string for a missing attribute, and Convert.ToInt32 or
                // Convert.ToBoolean throws FormatException on it, which ends Load before the
                // controllers are built.
                TCPPort.Value = Convert.ToInt32(element.GetAttribute("TCPPort"));
                MaxWaitPeriod.Value = Convert.ToInt32(element.GetAttribute("MaxWaitPeriod"));
                TaskLifeTime.Value = Convert.ToInt32(element.GetAttribute("TaskLifeTime"));
                LogEnable.Value = Convert.ToBoolean(element.GetAttribute("LogEnable"));
                MaxSize.Value = Convert.ToInt32(element.GetAttribute("MaxSize"));
                MaxStringCount.Value = Convert.ToInt32(element.GetAttribute("MaxStringCount"));
                RequestListenPort.Value = Convert.ToInt32(element.GetAttribute("RequestListenPort"));
                ResponsePort.Value = Convert.ToInt32(element.GetAttribute("ResponsePort"));
                // Language comes from ResourceHelper's stored language parameter, not from the
                // element, so the Language attribute that Save writes is not read back here.
                Language.Value = CultureInfo.GetCultureInfo(ResourceHelper.GetParameter(CommonParamType.Language).ToString());
                ShowFirstCloseInfo.Value = Convert.ToBoolean(element.GetAttribute("ShowFirstCloseInfo"));
                Autorun.Value = Convert.ToBoolean(element.GetAttribute("Autorun"));
                ExitOnClose.Value = Convert.ToBoolean(element.GetAttribute("ExitOnClose"));
                LogLevel.Value = element.GetAttribute("LogLevel");
                // A missing or empty LogLevel attribute yields ""; DeclineChanges is called so
                // that the empty string does not stay as the value.
                if (LogLevel.Value == "") LogLevel.DeclineChanges();
                ShowLog.Value = Convert.ToBoolean(element.GetAttribute("ShowLog"));

                // The optional attributes below keep the current value when absent, so an element
                // without them still loads.
                if (element.HasAttribute("AuthorizationDisable"))
                    AuthorizationDisable.Value = Convert.ToBoolean(element.GetAttribute("AuthorizationDisable"));
                // Set to 100 when the ModbusSyncMs attribute is absent.
                ModbusSyncMillisecond.Value = element.HasAttribute("ModbusSyncMs") ? Convert.ToInt32(element.GetAttribute("ModbusSyncMs")) : 100;
                if (element.HasAttribute("EventServiceTCPPort"))
                    EventServicePort.Value = Convert.ToInt32(element.GetAttribute("EventServiceTCPPort"));
                if (element.HasAttribute("EventServiceEnable"))
                    EventServiceEnable.Value = Convert.ToBoolean(element.GetAttribute("EventServiceEnable"));
                // The folder settings read their values from the same element; Save writes them as
                // a child element of it.
                OscillogrammFolderSettings.Load(element);
            }
            // A new controller is made on each Load. AcceptChanges after registration makes the
            // just-loaded values the unchanged baseline, so only later edits count as changes.
            ChangeController = new ChangableParametersController();
            ChangeController.AddRange(new BaseParameter[]
            {
                TCPPort, MaxWaitPeriod, TaskLifeTime, LogEnable, MaxSize, MaxStringCount, RequestListenPort, ResponsePort, Language, ShowFirstCloseInfo, 
                Autorun, ExitOnClose, LogLevel, ShowLog, AuthorizationDisable, ModbusSyncMillisecond, EventServicePort, EventServiceEnable
            });
            ChangeController.AcceptChanges();
            OscillParameters = new OscillParametersSettings();
            OscillParameters.AddRange(new BaseParameter[]
            {
                OscillogrammFolderSettings.BasePath_Param, OscillogrammFolderSettings.Ierarchy_Param, OscillogrammFolderSettings.PlaceType_Param, OscillogrammFolderSettings.StartDateType_Param
            });
            OscillParameters.AcceptChanges();
        }

        /// <summary>
        /// Writes the same attribute names Load reads and marks all values as
        /// accepted, so callers should save the returned element.
        /// </summary>
        public XmlElement Save(XmlDocument document)
        {
            var result = document.CreateElement("CommonSettings");
            // Booleans are written by ToString as "True" or "False", which Convert.ToBoolean in
            // Load parses back. Integers are written in their decimal form.
            XmlAttribute attribute = document.CreateAttribute("TCPPort");
            attribute.Value = TCPPort.Value.ToString();
            result.Attributes.Append(attribute);
            attribute = document.CreateAttribute("MaxWaitPeriod");
            attribute.Value = MaxWaitPeriod.Value.ToString();
            result.Attributes.Append(attribute);
            attribute = document.CreateAttribute("TaskLifeTime");
            attribute.Value = TaskLifeTime.Value.ToString();
            result.Attributes.Append(attribute);
            attribute = document.CreateAttribute("LogEnable");
            attribute.Value = LogEnable.Value.ToString();
            result.Attributes.Append(attribute);
            attribute = document.CreateAttribute("MaxSize");
            attribute.Value = MaxSize.Value.ToString();
            result.Attributes.Append(attribute);
            attribute = document.CreateAttribute("MaxStringCount");
            attribute.Value = MaxStringCount.Value.ToString();
            result.Attributes.Append(attribute);
            attribute = document.CreateAttribute("RequestListenPort");
            attribute.Value = RequestListenPort.Value.ToString();
            result.Attributes.Append(attribute);
            attribute = document.CreateAttribute("ResponsePort");
            attribute.Value = ResponsePort.Value.ToString();
            result.Attributes.Append(attribute);
            attribute = document.CreateAttribute("Language");
            // Writes the culture's name, for example "ru" for the default.
            attribute.Value = Language.Value.ToString();
            result.Attributes.Append(attribute);
            attribute = document.CreateAttribute("ShowFirstCloseInfo");
            attribute.Value = ShowFirstCloseInfo.Value.ToString();
            result.Attributes.Append(attribute);
            attribute = document.CreateAttribute("Autorun");
            attribute.Value = Autorun.Value.ToString();
            result.Attributes.Append(attribute);
            attribute = document.CreateAttribute("ExitOnClose");
            attribute.Value = ExitOnClose.Value.ToString();
            result.Attributes.Append(attribute);
            attribute = document.CreateAttribute("LogLevel");
            // Written as is, so an empty list is saved as an empty attribute, which Load then
            // declines.
            attribute.Value = LogLevel.Value;
            result.Attributes.Append(attribute);
            attribute = document.CreateAttribute("ShowLog");
            attribute.Value = ShowLog.Value.ToString();
            result.Attributes.Append(attribute);
            attribute = document.CreateAttribute("AuthorizationDisable");
            attribute.Value = AuthorizationDisable.Value.ToString();
            result.Attributes.Append(attribute);
            attribute = document.CreateAttribute("ModbusSyncMs");
            attribute.Value = ModbusSyncMillisecond.Value.ToString();
            result.Attributes.Append(attribute);
            attribute = document.CreateAttribute("EventServiceTCPPort");
            attribute.Value = EventServicePort.Value.ToString();
            result.Attributes.Append(attribute);
            attribute = document.CreateAttribute("EventServiceEnable");
            attribute.Value = EventServiceEnable.Value.ToString();
            result.Attributes.Append(attribute);

            result.AppendChild(OscillogrammFolderSettings.Save(document));
            // Both controllers exist only after Load, so calling Save first throws
            // NullReferenceException. Accepting here makes the saved values the new baseline.
            ChangeController.AcceptChanges();
            OscillParameters.AcceptChanges();
            return result;
        }
        #endregion
    }
}
