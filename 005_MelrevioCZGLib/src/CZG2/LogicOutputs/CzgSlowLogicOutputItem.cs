/*
 * Holds one slow-logic output signal as a configuration element. Its type, address, description
 * and forwarding flag each live in a parameter object that the constructor creates, and the
 * properties read and write them through the base-class helpers. The element also serves itself to
 * clients through IClientSignal, where Signal returns the same instance.
 */
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.CZG2.MeasurementLogger.Settings;
using Melrevio.CZGLib.CZG2.Protocols.Iec104Server;
using Melrevio.CZGLib.CZG2.SlowLogic;
using System;

namespace Melrevio.CZGLib.CZG2.LogicOutputs
{
    /// <summary>
    /// Один элемент выходной логики
    /// </summary>
    public class CzgSlowLogicOutputItem : CZGElement<CzgSlowLogicOutputItemList>, IAddressable, ICalculatedValue, IClientSignal
    {
        public bool IsService { get; set; }
        /// <summary>
        /// One-based label built from the zero-based Index, so the element at Index 0 is named
        /// "SL_1".
        /// </summary>
        public string NumberName { get { return "SL_" + (Index + 1); } }
        #region SignalType_Param
        public ICzgParameter<LogicSignalType> SignalType_Param { get; private set; }

        public LogicSignalType SignalType
        {
            get { return GetCzgParameterValue(SignalType_Param); }
            set { SetCzgParameterValue(SignalType_Param, value); }
        }
        #endregion
        /// <summary>
        /// Сигналы которые сопоставлены данному медленному логическому сигналу (устанавливает ContentBlock для тех imos которые завязываются на данный медленный сигнал)
        /// </summary>
        public CzgImos2 Imos { get; set; }

        #region Address_Param
        public ICzgParameter<string> Address_Param { get; private set; }

        public string Address
        {
            get { return GetCzgParameterValue(Address_Param); }
            set
            {
                // An unchanged value returns early, so the parameter is not written again.
                if (Address == value)
                    return;
                SetCzgParameterValue(Address_Param, value);
            }
        }
        #endregion

        /// <summary>
        /// Routes the change through the owning list instead of setting the parameter here. With no
        /// Owner the call does nothing and the address stays as it was.
        /// </summary>
        public void SetAddress(string value)
        {
            if (Owner != null)
                Owner.ChangeAddress(this, value);
        }

        #region SendToFP_Param
        /// <summary>
        /// false - сигнал не подлежит передаче на вторичный пульт;
        /// true - сигнал подлежит передаче. 
        /// </summary>
        public ICzgParameter<bool> SendToFP_Param { get; private set; }

        public bool SendToFP
        {
            get { return GetCzgParameterValue(SendToFP_Param); }
            set { SetCzgParameterValue(SendToFP_Param, value); }
        }
        #endregion

        #region Description_Param
        public LangStringParameter Description_Param { get; private set; }

        public string Description
        {
            get { return GetCzgParameterValue(Description_Param); }
            set { SetCzgParameterValue(Description_Param, value); }
        }
        #endregion

        public int Id { get; set; }

        /// <summary>
        /// Address and description start empty, and forwarding to the secondary panel starts off.
        /// </summary>
        public CzgSlowLogicOutputItem(LogicSignalType sType)
        {
            Address_Param = CreateCzgParameter(String.Empty);
            Description_Param = CreateLangStringParameter(String.Empty);
            SignalType_Param = CreateCzgParameter(sType);
            SendToFP_Param = CreateCzgParameter(false);
        }

        /// <summary>
        /// IsService is set after the chained constructor has created all parameters. The logic
        /// signal type defaults to bool.
        /// </summary>
        public CzgSlowLogicOutputItem(bool isService, LogicSignalType sType = LogicSignalType.@bool)
            : this(sType)
        {
            IsService = isService;
        }

        public string SignalDescription { get => Description; }

        public bool NameIsChanged { get => Name_Param.IsChanged; }

        public object Signal => this;

        /// <summary>
        /// The explicit implementation keeps the client-facing SignalType, which reports the
        /// element's .NET type, apart from the public SignalType property that holds the logic
        /// signal type.
        /// </summary>
        Type IClientSignal.SignalType => typeof(CzgSlowLogicOutputItem);
    }
}
