/*
 * Builds the rows of a grid where oscillography of protection calculated functions is switched.
 * ProtectCalcFnsSettingsViewModel keeps a list of protections, taken either from a group or from
 * the caller. On each update it rebuilds Functions with one row for every called function that has
 * oscillography enabled, numbers the rows across all protections, and then raises a change
 * notification. Each row wraps one function and shows its result name, group and unit. A row
 * writes the Osc flag back into the function only when the function allows oscillography and the
 * user holds the S_Osc permission.
 */
namespace Arm4.View
{
    using Cfg.Properties;
    using Melrevio.CZGLib.CZG;
    using Melrevio.CZGLib.CZGConceptModel.Blocks;
    using Melrevio.CZGLib.CZG2;
    using Melrevio.CZGLib.CZG2.Blocks;
    using Melrevio.CZGLib.CZG2.Logic;
    using Melrevio.CZGLib.CZG2.Matrix;
    using Melrevio.CZGLib.CZG2.Protects;
    using Melrevio.CZGLib.CZGConceptModel.Matrix;
    using Melrevio.CZGLib.LZG2.Blocks;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Модель представления настройки подменю Защиты.
    /// </summary>
    internal class ProtectCalcFnsSettingsViewModel : PageViewModel
    {
        private readonly IList<CzgProtect2> _protectList;

        public ProtectCalcFnsSettingsViewModel(CzgProtectGroup protectGroup)
        {
            // Keeps the list object returned by the group, and OnUpdate enumerates it again on
            // every call.
            _protectList = protectGroup.Protects; 
        }

        /// <remarks><para>Необходимо использовать в случае, когда список переданных защит - динамический.</para></remarks>
        public ProtectCalcFnsSettingsViewModel(IList<CzgProtect2> protectList)
        {
            _protectList = protectList;
        }

        public List<ProtectCalculatedFunctionSettingsViewModel> Functions { get; protected set; }

        #region Реализация abstract методов базового класса

        protected override void OnUpdate(CzgConfig2 config)
        {
            // Numbering starts at 1 and continues across protections. With two protections that
            // have 2 and 3 eligible functions, the rows get indices 1–2 and then 3–5.
            var i = 1;
            // A fresh list replaces the previous rows on every update.
            Functions = new List<ProtectCalculatedFunctionSettingsViewModel>();
            foreach (var protect in _protectList)
            {
                // Functions whose OscillographyEnabled is false get no row at all. The
                // protection's Name becomes the row's Group value.
                Functions.AddRange(from f in protect.CalledFunctions
                    where f.OscillographyEnabled
                    select new ProtectCalculatedFunctionSettingsViewModel(f, i++, protect.Name));
            }

            // Notification is raised by name here because the Functions setter does not notify on
            // its own.
            OnPropertyChanged("Functions");
        }

        #endregion
    }

    /// <summary>
    /// Модель представления настройки осциллографирования расчетной функции защиты.
    /// </summary>
    internal class ProtectCalculatedFunctionSettingsViewModel : Telerik.Windows.Controls.ViewModelBase
    {
        private readonly CzgProtectCalledFunction _func;

        public ProtectCalculatedFunctionSettingsViewModel(CzgProtectCalledFunction func, int index, string group)
        {
            _func = func;
            Index = index;
            Group = group;
        }

        public string Group { get; private set; }

        public int Index { get; private set; }

        public string Name
        {
            get
            {
                return _func.ResultName;
            }
        }

        /// <summary>
        /// Показатель того, что имеются права доступа на изменение осциллографирования
        /// </summary>
        public bool OscEnabled { get { return MainViewModel.AllowUserPermission(Model.Terminal200Permissions.S_Osc); } }

        /// <summary>
        /// Reads the changed state through an ICzgParameter cast of the function's oscillography
        /// parameter.
        /// </summary>
        public bool OscChanged { get { return ((ICzgParameter)_func.Oscillography_Param).IsChanged; } }

        public bool Osc
        {
            get
            {
                return _func.Oscillography;
            }
            set
            {
                // A write is dropped without any notification when the function cannot be
                // oscillographed or the user lacks the permission.
                if (!_func.OscillographyEnabled || !OscEnabled) return;
                _func.Oscillography = value;
                // Both Osc and OscChanged are notified, because writing the value can also flip
                // the changed marker.
                this.OnPropertyChanged(() => Osc);
                this.OnPropertyChanged(() => OscChanged);
            }
        }

        public string OscillographyUnit
        {
            get
            {
                // Yields an empty string when the function has no unit or the unit has a null
                // name.
                return _func.OscillographyUnit?.Name ?? string.Empty;
            }
        }
    }
}
