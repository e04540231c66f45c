/*
 * Holds the settings of a digital processing block as CZG parameters: a signal count (default 32),
 * the UPASK function (default Transceiver) and the input-stripe location mode (default Adjacent).
 * The signal-count and function property setters store a value only if it differs, and then raise
 * their change events. The Set methods are a second write path whose checks and events differ, as
 * noted below.
 */
using System;
using Melrevio.CZGLib.CZG;
using static Melrevio.CZGLib.CZG2.DigitalProcessUnit.DigitalProcessingData;
using Melrevio.CZGLib.LZG2.Blocks;

namespace Melrevio.CZGLib.CZG2.Blocks {
    /// <summary>
    /// Блок цифровой обработки
    /// </summary>
    [Serializable]
    public class CzgDigitalProcessBlock : CzgBlock2<LzgDigitalProcessBlock> {
        public CzgDigitalProcessBlock(LzgDigitalProcessBlock lzgBlock) : base(lzgBlock) {
            SignalsCount_Param = this.CreateCzgParameter(32);
            Function_Param = this.CreateCzgParameter(UPASKFunction.Transceiver);
            LocationStripes_Param = this.CreateCzgParameter(LocationStripes.Adjacent);
        }

        /// <summary>
        /// Кол-во сигналов
        /// </summary>
        public ICzgParameter<int> SignalsCount_Param {
            get;
            private set;
        }

        /// <summary>
        /// Кол-во сигналов
        /// </summary>
        public int SignalsCount {
            get { return this.GetCzgParameterValue(SignalsCount_Param); }
            // The early return means SignalsCountChanged fires only on a real change. Handlers
            // receive null as the event arguments.
            set
            {
                if (SignalsCount == value) return;
                this.SetCzgParameterValue(SignalsCount_Param, value);
                if (SignalsCountChanged != null)
                    SignalsCountChanged(this, null);
            }
        }

        public event EventHandler SignalsCountChanged;

        /// <summary>
        /// Устанавливает кол-во сигналов
        /// </summary>
        public void SetSignalsCount(int cnt)
        {
            if (cnt < 0)
                return;
            this.SetCzgParameterValue(SignalsCount_Param, cnt);
        }

        /// <summary>
        /// Режим работы УПАСК
        /// </summary>
        public ICzgParameter<UPASKFunction> Function_Param
        {
            get;
            private set;
        }

        public event EventHandler FunctionChanged;

        /// <summary>
        /// Unlike the Function setter, this raises FunctionChanged even when the value is the same
        /// as before.
        /// </summary>
        public void SetFunction(UPASKFunction value)
        {
            this.SetCzgParameterValue(Function_Param, value);
            if (FunctionChanged != null)
                FunctionChanged(this, null);
        }

        /// <summary>
        /// Режим работы УПАСК
        /// </summary>
        public UPASKFunction Function
        {
            get { return this.GetCzgParameterValue(Function_Param); }
            set
            {
                if (Function == value) return;
                this.SetCzgParameterValue(Function_Param, value);
                if (FunctionChanged != null)
                    FunctionChanged(this, null);
            }
        }

        /// <summary>
        /// Параметр Режим контроля входных полос (смежный/перекрыт.)
        /// </summary>
        public ICzgParameter<LocationStripes> LocationStripes_Param
        {
            get;
            private set;
        }

        /// <summary>
        /// Контроль входных полос (смежный/перекрыт.)
        /// </summary>
        public LocationStripes LocStripes
        {
            get
            {
                return this.GetCzgParameterValue(LocationStripes_Param);
            }
            // Unlike the signal count and function, a stripe-mode change raises no event.
            set
            {
                if (LocStripes == value) return;
                this.SetCzgParameterValue(LocationStripes_Param, value);
            }
        }

        /// <summary>
        /// These limits are plain public fields, not parameters. This class does not read them; the
        /// default of 32 matches the value given to SignalsCount_Param.
        /// </summary>
        public int MinSignalsCount=5;
        public int DefaultSugnalsCount=32;
    }
}
