/*
 * An IEC 103 variables table view. Once WpfView has set the Iec103VariablesTableViewModel as
 * DataContext, it fills the Add menu with one item per entry of the configuration's
 * VariableTable_1 limits. Each item runs the view model's AddVarCommand with that entry's value as
 * an integer.
 */
using System;
using System.Windows.Controls;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGWpfPresentation.ViewModels.Protocols.Iec103;

namespace Melrevio.CZGWpfPresentation.Views
{
    /// <summary>
    /// Логика взаимодействия для VariablesTableView.xaml
    /// </summary>
    public partial class VariablesTableView : WpfView
    {
        public VariablesTableView()
        {
            InitializeComponent();
        }

        protected override ViewModels.IViewModel CreateViewModel(CzgConfig2 config)
        {
            return new Iec103VariablesTableViewModel();
        }
        
        protected override void Initialized()
        {
            // Initialized runs only after DataContext already holds the view model, which the
            // command lookup below depends on.
            base.Initialized();

            var limits = CzgConfig.LZGConfig.LimitsList.VariableTable_1;
            // With no limits list, the Add menu stays empty.
            if (limits != null)
            {
                foreach (var enumerator in limits.Values)
                {
                    // The entry is kept in Tag, while the command receives Convert.ToInt32 of its
                    // Value, which throws if that value cannot be converted to an int.
                    AddMenuItem.Items.Add(new MenuItem()
                    {
                        Header = enumerator.Name,
                        Tag = enumerator,
                        Command = (this.DataContext as Iec103VariablesTableViewModel).Maybe(vm => vm.AddVarCommand),
                        CommandParameter = Convert.ToInt32(enumerator.Value)
                    });
                }
            }
        }
    }
}
