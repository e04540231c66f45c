/*
 * Binds the generic child-element container and child bases to CzgFunctionalBlock, and defines the
 * list of logic elements a block owns. The list constructor reads the owning block's library block
 * (LzgFB) and creates one CzgFunctionalBlockLogicElement per library setting, in setting order.
 * Each element builds a CzgLogicElement2 from the numeric code of the setting's element type. It
 * then copies the setting's names, descriptions, editability and parameter values into that logic
 * element and registers it as its own child. The load algorithms later find these elements by
 * their position in this list, so the list's order matters.
 */
using System;

using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.LZG2.FuncBlocks;
using Melrevio.CZGLib.CZG2.Logic;

namespace Melrevio.CZGLib.CZG2.FuncBlocks
{
    [Serializable]
    public class CzgFuncBlockChildElementsContainer<TItem> : CzgChildElementsContainerBase<CzgFunctionalBlock, TItem>
        where TItem : CZGObject, ICzgChildElement<CzgFunctionalBlock>
    {
        public CzgFuncBlockChildElementsContainer(CzgFunctionalBlock owner)
            : base(owner)
        {
        }
    }

    [Serializable]
    public class CzgFuncBlockChildElement<TContainer> : CzgChildElementBase<CzgFunctionalBlock, TContainer>
        where TContainer : CZGObject, ICzgChildElementsContainer<CzgFunctionalBlock>
    {
        /// <summary>
        /// Parent is the block that owns the container this element sits in.
        /// </summary>
        public CzgFunctionalBlock FuncBlock { get { return Parent; } }
    }

    [Serializable]
    public class CzgFunctionalBlockLogicElementList : CzgFuncBlockChildElementsContainer<CzgFunctionalBlockLogicElement>
    {
        public CzgFunctionalBlockLogicElementList(CzgFunctionalBlock owner)
            : base(owner)
        {
            // With no owner or no library block the list stays empty; otherwise its length equals
            // the library block's setting count.
            if (owner != null && owner.LzgFB != null)
                foreach (var setting in owner.LzgFB.Settings)
                    Add(new CzgFunctionalBlockLogicElement(this, setting));
        }
    }

    [Serializable]
    public class CzgFunctionalBlockLogicElement : CzgFuncBlockChildElement<CzgFunctionalBlockLogicElementList>
    {
        ICzgParameter<CzgFunctionalBlock> FB_Param;
        public CzgFunctionalBlock FB
        {
            get { return GetCzgParameterValue(FB_Param); }
            set { SetCzgParameterValue(FB_Param, value); }
        }
        /// <summary>
        /// The owning block's position is written 1-based, with 0 meaning no block, e.g. a block at
        /// Index 2 is saved as 3.
        /// </summary>
        public int CzgBlockIndexForSaving { get { return FB != null ? FB.Index + 1 : 0; } }

        ICzgParameter<LogicalElementType> ElementType_Param;
        public LogicalElementType ElementType
        {
            get { return GetCzgParameterValue(ElementType_Param); }
            set { SetCzgParameterValue(ElementType_Param, value); }
        }

        ICzgParameter<CzgLogicElement2> LogicElement_Param;
        public CzgLogicElement2 LogicElement
        {
            get { return GetCzgParameterValue(LogicElement_Param); }
            private set { SetCzgParameterValue(LogicElement_Param, value); }
        }

        public CzgFunctionalBlockLogicElement(CzgFunctionalBlockLogicElementList owner, LzgFBSetting setting)
        {
            Owner = owner;
            FB_Param = CreateCzgParameter<CzgFunctionalBlock>();
            ElementType_Param = CreateCzgParameter<LogicalElementType>();

            if (setting != null)
            {
                // owner.Parent is the functional block that owns the list, so this element points
                // back to the block it was built for.
                FB = owner.Parent;
                ElementType = setting.ElementType;
                LogicElement_Param = CreateCzgParameter<CzgLogicElement2>();
                // The logic element is chosen by the integer value of ElementType;
                // LogicElement_Param exists only on this path, where a setting was given.
                LogicElement = CzgLogicElementsList2.CreateLogicElementByCode(((int)ElementType));

                // If no logic element exists for that code, the constructor returns here, before
                // the parent registration and AcceptChanges below.
                if (LogicElement == null)
                    return;

                LogicElement.Name_Param.Ru = setting.Name_Param.Ru;
                LogicElement.Name_Param.En = setting.Name_Param.En;
                LogicElement.Name_Param.Es = setting.Name_Param.Es;
                LogicElement.Belonging = Belonging.RPA;
                LogicElement.Descriprion_Param.Ru = setting.Description_Param.Ru;
                LogicElement.Descriprion_Param.En = setting.Description_Param.En;
                LogicElement.Descriprion_Param.Es = setting.Description_Param.Es;
                // Both flags follow the same IsEditable value of the setting.
                LogicElement.SettingChangeable = setting.IsEditable;
                LogicElement.SettingVisible = setting.IsEditable;
                // Values go in by position: the k-th setting parameter becomes setting k, starting
                // at 0.
                int i = 0;
                foreach (var param in setting.Parameters)
                {
                    LogicElement.SetSetting(i++, param.Value);
                }

                LogicElement.Category = LogicElementCategory.FunctionalBlock;

                // Set parents
                var childCollection = new CzgChildObjectList<CzgLogicElement2>(this);
                childCollection.Add(LogicElement);
                // The one-item list is the child entity; it is built with this element, so the
                // logic element is registered under this element.
                RegisterChildEntity(childCollection);
            }

            // Placed after every assignment above, so it runs on the fully initialised state.
            AcceptChanges();
        }
    }
}
