/*
 * Lists a terminal's oscillogram records, downloads the checked ones one at a time, and converts
 * each download to COMTRADE on a worker thread; it can also open a record in a viewer, zip a batch
 * of downloads, or mark records as deleted. Setting Term runs InitializeConfig. Online, it reads
 * the Oscillogr memory block; ISubscriber.Handle unpacks that block into _oscillBuffer and then
 * asks the file manager for the oscillogram directory. The listing reaches IFileWaitObject.Handle,
 * which requests file info for each matching name, and each answer adds a list item. Offline, the
 * list is built from files already in the local folder. Downloads chain through GetNextOscill and
 * the DownloadFile case of IFileWaitObject.Handle, and deletion writes a bit mask back to the same
 * memory block.
 */
#region

using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;

using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Linq;
using Melrevio.ARM.Properties;
using Melrevio.ARMForms.Controls;
using Melrevio.ARMLib;
using Melrevio.ARMLib.Debug;
using Melrevio.ARMLib.FileManager;
using Melrevio.ARMLib.MemoryMap;
using Melrevio.ARMLib.OscConv;
using Melrevio.ARMLib.Terminals;
using Melrevio.ARMLib.Terminals.TerminalE3;
using Melrevio.Common;
using static Melrevio.Common.Types;
using Melrevio.Common.ZIP;
using Melrevio.CZGLib;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.LZG.Memory;
using Melrevio.ConvertToComtrade;
using Melrevio.UUtils;
using NLog;
using WeifenLuo.WinFormsUI.Docking;
using Utils = Melrevio.UUtils.Utils;
using CommonResources = Melrevio.Common.Properties.Resources;

#endregion

namespace Melrevio.ARM.Forms
{
    public class OscRecordsForm : BaseForm, ISettingsSupport, ITerminalSupport, IFileWaitObject, ISubscriber,IToolStripMenuSupport, IFontSupport, ICommandSubscriber, ISubscriberWrite
    {
        /// <summary>
        /// Item texts whose download was started by View; a finished download found here is removed
        /// and does not start the next queued download.
        /// </summary>
        private readonly List<string> _showOscills = new List<string>();

        private const string SettingsFileName = "OscRecordsForm.xml";
        private const string RootTagName = "OscRecordsForm";
        private const string OscillListTagName = "OscillList";
        private const string NameColWidthAttributeName = "NameColWidth";
        private const string SizeColWidthAttributeName = "SizeColWidth";
        private const string DateColWidthAttributeName = "DateColWidth";
        private const string TimeColWidthAttributeName = "TimeColWidth";
        private const int NameColumnIndex = 0;
        private const int SizeColumnIndex = 1;
        private const int DateColumnIndex = 2;
        private const int TimeColumnIndex = 3;

        /// <summary>
        /// One flag per record slot, unpacked from the Oscillogr memory block: bit j of word i sets
        /// element i*16+j. AddOscillogramItem shows a numbered record whose flag is clear as
        /// deleted.
        /// </summary>
        private bool[] _oscillBuffer;
        /// <summary>
        /// Local folder that downloads are written to. InitializeConfig and the Load button reset
        /// it to the terminal's folder; the Load to buttons replace it with the folder the user
        /// picks.
        /// </summary>
        private string _oscillsDir = @"C:\Oscill";

        /// <summary>
        /// True while a Load to archive run collects downloads; cleared once the archive is written
        /// or a file task fails.
        /// </summary>
        private bool _archieving;

        /// <summary>
        /// Full local paths of records the user asked to view; ConvertCompleteMethod opens the
        /// viewer only for a converted file found here, then removes it.
        /// </summary>
        private readonly List<string> m_RealShowOscills = new List<string>();
        /// <summary>
        /// Last folder picked in Load to, preselected the next time the folder dialog opens.
        /// </summary>
        private string _lastLoadToDir = string.Empty;
        private Terminal _Term;
        private Font m_UserFont;


        private readonly Logger Log = LogManager.GetLogger("Melrevio.ARM");
        /// <summary>
        /// Local paths downloaded during an archive run; AddFileToArchieve zips them and clears the
        /// list once no item remains checked.
        /// </summary>
        private readonly List<string> m_filesToArchieve = new List<string>();
        private string m_FormSettingsFileName = string.Empty;

        /// <summary>
        /// Client id sent with the deletion memory write, so the ISubscriberWrite callbacks can
        /// recognise its result.
        /// </summary>
        private const int DeleteOscillWriteClientID = 1;

        private IContainer components;
        private NoDoubleClickAutoCheckListview listViewOscills;
        private ColumnHeader columnName;
        private ColumnHeader columnSize;
        private ColumnHeader columnDate;
        private ColumnHeader columnTime;
        private ToolStrip toolStrip;
        private ToolStripButton toolStripButtonSelAll;
        private ToolStripButton toolStripButtonClearAll;
        private ToolStripButton toolStripButtonLoad;
        private ToolStripButton toolStripButtonLoadTo;
        private ToolStripButton toolStripButtonConvert;
        private ToolStripButton toolStripButtonDel;
        private ToolStripButton toolStripButtonView;
        private StatusStrip statusStrip;
        private ToolStripStatusLabel toolStripStatusLabel;
        private ToolStripProgressBar toolStripProgressBar;
        private FolderBrowserDialog folderBrowserDialog;
        private OpenFileDialog openFileDialog;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripStatusLabel toolStripStatusLabel1;
        private ToolStripProgressBar toolStripProgressBar1;
        private ToolStripButton toolStripButtonRefreshOscills;
        private ImageList imageList1;
        private ToolStripButton toolStripButtonLoadToArch;

        #region Constructors

        /// <summary>
        /// The settings file sits inside the given profile folder, and its column widths are
        /// applied right after InitializeComponent, which must run first so the columns exist.
        /// </summary>
        public OscRecordsForm(string settingsprofile)
        {

            InitializeComponent();
            FormSettingsFileName = settingsprofile + Path.DirectorySeparatorChar + SettingsFileName;
           ((ISettingsSupport)this).LoadSettings(FormSettingsFileName);
            TabText = Resources.OscRecordsForm_OscRecordsForm_Осциллограммы;
        }

        #endregion

        public event FormToolStateChangeEventHandler FormToolStateChangeHandler;

        /// <summary>
        /// Raises FormToolStateChangeHandler only when someone subscribed; the Enter and Leave
        /// handlers use it to report Active and Inactive.
        /// </summary>
        public void OnFormToolStateChange(FormToolStateChangeEventArgs e)
        {
            if (FormToolStateChangeHandler != null)
                FormToolStateChangeHandler(this, e);
        }

        #region .  Methods  .

        private void ShowOscillCountInStatusLabel()
        {
            toolStripStatusLabel.Text = string.Format(Resources.OscRecordsForm2_OscilCount, listViewOscills.Items.Count);
        }

        public class RefreshOscillEventArgs
        {
            public int FormID;
            public Terminal Terminal;

            public RefreshOscillEventArgs(int formid, Terminal terminal)
            {
                FormID = formid;
                Terminal = terminal;
            }
        }

        public delegate void RefreshOscillEventHandler(object sender, RefreshOscillEventArgs e);

        public class DeleteOscillEventArgs
        {
            public int FormID;
            public ushort[] Mask;
            public Terminal Terminal;

            public DeleteOscillEventArgs(int formid, Terminal terminal, ushort[] mask)
            {
                FormID = formid;
                Terminal = terminal;
                Mask = mask;
            }
        }

