/*
 * Named header group for the matrix whose width grows by 20 for each column it holds.
 */
using System.Collections.Generic;
using Telerik.Windows.Controls;


namespace Arm4.View.DigitalInterfaceUnit
{
    class MatrixLineInterfaceColumnGroupViewModel : ViewModelBase
    {
        public string Name { get; set; }

        public double Width
        {
            // Three columns give 60; Columns must be set before Width is read.
            get { return Columns.Count * 20;}
        }

        public List<MatrixLineInterfaceColumnViewModel> Columns { get; set; } 
    }
}
