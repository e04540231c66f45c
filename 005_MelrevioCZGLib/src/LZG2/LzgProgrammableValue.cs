/*
 * Programmable value element carrying a template type and eight integer settings for thresholds,
 * impulse voltages and currents. Its text form is its Name.
 */
using Melrevio.CZGLib.LZG;
using System;
namespace Melrevio.CZGLib.LZG2
{
  [Serializable()]
  public class LzgProgrammableValue : LzgElement<LzgProgrammableValueList>
  {
    public TemplateType Type { get; set; }
    public int Threshold { get; set; }
    public int ReleaseThreshold { get; set; }
    public int StartImpulseVoltage { get; set; }
    public int RestartImpulseVoltage { get; set; }
    public int CurrentDuration { get; set; }
    public int CurrentAmp { get; set; }
    public int TriggeredCurrent { get; set; }
    public int UnTriggeredCurrent { get; set; }

    public override string ToString()
    {
      return Name;
    }
  }
}
