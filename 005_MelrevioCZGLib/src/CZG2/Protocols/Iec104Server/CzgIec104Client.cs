using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.Properties;
using System;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Threading;

namespace Melrevio.CZGLib.CZG2.Protocols.Iec104Server
{
    /// <summary>
    /// Параметры подключаемого клиента подстанции
    /// </summary>
    public class CzgIec104Client : CZGElement<CzgIec104ClientList>
    {
        /// <summary>
        /// The owning configuration. It is used to check names and local ports of sibling clients
        /// for uniqueness.
        /// </summary>
        private readonly CzgConfig2 _config;

        #region Параметры

        #region Общие

        /// <summary>
        /// Max длина имени
        /// </summary>
        public const int MaxNameLength = 60;

        /// <summary>
        /// Default значение локального порта
        /// </summary>
        public const int DefaultLocalPort = 2404;

        /// <summary>
        /// Min локального порта
        /// </summary>
        public const int MinLocalPort = 1;

        /// <summary>
        /// Max локального порта
        /// </summary>
        public const int MaxLocalPort = 65535;

        /// <summary>
        /// Default значение тайм-аута клиента
        /// </summary>
        public const int DefaultTimeOut = 60;

        /// <summary>
        /// Min значения тайм-аута клиента
        /// </summary>
        public const int MinTimeOut = 1;

        /// <summary>
        /// Max значения тайм-аута клиента
        /// </summary>
        public const int MaxTimeOut = 120;

        /// <summary>
        /// Default значение клиентского порта
        /// </summary>
        public const int DefaultClientPort = 0;

        /// <summary>
        /// Default значение размера адреса общего в поле ASDU
        /// </summary>
        public const int DefaultAsduAddressSize = 2;

        /// <summary>
        /// Default значение размера причины передачи в поле ASDU
        /// </summary>
        public const int DefaultTransmissionReasonFieldSize = 2;

        /// <summary>
        /// Default значение размера адреса объекта информации в поле ASDU
        /// </summary>
        public const int DefaultObjectInfoAddressSize = 3;

        /// <summary>
        /// Default значение максимального числа I-APDU, посылаемых без подтверждения (k)
        /// </summary>
        public const int DefaultMaximumNumberApduWithoutConfirmation = 12;

        /// <summary>
        /// Default значение посылать подтверждение не позднее чем через (сек) после приема такого количества I-APDU  (w)
        /// </summary>
        public const int DefaultSendingAckAfterReceivingApdu = 8;

        /// <summary>
        /// Default значение интервала тайм-аута при посылке объектов информации (сек) (t1)
        /// </summary>
        public const int DefaultTime1 = 15;

        /// <summary>
        /// Default значение интервала тайм-аута на посылку подтверждений приема (сек) (t2)
        /// </summary>
        public const int DefaultTime2 = 10;

        /// <summary>
        /// Default значение интервала тайм-аута для запроса t3) приема по крайней мере одного контрольного блока каждый интервал t3 него (сек)
        /// </summary>
        public const int DefaultTime3 = 20;

        /// <summary>
        /// Default значение интервала передачи ТС в сек.
        /// </summary>
        public const int DefaultIntervalPeriodicSending = 60;

        /// <summary>
        /// Default значение ОГ ASDU
        /// </summary>
        public const int DefaultGeneralAddressAsdu = 1;

        /// <summary>
        /// Default значение кеширования событий
        /// </summary>
        public const bool DefaultBufferingEvents = true;

        /// <summary>
        /// Default значение параметра передачи сигналов осциллограмм
        /// </summary>
        public const bool DefaultSendOscill = false;
        #endregion

        /// <summary>
        /// Список параметров для групп
        /// </summary>
        public readonly CZGParameter<CzgIec104ClientGroupList> Groups_Param;

        /// <summary>
        /// Название клиента
        /// </summary>
        public LangStringParameter Name_Param;

        /// <summary>
        /// Номер локального порта
        /// </summary>
        public CZGParameter<int> LocalPort_Param;

        /// <summary>
        /// Ограничение таймаута клиентского приложения
        /// </summary>
        public CZGParameter<int> ClientTimeOut_Param;

        /// <summary>
        /// Ip левого клиента(стороннее приложение)
        /// </summary>
        public CZGParameter<IPAddress> ClientAddress_Param;

        /// <summary>
        /// Ограничение порта левого клиента(стороннее приложение)
        /// </summary>
        public CZGParameter<int> ClientPort_Param;

