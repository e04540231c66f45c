/*
 * Builds the registrator mask as a list of registrator groups, one for each group described by the
 * LZG configuration, choosing a concrete group class by group name. Groups are looked up by
 * ordinal name match, and enabled groups are projected into single-member
 * GroupsOfRegistratorGroups wrappers that flatten events across groups. The slice-size properties
 * turn the groups' 32-bit mask word counts into sizes by multiplying by four, except for older LZG
 * versions, where the size comes from a fixed table keyed by the register version.
 */
using System.Collections.Generic;
using System.Linq;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.LZG.Registrator;

namespace Melrevio.CZGLib.CZG.Registrator
{
    /// <summary>
    /// Имитомаска регистратора.
    /// </summary>
    [System.Serializable]
    public class CZGRegistrator : CZGElementListComponent<CZGRegistratorGroup>
    {
        /// <summary>
        /// Component name returned by ComponentName.
        /// </summary>
        public const string _ComponentName = "RegMask";

        /// <inheritdoc />
        public override string ComponentName
        {
            get { return _ComponentName; }
        }

        #region Индексатор

        /// <summary>
        /// Получить группу регистратора по имени.
        /// </summary>
        /// <param name="name"> Имя группы регистратора. </param>
        /// <returns> Группа регистратора с заданным именем. </returns>
        public CZGRegistratorGroup this[string name]
        {
            // Case-sensitive ordinal comparison; returns null when no group has the name, and the
            // first match when names repeat.
            get { return this.FirstOrDefault(regGroup => string.CompareOrdinal(regGroup.Name, name) == 0); }
        }

        #endregion //Индексатор

        /// <summary>
        /// Только разрешенные экземпляры групп.
        /// </summary>
        public IList<CZGRegistratorGroup> EnabledRegistratorGroups
        {
            // Returns a new array snapshot, so later changes to Enabled are not reflected in it.
            get { return this.Where(g => g.Enabled).ToArray(); }
        }

        /// <summary>
        /// Сгруппировать все элементы по имени
        /// </summary>
        public virtual List<GroupsOfRegistratorGroups> GetGroupedRegistratorGroups
        {            
            get
            {
                // Each enabled group gets its own wrapper holding just that group, so no two
                // groups are merged even if their names match.
                return EnabledRegistratorGroups.Select(x=>new GroupsOfRegistratorGroups() { Name = x.Name, CZGRegistratorGroups = new List<CZGRegistratorGroup>() { x} }).ToList();
            }   
        }

        /// <summary>
        /// Имитомаска логики ИМОС.
        /// </summary>
        public CZGRegistratorGroup ImosRegistratorGroup
        {
            // Null if the LZG configuration defined no group named IMOS.
            get { return this["IMOS"]; }
        }

        /// <summary>
        /// Ввод-вывод защит.
        /// </summary>
        public CZGRegistratorGroup ProtectsInOutGroup
        {
            get { return this["InOutProt"]; }
        }

        /// <summary>
        /// Public construction always builds the groups from the LZG configuration.
        /// </summary>
        public CZGRegistrator(CzgConfigBase owner)
            : this(owner, true)
        {
        }

        /// <summary>
        /// Derived classes can pass false to skip creating groups and fill the list themselves.
        /// </summary>
        protected CZGRegistrator(CzgConfigBase owner, bool createGroups)
            : base(owner)
        {
            if (!createGroups)
                return;
            // Groups are added in the order the LZG configuration lists them.
            foreach (var item in Owner.LZGConfig.Registrator)
            {
                CZGRegistratorGroup regGroup;
                // StateDSP and SSF both use the simple group; the other names each have a
                // dedicated class.
                switch (item.Name)
                {
                    case "StateDSP":
                    case "SSF":
                        regGroup = new CZGSimpleRegistratorGroup(this, item);
                        break;
                    case "IMOS":
                        regGroup = new CZGIMOSRegistratorGroup(this, item);
                        break;
                    case "Prc":
                        regGroup = new CZGReceptCircuitRegistratorGroup(this, item);
                        break;
                    case "InOutProt":
                        regGroup = new CZGProtectOnOffRegistratorGroup(this, item);
                        break;
                    case "MatrixOut":
                        regGroup = new CZGMatrixOutRegistratorGroup(this, item); 
                        break;                     
                    default:
                        // Any group name outside the known set stops construction with an
                        // exception.
                        throw new System.InvalidOperationException();
                }

                Add(regGroup);
            }
            // Marks the freshly built group list as the unchanged baseline.
            AcceptChanges();
        }

