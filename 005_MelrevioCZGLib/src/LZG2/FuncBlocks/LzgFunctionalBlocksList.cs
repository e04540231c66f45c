/*
 * Reads every element of the LibFunctionalBlock section into LzgFunctionalBlock items. References
 * are resolved against lists the Owner already holds, such as logic functions and temp buffer
 * elements. Inputs, outputs and settings are loaded from further sections named in the element.
 * Owner.LogicFuncsList, Owner.TempBufferLE and Owner.UnitList must be filled before Load runs,
 * because stored numbers index them directly.
 */
using System;
using System.Linq;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG.Units;

namespace Melrevio.CZGLib.LZG2.FuncBlocks
{
    [Serializable]
    public class LzgFunctionalBlocksList : LzgElementListComponent2<LzgFunctionalBlock>
    {
        public override string ComponentName
        {
            get
            {
                return "LibFunctionalBlock";
            }
        }

        public LzgFunctionalBlocksList(LzgConfig2 owner)
            : base(owner)
        {
        }

        internal void Load(IETALReader lzgLoader)
        {
            IETALSectionReader section = lzgLoader.Section(ComponentName);
            bool loadLangStringsFromResources = Owner.LZGVersion >= "4.1.0.9" && Owner.LZGVersion != "5.0.0.0" && Owner.LZGVersion != "5.0.0.1";

            foreach (IETALElementReader element in Enumerable.Range(1, section.GetElementsCount()).Select(section.Element))
            {
                var item = new LzgFunctionalBlock();
                this.Add(item);

                item.Version = element.Parameter(0).AsString();
                item.Belonging = Owner.LZGVersion >= "4.1.1.1" ?
                    (LogicBelonging)element.Parameter(1).AsInt(1) :
                    LogicBelonging.All;

                // With resources, parameters 2 and 4 key the two name lookups; otherwise
                // parameters 2 to 5 hold Ru name, En name, Ru FSName and En FSName directly.
                if (loadLangStringsFromResources)
                {
                    lzgLoader.ReadElementNamedParameterFromResource(ComponentName, element.ElementKey, 2, string.Empty, item.Name_Param);
                    lzgLoader.ReadElementNamedParameterFromResource(ComponentName, element.ElementKey, 4, string.Empty, item.FSName_Param);
                }
                else
                {
                    item.Name_Param.Ru = element.Parameter(2).AsString();
                    item.Name_Param.En = element.Parameter(3).AsString();
                    item.FSName_Param.Ru = element.Parameter(4).AsString();
                    item.FSName_Param.En = element.Parameter(5).AsString();
                }

                // Stored references are 1-based: a stored 1 selects LogicFuncsList[0]. Parameters
                // 7, 9 and 11 are not read here.
                item.LogicFunc = Owner.LogicFuncsList[element.Parameter(6).AsInt() - 1];
                // Inputs and outputs each come from a separate section whose name is stored in
                // parameters 8 and 10.
                item.Inputs = LzgBaseSectionList.LoadSectionList(Owner, element.Parameter(8).AsString(), lzgLoader);
                item.Outputs = LzgBaseSectionList.LoadSectionList(Owner, element.Parameter(10).AsString(), lzgLoader);
                // The settings section name comes from parameter 12; an empty name yields an empty
                // settings list, because Load returns early.
                item.Settings = new LzgFBSettingsList(Owner, element.Parameter(12).AsString());
                item.Settings.Load(lzgLoader);
                item.TempBuffer = Owner.TempBufferLE[element.Parameter(13).AsInt() - 1];
                item.TempBufferSize = element.Parameter(14).AsInt();
                item.RomBufferSize = element.Parameter(15).AsInt();
            }
        }
    }
}
