/*
 * Models one E1 terminal: the constructor creates the data readers, a GIN manager, an oscillogram
 * manager and an E1 registrator, and starts in Init mode. As file tasks finish, Handle records
 * that the configuration file has arrived. Once the awaited files are in, it either parses the
 * configuration (task id 1) or reloads the register file (task id 1004). Parsing builds E1Dev from
 * the local file, starts GIN reads for transformation coefficients and LED colours in online
 * JSClient sessions, then sets Mode to Ready. Those coefficients feed the scaling helpers, and
 * WriteSettings packs changed settings into bytes sent out through an event.
 */
using static Melrevio.ARMLib.GinDataManager.VariableInfo;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Melrevio.Common;
using Melrevio.IEC103.IO.Iec60870Part5.Protocol103;
using Melrevio.ARMLib.FileManager;
using Melrevio.ARMLib.Terminals.TerminalE3;
using Melrevio.ARMLib.OscillFS;
using Melrevio.DcfParser;
using Melrevio.ARMLib.Terminals;
using Melrevio.CZGLib.CZG;
using Melrevio.ARMLib.GinDataManager;


namespace Melrevio.ARMLib
{
    public class TerminalE1 : BaseTerminal
    {
        /// <summary>
        /// Set by HandleLedColors from the first typed value of the reply; stays null until that
        /// reply arrives, or if the value is not a bool array.
        /// </summary>
        public bool[] LedColors;

        /// <summary>
        /// Parsed device description; null until InternalAfterLoadConfig succeeds, and the scaling
        /// helpers and WriteSettings use it without a null check.
        /// </summary>
        public E1Device E1Dev;

        public GinDataManager.GinDataReader GINDataReader { get; private set; }

        public FunInfDataReader FunInfDataReader { get; private set; }

        public GeneralInterrogationReader GIReader { get; private set; }

        public IedDataReader IedReader { get; private set; }

        public GinsManager GinsManager { get; private set; }


        public OscillogramManagerE1 OscillogramManager { get; private set; }

        public List<Melrevio.ARM.Registrator.RegEvent> Events

        {
            get;

            set;

        }

        /// <summary>
        /// Entries are read in pairs: index 2k holds the primary and 2k+1 the secondary coefficient
        /// of the k-th KT channel. InitializeKT seeds 1 per KT item, so entries never read from the
        /// device scale by 1.
        /// </summary>
        public List<double> TransformationCoefficients { get; set; }

        /// <summary>
        /// Plain string concatenation, so no separator is inserted between the terminal directory
        /// and the register file name.
        /// </summary>
        public string FullLocalRegName
        {
            get
            {
                return FullTerminalDir + Melrevio.Common.BE2704Events.RegFileName;
            }
        }

        public event WriteSettingEventHandler WriteSettingHandler = null;
        public event RefreshEventsHandler RefreshEventsHandler = null;


        public event EventHandler WriteSettingCompleteHandler = null;

        public event EventHandler RefreshBE2704EventsHandler = null;

        /// <summary>
        /// Passes this terminal to every reader and manager, starts in Init mode with writes
        /// enabled, and installs the E1 registrator that Handle and InternalAfterLoadConfig cast
        /// back to RegistratorE1.
        /// </summary>
        public TerminalE1(TCPConnection connection, TerminalHostApp hostapp, CzgConfigLanguage language) :
            base(connection, hostapp, language)
        {
            Events = new List<Melrevio.ARM.Registrator.RegEvent>();
            GINDataReader = new GinDataManager.GinDataReader(this);
            FunInfDataReader = new FunInfDataReader(this);
            GIReader = new GeneralInterrogationReader(this);
            IedReader = new IedDataReader(this);
            Mode = TerminalMode.Init;
            GinsManager = new GinsManager(this);
            OscillogramManager = new OscillogramManagerE1(this);
            WriteEnabled = true;
            TransformationCoefficients = new List<double>();
            Registrator = new Melrevio.ARMLib.Registrator.RegistratorE1();
        }


