using System.Net;
using Melrevio.CZGLib.CZG;

namespace Melrevio.CZGLib.CZG2
{
    /// <summary>
    /// Реализует элемент списка списка разрешений ip-адресов для записи в устройства
    /// </summary>
    public class CzgControlPermission:CZGElement<CzgControlPermissions>
    {
        /// <summary>
        /// Интерфейс доступа к значению параметра => IP-адрес компьютера,
        /// которому разрешено записывать данные в устройство.
        /// </summary>
        public ICzgParameter<IPAddress> IpAddress_Param { get; private set; }

        /// <summary>
        /// IP-адрес компьютера, которому разрешено записывать данные в устройство.
        /// </summary>
        public IPAddress IpAddress
        {
            get { return GetCzgParameterValue(IpAddress_Param); }
            set { SetCzgParameterValue(IpAddress_Param, value); }
        }

        /// <summary>
        /// Интерфейс доступа к значению параметра => Упраление разрешено?
        /// (Дополнительное обозначение для пакета 101.)
        /// </summary>
        public ICzgParameter<bool> ControlAllowed_Param { get; private set; }

        /// <summary>
        /// Управление разрешено? (Дополнительное обозначение для пакета 101.)
        /// </summary>
        public bool ControlAllowed
        {
            get { return GetCzgParameterValue(ControlAllowed_Param); }
            set { SetCzgParameterValue(ControlAllowed_Param, value); }
        }

        /// <summary>
        /// Интерфейс доступа к значению параметра => Индекс сетевого интерфейса
        /// (номер Ethernet-интерфейса,с которого разрешено прислать запрос.(Дополнительное обозначение для пакетов 103, 104 и Modbus).
        /// </summary>
        public ICzgParameter<int> EthernetInterfaceIndex_Param { get; private set; }

        /// <summary>
        /// Индекс сетевого интерфейса (номер Ethernet-интерфейса,с которого
        /// разрешено прислать запрос).
        /// (Дополнительное обозначение для пакетов 103, 104 и Modbus)
        /// </summary>
        public int EthernetInterfaceIndex
        {
            get { return GetCzgParameterValue(EthernetInterfaceIndex_Param); }
            set { SetCzgParameterValue(EthernetInterfaceIndex_Param, value); }
        }

        /// <summary>
        /// Интерфейс доступа к значению параметра => Битовая маска адресов сетевых интерфейсов, по которым
        /// доступно получение протоколов для программирования КЗГ(Дополнительное обозначение для програмных протоколов).
        /// </summary>
        public ICzgParameter<int> ProgramProtocolsAllowed_Param { get; private set; }

        /// <summary>
        /// Битовая маска адресов сетевых интерфейсов, по которым доступно
        /// получение протоколов для программирования КЗГ
        /// (Дополнительное обозначение для програмных протоколов).
        /// </summary>
        public int ProgramProtocolsAllowed
        {
            get { return GetCzgParameterValue(ProgramProtocolsAllowed_Param); }
            set { SetCzgParameterValue(ProgramProtocolsAllowed_Param, value); }
        }

        /// <summary>
        /// Интерфейс доступа к значению параметра => Открытое управление(Для контроллера 4.2.0.3).
        /// </summary>
        public ICzgParameter<bool> ManagementLevel_Param { get; private set; }

        /// <summary>
        /// Открытое управление (для контроллера 4.2.0.3)
        /// </summary>
        public bool ManagementLevel
        {
            get { return GetCzgParameterValue(ManagementLevel_Param); }
            set { SetCzgParameterValue(ManagementLevel_Param, value); }
        }

        /// <summary>
        /// Интерфейс к значению параметр => Пользовательское наименование контроля.
        /// </summary>
        public LangStringParameter Name_Param { get; set; }       

        /// <summary>
        /// Пользовательское наименование контроля.
        /// </summary>
        public string Name
        {
            get
            {
                return GetCzgParameterValue(Name_Param);
            }
            set
            {
                SetCzgParameterValue(Name_Param, value);
            }
        }

        /// <summary>
        /// Конструктор который инициализирует свои параметры по 
        /// умолчанию);
        /// </summary>
        public CzgControlPermission()
        {
            // A new entry starts with the loopback address, not an empty one, so it always holds a
            // valid IPAddress.
            IpAddress_Param = CreateCzgParameter(new IPAddress(new byte[] { 127, 0, 0, 1 })); // по умолчанию адрес локального хоста
            ControlAllowed_Param = CreateCzgParameter(false);
            EthernetInterfaceIndex_Param = CreateCzgParameter(0);
            // A mask of 0 means no interface bit is set, so programming protocols are not allowed
            // on any interface until bits are added.
            ProgramProtocolsAllowed_Param = CreateCzgParameter(0);
            ManagementLevel_Param = CreateCzgParameter(false);
            // The name starts empty in every language variant.
            Name_Param = CreateLangStringParameter("", "", "", null);
        }
    }
}
