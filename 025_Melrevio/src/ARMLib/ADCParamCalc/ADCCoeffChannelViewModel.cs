/*
 * Shows and edits per-channel ADC calibration coefficients and their fix flags for each diapason,
 * in a precise and a rough variant. ADCCoeffChannelViewModel makes one ADCCoeffChannelDiapason per
 * diapason and variant. UpdateCoeffs hands each of them the raw coefficient and fix buffers read
 * from the device, and each picks out its own float and bit. Edits flow the other way: the Coeff
 * and Fix setters pass a write to the owner's ExecuteProgress, which sends a small request to
 * memory block 140 or 147.
 */
using Melrevio.ARMLib;
using Melrevio.ARMLib.Properties;
using Melrevio.Common;
using Melrevio.CZGLib.LZG;
using Melrevio.CZGLib.LZG2.Blocks;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Chains;
using Melrevio.UUtils;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;

namespace Melrevio.ARMLib.ADCParamCalc
{
	public class ADCCoeffChannelViewModel: ViewModelBase
	{
		public const int MaxDiapasons = 6;
		public readonly CzgSensorOutput2 Output;
		public readonly int BlockIndex;
		public readonly CoeffsViewModel Owner;

		/// <summary>
		/// Odd block indexes get the alternate colour, so neighbouring blocks can be told apart.
		/// </summary>
		public bool IsAltColor { get { return BlockIndex % 2 > 0; } }
		public string Block { get; set; }
		public int Index { get { return Output.Index + 1; } }
		public string Name { get; set; }
		public string Current { get; set; }

		public ObservableCollection<ADCCoeffChannelDiapason> DiapasonsP { get; set; }
		public ObservableCollection<ADCCoeffChannelDiapason> DiapasonsR { get; set; }

		public ADCCoeffChannelViewModel(CoeffsViewModel owner, CzgSensorOutput2 output, CzgChain2 chain, string block, int blockIndex)
		{
			Owner = owner;
			DiapasonsP = new ObservableCollection<ADCCoeffChannelDiapason>();
			DiapasonsR = new ObservableCollection<ADCCoeffChannelDiapason>();
			Block = block;
			BlockIndex = blockIndex;
			Output = output;
			Name = string.Format("{0} - {1}", output.Name, chain.FullName);

			// Slots are made for all six diapasons even when the output has fewer; the diapason
			// constructor leaves the extra ones disabled, and they skip updates.
			for(int i = 0; i < MaxDiapasons; ++i)
			{
				DiapasonsP.Add(new ADCCoeffChannelDiapason(this, i, false));
				DiapasonsR.Add(new ADCCoeffChannelDiapason(this, i, true));
			}
		}
		public void UpdateCoeffs(byte[] coeffData, byte[] fixData, int selectedDiapason, int selectedBlock, bool calibration)
		{
			for(int diapason = 0; diapason < MaxDiapasons; ++diapason)
			{
				// A cell is marked selected only while calibrating and only when it matches the
				// chosen diapason and block; only a selected cell can turn red or green.
				bool selected = calibration && diapason == selectedDiapason && BlockIndex == selectedBlock;
				DiapasonsR[diapason].UpdateCoeff(coeffData, fixData, selected);
				DiapasonsP[diapason].UpdateCoeff(coeffData, fixData, selected);
			}
			// Current is shown only on rows of the block under calibration; all other rows get an
			// empty string.
			Current = calibration && BlockIndex == selectedBlock ? GetCurrent(selectedDiapason) : string.Empty;
			RaisePropertyChanged(() => Current);
		}
		public string GetCurrent(int i)
		{
			// Nothing is shown for a diapason the output lacks, or when both its rough and precise
			// coefficients are fixed.
			if(Output.Diapasons.Count <= i || (DiapasonsR[i].Fix && DiapasonsP[i].Fix))
				return string.Empty;

			bool isCurrent = Output.LzgSensorOutput.Parameters != null && Output.LzgSensorOutput.Parameters.InputType == SensorInputType.Current;
			bool isExternal = Output.LzgSensorOutput.Parameters != null && Output.LzgSensorOutput.Parameters.InputMode == InputSensorMode.Ext;
			float extVal = 1f;
			bool fixRough = Output.RoughAdcChannelExists && DiapasonsP[i].Fix;
			// Like the two lines above, this treats missing Parameters as false.
			bool isFilter = Output.LzgSensorOutput.Parameters != null && Output.LzgSensorOutput.Parameters.IsFilter;
			// In external mode the input value is scaled by 3 for a current input whose rough
			// channel has its precise coefficient fixed. It is scaled by 0.2 for a voltage input
			// with a rough channel, no filter and no such fix; an InputValue of 5 then shows as
			// 1.0000 followed by the voltage unit text.
			if(isExternal)
			{
				if(fixRough && isCurrent)
					extVal = 3f;
				if(Output.RoughAdcChannelExists && !fixRough && !isCurrent && !isFilter)
					extVal = 0.2f;
			}
			double val = Output.Diapasons[i].InputValue * extVal;
			string res = string.Format("{0:F4} {1}", val, isCurrent ? "A" : Resources.GetCurrent_V);
			// A filtered input gets its filter frequency appended. An unfiltered external input
			// instead gets the base frequency from the terminal's configuration, when every link
			// in that chain is present.
			if(!fixRough && isFilter)
				res += " " + Output.LzgSensorOutput.Parameters.FilterFrequency + Resources.ADCCoeffChannelViewModel_GetCurrent__Гц;
			if(isExternal && !isFilter && Owner != null && Owner.Term != null && Owner.Term.Term != null &&
				Owner.Term.Term.Config91 != null && Owner.Term.Term.Config91.Soft != null)
			{
				res += " " + Owner.Term.Term.Config91.Soft.BaseFrequency + Resources.ADCCoeffChannelViewModel_GetCurrent__Гц;
			}
			return res;
		}
	}

