/*
 * Lists a terminal's oscillogram recordings in a grid and lets the user download, convert, view,
 * archive and protect or delete them. Assigning Term calls InitializeConfig. Online, it queues a
 * read of a terminal memory block; ISubscriber.Handle turns the reply into per-index flags in
 * _oscillBuffer and then asks TermOscillography for the file list, whose completion handler fills
 * the rows. Offline, rows come from files already in the local folder. Downloads run one at a time
 * from the m_ShowOscills queue: GetNextOscill starts one, and IFileWaitObject.Handle converts or
 * archives the file, dequeues it and starts the next. Delete or lock builds a ushort mask that
 * OnDeleteOscill writes back to the same memory block.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using Melrevio.ARMForms.Forms2;
using Melrevio.ARMLib;
using Melrevio.ARMLib.MemoryMap;
using Melrevio.ARMLib.Terminals.TerminalE3;
using Melrevio.CZGLib;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.LZG.Memory;
using Melrevio.Archiver;
using Melrevio.ARMLib.Debug;
using Melrevio.ARMLib.FileManager;
using Melrevio.Common;
using static Melrevio.Common.Types;
using Melrevio.Common.ZIP;
using Melrevio.ConvertToComtrade;
using Melrevio.UUtils;
using WeifenLuo.WinFormsUI.Docking;

using NLog;
using Melrevio.ARMLib.OscillFS;
using Melrevio.ARMLib.OscConv;

using Melrevio.ARM.Properties;

using DebugLevel = Melrevio.ARMLib.Debug.DebugLevel;
using Messages = Melrevio.Common.Types.Messages;
using static Melrevio.ARM.TermOscillography;

namespace Melrevio.ARM.Forms2
{
	/// <summary>
	/// State lives partly in the grid and partly in the fields below. Each row's Tag holds its
	/// FileInfoObject, and the protected cell's Tag holds the index parsed from the file extension.
	/// The file manager, memory reader and memory writer all report back through the interface
	/// methods this class implements.
	/// </summary>
	public class OscRecordsForm2 : BaseForm, ISettingsSupport, ITerminalSupport, IFileWaitObject, ISubscriber, IToolStripMenuSupport, IFontSupport, ICommandSubscriber, ISubscriberWrite
	{
		#region Private fields

		private readonly NLog.Logger Log = NLog.LogManager.GetLogger("Melrevio.ARM");

		/// <summary>
		/// Joined to the settings profile folder in the constructor; LoadSettings and SaveSettings
		/// both use the resulting path.
		/// </summary>
		private const string SettingsFileName = "OscRecordsForm.xml";
		private const string RootTagName = "OscRecordsForm";

		/// <summary>
		/// LoadSettings and SaveSettings both use these element and attribute names, so the two
		/// must stay in step for saved column widths to be read back.
		/// </summary>
		private const string OscillListTagName = "OscillList";
		private const string NameColWidthAttributeName = "NameColWidth";
		private const string SizeColWidthAttributeName = "SizeColWidth";
		private const string DateTimeColWidthAttributeName = "DateTimeColWidth";

		/// <summary>
		/// Passed to MemoryWriter.Add by OnDeleteOscill, so that ISubscriberWrite.Handle and
		/// HandleError can recognise the replies to mask writes.
		/// </summary>
		private const int DeleteOscillWriteClientID = 1;

		/// <summary>
		/// Local paths of recordings the user asked to view. ConvertCompleteMethod opens the viewer
		/// only for a converted file whose path is found here, and removes it at that point, so
		/// bulk loads never open the viewer.
		/// </summary>
		private readonly List<string> m_RealShowOscills = new List<string>();
		/// <summary>
		/// Queue of terminal file names still to download. GetNextOscill always takes the first
		/// entry and the download handlers remove it, so downloads run strictly one after another.
		/// AddFileToArchieve treats a count of one as "this is the last file".
		/// </summary>
		private readonly List<string> m_ShowOscills = new List<string>();
		/// <summary>
		/// One flag per recording index, null until an online InitializeConfig allocates it.
		/// ISubscriber.Handle fills it from terminal memory. AddOscillogramItem reads a true flag
		/// as protected on newer firmware and as not deleted on older firmware.
		/// </summary>
		private bool[] _oscillBuffer;
		/// <summary>
		/// Local folder that downloads are saved to and that offline mode lists. InitializeConfig
		/// and the Load button reset it to the terminal's folder; the LoadTo handler swaps it for a
		/// while.
		/// </summary>
		private string _oscillsDir = @"C:\Oscill";
		/// <summary>
		/// Last folder picked in the LoadTo dialog; it presets the dialog on the next use.
		/// </summary>
		private string _lastLoadToDir = string.Empty;
		private OscFileFormat _oscFormat;
		private string rsxXmlFileName;
		private readonly List<string> m_filesToArchieve = new List<string>();
		/// <summary>
		/// Set by LoadOscill. It decides whether a finished download goes to the converter or into
		/// m_filesToArchieve. AddFileToArchieve and the error path of Handle reset it.
		/// </summary>
		private bool _archieving;
		private string m_FormSettingsFileName = String.Empty;
		private Terminal _Term;

		#endregion Private fields

		#region Public Fields

		private Font m_UserFont;

		/// <summary>
		/// Holds the thread most recently started by StartOscConvert; conversions started after a
		/// download use local thread variables instead.
		/// </summary>
		public static System.Threading.Thread OscConvertThread;

		#endregion Public Fields

		#region Public Events

		/// <summary>
		/// Raised by OnFormToolStateChange when the form gains or loses focus.
		/// </summary>
		public event FormToolStateChangeEventHandler FormToolStateChangeHandler;

		#endregion Public Events

		/// <summary>
		/// Settings are loaded after InitializeComponent, because LoadSettings writes column widths
		/// into columns that must already exist.
		/// </summary>
		public OscRecordsForm2(string settingsprofile)
		{
			InitializeComponent();
			FormSettingsFileName = string.Concat(settingsprofile, Path.DirectorySeparatorChar.ToString(), SettingsFileName);
			((ISettingsSupport)this).LoadSettings(FormSettingsFileName);
			TabText = Resources.OscRecordsForm_OscRecordsForm_Осциллограммы;
		}

		#region Public Properties

		public ToolStripItemCollection ToolStripItems
		{
			get { return toolStrip.Items; }
		}

		/// <summary>
		/// Returns a new empty array on every call, so this form adds no items to a shared tool
		/// strip.
		/// </summary>
		public ToolStripItem[] FormToolStripItems
		{
			get
			{
				return new ToolStripItem[]{};
			}
		}

		public ToolStrip FormToolStrip
		{
			get { return toolStrip; }
		}

		/// <summary>
		/// Recomputed on each access by scanning every row. The cast needs each checkbox value to
		/// be a bool. Callers that read it several times, such as UpdateButtonEnabled, scan the
		/// grid each time.
		/// </summary>
		private List<DataGridViewRow> CheckedRows
		{
			get { return dgViewOscills.Rows.Cast<DataGridViewRow>().ToList().Where(row => (bool) row.Cells[dgColumnCB.Index].Value).ToList(); }
		}

		#endregion Public Properties

		#region RoomForms Members

		public void OnFormToolStateChange(FormToolStateChangeEventArgs e)
		{
			if (FormToolStateChangeHandler != null)
				FormToolStateChangeHandler(this, e);
		}

		/// <summary>
		/// Counts all rows in the grid, not only the checked ones.
		/// </summary>
		private void ShowOscillCountInStatusLabel()
		{
			toolStripStatusLabel.Text = string.Format(Resources.OscRecordsForm2_OscilCount, dgViewOscills.Rows.Count);
		}

		/// <summary>
		/// Subscribes before starting the read, so the completion cannot be missed. The handler
		/// unsubscribes itself, so each refresh triggers it once.
		/// </summary>
		private void OnRefreshOscill()
		{
			Term.TermOscillography.ReadOscFilesCompleteHandler += TermOscillography_ReadOscFilesCompleteHandler;
			Term.TermOscillography.ReadOscillFiles();
			UpdateButtonEnabled();
		}

		/// <summary>
		/// Adds or updates a row for each file, newest first, and then sorts the grid by date,
		/// descending. If the grid's handle does not exist yet, no rows are added, but the refresh
		/// button and the count are still updated.
		/// </summary>
		void TermOscillography_ReadOscFilesCompleteHandler(object sender, EventArgs e)
		{
			Term.TermOscillography.ReadOscFilesCompleteHandler -= TermOscillography_ReadOscFilesCompleteHandler;

			if (dgViewOscills.Created)
			{
				// ToList takes a snapshot, so the enumeration does not run over the terminal's
				// live collection while rows are being added.
				foreach (OscillFileItem oscillFile in Term.TermOscillography.OscillFiles.OrderByDescending(x=>x.FileInfo.Date).ToList())
				{
					AddOscillogramItem(oscillFile);
				}
				dgViewOscills.InvokeControlAction(control => control.Sort(dgColumnDateTime, ListSortDirection.Descending));
			}

			toolStripButtonRefreshOscills.Enabled = Term.WorkMode == TerminalWorkMode.Online;
			ShowOscillCountInStatusLabel();
		}

		private void OnDeleteOscill(DeleteOscillEventArgs e)
		{
			LZGMemoryBlock block = Term.MemMapManager[9];

			List<byte> m_WriteBlock = new List<byte>();

            if (Term.Config.CzgVersion >= "4.5.0.2")
            {
                // Counts ushort entries, not rows. Each checked row adds an index and a flag, so
                // the value is twice the number of rows.
                m_WriteBlock.AddRange(BitConverter.GetBytes((ushort) e.Mask.Count())); // 2 bytes count
            }

			foreach (var i in e.Mask)
			{
				m_WriteBlock.AddRange(Utils.ToByteArray(i));
			}

			int size = m_WriteBlock.Count/2; // / 2 - т.к размер блока в 16 бит. А поскольку размер блока может быть больше одного, то для расчета кол-ва блоков, необходимо разделить результат на 2.


			// The write is only queued. Its outcome arrives in ISubscriberWrite.Handle or
			// HandleError, tagged with DeleteOscillWriteClientID.
			Term.MemoryWriter.Add(new MemWriterInfo(block.Address, size, m_WriteBlock), this,
								  DeleteOscillWriteClientID);
		}



		/// <summary>
		/// Starts the download of the first queued name and returns. The next one is started from
		/// IFileWaitObject.Handle when this download finishes. If no grid row carries that name,
		/// the method stops here without starting a download.
		/// </summary>
		private void GetNextOscill()
		{
			if (!m_ShowOscills.Any())
				return;

			string fn = (from s in m_ShowOscills
						 select s).FirstOrDefault();

			DataGridViewRow dgRow = (from r in dgViewOscills.Rows.OfType<DataGridViewRow>() where r.Cells[dgColumnName.Index].Value.ToString() == fn select r).FirstOrDefault();
			if (dgRow == null)
			{
				toolStrip.Focus();
				return;
			}
			var param = dgRow.Tag as FileInfoObject;
			if (param != null)
			{
			    // The local name carries the recording's date, so files with the same terminal
			    // name but different dates do not overwrite each other.
			    string localfilename = GetOscillogramLoadedFilePath(param, fn);
				
				// The remote path is the terminal oscillogram folder plus the bare name. The
				// result arrives in IFileWaitObject.Handle or HandleError.
				Term.fileManager.AddTask(SysTasks.GET_FILE_OSCILL, FormID, FileOperationType.DownloadFile, Features.OscillPath + fn,
				                         localfilename, this, null);
			}
			else
			{
				ARMLib.Debug.DebugManager.AppendDebugMessageWithLevel(Common.Properties.Resources.Melrevio_ARM_ParmaIsNull + string.Format(Common.Properties.Resources.Core_ModuleMethod, "OscRecordsForm2.cs.", "GetNextOscill()"), DebugLevel.Error);
			}
		}

		/// <summary>
		/// Inserts the recording's date between the base name and the extension. For example,
		/// "REC.O12" becomes "REC" + "_yyyyMMdd_HH-mm_" + ".O12" inside _oscillsDir.
		/// LoadCachedOscillograms parses this pattern back, and OscillogramIsLoaded, LoadOscill and
		/// the view button all depend on it.
		/// </summary>
		private string GetOscillogramLoadedFilePath(FileInfoObject fileInfoObject, string fileName)
		{
		    if (fileInfoObject == null) {
		        throw new ArgumentNullException("fileInfoObject");
		    }
		    if (fileName == null) {
		        throw new ArgumentNullException("fileName");
		    }
		    return Path.Combine(_oscillsDir,
		                        Path.GetFileNameWithoutExtension(fileName) +
		                        fileInfoObject.Date.ToString("_yyyyMMdd_HH-mm_") + Path.GetExtension(fileName));
		}

		private void ConvertCompleteMethod(ConvertCompleteEventArgs e)
		{
			if (InvokeRequired)
			{
				if (!Disposing) Invoke(new Action<ConvertCompleteEventArgs>(ConvertCompleteMethod), e);
				return;
			}
			string realOscFileName = e.OscFileName;

			if (!m_RealShowOscills.Contains(realOscFileName) && e.CZGVersion >= "4.3.0.0")
			{
				realOscFileName = Path.ChangeExtension(realOscFileName,
				                                       Path.GetExtension(realOscFileName).ToLower().Replace('o', 'a'));
			}

			// Only a user's view request opens the viewer; bulk loads stop after conversion.
			if (m_RealShowOscills.Contains(realOscFileName))
			{
				m_RealShowOscills.Remove(realOscFileName);
				OpenRecViewer(e.CfgFileName);
			}
			// Re-enables the grid that the view button disabled while the download and conversion
			// ran.
			dgViewOscills.InvokeControlAction(control => control.Enabled = true);
			// Raised with a null sender and null arguments on every completion, whether or not the
			// viewer was opened.
			if (CancelOrEndConvertOscillHandler != null)
				CancelOrEndConvertOscillHandler(null, null);
			ShowOscillCountInStatusLabel();
		}

		private void ProgressUpdateMethod(object sender, ProgressUpdateEventArgs e)
		{
			ThisProgressUpdateMethod(sender, e);
		}

		private delegate void ProgressUpdateMethodDelegate(object sender, ProgressUpdateEventArgs e);


		/// <summary>
		/// Marshals to the UI thread. If the form is already disposed, Invoke throws and the
		/// exception is only logged. Pos is a fraction scaled by the bar's Maximum of 1000, so 0.25
		/// gives 250. DoEvents lets the status strip repaint during long conversions.
		/// </summary>
		private void ThisProgressUpdateMethod(object sender, ProgressUpdateEventArgs e)
		{
			if (InvokeRequired)
			{
				var d = new ProgressUpdateMethodDelegate(ThisProgressUpdateMethod);
				try
				{
					Invoke(d, new[] {sender, e});
				}
				catch (ObjectDisposedException)
				{
					Log.Warn(global::Melrevio.ARMForms.Properties.Resources.ADCServiceFormNew_Handle_OperationFailed);
				}
			}
			else
			{
				if (toolStripProgressBar.ProgressBar != null)
					toolStripProgressBar.ProgressBar.Value = (int) (toolStripProgressBar.ProgressBar.Maximum*e.Pos);

				toolStripStatusLabel.Text = Common.Properties.Resources.Melrevio_ARM_CtrdConvertProgress + e.OscFileName;
				Application.DoEvents();
			}
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// Hides the base member and also sets Font, so controls that inherit the form font follow
		/// the user's choice.
		/// </summary>
		public new Font UserFont
		{
			get { return m_UserFont; }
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
		/// InitializeConfig runs only when a different, non-null terminal is assigned. Assigning
		/// the same terminal again reloads nothing; the refresh button calls InitializeConfig
		/// directly.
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
						InitializeConfig(_Term);
					}
				}
			}
		}

		/// <summary>
		/// Returns without touching the grid if the terminal has no memory map or no memory reader;
		/// otherwise it clears all rows. Online, it allocates _oscillBuffer and queues the memory
		/// read, whose reply continues in ISubscriber.Handle. Offline, it lists the local folder
		/// instead.
		/// </summary>
		private void InitializeConfig(Terminal terminal)
		{
			if (terminal == null)
			{
				throw new ArgumentNullException("terminal");
			}
			if (terminal.MemMapManager == null)
			{
				return;
			}
			if (terminal.MemoryReader == null)
			{
				return;
			}

			dgViewOscills.Rows.Clear();

			_oscillsDir = terminal.FullTerminalOscillDir;
			rsxXmlFileName = terminal.FullLocalRsxXmlName;

			// Refresh and the report button stay disabled until the file list arrives; the
			// read-complete handler enables refresh again.
			toolStripButtonDel.Enabled = terminal.WriteEnabled && terminal.WorkMode == TerminalWorkMode.Online;
			toolStripButtonRefreshOscills.Enabled = false;
			toolStripButtonOMPReport.Enabled = false;

			switch (terminal.WorkMode)
			{
				case TerminalWorkMode.Online:
				    int oscillographyBufferSize = 10000; // Максимально возможное кол-во осциллограмм в рабочем режиме
				    LZGMemoryBlock LZGBlock = terminal.MemMapManager[9];

                    _oscillBuffer = new bool[terminal.Config.Versions[CZGVersionType.CZG] >= "4.5.0.2" ? oscillographyBufferSize : LZGBlock.Size<<4];
					// The reply comes back through ISubscriber.Handle or ISubscriber.HandleError.
					terminal.MemoryReader.Add(new MemReaderInfo(LZGBlock.Address, LZGBlock.Size), this);
					break;
				case TerminalWorkMode.Offline:
					LoadCachedOscillograms();
					ShowOscillCountInStatusLabel();
					break;
			}
			// формат осциллограмм терминала до с4.5.0.1
			bool isOldOscillographyFormat = terminal.Config.Versions[CZGVersionType.CZG] < "4.5.0.1";

			toolStripButtonDel.Image = isOldOscillographyFormat ? imageList1.Images[ImageIndexes.DeletedOscill] : imageList1.Images[ImageIndexes.LockedOscill];
			toolStripButtonDel.Text = isOldOscillographyFormat ? Resources.OscillDelete : Resources.OscillLock;

			dgColumnProtected.Visible = !isOldOscillographyFormat;
		}

		#endregion Public Methods

		#region Private Methods
		/// <summary>
		/// Used for offline files and for GetFileInfo replies. The index is read from the extension
		/// after its first two characters, so ".O12" gives 12. A shorter or non-numeric extension
		/// makes Convert throw, and exceptionOccurred is set.
		/// </summary>
		private void AddOscillogramItem(string fileName, FileInfoObject fileInfoObject)
		{
			string extension = Path.GetExtension(fileName) ?? String.Empty;
			int oscIndex = 0;
			string extNumber = String.Empty;
			if (extension.Length >= 4)
			{
				extNumber = extension.Substring(2);
			}
			bool exceptionOccurred = false;
			try
			{
				oscIndex = Convert.ToInt32(extNumber);
			}
			catch (Exception)
			{
				exceptionOccurred = true;
			}

			// Reuses a row that already has this name, so repeated refreshes update rows instead
			// of adding duplicates.
			DataGridViewRow row = (from DataGridViewRow r in dgViewOscills.Rows
								   where (string)r.Cells[dgColumnName.Index].Value == fileName
								   select r).FirstOrDefault();
			if (row == null)
			{
				row = new DataGridViewRow();
				dgViewOscills.Rows.Add(row);
			}
			// The parsed index is kept on the protected cell so that ClearAll and CellValueChanged
			// can find the matching buffer flag.
			row.Cells[dgColumnProtected.Index].Tag = oscIndex;
			row.Cells[dgColumnName.Index].Value = fileName;
			row.Cells[dgColumnSize.Index].Value = fileInfoObject.Size.ToString();
			row.Cells[dgColumnDateTime.Index].Value = fileInfoObject.Date;
			dgViewOscills.AutoResizeColumns();

			//ctrdeleted true для полноценной работы с файлами осциллограмм 4.3-
			bool ctrdeleted = (_oscillBuffer == null || _oscillBuffer.Length <= oscIndex || !_oscillBuffer[oscIndex]) && !exceptionOccurred;
            bool oscillIsProtected = !ctrdeleted; // флаг защиты от записи

			int imageIndex;
            if (Term.Config.Versions[CZGVersionType.CZG] >= "4.5.0.1") // если версия терминала больше 4.5.0.1, устанавливаем соответствующую иконку 
            {
                imageIndex = OscillogramIsLoaded(fileInfoObject, fileName) ? ImageIndexes.LoadedOscill : ImageIndexes.Oscill;
                SetProtected(row, oscillIsProtected);
                
            }
            else // иначе устанавливаем соответствующую иконку 
            {
                imageIndex = ctrdeleted ? ImageIndexes.DeletedOscill : OscillogramIsLoaded(fileInfoObject, fileName) ? ImageIndexes.LoadedOscill : ImageIndexes.Oscill;

            }
            row.Cells[dgColumnImg.Index].Value = imageList1.Images[imageIndex];
			row.Tag = fileInfoObject;
		}

		/// <summary>
		/// The handler is removed only around this assignment and added back straight after, so
		/// each programmatic change skips CellValueChanged.
		/// </summary>
		private void SetProtected(DataGridViewRow row, bool flag)
		{
            dgViewOscills.CellValueChanged -= dgViewOscills_CellValueChanged; // отписываемся по причине: при отмене 
            // выбранного checkBox-а в столбце dgColumnProtected, есть риск одновременно отменить выбранный checkBox в 
            // столбце dgColumnCB, что равнозначно удалению осциллограммы терминла  
            row.Cells[dgColumnProtected.Index].Value = flag;
            dgViewOscills.CellValueChanged += dgViewOscills_CellValueChanged;
		}

		/// <summary>
		/// Same row logic as the other overload, plus icon variants for items that have an OMP
		/// file. Adding rows and resizing columns go through InvokeControlAction because this
		/// overload is reached from the file-list completion handler.
		/// </summary>
		private void AddOscillogramItem(OscillFileItem fileItem)
		{
			string fileName = fileItem.Name;
			FileInfoObject fileInfoObject = fileItem.FileInfo;

			string extension = Path.GetExtension(fileName) ?? String.Empty;
			int oscIndex = 0;
			string extNumber = String.Empty;
			if (extension.Length >= 4)
			{
				extNumber = extension.Substring(2);
			}
			bool exceptionOccurred = false;
			try
			{
                oscIndex = Convert.ToInt32(extNumber);
			}
			catch (Exception)
			{
				exceptionOccurred = true;
			}

			DataGridViewRow row = (from DataGridViewRow r in dgViewOscills.Rows
									  where (string)r.Cells[dgColumnName.Index].Value == fileName
                                   select r).FirstOrDefault();

			if (row == null)
            {
				row = new DataGridViewRow();
				dgViewOscills.InvokeControlAction(control => control.Rows.Add(row));
			}
            row.Cells[dgColumnProtected.Index].Tag = oscIndex;
			row.Cells[dgColumnName.Index].Value = fileName;
			row.Cells[dgColumnSize.Index].Value = fileInfoObject.Size.ToString();
			row.Cells[dgColumnDateTime.Index].Value = fileInfoObject.Date;
			dgViewOscills.InvokeControlAction(control => control.AutoResizeColumns());

			// Same rule as the other overload: flag set means protected on new firmware and
			// present on old firmware.
			bool ctrdeleted = (_oscillBuffer == null || _oscillBuffer.Length <= oscIndex || !_oscillBuffer[oscIndex]) && !exceptionOccurred;
            bool oscillIsProtected = !ctrdeleted; // флаг защиты от записи

			int imageIndex;
            if (Term.Config.Versions[CZGVersionType.CZG] >= "4.5.0.1")
            {
                if (OscillogramIsLoaded(fileInfoObject, fileName))
                {
                    imageIndex = fileItem.ExistOMP ? ImageIndexes.LoadedOscillWithOMP : ImageIndexes.LoadedOscill;
                }
                else
                {
                    imageIndex = fileItem.ExistOMP ? ImageIndexes.OscillWithOMP : ImageIndexes.Oscill;
                }
                SetProtected(row, oscillIsProtected);
            }
            else
            {
                imageIndex = ctrdeleted ? (fileItem.ExistOMP ? ImageIndexes.DeletedOscillWithOMP : ImageIndexes.DeletedOscill) : OscillogramIsLoaded(fileInfoObject, fileName) ? (fileItem.ExistOMP ? ImageIndexes.LoadedOscillWithOMP : ImageIndexes.LoadedOscill) : (fileItem.ExistOMP ? ImageIndexes.OscillWithOMP : ImageIndexes.Oscill);
            }
            row.Cells[dgColumnImg.Index].Value = imageList1.Images[imageIndex];
			row.Tag = fileInfoObject;
            
		}

		/// <summary>
		/// Rebuilds rows from files already downloaded, when there is no connection. Only
		/// extensions starting with 'o' are listed. A name such as "REC_yyyyMMdd_HH-mm_.O12" is
		/// split back into "REC.O12" and a date with minute precision. A base name that contains an
		/// underscore does not match the pattern, and such a file keeps its local name and its last
		/// access time.
		/// </summary>
		private void LoadCachedOscillograms()
		{
			if (Directory.Exists(_oscillsDir))
			{
				var dir = new DirectoryInfo(_oscillsDir);

				foreach (var fi in dir.GetFiles("*.o??"))
				{
					var fn = fi.Name;
					var utcModifyTime = fi.LastAccessTime;
					var m = System.Text.RegularExpressions.Regex.Match(fn, @"^(?<fileName>[^_]+)_(?<year>\d{4})(?<month>\d{2})(?<day>\d{2})_(?<hour>\d{2})-(?<min>\d{2})_(?<ext>.+)$");
					if (m.Success)
					{
						fn = m.Groups["fileName"].Value + m.Groups["ext"].Value;
						// Seconds are not part of the stamped name, so they are taken from the
						// file's last access time.
						utcModifyTime = new DateTime(
							int.Parse(m.Groups["year"].Value, System.Globalization.CultureInfo.InvariantCulture),
							int.Parse(m.Groups["month"].Value, System.Globalization.CultureInfo.InvariantCulture),
							int.Parse(m.Groups["day"].Value, System.Globalization.CultureInfo.InvariantCulture),
							int.Parse(m.Groups["hour"].Value, System.Globalization.CultureInfo.InvariantCulture),
							int.Parse(m.Groups["min"].Value, System.Globalization.CultureInfo.InvariantCulture),
							fi.LastAccessTime.Second);
					}
					// Length is cast unchecked to int, and the attributes are cast to ushort, to
					// fit FileInfoObject.
					AddOscillogramItem(fn, new FileInfoObject(utcModifyTime, unchecked((int) fi.Length), (ushort) fi.Attributes));
				}
			}
		}

		/// <summary>
		/// Checks only that the date-stamped local file exists; LoadOscill also compares sizes.
		/// </summary>
		private bool OscillogramIsLoaded(FileInfoObject fileInfoObject, string fileName) =>
			File.Exists(GetOscillogramLoadedFilePath(fileInfoObject, fileName));

		/// <summary>
		/// A missing file leaves the designer widths. Any error is shown to the user, and widths
		/// already applied before the error stay as they are.
		/// </summary>
		void ISettingsSupport.LoadSettings(string fileName)
		{
			if (!File.Exists(fileName))
			{
				return;
			}

			var xmlDoc = new XmlDocument();
			try
			{
				xmlDoc.Load(fileName);

				XmlElement root = xmlDoc.DocumentElement;
				if (root != null)
				{
					XmlNode node = root.GetElementsByTagName(OscillListTagName).Item(0);
					if (node != null && node.Attributes != null)
					{
						if (node.Attributes[NameColWidthAttributeName] != null)
							dgColumnName.Width = Convert.ToInt32((node.Attributes[NameColWidthAttributeName].Value));
						if (node.Attributes[SizeColWidthAttributeName] != null)
							dgColumnSize.Width = Convert.ToInt32((node.Attributes[SizeColWidthAttributeName].Value));
						if (node.Attributes[DateTimeColWidthAttributeName] != null)
							dgColumnDateTime.Width = Convert.ToInt32((node.Attributes[DateTimeColWidthAttributeName].Value));
					}
				}
			}
			catch (Exception ex)
			{
				Common.Common.ShowError(Common.Properties.Resources.Melrevio_ARM_CantLoadFormSettings, ex);
			}
		}

		/// <summary>
		/// Rewrites the whole file with the three current widths; called from FormClosing.
		/// </summary>
		void ISettingsSupport.SaveSettings(string fileName)
		{
			var xmlDoc = new XmlDocument();
			try
			{
				xmlDoc.AppendChild(xmlDoc.CreateXmlDeclaration("1.0", "UTF-8", null));

				XmlElement root = xmlDoc.CreateElement(RootTagName);
				xmlDoc.AppendChild(root);
				XmlNode node = xmlDoc.CreateElement(OscillListTagName);
				XmlAttribute attr = xmlDoc.CreateAttribute(NameColWidthAttributeName);
				attr.Value = dgColumnName.Width.ToString();
				if (node.Attributes != null)
					node.Attributes.Append(attr);
				attr = xmlDoc.CreateAttribute(SizeColWidthAttributeName);
				attr.Value = dgColumnSize.Width.ToString();
				if (node.Attributes != null)
					node.Attributes.Append(attr);
				attr = xmlDoc.CreateAttribute(DateTimeColWidthAttributeName);
				attr.Value = dgColumnDateTime.Width.ToString();
				if (node.Attributes != null)
					node.Attributes.Append(attr);
				root.AppendChild(node);
				xmlDoc.Save(fileName);
			}
			catch (Exception ex)
			{
				Common.Common.ShowError(Common.Properties.Resources.Melrevio_ARM_CantSaveFormSettings, ex);
			}
		}

		/// <summary>
		/// A failed download is removed from both queues. GetNextOscill is not called here, so the
		/// rest of the queue is not started from this path.
		/// </summary>
		void IFileWaitObject.HandleError(object filetask_)
		{
			var filetask = filetask_ as FileTask;

			if (filetask == null)
			{
				return;
			}

			if (filetask.FileOperation == FileOperationType.DownloadFile)
			{
				string sourceFileName = Path.GetFileName(filetask.SourceFileName);
				if (m_ShowOscills.Contains(sourceFileName))
				{
					m_ShowOscills.Remove(sourceFileName);
				}

				// The view queue holds full local paths, so entries are matched by the file name
				// part only.
				var realOsc = m_RealShowOscills.FirstOrDefault(osc => Path.GetFileName(osc).Equals(sourceFileName));
				if (realOsc != null)
				{
					m_RealShowOscills.Remove(realOsc);
				}
			}
		}

		/// <summary>
		/// Central callback for file tasks. An errored task drops its queue entry, cancels the
		/// pending LoadTo folder switch and ends archive mode. Otherwise the work branches on the
		/// operation that finished.
		/// </summary>
		void IFileWaitObject.Handle(object filetask_)
		{
			var filetask = filetask_ as FileTask;

			if (filetask == null)
			{
				return;
			}

			string fileName = Path.GetFileName(filetask.SourceFileName);

			if (filetask.State == FileState.Error)
			{
				LastLoadToDirUpdate = null;
				if (m_ShowOscills.Contains(fileName))
					m_ShowOscills.Remove(fileName);
				_archieving = false;
				return;
			}

			switch (filetask.FileOperation)
			{
				case FileOperationType.GetFileInfo:
					var info = (FileInfoObject) filetask.ParamForWaitObject;
					// Entries whose attribute value has bit 16 set are not added as rows.
					if (info != null && (info.Attributes & 16)!= 16) 
					{
						AddOscillogramItem(fileName, info);
					}
					break;
				// Marks the row as downloaded, then converts the file or adds it to the archive,
				// dequeues it, applies a pending LoadTo folder switch, and starts the next queued
				// download.
				case FileOperationType.DownloadFile:
					// дублирующиеся обращения
					var fileNameLocal = fileName ?? string.Empty;
					var dgRow = dgViewOscills.Rows.Cast<DataGridViewRow>()
								  .FirstOrDefault(
									  r => r.Cells[dgColumnName.Index].Value.ToString() == fileNameLocal);
					if (dgRow != null)
					{
					    OscillFileItem oscillFile = Term.TermOscillography.OscillFiles.FirstOrDefault(
					        oscFile => oscFile.Name.Equals(fileNameLocal, StringComparison.OrdinalIgnoreCase));
					    dgRow.Cells[dgColumnImg.Index].Value = imageList1.Images[oscillFile.ExistOMP ? ImageIndexes.LoadedOscillWithOMP : ImageIndexes.LoadedOscill];
					}
					else
					{
						ARMLib.Debug.DebugManager.AppendDebugMessageWithLevel(string.Format(Resources.OscRecordsForm2_OscillogramNotList, fileNameLocal), ARMLib.Debug.DebugLevel.Error);	
					}

					if (!_archieving)
					{
                        if (Term.Config.Versions[CZGVersionType.CZG] < "4.1.0.0")
                        {
                            var oscConvertThread = new System.Threading.Thread(ARMLibOscillConverter.ConvertThreadMethod);
                            // The thread's UI culture is set from the application language
                            // setting, so text produced on the converter thread uses that
                            // language.
                            oscConvertThread.CurrentUICulture = System.Globalization.CultureInfo.GetCultureInfo(ResourceHelper.GetParameter(CommonParamType.Language).ToString());
                            oscConvertThread.Start(new OscillConvertInfo(filetask.DestFileName,
                                Path.GetDirectoryName(filetask.DestFileName),
                                ProgressUpdateMethod,
                                ConvertCompleteMethod));
						} 
						else
						{
							string destFile = (string)filetask.DestFileName.Clone();
                            if (Term.Config.Versions[CZGVersionType.CZG] >= "4.3.0.0")
							{
							    try
							    {
                                    destFile = ArhHelper.UnPackOscillogramm(destFile);
                                }
							    catch (Exception ex)
							    {
							        string message = Common.Properties.Resources.Melrevio_ARM_ProgrammError + " " + ex.Message;
							        ARMLib.Debug.DebugManager.AppendDebugMessageWithLevel(Common.Properties.Resources.Melrevio_ARM_ProgrammError, ex, DebugLevel.Error);
							        Common.Common.ShowError(message);
                                    File.Delete(destFile);
							        if (m_RealShowOscills.Contains(filetask.DestFileName))
							        {
							            m_RealShowOscills.Remove(filetask.DestFileName);
							        }
							        if (m_ShowOscills.Contains(fileNameLocal))
							        {
							            m_ShowOscills.Remove(fileNameLocal);
							        }
							        dgViewOscills.Enabled = true;
							        return;
							    }
							}

							var oscConvertThread = new System.Threading.Thread(ARMLibOscillConverter.ConvertThreadMethod);
						    oscConvertThread.CurrentUICulture = System.Globalization.CultureInfo.GetCultureInfo(ResourceHelper.GetParameter(CommonParamType.Language).ToString());
							// Converted output goes beside the downloaded file, in its directory.
							oscConvertThread.Start(new OscillConvertInfo(destFile,
							                                             Path.GetDirectoryName(filetask.DestFileName),
							                                             ProgressUpdateMethod,
							                                             ConvertCompleteMethod, 
                                                                        rsxXmlFileName, _oscFormat));
						}
					}
					else // аархиватор
					{
						AddFileToArchieve(filetask.DestFileName);
					}

					if (m_ShowOscills.Contains(fileNameLocal))
					{
						m_ShowOscills.Remove(fileNameLocal);
					}

				    // Runs once, after the first completed download, and sets _oscillsDir to the
				    // LoadTo folder. The click handler has already restored the old folder by
				    // then, so without this step the later downloads of the batch would go to the
				    // old folder.
				    if (LastLoadToDirUpdate != null)
					{
					    LastLoadToDirUpdate();
					    LastLoadToDirUpdate = null;
					}

					GetNextOscill();
					break;
				case FileOperationType.DirEntry:
					var newOscills = filetask.ParamForWaitObject as List<string>;
					if (newOscills == null)
					{
						return;
					}
					foreach (string folderSubItemName in newOscills)
					{
						if (!string.IsNullOrEmpty(folderSubItemName) && ".".Equals(folderSubItemName) == false &&
							"..".Equals(folderSubItemName) == false)
						{
							string ext = Path.GetExtension(folderSubItemName).ToUpper();
							if (ext != string.Empty)
							{
								char oscExtChar = (Term.Config.Versions[CZGVersionType.CZG] >= "4.3.0.0") ? 'A' : 'O';
								if (ext[1] == oscExtChar && !ext.Equals(Features.OscFileExtension)
								)
								{
									Term.fileManager.AddTask(SysTasks.GET_EXPLORER, FormID, FileOperationType.GetFileInfo, Features.OscillPath + folderSubItemName, "", this,null);
								}
							}
						}
					}
					break;
			}
		}

		private void AddFileToArchieve(string destFileName)
		{
			m_filesToArchieve.Add(destFileName);
			// The archive is built when the last queued file arrives, since this file has not been
			// removed from the queue yet; the downloaded copies are then deleted only if zipping
			// succeeded.
			if (m_ShowOscills.Count == 1)
			{
				// The name combines the client's delivery name, the client name and the current
				// time; the result is placed beside the first downloaded file.
				string archName = String.Format("Oscill_{0}_{1}_{2}.zip",
					Term.Config.Client.DeliveryName,
					Term.Config.Client.Name,
					DateTime.Now.ToString("yyyy.MM.dd_HH-mm-ss"));
				// Replaces each character that Path forbids with '-', so client names cannot
				// produce an invalid file name.
				archName = Path.GetInvalidPathChars().Aggregate(archName, (current, ch) => current.Replace(ch, '-'));
			    string archiveFileName = Path.Combine(Path.GetDirectoryName(m_filesToArchieve.First()), archName);
				

				bool zipped = false;
				try
				{
				    using (var zp = new ZipPacker(archiveFileName))
				    {
				        zp.AddFiles(m_filesToArchieve)
                            .Zip();
				    }
					zipped = true;
					Log.Info(Resources.OscRecordsForm2_AddFileToArchieve_Success + archiveFileName);
				}
				catch (Exception exception)
				{
					Log.Error(Resources.OscRecordsForm2_AddFileToArchieve_Error + exception.Message);
					Common.Common.ShowError(Resources.OscRecordsForm2_AddFileToArchieve_Error + exception.Message);
				}
				if (zipped)
				foreach (string  fileName in m_filesToArchieve)
				{
					File.Delete(fileName);
				}
				// Cleared and reset even when zipping failed, so the next batch starts with an
				// empty list.
				m_filesToArchieve.Clear();
				_archieving = false;
			}
		}

		void ISubscriber.Handle(List<byte> data, MemReaderInfo memreaderinfo, int clientid)
		{
			if (_Term.Config == null)
			{
				return;
			}
			
			int pos = 0;
			uint MBAddr = Utils.ByteArrayToUInt(data, pos);
			pos += 4;

			LZGMemoryBlock LZGBlock = _Term.MemMapManager[9];
			bool exceptionOccurred = false;
            // преобразование разрядности для 4.5.0.2+
            if (Term.Config.CzgVersion >= "4.5.0.2") 
            {
                // Every flag is cleared first, so recordings not listed in the reply read as
                // unprotected.
                for (int i = 0; i < (_oscillBuffer.ToList().Count); i++)
                {
                    _oscillBuffer[i] = false;
                }

                var bytes = data.ToArray();

                var count =  BitConverter.ToUInt16(bytes, pos); // 2 байта делаем счетчик
                
                // data.Count/2-3 is the number of words left after two address words and the count
                // word. A 14-byte reply gives 7-3=4, so a count of 4 fits (4+2+4*2=14 bytes), and
                // a count of 5 is rejected.
                if (count > data.Count/2-3)
                {
                    exceptionOccurred = true;
    }
                else
                {
                    pos += 2;
                    // Проходимся по размеру осц. буфера
                    for (var i = 0; i < count; i++)
                    {
                        var number = BitConverter.ToUInt16(bytes, pos);
                        // An index beyond the 10000-entry buffer stops the loop; flags set before
                        // it are kept.
                        if (number >= _oscillBuffer.Count())
                        {
                            exceptionOccurred = true;
                            break;
                        }
                        _oscillBuffer[number] = true;
                        pos += 2;
                    }
                }
            }
            else if (MBAddr == LZGBlock.Address)
            {
                for (int i = 0; i < LZGBlock.Size; i++)
                {
                    ushort st = Utils.ByteArrayToUShort(data, pos);
                    for (int b = 0; b < 16; b++)
                    {
                        // Bit b of word i maps to flag i*16+b. A second word of 0x0005 sets flags
                        // 16 and 18.
                        _oscillBuffer[i * 16 + b] = (st & 1 << b) != 0;
                    }
                    pos += 2;
                }
            }
			else
			{
				exceptionOccurred = true;
			}

			if (exceptionOccurred)
			{
				ARMLib.Debug.DebugManager.AppendDebugMessageWithLevel(Resources.OscRecordsForm2_ErrorProcessingOscillogramsData, DebugLevel.Error);
			}

			OnRefreshOscill();
		}

		/// <summary>
		/// A failed read still loads the file list; the flags keep their previous values, or stay
		/// null.
		/// </summary>
		void ISubscriber.HandleError(List<byte> data, MemReaderInfo memreaderinfo, int clientid)
		{
			OnRefreshOscill();
			toolStripButtonRefreshOscills.Enabled = Term.WorkMode == TerminalWorkMode.Online;
		}

		/// <summary>
		/// Ticks every row and makes the checkbox editable again in case a protection edit had
		/// locked it. EndEdit commits a cell still being edited.
		/// </summary>
		private void toolStripButtonSelAll_Click(object sender, EventArgs e)
		{
			dgViewOscills.Rows.Cast<DataGridViewRow>().ToList().ForEach(r =>
				{
					r.Cells[dgColumnCB.Index].Value = true;
					r.Cells[dgColumnCB.Index].ReadOnly = false;
				});
			dgViewOscills.EndEdit();
	}

		private void toolStripButtonClearAll_Click(object sender, EventArgs e)
		{
	        foreach (DataGridViewRow row in dgViewOscills.Rows.Cast<DataGridViewRow>().ToList()) {
                // The chained assignment sets ReadOnly to false and then stores that false as the
                // checkbox value.
                row.Cells[dgColumnCB.Index].Value = row.Cells[dgColumnCB.Index].ReadOnly = false;
                if (dgColumnProtected.Visible)
                {
                    int index = (int) row.Cells[dgColumnProtected.Index].Tag;
                    // Resetting the protected cell to its buffer flag fires CellValueChanged. That
                    // handler finds no difference, clears the pink mark and unlocks the row.
                    if (_oscillBuffer != null && index < _oscillBuffer.Length) row.Cells[dgColumnProtected.Index].Value = _oscillBuffer[index];
                }
	        }

			dgViewOscills.EndEdit();
		}

		/// <summary>
		/// Rebuilds the download queue from the checked rows, in grid order, skipping duplicate
		/// names.
		/// </summary>
		private void PrepareOscillsArr()
		{
			m_ShowOscills.Clear();
			foreach (DataGridViewRow row in CheckedRows)
			{
				string fileName = row.Cells[dgColumnName.Index].Value.ToString();
				if (!m_ShowOscills.Contains(fileName))
				{
					m_ShowOscills.Add(fileName);
				}
			}
		}

		private void toolStripButtonLoad_Click(object sender, EventArgs e)
		{
			using (SaveOscillogramFormatDialog saveOscillogramFormatDialog = new SaveOscillogramFormatDialog())
			{
				if (saveOscillogramFormatDialog.ShowDialog(this) == DialogResult.OK)
				{
					// Resets the folder to the terminal's own one, undoing a switch left behind by
					// an earlier LoadTo.
					_oscillsDir = Term.FullTerminalOscillDir;
					_oscFormat = saveOscillogramFormatDialog.CffSelectedFormat ? OscFileFormat.Cff : OscFileFormat.CfgDatHdrInf;
				    LoadOscill(false);
				}
			}
		}

		/// <summary>
		/// Queues the checked rows, removes those already present locally with the same size and
		/// date, and starts the first download. When every checked file is already present, the
		/// queue ends empty, and nothing is downloaded, converted or archived.
		/// </summary>
		private void LoadOscill(bool archieving)
		{
			PrepareOscillsArr();
			_archieving = archieving;
			m_filesToArchieve.Clear();
			try
			{
				if (!Directory.Exists(_oscillsDir))
				{
					Directory.CreateDirectory(_oscillsDir);
				}
			}
			catch (Exception ex)
			{
				DebugManager.AppendDebugMessageWithLevel(Resources.OscRecordsForm2_ErrorCreatingOscillogramsDirectory, ex,
															  DebugLevel.Error);
				return;
			}

			foreach (DataGridViewRow row in CheckedRows)
			{
				bool load = false;
				var fileInfoObject = row.Tag as ARMLib.FileManager.FileInfoObject;
				if (fileInfoObject != null)
				{
					var fileName = GetOscillogramLoadedFilePath(fileInfoObject, row.Cells[dgColumnName.Index].Value.ToString());
					if (!File.Exists(fileName))
					{
						load = true;
					}
					else
					{
						var fileInfo = new FileInfo(fileName);
						// Any difference in length, or between the local write date and the
						// recorded date, queues the file for download again.
						if (fileInfo.Length != fileInfoObject.Size || fileInfo.LastWriteTime.Date != fileInfoObject.Date)
						{
							load = true;
						}
					} 

					if (!load && m_ShowOscills.Contains(row.Cells[dgColumnName.Index].Value.ToString()))
					{
						m_ShowOscills.Remove(row.Cells[dgColumnName.Index].Value.ToString());
					}
				}
				else
				{
					ARMLib.Debug.DebugManager.AppendDebugMessageWithLevel(Common.Properties.Resources.Melrevio_ARM_ParmaIsNull + string.Format(Common.Properties.Resources.Core_ModuleMethod, "OscRecordsForm2.cs.", "LoadOscill()"), DebugLevel.Error);	
				}
			}

			GetNextOscill();
		}

		/// <summary>
		/// One-shot action that LoadTo sets and that the first completed download runs and clears.
		/// </summary>
		private delegate void LastLoadToDirUpdateHandler();

		LastLoadToDirUpdateHandler LastLoadToDirUpdate;

		/// <summary>
		/// Also wired to the archive button in InitializeComponent, and sender tells the two apart.
		/// _oscillsDir is swapped to the chosen folder only while LoadOscill builds the first
		/// download path; the one-shot LastLoadToDirUpdate carries the switch over to the later
		/// downloads.
		/// </summary>
		private void toolStripButtonLoadTo_Click(object sender, EventArgs e)
		{
			if (_lastLoadToDir != string.Empty)
				folderBrowserDialog.SelectedPath = _lastLoadToDir;
			if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
			{
			    try
			    {
			        // Reading SelectedPath may throw PathTooLongException; the load is then
			        // abandoned with a message.
			        _lastLoadToDir = folderBrowserDialog.SelectedPath;
			    }
			    catch (PathTooLongException)
			    {
			        Common.Common.ShowError(Common.Properties.Resources.ExplorerDirPathTooLong);
			        return;
			    }
				var old = _oscillsDir;
				_oscillsDir = _lastLoadToDir;
				LastLoadToDirUpdate = new LastLoadToDirUpdateHandler(() => _oscillsDir = _lastLoadToDir);
				if (sender == toolStripButtonArch)
				{
					LoadOscill(sender == toolStripButtonArch);
				}
				else
				{
					using (SaveOscillogramFormatDialog saveOscillogramFormatDialog = new SaveOscillogramFormatDialog())
					{
						if (saveOscillogramFormatDialog.ShowDialog(this) == DialogResult.OK)
						{
							_oscFormat = saveOscillogramFormatDialog.CffSelectedFormat ? OscFileFormat.Cff : OscFileFormat.CfgDatHdrInf;
							LoadOscill(false);
						}
					}
				}
				_oscillsDir = old;
			}
		}

		#region Конвертация осциллограмм

		/// <summary>
		/// Converts a local file the user picks. If matching cfg and dat files already exist in a
		/// "Comtrade" subfolder beside it, the user is told, and nothing runs. Cancelling the
		/// dialog still raises CancelOrEndConvertOscillHandler.
		/// </summary>
		public void toolStripButtonConvert_Click(object sender, EventArgs e)
		{
			if (openFileDialog.ShowDialog() == DialogResult.OK)
			{
				var oscFileName = openFileDialog.FileName;
				var dirPath = Path.GetDirectoryName(oscFileName);
				string comtradePath = String.Concat(dirPath, Path.DirectorySeparatorChar, "Comtrade", Path.DirectorySeparatorChar, Path.GetFileNameWithoutExtension(oscFileName));
				var cfgFileName = comtradePath + Features.CfgFileExtension;
				var datFileNAme = comtradePath + Features.DatFileExtension;
				if (File.Exists(cfgFileName) && File.Exists(datFileNAme))
				{
					Common.Common.ShowInfo(Common.Properties.Resources.Melrevio_ARM_OscRecordConverted);
					return;
				}
				StartOscConvert(oscFileName);
			}
			else
			{
				if (CancelOrEndConvertOscillHandler != null)
					CancelOrEndConvertOscillHandler(null, null);
			}
		}

		/// <summary>
		/// Any extension containing 'a' is unpacked first, and an unpack failure ends the attempt
		/// with the cancel event. The error handler unsubscribes itself when it fires. Output goes
		/// beside the unpacked file, and no save format is passed.
		/// </summary>
		private void StartOscConvert(string oscFileName)
		{
		    string destFile = oscFileName;
			//измененная проверка и распаковка осциллограммы, вызывающей одно и то же исключение
            if (Path.GetExtension(oscFileName).ToLower().IndexOf("a", StringComparison.Ordinal) != -1) //aom,aov,aom/ 4.3-4.8
			{
                try
                {
                    destFile = ArhHelper.UnPackOscillogramm(oscFileName);
                }
                catch (Exception ex)
                {
                    DebugManager.AppendDebugMessageWithLevel(Common.Properties.Resources.Melrevio_ARM_ProgrammError, ex, DebugLevel.Error);
                    Common.Common.ShowError(ex.Message);

                    if (CancelOrEndConvertOscillHandler != null)
                        CancelOrEndConvertOscillHandler(null, null);

                    return;
                }
            }

		    ARMLibOscillConverter.ErrorConvertOscillHandler += OscillConverter_ErrorConvertOscillHandler;
	       
            OscConvertThread = new System.Threading.Thread(ARMLibOscillConverter.ConvertThreadMethod);
			OscConvertThread.CurrentUICulture = System.Globalization.CultureInfo.GetCultureInfo(ResourceHelper.GetParameter(CommonParamType.Language).ToString());
			OscConvertThread.Start(new OscillConvertInfo(destFile, 
                Path.GetDirectoryName(destFile), 
                ProgressUpdateMethod, 
                ConvertCompleteMethod, 
                rsxXmlFileName));
		}
	    private void OscillConverter_ErrorConvertOscillHandler(object sender, EventArgs e)
	    {
	        if (CancelOrEndConvertOscillHandler != null)
	            CancelOrEndConvertOscillHandler(null, null);
	        ARMLibOscillConverter.ErrorConvertOscillHandler -= OscillConverter_ErrorConvertOscillHandler;
	    }
	    #endregion

		private void toolStripButtonDel_Click(object sender, EventArgs e)
		{
		    int checkedCount = CheckedRows.Count;

            if (Term == null || Term.Config.CzgVersion >= "4.5.0.2" && checkedCount == 0) return;
			// всё для создания маски===============================================================================================///
			LZGMemoryBlock block = _Term.MemMapManager[9];
			bool[] oscills = new bool[block.Size << 4];

			for (int i = 0; i < oscills.Count(); i++)
			{
				oscills[i] = false;
			}

			// определяем массив для записи//
			ushort[] dataToWrite = new ushort[Term.Config.CzgVersion >= "4.5.0.2"
                ? checkedCount*2
                : block.Size];

            for (int i = 0; i < dataToWrite.Count(); i++)
			{
				dataToWrite[i] = (ushort) (Term.Config.CzgVersion >= "4.5.0.1"
                                     ? 0
                                     : 0xFFFF);
			}

            int counter = 0;
			foreach (DataGridViewRow row in dgViewOscills.Rows.Cast<DataGridViewRow>())
            {
				string fileName = row.Cells[dgColumnName.Index].Value.ToString();
				string extension = Path.GetExtension(fileName);
				int oscIndex = 0;
				string extNumber = String.Empty;
				if (extension.Length >= 4)
				{
					extNumber = extension.Substring(2);
				}

				bool exceptionOccurred = extNumber == string.Empty;
				if (extNumber != string.Empty)
				{
					try
					{
						oscIndex = Convert.ToInt32(extNumber);
					}
					catch (Exception)
					{
						exceptionOccurred = true;
					}
				}

				if (!exceptionOccurred)
				{
					// byteIndex selects the 16-bit word and wordIndex the bit inside it, so index
					// 18 means word 1, bit 2.
					var wordIndex = oscIndex%16;
					var byteIndex = oscIndex/16;

				    var oscillIsProtected = (bool) row.Cells[dgColumnProtected.Index].Value ? 1 : 0;

					if ((bool)row.Cells[dgColumnCB.Index].Value && 
                        Term.Config.CzgVersion >= "4.5.0.2") // если версия > 4.5.0.2, формируем массив то количеству осциллограмм
					{
                        var start = counter*2; // Так как запись в массив ведется двумя шортами
                        dataToWrite[start] = (ushort)oscIndex;
					    dataToWrite[start + 1] = (ushort)oscillIsProtected;
					    counter++;
					}

                    else if (Term.Config.CzgVersion == "4.5.0.1") // если версия 4.5.0.1, формируем мапу по каждой осциллограмме
					{
						dataToWrite[byteIndex] |= (ushort)(oscillIsProtected << wordIndex); // устанавливаем бит защиты от записи для заданной осц-ии
						oscills[oscIndex] = (bool) row.Cells[dgColumnProtected.Index].Value;
					}
					// если версия меньше 4.5.0.1 (защиты от записи в них нет), формируем массив, где выбранной осциллограмме соответствует 0    
					else if ((bool)row.Cells[dgColumnCB.Index].Value && Term.Config.CzgVersion < "4.5.0.1")
					{
						// On older firmware, clearing bit 2 of word 1 for index 18 turns 0xFFFF
						// into 0xFFFB.
						dataToWrite[byteIndex] &= (ushort)(~(1 << wordIndex));
						oscills[oscIndex] = true;
					}
				}
			}
			bool deleteAnswer;

            if (Term.Config.CzgVersion >= "4.5.0.1") // для защиты от записи - другое сообщение
            {
                deleteAnswer = MessageBox.Show(Resources.OscillWriteProtectSettings, Common.Properties.Resources.Melrevio_ARM_Warning, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
			}

			else
			{
				deleteAnswer = MessageBox.Show(string.Format("{0} ({1}{2})?", Common.Properties.Resources.Melrevio_ARM_WantDelRecordsQ, checkedCount, Common.Properties.Resources.Melrevio_ARM_CountShort), Common.Properties.Resources.Melrevio_ARM_Warning, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
			}

            if (deleteAnswer && Term.WorkMode == TerminalWorkMode.Online) 
            {
                if (Term.Config.CzgVersion >= "4.5.0.1")
                {
                    // The local flags are updated before the write, and the pink marks and
                    // checkboxes are cleared, so the grid shows the new state straight away. The
                    // write's reply then reloads everything through InitializeConfig.
                    for (int i = 0; i < oscills.Count(); i++) // обновление моделей данных осциллограмм
                    {
                        _oscillBuffer[i] = oscills[i];
					}
					dgViewOscills.Rows.Cast<DataGridViewRow>().ToList().ForEach(row =>
					{
						row.Cells[dgColumnProtected.Index].Style.BackColor = SystemColors.ControlLightLight;
						row.Cells[dgColumnCB.Index].Value = false;
					});
                    dgViewOscills.Focus();
                    // Focus goes to the grid first, so these key presses move the grid's current
                    // row up and back down.
                    SendKeys.Send("{UP}");
                    SendKeys.Send("{DOWN}");
                }
				OnDeleteOscill(new DeleteOscillEventArgs(FormID, Term, dataToWrite));
			}
		}

		/// <summary>
		/// Keeps asking for the viewer executable while the configured path is missing, and stores
		/// each pick in the application settings. Cancelling ends the loop without starting
		/// anything. The file name is quoted, so paths with spaces reach the viewer as one
		/// argument.
		/// </summary>
		private void OpenRecViewer(string fileName)
		{
			DialogResult dialogResult = DialogResult.OK;
			string recViewerFileName = string.Empty;
			while (!File.Exists(Settings.Default.RecViewerPath) && dialogResult == DialogResult.OK)
			{
				Common.Common.ShowInfo(string.Format(global::Melrevio.Common.Properties.Resources.Melrevio_Main_FileNotFound, Settings.Default.RecViewerPath));
                this.InvokeControlAction(f =>
				{
					var openFileDialog = new OpenFileDialog() {Filter = @"exe|*.exe"};
				    dialogResult = openFileDialog.ShowDialog();
				    recViewerFileName = openFileDialog.FileName;
				    openFileDialog.Dispose();
				});
				if (dialogResult == DialogResult.OK)
				{
					Settings.Default.RecViewerPath = recViewerFileName;
				}
			}

			if (dialogResult == DialogResult.OK)
			{
				Settings.Default.Save();
				System.Diagnostics.Process.Start(Settings.Default.RecViewerPath, '\"' + fileName + '\"');
			}
		}

		/// <summary>
		/// Works on the first selected row. If Comtrade files already exist they open directly.
		/// Otherwise, online, the file is queued for download and conversion with the grid
		/// disabled; offline, the local copy is converted.
		/// </summary>
		private void toolStripButtonView_Click(object sender, EventArgs e)
		{
			if (dgViewOscills.SelectedRows.Count <= 0)
			{
				return;
			}
			DataGridViewRow dgRow = dgViewOscills.SelectedRows[0];
			var param = dgRow.Tag as FileInfoObject;
			if (param != null)
			{
				var fileName = (string) dgRow.Cells[dgColumnName.Index].Value;
			    string fn = Path.GetFileNameWithoutExtension(fileName);
                // Builds the same date-stamped path as GetOscillogramLoadedFilePath.
                string localfilename = Path.Combine(_oscillsDir, fn + param.Date.ToString("_yyyyMMdd_HH-mm_") + Path.GetExtension(fileName)); ;

				string localfilename_ = Path.GetDirectoryName(localfilename);
				// The extension's dot becomes '_' and a lowercase 'a' becomes 'o', so ".a12" turns
				// into "_o12". The viewer files are then "<dir>\Comtrade\<stamped name>_o12.cfg"
				// and ".dat".
				string fileName_ =  Path.GetFileNameWithoutExtension(localfilename) + Path.GetExtension(localfilename).Replace('.', '_').Replace('a', 'o');
				string cfgFileName = string.Format("{0}\\Comtrade\\{1}{2}", localfilename_, fileName_, Features.CfgFileExtension);
				string datFileName = string.Format("{0}\\Comtrade\\{1}{2}", localfilename_, fileName_, Features.DatFileExtension);



				if (File.Exists(cfgFileName) && File.Exists(datFileName))
				{
					OpenRecViewer(cfgFileName);
				}
				else 
					if (Term.WorkMode == TerminalWorkMode.Online)
					{
						// Viewing always converts to the cfg/dat format, whatever was chosen in an
						// earlier load.
						_oscFormat = OscFileFormat.CfgDatHdrInf;
						dgViewOscills.InvokeControlAction(control => control.Enabled = false);
						
						if (!m_RealShowOscills.Contains(localfilename))
						{
							m_RealShowOscills.Add(localfilename);
						}

						if (!m_ShowOscills.Contains(fileName))
						{
							m_ShowOscills.Add(fileName);
						    Term.fileManager.AddTask(SysTasks.GET_FILE_OSCILL, FormID, FileOperationType.DownloadFile,
						                             Features.OscillPath + fileName, localfilename, this, null);
						}
						else
						{
						    ARMLib.Debug.DebugManager.AppendDebugMessageWithLevel(string.Format(Resources.OscRecordsForm2_OscillRecordingAlready, fileName), DebugLevel.Error);
						}
					}
					else
					{
						if (!m_RealShowOscills.Contains(localfilename))
						{
							m_RealShowOscills.Add(localfilename);
						}
						StartOscConvert(localfilename);
					}
            }
            else
            {
                ARMLib.Debug.DebugManager.AppendDebugMessageWithLevel(Common.Properties.Resources.Melrevio_ARM_ParmaIsNull + string.Format(Common.Properties.Resources.Core_ModuleMethod, "OscRecordsForm2.cs.", "toolStripButtonView_Click()"), DebugLevel.Error);	
			}
			toolStrip.Focus();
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
		/// Saves column widths on every close.
		/// </summary>
		private void OscRecordsForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			((ISettingsSupport)this).SaveSettings(FormSettingsFileName);
		}

		/// <summary>
		/// A refresh clears the grid and reads both the memory block and the file list again.
		/// </summary>
		private void toolStripButtonRefreshOscills_Click(object sender, EventArgs e)
		{
			InitializeConfig(Term);
		}

		/// <summary>
		/// Re-initialises from the terminal passed in; the Term property is not changed.
		/// </summary>
		void ITerminalSupport.UpdateConfig(Terminal terminal, CzgConfigBase newconfig)
		{
			if (terminal != null)
			{
				InitializeConfig(terminal);
			}
		}

		/// <summary>
		/// Handles directory listings that arrive as raw packets. The payload is a run of
		/// zero-terminated names in the terminal's file encoding. The read position advances by
		/// each name's encoded length plus one byte for the terminator. The extension filter is the
		/// same as for DirEntry; acknowledgements and errors are ignored.
		/// </summary>
		public void HandleResponse(TCPConnection connection, ARMTask task, GetModBusPacket packet)
		{
			if (task != null)
			{
				if (task.SysTaskID == (int) SysTasks.GET_EXPLORER)
				{
					switch (packet.Message)
					{
						case Messages.MESSAGE_FILEOP_ACK:
							break;
						case Messages.TERM_DIR_INFO_ERROR:
							break;
						case Messages.TERM_DIR_INFO:
							for(int i = 0; i< packet.Data.Count;)
							{
							    string folderSubItemName = EncodingHelper.GetStringFromZeroBasedDosByteArray(packet.Data, i, task.Terminal.FileOperationEncoding);
                                i += EncodingHelper.GetLengthDosByteArrayOfString(folderSubItemName, task.Terminal.FileOperationEncoding) + 1;
								string ext = Path.GetExtension(folderSubItemName).ToUpper();
								if (ext != string.Empty)
								{
									char oscExtChar = (task.Term.Config.Versions[CZGVersionType.CZG] >= "4.3.0.0")
                                        ? 'A'
                                        : 'O';
									if (ext[1] == oscExtChar && !ext.Equals(Features.OscFileExtension)
	                                    )
									{
									    task.Term.fileManager.AddTask(SysTasks.GET_EXPLORER, task.FormID, FileOperationType.GetFileInfo,
									                                  Features.OscillPath + folderSubItemName, "", this, null);
									}
								}
							}
							break;
					}
				}
			}
		}

		/// <summary>
		/// A successful mask write is logged and then reloaded through InitializeConfig, so the
		/// grid shows the flags as the terminal now holds them.
		/// </summary>
		void ISubscriberWrite.Handle(List<byte> data, MemWriterInfo memwriterinfo, int clientid)
		{
			if (clientid == DeleteOscillWriteClientID)
			{
				ARMLib.Debug.DebugManager.AppendDebugMessageWithLevel(Resources.OscRecordsForm_Handle_OscillogramsMarked, DebugLevel.Error);
				InitializeConfig(Term);
			}
		}

		void ISubscriberWrite.HandleError(List<byte> data, MemWriterInfo memwriterinfo, int clientid)
		{
			if (clientid == DeleteOscillWriteClientID)
			{
				ARMLib.Debug.DebugManager.AppendDebugMessageWithLevel(Resources.OscRecordsForm_HandleError_OscillogramsNotMarked, DebugLevel.Error);
			}
		}

		/// <summary>
		/// Uses the first checked row. The report opens only if that file has an OMP part; its mcf
		/// file is read first, and the handler unsubscribes itself.
		/// </summary>
		private void toolStripButtonOMPReport_Click(object sender, EventArgs e)
		{

			if (CheckedRows.Count > 0)
			{
			    OscillFileItem findedOscill = Term.TermOscillography.OscillFiles.FirstOrDefault(
			        oscFile =>
			        oscFile.Name.Equals(CheckedRows.FirstOrDefault().Cells[dgColumnName.Index].Value.ToString(),
			                            StringComparison.OrdinalIgnoreCase));

			    if (findedOscill.ExistOMP)
				{
					Term.TermOscillography.ReadMcfFileCompleteHandler += TermOscillography_ReadMcfFileCompleteHandler;
					Term.TermOscillography.ReadMcfFile(findedOscill.McfFileName);
				}
			}
		}

		/// <summary>
		/// An empty file name shows nothing. Otherwise the item is found by its mcf name, given the
		/// local mcf path, and shown in a modal report.
		/// </summary>
		void TermOscillography_ReadMcfFileCompleteHandler(object sender, OscillFileOpEventArgs e)
		{
			Term.TermOscillography.ReadMcfFileCompleteHandler -=
				TermOscillography_ReadMcfFileCompleteHandler;
			if (e.FileName != string.Empty)
			{
                OscillFileItem findedOscill = Term.TermOscillography.OscillFiles.FirstOrDefault(
                    oscFile =>
                    oscFile.ExistOMP && oscFile.McfFileName.Equals(Path.GetFileName(e.FileName), StringComparison.OrdinalIgnoreCase));

				if (!findedOscill.ExistOMP)
				{
					throw new NullReferenceException("findedOscill");
				}
				findedOscill.LocalMcfFileName = e.FileName;

				McfReport report = new McfReport(Term, findedOscill);

				using (ReportMcfForm mcfReportForm = new ReportMcfForm())
				{
					mcfReportForm.Report = report;
					mcfReportForm.ShowDialog();
				}
			}
		}

		/// <summary>
		/// Load, LoadTo and Archive need an online terminal and at least one checked row. The first
		/// group in the delete rule contributes nothing beyond that, so Delete needs write access,
		/// online mode and a checked row. View only needs a checked row, even offline, and the OMP
		/// button is switched off with it.
		/// </summary>
		private void UpdateButtonEnabled()
		{
			toolStripButtonLoad.Enabled = Term != null && Term.WorkMode == TerminalWorkMode.Online && CheckedRows.Any();
			toolStripButtonLoadTo.Enabled = toolStripButtonLoad.Enabled;
			toolStripButtonArch.Enabled = toolStripButtonLoad.Enabled;

		    toolStripButtonDel.Enabled = (toolStripButtonLoad.Enabled || Term?.Config?.CzgVersion >= "4.5.0.1") && Term.WriteEnabled && Term.WorkMode == TerminalWorkMode.Online && CheckedRows.Any() && CheckedRows.Count > 0;
            toolStripButtonView.Enabled = CheckedRows.Any();

			if (!toolStripButtonView.Enabled)
			{
				toolStripButtonOMPReport.Enabled = false;
			}
		}

		/// <summary>
		/// A checkbox change refreshes the buttons and decides the OMP button from the first
		/// checked row. A protection change is compared with the terminal's flag: a difference
		/// turns the cell pink, and ticks and locks the row's checkbox so that the lock action
		/// includes it. Changing it back unlocks the row again.
		/// </summary>
		private void dgViewOscills_CellValueChanged(object sender, DataGridViewCellEventArgs e)
		{
			//обезопаситься при автообновлении осциллограмм
			if (dgViewOscills.Rows.Count <= e.RowIndex || dgViewOscills.Rows.Count == 0)
			{
				return;
			}

            if (e.ColumnIndex == dgColumnCB.Index)
			{
				UpdateButtonEnabled();
				if (toolStripButtonView.Enabled)
				{
					if (Term != null && Term.TermOscillography != null && Term.TermOscillography.OscillFiles != null)
					{
					    OscillFileItem findedOscill = Term.TermOscillography.OscillFiles.FirstOrDefault(
					        oscFile =>
					        oscFile.Name.Equals(CheckedRows.FirstOrDefault().Cells[dgColumnName.Index].Value.ToString(),
					                            StringComparison.OrdinalIgnoreCase));

					    toolStripButtonOMPReport.Enabled = findedOscill.ExistOMP;
					}
				}
			}

			else if (e.ColumnIndex == dgColumnProtected.Index) // при изменении столбца с CB для отмены защиты
			{
                dgViewOscills.CellValueChanged -= dgViewOscills_CellValueChanged; // отписываемся по причине: при отмене 
                // выбранного checkBox-а в столбце dgColumnProtected, есть риск одновременно отменить выбранный checkBox в 
                // столбце dgColumnCB, что равнозначно удалению осциллограммы терминла  

			    int index = (int) dgViewOscills.Rows[e.RowIndex].Cells[e.ColumnIndex].Tag;

                if (_oscillBuffer == null || index >= _oscillBuffer.Length)
                {
                    dgViewOscills.CellValueChanged += dgViewOscills_CellValueChanged;
                    return;
                }

                var config = Term.Config as CzgConfig2;
                // The limit comes from the oscillogram count in the configuration when the config
                // is a CzgConfig2 with oscillography settings, and otherwise from the number of
                // rows.
                int maxOscillogramIndex = config != null && config.Soft != null && config.Soft.OscillographySettings != null ? config.Soft.OscillographySettings.OscillogramsCount - 1 : dgViewOscills.Rows.Count - 1;

                var dataGridViewRows = dgViewOscills.Rows.Cast<DataGridViewRow>();
			    
                // When the number of protected rows reaches the limit, the cell just changed is
                // forced back to false. With a limit of 32, ticking a 32nd row untick that same
                // cell.
                if (dataGridViewRows.Count(row => (bool)row.Cells[dgColumnProtected.Index].Value) == maxOscillogramIndex + 1)
			    {
			        dgViewOscills.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = false;
			    }

                // A false buffer flag and a ticked cell give hasChange true, so the cell turns
                // pink and the checkbox is set and locked.
                bool hasChange = _oscillBuffer[index] != (bool) dgViewOscills.Rows[e.RowIndex].Cells[e.ColumnIndex].Value;

                dgViewOscills.Rows[e.RowIndex].Cells[e.ColumnIndex].Style.BackColor = hasChange ? Color.Pink : SystemColors.ControlLightLight;
                dgViewOscills.Rows[e.RowIndex].Cells[dgColumnCB.Index].ReadOnly = hasChange;
                dgViewOscills.Rows[e.RowIndex].Cells[dgColumnCB.Index].Value = hasChange;

			    dgViewOscills.CellValueChanged += dgViewOscills_CellValueChanged;
                UpdateButtonEnabled();
			}
		}

		private void dgViewOscills_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
		{
			// Double clicks on the header row, index -1, are ignored.
			if (e.RowIndex < 0)
			{
				return;
			}

			toolStripButtonView_Click(null, null);
		}

		private void dgViewOscills_KeyDown(object sender, KeyEventArgs e)
		{				
			// Space toggles the selection checkbox only on firmware before 4.5.0.1.
			if (_Term.Config.CzgVersion < "4.5.0.1" && e.KeyCode == Keys.Space && dgViewOscills.SelectedRows.Count > 0)
			{
		        var dataGridViewRow = dgViewOscills.SelectedRows[0];
		        dataGridViewRow.Cells[dgColumnCB.Index].Value =
		            !(bool) dataGridViewRow.Cells[dgColumnCB.Index].Value;
		    }
        }

		#endregion Private Methods

		#region Component Designer generated code
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// The image list order must match the ImageIndexes constants. The grid allows single
		/// full-row selection, with its two checkbox columns dgColumnCB and dgColumnProtected. The
		/// archive button is wired to the LoadTo handler.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OscRecordsForm2));
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.toolStrip = new System.Windows.Forms.ToolStrip();
			this.toolStripButtonRefreshOscills = new System.Windows.Forms.ToolStripButton();
			this.toolStripButtonSelAll = new System.Windows.Forms.ToolStripButton();
			this.toolStripButtonClearAll = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripButtonLoad = new System.Windows.Forms.ToolStripButton();
			this.toolStripButtonLoadTo = new System.Windows.Forms.ToolStripButton();
			this.toolStripButtonArch = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripButtonConvert = new System.Windows.Forms.ToolStripButton();
			this.toolStripButtonDel = new System.Windows.Forms.ToolStripButton();
			this.toolStripButtonView = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripButtonOMPReport = new System.Windows.Forms.ToolStripButton();
			this.statusStrip = new System.Windows.Forms.StatusStrip();
			this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
			this.toolStripProgressBar1 = new System.Windows.Forms.ToolStripProgressBar();
			this.toolStripStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
			this.toolStripProgressBar = new System.Windows.Forms.ToolStripProgressBar();
			this.folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
			this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
			this.dgViewOscills = new System.Windows.Forms.DataGridView();
			this.dgColumnCB = new Melrevio.CZGForms.Controls.DataGridViewCheckBoxNoCacheColumn();
			this.dgColumnImg = new System.Windows.Forms.DataGridViewImageColumn();
			this.dgColumnName = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dgColumnProtected = new Melrevio.CZGForms.Controls.DataGridViewCheckBoxNoCacheColumn();
			this.dgColumnSize = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dgColumnDateTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dataGridViewCheckBoxNoCacheColumn1 = new Melrevio.CZGForms.Controls.DataGridViewCheckBoxNoCacheColumn();
			this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dataGridViewCheckBoxNoCacheColumn2 = new Melrevio.CZGForms.Controls.DataGridViewCheckBoxNoCacheColumn();
			this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dataGridViewTextBoxColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dataGridViewTextBoxColumn4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.toolStrip.SuspendLayout();
			this.statusStrip.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dgViewOscills)).BeginInit();
			this.SuspendLayout();
			// 
			// imageList1
			// 
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList1.Images.SetKeyName(0, "Oscillogr16x16Image.bmp");
			this.imageList1.Images.SetKeyName(1, "Oscillogr16x16DelImage.bmp");
			this.imageList1.Images.SetKeyName(2, "OscillogrLoaded16x16Image.bmp");
			this.imageList1.Images.SetKeyName(3, "OscillOMPItem.png");
			this.imageList1.Images.SetKeyName(4, "OscillOMPItemExtracted.png");
			this.imageList1.Images.SetKeyName(5, "OscillOMPItemDeleted.png");
			this.imageList1.Images.SetKeyName(6, "OscillOMPItemLocked.png");
			this.imageList1.Images.SetKeyName(7, "Oscillogr16x16ImageLocked.png");
			// 
			// toolStrip
			// 
			this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonRefreshOscills,
            this.toolStripButtonSelAll,
            this.toolStripButtonClearAll,
            this.toolStripSeparator1,
            this.toolStripButtonLoad,
            this.toolStripButtonLoadTo,
            this.toolStripButtonArch,
            this.toolStripSeparator2,
            this.toolStripButtonConvert,
            this.toolStripButtonDel,
            this.toolStripButtonView,
            this.toolStripSeparator3,
            this.toolStripButtonOMPReport});
			resources.ApplyResources(this.toolStrip, "toolStrip");
			this.toolStrip.Name = "toolStrip";
			// 
			// toolStripButtonRefreshOscills
			// 
			this.toolStripButtonRefreshOscills.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButtonRefreshOscills.Image = global::Melrevio.ARM.Properties.Resources.RefreshImage;
			resources.ApplyResources(this.toolStripButtonRefreshOscills, "toolStripButtonRefreshOscills");
			this.toolStripButtonRefreshOscills.Name = "toolStripButtonRefreshOscills";
			this.toolStripButtonRefreshOscills.Click += new System.EventHandler(this.toolStripButtonRefreshOscills_Click);
			// 
			// toolStripButtonSelAll
			// 
			this.toolStripButtonSelAll.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButtonSelAll.Image = global::Melrevio.ARM.Properties.Resources.CheckAllImage;
			resources.ApplyResources(this.toolStripButtonSelAll, "toolStripButtonSelAll");
			this.toolStripButtonSelAll.Name = "toolStripButtonSelAll";
			this.toolStripButtonSelAll.Click += new System.EventHandler(this.toolStripButtonSelAll_Click);
			// 
			// toolStripButtonClearAll
			// 
			this.toolStripButtonClearAll.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButtonClearAll.Image = global::Melrevio.ARM.Properties.Resources.ClearAllImage;
			resources.ApplyResources(this.toolStripButtonClearAll, "toolStripButtonClearAll");
			this.toolStripButtonClearAll.Name = "toolStripButtonClearAll";
			this.toolStripButtonClearAll.Click += new System.EventHandler(this.toolStripButtonClearAll_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
			// 
			// toolStripButtonLoad
			// 
			this.toolStripButtonLoad.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			resources.ApplyResources(this.toolStripButtonLoad, "toolStripButtonLoad");
			this.toolStripButtonLoad.Image = global::Melrevio.ARM.Properties.Resources.LoadImage;
			this.toolStripButtonLoad.Name = "toolStripButtonLoad";
			this.toolStripButtonLoad.Click += new System.EventHandler(this.toolStripButtonLoad_Click);
			// 
			// toolStripButtonLoadTo
			// 
			this.toolStripButtonLoadTo.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			resources.ApplyResources(this.toolStripButtonLoadTo, "toolStripButtonLoadTo");
			this.toolStripButtonLoadTo.Image = global::Melrevio.ARM.Properties.Resources.LoadToImage;
			this.toolStripButtonLoadTo.Name = "toolStripButtonLoadTo";
			this.toolStripButtonLoadTo.Click += new System.EventHandler(this.toolStripButtonLoadTo_Click);
			// 
			// toolStripButtonArch
			// 
			this.toolStripButtonArch.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			resources.ApplyResources(this.toolStripButtonArch, "toolStripButtonArch");
			this.toolStripButtonArch.Image = global::Melrevio.ARM.Properties.Resources.zip;
			this.toolStripButtonArch.Name = "toolStripButtonArch";
			this.toolStripButtonArch.Click += new System.EventHandler(this.toolStripButtonLoadTo_Click);
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
			// 
			// toolStripButtonConvert
			// 
			this.toolStripButtonConvert.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButtonConvert.Image = global::Melrevio.ARM.Properties.Resources.ConvertImage;
			resources.ApplyResources(this.toolStripButtonConvert, "toolStripButtonConvert");
			this.toolStripButtonConvert.Name = "toolStripButtonConvert";
			this.toolStripButtonConvert.Click += new System.EventHandler(this.toolStripButtonConvert_Click);
			// 
			// toolStripButtonDel
			// 
			this.toolStripButtonDel.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			resources.ApplyResources(this.toolStripButtonDel, "toolStripButtonDel");
			this.toolStripButtonDel.Image = global::Melrevio.ARM.Properties.Resources.Oscillogr16x16DelImage;
			this.toolStripButtonDel.Name = "toolStripButtonDel";
			this.toolStripButtonDel.Click += new System.EventHandler(this.toolStripButtonDel_Click);
			// 
			// toolStripButtonView
			// 
			this.toolStripButtonView.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			resources.ApplyResources(this.toolStripButtonView, "toolStripButtonView");
			this.toolStripButtonView.Image = global::Melrevio.ARM.Properties.Resources.ViewOscillImage;
			this.toolStripButtonView.Name = "toolStripButtonView";
			this.toolStripButtonView.Click += new System.EventHandler(this.toolStripButtonView_Click);
			// 
			// toolStripSeparator3
			// 
			this.toolStripSeparator3.Name = "toolStripSeparator3";
			resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
			// 
			// toolStripButtonOMPReport
			// 
			this.toolStripButtonOMPReport.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			resources.ApplyResources(this.toolStripButtonOMPReport, "toolStripButtonOMPReport");
			this.toolStripButtonOMPReport.Image = global::Melrevio.ARM.Properties.Resources.OscillOMP;
			this.toolStripButtonOMPReport.Margin = new System.Windows.Forms.Padding(0);
			this.toolStripButtonOMPReport.Name = "toolStripButtonOMPReport";
			this.toolStripButtonOMPReport.Click += new System.EventHandler(this.toolStripButtonOMPReport_Click);
			// 
			// statusStrip
			// 
			this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel1,
            this.toolStripProgressBar1,
            this.toolStripStatusLabel,
            this.toolStripProgressBar});
			resources.ApplyResources(this.statusStrip, "statusStrip");
			this.statusStrip.Name = "statusStrip";
			// 
			// toolStripStatusLabel1
			// 
			this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
			resources.ApplyResources(this.toolStripStatusLabel1, "toolStripStatusLabel1");
			// 
			// toolStripProgressBar1
			// 
			this.toolStripProgressBar1.Maximum = 1000;
			this.toolStripProgressBar1.Name = "toolStripProgressBar1";
			resources.ApplyResources(this.toolStripProgressBar1, "toolStripProgressBar1");
			// 
			// toolStripStatusLabel
			// 
			this.toolStripStatusLabel.Name = "toolStripStatusLabel";
			resources.ApplyResources(this.toolStripStatusLabel, "toolStripStatusLabel");
			// 
			// toolStripProgressBar
			// 
			this.toolStripProgressBar.Maximum = 1000;
			this.toolStripProgressBar.Name = "toolStripProgressBar";
			resources.ApplyResources(this.toolStripProgressBar, "toolStripProgressBar");
			// 
			// openFileDialog
			// 
			resources.ApplyResources(this.openFileDialog, "openFileDialog");
			// 
			// dgViewOscills
			// 
			this.dgViewOscills.AllowUserToAddRows = false;
			this.dgViewOscills.AllowUserToDeleteRows = false;
			this.dgViewOscills.AllowUserToOrderColumns = true;
			this.dgViewOscills.AllowUserToResizeRows = false;
			this.dgViewOscills.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
			this.dgViewOscills.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
			this.dgViewOscills.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dgViewOscills.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dgColumnCB,
            this.dgColumnImg,
            this.dgColumnName,
            this.dgColumnProtected,
            this.dgColumnSize,
            this.dgColumnDateTime});
			resources.ApplyResources(this.dgViewOscills, "dgViewOscills");
			this.dgViewOscills.MultiSelect = false;
			this.dgViewOscills.Name = "dgViewOscills";
			this.dgViewOscills.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.dgViewOscills.CellMouseDoubleClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dgViewOscills_CellMouseDoubleClick);
			this.dgViewOscills.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgViewOscills_CellValueChanged);
			this.dgViewOscills.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dgViewOscills_KeyDown);
			// 
			// dgColumnCB
			// 
			dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			this.dgColumnCB.DefaultCellStyle = dataGridViewCellStyle5;
			resources.ApplyResources(this.dgColumnCB, "dgColumnCB");
			this.dgColumnCB.Name = "dgColumnCB";
			this.dgColumnCB.Resizable = System.Windows.Forms.DataGridViewTriState.False;
			// 
			// dgColumnImg
			// 
			resources.ApplyResources(this.dgColumnImg, "dgColumnImg");
			this.dgColumnImg.Name = "dgColumnImg";
			this.dgColumnImg.ReadOnly = true;
			this.dgColumnImg.Resizable = System.Windows.Forms.DataGridViewTriState.False;
			// 
			// dgColumnName
			// 
			resources.ApplyResources(this.dgColumnName, "dgColumnName");
			this.dgColumnName.Name = "dgColumnName";
			this.dgColumnName.ReadOnly = true;
			this.dgColumnName.Resizable = System.Windows.Forms.DataGridViewTriState.True;
			// 
			// dgColumnProtected
			// 
			dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			this.dgColumnProtected.DefaultCellStyle = dataGridViewCellStyle1;
			resources.ApplyResources(this.dgColumnProtected, "dgColumnProtected");
			this.dgColumnProtected.Name = "dgColumnProtected";
			this.dgColumnProtected.Resizable = System.Windows.Forms.DataGridViewTriState.False;
			// 
			// dgColumnSize
			// 
			resources.ApplyResources(this.dgColumnSize, "dgColumnSize");
			this.dgColumnSize.Name = "dgColumnSize";
			this.dgColumnSize.ReadOnly = true;
			this.dgColumnSize.Resizable = System.Windows.Forms.DataGridViewTriState.True;
			// 
			// dgColumnDateTime
			// 
			resources.ApplyResources(this.dgColumnDateTime, "dgColumnDateTime");
			this.dgColumnDateTime.Name = "dgColumnDateTime";
			this.dgColumnDateTime.ReadOnly = true;
			// 
			// dataGridViewCheckBoxNoCacheColumn1
			// 
			dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			this.dataGridViewCheckBoxNoCacheColumn1.DefaultCellStyle = dataGridViewCellStyle2;
			resources.ApplyResources(this.dataGridViewCheckBoxNoCacheColumn1, "dataGridViewCheckBoxNoCacheColumn1");
			this.dataGridViewCheckBoxNoCacheColumn1.Name = "dataGridViewCheckBoxNoCacheColumn1";
			this.dataGridViewCheckBoxNoCacheColumn1.Resizable = System.Windows.Forms.DataGridViewTriState.False;
			// 
			// dataGridViewTextBoxColumn1
			// 
			resources.ApplyResources(this.dataGridViewTextBoxColumn1, "dataGridViewTextBoxColumn1");
			this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
			this.dataGridViewTextBoxColumn1.ReadOnly = true;
			this.dataGridViewTextBoxColumn1.Resizable = System.Windows.Forms.DataGridViewTriState.True;
			// 
			// dataGridViewCheckBoxNoCacheColumn2
			// 
			dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			this.dataGridViewCheckBoxNoCacheColumn2.DefaultCellStyle = dataGridViewCellStyle3;
			resources.ApplyResources(this.dataGridViewCheckBoxNoCacheColumn2, "dataGridViewCheckBoxNoCacheColumn2");
			this.dataGridViewCheckBoxNoCacheColumn2.Name = "dataGridViewCheckBoxNoCacheColumn2";
			this.dataGridViewCheckBoxNoCacheColumn2.Resizable = System.Windows.Forms.DataGridViewTriState.False;
			// 
			// dataGridViewTextBoxColumn2
			// 
			resources.ApplyResources(this.dataGridViewTextBoxColumn2, "dataGridViewTextBoxColumn2");
			this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
			this.dataGridViewTextBoxColumn2.ReadOnly = true;
			this.dataGridViewTextBoxColumn2.Resizable = System.Windows.Forms.DataGridViewTriState.True;
			// 
			// dataGridViewTextBoxColumn3
			// 
			resources.ApplyResources(this.dataGridViewTextBoxColumn3, "dataGridViewTextBoxColumn3");
			this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
			this.dataGridViewTextBoxColumn3.ReadOnly = true;
			// 
			// dataGridViewTextBoxColumn4
			// 
			resources.ApplyResources(this.dataGridViewTextBoxColumn4, "dataGridViewTextBoxColumn4");
			this.dataGridViewTextBoxColumn4.Name = "dataGridViewTextBoxColumn4";
			this.dataGridViewTextBoxColumn4.ReadOnly = true;
			// 
			// OscRecordsForm2
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.dgViewOscills);
			this.Controls.Add(this.toolStrip);
			this.Controls.Add(this.statusStrip);
			this.DockAreas = WeifenLuo.WinFormsUI.Docking.DockAreas.DockLeft | WeifenLuo.WinFormsUI.Docking.DockAreas.DockRight | WeifenLuo.WinFormsUI.Docking.DockAreas.DockTop | WeifenLuo.WinFormsUI.Docking.DockAreas.DockBottom | WeifenLuo.WinFormsUI.Docking.DockAreas.Document;
			this.Name = "OscRecordsForm2";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OscRecordsForm_FormClosing);
			this.Enter += new System.EventHandler(this.OscRecordsForm_Enter);
			this.Leave += new System.EventHandler(this.OscRecordsForm_Leave);
			this.toolStrip.ResumeLayout(false);
			this.toolStrip.PerformLayout();
			this.statusStrip.ResumeLayout(false);
			this.statusStrip.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.dgViewOscills)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		#region Component Designer Fields
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ToolStrip toolStrip;
		private System.Windows.Forms.ToolStripButton toolStripButtonSelAll;
		private System.Windows.Forms.ToolStripButton toolStripButtonClearAll;
		private System.Windows.Forms.ToolStripButton toolStripButtonLoad;
		private System.Windows.Forms.ToolStripButton toolStripButtonLoadTo;
		private System.Windows.Forms.ToolStripButton toolStripButtonConvert;
		private System.Windows.Forms.ToolStripButton toolStripButtonDel;
		private System.Windows.Forms.ToolStripButton toolStripButtonView;
		private System.Windows.Forms.StatusStrip statusStrip;
		private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel;
		private System.Windows.Forms.ToolStripProgressBar toolStripProgressBar;
		private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog;
		private System.Windows.Forms.OpenFileDialog openFileDialog;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
		private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
		private System.Windows.Forms.ToolStripProgressBar toolStripProgressBar1;
		private System.Windows.Forms.ToolStripButton toolStripButtonRefreshOscills;
		private System.Windows.Forms.ImageList imageList1;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
		private System.Windows.Forms.ToolStripButton toolStripButtonOMPReport;
		private System.Windows.Forms.DataGridView dgViewOscills;
		private Melrevio.CZGForms.Controls.DataGridViewCheckBoxNoCacheColumn dataGridViewCheckBoxNoCacheColumn1;
		private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
		private Melrevio.CZGForms.Controls.DataGridViewCheckBoxNoCacheColumn dataGridViewCheckBoxNoCacheColumn2;
		private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
		private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
		private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn4;
		/// <summary>
		/// Selection checkbox whose values feed CheckedRows; CellValueChanged locks it while a
		/// protection edit is pending.
		/// </summary>
		private Melrevio.CZGForms.Controls.DataGridViewCheckBoxNoCacheColumn dgColumnCB;
		private System.Windows.Forms.DataGridViewImageColumn dgColumnImg;
		private System.Windows.Forms.DataGridViewTextBoxColumn dgColumnName;
		private Melrevio.CZGForms.Controls.DataGridViewCheckBoxNoCacheColumn dgColumnProtected;
		private System.Windows.Forms.DataGridViewTextBoxColumn dgColumnSize;
		private System.Windows.Forms.DataGridViewTextBoxColumn dgColumnDateTime;
		private System.Windows.Forms.ToolStripButton toolStripButtonArch;
		#endregion

		/// <summary>
		/// Carries the mask built by the delete handler; OnDeleteOscill reads only Mask.
		/// </summary>
		public class DeleteOscillEventArgs
		{
			public ushort[] Mask;
			public Terminal Terminal;
			public int FormID;

			public DeleteOscillEventArgs(int formid, Terminal terminal, ushort[] mask)
			{
				FormID = formid;
				Terminal = terminal;
				Mask = mask;
			}
		}
	
		public class RefreshOscillEventArgs
		{
			public Terminal Terminal;
			public int FormID;
			public RefreshOscillEventArgs(int formid, Terminal terminal)
			{
				FormID = formid;
				Terminal = terminal;
			}
		}

		public delegate void DeleteOscillEventHandler(object sender, DeleteOscillEventArgs e);
		public delegate void RefreshOscillEventHandler(object sender, RefreshOscillEventArgs e);

		/// <summary>
		/// Raised with a null sender and null arguments when a conversion ends, fails to unpack,
		/// reports an error, or when the convert dialog is cancelled.
		/// </summary>
		public event EventHandler CancelOrEndConvertOscillHandler;

		/// <summary>
		/// Positions in imageList1. They must follow the SetKeyName order in InitializeComponent,
		/// because rows store imageList1.Images[index] directly.
		/// </summary>
		private static class ImageIndexes
		{
			public const int Oscill = 0;
			public const int DeletedOscill = 1;
			public const int LoadedOscill = 2;
			public const int OscillWithOMP = 3;
			public const int LoadedOscillWithOMP = 4;
			public const int DeletedOscillWithOMP = 5;
			public const int LockedOscillWithOMP = 6;
			public const int LockedOscill = 7;
		}
	}
}
