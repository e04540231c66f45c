/*
 * Turns one ADC channel's raw complex sample in the shared AdcMeasuring memory block into a scaled
 * magnitude and an angle measured against a base channel. The owning AdcMeasuringsViewModel
 * creates one instance per channel. On each timer tick it reads the memory block, takes the base
 * channel's raw angle through GetVectorAngle and passes that angle to UpdateValues of every
 * channel. Each channel finds its own 4-byte slot from its block index and channel index. Setting
 * IsBase to true registers the channel as the owner's base.
 */
using System;
using Melrevio.CZGLib.CZG2;
using Arm4.Model;

namespace Arm4.View
{
    /// <summary>
    /// View-model сигнала АЦП
    /// </summary>
    class AdcInputViewModel : SignalViewModel
    {
        private int _blockIndex;
        private bool _isBase;
        public AdcMeasuringsViewModel Owner { get; }
        
        public int Index { get; }
        /// <summary>
        /// Вычисленный угол для ADC-эквивалента
        /// </summary>
        public double Angle { get; private set; }
        /// <summary>
        /// Вычисленный для ADC-эквивалента модуль
        /// </summary>
        public double AbsoluteValue { get; private set; }
        /// <summary>
        /// Имя блока ADC.
        /// </summary>
        public new string BlockName { get; }
        
        /// <summary>
        /// Базовый вектор для вычисления угла.
        /// </summary>
        public bool IsBase
        {
            get { return _isBase; }
            set
            {
                _isBase = value;
                // Only true registers this channel as Owner.BaseChannel; setting false leaves
                // Owner.BaseChannel as it was.
                if (value) Owner.BaseChannel = this;
                OnPropertyChanged(() => IsBase);
            }
        }

        /// <summary>
        /// Смещение в области памяти для области памяти ADC-эквивалентов
        /// </summary>
        private int Offset => _blockIndex * AdcMeasuringsViewModel.MaxADCChannel * 4 + (Index << 2);

        internal AdcInputViewModel(AdcMeasuringsViewModel owner, int index, int blockIndex, string blockName)
        {
            Owner = owner;
            Index = index;
            _blockIndex = blockIndex;
            // DisplayName is 1-based, so channel 0 is shown as "1".
            DisplayName = (Index + 1).ToString();
            BlockName = blockName;
            MemoryBlock = MainViewModel.T200Static.MemoryMap.AdcMeasuring;
        }

        public override void UpdateValues(double baseAngle)
        {
            // If the block ends before this slot ends, the error is reported and the previous
            // Angle and AbsoluteValue stay as they were.
            if (MemoryBlock.Data.Length < Offset + 4)
                Owner.ErrorManager.ErrorReadMemoryBlockUpdateTimer(MemoryBlock);
            else
            {
                // The slot offset is blockIndex·32·4 + index·4, so each block gets 32 four-byte
                // slots: block 1, channel 2 gives 128 + 8 = 136. The slot holds the real part and
                // then the imaginary part as 16-bit values, cast to short so that 0xFFFF reads as
                // -1.
                var valueRe = (short)BitConverter.ToUInt16(MemoryBlock.Data, Offset);
                var valueIm = (short)BitConverter.ToUInt16(MemoryBlock.Data, Offset + 2);
                var absoluteValue = GetAmplitude(valueRe, valueIm);
                var r = MainViewModel.T200Static.Config.LZGConfig.R;
                var c = MainViewModel.T200Static.Config.LZGConfig.C;
                // w = 1 / sqrt((2π·50·C·R)² + 1). Dividing by w raises the magnitude: when
                // 2π·50·C·R equals 1, w ≈ 0.707 and the value grows by about 1.414.
                var w = 2 * Math.PI * 50 * c * r;
                w *= w;
                w = 1 / Math.Sqrt(w + 1);
                AbsoluteValue = absoluteValue * Ka() * 0.934 / w;
                Angle = GetAngleAmplitude(valueRe, valueIm);
                // The angle is made relative to the base and wrapped into [-180, 180]. A raw 170
                // with a base of -30 gives 200, which becomes -160.
                Angle -= baseAngle;
                if (Angle > 180) Angle -= 360;
                else if (Angle < -180) Angle += 360;
                OnPropertyChanged(() => Value);
                OnPropertyChanged(() => Angle);
            }
        }

        /// <summary>
        /// Расчет модуля вектора
        /// </summary>
        /// <param name="x">Реальная компонента вектора</param>
        /// <param name="y">Мнимая компонента вектора</param>
        /// <returns></returns>
        public static double GetAmplitude(double x, double y)
        {
            return Math.Sqrt(x * x + y * y);
        }

        /// <summary>
        /// Расчет угла вектора
        /// </summary>
        /// <param name="x">Реальная компонента вектора</param>
        /// <param name="y">Мнимая компонента вектора</param>
        /// <returns></returns>
        public static double GetAngleAmplitude(short x, short y)
        {
            double angle;
            // For x ≠ 0 the result is Atan2 converted to degrees. For x = 0 the angle is set
            // directly: 0 for the zero vector, otherwise 90 or -90 by the sign of y.
            if (x != 0)
                angle = Math.Atan2(y, x) * 180 / Math.PI;
            else if (y == 0)
                angle = 0;
            else if (y > 0)
                angle = 90;
            else
                angle = -90;
            return angle;
        }

        /// <summary>
        /// Расчет коэффициента для Fadc
        /// </summary>
        /// <returns></returns>
        public static double Ka()
        {
            // Ka is the reciprocal of a product of fixed constants, CountSamples/2, 2^15 and √2,
            // so doubling CountSamples halves Ka and the displayed magnitude.
            return 1 / (0.29187500000000005 / 50d * MainViewModel.T200Static.Config.WorkingFrequency.CountSamples / 2d * (1 << 15) * Math.Sqrt(2));
        }

        /// <summary>
        /// Gives this channel's raw angle with no base subtracted. The owner calls it on the base
        /// channel to get the angle that every channel subtracts.
        /// </summary>
        internal double GetVectorAngle()
        {
            var valueRe = (short)BitConverter.ToUInt16(MemoryBlock.Data, Offset);
            var valueIm = (short)BitConverter.ToUInt16(MemoryBlock.Data, Offset + 2);
            return GetAngleAmplitude(valueRe, valueIm);
        }
    }
}
