/*
 * Holds one calculated setting as a set of CZG parameters created in the constructor. Plain
 * properties read and write the values through GetCzgParameterValue and SetCzgParameterValue. The
 * list loaders and writers fill and store these fields by slot. GetPath identifies the setting by
 * its name.
 */
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.LZG.Units;


namespace Melrevio.CZGLib.CZG2.Measurings
{
  /// <summary>
  /// Рассчетная уставка
  /// </summary>  
  [System.Serializable]
  public class CalculatedMeasuringSetting : CZGElement<CalculatedMeasuringSettingList>
  {
    public ICzgParameter<string> Name_Param { get; private set; }
    /// <summary>
    /// Имя
    /// </summary>
    public string Name { get { return GetCzgParameterValue(Name_Param); } set { SetCzgParameterValue(Name_Param, value); } }

    public CZGParameter<double> Value_Param { get; private set; }
    /// <summary>
    /// Значение уставки
    /// </summary>
    public double Value
    {
      get { return GetCzgParameterValue(Value_Param); }
      set { SetCzgParameterValue(Value_Param, value); }
    }

    public ICzgParameter<double> MinValue_Param { get; private set; }
    /// <summary>
    /// Ммнимальное значение уставки
    /// </summary>
    public double MinValue { get { return GetCzgParameterValue(MinValue_Param); } set { SetCzgParameterValue(MinValue_Param, value); } }

    public ICzgParameter<double> MaxValue_Param { get; private set; }
    /// <summary>
    /// Максимальное значение уставки
    /// </summary>
    public double MaxValue { get { return GetCzgParameterValue(MaxValue_Param); } set { SetCzgParameterValue(MaxValue_Param, value); } }
    
    public ICzgParameter<LZGUnit> MeasuringUnit_Param { get; private set; }
    /// <summary>
    /// Единица измерения
    /// </summary>
    public LZGUnit MeasuringUnit { get { return GetCzgParameterValue(MeasuringUnit_Param); } set { SetCzgParameterValue(MeasuringUnit_Param, value); } }

    public LangStringParameter Description_Param { get; private set; }
    /// <summary>
    /// Returns the parameter object itself rather than a value, and the setter replaces that
    /// object. Callers therefore edit Ru and En on it directly.
    /// </summary>
    public LangStringParameter Description { get { return Description_Param; } set { Description_Param = value; } }

    public ICzgParameter<bool> EditableInLapnu_Param { get; private set; }
    /// <summary>
    /// Доступна ли уставка непосредственно для редактирования во внешних программах?
    /// </summary>
    public bool EditableInLapnu { get { return GetCzgParameterValue(EditableInLapnu_Param); } set { SetCzgParameterValue(EditableInLapnu_Param, value); } }

    /// <summary>
    /// Starts with an empty name, a zero value and zero limits, a false edit flag and empty Russian
    /// and English descriptions. The unit parameter gets no explicit initial value.
    /// </summary>
    public CalculatedMeasuringSetting()
    {
      Name_Param = CreateCzgParameter(string.Empty);
      Value_Param = CreateCzgParameter(0.0);
      MinValue_Param = CreateCzgParameter(0.0);
      MaxValue_Param = CreateCzgParameter(0.0);
      MeasuringUnit_Param = CreateCzgParameter<LZGUnit>();
      Description_Param = CreateLangStringParameter("", "");      
      EditableInLapnu_Param = CreateCzgParameter(false);
    }

    public override string GetPath()
    {
      return Name;
    }
  }
}
