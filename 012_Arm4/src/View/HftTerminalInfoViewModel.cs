/*
 * Holds the display values for an HFT terminal's info page and refreshes them from the terminal's
 * settings and states on construction and on each timer tick. UpdateInfo copies names and
 * versions, then formats the work mode, device time, AC work mode, time to the next cycle and line
 * voltage into strings. It assigns them through properties that raise change notifications only
 * when a value differs. An exception during a refresh goes to ErrorManager and may be sent through
 * SendServer; values already assigned stay in place.
 */
using Arm4.Utilites;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Arm4.Model;
using Melrevio.Base;
using HFTransceiverClasses;

namespace Arm4.View
{
    class HftTerminalInfoViewModel : PageViewModelBase
    {
        #region Fields
        string _name;
        string _protectedObj;
        string _terminalTime;
        string _num;
        string _coreVersion;
        string _configFile;
        string _connectionTypeStr;
        string _address;
        string _workMode;
        string _acWorkMode;
        string _timeBeforeCicle;
        string _ul;
        int _il;
        sbyte _pz;
        sbyte _pk1;
        sbyte _pk2;
        #endregion

        #region Props

        /// <summary>
        /// Each setter skips equal values, so a timer refresh with unchanged data raises no
        /// notifications. ProtectedObj and TerminalTime also notify their read-only aliases,
        /// Caption and TermDateTime.
        /// </summary>
        public string Name { get { return _name; } set { if (_name == value) return; _name = value; OnPropertyChanged("Name"); } }
        public string ProtectedObj { get { return _protectedObj; } set { if (_protectedObj == value) return; _protectedObj = value; OnPropertyChanged("ProtectedObj"); OnPropertyChanged("Caption"); } }
        public string Caption => _protectedObj;
        public string TerminalTime { get { return _terminalTime; } set { if (_terminalTime == value) return; _terminalTime = value; OnPropertyChanged("TerminalTime"); OnPropertyChanged("TermDateTime"); } }
        public string TermDateTime => _terminalTime;
        public string Num { get { return _num; } set { if (_num == value) return; _num = value; OnPropertyChanged("Num"); } }
        public string CoreVersion { get { return _coreVersion; } set { if (_coreVersion == value) return; _coreVersion = value; OnPropertyChanged("CoreVersion"); } }
        public string ConfigFile { get { return _configFile; } set { if (_configFile == value) return; _configFile = value; OnPropertyChanged("ConfigFile"); } }
        public string ConnectionTypeStr { get { return _connectionTypeStr; } set { if (_connectionTypeStr == value) return; _connectionTypeStr = value; OnPropertyChanged("ConnectionTypeStr"); } }
        public string Address { get { return _address; } set { if (_address == value) return; _address = value; OnPropertyChanged("Address"); } }
        public string WorkMode { get { return _workMode; } set { if (_workMode == value) return; _workMode = value; OnPropertyChanged("WorkMode"); } }
        public string AcWorkMode { get { return _acWorkMode; } set { if (_acWorkMode == value) return; _acWorkMode = value; OnPropertyChanged("AcWorkMode"); } }
        public string TimeBeforeCicle { get { return _timeBeforeCicle; } set { if (_timeBeforeCicle == value) return; _timeBeforeCicle = value; OnPropertyChanged("TimeBeforeCicle"); } }
        public string Ul { get { return _ul; } set { if (_ul == value) return; _ul = value; OnPropertyChanged("Ul"); } }
        public int Il { get { return _il; } set { if (_il == value) return; _il = value; OnPropertyChanged("Il"); } }
        public sbyte Pz { get { return _pz; } set { if (_pz == value) return; _pz = value; OnPropertyChanged("Pz"); } }
        public sbyte Pk1 { get { return _pk1; } set { if (_pk1 == value) return; _pk1 = value; OnPropertyChanged("Pk1"); } }
        public sbyte Pk2 { get { return _pk2; } set { if (_pk2 == value) return; _pk2 = value; OnPropertyChanged("Pk2"); } }
        #endregion

        #region Ctor

        /// <summary>
        /// Leaves every value at its default until the first timer update.
        /// </summary>
        public HftTerminalInfoViewModel()
        {
        }

