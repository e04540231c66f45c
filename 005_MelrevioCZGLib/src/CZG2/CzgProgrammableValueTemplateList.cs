using System;

namespace Melrevio.CZGLib.CZG2
{
  [Serializable]
  public class CzgProgrammableValueTemplateList
    : CzgElementListComponent2<CzgProgrammableValue>
  {
    public override string ComponentName
    {
      get { return "ProgrammableValue"; }
    }

    public
    CzgProgrammableValueTemplateList( CzgConfig2 owner ) : base( owner )
    {

      // Each LZG value becomes a new element, so the list keeps the LZG order.
      foreach( var lzgProgrammValue in owner.LZGConfig.ProgrammableValueList )
      {
        var programmableValue = new CzgProgrammableValue();
        programmableValue.Name_Param.LoadFromLzgParameter( lzgProgrammValue.Name_Param );
        programmableValue.Threshold               = lzgProgrammValue.Threshold;
        programmableValue.ReleaseThreshold        = lzgProgrammValue.ReleaseThreshold;
        programmableValue.StartImpulseVoltage     = lzgProgrammValue.StartImpulseVoltage;
        programmableValue.RestartImpulseVoltage   = lzgProgrammValue.RestartImpulseVoltage;
        programmableValue.CurrentDuration         = lzgProgrammValue.CurrentDuration;
        programmableValue.CurrentAmp              = lzgProgrammValue.CurrentAmp;
        programmableValue.TriggeredCurrent        = lzgProgrammValue.TriggeredCurrent;
        programmableValue.UnTriggeredCurrent      = lzgProgrammValue.UnTriggeredCurrent;
        programmableValue.Type                    = lzgProgrammValue.Type;
        
        this.Add(programmableValue);
      }
    }

    /// <summary>
    /// Public wrapper around Add, used by the loader when it creates blank elements.
    /// </summary>
    public void
    AddValue( CzgProgrammableValue czgProgrammableValue )
    {
      this.Add( czgProgrammableValue );
    }
  }

}
