/*
 * Dialog that edits a working copy of the configuration library. Add... reads each chosen file's
 * version and appends it as a user configuration. Delete removes the selected non-standard items.
 * After every change, Fill rebuilds the rows from that copy. ConfigsLibraryEditViewModel records
 * what was added and what was deleted so the caller can apply both lists after OK; this code only
 * reads library.Configs and never changes the library.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Melrevio.CZGLib;
using Melrevio.CZGLib.CZG.Version;

namespace Melrevio.CZGGenerator
{
    /// <summary>
    /// Редактор библиотеки конфигураций: показывает все конфигурации, добавляет пользовательские
    /// из файлов и помечает пользовательские к удалению. Изменения применяет вызывающий по OK.
    /// </summary>
    public class ConfigsLibraryEditForm : Form
    {
        /// <summary>
        /// HideSelection is off so the selected rows stay highlighted while the focus is on a
        /// button.
        /// </summary>
        private readonly ListView listView = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true, HideSelection = false };

        public ConfigsLibraryEditViewModel ViewModel { get; }

        public ConfigsLibraryEditForm(ConfigsLibrary library)
        {
            ViewModel = new ConfigsLibraryEditViewModel(library);
            Text = "Configurations library";
            StartPosition = FormStartPosition.CenterParent;
            Width = 640;
            Height = 400;
            listView.Columns.Add("Name", 260);
            listView.Columns.Add("Type", 120);
            listView.Columns.Add("Version", 120);
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 34 };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
            var remove = new Button { Text = "Delete" };
            var add = new Button { Text = "Add..." };
            // Each row's Tag holds its ConfigLibraryItem (set in Fill), and the list is rebuilt
            // afterwards because the view model may have removed items.
            remove.Click += (s, e) => { ViewModel.Delete(listView.SelectedItems.Cast<ListViewItem>().Select(i => (ConfigLibraryItem)i.Tag)); Fill(); };
            add.Click += (s, e) => AddFiles();
            // With right-to-left flow the first control sits at the right edge, so the buttons
            // read Add..., Delete, OK, Cancel from left to right.
            buttons.Controls.AddRange(new Control[] { cancel, ok, remove, add });
            Controls.Add(listView);
            Controls.Add(buttons);
            AcceptButton = ok;
            CancelButton = cancel;
            Fill();
        }

        private void AddFiles()
        {
            using (var ofd = new OpenFileDialog { Filter = Features.StringArhFilter, Multiselect = true })
            {
                if (ofd.ShowDialog(this) != DialogResult.OK)
                    return;
                foreach (var fileName in ofd.FileNames)
                {
                    CZGVersion version;
                    // Files whose configuration version can't be read are not added.
                    if (ConfigsLibrary.TryParseConfigAdvVersion(fileName, out version))
                        ViewModel.Add(new ConfigLibraryItem(fileName, version, isUserFolder: true));
                }
                Fill();
            }
        }

        private void Fill()
        {
            listView.Items.Clear();
            // Standard configurations are drawn in the gray text color to set them apart, since
            // Delete ignores them.
            foreach (var config in ViewModel.Configs)
                listView.Items.Add(new ListViewItem(new[] { config.Name, config.Type, config.CoreVersion }) { Tag = config, ForeColor = config.IsStandard ? System.Drawing.SystemColors.GrayText : listView.ForeColor });
        }
    }

    /// <summary>
    /// Library shown by <see cref="ConfigsLibraryEditForm"/>: the library's configurations less the
    /// deleted ones, plus the added ones. Standard configurations can't be deleted, and at most
    /// <see cref="ConfigsLibrary.MaxUserConfigCount"/> user configurations are kept.
    /// </summary>
    public class ConfigsLibraryEditViewModel
    {
        private readonly List<ConfigLibraryItem> _deleted = new List<ConfigLibraryItem>();
        private readonly List<ConfigLibraryItem> _added = new List<ConfigLibraryItem>();

        public ConfigsLibraryEditViewModel(ConfigsLibrary library)
        {
            // The view model works on its own list, so adding or removing here leaves
            // library.Configs unchanged.
            Configs = library.Configs.ToList();
        }

        public List<ConfigLibraryItem> Configs { get; }

        public void Add(ConfigLibraryItem config)
        {
            // Once the user configurations reach MaxUserConfigCount, a further item is dropped
            // without a message; with a limit of 10 and 10 user items, an eleventh file is not
            // added.
            if (Configs.Count(c => !c.IsStandard) >= ConfigsLibrary.MaxUserConfigCount)
                return;
            Configs.Add(config);
            _added.Add(config);
        }

        public void Delete(IEnumerable<ConfigLibraryItem> configs)
        {
            // ToList takes the filtered items before Configs is modified, so passing Configs
            // itself as the argument does not break the enumeration.
            foreach (var config in configs.Where(c => !c.IsStandard).ToList())
            {
                Configs.Remove(config);
                // An item added in this session is simply dropped again.
                if (!_added.Remove(config))
                    _deleted.Add(config);
            }
        }

        /// <summary>
        /// Both getters return new lists, so callers can't alter the view model's records through
        /// them.
        /// </summary>
        public List<ConfigLibraryItem> GetDeleteConfigsLibrary() => _deleted.ToList();

        public List<ConfigLibraryItem> GetNewConfigsLibrary() => _added.ToList();
    }
}
