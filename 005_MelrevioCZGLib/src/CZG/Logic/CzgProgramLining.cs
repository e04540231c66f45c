/*
 * Holds one named boolean logic variable whose name and value are stored in parameter objects and
 * whose value changes are reported to the owning list. Its bit number in the buffer comes from its
 * position index.
 */
using System;

namespace Melrevio.CZGLib.CZG.Logic
{
    [Serializable]
    public class CzgProgramLining : CZGElement<CzgProgramLiningList>
    {
        public const string NamePrefix = "VXN";

        private const int LogicStartBitInBuffer = 64;

        public ICzgParameter<string> FullName_Param { get; private set; }

        public ICzgParameter<bool> Value_Param { get; private set; }

        public string FullName
        {
            get { return this.GetCzgParameterValue(FullName_Param); }
            set { this.SetCzgParameterValue(FullName_Param, value); }
        }

        public bool Value
        {
            get { return this.GetCzgParameterValue(Value_Param); }
            set
            {
                // The stored value is compared first, so the owner is notified only on a real
                // change; assigning the same value raises nothing.
                if (Value_Param.Value != value)
                {
                    this.SetCzgParameterValue(Value_Param, value);
                    OnValueChanged();
                }
            }
        }

        /// <summary>
        /// Offsets the index by 64: index 3 gives bit 67. A negative Index yields -1.
        /// </summary>
        public int LogicBit { get { return Index >= 0 ? LogicStartBitInBuffer + Index : -1; } }

        public CzgProgramLining()
            : base(null)
        {
            // Starts with the bare prefix; the owning list renames it to prefix plus its 1-based
            // position once it is added.
            Name = NamePrefix;
            FullName_Param = CreateCzgParameter(string.Empty);
            Value_Param = CreateCzgParameter<bool>();
            AcceptChanges();
        }

        private void OnValueChanged()
        {
            // A lining with no owner changes its value without notifying anyone.
            if (Owner != null)
                Owner.OnProgramLiningValueChanged(this);
        }
    }
}