        public delegate void DeleteOscillEventHandler(object sender, DeleteOscillEventArgs e);

        /// <summary>
        /// Queues a ChangeDir task on Features.OscillPath; the file manager answers through
        /// IFileWaitObject.Handle with the names found there. The argument's fields are not read;
        /// Term supplies the terminal.
        /// </summary>
        private void OnRefreshOscill(RefreshOscillEventArgs e)
        {
            Term.fileManager.AddTask(1016, 0, FileOperationType.ChangeDir, Features.OscillPath, string.Empty, this,
                                     null, true);
        }
        /// <summary>
        /// Each mask word is converted to bytes with Utils.ToByteArray, and the whole buffer is
        /// written from the start of the Oscillogr block. The outcome returns through
        /// ISubscriberWrite tagged with DeleteOscillWriteClientID.
        /// </summary>
        private void OnDeleteOscill(DeleteOscillEventArgs e)
        {
            LZGMemoryBlock mb2 = Term.MemMapManager[LZGMemoryBlocks.Oscillogr];

            List<byte> datablock = new List<byte>();
            foreach (ushort m in e.Mask)
            {
                datablock.AddRange(Utils.ToByteArray(m));
            }

            Term.MemoryWriter.Add(new MemWriterInfo(mb2.Address, mb2.Size, datablock, 0, null), this, DeleteOscillWriteClientID);
        }

        /// <summary>
        /// Queues a download for the first checked item. The DownloadFile case of
        /// IFileWaitObject.Handle unchecks that item and calls back here, so checked items are
        /// fetched one after another until none is left. With nothing checked, nothing is queued
        /// and the chain ends.
        /// </summary>
        private void GetNextOscill()
        {
            var item =
                listViewOscills.Items.Cast<ListViewItem>().FirstOrDefault(it => it.Checked);
            if (item == null)
            {
                return;
            }

            var fid = item.Tag as FileInfoObject;
            
            if (fid != null)
            {
                // The destination is in _oscillsDir with the record date added to the name, the
                // same path that LoadOscill and OscillogramIsLoaded look for.
                var loadedpath = this.GetOscillogramLoadedFilePath(fid, item.Text);
                Term.fileManager.AddTask(1003, FormID, FileOperationType.DownloadFile, Features.OscillPath + item.Text, loadedpath, this, null, true);
            }
            else
            {
                DebugManager.AppendDebugMessageWithLevel(CommonResources.Melrevio_ARM_ParmaIsNull + string.Format(CommonResources.Core_ModuleMethod, "OscRecordsForm.cs.", "GetNextOscill()"), DebugLevel.Error);
            }
        }

        /// <summary>
        /// Inserts the record's date between the name and the extension: "REC.O05" becomes
        /// "&lt;dir&gt;\REC_yyyyMMdd_HH-mm_.O05", filled from fileInfoObject.Date.
        /// LoadCachedOscillograms parses this form back into a name and a date.
        /// </summary>
        private string GetOscillogramLoadedFilePath(FileInfoObject fileInfoObject, string fileName)
        {
            if (fileInfoObject == null)
                throw new ArgumentNullException("fileInfoObject");
            if (fileName == null)
                throw new ArgumentNullException("fileName");

            return Path.Combine
                   (
                       this._oscillsDir,
                       Path.GetFileNameWithoutExtension(fileName)
                       + fileInfoObject.Date.ToString("_yyyyMMdd_HH-mm_")
                       + Path.GetExtension(fileName)
                   );
        }

        /// <summary>
        /// Keeps asking for the viewer executable while the stored path does not exist and the user
        /// confirms the dialog. Cancelling leaves result not OK, so nothing is saved or started.
        /// </summary>
        private void OpenRecViewer(string fileName = "")
        {
            
            var result = DialogResult.OK;
            while (!File.Exists(Settings.Default.RecViewerPath) && result == DialogResult.OK)
            {
                
                Common.Common.ShowInfo(string.Format(CommonResources.Melrevio_Main_FileNotFound, Settings.Default.RecViewerPath));
                using (var openFilesDialog = new OpenFileDialog())
                {
                    openFilesDialog.Filter = @"RecViewer|RecViewer.exe";
                    ControlUtils.InvokeControlAction(this,
                                                     f =>
                                                         {
                                                             result = openFilesDialog.ShowDialog();
                                                         });
                    if (result == DialogResult.OK)
                    {
                        Settings.Default.RecViewerPath = openFilesDialog.FileName;
                    }
                }
            }

            if (result == DialogResult.OK)
            {
                // A newly chosen path is saved before launching. The file name is wrapped in
                // quotes so a path with spaces reaches the viewer as one argument.
                Settings.Default.Save();
                Process.Start(Settings.Default.RecViewerPath, "\"" + fileName + "\"");
            }

        }

        /// <summary>
        /// Called from the conversion thread. It re-invokes itself on the UI thread unless the form
        /// is being disposed, then opens the viewer on the produced cfg file only if View queued
        /// this record.
        /// </summary>
        private void ConvertCompleteMethod(ConvertCompleteEventArgs e)
        {
            if (InvokeRequired)
            {
                if (!Disposing) Invoke(new Action<ConvertCompleteEventArgs>(ConvertCompleteMethod), e);
                return;
            }
            // Conversions not requested through View (plain loads and the Convert button) stop
            // here without opening the viewer.
            if (!m_RealShowOscills.Contains(e.OscFileName)) return;
            m_RealShowOscills.Remove(e.OscFileName);
            
            OpenRecViewer(e.CfgFileName);
            ShowOscillCountInStatusLabel();
        }

        private delegate void ProgressUpdateMethodDelegate(object sender, ProgressUpdateEventArgs e);

        private void ProgressUpdateMethod(object sender, ProgressUpdateEventArgs e)
        {
            ThisProgressUpdateMethod(sender, e);
        }

        /// <summary>
        /// Re-invokes itself on the UI thread when needed. The bar value is its Maximum (1000, set
        /// in InitializeComponent) times Pos, truncated, so a Pos of 0.25 gives 250. DoEvents lets
        /// the bar and label repaint during the conversion.
        /// </summary>
        private void ThisProgressUpdateMethod(object sender, ProgressUpdateEventArgs e)
        {
            if (InvokeRequired)
            {
                var d = new ProgressUpdateMethodDelegate(ThisProgressUpdateMethod);
                if (!Disposing) Invoke(d, new object[] {sender, e});
            }
            else
            {
                if (toolStripProgressBar.ProgressBar != null)
                    toolStripProgressBar.ProgressBar.Value = (Int32) (toolStripProgressBar.ProgressBar.Maximum*e.Pos);
                toolStripStatusLabel.Text = CommonResources.Melrevio_ARM_CtrdConvertProgress + e.OscFileName;
                Application.DoEvents();
            }
        }

