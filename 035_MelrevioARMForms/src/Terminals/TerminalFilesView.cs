/*
 * Lists every file under a terminal's FullTerminalDir, including subfolders, with relative path,
 * size in bytes and last write time. A chosen file, or its folder, is opened through the shell.
 * Assigning TerminalObject and pressing the Refresh button both run LoadTerminal, which rebuilds
 * the list. Each row keeps the full path in its Tag, and the open actions read it back through
 * SelectedFile.
 */
namespace Melrevio.ARMForms.Terminals
{
    using System;
    using System.Diagnostics;
    using System.IO;
    using System.Windows.Forms;

    using Melrevio.ARMLib.Terminals;
    using Melrevio.ARMForms.Properties;

    /// <summary>
    /// Lists the files the workstation keeps for a terminal (everything under its FullTerminalDir:
    /// configuration, oscillograms, logs, backups ...) with size and date; a double click opens a file,
    /// "Open folder" shows the folder of the selected file.
    /// </summary>
    public class TerminalFilesView : Form
    {
        private readonly ListView listViewFiles = new ListView
        {
            Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true, GridLines = true, MultiSelect = false
        };

        private BaseTerminal _terminal;

        public TerminalFilesView()
        {
            listViewFiles.Columns.Add(Resources.TerminalFilesView_File, 360);
            listViewFiles.Columns.Add(Resources.TerminalFilesView_Size, 90, HorizontalAlignment.Right);
            listViewFiles.Columns.Add(Resources.TerminalFilesView_Date, 140);
            listViewFiles.DoubleClick += (s, e) => OpenSelectedFile();
            var toolStrip = new ToolStrip();
            var buttonOpen = new ToolStripButton(Resources.TerminalFilesView_Open);
            buttonOpen.Click += (s, e) => OpenSelectedFile();
            var buttonOpenFolder = new ToolStripButton(Resources.TerminalFilesView_OpenFolder);
            buttonOpenFolder.Click += (s, e) => OpenSelectedFileFolder();
            var buttonRefresh = new ToolStripButton(Resources.TerminalFilesView_Refresh);
            buttonRefresh.Click += (s, e) => LoadTerminal();
            toolStrip.Items.AddRange(new ToolStripItem[] { buttonOpen, buttonOpenFolder, buttonRefresh });
            Controls.Add(listViewFiles);
            Controls.Add(toolStrip);
            StartPosition = FormStartPosition.CenterParent;
            Width = 640;
            Height = 480;
        }

        /// <summary>
        /// The terminal whose files are listed; setting it fills the list.
        /// </summary>
        public BaseTerminal TerminalObject
        {
            get { return _terminal; }
            set
            {
                _terminal = value;
                LoadTerminal();
            }
        }

        private void LoadTerminal()
        {
            // The list is cleared first, so a null terminal or a missing folder leaves it empty.
            // With a null terminal the title also stays as it was.
            listViewFiles.Items.Clear();
            if (_terminal == null)
                return;
            Text = Resources.TerminalFilesView_LoadTerminal_Файлы_по_терминалу_ + " " + _terminal;
            var dir = _terminal.FullTerminalDir;
            if (!Directory.Exists(dir))
                return;
            // GetFiles with AllDirectories returns the whole tree at once. It throws if a
            // subfolder cannot be read, and that exception leaves LoadTerminal.
            foreach (var file in Directory.GetFiles(dir, "*", SearchOption.AllDirectories))
            {
                var info = new FileInfo(file);
                // The shown name is the path with the folder prefix cut off. For example, dir
                // "C:\T1" and file "C:\T1\osc\a.cfg" give "\osc\a.cfg", keeping the leading
                // separator.
                var item = listViewFiles.Items.Add(file.Substring(dir.Length));
                item.SubItems.Add(info.Length.ToString());
                // The date uses a fixed day.month.year, 24-hour pattern; the size is the raw byte
                // count.
                item.SubItems.Add(info.LastWriteTime.ToString("dd.MM.yyyy HH:mm:ss"));
                item.Tag = file;
            }
        }

        private string SelectedFile
        {
            // MultiSelect is off, so at most one row is selected; the result is null when none is.
            get { return listViewFiles.SelectedItems.Count > 0 ? listViewFiles.SelectedItems[0].Tag as string : null; }
        }

        private void OpenSelectedFile()
        {
            var file = SelectedFile;
            if (file == null)
                return;
            // The file may have been removed since the list was filled, so its existence is
            // checked again before starting it.
            if (!File.Exists(file))
            {
                Melrevio.Common.Common.ShowError(Resources.TerminalFilesView_OpenSelectedFile_Файл_не_найден);
                return;
            }
            // Process.Start with a file path opens the file with the program associated with its
            // type.
            Process.Start(file);
        }

        private void OpenSelectedFileFolder()
        {
            var file = SelectedFile;
            if (file == null)
                return;
            var folder = Path.GetDirectoryName(file);
            if (!Directory.Exists(folder))
            {
                Melrevio.Common.Common.ShowError(Resources.TerminalFilesView_OpenSelectedFileFolder_Путь_не_найден);
                return;
            }
            // Starting a folder path opens that folder in the shell's file browser.
            Process.Start(folder);
        }
    }
}
