/*
 * Loads the LibFunctions section into LzgLibFunction items and links them to the owner's
 * SimpleTypeList and LibDspPrimitives, which must already be loaded. For each element it reads
 * parameter 0 as the name and parameter 1 for an s_N type reference. It then reads a per-function
 * section whose elements give DSP primitive references as pN in parameter 4. After the loop it
 * caches one function's processing time.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.LZG2
{
	[Serializable]
	public class LzgLibFunctionList : LzgElementListComponent2<LzgLibFunction>
	{
		/// <summary>
		/// Zero-based list position of the function whose time is cached in
		/// DFTFunctionProcessingTimeInTacts.
		/// </summary>
		internal const int DFTFunctionIndex = 40;
		
		public override string ComponentName 
		{
			get { return "LibFunctions"; }
		}
	    /// <summary>
        /// Время выполнения DFT в тактах
        /// </summary>
        internal int DFTFunctionProcessingTimeInTacts { get; set; }
		
		public LzgLibFunctionList(LzgConfig2 owner) : base(owner)
		{
		}
		
		internal void Load(IETALReader lzgLoader)
		{
		    IETALSectionReader lzgLibFuncSection = lzgLoader.Section(ComponentName);
		    // Element numbers are 1-based, so Range(1, count) visits every element, and a count of
		    // 0 adds nothing.
		    foreach (var libFunctionElement in Enumerable.Range(1, lzgLibFuncSection.GetElementsCount()).Select(lzgLibFuncSection.Element))
		    {
                LzgLibFunction item = new LzgLibFunction();
                string libFuncName = libFunctionElement.Parameter(1).AsString();
                // Takes the first "s_" followed by digits, so "s_3" gives typeIndex 2. With no
                // match, Type is left unset.
                Match match = Regex.Match(libFuncName, @"s_(\d+)");
                if (match.Success)
                {
                    int typeIndex = int.Parse(match.Groups[1].Value, System.Globalization.CultureInfo.InvariantCulture) - 1;
                    item.Type = Owner.SimpleTypeList[typeIndex];
                }
                Add(item);
                item.Name = libFunctionElement.Parameter(0).AsString();
                // The section holding this function's primitives is named by appending the element
                // key to LibFunctions.
                IETALSectionReader libFuncSection = lzgLoader.Section(ComponentName + libFunctionElement.ElementKey);
                foreach (var libDspPrimitiveElement in Enumerable.Range(1, libFuncSection.GetElementsCount()).Select(libFuncSection.Element))
                {
                    LzgLibFunctionDspPrimitive dspPrimitive = new LzgLibFunctionDspPrimitive();
                    string libDspPrimitiveName = libDspPrimitiveElement.Parameter(4).AsString();
                    // Takes the first "p" followed by digits, so "p5" selects index 4 of
                    // Owner.LibDspPrimitives. A number outside that list skips the element. A name
                    // with no match still adds an unlinked primitive, which counts 0 tacts.
                    Match dfMatch = Regex.Match(libDspPrimitiveName, @"p(\d+)");
                    if (dfMatch.Success)
                    {
                        int dspPrimitiveIndex = int.Parse(dfMatch.Groups[1].Value, System.Globalization.CultureInfo.InvariantCulture) - 1;
                        if(dspPrimitiveIndex < 0 || dspPrimitiveIndex >= Owner.LibDspPrimitives.Count)
                            continue;
                        dspPrimitive.LibDspPrimitive = Owner.LibDspPrimitives[dspPrimitiveIndex];
                    }
                    item.AddDspPrimitive(dspPrimitive);
                }                
		    }

            // Evaluated with N=0 only when the list holds more than 40 functions; otherwise the
            // cached time is 0.
            DFTFunctionProcessingTimeInTacts = DFTFunctionIndex < Count ? this[DFTFunctionIndex].GetDspProcessingTimeInTacts(0) : 0;
		}
	}
}
