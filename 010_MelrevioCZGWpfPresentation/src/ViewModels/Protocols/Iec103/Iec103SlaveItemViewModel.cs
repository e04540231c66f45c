/*
 * Turns a slave's variables into IEC 103 variable item view models for the table.
 */
using System.Linq;
using System.Collections.Generic;
using Melrevio.CZGLib.CZG2.Protocols.Iec103Master;

namespace Melrevio.CZGWpfPresentation.ViewModels.Protocols.Iec103
{
    internal class Iec103SlaveItemViewModel : SlaveItemViewModelBase<CzgVariableTableItemIec103Parameters>
    {
        public Iec103SlaveItemViewModel(VariablesTableViewModelBase<CzgVariableTableItemIec103Parameters> owner)
            : base(owner)
        {
        }

        public override List<VariableItemViewModelBase<CzgVariableTableItemIec103Parameters>> GetVariables()
        {
            // Each item is given this slave view model's CzgConfig and CommandManager, then cast
            // to the generic base type the table expects.
            return Slave.Variables.Select(variable => new Iec103VariableItemViewModel(variable) { CzgConfig = CzgConfig, CommandManager = CommandManager }).Cast<VariableItemViewModelBase<CzgVariableTableItemIec103Parameters>>().ToList();
        }
    }
}