        /// <summary>
        /// Объем информации режима "Совпадение с тригером"
        /// </summary>
        public int MaxSliceSize
        {
            get
            {
                int size = 0;

                //пересчёт для версий LZG ver. < 4.1.0.0
                if (Owner.LzgVersion < (CZGVersion)"4.1.0.0")
                {
                    // Register versions not listed here leave the size at 0.
                    switch (Owner.RegVersion.ToString())
                    {
                        case "3.0.0.1":
                            size = 256;
                            break;
                        case "3.0.0.2":
                        case "3.0.0.3":
                        case "3.0.0.4":
                            size = 384;
                            break;
                        case "3.0.0.5":
                            size = 944;
                            break;
                        case "3.0.0.6":
                            size = 584;
                            break;
                        case "3.0.0.7":
                        case "3.0.0.8":
                        case "3.0.0.9":
                            size = 596;
                            break;
                        case "3.0.1.0":
                            size = 1596;
                            break;
                    }   
                }
                else
                {                  
                    // Each 32-bit mask word is counted as 4: groups with 3 and 5 words give
                    // (3+5)*4 = 32.
                    size = this.Select(x => x.Mask32Size).Sum() * 4;                    
                }   
                
                return size;
            }
        }

        /// <summary>
        /// Объем записываемой информации о событиях из сети (срез)
        /// </summary>
        public int SliceSize
        {
            get
            {
                int size = 0;


                // Uses Mask32Count rather than Mask32Size and applies to every version: counts of
                // 2 and 4 give 24.
                size = this.Select(x => x.Mask32Count).Sum() * 4;

                return size;
            }
        }
    }

    /// <summary>
    /// Wrapper that joins the events of several registrator groups under one name.
    /// </summary>
    public class GroupsOfRegistratorGroups
    {
        public string Name { get; set; }

        /// <summary>
        /// Public mutable field; the properties below read it each time they are called.
        /// </summary>
        public List<CZGRegistratorGroup> CZGRegistratorGroups = new List<CZGRegistratorGroup>();

        /// <summary>
        /// Все события регистратора, сгруппированные по # имени регистратора
        /// </summary>
        public List<ICZGRegistratorEvent> DisplayRegistratorAndHideEvents
        {
            get
            {
                    // Concatenates each group's events in group order into a new list.
                    return CZGRegistratorGroups.SelectMany(x => x.DisplayRegistratorAndHideEvents).ToList();
                
            }
        }

        /// <summary>
        /// доступные для отображения события регистратора, сгруппированные по # имени регистратора
        /// </summary>
        public List<ICZGRegistratorEvent> DisplayRegistratorEvents
        {
            get
            {
                return CZGRegistratorGroups.SelectMany(x => x.DisplayRegistratorEvents).ToList();
            }
        }

        /// <summary>
        /// Доступные для отображения и разрешенные события регистратора, сгруппированные по # имени регистратора
        /// </summary>
        public List<ICZGRegistratorEvent> DisplayEnabledRegistratorEvents
        {
            get
            {
                return CZGRegistratorGroups.SelectMany(x => x.DisplayEnabledRegistratorEvents).ToList();
            }
        }

        /// <summary>
        /// Разрешенные события регистратора, сгруппированные по # имени регистратора
        /// </summary>
        public List<ICZGRegistratorEvent> EnabledRegistratorEvents
        {            
            get
            {
                return CZGRegistratorGroups.SelectMany(x => x.EnabledRegistratorEvents).ToList();
            }
        }
    }
}
