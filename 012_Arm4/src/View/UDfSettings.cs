/*
 * View models for editing a UCFData set in a grid. UcfDataViewModel holds the shared data, an
 * editing flag and the sample count. It exposes four scalar rows (G, A0, N, M) plus one row per
 * numerator and denominator coefficient. N and M are the coefficient counts, and setting either
 * one resizes the data and rebuilds the matching list. Every row reads and writes Owner.Data and
 * takes Enabled from Owner.AllowEditing, and the coefficient setters bound the index values by
 * twice CountSamples.
 */
using Arm4.View.Mini;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Cfg.Properties;
using Melrevio.CZGLib;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.Chains;
using Telerik.Windows.Controls;

namespace Arm4.View
{
    internal class UcfDataViewModel : ViewModelBase
    {
        public List<UcfDataParameterViewModel> Settings { get; set; }
        public ObservableCollection<NomCoeffViewModel> NomCoeffList { get; set; }
        public ObservableCollection<DenomCoeffViewModel> DenomCoeffList { get; set; }
        /// <summary>
        /// Shared by every child row, which reads and writes it through Owner.Data.
        /// </summary>
        public UCFData Data;
        public bool AllowEditing { get; set; }
        public int CountSamples { get; set; }

        public UcfDataViewModel(UCFData data)
        {
            Settings = new List<UcfDataParameterViewModel>();
            NomCoeffList = new ObservableCollection<NomCoeffViewModel>();
            DenomCoeffList = new ObservableCollection<DenomCoeffViewModel>();
            Data = data;
            Settings.Add(new UcfDataParameterViewModel(this, UcfParameterType.G));
            Settings.Add(new UcfDataParameterViewModel(this, UcfParameterType.A0));
            Settings.Add(new UcfDataParameterViewModel(this, UcfParameterType.N));
            Settings.Add(new UcfDataParameterViewModel(this, UcfParameterType.M));

            // Read once from the global configuration, so the coefficient ranges keep this value
            // for the life of the instance.
            CountSamples = MainViewModel.T200Static.Config.Soft.WorkingFrequency.CountSamples;

            // The lists are built only after Data is assigned, because both wrap its coefficient
            // objects.
            UpdateNomCoeffList();
            UpdateDenomCoeffList();
        }

        public void UpdateNomCoeffList()
        {
            // Rows are rebuilt rather than adjusted: the old row view models are dropped and each
            // current coefficient gets a new one.
            NomCoeffList.Clear();
            foreach (NomCoeff nomCoeff in Data.CoeffNoms)
                NomCoeffList.Add(new NomCoeffViewModel(this, nomCoeff));
        }

        public void UpdateDenomCoeffList()
        {
            DenomCoeffList.Clear();
            foreach (DenomCoeff denomCoeff in Data.CoeffsDenoms)
                DenomCoeffList.Add(new DenomCoeffViewModel(this, denomCoeff));
        }
    }

    internal class UcfDataParameterViewModel : ViewModelBase<UcfDataViewModel>
    {
        /// <summary>
        /// Chooses which UCFData value this row shows in Name and edits in Value.
        /// </summary>
        private UcfParameterType _type;

        public bool Enabled
        {
            get { return Owner.AllowEditing; }
        }

        public string Name
        {
            get
            {
                switch (_type)
                {
                    case UcfParameterType.G:
                        return Resources.UcfDataParameterG;
                    case UcfParameterType.A0:
                        return Resources.UcfDataParameterA0;
                    case UcfParameterType.N:
                        return Resources.UcfDataParameterN;
                    case UcfParameterType.M:
                        return Resources.UcfDataParameterM;
                }
                // An unrecognised type gives an empty name, and Value returns null for it.
                return String.Empty;
            }
        }