	/// <summary>
	/// One coefficient cell: the float for one output at one diapason and block, precise or rough
	/// as set by _rough, plus its fix bit.
	/// </summary>
	public class ADCCoeffChannelDiapason : ViewModelBase
	{
		public const int MaxBlocks = 6;

		readonly int _diapason;
		readonly bool _rough;
		readonly int _outputIndex;
		readonly LzgSensorOutputRCValue _rcVal;

		public bool Enabled { get; set; }
		public string Coeff
		{
			get { return _coeff; }
			set
			{
				try
				{
					double newVal;
					// The accepted range is the RC limits clipped to the defaults of 0.0001 to 1,
					// and a limit of zero or less falls back to the default. For example,
					// MinADCCoeff 0 and MaxADCCoeff 2 give a range of 0.0001 to 1.
					var minVal = MinADCCoeff <= 0 ? _minAdcCoeff : Math.Min(MinADCCoeff, _maxAdcCoeff);
					var maxVal = MaxADCCoeff > 0 ? Math.Min(_maxAdcCoeff, MaxADCCoeff) : _maxAdcCoeff;
					if(Utils.TryParseDouble(value, out newVal) && newVal >= minVal && newVal <= maxVal)
					{
						// The device write goes through the owner's ExecuteProgress, while the
						// shown text is updated here and the red mark cleared.
						_owner.Owner.ExecuteProgress(() => WriteVal((float)newVal));
						_coeff = newVal.ToString("F4");
						IsRed = false;
					}
					else
					{
						if(!_owner.Owner.IsAutotest)
						{
							// The message shows 0 as the lower bound when minVal lies within
							// 0.0001 of the default minimum.
							Common.Common.ShowError(string.Format(CultureInfo.CurrentCulture, Resources.CoeffsViewModel_ValidateRange,
							Math.Abs(minVal - _minAdcCoeff) < _minAdcCoeff ? 0 : minVal, maxVal));
						}
					}
				}
				catch(Exception ex)
				{
					Log.Info(ex.Message);
				}
				RaisePropertyChanged(() => Coeff);
				RaisePropertyChanged(() => IsRed);
			}
		}
		public double CoeffDouble { get { return _coeffDouble; } }
		public bool Fix
		{
			get { return _fix; }
			// The setter does not store the value itself; _fix changes only once WriteFix has
			// written it to the device.
			set { _owner.Owner.ExecuteProgress(() => WriteFix(value)); }
		}
		public bool IsRed { get; set; }
		public bool IsGreen { get; set; }
		private double _minAdcCoeff = 0.0001;
		private double _maxAdcCoeff = 1;

