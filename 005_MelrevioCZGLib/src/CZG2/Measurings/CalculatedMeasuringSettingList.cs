using System;

namespace Melrevio.CZGLib.CZG2.Measurings
{
  /// <summary>
  /// Список рассчетных уставок
  /// </summary>
  [Serializable]
  public class CalculatedMeasuringSettingList : CzgElementListComponent2<CalculatedMeasuringSetting>
  {
    /// <summary>
    /// The component name under which this list is stored in the ETAL document. Renaming it breaks
    /// loading of existing files.
    /// </summary>
    public const string _ComponentName = "CalcMeaSettings";
    /// <summary>
    /// Имя компонента списка в ЕТАЛ-документе.
    /// </summary>
    public override string ComponentName { get { return _ComponentName; } }

    #region Конструкторы
    public CalculatedMeasuringSettingList(CzgConfig2 owner)
      :base(owner)
    {      
    }
    #endregion

    #region Методы
    /// <summary>
    /// Добавляет элемент в коллекцию.
    /// </summary>
    /// <param name="measuringSetting"></param>
    public void Add(CalculatedMeasuringSetting measuringSetting)
    {
      if (measuringSetting == null) throw new ArgumentNullException("measuringSetting");
      base.Add(measuringSetting);
    }

    /// <summary>
    /// Удаляет 
    /// </summary>
    /// <param name="measuringSetting"></param>
    public void Remove(CalculatedMeasuringSetting measuringSetting)
    {
      if (measuringSetting == null) throw new ArgumentNullException("measuringSetting");
      base.Remove(measuringSetting);
    }

    /// <summary>
    /// Перемещает измерение на позицию. Тем самым изменяя позицию элементов
    /// </summary>
    /// <param name="index"></param>
    /// <param name="measuring"></param>
    public void MoveTo(int index, CalculatedMeasuringSetting measuring)
    {
      if (measuring == null) throw new ArgumentNullException("measuringSetting");
      // The index must point at an existing position, from 0 to Count-1.
      if (index < 0 || index >= Count) throw new ArgumentOutOfRangeException("index");

      base.MoveTo(index, measuring);
    }
    #endregion
  }
}
