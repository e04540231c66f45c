/*
 * Holds the inputs of one protection. They are created once in the constructor: one per library
 * protect input, in library order, or a single CZGROInput when there is no library protect.
 */
using System;
using Melrevio.CZGLib.LZG.Protects;

namespace Melrevio.CZGLib.CZG.Protects
{
    /// <summary>
    /// Входы защиты
    /// </summary>
    [Serializable]
    public class CZGProtectInputList : CzgChildElementsContainerBase<CZGProtect, CZGProtectInput>
    {
        /// <summary>
        /// Возвращает количество привязанных входов защиты
        /// </summary>
        public int BindedInputCount
        {
            get
            {
                // Counts inputs whose Binding is non-null; an empty list gives 0.
                int bindedInputCount = 0;
                foreach (CZGProtectInput protectInput in this)
                {
                    if (protectInput.Binding != null)
                        bindedInputCount++;
                }
                return bindedInputCount;
            }
        }

		public CZGProtectInputList(CZGProtect owner, LZGProtect lzgProtect)
			: base(owner)
		{
			if (lzgProtect != null)
			{
				foreach (LZGProtectInput lzgInput in lzgProtect.InputList)
					Add(new CZGProtectInput(this, lzgInput));
			}
			else
			{
				Add(new CZGROInput(this));
			}
		}
    }
}
