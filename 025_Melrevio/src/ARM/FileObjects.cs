using System.Collections.Generic;
using System.IO;
using System.Linq;
using Melrevio.ARMLib.FileManager;
using Melrevio.ARMLib.Terminals.TerminalE3;
using static Melrevio.Common.Types;
using NLog;

namespace Melrevio.ARM
{
	/// <summary>
	/// Object for reading files from the terminal.
	/// </summary>
	public class FileReaderObject : IFileWaitObject
	{
		#region Events

		public event WaitComplete WaitCompleteHandler = null;
		public event FileErrorEventHandler FileErrorHandler = null;
		public event NewFileReadWriterTaskEventHandler NewFileReaderTaskHandler = null;
		public event WaitComplete SingleWaitCompleteHandler = null;

		#endregion

		#region Fields

		private readonly Terminal m_Terminal;

		public bool InProcess = false;

		private FileReadWriterElemInfo m_CurrentElem;

		private readonly Queue<FileReadWriterElemInfo> m_FilesToRead =
			new Queue<FileReadWriterElemInfo>();

		private WaitFiles Current = WaitFiles.None;

		private WaitFiles WaitObjects = WaitFiles.None;

		#endregion

		/// <summary>
		/// Constructor. Create object for reading files.
		/// </summary>
		/// <param name="terminal">Terminal.</param>
		public FileReaderObject(Terminal terminal)
		{
			m_Terminal = terminal;
			if (m_Terminal != null)
			{
				
			}
		}

		/// <summary>
		/// Add file to download queue.
		/// </summary>
		/// <param name="filetype">File type.</param>
		/// <param name="sourcefilename">Path to target file.</param>
		/// <param name="destfilename">Path to local save files.</param>
		public void AddFileToRead(WaitFiles filetype, string sourcefilename, string destfilename)
		{
			var elem = new FileReadWriterElemInfo(filetype, sourcefilename, destfilename);
			// Queue.Contains uses FileReadWriterElemInfo.Equals, so the same type, source and
			// destination triple is queued only once while it is waiting; the current element has
			// already been dequeued and is not checked.
			if (!m_FilesToRead.Contains(elem))
				m_FilesToRead.Enqueue(elem);
			Shedule();
		}

		/// <summary>
		/// Planner loading.
		/// </summary>
		private void Shedule()
		{
			// Only one element is active at a time. InProcess is cleared on completion or error,
			// and each of those calls Shedule again to start the next one.
			if (m_Terminal != null && (!InProcess && m_FilesToRead.Count > 0))
			{
				m_CurrentElem = m_FilesToRead.Dequeue();
				Current = WaitFiles.None;
				WaitObjects = m_CurrentElem.Type;
				// InProcess is set even when fileManager is null, so with no file manager the
				// queue stays blocked, because no task is ever raised to complete it.
				InProcess = true;
				if (m_Terminal.fileManager != null)
				{
					var file = new FileReadWriterElemInfo(m_CurrentElem.Type, m_CurrentElem.SourceFile, m_CurrentElem.DestFile);
					OnNewFileReaderTask(new NewFileReadWriterTaskEventArgs(file));
				}
			}
		}

		/// <summary>
		/// File exist for reading.
		/// </summary>
		/// <param name="e">Arguments.</param>
		private void OnNewFileReaderTask(NewFileReadWriterTaskEventArgs e)
		{
			NewFileReaderTaskHandler?.Invoke(this, e);
		}

		/// <summary>
		/// Complete wait.
		/// </summary>
		private void OnWaitComplete()
		{
			InProcess = false;
			if (WaitCompleteHandler != null)
				WaitCompleteHandler(this);
			Shedule();
		}

		/// <summary>
		/// Single complete wait.
		/// </summary>
		private void OnSingleWaitComplete()
		{
			if (SingleWaitCompleteHandler != null)
				SingleWaitCompleteHandler(this);
		}

		/// <summary>
		/// File error.
		/// </summary>
		/// <param name="e">Arguments.</param>
		private void OnFileError(FileErrorHandleEventArgs e)
		{
			InProcess = false;
			FileErrorHandler?.Invoke(this, e);
			Shedule();
		}

		/// <inheritdoc />
		void IFileWaitObject.HandleError(object filetask_)
		{
			return;
		}
		
