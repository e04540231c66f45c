/*
 * Keeps the ordered signal list of one IEC 104 client server and reports changes to it. Add,
 * Remove and MoveTo change the underlying CzgChildObjectList and then raise the matching event.
 * Add also subscribes the list to the signal's parameter changes, and Remove unsubscribes it. When
 * a signal parameter changes, the list forwards the event and asks the matrix two owners above the
 * server to resync that signal's name and type.
 */
using System;
using System.Collections.Generic;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.Properties;

namespace Melrevio.CZGLib.CZG2.Protocols.Iec104Client
{
  [Serializable]
  public class ProtocolIec104SignalsList : CzgChildObjectList<ProtocolIec104SignalServer>
  {
    /// <summary>
    /// Kept so the parameter-change handler can reach the matrix through the server's owners.
    /// </summary>
    private readonly CzgIec104ClientServer _server;

    public ProtocolIec104SignalsList (CzgIec104ClientServer owner) : base (owner)
    {
      _server = owner;
    }

    #region Методы класса

    /// <summary>
    /// Метод добавления нового Iec104Сигнала для расчета
    /// </summary>
    /// <param name="signal">Сигнал</param>
    public void Add(ProtocolIec104SignalServer signal)
    {
      // The event is raised after insertion, so handlers already find the signal in the list.
      base.Add(signal);
      OnSignalAdded(signal);
      // Removing the handler before adding it keeps a single subscription even if the same signal
      // is added twice.
      signal.CzgParameterChanged -= ProtocolIec104SignalServerOnCzgParameterChanged;
      signal.CzgParameterChanged += ProtocolIec104SignalServerOnCzgParameterChanged;
    }

    /// <summary>
    /// Удаляет определенный сигнал из списка сигналов для расчета
    /// </summary>
    /// <param name="signal"></param>
    public void Remove(ProtocolIec104SignalServer signal)
    {
      base.Remove(signal);
      OnSignalRemoved(signal);
      // Once unsubscribed, changes on the removed signal no longer trigger the matrix sync.
      signal.CzgParameterChanged -= ProtocolIec104SignalServerOnCzgParameterChanged;
    }

    /// <summary>
    /// Перемещает (изменяет индекс) сигнал в список сигналов для расчета
    /// </summary>
    /// <param name="index"></param>
    /// <param name="signal"></param>
    public void MoveTo(int index, ProtocolIec104SignalServer signal)
    {
      if (!Contains(signal))
        throw new ArgumentException("The list does not contain the element.", "element");
      // Count itself is accepted as a target and means the end of the list.
      if (index < 0 || index > Count)
        throw new ArgumentOutOfRangeException("index", index, Resources.CZGElementListComponent_RemoveAt_Индекс_за_пределами_диапазона_списка_);
      // Direction is taken from the signal's Index before removal; for example, a signal at 3
      // moved to 1 counts as a move up.
      var isMoveUp = signal.Index > index;
      base.Remove(signal);
      // Removal shrinks Count by one, so the clamp keeps the target valid: in a list of 3,
      // MoveTo(3, s) inserts at 2, the last slot.
      Insert(Math.Min(index, Count), signal);
      OnSignalMoved(signal, isMoveUp);
    }

    #endregion

    #region События и методы его вызова

    /// <summary>
    /// NonSerialized on the backing field keeps subscribers out of the serialized list.
    /// </summary>
    [field: NonSerialized]
    public event EventHandler<CzgElementEventArgs<ProtocolIec104SignalServer>> Iec104SignalAdded;

    public void OnSignalAdded(ProtocolIec104SignalServer signal)
    {
      // The local copy means a handler detached between the null check and the call cannot cause a
      // null invocation.
      var handler = Iec104SignalAdded;
      if(handler != null)
        handler(this, new CzgElementEventArgs<ProtocolIec104SignalServer>(signal));
    }

    [field: NonSerialized]
    public event EventHandler<CzgElementEventArgs<ProtocolIec104SignalServer>> Iec104SignalRemoved;

    public void OnSignalRemoved(ProtocolIec104SignalServer signal)
    {
      var handler = Iec104SignalRemoved;
      if (handler != null)
        handler(this, new CzgElementEventArgs<ProtocolIec104SignalServer>(signal));
    }

    [field: NonSerialized]
    public event EventHandler<CustomCzgOwnerEventArgs<ProtocolIec104SignalServer, bool>> Iec104SignalMoved;

    public void OnSignalMoved(ProtocolIec104SignalServer signal, bool isMoveUp)
    {
      var handler = Iec104SignalMoved;
      if(handler != null)
        handler(this, new CustomCzgOwnerEventArgs<ProtocolIec104SignalServer, bool>(signal, isMoveUp));
    }

    [field: NonSerialized]
    internal event EventHandler<CzgParameterEventArgs> Iec104SignalCzgParameterChanged;

    /// <summary>
    /// Метод обработки событий смены конфигурационных параметров сигнала
    /// </summary>
    private void ProtocolIec104SignalServerOnCzgParameterChanged(object sender, CzgParameterEventArgs e)
    {
      // Outside listeners get the original sender first; the matrix is synced afterwards.
      var handler = Iec104SignalCzgParameterChanged;
      if (handler != null)
        handler(sender, e);
      // Requires the server's Owner and that owner's Owner to be set; e.Value goes to the name
      // sync on every parameter change, not only name changes.
      _server.Owner.Owner.Matrix.SyncIec104ClientSignalName(sender as ProtocolIec104SignalServer, e.Value);
      _server.Owner.Owner.Matrix.SyncIec104ClientSignalType(sender as ProtocolIec104SignalServer);
    }

    #endregion
  }
}
