/*
 * Sets up the IEC 103 variables table, creating an Iec103SlaveItemViewModel for each slave row and
 * passing the table itself as the owner.
 */
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Protocols.Iec103Master;

namespace Melrevio.CZGWpfPresentation.ViewModels.Protocols.Iec103
{
    public class Iec103VariablesTableViewModel : VariablesTableViewModelBase<CzgVariableTableItemIec103Parameters>
    {
        public Iec103VariablesTableViewModel()
        {
        }

        public Iec103VariablesTableViewModel(CzgConfig2 config) : base(config)
        {
        }

        public override SlaveItemViewModelBase<CzgVariableTableItemIec103Parameters> CreateDefaultViewModel()
        {
            return new Iec103SlaveItemViewModel(this);
        }

    }
}
