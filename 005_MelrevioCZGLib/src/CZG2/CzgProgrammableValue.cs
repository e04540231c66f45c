/*
 * Defines one programmable value: a named template with threshold, release threshold, start and
 * restart impulse voltage, current duration and amplitude, triggered and untriggered current, and
 * a template type. Each setting is held in a CZG parameter object created in the constructor.
 * Every public property reads or writes through GetCzgParameterValue and SetCzgParameterValue
 * instead of a plain field. Instances belong to a CzgProgrammableValueTemplateList, which fills
 * them from the LZG config or from a saved section.
 */
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.LZG2;

using System;

namespace Melrevio.CZGLib.CZG2
{
  /// <summary>
  /// The generic argument makes the template list the element's owner; the save algorithm reads the
  /// section name from that owner.
  /// </summary>
  [Serializable]
  public class CzgProgrammableValue : CZGElement<CzgProgrammableValueTemplateList>
  {
    #region
    /// <summary>
    /// Each public parameter object backs the property of the same name below. Load and save code
    /// works on Name_Param directly to reach its language strings.
    /// </summary>
    public CZGParameter<int> Threshold_param;
    public CZGParameter<int> ReleaseThreshold_param;
    public CZGParameter<int> StartImpulseVoltage_param;
    public CZGParameter<int> RestartImpulseVoltage_param;
    public CZGParameter<int> CurrentDuration_param;
    public CZGParameter<int> CurrentAmp_param;
    public CZGParameter<double> TriggeredCurrent_param;
    public CZGParameter<double> UnTriggeredCurrent_param;
    public CZGParameter<TemplateType> Type_param;

    public LangStringParameter Name_Param { get; set; }

    /// <summary>
    /// The name comes from the language-string parameter, and ToString returns it.
    /// </summary>
    public override string Name
    {
      get { return GetCzgParameterValue( this.Name_Param ); }
      set { SetCzgParameterValue( this.Name_Param, value ); }
    }

    public int Threshold
    {
      get { return GetCzgParameterValue( this.Threshold_param ); }
      set { SetCzgParameterValue( this.Threshold_param, value ); }
    }

    public int ReleaseThreshold
    {
      get { return GetCzgParameterValue( this.ReleaseThreshold_param ); }
      set { SetCzgParameterValue( this.ReleaseThreshold_param, value ); }
    }

    public int StartImpulseVoltage
    {
      get { return GetCzgParameterValue( this.StartImpulseVoltage_param ); }
      set { SetCzgParameterValue( this.StartImpulseVoltage_param, value ); }
    }

    public int RestartImpulseVoltage
    {
      get { return GetCzgParameterValue( this.RestartImpulseVoltage_param ); }
      set { SetCzgParameterValue( this.RestartImpulseVoltage_param, value ); }
    }

    public int CurrentDuration
    {
      get { return GetCzgParameterValue( this.CurrentDuration_param ); }
      set { SetCzgParameterValue( this.CurrentDuration_param, value ); }
    }

    public int CurrentAmp
    {
      get { return GetCzgParameterValue( this.CurrentAmp_param ); }
      set { SetCzgParameterValue( this.CurrentAmp_param, value ); }
    }

    public double TriggeredCurrent
    {
      get { return GetCzgParameterValue( this.TriggeredCurrent_param ); }
      set { SetCzgParameterValue( this.TriggeredCurrent_param, value ); }
    }

    public double UnTriggeredCurrent
    {
      get { return GetCzgParameterValue( this.UnTriggeredCurrent_param ); }
      set { SetCzgParameterValue( this.UnTriggeredCurrent_param, value ); }
    }

    public TemplateType Type
    {
      get { return GetCzgParameterValue( this.Type_param ); }
      set { SetCzgParameterValue( this.Type_param, value ); }
    }
    #endregion

    public override string ToString()
    {
      return Name;
    }

    /// <summary>
    /// Every getter and setter goes through these parameters, so all must be created here before
    /// any property is touched. Numbers start at 0 or 0.0, name strings empty, and the type at PPS.
    /// </summary>
    public
    CzgProgrammableValue() : base()
    {
      this.Name_Param               = this.CreateLangStringParameter( "", "", "", null );
      this.Threshold_param          = this.CreateCzgParameter( 0 );
      this.ReleaseThreshold_param   = this.CreateCzgParameter( 0 );
      this.StartImpulseVoltage_param= this.CreateCzgParameter( 0 );
      this.RestartImpulseVoltage_param= this.CreateCzgParameter( 0 );
      this.CurrentDuration_param    = this.CreateCzgParameter( 0 );
      this.CurrentAmp_param         = this.CreateCzgParameter( 0 );
      this.TriggeredCurrent_param   = this.CreateCzgParameter( 0.0 );
      this.UnTriggeredCurrent_param = this.CreateCzgParameter( 0.0 );
      this.Type_param               = this.CreateCzgParameter( TemplateType.PPS );
    }

  }

}
