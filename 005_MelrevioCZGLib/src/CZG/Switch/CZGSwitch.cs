/*
 * Describes one switch with these settings: a bilingual name, an on flag, a resource-calculation
 * flag, four integer durations, a current chain group, a start mode for resource calculation, and
 * two Ktt tables, one for switching off and one for switching on. Its phases are not held here but
 * looked up in the configuration's SwitchPhaseList through Owner.Owner. So phase counting,
 * indexing and enumeration need the switch to sit in a list that has an owner. Setting Current
 * pushes the group's chains into the phases' switch vectors, and ValidationVectorsToCurrent
 * derives Current back from those vectors.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using Melrevio.CZGLib.CZG.Protects;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Chains;
using Melrevio.CZGLib.CZG2.Protects;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG;

namespace Melrevio.CZGLib.CZG.Switch
{
    /// <summary>
    /// Описатель выключателя.
    /// </summary>
    [Serializable]
    public class CZGSwitch : CZGElement<CZGSwitchList>, IEnumerable<CZGSwitchPhase>
    {
        /// <summary>
        /// Имя выключателя.
        /// </summary>
        public LangStringParameter Name_Param { get; set; }

        public string Name
        {
            get { return GetCzgParameterValue(Name_Param); }
            set { SetCzgParameterValue(Name_Param, value); }
        }

        /// <summary>
        /// Включён ли выключатель.
        /// </summary>
        public ICzgParameter<bool> On_Param { get; private set; }

        public bool On
        {
            get { return GetCzgParameterValue(On_Param); }
            set { SetCzgParameterValue(On_Param, value); }
        }

        /// <summary>
        /// Включён ли подсчет ресурса выключателя.
        /// </summary>
        public ICzgParameter<bool> ResourceCalculatingShowing_Param { get; private set; }

        public bool ResourceCalculatingShowing
        {
            get { return GetCzgParameterValue(ResourceCalculatingShowing_Param); }
            set { SetCzgParameterValue(ResourceCalculatingShowing_Param, value); }
        }

        /// <summary>
        /// Длительность, превыщение которой приводит к прекращению 
        /// работы алгоритма оценки коммутационного ресурса выключателя.
        /// </summary>
        public ICzgParameter<int> DT1_Param { get; private set; }

        public int DT1
        {
            get { return DT1_Param.Value; }
            set { SetCzgParameterValue(DT1_Param, value); }
        }

        /// <summary>
        /// Длительность, по истечении которой осуществляется переход алгоритма с этапа II на этап III.
        /// </summary>
        public ICzgParameter<int> DT2_Param { get; private set; }

        public int DT2
        {
            get { return DT2_Param.Value; }
            set { SetCzgParameterValue(DT2_Param, value); }
        }

        /// <summary>
        /// Длительность задержки фиксации расходимости полюсов при отключении выключателя.
        /// </summary>
        public ICzgParameter<int> DT3_Param { get; private set; }

        public int DT3
        {
            get { return DT3_Param.Value; }
            set { SetCzgParameterValue(DT3_Param, value); }
        }

        /// <summary>
        /// Длительность задержки фиксации расходимости полюсов
        /// при включении выключателя.
        /// </summary>
        public ICzgParameter<int> DT4_Param { get; private set; }

        public int DT4
        {
            get { return DT4_Param.Value; }
            set { SetCzgParameterValue(DT4_Param, value); }
        }

        /// <summary>
        /// Группа цепей тока выключателя.
        /// </summary>
        public ICzgParameter<CzgChainGroup> Current_Param { get; private set; }

        public CzgChainGroup Current
        {
            get { return GetCzgParameterValue(Current_Param); }
            set
            {
                SetCzgParameterValue(Current_Param, value);
                // After the group is stored, every phase's switch vectors are rebuilt from it;
                // assigning null leaves all phases with empty vectors.
                UpdateSwitchVectors(value);
            }
        }

        /// <summary>
        /// Определяет способ запуска подсчёта ресурса выключателя.
        /// </summary>
        public ICzgParameter<StartResourceCalcType> StartResourceCalcMode_Param { get; private set; }

        public StartResourceCalcType StartResourceCalcMode
        {
            get { return GetCzgParameterValue(StartResourceCalcMode_Param); }
            set { SetCzgParameterValue(StartResourceCalcMode_Param, value); }
        }

        /// <summary>
        /// Устанока Ктт. Вариант на отключение.
        /// </summary>
        public CZGSwitchTable SwitchTableOff { get; private set; }

        /// <summary>
        /// Устанока Ктт. Вариант на включение.
        /// </summary>
        public CZGSwitchTable SwitchTableOn { get; private set; }

        /// <summary>
        /// Количество фаз, имеющееся в описании выключателя.
        /// </summary>
        public int PhaseCount
        {
            get
            {
                // Counts this switch's phases in the configuration's phase list, dereferencing
                // Owner.Owner, so a switch with no owner throws here.
                var list = Owner.Owner.SwitchPhaseList;
                return list.GetSwitchPhaseCount(this);
            }
        }

        /// <summary>
        /// Получение описания фазы с определенным индексом.
        /// </summary>
        /// <param name="phaseIndex">Индекс описателя фазы в данном выключателе.</param>
        /// <returns>Описание фазы.</returns>
        public CZGSwitchPhase this[int phaseIndex]
        {
            get { return GetPhase(phaseIndex); }
        }

        public double TransformationKoeff
        {
            get
            {
                // Takes the Transformation of the first phase's first switch vector. With no
                // owner, no phases, no vectors or a null first vector, it falls back to 1. The
                // Owner check comes first because enumerating phases dereferences Owner.Owner.
                if (Owner != null)
                {
                    var phase = this.FirstOrDefault();
                    if (phase != null && phase.SwitchVectors.Any())
                    {
                        var input = phase.SwitchVectors[0];
                        if (input != null)
                            return input.Transformation;
                    }
                }

                return 1;
            }
        }

        #region Implementation of IEnumerable

        public IEnumerator<CZGSwitchPhase> GetEnumerator()
        {
            // PhaseCount is re-read on each pass, and each phase is fetched by index from the
            // configuration's phase list.
            for (int i = 0; i < PhaseCount; i++) yield return GetPhase(i);
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        #endregion

        /// <summary>
        /// Конструктор выключателя.
        /// </summary>
        /// <param name="owner">Список выключателей, которому принадлежит выключатель.</param>
        public CZGSwitch(CZGSwitchList owner)
            : base(owner)
        {
            Name_Param = CreateLangStringParameter("", "", "", OnNameChanged);
            On_Param = CreateCzgParameter<bool>();
            ResourceCalculatingShowing_Param = CreateCzgParameter(false);

            // If the owning configuration is a CzgConfig2 with merged switch resource, DT1 and DT2
            // start from the default values of SwitchResurs5 and SwitchResurs6, converted to int
            // with the current culture. Otherwise they start at 1500 and 20. owner must not be
            // null, since owner.Owner is read here.
            var czgConfig2 = owner.Owner as CzgConfig2;
            if (czgConfig2 != null && czgConfig2.SwitchControls.IsMergeSwitchResource)
            {
                DT1_Param = CreateCzgParameter(Convert.ToInt32(czgConfig2.LZGConfig.LimitsList.SwitchResurs5.DefaultValue, CultureInfo.CurrentCulture));
                DT2_Param = CreateCzgParameter(Convert.ToInt32(czgConfig2.LZGConfig.LimitsList.SwitchResurs6.DefaultValue, CultureInfo.CurrentCulture));
            }
            else
            {
                DT1_Param = CreateCzgParameter(1500);
                DT2_Param = CreateCzgParameter(20);
            }

            DT3_Param = CreateCzgParameter(20);
            DT4_Param = CreateCzgParameter(20);
            Current_Param = CreateCzgParameter<CzgChainGroup>();
            StartResourceCalcMode_Param = CreateCzgParameter(StartResourceCalcType.ByControlSignal);

            // Both tables are created with this switch as owner, so their edits call back
            // OnTablesChanged.
            RegisterChildEntities(new CzgEntity[]
            {
                SwitchTableOff = new CZGSwitchTable(this),
                SwitchTableOn = new CZGSwitchTable(this)
            });
        }

        public CZGSwitchPhase GetPhase(int phaseIndex)
        {
            var list = Owner.Owner.SwitchPhaseList;
            // Returns null when the configuration has no phase list; otherwise the phase list
            // resolves phaseIndex among this switch's phases.
            return list == null ? null : list.GetSwitchPhase(this, phaseIndex);
        }

        public CZGSwitchTable GetSwitchTable(SwitchTableInfoType switchTableType)
        {
            // Off selects the tripping table; any other value selects the closing table.
            return switchTableType == SwitchTableInfoType.Off ? SwitchTableOff : SwitchTableOn;
        }

        public IEnumerable<CZGSwitchPhase> Phases
        {
            get
            {
                var list = Owner.Owner.SwitchPhaseList;
                // Filters the whole phase list by owning switch and keeps phase-list order; the
                // query is lazy, so it reflects later changes to the list.
                return list.Where(item => item.OwningSwitch == this);
            }
        }

        public int IndexOf(CZGSwitchPhase switchPhase)
        {
            var list = Owner.Owner.SwitchPhaseList;
            return list.GetIndexOfSwitchPhase(this, switchPhase);
        }

        public SwitchResourceType ResourceType
        {
            get
            {
                // Resource counting outranks On: On false with counting set still reads as
                // Switching. On alone gives Mechanical, and neither gives None.
                if (ResourceCalculatingShowing)
                    return SwitchResourceType.Switching;
                return On ? SwitchResourceType.Mechanical : SwitchResourceType.None;
            }
            set
            {
                // None clears both flags and leaves the start mode. Mechanical turns On, clears
                // counting and forces start by change of position. Switching sets both flags and
                // keeps the current start mode. Reading the property back after any of these
                // returns the value just set.
                if (value == SwitchResourceType.None)
                {
                    On = false;
                    ResourceCalculatingShowing = false;
                }
                else
                {
                    if (value == SwitchResourceType.Mechanical)
                    {
                        On = true;
                        ResourceCalculatingShowing = false;
                        StartResourceCalcMode = StartResourceCalcType.ByChangeOfPosition;
                    }
                    else
                    {
                        On = true;
                        ResourceCalculatingShowing = true;
                    }
                }
            }
        }

        public void ValidationVectorsToCurrent()
        {
            // Current becomes the shared chain group only under these conditions: there are
            // exactly three phases, each has exactly one switch vector, all three vectors are in
            // the configuration's ChainList, they share one ChainGroup, and that group's sensor
            // input type is Current. Otherwise Current becomes null. The assignment goes through
            // the Current setter, so vectors are then rebuilt. On success phase i gets group chain
            // i; on failure every phase's vectors are cleared. The casts need a CzgConfig2 owner
            // and CzgChain2 vectors.
            var foundChains = ((CzgConfig2)Owner.Owner).ChainList.ToList();

            Current =
                 (PhaseCount == 3
                       && GetPhase(0).SwitchVectors.Count == 1
                       && GetPhase(1).SwitchVectors.Count == 1
                       && GetPhase(2).SwitchVectors.Count == 1
                       && foundChains.Contains<ICzgProtectInputBinding>(GetPhase(0).SwitchVectors[0])
                       && foundChains.Contains<ICzgProtectInputBinding>(GetPhase(1).SwitchVectors[0])
                       && foundChains.Contains<ICzgProtectInputBinding>(GetPhase(2).SwitchVectors[0])
                       && ((CzgChain2)GetPhase(0).SwitchVectors[0]).ChainGroup == ((CzgChain2)GetPhase(1).SwitchVectors[0]).ChainGroup
                       && ((CzgChain2)GetPhase(1).SwitchVectors[0]).ChainGroup == ((CzgChain2)GetPhase(2).SwitchVectors[0]).ChainGroup
                       && ((CzgChain2)GetPhase(1).SwitchVectors[0]).ChainGroup.SensorInputType == SensorInputType.Current)
                     ? ((CzgChain2)GetPhase(0).SwitchVectors[0]).ChainGroup
                     : null;
        }

        public void UpdateSwitchVectors(CzgChainGroup group)
        {
            // Each phase's vectors are cleared, then phase i receives chain i if the group has
            // one. For example, a group of two chains on a three-phase switch fills phases 0 and 1
            // and leaves phase 2 empty. Chains beyond PhaseCount are ignored.
            for (int i = 0; i < PhaseCount; i++)
            {
                GetPhase(i).SwitchVectors.Clear();

                if (group != null && group.Chains.Count > i)
                    GetPhase(i).SwitchVectors.Add(group.Chains[i]);
            }
        }

        public void ResetAtMergeSwitch()
        {
            // DT1 and DT2 drop to zero, while DT3 and DT4 return to the constructor default of 20.
            DT1 = 0;
            DT2 = 0;
            DT3 = 20;
            DT4 = 20;
        }

        internal void OnTablesChanged()
        {
            // The tables call this when edited; without an owner the change is not reported.
            if (Owner != null)
                Owner.OnSwitchTablesChanged(this);
        }

        public override string GetPath()
        {
            // The path is just the switch name, with no owner prefix.
            return Name;
        }
    }
}
