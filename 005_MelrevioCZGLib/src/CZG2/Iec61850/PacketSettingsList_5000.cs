namespace Melrevio.CZGLib.CZG2.Iec61850
{
  using System;

  using Melrevio.CZGLib.CZG;
  using Melrevio.CZGLib.CZG2.Blocks;

  /// <summary>
  /// Представляет список параметров входящих наборов данных GOOSE для контроллера 5000
  /// </summary>
  [Serializable]
  public class PacketSettingsList_5000 : PacketSettingsList
  {
    #region  дополнительные свойства и метоы

    /// <summary>
    /// Инициализирует новый экземпляр класса
    /// </summary>
    /// <param name="owner">Объект - владелей списка</param>
    public PacketSettingsList_5000(CZGObject owner)
      : base(owner)
    {
    }

    /// <summary>
    /// Добавляет параметры входящего набора данных в список пользователем
    /// </summary>
    /// <param name="packetsettings">Параметры входящего набора данных</param>
    public override void AddByUser(InGoosePacketSettings packetsettings, CzgDigitalBlockCircuit firstAssignedDigitalBlockCircuit = null)
    {
      // The set is added and announced before its first entry exists, so add subscribers see an
      // empty DataEntries list.
      this.Add(packetsettings);
      var czgConfig = packetsettings.GetOwner<CzgConfig2>();
      if (czgConfig == null)
      {
        // Without a CzgConfig2 owner the set stays in the list with no entries, which
        // RemoveEmptyPacketSettings would later remove.
        return;
      }

      var dataEntry = new InGoosePacketDataEntry(packetsettings)
                      {
                        PacketName = packetsettings.DataEntries.GetNewDataEntryName()
                      };
      packetsettings.DataEntries.Add(dataEntry);
      // The type is set after the entry joins the list, so anything reacting to the add sees the
      // entry before its type is bool.
      dataEntry.DataType = InGoosePacketDataEntryType.@bool;
      packetsettings.DataEntries.BindingDataEntry(dataEntry, null);
    }

    #endregion //  дополнительные свойства и метоы
  }
}
