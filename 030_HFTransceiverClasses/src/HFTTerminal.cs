/*
 * Represents one transceiver terminal and ties together its connection, command manager, states,
 * control, event log and oscillogram holders. It keeps two HFTDataModel instances, one for
 * configuration read from or saved to a file and one for data from the terminal. DataModel picks
 * between them through UseCfgDataModel, and file operations, password checks and exported names
 * all follow that choice. A connection is supplied by InitConnection or SetConnection; Connect
 * then starts the command manager's main thread and Disconnect stops it, each reporting through
 * ConnectionStateChanged. Oscillograms can be exported as COMTRADE files with one analog and five
 * discrete channels.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using HFTProtocols.Classes;
using static HFTProtocols.Enums;
using HFTransceiverClasses.Properties;
using Melrevio.Base;
using ToolsAndServices;

namespace HFTransceiverClasses
{
    public class HFTTerminal : ITerminal, IDisposable
    {
        /// <summary>
        /// Настройки модели
        /// </summary>
        private HFTDataModel localDataModel = new HFTDataModel();
        /// <summary>
        /// Настройки модели
        /// </summary>
        private HFTDataModel termDataModel = new HFTDataModel();

        /// <summary>
        /// Путь конфигурационного файла
        /// </summary>
        public string ConfigFileName { get; private set; }
        /// <summary>
        /// Настройки из локальной модели/из терминала
        /// </summary>
        public HFTDataModel LocalDataModel
        {
            get
            {
                return localDataModel;
            }
        }
        /// <summary>
        /// Настройки из локальной модели/из терминала
        /// </summary>
        public HFTDataModel TermDataModel
        {
            get
            {
                return termDataModel;
            }
        }

        /// <summary>
        /// Настройки из локальной модели/из терминала
        /// </summary>
        public HFTDataModel DataModel
        {
            // UseCfgDataModel defaults to true, so until a caller changes it, everything that goes
            // through DataModel uses LocalDataModel, including LoadFromFile, SaveToFile, Copy and
            // the password checks.
            get { return UseCfgDataModel ? LocalDataModel : TermDataModel; }
        }


        /// <summary>
        /// Консольное подключение
        /// </summary>
        public IConnection IConnection
        {
            get { return Connection; }
        }

        /// <summary>
        /// Реальное подключение
        /// </summary>
        public IHFTConnection Connection { get; private set; }
        /// <summary>
        /// Комманды
        /// </summary>
        public HFTCommandManager CommandManager { get; private set; }
        /// <summary>
        /// Состояния
        /// </summary>
        public HFTStates States { get; private set; }
        /// <summary>
        /// Контроль
        /// </summary>
        public HFTControl Control { get; private set; }
        /// <summary>
        /// Журнал событий
        /// </summary>
        public HFTEventRegistrator EventRegistrator { get; private set; }
        /// <summary>
        /// Осцилограммы
        /// </summary>
        public HFTOscillograms Oscillograms { get; private set; }
        /// <summary>
        /// Состояние подключения (true-баг на последнем потоке)
        /// </summary>
        public ConnectionStateChanged ConnectionStateChanged { get; set; }
        /// <summary>
        /// Облаженность терминала
        /// </summary>
        public bool IsOnline
        {
            get { return IConnection != null && Connection.Connected; }
        }

        public bool Connected
        {
            get { return IConnection != null && Connection.Connected; }
        }

        public bool IsOffline
        {
            get { return !IsOnline; }
        }

        /// <summary>
        /// Использовать данные из кофиг файла или из терминала?
        /// </summary>
        public bool UseCfgDataModel { get; set; } = true;

        /// <summary>
        /// Конструктор
        /// </summary>
        public HFTTerminal()
        {
            // HFTCommandManager and HFTStates receive this terminal; the field initializers have
            // already built both data models, and Connection is still null at this point.
            CommandManager = new HFTCommandManager(this);
            States = new HFTStates(this);
            Control = new HFTControl();
            EventRegistrator = new HFTEventRegistrator();
            Oscillograms = new HFTOscillograms();
        }
        /// <summary>
        /// Копирует данные из терминала в другой терминал
        /// Копируется info и конфигурационные параметры
        /// </summary>
        /// <param name="terminal">Копируемый терминал</param>
        public void Copy(HFTTerminal terminal)
        {
            if (terminal == null) return;

            // Copies from whichever model the other terminal's DataModel selects into whichever
            // model this one selects; the two differ when their UseCfgDataModel flags disagree.
            DataModel.Settings.Copy(terminal.DataModel.Settings);
        }
        public void SetUsingCommandDelay(bool useDelay)
        {
            if (CommandManager != null) CommandManager.UseCommandDelay = useDelay;
        }
        /// <summary>
        /// Устанавливает реальное подключение
        /// </summary>
        public void SetConnection(IHFTConnection conn)
        {
            // Replaces the connection without disconnecting or disposing the previous one and
            // without touching the command manager's thread.
            Connection = conn;
        }
        /// <summary>
        /// введен ли пароль  и не вышло ли время
        /// </summary>
        /// <returns></returns>
        public bool UserAutorized
        {
            get
            {
                if (IsOffline) return false;
                // && binds tighter than ||, so this is true only when the connection's role is one
                // of the three roles and its stored password equals that role's password in
                // DataModel settings. Default never matches. Example: role admin with Password
                // 1234 passes only if AdminPassword is 1234.
                bool role = Connection.UserRole == UserRoles.admin &&
                           Connection.Password == DataModel.Settings.HftParameters.AdminPassword ||
                           Connection.UserRole == UserRoles.relay_engineer &&
                           Connection.Password == DataModel.Settings.HftParameters.ServicePassword ||
                           Connection.UserRole == UserRoles.@operator &&
                           Connection.Password == DataModel.Settings.HftParameters.UserPassword;


                return IsOnline && role;
            }
        }

        /// <summary>
        /// Роль авторизованного пользователя
        /// </summary>
        public UserRoles AutorizedRole
        {
            get { return UserAutorized ? Connection.UserRole : UserRoles.Default; }
        }


        /// <summary>
        /// Only admin, relay_engineer and operator have passwords; any other role, including
        /// Default, is rejected.
        /// </summary>
        public bool CheckAuthData(UserRoles role, ushort pass)
        {
            switch (role)
            {
                case UserRoles.admin:
                    return DataModel.Settings.HftParameters.AdminPassword == pass;

                case UserRoles.relay_engineer:
                    return DataModel.Settings.HftParameters.ServicePassword == pass;

                case UserRoles.@operator:
                    return DataModel.Settings.HftParameters.UserPassword == pass;

                default:
                    return false;
            }
        }

        public bool Authorization(string login, string password, out string message)
        {
            UserRoles role;
            ushort pass;
            // Enum.TryParse accepts a role name, case-sensitively, or a numeric value, and the
            // password must parse as ushort, so "70000" fails before any comparison. Connection
            // must already be set, since success writes the role and password into it.
            if (Enum.TryParse(login, out role) && ushort.TryParse(password, out pass) && CheckAuthData(role, pass))
            {
                Connection.UserRole = role;
                Connection.Password = pass;
                message = string.Empty;
                return true;
            }

            message = Resources.HFTTerminal_AuthorizationError;
            return false;
        }

        public void Logout()
        {
            // Only an authorized user is cleared; resetting to Default with password 0 makes
            // UserAutorized false afterwards.
            if (!UserAutorized) return;
            Connection.UserRole = UserRoles.Default;
            Connection.Password = 0;
        }

        public void SaveConfigFile()
        {
            // ConfigFileName is null until LoadFromFile or SaveToFile has completed; before that,
            // HFTSettings.SaveToFile throws ArgumentNullException.
            SaveToFile(ConfigFileName);
        }

        public string FullName
        {
            // Example: Address "A", ObjectName "B" and LineName "C" give "A (B_C)"; with no
            // connection the address part is empty.
            get { return string.Format("{0} ({1}_{2})", Address, Caption, DataModel.Settings.HftInfo.LineName); }
        }

        public string Caption
        {
            get { return DataModel.Settings.HftInfo.ObjectName; }
        }

        public string Address
        {
            get
            {
                return Connection?.Address ?? string.Empty;
            }
        }

        public string UserName
        {
            get { return Connection?.UserRole.ToString() ?? string.Empty; }
        }

        public bool HasUser
        {
            get { return UserAutorized; }
        }

        public bool IsUserEnabled
        {
            get { return true; }
        }

        #region Files

        public void LoadFromFile(string fName)
        {
            DataModel.Settings.LoadFromFile(fName);
            // The name is stored only after the load succeeds, so an exception keeps the previous
            // name.
            ConfigFileName = fName;
        }

        public void SaveToFile(string fName)
        {
            DataModel.Settings.SaveToFile(fName);
            ConfigFileName = fName;
        }
        #endregion

        public void InitConnection(ConnectionType type, List<object> parameters)
        {
            Connection = HFTConnection.GetInstance(type, parameters);
        }

        public bool Connect()
        {
            // When already online this returns true without touching the thread. Otherwise
            // Connection must be set, and the main thread is created and listeners are told false
            // (no error) only after Connection.Connect succeeds.
            if (IsOnline) return true;

            if (!Connection.Connect()) return false;

            CommandManager.CreateMainThread();

            ConnectionStateChanged?.Invoke(false);
            return true;
        }

        public void Disconnect(bool error)
        {
            if (IsOffline) return;

            // The link is closed first, then the main thread is disposed, then listeners receive
            // the error flag passed in.
            Connection.Disconnect();

            CommandManager.DisposeMainThread();

            ConnectionStateChanged?.Invoke(error);
        }

        public void Disconnect()
        {
            Disconnect(false);
        }

        public bool GetPresentAnswer()
        {
            // The result reflects the connection state after the read attempt, not whether the
            // read itself succeeded.
            CommandManager.ReadCurrentState(null);

            return IsOnline;
        }

        public void Dispose()
        {
            (IConnection as IDisposable)?.Dispose();
        }

        public void OnUninitializing(bool isConnectionDispose)
        {
            // Logout runs first because it does nothing once the terminal is offline; after
            // Disconnect, the stored role and password would otherwise remain.
            Logout();
            Disconnect(false);

            if (isConnectionDispose) Dispose();
        }

        public void SaveOscillToComtrade(Oscillogram oscill, string path)
        {
            // One sample rate of 10000 per second means one sample every 100 microseconds,
            // matching the Microseconds step below; the trigger time is the start plus PreTime
            // milliseconds.
            var creater = new ComtradeCreater
            {
                NomFreq = 50,
                SampleRatesCount = 1,
                SampleRate = 10000,
                StartDateTime = oscill.DateTime,
                TriggerDateTime = oscill.DateTime.AddMilliseconds(oscill.PreTime),
                TermName = DataModel.Settings.HftInfo.ObjectName,
                TermID = DataModel.Settings.HftInfo.LineName
            };

            creater.AddAnalogChannel(new AnalogChannelDescription
            {
                ChannelNum = 1,
                ChannelID = "Уровень ВЧ сигнала",
                Min = -127,
                Max = sbyte.MaxValue,
                Unit = "дБ"
            });

            // Discrete channel n carries bit n-1 of each slice's Data.
            new List<DiscreteChannelDescription>
            {
                new DiscreteChannelDescription {ChannelNum = 1, ChannelID = "Пуск", NormalState = false},
                new DiscreteChannelDescription {ChannelNum = 2, ChannelID = "Останов / Запрет АК", NormalState = false},
                new DiscreteChannelDescription {ChannelNum = 3, ChannelID = "Манипуляция", NormalState = false},
                new DiscreteChannelDescription {ChannelNum = 4, ChannelID = "ПРМ ВЧ защит", NormalState = false},
                new DiscreteChannelDescription {ChannelNum = 5, ChannelID = "ПРД ВЧ защит", NormalState = false}                
            }.ForEach(creater.AddDiscreteChannel);

            // With no slices no samples are added, but the files are still created.
            if (oscill.Slices.Count > 0)
            {
                var i = 0;
                OscillSlice currentSlice = null;
                // The counter steps in 100-microsecond units up to TotalTime*10 inclusive; for
                // example, TotalTime 2 gives 21 samples at 0, 100, ... 2000 microseconds.
                for (var ms = 0u; ms <= oscill.TotalTime * 10; ms++)
                {
                    // Slices must be sorted by SliceIndex. Each slice takes effect at its index
                    // and is held until the next one. A SliceIndex the counter never hits, because
                    // it is out of order or duplicated, blocks all later slices. Before the first
                    // slice, the level is 0 and every discrete value is false.
                    if (i < oscill.Slices.Count && oscill.Slices[i].SliceIndex == ms)
                    {
                        currentSlice = oscill.Slices[i];
                        i++;
                    }
                    var sample = new Sample { Microseconds = ms * 100 };
                    sample.Values.Add(new SampleValue { Value = currentSlice != null ? currentSlice.Level : (sbyte)0 });
                    // Example: Data 0b00101 sets bits 0 and 2, so discrete channels 1 and 3 are
                    // true and the other three false.
                    foreach (var j in Enumerable.Range(0, 5))
                    {
                        sample.Values.Add(new SampleValue
                        {
                            Value = currentSlice != null && (((byte)currentSlice.Data & (1 << j)) != 0)
                        });
                    }
                    creater.Samples.Add(sample);
                }
            }
            creater.CreateComtradeFiles(path);
        }
    }
}
