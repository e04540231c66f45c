namespace Melrevio.CZGLib.CZG2.Iec61850
{
  using System;

  using Melrevio.CZGLib.CZG;

  /// <summary>
  /// Представляет список записей-приемников для контроллера 4511
  /// </summary>
  [Serializable]
  public class InGoosePacketDataEntryList_4511 : InGoosePacketDataEntryList
  {
    #region  конструкторы

    /// <summary>
    /// Инициализирует новый экземпляр класса.
    /// </summary>
    /// <param name="owner">Владелец списка</param>
    public InGoosePacketDataEntryList_4511(CZGObject owner)
      : base(owner)
    {
    }

    #endregion  // конструкторы

    #region дополнительные свойства и методы
    /// <summary>
    /// Привязывает запись-приемник
    /// </summary>
    /// <param name="dataEntry">Запись-приемник</param>
    /// <param name="inputName">Название перпеменной</param>
    public override void BindingDataEntry(InGoosePacketDataEntry dataEntry, string inputName = null, Blocks.CzgDigitalBlockCircuit startCircuit = null)
    {
    }

    #endregion //  дополнительные свойства и методы
  }
}