        /// <summary>
        /// Current is a flag set of received files; a completed task whose source is the
        /// configuration file adds DcfFile. Follow-up work runs only when Current equals
        /// WaitObjects exactly. Example: if WaitObjects is just DcfFile, the configuration task
        /// finishing with id 1 triggers parsing.
        /// </summary>
        public override void Handle(object filetask_)
        {
            FileTask filetask = filetask_ as FileTask;
            if (filetask == null)
                return;

            if (filetask.State == FileState.Done)
            {
                if (filetask.SourceFileName ==
                    TerminalInfo.CZG_NAME_)
                    Current |=
                        WaitFiles.DcfFile;
            }

            if (Current == WaitObjects)
            {
                // The task id picks the follow-up: 1 parses the configuration, 1004 reloads the
                // register file and raises RefreshBE2704EventsHandler with null arguments.
                if ((decimal)filetask.SysTaskID == 1)
                    InternalAfterLoadConfig(
                        new AfterLoadConfigHandlerEventArgs());
                else if ((decimal)filetask.SysTaskID == 1004)
                {
                    (Registrator as Melrevio.ARMLib.Registrator.RegistratorE1).UpdateReg(FullLocalRegName);
                    if (RefreshBE2704EventsHandler != null) RefreshBE2704EventsHandler(this, null);
                }
                // Reset even when neither task id matched, so the collected flags are discarded
                // and the next batch starts from None.
                Current = WaitFiles.None;
            }
        }

        public override string ConfigFileName { get; set; }

        /// <summary>
        /// Parses the local configuration file into E1Dev and refreshes the registrator from the
        /// register file. Any failure is logged and rethrown as ARMException, so
        /// OnAfterLoadConfigEventHandler is raised and Mode becomes Ready only on success.
        /// </summary>
        internal override void InternalAfterLoadConfig(AfterLoadConfigHandlerEventArgs e)
        {
#pragma warning disable 612,618
            Debug.DebugManager.AppendDebugMessageWithLevel(Melrevio.Common.Properties.Resources.Melrevio_ARM_ConfigLoading,
                                                  Melrevio.ARMLib.Debug.DebugLevel.ConfigMessage);
            try
            {
                // FileMode.Open throws when the local configuration file is absent, which lands in
                // the catch below.
                using (var stream = new System.IO.FileStream(FullLocalConfigName, System.IO.FileMode.Open))
                {
                    E1Dev = E1Device.CreateDeviceFromDcf(stream);
                    // Coefficient and LED-colour reads start only for online JSClient sessions; in
                    // every other case TransformationCoefficients keeps its previous contents.
                    if (WorkMode == TerminalWorkMode.Online &&
                        HostApp == TerminalHostApp.JSClient)
                    {
                        InitializeKT();
                        InitializeLedColors();
                    }
                }
                Debug.DebugManager.AppendDebugMessageWithLevel(
                    Melrevio.Common.Properties.Resources.Melrevio_ARM_ConfigLoadSuccess, Melrevio.ARMLib.Debug.DebugLevel.ConfigMessage);
                ((Melrevio.ARMLib.Registrator.RegistratorE1)Registrator).UpdateReg(FullLocalRegName);
            }

            catch (Exception ex)
            {
                Debug.DebugManager.AppendDebugMessageWithLevel(
                    Melrevio.Common.Properties.Resources.Melrevio_ARM_ConfigLoadError, ex, Melrevio.ARMLib.Debug.DebugLevel.ConfigMessage);
                throw new ARMException(
                    Melrevio.Common.Properties.Resources.Melrevio_ARM_ConfigLoadError, ex);
            }
            OnAfterLoadConfigEventHandler(e);


            Mode = TerminalMode.Ready;
#pragma warning restore 612,618
        }