		/// <summary>
		/// Handle end operation.
		/// </summary>
		/// <param name="filetask_">File task.</param>
		void IFileWaitObject.Handle(object filetask_)
		{
			var filetask = filetask_ as FileTask;
			if (filetask == null)
				return;
			if (filetask.State == FileState.Done)
			{
				// Only the exact source path of the current element marks it as done; finished
				// tasks for other files are ignored.
				if (filetask.SourceFileName == m_CurrentElem.SourceFile && !Current.HasFlag(m_CurrentElem.Type))
					Current |= m_CurrentElem.Type;
			}
			else if (filetask.State == FileState.Error && filetask.SourceFileName == m_CurrentElem.SourceFile)
				OnFileError(new FileErrorHandleEventArgs(filetask));
			// WaitObjects is the current element's type. Completion fires once Current holds that
			// flag, which happens on the first matching Done.
			if (InProcess && Current == WaitObjects)
			{
				OnWaitComplete();
				OnSingleWaitComplete();
			}
		}
	}

	/// <summary>
	/// File structure.
	/// </summary>
	public struct FileReadWriterElemInfo
	{
		/// <summary>
		/// Path to local file.
		/// </summary>
		public string DestFile;
		/// <summary>
		/// Path to file on the terminal.
		/// </summary>
		public string SourceFile;
		/// <summary>
		/// File type.
		/// </summary>
		public WaitFiles Type;

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="type">File type.</param>
		/// <param name="sourcefile">Path to target file.</param>
		/// <param name="destfile">Path to local save files.</param>
		public FileReadWriterElemInfo(WaitFiles type, string sourcefile, string destfile)
		{
			Type = type;
			SourceFile = sourcefile;
			DestFile = destfile;
		}

		/// <inheritdoc />
		public override bool Equals(object obj)
		{
			if (!(obj is FileReadWriterElemInfo))
				return false;
			var obj2 = (FileReadWriterElemInfo) obj;
			// All three fields are compared; if they differ the result falls back to
			// ValueType.Equals, which compares the same fields again.
			return obj2.Type == Type && obj2.SourceFile == SourceFile && obj2.DestFile == DestFile ? true : base.Equals(obj);
		}

		/// <inheritdoc />
		public override int GetHashCode()
		{
			// Throws NullReferenceException when SourceFile or DestFile is null.
			return Type.GetHashCode() ^ SourceFile.GetHashCode() ^ DestFile.GetHashCode();
		}
	}

	/// <summary>
	/// Аdd information about a file for reading.
	/// </summary>
	public class NewFileReadWriterTaskEventArgs : System.EventArgs
	{
		/// <summary>
		/// File.
		/// </summary>
		public FileReadWriterElemInfo Element;

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="element">File.</param>
		public NewFileReadWriterTaskEventArgs(FileReadWriterElemInfo element)
		{
			Element = element;
		}
	}

	/// <summary>
	/// Object for write in the terminal files.
	/// </summary>
	public class FileWriterObject : IFileWaitObject
	{
		#region Events

		public event WaitComplete WaitCompleteHandler = null;
		public event FileErrorEventHandler FileErrorHandler = null;
		public event FileErrorEventHandler FileWaitErrorHandler = null;
		public event NewFileReadWriterTaskEventHandler NewFileWriterTaskHandler = null;
		public event WaitComplete SingleWaitCompleteHandler = null;
		public event WaitComplete MultiWaitCompleteHandler = null;
		
		#endregion

		/// <summary>
		/// Terminal.
		/// </summary>
		private readonly Terminal m_Terminal;

		public bool InProcess = false;

		/// <summary>
		/// Current file.
		/// </summary>
		private FileReadWriterElemInfo m_CurrentElem;

		/// <summary>
		/// File queue.
		/// </summary>
		private readonly Queue<FileReadWriterElemInfo> m_FilesToWrite =
			new Queue<FileReadWriterElemInfo>();

		private WaitFiles Current = WaitFiles.None;

		private WaitFiles WaitObjects = WaitFiles.None;

		/// <summary>
		/// Constructor. Create object for write files.
		/// </summary>
		/// <param name="terminal">Terminal.</param>
		public FileWriterObject(Terminal terminal)
		{
			m_Terminal = terminal;
			if (m_Terminal != null)
			{
				
			}
		}

		/// <summary>
		/// Add file to write queue.
		/// </summary>
		/// <param name="filetype">File type.</param>
		/// <param name="sourcefilename">Path to local file.</param>
		/// <param name="destfilename">Path to target file.</param>
		public void AddFileToWrite(WaitFiles filetype, string sourcefilename, string destfilename)
		{
			var elem = new FileReadWriterElemInfo(filetype, sourcefilename, destfilename);
			// Duplicates are skipped as in the reader queue.
			if (!m_FilesToWrite.Contains(elem))
				m_FilesToWrite.Enqueue(elem);
			Shedule();
		}

