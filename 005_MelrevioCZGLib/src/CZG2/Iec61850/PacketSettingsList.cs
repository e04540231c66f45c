namespace Melrevio.CZGLib.CZG2.Iec61850
{
  using System;
  using System.Collections.Generic;
  using System.Linq;

  using Melrevio.CZGLib.CZG;
  using Melrevio.CZGLib.CZG2.Blocks;
  using Melrevio.CZGLib.LZG2;

  using Syrotec.AltFXtension;

  /// <summary>
  /// Представляет список параметров входящих наборов данных GOOSE.
  /// </summary>
  [Serializable]
  public class PacketSettingsList : CzgChildObjectList<InGoosePacketSettings>
  {
    /// <summary>
    /// Получает список записей-приемников по типу данных без дублирования
    /// </summary>
    /// <param name="types">Типы искомых записей</param>
    /// <returns>Список записей-приемников</returns>
    public IEnumerable<InGoosePacketDataEntry> GetFilteredDataEntries(params InGoosePacketDataEntryType[] types)
    {
      // Matches every entry whose DataType is one of the given types; with no types passed nothing
      // matches, and the same entry object held by two sets would appear twice.
      return this.SelectMany(x => x.DataEntries).Where(x => x.DataType.In(types));
    }

    #region  переопределение

    /// <summary>
    /// Добавляет набор данных в список.
    /// </summary>
    /// <param name="packet">Набор данных</param>
    public new void Add(InGoosePacketSettings packet)
    {
      // The order is base insert, then event binding, then the add notification, so subscribers to
      // AddPacketSettingEventHandler see a set that is already in the list and already forwarding
      // its entry events.
      base.Add(packet);
      BindInGoosePacketSettingsEvents(packet);
      this.OnAddPacketSetting(packet);
    }

    /// <summary>
    /// Вставляет набор данных в список.
    /// </summary>
    /// <param name="index">Позиция в списке</param>
    /// <param name="packet">Набор данных</param>
    public new void Insert(int index, InGoosePacketSettings packet)
    {
      // Same order as Add; the index is handed straight to the base list, which decides what
      // happens when it is out of range.
      base.Insert(index, packet);
      BindInGoosePacketSettingsEvents(packet);
      this.OnAddPacketSetting(packet);
    }

    #endregion //  переопределение

    #region дополнительные свойства и методы

    /// <summary>
    /// Возвращает признак того, что список может пополнен новым наборов данных статуса прибора
    /// </summary>
    /// <returns>Возвращает признак того, что список может пополнен новым наборов данных статуса прибора</returns>
    public bool CanAddPacketSettings()
    {
      // Count is checked against the limit each time it is read, so a lowered limit in the
      // attached config makes this false even when sets already exceed it.
      return base.Count < this.MaxGooseInCount;
    }

    /// <summary>
    /// Возвращает максимальное количество входящих GOOSE
    /// </summary>
    public int MaxGooseInCount
    {
      get
      {
        // Assumes the list sits two levels below a CzgConfig2; any other owner chain throws an
        // InvalidCastException here.
        var czgConfig = (CzgConfig2)this.Owner.Owner;
        // Fallback limit used when no LZG config is attached or it has no range entry under this
        // key.
        var maxGooseInCount = 8;
        if (czgConfig.LZGConfig != null)
        {
          // Any limit under this key that is not an LzgLimitRange is ignored and the fallback
          // stays in force.
          var lzgLimitRange = czgConfig.LZGConfig.LimitsList["EthernetProtocols_61850_2"] as LzgLimitRange;
          if (lzgLimitRange != null)
          {
            // Max is converted with Convert.ToInt32, so a fractional value is rounded, for example
            // 7.6 becomes 8.
            maxGooseInCount = Convert.ToInt32(lzgLimitRange.Max);
          }
        }

        return maxGooseInCount;
      }
    }

    /// <summary>
    /// Инициализирует новый экземпляр класса
    /// </summary>
    /// <param name="owner">Объект - владелей списка</param>
    public PacketSettingsList(CZGObject owner)
      : base(owner)
    {
    }

    /// <summary>
    /// Добавляет параметры входящего набора данных в список пользователем
    /// </summary>
    /// <param name="packetsettings">Параметры входящего набора данных</param>
    public virtual void AddByUser(InGoosePacketSettings packetsettings, CzgDigitalBlockCircuit firstAssignedDigitalBlockCircuit = null)
    {
      this.Add(packetsettings);
    }

    /// <summary>
    /// Удаляет пустые наборы данных
    /// </summary>
    public void RemoveEmptyPacketSettings()
    {
      // Iterates over a snapshot because RemovePacketSetting changes the list while the loop runs.
      foreach (var packetSetting in this.ToList())
      {
        if (!packetSetting.DataEntries.Any())
        {
          this.RemovePacketSetting(packetSetting);
        }
      }
    }

    /// <summary>
    /// Удаляет все наборы данных
    /// </summary>
    public void RemoveAllPacketSetting()
    {
      // Goes through RemovePacketSetting for each set instead of clearing the list, so every set
      // is unbound and raises its own removal event.
      foreach (var packetSetting in this.ToList())
      {
        this.RemovePacketSetting(packetSetting);
      }
    }

    /// <summary>
    /// Удаляет параметры входящего набора данных
    /// </summary>
    /// <param name="item">Параметры входящего набора данных</param>
    public void RemovePacketSetting(InGoosePacketSettings item)
    {
      // Handlers are detached even when the item was not in the list, and the removal event is
      // raised in either case.
      this.Remove(item);
      UnbindInGoosePacketSettingsEvents(item);
      this.OnRemovePacketSetting(item);
    }

    /// <summary>
    /// Установка обработчиков событий
    /// </summary>
    /// <param name="packet">Входящий пакет</param>
    private void BindInGoosePacketSettingsEvents(InGoosePacketSettings packet)
    {
      if (packet == null)
      {
        return;
      }

      // Removing before adding keeps each handler attached only once when the same set is added or
      // inserted again.
      packet.DataEntries.ReceiverPathRemovedHandler -= this.OnReceiverPathRemovedHandler;
      packet.DataEntries.ReceiverPathRemovedHandler += this.OnReceiverPathRemovedHandler;
      packet.DataEntries.ReceiverPathAddedHandler -= this.OnReceiverPathAddedHandler;
      packet.DataEntries.ReceiverPathAddedHandler += this.OnReceiverPathAddedHandler;
      packet.DataEntries.ExternalReferenceParameterChanged -= this.OnExternalReferenceParameterChanged;
      packet.DataEntries.ExternalReferenceParameterChanged += this.OnExternalReferenceParameterChanged;
      packet.DataEntries.RemoveDataEntryHandler -= this.OnRemoveDataEntryHandler;
      packet.DataEntries.RemoveDataEntryHandler += this.OnRemoveDataEntryHandler;
    }

    /// <summary>
    /// Снятие обработчиков событий
    /// </summary>
    /// <param name="packet">Входящий пакет</param>
    private void UnbindInGoosePacketSettingsEvents(InGoosePacketSettings packet)
    {
      if (packet == null)
      {
        return;
      }

      packet.DataEntries.ReceiverPathRemovedHandler -= this.OnReceiverPathRemovedHandler;
      packet.DataEntries.ReceiverPathAddedHandler -= this.OnReceiverPathAddedHandler;
      packet.DataEntries.ExternalReferenceParameterChanged -= this.OnExternalReferenceParameterChanged;
      packet.DataEntries.RemoveDataEntryHandler -= this.OnRemoveDataEntryHandler;
    }

    /// <summary>
    /// Событие удаления записи-приемника
    /// </summary>
    [field: NonSerialized]
    public event EventHandler<CzgElementEventArgs<InGoosePacketDataEntry>> RemoveDataEntryHandler;

    /// <summary>
    /// Обработка удаления записи-приемника
    /// </summary>
    /// <param name="sender">Отправитель</param>
    /// <param name="e">Аргумент</param>
    private void OnRemoveDataEntryHandler(object sender, CzgElementEventArgs<InGoosePacketDataEntry> e)
    {
      // Copying to a local keeps the null check and the call on the same delegate even if a
      // subscriber detaches in between; the same pattern is used by the other forwarders.
      var eventHandler = this.RemoveDataEntryHandler;
      if (eventHandler != null)
      {
        // The original sender, which is the entry list, is passed on rather than this list.
        eventHandler(sender, e);
      }
    }

    /// <summary>
    /// Событие изменения привязки записи к внешней по отношению к связке контроллер-БФСс переменной или сигналу
    /// </summary>
    [field: NonSerialized]
    public event EventHandler<CzgParameterEventArgs> ExternalReferenceParameterChanged;

    /// <summary>
    /// Обработка изменения привязки записи к внешней по отношению к связке контроллер-БФСс переменной или сигналу
    /// </summary>
    /// <param name="sender">Отправитель</param>
    /// <param name="e">Аргументы</param>
    private void OnExternalReferenceParameterChanged(object sender, CzgParameterEventArgs e)
    {
      var eventHandler = this.ExternalReferenceParameterChanged;
      if (eventHandler != null)
      {
        eventHandler(sender, e);
      }
    }

    /// <summary>
    /// Событие возникающее при добавлении принимающего устройства в запись-приемник
    /// </summary>
    [field: NonSerialized]
    public event EventHandler<CustomEventArgs<string>> ReceiverPathAddedHandler;

    /// <summary>
    /// Обработка добавления принимающего устройства в запись-приемник
    /// </summary>
    /// <param name="sender">Отправитель</param>
    /// <param name="e">Аргументы</param>
    private void OnReceiverPathAddedHandler(object sender, CustomEventArgs<string> e)
    {
      var eventHandler = this.ReceiverPathAddedHandler;
      if (eventHandler != null)
      {
        eventHandler(sender, e);
      }
    }

    /// <summary>
    /// Событие возникающее при Удалении принимающего устройства из записи-приемника
    /// </summary>
    [field: NonSerialized]
    public event EventHandler<CustomEventArgs<string>> ReceiverPathRemovedHandler;

    /// <summary>
    /// Обработка удаления принимающего устройства из записи-приемника
    /// </summary>
    /// <param name="sender">Отправитель</param>
    /// <param name="e">Аргументы</param>
    private void OnReceiverPathRemovedHandler(object sender, CustomEventArgs<string> e)
    {
      var eventHandler = this.ReceiverPathRemovedHandler;
      if (eventHandler != null)
      {
        eventHandler(sender, e);
      }
    }

    /// <summary>
    /// Событие удаления входящего набора данных.
    /// </summary>
    [field: NonSerialized]
    public event EventHandler<CzgElementEventArgs<InGoosePacketSettings>> RemovePacketSettingEventHandler;

    /// <summary>
    /// Вызывает событие удаления входящего набора данных.
    /// </summary>
    /// <param name="item">Параметры входящего набора данных</param>
    private void OnRemovePacketSetting(InGoosePacketSettings item)
    {
      var handler = this.RemovePacketSettingEventHandler;
      if (handler != null)
      {
        // Unlike the forwarded entry events, the set events use this list as the sender.
        handler(this, new CzgElementEventArgs<InGoosePacketSettings>(item));
      }
    }

    /// <summary>
    /// Событие добавления входящего набора данных.
    /// </summary>
    [field: NonSerialized]
    public event EventHandler<CzgElementEventArgs<InGoosePacketSettings>> AddPacketSettingEventHandler;

    /// <summary>
    /// Вызывает событие добавления входящего набора данных.
    /// </summary>
    /// <param name="item">Параметры входящего набора данных</param>
    private void OnAddPacketSetting(InGoosePacketSettings item)
    {
      var handler = this.AddPacketSettingEventHandler;
      if (handler != null)
      {
        handler(this, new CzgElementEventArgs<InGoosePacketSettings>(item));
      }
    }

    #endregion //  дополнительные свойства и методы
  }
}
