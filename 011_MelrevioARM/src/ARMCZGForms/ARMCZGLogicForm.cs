/*
 * Shows a logic scheme for a terminal and keeps it filled with live values read from the
 * terminal's memory. Assigning Term while LogMode is Emulation or Status loads the scheme XML.
 * Offline, it reads the local copy directly; otherwise it queues a receive task, and
 * IFileWaitObject.Handle finishes the load when that task completes. After loading,
 * InitializeConfig looks up memory blocks and registers each with the terminal's memory reader
 * under a client ID, and ISubscriber.Handle routes each read to a logic buffer by that ID. LogMode
 * must be set before Term, because only the Term setter checks the mode.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Melrevio.ARMLib;
using Melrevio.ARMLib.FileManager;
using Melrevio.ARMLib.MemoryMap;
using Melrevio.ARMLib.Terminals.TerminalE3;
using TerminalE3 = Melrevio.ARMLib.Terminals.TerminalE3;
using Melrevio.ARMLib.Debug;
using Melrevio.Common;
using static Melrevio.Common.Types;
using Melrevio.CZGForms;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.LZG.Memory;
using Melrevio.ARM.Properties;
using LogicEditor.Graph.LogicElements;

namespace Melrevio.ARM.ARMCZGForms
{
    public class ARMCZGLogicForm : LogicViewForm, ITerminalSupport,
        IFileWaitObject, ISubscriber, IToolStripMenuSupport
    {
        /// <summary>
        /// With None, assigning Term only stores it and loads nothing.
        /// </summary>
        public enum LogicMode
        {
            None,
            Emulation,
            Status
        };

        /// <summary>
        /// Client IDs passed to MemoryReader.Add and handed back in ISubscriber.Handle to tell
        /// which block a read came from, so each must be distinct. PIOID is paired with the in/out
        /// protect block.
        /// </summary>
        private const int InputID = 1;
        private const int OutputID = 2;
        private const int MatrixID = 3;
        private const int InputDTID = 4;
        private const int OutputDTID = 5;
        private const int PIOID = 6;
        private const int RecChainID = 7;
        private const int TempID = 8;
        private const int UserBufferID = 9;
        private const int CalcProtOutBufferID = 10;

        #region Поля

        /// <summary>
        /// Filled by InitializeConfig from the terminal's memory map. Only the user buffer and
        /// calculated protect outputs blocks are null-checked before registration.
        /// </summary>
        private LZGMemoryBlock lzgMemoryBlockCalcProtOutsBuffer;
        private LZGMemoryBlock lzgMemoryBlockInOutProtect;
        private LZGMemoryBlock lzgMemoryBlockInput;
        private LZGMemoryBlock lzgMemoryBlockInputDT;
        private LZGMemoryBlock lzgMemoryBlockMatrix;
        private LZGMemoryBlock lzgMemoryBlockOutput;
        private LZGMemoryBlock lzgMemoryBlockOutputDT;
        private LZGMemoryBlock lzgMemoryBlockRecCirc;
        private LZGMemoryBlock lzgMemoryBlockTmpLogic;
        private LZGMemoryBlock lzgMemoryBlockUserBuffer;
        private LogicMode m_Mode = LogicMode.None;
        private Terminal m_Term;


        #endregion

        #region Конструкторы

        public ARMCZGLogicForm()
        {
            Icon = Resources.ARMIcon;
            GridUsed = false;
        }

        #endregion

        #region Свойства

        /// <summary>
        /// Read only by the Term setter, so changing it after Term is assigned has no effect until
        /// Term is assigned again.
        /// </summary>
        public LogicMode LogMode
        {
            get { return m_Mode; }
            set { m_Mode = value; }
        }

        #endregion

        #region Члены IFileWaitObject

        void IFileWaitObject.Handle(object filetask_)
        {
            FileTask filetask = filetask_ as FileTask;
            // Any argument that is not a FileTask is ignored.
            if (filetask == null)
            {
                return;
            }
            // Reacts only to a finished transfer of this terminal's scheme file; other tasks
            // reaching this wait object are ignored.
            if (filetask.State == FileState.Done &&
                filetask.SourceFileName == Term.FullXmlName)
            {
                // The local path is built exactly as the receive destination in the Term setter,
                // so this loads the file just downloaded.
                LoadSchemeFromFile(Term.FullTerminalDir +
                                   System.IO.Path.GetFileName(Term.FullXmlName), null);

                InitializeConfig(Term);
                StartLogicReadOnlyEmulation();
                GridUsed = false;
                Invalidate();
            }
        }

        /// <summary>
        /// The failure is only logged, so the scheme stays unloaded and no memory reads are
        /// registered.
        /// </summary>
        void IFileWaitObject.HandleError(object filetask_)
        {
            DebugManager.AppendDebugMessageWithLevel(
                string.Format(Melrevio.Common.Properties.Resources.Melrevio_ARM_Error,
                              Resources.ARMCZGLogicFormLogicFileNotReaded), DebugLevel.Error);
        }

        #endregion

        #region Члены ISubscriber

        void ISubscriber.Handle(List<byte> data, MemReaderInfo memreaderinfo, int clientid)
        {
            // The first four bytes of each read are dropped and data must hold at least four
            // bytes. For example, a 20-byte read gives a 16-byte buffer holding bytes 4 to 19.
            byte[] buf = new byte[data.Count - 4];
            data.CopyTo(4, buf, 0, buf.Length);

            // An unknown client ID matches no case and the data is discarded.
            switch (clientid)
            {
                case InputID:
                    SetLogicData(LogicBufferType.Input, 0, buf);
                    break;
                case OutputID:
                    SetLogicData(LogicBufferType.Output, 0, buf);
                    break;
                case MatrixID:
                    SetLogicData(LogicBufferType.Matrix, 0, buf);
                    break;
                case InputDTID:
                    SetLogicData(LogicBufferType.InputDT, 0, buf);
                    break;
                case OutputDTID:
                    SetLogicData(LogicBufferType.OutputDT, 0, buf);
                    break;
                case RecChainID:
                    SetLogicData(LogicBufferType.RecChain, 0, buf);
                    break;
                case TempID:
                    SetLogicData(LogicBufferType.Temp, 0, buf);
                    break;
                case PIOID:
                    SetLogicData(LogicBufferType.PIO, 0, buf);
                    break;
                case UserBufferID:
                    // Only the user buffer is passed 4 as the second argument; every other buffer
                    // gets 0.
                    SetLogicData(LogicBufferType.User, 4, buf);
                    break;                
                case CalcProtOutBufferID:
                    SetLogicData(LogicBufferType.ProtectCalculatedOutputs, 0, buf);
                    break;
            }
        }

        /// <summary>
        /// Read errors are ignored, so the view keeps the last values it received.
        /// </summary>
        void ISubscriber.HandleError(List<byte> data, MemReaderInfo memreaderinfo, int clientid)
        {
        }

        #endregion

        #region Члены ITerminalSupport

        public Terminal Term
        {
            get { return m_Term; }
            set
            {
                m_Term = value;
                // Mode None skips loading entirely and leaves the form empty.
                if (LogMode == LogicMode.Emulation ||
                    LogMode == LogicMode.Status)
                {
                    if (Term.WorkMode == TerminalE3.TerminalWorkMode.Offline)
                    {
                        LoadOffline();
                    }
                    else
                    {
                        // The receive task copies FullXmlName into the terminal directory, and
                        // this form is the wait object, so completion or failure comes back
                        // through IFileWaitObject.
                        Term.fileManager.AddTask(1, FormID,
                                                 FileOperationType.Recieve, Term.FullXmlName,
                                                 Term.FullTerminalDir + System.IO.Path.GetFileName(Term.FullXmlName),
                                                 this, null, true);
                    }
                }
            }
        }

        void ITerminalSupport.UpdateConfig(Terminal terminal, CzgConfigBase newconfig)
        {
            // Old registrations are removed first, so that InitializeConfig below does not
            // subscribe the same client IDs a second time. This step is skipped when the terminal
            // has no config yet.
            if (terminal.Config != null)
            {
                terminal.MemoryReader.ExplicitRemove(this);
            }

            // The new config is applied before the scheme is reloaded and memory blocks are looked
            // up again.
            Initialize(newconfig);

            LoadSchemeFromFile(terminal.FullTerminalDir +
                               System.IO.Path.GetFileName(terminal.FullXmlName), null);
            StartLogicReadOnlyEmulation();

            InitializeConfig(terminal);

            GridUsed = false;
            Invalidate();
        }

        #endregion

        #region Ручная отрисовка тулбара


        /// <summary>
        /// Raised through OnFormToolStateChange, which does nothing when no handler is attached.
        /// </summary>
        public event FormToolStateChangeEventHandler FormToolStateChangeHandler;

        /// <summary>
        /// Lets the host reach this form's element editor toolbar.
        /// </summary>
        public ToolStrip FormToolStrip
        {
            get { return toolStripElementEditor; }
        }

        public void OnFormToolStateChange(FormToolStateChangeEventArgs e)
        {
            if (FormToolStateChangeHandler != null)
            {
                FormToolStateChangeHandler(this, e);
            }
        }

        #endregion

        #region Методы

        /// <summary>
        /// Loads the scheme with no file transfer, using the same local path the online download
        /// writes to.
        /// </summary>
        private void LoadOffline()
        {
            string scmfile = Term.FullTerminalDir + System.IO.Path.GetFileName(Term.FullXmlName);
            // If the file is missing, an error is shown and no memory reads are registered, so the
            // form stays blank.
            if (System.IO.File.Exists(scmfile))
            {
                LoadSchemeFromFile(scmfile, null);
                InitializeConfig(Term);
                StartLogicReadOnlyEmulation();
                GridUsed = false;
                Invalidate();
            }
            else
            {
                Melrevio.Common.Common.ShowError(Melrevio.Common.Properties.Resources.Melrevio_Main_FileNotFound, scmfile);
            }
        }

        /// <summary>
        /// Looks up every block by its memory map index and registers each with the memory reader
        /// under its client ID. The reads then arrive in ISubscriber.Handle.
        /// </summary>
        private void InitializeConfig(Terminal terminal)
        {
            // One measure period, taken from settings, is used for every block.
            int measurePeriod = Settings.Default.MeasurePeriod;

            lzgMemoryBlockInput = terminal.MemMapManager[11];
            lzgMemoryBlockOutput = terminal.MemMapManager[5];
            lzgMemoryBlockMatrix = terminal.MemMapManager[13];
            lzgMemoryBlockInputDT = terminal.MemMapManager[14];
            lzgMemoryBlockOutputDT = terminal.MemMapManager[15];
            lzgMemoryBlockRecCirc = terminal.MemMapManager[22];
            lzgMemoryBlockTmpLogic = terminal.MemMapManager[12];
            lzgMemoryBlockInOutProtect = terminal.MemMapManager[1];
            lzgMemoryBlockUserBuffer = terminal.MemMapManager[56];
            lzgMemoryBlockCalcProtOutsBuffer = terminal.MemMapManager[64];

            // Registration goes through Term rather than the terminal argument, with this form as
            // the subscriber each time.
            Term.MemoryReader.Add(new MemReaderInfo(lzgMemoryBlockInput.Address,
                                                    lzgMemoryBlockInput.Size, measurePeriod, null), this, InputID);

            Term.MemoryReader.Add(new MemReaderInfo(lzgMemoryBlockOutput.Address,
                                                    lzgMemoryBlockOutput.Size, measurePeriod, null), this, OutputID);

            Term.MemoryReader.Add(new MemReaderInfo(lzgMemoryBlockMatrix.Address,
                                                    lzgMemoryBlockMatrix.Size, measurePeriod, null), this, MatrixID);


            Term.MemoryReader.Add(new MemReaderInfo(lzgMemoryBlockInputDT.Address,
                                                    lzgMemoryBlockInputDT.Size, measurePeriod, null), this, InputDTID);

            Term.MemoryReader.Add(new MemReaderInfo(lzgMemoryBlockOutputDT.Address,
                                                    lzgMemoryBlockOutputDT.Size, measurePeriod, null), this, OutputDTID);

            Term.MemoryReader.Add(new MemReaderInfo(lzgMemoryBlockRecCirc.Address,
                                                    lzgMemoryBlockRecCirc.Size, measurePeriod, null), this, RecChainID);

            Term.MemoryReader.Add(new MemReaderInfo(lzgMemoryBlockTmpLogic.Address,
                                                    lzgMemoryBlockTmpLogic.Size, measurePeriod, null), this, TempID);

            Term.MemoryReader.Add(new MemReaderInfo(lzgMemoryBlockInOutProtect.Address,
                                                    lzgMemoryBlockInOutProtect.Size, measurePeriod, null), this, PIOID);

            // Only these two blocks are optional; the eight blocks above are dereferenced without
            // a check.
            if (lzgMemoryBlockUserBuffer != null)
            {
                Term.MemoryReader.Add(new MemReaderInfo(lzgMemoryBlockUserBuffer.Address,
                                                        lzgMemoryBlockUserBuffer.Size,
                                                        measurePeriod, null), this, UserBufferID);
            }

            if (lzgMemoryBlockCalcProtOutsBuffer != null)
            {
                Term.MemoryReader.Add(new MemReaderInfo(lzgMemoryBlockCalcProtOutsBuffer.Address,
                                                        lzgMemoryBlockCalcProtOutsBuffer.Size,
                                                        measurePeriod, null), this, CalcProtOutBufferID);
            }

            // The sync calls run after every block is registered.
            SyncDTs(false);
            SyncImos(true, true);
            SyncMatrixOutputs();
            SyncProtects();
        }

        #endregion
    }
}
