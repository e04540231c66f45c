/*
 * Page view model that wraps an INF configuration view model and exposes four commands over its
 * electrical equipment list: append, delete, and swap with the next or previous item. Every time
 * the wrapped model's selected equipment changes, it re-checks all four commands and raises a
 * change for Configuration. Page updates pass the configuration down to the wrapped model.
 */
using System;
using Melrevio.Comtrade.ViewModels.Base;
using Melrevio.Comtrade.ViewModels.Inf;
using Telerik.Windows.Controls;

namespace Arm4.View
{
    internal class InfConfigurationViewModel : PageViewModel
    {
        public InfConfigurationViewModel()
        {
            Configuration = new Melrevio.Comtrade.ViewModels.Inf.InfConfigurationViewModel(true);

            // The handler is attached before the commands exist, so it uses null-conditional calls
            // in case the event fires before they are created.
            Configuration.PropertyChanged += (s, e) =>
            {
                if (e.PropertyName == nameof(Melrevio.Comtrade.ViewModels.Inf.InfConfigurationViewModel.SelectedEquipment))
                {
                    AppendAndCreateNewCommand?.InvalidateCanExecute();
                    DeleteSelectedCommand?.InvalidateCanExecute();
                    SwapWithNextCommand?.InvalidateCanExecute();
                    SwapWithPreviousCommand?.InvalidateCanExecute();
                    OnPropertyChanged(nameof(Configuration));
                }
            };

            // Appending is allowed while fewer than 10 items exist. The other three commands need
            // a selected item.
            AppendAndCreateNewCommand = new DelegateCommand(o => Configuration.CreateNew(), o => AddEnabled);
            DeleteSelectedCommand = new DelegateCommand(o => Configuration.DeleteSelection(), o => HasSelectedItem);
            SwapWithNextCommand = new DelegateCommand(o => Configuration.SwapWithNext(), o => HasSelectedItem);
            SwapWithPreviousCommand = new DelegateCommand(o => Configuration.SwapWithPrevious(), o => HasSelectedItem);
        }

        public override void Update()
        {
            base.Update();
            // A refresh is passed on only when a configuration is loaded, so the wrapped model is
            // never updated without one.
            if (Configuration.Config != null)
            {
                Configuration.Update();
            }
        }

        /// <summary>
        /// Обновление содержимого данной страницы
        /// </summary>
        /// <param name="config"> Контекст конфигурации МР</param>
        protected override void OnUpdate(Melrevio.CZGLib.CZG2.CzgConfig2 config)
        {
            Configuration.Update(config);
        }
        #region Property

        public Melrevio.Comtrade.ViewModels.Inf.InfConfigurationViewModel Configuration { get; set; }

        #endregion

        #region Property

        public DelegateCommand AppendAndCreateNewCommand { get; private set; }
        public DelegateCommand DeleteSelectedCommand { get; private set; }
        public DelegateCommand SwapWithNextCommand { get; private set; }
        public DelegateCommand SwapWithPreviousCommand { get; private set; }

        #endregion

        #region Private

        #region Property

        private bool HasSelectedItem
        {
            get { return Configuration.SelectedEquipment != null; }
        }

        /// <summary>
        /// With 9 items, append is enabled; with 10, it is disabled. Nothing shown re-checks this
        /// command on count changes except the selection-change handler.
        /// </summary>
        private bool AddEnabled
        {
            get { return Configuration.ElectricalEquipments.Count < 10; }
        }

        protected override void Dispose(bool disposing)
        {
            // Adds nothing beyond base disposal. The PropertyChanged handler attached in the
            // constructor is not detached here.
            base.Dispose(disposing);
        }
        #endregion

        #endregion
    }
}
