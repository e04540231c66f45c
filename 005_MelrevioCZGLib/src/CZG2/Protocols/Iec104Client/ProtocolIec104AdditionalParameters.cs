using System;
using Melrevio.CZGLib.CZG;

namespace Melrevio.CZGLib.CZG2.Protocols.Iec104Client
{
  // ReSharper disable InconsistentNaming
  [Serializable]
  public class ProtocolIec104AdditionalParameters : CZGElement<CzgIec104ClientServerList>
  {
    #region Поля класса

    /// <summary>
    /// Длина ASDU адреса (2), обязательный
    /// </summary>
    private readonly ICzgParameter<short> _addrsASDUSize;

    /// <summary>
    /// Длина поля причины (2), обязательный 
    /// </summary>
    private readonly ICzgParameter<short> _fieldSize;

    /// <summary>
    /// Длина адреса информационного объекта (3), обязательный
    /// </summary>
    private readonly ICzgParameter<short> _addrObjectInfoSize;  
    
    /// <summary>
    /// Максимально допустимое количество APDU, не квитированных подтверждением (12);
    /// </summary>
    private readonly ICzgParameter<short> _apduNoAcceptMaxCount;
    
    /// <summary>
    /// Максимально допустимое количество I-форматов, полученных, но не квитированных подтверждением (8);
    /// </summary>
    private readonly ICzgParameter<short> _dispatchACKUponReceiptAPDU;
    
    /// <summary>
    /// Таймаут установленного соединения (сек. 30);
    /// </summary>
    private readonly ICzgParameter<short> _timeOutEstablishedConnected;

    /// <summary>
    /// Таймаут на отправку или тест APDU (сек. 15);
    /// </summary>
    private readonly ICzgParameter<short> _timeOutOnSenderOrTestingAPDU;

    /// <summary>
    /// Таймаут на подтверждение при отсутствии сообщения с данными (сек. 10);
    /// </summary>
    private readonly ICzgParameter<short> _timeoutOnAcknowledgementIfNoDataMessagePresent;
    
    /// <summary>
    /// Таймаут на посылку тестовых блоков в случает долгих простоев (сек. 20).
    /// </summary>
    private readonly ICzgParameter<short> _timeoutForSendingTestBlocksInCaseOfLongIdleTime;

    /// <summary>
    /// Флаг недействительности
    /// </summary>
    private readonly ICzgParameter<bool> _flagOfInvalidity;

    #endregion
    #region Свойства класса

    /// <summary>
    /// Each property is a thin wrapper: the getter returns the wrapped parameter's value and the
    /// setter hands the value to the base helper, with no checks of its own in this class.
    /// </summary>
    public short AddrsASDUSize { get { return GetCzgParameterValue(_addrsASDUSize); } set { SetCzgParameterValue(_addrsASDUSize, value); } }
    public short FieldSize { get { return GetCzgParameterValue(_fieldSize); } set { SetCzgParameterValue(_fieldSize, value); } }
    public short AddrObjectInfoSize { get { return GetCzgParameterValue(_addrObjectInfoSize); } set { SetCzgParameterValue(_addrObjectInfoSize, value); } } 
    public short APDUNoAcceptMaxCount { get { return GetCzgParameterValue(_apduNoAcceptMaxCount); } set { SetCzgParameterValue(_apduNoAcceptMaxCount, value); } }
    public short DispatchACKUponReceiptAPDU { get { return GetCzgParameterValue(_dispatchACKUponReceiptAPDU); } set { SetCzgParameterValue(_dispatchACKUponReceiptAPDU, value); } }
    public short TimeOutEstablishedConnected { get { return GetCzgParameterValue(_timeOutEstablishedConnected); } set { SetCzgParameterValue(_timeOutEstablishedConnected, value); } }
    public short TimeOutOnSenderOrTestingAPDU { get { return GetCzgParameterValue(_timeOutOnSenderOrTestingAPDU); } set { SetCzgParameterValue(_timeOutOnSenderOrTestingAPDU, value); } }
    public short TimeoutOnAcknowledgementIfNoDataMessagePresent { get { return GetCzgParameterValue(_timeoutOnAcknowledgementIfNoDataMessagePresent); } set { SetCzgParameterValue(_timeoutOnAcknowledgementIfNoDataMessagePresent, value); } }
    public short TimeoutForSendingTestBlocksInCaseOfLongIdleTime { get { return GetCzgParameterValue(_timeoutForSendingTestBlocksInCaseOfLongIdleTime); } set { SetCzgParameterValue(_timeoutForSendingTestBlocksInCaseOfLongIdleTime, value); } }
    /// <summary>
    /// The only bool parameter; the loader reads it last, from position 16.
    /// </summary>
    public bool FlagOfInvalidity { get { return GetCzgParameterValue(_flagOfInvalidity); } set { SetCzgParameterValue(_flagOfInvalidity, value); } }
    /// <summary>
    /// A plain auto-property, not wrapped in a parameter, so setting it bypasses
    /// SetCzgParameterValue; neither constructor assigns it, so it starts null.
    /// </summary>
    public CzgIec104ClientServer ClientServer { get; set; }