        /// <summary>
        /// Equal when terminal id, connection (compared with ==) and configuration name (compared
        /// ordinally) all match.
        /// </summary>
        public override bool Equals(object obj)
        {
            var term = obj as TerminalE1;
            return term != null &&
                   (term.TerminalInfo.TERM_ID_ == TerminalInfo.TERM_ID_ &&
                       term.tcpConnection == tcpConnection &&
                       string.CompareOrdinal(term.TerminalInfo.CZG_NAME_, TerminalInfo.CZG_NAME_) == 0);
        }
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Does nothing when E1Dev is null or has no KT items. Otherwise seeds one 1 per item,
        /// resets the reply counter and starts a GIN read titled "KT" whose replies go to
        /// KTDataHandler.
        /// </summary>
        private void InitializeKT()
        {
            if (E1Dev != null)
            {
                if (E1Dev.AnalogueChannelKTs.Items.Count > 0)
                {
                    TransformationCoefficients.Clear();
                    foreach (var item in E1Dev.AnalogueChannelKTs.Items)
                        TransformationCoefficients.Add(1);
                    _counterKT = 0;
                    GinsManager.StartWithUserTitle("KT", E1Dev.AnalogueChannelKTs,
                        KTDataHandler);
                }
            }
        }

        private int _counterKT = 0;

        private void KTDataHandler(GIN gin, object val)
        {
            AsduOfGenericData asdu = val as AsduOfGenericData;
            if (asdu == null)
                return;

            if (asdu.DataUnits.Count == 0)
                return;
            var typedata = asdu.DataUnits[0].DataType == GenericDataType.String
                               ? ((string)asdu.DataUnits[0].TypedData[0]).TrimEnd(new char[] { '\0' })
                               : asdu.DataUnits[0].TypedData[0];

            // Only group 116 entries within the KT item count are counted. Entry is 1-based, so
            // entry 3 writes index 2; entry 0 is counted but stored nowhere. The read stops after
            // KTSettingsCount * 2 accepted replies, e.g. 4 settings stop it at the 8th.
            if (gin.Group == 116 &&
                gin.Entry <= E1Dev.AnalogueChannelKTs.Items.Count)
            {
                _counterKT++;
                if(gin.Entry>0)
                    TransformationCoefficients[gin.Entry - 1] = Convert.ToDouble(typedata);
                if (_counterKT >= E1Dev.KTSettingsCount * 2)
                    GinsManager.Stop("KT");
            }
        }

        /// <summary>
        /// Clears LedColors, then searches the whole device tree for the first BaseHeader with that
        /// name. If one is found, it starts a GIN read handled by HandleLedColors; if not, no read
        /// starts and LedColors stays null.
        /// </summary>
        private void InitializeLedColors()
        {
            this.LedColors = null;
            BaseHeader bs = E1Dev.Root.GetAllSubItems().FirstOrDefault(e => e is BaseHeader && e.Name == "Цвет светодиода") as BaseHeader;
            if (bs != null)
            {
                GinsManager.StartWithUserTitle("Цвет светодиода", bs, HandleLedColors);
            }

        }

        private void HandleLedColors(GIN gin, object data)
        {
            // Stops the read on the first reply whatever its content, so an empty or non-bool
            // reply leaves LedColors null until InitializeLedColors runs again.
            GinsManager.Stop("Цвет светодиода");
            AsduOfGenericData asdu = data as AsduOfGenericData;
            if (asdu == null)
                return;

            if (asdu.DataUnits.Count == 0)
                return;

            if(asdu.DataUnits[0].TypedData.Count==0)
                return;
            this.LedColors = asdu.DataUnits[0].TypedData[0] as bool[];
        }

        private void OnWriteSetting(WriteSettingEventArgs e)
        {
            if (WriteSettingHandler != null)
                WriteSettingHandler(this, e);
        }

        private void OnRefreshEvents(RefreshEventsEventArgs e)
        {
            if (RefreshEventsHandler != null)
                RefreshEventsHandler(this, e);
        }

        /// <summary>
        /// Only logs the error code and source file name; Current is left unchanged.
        /// </summary>
        public override void HandleError(object filetask_)
        {
            FileTask filetask = filetask_ as FileTask;
            if (filetask == null)
                return;

            Debug.DebugManager.AppendDebugMessageWithLevel(
                String.Format(Properties.Resources.TerminalE1_HandleError_File_operation_error,
                              filetask.ErrorCode, filetask.SourceFileName),
                Melrevio.ARMLib.Debug.DebugLevel.FileOperationMessage);
        }

