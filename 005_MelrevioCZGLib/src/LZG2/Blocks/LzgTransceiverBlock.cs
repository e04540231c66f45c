/*
 * Models transceiver blocks, their list, and the service signals that belong to the whole list.
 * LzgTransceiverBlockList.Load first runs the base block load, which fills each block through
 * LoadBlock. It then reads received and transmitted service signals from the fixed sections
 * "Module_RT_State_RX" and "Module_RT_State_TX" of the same document. ServiceTranceiverSignal
 * keeps a reference to the list that holds it, so its Index is its current position in that list.
 */
using System;
using System.Collections.Generic;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG;

namespace Melrevio.CZGLib.LZG2.Blocks
{
    /// <summary>
    /// Transceiver block of lzgConfig2
    /// </summary>
    [Serializable]
    public class LzgTransceiverBlock : LzgBlock2
    {
        /// <summary>
        /// Кол-во принимаемых команд в блоке.
        /// </summary>
        public int MaxRecivedCmdCount { get; set; }

        /// <summary>
        /// Кол-во передаваемых команд в блоке.
        /// </summary>
        public int MaxTransmittedCmdCount { get; set; }

        /// <summary>
        /// Кол-во сервисных принимаемых сигналов в блоке.
        /// </summary>
        public int RecivedServiceSignalsCount { get; set; }

        /// <summary>
        /// Кол-во сервисных передаваемых сигналов в блоке.
        /// </summary>
        public int TransmittedServiceSignalsCount { get; set; }

        /// <summary>
        /// Кол-во частотных измерений блока.
        /// </summary>
        public int MeasHFCount { get; set; }

        /// <summary>
        /// Имя программы блока.
        /// </summary>
        public string ProgrammName { get; set; }

        public int ProtVer { get; set; }
        public int Group { get; set; }
        public int PowerBlockIndex { get; set; }
        /// <summary>
        /// LoadBlock fills this with block numbers read from the element. The readonly modifier
        /// fixes only the reference; the contents can still change.
        /// </summary>
        public readonly List<int> BlocksNum = new List<int>();

        /// <summary>
        /// Lets derived block types reuse this class with their own block type.
        /// </summary>
        protected LzgTransceiverBlock(LzgBlockType2 blockType)
            : base(blockType)
        {
        }

        public LzgTransceiverBlock()
            : this(LzgBlockType2.Module_Transceiver)
        {
        }
    }

    /// <summary>
    /// TransceiverBlockList of lzgConfig2
    /// </summary>
    [Serializable]
    public class LzgTransceiverBlockList : LzgBlockListBase<LzgTransceiverBlock>
    {
        public LzgTransceiverBlockList(LzgConfig2 owner) : base(owner, LzgBlockType2.Module_Transceiver)
        {
        }

        /// <summary>
        /// Signals are loaded after the blocks, from the document reader of the section being
        /// loaded.
        /// </summary>
        internal override void Load(IETALSectionReader section)
        {
            base.Load(section);
            LoadServiceSignals(section.DocumentReader);
        }

        /// <summary>
        /// Unlike the other block lists here, this does not call base.LoadBlock. The name comes
        /// from parameters 0 and 1, and each count is read with the second ParameterAsInt argument
        /// shown (64 or 32, and 0 for Group).
        /// </summary>
        protected override void LoadBlock(IETALElementReader elementReader, LzgTransceiverBlock block)
        {
            LoadBlockName(elementReader, block, 0, 1);
            block.MaxRecivedCmdCount = elementReader.ParameterAsInt(2, 64);
            block.MaxTransmittedCmdCount = elementReader.ParameterAsInt(3, 64);
            block.RecivedServiceSignalsCount = elementReader.ParameterAsInt(4, 32);
            block.TransmittedServiceSignalsCount = elementReader.ParameterAsInt(5, 32);
            block.MeasHFCount = elementReader.ParameterAsInt(6, 32);
            block.ProgrammName = elementReader.ParameterAsString(11, string.Empty);
            block.Group = elementReader.ParameterAsInt(13, 0);

            // Список блоков «разбившей» одного трансивера на несколько Задействованные блоки      
            int blocksAmt = elementReader.ParameterAsInt(14, 1);
            // Parameter 14 gives how many block numbers follow from parameter 15 onward. A value
            // of 3 reads parameters 15, 16 and 17; a value of 0 or less adds nothing.
            for( int i = 0; i < blocksAmt; ++i )  block.BlocksNum.Add( elementReader.ParameterAsInt(15 + i, 1));
        }

