using System;
using Melrevio.CZGLib.Properties;

namespace Melrevio.CZGLib.CZG.Blocks
{
  /// <summary>
  /// Цифровой вход шкафа.
  /// </summary>
  [Serializable]
  public class CzgDigitalCabinetInput : CZGElement<CzgDigitalCabinetInputList>
  {
    /// <summary>
    /// Each input owns one terminal pair, registered as a child entity.
    /// </summary>
    public CzgTerminalPair Terminals { get; private set; }

    public CzgDigitalCabinetInput()
    {
      RegisterChildEntities(Terminals = new CzgTerminalPair());
    }

    #region Overrides of CZGElement

    protected override void OnNameChanged()
    {
      base.OnNameChanged();

      // Отправить событие о том, что поменяли имя - в списке ЦВШ в редакторе нужно обновить информацию отображаемую для ЦВШ
      // Потомучто из редактора блоков - в списке ЦВШ можно править их имена
      if (Owner != null)
        Owner.OnDigitalCabinetInputNameChanged(this);
    }
    #endregion
  }
}