    /// <summary>
    /// Значения по умолчанию
    /// </summary>
    public ProtocolIec104AdditionalParameters()
    {
      _addrsASDUSize = CreateCzgParameter<short>(2);
      _fieldSize = CreateCzgParameter<short>(2);
      _addrObjectInfoSize = CreateCzgParameter<short>(3);
      _apduNoAcceptMaxCount = CreateCzgParameter<short>(12);
      _dispatchACKUponReceiptAPDU = CreateCzgParameter<short>(8);
      _timeOutEstablishedConnected = CreateCzgParameter<short>(30);
      _timeOutOnSenderOrTestingAPDU = CreateCzgParameter<short>(15);
      _timeoutOnAcknowledgementIfNoDataMessagePresent = CreateCzgParameter<short>(10);
      _timeoutForSendingTestBlocksInCaseOfLongIdleTime = CreateCzgParameter<short>(20);
      // The type argument is inferred as bool from the literal.
      _flagOfInvalidity = CreateCzgParameter(false);
    }

    /// <summary>
    /// Reads every value through the public properties of copy, so copy must not be null;
    /// CreateCzgParameter receives values, not the source's parameter fields.
    /// </summary>
    public ProtocolIec104AdditionalParameters(ProtocolIec104AdditionalParameters copy)
    {
      _addrsASDUSize = CreateCzgParameter(copy.AddrsASDUSize);
      _fieldSize = CreateCzgParameter(copy.FieldSize);
      _addrObjectInfoSize = CreateCzgParameter(copy.AddrObjectInfoSize);
      _apduNoAcceptMaxCount = CreateCzgParameter(copy.APDUNoAcceptMaxCount);
      _dispatchACKUponReceiptAPDU = CreateCzgParameter(copy.DispatchACKUponReceiptAPDU);
      _timeOutEstablishedConnected = CreateCzgParameter(copy.TimeOutEstablishedConnected);
      _timeOutOnSenderOrTestingAPDU = CreateCzgParameter(copy.TimeOutOnSenderOrTestingAPDU);
      _timeoutOnAcknowledgementIfNoDataMessagePresent = CreateCzgParameter(copy.TimeoutOnAcknowledgementIfNoDataMessagePresent);
      _timeoutForSendingTestBlocksInCaseOfLongIdleTime = CreateCzgParameter(copy.TimeoutForSendingTestBlocksInCaseOfLongIdleTime);
      // ClientServer is not copied, so the copy starts with it null; only the ten parameter values
      // carry over.
      _flagOfInvalidity = CreateCzgParameter(copy.FlagOfInvalidity);
    }
    
    #endregion
  }
  // ReSharper restore InconsistentNaming
}