        /// <summary>
        /// Service signals belong to the list, not to single blocks. Both lists are cleared first,
        /// so a repeated load does not duplicate entries. When Section returns null, that list
        /// stays empty.
        /// </summary>
        protected virtual void LoadServiceSignals(IETALReader reader)
        {
            var key = "Module_RT_State_RX";
            var section = reader.Section(key);
            RecievedServiceSignals.Clear();
            bool needLoadParamFromResource = Owner.LZGVersion >= "4.1.0.9" && Owner.LZGVersion != "5.0.0.0" && Owner.LZGVersion != "5.0.0.1";
            var lval = new LZGLangStringParameter("", "", "");
            if (section != null)
                foreach (string elementKey in section.GetElementsKeys())
                {
                    var element = section.Element(elementKey);
                    // The third language value is also filled from parameter 1, so it starts equal
                    // to the English text.
                    lval = new LZGLangStringParameter(element.ParameterAsString(0), element.ParameterAsString(1), element.ParameterAsString(1));
                    if (needLoadParamFromResource)
                        reader.ReadElementNamedParameterFromResource(key, elementKey, 0, string.Empty, lval);
                    // Parameter 2 gives the Enabled state. The signal gets this list as its owner,
                    // so Index reports its position within it.
                    RecievedServiceSignals.Add(new ServiceTranceiverSignal(RecievedServiceSignals, lval, element.ParameterAsBool(2)));
                }
            key = "Module_RT_State_TX";
            section = reader.Section(key);
            TransmittedServiceSignals.Clear();
            if (section != null)
                foreach (string elementKey in section.GetElementsKeys())
                {
                    var element = section.Element(elementKey);
                    // The TX section uses the same column layout as RX.
                    lval = new LZGLangStringParameter(element.ParameterAsString(0), element.ParameterAsString(1), element.ParameterAsString(1));
                    if (needLoadParamFromResource)
                        reader.ReadElementNamedParameterFromResource(key, elementKey, 0, string.Empty, lval);
                    TransmittedServiceSignals.Add(new ServiceTranceiverSignal(TransmittedServiceSignals, lval, element.ParameterAsBool(2)));
                }
        }

        public List<ServiceTranceiverSignal> RecievedServiceSignals = new List<ServiceTranceiverSignal>();

        public List<ServiceTranceiverSignal> TransmittedServiceSignals = new List<ServiceTranceiverSignal>();
    }

    [Serializable]
    public class ServiceTranceiverSignal : LzgElement
    {
        public bool IsDuplicat;

        public bool IsAllFunctionVisible;

        public bool IsHFPPKVisible;

        public bool IsTransceiverVisible;

        public int LogicBufferNumber;

        /// <summary>
        /// Форсируется ли состояние сигнала в ТУ
        /// </summary>
        public bool Enabled
        {
            get { return _enabled; }
        }

        public int LineInterface
        {
            get { return _lineInterface;}
        }

        public LZGLangStringParameter SignalName_Param;

        /// <summary>
        /// Адрес в ФС сигнала в ТУ
        /// </summary>
        public string FsAddress;

        public string SignalName
        {
            get { return GetLzgLangStringParameterValue(SignalName_Param); }
        }

        private bool _enabled;

        /// <summary>
        /// Сигнал только для SFP модуля
        /// </summary>
        public bool EnabledOnlySFPModule;

        private int _lineInterface;

        /// <summary>
        /// Номер сигнала
        /// </summary>
        public int Index
        {
            // Index is a linear search of the owner list and returns -1 if the signal is not in
            // it.
            get { return _owner.IndexOf(this); }
        }

        private IList<ServiceTranceiverSignal> _owner;

        /// <summary>
        /// Copies the name values into a new parameter object, so later edits to the passed
        /// parameter do not reach the signal.
        /// </summary>
        public ServiceTranceiverSignal(IList<ServiceTranceiverSignal> owner, LZGLangStringParameter param, bool enabled)
        {
            _owner = owner;
            SignalName_Param = new LZGLangStringParameter(param.Ru, param.En, param.Es);
            _enabled = enabled;
        }

        public ServiceTranceiverSignal(IList<ServiceTranceiverSignal> owner, LZGLangStringParameter param, string address, int function, bool isDublicat, int logicBufferNumber = 0)
        {
            _owner = owner;
            SignalName_Param = new LZGLangStringParameter(param.Ru, param.En, param.Es);
            // Function 0 sets IsTransceiverVisible false and function 2 sets IsHFPPKVisible false.
            // Any other value leaves both true, which also makes IsAllFunctionVisible true.
            IsTransceiverVisible = function != 0;
            IsHFPPKVisible = function != 2;
            IsAllFunctionVisible = IsTransceiverVisible && IsHFPPKVisible;
            IsDuplicat = isDublicat;
            FsAddress = address;
            _enabled = true;
            LogicBufferNumber = logicBufferNumber;
        }

        /// <summary>
        /// This constructor does not set Enabled or the visibility flags, so they stay false.
        /// </summary>
        public ServiceTranceiverSignal(IList<ServiceTranceiverSignal> owner, string ru, string en, string es, string address, bool enabledOnlySfpModule, int lineInterface)
        {
            _owner = owner;
            SignalName_Param = new LZGLangStringParameter(ru, en, es);
            _lineInterface = lineInterface;
            FsAddress = address;
            EnabledOnlySFPModule = enabledOnlySfpModule;
        }
    }
}
