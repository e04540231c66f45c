/*
 * Loads the "SmvBlocksStates" section into a list of SMV block states. Each state has a data name,
 * Russian and English names and a group; newer configurations also give it a type and a display
 * flag. What Load reads depends on the owning configuration's version, so Owner and its LZGVersion
 * must be set before Load runs.
 */
using System;
using System.Linq;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG;

namespace Melrevio.CZGLib.LZG2
{
    [Serializable]
    public class LzgSmvBlockStatesList : LzgElementListComponent2<LzgSmvBlockStates>
    {
        private const string _componentName = "SmvBlocksStates";

        public override string ComponentName
        {
            get
            {
                return _componentName;
            }
        }

        public LzgSmvBlockStatesList(LzgConfig2 owner) : base(owner)
        {
        }

        internal void Load(IETALReader lzgLoader)
        {
            int listElementsCount = lzgLoader.GetElementsCount(ComponentName);

            var need411 = (Owner.LZGVersion >= (CZGVersion)"4.1.0.9")
                   && (Owner.LZGVersion != (CZGVersion)"5.0.0.0")
                   && (Owner.LZGVersion != (CZGVersion)"5.0.0.1");

            foreach (int ChannelIndex in Enumerable.Range(1, listElementsCount))
            {
                LzgSmvBlockStates lzgElement = new LzgSmvBlockStates();
                Add(lzgElement);

                // Parameter 1 is the Russian name and parameter 2 the English name, while
                // parameter 0, read next, is the data name.
                lzgElement.Name_Param.Ru = lzgLoader.ReadElementParameterAsString(ComponentName, ChannelIndex, 1);
                lzgElement.Name_Param.En = lzgLoader.ReadElementParameterAsString(ComponentName, ChannelIndex, 2);
                lzgElement.DataName = lzgLoader.ReadElementParameterAsString(ComponentName, ChannelIndex, 0);
                lzgElement.Group = lzgLoader.ReadElementParameterAsInt(ComponentName, ChannelIndex, 3);
                if (Owner.LZGVersion >= (CZGVersion)"4.1.0.5")
                {
                    lzgElement.Type = lzgLoader.ReadElementParameterAsInt(ComponentName, ChannelIndex, 4);
                    lzgElement.ShowInArm = lzgLoader.ReadElementParameterAsBool(ComponentName, ChannelIndex, 5);
                    if (need411)
                        lzgLoader.ReadElementNamedParameterFromResource(ComponentName, ChannelIndex, 1, "", lzgElement.Name_Param);
                }
            }
        }
    }

    [Serializable]
    public class LzgSmvBlockStates : LzgElement<LzgSmvBlockStatesList>, ISmvBlockStates
    {
        public string DataName { get; set; }

        public int Group { get; set; }

        public int Type { get; set; }

        public bool ShowInArm { get; set; }
    }
}
