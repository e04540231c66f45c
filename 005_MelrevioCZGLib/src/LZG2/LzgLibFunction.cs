/*
 * A library function with an optional simple type and an ordered list of DSP primitives, which the
 * list loader fills through AddDspPrimitive. Callers see the primitives only through a read-only
 * wrapper over the same list, so additions appear there at once.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Melrevio.CZGLib.LZG2
{
	[Serializable]
	public class LzgLibFunction : LZG.LzgElement<LzgLibFunctionList>
	{
	    public LzgSimpleType Type { get; internal set; }

        private readonly List<LzgLibFunctionDspPrimitive> _dspPrimitives;
        public ReadOnlyCollection<LzgLibFunctionDspPrimitive> DspPrimitives { get; private set; }

		public LzgLibFunction()
		{
            _dspPrimitives = new List<LzgLibFunctionDspPrimitive>();
            DspPrimitives = _dspPrimitives.AsReadOnly();
		}

        /// <summary>
        /// Sums each primitive's tact count for the same num. With no primitives the result is 0.
        /// </summary>
        public int GetDspProcessingTimeInTacts(int num)
        {
            return _dspPrimitives.Select(item => item.GetDspProcessingTimeInTacts(num)).Sum();
        }

        internal void AddDspPrimitive(LzgLibFunctionDspPrimitive libDspPrimitive)
        {
            _dspPrimitives.Add(libDspPrimitive);
        }
	}
}
