/*
 * Represents one zoom step for the timeline diagram. CreateList builds the fixed ascending list of
 * scale values and checks only the entry equal to 1. The owning tab moves up and down this list by
 * index and starts from the checked item.
 */
using System.Collections.Generic;
using System.Linq;
using Melrevio.CZGWpfPresentation.ViewModels;

namespace Syrotec.WpfLibrary.ViewModels
{
    public class ScaleItem: ViewModelBase
    {
        private bool _checked;

        public string Header
        {
            get;
            set;
        }

        public bool Checked
        {
            get { return _checked; }
            set
            {
                _checked = value;
                RaisePropertyChanged(() => Checked);
            }
        }

        public double Value
        {
            get;
            set;
        }

        public static List<ScaleItem> CreateList()
        {
            // The values must stay in ascending order, because ScaleUp and ScaleDown step through
            // the list by index.
            var baseValues = new double[]{0.001, 0.0025, 0.005, 0.01, 0.025, 0.05, 0.1, 0.25, 0.5, 0.75, 1, 1.5, 2, 3, 4, 6, 8, 10, 20, 50, 100, 200, 500, 1000, };
            var scaleItems = baseValues.Select(k => new ScaleItem {Value = k, Checked = k.Equals(1)}).ToList();
            return scaleItems;
        }
    }
}
