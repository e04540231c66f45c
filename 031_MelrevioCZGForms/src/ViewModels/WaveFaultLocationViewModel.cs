/*
 * Connects the wave fault location settings screen to the shared
 * CzgConfig.WaveFaultLocationParameters data. Most edits first compare the new value with the
 * stored one and return early if it is unchanged. Otherwise they build a command from
 * WaveFaultLocationCommands, either from the registered instance or from a static factory, and run
 * it through ExecuteCommand. Per-line edits act on CurrentLine, so ChangeCurrentParamLine should
 * select a line first. The Validating methods check limits that LoadConstantsValue copies into
 * private fields, and they return an error message or an empty string. Several methods also handle
 * .flc configuration files kept in the project archive and can start an external locator program
 * to open them.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security;
using System.Threading;
using System.Windows.Forms;
using Melrevio.CZGForms.Commands;
using Melrevio.CZGLib;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Chains;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.CZG2.TWFL;
using Melrevio.CZGLib.CZGFileIO;
using Melrevio.Common;
using NLog;
using Melrevio.Common.Properties;
using CzgForms = Melrevio.CZGForms;

namespace Melrevio.CZGForms.ViewModels
{
    /// <summary>
    /// View model for one settings screen. It keeps the selected parameter line and the limits
    /// loaded from the model. Edits are forwarded as commands. Many handlers catch every exception
    /// and write it to the log at Info level, so the caller gets no sign that an edit failed.
    /// </summary>
    public class WaveFaultLocationViewModel : ViewModelBase
    {
        /// <summary>
        /// Named logger used by every catch block in this class; failures are logged at Info level
        /// rather than raised.
        /// </summary>
        private readonly Logger Log = LogManager.GetLogger("Melrevio.CZGGenerator");

        /// <summary>
        /// Holds the same instance that the constructor registers as a command suite. The instance
        /// factory methods used by the handlers below come from it.
        /// </summary>
        private readonly WaveFaultLocationCommands _waveFaultLocationCommandsCommands;

        /// <summary>
        /// The assignment happens inside the RegisterCommandSuite call, so the field and the
        /// registered suite are the same object from construction onward.
        /// </summary>
        public WaveFaultLocationViewModel()
        {
            RegisterCommandSuite(_waveFaultLocationCommandsCommands = new WaveFaultLocationCommands());
        }

        //Элемнт массива контрольных точек, с которым будет производится работа в данный момент
        public ParametersLinesModel CurrentLine { get; set; }

        /// <summary>
        /// Lower and upper limits used by the two Validating methods. They stay at zero until
        /// LoadConstantsValue runs. With a zero maximum, any positive value in the matching row
        /// fails its range check.
        /// </summary>
        private double _durationPrefaultRecSecMinValue;

        private double _maximumAccidentTimeSecMinValue;

        private double _durationAfterFaultRecSecMinValue;

        private double _timePrefaultSecMinValue;

        private double _emergencyModeTimeMinValue;

        private double _durationPrefaultRecSecMaxValue;

        private double _maximumAccidentTimeSecMaxValue;

        private double _durationAfterFaultRecSecMaxValue;

        private int _countOscillsMaxValue;

        private int _countOscillsMinValue;

        /// <summary>
        /// Exposes the integer maximum oscillogram count as a double. It reads 0 before
        /// LoadConstantsValue is called.
        /// </summary>
        public double GetCountOscillsMaxValue
        {
            get { return _countOscillsMaxValue; }
        }

        /// <summary>
        /// Index of the selected parameter line. ChangeCurrentParamLine sets it to the requested
        /// index, while RemoveControlLine sets it from the removed line's own LineIndex.
        /// </summary>
        public int LineIndex
        {
            get { return _lineIndex; }
            set { _lineIndex = value; }
        }

        /// <summary>
        /// Row numbers in the high-frequency oscillography period grid, read by
        /// ChangeHightFreqOscillPeriodParam, ChangeHightFreqOscillsCount and
        /// ValidatingHightFreqOscillPeriodParam.
        /// </summary>
        public readonly int DurationPrefaultRecSecRowIndex = 0;

        public readonly int MaximumAccidentTimeSecRowIndex = 1;

        public readonly int MaxDurationOscillRowIndex = 3;

        public readonly int DurationAfterFaultRecSecRowIndex = 2;

        public readonly int OscillsCountRowIndex = 4;

        public readonly int MaxOscillsRowIndex = 5;

        /// <summary>
        /// Row numbers in the separate work-frame grid. Rows 0 and 1 repeat the values above but
        /// belong to another grid, and only the work-frame methods compare against these two.
        /// </summary>
        public readonly int ModeTimeBeforeAccidentRowIndex = 0;

        public readonly int EmergencyModeTimeRowIndex = 1;

        private IViewModelCommand _addControlLineCommand;

        private IViewModelCommand _removeControlLineCommand;
        private int _lineIndex;

        /// <summary>
        /// Created on first read and then cached, so bindings always receive the same command
        /// object.
        /// </summary>
        public IViewModelCommand AddControlLineCommand
        {
            get
            {
                return _addControlLineCommand ??
                       (_addControlLineCommand =
                        new ViewModelDelegateCommand { ExecuteDelegate = AddControlLine });
            }
        }

        /// <summary>
        /// Lazily created and cached in the same way as AddControlLineCommand. Running it calls
        /// RemoveControlLine, which acts on CurrentLine.
        /// </summary>
        public IViewModelCommand RemoveControlLineCommand
        {
            get
            {
                return _removeControlLineCommand ??
                       (_removeControlLineCommand =
                        new ViewModelDelegateCommand { ExecuteDelegate = RemoveControlLine });
            }
        }

        /// <summary>
        /// Взаимодействует с моделью, загружая постоянные значения
        /// </summary>
        public void LoadConstantsValue()
        {
            // Every limit comes from the HFOscillography model. The (int) casts on the count
            // limits drop any fractional part, for example 10.7 becomes 10.
            WaveFaultLocationModel wFL = CzgConfig.WaveFaultLocationParameters.HFOscillography;

            _durationPrefaultRecSecMinValue = wFL.DurationPrefaultRecSecLimit.Min;
            _maximumAccidentTimeSecMinValue = wFL.MaximumAccidentTimeSecLimit.Min;
            _durationAfterFaultRecSecMinValue = wFL.DurationAfterFaultRecSecLimit.Min;
            _countOscillsMinValue = (int)wFL.CountOscillsLimit.Min;
            _durationPrefaultRecSecMaxValue = wFL.DurationPrefaultRecSecLimit.Max;
            _maximumAccidentTimeSecMaxValue = wFL.MaximumAccidentTimeSecLimit.Max;
            _durationAfterFaultRecSecMaxValue = wFL.DurationAfterFaultRecSecLimit.Max;
            _countOscillsMaxValue = (int)wFL.CountOscillsLimit.Max;

            // These two minima are set here as fixed values and are not read from the model
            // limits. ChangeParamWorkFrameOsillWawe and ValidatingParamWorkFrameOsillWawe use them
            // as lower bounds.
            _timePrefaultSecMinValue = 0.05;
            _emergencyModeTimeMinValue = 0.001;
        }

        /// <summary>
        /// Adds a new parameter line through the command suite. Any exception is only logged with
        /// the add-line resource text.
        /// </summary>
        private void AddControlLine()
        {
            try
            {
                ExecuteCommand(_waveFaultLocationCommandsCommands.ParametersLineAdd_CreateCommand());
            }
            catch (Exception)
            {
                Log.Info(CultureInfo.CurrentCulture, Resources.OperationWithError,
                    CzgForms.Properties.Resources.CzgWaveFaultLocation_ChangeParamLine_AddControlLine);
            }
        }

        /// <summary>
        /// The remove command is built from CurrentLine. CurrentLine still refers to the removed
        /// object afterwards, and LineIndex is taken from that object's stored index. A failure at
        /// either step is logged, not raised.
        /// </summary>
        private void RemoveControlLine()
        {
            try
            {
                ExecuteCommand(_waveFaultLocationCommandsCommands.ParametersLineRemove_CreateCommand(CurrentLine));
                LineIndex = CurrentLine.LineIndex;
            }
            catch (Exception)
            {
                Log.Info(CultureInfo.CurrentCulture, Resources.OperationWithError,
                    CzgForms.Properties.Resources.CzgWaveFaultLocation_ChangeParamLine_RemoveControlLine);
            }
        }

        /// <summary>
        /// Indices past the end of ParametersLines are ignored and leave CurrentLine and LineIndex
        /// unchanged. With an empty list, Count - 1 is -1, so every index of 0 or more returns
        /// early.
        /// </summary>
        public void ChangeCurrentParamLine(int index)
        {
            if (index > CzgConfig.WaveFaultLocationParameters.ParametersLines.Count - 1)
                return;
            CurrentLine = CzgConfig.WaveFaultLocationParameters.ParametersLines[index];
            LineIndex = index;
        }

        /// <summary>
        /// Unlike most handlers here, this one runs the command with no unchanged-value check. On
        /// failure, the formatted resource text with groupBoxName is the whole log message and no
        /// OperationWithError template is used.
        /// </summary>
        public void ChangeSignalRPV(string groupBoxName, CzgImos2 imos)
        {
            try
            {
                ExecuteCommand(_waveFaultLocationCommandsCommands.SignalRPVChanged_CreateCommand(CurrentLine, groupBoxName, imos));
            }
            catch (Exception)
            {
                Log.Info(CultureInfo.CurrentCulture, string.Format(CultureInfo.CurrentCulture,
                    CzgForms.Properties.Resources.CzgWaveFaultLocation_ChangeParamLine, groupBoxName));
            }
        }

        /// <summary>
        /// Works like ChangeSignalRPV but builds the StartVFL command for CurrentLine and logs in
        /// the same way.
        /// </summary>
        public void ChangeStartVFL(string groupBoxName, CzgImos2 imos)
        {
            try
            {
                ExecuteCommand(_waveFaultLocationCommandsCommands.StartVFLChanged_CreateCommand(CurrentLine, groupBoxName, imos));
            }
            catch (Exception)
            {
                Log.Info(CultureInfo.CurrentCulture, string.Format(CultureInfo.CurrentCulture,
                    CzgForms.Properties.Resources.CzgWaveFaultLocation_ChangeParamLine, groupBoxName));
            }
        }

        /// <summary>
        /// Passes the selected channel group to the three-phase current command for CurrentLine. It
        /// runs with no equality check and logs without the OperationWithError template.
        /// </summary>
        public void ChangeThreePhaseCurrent(string groupBoxName, CzgChainGroup analogInput)
        {
            try
            {
                ExecuteCommand(_waveFaultLocationCommandsCommands.ThreePhaseCurrent_CreateCommand(CurrentLine, groupBoxName, analogInput));
            }
            catch (Exception)
            {
                Log.Info(CultureInfo.CurrentCulture, string.Format(CultureInfo.CurrentCulture,
                    CzgForms.Properties.Resources.CzgWaveFaultLocation_ChangeParamLine, groupBoxName));
            }
        }

        /// <summary>
        /// Same pattern as ChangeThreePhaseCurrent, for the parallel-line current group.
        /// </summary>
        public void ChangeThreePhaseParallelCurrent(string groupBoxName, CzgChainGroup analogInput)
        {
            try
            {
                ExecuteCommand(_waveFaultLocationCommandsCommands.ThreePhaseParallelCurrent_CreateCommand(CurrentLine, groupBoxName, analogInput));
            }
            catch (Exception)
            {
                Log.Info(CultureInfo.CurrentCulture, string.Format(CultureInfo.CurrentCulture,
                    CzgForms.Properties.Resources.CzgWaveFaultLocation_ChangeParamLine, groupBoxName));
            }
        }

        /// <summary>
        /// Same pattern as the other channel handlers, but the log call passes OperationWithError
        /// as the format with the formatted text as its argument.
        /// </summary>
        public void ChangeThreePhaseVoltage(string groupBoxName, CzgChainGroup analogInput)
        {
            try
            {
                ExecuteCommand(_waveFaultLocationCommandsCommands.ThreePhaseVoltage_CreateCommand(CurrentLine, groupBoxName, analogInput));
            }
            catch (Exception)
            {
                Log.Info(CultureInfo.CurrentCulture, Resources.OperationWithError, string.Format(CultureInfo.CurrentCulture,
                   CzgForms.Properties.Resources.CzgWaveFaultLocation_ChangeParamLine, groupBoxName));
            }
        }

        /// <summary>
        /// Takes a single CzgChain2 rather than a channel group. Like the other channel handlers,
        /// it logs any failure.
        /// </summary>
        public void ChangeZeroSequenceCurrent(string groupBoxName, CzgChain2 analogInput)
        {
            try
            {
                ExecuteCommand(_waveFaultLocationCommandsCommands.ZeroSequenceCurrent_CreateCommand(
                    CurrentLine, groupBoxName, analogInput));
            }
            catch (Exception)
            {
                Log.Info(CultureInfo.CurrentCulture, Resources.OperationWithError,
                    string.Format(CultureInfo.CurrentCulture, CzgForms.Properties.Resources.CzgWaveFaultLocation_ChangeParamLine,
                    groupBoxName));
            }
        }

        /// <summary>
        /// Opens the project archive and, when the stored name for this row is not an existing path
        /// on disk, deletes the matching copy under the archive temp folder. It then saves the
        /// archive back to CzgConfig.FileName. The row's slot is cleared only after the using block
        /// ends, so an exception leaves the slot unchanged.
        /// </summary>
        public void RemoveConfigButtonClick(int row)
        {
            using (ArhFile arh = new ArhFile(CzgConfig.FileName))
            {
                string filename = CurrentLine.FileNameConfigFlc[row];

                if (!File.Exists(filename))
                {
                    string pathForDel = Path.Combine(arh.TempDir, Features.FolderNameOmp, filename);

                    // File.Delete raises no error when the file itself is absent, but it does
                    // throw if the folder is missing.
                    File.Delete(pathForDel);
                }

                arh.Save(CzgConfig.FileName);
            }
            CurrentLine.FileNameConfigFlc[row] = string.Empty;
        }

        /// <summary>
        /// Returns without starting anything if the locator executable cannot be found.
        /// GetPathSybenorLocator may prompt the user first and can return a path that does not
        /// exist when the user cancels.
        /// </summary>
        public void OpenConfigButtonClick(int row)
        {
            string pathSybenor = GetPathSybenorLocator();

            if (!File.Exists(pathSybenor))
                return;

            string file = CurrentLine.FileNameConfigFlc[row];

            Process p = new Process();

            using (ArhFile arh = new ArhFile(CzgConfig.FileName))
            {
                // Builds the argument as /f: followed by a quoted path. A stored path that exists
                // on disk is used as it is. Otherwise the file name is looked up in the archive
                // temp folder; for example, a stored D:\x\line1.flc that is gone becomes
                // TempDir\<FolderNameOmp>\line1.flc.
                string strFile = "/f: \"" + (File.Exists(file) ? file : Path.Combine(arh.TempDir, Features.FolderNameOmp, Path.GetFileName(file))) +
                                 "\"";

                p.StartInfo = new ProcessStartInfo(pathSybenor, strFile);

                p.Start();
                // Blocks the calling thread for three seconds after the process starts, while the
                // archive object is still open, before the using block disposes it.
                Thread.Sleep(3000);
            }
        }

        /// <summary>
        /// Lets the user pick an .flc file and store its full path in the given row of CurrentLine.
        /// It returns that path, or an empty string on cancel or duplicate, and callers can use the
        /// empty string to mean nothing changed.
        /// </summary>
        public string AddConfigButtonClick(int row)
        {
            using (OpenFileDialog fileDialog = new OpenFileDialog())
            {
                fileDialog.Filter = Features.StringFlcFilter;

                DialogResult result = fileDialog.ShowDialog();

                if (result == DialogResult.OK)
                {
                    //Проверка на то, что выбранный конфигурационный файл, не добавлялся ранее
                    if (CzgConfig.WaveFaultLocationParameters.ParametersLines.Any(
                        x => x.FileNameConfigFlc.Any(z => Path.GetFileName(z).Equals
                    (Path.GetFileName(fileDialog.FileName)))))
                    {
                        Common.Common.ShowInfo(string.Format(CultureInfo.CurrentCulture,
                            CzgForms.Properties.Resources.WaveFaultLocation_FileConfigExist, Path.GetFileName(fileDialog.FileName)));

                        return string.Empty;
                    }

                    // The path is written straight into the array, not through ExecuteCommand like
                    // the other edits.
                    CurrentLine.FileNameConfigFlc[row] = fileDialog.FileName;

                    return fileDialog.FileName;
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Skips the command when the flag already holds val. The static factory is used here
        /// rather than the registered suite instance.
        /// </summary>
        public void ChangeInputFunctionSetPoint(string senderName, int row, bool val)
        {
            if (val == CurrentLine.InputFunction[row].SetPoint)
                return;
            try
            {
                ExecuteCommand(WaveFaultLocationCommands.InpuFunctionSetPointChanged_CreateCommand(CurrentLine, senderName, row, val));
            }
            catch (Exception)
            {
                Log.Info(CultureInfo.CurrentCulture, Resources.OperationWithError,
                    string.Format(CultureInfo.CurrentCulture, CzgForms.Properties.Resources.CzgWaveFaultLocation_ChangeParamLine,
                    senderName));
            }
        }

        /// <summary>
        /// Same pattern as ChangeInputFunctionSetPoint, for the EditFromARMAndTerm flag of the
        /// given input function row.
        /// </summary>
        public void ChangeInputFunctionEditFromArm(string senderName, int row, bool val)
        {
            if (val == CurrentLine.InputFunction[row].EditFromARMAndTerm)
                return;
            try
            {
                ExecuteCommand(WaveFaultLocationCommands.InpuFunctionEditFromARMChanged_CreateCommand(CurrentLine, senderName, row, val));
            }
            catch (Exception)
            {
                Log.Info(CultureInfo.CurrentCulture, Resources.OperationWithError,
                    string.Format(CultureInfo.CurrentCulture, CzgForms.Properties.Resources.CzgWaveFaultLocation_ChangeParamLine,
                    senderName));
            }
        }

        /// <summary>
        /// Compares with string.Equals, which is ordinal and case-sensitive, so a change only in
        /// letter case still produces a rename command.
        /// </summary>
        public void ChangeNameLine(string senderName, string val)
        {
            if (CurrentLine.Name.Equals(val))
                return;
            try
            {
                ExecuteCommand(WaveFaultLocationCommands.LineNameChanged_CreateCommand(CurrentLine, senderName, val));
            }
            catch (Exception)
            {
                Log.Info(CultureInfo.CurrentCulture, Resources.OperationWithError,
                    string.Format(CultureInfo.CurrentCulture, CzgForms.Properties.Resources.CzgWaveFaultLocation_ChangeParamLine,
                      senderName));
            }
        }

        /// <summary>
        /// Changes the trigger signal on the shared HFOscillography model instead of on
        /// CurrentLine. It runs with no unchanged-value check.
        /// </summary>
        public void ChangeOscillographyTriggerSignal(string senderName, CzgImos2 imos)
        {
            try
            {
                ExecuteCommand(_waveFaultLocationCommandsCommands.OscillographyTriggerSignalChanged_CreateCommand(
                    CzgConfig.WaveFaultLocationParameters.HFOscillography, senderName, imos));
            }
            catch (Exception)
            {
                Log.Info(CultureInfo.CurrentCulture, Resources.OperationWithError, string.Format(CultureInfo.CurrentCulture,
                    CzgForms.Properties.Resources.CzgWaveFaultLocation_ChangeParamLine, senderName));
            }
        }

        //грид для HF Осциллографии
        public void ChangeParamWorkFrameOsillWawe(string senderName, int col, int row, double val)
        {
            // Cells in column 0 or below are ignored, so only columns from 1 upward are treated as
            // values.
            if (col <= 0)
                return;
            try
            {
                WaveFaultLocationModel wFL = CzgConfig.WaveFaultLocationParameters.HFOscillography;

                // A value is applied only when it differs from the stored one and lies within the
                // allowed range; anything else is dropped with no command and no message. For
                // example, with PrereadTime 0.2, a TimePRF of 0.1 is applied, but 0.3 or 0.04 is
                // ignored.
                if (row == ModeTimeBeforeAccidentRowIndex && Math.Abs(val - wFL.TimePRF) > double.Epsilon &&
                    val >= _timePrefaultSecMinValue && val <= wFL.PrereadTime)
                {
                    ExecuteCommand(_waveFaultLocationCommandsCommands.ParamWorkFrameOsillWaweTimePRFChanged_CreateCommand(
                       string.Format(CultureInfo.CurrentCulture, CzgForms.Properties.Resources.CzgWaveFaultLocation_ChangeParamLine, senderName), val));
                }
                else if (row == EmergencyModeTimeRowIndex && Math.Abs(val - wFL.TimeF) > double.Epsilon &&
                         val >= _emergencyModeTimeMinValue && val <= wFL.AfterFaultTime)
                {
                    ExecuteCommand(_waveFaultLocationCommandsCommands.ParamWorkFrameOsillWaweTimeFChanged_CreateCommand(
                       string.Format(CultureInfo.CurrentCulture, CzgForms.Properties.Resources.CzgWaveFaultLocation_ChangeParamLine, senderName),
                       val));
                }
            }
            catch (Exception)
            {
                Log.Info(CultureInfo.CurrentCulture, Resources.OperationWithError, string.Format(CultureInfo.CurrentCulture,
                    CzgForms.Properties.Resources.CzgWaveFaultLocation_ChangeParamLine, senderName));
            }
        }

        //Грид для ВЧ Осциллографии
        public void ChangeHightFreqOscillsCount(string senderName, int row, int val)
        {
            // Only the oscillogram count row is handled here; any other row or an unchanged count
            // returns at once.
            if (CzgConfig.WaveFaultLocationParameters.HFOscillography.QuantityOsc == val || row != OscillsCountRowIndex)
                return;
            try
            {
                ExecuteCommand(_waveFaultLocationCommandsCommands.HightFreqOscillsCountChanged_CreateCommand(
                    string.Format(CultureInfo.CurrentCulture, CzgForms.Properties.Resources.CzgWaveFaultLocation_ChangeParamLine, senderName), val));
            }
            catch (Exception)
            {
                Log.Info(CultureInfo.CurrentCulture, Resources.OperationWithError, string.Format(CultureInfo.CurrentCulture,
                  CzgForms.Properties.Resources.CzgWaveFaultLocation_ChangeParamLine, senderName));
            }
        }

        //Грид ВЧ Осциллографии
        public void ChangeHightFreqOscillPeriodParam(string senderName, int row, double val)
        {
            // Checks only the row and whether the value changed. The range limits live in
            // ValidatingHightFreqOscillPeriodParam, and rows 3 to 5 fall through every branch with
            // no effect.
            try
            {
                WaveFaultLocationModel wFL = CzgConfig.WaveFaultLocationParameters.HFOscillography;

                // Each branch tests the value difference before the row, so a row whose value is
                // unchanged falls through to the next else-if. Those branches then fail on their
                // own row test.
                if (Math.Abs(val - wFL.PrereadTime) > double.Epsilon && row == DurationPrefaultRecSecRowIndex)
                {
                    ExecuteCommand(_waveFaultLocationCommandsCommands.HightFreqOscillPrereadLengthChanged_CreateCommand(
                       string.Format(CultureInfo.CurrentCulture, CzgForms.Properties.Resources.CzgWaveFaultLocation_ChangeParamLine, senderName),
                       val));
                }
                else if (Math.Abs(val - wFL.FaultTime) > double.Epsilon && row == MaximumAccidentTimeSecRowIndex)
                {
                    ExecuteCommand(_waveFaultLocationCommandsCommands.HightFreqOscillFaultLengthChanged_CreateCommand(
                       string.Format(CultureInfo.CurrentCulture, CzgForms.Properties.Resources.CzgWaveFaultLocation_ChangeParamLine, senderName),
                       val));
                }
                else if (Math.Abs(val - wFL.AfterFaultTime) > double.Epsilon && row == DurationAfterFaultRecSecRowIndex)
                {
                    ExecuteCommand(_waveFaultLocationCommandsCommands.HightFreqOscillAfterFaultLengthChanged_CreateCommand(
                      string.Format(CultureInfo.CurrentCulture, CzgForms.Properties.Resources.CzgWaveFaultLocation_ChangeParamLine, senderName),
                      val));
                }
            }
            catch (Exception)
            {
                Log.Info(CultureInfo.CurrentCulture, Resources.OperationWithError, string.Format(CultureInfo.CurrentCulture,
                   CzgForms.Properties.Resources.CzgWaveFaultLocation_ChangeParamLine, senderName));
            }
        }

        //Грид ВЧ Осциллографии
        public string ValidatingHightFreqOscillPeriodParam(int row, double val)
        {
            // Returns a localized error message for the first rule that fails, or an empty string
            // when the value passes. An exception is logged and also yields an empty string, so
            // the value is accepted.
            try
            {
                // Negative values are rejected for every row before any row-specific rule runs.
                if (val < 0)
                    return CzgForms.Properties.Resources.OscillographyView2_dtGrdVwOscillographyParameters_CellValidating_Введенное_значение_имеет_неверный_формат__Введите_неотрицательное_число_;

                if (row == DurationPrefaultRecSecRowIndex)
                {
                    if (val < _durationPrefaultRecSecMinValue || val > _durationPrefaultRecSecMaxValue)
                        return string.Format(CultureInfo.CurrentCulture, CzgForms.Properties.Resources.ValueMustBeInRange, _durationPrefaultRecSecMinValue, _durationPrefaultRecSecMaxValue);

                    // Beyond its fixed limits, the pre-fault record length may not be shorter than
                    // the current TimePRF. The message then shows TimePRF as the new lower bound.
                    // For example, with TimePRF 0.1, a value of 0.08 is rejected even if the fixed
                    // minimum is lower.
                    if (val < CzgConfig.WaveFaultLocationParameters.HFOscillography.TimePRF)
                        return string.Format(CultureInfo.CurrentCulture, CzgForms.Properties.Resources.ValueMustBeInRange, CzgConfig.WaveFaultLocationParameters.HFOscillography.TimePRF, _durationPrefaultRecSecMaxValue);
                }

                if (row == MaximumAccidentTimeSecRowIndex &&
                    (val < _maximumAccidentTimeSecMinValue || val > _maximumAccidentTimeSecMaxValue))
                    return string.Format(CultureInfo.CurrentCulture, CzgForms.Properties.Resources.ValueMustBeInRange, _maximumAccidentTimeSecMinValue, _maximumAccidentTimeSecMaxValue);

                if (row == DurationAfterFaultRecSecRowIndex &&
                    (val < _durationAfterFaultRecSecMinValue || val > _durationAfterFaultRecSecMaxValue))
                {
                    return string.Format(CultureInfo.CurrentCulture, CzgForms.Properties.Resources.ValueMustBeInRange, _durationAfterFaultRecSecMinValue, _durationAfterFaultRecSecMaxValue);
                }

                if (row == OscillsCountRowIndex)
                {
                    int intTemp;

                    // The double is turned back into text and parsed as an int, so a value with a
                    // fraction such as 3.5 fails the parse and is rejected. The expression groups
                    // as !(parsed && intTemp >= min) || intTemp > max. With limits 1 to 10, a
                    // value of 4 passes and 12 is rejected.
                    if (!(int.TryParse(val.ToString(CultureInfo.CurrentCulture), out intTemp) && intTemp >=
                        _countOscillsMinValue) || intTemp > _countOscillsMaxValue)
                    {
                        return string.Format(CultureInfo.CurrentCulture, CzgForms.Properties.Resources.TruncValueMustBeInRange, _countOscillsMinValue, _countOscillsMaxValue);
                    }
                }
            }
            catch (Exception)
            {
                Log.Info(CultureInfo.CurrentCulture, Resources.OperationWithError, string.Format(CultureInfo.CurrentCulture, CzgForms.Properties.Resources.CzgWaveFaultLocation_ChangeParamLine, string.Empty));
            }
            return string.Empty;
        }

        //Грид для HF Осциллографии
        public string ValidatingParamWorkFrameOsillWawe(int row, double val)
        {
            // Mirrors the checks in ChangeParamWorkFrameOsillWawe but returns a message instead of
            // dropping the value. Its upper bounds follow the current PrereadTime and
            // AfterFaultTime, so they move when the period grid changes.
            try
            {
                WaveFaultLocationModel wFL = CzgConfig.WaveFaultLocationParameters.HFOscillography;

                if (row == ModeTimeBeforeAccidentRowIndex &&
                    (val < _timePrefaultSecMinValue || val > wFL.PrereadTime))
                {
                    return string.Format(CultureInfo.CurrentCulture, CzgForms.Properties.Resources.ValueMustBeInRange, _timePrefaultSecMinValue, wFL.PrereadTime);
                }

                if (row == EmergencyModeTimeRowIndex &&
                    (val < _emergencyModeTimeMinValue || val > wFL.AfterFaultTime))
                {
                    return string.Format(CultureInfo.CurrentCulture, CzgForms.Properties.Resources.ValueMustBeInRange, _emergencyModeTimeMinValue, wFL.AfterFaultTime);
                }
            }
            catch (Exception)
            {
                Log.Info(CultureInfo.CurrentCulture, Resources.OperationWithError, string.Format(CultureInfo.CurrentCulture, CzgForms.Properties.Resources.CzgWaveFaultLocation_ChangeParamLine, string.Empty));
            }
            return string.Empty;
        }

        /// <summary>
        /// These Ethernet handlers have no try/catch, so any exception from building or running the
        /// command reaches the caller. The static Equals call compares the current and new values,
        /// and an unchanged address sends no command.
        /// </summary>
        public void ChangeIpAddress(string address, string senderName)
        {
            if (Equals(CurrentLine.EthernetInterface.Address, address))
                return;

            ExecuteCommand(WaveFaultLocationCommands.EthernetInterfaceIpAddress_Changed_CreateCommand(senderName, address, CurrentLine));
        }

        /// <summary>
        /// Same early-return pattern as ChangeIpAddress, for the port of CurrentLine's Ethernet
        /// interface.
        /// </summary>
        public void ChangePort(int port, string senderName)
        {
            if (Equals(CurrentLine.EthernetInterface.Port, port))
                return;

            ExecuteCommand(WaveFaultLocationCommands.EthernetInterfacePort_Changed_CreateCommand(senderName, port, CurrentLine));
        }

        /// <summary>
        /// Same early-return pattern, for the timeout of CurrentLine's Ethernet interface.
        /// </summary>
        public void ChangeTimeOut(int timeOut, string senderName)
        {
            if (Equals(CurrentLine.EthernetInterface.Timeout, timeOut))
                return;

            ExecuteCommand(WaveFaultLocationCommands.EthernetInterfaceTimeOut_Changed_CreateCommand(senderName, timeOut, CurrentLine));
        }

        /// <summary>
        /// Switches the communication interface type of CurrentLine. Unlike the neighbouring
        /// handlers, it uses the instance suite and a fixed resource text.
        /// </summary>
        public void ChangeEthernetInterface(CommunicationInterface interfac)
        {
            if (CurrentLine.EthernetInterface.CommunicationInterface == interfac)
                return;
            ExecuteCommand(_waveFaultLocationCommandsCommands.EtherneInterfaceChanged_CreateCommand(
               CzgForms.Properties.Resources.WaveFaultLocation_ChangeCommunicationInterface, interfac, CurrentLine));
        }

        public void ChangePpsSource(int indexSyncSource)
        {
            // The list index is shifted by one to get the enum value, so index 0 maps to
            // (SyncSourcePps)1. Reordering the combo box or the enum would break this mapping.
            SyncSourcePps source = (SyncSourcePps)(indexSyncSource + 1);

            if (CzgConfig.WaveFaultLocationParameters.SyncSourcePps == source)
                return;
            ExecuteCommand(_waveFaultLocationCommandsCommands.PpsSourceChanged_CreateCommand(
                CzgForms.Properties.Resources.WaveFaultLocation_ChangePpsSource, source));
        }

        /// <summary>
        /// senderName is used as the format string, and the interface name fills its placeholder.
        /// For example, "Address {0}" with the name LAN1 gives "Address LAN1". A row outside
        /// NetWorkInterfaces throws before any check.
        /// </summary>
        public void ChangeIpAddressEthernetInterface(string senderName, int row, string val)
        {
            NetWorkInterface netWorkInterface = CzgConfig.WaveFaultLocationParameters.NetWorkInterfaces[row];

            if (val == netWorkInterface.Address)
                return;
            ExecuteCommand(_waveFaultLocationCommandsCommands.EthernetInterfaceChangeAddress_CreateCommand(
                string.Format(CultureInfo.CurrentCulture, senderName, new object[] { netWorkInterface.Name }), row,
                val));
        }

        /// <summary>
        /// Same pattern as ChangeIpAddressEthernetInterface, for the subnet mask of the interface
        /// at this row.
        /// </summary>
        public void ChangeMaskEthernetInterface(string senderName, int row, string val)
        {
            NetWorkInterface netWorkInterface = CzgConfig.WaveFaultLocationParameters.NetWorkInterfaces[row];

            if (val == netWorkInterface.Mask)
                return;
            ExecuteCommand(_waveFaultLocationCommandsCommands.EthernetInterfaceChangeMask_CreateCommand(
                string.Format(CultureInfo.CurrentCulture, senderName, new object[] { netWorkInterface.Name }), row, val));
        }

        /// <summary>
        /// Same pattern for the gateway, formatted without an explicit culture; that makes no
        /// difference for a string argument.
        /// </summary>
        public void ChangeGateWayEthernetInterface(string senderName, int row, string val)
        {
            NetWorkInterface netWorkInterface = CzgConfig.WaveFaultLocationParameters.NetWorkInterfaces[row];

            if (val == netWorkInterface.Gateway)
                return;
            ExecuteCommand(_waveFaultLocationCommandsCommands.EthernetInterfaceChangeGateWay_CreateCommand(
                string.Format(senderName, (object)netWorkInterface.Name), row, val));
        }

        /// <summary>
        /// Text that is not an integer in the current culture, such as "80a", is ignored silently,
        /// as is a port equal to the stored one.
        /// </summary>
        public void ChangePortEthernetInterface(string senderName, int row, string val)
        {
            NetWorkInterface netWorkInterface = CzgConfig.WaveFaultLocationParameters.NetWorkInterfaces[row];

            int intTemp;
            if (!int.TryParse(val, NumberStyles.Integer, CultureInfo.CurrentCulture, out intTemp))
                return;

            if (intTemp == netWorkInterface.Port)
                return;
            ExecuteCommand(_waveFaultLocationCommandsCommands.EthernetInterfaceChangePort_CreateCommand(
                    string.Format(CultureInfo.CurrentCulture, senderName, new object[] { netWorkInterface.Name }), row, intTemp));
        }

        /// <summary>
        /// The GSM handlers all edit the single GsmInterface object. row is passed to the command
        /// but is not used to pick the interface here.
        /// </summary>
        public void ChangeArnGSMInterface(string senderName, int row, string val)
        {
            GsmInterface netWorkInterface = CzgConfig.WaveFaultLocationParameters.GsmInterface;

            if (val == netWorkInterface.APN)
                return;
            ExecuteCommand(_waveFaultLocationCommandsCommands.GSMInterfaceChangeARN_CreateCommand(
                string.Format(CultureInfo.CurrentCulture, senderName, new object[] { netWorkInterface.Name }), row, val));
        }

        /// <summary>
        /// Same pattern as ChangeArnGSMInterface, for the user name.
        /// </summary>
        public void ChangeUserNameGSMInterface(string senderName, int row, string val)
        {
            GsmInterface netWorkInterface = CzgConfig.WaveFaultLocationParameters.GsmInterface;

            if (val == netWorkInterface.User)
                return;
            ExecuteCommand(_waveFaultLocationCommandsCommands.GSMInterfaceChangeUserName_CreateCommand(
                string.Format(CultureInfo.CurrentCulture, senderName, new object[] { netWorkInterface.Name }), row, val));
        }

        /// <summary>
        /// Same pattern as ChangeArnGSMInterface, for the password value.
        /// </summary>
        public void ChangePasswordGSMInterface(string senderName, int row, string val)
        {
            GsmInterface netWorkInterface = CzgConfig.WaveFaultLocationParameters.GsmInterface;

            if (val == netWorkInterface.Password)
                return;
            ExecuteCommand(_waveFaultLocationCommandsCommands.GSMInterfaceChangePassword_CreateCommand(string.Format(CultureInfo.CurrentCulture, senderName, new object[] { netWorkInterface.Name }), row, val));
        }

        /// <summary>
        /// Parses the port in the current culture; unparsable text or an unchanged port sends no
        /// command.
        /// </summary>
        public void ChangePortGSMInterface(string senderName, int row, string val)
        {
            GsmInterface netWorkInterface = CzgConfig.WaveFaultLocationParameters.GsmInterface;

            int intTemp;
            if (!int.TryParse(val, NumberStyles.Integer, CultureInfo.CurrentCulture, out intTemp))
                return;

            if (intTemp == netWorkInterface.Port)
                return;
            ExecuteCommand(_waveFaultLocationCommandsCommands.GSMInterfaceChangePort_CreateCommand(
                  string.Format(CultureInfo.CurrentCulture, senderName, new object[] { netWorkInterface.Name }), row, intTemp));
        }

        /// <summary>
        /// Uses the serial port at this row, whose name fills the placeholder in senderName. The
        /// speed check reads Serials[row] again, which reaches the same element as czgSerialPort.
        /// </summary>
        public void ChangeSpeedSerialPort(string senderName, int row, int val)
        {
            CzgSerialPort czgSerialPort = CzgConfig.WaveFaultLocationParameters.Serials[row];

            if (val == CzgConfig.WaveFaultLocationParameters.Serials[row].PortSpeed)
                return;
            ExecuteCommand(_waveFaultLocationCommandsCommands.SerialPortChangeSpeed_CreateCommand(
                  string.Format(CultureInfo.CurrentCulture, senderName, czgSerialPort.Name), row, val));
        }

        /// <summary>
        /// Compares the new data-bit value against the port's DataBytes property.
        /// </summary>
        public void ChangeDataBitsSerialPort(string senderName, int row, int val)
        {
            CzgSerialPort czgSerialPort = CzgConfig.WaveFaultLocationParameters.Serials[row];

            if (val == czgSerialPort.DataBytes)
                return;
            ExecuteCommand(_waveFaultLocationCommandsCommands.SerialPortChangeDataBits_CreateCommand(
                  string.Format(CultureInfo.CurrentCulture, senderName, czgSerialPort.Name), row, val));
        }

        /// <summary>
        /// Parity is compared as a string, so the comparison is exact and case-sensitive.
        /// </summary>
        public void ChangeParitySerialPort(string senderName, int row, string val)
        {
            CzgSerialPort czgSerialPort = CzgConfig.WaveFaultLocationParameters.Serials[row];

            if (val == czgSerialPort.Parity)
                return;
            ExecuteCommand(_waveFaultLocationCommandsCommands.SerialPortChangeParity_CreateCommand(
                   string.Format(CultureInfo.CurrentCulture, senderName, czgSerialPort.Name), row, val));
        }

        /// <summary>
        /// Same pattern as the other serial handlers, for the stop-bit value.
        /// </summary>
        public void ChangeStopBitsSerialPort(string senderName, int row, int val)
        {
            CzgSerialPort czgSerialPort = CzgConfig.WaveFaultLocationParameters.Serials[row];

            if (val == czgSerialPort.StopBits)
                return;
            ExecuteCommand(_waveFaultLocationCommandsCommands.SerialPortChangeStopBits_CreateCommand(
                  string.Format(CultureInfo.CurrentCulture, senderName, czgSerialPort.Name), row, val));
        }

        /// <summary>
        /// Applies a new time correction only when it differs from the stored TimeSpan.
        /// </summary>
        public void ChangeSoftwareSyncTimeCorrection(TimeSpan newValue)
        {
            if (newValue == CzgConfig.WaveFaultLocationParameters.SoftTimeSettings.TimeCorrection)
                return;
            ExecuteCommand(_waveFaultLocationCommandsCommands.SyncTimeCorrectionChange_CreateCommand(
                        CzgForms.Properties.Resources.TerminalSettingsView2_ChangeSoftwareSyncTimeCorrection, newValue));
        }

        /// <summary>
        /// Toggles automatic seasonal time only when the flag actually changes.
        /// </summary>
        public void ChangeSoftwareSyncAutomayicSeasonTime(bool newValue)
        {
            if (newValue == CzgConfig.WaveFaultLocationParameters.SoftTimeSettings.AutomaticSeasonTime)
                return;
            ExecuteCommand(_waveFaultLocationCommandsCommands.SyncAutomaticSeasonTimeChange_CreateCommand(
                        CzgForms.Properties.Resources.TerminalSettingsView2_ChangeSoftwareSyncAutomaticSeasonTimeCorrection, newValue));
        }

        /// <summary>
        /// Same pattern as the other CurrentLine Ethernet handlers, but it builds the command from
        /// the instance suite.
        /// </summary>
        public void ChangeAttemptCount(int count, string senderName)
        {
            if (Equals(CurrentLine.EthernetInterface.Attempts, count))
                return;
            ExecuteCommand(_waveFaultLocationCommandsCommands.EthernetInterfaceAttemptCount_Changed_CreateCommand(senderName, count,
                CurrentLine));
        }

        /// <summary>
        /// Starts from the default install path. While that file is missing, it shows a hint and
        /// opens a file dialog, and this repeats until an existing file is chosen or the dialog is
        /// cancelled. On cancel, the last path is returned even though it does not exist. The
        /// chosen path is not stored, so the next call starts again from the default.
        /// </summary>
        public string GetPathSybenorLocator()
        {
            var pathSybenor = Features.DefaultPathx86SybenorLocator;

            DialogResult dialogResult = DialogResult.OK;

            while (!File.Exists(pathSybenor) && dialogResult == DialogResult.OK)
            {
                Common.Common.ShowInfo(CzgForms.Properties.Resources.PathSybenorLocator);
                using (OpenFileDialog fileDialog = new OpenFileDialog())
                {
                    fileDialog.Filter = @"SYBENOR-LOCATOR|SYBENOR-LOCATOR.exe";

                    dialogResult = fileDialog.ShowDialog();

                    if (dialogResult == DialogResult.OK)
                        pathSybenor = fileDialog.FileName;
                }
            }
            return pathSybenor;
        }
    }
}
