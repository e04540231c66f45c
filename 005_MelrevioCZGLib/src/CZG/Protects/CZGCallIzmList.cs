/*
 * Keeps the telemetry setpoints of one configuration in a single list and offers typed add methods
 * and lookups over it. Each add method in this class builds or takes an element owned by this list
 * and inserts it at the position GetCallIzmInsertPos picks, so setpoints added this way stay
 * ordered by kind first and then by the indexes of the vector, protection or switch they belong
 * to. Lookups scan the whole list with OfType and FirstOrDefault, so each returns the first match
 * in list order, or null when none matches. The removal methods only forward to the base list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melrevio.CZGLib.CZG.Chains;
using Melrevio.CZGLib.CZG.Switch;
using Melrevio.CZGLib.CZGFileIO;

namespace Melrevio.CZGLib.CZG.Protects
{
  #region CzgCallIzmList

  /// <summary>
  /// Коллекция уставок телеизмерений.
  /// </summary>
  [Serializable]
  public class CZGCallIzmList : CzgElementListComponent<CZGCallIzm, CZGConfig>
  {
    #region Static & Const
    
    /// <summary>
    /// Имя в czg-файле списка уставок телеизмерений.
    /// </summary>
    public const string _ComponentName = "CallIzm";

    #endregion

    #region Overrides of CzgElementListComponent<CZGCallIzm,CZGConfig>

    /// <summary>
    /// Имя источника данных ListComponent.
    /// Которое будет записано в czg-файл, а также появится в сообщениях об ошибках.
    /// </summary>
    public override string ComponentName
    {
      // The same constant names the czg file section and appears in load error messages, so a
      // rename changes both.
      get { return _ComponentName; }
    }

    #endregion

    #region Constructor
    /// <summary>
    /// Конструктор.
    /// </summary>
    /// <param name="owner">Конфигурация.</param>
    public CZGCallIzmList(CZGConfig owner)
      : base(owner)
    {
    }
    #endregion

    /// <summary>
    /// Finds where a new setpoint belongs by scanning from the start for the first element that
    /// must come after it; this gives a sorted result only if the list is already in that order.
    /// Elements whose keys all equal the new one's are passed over, so the new element goes after
    /// its duplicates. Example: two Analog setpoints with vector indexes 0 and 2; adding vector 1
    /// fails the test at i = 0 (1 &lt; 0 is false) and returns 1 at i = 1 (1 &lt; 2).
    /// </summary>
    private int GetCallIzmInsertPos(CZGCallIzm callIzm)
    {
      for (int i = 0; i < Count; i++)
      {
        // A smaller kind value places the new element before the first element of a larger kind.
        // When the new kind is larger, nothing is returned and the loop moves on.
        if (callIzm.CallIzmType < this[i].CallIzmType)
        {
          return i;
        }
        // When the kinds are equal, kind-specific keys decide the order. A break from the switch
        // without a return only continues the scan to the next element.
        if (callIzm.CallIzmType == this[i].CallIzmType)
        {
          switch (callIzm.CallIzmType)
          {
            case CZGCallIzmType.Analog:
              // For Analog setpoints IzmIndex is the vector index. VectorMeasuringType is not a
              // key, so several setpoints on one vector stay in the order they were added.
              if (callIzm.IzmIndex < this[i].IzmIndex)
                return i;
              break;
            case CZGCallIzmType.Protect:
              // Both casts throw InvalidCastException if an element of kind Protect is not a
              // CZGProtectCallIzm.
              CZGProtectCallIzm czgProtectCallIzm = (CZGProtectCallIzm)callIzm;
              if (czgProtectCallIzm.Protect.Index < ((CZGProtectCallIzm)this[i]).Protect.Index)
              {
                return i;
              }
              if (czgProtectCallIzm.Protect.Index == ((CZGProtectCallIzm)this[i]).Protect.Index)
              {
                // Within one protection the order is by protect setpoint kind, then by IzmIndex.
                // The pluses output is looked up by IzmIndex -1, which is smaller than any
                // zero-based output index.
                if (czgProtectCallIzm.ProtectCallIzmType < ((CZGProtectCallIzm)this[i]).ProtectCallIzmType)
                  return i;
                if (czgProtectCallIzm.ProtectCallIzmType == ((CZGProtectCallIzm)this[i]).ProtectCallIzmType)
                  if (czgProtectCallIzm.IzmIndex < this[i].IzmIndex)
                    return i;
              }
              break;
            case CZGCallIzmType.SwitchResource:
              // Switch setpoints are ordered by switch index, then phase index within the switch,
              // then switch setpoint kind, then point index.
              CzgSwitchResourceCallIzm czgSwitchResourceCallIzm = (CzgSwitchResourceCallIzm)callIzm;
              CzgSwitchResourceCallIzm czgSwitchResourceCallIzm1 = (CzgSwitchResourceCallIzm)this[i];
              if (czgSwitchResourceCallIzm.Switch.Index < czgSwitchResourceCallIzm1.Switch.Index)
              {
                return i;
              }
              if (czgSwitchResourceCallIzm.Switch.Index == czgSwitchResourceCallIzm1.Switch.Index)
              {
                if (czgSwitchResourceCallIzm.SwitchPhase.IndexInTheSwitch < czgSwitchResourceCallIzm1.SwitchPhase.IndexInTheSwitch)
                {
                  return i;
                }
                if (czgSwitchResourceCallIzm.SwitchPhase.IndexInTheSwitch == czgSwitchResourceCallIzm1.SwitchPhase.IndexInTheSwitch)
                {
                  if (czgSwitchResourceCallIzm.SwitchCallIzmType < czgSwitchResourceCallIzm1.SwitchCallIzmType)
                    return i;
                  if (czgSwitchResourceCallIzm.SwitchCallIzmType == czgSwitchResourceCallIzm1.SwitchCallIzmType)
                  {
                    if (czgSwitchResourceCallIzm.PointIndex < czgSwitchResourceCallIzm1.PointIndex)
                      return i;
                  }
                }
              }
              break;
          }
        }
      }
      // No element needs to follow the new one (this includes an empty list), so it is appended at
      // the end.
      return this.Count;
    }

    /// <summary>
    /// Доступ к уставке телеизмерения, соответстующей вектору.
    /// </summary>
    /// <param name="vector">Вектор.</param>
    /// <returns>Уставка телеизмерения, соответстующая вектору.</returns>
    public CZGAnalogCallIzm this[CZGVector vector]
    {
      get
      {
        // Matches on the vector alone, so when one vector has setpoints of several measuring types
        // the first one in list order is returned.
        return this.OfType<CZGAnalogCallIzm>().FirstOrDefault(callIzm => callIzm.Vector == vector);
      }
    }

    public CZGAnalogCallIzm GetCallIzm(CZGVector vector, CzgCallIzmVectorMeasuringType vectorMeasType)
    {
      // Use this overload instead of the indexer when a vector may have setpoints of more than one
      // measuring type.
      return this.OfType<CZGAnalogCallIzm>().FirstOrDefault(callIzm => callIzm.Vector == vector &&
                                                                  callIzm.VectorMeasuringType == vectorMeasType);
    }

    /// <summary>
    /// Доступ к уставке телеизмерения, соответстующей выходу защиты.
    /// </summary>
    /// <param name="output">Выход защиты.</param>
    /// <returns>Уставка телеизмерения, соответстующей выходу защиты.</returns>
    public CZGProtectCallIzm this[CZGProtectOutput output]
    {
      get 
      {
        // The check comes first because the predicate dereferences output.Owner.Owner and
        // output.Index.
        if (output == null) throw new ArgumentNullException("output");
        // A match needs all three: the ProtectOutput kind, the same protection reached through
        // output.Owner.Owner, and an IzmIndex equal to output.Index.
        return this.OfType<CZGProtectCallIzm>().FirstOrDefault(
          protectCallIzm => (protectCallIzm.ProtectCallIzmType == CZGProtectCallIzmType.ProtectOutput) &&
                            (protectCallIzm.Protect == output.Owner.Owner) && (protectCallIzm.IzmIndex == output.Index));        
      }
    }

    /// <summary>
    /// Finds the protection's pluses output setpoint: the ProtectOutput kind with IzmIndex -1,
    /// which no real output index matches.
    /// </summary>
    public CZGProtectCallIzm GetProtectOutputPlusesCallIzm(CZGProtect protect)
    {
      if (protect == null) throw new ArgumentNullException("protect");
      return this.OfType<CZGProtectCallIzm>().FirstOrDefault(
         protectCallIzm => (protectCallIzm.ProtectCallIzmType == CZGProtectCallIzmType.ProtectOutput) &&
                           (protectCallIzm.Protect == protect) && (protectCallIzm.IzmIndex == -1));        
    }

    /// <summary>
    /// Доступ к уставке телеизмерения, соответстующей измерению защиты.
    /// </summary>
    /// <param name="meas">Измерение защиты.</param>
    /// <returns>Уставка телеизмерения, соответстующей измерению защиты.</returns>
    public CZGProtectCallIzm this[CZGProtectMeasuring meas]
    {
      get 
      {
        if(meas == null) throw new ArgumentNullException("meas");
        // Same matching as for outputs, but limited to the ProtectMeasuring kind and the
        // measuring's index.
        return this.OfType<CZGProtectCallIzm>().FirstOrDefault(
          protectCallIzm => (protectCallIzm.ProtectCallIzmType == CZGProtectCallIzmType.ProtectMeasuring) &&
                            (protectCallIzm.Protect == meas.Owner.Owner) && (protectCallIzm.IzmIndex == meas.Index));        
      }
    }

    /// <summary>
    /// Only CzgProtectInputCallIzm elements are searched. Input, phase index and measuring type
    /// must all match.
    /// </summary>
    public CZGProtectCallIzm GetProtectInputCallIzm(
      CZGProtectInput protectInput, int phaseIndex, CzgCallIzmVectorMeasuringType measuringType)
    {
      if (protectInput == null) throw new ArgumentNullException("protectInput");

      return this.OfType<CzgProtectInputCallIzm>().FirstOrDefault(
          protectCallIzm => (protectCallIzm.ProtectInput == protectInput) &&
                            (protectCallIzm.ProtectInputPhaseIndex == phaseIndex) &&
                            (protectCallIzm.MeasuringType == measuringType));        
    }

    /// <summary>
    /// Finds the Resource setpoint of a phase. The point index is not compared.
    /// </summary>
    public CzgSwitchResourceCallIzm GetSwitchCallIzm(CZGSwitchPhase switchPhase)
    {
      return this.OfType<CzgSwitchResourceCallIzm>().
        FirstOrDefault(switchCallIzm => (switchCallIzm.SwitchPhase == switchPhase) &&
                                        (switchCallIzm.SwitchCallIzmType == SwitchCallIzmType.Resource));
    }

    /// <summary>
    /// Matches phase, setpoint kind and point index exactly; used for the setpoints that carry a
    /// point.
    /// </summary>
    public CzgSwitchResourceCallIzm GetSwitchCallIzm(CZGSwitchPhase switchPhase, SwitchCallIzmType switchCallIzmType, int pointIndex)
    {
      return this.OfType<CzgSwitchResourceCallIzm>().
        FirstOrDefault(switchCallIzm => (switchCallIzm.SwitchPhase == switchPhase) &&
                                        (switchCallIzm.SwitchCallIzmType == switchCallIzmType) &&
                                        switchCallIzm.PointIndex == pointIndex);
    }

    #region Методы добавления

    /// <summary>
    /// Takes an element the caller has already built, unlike the other add methods, and inserts it
    /// in sorted position.
    /// </summary>
    public void Add(CzgSwitchResourceCallIzm callIzm)
    {
      Insert(GetCallIzmInsertPos(callIzm), callIzm);
    }

    /// <summary>
    /// The two-argument constructor uses ModuleAngle as the measuring type.
    /// </summary>
    public CZGAnalogCallIzm AddAnalogCallIzm(CZGVector vector)
    {
      CZGAnalogCallIzm callIzm = new CZGAnalogCallIzm(this, vector);
      Insert(GetCallIzmInsertPos(callIzm), callIzm);
      return callIzm;
    }

    public CZGAnalogCallIzm AddAnalogCallIzm(CZGVector vector, CzgCallIzmVectorMeasuringType vectorMeasuringType)
    {
      CZGAnalogCallIzm callIzm = new CZGAnalogCallIzm(this, vector, vectorMeasuringType);
      Insert(GetCallIzmInsertPos(callIzm), callIzm);
      return callIzm;
    }

    /// <summary>
    /// Добавление выхода защиты
    /// </summary>
    /// <param name="protectOutput">Выход защиты.</param>
    /// <returns>Телеизмерение выхода защиты.</returns>
    public CzgProtectOutputCallIzm AddProtectCallIzm(CZGProtectOutput protectOutput)
    {
      CzgProtectOutputCallIzm callIzm = new CzgProtectOutputCallIzm(this, protectOutput);
      Insert(GetCallIzmInsertPos(callIzm), callIzm);
      return callIzm;
    }

    /// <summary>
    /// Builds the pluses output setpoint of a protection, the one GetProtectOutputPlusesCallIzm
    /// finds.
    /// </summary>
    public CzgProtectOutputCallIzm AddProtectOuputPlusesCallIzm(CZGProtect protect)
    {
      CzgProtectOutputCallIzm callIzm = new CzgProtectOutputCallIzm(this, protect);
      Insert(GetCallIzmInsertPos(callIzm), callIzm);
      return callIzm;      
    }

    /// <summary>
    /// Добавление измерения защиты.
    /// </summary>
    /// <param name="protectMeasuring">Измерение.</param>
    /// <returns>Телеизмерение измерения защиты.</returns>
    public CzgProtectMeasuringCallIzm AddProtectCallIzm(CZGProtectMeasuring protectMeasuring)
    {
      CzgProtectMeasuringCallIzm callIzm = new CzgProtectMeasuringCallIzm(this, protectMeasuring);
      Insert(GetCallIzmInsertPos(callIzm), callIzm);
      return callIzm;
    }

    /// <summary>
    /// Builds an input setpoint from a protection and a measure index instead of a specific input
    /// and phase.
    /// </summary>
    public CzgProtectInputCallIzm AddProtectInputCallIzm(CZGProtect protect, int measureIndex)
    {
      CzgProtectInputCallIzm callIzm = new CzgProtectInputCallIzm(this, protect, measureIndex);
      Insert(GetCallIzmInsertPos(callIzm), callIzm);
      return callIzm;
    }

    public CzgProtectInputCallIzm AddProtectInputCallIzm(
      CZGProtectInput protectInput, int phaseIndex, CzgCallIzmVectorMeasuringType protectInputMeasuringType)
    {
      CzgProtectInputCallIzm callIzm =
        new CzgProtectInputCallIzm(this, protectInput, phaseIndex, protectInputMeasuringType);
      Insert(GetCallIzmInsertPos(callIzm), callIzm);
      return callIzm;
    }

    #endregion

    #region Методы удаления

    /// <summary>
    /// Удаление уставки телеизмерения.
    /// </summary>
    /// <param name="callIzm">Уставка телеизмерения.</param>
    public new void Remove(CZGCallIzm callIzm)
    {
      // The new modifier only hides the base member; a call through a base-typed reference reaches
      // the base member directly, and either way the result is the same.
      base.Remove(callIzm);
    }

    /// <summary>
    /// Удаление всех уставок телеизмерений.
    /// </summary>
    public new void Clear()
    {
      base.Clear();
    }

    /// <summary>
    /// Удаление всех уставок телеизмерений
    /// удовлетворяющих определённому условию.
    /// </summary>
    /// <param name="match">Условие.</param>
    public new void RemoveAll(Predicate<CZGCallIzm> match)
    {
      base.RemoveAll(match);
    }

    #endregion
  }

  #endregion
}
