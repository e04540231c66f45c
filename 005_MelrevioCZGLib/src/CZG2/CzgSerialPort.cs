/*
 * Holds one serial port's settings: port index, interface type, speed, data bits, parity, stop
 * bits, symbol delay and network address. Each setting is backed by a CZG parameter created in the
 * constructor and read or written through the base's parameter accessors. A Type of 0 gives the
 * label "Com" and any other value gives "Usb", and that label chooses which entries of the owning
 * configuration's LZG limits list apply; speed, data bits, parity, stop bits and symbol delay use
 * suffixes 0 to 4. The limit properties reach the configuration through Owner.Owner, so they work
 * only once the port sits in a list that has an owner.
 */
using System;
using Melrevio.CZGLib.LZG2;

namespace Melrevio.CZGLib.CZG2
{
    [Serializable]
    public class CzgSerialPort : CZG.CZGElement<CzgSerialPorts>, CZG.IInterfaceSettings
    {
        #region Поля, методы и свойства (для работы с CZG)

        #region Индекс порта связи

        public enum PortParity
        {
            None,
            Odd,
            Even,
            Mark,
            Space
        }

        public CZG.ICzgParameter<int> PortIndex_Param { get; private set; }

        /// <summary>Индекс порта связи</summary>
        public int PortIndex
        {
            get { return GetCzgParameterValue<int>(PortIndex_Param); }
            set { SetCzgParameterValue(PortIndex_Param, value); }
        }

        #endregion // Индекс порта связи

        #region Тип интерфейса

        public CZG.ICzgParameter<int> Type_Param { get; private set; }

        /// <summary>Тип интерфейса</summary>
        public int Type
        {
            get { return GetCzgParameterValue<int>(Type_Param); }
            set { SetCzgParameterValue(Type_Param, value); }
        }

        #endregion // Тип порта связи

        #region Скорость порта связи

        public CZG.ICzgParameter<int> PortSpeed_Param { get; private set; }

        /// <summary>Скорость порта связи</summary>
        public int PortSpeed
        {
            get { return GetCzgParameterValue<int>(PortSpeed_Param); }
            set { SetCzgParameterValue(PortSpeed_Param, value); }
        }

        public LzgLimitEnum SpeedLimit
        {
            // The key is built from the label, e.g. Type 0 gives "ComInterface_0"; the as cast
            // yields null if that entry holds another kind of limit.
            get { return Owner.Owner.LZGConfig.LimitsList[PortTypeLabel + "Interface" + "_" + 0] as LzgLimitEnum; }
        }

        #endregion // Скорость порта связи

        #region Число бит в байте

        public CZG.ICzgParameter<int> DataBytes_Param { get; private set; }

        public int DataBytes
        {
            get { return GetCzgParameterValue<int>(DataBytes_Param); }
            set { SetCzgParameterValue(DataBytes_Param, value); }
        }

        public LzgLimitRange DataBytesLimit
        {
            get { return Owner.Owner.LZGConfig.LimitsList[PortTypeLabel + "Interface" + "_" + 1] as LzgLimitRange; }
        }

        #endregion // Число бит в байте

        #region Четность

        public CZG.ICzgParameter<string> Parity_Param { get; private set; }

        public string Parity
        {
            get { return GetCzgParameterValue<string>(Parity_Param); }
            set { SetCzgParameterValue(Parity_Param, value); }
        }

        public string DisplayParity
        {
            get
            {
                // Maps the stored parity value to its display name by finding the first limit
                // entry whose Value equals Parity; with no match the result is null, and
                // ParityLimit must be non-null for the lookup to run.
                return ParityLimit.Values.Find(x => x.Value.Equals(Parity))?.Name;
            }
        }

        public LzgLimitEnumWithValue ParityLimit
        {
            get { return Owner.Owner.LZGConfig.LimitsList[PortTypeLabel + "Interface" + "_" + 2] as LzgLimitEnumWithValue; }
        }

        #endregion // Четность

        #region Число стоп-бит

        public CZG.ICzgParameter<int> StopBits_Param { get; private set; }

        public int StopBits
        {
            get { return GetCzgParameterValue<int>(StopBits_Param); }
            set { SetCzgParameterValue(StopBits_Param, value); }
        }

        public LzgLimitRange StopBitsLimit
        {
            get { return Owner.Owner.LZGConfig.LimitsList[PortTypeLabel + "Interface" + "_" + 3] as LzgLimitRange; }
        }

        #endregion // Число стоп-бит

        #region Задержка символов

        public CZG.ICzgParameter<int> SymbDelay_Param { get; private set; }

        public int SymbDelay
        {
            get { return GetCzgParameterValue<int>(SymbDelay_Param); }
            set { SetCzgParameterValue(SymbDelay_Param, value); }
        }

        public LzgLimitRange SymbDelayLimit
        {
            get { return Owner.Owner.LZGConfig.LimitsList[PortTypeLabel + "Interface" + "_" + 4] as LzgLimitRange; }
        }

        #endregion // Задержка символов

        #region Сетевой адрес

        public CZG.ICzgParameter<int> NetworkAddress_Param { get; private set; }

        public int NetworkAddress
        {
            get { return GetCzgParameterValue<int>(NetworkAddress_Param); }
            set { SetCzgParameterValue(NetworkAddress_Param, value); }
        }

        #endregion // Сетевой адрес
        #endregion // Поля, методы и свойства (для работы с CZG)

        #region остальные Поля, свойства и конструктор
        private CZG.CZGInterface _linkInterface;

        public CZG.CZGInterface LinkedInterface
        {
            get { return _linkInterface; }
            set
            {
                _linkInterface = value;
                // Links both ways: a non-null interface gets this port as its LinkedSetting, while
                // assigning null clears only this side.
                if (value != null) _linkInterface.LinkedSetting = this;
            }
        }

        public CzgSerialPort()
        {
            // Every setting starts at 0 or, for parity, an empty string, except the network
            // address, which starts at 1; with an empty parity, DisplayParity finds no entry
            // unless some limit value is itself empty.
            PortIndex_Param = CreateCzgParameter<int>(0);
            Type_Param = CreateCzgParameter(0);
            PortSpeed_Param = CreateCzgParameter(0);
            DataBytes_Param = CreateCzgParameter(0);
            Parity_Param = CreateCzgParameter(string.Empty);
            StopBits_Param = CreateCzgParameter(0);
            SymbDelay_Param = CreateCzgParameter(0);
            NetworkAddress_Param = CreateCzgParameter(1);
        }

        public string PortTypeLabel
        {
            // Any Type other than 0, not just 1, yields "Usb".
            get { return Type == 0 ? "Com" : "Usb"; }
        }

        public override string GetPath()
        {
            // Com ports get the inherited Index appended, e.g. Index 2 gives "Com2"; a USB port's
            // path carries no index.
            return Type == 0 ? "Com" + Index : "Usb";
        }

        #endregion
    }
}
