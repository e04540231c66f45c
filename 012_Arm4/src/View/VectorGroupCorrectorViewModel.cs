/*
 * Lets the user edit the vector-group correctors of a configuration. The page model wraps each
 * corrector in a `CorrectorViewModel` and selects the first one. Each corrector wraps its sides
 * and builds a small settings list whose setters write straight back into the underlying
 * corrector. Renaming is checked against the page's other correctors, so every wrapper keeps a
 * reference to the page as its owner.
 */
using Melrevio.CZGLib.CZG2.VectorGroupCorrection;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Melrevio.CZGLib;
using Melrevio.CZGLib.LZG2;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Chains;

namespace Arm4.View
{
    internal class VectorGroupCorrectorViewModel : PageViewModel
    {
        public VectorGroupCorrectorViewModel(CzgConfig2 config)
        {
            // The wrappers are built once, from the list in the configuration passed here.
            Correctors = config.VectorGroupCorrectorList.Select(x => new CorrectorViewModel(this, x)).ToList();
            SelectedCorrector = Correctors.FirstOrDefault();            
        }

        public List<CorrectorViewModel> Correctors { get; set; }

        private CorrectorViewModel _selectedCorrector;
        public CorrectorViewModel SelectedCorrector
        {
            get { return _selectedCorrector; }
            set
            {
                // Null and an unchanged selection are ignored, so a list that clears its selection
                // cannot leave the page with nothing selected.
                if (ReferenceEquals(value, null))
                    return;

                if (ReferenceEquals(value, _selectedCorrector)) 
                    return;

                _selectedCorrector = value;
                OnPropertyChanged("SelectedCorrector");
            }
        }

        protected void UpdateView()
        {
            OnPropertyChanged("Correctors");
            OnPropertyChanged("SelectedCorrector");
        }

        /// <summary>
        /// Re-raises notifications for the existing `Correctors` list and the current selection.
        /// </summary>
        protected override void OnUpdate(CzgConfig2 config)
        {
            base.OnUpdate(config);
            UpdateView();
        }
    }

    internal class CorrectorViewModel : ViewModelBase<VectorGroupCorrectorViewModel>, IParametersBase
    {
        private readonly CzgVectorGroupCorrector _corrector;

        private CzgVectorGroupCorrector Corrector
        {
            get { return _corrector; }
        }

        public string Name
        {
            get { return Corrector.Name; }
            // A null value is ignored. Other values are trimmed before they are checked, so "  T1
            // " is stored as "T1". An empty result throws a `ValidationException`.
            set
            {
                if (ReferenceEquals(value, null))
                    return;

                value = value.Trim();

                if (string.IsNullOrEmpty(value))
                    throw new ValidationException(Melrevio.CZGLib.Properties.Resources.VectorGroupCorrectorControl_The_name_cannot_be_empty);

                // checks for same names
                if (Owner.Correctors.Any(x => !ReferenceEquals(x.Corrector, _corrector) &&
                                                x.Name == value))
                    throw new ValidationException(Melrevio.CZGLib.Properties.Resources.VectorGroupCorrectorControl_Name_already_in_use);

                Corrector.Name = value;
            }
        }

        public List<SideOfCorrectorViewModel> SidesOfCorrector { get; set; }

        private SideOfCorrectorViewModel _selectedSide;
        public SideOfCorrectorViewModel SelectedSide
        {
            get { return _selectedSide; }
            set
            {
                if (ReferenceEquals(value, _selectedSide))
                    return;

                _selectedSide = value;
                OnPropertyChanged("SelectedSide");
                // `Settings` is announced as well, so bound views refresh their settings together
                // with the side.
                OnPropertyChanged("Settings");
            }
        }

        public CorrectorViewModel(VectorGroupCorrectorViewModel owner, CzgVectorGroupCorrector corrector) : base(owner)
        {
            _corrector = corrector;
            // The list must exist before `SelectedSide` is set, because that setter raises
            // `Settings`, and before `UpdateSettings` clears it.
            Settings = new List<ParameterViewModelBase>();
            this.SidesOfCorrector = corrector.SidesCorrectors.Select(x => new SideOfCorrectorViewModel(x)).ToList();
            this.SelectedSide = SidesOfCorrector.FirstOrDefault();
            UpdateSettings();
        }

#region IParametersBase

        public List<ParameterViewModelBase> Settings { get; set; }

        public bool SettingGroupsEnabled
        {
            get { return false; }
        }

        public bool UnitsVisible
        {
            get { return true; }
        }

        public bool DescrVisible
        {
            get { return false; }
        }

        /// <summary>
        /// No value is ever assigned, so this stays 0.
        /// </summary>
        public int ColumnNameMinWidth { get; }
#endregion

        public void UpdateSettings()
        {
            // The list is cleared and refilled in place, so repeated calls do not duplicate
            // entries.
            Settings.Clear();

            // The number of sides is shown read-only.
            Settings.Add(new ParameterViewModel<int>(Corrector.NumberOfSides_Param,
                                                            Melrevio.CZGLib.Properties.Resources.CorrectorViewModel_Common_Settings,
                                                            Melrevio.CZGLib.Properties.Resources.CorrectorViewModel_Side,
                                                            null, "")
            {
               Enabled = false
            });
            // The rated power is checked against the `Corrector_Srated` limits, and edits are
            // written back to `Snom`.
            Settings.Add(new ParameterRangeViewModel<double>(Corrector.Snom_Param,
                                                            MainViewModel.T200Static.Config.LZGConfig.LimitsList.Corrector_Srated,
                                                            Melrevio.CZGLib.Properties.Resources.CorrectorViewModel_Common_Settings)
            {
                Unit = Melrevio.CZGLib.Properties.Resources.CorrectorViewModel_MVA,
                CorrectionValue = value =>
                {
                    // Input is rounded to the number of decimals the limit range allows. With 2
                    // digits, 10.456 becomes 10.46.
                    LzgLimitRange range = MainViewModel.T200Static.Config.LZGConfig.LimitsList.Corrector_Srated;
                    int dign = range.GetFractionalDigits;
                    return Math.Round(value, dign);
                },
                SetValueFunc = (i, o) => Corrector.Snom = (double)o,
            });

            OnPropertyChanged("Settings");
        }
    }
}
