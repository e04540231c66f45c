using System;
using System.Linq;
using System.Windows.Forms;

namespace Melrevio.CZGForms
{
    /// <summary>
    /// Вид системных настроек терминала. Главное окно подписывается на удаление Ethernet-протокола
    /// и на изменение дополнительных параметров GOOSE.
    /// </summary>
    public class TerminalSettingsView2 : CzgDocumentView2
    {
        public event EventHandler EthernetProtocolRemoveHandler;

        public event EventHandler GooseAdditionalParameterChangedHandler;

        protected void OnEthernetProtocolRemoved() => EthernetProtocolRemoveHandler?.Invoke(this, EventArgs.Empty);

        protected void OnGooseAdditionalParameterChanged() => GooseAdditionalParameterChangedHandler?.Invoke(this, EventArgs.Empty);

        /// <summary>
        /// Закрывает открытую на редактирование ячейку (до начала обновления конфигурации).
        /// </summary>
        protected void CloseCheckComboBoxCell()
        {
            foreach (var grid in Controls.OfType<DataGridView>().Where(g => g.IsCurrentCellInEditMode))
                grid.EndEdit();
        }
    }
}
