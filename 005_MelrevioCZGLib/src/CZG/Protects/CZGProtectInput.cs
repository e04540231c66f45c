/*
 * Represents one input of a protection. Its phase usage and its binding to a CZGVector are
 * change-tracked parameters, while the template name and binding necessity come from the library
 * input when there is one. Changing the binding notifies the protect list above the protection.
 * CZGROInput is the variant without a library input, with a fixed template name, a fixed necessity
 * and single-phase usage.
 */
using System;
using Melrevio.CZGLib.CZG.Chains;
using Melrevio.CZGLib.LZG.Protects;

namespace Melrevio.CZGLib.CZG.Protects
{
	/// <summary>
	/// Вход защиты
	/// </summary>
	[Serializable]
	public class CZGProtectInput : CzgChildElementBase<CZGProtect, CZGProtectInputList>, ICzgProtectInput
	{
        /// <summary>
        /// Использование токов и напряжений фаз
        /// </summary>
        public ICzgParameter<ProtectInputPhaseUsingType> PhaseUsing_Param { get; private set; }
        public ProtectInputPhaseUsingType PhaseUsing
        {
            get { return GetCzgParameterValue(PhaseUsing_Param); }
            set { SetCzgParameterValue(PhaseUsing_Param, value); }
        }
        /// <summary>
        /// Привязка к входу
        /// </summary>
        public ICzgParameter<CZGVector> Binding_Param { get; private set; }
        public CZGVector Binding
        {
            get { return GetCzgParameterValue(Binding_Param); }
            set
            {
				// Only a real change stores the value and raises OnProtectInputBindingChanged on
				// the protect list, and only when the input list, the protection and the protect
				// list are all attached.
				if (Binding_Param.Value != value)
				{
					SetCzgParameterValue(Binding_Param, value);

					//Вызов события срабатывания input Binded.
					if (Owner != null && Owner.Owner != null && Owner.Owner.Owner != null)
					{
						Owner.Owner.Owner.OnProtectInputBindingChanged(this);
					}
				}
            }
        }

        readonly LZGProtectInput m_LZGInput;

        public LZGProtectInput LZGProtectInput
        {
            get { return m_LZGInput; }
        }

        public virtual ProtectInputSignalBindingNecessity SignalBindingNecessity
        {
            // Without a library input the necessity is the enum value 0; otherwise the library
            // value is converted by its number.
            get { return (ProtectInputSignalBindingNecessity)(m_LZGInput == null ? 0 : (int)m_LZGInput.SignalBindingNecessity); }
        }

        public virtual string TempletName
        {
            get { return m_LZGInput == null ? string.Empty : m_LZGInput.TempletName; }
        }

		public CZGProtectInput(CZGProtectInputList owner, LZGProtectInput lzgInput)
			: base(owner)
		{
			m_LZGInput = lzgInput;

            PhaseUsing_Param = CreateCzgParameter<ProtectInputPhaseUsingType>();
            Binding_Param = CreateCzgParameter<CZGVector>();

            if (lzgInput != null)
            {
				// Library OneOrThree maps to value 0 of the local enum, and other library values
				// carry over by number, so both enums must keep matching numeric values.
				ProtectInputPhaseUsingType phaseUsing = (ProtectInputPhaseUsingType)(lzgInput.PhaseUsing != LZG.Protects.ProtectInputPhaseUsingType.OneOrThree ? (int)lzgInput.PhaseUsing : 0);
                PhaseUsing = phaseUsing;
            }
            Binding = null;

			AcceptChanges();
		}

        ICzgProtectInputBinding ICzgProtectInput.Binding
        {
            get { return Binding; }
            // Only CZGVector bindings are accepted; any other ICzgProtectInputBinding
            // implementation makes the cast throw.
            set { Binding = (CZGVector)value; }
        }
	}

    /// <summary>
    /// Вход защиты, привязываемый в ARM для Cosfi/sin. Создается только при редактировании файла без библиотеки
    /// </summary>
    [Serializable]
    public class CZGROInput : CZGProtectInput
    {
        public override string TempletName
        {
            get { return "I(U)"; }
        }

        public override ProtectInputSignalBindingNecessity SignalBindingNecessity
        {
            get { return ProtectInputSignalBindingNecessity.Necessery; }
        }

        public CZGROInput(CZGProtectInputList owner)
            : base(owner, null)
        {
            PhaseUsing = ProtectInputPhaseUsingType.One;
            AcceptChanges();
        }
    }
}
