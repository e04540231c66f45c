#region Using

using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Melrevio.ARM;
using Melrevio.ConvertToComtrade;
using Melrevio.ARMLib.Debug;
using Melrevio.ARMLib.MemoryMap;
using Melrevio.Common;
using Melrevio.ARMLib.Properties;
using Microsoft.Win32;
using System.Linq;
using Melrevio.ARMLib.Data;
using Melrevio.ARMLib.Terminals.TerminalE3;
using Melrevio.CZGLib.CZG2.Chains;
using Melrevio.CZGLib.LZG.Memory;

#endregion

namespace Melrevio.ARMLib.ADCParamCalc
{
    /// <summary>
    /// Класс, считывающий осциллограммы и считающий смещения нулей АЦП
    /// </summary>
    public class ADCOffsetCalc : ISubscriberWrite
    {
        /// <summary>
        /// Время начала осциллограммы до аварии
        /// </summary>
        TimeSpan SaveTimeBeforeCrash;
        /// <summary>
        /// Время окончания осциллограммы после аварии
        /// </summary>
        TimeSpan SaveTimeAfterCrash;
        /// <summary>
        /// Попроготое смещение
        /// </summary>
        public bool Rought;

        /// <summary>
        /// Имя пользователя
        /// </summary>
        private string userName;

        /// <summary>
        /// ARM-терминал
        /// </summary>
        public Terminals.TerminalE3.Terminal Terminal { get; set; }