		private bool _fix;
		private double _coeffDouble;
		private string _coeff;
		private readonly ADCCoeffChannelViewModel _owner;

		public ADCCoeffChannelDiapason(ADCCoeffChannelViewModel owner, int diapason, bool rough)
		{
			_owner = owner;
			_diapason = diapason;
			_rough = rough;

			_outputIndex = owner.Output.Index;
			// A missing RCValue is replaced by a default instance, so MinADCCoeff and MaxADCCoeff
			// can always be read.
			_rcVal = owner.Output.LzgSensorOutput.RCValue ?? new LzgSensorOutputRCValue();

			// A cell is enabled only for diapasons the output defines, and a rough cell only if
			// the output also has a rough ADC channel.
			Enabled = diapason < owner.Output.Diapasons.Count && (!rough || owner.Output.RoughAdcChannelExists);
		}
		public void UpdateCoeff(byte[] coeffData, byte[] fixData, bool selected)
		{
			if(!Enabled)
				return;

			const int headerSizeInWords = 5;
			const int blockSizeInWords = 52;

			const int diapasonSizeInWords = blockSizeInWords * MaxBlocks;

			// The buffer holds a 5-word header, then for each diapason 6 blocks of 52 words, each
			// block storing a two-word float per output, with rough values 26 words after the
			// precise ones. For diapason 1, block 2, output 3, rough: 5 + 312 + 104 + 6 = 427,
			// plus 26 gives word 453, which is byte 906.
			int index = headerSizeInWords + _diapason * diapasonSizeInWords + _owner.BlockIndex * blockSizeInWords + _outputIndex * 2;

			float val = BitConverter.ToSingle(coeffData, (index + (_rough ? 26 : 0)) * 2);
			_coeffDouble = val;
			// Values above 1 or below 0 are shown as bound text rather than digits, and Coeff is
			// raised only when the text changes.
			var stringVal = val > 1 ? "> 1.0" : val < 0 ? "< 0.0" : val.ToString("F4");
			if(!stringVal.Equals(_coeff))
			{
				_coeff = stringVal;
				RaisePropertyChanged(() => Coeff);
			}

			// The fix buffer has one 16-bit word per diapason, block and variant, precise then
			// rough, with one bit per output. For diapason 1, block 2, output 3, rough: word 12 +
			// 4 + 1 = 17, and bit 17 * 16 + 3 = 275, which is byte 34, bit 3.
			index = _diapason * MaxBlocks * 2 + _owner.BlockIndex * 2;
			_fix = GetBitValue(fixData, (index + (_rough ? 1 : 0)) * 2 * 8 + _outputIndex);
			RaisePropertyChanged(() => Fix);

			// Red and green use the RC limits directly, not the clipped range that the Coeff
			// setter accepts.
			IsRed = selected && (val > MaxADCCoeff || val < MinADCCoeff);
			IsGreen = selected && !IsRed;

			RaisePropertyChanged(() => IsRed);
			RaisePropertyChanged(() => IsGreen);
		}
		public double MinADCCoeff
		{
			get { return _rcVal.MinADCCoeff; }
		}
		public double MaxADCCoeff
		{
			get { return _rcVal.MaxADCCoeff; }
		}
		/// <summary>
		/// Only the shown text changes and the red mark is cleared; nothing is written to the
		/// device and CoeffDouble keeps its old value. Text that fails to parse or lies outside the
		/// RC limits is ignored.
		/// </summary>
		public void ImportCoeff(string val)
		{
			try
			{
				float res;
				if(Utils.TryParseFloat(val, out res) && res >= MinADCCoeff && res <= MaxADCCoeff)
				{
					_coeff = res.ToString("F4");
					IsRed = false;
					RaisePropertyChanged(() => Coeff);
					RaisePropertyChanged(() => IsRed);
				}
			}
			catch(Exception ex)
			{
				Log.Info(ex.Message);
			}
		}

