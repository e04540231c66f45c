/*
 * Builds a flat list of protections for an on/off grid. On each update ProtectsOnOffViewModel
 * first adds protections that have no group, labelled with the NoGroup resource. It then adds the
 * protections of each non-empty group, labelled with that group's name, and notifies Protects.
 * Each ProtectOnOffViewModel wraps one protection: Value reads and writes the protection's enabled
 * flag, and ValueChanged mirrors the changed state of that parameter.
 */
namespace Arm4.View
{
    using System.Linq;

    using Cfg.Properties;

    using Melrevio.CZGLib.CZG2;
    using Melrevio.CZGLib.CZG2.Protects;
    using Melrevio.CzgServices.Reports;

    using System.Collections.Generic;


    using Telerik.Windows.Controls;

    internal class ProtectsOnOffViewModel : PageViewModel
    {
        /// <summary>
        /// Список защит.
        /// </summary>
        public List<ProtectOnOffViewModel> Protects { get; private set; }

        protected override void OnUpdate(CzgConfig2 config)
        {
            // A new list replaces the previous rows on every update.
            Protects = new List<ProtectOnOffViewModel>();

            // Ungrouped protections are listed before all grouped ones.
            var unusedProtects = config.ProtectList.Where(p => p.ProtectGroup == null).ToList();

            foreach (var protect in unusedProtects)
            {
                Protects.Add(new ProtectOnOffViewModel(protect, Resources.NoGroup));
            }

            // Groups without protections contribute no rows. Rows keep the order of
            // ProtectGroupList and of each group's Protects.
            var usedProtectGroups = config.ProtectGroupList.Where(g => g.Protects.Any());
            foreach (var protectGroup in usedProtectGroups)
            {
                foreach (var protect in protectGroup.Protects)
                {
                    Protects.Add(new ProtectOnOffViewModel(protect, protectGroup.Name));
                }
            }


            OnPropertyChanged("Protects");
        }
    }

    /// <summary>
    /// Модель представления для DataGrid'а в ProtectsView: "Функции защит"
    /// </summary>
    internal class ProtectOnOffViewModel : ViewModelBase
    {
        readonly CzgProtect2 _protect;

        /// <summary>
        /// Имя защиты
        /// </summary>
        public string Name
        {
            get
            {
                return _protect.Name;
            }
        }

        public string Group { get; private set; }

        /// <summary>
        /// Editing requires both that the protection allows changing its enabled state and that the
        /// user holds the S_ProtR permission.
        /// </summary>
        public bool ProtectEnableChangeAllowed
        {
            get
            {
                return _protect.ProtectEnableChangeAllowed && this.AllowInputOutputenabled;
            }
        }

        public ProtectOnOffViewModel(CzgProtect2 protect, string group)
        {
            _protect = protect;
            Group = group;
        }

        /// <summary>
        /// Показатель того, что имеются права доступа на изменение "Функции защит"
        /// </summary>
        public bool AllowInputOutputenabled { get { return MainViewModel.AllowUserPermission(Model.Terminal200Permissions.S_ProtR); } }

        /// <summary>
        /// Признак изменения значения "Функции защит"
        /// </summary>
        public bool ValueChanged { get { return _protect.ProtectEnabled_Param.IsChanged; } }
        /// <summary>
        /// Значение "Функции защит"
        /// </summary>
        public bool Value
        {
            get
            {
                return _protect.ProtectEnabled;
            }
            set
            {
                // A write is dropped without notification when the protection does not allow
                // changing its enabled state.
                if (!_protect.ProtectEnableChangeAllowed) return;
                _protect.ProtectEnabled = value;
                // Value and ValueChanged are notified together, since the changed marker may flip
                // along with the value.
                this.OnPropertyChanged("Value");
                this.OnPropertyChanged("ValueChanged");
            }
        }

    }
}
