using System;

namespace Melrevio.CZGLib.CZG
{
    /// <summary>
    /// Программная синхронизация
    /// </summary>
    [Serializable]
    public class CZGSoftwareSynchronization : CZGObject
    {
        /// <summary>
        /// Поправка времени
        /// </summary>
        public ICzgParameter<int> TimeCorrection_Param
        {
            get;
            private set;
        }

        /// <summary>
        /// Поправка времени
        /// </summary>
        public int TimeCorrection
        {
            get { return this.GetCzgParameterValue(TimeCorrection_Param); }
            set { this.SetCzgParameterValue(TimeCorrection_Param, value); }
        }

        /// <summary>
        /// Поправка времени в часах
        /// </summary>
        public int TimeCorrectionInHour
        {
            get
            {
                // Integer division truncates toward zero, so 5,400,000 ms reads as 1 hour, and
                // -5,400,000 ms reads as -1.
                return (TimeCorrection / 1000 / 3600);
            }
            set
            {
                // Values above 596 hours, or below -596 hours, overflow int. In an unchecked
                // context the stored value wraps.
                TimeCorrection = value * 3600 * 1000;
            }
        }

        /// <summary>
        /// Создает программную синхронизацию
        /// </summary>
        /// <param name="owner">Владелец</param>
        public CZGSoftwareSynchronization(CZGSoft owner)
            : base(owner)
        {
            TimeCorrection_Param = CreateCzgParameter<int>();
        }
    }
}
