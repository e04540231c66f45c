/*
 * Tracks one round of configuration file tasks for a terminal and fires completion events when
 * every expected file has reported. ReInit starts a round: it clears state and sets the expected
 * bit mask from DZG presence and firmware version. Each Handle or HandleError call matches the
 * task's source file name against the terminal's full file names and ORs the matching bit into
 * _current. When _current equals _waitObjects exactly, OnWaitComplete ends the round. HasChanges
 * and _fileOpError then decide which events and refreshes run.
 */
using Melrevio.Common;
using static Melrevio.Common.Types;
using Melrevio.ARMLib.FileManager;
using Melrevio.CZGLib.CZG.Version;

namespace Melrevio.ARMLib.Terminals.TerminalE3
{
	public class ConfigFilesWaitObject : IFileWaitObject
	{
		/// <summary>
		/// Number of ReInit calls absorbed while a round runs: calls raise m_Requests from 0 to 5,
		/// and the sixth resets the round even mid-process.
		/// </summary>
		private const int MaxRequest = 5;
		private readonly Terminal _terminal;
		/// <summary>
		/// Set when a finished task did a real file operation, or when the terminal has no Config;
		/// chooses between WaitCompleteHandler and RefreshMenuElements.
		/// </summary>
		private bool HasChanges = false;
		private bool m_InProcess = false;
		private int m_Requests = 0;
		/// <summary>
		/// Set by HandleError and cleared both by a ReInit reset and at the end of OnWaitComplete.
		/// </summary>
		private bool _fileOpError = false;
		public bool IsError
		{
			get
			{
				return _fileOpError;
			}
		}
		/// <summary>
		/// Expected file bits. The DZG bit is only ever removed here, so once dropped it stays
		/// dropped for this instance.
		/// </summary>
		private WaitFiles _waitObjects = WaitFiles.CzgFile | WaitFiles.LzgFile | WaitFiles.DzgFile | WaitFiles.TreeDirFile | WaitFiles.ShIniFile;
		/// <summary>
		/// Bits of files that have reported; completion needs exact equality with _waitObjects.
		/// </summary>
		private WaitFiles _current = WaitFiles.None;

		public event WaitComplete            WaitCompleteHandler          = null;
		public event ConfigWaitComplete      WaitCompleteCallAlwaysHandler = null;
		public event MailMakerWaitObject.ConfigWaiterReInit ConfigWaiterReInitHandler    = null;

		public ConfigFilesWaitObject(Terminal terminal)
		{
			_terminal         = terminal                         ;
			// Archive configurations never wait for the DZG file.
			if (terminal.IsArchiveConfig) _waitObjects = WaitFiles.CzgFile | WaitFiles.LzgFile | WaitFiles.TreeDirFile | WaitFiles.ShIniFile;
		}

		public void ReInit()
		{
			CZGVersion version;

			// While a round is in process, extra calls only count up; they neither reset progress
			// nor notify listeners.
			if (m_InProcess && m_Requests < MaxRequest)
			{
				m_Requests++;
			}
			else
			{
				m_Requests     = 0    ;
				m_InProcess    = true ;
				HasChanges     = false;
				_fileOpError   = false;
				_current       = WaitFiles.None;
				if (!_terminal.DzgFileExistsInTerminal)
				{
					_waitObjects &= ~WaitFiles.DzgFile;
				}
				if (_terminal.fileManager.Terminal_ != null && _terminal.fileManager.Terminal_.TerminalInfo != null
					&& CZGVersion.TryParse(_terminal.fileManager.Terminal_.TerminalInfo.CVER_, out version)
					&& version >= "7.1.0.9" && version != "8.0.0.0" && version != "8.0.0.1")
					_waitObjects |= WaitFiles.RsxXmlFile | WaitFiles.LzgXmlFile;
				// Raised only on the reset path, so listeners learn that a fresh round has
				// started.
				if (ConfigWaiterReInitHandler != null) ConfigWaiterReInitHandler(this);
			}
		}