        /// <summary>
        /// Rebuilds the list from scratch. Delete needs write access, online mode and a checked
        /// item, and the list was just emptied, so Delete starts disabled. Online, items arrive
        /// later through the memory read and file tasks; offline, they are read from the local
        /// folder at once.
        /// </summary>
        private void InitializeConfig(Terminal terminal, CZGConfig config)
        {
            if (terminal == null)
                throw new ArgumentNullException("terminal");

            listViewOscills.Items.Clear();


            toolStripButtonDel.Enabled = terminal.WriteEnabled && terminal.WorkMode ==TerminalWorkMode.Online &&
                                         listViewOscills.CheckedItems.Count > 0;
            
            toolStripButtonRefreshOscills.Enabled = terminal.WorkMode == TerminalWorkMode.Online;

            var mb = terminal.MemMapManager[LZGMemoryBlocks.Oscillogr];
            // mb.Size counts 16-bit words, as ISubscriber.Handle reads mb.Size ushorts, so this
            // allocates one flag per bit, all false until a read fills them.
            _oscillBuffer = new bool[mb.Size * 16];
            // Resets the download folder to the terminal's own, replacing any folder picked
            // earlier with Load to.
            _oscillsDir = terminal.FullTerminalOscillDir;
            switch (terminal.WorkMode)
            {
                case TerminalWorkMode.Online:
                    terminal.MemoryReader.Add(new MemReaderInfo(mb.Address, mb.Size, 0, null), this, 0);
                    break;
                case TerminalWorkMode.Offline:
                    LoadCachedOscillograms();
                    break;
            }
            ShowOscillCountInStatusLabel();
        }

        /// <summary>
        /// The record number is the extension after its first letter: ".O05" gives "05", that is 5.
        /// An extension shorter than four characters leaves an empty string, which Convert.ToInt32
        /// rejects like any non-numeric text; such records set oej and are never shown as deleted.
        /// An existing item with the same text is updated rather than added twice.
        /// </summary>
        private void AddOscillogramItem(string fileName, FileInfoObject fileInfoObject)
        {
            string sext = Path.GetExtension(fileName) ?? string.Empty;
            int tag = 0;
            string o = string.Empty;
            if (sext.Length >= 4)
                o = sext.Substring(2);
            bool oej = false;
            try
            {
                tag = Convert.ToInt32(o);
            }
            catch (Exception)
            {
                oej = true;
            }
            ListViewItem item = listViewOscills.FindItemWithText(fileName);
            if (item == null)
            {
                item = listViewOscills.Items.Add(fileName);
                item.SubItems.Add(fileInfoObject.Size.ToString());
                item.SubItems.Add(fileInfoObject.Date.ToString("dd.MM.yyyy"));
                item.SubItems.Add(fileInfoObject.Date.ToString("HH:mm:ss"));
            }
            else
            {
                item.SubItems[NameColumnIndex].Text = fileName;
                item.SubItems[SizeColumnIndex].Text = fileInfoObject.Size.ToString();
                item.SubItems[DateColumnIndex].Text = fileInfoObject.Date.ToString("dd.MM.yyyy");
                item.SubItems[TimeColumnIndex].Text = fileInfoObject.Date.ToString("HH:mm:ss");
            }
            // A record with a number gets the deleted image when the buffer is null, too short for
            // that number, or has its flag clear. Otherwise it gets the loaded image if the dated
            // local copy exists, else the plain image. Example: tag 5 with _oscillBuffer[5] false
            // gives DeletedOscill.
            bool isnot = (this._oscillBuffer == null || this._oscillBuffer.Length <= tag || !this._oscillBuffer[tag]) && !oej;
            item.ImageIndex = isnot ? ImageIndexes.DeletedOscill : this.OscillogramIsLoaded(fileInfoObject, fileName) ? ImageIndexes.LoadedOscill : ImageIndexes.Oscill;
            item.Tag = fileInfoObject;
        }

        /// <summary>
        /// Rebuilds items from the local folder. Names written by downloads carry the record date,
        /// which the regex splits off to restore the device name and date. A name with an
        /// underscore before the date part, or with no date part, does not match and keeps its file
        /// name and last access time.
        /// </summary>
        private void LoadCachedOscillograms()
        {
            if (Directory.Exists(this._oscillsDir))
            {
                var osdir = new DirectoryInfo(this._oscillsDir);
                // Matches extensions of three characters starting with 'o' or 'a', case-insensitively on
                // Windows.
                FileInfo[] files = osdir.GetFiles("*.o??").Concat(osdir.GetFiles("*.a??")).ToArray();
                foreach (FileInfo fi in files)
                {
                    string filename = fi.Name;
                    DateTime filedate = fi.LastAccessTime;
                    //ИМЯ_20150120_03-59_*OSC
                    System.Text.RegularExpressions.Match m = System.Text.RegularExpressions.Regex.Match(filename, "^(?<fileName>[^_]+)_(?<year>\\d{4})(?<month>\\d{2})(?<day>\\d{2})_(?<hour>\\d{2})-(?<min>\\d{2})_(?<ext>.+)$");
                    if (m.Success)
                    {
                        // "REC_yyyyMMdd_HH-mm_.O05" yields fileName "REC" and ext ".O05", so the
                        // item is named "REC.O05" again. The seconds come from the last access
                        // time because the name holds none.
                        filename = m.Groups["fileName"].Value + m.Groups["ext"].Value;
                        filedate = new DateTime(int.Parse(m.Groups["year"].Value, CultureInfo.InvariantCulture),
                                                int.Parse(m.Groups["month"].Value, CultureInfo.InvariantCulture),
                                                int.Parse(m.Groups["day"].Value, CultureInfo.InvariantCulture),
                                                int.Parse(m.Groups["hour"].Value, CultureInfo.InvariantCulture),
                                                int.Parse(m.Groups["min"].Value, CultureInfo.InvariantCulture),
                                                fi.LastAccessTime.Second);
                    }
                    AddOscillogramItem(filename, new FileInfoObject(filedate, (int) fi.Length, (ushort) fi.Attributes));
                }
            }
        }

        /// <summary>
        /// True when the dated local copy exists in _oscillsDir. Size and write time are not
        /// compared here, unlike in LoadOscill.
        /// </summary>
        private bool OscillogramIsLoaded(FileInfoObject fileInfoObject, string fileName)
        {
            return File.Exists(this.GetOscillogramLoadedFilePath(fileInfoObject, fileName));
        }

        #endregion

        #region  .  ISettingsSupport .

        /// <summary>
        /// A missing file keeps the designer widths. Each width attribute is optional; a malformed
        /// value stops reading at that point, shows an error and keeps the widths already applied.
        /// A null XmlResolver stops the document from loading external resources.
        /// </summary>
        void ISettingsSupport.LoadSettings(string fileName)
        {
            var doc = new XmlDocument();
            doc.XmlResolver = null;

            if (!File.Exists(fileName))
                return;
            try
            {
                doc.Load(fileName);
                if (doc.DocumentElement != null)
                {
                    XmlNode el = doc.DocumentElement.GetElementsByTagName(OscillListTagName).Item(0);
                    if (el != null && el.Attributes != null)
                    {
                        if (el.Attributes[NameColWidthAttributeName] != null)
                            columnName.Width =
                                Convert.ToInt32(el.Attributes[NameColWidthAttributeName].Value);
                        if (el.Attributes[SizeColWidthAttributeName] != null)
                            columnSize.Width =
                                Convert.ToInt32(el.Attributes[SizeColWidthAttributeName].Value);
                        if (el.Attributes[DateColWidthAttributeName] != null)
                            columnDate.Width =
                                Convert.ToInt32(el.Attributes[DateColWidthAttributeName].Value);
                        if (el.Attributes[TimeColWidthAttributeName] != null)
                            columnTime.Width =
                                Convert.ToInt32(el.Attributes[TimeColWidthAttributeName].Value);
                       
                    }
                }
            }
            catch (Exception exp)
            {
                Common.Common.ShowError(CommonResources.Melrevio_ARM_CantLoadFormSettings, exp);
            }
           
        }

