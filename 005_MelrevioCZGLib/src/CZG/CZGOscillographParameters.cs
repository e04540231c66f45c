/*
 * Keeps the oscillography settings of the device software: recording time, pre-trigger time, how
 * many oscillograms are kept, which signal starts recording, whether old records are overwritten,
 * and whether debug data is saved. Two address lists go with the debug data. Scalar settings are
 * parameter objects created in the constructor and exposed through forwarding properties, while
 * the two lists are registered as child entities. MaxOscillographyTime is derived rather than
 * stored: it reaches through the owning CZGSoft to that object's owner to read the chain list,
 * matrix and working frequency.
 */
using System;
using System.Linq;
using Melrevio.CZGLib.CZG.Blocks;

namespace Melrevio.CZGLib.CZG
{
    /// <summary>
    /// Параметры осциллографирования
    /// </summary>
    [Serializable]
    public class CZGOscillographParameters : CZGObject
    {
        /// <summary>
        /// Время осциллографирования, мс
        /// </summary>
        public const double DefaultOscillographyTime = 5.0;

        /// <summary>
        /// Время предосциллографирования, мс
        /// </summary>
        public const double DefaultPreModeOscillographyTime = 2.5;

        /// <summary>
        /// Index 1 selects the fixed start signal, so a new object begins with floating start off.
        /// </summary>
        public const int DefaultOscillographyStartIMOSIndex = 1;

        /// <summary>
        /// Время осциллографирования, мс
        /// </summary>
        public ICzgParameter<double> OscillographyTime_Param
        {
            get;
            private set;
        }

        /// <summary>
        /// Время предосциллографирования, мс
        /// </summary>
        public ICzgParameter<double> PreModeOscillographyTime_Param
        {
            get;
            private set;
        }

        /// <summary>
        /// Максимальное число осциллограмм
        /// </summary>
        public ICzgParameter<int> MaxOscillogramCount_Param
        {
            get;
            private set;
        }

        /// <summary>
        /// Сигнал, по которому запускается осциллографирование
        /// 1 - 4mpTrigIMOS
        /// >1 - использовать плавающий пуск
        /// </summary>
        public ICzgParameter<int> OscillographyStartIMOSIndex_Param
        {
            get;
            private set;
        }

        public ICzgParameter<bool> OscillogrammOverwriteEnable_Param
        {
            get;
            private set;
        }

        public ICzgParameter<bool> DebugData_Param
        {
            get;
            private set;
        }

        /// <summary>
        /// Owned by this object and registered as a child in the constructor; the property itself
        /// cannot be replaced from outside.
        /// </summary>
        public CzgList<uint> OscillogramWritingDebugAddressList
        {
            get; private set;
        }

        public CzgList<uint> OscillogramReadingDebugAddressList
        {
            get; private set;
        }

        /// <summary>
        /// Владелец
        /// </summary>
        public new CZGSoft Owner
        {
            // Narrows the base owner to CZGSoft; an owner of any other type makes this getter
            // throw InvalidCastException.
            get { return (CZGSoft)base.Owner; }
        }

        /// <summary>
        /// Время осциллографирования, мс
        /// </summary>
        public double OscillographyTime
        {
            get { return this.GetCzgParameterValue(OscillographyTime_Param); }
            set { this.SetCzgParameterValue(OscillographyTime_Param, value); }
        }

        public double MaxOscillographyTime
        {
            get
            {
                // The chain count and the IMOS count both come from the owner of the owning
                // CZGSoft; IMOS count is the last index plus one.
                var chainCount = Owner.Owner.ChainList.OscillographicChainCount;
                var IMOSCount = Owner.Owner.Matrix.LastOscillographicIMOSIndex + 1;

                // Each chain counts as one unit, and each started group of 16 IMOS signals counts
                // as one more. For example, 4 chains and a last IMOS index of 31 give 32 signals,
                // so 4 + 2 = 6.
                var count = chainCount + Math.Ceiling((double) IMOSCount / 16);

                // With count 6, 8192 / 6 * 32 is about 43690.7, which is then divided by the
                // working frequency and capped at 54 ms. Because count is a double, a count of
                // zero yields infinity rather than an exception, and then the cap of 54 is
                // returned for a positive frequency.
                return Math.Min(8192/count * 32/Owner.Owner.WorkingFrequency.Frequency, 54);
            }
        }

        /// <summary>
        /// Время предосциллографирования, мс
        /// </summary>
        public double PreModeOscillographyTime
        {
            get { return this.GetCzgParameterValue(PreModeOscillographyTime_Param); }
            set { this.SetCzgParameterValue(PreModeOscillographyTime_Param, value); }
        }

        /// <summary>
        /// Максимальное число осциллограмм
        /// </summary>
        public int MaxOscillogramCount
        {
            get { return this.GetCzgParameterValue(MaxOscillogramCount_Param); }
            set { this.SetCzgParameterValue(MaxOscillogramCount_Param, value); }
        }

        /// <summary>
        /// Плавающий пуск осциллографирования
        /// </summary>
        public bool OscillographyStartFloatingMode
        {
            // Has no setter and follows OscillographyStartIMOSIndex. Any value other than 1,
            // including 0 or negatives, counts as floating start.
            get { return OscillographyStartIMOSIndex != 1; }
        }

        /// <summary>
        /// Сигнал, по которому запускается осциллографирование
        /// </summary>
        public int OscillographyStartIMOSIndex
        {
            get { return this.GetCzgParameterValue(OscillographyStartIMOSIndex_Param); }
            set { this.SetCzgParameterValue(OscillographyStartIMOSIndex_Param, value); }
        }

        /// <summary>
        /// включения сохранения отладочной информации
        /// </summary>
        public bool DebugData
        {
            get { return this.GetCzgParameterValue(DebugData_Param); }
            set { this.SetCzgParameterValue(DebugData_Param, value); }
        }

        /// <summary>
        /// Перезапись осциллограмм
        /// </summary>
        public bool OscillogrammOverwriteEnable
        {
            get { return this.GetCzgParameterValue(OscillogrammOverwriteEnable_Param); }
            set { this.SetCzgParameterValue(OscillogrammOverwriteEnable_Param, value); }
        }

        /// <summary>
        /// Конструктор блока параметров осциллографирования
        /// </summary>
        /// <param name="owner">Объект-владелец</param>
        public CZGOscillographParameters(CZGSoft owner)
            : base(owner)
        {
            OscillographyTime_Param = CreateCzgParameter(DefaultOscillographyTime);
            PreModeOscillographyTime_Param = CreateCzgParameter(DefaultPreModeOscillographyTime);
            // The maximum count and both flags start at zero or false. Because the start index
            // starts at 1, floating mode is off.
            MaxOscillogramCount_Param = CreateCzgParameter(0);
            DebugData_Param = CreateCzgParameter(false);
            OscillographyStartIMOSIndex_Param = CreateCzgParameter(DefaultOscillographyStartIMOSIndex);
            OscillogrammOverwriteEnable_Param = CreateCzgParameter(false);

            // The two lists are created with this object as owner and registered in the same call
            // that assigns them.
            RegisterChildEntities(
                OscillogramWritingDebugAddressList = new CzgList<uint>(this),
                OscillogramReadingDebugAddressList = new CzgList<uint>(this)
            );
        }
    }
}