		void IFileWaitObject.HandleError(object filetask_)
		{
			// Arguments that are not a FileTask are ignored without setting the error flag.
			var filetask = filetask_ as FileTask;
			if (filetask == null) return;
			// Any FileTask sets the error flag, even one that does not match the check below.
			_fileOpError = true;
			_terminal.AddMessage(Properties.Resources.ConfigFilesWaitObject_Handle_Error);
			Debug.DebugManager.AppendDebugMessageWithLevel(Properties.Resources.ConfigFilesWaitObject_Handle_Error, Debug.DebugLevel.FileOperationMessage);

			CZGVersion version;

			// Only FileOpError tasks count as reported; unlike Handle, the RSX bit is set directly
			// here.
			if (filetask.State == FileState.Error && filetask.ErrorCode == FileErrorCode.FileOpError)
			{
				if (filetask.SourceFileName == _terminal.FullCzgName) _current |= WaitFiles.CzgFile;
				if (filetask.SourceFileName == _terminal.FullLzgName) _current |= WaitFiles.LzgFile;
				if (filetask.SourceFileName == _terminal.FullLzgXmlName) _current |= WaitFiles.LzgXmlFile;
				if (filetask.SourceFileName == _terminal.FullRsxXmlName) _current |= WaitFiles.RsxXmlFile;
				if (_terminal.fileManager.Terminal_ != null && _terminal.fileManager.Terminal_.TerminalInfo != null && CZGVersion.TryParse(_terminal.fileManager.Terminal_.TerminalInfo.CVER_, out version) && version >= "4.0.3.0") _current |= _waitObjects & WaitFiles.DzgFile;
				else if (filetask.SourceFileName == _terminal.FullDzgName) {
				    if (_terminal.DzgFileExistsInTerminal)
				    {
				        _terminal.DzgFileExistsInTerminal = false;
				        _waitObjects &= ~WaitFiles.DzgFile;
				    }
				}
				if (filetask.SourceFileName == _terminal.FullTreeDirName) _current |= WaitFiles.TreeDirFile;
				if (filetask.SourceFileName == _terminal.FullShIniName) _current |= WaitFiles.ShIniFile;
			}
			// Completion can fire from this error path; OnWaitComplete then takes its error
			// branch.
			if (_current == _waitObjects)
			{
				OnWaitComplete();
			}
		}

		void IFileWaitObject.Handle(object filetask_)
		{
			FileTask filetask          ;
			if ((filetask = filetask_ as FileTask) == null) return;
			CZGVersion version;

			// A FileInfoError counts as a report, like success; every other state falls to the
			// throw below.
			if (filetask.State == FileState.Done || filetask.State == FileState.Error && filetask.ErrorCode == FileErrorCode.FileInfoError)
			{
				// Info-only tasks, and tasks without FileOperationDone, leave HasChanges
				// unchanged.
				if (filetask.State == FileState.Done && filetask.CompleteCode == FileCompleteCode.FileOperationDone && filetask.FileOperation != FileOperationType.FileInfoOnly)
					HasChanges = true;
				if (filetask.SourceFileName == _terminal.FullCzgName) _current |= WaitFiles.CzgFile;
				if (filetask.SourceFileName == _terminal.FullLzgName) _current |= WaitFiles.LzgFile;
				if (filetask.SourceFileName == _terminal.FullLzgXmlName) _current |= WaitFiles.LzgXmlFile;
				// The RSX bit is delegated to the terminal, which may change both masks through
				// ref.
				if (filetask.SourceFileName == _terminal.FullRsxXmlName) _terminal.CheckRsxFileName(filetask, 3038, ref _current, ref _waitObjects);
				if (_terminal.fileManager.Terminal_ != null && _terminal.fileManager.Terminal_.TerminalInfo != null && CZGVersion.TryParse(_terminal.fileManager.Terminal_.TerminalInfo.CVER_, out version) && version >= "4.0.3.0") _current |= _waitObjects & WaitFiles.DzgFile;
				else if (filetask.SourceFileName == _terminal.FullDzgName) {
					if (_terminal.DzgFileExistsInTerminal)
				    {
				        // On older firmware, a DZG info error marks the file absent and removes it
				        // from the mask, so the round can finish without it.
				        _terminal.DzgFileExistsInTerminal = (filetask.State == FileState.Done);
                        if (_terminal.DzgFileExistsInTerminal)
                        {
                            _current |= WaitFiles.DzgFile;
                        }
                        else
                        {
                            _waitObjects &= ~WaitFiles.DzgFile;
                        }
				    }
				}
				if (filetask.SourceFileName == _terminal.FullTreeDirName) _current |= WaitFiles.TreeDirFile;
				if (filetask.SourceFileName == _terminal.FullShIniName) _current |= WaitFiles.ShIniFile;
			}
			else
			{
				// The round ends without OnWaitComplete, so no completion event is raised before
				// the exception.
				m_InProcess = false;
				throw new ARMException(Properties.Resources.ConfigFilesWaitObject_Handle_Error);
			}
			if (_current == _waitObjects)
			{
				OnWaitComplete();
			}
		}

		private void OnWaitComplete()
		{
			m_InProcess = false;
			// With no loaded config, the round counts as changed so WaitCompleteHandler runs.
			if (_terminal.Config == null) HasChanges = true;
			if (!_fileOpError)
			{
				if (HasChanges) {
					if (WaitCompleteHandler != null) WaitCompleteHandler(this);
				}
				else
				{
					if (_terminal.RefreshMenuElements != null) _terminal.RefreshMenuElements(_terminal);
				}
				// Listeners here get Changed or Unchanged, since this branch runs only without a
				// file error.
				if (WaitCompleteCallAlwaysHandler != null) WaitCompleteCallAlwaysHandler(this, new ConfigWaitCompleteEventArgs(HasChanges ? ConfigWaitCompleteCode.Changed : _fileOpError ? ConfigWaitCompleteCode.Error : ConfigWaitCompleteCode.Unchanged));
				HasChanges = false;
			}
			else if (WaitCompleteHandler != null) WaitCompleteHandler(this);
			_fileOpError = false;
		}
	}
}
