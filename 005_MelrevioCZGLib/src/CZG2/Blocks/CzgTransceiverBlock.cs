/*
 * Holds transceiver block settings: signal count, transfer method and function, each in an
 * ICzgParameter with defaults of 32, SingleFreq and Transceiver. The public setters return early
 * on an unchanged value. After storing a new value they raise the matching change event.
 * SetSignalsCount and SetFunction store values without raising any event.
 */
using System;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.LZG2.Blocks;

namespace Melrevio.CZGLib.CZG2.Blocks
{
	/// <summary>
	/// блок приёмопередатчика
	/// </summary>
	[Serializable]
	public class CzgTransceiverBlock : CzgBlock2<LzgTransceiverBlock>
	{
        public event EventHandler SignalsCountChanged;
        public event EventHandler TransferMethodChanged;
        public event EventHandler FunctionChanged;

        public void SetSignalsCount(int cnt)
        {
            // Zero or negative counts are silently ignored. The SignalsCount setter has no such
            // check.
            if (cnt > 0)
			    this.SetCzgParameterValue(this.SignalsCount_Param, cnt);
        }

        public ICzgParameter<Int32> SignalsCount_Param { get; private set; }

        public Int32 SignalsCount
        {
            get { return this.GetCzgParameterValue(this.SignalsCount_Param); }
            set
            {
                // Returning on an equal value means SignalsCountChanged fires only on a real
                // change.
                if (this.SignalsCount == value)
                    return;
                this.SetCzgParameterValue(this.SignalsCount_Param, value);
                // Handlers get null event args and run after the new value is already stored. The
                // same pattern is used for the other two events.
                this.SignalsCountChanged?.Invoke(this, null);
            }
        }

		public ICzgParameter<TransferMethod> TransferMethod_Param { get; private set; }
		public TransferMethod TransferMethod
		{
			get
			{
				return this.GetCzgParameterValue(this.TransferMethod_Param);
			}
			set
			{
				if (this.TransferMethod == value)
					return;
				this.SetCzgParameterValue(this.TransferMethod_Param, value);
                this.TransferMethodChanged?.Invoke(this, null);
			}
		}

        public ICzgParameter<UPASKFunction> Function_Param { get; private set; }

        /// <summary>
        /// Unlike the Function setter, this stores even an equal value and never raises
        /// FunctionChanged.
        /// </summary>
        public void SetFunction(UPASKFunction value)
        {
            this.SetCzgParameterValue(this.Function_Param, value);
        }

        public UPASKFunction Function
        {
            get { return this.GetCzgParameterValue(this.Function_Param); }
            set
            {
                if (this.Function == value)
                    return;
                this.SetCzgParameterValue(this.Function_Param, value);
                this.FunctionChanged?.Invoke(this, null);
            }
        }

        public CzgTransceiverBlock(LzgTransceiverBlock lzgBlock) : base(lzgBlock)
		{
            this.SignalsCount_Param = this.CreateCzgParameter(32);
		    this.TransferMethod_Param = this.CreateCzgParameter(TransferMethod.SingleFreq);
		    this.Function_Param = this.CreateCzgParameter(UPASKFunction.Transceiver);
		}
	}
}
