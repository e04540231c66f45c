/*
 * Flattens registrator groups into one observable list of per-event rows, built once in the
 * constructor from the groups passed in. On each configuration update, OnUpdate has every row
 * raise change notifications for RegEnabled and DisplayEnabled, so bindings re-read them. The list
 * itself is not rebuilt, so rows stay tied to the events given at construction.
 */
using Arm4.View;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Registrator;
using Melrevio.CZGLib.CZG2;

namespace Arm4.ViewModel
{
    internal class SlowLogicViewModelBase : PageViewModel
    {
        protected List<CZGRegistratorGroup> _registratorGroups;

        public ObservableCollection<SlowLogicViewModel> Values { get; set; } = new ObservableCollection<SlowLogicViewModel>();

        public SlowLogicViewModelBase(List<CZGRegistratorGroup> registratorGroups)
        {
            _registratorGroups = registratorGroups;
            // Values keeps the group order and, within each group, that group's enumeration order.
            Values = AddList();
        }
        
        protected override void OnUpdate(CzgConfig2 config)
        {
            foreach (var value in Values)
                value.UpdatePermissions();
        }

        private ObservableCollection<SlowLogicViewModel> AddList()
        {
            var registratorValues = new List<SlowLogicViewModel>();

            foreach (var group in _registratorGroups)
                registratorValues.AddRange(
                        group.Select(
                            regEvent => new SlowLogicViewModel(regEvent)));
            var result = new ObservableCollection<SlowLogicViewModel>(registratorValues);
            return result;
        }
    }

    internal class SlowLogicViewModel : RegistratorNodeBase
    {
        private readonly ICZGRegistratorEvent _registratorEvent;

        /// <summary>
        /// BitIndex is shown one-based, so bit 0 appears as 1. With no event, the null result falls
        /// through to 0.
        /// </summary>
        public int Index { get { return _registratorEvent?.BitIndex + 1 ?? 0; } }
        public string Name { get => _registratorEvent?.Name ?? string.Empty;  }
        public SlowLogicViewModel(ICZGRegistratorEvent regEvent) : base(regEvent)
        {
            _registratorEvent = regEvent;
        }

        /// <summary>
        /// RegEnabled and DisplayEnabled are not declared in this class; the notifications only
        /// make bindings fetch them again from the base.
        /// </summary>
        public void UpdatePermissions()
        {
            OnPropertyChanged("RegEnabled");
            OnPropertyChanged("DisplayEnabled");
        }
    }
}
