using System.Windows;
using System.Windows.Controls;

namespace Arm4.View
{

    /// <summary>
    /// AnalogInputsAsuSettingsView.xaml
    /// </summary>
    public partial class AnalogInputsAsuSettingsView : UserControl
    {
        /// <summary>
        /// The grid is adjusted on load rather than here because the data context is not yet set
        /// while the constructor runs.
        /// </summary>
        public AnalogInputsAsuSettingsView()
        {
            // Creates SignalsList, which the load handler passes on when it attaches the extra
            // column.
            this.InitializeComponent();
        }

        /// <summary>
        /// Обработчик выполнения загрузки представления.
        /// </summary>
        /// <param name="sender">Объект, инициировавший событие.</param>
        /// <param name="e">Аргументы события.</param>
        private void AnalogInputsAsuSettingsView_OnLoaded(object sender, RoutedEventArgs e)
        {
            // В случае, если ЗС не поддерживает осциллограммы и замеры снимались
            // непосредственно комтрейдом, в таблице надо всё равно отображать состояние ТИ=1 «Исправность измерений».
            if (this.DataContext is AnalogInputsAsuSettings dataContext && !dataContext.OscColumnsVisible)
            {
                // The checkbox column is attached only when oscillogram columns are hidden; with
                // them visible the grid is left as declared in the markup.
                ClipboardRadGridViewSettings.AttachCorrectionCheckboxColumn(this.SignalsList);
            }
        }
    }
}
