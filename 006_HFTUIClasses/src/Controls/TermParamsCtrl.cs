/*
 * Edits the HF parameter set of one terminal. The HFTerminal constructor stores the terminal and
 * its settings object, and UpdateView copies each setting into its editor. Every user edit runs
 * the same way: start a TransactionServer transaction, write one setting, commit with a resource
 * caption, then notify the subscriber through OnSnapshot. Whenever code sets a value itself, it
 * first unhooks that control's handler and hooks it back afterwards, so loading values does not
 * record a new transaction. Some lists depend on other settings (device numbers on line type, AC
 * parameters on remote device and line type, delay and overlap on each other), so the handlers
 * rebuild those lists inside the open transaction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using HFTransceiverClasses;
using MementoMaster.Classes;
using Telerik.WinControls.UI;
using ToolsAndServices;
using HFTUIClasses.Classes;
using static HFTProtocols.Enums;
using HFTUIClasses.Forms;

namespace HFTUIClasses.Controls
{
    public partial class TermParamsCtrl : UserControl, ITerminal, IUpdatable, IDisposable, IUpdateSubscriber
    {
        #region Тело
        /// <summary>
        /// The terminal's parameter object that every editor reads from and writes to. It is
        /// assigned only by the HFTerminal constructor, so UpdateView and the handlers need that
        /// constructor to have run.
        /// </summary>
        private HFTParamtersSettings settings;

        /// <summary>
        /// Инициализировать интерфейс
        /// </summary>
        private void InitUI()
        {
            #region Общие параметры

            // Each list is cleared before it is filled, so a second InitUI call does not leave
            // duplicate items. Each item's value is the dictionary key, and its text is the
            // display name.
            ddlLineType.Items.Clear();
            SettingsEnums.LineTypeNames.ToList().ForEach(x=>
                                                             {
                                                                 ddlLineType.Items.Add(new RadListDataItem(x.Value,x.Key));
                                                             });
            // Sets the drop-down to the item count times the control height, so every line type
            // shows without a scrollbar.
            ddlLineType.DropDownHeight = ddlLineType.Items.Count*ddlLineType.Height;

            #endregion

            #region Защита

            ddlProtectType.Items.Clear();
            SettingsEnums.ProtectTypeNames.ToList().ForEach(x=>
                                                                {
                                                                    ddlProtectType.Items.Add(new RadListDataItem(x.Value,x.Key));
                                                                });

            ddlRemoteDevice.Items.Clear();
            SettingsEnums.RemoteDeviceCodeNames.ToList().ForEach(x =>
                                                                          {
                                                                              ddlRemoteDevice.Items.Add(new RadListDataItem(x.Value,x.Key));
                                                                          });

            ddlManipulationType.Items.Clear();
            SettingsEnums.ManipulationtypesNames.ToList().ForEach(x=>
                                                   {
                                                       ddlManipulationType.Items.Add(new RadListDataItem(x.Value,x.Key));
                                                   });
            ddlManipulationType.DropDownHeight = ddlManipulationType.Items.Count*ddlManipulationType.Height;
            #endregion

            #region Сигнализация

            ddlWarnBarrier.Items.Clear();
            // Values 0..15 are boxed as byte, so the handler's (byte) unboxing cast on
            // SelectedValue succeeds. An int-boxed value would throw InvalidCastException there.
            Enumerable.Range(0,16).ToList().ForEach(x =>
                                                            {
                                                                ddlWarnBarrier.Items.Add(new RadListDataItem(x.ToString(), (byte)x));
                                                            });
            ddlWarnTMan.Items.Clear();
            // Same byte boxing, here for 0..99.
            Enumerable.Range(0, 100).ToList().ForEach(x =>
                                                   {
                                                       ddlWarnTMan.Items.Add(new RadListDataItem(x.ToString(), (byte)x));
                                                   });
            #endregion

            #region Параметры АС

            // Both AC lists are filled again by UpdateACParams with their keys cast to byte, and
            // those later items are the ones the AC handlers unbox.
            ddlAC2Param.Items.Clear();
            SettingsEnums.AC2ParamValuesNames.ToList().ForEach(x => 
                    {
                        ddlAC2Param.Items.Add(new RadListDataItem(x.Value, x.Key));
                    });
            ddlAC3Param.Items.Clear();
            SettingsEnums.AC3ParamValuesNames.ToList().ForEach(x =>
            {
                ddlAC3Param.Items.Add(new RadListDataItem(x.Value, x.Key));
            });
            #endregion
  
            #region Настройки

            ddlAttHigh.Items.Clear();
            // The text is x*6 and the stored value is the step index. For example, picking "18"
            // stores 3. The five entries read 0, 6, 12, 18, 24.
            ddlAttHigh.Items.AddRange(Enumerable.Range(0, 5).Select(x => new RadListDataItem((x*6).ToString(), (byte)x)));
            ddlAttHigh.DropDownHeight = ddlAttHigh.Items.Count*ddlAttHigh.Height;
            
            ddlAttLow.Items.Clear();
            // Eleven entries, 0..10, where the text and the stored byte are the same.
            ddlAttLow.Items.AddRange(Enumerable.Range(0, 11).Select(x => new RadListDataItem(x.ToString(), (byte)x)));

            ddlLevelUout.Items.Clear();
            // Range(-16, 33) gives -16..16 inclusive. The values are boxed as sbyte to match the
            // (sbyte) cast in ddlLevelUout_SelectedValueChanged.
            ddlLevelUout.Items.AddRange(Enumerable.Range(-16, 33).Select(x=>new RadListDataItem(x.ToString(),(sbyte)x)));

            #endregion
        }

        /// <summary>
        /// Builds the controls and then fills the fixed lists. InitUI must come after
        /// InitializeComponent because it works on the drop-downs that InitializeComponent creates.
        /// </summary>
        public TermParamsCtrl()
        {
            InitializeComponent();
            InitUI();
        }

        /// <summary>
        /// Chains to the parameterless constructor first, so the lists already hold items when
        /// UpdateView selects values in them.
        /// </summary>
        public TermParamsCtrl(HFTTerminal terminal):this()
        {
            Terminal = terminal;
            // Must be assigned before UpdateView, which reads both settings and Terminal.
            settings = Terminal.DataModel.Settings.HftParameters;
            UpdateView();
        }

        /// <summary>
        /// Called by OnSnapshot after each committed user edit, except after the two correction
        /// dialogs. It can stay null.
        /// </summary>
        public UpdateDelegate UpdateSubscriberHandler { get; set; }

        public HFTTerminal Terminal { get; private set; }  

        #region Обновление представления

        /// <summary>
        /// Pushes every setting into its editor and then enables or disables groups by role and
        /// work mode. Rebuilding lists that depend on other settings goes through
        /// UpdateDeviceNumber, UpdateLineDelay and UpdateACParams.
        /// </summary>
        public void UpdateView()
        {
            // The designer limits this NumericUpDown to 17..999. NumericUpDown throws
            // ArgumentOutOfRangeException for a value outside Minimum..Maximum.
            udCentralFreq.Value = settings.CenteralFrequency;
            cbTimeSync.CheckStateChanged -= new EventHandler(TimeSync_CheckStateChanged);
            cbTimeSync.IsChecked = settings.ClockHFSynchronization;
            cbTimeSync.CheckStateChanged += new EventHandler(TimeSync_CheckStateChanged);

            // Runs before the line type is selected. The device list is built from
            // settings.LineType directly, not from the control.
            UpdateDeviceNumber();

            ddlLineType.SelectedValueChanged -= new EventHandler(ddlLineType_SelectedValueChanged);
            ddlLineType.SelectedValue = settings.LineType;
            ddlLineType.SelectedValueChanged += new EventHandler(ddlLineType_SelectedValueChanged);

            

            #region Защита

            ddlProtectType.SelectedValueChanged -= new EventHandler(ddlProtectType_SelectedValueChanged);
            ddlProtectType.SelectedValue = settings.ProtectionType;
            ddlProtectType.SelectedValueChanged += new EventHandler(ddlProtectType_SelectedValueChanged);

            ddlRemoteDevice.SelectedValueChanged -= new EventHandler(ddlRemoteDevice_SelectedValueChanged);
            ddlRemoteDevice.SelectedValue = settings.RemoteDevice;
            ddlRemoteDevice.SelectedValueChanged += new EventHandler(ddlRemoteDevice_SelectedValueChanged);

            // Rebuilds both the delay and overlap lists, because each list's range depends on the
            // other setting.
            UpdateLineDelay();

            ddlManipulationType.SelectedValueChanged -= new EventHandler(ddlManipulationType_SelectedValueChanged);
            ddlManipulationType.SelectedValue = settings.ManipulationType;
            ddlManipulationType.SelectedValueChanged += new EventHandler(ddlManipulationType_SelectedValueChanged);

            #endregion

            #region Сигнализация

            ddlWarnBarrier.SelectedValueChanged -= new EventHandler(ddlWarnBarrier_SelectedValueChanged);
            ddlWarnBarrier.SelectedValue = settings.ACWarningLevel;
            ddlWarnBarrier.SelectedValueChanged += new EventHandler(ddlWarnBarrier_SelectedValueChanged);

            cbWarnRZ.CheckStateChanged -= new EventHandler(cbWarnRZ_CheckStateChanged);
            cbWarnRZ.Checked = settings.ProtectionSignalsWarning;
            cbWarnRZ.CheckStateChanged += new EventHandler(cbWarnRZ_CheckStateChanged);

            ddlWarnTMan.SelectedValueChanged -= new EventHandler(ddlWarnTMan_SelectedValueChanged);
            ddlWarnTMan.SelectedValue = settings.AllowedTimeWithoutManipulation;
            ddlWarnTMan.SelectedValueChanged += new EventHandler(ddlWarnTMan_SelectedValueChanged);
            #endregion

            #region АС

            // Rebuilds the AC lists and their visibility from the current remote device and line
            // type.
            UpdateACParams();

            #endregion

            #region Настройки

            ddlAttHigh.SelectedValueChanged -= new EventHandler(ddlAttHigh_SelectedValueChanged);
            ddlAttHigh.SelectedValue = settings.CoarseStepSensivity;
            ddlAttHigh.SelectedValueChanged += new EventHandler(ddlAttHigh_SelectedValueChanged);

            ddlAttLow.SelectedValueChanged -= new EventHandler(ddlAttLow_SelectedValueChanged);
            ddlAttLow.SelectedValue = settings.SmoothStepSensivity;
            ddlAttLow.SelectedValueChanged += new EventHandler(ddlAttLow_SelectedValueChanged);

            ddlLevelUout.SelectedValueChanged -= new EventHandler(ddlLevelUout_SelectedValueChanged);
            ddlLevelUout.SelectedValue = settings.AdjustOutputVoltage;
            ddlLevelUout.SelectedValueChanged += new EventHandler(ddlLevelUout_SelectedValueChanged);

            #endregion

            #region Ограничения на интерфейс

            // When offline, the control is always enabled. When online, it needs the admin or
            // relay_engineer role and the TestTransmitter or Disabled work mode. A disabled parent
            // disables all its groups, so the group flags below can only narrow this further.
            Enabled = (new List<UserRoles> { UserRoles.admin, UserRoles.relay_engineer }.Contains(Terminal.AutorizedRole) &&
                       new List<StateEnums.WorkModeTypes> { StateEnums.WorkModeTypes.TestTransmitter, StateEnums.WorkModeTypes.Disabled }.Contains(Terminal.States.WorkMode)) || Terminal.IsOffline;
            // Common, protection, signalling and AC groups are editable only in Disabled mode or
            // offline. For example, a relay_engineer in TestTransmitter sees these four greyed
            // out.
            gbProtect.Enabled = gbCommonParams.Enabled = 
                gbSignalization.Enabled = gbACParams.Enabled = (Terminal.States.WorkMode == StateEnums.WorkModeTypes.Disabled) || Terminal.IsOffline;
            // Settings stay editable in both Disabled and TestTransmitter modes.
            gbSettings.Enabled = (Terminal.States.WorkMode == StateEnums.WorkModeTypes.Disabled || Terminal.States.WorkMode == StateEnums.WorkModeTypes.TestTransmitter) || Terminal.IsOffline;
            // The correction buttons are usable only in TestTransmitter mode or offline.
            gbCorrection.Enabled = (Terminal.States.WorkMode == StateEnums.WorkModeTypes.TestTransmitter) || Terminal.IsOffline;
            #endregion
        }

        /// <summary>
        /// Обновить параметры задержки/перекрытия линии
        /// </summary>
        private void UpdateLineDelay()
        {
            // Both handlers are detached before the lists are cleared. Clearing and refilling
            // change the selection and would otherwise start transactions from inside this
            // rebuild.
            ddlTDelay.SelectedValueChanged -= new EventHandler(ddlTDelay_SelectedValueChanged);
            ddlTImp.SelectedValueChanged -= new EventHandler(ddlTImp_SelectedValueChanged);

            ddlTDelay.Items.Clear();
            ddlTImp.Items.Clear();
            // Candidate values are the even numbers 0, 2, ..., 36 (19 values).
            IEnumerable<int> values = Enumerable.Range(0, 19).Select(x => x * 2);
            foreach (var i in values)
            {
                // Delay may not exceed overlap, and overlap may not be below delay. For example,
                // with LineDelay 6 and ImpulseOverlap 10, the delay list is 0..10 (6 items) and
                // the overlap list is 6..36 (16 items).
                if (i <= settings.ImpulseOverlap)
                {
                    ddlTDelay.Items.Add(new RadListDataItem(i.ToString(), (byte)i));
                }

                if (i >= settings.LineDelay)
                {
                    ddlTImp.Items.Add(new RadListDataItem(i.ToString(), (byte)i));
                }
            }

            // Both current values lie in their own lists whenever LineDelay is at most
            // ImpulseOverlap and both are even numbers up to 36.
            ddlTDelay.SelectedValue = settings.LineDelay;
            ddlTImp.SelectedValue = settings.ImpulseOverlap;
            ddlTDelay.SelectedValueChanged += new EventHandler(ddlTDelay_SelectedValueChanged);
            ddlTImp.SelectedValueChanged += new EventHandler(ddlTImp_SelectedValueChanged);
            // Only the delay list is sized to its item count. The overlap list keeps the
            // designer's 10-item default.
            ddlTDelay.DropDownHeight = ddlTDelay.Items.Count * ddlTDelay.Height;
        }

        /// <summary>
        /// Обновить выбор доступных номеров устройств
        /// </summary>
        private void UpdateDeviceNumber()
        {
            // Unhooked during the rebuild so that clearing and reselecting do not write
            // DeviceNumber back.
            ddlDevNum.SelectedValueChanged -= new EventHandler(ddlDevNum_SelectedValueChanged);
            ddlDevNum.Items.Clear();
            // ddlDevNum_SelectedValueChanged unboxes SelectedValue as byte, so these items work
            // only if the codes are byte values.
            foreach (var i in SettingsEnums.GetAC1ParamDevNumCodes(settings.LineType))
                ddlDevNum.Items.Add(new RadListDataItem(i.ToString(), i));

            ddlDevNum.SelectedValue = settings.DeviceNumber;
            ddlDevNum.DropDownHeight = ddlDevNum.Items.Count * ddlDevNum.Height;
            ddlDevNum.SelectedValueChanged += new EventHandler(ddlDevNum_SelectedValueChanged);            
        }
        #endregion

        #region Освобождение ресурсов

        /// <summary>
        /// Forwards to Component.Dispose, which calls the designer's Dispose(true) to release
        /// components.
        /// </summary>
        public new void Dispose()
        {
            base.Dispose();
        }
        #endregion

        #region Реализация IUpdateSubscriber
        /// <summary>
        /// Первый снимок сделан, теперь обновляем параметры из модели
        /// </summary>
        private void OnSnapshot()
        {
            // Null check because no subscriber may be attached.
            if(UpdateSubscriberHandler!=null)
                UpdateSubscriberHandler();
        }

        #region Реакция на действие пользователя
        #region Общие параметры
        private void TimeSync_CheckStateChanged(object sender, EventArgs e)
        {
            // Every handler follows this pattern: begin a transaction, write the setting, commit
            // with a caption from resources, then notify.
            TransactionServer.StartTransaction(false);
            settings.ClockHFSynchronization = cbTimeSync.IsChecked;
            TransactionServer.Commit(Properties.Resources.HTFMonitor_ClockSyncByHF);
            OnSnapshot();
        }

        private void ddlDevNum_SelectedValueChanged(object sender, EventArgs e)
        {
            TransactionServer.StartTransaction(false);
            settings.DeviceNumber = (byte) ddlDevNum.SelectedValue;
            TransactionServer.Commit(Properties.Resources.HFTMonitor_ChangingDeviceNumber);
            OnSnapshot();
        }

        private void udCentralFreq_ValueChanged(object sender, EventArgs e)
        {
            TransactionServer.StartTransaction(false);
            // The decimal value is truncated to ushort. The designer's 17..999 range keeps it
            // within ushort.
            settings.CenteralFrequency = (ushort)udCentralFreq.Value;
            TransactionServer.Commit(Properties.Resources.HFTMonitor_ChangingDeviceNumber);
            OnSnapshot();
        }

        private void ddlLineType_SelectedValueChanged(object sender, EventArgs e)
        {
            TransactionServer.StartTransaction(false);
            // The line type is stored first, because both rebuilds below read settings.LineType.
            // Doing them before Commit keeps every change in one transaction.
            settings.LineType = (SettingsEnums.LineTypes) ddlLineType.SelectedValue;
            UpdateDeviceNumber(); //должны обновлять номер устройства
            UpdateACParams();
            TransactionServer.Commit(Properties.Resources.HFTMonitor_ChangingLineType);
            OnSnapshot();
        }

        #endregion
        #region Защита
        private void ddlProtectType_SelectedValueChanged(object sender, EventArgs e)
        {
            TransactionServer.StartTransaction(false);
            settings.ProtectionType = (SettingsEnums.ProtectTypes)ddlProtectType.SelectedValue;
            TransactionServer.Commit(Properties.Resources.HFTMonitor_ChangingProtectionType);
            OnSnapshot();
        }

        private void ddlRemoteDevice_SelectedValueChanged(object sender, EventArgs e)
        {
            TransactionServer.StartTransaction(false);
            // Rebuilding the AC parameters is needed because their visibility and AC1 values
            // depend on the remote device.
            settings.RemoteDevice = (SettingsEnums.RemoteDeviceCodes)ddlRemoteDevice.SelectedValue;
            UpdateACParams();
            TransactionServer.Commit(Properties.Resources.HFTMonitor_ChangingRemoteMachine);
            OnSnapshot();
        }

        private void ddlTImp_SelectedValueChanged(object sender, EventArgs e)
        {
            TransactionServer.StartTransaction(false);
            // Storing the overlap first makes UpdateLineDelay cap the delay list at the new value.
            settings.ImpulseOverlap = (byte)ddlTImp.SelectedValue;
            UpdateLineDelay();
            TransactionServer.Commit(Properties.Resources.HFTMonitor_ChangingPulseOverlap);
            OnSnapshot();
        }

        private void ddlTDelay_SelectedValueChanged(object sender, EventArgs e)
        {
            TransactionServer.StartTransaction(false);
            // The new delay sets the lower bound of the overlap list that UpdateLineDelay builds.
            settings.LineDelay = (byte)ddlTDelay.SelectedValue;
            UpdateLineDelay();
            TransactionServer.Commit(Properties.Resources.HFTMonitor_ChangingLineDelay);
            OnSnapshot();
        }
        #endregion
        #region Сигнализация

        private void ddlWarnBarrier_SelectedValueChanged(object sender, EventArgs e)
        {
            TransactionServer.StartTransaction(false);
            settings.ACWarningLevel = (byte)ddlWarnBarrier.SelectedValue;
            TransactionServer.Commit("");
            OnSnapshot();
        }

        private void cbWarnRZ_CheckStateChanged(object sender, EventArgs e)
        {
            TransactionServer.StartTransaction(false);
            settings.ProtectionSignalsWarning = cbWarnRZ.IsChecked;
            TransactionServer.Commit("");
            OnSnapshot();
        }

        private void ddlWarnTMan_SelectedValueChanged(object sender, EventArgs e)
        {
            TransactionServer.StartTransaction(false);
            settings.AllowedTimeWithoutManipulation = (byte)ddlWarnTMan.SelectedValue;
            TransactionServer.Commit("");
            OnSnapshot();
        }
        #endregion
        #region АС

        /// <summary>
        /// Sets visibility of the AC groups and rebuilds the three AC lists from
        /// settings.RemoteDevice and settings.LineType, with handlers detached during each rebuild.
        /// </summary>
        private void UpdateACParams()
        {
            gbACParams.Visible = settings.RemoteDevice != SettingsEnums.RemoteDeviceCodes.Code_0x00;
            // An empty list hides the AC1 group, and its drop-down is then left unchanged.
            List<byte> values = SettingsEnums.GetAC1ParamValues(settings.RemoteDevice,settings.LineType);
            gbAC1Param.Visible = values.Any();
            if(values.Any())
            {
                // The caption is looked up with the value list itself as the key.
                lblACParam1.Text = SettingsEnums.AC1ParamNames[values];
                ddlAC1Param.SelectedValueChanged -= new EventHandler(ddlAC1Param_SelectedValueChanged);
                ddlAC1Param.Items.Clear();
                values.ForEach(x => ddlAC1Param.Items.Add(new RadListDataItem(x.ToString(), x)));
                ddlAC1Param.SelectedValue = settings.ParameterAC1;
                ddlAC1Param.SelectedValueChanged += new EventHandler(ddlAC1Param_SelectedValueChanged); 
            }

            // This later assignment decides the final visibility: the AC block is hidden for
            // Code_0x00 and Code_0x04.
            gbACParams.Visible = settings.RemoteDevice != SettingsEnums.RemoteDeviceCodes.Code_0x04 &&
                                 settings.RemoteDevice != SettingsEnums.RemoteDeviceCodes.Code_0x00;
            // The AC2 row is shown only for remote device Code_0x05. AC3's row visibility is not
            // changed here.
            gbAC2Param.Visible = settings.RemoteDevice == SettingsEnums.RemoteDeviceCodes.Code_0x05;            
            ddlAC2Param.SelectedValueChanged -= new EventHandler(ddlAC2Param_SelectedValueChanged);
            ddlAC2Param.Items.Clear();
            // Keys are cast to byte so that ddlAC2Param_SelectedValueChanged can unbox them as
            // byte.
            SettingsEnums.AC2ParamValuesNames.ToList().ForEach(x => ddlAC2Param.Items.Add(new RadListDataItem(x.Value, (byte)x.Key)));
            ddlAC2Param.SelectedValue = settings.ParameterAC2;
            ddlAC2Param.SelectedValueChanged += new EventHandler(ddlAC2Param_SelectedValueChanged);

            ddlAC3Param.SelectedValueChanged-= new EventHandler(ddlAC3Param_SelectedValueChanged);
            ddlAC3Param.Items.Clear();
            // Byte keys again, matching the unboxing in ddlAC3Param_SelectedValueChanged.
            SettingsEnums.AC3ParamValuesNames.ToList().ForEach(x => ddlAC3Param.Items.Add(new RadListDataItem(x.Value, (byte)x.Key)));
            ddlAC3Param.SelectedValue = settings.ParameterAC3;
            ddlAC3Param.SelectedValueChanged+= new EventHandler(ddlAC3Param_SelectedValueChanged);
        }

        private void ddlAC1Param_SelectedValueChanged(object sender, EventArgs e)
        {
            TransactionServer.StartTransaction(false);
            settings.ParameterAC1 = (byte)ddlAC1Param.SelectedValue;
            TransactionServer.Commit("");
            OnSnapshot(); 
        }

        private void ddlAC3Param_SelectedValueChanged(object sender, EventArgs e)
        {
            TransactionServer.StartTransaction(false);
            settings.ParameterAC3 = (byte)ddlAC3Param.SelectedValue;
            TransactionServer.Commit("");
            OnSnapshot();
        }

        private void ddlAC2Param_SelectedValueChanged(object sender, EventArgs e)
        {
            TransactionServer.StartTransaction(false);
            settings.ParameterAC2 = (byte)ddlAC2Param.SelectedValue;
            TransactionServer.Commit("");
            OnSnapshot();            
        }
        #endregion

        #region Настройки

        private void ddlAttHigh_SelectedValueChanged(object sender, EventArgs e)
        {
            TransactionServer.StartTransaction(false);
            // Stores the step index 0..4, not the number shown in the list.
            settings.CoarseStepSensivity = (byte)ddlAttHigh.SelectedValue;
            TransactionServer.Commit("");
            OnSnapshot();               
        }

        private void ddlAttLow_SelectedValueChanged(object sender, EventArgs e)
        {
            TransactionServer.StartTransaction(false);
            settings.SmoothStepSensivity = (byte)ddlAttLow.SelectedValue;
            TransactionServer.Commit("");
            OnSnapshot();                      
        }

        private void ddlLevelUout_SelectedValueChanged(object sender, EventArgs e)
        {
            TransactionServer.StartTransaction(false);
            // Values range from -16 to 16, so sbyte holds them without loss.
            settings.AdjustOutputVoltage = (sbyte)ddlLevelUout.SelectedValue;
            TransactionServer.Commit("");
            OnSnapshot();                         
        }

        /// <summary>
        /// Корректировка выходного напряжения.
        /// </summary>
        private void btnVoltageCorrection_Click(object sender, EventArgs e)
        {
            // The dialog gets the current voltage correction as its starting value. The using
            // block disposes it on both the OK and cancel paths.
            using(var dialog = new CorrectionDialog(CorrectionMeasures.Voltage, settings.CorrectOutputVoltage))
            {
                // Cancelling returns before any transaction starts, so nothing is written or
                // recorded.
                if(dialog.ShowDialog() != DialogResult.OK)
                    return; 
                TransactionServer.StartTransaction(false);
                settings.CorrectOutputVoltage = dialog.Value;
                TransactionServer.Commit("");               
            }
        }

        private void btnCurrentCorretion_Click(object sender, EventArgs e)
        {
            // Same flow as voltage correction, for the current value. Neither correction handler
            // calls OnSnapshot.
            using(var dialog = new CorrectionDialog(CorrectionMeasures.Current,settings.CorrectOutputCurrent))
            {
                if(dialog.ShowDialog()!=DialogResult.OK) return;
                TransactionServer.StartTransaction(false);
                settings.CorrectOutputCurrent = dialog.Value;
                TransactionServer.Commit("");                 
            }
        }

       #endregion
        
        private void ddlManipulationType_SelectedValueChanged(object sender, EventArgs e)
        {
            TransactionServer.StartTransaction(false);
            // The stored value is unboxed as byte, so the items from ManipulationtypesNames must
            // carry byte keys.
            settings.ManipulationType = (byte)ddlManipulationType.SelectedValue;
            TransactionServer.Commit(Properties.Resources.ManipulationTypeChanging);
            OnSnapshot();
        }

        #endregion
        #endregion
        #region Компонент дизайнера
        /// <summary>
        /// The title text is read from the localized resources each time it is accessed.
        /// </summary>
        public static string Title { get { return Properties.Resources.HFTMonitor_Options; } }
        #endregion
        #endregion
    }
}
