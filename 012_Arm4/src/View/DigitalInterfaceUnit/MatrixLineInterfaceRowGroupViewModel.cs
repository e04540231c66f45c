/*
 * Named row group for the matrix whose height grows by 20 for each row it holds.
 */
using System.Collections.Generic;
using Telerik.Windows.Controls;

namespace Arm4.View.DigitalInterfaceUnit
{
    class MatrixLineInterfaceRowGroupViewModel : ViewModelBase
    {
        #region Свойства

        public string Name { get; set; }

        public double Height
        {
            // Four rows give 80; reading this before MatrixCellRows is set throws.
            get { return MatrixCellRows.Count * 20; }
        }

        public List<MatrixLineInterfaceRowViewModel> MatrixCellRows { get; set; }

        #endregion
    }
}
