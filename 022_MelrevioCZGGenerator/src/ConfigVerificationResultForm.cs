/*
 * Dockable panel that lists the messages of a configuration verification result, one row per
 * message with its level and text. Assigning ConfigVerificationResult rebuilds the whole list from
 * that result.
 */
using System.Windows.Forms;
using Melrevio.CZGLib.CzgVerification;
using WeifenLuo.WinFormsUI.Docking;

namespace Melrevio.CZGGenerator
{
    /// <summary>
    /// Результаты проверки конфигурации: уровень и текст каждого сообщения.
    /// </summary>
    public class ConfigVerificationResultForm : DockContent
    {
        private readonly ListView _listView;
        private CzgConfigVerificationResult _configVerificationResult;

        public ConfigVerificationResultForm()
        {
            Text = "Ошибки в конфигурации";
            DockAreas = DockAreas.DockBottom | DockAreas.DockTop | DockAreas.DockLeft | DockAreas.DockRight | DockAreas.Float;
            _listView = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true };
            _listView.Columns.Add("Уровень", 100);
            _listView.Columns.Add("Сообщение", 800);
            Controls.Add(_listView);
        }

        /// <summary>
        /// Показываемый результат; null очищает список.
        /// </summary>
        public CzgConfigVerificationResult ConfigVerificationResult
        {
            get { return _configVerificationResult; }
            set
            {
                _configVerificationResult = value;
                // BeginUpdate and EndUpdate suspend redrawing, so a long message list is repainted
                // once rather than once per added row.
                _listView.BeginUpdate();
                // Old rows are always cleared first, so assigning null leaves an empty list and
                // assigning the same result again does not duplicate rows.
                _listView.Items.Clear();
                if (value != null)
                    foreach (var message in value.Messages)
                        _listView.Items.Add(new ListViewItem(new[] { message.Level.ToString(), message.Text }));
                _listView.EndUpdate();
            }
        }
    }
}