        /// <summary>
        /// Размер общего адреса в ASDU, байт
        /// </summary>
        public CZGParameter<int> AsduAddressSize_Param;

        /// <summary>
        /// Размер причины передачи в ASDU, байт
        /// </summary>
        public CZGParameter<int> TransmissionReasonFieldSize_Param;

        /// <summary>
        /// Размер адреса объекта информации в поле ASDU, байт
        /// </summary>
        public CZGParameter<int> ObjectInfoAddressSize_Param;

        /// <summary>
        /// Максимальное число I_форматных APDU, посылаемых без подтверждения (k)
        /// </summary>
        public CZGParameter<int> MaximumNumberApduWithoutConfirmation_Param;

        /// <summary>
        /// Посылать подтверждение не позднее чем через (сек) после приема такого количества I_форматных APDU  (w)
        /// </summary>
        public CZGParameter<int> SendingAckAfterReceivingApdu_Param;

        /// <summary>
        /// интервал тайм-аута (мин) при посылке объектов информации (сек) (t1)
        /// </summary>
        public CZGParameter<int> Time1_Param;

        /// <summary>
        /// интервал тайм-аута (макс)  на посылку подтверждений приема (сек) (t2)
        /// </summary>
        public CZGParameter<int> Time2_Param;

        /// <summary>
        /// интервал тайм-аута для запроса t3) приема по крайней мере одного контрольного блока каждый интервал t3 него (сек)
        /// </summary>
        public CZGParameter<int> Time3_Param;

        /// <summary>
        /// Интервал посылки ТС в сек.
        /// </summary>
        public CZGParameter<int> IntervalPeriodicSending_Param;

        /// <summary>
        /// Общий адрес ASDU
        /// </summary>
        public CZGParameter<int> GeneralAddressAsdu_Param;

        /// <summary>
        /// Параметр кеширование событий
        /// </summary>
        public CZGParameter<bool> BufferingEvents_Param;

        /// <summary>
        /// Параметр передачи сигналов осциллограмм
        /// </summary>
        public CZGParameter<bool> SendOscill_Param;
        #endregion

        #region Значения

        /// <summary>
        /// Генератор параметров для групп
        /// </summary>
        public CzgIec104ClientGroupList Groups
        {
            get { return GetCzgParameterValue(Groups_Param); }
            set { SetCzgParameterValue(Groups_Param, value); }
        }

        /// <summary>
        /// Название левого клиента
        /// </summary>
        public String Name
        {
            get { return GetCzgParameterValue(Name_Param); }
            set { SetCzgParameterValue(Name_Param, value); }
        }

        /// <summary>
        /// Номер локального порта
        /// </summary>
        public Int32 LocalPort
        {
            get { return GetCzgParameterValue(LocalPort_Param); }
            set { SetCzgParameterValue(LocalPort_Param, value); }
        }

        /// <summary>
        /// Ограничение таймаута клиентского приложения
        /// </summary>
        public Int32 ClientTimeOut
        {
            get { return GetCzgParameterValue(ClientTimeOut_Param); }
            set { SetCzgParameterValue(ClientTimeOut_Param, value); }
        }

        /// <summary>
        /// Ip левого клиента(стороннее приложение)
        /// </summary>
        public IPAddress ClientAddress
        {
            get { return GetCzgParameterValue(ClientAddress_Param); }
            set { SetCzgParameterValue(ClientAddress_Param, value); }
        }

        /// <summary>
        /// Ограничение порта левого клиента(стороннее приложение)
        /// </summary>
        public Int32 ClientPort
        {
            get { return GetCzgParameterValue(ClientPort_Param); }
            set { SetCzgParameterValue(ClientPort_Param, value); }
        }

        /// <summary>
        /// Размер общего адреса в поле ASDU, байт
        /// </summary>
        public Int32 AsduAddressSize
        {
            get { return GetCzgParameterValue(AsduAddressSize_Param); }
            set { SetCzgParameterValue(AsduAddressSize_Param, value); }
        }

        /// <summary>
        /// Размер причины передачи в поле ASDU, байт
        /// </summary>
        public Int32 TransmissionReasonFieldSize
        {
            get { return GetCzgParameterValue(TransmissionReasonFieldSize_Param); }
            set { SetCzgParameterValue(TransmissionReasonFieldSize_Param, value); }
        }

        /// <summary>
        /// Размер адреса объекта информации в поле ASDU, байт
        /// </summary>
        public Int32 ObjectInfoAddressSize
        {
            get { return GetCzgParameterValue(ObjectInfoAddressSize_Param); }
            set { SetCzgParameterValue(ObjectInfoAddressSize_Param, value); }
        }

