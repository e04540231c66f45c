/*
 * Represents one signal of an IEC 104 client server: a name, a type and an address held as
 * change-tracked parameters, plus four boolean flag children. Each constructor builds the flags
 * from the first four values of the server's CombobxDictionary and subscribes to their changes, so
 * toggling a flag asks the owning CzgConfig2 matrix to resynchronise. Many read-only properties
 * derive names and indexes from the owning server and from the owner's AllSignals list for table,
 * settlement cycle and discrete signal views. They are recomputed on every read, so they follow
 * any reordering of those lists.
 */
using System;
using System.Globalization;
using System.Linq;
using static IEC61850.CidEnums;
using Melrevio.CZGLib.CZG2.Iec61850;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.CZG2.Protocols.Iec104Server;
using Melrevio.CZGLib.CZG2.SettlementCycle;
using Melrevio.CZGLib.LZG.Units;
using Melrevio.CZGLib.Properties;

namespace Melrevio.CZGLib.CZG2.Protocols.Iec104Client
{
    /// <summary>
    /// Описывает сигналы на уровне сервера
    /// </summary>
    [Serializable]
    public class ProtocolIec104SignalServer : CZG.CZGElement<CzgIec104ClientServerList>, ISettlementCycleSignalInput, IIec104ClientSignal, 
        IDataSetViewModel, IClientSignal
    {
        /// <summary>
        /// This is the position in the owning server's SignalsItems, recomputed on every read.
        /// </summary>
        public int Index => ClientServer.SignalsItems.IndexOf(this);

        /// <summary>
        /// Bool signals are suffixed with the SPI resource text, and all other types with VAL.
        /// </summary>
        public string ValueSignal => TypeSignal == SignalType.@bool ? Resources.SPI : Resources.VAL;

        /// <summary>
        /// The save algorithm looks up slow logic inputs by IMOS names in exactly this format.
        /// </summary>
        public string FullNameSignal => $"{ClientServer.Name}: {SignalName}: {ValueSignal}";

        #region IDataSetViewModel

        public CzgImos2 Imos { get; set; }

        #endregion

        private CZG.ICzgParameter<string> _signalName;

        public string SignalName
        {
            get => GetCzgParameterValue(_signalName);
            set => SetCzgParameterValue(_signalName, value);
        }

        #region ISettlementCycleSignalInput

        /// <summary>
        /// Имя сигнала для учета в цикле рачета источника ЭРАЛ
        /// </summary>
        public string SettlementCycleInputName => string.Format(CultureInfo.CurrentCulture, 
            "{0}: {1}", ClientServer.Name, SignalName);

        /// <summary>
        /// Bool maps to a discrete settlement cycle input, and every other type maps to analog.
        /// </summary>
        IEC61850.CidEnums.TypeSignal ISettlementCycleSignalInput.SettlementCycleTypeSignal => TypeSignal == SignalType.@bool 
            ? IEC61850.CidEnums.TypeSignal.Discrete : IEC61850.CidEnums.TypeSignal.Analog;

        #endregion

        public CZG.ICzgParameter<SignalType> _typeSignal;

        public SignalType TypeSignal
        {
            get => GetCzgParameterValue(_typeSignal);
            set => SetCzgParameterValue(_typeSignal, value);
        }

        private CZG.ICzgParameter<int> _adressSignal;

        public int AddressSignal
        {
            get => GetCzgParameterValue(_adressSignal);
            set => SetCzgParameterValue(_adressSignal, value);
        }

        /// <summary>
        /// Holds four flags after construction, in the order of the dictionary values. Bit i of the
        /// saved mask corresponds to Flags[i].
        /// </summary>
        public CZG.CzgChildObjectList<FlagBoolSignal> Flags;

        public CzgIec104ClientServer ClientServer { get; set; }

        public bool Allowed { get; set; } = true;

        public SyncDataSet SyncDataSet { get; set; } = new SyncDataSet();

        /// <summary>
        /// Requires the server's CombobxDictionary to hold at least four values. The new signal
        /// starts as bool with its address equal to index, and its flags are built without an
        /// explicit state.
        /// </summary>
        public ProtocolIec104SignalServer(string signalName, int index, CzgIec104ClientServer clientServer)
        {
            ClientServer = clientServer;

            _signalName = CreateCzgParameter(signalName);
            // Type changes run TypeChangedDelegate, which needs Imos to be assigned first.
            _typeSignal = CreateCzgParameter(SignalType.@bool, TypeChangedDelegate);
            _adressSignal = CreateCzgParameter(index);
            RegisterChildEntities(Flags = new CZG.CzgChildObjectList<FlagBoolSignal>(this));

            const int count = 4;
            for (int i = 0; i < count; i++)
            {
                var flagBoolSignal = new FlagBoolSignal(this, ClientServer.CombobxDictionary.Values.ToArray()[i]);
                flagBoolSignal.CzgParameterChanged += FlagOnCzgParameterChanged;

                Flags.Add(flagBoolSignal);
            }
        }
        /// <summary>
        /// Restores a saved signal, where bit i of maskFlags sets flag i. For example, a mask of 5
        /// turns on flags 0 and 2 and leaves flags 1 and 3 off.
        /// </summary>
        public ProtocolIec104SignalServer(string signalName, SignalType type, int address, int maskFlags, CzgIec104ClientServer clientServer)
        {
            ClientServer = clientServer;

            _signalName = CreateCzgParameter(signalName);
            _typeSignal = CreateCzgParameter(type, TypeChangedDelegate);
            _adressSignal = CreateCzgParameter(address);
            RegisterChildEntities(Flags = new CZG.CzgChildObjectList<FlagBoolSignal>(this));

            const int count = 4;
            for (int i = 0; i < count; i++)
            {
                var flagBoolSignal = new FlagBoolSignal(this, (maskFlags & (1 << i)) > 0, ClientServer.CombobxDictionary.Values.ToArray()[i]);
                flagBoolSignal.CzgParameterChanged += FlagOnCzgParameterChanged;

                Flags.Add(flagBoolSignal);
            }
        }

        /// <summary>
        /// Copies the name, type and address from copy. The four flags are built from the new
        /// server's dictionary names, as in the first constructor.
        /// </summary>
        public ProtocolIec104SignalServer(CzgIec104ClientServer server, ProtocolIec104SignalServer copy)
        {
            ClientServer = server;

            _signalName = CreateCzgParameter(copy.SignalName);
            _typeSignal = CreateCzgParameter(copy.TypeSignal, TypeChangedDelegate);
            _adressSignal = CreateCzgParameter(copy.AddressSignal);
            RegisterChildEntities(Flags = new CZG.CzgChildObjectList<FlagBoolSignal>(this));

            const int count = 4;
            for (int i = 0; i < count; i++)
            {
                var flagBoolSignal = new FlagBoolSignal(this, ClientServer.CombobxDictionary.Values.ToArray()[i]);
                flagBoolSignal.CzgParameterChanged += FlagOnCzgParameterChanged;

                Flags.Add(flagBoolSignal);
            }
        }

        #region IClientSignal

        public CzgIec104ClientServer Server => ClientServer;

        public SignalType SignalType => TypeSignal;

        /// <summary>
        /// Gives a one-based position that counts each preceding signal once plus once per set
        /// flag. If two earlier signals have 2 and 0 flags set, the value is 3 + 1 + 1 = 5.
        /// </summary>
        int IIec104ClientSignal.IndexInDiscreteSignal =>
            Server.SignalsItems.TakeWhile(signal => signal != this).Sum(signal => 1 + signal.Flags.Count(f => f.Flag)) + 1;

        public string Title => $"{ClientServer.Name}.{SignalName}";

        public bool Selected { get; set; }
        /// <summary>
        /// Модель в таблицу
        /// </summary>
        public object Signal => this;
       
        /// <summary>
        /// Индекс сигнала в табличной части до прибавления количества флаг-сигналов (присваевается после создания сигналов)
        /// </summary>
        public int DataSetSignalsIndex { get; set; }

        /// <summary>
        /// Индекс в датасету с учетом количества флаг-сигналов
        /// </summary>
        public int DisplayIndex => DataSetSignalsIndex + 1;

        string IClientSignal.Name => FullNameSignal;

        /// <summary>
        /// Bool signals are indexed among the flag signals and bool signals of the owner's
        /// AllSignals, and float32 signals among float32 signals only. Any other type gives -1.
        /// </summary>
        int IClientSignal.Index => 
            TypeSignal == SignalType.@bool 
            ? ClientServer.Owner.AllSignals.Where(x => x is FlagBoolSignal || x is ProtocolIec104SignalServer siCpSignal
                                                       && siCpSignal.TypeSignal == SignalType.@bool).OfType<IClientSignal>().ToList().IndexOf(this)
            : TypeSignal == SignalType.float32 
            ? ClientServer.Owner.AllSignals.Where(x => (x as ProtocolIec104SignalServer)?.TypeSignal == SignalType.float32).OfType<IClientSignal>().ToList().IndexOf(this)
            : -1;

        /// <summary>
        /// Номер группы/клиента
        /// </summary>
        public int GroupIndex => ClientServer.Owner.AllSignals.IndexOf(this) + 1;

        /// <summary>
        /// Название группы/клиента
        /// </summary>
        public string GroupName => Resources.IEC104;

        public string SignalDescription => FullNameSignal;

        /// <summary>
        /// Reflects whether the inherited name parameter has been edited, not SignalName.
        /// </summary>
        public bool NameIsChanged => Name_Param.IsChanged;

        /// <summary>
        /// Измеряемая величина
        /// </summary>
        public LZGUnit MeasuringUnit { get; set; }

        /// <summary>
        /// Источник сигнала (ГО, филиал) (АСУ, ЛЗО)
        /// </summary>
        public Originator Originator { get; set; }

        /// <summary>
        /// Тип дискретного сигнала
        /// </summary>
        public CZG2.Iec61850.IecDataSetType DataSetType => TypeSignal == SignalType.@bool ? IecDataSetType.Discrete : IecDataSetType.Analog;

        /// <summary>
        /// Источник сигнала (поле в таблице импортированного архива)
        /// </summary>
        public string SourceSignal { get; set; }

        /// <summary>
        /// Тип сигнала из DIDE ФАЙЛА
        /// </summary>
        public ObjectTypesEnum TypeSourceSignal { get; set; }

        Type IClientSignal.SignalType => typeof(ProtocolIec104SignalServer);

        #endregion // IClientSignal

        /// <summary>
        /// Prefixes the title with GroupIndex, which is the one-based position of this signal in
        /// the owner's AllSignals.
        /// </summary>
        public string TitleWithNumber => $"{GroupIndex}: {Title}";

        #region Методы

        /// <summary>
        /// Each type change replaces the discrete signal of the linked IMOS with a new one built
        /// from this signal.
        /// </summary>
        private void TypeChangedDelegate() => Imos.DiscreteSignal = new CzgIec104ServerSignalDiscreteSignal(this);

        private void FlagOnCzgParameterChanged(object sender, CZG.CzgParameterEventArgs e)
        {
            // Only senders that are ICZGOwner can be traced to a configuration. If no CzgConfig2
            // owner exists, the flag change is not synchronised.
            if (!(sender is ICZGOwner owner)) return;

            var config2 = OwnerHelper.GetOwner<CzgConfig2>(owner);
            config2?.Matrix.SyncIec104ClientSignalFlags(this, sender);
        }
        #endregion
    }
}
