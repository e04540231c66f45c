/*
 * Models a reacting-body protect whose outputs depend on a status bit number, srabBit. Setting
 * that bit rebuilds the outputs: one common output on the bit itself, plus three per-phase outputs
 * when the bit is 32 or higher, which also switches the first input to three-phase. The owner is
 * notified when the type or bit changes and when the phase display mode changes.
 * UpdateSrabUstavkaRange derives the first setpoint's limits from the first input's sensor range.
 */
using System;
using Melrevio.CZGLib.CZG.Chains;
using Melrevio.CZGLib.LZG.Protects;
using Melrevio.CZGLib.Properties;

namespace Melrevio.CZGLib.CZG.Protects
{
	[Serializable]
	public class CZGReactingBody : CZGProtect
	{
		#region Свойства

		private int m_SRAB_ZA_Bit;
		private CZGReactingBodyType m_ROType;

		public ICzgParameter<ROOutputVisiblePhasesInARMLogicEmulation> ShowOutputPhasesInARMLogicEmulation_Param { get; private set; }

		public ICzgParameter<CZGReactingBodyKind> ReactingKind_Param { get; private set; }

		public ROOutputVisiblePhasesInARMLogicEmulation ShowOutputPhasesInARMLogicEmulation
		{
			get { return GetCzgParameterValue(ShowOutputPhasesInARMLogicEmulation_Param); }
			set
			{
				// The owner is notified only when the value actually changes.
				if (value != ShowOutputPhasesInARMLogicEmulation_Param.Value)
				{
					SetCzgParameterValue(ShowOutputPhasesInARMLogicEmulation_Param, value);
					if (Owner != null)
						Owner.OnROPhaseUsingChanged(this);
				}
			}
		}

		public int SRAB_ZA_Bit
		{
			get { return m_SRAB_ZA_Bit; }
		}

		public CZGReactingBodyType ROType
		{
			get { return m_ROType; }
		}

		public CZGROUSrabUstavka USrabUstavka
		{
			// Assumes the setpoint list holds this type in slot 0 and the return-coefficient
			// setpoint in slot 1; `as` yields null otherwise.
			get { return UstavkaList[0] as CZGROUSrabUstavka; }
		}

		public CZGROKReturnUstavka KReturnUstavka
		{
			get { return UstavkaList[1] as CZGROKReturnUstavka; }
		}

		public CZGReactingBodyKind ReactingKind
		{
			get { return GetCzgParameterValue(ReactingKind_Param); }
			set { SetCzgParameterValue(ReactingKind_Param, value); }
		}

		#endregion


		#region Инициализация объекта

		public CZGReactingBody(CZGProtectList owner, string name, CZGReactingBodyType roType, int srabZABit)
			: base(owner, CZGProtectType.ReactingBody, null, name)
		{
			ShowOutputPhasesInARMLogicEmulation_Param = CreateCzgParameter<ROOutputVisiblePhasesInARMLogicEmulation>();
			ReactingKind_Param = CreateCzgParameter<CZGReactingBodyKind>();

			// The constructor sets the default kind and library setup, then accepts changes so the
			// new object starts unchanged.
			ReactingKind = CZGReactingBodyKind.ULess;
			SetLibraryReactingBodyImpl(roType, srabZABit);
			AcceptChanges();
		}

		private void AddOutput(string name, int srabZABit)
		{
			CZGROOutput output = new CZGROOutput(OutputList, name, srabZABit) { Explotable = true };
			OutputList.Add(output);
		}

		private void ClearOutputs()
		{
			OutputList.Clear();
		}

		#endregion

		#region Расчетные свойства

		internal void SetROType(CZGReactingBodyType roType)
		{
			// Changes only the type. Outputs and the bit are left as they are, and the owner is
			// not notified.
			if (m_ROType != roType)
			{
				m_ROType = roType;
				MarkChanged();
			}
		}

		public void SetLibraryReactingBody(CZGReactingBodyType roType, int srabBit)
		{
			// The rebuild and notification are skipped when neither the type nor the bit differs.
			if (roType == ROType && srabBit == SRAB_ZA_Bit)
				return;
			SetLibraryReactingBodyImpl(roType, srabBit);
			if (Owner != null)
				Owner.OnReactingBodyTypeChanged(this);
		}

		private void SetLibraryReactingBodyImpl(CZGReactingBodyType roType, int srabBit)
		{
			#region Check parameters

			// Bits above 47 throw before any state is touched.
			if (srabBit > 47)
				throw new ArgumentOutOfRangeException("srabBit", srabBit, Resources.CZGReactingBody_SetLibraryReactingBodyImpl_Incorrect_value_);

			#endregion

			m_ROType = roType;
			m_SRAB_ZA_Bit = srabBit;
			// The display mode is reset to one phase first; the three-phase branch overrides it.
			ShowOutputPhasesInARMLogicEmulation = ROOutputVisiblePhasesInARMLogicEmulation.OnePhase;

			ClearOutputs();

			string outputName = Resources.CZGReactingBody_SetLibraryReactingBodyImpl_Сраб_;

			// For srabBit 40 the phase outputs use bits 56, 72 and 88 and the common output uses
			// 40. For srabBit 10 only the common output on 10 exists.
			if (srabBit >= 32)
			{
				// Если 3хфазная
				InputList[0].PhaseUsing = ProtectInputPhaseUsingType.Three;
				AddOutput(outputName + " A", srabBit + 16);
				AddOutput(outputName + " B", srabBit + 32);
				AddOutput(outputName + " C", srabBit + 48);
				ShowOutputPhasesInARMLogicEmulation = ROOutputVisiblePhasesInARMLogicEmulation.ThreePhases;
			}
			else
			{
				// Если 1хфазная
				InputList[0].PhaseUsing = ProtectInputPhaseUsingType.One;
			}
			// The common output is added in both cases, after any phase outputs.
			AddOutput(outputName, srabBit);
		}

		public void UpdateSrabUstavkaRange()
		{
			CZGROUSrabUstavka uSrabUstavka = USrabUstavka;
			// Skipped when the setpoint has a custom range, when there are no inputs, or when the
			// first input is unbound.
			if (!uSrabUstavka.CustomRange && InputList.Count > 0)
			{
				CZGVector binding = InputList[0].Binding;
				if (binding != null)
				{
					double min = binding.GetSensorMinValue();
					double max = binding.GetSensorMaxValue();

					if (uSrabUstavka.UnitType == ProtectUstavkaUnitType.Nominal)
					{
						// Нужно учитывать номинал
						double nom = binding.Nominal;
						// In nominal units the limits are divided by the nominal: sensor 0..200
						// with nominal 100 gives 0..2. A zero nominal leaves the raw limits.
						if (binding.Nominal != 0)
						{
							min /= nom;
							max /= nom;
						}
					}

					uSrabUstavka.SetMin(min);
					uSrabUstavka.SetMax(max);
				}
			}
		}

		#endregion
	}
}