        /// <summary>
        /// Максимальное число I_форматных APDU, посылаемых без подтверждения(k, c.35)
        /// </summary>
        public Int32 MaximumNumberApduWithoutConfirmation
        {
            get { return GetCzgParameterValue(MaximumNumberApduWithoutConfirmation_Param); }
            set { SetCzgParameterValue(MaximumNumberApduWithoutConfirmation_Param, value); }
        }

        /// <summary>
        /// Посылать подтверждение не позднее чем через (сек) после приема такого количества I_форматных APDU  (w, c.35)
        /// </summary>
        public Int32 SendingAckAfterReceivingApdu
        {
            get { return GetCzgParameterValue(SendingAckAfterReceivingApdu_Param); }
            set { SetCzgParameterValue(SendingAckAfterReceivingApdu_Param, value); }
        }

        /// <summary>
        /// интервал тайм-аута (мин) при посылке объектов информации(сек) (t1, c.35)
        /// </summary>
        public Int32 Time1
        {
            get { return GetCzgParameterValue(Time1_Param); }
            set { SetCzgParameterValue(Time1_Param, value); }
        }

        /// <summary>
        /// интервал тайм-аута (макс)  на посылку подтверждений приема (сек) (t2, c.35)
        /// </summary>
        public Int32 Time2
        {
            get { return GetCzgParameterValue(Time2_Param); }
            set { SetCzgParameterValue(Time2_Param, value); }
        }

        /// <summary>
        /// интервал тайм-аута для запроса t3) приема по крайней мере одного контрольного блока каждый интервал t3 него (сек, c.35)
        /// </summary>
        public Int32 Time3
        {
            get { return GetCzgParameterValue(Time3_Param); }
            set { SetCzgParameterValue(Time3_Param, value); }
        }

        /// <summary>
        /// интервал посылки ТС в сек
        /// </summary>
        public Int32 IntervalPeriodicSending
        {
            get { return GetCzgParameterValue(IntervalPeriodicSending_Param); }
            set { SetCzgParameterValue(IntervalPeriodicSending_Param, value); }
        }

        /// <summary>
        /// Общий адрес ASDU
        /// </summary>
        public Int32 GeneralAddressAsdu
        {
            get { return GetCzgParameterValue(GeneralAddressAsdu_Param); }
            set { SetCzgParameterValue(GeneralAddressAsdu_Param, value); }
        }

        /// <summary>
        /// Параметр кеширование событий
        /// </summary>
        public bool BufferingEvents
        {
            get { return GetCzgParameterValue(BufferingEvents_Param); }
            set { SetCzgParameterValue(BufferingEvents_Param, value); }
        }

        /// <summary>
        /// Параметр передачи сигналов осциллограмм
        /// </summary>
        public bool SendOscill
        {
            get { return GetCzgParameterValue(SendOscill_Param); }
            set { SetCzgParameterValue(SendOscill_Param, value); }
        }

        #endregion

        #region Конструкторы

