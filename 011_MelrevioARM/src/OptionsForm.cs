/*
 * Shows application settings in a dialog whose public properties read and write its controls
 * directly, converting between control state and setting values. On the connection tab, refresh
 * starts a network scan that timerScaner polls into listBoxFound. Entries reach listBoxUsing
 * through the move buttons, drag and drop, or the add and edit dialogs, and each change recomputes
 * the local-work checkbox through IsUsingLocalServerInfo. OK and Apply both validate through
 * CheckSettings; OK then closes the dialog, while Apply passes the form to SaveDelegate and stays
 * open. Reset reloads defaults from settings attributes and ResourceHelper.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Melrevio.ARM.Forms;
using Melrevio.ARM.Properties;
using Melrevio.ARMLib;
using Melrevio.ARMLib.Debug;
using Melrevio.CZGLib;
using Melrevio.Common;
using Melrevio.UUtils;
using NLog;

namespace Melrevio.ARM
{
    /// <summary>
    /// Форма настроек. Имеет долгую историю, родилась вместе с программой. Всем хороша, но очень нашпигована костылями.
    /// </summary>
    public partial class OptionsForm : Form
    {
        /// <summary>
        /// Every property below reads or writes controls built by InitializeComponent, so none of
        /// them may be used before this constructor has run.
        /// </summary>
        public OptionsForm()
        {
            this.InitializeComponent();
        }

        #region Properties

        /// <summary>
        /// Язык прицепления
        /// </summary>
        public string Language
        {
            get
            {
                // Maps the selected index to a language code: 0 gives "ru", 1 gives "en", 2 gives
                // "es". Any other index, including -1 when nothing is selected, falls back to
                // "ru". The order of the comboBoxLanguages items in the resources must therefore
                // match this switch.
                switch (this.comboBoxLanguages.SelectedIndex)
                {
                    case 0: return "ru";
                    case 1: return "en";
                    case 2: return "es";
                    default: return "ru";
                }
            }
            set
            {
                // The index i counts items as they are visited, so it can be assigned to
                // SelectedIndex as soon as a match is found.
                int i = 0;
                foreach (string item in this.comboBoxLanguages.Items)
                {
                    // Selects the first item whose display text contains value as a substring,
                    // using a current-culture comparison. If no item matches, the previous
                    // selection is kept.
                    if (item.IndexOf(value, StringComparison.CurrentCulture) >= 0)
                    {
                        this.comboBoxLanguages.SelectedIndex = i;
                        break;
                    }
                    i++;
                }
            }
        }

        /// <summary>
        /// Используемые серверы
        /// </summary>
        public string Servers
        {
            get
            {
                // Builds a ";"-terminated list from the part of each used server's ToString()
                // before its first ";", with empty pieces skipped. For two servers whose strings
                // start with "A;" and "B;", the result is "A;B;". An empty list yields an empty
                // string. Every item must be a ServerInfo or the cast throws.
                return
                    this.listBoxUsing.Items.Cast<object>()
                        .Aggregate(String.Empty, (current, t) => current + ((ServerInfo)t).ToString().Split(new[] { ";" }, StringSplitOptions.RemoveEmptyEntries)[0] + ";");
            }
            set
            {
                this.listBoxUsing.Items.Clear();
                // Replaces the whole used list: value is split on ";" with empty pieces dropped,
                // and each piece is parsed with ServerInfo.ParseWithoutHost. So "A;;B;" adds two
                // entries and "" leaves the list empty. value must not be null, and the local-work
                // checkbox is not updated here.
                var servers = value.Split(new[] { ";" }, StringSplitOptions.RemoveEmptyEntries);
                foreach (string server in servers)
                {
                    this.listBoxUsing.Items.Add(ServerInfo.ParseWithoutHost(server));
                }
            }
        }

        /// <summary>
        /// Период произведения измерений
        /// </summary>
        public int MeasurePeriod
        {
            // The designer sets a range of 300 to 9999999. The getter truncates the decimal to
            // int, and the setter throws ArgumentOutOfRangeException for values outside that
            // range.
            get { return (int)this.numericUpDownMeasurePeriod.Value; }
            set { this.numericUpDownMeasurePeriod.Value = value; }
        }

        /// <summary>
        /// Период обновления конфигурации
        /// </summary>
        public int ConfigUpdatesPeriod
        {
            // The designer sets a range of 100 to 9999999; the setter throws for values outside
            // it.
            get { return (int)this.numericUpDownConfigUpdatesPeriod.Value; }
            set { this.numericUpDownConfigUpdatesPeriod.Value = value; }
        }

        /// <summary>
        /// Локальная работа
        /// </summary>
        public bool LocalWork
        {
            get { return this.checkBoxLocalWork.Checked; }
            // Only changes the check mark and raises no Click. The used server list is therefore
            // left as is until SetLocalCheckBox runs, either from a user click or from
            // CheckSettings.
            set { this.checkBoxLocalWork.Checked = value; }
        }

        /// <summary>
        /// Запись лога
        /// </summary>
        public bool LogEnabled
        {
            get { return this.checkBoxLogEnabled.Checked; }
            set { this.checkBoxLogEnabled.Checked = value; }
        }

        /// <summary>
        /// Использование циклического избыточного кода для защиты от случайных повреждений при приеме
        /// по линии связи
        /// </summary>
        public bool CRCEnabled
        {
            get { return this.checkBoxCRCEnabled.Checked; }
            set { this.checkBoxCRCEnabled.Checked = value; }
        }

        /// <summary>
        /// Путь к программе "Просмотрщик осциллограмм"
        /// </summary>
        public string RecViewerPath
        {
            // The path getters return trimmed text while the setters store the value unchanged, so
            // surrounding spaces are dropped only when the value is read back.
            get { return this.textBoxRecViewerPath.Text.Trim(); }
            set { this.textBoxRecViewerPath.Text = value; }
        }

        /// <summary>
        /// Путь к "логическому редактору"
        /// </summary>
        public string LogicEditorPath
        {
            get { return this.textBoxLogicEditorPath.Text.Trim(); }
            set { this.textBoxLogicEditorPath.Text = value; }
        }

        /// <summary>
        /// Путь к файлу лицензии.
        /// </summary>
        public string LicenseFilePath
        {
            get { return this.textBoxLicenseFile.Text.Trim(); }
            set { this.textBoxLicenseFile.Text = value; }
        }

        /// <summary>
        /// Путь к файлу справки.
        /// </summary>
        public string HelpFilePath { get; set; }

        /// <summary>
        /// Путь к файлу данных
        /// </summary>
        public string DBPath
        {
            get { return this.textBoxDBPath.Text.Trim(); }
            set { this.textBoxDBPath.Text = value; }
        }

        /// <summary>
        /// Стиль кнопок на панели
        /// </summary>
        public ToolStripItemDisplayStyle ToolButtonStyle
        {
            get
            {
                // Looks up the display style at the combo's selected index in m_ToolButtonStyles,
                // so the four resource items of comboBoxStyle must be in the same order as that
                // array. The getter needs a selection, because index -1 throws
                // IndexOutOfRangeException.
                return this.m_ToolButtonStyles[this.comboBoxStyle.SelectedIndex];
            }
            set
            {
                // Linear search for value in m_ToolButtonStyles. A value not among its four
                // entries leaves the selection unchanged.
                for (int i = 0; i < this.m_ToolButtonStyles.Length; i++)
                {
                    if (m_ToolButtonStyles[i] == value)
                    {
                        this.comboBoxStyle.SelectedIndex = i;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Расположение текста на кнопках относительно изображений
        /// </summary>
        public TextImageRelation ToolButtonTextRelation
        {
            get
            {
                // Same scheme as ToolButtonStyle: the selected index of comboBoxTextRelation
                // indexes m_ToolButtonTextRelations, whose order must match the four resource
                // items.
                return this.m_ToolButtonTextRelations[this.comboBoxTextRelation.SelectedIndex];
            }
            set
            {
                for (int i = 0; i < this.m_ToolButtonTextRelations.Length; i++)
                {
                    if (m_ToolButtonTextRelations[i] == value)
                    {
                        this.comboBoxTextRelation.SelectedIndex = i;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Панель инструментов
        /// </summary>
        public int ToolStripMode
        {
            // Exposes the raw index of comboBoxToolStripMode, which has two items, so valid values
            // are -1, 0 and 1. The ComboBox rejects any other index with
            // ArgumentOutOfRangeException.
            get { return this.comboBoxToolStripMode.SelectedIndex; }
            set { this.comboBoxToolStripMode.SelectedIndex = value; }
        }

        /// <summary>
        /// Директория профилей
        /// </summary>
        public string ProfilesDir
        {
            get
            {
                // Reading this property edits the text box. If the text is non-empty and has no
                // trailing separator, one is appended, so "C:\Profiles" becomes "C:\Profiles\"
                // both on screen and in the result. An empty box returns an empty string.
                if (this.textBoxProfilesDir.Text.Length > 0 &&
                    this.textBoxProfilesDir.Text[this.textBoxProfilesDir.Text.Length - 1] != Path.DirectorySeparatorChar)
                    this.textBoxProfilesDir.Text += Path.DirectorySeparatorChar;
                return this.textBoxProfilesDir.Text.Trim();
            }
            set
            {
                // The profile list is rebuilt only when the value differs from the current trimmed
                // text, so assigning the same path twice does not rescan the folder.
                if (value != this.textBoxProfilesDir.Text.Trim())
                {
                    this.textBoxProfilesDir.Text = value;
                    // If the folder does not exist, the text is still updated but comboBoxProfile
                    // keeps its earlier items.
                    if (Directory.Exists(value))
                    {
                        // Only immediate subfolders are listed, and each contributes its name
                        // rather than its full path: a folder "C:\P\Main" adds the choice "Main".
                        var dirs = Directory.GetDirectories(this.textBoxProfilesDir.Text);

                        this.comboBoxProfile.Items.Clear();
                        DirectoryInfo didr;
                        foreach (string dir in dirs)
                        {
                            didr = new DirectoryInfo(dir);
                            this.comboBoxProfile.Items.Add(didr.Name);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Профиль
        /// </summary>
        public string Profile
        {
            // comboBoxProfile is not a drop-down list, so its text can be typed freely and the
            // result need not be one of the listed folders.
            get { return this.comboBoxProfile.Text.Trim(); }
            set
            {
                // Selects the item whose string equals value exactly (ordinal and case-sensitive).
                // With no match, the selection and text stay unchanged, so ProfilesDir must be set
                // first to fill the list, as buttonReset does.
                foreach (object item in this.comboBoxProfile.Items)
                {
                    if (item.ToString().Equals(value))
                    {
                        this.comboBoxProfile.SelectedItem = item;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Установить доступные для данного профиля меню
        /// </summary>
        public object[] Menus
        {
            set
            {
                // A null array is ignored and the current items are kept. Any other array replaces
                // all items, which also clears the selection, so Menu should be assigned
                // afterwards.
                if (value != null)
                {
                    this.comboBoxMenu.Items.Clear();
                    this.comboBoxMenu.Items.AddRange(value);
                }
            }
        }

        /// <summary>
        /// Текущее меню программы
        /// </summary>
        public int Menu
        {
            get
            {
                // No selection is reported as menu 0, so callers cannot tell "nothing chosen" from
                // the first menu.
                if (this.comboBoxMenu.SelectedIndex < 0) return 0;
                else
                    return this.comboBoxMenu.SelectedIndex;
            }
            set
            {
                // Out-of-range indices clear the selection. With three items, 2 selects the third
                // item, while 5 gives -1.
                this.comboBoxMenu.SelectedIndex = this.comboBoxMenu.Items.Count > value ? value : -1;
            }
        }

        /// <summary>
        /// Период прослушивания серверов
        /// </summary>
        public int ServersListenPeriod
        {
            // The designer sets a range of 100 to 9999999; values outside it make the setter
            // throw.
            get { return (int)this.numericUpDownServersListenPeriod.Value; }
            set { this.numericUpDownServersListenPeriod.Value = value; }
        }

        /// <summary>
        /// Количество используемых серверов
        /// </summary>
        public int UsingServerCount
        {
            // Counts the entries in listBoxUsing, including the single local entry when local work
            // is on.
            get { return this.listBoxUsing.Items.Count; }
        }

        #endregion

        #region Private fields
        /// <summary>
        /// Caps the number of timer ticks a scan may last. timerScaner keeps the default 100 ms
        /// interval because the designer sets none, so a scan ends after ten ticks, about one
        /// second, unless the server limit is reached first.
        /// </summary>
        private const int maxRequestCount = 10;
        /// <summary>
        /// OpenFileDialog.FilterIndex is 1-based, so 2 preselects the second filter, the one
        /// appended after the all-files filter.
        /// </summary>
        private const int FilterIndex_2 = 2;
        /// <summary>
        /// Template for the single entry that represents local work. IsUsingLocalServerInfo
        /// compares the used list against it, and SetLocalCheckBox copies it into the list.
        /// </summary>
        private readonly ServerInfo localWorkServerInfo = new ServerInfo("127.0.0.1", 2, "localhost", 7500);

        private readonly Logger _log = LogManager.GetLogger("Melrevio.ARM");

        /// <summary>
        /// Счетчик сервисов
        /// </summary>
        private int serverCount;

        /// <summary>
        /// Счетчик запросов сканера
        /// </summary>
        private int m_RequestCount = 1;

        /// <summary>
        /// Сканер сети
        /// </summary>
        private ClientScaner clientScaner;

        /// <summary>
        /// Делегат метода сохранения настроек
        /// </summary>
        public Save SaveDelegate;

        /// <summary>
        /// Свойство устанавливается в true, если в настройках была изменена любая из серверов
        /// </summary>
        public bool FlagChangeSettingsActiveServers;

        /// <summary>
        /// Множество отображения стиля кнопок
        /// </summary>
        readonly ToolStripItemDisplayStyle[] m_ToolButtonStyles = new ToolStripItemDisplayStyle[] {
            ToolStripItemDisplayStyle.None,
            ToolStripItemDisplayStyle.Text,
            ToolStripItemDisplayStyle.Image,
            ToolStripItemDisplayStyle.ImageAndText };

        /// <summary>
        /// Множество расположений текста на кнопках
        /// </summary>
        readonly TextImageRelation[] m_ToolButtonTextRelations = new TextImageRelation[] {
            TextImageRelation.ImageAboveText,
            TextImageRelation.TextAboveImage,
            TextImageRelation.ImageBeforeText,
            TextImageRelation.TextBeforeImage };
        #endregion

        #region Обработчики событий переключения сервера

        /// <summary>
        /// Обработчик нажатия кнопки "Добавить выделенный"
        /// </summary>
        /// <param name="sender">Владелец события</param>
        /// <param name="e">Список папарамеров события</param>
        private void buttonMoveSelected_Click(object sender, EventArgs e)
        {
            // Выделенные сервера дабавляем в "Используемые"
            this.listBoxUsing.Items.AddRange
                (
                    this.listBoxFound.SelectedItems.Cast<object>().
                        Where(o => !this.listBoxUsing.Items.Contains(o)).ToArray()
                );

            // Определяем равенство источников и используемых серверов
            this.checkBoxLocalWork.Checked = IsUsingLocalServerInfo();
        }

        /// <summary>
        /// Используется локальное обнаружение сервера?
        /// </summary>
        /// <returns>true, если используется локальное обнаружение сервера</returns>
        private bool IsUsingLocalServerInfo()
        {
            // True only when the used list holds exactly one entry that both Equals the template
            // and has the same LineCount. Any extra server, or a different line count, turns local
            // work off.
            return this.listBoxUsing.Items.Count == 1 && this.listBoxUsing.Items[0].Equals(this.localWorkServerInfo) &&
                   ((ServerInfo)this.listBoxUsing.Items[0]).LineCount == this.localWorkServerInfo.LineCount;
        }

        /// <summary>
        /// Обработчик кнопки "Добавить все"
        /// </summary>
        /// <param name="sender">Владелец события</param>
        /// <param name="e">Список параметров события</param>
        private void buttonMoveAll_Click(object sender, EventArgs e)
        {
            // Works like moving the selection, but for every found server. Entries already in the
            // used list (by Contains, hence Equals) are skipped, so pressing the button twice adds
            // nothing new.
            this.listBoxUsing.Items.AddRange
               (
                   this.listBoxFound.Items.Cast<object>().
                       Where(o => !this.listBoxUsing.Items.Contains(o)).ToArray()
               );

            // Определяем равенство источников и используемых серверов
            this.checkBoxLocalWork.Checked = IsUsingLocalServerInfo();
        }

        /// <summary>
        /// Обработчик кнопки "Обновить" 
        /// </summary>
        /// <param name="sender">Владелец события</param>
        /// <param name="e">Список параметров события</param>
        private void toolStripButtonRefresh_Click(object sender, EventArgs e)
        {
            //Блокируем кнопку обновления
            this.toolStripButtonRefresh.Enabled = false;
            //Чистим ресурсы
            ClearClientScanner();
            //Инстанцируем и запрашиваем
            this.clientScaner = new ClientScaner(Properties.Settings.Default.ScanerListenPort,
                                                 Properties.Settings.Default.ScanerAnswerPort);
            // The scanner is built with the listen and answer ports read from the settings at
            // click time. Changes made by the scanner options dialog or the reset button therefore
            // apply to the next refresh.
            this.clientScaner.Request();
            // Включаем таймер обработки ответов
            this.timerScaner.Enabled = true;
            // Сбрасываем счетчик сервисов
            this.serverCount = 0;
            // The tick handler runs on the UI thread, so it cannot run between Request and this
            // reset. The first tick therefore always starts counting from zero.
            m_RequestCount = 0;
        }

        /// <summary>
        /// Обработчик таймера
        /// </summary>
        /// <param name="sender">Владелец события</param>
        /// <param name="e">Список параметров события</param>
        private void timerScaner_Tick(object sender, EventArgs e)
        {
            if (this.clientScaner != null)
            {
                // listBoxFound is rebuilt from scratch on every tick from everything the scanner
                // holds so far. It mirrors the scanner's current list rather than accumulating
                // entries across ticks.
                this.listBoxFound.Items.Clear();
                try
                {
                    // Each raw scanner item is parsed with ServerInfo.Parse and added only if no
                    // equal entry is present yet, so duplicate answers collapse into one line.
                    foreach (ServerInfo serverInfo in this.clientScaner.Items.Select(ServerInfo.Parse).Where(serverInfo => !this.listBoxFound.Items.Contains(serverInfo)))
                        this.listBoxFound.Items.Add(serverInfo);
                }
                catch (InvalidOperationException ex)
                {
                    // An InvalidOperationException raised during this enumeration is logged as an
                    // error. The tick then continues with whatever had been added before it.
                    DebugManager.AppendDebugMessageWithLevel(ex.Message, DebugLevel.Error);
                }
                // serverCount counts raw scanner items, duplicates included, not the entries shown
                // in the list.
                this.serverCount = this.clientScaner.Items.Count;
            }
            m_RequestCount++;
            // Trace: refresh sets m_RequestCount to 0, and each tick raises it to 1, 2 and so on.
            // On the tenth tick it reaches maxRequestCount and the scan stops, or it stops earlier
            // once serverCount reaches Features.MaxServerCount. The count advances even when
            // clientScaner is null, so the timer still stops.
            if (m_RequestCount >= maxRequestCount || this.serverCount >= Features.MaxServerCount)
            {
                this.timerScaner.Enabled = false;
                this.toolStripButtonRefresh.Enabled = true;
                // The move buttons are enabled only when something was found. The last found entry
                // is then selected, so "move selected" has a target.
                this.buttonMoveAll.Enabled = this.buttonMoveSelected.Enabled = this.listBoxFound.Items.Count > 0;
                if (this.buttonMoveAll.Enabled)
                    this.listBoxFound.SelectedIndex = this.listBoxFound.Items.Count - 1;
            }
        }

        /// <summary>
        /// Освобождение сканера сети
        /// </summary>
        private void ClearClientScanner()
        {
            // Does nothing when no scanner exists, so both refresh and form closing can call it
            // unconditionally.
            if (this.clientScaner != null)
            {
                this.clientScaner.Dispose();
                this.clientScaner = null;
            }
        }

        /// <summary>
        /// Обработчик закрытия формы
        /// </summary>
        /// <param name="sender">Владелец события</param>
        /// <param name="e">Список параметров события</param>
        private void OptionsForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Закрываем форму, чистим ресурсы
            ClearClientScanner();
        }

        /// <summary>
        /// Обработчик кнопки "Исключить"
        /// </summary>
        /// <param name="sender">Владелец события</param>
        /// <param name="e">Список параметров события</param>
        private void toolStripButtonRemove_Click(object sender, EventArgs e)
        {
            // удаляем выделенные сервера
            while (this.listBoxUsing.SelectedItems.Count > 0)
                this.listBoxUsing.Items.Remove(this.listBoxUsing.SelectedItems[0]);

            // Определяем "работоспособность" сочити
            this.checkBoxLocalWork.Checked = IsUsingLocalServerInfo();

            // Показываем последний добавленный сервер
            if (this.listBoxUsing.Items.Count > 0)
                this.listBoxUsing.SelectedItem = this.listBoxUsing.Items[this.listBoxUsing.Items.Count - 1];
        }

        /// <summary>
        /// Обработчик кнопки "добавить вручную"
        /// </summary>
        /// <param name="sender">Владелец события</param>
        /// <param name="e">Список параметров события</param>
        private void toolStripButtonAddNew_Click(object sender, EventArgs e)
        {
            // The dialog reopens after each rejected entry. The loop ends when a new server is
            // added (isExistServer becomes true) or when the user cancels.
            using (var frm = new ConnectOptionForm())
            {
                bool isExistServer = false;
                while (!isExistServer && frm.ShowDialog() == DialogResult.OK)
                {
                    var si = frm.ServerInfo;
                    // A server counts as a duplicate if Equals matches an existing entry, or if
                    // its trimmed IP address and TCP port match one, whatever its host name or
                    // line count.
                    if (this.listBoxUsing.Items.Contains(frm.ServerInfo) || this.listBoxUsing.Items.Cast<ServerInfo>().
                        Any(item => item.IPAdress.Trim() == si.IPAdress.Trim() && item.TCPPort == si.TCPPort))
                    {
                        Common.Common.ShowError(Resources.SameServerAlreadyExist);
                    }
                    else
                    {
                        this.listBoxUsing.Items.Add(frm.ServerInfo);
                        // Adding a server recomputes local work, which stays checked only if the
                        // list is exactly the local entry.
                        this.checkBoxLocalWork.Checked = IsUsingLocalServerInfo();
                        isExistServer = true;
                    }
                }
            }
        }

        /// <summary>
        /// Обработчик кнопки "редактировать"
        /// </summary>
        /// <param name="sender">Владелец события</param>
        /// <param name="e">Список параметров события</param>
        private void toolStripButtonMod_Click(object sender, EventArgs e)
        {
            // This handler is also wired to double-click on listBoxUsing. Without a selection
            // nothing happens, although the dialog object is still created and disposed.
            using (var frm = new ConnectOptionForm())
            {
                if (this.listBoxUsing.SelectedItem != null)
                {
                    bool isExistServer = false;
                    var serverInfo = (ServerInfo)this.listBoxUsing.SelectedItem;
                    // The dialog receives a fresh ServerInfo built from the selected entry's
                    // fields, not the listed entry itself.
                    frm.ServerInfo =
                        new ServerInfo(serverInfo.IPAdress, serverInfo.LineCount, serverInfo.HostName, serverInfo.TCPPort);
                    // The loop runs only while the user confirms and the IP address, TCP port or
                    // line count differs from the original. Confirming an unchanged entry, or one
                    // that differs only in host name, ends the loop without touching the list.
                    while (!isExistServer && frm.ShowDialog() == DialogResult.OK && (serverInfo.IPAdress != frm.ServerInfo.IPAdress || serverInfo.TCPPort != frm.ServerInfo.TCPPort || serverInfo.LineCount != frm.ServerInfo.LineCount))
                    {
                        var si = frm.ServerInfo;
                        // The duplicate check skips the entry being edited by comparing indexes,
                        // so keeping the same address and port with a new line count is accepted.
                        if (this.listBoxUsing.Items.Cast<ServerInfo>().
                            Any(item => item.IPAdress.Trim() == si.IPAdress.Trim() && item.TCPPort == si.TCPPort
                                && this.listBoxUsing.Items.IndexOf(item) != this.listBoxUsing.SelectedIndex))
                        {
                            Common.Common.ShowError(Resources.SameServerAlreadyExist);
                        }
                        else
                        {
                            // The index is read before removal, and the new entry is inserted at
                            // that index so the server keeps its position in the list.
                            int index = this.listBoxUsing.Items.IndexOf(this.listBoxUsing.SelectedItem);
                            this.listBoxUsing.Items.Remove(this.listBoxUsing.SelectedItem);
                            this.listBoxUsing.Items.Insert(index, frm.ServerInfo);
                            this.checkBoxLocalWork.Checked = IsUsingLocalServerInfo();
                            // Marks that an active server changed. This form never resets the
                            // flag, so once set it stays true for the form's lifetime.
                            isExistServer = FlagChangeSettingsActiveServers = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Обработчик изменения индекса активного сервиса
        /// </summary>
        /// <param name="sender">Владелец события</param>
        /// <param name="e">Список параметров события</param>
        /// <values>
        ///  toolStripButtonMod.Enabled = trueЖ выбран хот-бы один
        ///                              false- иначе
        ///  toolStripButtonRemove.Enabled= true - выбран хот-бы один
        ///                              false- иначе
        /// </values>
        private void listBoxUsing_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The edit and remove buttons are enabled only while at least one used server is
            // selected.
            this.toolStripButtonMod.Enabled = this.toolStripButtonRemove.Enabled = this.listBoxUsing.SelectedItems.Count > 0;
        }

        /// <summary>
        /// Обработчик обработчик событий входа: происходит при перетаскивании данных поверх 
        /// управляющего элемента <see cref="listBoxUsing"></see>. Нужен для того чтобы правильно установить эффекты.
        /// </summary>
        /// <param name="sender">Владелец события</param>
        /// <param name="e">Список параметров события</param>
        private void listBoxUsing_DragEnter(object sender, DragEventArgs e)
        {
            // Any drag entering the used list is offered as a copy, whatever its payload.
            e.Effect = DragDropEffects.Copy;
        }

        /// <summary>
        /// Обработчик простых обработчик событий вхождения в зону элемента управления при операции 
        /// перетаскивания (<see cref="listBoxFound.DragDrop"/>).
        /// </summary>
        /// <param name="sender">Владелец события</param>
        /// <param name="e">Список параметров события</param>
        private void listBoxFinded_DragOver(object sender, DragEventArgs e)
        {
            // Refuses drops on the found list, so dragging a found entry back onto its own list
            // has no effect.
            e.Effect = DragDropEffects.None;
        }

        /// <summary>
        /// Обработчик обработчик событий, происходит при нажатии кнопки мыши, когда указатель находится
        /// над управляющим элементом<see cref="listBoxFound.MouseDown"/>.
        /// </summary>
        /// <param name="sender">Владелец события</param>
        /// <param name="e">Список параметров события</param>
        private void listBoxFinded_MouseDown(object sender, MouseEventArgs e)
        {
            // Starts a drag with the currently selected found entry as payload. With nothing
            // selected, the press starts no drag.
            var si = this.listBoxFound.SelectedItem;
            if (si != null)
                this.listBoxFound.DoDragDrop((ServerInfo)si, DragDropEffects.Copy);
        }

        /// <summary>
        /// Обработчик обработчик событий, происходит при отпускании кнопки мыши поступления данных через 
        /// <see cref="listBoxUsing.DragDrop"/> .
        /// </summary>
        /// <param name="sender">Владелец события</param>
        /// <param name="e">Список параметров события</param>
        private void listBoxUsing_DragDrop(object sender, DragEventArgs e)
        {
            var obj = e.Data.GetData(typeof(ServerInfo));          
            // Drops whose effect is not Copy are ignored, and so are servers already present by
            // Contains.
            if (e.Effect != DragDropEffects.Copy) return;
            if (this.listBoxUsing.Items.Contains(obj)) return;
            this.listBoxUsing.Items.Add(obj);
            // A dropped server can end local work, so the checkbox is recomputed after each
            // addition.
            this.checkBoxLocalWork.Checked = IsUsingLocalServerInfo();
        }

        /// <summary>
        /// Обработчик кнопки "Параметры сканнера"
        /// </summary>
        /// <param name="sender">Владелец события</param>
        /// <param name="e">Список параметров события</param>
        private void toolStripButtonEditScanerPorts_Click(object sender, EventArgs e)
        {
            // Shows the scanner options dialog modally and disposes it in finally, whatever the
            // outcome. Its result is not examined here.
            var aboutForm = new ServerScanerOptionsForm();
            try
            {
                aboutForm.ShowDialog();
            }
            finally
            {
                aboutForm.Dispose();
            }
        }

        #endregion

        #region Обработчики кнопок открытия файлов подключаемых программ

        /// <summary>
        /// Метод проверки данных в форме
        /// </summary>
        /// <returns>если данные выбраны корректно возвращается true, иначе false</returns>
        private bool CheckSettings()
        {
            // The database file is checked first, so the license file is reported only after the
            // database path points to an existing file.
            if (File.Exists(this.textBoxDBPath.Text) == false)
            {
                // Path.GetFileName tells a missing file from an empty path. "C:\db\x.mdb" gives
                // "x.mdb" and a does-not-exist message naming it, while "" or "C:\db\" gives ""
                // and the not-specified message.
                if (!String.IsNullOrEmpty(Path.GetFileName(this.textBoxDBPath.Text)))
                {
                    Common.Common.ShowError(Resources.FileNotExist, Path.GetFileName(this.textBoxDBPath.Text));
                }
                else
                {
                    Common.Common.ShowError(Resources.OptionsForm_NotDatabaseFileSpecified);
                }
                // Focus moves to the failing box, and false stops OK or Apply from going on.
                this.textBoxDBPath.Focus();
                return false;
            }
            if (File.Exists(this.textBoxLicenseFile.Text) == false)
            {
                if (!String.IsNullOrEmpty(Path.GetFileName(this.textBoxLicenseFile.Text)))
                {
                    Common.Common.ShowError(Resources.FileNotExist, Path.GetFileName(this.textBoxLicenseFile.Text));
                }
                else
                {
                    Common.Common.ShowError(Resources.OptionsForm_LicenseFileNotSpecified);
                }
                this.textBoxLicenseFile.Focus();
                return false;
            }
            // The local-work state is applied only after both checks pass. If the box is checked,
            // the used list is replaced by the local entry at this point.
            SetLocalCheckBox();
            return true;
        }

        /// <summary>
        /// Обработчик кнопки "ОК"
        /// </summary>
        /// <param name="sender">Владелец события</param>
        /// <param name="e">Список параметров события</param>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            // Setting DialogResult closes the modally shown form. When validation fails, the form
            // stays open with the error shown.
            if (!CheckSettings()) return;
            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Обработчик кнопки "Открыть"
        /// </summary>
        /// <param name="sender">Владелец события</param>
        /// <param name="e">Список параметров события</param>
        private void button1_Click(object sender, EventArgs e)
        {
            // When the current path names an existing file, the shared dialog opens in its folder
            // with that file preselected. Otherwise it keeps the folder and name left by its last
            // use.
            if (this.textBoxRecViewerPath.Text.Trim() != string.Empty && File.Exists(this.textBoxRecViewerPath.Text.Trim()))
            {
                this.openFileDialog.InitialDirectory = Path.GetDirectoryName(this.textBoxRecViewerPath.Text.Trim());
                this.openFileDialog.FileName = Path.GetFileName(this.textBoxRecViewerPath.Text.Trim());
            }
            // Joins two filters with "|", and FilterIndex 2 preselects the executable filter.
            this.openFileDialog.Filter = Features.StringAllFilesFilter + "|" + Features.StringExeFilter;
            this.openFileDialog.FilterIndex = OptionsForm.FilterIndex_2;
            if (this.openFileDialog.ShowDialog() == DialogResult.OK)
            {
                this.textBoxRecViewerPath.Text = this.openFileDialog.FileName;
            }
            // Filter is reset to all files after use because the same openFileDialog serves every
            // path button.
            this.openFileDialog.Filter = Features.StringAllFilesFilter;
        }

        /// <summary>
        /// Обработчик кнопки "Открыть"
        /// </summary>
        /// <param name="sender">Владелец события</param>
        /// <param name="e">Список параметров события</param>
        private void button2_Click(object sender, EventArgs e)
        {
            // Follows the same pattern as button1_Click, for the logic editor path.
            if (this.textBoxLogicEditorPath.Text.Trim() != string.Empty && File.Exists(this.textBoxLogicEditorPath.Text.Trim()))
            {
                this.openFileDialog.InitialDirectory = Path.GetDirectoryName(this.textBoxLogicEditorPath.Text.Trim());
                this.openFileDialog.FileName = Path.GetFileName(this.textBoxLogicEditorPath.Text.Trim());
            }
            this.openFileDialog.Filter = Features.StringAllFilesFilter + "|" + Features.StringExeFilter;
            this.openFileDialog.FilterIndex = OptionsForm.FilterIndex_2;
            if (this.openFileDialog.ShowDialog() == DialogResult.OK)
            {
                this.textBoxLogicEditorPath.Text = this.openFileDialog.FileName;
            }
            this.openFileDialog.Filter = Features.StringAllFilesFilter;
        }

        /// <summary>
        /// Обработчик кнопки "Открыть"
        /// </summary>
        /// <param name="sender">Владелец события</param>
        /// <param name="e">Список параметров события</param>
        private void button3_Click(object sender, EventArgs e)
        {
            // The folder browser starts at the current folder only if that folder exists.
            if (this.textBoxProfilesDir.Text.Trim() != string.Empty &&
                Directory.Exists(this.textBoxProfilesDir.Text.Trim()))
            {
                this.folderBrowserDialog.SelectedPath = this.textBoxProfilesDir.Text.Trim();
            }
            if (this.folderBrowserDialog.ShowDialog() == DialogResult.OK)
            {
                // Assigning through the ProfilesDir setter rebuilds the profile list from the
                // chosen folder.
                this.ProfilesDir = this.folderBrowserDialog.SelectedPath;
            }
        }

        /// <summary>
        /// Обработчик кнопки "Открыть"
        /// </summary>
        /// <param name="sender">Владелец события</param>
        /// <param name="e">Список параметров события</param>
        private void button4_Click(object sender, EventArgs e)
        {
            var currentPath = this.textBoxLicenseFile.Text.Trim();
            // Uses the license filter and always proposes Features.DefaultLicenseFileName as the
            // file name, even when a license file is already set. Only the folder comes from the
            // current path.
            this.openFileDialog.Filter = Features.StringLicenseFilter;
            if (!String.IsNullOrEmpty(currentPath) && File.Exists(currentPath)) this.openFileDialog.InitialDirectory = Path.GetDirectoryName(currentPath);
            this.openFileDialog.FileName = Features.DefaultLicenseFileName;
            if (this.openFileDialog.ShowDialog() == DialogResult.OK)
            {
                this.textBoxLicenseFile.Text = this.openFileDialog.FileName;
            }
            this.openFileDialog.Filter = Features.StringAllFilesFilter;
        }

        /// <summary>
        /// Обработчик кнопки "Открыть"
        /// </summary>
        /// <param name="sender">Владелец события</param>
        /// <param name="e">Список параметров события</param>
        private void button5_Click(object sender, EventArgs e)
        {
            // Follows the same pattern as button1_Click, but with the database filter.
            if (this.textBoxDBPath.Text.Trim() != string.Empty && File.Exists(this.textBoxDBPath.Text.Trim()))
            {
                this.openFileDialog.InitialDirectory = Path.GetDirectoryName(this.textBoxDBPath.Text.Trim());
                this.openFileDialog.FileName = Path.GetFileName(this.textBoxDBPath.Text.Trim());
            }
            this.openFileDialog.Filter = Features.StringAllFilesFilter + "|" + Features.StringMdbFilter;
            this.openFileDialog.FilterIndex = OptionsForm.FilterIndex_2;
            if (this.openFileDialog.ShowDialog() == DialogResult.OK)
            {
                this.textBoxDBPath.Text = this.openFileDialog.FileName;
            }
            this.openFileDialog.Filter = Features.StringAllFilesFilter;
        }
        #endregion

        #region auxiliaries methods

        /// <summary>
        /// Обработчик события переключения состояния "Локальная работа"
        /// </summary>
        /// <param name="sender">Владелец события</param>
        /// <param name="e">Список параметров события</param>
        private void checkBoxLocalWork_Click(object sender, EventArgs e)
        {
            // Click is raised after the check state has toggled. Checking the box therefore
            // switches the list to local work, while unchecking leaves the list as it is.
            SetLocalCheckBox();
        }

        /// <summary>
        /// Состояние "Локальная работа"
        /// </summary>
        private void SetLocalCheckBox()
        {
            // When unchecked, there is nothing to apply and the used list is left alone.
            if (!this.checkBoxLocalWork.Checked) return;
            this.listBoxUsing.Items.Clear();
            // A new ServerInfo is filled by SetProperties from the template and added, rather than
            // the template field itself.
            var ssi = new ServerInfo();   // SourceServerInfo
            ssi.SetProperties(this.localWorkServerInfo);
            this.listBoxUsing.Items.Add(ssi);
        }

        /// <summary>
        /// Обработчик нажатия кнопки "Восстановить"(сбрасывает параметры на значения по-умолчанию
        /// из User.config)
        /// </summary>
        /// <param name="sender">Владелец события</param>
        /// <param name="e">Список параметров события</param>
        private void buttonReset_Click(object sender, EventArgs e)
        {
            // Each block reads the default from the DefaultSettingValueAttribute on the matching
            // Properties.Settings property by reflection, not the user's saved value. A missing
            // property or attribute skips that setting.
            PropertyInfo embeddedDefaultSettingsProperty_snl = Properties.Settings.Default.GetType().
                                            GetProperty("ServerList");
            DefaultSettingValueAttribute settingAttr =
                embeddedDefaultSettingsProperty_snl == null
                    ? null
                    : embeddedDefaultSettingsProperty_snl.GetCustomAttributes(true).OfType
                                            <DefaultSettingValueAttribute>().FirstOrDefault(a => a is DefaultSettingValueAttribute);
            // Assigning Servers replaces the used list. LocalWork is set later and, as a plain
            // property, does not re-sync the list.
            if (settingAttr != null) this.Servers = settingAttr.Value;

            PropertyInfo embeddedDefaultSettingsProperty_mesr = Properties.Settings.Default.GetType().
                                            GetProperty("MeasurePeriod");
            settingAttr =
                embeddedDefaultSettingsProperty_mesr == null
                    ? null
                    : embeddedDefaultSettingsProperty_mesr.GetCustomAttributes(true).OfType
                                            <DefaultSettingValueAttribute>().FirstOrDefault(a => a is DefaultSettingValueAttribute);
            // Int32.Parse throws FormatException if the attribute text is not an integer. The
            // parsed number then goes through the NumericUpDown range check.
            if (settingAttr != null) this.MeasurePeriod = Int32.Parse(settingAttr.Value);

            PropertyInfo embeddedDefaultSettingsProperty_confUpd = Properties.Settings.Default.GetType().
                                            GetProperty("ConfigUpdatesPeriod");
            settingAttr =
                embeddedDefaultSettingsProperty_confUpd == null
                    ? null
                    : embeddedDefaultSettingsProperty_confUpd.GetCustomAttributes(true).OfType
                                            <DefaultSettingValueAttribute>().FirstOrDefault(a => a is DefaultSettingValueAttribute);
            if (settingAttr != null) this.ConfigUpdatesPeriod = Int32.Parse(settingAttr.Value);

            PropertyInfo embeddedDefaultSettingsProperty_localWork = Properties.Settings.Default.GetType().
                                            GetProperty("LocalWork");
            settingAttr =
                embeddedDefaultSettingsProperty_localWork == null
                    ? null
                    : embeddedDefaultSettingsProperty_localWork.GetCustomAttributes(true).OfType
                                            <DefaultSettingValueAttribute>().FirstOrDefault(a => a is DefaultSettingValueAttribute);
            // Sets only the check mark. The server list assigned above is replaced by the local
            // entry only when CheckSettings runs SetLocalCheckBox.
            if (settingAttr != null) this.LocalWork = Boolean.Parse(settingAttr.Value);

            PropertyInfo embeddedDefaultSettingsProperty_recViewerPath = Properties.Settings.Default.GetType().
                                            GetProperty("RecViewerPath");
            settingAttr =
                embeddedDefaultSettingsProperty_recViewerPath == null
                    ? null
                    : embeddedDefaultSettingsProperty_recViewerPath.GetCustomAttributes(true).OfType
                                            <DefaultSettingValueAttribute>().FirstOrDefault(a => a is DefaultSettingValueAttribute);
            if (settingAttr != null) this.RecViewerPath = settingAttr.Value;

            PropertyInfo embeddedDefaultSettingsProperty_logicEditorPath = Properties.Settings.Default.GetType().
                                            GetProperty("LogicEditorPath");
            settingAttr =
                embeddedDefaultSettingsProperty_logicEditorPath == null
                    ? null
                    : embeddedDefaultSettingsProperty_logicEditorPath.GetCustomAttributes(true).OfType
                                            <DefaultSettingValueAttribute>().FirstOrDefault(a => a is DefaultSettingValueAttribute);
            if (settingAttr != null) this.LogicEditorPath = settingAttr.Value;

            PropertyInfo embeddedDefaultSettingsProperty_logEnabled = Properties.Settings.Default.GetType().
                                            GetProperty("LogEnabled");
            settingAttr =
                embeddedDefaultSettingsProperty_logEnabled == null
                    ? null
                    : embeddedDefaultSettingsProperty_logEnabled.GetCustomAttributes(true).OfType
                                            <DefaultSettingValueAttribute>().FirstOrDefault(a => a is DefaultSettingValueAttribute);
            if (settingAttr != null) this.LogEnabled = Boolean.Parse(settingAttr.Value);

            PropertyInfo embeddedDefaultSettingsProperty_toolBtnStyle = Properties.Settings.Default.GetType().
                                            GetProperty("ToolStripButtonStyle");
            settingAttr =
                embeddedDefaultSettingsProperty_toolBtnStyle == null
                    ? null
                    : embeddedDefaultSettingsProperty_toolBtnStyle.GetCustomAttributes(true).OfType
                                            <DefaultSettingValueAttribute>().FirstOrDefault(a => a is DefaultSettingValueAttribute);
            // Enum.Parse expects the attribute to hold the enum member's name.
            if (settingAttr != null) this.ToolButtonStyle = (ToolStripItemDisplayStyle)Enum.Parse(typeof(ToolStripItemDisplayStyle), settingAttr.Value);

            PropertyInfo embeddedDefaultSettingsProperty_textRelation = Properties.Settings.Default.GetType().
                                            GetProperty("ToolStripButtonTextRelation");
            settingAttr =
                embeddedDefaultSettingsProperty_textRelation == null
                    ? null
                    : embeddedDefaultSettingsProperty_textRelation.GetCustomAttributes(true).OfType
                                            <DefaultSettingValueAttribute>().FirstOrDefault(a => a is DefaultSettingValueAttribute);
            if (settingAttr != null) this.ToolButtonTextRelation = (TextImageRelation)Enum.Parse(typeof(TextImageRelation), settingAttr.Value);

            PropertyInfo embeddedDefaultSettingsProperty_menu = Properties.Settings.Default.GetType().
                                            GetProperty("Menu");
            settingAttr =
                embeddedDefaultSettingsProperty_menu == null
                    ? null
                    : embeddedDefaultSettingsProperty_menu.GetCustomAttributes(true).OfType
                                            <DefaultSettingValueAttribute>().FirstOrDefault(a => a is DefaultSettingValueAttribute);
            // The Menu setter turns an index beyond the current menu items into no selection.
            if (settingAttr != null) this.Menu = Int32.Parse(settingAttr.Value);

            PropertyInfo embeddedDefaultSettingsProperty_toolStripMode = Properties.Settings.Default.GetType().
                                            GetProperty("ToolStripMode");
            settingAttr =
                embeddedDefaultSettingsProperty_toolStripMode == null
                    ? null
                    : embeddedDefaultSettingsProperty_toolStripMode.GetCustomAttributes(true).OfType
                                            <DefaultSettingValueAttribute>().FirstOrDefault(a => a is DefaultSettingValueAttribute);
            if (settingAttr != null) this.ToolStripMode = Int32.Parse(settingAttr.Value);

            PropertyInfo embeddedDefaultSettingsProperty_listenPeriod = Properties.Settings.Default.GetType().
                                            GetProperty("ServersListenPeriod");
            settingAttr =
                embeddedDefaultSettingsProperty_listenPeriod == null
                    ? null
                    : embeddedDefaultSettingsProperty_listenPeriod.GetCustomAttributes(true).OfType
                                            <DefaultSettingValueAttribute>().FirstOrDefault(a => a is DefaultSettingValueAttribute);
            if (settingAttr != null) this.ServersListenPeriod = Int32.Parse(settingAttr.Value);

            PropertyInfo embeddedDefaultSettingsProperty_scanerListenPort = Properties.Settings.Default.GetType().
                                            GetProperty("ScanerListenPort");
            settingAttr =
                embeddedDefaultSettingsProperty_scanerListenPort == null
                    ? null
                    : embeddedDefaultSettingsProperty_scanerListenPort.GetCustomAttributes(true).OfType
                                            <DefaultSettingValueAttribute>().FirstOrDefault(a => a is DefaultSettingValueAttribute);
            // Unlike the other defaults, the scanner ports are written straight into
            // Properties.Settings.Default. They therefore take effect at the next refresh even if
            // the dialog is later cancelled.
            if (settingAttr != null) Properties.Settings.Default.ScanerListenPort = Int32.Parse(settingAttr.Value);

            PropertyInfo embeddedDefaultSettingsProperty_scanerAnswerPort = Properties.Settings.Default.GetType().
                                            GetProperty("ScanerAnswerPort");
            settingAttr =
                embeddedDefaultSettingsProperty_scanerAnswerPort == null
                    ? null
                    : embeddedDefaultSettingsProperty_scanerAnswerPort.GetCustomAttributes(true).OfType
                                            <DefaultSettingValueAttribute>().FirstOrDefault(a => a is DefaultSettingValueAttribute);
            if (settingAttr != null) Properties.Settings.Default.ScanerAnswerPort = Int32.Parse(settingAttr.Value);

            // The remaining defaults come from ResourceHelper.GetDefaultParameters. ProfilesDir is
            // set before Profile so that the profile list exists when Profile searches it.
            var defaultParams = ResourceHelper.GetDefaultParameters();
            this.Language = defaultParams.Language;
            this.LicenseFilePath = defaultParams.License;
            this.ProfilesDir = defaultParams.ProfilesDir;
            this.Profile = defaultParams.Profile;
            // HelpFilePath has no control on this form, so its default is only stored in the
            // property.
            this.HelpFilePath = defaultParams.HelpFile;
            this.DBPath = defaultParams.Database;
        }

        /// <summary>
        /// Обработчик события нажатия кнопки на клавиатуре
        /// </summary>
        /// <param name="sender">Владелец события</param>
        /// <param name="e">Список параметров события</param>
        private void listBoxUsing_KeyDown(object sender, KeyEventArgs e)
        {
            // The Delete key reuses the remove-button handler, so it removes every selected
            // server.
            if (e.KeyCode == Keys.Delete)
            {
                toolStripButtonRemove_Click(sender, new EventArgs());
            }
        }

        /// <summary>
        /// Обработчик кнопки "Применить"
        /// </summary>
        /// <param name="sender">Владелец события</param>
        /// <param name="e">Список параметров события</param>
        private void buttonApplay_Click(object sender, EventArgs e)
        {
            // Validates the same way OK does but keeps the dialog open. SaveDelegate must be
            // assigned beforehand, since it is invoked without a null check.
            if (!CheckSettings()) return;
            SaveDelegate(this);
        }
        #endregion
        /// <summary>
        /// Callback type that receives the form whose properties are to be saved.
        /// </summary>
        public delegate void Save(OptionsForm of);
    }
}
