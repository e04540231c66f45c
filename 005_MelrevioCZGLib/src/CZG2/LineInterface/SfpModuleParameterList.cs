/*
 * Typed child list of SfpModuleParameter owned by a CzgConfig2. Add and RemoveAt pass through to
 * the base list, AddRange adds the items one at a time from a copy of the input, and RemoveAll
 * clears the list.
 */
using System;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.LZG2;
using System.Collections.Generic;
using System.Linq;

namespace Melrevio.CZGLib.CZG2.LineInterface
{
	[Serializable]
	public class SfpModuleParameterList : CzgChildObjectList<SfpModuleParameter>
	{
		public SfpModuleParameterList(CzgConfig2 owner)
			: base(owner)
		{ }

		public void Add(SfpModuleParameter signal)
		{
			base.Add(signal);
		}

		public void AddRange(IList<SfpModuleParameter> signals)
		{
			signals.ToList().ForEach(s => Add(s));
		}

		public void RemoveAt(int index)
		{
			base.RemoveAt(index);
		}

        public void RemoveAll()
        {
            Clear();
        }
	}
}