        public HftTerminalInfoViewModel(HFTTerminal terminal)
        {
            UpdateInfo(terminal);
        }
        #endregion

        #region Methods

        public override void OnUpdateTimer(ITerminal term)
        {
            UpdateInfo(term);
        }


        protected void UpdateInfo(ITerminal term)
        {
            try
            {
                // Terminals of other types are ignored, and the values keep whatever they held.
                if (!(term is HFTTerminal terminal)) return;
                ProtectedObj = terminal.DataModel.Settings.HftInfo.ObjectName;
                Name = terminal.DataModel.Settings.HftInfo.LineName;
                Num = terminal.DataModel.Settings.HftInfo.FactoryNumber;
                CoreVersion = terminal.DataModel.Settings.HftInfo.SwVersion;
                ConfigFile = terminal.ConfigFileName;
                ConnectionTypeStr = terminal.Connection.Type.ToString();
                Address = terminal.Connection.Address;


                // An unknown work mode gives an empty name. StateTypesNames is indexed directly,
                // so an unknown state throws and the refresh ends in the catch block.
                string workMode = StateEnums.WorkModeTypeNames.ContainsKey(terminal.States.WorkMode)
                    ? StateEnums.WorkModeTypeNames[terminal.States.WorkMode]
                    : string.Empty;

                string stateModeStr = $"{StateEnums.StateTypesNames[terminal.States.State]}";
                WorkMode = $"{workMode}, {stateModeStr}";

                // Shown as day.month.year hour:minute:second with two-digit fields; the stored
                // year counts from 2000 and is padded to four digits.
                TerminalTime = string.Format(CultureInfo.CurrentCulture, "{0}.{1}.{2} {3}:{4}:{5}"
                    , terminal.States.Day.ToString("00"), terminal.States.Month.ToString("00"),
                    (terminal.States.Year + 2000).ToString("0000"), terminal.States.Hour.ToString("00"),
                    terminal.States.Minute.ToString("00"), terminal.States.Second.ToString("00"));

                // Picks the first datasource whose device list contains the configured remote
                // device. With no match, or no entry for the current code, AcWorkMode becomes
                // null.
                KeyValuePair<List<SettingsEnums.RemoteDeviceCodes>, List<KeyValuePair<byte, string>>>
                    acWorkModeStateDatasource =
                        HFTransceiverClasses.ControlEnums.ACWorkModeStateDatasources.FirstOrDefault(x => x.Key.Contains(terminal.DataModel.Settings.HftParameters.RemoteDevice));
                AcWorkMode = acWorkModeStateDatasource.Value?.FirstOrDefault(x => x.Key == terminal.States.ACWorkMode).Value;

                // The output is hours:minutes:seconds, so 3725 seconds gives 01:02:05. Hours are
                // not capped, and a ushort reaches at most 18.
                ushort timeSeconds = terminal.States.TimeBeforeNextACCicle;
                string secondsStr = (timeSeconds / 60 / 60).ToString("00");
                string minutesStr = (timeSeconds % (60 * 60) / 60).ToString("00");
                string hourStr = (timeSeconds % 60).ToString("00");
                TimeBeforeCicle = string.Format(CultureInfo.CurrentCulture, "{0}:{1}:{2}", secondsStr, minutesStr, hourStr);

                // The voltage is stored in tenths, so 2205 becomes 220.5, shown with the current
                // culture's decimal separator.
                Ul = (terminal.States.CorrectedVoltageInLine / 10.0).ToString("#0.0");
                Il = (terminal.States.CorrectedCurrentInLine);
                Pz = (terminal.States.Pz_AttenuatorLevel);
                Pk1 = (terminal.States.Pk1_AttenuatorLevel);
                Pk2 = (terminal.States.Pk2_AttenuatorLevel);

            }
            catch (Exception exception)
            {
                // The exception is sent only when ErrorManager exists and reports no error; a null
                // ErrorManager skips both calls.
                ErrorManager?.ErrorUpdateTimer(Model.DataException.GetFullDataToString(exception));

                if (ErrorManager?.HasError == false)
                    SendServer.Send(exception, false, null);
            }
        }

        #endregion
    }
}
