/*
 * Holds the configuration's protects and raises notifications when protects are added, removed,
 * reordered or renamed, or when their outputs or input bindings change. Add, Remove and MoveTo
 * update the base list first and then call the matching On method, so handlers see the list
 * already changed. Adding also sets up a protect's default samples and, for new enough
 * configurations, its sample generation rule. Removal re-checks physical inputs against the
 * owner's physical value list. ReplaceToIdT5 turns protects built from the listed library protects
 * into protects built from the library protect named Id5, carrying over grouping, enabling, LED,
 * input bindings, settings and output usage.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Chains;
using Melrevio.CZGLib.CZG2.PhysicalValuesContainer;
using Melrevio.CZGLib.CZG.Protects;
using Melrevio.CZGLib.LZG2.Protects;

namespace Melrevio.CZGLib.CZG2.Protects
{
    /// <summary>
    /// Перечень CZG Элементов защит.
    /// </summary>
    [Serializable]
    public class CzgProtectsList2 : CzgElementListComponent2<CzgProtect2>, ICzgProtectList
    {
        /// <summary>
        /// Имя компонента для сериализации
        /// </summary>
        public const string _ComponentName = "Zaschits";
        /// <summary>
        /// возвращает все векторы во всех защитах в единый IEnumerable
        /// </summary>
        public IEnumerable<CzgProtectVector> ProtectVectors
        {
            // Flattens the vectors of all protects in list order and keeps only the visible ones
            // that belong to the protect itself. The query is lazy, so it reflects the state at
            // enumeration time.
            get { return this.SelectMany(p => p.Vectors).Where(v => v.VectorType == ProtectVectorType.OwnedByProtect && v.Visible); }
        }


        #region Свойства

        /// <summary>
        /// Имя компонента
        /// </summary>
        public override string ComponentName
        {
            get { return _ComponentName; }
        }
        #endregion

        #region Конструкторы

        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="CzgProtectsList2"/>.
        /// </summary>
        /// <param name="owner">Владелец списка защит.</param>
        public CzgProtectsList2(CzgConfig2 owner)
            : base(owner)
        { }
        #endregion

        #region Методы
        /// <summary>
        /// Возвращает список защит которые ссылаются на косвенный lzgProtect.
        /// </summary>
        /// <param name="lzgProtect"></param>
        /// <returns></returns>
        internal IList<CzgProtect2> GetProtectsByLzgProtect(LzgProtect2 lzgProtect)
        {
            // Compares by reference, so it returns every protect built from this exact library
            // protect instance. The result is a new list, which is empty when none match.
            return this.Where(protect => protect.LzgProtect == lzgProtect).ToList();
        }

        /// <summary>
        /// Возвращает список аналоговых выходов всех Защит данной конфигурации.
        /// </summary>
        /// <returns></returns>
        public IList<CzgProtectPhysOutput> GetPhysOutputList()
        {
            // Concatenates the physical outputs of each protect, in list order, into a new list.
            return this.SelectMany(p => p.PhysOutputs).ToList();
        }

        /// <summary>
        /// Возвращает выходы с указанной размерностью.
        /// </summary>
        /// <param name="unit">The unit.</param>
        /// <returns></returns>
        public IList<CzgProtectPhysOutput> GetPhysOutputListByType(LZG.Units.LZGUnit unit)
        {
            // Filters by the output unit with ==, so an empty list comes back when no output has
            // that unit.
            return GetPhysOutputList().Where(o => o.Unit == unit).ToList();
        }
        #endregion

        #region События

        public void Add(CzgProtect2 protect)
        {
            // The base list is updated before OnProtectAdded, so the protect is already in the
            // list when its samples are initialized and handlers run.
            base.Add(protect);
            OnProtectAdded(protect);
        }

        public void Remove(CzgProtect2 protect)
        {
            base.Remove(protect);
            OnProtectRemoved(protect);
            // Runs after the removal event and unbinds physical inputs of the remaining protects
            // whose source is no longer a value in the physical value list.
            CheckPhysicalInputValues();
        }

        public void MoveTo(int index, CzgProtect2 protect)
        {
            base.MoveTo(index, protect);
            // The reorder event carries no protect, so handlers must read the new order from the
            // list itself.
            OnProtectsOrderChanged();
        }
        /// <summary>
        /// Происходит при добавлении новой защиты.
        /// </summary>
        [field: NonSerialized]
        public event EventHandler<CzgElementEventArgs<CzgProtect2>> ProtectAdded;
        /// <summary>
        /// Вызывает событие <see cref="ProtectAdded"/>.
        /// </summary>
        /// <param name="protect">Добавленная защита.</param>
        protected virtual void OnProtectAdded(CzgProtect2 protect)
        {
            // Default samples are set up for every added protect. The sample generation rule is
            // initialized only when the list has an owner and either the configuration version or
            // the library version passes its threshold, so a list without an owner skips it.
            protect.Samples.InitializeDefaultSamples();
            if (Owner != null && (Owner.CzgVersion >= "4.4.0.1" || Owner.LZGConfig.LZGVersion >= "4.0.3.1"))
                protect.InitializeSampleGenerationRule();
            
            // Handlers run only when some are attached. The events are marked NonSerialized, so a
            // deserialized list starts with none.
            if (ProtectAdded != null)
                ProtectAdded(this, new CzgElementEventArgs<CzgProtect2>(protect));
        }


        /// <summary>
        /// Происходит при удалении защиты.
        /// </summary>
        [field: NonSerialized]
        public event EventHandler<CzgElementEventArgs<CzgProtect2>> ProtectRemoved;
        /// <summary>
        /// Вызывает событие <see cref="ProtectRemoved"/>.
        /// </summary>
        /// <param name="protect">Удаленная защита.</param>
        protected virtual void OnProtectRemoved(CzgProtect2 protect)
        {
            if (ProtectRemoved != null)
                ProtectRemoved(this, new CzgElementEventArgs<CzgProtect2>(protect));
        }

        /// <summary>
        /// Происходит при изменении порядка защит в перечне защит.
        /// </summary>
        [field: NonSerialized]
        public event EventHandler ProtectsOrderChanged;
        /// <summary>
        /// Вызывает событие <see cref="ProtectsOrderChanged"/>.
        /// </summary>
        protected virtual void OnProtectsOrderChanged()
        {
            if (ProtectsOrderChanged != null)
                ProtectsOrderChanged(this, new EventArgs());
        }

        /// <summary>
        /// Происходит при изменении имени.
        /// </summary>
        [field: NonSerialized]
        public event EventHandler<CzgElementEventArgs<CzgProtect2>> ProtectNameChanged;
        internal virtual void OnProtectNameChanged(CzgProtect2 protect)
        {
            // The internal trigger fires before the public event, so internal subscribers react to
            // the new name before outside handlers.
            RaiseTrigger(ProtectNameChangedTrigger, new CzgElementEventArgs<CzgProtect2>(protect));
            if (ProtectNameChanged != null)
                ProtectNameChanged(this, new CzgElementEventArgs<CzgProtect2>(protect));
        }

        /// <summary>
        /// Происходит при изменении свойства Using выхода защиты.
        /// </summary>
        [field: NonSerialized]
        public event EventHandler<CzgObjectEventArgs<CzgProtectOutput2>> ProtectOutputUsingChanged;
        internal virtual void OnProtectOutputUsingChanged(CzgProtectOutput2 protectOutput)
        {
            // As with name changes, internal subscribers are notified before outside handlers.
            RaiseTrigger(ProtectOutputUsingChangedTrigger, new CzgObjectEventArgs<CzgProtectOutput2>(protectOutput));
            if (ProtectOutputUsingChanged != null)
                        ProtectOutputUsingChanged(this, new CzgObjectEventArgs<CzgProtectOutput2>(protectOutput));
        }

        /// <summary>
        /// Происходит при изменении имени выхода защиты.
        /// </summary>
        [field: NonSerialized]
        public event EventHandler<CzgObjectEventArgs<CzgProtectOutput2>> ProtectOutputNameChanged;
        internal void OnProtectOutputNameChanged(CzgProtectOutput2 protectOutput)
        {
            // Unlike name and usage changes, this change has no internal trigger, and only the
            // public event is raised.
            if (ProtectOutputNameChanged != null)
                ProtectOutputNameChanged(this, new CzgObjectEventArgs<CzgProtectOutput2>(protectOutput));
        }

        /// <summary>
        /// Происходит при изменении привязки входа защиты.
        /// </summary>
        [field: NonSerialized]
        public event EventHandler<CzgObjectEventArgs<CzgProtectInput2>> ProtectInputBindingChanged;
        internal void OnProtectInputBindingChanged(CzgProtectInput2 protectInput)
        {
            // Raises only the public event, because there is no internal trigger for binding
            // changes.
            if (ProtectInputBindingChanged != null)
                ProtectInputBindingChanged(this, new CzgObjectEventArgs<CzgProtectInput2>(protectInput));
        }
        #endregion
        [field: NonSerialized]
        internal event EventHandler<CzgElementEventArgs<CzgProtect2>> ProtectNameChangedTrigger;
        [field: NonSerialized]
        internal event EventHandler<CzgObjectEventArgs<CzgProtectOutput2>> ProtectOutputUsingChangedTrigger;

        ICzgProtect ICzgProtectList.GetProtect(int index)
        {
            // Valid indices run from 0 to Count - 1, so on an empty list every index throws
            // ArgumentOutOfRangeException. For example, with 3 protects index 3 is rejected.
            if (index < 0 || index > Count - 1)
                throw new ArgumentOutOfRangeException("index");

            return this[index];
        }

        public IEnumerable<ICzgProtect> ProtectEnumeration
        {
            // Cast is lazy and yields the same protect objects viewed through the ICzgProtect
            // interface.
            get { return this.Cast<ICzgProtect>(); }
        }

        public bool Contains(ICzgProtect protect)
        {
            // The cast throws InvalidCastException for an ICzgProtect of another type, while a
            // null argument reaches the base check as null.
            return base.Contains((CzgProtect2)protect);
        }

        #region Synchronization
        
        /// <summary>
        /// Привязывает CzgPhysicalInputs и CzgPhysicalValues
        /// </summary>
        private void CheckPhysicalInputValues()
        {
            // Syncing first brings the physical value list up to date, so the check below compares
            // against its current values.
            Owner.PhysicalValueList.SyncValues();
            // This query is deferred, so each Contains call below enumerates the physical value
            // list again.
            var valList = Owner.PhysicalValueList.Select(x => x.Value);
            // ToList takes snapshots of the protects and their inputs, so setting SignalSource
            // does not disturb the enumeration. Any input whose source is not among the values is
            // unbound.
            this.ToList().ForEach(prot => prot.PhysInputs.ToList().ForEach(input =>
            {
                bool isExist = valList.Contains(input.SignalSource);
                if (!isExist) input.SignalSource = null;
            })); 
        }
        #endregion
        public void SyncPhysicalInputValues()
        {
            Owner.PhysicalValueList.SyncValues();

            this.ToList().ForEach(prot => prot.PhysInputs.ToList().ForEach(input =>
            {
                // PhysValueNumber is 1-based. With 3 physical values, numbers 1 to 3 map to
                // indices 0 to 2, while 0, a negative number or 4 leaves the input without a
                // source. Unlike CheckPhysicalInputValues, this rebinds every input by number
                // instead of only clearing stale ones.
                if (input.PhysValueNumber <= 0 || input.PhysValueNumber > Owner.PhysicalValueList.Count)
                    input.SignalSource = null;
                else input.SignalSource = Owner.PhysicalValueList[input.PhysValueNumber - 1].Value;
            }));
        }

        public void UpdateProtectsVersions()
        {
            // Version updates are skipped entirely when the configuration does not support protect
            // versions.
            if (!CzgConfig.SupportProtectVersions())
                return;

            
            foreach (CzgProtect2 protect in this)
                protect.UpdateVersion();
        }

        public void ReplaceToIdT5()
        {
            CzgConfig2 config = Owner;
            // Names in this array mark the variant stored as 2 in setting 6 of the new protect.
            // Names in the next array mark variant 3.
            string[] idT_ = new[] { "IdG_2", "IdT_2", "IdTCH_2", "IdGT_2", "06_IdBT_2", "13_IdL_2", "10_IdBT_2" };
            string[] idT3 = new[] { "IdG_3", "IdT_3", "IdTCH_3", "IdGT_3", "06_IdBT_3", "10_IdBT_3" };
            for (var i = 0; i < config.ProtectList.Count; i++)
            {
                CzgProtect2 protect = config.ProtectList[i];
                // Matching uses the library protect's name, not the protect's own editable name.
                bool isIdT_2 = idT_.Any(p => p == protect.LzgProtect.Name);
                bool isIdT_3 = idT3.Any(p => p == protect.LzgProtect.Name);
                if (isIdT_2 || isIdT_3)
                {
                    LzgProtect2 lzgIdT5 = config.LZGConfig.ProtectList.FirstOrDefault(p => p.Name == "Id5");
                    // Without the unified library protect the conversion stops before the old
                    // protect is removed, so it stays with its settings.
                    if (lzgIdT5 == null) return;
                    // Removing the old protect below shifts later protects down by one, and
                    // stepping i back makes the next pass look at the protect that moved into this
                    // slot. The replacement is appended at the end, and its library name Id5 is in
                    // neither array, so it is not converted again when the loop reaches it.
                    i--;
                    config.ProtectList.Remove(protect);
                    // SingleOrDefault throws if more than one group contains the protect, and null
                    // means the protect was in no group.
                    var group = config.ProtectGroupList.SingleOrDefault(gr => gr.Protects.Contains(protect));
                    if (group != null && group.Protects != null)
                    {
                        group.Protects.Remove(protect);

                        // A group left empty by the removal is removed from the configuration as
                        // well.
                        if (!group.Protects.Any()) config.ProtectGroupList.Remove(group);
                    }
                    // The new name joins the library protect's client name and the old protect's
                    // name with an underscore, so "A" and "B" give "A_B".
                    string protectName = lzgIdT5.ClientName + "_" + protect.Name;
                    var newProtect = new CzgProtect2(lzgIdT5)
                    {
                        Name = protectName
                    };
                    
                    config.ProtectList.Add(newProtect);
                    // Each converted protect gets its own new group, whose name in every language
                    // is copied from the new protect's name.
                    var g = new CzgProtectGroup
                    {
                        Name_Param =
                        {
                            Ru = newProtect.Name_Param.Ru,
                            En = newProtect.Name_Param.En,
                            Es = newProtect.Name_Param.Es,

                        }
                    };
                    g.Protects.Add(newProtect);
                    config.ProtectGroupList.Add(g);
                    // The enable signal and the LED are copied only when set, so a null on the old
                    // protect leaves the new protect's own values in place. The enabled flag and
                    // the change permission are always copied.
                    if (protect.ProtectEnableLogicalSignal != null) newProtect.ProtectEnableLogicalSignal = protect.ProtectEnableLogicalSignal;
                    newProtect.ProtectEnabled = protect.ProtectEnabled;
                    newProtect.ProtectEnableChangeAllowed = protect.ProtectEnableChangeAllowed;
                    if (protect.WorkStateIndicationLED != null) newProtect.WorkStateIndicationLED = protect.WorkStateIndicationLED;

                    int inputIndex = 0;
                    foreach (CzgProtectInput2 input in protect.Inputs)
                    {
                        // Bindings are matched by position, so the new protect must have at least
                        // as many inputs as the old one. An unbound old input leaves the new
                        // binding as it was.
                        if (input.Binding != null) newProtect.Inputs[inputIndex].Binding = input.Binding;
                        inputIndex++;
                    }
                    //усставка уставок
                    newProtect.Settings[0].SetValidSettingValue(protect.Settings[0]);
                    // Settings are copied through SetValidSettingValue into new positions: new 0
                    // from old 0, new 1 and 2 both from old 1, new 3 from old 4, new 4 from old 2
                    // and new 5 from old 3.
                    newProtect.Settings[1].SetValidSettingValue(protect.Settings[1]);
                    newProtect.Settings[2].SetValidSettingValue(protect.Settings[1]);
                    newProtect.Settings[3].SetValidSettingValue(protect.Settings[4]);
                    newProtect.Settings[4].SetValidSettingValue(protect.Settings[2]);
                    newProtect.Settings[5].SetValidSettingValue(protect.Settings[3]);
                    // Setting 6 records the variant: 2 for names from the first array, 3 for names
                    // from the second.
                    newProtect.Settings[6].Value = isIdT_2 ? 2 : 3;
                    if (isIdT_2)
                    {
                        newProtect.Settings[7].SetValidSettingValue(protect.Settings[5]);
                        newProtect.Settings[8].SetValidSettingValue(protect.Settings[6]);
                        // An old protect with at least nine settings supplies new settings 12 and
                        // 13 from old 7 and 8, and a shorter one gets those two set to their
                        // minimums. In this branch settings 9 to 11 are not assigned.
                        if (8 < protect.Settings.Count)
                        {
                            newProtect.Settings[12].SetValidSettingValue(protect.Settings[7]);
                            newProtect.Settings[13].SetValidSettingValue(protect.Settings[8]);
                        }
                        else
                        {
                            newProtect.Settings[12].Value = newProtect.Settings[12].Minimum;
                            newProtect.Settings[13].Value = newProtect.Settings[13].Minimum;
                        }
                    }
                    else
                    {
                        newProtect.Settings[7].SetValidSettingValue(protect.Settings[5]);
                        newProtect.Settings[8].SetValidSettingValue(protect.Settings[6]);

                        newProtect.Settings[9].SetValidSettingValue(protect.Settings[7]);
                        // The second variant also fills setting 9 from old 7 and needs at least
                        // ten old settings to take 12 and 13 from old 8 and 9; otherwise both fall
                        // back to their minimums.
                        if (9 < protect.Settings.Count)
                        {
                            newProtect.Settings[12].SetValidSettingValue(protect.Settings[8]);
                            newProtect.Settings[13].SetValidSettingValue(protect.Settings[9]);
                        }
                        else
                        {
                            newProtect.Settings[12].Value = newProtect.Settings[12].Minimum;
                            newProtect.Settings[13].Value = newProtect.Settings[13].Minimum;
                        }
                    }
                    //выходы
                    for (int o = 0; o < protect.Outputs.Count; o++)
                    {
                        // Output usage is matched by position over the old protect's outputs, so
                        // the new protect must have at least as many outputs.
                        newProtect.Outputs[o].Used = protect.Outputs[o].Used;
                    }
                }
            }
        }
    }
}
