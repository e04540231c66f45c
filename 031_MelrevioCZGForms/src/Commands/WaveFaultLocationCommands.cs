/*
 * Builds named ICzgCommand objects that edit the wave fault location settings kept in
 * CzgConfig.WaveFaultLocationParameters: control lines, their signal and analog input choices,
 * high-frequency oscillography timings, communication interfaces and time sync. Each factory
 * method hands a display name and a lambda to CreateCommand. The lambda captures the arguments and
 * reads the current model state only when the command runs. Signal choices are mirrored into the
 * matrix of the wave fault block's output block: column 0 holds the oscillography trigger, and
 * control line i uses column 2i+1 for its VFL start signal and 2i+2 for its RPV signal.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melrevio.CzgServices.TransactionService;
using Melrevio.CZGLib.CZG2.TWFL;
using Melrevio.CZGLib.CZG2.Chains;
using Melrevio.CZGLib.CZG2.Matrix;
using System.Globalization;
using Melrevio.CZGForms.Properties;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Blocks;

namespace Melrevio.CZGForms.Commands
{
    /// <summary>
    /// Класс команд для ПО ОМП.
    /// </summary>
    public class WaveFaultLocationCommands : CzgCommandSuiteBase
    {
        #region Команды для линий управления.


        /// <summary>
        /// Команда добавления линии управления.
        /// </summary>
        public ICzgCommand ParametersLineAdd_CreateCommand()
        {
            // When the command runs, it picks an index, adds a model built against CzgConfig, and
            // only then calls OnParametersLinesAdded, so the notification follows the change to
            // the list.
            return CreateCommand(Resources.CzgWaveFaultLocation_ChangeParamLine_AddControlLine,
                () =>
                {
                    // The new line takes the lowest index no remaining line uses, so indices stay
                    // within 0..n-1.
                    int newIndex = 0;
                    while (CzgConfig.WaveFaultLocationParameters.ParametersLines.Any(l => l.LineIndex == newIndex)) newIndex++;
                    // Example: with lines indexed 0 and 2, the loop stops at 1, so the new line
                    // takes matrix columns 3 and 4, the pair that removing a line with index 1
                    // clears.
                    var line = new ParametersLinesModel(newIndex, CzgConfig);
                    CzgConfig.WaveFaultLocationParameters.ParametersLines.Add(line);
                    CzgConfig.WaveFaultLocationParameters.OnParametersLinesAdded();
                });
        }

        /// <summary>
        /// Команда удаления линии управления.
        /// </summary>
        public ICzgCommand ParametersLineRemove_CreateCommand(ParametersLinesModel item)
        {
            return CreateCommand(Resources.CzgWaveFaultLocation_ChangeParamLine_RemoveControlLine,
                () =>
                {
                    // Removal does not renumber the remaining lines; the matrix columns of the
                    // removed line's signals are cleared below, their usage flags are not.
                    var fhOscillographyBlock = CzgConfig.BlockList.WaveFaultBlock?.OutputBlock;
                    // The matrix is touched only when the wave fault block exists and the client
                    // is a wave fault client; otherwise the line is just taken out of the list.
                    if (fhOscillographyBlock != null && CzgConfig.Client.IsWaveFault)
                    {
                        if (item.StartVFLSelectItemImos != null) CzgConfig.Matrix[item.StartVFLSelectItemImos.Index].GetBlockMatrixValues(fhOscillographyBlock)[2 * item.LineIndex + 1] = false;
                        if (item.SignalRPVSelectItemImos != null) CzgConfig.Matrix[item.SignalRPVSelectItemImos.Index].GetBlockMatrixValues(fhOscillographyBlock)[2 * item.LineIndex + 2] = false;
                    }
                    CzgConfig.WaveFaultLocationParameters.ParametersLines.Remove(item);
                    CzgConfig.WaveFaultLocationParameters.OnParametersLinesRemoved();
                });
        }

        /// <summary>
        /// Сигнализация ошибок ПВ.
        /// </summary>
        public ICzgCommand SignalRPVChanged_CreateCommand(ParametersLinesModel line, string headerName, CzgImos2 imos)
        {
            return CreateCommand(
                string.Format(CultureInfo.CurrentCulture, Resources.CzgWaveFaultLocation_ChangeParamLine, headerName),
                () =>
                {
                    // The old choice is read inside the lambda, so it is the line's state when the
                    // command runs, not when it was created.
                    var oldImos = line.SignalRPVSelectItemImos;
                    var fhOscillographyBlock = CzgConfig.BlockList.WaveFaultBlock?.OutputBlock;


                    if (fhOscillographyBlock != null && CzgConfig.Client.IsWaveFault)
                    {
                        int index = 2 * (line.LineIndex + 1);
                        // The old cell is cleared before the new one is set, so picking the same
                        // signal again leaves the cell true; with no previous choice, the cell of
                        // matrix entry 0 is the one cleared. A null imos leaves the column with no
                        // signal set.
                        CzgConfig.Matrix[oldImos?.Index ?? 0].GetBlockMatrixValues(fhOscillographyBlock)[index] = false;

                        if (imos != null) CzgConfig.Matrix[imos.Index].GetBlockMatrixValues(fhOscillographyBlock)[index] = true;
                    }
                    else if(!CzgConfig.Client.IsWaveFault && line.SignalRPVSelectItemImos != null) line.SignalRPVSelectItemImos.UsedTwflParameters = false;

                    // On a client that is not a wave fault client, the previous signal's
                    // UsedTwflParameters flag was cleared instead of the matrix; on a wave fault
                    // client with no block, neither was touched.
                    line.SignalRPVSelectItemImos = imos;
                    // The display text follows the model, so a null imos gives null text.
                    line.SignalRPVSelectItem = imos?.ToString();

                    // Runs last, after both the selection and its text are stored on the line.
                    CzgConfig.WaveFaultLocationParameters.UpdateImosOscillographyEnabled(false);
                });
        }

        /// <summary>
        /// Сигнализация пуска ВФЛ.
        /// </summary>
        public ICzgCommand StartVFLChanged_CreateCommand(ParametersLinesModel line, string headerName, CzgImos2 imos)
        {
            return CreateCommand(
               string.Format(CultureInfo.CurrentCulture, Resources.CzgWaveFaultLocation_ChangeParamLine, headerName),
               () =>
               {

                   // Same flow as the RPV command, applied to the other column of the line's pair.
                   var oldImos = line.StartVFLSelectItemImos;
                   var fhOscillographyBlock = CzgConfig.BlockList.WaveFaultBlock?.OutputBlock;


                   if (fhOscillographyBlock != null && CzgConfig.Client.IsWaveFault)
                   {
                       int index = 2 * line.LineIndex + 1;
                       CzgConfig.Matrix[oldImos?.Index ?? 0].GetBlockMatrixValues(fhOscillographyBlock)[index] = false;

                       if (imos != null) CzgConfig.Matrix[imos.Index].GetBlockMatrixValues(fhOscillographyBlock)[index] = true;
                   }
                   else if (!CzgConfig.Client.IsWaveFault && line.StartVFLSelectItemImos != null) line.StartVFLSelectItemImos.UsedTwflParameters = false;

                   line.StartVFLSelectItemImos = imos;
                   line.StartVFLSelectItem = imos?.ToString(); ;

                   CzgConfig.WaveFaultLocationParameters.UpdateImosOscillographyEnabled(false);
               });
        }

        /// <summary>
        /// Трехфазный ток.
        /// </summary>
        public ICzgCommand ThreePhaseCurrent_CreateCommand(ParametersLinesModel line, string headerName, CzgChainGroup analogInput)
        {
            return CreateCommand(
                string.Format(CultureInfo.CurrentCulture, Resources.CzgWaveFaultLocation_ChangeParamLine, headerName),
                () =>
                {
                    // Only the chains of the previous group lose UsedTwflParameters. The new
                    // group's chains are not flagged here, and the command ends with
                    // UpdateChainOscillographyEnabled.
                    CzgChainGroup currentAnalogChainGroup = line.ThreePhaseCurrSelectAnalogInp;

                    // A null group or null Chains skips the reset; ToList yields a List so that
                    // ForEach can be used.
                    currentAnalogChainGroup?.Chains?.ToList().ForEach(x => { x.UsedTwflParameters = false; });
                    line.ThreePhaseCurrSelectAnalogInp = analogInput;
                    line.ThreePhaseCurrSelectAnalog = analogInput?.Name;

                    CzgConfig.WaveFaultLocationParameters.UpdateChainOscillographyEnabled();
         
                });
        }

        /// <summary>
        /// Трехфазное напряжение.
        /// </summary>
        public ICzgCommand ThreePhaseVoltage_CreateCommand(ParametersLinesModel line, string headerName, CzgChainGroup analogInput)
        {
            return CreateCommand(
                string.Format(CultureInfo.CurrentCulture, Resources.CzgWaveFaultLocation_ChangeParamLine, headerName),
                () =>
                {
                    // Same steps as the three-phase current command, applied to the voltage
                    // choice.
                    CzgChainGroup currentAnalogChainGroup = line.ThreePhaseVoltSelectAnalogInp;

                    currentAnalogChainGroup?.Chains?.ToList().ForEach(x => { x.UsedTwflParameters = false; });
                    line.ThreePhaseVoltSelectAnalogInp = analogInput;
                    line.ThreePhaseVoltSelectAnalog = analogInput?.Name;

                    CzgConfig.WaveFaultLocationParameters.UpdateChainOscillographyEnabled();
                });
        }

        /// <summary>
        /// Трехфазный разностный ток.
        /// </summary>
        public ICzgCommand ThreePhaseParallelCurrent_CreateCommand(ParametersLinesModel line, string headerName, CzgChainGroup analogInput)
        {
            return CreateCommand(
                string.Format(CultureInfo.CurrentCulture, Resources.CzgWaveFaultLocation_ChangeParamLine, headerName),
                () =>
                {
                    // Same steps again, applied to the parallel current choice.
                    CzgChainGroup allelCurrentAnalogInp = line.ThreePhaseParallCurrentAnalogInp;

                    allelCurrentAnalogInp?.Chains?.ToList().ForEach(x => { x.UsedTwflParameters = false; });
                    line.ThreePhaseParallCurrentAnalogInp = analogInput;
                    line.ThreePhaseParallCurrentAnalog = analogInput?.Name;

                    CzgConfig.WaveFaultLocationParameters.UpdateChainOscillographyEnabled();
                });
        }

        /// <summary>
        /// Полный ток нулевой последовательности
        /// </summary>
        public ICzgCommand ZeroSequenceCurrent_CreateCommand(ParametersLinesModel line, string headerName, CzgChain2 analogInput)
        {
            return CreateCommand(
                string.Format(CultureInfo.CurrentCulture, Resources.CzgWaveFaultLocation_ChangeParamLine, headerName),
                () =>
                {
                    // A single chain rather than a group, so only that one chain's flag is reset.
                    CzgChain2 zeroSequenceAnalogInp = line.ZeroSeqquenceSelectAnalogInp;

                    if (zeroSequenceAnalogInp != null) zeroSequenceAnalogInp.UsedTwflParameters = false;
                    line.ZeroSeqquenceSelectAnalogInp = analogInput;
                    // The text is the one-based index and the name: Index 4 with name N gives "5:
                    // N". A null input yields ": ", because both interpolated parts are null.
                    line.ZeroSeqquenceSelectAnalog = $"{analogInput?.Index + 1}: {analogInput?.Name}";

                    CzgConfig.WaveFaultLocationParameters.UpdateChainOscillographyEnabled();
                });
        }
        #endregion

        #region Входные функции.

        /// <summary>
        /// Уставка.
        /// </summary>
        public static ICzgCommand InpuFunctionSetPointChanged_CreateCommand(ParametersLinesModel item, string headerName, int row, bool val)
        {
            // Static, like the other commands that change only the model passed in; they do not
            // use CzgConfig.
            return CreateCommand(
               string.Format(CultureInfo.CurrentCulture, Resources.CzgWaveFaultLocation_ChangeParamLine, headerName),
               () =>
               {
                   // row is used as given to index the line's InputFunction.
                   item.InputFunction[row].SetPoint = val;
               });
        }

        /// <summary>
        /// Ввод с АРМ.
        /// </summary>
        public static ICzgCommand InpuFunctionEditFromARMChanged_CreateCommand(ParametersLinesModel item, string headerName, int row, bool val)
        {
            return CreateCommand(
              string.Format(CultureInfo.CurrentCulture, Resources.CzgWaveFaultLocation_ChangeParamLine, headerName),
              () =>
              {
                  // Same pattern as the set point command, for the EditFromARMAndTerm flag.
                  item.InputFunction[row].EditFromARMAndTerm = val;
              });
        }
        #endregion

        #region Имя ЛЭП.

        /// <summary>
        /// Имя ЛЭП.
        /// </summary>
        public static ICzgCommand LineNameChanged_CreateCommand(ParametersLinesModel item, string headerName, string val)
        {
            return CreateCommand(
                 string.Format(CultureInfo.CurrentCulture, Resources.CzgWaveFaultLocation_ChangeParamLine, headerName),
                 () =>
                 {
                     // The name is stored exactly as passed in.
                     item.LineName = val;
                 });
        }
        #endregion

        #region Уставки по высокочастотной осциллографии.

        /// <summary>
        /// Drives column 0 of the wave fault block matrix; no control line uses that column,
        /// because line columns start at 1.
        /// </summary>
        public  ICzgCommand OscillographyTriggerSignalChanged_CreateCommand(WaveFaultLocationModel fhOscillography, string headerName, CzgImos2 imos)
        {
            return CreateCommand(
                string.Format(CultureInfo.CurrentCulture, Resources.CzgWaveFaultLocation_ChangeParamLine, headerName),
                () =>
                {
                    // Unlike the per-line commands, there is no block or client check here: the
                    // block is used as found, and imos must not be null because Index and Name are
                    // read from it.
                    var fhOscillographyBlock = CzgConfig.BlockList.WaveFaultBlock?.OutputBlock;
                    var oldImos = fhOscillography.StartSignalOscillSelectImos;
                    // The old cell is cleared before the new one is set, so picking the same
                    // trigger again leaves it true; with no previous trigger, the cell of entry 0
                    // is cleared.
                    CzgConfig.Matrix[oldImos?.Index ?? 0].GetBlockMatrixValues(fhOscillographyBlock)[0] = false;

                    fhOscillography.StartSignalOscillSelectImos = imos;
                    // The text is one-based: Index 0 with name N shows "1: N".
                    fhOscillography.StartSignalOscillSelect = $"{imos.Index + 1}: {imos.Name}";


                    CzgConfig.Matrix[imos.Index].GetBlockMatrixValues(fhOscillographyBlock)[0] = true;
                });
        }

        /// <summary>
        /// The HF oscillography setters store the value as given; only the after-fault setter also
        /// changes a second value.
        /// </summary>
        public  ICzgCommand ParamWorkFrameOsillWaweTimePRFChanged_CreateCommand(string commandName, double val)
        {
            return CreateCommand(commandName, () => CzgConfig.WaveFaultLocationParameters.HFOscillography.TimePRF = val);
        }

        public  ICzgCommand ParamWorkFrameOsillWaweTimeFChanged_CreateCommand(string commandName, double val)
        {
            return CreateCommand(commandName, () => CzgConfig.WaveFaultLocationParameters.HFOscillography.TimeF = val);
        }

        public  ICzgCommand HightFreqOscillsCountChanged_CreateCommand(string commandName, int val)
        {
            return CreateCommand(commandName, () => CzgConfig.WaveFaultLocationParameters.HFOscillography.QuantityOsc = val);
        }

        public  ICzgCommand HightFreqOscillPrereadLengthChanged_CreateCommand(string commandName, double val)
        {
            return CreateCommand(commandName, () => CzgConfig.WaveFaultLocationParameters.HFOscillography.PrereadTime = val);
        }

        public  ICzgCommand HightFreqOscillFaultLengthChanged_CreateCommand(string commandName, double val)
        {
            return CreateCommand(commandName, () => CzgConfig.WaveFaultLocationParameters.HFOscillography.FaultTime = val);
        }

        public  ICzgCommand HightFreqOscillAfterFaultLengthChanged_CreateCommand(string commandName, double val)
        {
            // Setting AfterFaultTime also caps TimeF at the new value: with TimeF 50 and a new
            // after-fault value of 30, TimeF becomes 30; with TimeF 20 it stays 20.
            return CreateCommand(commandName, () => { CzgConfig.WaveFaultLocationParameters.HFOscillography.AfterFaultTime = val;
                // TimeF can only be lowered by this command, never raised.
                if (CzgConfig.WaveFaultLocationParameters.HFOscillography.TimeF > val) CzgConfig.WaveFaultLocationParameters.HFOscillography.TimeF = val; });
        }
        #endregion

        #region Коммуникационный интерфейсы.

        #region Ethernet-интерфейсы.


        /// <summary>
        /// Per-line Ethernet settings live on the line's own EthernetInterface, separate from the
        /// device interfaces in NetWorkInterfaces further down.
        /// </summary>
        public  static ICzgCommand EthernetInterfaceIpAddress_Changed_CreateCommand(string commandName, string val, ParametersLinesModel item)
        {
            return CreateCommand(commandName, () => item.EthernetInterface.Address = val);
        }

        public static ICzgCommand EthernetInterfacePort_Changed_CreateCommand(string commandName, int val, ParametersLinesModel item)
        {
            return CreateCommand(commandName, () => item.EthernetInterface.Port = val);
        }

        public static ICzgCommand EthernetInterfaceTimeOut_Changed_CreateCommand(string commandName, int val, ParametersLinesModel item)
        {
            return CreateCommand(commandName, () => item.EthernetInterface.Timeout = val);
        }

        /// <summary>
        /// row indexes the NetWorkInterfaces collection as given; the address is stored as text,
        /// with no parsing.
        /// </summary>
        public ICzgCommand EthernetInterfaceChangeAddress_CreateCommand(string commandName, int row, string address)
        {
            return CreateCommand(commandName, () => CzgConfig.WaveFaultLocationParameters.NetWorkInterfaces[row].Address = address);
        }

        public ICzgCommand EthernetInterfaceChangeMask_CreateCommand(string commandName, int row, string mask)
        {
            return CreateCommand(commandName, () => CzgConfig.WaveFaultLocationParameters.NetWorkInterfaces[row].Mask = mask);
        }

        public ICzgCommand EthernetInterfaceChangeGateWay_CreateCommand(string commandName, int row, string gateWay)
        {
            return CreateCommand(commandName, () => CzgConfig.WaveFaultLocationParameters.NetWorkInterfaces[row].Gateway = gateWay);
        }

        public ICzgCommand EthernetInterfaceChangePort_CreateCommand(string commandName, int row, int port)
        {
            return CreateCommand(commandName, () => CzgConfig.WaveFaultLocationParameters.NetWorkInterfaces[row].Port = port);
        }
        #endregion

        #region GSM-интерфейс.

        /// <summary>
        /// GSM settings go to the single GsmInterface object of the parameters, not to an entry
        /// picked by row as the Serials commands do.
        /// </summary>
        public ICzgCommand GSMInterfaceChangeARN_CreateCommand(string commandName, int row, string arn)
        {
            return CreateCommand(commandName, () => CzgConfig.WaveFaultLocationParameters.GsmInterface.APN = arn);
        }

        public ICzgCommand GSMInterfaceChangeUserName_CreateCommand(string commandName, int row, string userName)
        {
            return CreateCommand(commandName, () => CzgConfig.WaveFaultLocationParameters.GsmInterface.User = userName);
        }

        public ICzgCommand GSMInterfaceChangePassword_CreateCommand(string commandName, int row, string password)
        {
            return CreateCommand(commandName, () => CzgConfig.WaveFaultLocationParameters.GsmInterface.Password = password);
        }

        public ICzgCommand GSMInterfaceChangePort_CreateCommand(string commandName, int row, int port)
        {
            return CreateCommand(commandName, () =>
            {
                CzgConfig.WaveFaultLocationParameters.GsmInterface.Port = port;
            });
        }
        #endregion

        #region Серийные порты.

        /// <summary>
        /// row picks the serial port in Serials; the port argument is the speed value written to
        /// PortSpeed.
        /// </summary>
        public ICzgCommand SerialPortChangeSpeed_CreateCommand(string commandName, int row, int port)
        {
            return CreateCommand(commandName, () => CzgConfig.WaveFaultLocationParameters.Serials[row].PortSpeed = port);
        }

        /// <summary>
        /// The data bits value is stored in the DataBytes property.
        /// </summary>
        public ICzgCommand SerialPortChangeDataBits_CreateCommand(string commandName, int row, int dataBytes)
        {
            return CreateCommand(commandName, () => CzgConfig.WaveFaultLocationParameters.Serials[row].DataBytes = dataBytes);
        }

        public ICzgCommand SerialPortChangeParity_CreateCommand(string commandName, int row, string parity)
        {
            return CreateCommand(commandName, () => CzgConfig.WaveFaultLocationParameters.Serials[row].Parity = parity);
        }

        public ICzgCommand SerialPortChangeStopBits_CreateCommand(string commandName, int row, int stopBits)
        {
            return CreateCommand(commandName, () => CzgConfig.WaveFaultLocationParameters.Serials[row].StopBits = stopBits);
        }
        #endregion

        #region Синхронизация.

        /// <summary>
        /// The two time values go to SoftTimeSettings, while the PPS source goes straight onto the
        /// parameters.
        /// </summary>
        public ICzgCommand SyncTimeCorrectionChange_CreateCommand(string commandName, TimeSpan newValue)
        {
            return CreateCommand(commandName, () => CzgConfig.WaveFaultLocationParameters.SoftTimeSettings.TimeCorrection = newValue);
        }

        public ICzgCommand SyncAutomaticSeasonTimeChange_CreateCommand(string commandName, bool newValue)
        {
            return CreateCommand(commandName, () => CzgConfig.WaveFaultLocationParameters.SoftTimeSettings.AutomaticSeasonTime = newValue);
        }

        public ICzgCommand PpsSourceChanged_CreateCommand(string commandName, SyncSourcePps ppsSource)
        {
            return CreateCommand(commandName, () => CzgConfig.WaveFaultLocationParameters.SyncSourcePps = ppsSource);
        }
        #endregion

        #endregion

        #region Интерфейсы.

        /// <summary>
        /// Changes which communication interface the given line's EthernetInterface uses;
        /// CurrentLine is the line passed in, not one looked up in CzgConfig.
        /// </summary>
        public ICzgCommand EtherneInterfaceChanged_CreateCommand(string commandName, CommunicationInterface inter, ParametersLinesModel CurrentLine)
        {
            return CreateCommand(commandName, () => CurrentLine.EthernetInterface.CommunicationInterface = inter);
        }

        /// <summary>
        /// Stores the number of attempts on the line's Ethernet link, exactly as given.
        /// </summary>
        public ICzgCommand EthernetInterfaceAttemptCount_Changed_CreateCommand(string commandName, int val,ParametersLinesModel item)
        {
            return CreateCommand(commandName, () => item.EthernetInterface.Attempts = val);
        }
        #endregion
    }
}
