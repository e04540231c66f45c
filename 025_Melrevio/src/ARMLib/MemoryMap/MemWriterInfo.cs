using System;
using System.Collections.Generic;
using Melrevio.CZGLib.CZG2;

namespace Melrevio.ARMLib.MemoryMap
{
    /// <summary>
    /// Класс содержащий информацию запроса на запись в память устройства.
    /// </summary>
    public class MemWriterInfo
    {
        /// <summary>
        /// Список подписчиков данные которых отображаются на форме.
        /// </summary>
        public Dictionary<ISubscriberWrite, int> Subscribers = new Dictionary<ISubscriberWrite, int>();

        /// <summary>
        /// Время запроса.
        /// </summary>
        public DateTime Date = DateTime.UtcNow;

        /// <summary>
        /// Адрес области памяти, куда помещаются данные.
        /// </summary>
        public int Adress;

        /// <summary>
        /// Размер записываемых данных.
        /// </summary>
        public int Count;

        /// <summary>
        /// Период записи (если 0 то данные передаются однократно).
        /// </summary>
        public int Period;

        /// <summary>
        /// Идетификатор запроса.
        /// </summary>
        public int ID;

        /// <summary>
        /// Записываемые данные.
        /// </summary>
        public List<byte> Data;

        /// <summary>
        /// Владелец запроса.
        /// </summary>
        public object Owner;

        /// <summary>
        /// Задание запроса.
        /// </summary>
        public ARMTask Task;

        #region Свойства
        /// <summary>
        /// A Period of zero marks a one-off write.
        /// </summary>
        public bool IsPeriodic
        {
            get { return Period != 0; }
        }

        /// <summary>
        /// Every address at or above the ADC boundary is classed as ADC data.
        /// </summary>
        public bool IsADCData
        {
            get { return Adress >= MemMapConst.ADCAdress; }
        }
        #endregion

        /// <summary>
        ///  Конструктор класса
        /// </summary>
        public MemWriterInfo() { }
        /// <summary>
        /// Count is stored as given and is not checked against the length of data.
        /// </summary>
        public MemWriterInfo(int adress, int count, List<byte> data, int period = 0, ARMTask task = null)
        {
            Adress = adress;
            Count = count;
            Period = period;
            Task = task;
            Data = data;
        }
    }
}
