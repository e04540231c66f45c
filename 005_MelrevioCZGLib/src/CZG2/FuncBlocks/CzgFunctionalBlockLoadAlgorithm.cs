/*
 * Loads the functional block list from ETAL sections in stages. CreateElements builds each block
 * from the library block named by element parameter 1, which also builds that block's logic
 * elements from the library settings. LoadElementData then reads the version, library block,
 * protect group and names. The protect groups must already have their elements created, because
 * they are looked up by index. The separate FunctionalBlockLE section is read last; its records
 * are matched by position to the logic elements of all blocks, flattened in block order.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.Logic;
using Melrevio.CZGLib.LZG2.FuncBlocks;
using Melrevio.CZGLib.ETAL;
using Syrotec.AltFXtension;

namespace Melrevio.CZGLib.CZG2.FuncBlocks
{
    class CzgFunctionalBlockLoadAlgorithm : CzgElementListComponentLoadAlgorithm2<CzgFunctionalBlockList, CzgFunctionalBlock>
    {
        protected override void CreateElements(IETALSectionReader componentReader, CzgFunctionalBlockList component)
        {
            // Element numbers in the section are 1-based, so element i+1 is read for loop index i.
            int elementCount = componentReader.GetElementsCount();
            LzgFunctionalBlocksList list = component.Owner.LZGConfig.FunctionalBlocksList;
            for (int i = 0; i < elementCount; i++)
            {
                int elementNumber = i + 1;

                IETALElementReader elementReader = componentReader.Element(elementNumber);
                // The file stores a 1-based library index. A stored 3 selects list[2], while a
                // stored 0 or a missing value (default 0) becomes -1 and is rejected as not set.
                int funcBlockNumber = elementReader.Parameter(1).AsInt(0) - 1;
                if(funcBlockNumber < 0)
                    throw new CZGFileIO.CzgElementParameterLoadException(elementReader, 1, Properties.Resources.NotSetLibFuncBlock);
                // An index at or beyond the library list's count gets a separate out-of-range
                // error.
                if (!(funcBlockNumber < list.Count))
                    throw new CZGFileIO.CzgElementParameterOutOfRangeLoadExcepton(elementReader, 1, Properties.Resources.NotFoundLibFuncBlock);

                // The block's constructor creates its logic elements here, so their count per
                // block is fixed before the FunctionalBlockLE section is read.
                CzgFunctionalBlock czgFunctionalBlock = new CzgFunctionalBlock(list[funcBlockNumber]);
                component.Add(czgFunctionalBlock);
            }
        }

        protected override void LoadElementData(IETALElementReader elementReader, CzgFunctionalBlock element)
        {
            element.Version = elementReader.Parameter(0)
                .AsString();
            // Parameter 1 is read again with the same minus-one conversion to reassign the library
            // block.
            element.LzgFB = element.Owner.Owner.LZGConfig.FunctionalBlocksList.ToList().ItemAtOrDefault(
                elementReader.Parameter(1).AsInt(0) - 1);
            // ElementAtOrDefault returns null for a stored 0 (index -1) or an index past the end,
            // so the block ends up with no protect group.
            element.ProtectGroup = element.Owner.Owner.ProtectGroupList.ElementAtOrDefault(
                elementReader.Parameter(2).AsInt(0) - 1);
            // Parameters 3 to 5 are not read for blocks; 6 and 7 hold the Russian and English
            // names.
            element.Name_Param.Ru = elementReader.Parameter(6).AsString();
            element.Name_Param.En = elementReader.Parameter(7).AsString();
        }


        protected override void DefineComponentsRequiredForLoad(
            CzgConfig2 czgConfig, CzgComponentLoadAlgorithmBase<CzgFunctionalBlockList, CzgConfig2>.IRequiredComponentForLoadAccepter required)
        {
            base.DefineComponentsRequiredForLoad(czgConfig, required);

            // Needed because LoadElementData looks up protect groups by index in ProtectGroupList.
            required.ComponentWithState(czgConfig.ProtectGroupList, CzgComponentLoadState.ElementsCreated);
        }

        #region LogicElements
        protected string SectionFuncBlockLE = "FunctionalBlockLE";

        protected override void LoadElementsFromAdditionalComponents(IETALReader czgLoader, CzgFunctionalBlockList component)
        {
            base.LoadElementsFromAdditionalComponents(czgLoader, component);
            LoadLogicElements(czgLoader.Section(SectionFuncBlockLE), component);
        }
        protected virtual void LoadLogicElements(IETALSectionReader componentReader, CzgFunctionalBlockList funcBlockList)
        {
            if (componentReader == null) throw new ArgumentNullException("componentReader");
            if (funcBlockList == null) throw new ArgumentNullException("funcBlockList");

            int indexLE = 0;
            // Flattened in block order, the same order the save algorithm uses for keys
            // (BaseLogicElementIndex + Index + 1). Record n therefore maps to logicElements[n-1],
            // and the section must hold no more records than this list has entries.
            List<CzgFunctionalBlockLogicElement> logicElements = funcBlockList.SelectMany(db => db.LogicElements).ToList();
            // indexLE is captured by the lambda and increases once per record, so it stays one
            // behind the 1-based record number.
            1.UpTo(componentReader.GetElementsCount())
                .Select(componentReader.Element)
                .Each(elementReader => LoadLogicElement(logicElements, indexLE++, elementReader));
        }
        protected virtual void LoadLogicElement(List<CzgFunctionalBlockLogicElement> logicElements, int indexLE, IETALElementReader elementReader)
        {
            // A null logic element leaves the record unread, but the position still advances, so
            // later records keep their match.
            if (logicElements[indexLE].LogicElement != null)
            {
                // The logic element takes the protect group of the block it belongs to.
                if(logicElements[indexLE].FB != null)
                    logicElements[indexLE].LogicElement.LinkedProtectGroup = logicElements[indexLE].FB.ProtectGroup;
                logicElements[indexLE].LogicElement.Name_Param.Ru = elementReader.Parameter(1).AsString();
                logicElements[indexLE].LogicElement.Name_Param.En = elementReader.Parameter(2).AsString();
                // skip 3 параметр - мин значение уставки
                // skip 4 параметр - макс значение уставки
                // skip 5 параметр - единица измерения уставки
                logicElements[indexLE].ElementType = (LogicalElementType)elementReader.Parameter(6).AsInt();
                logicElements[indexLE].LogicElement.SettingChangeable = elementReader.Parameter(7).AsBool();
                // Parameter 8 holds the setting count and the values follow from parameter 9. With
                // a count of 2, parameters 9 and 10 go into settings 0 and 1.
                int settingCount = elementReader.Parameter(8).AsInt();
                int le = indexLE;
                0.UpTo(settingCount - 1)
                    .Each(index => logicElements[le].LogicElement.SetSetting(
                        index, elementReader.Parameter(9 + index).AsDouble()));
            }
        }
        #endregion
    }
}
