using System.Linq;
using System.Windows.Forms;

namespace Melrevio.CZGForms
{
    /// <summary>
    /// Вид индекса программной функциональности (ИПФ) конфигурации: перечень ИПФ библиотеки устройства
    /// с отметкой того, что задан в конфигурации (код сравнивается с расшифрованным кодом клиента).
    /// Только просмотр: от ИПФ зависит редакция (лицензия) документа, вид ее не меняет.
    /// </summary>
    public class FunctionIndexSettingsView : CzgDocumentView2
    {
        private readonly ListBox _functionsList = new ListBox { Dock = DockStyle.Fill, SelectionMode = SelectionMode.One, Enabled = false };

        public FunctionIndexSettingsView()
        {
            Controls.Add(_functionsList);
        }

        protected override void OnUpdatingView()
        {
            _functionsList.Items.Clear();
            var codes = CZGConfig.LZGConfig.FunctionalityCodeList.ToList();
            codes.ForEach(code => _functionsList.Items.Add(code.Name));
            _functionsList.SelectedIndex = codes.FindIndex(code => code.FunctionalityCode == CZGConfig.Client.FunctionalityCodeDecrypted);
        }
    }
}