        /// <summary>
        /// Новый левый клиент в конфигурации
        /// </summary>
        /// <param name="config">Конфигурации</param>
        public CzgIec104Client(CzgConfig2 config)
        {
            // The config is required, because the name and port selection below read its client
            // list.
            _config = config ?? throw new ArgumentNullException(nameof(config));
            Groups_Param = CreateCzgParameter<CzgIec104ClientGroupList>();
            // The name gets the lowest free numeric suffix, for example "Client №2" when "Client
            // №1" is taken.
            Name_Param = CreateNames("Клиент №", "Client №", "Client №");
            // The local port starts as the first port not used by another client in the config.
            LocalPort_Param = CreateCzgParameter(GetUnusedLocalPort());
            ClientTimeOut_Param = CreateCzgParameter(DefaultTimeOut);
            ClientAddress_Param = CreateCzgParameter(DefaultClientAddress);
            ClientPort_Param = CreateCzgParameter(DefaultClientPort);

            AsduAddressSize_Param = CreateCzgParameter(DefaultAsduAddressSize);
            TransmissionReasonFieldSize_Param = CreateCzgParameter(DefaultTransmissionReasonFieldSize);
            ObjectInfoAddressSize_Param = CreateCzgParameter(DefaultObjectInfoAddressSize);
            MaximumNumberApduWithoutConfirmation_Param = CreateCzgParameter(DefaultMaximumNumberApduWithoutConfirmation);
            SendingAckAfterReceivingApdu_Param = CreateCzgParameter(DefaultSendingAckAfterReceivingApdu);
            Time1_Param = CreateCzgParameter(DefaultTime1);
            Time2_Param = CreateCzgParameter(DefaultTime2);
            Time3_Param = CreateCzgParameter(DefaultTime3);
            // The periodic sending interval is initialised from DefaultTimeOut, not
            // DefaultIntervalPeriodicSending. Both equal 60.
            IntervalPeriodicSending_Param = CreateCzgParameter(DefaultTimeOut);
            GeneralAddressAsdu_Param = CreateCzgParameter(DefaultGeneralAddressAsdu);
            BufferingEvents_Param = CreateCzgParameter(DefaultBufferingEvents);
            SendOscill_Param = CreateCzgParameter(DefaultSendOscill);
            // Each new client starts with one group per signal kind: single point, double point,
            // short float, and transient state.
            Groups = new CzgIec104ClientGroupList(_config)
            {
                new CzgIec104ClientGroup(Iec104SignalGroup.SinglePointInformation, _config),
                new CzgIec104ClientGroup(Iec104SignalGroup.DoublePointInformation, _config),
                new CzgIec104ClientGroup(Iec104SignalGroup.ShortFloatingPointNumber, _config),
                new CzgIec104ClientGroup(Iec104SignalGroup.ValueWithTransientStateIndication, _config)
            };
            // Groups are registered as child entities after assignment so they take part in the
            // client's change tracking.
            RegisterChildEntities(Groups);
        }
        #endregion

        #region Private methods

        /// <summary>
        /// Создает переменную в многоязычных параметрах с уникальным именем
        /// </summary>
        /// <param name="ru">имя на ru</param>
        /// <param name="en">имя на en</param>
        /// <param name="es">имя на es</param>
        private LangStringParameter CreateNames(string ru = "", string en = "", string es = "")
        {
            // One index is shared by all three languages, so the ru, en and es names always carry
            // the same number.
            var index = GetUnusedIndex(ru, en, es);
            var langStringParameter = new LangStringParameter(string.Format("{0}{1}", ru, index),
                                                string.Format("{0}{1}", en, index),
                                                string.Format("{0}{1}", es, index))
            {
                Owner = this
            };

            RegisterChildEntity(langStringParameter);
            return langStringParameter;
        }

        /// <summary>
        /// Возвращает не используемый индекс переменной
        /// </summary>
        /// <param name="ru">имя на ru</param>
        /// <param name="en">имя на en</param>
        /// <param name="es">имя на es</param>
        private int GetUnusedIndex(string ru, string en, string es)
        {
            const int startIndex = 1;
            var index = startIndex;

            string baseName;
            switch (Thread.CurrentThread.CurrentUICulture.Name)
            {
                case "en":
                    baseName = en;
                    break;
                case "es":
                    baseName = es;
                    break;
                default:
                    baseName = ru;
                    break;
            }

            var newName = string.Format(CultureInfo.InvariantCulture, "{0}{1}", baseName, index);
            // With no client list yet, the loop ends at once and index 1 is returned.
            while (_config.Iec104ClientList?.FirstOrDefault(x => x.Name == newName) != null)
            {
                newName = string.Format(CultureInfo.InvariantCulture, "{0}{1}", baseName, ++index);
            }

            return index;
        }

        /// <summary>
        /// Returns the first free port from 2404 up to 65535, then wraps to 1 through 2403. For
        /// example, with 2404 and 2405 used, this returns 2406.
        /// </summary>
        public int GetUnusedLocalPort()
        {
            // Without a client list, the default port 2404 is returned unchecked.
            if (_config.Iec104ClientList == null) return DefaultLocalPort;
            var usedPorts = new System.Collections.Generic.HashSet<int>(_config.Iec104ClientList.Select(s => s.LocalPort));
            for (var i = DefaultLocalPort; i <= MaxLocalPort; i++)
            {
                if (!usedPorts.Contains(i)) return i;
            }
            for (var i = 1; i < DefaultLocalPort; i++)
            {
                if (!usedPorts.Contains(i)) return i;
            }
            // This throws only when every port from 1 to 65535 is already taken by a client.
            throw new InvalidOperationException(Resources.NoFreePorts);
        }
        #endregion

        /// <summary>
        /// Default ip клиента
        /// </summary>
        public static readonly IPAddress DefaultClientAddress = new IPAddress(new byte[4]);
    }
}
