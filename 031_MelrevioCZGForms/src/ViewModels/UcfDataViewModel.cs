/*
 * Exposes a UCF data object and its numerator and denominator coefficients for editing as strings.
 * Each string setter parses input with DataParser.TryParseDouble and checks it against a fixed or
 * sample-count-based range. A rejected value shows a formatted range error and leaves the stored
 * value unchanged; an accepted one is rounded and stored. Getters format with the invariant
 * culture, so they print a dot decimal separator whatever the UI locale. UcfDataViewModel builds
 * one child view model per coefficient and passes its current CountSamples, so CountSamples should
 * be set before the Update methods are called.
 */
using System.Collections.Generic;
using Melrevio.CZGLib.CZG2.Chains;
using System.Linq;
using Melrevio.CZGForms.Utils;
using Melrevio.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;
using Melrevio.CZGForms.Properties;

namespace Melrevio.CZGForms.ViewModels
{
    class UcfDataViewModel : ViewModelBase
    {
        /// <summary>
        /// Null until UpdateNomCoeffVM runs; each call replaces it with a new list rather than
        /// editing it in place.
        /// </summary>
        public List<NomCoeffViewModel> NomCoeffVM;
        public List<DenomCoeffViewModel> DenomCoeffVM;

        public string G
        {
            get { return Data.G.ToString(CultureInfo.InvariantCulture); }
            set
            {
                double res;
                // The range is inclusive, so -10000 and 10000 are accepted; accepted values are
                // rounded to four decimals, so "1.234567" is stored as 1.2346.
                int min = -10000, max = 10000, precision = 4;
                if (!DataParser.TryParseDouble(value, out res) || res < min || res > max)
                {
                    Common.Common.ShowError(string.Format(Resources.TerminalSettingsView2_dataGridViewHirshmanParams_CellValidating_Range_Error, min, max));
                }
                else
                {
                    Data.G = Math.Round(res,precision);
                }
            }
        }
        public string A0
        {
            get { return Data.A0.ToString(CultureInfo.InvariantCulture); }
            set
            {
                double res;
                // Same bounds and rounding as G; a rejected input keeps the previous A0.
                int min = -10000, max = 10000,precision=4;
                if (!DataParser.TryParseDouble(value, out res) || res < min || res > max)
                {
                    Common.Common.ShowError(string.Format(Resources.TerminalSettingsView2_dataGridViewHirshmanParams_CellValidating_Range_Error, min, max));
                }
                else
                {
                    Data.A0 = Math.Round(res, precision);
                }
            }
        }

        // число числителей
        public byte N
        {
            // Read back from the list size, so after a set the value reflects whatever count the
            // list holds once SetNomCount has run.
            get { return (byte)Data.CoeffNoms.Count; }
            set { Data.SetNomCount(value); }
        }
        // число знаменателей
        public byte M
        {
            get { return (byte)Data.CoeffsDenoms.Count; }
            set { Data.SetDenomCount(value); }
        }

        public UCFData Data { get; set; }
        public UcfDataViewModel(UCFData data)
        {
            Data = data;
        }

        public void UpdateNomCoeffVM()
        {
            // Each child receives CountSamples at creation; changing CountSamples later does not
            // reach existing children until this is called again.
            NomCoeffVM = Data.CoeffNoms.Select(c => new NomCoeffViewModel(c,CountSamples)).ToList();
        }
        public void UpdateDenomCoeffVM()
        {
            DenomCoeffVM = Data.CoeffsDenoms.Select(c => new DenomCoeffViewModel(c,CountSamples)).ToList();
        }

        /// <summary>
        /// Число выборок (отсчетов)
        /// </summary>
        public int CountSamples { get; set; }
    }

    public class NomCoeffViewModel:ViewModelBase
    {
        private NomCoeff NomCoeff;
        public NomCoeffViewModel(NomCoeff nomCoeff,int countSamples)
        {
            NomCoeff = nomCoeff;
            CountSamples = countSamples;
        }

        public Int32 No
        {
            get { return NomCoeff.No; }
            set { NomCoeff.No = value; }
        }
        public string n
        {
            get { return NomCoeff.n.ToString(CultureInfo.InvariantCulture); }
            set
            {
                double res;
                // The upper bound scales with the sample count: with CountSamples 100, n must lie
                // in 0..200, and "150.6" passes and is stored as 151 after rounding to a whole
                // number. With CountSamples 0, only 0 is accepted.
                int min = 0, max = CountSamples*2;
                // A null value is rejected before parsing and reported with the same range
                // message.
                if (value == null || !DataParser.TryParseDouble(value, out res) || res < min || res > max)
                {
                    Common.Common.ShowError(string.Format(Resources.TerminalSettingsView2_dataGridViewHirshmanParams_CellValidating_Range_Error, min, max));
                }
                else
                {
                    NomCoeff.n = Math.Round(res);
                }
            }
        }
        public string b
        {
            get { return NomCoeff.b.ToString(CultureInfo.InvariantCulture); }
            set
            {
                double res;
                // b is limited to -1..1 inclusive and kept to four decimals, so "0.123456" becomes
                // 0.1235.
                int min = -1, max = 1, precision = 4;
                if (value == null || !DataParser.TryParseDouble(value, out res) || res < min || res > max)
                {
                    Common.Common.ShowError(string.Format(Resources.TerminalSettingsView2_dataGridViewHirshmanParams_CellValidating_Range_Error, min, max));
                }
                else
                {
                    NomCoeff.b = Math.Round(res, precision);
                }
            }
        }

        /// <summary>
        /// Число выборок (отсчетов)
        /// </summary>
        public int CountSamples { get; set; }
    }

    public class DenomCoeffViewModel : ViewModelBase
    {
        private DenomCoeff DenomCoeff;
        public DenomCoeffViewModel(DenomCoeff nomCoeff, int countSamples)
        {
            DenomCoeff = nomCoeff;
            CountSamples = countSamples;
        }

        public Int32 No
        {
            get { return DenomCoeff.No; }
            set { DenomCoeff.No = value; }
        }
        public string a
        {
            get { return DenomCoeff.a.ToString(CultureInfo.InvariantCulture); }
            set
            {
                double res;
                int min = -1, max = 1, precision = 4;
                // Same bounds, precision and null handling as the numerator's b.
                if (value == null || !DataParser.TryParseDouble(value, out res) || res < min || res > max)
                {
                    Common.Common.ShowError(string.Format(Resources.TerminalSettingsView2_dataGridViewHirshmanParams_CellValidating_Range_Error, min, max));
                }
                else
                {
                    DenomCoeff.a = Math.Round(res, precision);
                }
            }
        }
        public string m
        {
            get { return DenomCoeff.m.ToString(CultureInfo.InvariantCulture); }
            set
            {
                double res;
                // Unlike n, m starts at 1, so zero is rejected; with CountSamples 100 the accepted
                // range is 1..200, rounded to a whole number. With CountSamples 0 the maximum is
                // 0, so every value fails.
                int min = 1, max = CountSamples*2;
                if (value == null || !DataParser.TryParseDouble(value, out res) || res < min || res > max)
                {
                    Common.Common.ShowError(string.Format(Resources.TerminalSettingsView2_dataGridViewHirshmanParams_CellValidating_Range_Error, min, max));
                }
                else
                {
                    DenomCoeff.m = Math.Round(res);
                }
            }
        }

        /// <summary>
        /// Число выборок (отсчетов)
        /// </summary>
        public int CountSamples { get; set; }
    }
}
