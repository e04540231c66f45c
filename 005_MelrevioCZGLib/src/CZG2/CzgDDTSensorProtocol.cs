using System;
using System.Globalization;
using System.Linq;
using System.Xml.Serialization;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.LZG2;
using Melrevio.CZGLib.Properties;
using Syrotec.AltFXtension;

namespace Melrevio.CZGLib.CZG2
{
    /// <summary>
    /// Описывает параметры протокола, реализующего работу ДДТ.
    /// </summary>
    [Serializable]
    public class CzgDDTSensorProtocol : CzgSerialProtocol
    {
        public CzgDDTSensorList CzgDDTSensorList;

        /// <summary>
        /// Параметр по времени в мс, в течении которого устройство 
        /// контролирует приход пакетов с ДДТ. При отсутствии ошибка синхронизации.
        /// </summary>
        public ICzgParameter<int> TimeOut_Param { get; private set; }

        /// <summary>
        /// Параметр по времени в мс, в течении которого устройство 
        /// контролирует приход пакетов с ДДТ. При отсутствии ошибка синхронизации.
        /// </summary>
        public int TimeOut
        {
            get { return GetCzgParameterValue(TimeOut_Param); }
            set { SetCzgParameterValue(TimeOut_Param, value); }
        }

        /// <summary>
        /// count is the zero-based number of this protocol; the display name shows it one-based, so
        /// count 0 gives "... 1".
        /// </summary>
        public CzgDDTSensorProtocol(LzgProgramProtocol lzgProgramProtocol, int count)
            : base(lzgProgramProtocol, count)
        {
            Name = string.Format(CultureInfo.InvariantCulture, @"{0} {1}", Resources.DDT_sensor_polling_protocol, count + 1);

            // Default timeout of 20 ms.
            TimeOut_Param = CreateCzgParameter(20);

            CzgDDTSensorList = new CzgDDTSensorList(this);
            RegisterChildEntities(CzgDDTSensorList);
        }

        /// <summary>
        /// Добавляет ДДТ: по возможности добавляет адрес следующий по порядку.
        /// </summary>
        public void AddSensor()
        {
            // Prefers the address one above the current sensor count, e.g. three sensors give
            // address 4.
            int address = CzgDDTSensorList.Count + 1;
            if (CzgDDTSensorList.Any(x => x.SensorNetworkAddress == address))
                address = 1.UpTo(255).FirstOrDefault(a => CzgDDTSensorList.All(x => x.SensorNetworkAddress != a));

            CzgDDTSensorList.AddSensor(new CzgDDTSensor(address));
        }
    }

    [Serializable]
    public class CzgDDTSensorList : CzgChildElementsContainerBase<CzgDDTSensorProtocol, CzgDDTSensor>
    {
        public CzgDDTSensorList(CzgDDTSensorProtocol owner) : base(owner)
        {
        }

        /// <summary>
        /// Добавляет ДДТ в список ДДТ.
        /// </summary>
        /// <param name="czgDDTSensor">ДДТ.</param>
        public void AddSensor(CzgDDTSensor czgDDTSensor)
        {
            Add(czgDDTSensor);
        }

        /// <summary>
        /// Удаляет ДДТ из списка ДДТ.
        /// </summary>
        /// <param name="czgDDTSensor">ДДТ.</param>
        public void RemoveSensor(CzgDDTSensor czgDDTSensor)
        {
            Remove(czgDDTSensor);
        }
    }

    [Serializable]
    public class CzgDDTSensor : CzgChildElementBase<CzgDDTSensorProtocol, CzgDDTSensorList>
    {
        /// <summary>
        /// Параметр сетевого адреса ДДТ.
        /// </summary>
        public ICzgParameter<int> SensorNetworkAddress_Param { get; private set; }

        /// <summary>
        /// Сетевого адреса ДДТ.
        /// </summary>
        public int SensorNetworkAddress
        {
            get { return GetCzgParameterValue(SensorNetworkAddress_Param); }
            set { SetCzgParameterValue(SensorNetworkAddress_Param, value); }
        }

        /// <summary>
        /// Параметр разрешения опроса ДДТ.
        /// </summary>
        public ICzgParameter<bool> PollingResolution_Param { get; private set; }

        /// <summary>
        /// Разрешение опроса ДДТ.
        /// </summary>
        public bool PollingResolution
        {
            get { return GetCzgParameterValue(PollingResolution_Param); }
            set { SetCzgParameterValue(PollingResolution_Param, value); }
        }

        /// <summary>
        /// Параметр уменьшения периода опроса ДДТ.
        /// </summary>
        public ICzgParameter<int> Decrease_Param { get; private set; }

        /// <summary>
        /// Уменьшение периода опроса ДДТ.
        /// </summary>
        public int Decrease
        {
            get { return GetCzgParameterValue(Decrease_Param); }
            set { SetCzgParameterValue(Decrease_Param, value); }
        }

        /// <summary>
        /// Parameterless constructor creates a sensor with address 0, as needed where no address is
        /// given.
        /// </summary>
        public CzgDDTSensor()
            : this(0)
        {
        }

        public CzgDDTSensor(int address)
        {
            SensorNetworkAddress_Param = CreateCzgParameter(address);
            // New sensors have polling enabled and a polling period decrease of 20 by default.
            PollingResolution_Param = CreateCzgParameter(true);
            Decrease_Param = CreateCzgParameter(20);
        }
    }
}