        /// <summary>
        /// Ratio of the secondary coefficients of the value's channel (AttribB) and of an optional
        /// divisor channel (AttribA.ChanelNumber1). A channel contributes 1 when it is not found or
        /// lacks IsSecondaryEqualNominal. Example: secondaries 100 and 5 with both flags give 20; a
        /// divisor number of 0 gives the numerator alone.
        /// </summary>
        public double GetSecondaryMultiply(AnalogValueString channel)
        {
            int nom = channel.AttribB.ChanelNumber;
            AnalogChanelString analog = E1Dev.AnalogueChannels.Items.Cast<AnalogChanelString>().FirstOrDefault(anChannel => anChannel.ChanelNumber == nom);

            double numerator = (analog != null && analog.AttribC.IsSecondaryEqualNominal) ? GetTransformationSecondary(nom) : 1;

            int denom = channel.AttribA.ChanelNumber1;
            double denominator = 1;
            if (denom > 0)
            {
                analog = E1Dev.AnalogueChannels.Items.Cast<AnalogChanelString>().FirstOrDefault(anChannel => anChannel.ChanelNumber == denom);
                denominator = (analog != null && analog.AttribC.IsSecondaryEqualNominal) ? GetTransformationSecondary(denom) : 1;
            }

            return numerator / denominator;
        }

        /// <summary>
        /// Returns 1000 when the channel's Unit1 is "кВ", and 1 otherwise, including when no
        /// channel has that number.
        /// </summary>
        public double GetPrimaryMultiply(int channelNumber)
        {
            AnalogChanelString analog = E1Dev.AnalogueChannels.Items.Cast<AnalogChanelString>().FirstOrDefault(anChannel => anChannel.ChanelNumber == channelNumber);
            var res = analog != null && analog.Unit1.Equals("кВ") ? 1000 : 1;
            return res;
        }

        /// <summary>
        /// With fewer KT settings than analogue channels, the channel's position in
        /// KTChannelNumbers picks the pair. Otherwise channels map directly and 1-based: channel 3
        /// reads index (3−1)*2 = 4.
        /// </summary>
        public double GetTransformationPrimary(int channelNumber)
        {
            double k1 = 1;
            if(E1Dev.KTSettingsCount < E1Dev.AnalogueChannels.Items.Count)
                return k1 * TransformationCoefficients[E1Dev.KTChannelNumbers.IndexOf((Byte)channelNumber) * 2];
            return k1 * TransformationCoefficients[((Byte)channelNumber - 1) * 2];
        }

        /// <summary>
        /// Same lookup as GetTransformationPrimary, one slot further on: channel 3 with direct
        /// mapping reads index 5.
        /// </summary>
        public double GetTransformationSecondary(int channelNumber)
        {
            if (E1Dev.KTSettingsCount < E1Dev.AnalogueChannels.Items.Count)
                return TransformationCoefficients[E1Dev.KTChannelNumbers.IndexOf((Byte)channelNumber) * 2 + 1];
            return TransformationCoefficients[((Byte)channelNumber - 1) * 2 + 1];
        }

        /// <summary>
        /// Raises RefreshEventsHandler with an empty byte list and the caller's subscriber; nothing
        /// is refreshed locally.
        /// </summary>
        public void RefreshEvents(ICommandSubscriber subscriber)
        {
            OnRefreshEvents(new RefreshEventsEventArgs(new List<byte>(),subscriber));
        }

