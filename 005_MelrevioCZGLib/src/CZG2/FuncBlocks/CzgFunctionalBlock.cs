/*
 * Represents one functional block in a configuration, built from a library block
 * (LzgFunctionalBlock). It holds a version, a multilingual name, a protect group and a visibility
 * flag as change-tracked parameters. On construction it copies the library block's version and
 * names and builds its logic-element list from the library block's settings. The *IndexForSaving
 * properties turn references into 1-based numbers with 0 for none. BaseLogicElementIndex tells
 * where this block's logic elements start in the flat list of all blocks' logic elements, and the
 * save algorithm uses it to key records.
 */
using System;

using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.Protects;
using Melrevio.CZGLib.LZG2.FuncBlocks;


namespace Melrevio.CZGLib.CZG2.FuncBlocks
{
    [Serializable]
    public class CzgFunctionalBlock : CZGElement<CzgFunctionalBlockList>
    {
        public LangStringParameter Name_Param { get; set; }
        public String Name
        {
            get { return GetCzgParameterValue(Name_Param); }
            set { SetCzgParameterValue(Name_Param, value); }
        }

        ICzgParameter<String> Version_Param;
        public String Version
        {
            get { return GetCzgParameterValue(Version_Param); }
            set { SetCzgParameterValue(Version_Param, value); }
        }

        ICzgParameter<LzgFunctionalBlock> LzgFB_Param;
        public LzgFunctionalBlock LzgFB
        {
            get { return GetCzgParameterValue(LzgFB_Param); }
            set { SetCzgParameterValue(LzgFB_Param, value); }
        }
        /// <summary>
        /// 1-based library index, 0 when no library block is set; the loader subtracts 1 again.
        /// </summary>
        public int LzgBlockIndexForSaving { get { return LzgFB != null ? LzgFB.Index + 1 : 0; } }

        ICzgParameter<CzgProtectGroup> ProtectGroup_Param;
        public CzgProtectGroup ProtectGroup
        {
            get { return GetCzgParameterValue(ProtectGroup_Param); }
            set { SetCzgParameterValue(ProtectGroup_Param, value); }
        }
        /// <summary>
        /// Same 1-based scheme, 0 when no protect group is set.
        /// </summary>
        public int ProtectGroupIndexForSaving { get { return ProtectGroup != null ? ProtectGroup.Index + 1 : 0; } }

        public CzgFunctionalBlockLogicElementList LogicElements { get; set; }
        /// <summary>
        /// Counts the logic elements of all blocks that come before this one in Owner. E.g. with
        /// earlier blocks holding 2 and 3 elements, the third block returns 5. It returns -1 when
        /// Owner is empty. The block must be in Owner, because the walk stops only when it reaches
        /// this.
        /// </summary>
        public int BaseLogicElementIndex
        {
            get
            {
                if (Owner.Count > 0)
                {
                    int index = 0;
                    int baseFuncBlocksLogicElementsCount = 0;
                    while (Owner[index] != this)
                    {
                        baseFuncBlocksLogicElementsCount += Owner[index].LogicElements.Count;
                        index++;
                    }
                    return baseFuncBlocksLogicElementsCount;
                }
                return -1;
            }
        }

        public CzgFunctionalBlock(LzgFunctionalBlock lzgFunctionalBlock)
            : base()
        {
            // Created before the logic-element list at the registration below, because the list's
            // constructor reads LzgFB through this parameter.
            LzgFB_Param = CreateCzgParameter<LzgFunctionalBlock>(lzgFunctionalBlock);

            Name_Param = CreateLangStringParameter(string.Empty, string.Empty, string.Empty, OnNameChanged);
            Version_Param = CreateCzgParameter<String>();
            ProtectGroup_Param = CreateCzgParameter<CzgProtectGroup>();
            // The block starts out visible.
            SettingVisible_Param = CreateCzgParameter<bool>(true);


            // A null library block gives an empty logic-element list.
            RegisterChildEntities(
                LogicElements = new CzgFunctionalBlockLogicElementList(this));

            // Without a library block, the version stays unset and the names stay empty strings.
            if (lzgFunctionalBlock != null)
            {
                Version = lzgFunctionalBlock.Version;
                Name_Param.Ru = lzgFunctionalBlock.Name_Param.Ru;
                Name_Param.En = lzgFunctionalBlock.Name_Param.En;
                Name_Param.Es = lzgFunctionalBlock.Name_Param.Es;
            }
        }

        public ICzgParameter<bool> SettingVisible_Param
        {
            get;
            private set;
        }

        public bool SettingVisible
        {
            get { return GetCzgParameterValue(SettingVisible_Param); }
            set { SetCzgParameterValue(SettingVisible_Param, value); }
        }
    }
}