		public void AddFilesToWrite(WaitFiles filetype, List<string[]> fileNames)
		{
			foreach (string[] files in fileNames)
			{
				// Each entry must hold at least two items: index 0 is the source and index 1 is
				// the destination.
				var elem = new FileReadWriterElemInfo(filetype, files[0], files[1]);
				if (!m_FilesToWrite.Contains(elem))
					m_FilesToWrite.Enqueue(elem);
			}
			Shedule();
		}

		/// <summary>
		/// Planner loading.
		/// </summary>
		private void Shedule()
		{
			if (m_Terminal != null && (!InProcess && m_FilesToWrite.Count > 0))
			{
				m_CurrentElem = m_FilesToWrite.Dequeue();
				Current = WaitFiles.None;
				WaitObjects = m_CurrentElem.Type;
				InProcess = true;
				if (m_Terminal.fileManager != null)
				{
					var file = new FileReadWriterElemInfo(m_CurrentElem.Type, m_CurrentElem.SourceFile, m_CurrentElem.DestFile);
					OnNewFileWriterTask(new NewFileReadWriterTaskEventArgs(file));
				}
			}
		}

		/// <summary>
		/// File exist for write.
		/// </summary>
		/// <param name="e">Arguments.</param>
		private void OnNewFileWriterTask(NewFileReadWriterTaskEventArgs e)
		{
			NewFileWriterTaskHandler?.Invoke(this, e);
		}

		/// <summary>
		/// Complete wait.
		/// </summary>
		private void OnWaitComplete()
		{
			InProcess = false;
			WaitCompleteHandler?.Invoke(this);
			Shedule();
		}

		/// <summary>
		/// Single complete wait.
		/// </summary>
		private void OnSingleWaitComplete()
		{
			SingleWaitCompleteHandler?.Invoke(this);
		}

		private void OnMultiWaitComplete()
		{
			// Fires only when nothing remains queued, so it marks the end of a whole batch rather
			// than of a single file.
			if (m_FilesToWrite.Count == 0)
			{
				InProcess = false;
				MultiWaitCompleteHandler?.Invoke(this);
			}
		}

		/// <summary>
		/// File error.
		/// </summary>
		/// <param name="e">Arguments.</param>
		private void OnFileError(FileErrorHandleEventArgs e)
		{
			InProcess = false;
			FileErrorHandler?.Invoke(this, e);
			Shedule();
		}

		/// <inheritdoc />
		void IFileWaitObject.HandleError(object filetask_)
		{
			// Info about file
			var filetask = filetask_ as FileTask;
			// No file info
			if (filetask == null)
				return;

			// Invoke when error code is FileOpError
			if (filetask.State == FileState.Error && filetask.ErrorCode == FileErrorCode.FileOpError)
				// File options error
				OnFileError(new FileErrorHandleEventArgs(filetask));
		}
		
		/// <summary>
		/// Handle end operation.
		/// </summary>
		/// <param name="filetask_">File task.</param>
		void IFileWaitObject.Handle(object filetask_)
		{
			// Info about file
			var filetask = filetask_ as FileTask;
			// No file info
			if (filetask == null)
				return;

			// Successful operation
			// Invoke only when error code is FileInfoError or successful operation
			if (filetask.State == FileState.Done ||
			    filetask.State == FileState.Error && filetask.ErrorCode == FileErrorCode.FileInfoError)
			{
				// Matching is by file name only, case-insensitively, so the directories may
				// differ. FileInfoError is treated as success for this check.
				if (Path.GetFileName(filetask.SourceFileName).ToUpper().Equals(Path.GetFileName(m_CurrentElem.SourceFile).ToUpper()) && !Current.HasFlag(m_CurrentElem.Type))
					Current |= m_CurrentElem.Type;
			}
			// Error file operation
			else if (filetask.State == FileState.Error)
				OnFileError(new FileErrorHandleEventArgs(filetask));

			// End current wait
			if (InProcess && Current == WaitObjects)
			{
				// The multi-complete check runs before OnWaitComplete calls Shedule and dequeues
				// the next file, so it sees the queue as it was when this file finished.
				OnMultiWaitComplete();
				OnWaitComplete();
				OnSingleWaitComplete();
			}
		}
	}
}
