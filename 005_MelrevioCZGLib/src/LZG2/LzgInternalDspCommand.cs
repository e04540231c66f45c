using System;
using Melrevio.CZGLib.LZG;

namespace Melrevio.CZGLib.LZG2
{
  [Serializable]
  public class LzgInternalDspCommand : LzgElement<LzgInternalDspCommandList>
  {
    #region Конкретные реализации полей

    /// <summary>
    /// Only the first six flags are filled by the shown loader; the rest keep their default false.
    /// </summary>
    public bool SignalRPA; //Через сигнал RPA
    public bool SignalECS_AER; //Через сигнал ECS_AER
    public bool SignalBS; //Через сигнал БС
    public bool SignalRPA635; //Через сигнал RPA-6/3.5
    public bool SignalECSLapnu; //Через сигнал ЭЦС-Лапнуу
    public bool SignalCommDevice; //Сигнал от внешнего устройства по каналу связи
    public bool SignalRPAExport; //Через export сигнала RPA 
    public bool SignalBCExport; //Через export сигнала БЦ
    public bool SignalSki; //Через СКИ
    public bool SignalWaveDLL;
    public bool SignalDIO;
    #endregion

    #region Конструкторы

    public LzgInternalDspCommand()
    {
    }
    #endregion
  }
}
