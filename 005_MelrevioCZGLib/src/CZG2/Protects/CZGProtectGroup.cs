using System;
using System.Collections.Generic;
using System.Linq;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.CZGFileIO;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2.Protects
{
    [Serializable]
    public class CzgProtectGroupList : CzgElementListComponent2<CzgProtectGroup>
    {
        /// <summary>
        /// Fixed component name reported to the base list component; it is the same for every
        /// instance.
        /// </summary>
        public override string ComponentName
        {
            get { return "ProtectionGroup"; }
        }

        #region События

        /// <summary>
        /// Each event starts with an empty handler, so raising it needs no null check, and its
        /// backing field is excluded from serialization so subscribers are not serialized with the
        /// list.
        /// </summary>
        [field: NonSerialized()]
        public event EventHandler<CZG.CzgElementEventArgs<CzgProtectGroup>> ProtectGroupAdded = (a, b) => { };

        /// <summary>
        /// Runs the base bookkeeping first, then raises ProtectGroupAdded with the added group.
        /// </summary>
        protected override void OnElementAdded(CzgProtectGroup element)
        {
            base.OnElementAdded(element);
            ProtectGroupAdded(this, new CZG.CzgElementEventArgs<CzgProtectGroup>(element));
        }

        [field: NonSerialized()]
        public event EventHandler<CZG.CzgElementEventArgs<CzgProtectGroup>> ProtectGroupRemoved = (a, b) => { };

        /// <summary>
        /// Runs the base bookkeeping first, then raises ProtectGroupRemoved with the removed group.
        /// </summary>
        protected override void OnElementRemoved(CzgProtectGroup element)
        {
            base.OnElementRemoved(element);
            ProtectGroupRemoved(this, new CZG.CzgElementEventArgs<CzgProtectGroup>(element));
        }

        [field: NonSerialized()]
        public event EventHandler<CZG.CzgElementEventArgs<CzgProtectGroup>> ProtectGroupElementNameChanged = (a, b) => { };

        /// <summary>
        /// The element is cast with as, so the event args carry the element only when it is a
        /// CzgProtectGroup.
        /// </summary>
        protected internal override void OnElementNameChanged(CZG.ICzgElement element)
        {
            base.OnElementNameChanged(element);
            ProtectGroupElementNameChanged(this, new CZG.CzgElementEventArgs<CzgProtectGroup>(element as CzgProtectGroup));
        }

        #endregion

        #region Конструкторы

        public CzgProtectGroupList(CzgConfig2 owner) : base(owner)
        {
        }

        #endregion
        
        /// <summary>
        /// These wrappers narrow the base list operations to the CzgProtectGroup type.
        /// </summary>
        public void Add(CzgProtectGroup protectGroup)
        {
            base.Add(protectGroup);
        }

        public void Remove(CzgProtectGroup protectGroup)
        {
            base.Remove(protectGroup);
        }

        public void MoveTo(int index, CzgProtectGroup protectGroup)
        {
            base.MoveTo(index, protectGroup);
        }

        public void Insert(int index, CzgProtectGroup protectGroup)
        {
            base.Insert(index, protectGroup);
        }
    }

    [Serializable]
    public class CzgProtectGroup : CZG.CZGElement<CzgProtectGroupList>
    {
        /// <summary>
        /// Holds references to protects owned by the configuration's protect list; the saver writes
        /// each one by its Index, so an entry must belong to that list for its number to reload as
        /// the same protect.
        /// </summary>
        public CZG.CzgList<CzgProtect2> Protects { get; private set; }

        public CZG.LangStringParameter Name_Param { get; set; }

        /// <summary>
        /// Reads and writes the current value of Name_Param; the load algorithm sets the Ru and En
        /// values separately.
        /// </summary>
        public string Name
        {
            get { return GetCzgParameterValue(Name_Param); }
            set { SetCzgParameterValue(Name_Param, value); }
        }

        #region Конструкторы

        public CzgProtectGroup()
        {
            // The name starts empty in all languages, and OnNameChanged is passed as the change
            // callback.
            Name_Param = CreateLangStringParameter(string.Empty, string.Empty, string.Empty, OnNameChanged);

            // Protects is created with this group as its owner and registered as a child entity.
            RegisterChildEntity(Protects = new CZG.CzgList<CzgProtect2>(this));
        }

        #endregion
    }

    class CZGProtectGroupLoadAlgorithm_4_3_0_0 : CzgElementListComponentLoadAlgorithm2<CzgProtectGroupList, CzgProtectGroup>
    {
        #region Overrides of CzgElementListComponentLoadAlgorithm2<CzgProtectGroupList,CzgProtectGroup>

        /// <summary>
        /// Only creates empty groups, one per stored element, and adds them in order;
        /// LoadElementData fills in their data afterwards.
        /// </summary>
        protected override void CreateElements(IETALSectionReader componentReader, CzgProtectGroupList component)
        {
            for (int i = componentReader.GetElementsCount(), j = 0; j < i; j++)
            {
                CzgProtectGroup czgProtectGroup = new CzgProtectGroup();
                component.Add(czgProtectGroup);
            }
        }

        protected override void LoadElementData(IETALElementReader elementReader, CzgProtectGroup element)
        {
            // Parameter 0 holds the Russian name and parameter 1 the English name, matching the
            // order the saver writes.
            element.Name_Param.Ru = elementReader.Parameter(0).AsString();
            element.Name_Param.En = elementReader.Parameter(1).AsString();

            // Owner.Owner is the configuration, whose protect list resolves the stored protect
            // numbers.
            CzgProtectsList2 protectsList = element.Owner.Owner.ProtectList;

            // Parameter 10 holds the protect count, read as 0 by default, and the protect numbers
            // follow at 11, 12 and so on.
            for (int i = elementReader.Parameter(10).AsInt(0), k = 0; k < i; k++)
            {
                // Stored numbers are one-based and are range-checked against 0 and the protect
                // count; a stored 3 selects protectsList[2], while a stored 0 becomes -1 and is
                // skipped.
                int protectIndex =
                    elementReader.Parameter(11 + k)
                        .WithCheckingInRange(0, protectsList.Count, Properties.Resources.CZGProtectGroupLoadAlgorithm_4_3_0_0_LoadElementData_Не_найдена_защита_для_частотной_группуы_)
                        .AsInt(0) - 1;
                if (protectIndex >= 0) element.Protects.Add(protectsList[protectIndex]);
            }
        }

        #endregion

        protected override void DefineComponentsRequiredForLoad(CzgConfig2 czgConfig,
                                                                CZG.CzgComponentLoadAlgorithmBase<CzgProtectGroupList, CzgConfig2>.IRequiredComponentForLoadAccepter required)
        {
            base.DefineComponentsRequiredForLoad(czgConfig, required);
            // The protect list must reach ElementsCreated before group data loads, because
            // LoadElementData indexes into it.
            required.ComponentWithState(czgConfig.ProtectList, CZG.CzgComponentLoadState.ElementsCreated);
        }
    }

    class CZGProtectGroupLoadAlgorithm_4_5_0_9 : CZGProtectGroupLoadAlgorithm_4_3_0_0
    {
        protected override void LoadElementData(IETALElementReader elementReader, CzgProtectGroup element)
        {
            // After the base has read both names, parameter 0 is passed with Name_Param to
            // ReadNamedParameterFromResource, so this step runs last.
            base.LoadElementData(elementReader, element);
            elementReader.ReadNamedParameterFromResource(0, string.Empty, element.Name_Param);
        }
    }

    class CZGProtectGroupLoadAlgorithm_5_0_0_2 : CZGProtectGroupLoadAlgorithm_4_5_0_9 { }

    class CZGProtectGroupSaveAlgorithm_4_3_0_0 : CZG.CzgElementListComponentSaveAlgorithm<CzgProtectGroupList, CzgProtectGroup>
    {
        #region Overrides of CzgElementListComponentSaveAlgorithm<CzgProtectGroupList,CzgProtectGroup>

        protected override void SaveElementData(IETALElementWriter elementWriter, CzgProtectGroup element)
        {
            IETALWriter etalSaver = elementWriter.DocumentWriter;
            string componentName = elementWriter.SectionName;
            string elementKey = elementWriter.ElementKey;

            // The slot order mirrors the loader: 0 and 1 hold the names, 2 to 9 hold "r", 10 holds
            // the count and 11 onward hold the protects.
            etalSaver.WriteElementParameter(componentName, elementKey, 0, element.Name_Param.Ru);
            etalSaver.WriteElementParameter(componentName, elementKey, 1, element.Name_Param.En);
            etalSaver.WriteElementParameter(componentName, elementKey, 2, "r");
            etalSaver.WriteElementParameter(componentName, elementKey, 3, "r");
            etalSaver.WriteElementParameter(componentName, elementKey, 4, "r");
            etalSaver.WriteElementParameter(componentName, elementKey, 5, "r");
            etalSaver.WriteElementParameter(componentName, elementKey, 6, "r");
            etalSaver.WriteElementParameter(componentName, elementKey, 7, "r");
            etalSaver.WriteElementParameter(componentName, elementKey, 8, "r");
            etalSaver.WriteElementParameter(componentName, elementKey, 9, "r");

            etalSaver.WriteElementParameter(componentName, elementKey, 10, element.Protects.Count);
            int parameterIndex = 11;
            foreach (CzgProtect2 czgProtect in element.Protects)
            {
                // Each protect is written as Index + 1, so a group with protects at indexes 0 and
                // 4 stores 2, 1 and 5 in slots 10 to 12.
                etalSaver.WriteElementParameter(componentName, elementKey, parameterIndex++, czgProtect.Index + 1);
            }
        }

        protected override void AlignParameters(IETALWriter saver, string componentName)
        {
            base.AlignParameters(saver, componentName);

            // Both name columns are left-aligned.
            saver.SetElementParameterAlignment(componentName, 0, ETALParameterAlignment.Left);
            saver.SetElementParameterAlignment(componentName, 1, ETALParameterAlignment.Left);
        }

        #endregion
    }

    class CZGProtectGroupSaveAlgorithm_4_5_0_9 : CZGProtectGroupSaveAlgorithm_4_3_0_0
    {
        protected override void SaveElementData(IETALElementWriter elementWriter, CzgProtectGroup element)
        {
            base.SaveElementData(elementWriter, element);
            // Writes the name through the resource mechanism after the plain name slots.
            elementWriter.WriteNamedParameterToResource(0, element.Name_Param);
        }
    }

    class CZGProtectGroupSaveAlgorithm_5_0_0_2 : CZGProtectGroupSaveAlgorithm_4_5_0_9 { }
}
