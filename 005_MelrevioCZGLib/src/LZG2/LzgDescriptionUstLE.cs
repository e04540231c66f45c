using System;
using System.Collections.Generic;
using System.Linq;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG;
using Melrevio.CZGLib.LZG2.FuncBlocks;

namespace Melrevio.CZGLib.LZG2
{
    [Serializable]
    public class LzgDescriptionUstLE : LzgElementListComponent2<LzgDescriptionUstElement>
    {
        public LzgDescriptionUstLE(LzgConfig2 owner) : base(owner) {}

        public override string ComponentName { get { return "DescriptionUstLE"; } }

        public void Load(IETALReader lzgReader)
        {
            1.UpTo(lzgReader.GetElementsCount(ComponentName))
                .Each(idx => Add(new LzgDescriptionUstElement(lzgReader.ReadElementParameterAsString(ComponentName, idx, 0), lzgReader.ReadElementParameterAsInt(ComponentName, idx, 6))));
        }

        public int this[LogicElementTypes logicElementType]
        {
            get
            {
                // R_Trig is looked up as F_Trig, so both types share one entry and the same
                // fallback of 10.
                if (logicElementType == LogicElementTypes.R_Trig)
                    logicElementType = LogicElementTypes.F_Trig;

                // For example, a type whose numeric value is 3 matches the entry with Index 2.
                var element = this.FirstOrDefault(elem => elem.Index + 1 == (int) logicElementType);

                if (element != null)
                    return element.FlexElementCount;
                  
                // When no entry matches, CHRom falls back to 5, F_Trig and R_Trig to 10, and every
                // other type to 0.
                if (logicElementType == LogicElementTypes.CHRom)
                    return 5;
                
                if (logicElementType == LogicElementTypes.F_Trig)
                    return 10;
                
                return 0;
            }
        }
    }

    [Serializable]
    public class LzgDescriptionUstElement : LzgElement<LzgDescriptionUstLE>
    {
        /// <summary>
        /// The setter is private, so this count is set only by the constructor, from column 6.
        /// </summary>
        public int FlexElementCount { get; private set; }
        public int TempBufferSize { get; set; }
        public int RomBufferSize { get; set; }
        public List<DescUstParameter> Parameters { get; set; }
        public List<FuncBlocks.LogicalElementType> LogicElements { get; set; }

        public LzgDescriptionUstElement(string name, int flexElementCount)
        {
            Name = name;
            FlexElementCount = flexElementCount;
            Parameters = new List<DescUstParameter>();
            LogicElements = new List<FuncBlocks.LogicalElementType>();
        }
    }

    [Serializable]
    public class DescUstParameter
    {
        public string LimitName { get; private set; }        
        public int CountDspWords { get; private set; }
        public double MaxDspValue { get; private set; }

        public DescUstParameter(string limitName, int countDspWords, double maxDspValue)
        {
            LimitName = limitName;
            CountDspWords = countDspWords;
            MaxDspValue = maxDspValue;
        }
    }

    class LzgDescriptionUstLELoadAlgorithm_4_0_3_1 : ILZGComponentLoadAlgorithm
    {
        public void Load(IETALReader lzgReader, LzgComponent component)
        {
            // The cast throws InvalidCastException if the component passed in is not a
            // LzgDescriptionUstLE.
            Load(lzgReader, (LzgDescriptionUstLE) component);
        }

        protected virtual void Load(IETALReader lzgReader, LzgDescriptionUstLE descUstLE)
        {
            1.UpTo(lzgReader.GetElementsCount(descUstLE.ComponentName))
                .Each(idx => descUstLE.Add(new LzgDescriptionUstElement(lzgReader.ReadElementParameterAsString(descUstLE.ComponentName, idx, 0), lzgReader.ReadElementParameterAsInt(descUstLE.ComponentName, idx, 6))));
        }
    }
}