        /// <summary>
        /// Состояние выполнения работы
        /// </summary>
        private WorkState WState
        {
            // Only a change to a state other than None raises CompleteProcessHandler, so resetting
            // to None before a new run stays silent.
            get => wState;
            set
            {
                if (wState != value)
                {
                    wState = value;
                    if (wState != WorkState.None)
                        OnCompleteProcess(EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Работает процедура определения смещения
        /// </summary>
        public bool Busy { get; set; }

        /// <summary>
        /// Этапы вычисления смещения
        /// </summary>
        OffsetAlgState State = OffsetAlgState.DisconnectClemms;
        /// <summary>
        /// Состояние выполнения работы
        /// </summary>
        WorkState wState = WorkState.None;

        /// <summary>
        /// Client ID passed to MemoryWriter.Add; Handle and HandleError ignore every other ID, so
        /// the two must match.
        /// </summary>
        private const int ADCModeWriteClientID = 1;

        /// <summary>
        /// Событие завершения вычисления смещения
        /// </summary>
        public event EventHandler CompleteProcessHandler;

        /// <summary>
        /// Событие о текущем состоянии выполнения поцесса.
        /// </summary>
        public event ProgressEventHandler ProgressHandler;

        /// <summary>
        /// Сохраненные от регистратора данные об осцилограммах
        /// </summary>
        readonly List<bool> saveOscills = new List<bool>();

        #region Ctor

        public ADCOffsetCalc(Terminals.TerminalE3.Terminal terminal, string user = "")
        {
            Terminal = terminal;
            userName = user;
        }

        #endregion

        #region Добавление очереди прерываний для прерван. обработчика  MemWriter

        /// <summary>
        /// Called when the write to memory block 93 succeeds. After the precise pass Rought is
        /// already true, so it returns to CalcOffset; after the coarse pass Rought is false
        /// again, so it moves to SettingsRestore.
        /// </summary>
        public void Handle(List<byte> data, MemWriterInfo memwriterinfo, int clientid)
        {
            switch (clientid)
            {
                case ADCModeWriteClientID:
                    // With this toggle, CalcOffset runs twice on the same recording: first the
                    // precise pass into zeroOffsets, then the coarse pass into zeroOffsetsRought.
                    State = Rought ? OffsetAlgState.CalcOffset : OffsetAlgState.SettingsRestore;
                    // Clearing Busy lets the next DoWork call run the state chosen above.
                    Busy = false;
                    break;
                default: return;
            }
        }

        /// <summary>
        /// Обработка записи режима работы АЦП - есть ошибки
        /// </summary>
        /// <param name="data"></param>
        /// <param name="memwriterinfo"></param>
        /// <param name="clientid"></param>
        public void HandleError(List<byte> data, MemWriterInfo memwriterinfo, int clientid)
        {
            switch (clientid)
            {
                // A failed mode write sets Error, and the next DoWork resets the machine to
                // DisconnectClemms.
                case ADCModeWriteClientID:
                    DebugManager.AppendDebugMessageWithLevel(Resources.ADCOffsetCalc_HandleError, DebugLevel.OscillMessage);
                    WState = WorkState.Error;
                    Busy = false;
                    break;
                default: return;

            }
        }

        /// <summary>
        /// Обработка события о том, что работа завершена
        /// </summary>
        /// <param name="e"></param>
        private void OnCompleteProcess(EventArgs e)
        {
            CompleteProcessHandler?.Invoke(this, e);
        }

        /// <summary>
        /// Обработка события о том, что что-то выполняется
        /// </summary>
        /// <param name="e"></param>
        private void OnProgress(ProgressEventArgs e)
        {
            ProgressHandler?.Invoke(this, e);
        }

        #endregion

        #region Автомат

        /// <summary>
        /// One step of the state machine per call. Steps that start async work leave Busy set, and
        /// their completion handlers clear it and pick the next State, so the caller keeps calling
        /// DoWork until CompleteProcessHandler reports OK or Error.
        /// </summary>
        public void DoWork()
        {
            #region Сброс перед началом

            // A finished run (OK or Error) restarts from the first step; this happens before the
            // Busy check, so a run stopped by an error can still be restarted.
            if (WState != WorkState.None)
            {
                // An error after SettingsWrite leaves the times, chain flags and ADC settings
                // changed in memory; they are put back as on the normal finish, so the next
                // SettingsWrite saves the real values.
                if (WState == WorkState.Error && State != OffsetAlgState.DisconnectClemms)
                {
                    int n = 0;
                    Terminal.Config91.Soft.OscillographySettings.TimeBeforeCrash = SaveTimeBeforeCrash;
                    Terminal.Config91.Soft.OscillographySettings.TimeAfterCrash = SaveTimeAfterCrash;
                    foreach (var chain in Terminal.Config91.ChainList)
                        chain.Oscillography = saveOscills[n++];
                    Terminal.RestoreADCSettings();
                }
                WState = WorkState.None;
                State = OffsetAlgState.DisconnectClemms;
            }

            #endregion

            // Ignores calls while an async step is still waiting for its completion handler.
            if (Busy) return;

            Busy = true;

            switch (State)
            {
                // просьба о том, чтобы выходы разомкнули
                case OffsetAlgState.DisconnectClemms:
                    Busy = true;
                    if (MessageBox.Show(Resources.ADCOffsetCalc_DoWork_DisconnectClemms,
                        Resources.ADCOffsetCalc_DoWork_Attension,
                        MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == DialogResult.Yes)
                    {
                        State = OffsetAlgState.SettingsWrite;
                    }
                    else
                    {
                        // Refusal ends the run before any settings are changed, so there is
                        // nothing to restore.
                        WState = WorkState.Error;
                    }
                    Busy = false;
                    break;
                // переход в состояние отонменеия осц-мм регистратора
                case OffsetAlgState.SettingsWrite:
                    Busy = true;
                    // saveOscills is filled in ChainList order and read back in the same order in
                    // SettingsRestore, so the chain list must not change between the two steps.
                    saveOscills.Clear();
                    SaveTimeBeforeCrash = Terminal.Config91.Soft.OscillographySettings.TimeBeforeCrash;
                    SaveTimeAfterCrash = Terminal.Config91.Soft.OscillographySettings.TimeAfterCrash;

                    // No pre-trigger and a 100 ms post-trigger part keep the manual recording
                    // short; the old times are saved above and written back in SettingsRestore.
                    Terminal.Config91.Soft.OscillographySettings.TimeBeforeCrash = new TimeSpan(0);
                    Terminal.Config91.Soft.OscillographySettings.TimeAfterCrash = new TimeSpan(0, 0, 0, 0, 100);

                    foreach (var chain in Terminal.Config91.ChainList)
                    {
                        saveOscills.Add(chain.Oscillography);
                        // Only real chains whose sensor output is enabled are recorded; the cast
                        // runs only when ChainType is Real, because && short-circuits.
                        chain.Oscillography = chain.ChainGroup.ChainType == CzgChainType2.Real && ((CzgRealChain2) chain).SensorOutput.LzgSensorOutput.Parameters.SensorOutputEnabled;
                    }

                    Terminal.SaveAndResetADCSettings();

                    // Subscribe before the write starts so a fast completion is not missed; the
                    // handler unsubscribes itself.
                    Terminal.SettingsWriterObject.WaitCompleteHandler += SettingsWriterObject_WaitCompleteHandler;
                    string filename = Terminal.CreateSettingFile(new UserRecord(0, @"ADCCoeffsCalcer"), @"ARM", true);
                    if (filename != null)
                    {
                        Terminal.SettingsWriterObject.StartSettingsWriting(filename, userName);
                        // сообщение о процессе
                        OnProgress(new ProgressEventArgs(0, Resources.ADCOffsetCalc_DoWork_ApplySettingsProcess));
                    }
                    else
                    {
                        // Here the handler stays subscribed and nothing is written, but chain
                        // flags and times have already been changed in memory.
                        WState = WorkState.Error;
                        Busy = false;
                    }
                    break;
                // запуск осциллограммы вручную
                case OffsetAlgState.StartOscill:
                    Busy = true;
                    OnProgress(new ProgressEventArgs(0, Resources.ADCOffsetCalc_DoWork_ManualOscStart));
                    // Each async step subscribes just before starting, and its handler
                    // unsubscribes first, so a repeated step never adds a second handler.
                    Terminal.TermOscillography.OscStartCompleteHandler += TermOscillography_OscStartCompleteHandler;
                    Terminal.TermOscillography.StartOscillography();
                    break;
                // читаем файлы осциллографирования регистратора
                case OffsetAlgState.ReadOscill:
                    Busy = true;
                    // The first argument differs from the other steps (15000 instead of 0), so
                    // reading the file list is reported with a different progress value.
                    OnProgress(new ProgressEventArgs(15000, Resources.ADCOffsetCalc_DoWork_OscWriteIsGoing));
                    Terminal.TermOscillography.ReadOscFilesCompleteHandler += TermOscillography_ReadOscFilesCompleteHandler;
                    Terminal.TermOscillography.ReadOscillFiles();
                    break;
                // чтение последнего осциллограмм регистратора
                case OffsetAlgState.ReadLastOscill:
                    Busy = true;
                    Terminal.TermOscillography.ReadLastOscFilesCompleteHandler += TermOscillography_ReadLastOscFilesCompleteHandler;
                    Terminal.TermOscillography.ReadLastOscill("");
                    OnProgress(new ProgressEventArgs(0, Resources.ADCOffsetCalc_DoWork_ReadingLastOsc));
                    break;
                // определение нулевых смещений
                case OffsetAlgState.CalcOffset:
                    Busy = true;
                    OnProgress(new ProgressEventArgs(0, Resources.ADCOffsetCalc_DoWork_CalcZeroOffset));
                    var lastName = Terminal.TermOscillography.LastOscFilePhisycalPath;
                    if (!Rought)
                    {
                        zeroOffsets.Clear();
                        // 4000 is passed unchanged to OscillConverter.CalcZeroOffset for both
                        // passes, so both offset lists come from the same call on the same
                        // recording.
                        if (!OscillConverter.CalcZeroOffset(lastName, 
                                4000,
                                ref zeroOffsets))
                            WState = WorkState.Error;
                        // When block 93 is absent, only the precise pass runs and
                        // zeroOffsetsRought stays empty.
                        if (Terminal.MemMapManager[93] != null)
                        {
                            // Set before the write is queued, so Handle sees true and returns to
                            // CalcOffset for the coarse pass.
                            Rought = true;
                            // установка значения
                            LZGMemoryBlock memoryCell = Terminal.MemMapManager[93];
                            // Writes UInt16 1 as two bytes (BitConverter uses host byte order)
                            // into block 93; the coarse pass below writes 0.
                            List<byte> data =
                                new List<byte>(BitConverter.GetBytes(Convert.ToUInt16(true)));
                            Terminal.MemoryWriter.Add(new MemWriterInfo(memoryCell.Address, memoryCell.Size, data, 0,
                                ARMTask.ARM_ADC_COFFICIENT_CALCER), this, ADCModeWriteClientID);
                        }
                        else
                        {
                            State = OffsetAlgState.SettingsRestore;
                            Busy = false;
                        }
                    }
                    else
                    {
                        // Reset before the write, so Handle moves the machine on to SettingsRestore;
                        // the branch never reaches SettingsRestore on its own.
                        Rought = false;
                        zeroOffsetsRought.Clear();
                        if (!OscillConverter.CalcZeroOffset(lastName, 
                            4000,
                            ref zeroOffsetsRought))
                            WState = WorkState.Error;
                        // If block 93 disappears during the coarse pass, Busy stays true and later
                        // DoWork calls do nothing.
                        if (Terminal.MemMapManager[93] != null)
                        {
                            // установка значения
                            LZGMemoryBlock memoryCell = Terminal.MemMapManager[93];
                            List<byte> data =
                                new List<byte>(BitConverter.GetBytes(Convert.ToUInt16(false)));
                            Terminal.MemoryWriter.Add(new MemWriterInfo(memoryCell.Address, memoryCell.Size, data, 0,
                                ARMTask.ARM_ADC_COFFICIENT_CALCER), this, ADCModeWriteClientID);
                        }
                    }
                    break;
                // запись старых настроек
                case OffsetAlgState.SettingsRestore:
                    Busy = true;
                    #region Восстановление старых настроек АЦП
                    // ADC settings are restored before the chain flags and times are written back.
                    Terminal.RestoreADCOldSettings();
                    #endregion

                    OnProgress(new ProgressEventArgs(0, Resources.ADCOffsetCalc_DoWork_RestoringSettings));
                    // Indexes saveOscills by position; if ChainList has more chains than were
                    // saved, this throws ArgumentOutOfRangeException.
                    int i = 0;
                    Terminal.Config91.Soft.OscillographySettings.TimeBeforeCrash = SaveTimeBeforeCrash;
                    Terminal.Config91.Soft.OscillographySettings.TimeAfterCrash = SaveTimeAfterCrash;
                    foreach (var chain in Terminal.Config91.ChainList)
                        chain.Oscillography = saveOscills[i++];
                    Terminal.SettingsWriterObject.WaitCompleteHandler += SettingsWriterObject_WaitCompleteHandler;
                    // сохранение пользовательских байт калибровочных коэффициентов 
                    filename = Terminal.CreateSettingFile(new UserRecord(0, @"ADCCoeffsCalcer"), @"ARM", true);
                    // filename is reused from SettingsWrite and is not checked for null here.
                    Terminal.SettingsWriterObject.StartSettingsWriting(filename, userName);
                    break;
            }
        }

        /// <summary>
        /// Завершилась запись программы определения смещения при чтении осциллограмм регистратора
        /// </summary>
        /// <param name="sender">Объект, от которого пришло сообщение</param>
        /// <param name="e">Результат записи программы</param>
        private void TermOscillography_ReadLastOscFilesCompleteHandler(object sender, EventArgs e)
        {
            Terminal.TermOscillography.ReadLastOscFilesCompleteHandler -= TermOscillography_ReadLastOscFilesCompleteHandler;
            State = OffsetAlgState.CalcOffset;
            if (Terminal.TermOscillography.LastOscillFilesOperationError)
                WState = WorkState.Error;
            Busy = false;
        }

        /// <summary>
        /// Завершилась запись программы определения смещения при чтении списка осциллограмм регистратора
        /// </summary>
        /// <param name="sender">Объект, от которого пришло сообщение</param>
        /// <param name="e">Результат записи программы</param>
        private void TermOscillography_ReadOscFilesCompleteHandler(object sender, EventArgs e)
        {
            Terminal.TermOscillography.ReadOscFilesCompleteHandler -= TermOscillography_ReadOscFilesCompleteHandler;
            // The terminal's DSP clock, not the PC clock, is used, so files dated later than the
            // device's current time are dropped.
            DateTime dateCurrent = Terminal.DSPTime;
            string fileExtCond = Terminal.Config.CzgVersion >= "4.3.0.0" ? ".a" : ".o";
            var removedCount = Terminal.TermOscillography.OscillFiles.RemoveAll(oscillFile => (oscillFile.FileInfo.Date.Ticks > dateCurrent.Ticks) && Path.GetExtension(oscillFile.Name).Contains(fileExtCond));
            // Warns the operator only when files were removed; an empty list still becomes an
            // error below.
            if (removedCount != 0)
            {
                if (Terminal.TermOscillography.OscillFiles.Count == 0)
                {
                    MessageBox.Show(Resources.ADCOffsetCalc_TermOscillography_ReadOscFilesCompleteHandler_Нет_осц_меньш_тек_даты, Resources.OscillConverter_CalcCoeffByOscill_Error);
                }
                else
                {
                    MessageBox.Show(Resources.ADCOffsetCalc_TermOscillography_ReadOscFilesCompleteHandler_Буд_исп_посл_меньш_тек_даты, Resources.OscillConverter_CalcCoeffByOscill_Error);
                }
            }
            State = OffsetAlgState.ReadLastOscill;
            if (Terminal.TermOscillography.LastOscillFilesOperationError 
                || Terminal.TermOscillography.OscillFiles.Count == 0)
                WState = WorkState.Error;
            Busy = false;
        }

        /// <summary>
        /// Завершилась запись программы определения смещения при вручном запуске осциллограмм регистратора
        /// </summary>
        /// <param name="sender">Объект, от которого пришло сообщение</param>
        /// <param name="e">Результат записи программы</param>
        private void TermOscillography_OscStartCompleteHandler(object sender, EventArgs e)
        {
            Terminal.TermOscillography.OscStartCompleteHandler -= TermOscillography_OscStartCompleteHandler;
            State = OffsetAlgState.ReadOscill;
            if (Terminal.TermOscillography.LastOscillStartOperationError)
                WState = WorkState.Error;
            Busy = false;
        }
        public List<int> zeroOffsets = new List<int>();
        public List<int> zeroOffsetsRought = new List<int>();

        /// <summary>
        /// Завершилась запись программы определения смещения
        /// </summary>
        /// <param name="sender">Объект, от которого пришло сообщение</param>
        /// <param name="e">Результат записи программы</param>
        private void SettingsWriterObject_WaitCompleteHandler(object sender, SettingsWriterOperationEventArgs e)
        {
            Terminal.SettingsWriterObject.WaitCompleteHandler -= SettingsWriterObject_WaitCompleteHandler;
            // The same handler serves both settings writes; State tells whether it is the first
            // write or the restore.
            if (State == OffsetAlgState.SettingsWrite)
                State = OffsetAlgState.StartOscill;
            else if (State == OffsetAlgState.SettingsRestore)
            {
                // Runs even when the restore write failed.
                Terminal.RestoreADCSettings();
            }
            // Only a successful write in the restore step yields OK; a successful first write just
            // moves on to StartOscill.
            if (e.Status == SettingsWriterOperation.Error)
                WState = WorkState.Error;
            else if (State == OffsetAlgState.SettingsRestore)
                WState = WorkState.OK;
            Busy = false;
        }
        #endregion
    }
}
