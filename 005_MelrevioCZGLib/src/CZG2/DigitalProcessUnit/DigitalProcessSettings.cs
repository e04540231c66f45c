/*
 * Holds the digital processing unit's settings as parameter objects created in the constructor:
 * five integer roughness values, one double power value and BindingImosCount binding slots. Each
 * slot names an IMOS entry either directly or through a block and a bit index.
 * SetRegistrationLinkSignal resolves every slot and turns on event registration for each IMOS it
 * finds, in journal or plain mode according to the owner.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.CZG2.UPASK;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.Properties;
using Syrotec.AltFXtension;

namespace Melrevio.CZGLib.CZG2.DigitalProcessUnit
{
	[Serializable]
	public class DigitalProcessSettings : CzgComponent2
	{
		public override string ComponentName { get { return "DigitalProcessUnit_SettingsParams"; } }
		/// <summary>
		/// The constructor fills each of the three slot lists with exactly this many parameters, so
		/// indexes 0 to 10 are valid in all of them.
		/// </summary>
		public const int BindingImosCount = 11;
		
		/// <summary>
		/// The three lists are parallel: index i in each describes the same slot. A directly set
		/// IMOS takes precedence over that slot's block and bit index.
		/// </summary>
		public List<ICzgParameter<CzgImos2>> SignalImoses_Param = new List<ICzgParameter<CzgImos2>>();
		public List<ICzgParameter<CzgBlock2>> LinkedBlocks_Param = new List<ICzgParameter<CzgBlock2>>();
		public List<ICzgParameter<int>> BlockBitIndex_Param = new List<ICzgParameter<int>>();

		public DigitalProcessSettings(CzgConfig2 owner) : base(owner)
		{
			StepRough_Param = CreateCzgParameter(0);
			SmoothRough_Param = CreateCzgParameter(0);
			TwoSmoothRough_Param = CreateCzgParameter(0);
			FirstAdditionalRough_Param = CreateCzgParameter(0);
			TwoAdditionalRough_Param = CreateCzgParameter(0);
			PowerOutputBuild_Param = CreateCzgParameter(0.0);
			for (int i = 0; i < BindingImosCount; i++)
			{
				SignalImoses_Param.Add(CreateCzgParameter<CzgImos2>());
				LinkedBlocks_Param.Add(CreateCzgParameter<CzgBlock2>());
				BlockBitIndex_Param.Add(CreateCzgParameter(0));
			}
		}

		public void SetRegistrationLinkSignal()
		{
			// Read once before the loop, so every slot is registered in the same mode.
			bool journalEnabled = Owner.IsRegJournalEnabled();
			Enumerable.Range(0, BindingImosCount).Each(ind =>
			{
				var imos = SignalImoses_Param[ind].Value;
				if (imos == null)
				{
					// Fallback for a slot without a direct IMOS. The block must be a
					// CzgDigitalBlock, and its circuit at the slot's bit index must be a
					// CzgReceptBlockCircuit2; otherwise imos stays null and the slot is skipped.
					imos = ((LinkedBlocks_Param[ind].Value as CzgDigitalBlock)?.Circuits[BlockBitIndex_Param[ind].Value]
												as CzgReceptBlockCircuit2)?.GetImos;
				}
				
				if (imos != null)
				{
					// Registration is enabled first, then either the journal flag or the plain
					// registration flag is set.
					imos.RegistratorEvent.RegistrationState.SetRegistrationEnable(true);
					if (journalEnabled)
						imos.RegistratorEvent.RegistrationState.SetJournalRegistration(true);
					else
						imos.RegistratorEvent.RegistrationState.SetRegistration(true);
				}
			});
		}

		public event EventHandler FunctionChanged;

		public ICzgParameter<int> StepRough_Param { get; private set; }
		public int StepRough
		{
			get { return GetCzgParameterValue(StepRough_Param); }
			set { SetCzgParameterValue(StepRough_Param, value); }
		}

		public ICzgParameter<int> SmoothRough_Param { get; private set; }
		public int SmoothRough
		{
			get { return GetCzgParameterValue(SmoothRough_Param); }
			set { SetCzgParameterValue(SmoothRough_Param, value); }
		}
		
		public ICzgParameter<int> FirstAdditionalRough_Param { get; private set; }
		public int FirstAdditionalRough
		{
			get { return GetCzgParameterValue(FirstAdditionalRough_Param); }
			set { SetCzgParameterValue(FirstAdditionalRough_Param, value); }
		}
		
		public ICzgParameter<int> TwoSmoothRough_Param { get; private set; }
		public int TwoSmoothRough
		{
			get { return GetCzgParameterValue(TwoSmoothRough_Param); }
			set { SetCzgParameterValue(TwoSmoothRough_Param, value); }
		}

		public ICzgParameter<int> TwoAdditionalRough_Param { get; private set; }
		public int TwoAdditionalRough
		{
			get { return GetCzgParameterValue(TwoAdditionalRough_Param); }
			set { SetCzgParameterValue(TwoAdditionalRough_Param, value); }
		}

		public ICzgParameter<double> PowerOutputBuild_Param { get; private set; }
		public double PowerOutputBuild
		{
			get { return GetCzgParameterValue(PowerOutputBuild_Param); }
			set { SetCzgParameterValue(PowerOutputBuild_Param, value); }
		}
	}
}