        /// <summary>
        /// Readable AnalogValueString items sharing a GIN are merged into one element when any of
        /// them changed, followed by every changed Alarm. Payload: password (2 bytes), element
        /// count (4 bytes), then per element its type (2), size (1), number, value bytes, GIN group
        /// and entry. The payload is sent through WriteSettingHandler.
        /// </summary>
        public void WriteSettings(ushort password)
        {
            List<ConfigElem> settings=new List<ConfigElem>();
            settings.AddRange(
                E1Dev.Root.GetAllSubItems().OfType<AnalogValueString>().Where(item => item.AttribA.Read).
                    GroupBy(item => item.Gin).Where(item => item.Any(x => x.IsChanged))
                    .Select(item =>
                                {

                                    AnalogValueString first = item.First();

                                    // A GIN shared by two items carries two values. The first
                                    // item's NewValue is padded to two slots, and each slot takes
                                    // the changed item's new value or its current Value1/Value2,
                                    // depending on which half (OnlyFirst/OnlySecond) that item
                                    // covers.
                                    if(item.Count()==2)
                                    {
                                        if(first.NewValue.Count<2)
                                            first.NewValue.AddRange(Enumerable.Repeat<Object>(null,2-first.NewValue.Count));
                                        if(first.OnlyFirst)
                                            first.NewValue[0] = first.IsChanged ? first.NewValue[0] : first.Value1;
                                        else if(first.OnlySecond)
                                            first.NewValue[1] = first.IsChanged ? first.NewValue[0] : first.Value2;
                                        if(first.NewValue.Count<2)
                                        {
                                            first.NewValue.AddRange(Enumerable.Repeat<Object>(null,2-first.NewValue.Count));
                                        }

                                        var second = item.ElementAt(1);

                                        if(second.OnlyFirst)
                                            first.NewValue[0] = second.IsChanged ? second.NewValue[0] : second.Value1;
                                        else if(second.OnlySecond)
                                            first.NewValue[1] = second.IsChanged ? second.NewValue[0] : second.Value2;
                                    }
                                    return first;
                                }));
            settings.AddRange(E1Dev.Root.GetAllSubItems().OfType<Alarm>().Where(configElem => configElem.IsChanged));


            List<byte> data = new List<byte>();
            data.AddRange(BitConverter.GetBytes(password));
            data.AddRange(BitConverter.GetBytes(settings.Count));
            foreach (ConfigElem settingtoWrite in settings)
            {
                data.AddRange(BitConverter.GetBytes((ushort)settingtoWrite.DataType));
                data.Add(settingtoWrite.DataSize);
                data.AddRange(BitConverter.GetBytes(settingtoWrite.Number));
                // Alarm values are sized DataSize × Number; all other elements are sized DataSize.
                data.AddRange(IEC103BitConverter.GetBytesOfGenericDataType(settingtoWrite.NewValue,
                                                 settingtoWrite.DataType,settingtoWrite.DataSize*(settingtoWrite is Alarm?settingtoWrite.Number:1)));

                GIN gin = null;
                if(settingtoWrite is AnalogValueString)
                {
                    gin = ((AnalogValueString)settingtoWrite).Gin;
                }
                else
                    if(settingtoWrite is Alarm)
                    {
                        if(settingtoWrite.Parent is BaseHeader)
                            gin = ((BaseHeader)settingtoWrite.Parent).GroupGin;
                    }

                // Throws partway through the loop, so earlier elements already have IsChanged
                // cleared and no write event is raised.
                if(gin==null)
                    throw new InvalidOperationException("Config element is not a writable setting.");

                data.Add(gin.Group);
                data.Add(gin.Entry);

                settingtoWrite.IsChanged = false;
            }
            OnWriteSetting(new WriteSettingEventArgs(data));
        }


        public override string GetDefaultCaption()
        {

            // Caption comes from the device's "Название" property; it is empty before the
            // configuration is parsed.
            return E1Dev != null ? E1Dev.Properties["Название"] : string.Empty;
        }

        public
            override string ToString()
        {
            return GetCaption();
        }


        internal void SettingsWrited()
        {
            OnWriteSettingsComplete(System.EventArgs.Empty);
        }


        private void OnWriteSettingsComplete(EventArgs e)
        {
            // Copies the delegate first, so an unsubscribe between the check and the call cannot
            // leave it null.
            var handler = WriteSettingCompleteHandler;
            if (handler != null) handler(this, e);
        }

    }
}
