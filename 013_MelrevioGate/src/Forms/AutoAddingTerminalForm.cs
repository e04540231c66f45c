/*
 * Lets the user pick an Ethernet interface that has an IPv4 address, scans it with a
 * TerminalIPScaner and shows the terminals found as a checklist, leaving out any whose IP and
 * network address both match an entry in AddedTerminalAddrInfos. Showing the form fills the
 * interface list and sets CurrentInterface, whose setter starts the first scan. Closing the
 * drop-down sets it again and rescans only if the interface changed, while the scan button always
 * rescans. Each scan blocks the UI thread until it ends, then checks every row, and the caller
 * reads the checked rows through TerminalAddrInfos.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using Melrevio.Common;
using Melrevio.Gate.Properties;
using Melrevio.Gate.ScanerService;

namespace Melrevio.Gate.Forms
{
    //Форма автозаполнения базы данных терминалов
    public partial class AutoAddingTerminalForm : Form
    {
        //Сканнер со службами
        private TerminalIPScaner scaner;
        /// <summary>
        /// The last interface set through CurrentInterface, which compares against it to avoid
        /// rescanning the same adapter.
        /// </summary>
        private NetworkInterface _curInterface = null;
        //Добавленные терминалы
        private List<TerminalAddrInfo> addedTerminalAddrInfos = new List<TerminalAddrInfo>();

        public AutoAddingTerminalForm()
        {
            InitializeComponent();
        }

        //Обновить список установленных терминалов
        private void UpdateTerminalList(NetworkInterface networkInterface)
        {
            if (scaner != null)
            {
                scaner.Dispose();
                scaner = null;
            }
            scaner = new TerminalIPScaner(50001, 50000);
            // The buttons and the interface box stay disabled for the whole scan and are
            // re-enabled on both the error path and the success path.
            gbButtons.Enabled = false;
            // These hold the name and IP of the previous result, so that duplicates sitting next
            // to each other in the sorted output are listed only once.
            string prevName = string.Empty;
            string prevIp = string.Empty;
            //Запускаем сканирование
            comboBoxSelectInterface.Enabled = false;
            try
            {
                using (scaner)
                {
                    // After Start, the loop below polls IsWork every 500 ms on the UI thread, so
                    // the form handles no input or repaint until the scan finishes.
                    scaner.Start(networkInterface);
                    //Ждем его завершения
                    while (scaner.IsWork)
                        Thread.Sleep(500);
                }
            }
            catch (Exception)
            {
                // On any failure the list is cleared, so no terminals from an earlier scan can be
                // checked, and the method returns before filling it.
                gbButtons.Enabled = true;
                comboBoxSelectInterface.Enabled = true;
                scaner.IsWork = false;
                lvTerminals.Items.Clear();
                Gate.Log.Info(Resources.AutoAddingTerminals_Error);
                return;
            }

            //Заполнение списка найденных терминалов в ListView
            lvTerminals.Items.Clear();

            // Keeps only terminals with DataIsReady whose IP text and NetAddress do not both match
            // an added terminal. The results are sorted by Name and then by IP text, so equal
            // pairs come out next to each other.
            foreach (var item in scaner.FindedTerminalIPs.Where(
                    term => term.DataIsReady && !addedTerminalAddrInfos.Any(
                            _term => term.IP.ToString() == _term.IP.ToString() && term.NetAddress == _term.NetAddress))
                .OrderBy(t => t.Name).ThenBy(t => t.IP.ToString()))
            {
                if (prevName != item.Name || prevIp != item.IP.ToString())
                {
                    ListViewItem li = lvTerminals.Items.Add(string.Empty);
                    // The Tag carries the item that TerminalAddrInfos returns when the row is
                    // checked, while the first column is left blank.
                    li.Tag = item;
                    li.SubItems.Add(new ListViewItem.ListViewSubItem(li, item.Name));
                    li.SubItems.Add(new ListViewItem.ListViewSubItem(li, item.IP.ToString())); 
                    li.SubItems.Add(new ListViewItem.ListViewSubItem(li, item.NetAddress.ToString()));
                }

                prevName = item.Name;
                prevIp = item.IP.ToString();
            }

            SelectAll(true);
            gbButtons.Enabled = true;
            comboBoxSelectInterface.Enabled = true;
        }

        //Происходит при нажатии на кнопку "Искать"
        private void btnScan_Click(object sender, EventArgs e)
        {
            // Rescans the selected interface even when it is unchanged, and leaves
            // CurrentInterface untouched.
            UpdateTerminalList(comboBoxSelectInterface.SelectedItem as NetworkInterface);
        }

        //Отметка чекбоксов
        private void SelectAll(bool select)
        {
            // Each Checked change raises ItemChecked, which recomputes cbSelectAll.
            lvTerminals.Items.Cast<ListViewItem>().ToList().ForEach(x => x.Checked = select);
        }

        //Возвращает список отмеченных терминалов
        public List<TerminalAddrInfo> TerminalAddrInfos
        {
            get
            {
                // Built fresh on every read from the rows' check state.
                return 
                     lvTerminals.Items
                        .Cast<ListViewItem>()
                        .Where(item => item.Checked)
                        .Select(item => (TerminalAddrInfo)item.Tag).ToList();
            }
        }

        private void AutoAddingTerminalForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only an OK close with at least one checked terminal asks for confirmation, while
            // Cancel, or OK with nothing checked, closes directly.
            if (DialogResult == DialogResult.OK && TerminalAddrInfos.Any())
            {
                if (Common.Common.ShowInfoYesNo(string.Format(Common.Properties.Resources.AutoAddingTerminalForm_AutoAddingTerminalForm_FormClosing_Продолжить_добавление__0__терминала_ов_, TerminalAddrInfos.Count)) ==
                    DialogResult.Yes)
                    return;
                // Any answer other than Yes keeps the dialog open with its checks intact.
                e.Cancel = true;
            }
        }

        private void cbSelectAll_CheckedChanged(object sender, EventArgs e)
        {
            SelectAll(cbSelectAll.Checked);
        }

        private void lvTerminals_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            // Detaching the handler stops the assignment below from calling SelectAll, which would
            // otherwise uncheck every row as soon as one row is unchecked.
            cbSelectAll.CheckedChanged -= cbSelectAll_CheckedChanged;
            cbSelectAll.Checked = lvTerminals.Items.Cast<ListViewItem>().All(item => item.Checked);
            cbSelectAll.CheckedChanged += cbSelectAll_CheckedChanged;
        }

        //Добавленные терминалы
        public List<TerminalAddrInfo> AddedTerminalAddrInfos
        {
            // Must be set before the form is shown, because the first scan runs from Shown and
            // already filters against this list.
            set { addedTerminalAddrInfos = value; }
        }

        private void AutoAddingTerminalForm_Shown(object sender, EventArgs e)
        {
            var allInterfaces = NetworkInterface.GetAllNetworkInterfaces()
                .Where(interf => interf.NetworkInterfaceType == NetworkInterfaceType.Ethernet);

            comboBoxSelectInterface.Items.Clear();
            foreach (var item in allInterfaces)
            {
                var inf = item.GetIPProperties().UnicastAddresses.FirstOrDefault(adres => adres.Address.AddressFamily == AddressFamily.InterNetwork);

                if (inf != null)
                {
                    comboBoxSelectInterface.Items.Add(item);
                }
            }

            // With no suitable interface nothing is selected and CurrentInterface stays null, so
            // no scan starts.
            if (comboBoxSelectInterface.Items.Count > 0)
                comboBoxSelectInterface.SelectedIndex = 0;

            CurrentInterface = comboBoxSelectInterface.SelectedItem as NetworkInterface;
        }

        private NetworkInterface CurrentInterface
        {
            get
            {
                return _curInterface;
            }
            set
            {
                // The drop-down rebuilds its items from a fresh GetAllNetworkInterfaces call, so
                // the same adapter can come back as another object, and its Id is compared too.
                if (ReferenceEquals(_curInterface, value))
                    return;
                if(value != null && _curInterface != null && _curInterface.Id == value.Id)
                    return;
                // The field is updated before scanning, so an interface whose scan failed still
                // counts as current.
                _curInterface = value;
                UpdateTerminalList(value);
            }
        }

        private void comboBoxSelectInterface_DropDownClosed(object sender, EventArgs e)
        {
            CurrentInterface = comboBoxSelectInterface.SelectedItem as NetworkInterface;
        }

        /// <summary>
        /// Rebuilds the list each time it opens and restores the previous choice by Id.
        /// </summary>
        private void comboBoxSelectInterface_DropDown(object sender, EventArgs e)
        {
            var allInterfaces = NetworkInterface.GetAllNetworkInterfaces()
                .Where(interf => interf.NetworkInterfaceType == NetworkInterfaceType.Ethernet);
            var prevItem = comboBoxSelectInterface.SelectedItem as NetworkInterface;

            comboBoxSelectInterface.Items.Clear();
            foreach (var item in allInterfaces)
            {
                var inf = item.GetIPProperties().UnicastAddresses.FirstOrDefault(adres => adres.Address.AddressFamily == AddressFamily.InterNetwork);

                if (inf != null)
                {
                    comboBoxSelectInterface.Items.Add(item);
                    if(prevItem != null && prevItem.Id == item.Id)
                        comboBoxSelectInterface.SelectedItem = item;
                }
            }
            // If the previous adapter is gone, the first one is chosen, and it is scanned only
            // when the drop-down closes.
            if (comboBoxSelectInterface.SelectedIndex == -1 && comboBoxSelectInterface.Items.Count > 0)
                comboBoxSelectInterface.SelectedIndex = 0;
        }
    }
}
