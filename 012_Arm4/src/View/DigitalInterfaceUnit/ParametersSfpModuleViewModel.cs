/*
 * Adds a settable list of line-interface parameter view models to the shared line-interface
 * parameters base.
 */
using System.Collections.Generic;
using Arm4.ViewModel;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Blocks;
using Telerik.Windows.Controls;

namespace Arm4.View.DigitalInterfaceUnit
{
    class ParametersSfpModuleViewModel : ParametersLineInterfaceViewModelBase
    {        
        public List<ParameterLineInterfaceViewModelBase> LineInterfacesList { get; set; }
    }        
}
