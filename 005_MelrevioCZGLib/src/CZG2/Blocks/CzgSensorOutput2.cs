/*
 * Holds the per-output settings of a sensor block around a fixed LzgSensorOutput2 description: ADC
 * channel coefficients and zero offsets, plus reverse-current and work-enabled flags. Each setting
 * lives in an ICzgParameter created with a default in the constructor. The plain properties read
 * and write those parameters through GetCzgParameterValue and SetCzgParameterValue. Channel count,
 * diapasons and analog inputs are not stored here; they are read live from the LZG output.
 */
using System;
using System.Collections.Generic;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.LZG2.Blocks;
using Melrevio.CZGLib.LZG;


namespace Melrevio.CZGLib.CZG2.Blocks
{
	[Serializable]
	public class CzgSensorOutput2 : CZGObject<CzgSensorBlock2>, ICzgSensorOutput2
	{
		public ICzgParameter<LzgSensorOutput2> LzgSensorOutput_Param { get; private set; }

		public ICzgParameter<double> PreciseAdcChannelCoeff_Param { get; private set; }
		public ICzgParameter<double> RoughAdcChannelCoeff_Param { get; private set; }
		public ICzgParameter<int> PreciseAdcChannelZeroOffset_Param { get; private set; }
		public ICzgParameter<int> RoughAdcChannelZeroOffset_Param { get; private set; }		
		public ICzgParameter<int> AdcSplashSens_Param { get; private set; }
		public ICzgParameter<bool> ReverseCurrent_Param { get; private set; }

		public ICzgParameter<bool> AdcSensorWorkEnabled_Param { get; private set; }

		#region Properties
		public LzgSensorOutput2 LzgSensorOutput
		{
			get
			{
				// The LZG description is itself kept as a parameter. Replacing it through the
				// setter changes every view derived from it below, such as RoughAdcChannelExists,
				// Diapasons and LzgAnalogInputs.
				return this.GetCzgParameterValue(LzgSensorOutput_Param);
			}
			set
			{
				this.SetCzgParameterValue(LzgSensorOutput_Param, value);
			}
		}

		public int Index
		{
			// Recomputed on each read from the owner's Outputs list, so it shifts when outputs
			// ahead of this one are added or removed.
			get { return Owner.Outputs.IndexOf(this); }
		}

		public CzgSensorBlock2 Sensor
		{
			get
			{
				return this.Owner;
			}
			set
			{
				// Reassigning the sensor changes the owner, which also changes Index and GetPath.
				this.Owner = value;
			}
		}

		public bool RoughAdcChannelExists
		{
			// True only for exactly two ADC channels; any other count, including more than two,
			// gives false.
			get { return this.LzgSensorOutput.Parameters.AdcChannelsCount == 2; }
		}

		public double PreciseAdcChannelCoeff
		{
			get
			{
				return this.GetCzgParameterValue(PreciseAdcChannelCoeff_Param);
			}
			set
			{
				this.SetCzgParameterValue(PreciseAdcChannelCoeff_Param, value);
			}
		}

		public double RoughAdcChannelCoeff
		{
			get { return this.GetCzgParameterValue(RoughAdcChannelCoeff_Param); }
			set { this.SetCzgParameterValue(RoughAdcChannelCoeff_Param, value); }
		}

		public LzgSensorAnalogInputCollection LzgAnalogInputs
		{
			get { return this.LzgSensorOutput.AnalogInputs; }
		}

		public int PreciseAdcChannelZeroOffset
		{
			get
			{
				return this.GetCzgParameterValue(PreciseAdcChannelZeroOffset_Param);
			}
			set
			{
				this.SetCzgParameterValue(PreciseAdcChannelZeroOffset_Param, value);
			}
		}

		public int RoughAdcChannelZeroOffset
		{
			get
			{
				return this.GetCzgParameterValue(RoughAdcChannelZeroOffset_Param);
			}
			set
			{
				this.SetCzgParameterValue(RoughAdcChannelZeroOffset_Param, value);
			}
		}

		public bool ReverseCurrent
		{
			get { return this.GetCzgParameterValue(ReverseCurrent_Param); }
			set { this.SetCzgParameterValue(ReverseCurrent_Param, value); }
		}

		//Диапазоны выходного сигнала датчика
		public IList<LzgSensorOutputDiapason> Diapasons
		{
			get
			{
				return this.LzgSensorOutput.Parameters.Diapasons;
			}
		}

		//Диапазон по умолчанию
		public LzgSensorOutputDiapason DefaultDiapason
		{
			get
			{
				// No range check is made here, so DefaultDiapasonIndex must be a valid position in
				// Diapasons.
				return this.LzgSensorOutput.Parameters.Diapasons[this.LzgSensorOutput.Parameters.DefaultDiapasonIndex];
			}
		}

		//Участвует ли плата в расчете
		public bool AdcSensorWorkEnabled
		{
			get
			{
				return this.GetCzgParameterValue(AdcSensorWorkEnabled_Param);
			}
			set
			{
				this.SetCzgParameterValue(AdcSensorWorkEnabled_Param, value);
			}
		}


		
		#endregion

		public CzgSensorOutput2(CzgSensorBlock2 owner, LzgSensorOutput2 lzgSensorOutput)
			: base(owner)
		{
			// The LZG output is required because Name and every channel, diapason and input view
			// read through it.
			if (lzgSensorOutput == null)
				throw new ArgumentNullException("lzgSensorOutput");

			this.LzgSensorOutput_Param = CreateCzgParameter(lzgSensorOutput);
			// Defaults: both coefficients start at 1.0, the precise zero offset at 0, the rough
			// zero offset at 6, and both flags at false.
			this.PreciseAdcChannelCoeff_Param = CreateCzgParameter(1.0);
			this.RoughAdcChannelCoeff_Param = CreateCzgParameter(1.0);
			this.PreciseAdcChannelZeroOffset_Param = CreateCzgParameter(0);
			this.RoughAdcChannelZeroOffset_Param = CreateCzgParameter(6);
			this.ReverseCurrent_Param = CreateCzgParameter(false);
			this.AdcSensorWorkEnabled_Param = this.CreateCzgParameter(false);
			this.Name = lzgSensorOutput.Name;
			// Accepting changes after seeding the defaults makes them the baseline state rather
			// than pending edits.
			AcceptChanges();
		}
		public override string GetPath()
		{
			// Builds a path such as "Out1(S1-Pressure)" from this name, the sensor's LzgName and
			// its block type title. Sensor must be set for this to work.
			return this.Name + "(" + this.Sensor.LzgName + "-" + Sensor.LzgBlock.BlockTypeDescription.Title + ")";
		}
	}
}