        public object Value
        {
            get
            {
                switch (_type)
                {
                    case UcfParameterType.G:
                        return Owner.Data.G;
                    case UcfParameterType.A0:
                        return Owner.Data.A0;
                    case UcfParameterType.N:
                        // N and M are not stored separately: they are the current coefficient
                        // counts, returned as Byte.
                        return (Byte)Owner.Data.CoeffNoms.Count;
                    case UcfParameterType.M:
                        return (Byte)Owner.Data.CoeffsDenoms.Count;
                }
                return null;
            }
            set
            {
                switch (_type)
                {
                    case UcfParameterType.G:
                        {
                            // The range check applies to the rounded value, so the stored G
                            // already has DoubleParameterPrecision decimals.
                            Double val = Math.Round(Convert.ToDouble(value), Features.DoubleParameterPrecision);
                            // The bounds are symmetric around zero at Features.maxUdfCoeff, and
                            // the message names both ends.
                            if (val < -Features.maxUdfCoeff || val > Features.maxUdfCoeff)
                                throw new ValidationException(
                                    String.Format(Resources.PageViewModelBase_ValueNotIncludedInRange, -Features.maxUdfCoeff,
                                        Features.maxUdfCoeff));

                            Owner.Data.G = val;
                            break;
                        }
                    case UcfParameterType.A0:
                        {
                            Double val = Math.Round(Convert.ToDouble(value), Features.DoubleParameterPrecision);
                            if (val < -Features.maxUdfCoeff || val > Features.maxUdfCoeff)
                                throw new ValidationException(
                                    String.Format(Resources.PageViewModelBase_ValueNotIncludedInRange, -Features.maxUdfCoeff,
                                        Features.maxUdfCoeff));

                            Owner.Data.A0 = val;
                            break;
                        }
                    case UcfParameterType.N:
                        {
                            // Convert.ToInt16 throws for text that is not a number or lies outside
                            // the short range. In-range values are clamped to 0..20, so 25 becomes
                            // 20 and -3 becomes 0.
                            int val = Convert.ToInt16(value);
                            val = Math.Max(0, Math.Min(val, 20));

                            Owner.Data.SetNomCount(val);

                            // Rebuilding the list makes the grid show the new number of
                            // coefficient rows.
                            Owner.UpdateNomCoeffList();
                            break;
                        }
                    case UcfParameterType.M:
                        {
                            int val = Convert.ToInt16(value);
                            val = Math.Max(0, Math.Min(val, 20));

                            Owner.Data.SetDenomCount(val);

                            Owner.UpdateDenomCoeffList();
                            break;
                        }
                }
            }
        }


        public UcfDataParameterViewModel(UcfDataViewModel owner, UcfParameterType type) : base(owner)
        {
            _type = type;
        }
    }

    internal class NomCoeffViewModel : ViewModelBase<UcfDataViewModel>
    {
        private NomCoeff _nomCoeff;

        public bool Enabled
        {
            get { return Owner.AllowEditing; }
        }

        public int Index
        {
            // Comes from the coefficient's No field.
            get { return _nomCoeff.No; }
        }

        public double N
        {
            get { return _nomCoeff.n; }
            set
            {
                // n must be a whole number from 0 to twice CountSamples. With CountSamples 20 the
                // range is 0..40: 40.4 rounds to 40 and is kept, while 40.6 rounds to 41 and
                // raises ValidationException.
                int rangeMax = Owner.CountSamples*2;
                value = Math.Round(value, 0);
                if (value < 0 || value > rangeMax)
                    throw new ValidationException(String.Format(Resources.PageViewModelBase_ValueNotIncludedInRange, 0, rangeMax));
                _nomCoeff.n = value;
            }
        }

        public double B
        {
            get { return _nomCoeff.b; }
            set
            {
                // b is rounded first and must lie in -1..1; a rejected value leaves the
                // coefficient unchanged.
                value = Math.Round(value, Features.DoubleParameterPrecision);
                if (value < -1 || value > 1)
                    throw new ValidationException(String.Format(Resources.PageViewModelBase_ValueNotIncludedInRange, -1,
                        1));
                _nomCoeff.b = value;
            }
        }

        public NomCoeffViewModel(UcfDataViewModel owner, NomCoeff nomCoeff) : base(owner)
        {
            _nomCoeff = nomCoeff;
        }
    }

    internal class DenomCoeffViewModel : ViewModelBase<UcfDataViewModel>
    {
        private DenomCoeff _denomCoeff;

        public bool Enabled
        {
            get { return Owner.AllowEditing; }
        }

        public int Index
        {
            get { return _denomCoeff.No; }
        }

        public double M
        {
            get { return _denomCoeff.m; }
            set
            {
                int rangeMax = Owner.CountSamples*2;
                value = Math.Round(value, 0);
                // Unlike n, m must be at least 1, so a denominator index of 0 is rejected.
                if (value < 1 || value > rangeMax)
                    throw new ValidationException(String.Format(Resources.PageViewModelBase_ValueNotIncludedInRange, 1, rangeMax));
                _denomCoeff.m = Math.Round(value, Features.DoubleParameterPrecision);
            }
        }

        public double A
        {
            get { return _denomCoeff.a; }
            set
            {
                // Follows the same rule as the numerator's b: round first, then require -1..1.
                value = Math.Round(value, Features.DoubleParameterPrecision);
                if (value < -1 || value > 1)
                    throw new ValidationException(String.Format(Resources.PageViewModelBase_ValueNotIncludedInRange, -1,
                        1));
                _denomCoeff.a = Math.Round(value, Features.DoubleParameterPrecision);
            }
        }

        public DenomCoeffViewModel(UcfDataViewModel owner, DenomCoeff denomCoeff) : base(owner)
        {
            _denomCoeff = denomCoeff;
        }
    }
}
