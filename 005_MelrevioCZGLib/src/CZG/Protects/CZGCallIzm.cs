using System;
using Melrevio.CZGLib.CZG.Chains;
using Melrevio.CZGLib.CZG.Switch;
using Melrevio.CZGLib.CZGFileIO;

namespace Melrevio.CZGLib.CZG.Protects
{

  #region CZGCallIzm

  /// <summary>
  /// Базовый класс для всех уставок телеизмерений.
  /// </summary>
  [Serializable]
  public abstract class CZGCallIzm : CZGElement<CZGCallIzmList>
  {
    #region Overrides

    /// <summary>
    /// Индекс (positive-zero-based) измнения в списках Vector, Protect или ProtectList.
    /// В зависимости от вида уставки телеизмерения.
    /// </summary>
    public abstract int IzmIndex { get; }

    #endregion

    #region Private fields

    private readonly CZGCallIzmType m_CallIzmType;
    #endregion

    /// <summary>
    /// Заголовок уставки телеизмерения для экрана ЖК МП 2.
    /// </summary>
    public ICzgParameter<string> LcdTitle_Param { get; private set; }

    /// <summary>
    /// Константа сглаживания для мгновенных значений.
    /// </summary>
    public ICzgParameter<double> SmoothCoeff_Param { get; private set; }

    /// <summary>
    /// Вид уставки телеизмерения.
    /// </summary>
    public CZGCallIzmType CallIzmType
    {
      get { return m_CallIzmType; }
    }

    /// <summary>
    /// Заголовок уставки телеизмерения для экрана ЖК МП 2.
    /// </summary>
    public string LcdTitle
    {
      get { return this.GetCzgParameterValue(LcdTitle_Param); }
      set { this.SetCzgParameterValue(LcdTitle_Param, value); }
    }

    /// <summary>
    /// Константа сглаживания для мгновенных значений.
    /// </summary>
    public double SmoothCoeff
    {
      get { return this.GetCzgParameterValue(SmoothCoeff_Param); }
      set { this.SetCzgParameterValue(SmoothCoeff_Param, value); }
    }

    #region Constructor
    /// <summary>
    /// Конструктор.
    /// </summary>
    /// <param name="owner">Владелец - коллекция уставок телеизмерений.</param>
    /// <param name="callIzmType">Вид уставки телеизмерения.</param>
    protected CZGCallIzm(CZGCallIzmList owner, CZGCallIzmType callIzmType)
      : base(owner)
    {
      m_CallIzmType = callIzmType;

      LcdTitle_Param = CreateCzgParameter(string.Empty);
      // A new setting starts with an empty title and a smoothing constant of 1.0 until the loader
      // or caller sets them.
      SmoothCoeff_Param = CreateCzgParameter(1.0);
    }
    #endregion
  }

  #endregion

  #region CZGAnalogCallIzm

  /// <summary>
  /// Уставка телеизмерения сигнала.
  /// </summary>
  [Serializable]
  public class CZGAnalogCallIzm : CZGCallIzm
  {
    #region Overrides of CZGCallIzm

    /// <summary>
    /// Индекс (positive-zero-based) измнения в списках Vector, Protect или ProtectList.
    /// В зависимости от вида уставки телеизмерения.
    /// </summary>
    public override int IzmIndex
    {
      // Sorting analog settings by IzmIndex follows the position of the vector in its list.
      get { return Vector.Index; }
    }

    #endregion

    public ICzgParameter<CzgCallIzmVectorModuleUnitType> VectorModuleUnitType_Param { get; private set; }

    /// <summary>
    /// Vector is set only in the constructor and is never null, which the indexer lookups rely on.
    /// </summary>
    public CZGVector Vector { get; private set; }

    /// <summary>
    /// Вид измерения вектора.
    /// </summary>
    public CzgCallIzmVectorMeasuringType VectorMeasuringType { get; private set; }

    /// <summary>
    /// Вид измерения модуля вектора.
    /// </summary>
    public CzgCallIzmVectorModuleUnitType VectorModuleUnitType
    {
      get { return this.GetCzgParameterValue(VectorModuleUnitType_Param); }
      set { this.SetCzgParameterValue(VectorModuleUnitType_Param, value); }
    }

    #region Constructor
    /// <summary>
    /// Конструктор.
    /// </summary>
    /// <param name="owner">Владелец - коллекция уставок телеизмерений.</param>
    /// <param name="vector">Вектор.</param>
    public CZGAnalogCallIzm(CZGCallIzmList owner, CZGVector vector)
      : this(owner, vector, CzgCallIzmVectorMeasuringType.ModuleAngle)
    {
      
    }

    /// <summary>
    /// Конструктор.
    /// </summary>
    /// <param name="owner">Владелец - коллекция уставок телеизмерений.</param>
    /// <param name="vector">Вектор.</param>
    /// <param name="vectorMeasuringType">Вид измерения вектора.</param>
    public CZGAnalogCallIzm(CZGCallIzmList owner, CZGVector vector, CzgCallIzmVectorMeasuringType vectorMeasuringType)
      : base(owner, CZGCallIzmType.Analog)
    {
      if (vector == null) throw new ArgumentNullException("vector");

      // The module unit starts as Absolute; the loader overwrites it from field 8.
      VectorModuleUnitType_Param = CreateCzgParameter(CzgCallIzmVectorModuleUnitType.Absolute);

      Vector = vector;
      VectorMeasuringType = vectorMeasuringType;
    }
    #endregion
  }

  #endregion

  #region CZGProtectCallIzm

  /// <summary>
  /// Базовый класс для уставок телеизмерений защит.
  /// </summary>
  [Serializable]
  public abstract class CZGProtectCallIzm : CZGCallIzm
  {
    #region Private fields

    private readonly CZGProtectCallIzmType m_ProtectCallIzmType;

    private readonly CZGProtect m_Protect;
    #endregion

    /// <summary>
    /// Вид уставки телеизмерения для защиты.
    /// </summary>
    public CZGProtectCallIzmType ProtectCallIzmType
    {
      get { return m_ProtectCallIzmType; }
    }

    /// <summary>
    /// Защита для которой создаётся уставка.
    /// </summary>
    public CZGProtect Protect
    {
      get { return m_Protect; }
    }

    #region Constructor
    /// <summary>
    /// Конструктор.
    /// </summary>
    /// <param name="owner">Владелец - коллекция уставок телеизмерений.</param>
    /// <param name="protect">Защита для которой создаётся уставка.</param>
    /// <param name="protectCallIzmType">Вид уставки телеизмерения для защиты.</param>
    protected CZGProtectCallIzm(CZGCallIzmList owner, CZGProtect protect, CZGProtectCallIzmType protectCallIzmType)
      : base(owner, CZGCallIzmType.Protect)
    {
      // Protect is never null, because the sorting and the lookups dereference it.
      if (protect == null) throw new ArgumentNullException("protect");
      m_ProtectCallIzmType = protectCallIzmType;
      m_Protect = protect;
    }
    #endregion
  }

  #endregion
}