		static bool GetBitValue(byte[] data, int bitIndex)
		{
			// Bits count from the lowest bit of each byte, so bit n of a little-endian word is bit
			// n of the stream.
			return ((data[bitIndex / 8] >> (bitIndex % 8)) & 1) != 0;
		}
		private void WriteFix(bool newVal)
		{
			lock(_owner.Owner.UpdateLock)
			{
				byte[] fsBuf;
				// The current fix words are read first so the request keeps every other output's
				// bit. If this read fails, nothing is written and no error is raised.
				if(!_owner.Owner.Term.ReadMemoryIntoBlock(147, out fsBuf))
					return;
				// Request layout: short 1, the diapason, short 1, the block index, then the
				// precise and rough fix words for that block with only this output's bit changed.
				var bufL = new List<byte>();
				bufL.AddRange(BitConverter.GetBytes((short)1));
				bufL.AddRange(BitConverter.GetBytes((short)_diapason));
				bufL.AddRange(BitConverter.GetBytes((short)1));
				bufL.AddRange(BitConverter.GetBytes((short)_owner.BlockIndex));
				int index = _diapason * MaxBlocks * 2 + _owner.BlockIndex * 2;
				var valP = BitConverter.ToUInt16(fsBuf, index * 2);
				var valR = BitConverter.ToUInt16(fsBuf, (index + 1) * 2);
				var val = _rough ? valR : valP;
				if(newVal)
					val |= (ushort)(1 << _outputIndex);
				else
					val &= (ushort)(~(1 << _outputIndex));
				if(_rough)
					valR = val;
				else
					valP = val;
				bufL.AddRange(BitConverter.GetBytes(valP));
				bufL.AddRange(BitConverter.GetBytes(valR));
				if(_owner.Owner.Term.WriteMemoryLaddr(147, bufL.ToArray()))
				{
					_fix = newVal;
					RaisePropertyChanged(() => Fix);
				}
				else
					throw new ARMException(Resources.CoeffsViewModel_Reset_Err2);
			}
		}
		private void WriteVal(float newVal)
		{
			var bufL = new List<byte>();
			// Request layout for block 140: 12 for rough or 11 for precise, then the diapason,
			// short 1, the block index, the output index and the new float.
			bufL.AddRange(BitConverter.GetBytes(_rough ? (short)12 : (short)11));
			bufL.AddRange(BitConverter.GetBytes((short)_diapason));
			bufL.AddRange(BitConverter.GetBytes((short)1));
			bufL.AddRange(BitConverter.GetBytes((short)_owner.BlockIndex));
			bufL.AddRange(BitConverter.GetBytes((short)_outputIndex));
			bufL.AddRange(BitConverter.GetBytes(newVal));
			lock(_owner.Owner.UpdateLock)
			{
				// The stored text and value change only after the write succeeds; a failed write
				// throws ARMException.
				if(_owner.Owner.Term.WriteMemoryLaddr(140, bufL.ToArray()))
				{
					_coeff = newVal.ToString("F4");
					_coeffDouble = newVal;
				}
				else
					throw new ARMException(Resources.CoeffsViewModel_Reset_Err);
			}
		}
	}
}
