/*
 * Represents one matrix column tied to a transmitter command index on one line-interface group. It
 * is labelled by its one-based index and the Imos name, and it gives the horizontal offsets used
 * for layout.
 */
using Cfg.Properties;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Matrix;
using System;
using System.Windows;
using System.Windows.Controls.Primitives;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace Arm4.View.DigitalInterfaceUnit
{
    internal class MatrixLineInterfaceColumnViewModel : ViewModelBase<MatrixLineInterfaceViewModel>
    {
        private readonly int _index;

        public int Group { get; set; }
        public readonly CzgImos2 Imos;
        public int TransmiterIndex { get; set; }

        /// <summary>
        /// D2 pads the index to two digits, so index 5 shows as "05. " followed by Imos.Name.
        /// </summary>
        public string Name => $"{Index:D2}. {Imos.Name}";
        public int Index { get; set; }
        public string Tooltip => Name;
        public readonly CzgDigitalOutputBlockCircuit Circuit;

        /// <summary>
        /// Assumes a one-based index: index 1 gives X = 0 and index 3 gives X = 40.
        /// </summary>
        public double X => (_index - 1) * 20;

        /// <summary>
        /// Unlike X, this uses the column's current position in Owner.Columns, so it shifts when
        /// that list changes. A column missing from the list gets -20.
        /// </summary>
        public Thickness ReadonlyMargin => new Thickness(Owner.Columns.IndexOf(this) * 20, 0, 0, 0);

        public MatrixLineInterfaceColumnViewModel(MatrixLineInterfaceViewModel owner, CzgImos2 imos, int group, int indexColumn, int index)
            : base(owner)
        {
            Imos = imos;
            TransmiterIndex = indexColumn;
            Group = group;
            UpdateTooltip();
            Index = index;
            _index = index;
        }

        public void UpdateTooltip()
        {
            OnPropertyChanged("Name");
            OnPropertyChanged("Tooltip");
        }
    }
}
