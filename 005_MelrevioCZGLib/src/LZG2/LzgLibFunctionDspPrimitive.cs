/*
 * Links a library function to one LibDspPrimitive and evaluates that primitive's tact formula for
 * a given N.
 */
using System;
using Melrevio.CZGLib.LZG2.Protects;

namespace Melrevio.CZGLib.LZG2
{
	[Serializable]
	public class LzgLibFunctionDspPrimitive
	{
        public LibDspPrimitive LibDspPrimitive { get; set; }

        public int GetDspProcessingTimeInTacts(int n)
        {
            // A primitive left unlinked by the loader counts as 0 tacts.
            if(LibDspPrimitive == null)
                return 0;
            // Puts an N line before the formula so the formula can use N. For example, n=4 yields
            // "N=4\n" followed by the formula. The result is cast to int.
            string formulaWithVariable = string.Format(System.Globalization.CultureInfo.InvariantCulture, "N={0}\n{1}", n, LibDspPrimitive.DspProcessingTimeInTactsFormula);
            return (int)NumberExpressionEvaluator.EvaluateExprssion(formulaWithVariable);
        }
	}
}