        /// <summary>
        /// Writes one OscillList element with the four column widths under the root element. It is
        /// called on FormClosing, and LoadSettings reads the file back in the constructor. Failures
        /// are shown to the user instead of thrown.
        /// </summary>
        void ISettingsSupport.SaveSettings(string fileName)
        {
            var doc = new XmlDocument();
            try
            {
                doc.AppendChild(doc.CreateXmlDeclaration("1.0", "UTF-8", null));

                XmlElement rootel = doc.CreateElement(RootTagName);
                doc.AppendChild(rootel);

                XmlNode el = doc.CreateElement(OscillListTagName);

                XmlAttribute atr = doc.CreateAttribute(NameColWidthAttributeName);
                atr.Value = columnName.Width.ToString();
                if (el.Attributes != null) el.Attributes.Append(atr);

                atr = doc.CreateAttribute(SizeColWidthAttributeName);
                atr.Value = columnSize.Width.ToString();
                if (el.Attributes != null) el.Attributes.Append(atr);

                atr = doc.CreateAttribute(DateColWidthAttributeName);
                atr.Value = columnDate.Width.ToString();
                if (el.Attributes != null) el.Attributes.Append(atr);

                atr = doc.CreateAttribute(TimeColWidthAttributeName);
                atr.Value = columnTime.Width.ToString();
                if (el.Attributes != null) el.Attributes.Append(atr);

                rootel.AppendChild(el);

                doc.Save(fileName);
            }
            catch (Exception exp)
            {
                Common.Common.ShowError(CommonResources.Melrevio_ARM_CantSaveFormSettings, exp);
            }
        }

        #endregion

        #region « IFileWaitObject »

        void IFileWaitObject.HandleError(object filetask_)
        {
        }

        /// <summary>
        /// Callback for every file-manager task this form queues. A missing or failed task clears
        /// _archieving and ends the download chain, because GetNextOscill is not called again.
        /// </summary>
        void IFileWaitObject.Handle(object filetask_)
        {
            var filetask = filetask_ as FileTask;
            if (filetask == null || filetask.State == FileState.Error)
            {
                _archieving = false;
                return;
            }
          

            switch (filetask.FileOperation)
            {
                // Entries whose attributes carry the Directory bit are skipped; each file answer
                // adds or refreshes one list item.
                case FileOperationType.GetFileInfo:
                    {
                        var param = filetask.ParamForWaitObject as FileInfoObject;
                        if (param != null && (param.Attributes & (ushort)FileAttributes.Directory) != (ushort)FileAttributes.Directory)
                            this.AddOscillogramItem(Path.GetFileName(filetask.SourceFileName), param);
                        break;
                    }
                case FileOperationType.DownloadFile:
                    {
                            string fn = Path.GetFileName(filetask.SourceFileName)??string.Empty;
                            var item = listViewOscills.FindItemWithText(fn);
                            if (item != null)
                            {
                                // Unchecking must come before GetNextOscill and AddFileToArchieve:
                                // otherwise GetNextOscill would fetch this item again, and
                                // AddFileToArchieve zips only when no item is checked.
                                item.Checked = false;
                                item.ImageIndex = ImageIndexes.LoadedOscill;
                                
                            }
                            else
                            {
                                DebugManager.AppendDebugMessageWithLevel(string.Format(Resources.OscRecordsForm2_OscillogramNotList, fn), DebugLevel.Error);
                            }
                         // Outside an archive run, each download is converted to COMTRADE files
                         // beside it on a new thread that uses the configured UI language.
                         // Progress and completion come back through ProgressUpdateMethod and
                         // ConvertCompleteMethod.
                         if(!_archieving)
                            {    
                                var thread = new Thread(ARMLibOscillConverter.ConvertThreadMethod)
                                                         {
                                                             CurrentUICulture =
                                                                 CultureInfo.GetCultureInfo(
                                                                     ResourceHelper.GetParameter(
                                                                         CommonParamType.Language).ToString()),
                                                         };
                                thread.Start(new OscillConvertInfo(filetask.DestFileName, Path.GetDirectoryName(filetask.DestFileName), ProgressUpdateMethod, ConvertCompleteMethod, null, OscFileFormat.CfgDatHdrInf));
                            }
                            else
                            {
                                   AddFileToArchieve(filetask.DestFileName);
                            }

                        
                        // A download started by View is not part of the load chain, so it is only
                        // removed from _showOscills; any other download requests the next checked
                        // item.
                        if (this._showOscills.Contains(fn))
                        {
                            this._showOscills.Remove(fn);
                        }
                        else
                        {
                            GetNextOscill();
                        }
                        break;
                    }
                case FileOperationType.ChangeDir:
                    {
                        //разобрать присланный ответ
                        // данные - лист файлов
                        var param = filetask.ParamForWaitObject as List<string>;
                        if (param != null)
                        {
                            foreach (var f in param)
                            {
                                if (!string.IsNullOrEmpty(f) && f != "." && f != "..")
                                {
                                    string fext = Path.GetExtension(f).ToUpper();
                                    if (fext != string.Empty)
                                    {
                                        char third = Term.Config.Versions[CZGVersionType.CZG] >=
                                                     (CZGVersion) "4.3.0.0"
                                                         ? 'A'
                                                         : 'O';
                                        if (fext[1] == third && fext != Features.OscFileExtension)
                                        {
                                            Term.fileManager.AddTask((int)SysTasks.GET_EXPLORER, FormID,
                                                                     FileOperationType.GetFileInfo,
                                                                     Features.OscillPath + f, string.Empty, this);
                                        }
                                    }
                                }
                            }
                        }
                        break;
                    }
            }
        }

        #endregion

        #region « ISubscriber »

        /// <summary>
        /// The payload starts with the 4-byte block address, followed by mb.Size 16-bit words that
        /// are expanded bit by bit into _oscillBuffer; for example, word 2 with bit 3 set sets
        /// _oscillBuffer[35]. A wrong address is only logged, and the directory refresh is
        /// requested in both cases.
        /// </summary>
        void ISubscriber.Handle(List<byte> data, MemReaderInfo memreaderinfo, int clientid)
        {
            if (_Term.Config != null)
            {
                int datai = 0;
                UInt32 addr = Utils.ByteArrayToUInt(data, datai);
                datai += 4;
                LZGMemoryBlock mb = _Term.MemMapManager[LZGMemoryBlocks.Oscillogr];
                if (addr == mb.Address)
                {
                    for (int i = 0; i < mb.Size; i++)
                    {
                        var pusk = Utils.ByteArrayToUShort(data, datai);
                        int index = i*16;
                        for (int j = 0; j < 16; j++)
                        {
                            _oscillBuffer[index + j] = (pusk & (1 << j)) != 0;
                        }
                        datai += 2;
                    }
                }
                else
                {
                    DebugManager.AppendDebugMessageWithLevel(Resources.OscRecordsForm2_ErrorProcessingOscillogramsData,
                                                             DebugLevel.Error);
                }
                OnRefreshOscill(new RefreshOscillEventArgs(FormID, Term));
            }
        }

        void ISubscriber.HandleError(List<byte> data, MemReaderInfo memreaderinfo, int clientid)
        {
        }

        #endregion

        #region  .  Events handlers  .

