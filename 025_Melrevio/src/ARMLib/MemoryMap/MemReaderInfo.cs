using Melrevio.CZGLib.LZG.Memory;
using System;
using System.Collections.Concurrent;
using Melrevio.CZGLib.CZG2;

namespace Melrevio.ARMLib.MemoryMap
{
    /// <summary>
    ///  Класс содержит информацию о параметрах запроса на чтение памяти в устройстве.
    /// </summary>
    public class MemReaderInfo
    {

        /// <summary>
        /// Список подписчиков данные которых отображаются на форме.
        /// </summary>
        public ConcurrentDictionary<ISubscriber, int> Subscribers = new ConcurrentDictionary<ISubscriber, int>();

        /// <summary>
        /// Адрес области памяти, где находятся считываемые данные.
        /// </summary>
        public int Adress;

        /// <summary>
        /// Размер считываемых данных.
        /// </summary>
        public int Count;
        /// <summary>
        /// Период считывания если 0 то данные считываются однократно или при изменении.
        /// </summary>
        public int Period;

        /// <summary>
        /// Время запроса.
        /// </summary>
        public DateTime BeginDateTime;        

        /// <summary>
        /// Идетификатор запроса.
        /// </summary>
        public int ID;
        
        /// <summary>
        /// Владелец запроса.
        /// </summary>
        public object Owner;

        /// <summary>
        /// Задание запроса.
        /// </summary>
        public ARMTask Task;

        #region Свойства
        public bool IsPeriodic
        {
            // Period 0 marks a one-off read, which TermMemReader removes after its first reply or
            // error, and which expires after 120 s.
            get { return Period != 0; }
        }

        public bool IsADCData
        {
            // Every address at or above the ADC boundary is classed as ADC data.
            get { return Adress >= MemMapConst.ADCAdress; }
        }
        #endregion

        /// <summary>
        ///  Конструктор класса
        /// </summary>
        public MemReaderInfo(int adress, int count, int period = 0, ARMTask task = null)
        {
            Adress = adress;
            Count = count;
            Period = period;
            Task = task;
        }

        public MemReaderInfo(LZGMemoryBlock memoryBlock, int period = 0, ARMTask task = null)
        {
            Adress = memoryBlock.Address;
            Count = memoryBlock.Size;
            Period = period;
            Task = task;
        }
    }
}
