/*
 * Reads the RegSSF section of an ETAL reader into a list of LzgRegSsf elements, each with a name
 * and a display flag. Load returns without changes when the section is absent. Otherwise it visits
 * the section's elements by key and adds one LzgRegSsf for each.
 */
using Melrevio.CZGLib.LZG2;
using Melrevio.CZGLib.ETAL;
using Syrotec.AltFXtension;
using System;
using System.Linq;


namespace Melrevio.CZGLib.LZG
{
    [Serializable]
    public class LzgSsfList : LzgElementListComponent<LzgRegSsf>
    {
        public const string _ComponentName = "RegSSF";
        public override string ComponentName { get { return _ComponentName; } }

        public LzgSsfList(LZGConfig owner) : base(owner) { }
        public void Load(IETALReader lzgLoader)
        {
            if (!lzgLoader.SectionExists(ComponentName)) return;

            IETALSectionReader section = lzgLoader.Section(ComponentName);
            1.UpTo(section.GetElementsCount()).Select(sensorKey => section.Element(sensorKey)).Each(element =>
            {
                // Parameter 0 gives the name and parameter 2 gives the display flag; parameter 1
                // is not read here.
                string name = element.ParameterAsString(0);
                LzgRegSsf reg = new LzgRegSsf(name)
                {
                    AllowDisplayInARM = element.ParameterAsBool(2),
                };
                Add(reg);
            });
        }
    }

    [Serializable]
    public class LzgRegSsf : LzgElement
    {
        public bool AllowDisplayInARM { get; set; }

        public LzgRegSsf(string name)
        {
            Name = name;
        }
    }
}