        /// <summary>
        /// Setting Checked raises ItemChecked for each item, which also updates the button states.
        /// </summary>
        private void toolStripButtonSelAll_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < listViewOscills.Items.Count; i++)
                listViewOscills.Items[i].Checked = true;
        }

        private void toolStripButtonClearAll_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < listViewOscills.Items.Count; i++)
                listViewOscills.Items[i].Checked = false;
        }
        /// <summary>
        /// Always downloads into the terminal's own folder, undoing any folder set by Load to.
        /// </summary>
        private void toolStripButtonLoad_Click(object sender, EventArgs e)
        {
                _oscillsDir = Term.FullTerminalOscillDir;
                this.LoadOscill(false);
        }

        /// <summary>
        /// Starts a download run. It clears the archive list and makes sure the target folder
        /// exists, aborting with a log entry if the folder cannot be created. It then unchecks
        /// items whose local copy is current and fetches the first item still checked.
        /// </summary>
        private void LoadOscill(bool archieving)
        {
            _archieving = archieving;
            m_filesToArchieve.Clear();
            try
            {
                if (!Directory.Exists(_oscillsDir))
                    Directory.CreateDirectory(this._oscillsDir);
            }
            catch (Exception e)
            {
                DebugManager.AppendDebugMessageWithLevel(
                    Resources.OscRecordsForm2_ErrorCreatingOscillogramsDirectory, e, DebugLevel.Error);
                return;
            }
            foreach (ListViewItem item in listViewOscills.Items)
            {
                if (item.Checked)
                {
                    FileInfoObject fileInfoObject = item.Tag as FileInfoObject;
                    if (fileInfoObject != null)
                    {
                        string filename = Path.GetFileNameWithoutExtension(item.Text);
                        var fullfilename = this._oscillsDir + Path.DirectorySeparatorChar + filename +
                                           fileInfoObject.Date.ToString("_yyyyMMdd_HH-mm_") +
                                           Path.GetExtension(item.Text);
                        var fileinfo = new FileInfo(fullfilename);
                        // A local copy is current only if it exists, has the device size, and was
                        // written no earlier than the device date; for example, a copy of the
                        // right size with an older write time is downloaded again.
                        bool isnecessaryload = !fileinfo.Exists || fileinfo.Length != fileInfoObject.Size ||
                                               fileinfo.LastWriteTime < fileInfoObject.Date;
                        if (!isnecessaryload)
                            item.Checked = false;
                    }
                    else
                    {
                        DebugManager.AppendDebugMessageWithLevel(CommonResources.Melrevio_ARM_ParmaIsNull + string.Format(CommonResources.Core_ModuleMethod, "OscRecordsForm.cs.", "LoadOscill()"), DebugLevel.Error);
                    }
                }
            }
            this.GetNextOscill();
        }

        /// <summary>
        /// Shared by Load to and Load to archive; the sender decides whether archive mode is on.
        /// The chosen folder becomes the preselected folder for next time and the download folder.
        /// </summary>
        private void toolStripButtonLoadTo_Click(object sender, EventArgs e)
        {
            if (_lastLoadToDir!= string.Empty)
            {
                folderBrowserDialog.SelectedPath = _lastLoadToDir;
            }
            
            if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
            {
                _lastLoadToDir = folderBrowserDialog.SelectedPath;
                _oscillsDir = _lastLoadToDir;
                this.LoadOscill(sender == toolStripButtonLoadToArch);
            }
        }

        /// <summary>
        /// Converts a file picked from disk. When both "&lt;dir&gt;\Comtrade\&lt;name&gt;" with the
        /// cfg extension and with the dat extension exist, it only shows a notice. Otherwise the
        /// conversion runs as it does for downloads, and the viewer opens afterwards only if View
        /// had queued that same path.
        /// </summary>
        private void toolStripButtonConvert_Click(object sender, EventArgs e)
        {
            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
               
                var fileName = openFileDialog.FileName;
               
                var dir = Path.GetDirectoryName(fileName);
                string newDir = dir + Path.DirectorySeparatorChar + @"Comtrade" + Path.DirectorySeparatorChar +
                                Path.GetFileNameWithoutExtension(fileName);
                string newFileNamecfg = newDir + Features.CfgFileExtension;
                string newFileNamedat = newDir + Features.DatFileExtension;
                if (File.Exists(newFileNamecfg) && File.Exists(newFileNamedat))
                {
                    Common.Common.ShowInfo(CommonResources.Melrevio_ARM_OscRecordConverted);
                    
                    return;
                }
                var thread = new Thread(ARMLibOscillConverter.ConvertThreadMethod)
                                 {
                                     CurrentUICulture =
                                         CultureInfo.GetCultureInfo(
                                             ResourceHelper.GetParameter(CommonParamType.Language).ToString()),
                                 };
                thread.Start(new OscillConvertInfo(fileName, Path.GetDirectoryName(fileName), ProgressUpdateMethod, ConvertCompleteMethod, null, OscFileFormat.CfgDatHdrInf));

            }
        }

        /// <summary>
        /// After confirmation, it builds a mask with every bit set and clears one bit per checked
        /// record whose extension holds a number. The mask is written only while the terminal is
        /// online.
        /// </summary>
        private void toolStripButtonDel_Click(object sender, EventArgs e)
        {
            var cnt = listViewOscills.CheckedItems.Count;

            if (
                MessageBox.Show(string.Format("{0} ({1}{2})?", CommonResources.Melrevio_ARM_WantDelRecordsQ, cnt, CommonResources.Melrevio_ARM_CountShort), CommonResources.Melrevio_ARM_Warning, MessageBoxButtons.YesNo, MessageBoxIcon.Question) ==
                DialogResult.Yes)
            {
                LZGMemoryBlock mb = _Term.MemMapManager[LZGMemoryBlocks.Oscillogr];

                var mask = new ushort[mb.Size];
                for (int j = 0; j < mb.Size; j++)
                {
                    mask[j] = 0xFFFF;
                }
                foreach (ListViewItem item in listViewOscills.Items)
                {
                    if (item.Checked)
                    {
                        string oscillname = item.Text;
                        var osctag = Path.GetExtension(oscillname);
                        int tag = 0;
                        string o = string.Empty;
                        if (osctag != null && osctag.Length >= 4)
                            o = osctag.Substring(2);
                        // Items whose extension holds no record number are skipped.
                        if (!int.TryParse(o, out tag))
                            continue;

                        // Record number n maps to word n/16 and bit n%16: record 35 clears bit 3
                        // of word 2, turning 0xFFFF into 0xFFF7.
                        int mnum = tag%16;
                        int i = tag/16;
                        mask[i] &= (ushort) ~(1 << mnum);
                    }
                }
                if (Term != null && Term.WorkMode == TerminalWorkMode.Online)
                    OnDeleteOscill(new DeleteOscillEventArgs(FormID, Term, mask));
            }
        }

        /// <summary>
        /// Also runs on a double-click in the list. It builds the same dated local path as a
        /// download and looks for "&lt;dir&gt;\Comtrade\&lt;name&gt;_&lt;ext&gt;" with the cfg and
        /// dat extensions, where the extension's dot becomes an underscore: "REC_…_.O05" becomes
        /// "REC_…__O05". If both files exist the viewer opens at once; otherwise the record is
        /// downloaded and the viewer opens after conversion.
        /// </summary>
        private void toolStripButtonView_Click(object sender, EventArgs e)
        {
            if (listViewOscills.SelectedItems.Count > 0)
            {
                var item = listViewOscills.SelectedItems[0];
                FileInfoObject fileInfoObject = item.Tag as FileInfoObject;
                if (fileInfoObject != null)
                {
                    string prefilename = Path.GetFileNameWithoutExtension(item.Text);

                    var fullfilename = this._oscillsDir + Path.DirectorySeparatorChar + prefilename +
                                       fileInfoObject.Date.ToString("_yyyyMMdd_HH-mm_") + Path.GetExtension(item.Text);

                    string newdir = Path.GetDirectoryName(fullfilename);
                    string newFileName1 = string.Format(@"{0}\Comtrade\{1}{2}{3}", newdir, Path.GetFileNameWithoutExtension(fullfilename),
                                                  Path.GetExtension(fullfilename).Replace('.','_'), Features.CfgFileExtension);
                    string newFileName2 = string.Format(@"{0}\Comtrade\{1}{2}{3}", newdir, Path.GetFileNameWithoutExtension(fullfilename),
                                                  Path.GetExtension(fullfilename).Replace('.','_'), Features.DatFileExtension);
                    if (File.Exists(newFileName1) && File.Exists(newFileName2))
                    {
                        OpenRecViewer(newFileName1);
                    }
                    else
                    {
                                // The full path lets ConvertCompleteMethod open the viewer, and
                                // the item text stops the download handler from continuing the
                                // load chain. A second request while one is still pending is only
                                // logged.
                                if (!m_RealShowOscills.Contains(fullfilename))
                                    m_RealShowOscills.Add(fullfilename);
                                if (!_showOscills.Contains(item.Text))
                                {
                                    _showOscills.Add(item.Text);
                                    Term.fileManager.AddTask(1003, FormID, FileOperationType.DownloadFile,
                                        Features.OscillPath + item.Text, fullfilename, this, null, true);
                                }
                                else
                                {
                                    DebugManager.AppendDebugMessageWithLevel(
                                        string.Format(Resources.OscRecordsForm2_OscillRecordingAlready, item.Text),
                                        DebugLevel.Error);
                                }
                    }
                }
                else
                {
                    DebugManager.AppendDebugMessageWithLevel(CommonResources.Melrevio_ARM_ParmaIsNull + string.Format(CommonResources.Core_ModuleMethod, "OscRecordsForm.cs.", "toolStripButtonView_Click()"), DebugLevel.Error);
                }
            }
        }

        

        private void OscRecordsForm_Enter(object sender, EventArgs e)
        {
            OnFormToolStateChange(new FormToolStateChangeEventArgs(FormID, FormToolState.Active));
        }

        private void OscRecordsForm_Leave(object sender, EventArgs e)
        {
            OnFormToolStateChange(new FormToolStateChangeEventArgs(FormID, FormToolState.Inactive));
        }

        /// <summary>
        /// Column widths are saved on every close.
        /// </summary>
        private void OscRecordsForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            ((ISettingsSupport)this).SaveSettings(FormSettingsFileName);
        }

        private void listViewOscills_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            toolStripButtonView.Enabled = listViewOscills.SelectedItems.Count > 0;
           
        }



        /// <summary>
        /// Load and both Load to buttons need at least one checked item and an online terminal;
        /// Delete also needs write access.
        /// </summary>
        private void listViewOscills_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            toolStripButtonLoad.Enabled = listViewOscills.CheckedItems.Count > 0 && _Term != null &&
                                          _Term.WorkMode == TerminalWorkMode.Online;
                toolStripButtonLoadToArch.Enabled = toolStripButtonLoadTo.Enabled = toolStripButtonLoad.Enabled;
            toolStripButtonDel.Enabled = toolStripButtonLoad.Enabled && Term.WriteEnabled && Term.WorkMode == TerminalWorkMode.Online;
        }

        private void listViewOscills_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            // Set the ListViewItemSorter property to a new ListViewItemComparer 
            // object. Setting this property immediately sorts the 
            // ListView using the ListViewItemComparer object.
            listViewOscills.ListViewItemSorter = new ListViewItemComparer(e.Column);
        }

        private void toolStripButtonRefreshOscills_Click(object sender, EventArgs e)
        {
            InitializeConfig(Term, Term.Config81);
        }

        #endregion

        /// <summary>
        /// Sorts by the clicked column, ascending only. Names use String.Compare, sizes the
        /// difference of the FileInfoObject sizes in Tag, and both date and time the full Tag date,
        /// where equal dates give -1 rather than 0. If either item lacks the column, the two
        /// compare as equal.
        /// </summary>
        private class ListViewItemComparer : IComparer
        {
            private readonly int col;
            public ListViewItemComparer(int column)
            {
                col = column;
            }
            public int Compare(object x, object y)
            {
                ListViewItem itemx = (ListViewItem)x;
                ListViewItem itemy = (ListViewItem)y;
                if (itemx.SubItems.Count > col && itemy.SubItems.Count > col)
                {
                    int result = 0;
                    switch (col)
                    {
                        case NameColumnIndex:
                            result = String.Compare(itemx.SubItems[col].Text, itemy.SubItems[col].Text);
                            break;
                        case SizeColumnIndex:
                            result = ((FileInfoObject) (itemx.Tag)).Size - ((FileInfoObject) (itemy.Tag)).Size;
                            break;
                        case DateColumnIndex:
                        case TimeColumnIndex:
                            result = ((FileInfoObject) (itemx.Tag)).Date <= ((FileInfoObject) (itemy.Tag)).Date
                                         ? -1
                                         : 1;
                            break;
                    }
                    
                    return result;
                }
                return 0;
            }
        }

        /// <summary>
        /// Positions in imageList1 that match the three key names set in InitializeComponent.
        /// </summary>
        private static class ImageIndexes
        {
            public const int Oscill = 0;
            public const int DeletedOscill = 1;
            public const int LoadedOscill = 2;
        }
        #region Свойства


        public ToolStripItemCollection ToolStripItems
        {
            get { return toolStrip.Items; }
        }

        public ToolStripItem[] FormToolStripItems
        {
            get
            {
                // Returns a new empty array on each call.
                return new ToolStripItem[] {};
            }
        }
        public Font UserFont
        {
            get { return m_UserFont; }
            // The font also becomes the form's Font, which child controls without their own font
            // inherit.
            set
            {
                m_UserFont = value;
                Font = value;
            }
        }

        public string FormSettingsFileName
        {
            get { return m_FormSettingsFileName; }
            set { m_FormSettingsFileName = value; }
        }

        /// <summary>
        /// Assigning the terminal already held does nothing. A different non-null terminal rebuilds
        /// the list through InitializeConfig; null is stored without touching the list.
        /// </summary>
        public Terminal Term
        {
            get { return _Term; }
            set
            {
                if (_Term != value)
                {
                    _Term = value;
                    if (_Term != null)
                    {
                        InitializeConfig(_Term, _Term.Config81);
                    }
                }
            }
        }

        public ToolStrip FormToolStrip
        {
            get { return toolStrip; }
        }

        #endregion

        #region .  Работа с терминалом  .

        /// <summary>
        /// Config updates for a null terminal are ignored; otherwise newconfig is cast to CZGConfig
        /// and the list is rebuilt.
        /// </summary>
        void ITerminalSupport.UpdateConfig( Terminal terminal, CzgConfigBase newconfig)
        {
            if (terminal != null)
                InitializeConfig(terminal, (CZGConfig) newconfig);
        }

        /// <summary>
        /// Handles directory listings that answer GET_EXPLORER tasks: the packet data holds names
        /// one after another, each ended by a zero byte, in the terminal's file-operation encoding.
        /// </summary>
        public void HandleResponse(TCPConnection connection, ARMTask task, GetModBusPacket packet)
        {
            if (task == null) return;
            switch (task.SysTaskID)
            {
                case ((int)SysTasks.GET_EXPLORER):
                    switch ((Messages)packet.Message)
                    {
                        case Messages.MESSAGE_FILEOP_ACK:
                            break;
                        case Messages.TERM_DIR_INFO:
                            {
                                int i = 0;
                                while (i < packet.Data.Count)
                                {
                                    string f = EncodingHelper.GetStringFromZeroBasedDosByteArray(packet.Data, i, task.Terminal.FileOperationEncoding);
                                    // Skips the name's encoded length plus one for its terminating
                                    // zero, so a name taking five bytes moves i forward by six.
                                    i += EncodingHelper.GetLengthDosByteArrayOfString(f, task.Terminal.FileOperationEncoding) +1;
                                    string fext = Path.GetExtension(f).ToUpper();
                                    if (fext != string.Empty)
                                    {
                                        // Same extension filter as the ChangeDir case in
                                        // IFileWaitObject.Handle.
                                        char third = task.Term.Config.Versions[CZGVersionType.CZG] >= (CZGVersion)"4.3.0.0"
                                                         ? 'A'
                                                         : 'O';
                                        if (fext[1] == third && fext != Features.OscFileExtension)
                                        {
                                            task.Term.fileManager.AddTask((int)SysTasks.GET_EXPLORER, task.FormID,
                                                     FileOperationType.GetFileInfo,
                                                     Features.OscillPath + f, string.Empty, this);
                                        }
                                    }
                                }
                            }
                            break;
                    }
                    break;
            }
        }

        /// <summary>
        /// Reports the result of the deletion write; callbacks with other client ids are ignored.
        /// </summary>
        void ISubscriberWrite.Handle(List<byte> data, MemWriterInfo memwriterinfo, int clientid)
        {
            if (clientid == DeleteOscillWriteClientID)
            {
                DebugManager.AppendDebugMessageWithLevel(Resources.OscRecordsForm_Handle_OscillogramsMarked, DebugLevel.Error);
            }
        }

        void ISubscriberWrite.HandleError(List<byte> data, MemWriterInfo memwriterinfo, int clientid)
        {
            if (clientid == DeleteOscillWriteClientID)
            {
                DebugManager.AppendDebugMessageWithLevel(Resources.OscRecordsForm_HandleError_OscillogramsNotMarked, DebugLevel.Error);
            }
        }
        /// <summary>
        /// Each finished download in an archive run arrives here. Items are unchecked before this
        /// call, so the zip is built once the last checked record has arrived. The archive is
        /// placed beside the first collected file and named from the client's delivery name, client
        /// name and current time.
        /// </summary>
        private void AddFileToArchieve(string destFileName)
        {
            
            m_filesToArchieve.Add(destFileName);

            if (listViewOscills.Items.Cast<ListViewItem>().Where(item => item.Checked).ToList().Count == 0)
            {
                
                
                var archfilename = string.Format("Oscill_{0}_{1}_{2}.zip", Term.Config.Client.DeliveryName, Term.Config.Client.Name,
                                                 DateTime.Now.ToString("yyyy.MM.dd_HH-mm-ss"));
                // Replaces every character returned by Path.GetInvalidPathChars with '-'.
                archfilename = Path.GetInvalidPathChars().Aggregate(archfilename, (current, ch) => current.Replace(ch, '-'));
                archfilename = Path.Combine(Path.GetDirectoryName(m_filesToArchieve.First()), archfilename);

                bool zipped = false;
                try
                {
                    using (var zipper = new ZipPacker(archfilename, 0))
                    {
                        zipper.AddFiles(m_filesToArchieve).Zip();
                    }
                    zipped = true;
                    Log.Info(Resources.OscRecordsForm2_AddFileToArchieve_Success + archfilename);
                }
                catch (Exception ex)
                {
                    Log.Error(Resources.OscRecordsForm2_AddFileToArchieve_Error + ex.Message);
                    Common.Common.ShowError(Resources.OscRecordsForm2_AddFileToArchieve_Error + ex.Message);
                }

                // The loose files are deleted only when the zip succeeded.
                if (zipped)
                {
                    foreach (var file in m_filesToArchieve)
                    {
                        File.Delete(file);
                    }
                }
                // The list and the archive flag are reset whether or not zipping worked, so the
                // next run starts empty.
                m_filesToArchieve.Clear();
                _archieving = false; 
            }
        }

       

        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Disposes the designer's component container together with the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. A double-click in the list goes to the View handler, both Load to
        /// buttons share one handler, and both progress bars run from 0 to 1000.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            var resources = new ComponentResourceManager(typeof(OscRecordsForm));
            listViewOscills = new NoDoubleClickAutoCheckListview();
            columnName = new ColumnHeader();
            columnSize = new ColumnHeader();
            columnDate = new ColumnHeader();
            columnTime = new ColumnHeader();
            imageList1 = new ImageList(components);
            toolStrip = new ToolStrip();
            toolStripButtonRefreshOscills = new ToolStripButton();
            toolStripButtonSelAll = new ToolStripButton();
            toolStripButtonClearAll = new ToolStripButton();
            toolStripSeparator1 = new ToolStripSeparator();
            toolStripButtonLoad = new ToolStripButton();
            toolStripButtonLoadTo = new ToolStripButton();
            toolStripButtonLoadToArch = new ToolStripButton();
            toolStripSeparator2 = new ToolStripSeparator();
            toolStripButtonConvert = new ToolStripButton();
            toolStripButtonDel = new ToolStripButton();
            toolStripButtonView = new ToolStripButton();
            statusStrip = new StatusStrip();
            toolStripStatusLabel1 = new ToolStripStatusLabel();
            toolStripProgressBar1 = new ToolStripProgressBar();
            toolStripStatusLabel = new ToolStripStatusLabel();
            toolStripProgressBar = new ToolStripProgressBar();
            folderBrowserDialog = new FolderBrowserDialog();
            openFileDialog = new OpenFileDialog();
            toolStrip.SuspendLayout();
            statusStrip.SuspendLayout();
            SuspendLayout();
            // 
            // listViewOscills
            // 
            listViewOscills.CheckBoxes = true;
            listViewOscills.Columns.AddRange(new[] {columnName, columnSize, columnDate, columnTime});
            resources.ApplyResources(listViewOscills, "listViewOscills");
            listViewOscills.FullRowSelect = true;
            listViewOscills.GridLines = true;
            listViewOscills.HideSelection = false;
            listViewOscills.MultiSelect = false;
            listViewOscills.Name = "listViewOscills";
            listViewOscills.SmallImageList = imageList1;
            listViewOscills.Sorting = SortOrder.Ascending;
            listViewOscills.UseCompatibleStateImageBehavior = false;
            listViewOscills.View = View.Details;
            listViewOscills.ColumnClick += listViewOscills_ColumnClick;
            listViewOscills.ItemChecked += listViewOscills_ItemChecked;
            listViewOscills.ItemSelectionChanged += listViewOscills_ItemSelectionChanged;
            listViewOscills.DoubleClick += toolStripButtonView_Click;
            // 
            // columns
            // 
            resources.ApplyResources(columnName, "columnName");
            resources.ApplyResources(columnSize, "columnSize");
            resources.ApplyResources(columnDate, "columnDate");
            resources.ApplyResources(columnTime, "columnTime");
            // 
            // imageList1
            // 
            imageList1.ImageStream = (ImageListStreamer) resources.GetObject("imageList1.ImageStream");
            imageList1.TransparentColor = Color.Transparent;
            imageList1.Images.SetKeyName(0, "Oscillogr16x16Image.bmp");
            imageList1.Images.SetKeyName(1, "Oscillogr16x16DelImage.bmp");
            imageList1.Images.SetKeyName(2, "OscillogrLoaded16x16Image.bmp");
            // 
            // toolStrip
            // 
            toolStrip.Items.AddRange(new ToolStripItem[]
                                         {
                                             toolStripButtonRefreshOscills, toolStripButtonSelAll, toolStripButtonClearAll,
                                             toolStripSeparator1, toolStripButtonLoad, toolStripButtonLoadTo,
                                             toolStripButtonLoadToArch, toolStripSeparator2, toolStripButtonConvert,
                                             toolStripButtonDel, toolStripButtonView
                                         });
            resources.ApplyResources(toolStrip, "toolStrip");
            toolStrip.Name = "toolStrip";
            // 
            // toolStripButtonRefreshOscills
            // 
            toolStripButtonRefreshOscills.DisplayStyle = ToolStripItemDisplayStyle.Image;
            toolStripButtonRefreshOscills.Image = Resources.RefreshImage;
            resources.ApplyResources(toolStripButtonRefreshOscills, "toolStripButtonRefreshOscills");
            toolStripButtonRefreshOscills.Name = "toolStripButtonRefreshOscills";
            toolStripButtonRefreshOscills.Click += toolStripButtonRefreshOscills_Click;
            // 
            // toolStripButtonSelAll
            // 
            toolStripButtonSelAll.DisplayStyle = ToolStripItemDisplayStyle.Image;
            toolStripButtonSelAll.Image = Resources.CheckAllImage;
            resources.ApplyResources(toolStripButtonSelAll, "toolStripButtonSelAll");
            toolStripButtonSelAll.Name = "toolStripButtonSelAll";
            toolStripButtonSelAll.Click += toolStripButtonSelAll_Click;
            // 
            // toolStripButtonClearAll
            // 
            toolStripButtonClearAll.DisplayStyle = ToolStripItemDisplayStyle.Image;
            toolStripButtonClearAll.Image = Resources.ClearAllImage;
            resources.ApplyResources(toolStripButtonClearAll, "toolStripButtonClearAll");
            toolStripButtonClearAll.Name = "toolStripButtonClearAll";
            toolStripButtonClearAll.Click += toolStripButtonClearAll_Click;
            // 
            // toolStripSeparator1
            // 
            toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(toolStripSeparator1, "toolStripSeparator1");
            // 
            // toolStripButtonLoad
            // 
            toolStripButtonLoad.DisplayStyle = ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(toolStripButtonLoad, "toolStripButtonLoad");
            toolStripButtonLoad.Image = Resources.LoadImage;
            toolStripButtonLoad.Name = "toolStripButtonLoad";
            toolStripButtonLoad.Click += toolStripButtonLoad_Click;
            // 
            // toolStripButtonLoadTo
            // 
            toolStripButtonLoadTo.DisplayStyle = ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(toolStripButtonLoadTo, "toolStripButtonLoadTo");
            toolStripButtonLoadTo.Image = Resources.LoadToImage;
            toolStripButtonLoadTo.Name = "toolStripButtonLoadTo";
            toolStripButtonLoadTo.Click += toolStripButtonLoadTo_Click;
            // 
            // toolStripButtonLoadToArch
            // 
            toolStripButtonLoadToArch.DisplayStyle = ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(toolStripButtonLoadToArch, "toolStripButtonLoadToArch");
            toolStripButtonLoadToArch.Image = Resources.zip;
            toolStripButtonLoadToArch.Name = "toolStripButtonLoadToArch";
            toolStripButtonLoadToArch.Click += toolStripButtonLoadTo_Click;
            // 
            // toolStripSeparator2
            // 
            toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(toolStripSeparator2, "toolStripSeparator2");
            // 
            // toolStripButtonConvert
            // 
            toolStripButtonConvert.DisplayStyle = ToolStripItemDisplayStyle.Image;
            toolStripButtonConvert.Image = Resources.ConvertImage;
            resources.ApplyResources(toolStripButtonConvert, "toolStripButtonConvert");
            toolStripButtonConvert.Name = "toolStripButtonConvert";
            toolStripButtonConvert.Click += toolStripButtonConvert_Click;
            // 
            // toolStripButtonDel
            // 
            toolStripButtonDel.DisplayStyle = ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(toolStripButtonDel, "toolStripButtonDel");
            toolStripButtonDel.Image = Resources.Oscillogr16x16DelImage;
            toolStripButtonDel.Name = "toolStripButtonDel";
            toolStripButtonDel.Click += toolStripButtonDel_Click;
            // 
            // toolStripButtonView
            // 
            toolStripButtonView.DisplayStyle = ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(toolStripButtonView, "toolStripButtonView");
            toolStripButtonView.Image = Resources.ViewOscillImage;
            toolStripButtonView.Name = "toolStripButtonView";
            toolStripButtonView.Click += toolStripButtonView_Click;
            // 
            // statusStrip
            // 
            statusStrip.Items.AddRange(new ToolStripItem[]
                                           {
                                               toolStripStatusLabel1, toolStripProgressBar1, toolStripStatusLabel,
                                               toolStripProgressBar
                                           });
            resources.ApplyResources(statusStrip, "statusStrip");
            statusStrip.Name = "statusStrip";
            // 
            // toolStripStatusLabel1
            // 
            resources.ApplyResources(toolStripStatusLabel1, "toolStripStatusLabel1");
            toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            // 
            // toolStripProgressBar1
            // 
            resources.ApplyResources(toolStripProgressBar1, "toolStripProgressBar1");
            toolStripProgressBar1.Maximum = 1000;
            toolStripProgressBar1.Name = "toolStripProgressBar1";
            // 
            // toolStripStatusLabel
            // 
            resources.ApplyResources(toolStripStatusLabel, "toolStripStatusLabel");
            toolStripStatusLabel.Name = "toolStripStatusLabel";
            // 
            // toolStripProgressBar
            // 
            resources.ApplyResources(toolStripProgressBar, "toolStripProgressBar");
            toolStripProgressBar.Maximum = 1000;
            toolStripProgressBar.Name = "toolStripProgressBar";
            // 
            // openFileDialog
            // 
            resources.ApplyResources(openFileDialog, "openFileDialog");
            // 
            // OscRecordsForm
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(listViewOscills);
            Controls.Add(toolStrip);
            Controls.Add(statusStrip);
            DockAreas = DockAreas.DockLeft | DockAreas.DockRight | DockAreas.DockTop | DockAreas.DockBottom |
                        DockAreas.Document;
            Name = "OscRecordsForm";
            FormClosing += OscRecordsForm_FormClosing;
            Enter += OscRecordsForm_Enter;
            Leave += OscRecordsForm_Leave;
            toolStrip.ResumeLayout(false);
            toolStrip.PerformLayout();
            statusStrip.ResumeLayout(false);
            statusStrip.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion
    }
}
