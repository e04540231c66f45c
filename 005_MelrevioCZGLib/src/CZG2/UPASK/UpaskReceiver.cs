/*
 * Holds one receiver's settings as parameter objects that the base component creates, and its list
 * of receiver signals, and keeps the configuration matrix rows in step with a transceiver block's
 * receiver signals. The constructor builds the signal list and then calls InitData, so every
 * parameter property has its backing object before it is read or written. When a block's function
 * or signal count changes, OnSignalsCountChanged does one of two things. If the receiver function
 * is off, it removes the receiver rows and signals. Otherwise it adds the service rows once, then
 * trims or grows the signal list and inserts or removes the matching rows, all inside one matrix
 * batch.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.DigitalProcessUnit;
using Melrevio.CZGLib.CZG2.Matrix;

namespace Melrevio.CZGLib.CZG2.UPASK
{
    [Serializable]
    public class UpaskReceiver : CzgComponent2
    {
        public UpaskReceiverSignalList Signals;
        public IEnumerable<DigitalProcessUnitServiceSignal> DiscreteSignals;
        public IEnumerable<DigitalProcessUnitServiceSignal> DiscreteDigitalSignals;

        /// <summary>
        /// Configuration passed to the constructor; LogicalSignalIndex reads its matrix.
        /// </summary>
        public CzgConfig2 config;

        public override string ComponentName
        {
            get { return "RX_Config"; }
        }

        /// <summary>
        /// Creates every parameter object with its starting value and assigns it to the matching
        /// _Param property. isUpask chooses CentralFreq 50 or 500 and sets IsBlocked to its
        /// negation, so a non-Upask receiver starts blocked. Calling this again replaces the
        /// parameter objects.
        /// </summary>
        public void InitData(bool isUpask = true)
        {
            SecureSignalFreq_Param = CreateCzgParameter<int>(1);
            TelemechanicFreq_Param = CreateCzgParameter<int>(3750);
            IsOn_Param = CreateCzgParameter<bool>(true);
            NominalBandwidth_Param = CreateCzgParameter<int>(4);
            CentralFreq_Param = CreateCzgParameter<double>(isUpask ? 50 : 500);
            SpectrumIsInverse_Param = CreateCzgParameter<bool>(false);
            Telemechanic_Param = CreateCzgParameter<int>(0);
            DigitalTrans_Param = CreateCzgParameter<bool>(false);
            AttenuatorIsOn_Param = CreateCzgParameter<bool>(false);
            ReceiverLevel_Param = CreateCzgParameter<double>(0);
            Sensitivity_Param = CreateCzgParameter<double>(-20);
            BlockSignalNoiseLevel_Param = CreateCzgParameter<double>(6);
            SignalNoiseBlockingTime_Param = CreateCzgParameter<byte>(15);
            IsBlocked_Param = CreateCzgParameter<bool>(!isUpask);
            ReactionDelayAllCommand_Param = CreateCzgParameter<int>(0);
            UnBlock_Param = CreateCzgParameter<int>(1);
            SecureSignStockWarningLevel_Param = CreateCzgParameter<double>(15);
            WarningSignalNoiseLevel_Param = CreateCzgParameter<double>(10);
            CommandCount_Param = CreateCzgParameter<int>(0);         
        }


        public UpaskReceiver(CzgConfig2 owner, UPASKTypeBlock blockType = UPASKTypeBlock.Upask)
            : base(owner)
        {
            this.config = owner;

            // The block type is passed to the signal list and to InitData, so the parameters start
            // with the values for that block type.
            Signals = new UpaskReceiverSignalList(owner, this, blockType);

            // Signals is created first, with the same block type that decides the defaults here.
            InitData(blockType == UPASKTypeBlock.Upask);
        }

        /// <summary>
        /// The handlers are left out of serialization.
        /// </summary>
        [field: NonSerialized]
        public event EventHandler SettingsChanged;

        #region Methods


        /// <summary>
        /// Sets the delay on each signal in a snapshot of the list; ReactionDelayAllCommand itself
        /// is not changed.
        /// </summary>
        public void SetSignalsReactionDelay(int delay)
        {
            Signals.ToList().ForEach(x => x.SetReactionDelay(delay));
        }

        /// <summary>
        /// Resets each signal and five receiver parameters; all other parameters keep their current
        /// values. SecureSignalFreq goes to 0 here, while InitData starts it at 1.
        /// </summary>
        public void SetDefault()
        {
            Signals.ToList().ForEach(x => x.SetDefaultSettings());
            SecureSignalFreq = 0;
            TelemechanicFreq = 3750;
            DigitalTrans = false;
            ReactionDelayAllCommand = 0;
            CommandCount = 0;
        }


        #endregion

        #region Public

        /// <summary>
        /// Looks up the table by NominalBandwidth, so the current bandwidth value must be a valid
        /// position in that table; the same holds for FreqMax.
        /// </summary>
        public int FreqMin
        {
            get { return UpaskStaticData.FreqsMin[NominalBandwidth]; }
        }

        public int FreqMax
        {
            get { return UpaskStaticData.FreqsMax[NominalBandwidth]; }
        }

        /// <summary>
        /// Index of the first entry GetListStartedByType returns for LogicalSignal rows. If there
        /// is none, it falls back to the count of rows that are neither flex nor CP; for example,
        /// with 10 rows of which 2 are flex, the result is 8.
        /// </summary>
        public int LogicalSignalIndex
        {
            get
            {
                return
                    CzgDiscreteSignal.GetListStartedByType(config.Matrix.ImosList, CzgDiscreteSignalType.LogicalSignal).FirstOrDefault()?.Index
                    ?? config.Matrix.ImosList.Count(i => !i.IsFlex && !i.IsCPSignal);
            }
        }

        #endregion

        #region Events

        public void OnSignalsCountChanged(object sender, EventArgs e)
        {
            var cfg = CzgConfig as CzgConfig2;
            if (cfg == null || cfg.CzgVersion < (CZG.Version.CZGVersion)"4.5.0.9" || cfg.ConfigState != CzgConfigState.Work) return;

            var b = sender as CzgTransceiverBlock;
            if (b == null) return;

            // The finally block ends the batch even if an edit throws, so the matrix never stays
            // in batch mode.
            cfg.Matrix.BeginBatchChanging();
            try
            {
                // With the receiver bit cleared, every row of the two receiver types or the
                // digital transmit type is removed, and the receiver signals in the
                // configuration's UpaskSettings are emptied.
                if ((b.Function & UPASKFunction.Receiver) == 0)
                {
                    // ToList takes the rows before any removal, so the matrix is not changed while
                    // it is being enumerated.
                    var imosForRemove = cfg.Matrix.ImosList.Where(item => item.DiscreteSignal != null &&
                        (item.DiscreteSignal.SignalType == CzgDiscreteSignalType.ReceiverUpaskSignal
                        || item.DiscreteSignal.SignalType == CzgDiscreteSignalType.ServiceReceiverUpaskSignal
                        || item.DiscreteSignal.SignalType == CzgDiscreteSignalType.TransDigitalUpaskSignal)).ToList();

                    foreach (var imos in imosForRemove)
                        cfg.Matrix.RemoveRowAt(imos.Index);
                    
                    cfg.UpaskSettings.Receiver.Signals.RemoveAll();
                }
                else
                {
                    var sCount=b.SignalsCount;
                    var imosList = cfg.Matrix.ImosList;

                    // Service rows are added only when no ServiceReceiverUpaskSignal row exists,
                    // so repeated calls do not duplicate them.
                    if (!imosList.Any(item => item.DiscreteSignal != null && item.DiscreteSignal.SignalType == CzgDiscreteSignalType.ServiceReceiverUpaskSignal))
                    {
                        var lzg = cfg.LZGConfig.TransceiverBlocks;
                        // The rows go before the first service transmitter row, or at
                        // LogicalSignalIndex if there is none.
                        int index = CzgDiscreteSignal.GetListStartedByType(imosList, CzgDiscreteSignalType.ServiceTransmitterUpaskSignal).FirstOrDefault()?.Index ?? LogicalSignalIndex;

                        // AddImosSignalsToEnd overrides this with the slot after the last
                        // non-flex, non-CP row, or 0 when there is no such row.
                        if (cfg.AddImosSignalsToEnd)
                            index = (imosList.LastOrDefault(item => !item.IsFlex && !item.IsCPSignal)?.Index + 1) ?? 0;

                        // Address numbers start at 1 and count only the enabled service signals.
                        int i = 1;
                        foreach (var sig in lzg.RecievedServiceSignals.Where(s => s.Enabled))
                        {
                            // Incrementing index keeps the new rows together in the order of the
                            // signals.
                            var im = cfg.Matrix.InsertRow(index++, false).Imos;
                            im.Name = sig.SignalName;
                            im.DiscreteSignal = new CzgReceiverServiceDiscreteSignal(sig);
                            im.FSAddress = string.Format(CultureInfo.CurrentCulture, Melrevio.CZGLib.Properties.Resources.UpaskReciever_SR_FAddreess, i++);
                        }
                    }

                    // Shrinking case: the tail signals past sCount are removed. For example, with
                    // Count 8 and sCount 5, GetRange(5, 3) takes the last three signals and
                    // RemoveLast runs three times.
                    if (Signals.Count > sCount)
                    {
                        List<UpaskReceiverSignal> removingSignals = Signals.ToList().GetRange(sCount, Signals.Count - sCount).ToList();
                        Enumerable.Range(0, Signals.Count - sCount).ToList().ForEach(x => Signals.RemoveLast());

                        // Removes the matrix rows tied to the removed signals, first the receiver
                        // rows and then, in a second query, the digital transmit rows.
                        var imosForRemove = imosList.Where(ims => ims.DiscreteSignal is CzgReceiverDiscreteSignal &&                        
                            removingSignals.Contains((ims.DiscreteSignal as CzgReceiverDiscreteSignal).Signal)).ToList();
                        imosForRemove.ForEach(i => cfg.Matrix.RemoveRow(i));

                        imosForRemove = imosList.Where(ims => ims.DiscreteSignal is CzgTransDigitalSignal &&
                            removingSignals.Contains((ims.DiscreteSignal as CzgTransDigitalSignal).Signal)).ToList();
                        imosForRemove.ForEach(i => cfg.Matrix.RemoveRow(i));

                        // Any remaining signal whose reassign command number is now above sCount
                        // is reset to 0.
                        Signals.ToList().ForEach(s =>
                            {
                                if (s.CommandNumForReassign > sCount)
                                    s.CommandNumForReassign = 0;
                            }
                        );
                    }
                    // After a shrink the counts are equal, so at most one of the two branches
                    // runs.
                    if (Signals.Count < sCount) 
                    {
                        // i is the one-based number of the first new signal. For example, with
                        // Count 3 and sCount 5, two signals are added and numbered 4 and 5.
                        int i = Signals.Count + 1;
                        // Default settings are applied only when the list was empty before this
                        // growth.
                        bool isDefault = !Signals.Any();
                        // New signals are always built with the Upask type, whatever the block
                        // type given to the constructor.
                        List<UpaskReceiverSignal> addedSignals = Enumerable.Range(0, sCount - Signals.Count).Select(x => new UpaskReceiverSignal(UPASKTypeBlock.Upask)).ToList();
                        Signals.AddRange(addedSignals);
                        if (isDefault) Signals.SetDefaultSettings(false);

                        // The names are set inside a batch on the owner's UpaskSettings, so the
                        // renames count as one change.
                        Owner.UpaskSettings.BeginBatchChanging();
                        foreach (UpaskReceiverSignal signal in addedSignals) signal.SignalName = string.Format(CultureInfo.CurrentCulture, Melrevio.CZGLib.Properties.Resources.UpaskReciever_RecieveCmd, signal.Index + 1);
                        Owner.UpaskSettings.EndBatchChanging();

                        // Receiver rows go before the first transmitter row, or at
                        // LogicalSignalIndex, unless rows are added to the end.
                        int index = CzgDiscreteSignal.GetListStartedByType(imosList, CzgDiscreteSignalType.TransmitterUpaskSignal).FirstOrDefault()?.Index ?? LogicalSignalIndex;
                        if (cfg.AddImosSignalsToEnd)
                            index = (imosList.LastOrDefault(item => !item.IsFlex && !item.IsCPSignal)?.Index + 1) ?? 0;
                        
                        // The first number is saved so the digital rows below reuse the same
                        // numbers as the receiver rows.
                        int bufI = i;
                        foreach (UpaskReceiverSignal signal in addedSignals)
                        {                            
                            var im = cfg.Matrix.InsertRow(index++, false).Imos;
                            im.Name = signal.SignalName;
                            im.FSAddress = string.Format(CultureInfo.CurrentCulture, Melrevio.CZGLib.Properties.Resources.Imos_R_FAddress, i++);
                            im.DiscreteSignal = new Melrevio.CZGLib.CZG2.Matrix.CzgReceiverDiscreteSignal(signal);
                        }

                        // The position is found again because the inserts above have shifted the
                        // rows.
                        index = CzgDiscreteSignal.GetListStartedByType(imosList, CzgDiscreteSignalType.RecDigitalUpaskSignal).FirstOrDefault()?.Index ?? LogicalSignalIndex;
                        if (cfg.AddImosSignalsToEnd)
                            index = (imosList.LastOrDefault(item => !item.IsFlex && !item.IsCPSignal)?.Index + 1) ?? 0;

                        i = bufI;
                        foreach (UpaskReceiverSignal signal in addedSignals)
                        {
                            var im = cfg.Matrix.InsertRow(index++, false).Imos;
                            // These two strings use CurrentUICulture, while the other addresses
                            // use CurrentCulture.
                            im.Name = string.Format(CultureInfo.CurrentUICulture, Melrevio.CZGLib.Properties.Resources.UpaskReciever_DigitalCmdTrans, i);
                            im.FSAddress = string.Format(CultureInfo.CurrentUICulture, Melrevio.CZGLib.Properties.Resources.UpaskReciever_HF_R_RT_, i++);
                            im.DiscreteSignal = new CzgTransDigitalSignal(signal);
                        }
                    }
                }
                // Runs inside the try, so listeners are told before the matrix batch ends; the
                // early returns above skip it.
                Owner.UpaskSettings.OnSettingChanged();
            }
            finally
            {
                cfg.Matrix.EndBatchChanging();
            }
        }

        public void OnTransferMethodChanged(object sender, EventArgs e)
        {
           
        }
        /// <summary>
        /// A function change goes through the same path, because the receiver bit picks between
        /// removing rows and syncing the count.
        /// </summary>
        public void OnFunctionChanged(object sender, EventArgs e)
        {
            OnSignalsCountChanged(sender, e);
        }
        /// <summary>
        /// The event is raised with a null sender and null arguments, so handlers cannot rely on
        /// either.
        /// </summary>
        public void OnSettingChanged()
        {
            if (SettingsChanged != null)
                SettingsChanged(null, null);
        }
        #endregion

        #region Parameters

        /// <summary>
        /// Each setting below has a parameter object, with a private setter assigned in InitData,
        /// and a value property that reads and writes through the base class helpers.
        /// </summary>
        public ICzgParameter<int> SecureSignalFreq_Param
        {
            get;
            private set;
        }
        public int SecureSignalFreq
        {
            get { return GetCzgParameterValue(SecureSignalFreq_Param); }
            set { SetCzgParameterValue(SecureSignalFreq_Param, value); }
        }

        public ICzgParameter<int> TelemechanicFreq_Param
        {
            get;
            private set;
        }
        public int TelemechanicFreq
        {
            get { return GetCzgParameterValue(TelemechanicFreq_Param); }
            set { SetCzgParameterValue(TelemechanicFreq_Param, value); }
        }

        public ICzgParameter<bool> IsOn_Param
        {
            get;
            private set;
        }
        public bool IsOn
        {
            get { return GetCzgParameterValue(IsOn_Param); }
            set { SetCzgParameterValue(IsOn_Param, value); }
        }

        public ICzgParameter<int> NominalBandwidth_Param
        {
            get;
            private set;
        }
        public int NominalBandwidth
        {
            get { return GetCzgParameterValue(NominalBandwidth_Param); }
            set { SetCzgParameterValue(NominalBandwidth_Param, value); }
        }

        public ICzgParameter<double> CentralFreq_Param
        {
            get;
            private set;
        }
        public double CentralFreq
        {
            get { return GetCzgParameterValue(CentralFreq_Param); }
            set { SetCzgParameterValue(CentralFreq_Param, value); }
        }

        public ICzgParameter<bool> SpectrumIsInverse_Param
        {
            get;
            private set;
        }
        public bool SpectrumIsInverse
        {
            get { return GetCzgParameterValue(SpectrumIsInverse_Param); }
            set { SetCzgParameterValue(SpectrumIsInverse_Param, value); }
        }

        public ICzgParameter<bool> DigitalTrans_Param
        {
            get;
            private set;
        }
        public bool DigitalTrans
        {
            get { return GetCzgParameterValue(DigitalTrans_Param); }
            set { SetCzgParameterValue(DigitalTrans_Param, value); }
        }

        public ICzgParameter<int> Telemechanic_Param
        {
            get;
            private set;
        }
        public int Telemechanic
        {
            get { return GetCzgParameterValue(Telemechanic_Param); }
            set { SetCzgParameterValue(Telemechanic_Param, value); }
        }

        public ICzgParameter<bool> AttenuatorIsOn_Param
        {
            get;
            private set;
        }
        public bool AttenuatorIsOn
        {
            get { return GetCzgParameterValue(AttenuatorIsOn_Param); }
            set { SetCzgParameterValue(AttenuatorIsOn_Param, value); }
        }

        public ICzgParameter<double> ReceiverLevel_Param
        {
            get;
            private set;
        }
        public double ReceiverLevel
        {
            get { return GetCzgParameterValue(ReceiverLevel_Param); }
            set { SetCzgParameterValue(ReceiverLevel_Param, value); }
        }

        public ICzgParameter<double> Sensitivity_Param
        {
            get;
            private set;
        }
        public double Sensitivity
        {
            get { return GetCzgParameterValue(Sensitivity_Param); }
            // The value is clamped to the range -20 to 10; for example, 15 is stored as 10 and -30
            // as -20.
            set { SetCzgParameterValue(Sensitivity_Param, Math.Min(Math.Max(-20, value), 10)); }
        }

        public ICzgParameter<double> SecureSignStockWarningLevel_Param
        {
            get;
            private set;
        }
        public double SecureSignStockWarningLevel
        {
            get { return GetCzgParameterValue(SecureSignStockWarningLevel_Param); }
            set { SetCzgParameterValue(SecureSignStockWarningLevel_Param, value); }
        }

        public ICzgParameter<double> WarningSignalNoiseLevel_Param
        {
            get;
            private set;
        }
        public double WarningSignalNoiseLevel
        {
            get { return GetCzgParameterValue(WarningSignalNoiseLevel_Param); }
            // The value is clamped to the range 0 to 20; for example, 25 is stored as 20 and -3 as
            // 0.
            set { SetCzgParameterValue(WarningSignalNoiseLevel_Param, Math.Min(Math.Max(0, value), 20)); }
        }

        public ICzgParameter<double> BlockSignalNoiseLevel_Param
        {
            get;
            private set;
        }
        public double BlockSignalNoiseLevel
        {
            get { return GetCzgParameterValue(BlockSignalNoiseLevel_Param); }
            set { SetCzgParameterValue(BlockSignalNoiseLevel_Param, value); }
        }

        public ICzgParameter<byte> SignalNoiseBlockingTime_Param
        {
            get;
            private set;
        }
        /// <summary>
        /// Stored as a byte, so it holds 0 to 255; InitData starts it at 15.
        /// </summary>
        public byte SignalNoiseBlockingTime
        {
            get { return GetCzgParameterValue(SignalNoiseBlockingTime_Param); }
            set { SetCzgParameterValue(SignalNoiseBlockingTime_Param, value); }
        }

        public ICzgParameter<bool> IsBlocked_Param
        {
            get;
            private set;
        }
        public bool IsBlocked
        {
            get { return GetCzgParameterValue(IsBlocked_Param); }
            set { SetCzgParameterValue(IsBlocked_Param, value); }
        }

        public ICzgParameter<int> ReactionDelayAllCommand_Param
        {
            get;
            private set;
        }
        public int ReactionDelayAllCommand
        {
            get { return GetCzgParameterValue(ReactionDelayAllCommand_Param); }
            set { SetCzgParameterValue(ReactionDelayAllCommand_Param, value); }
        }

        public ICzgParameter<int> UnBlock_Param
        {
            get;
            private set;
        }
        public int UnBlock
        {
            get { return GetCzgParameterValue(UnBlock_Param); }
            set { SetCzgParameterValue(UnBlock_Param, value); }
        }

        public ICzgParameter<int> CommandCount_Param
        {
            get;
            private set;
        }
        /// <summary>
        /// SetDefault resets this to 0; changing it does not change the signal list, which follows
        /// the block's SignalsCount.
        /// </summary>
        public int CommandCount
        {
            get { return GetCzgParameterValue(CommandCount_Param); }
            set { SetCzgParameterValue(CommandCount_Param, value); }
        }

        #endregion
    }
}
