namespace Arm4.View
{
    /// <summary>Статус светодиода.</summary>
    public enum ServiceLEDState { Unknown, Good, Bad, Warn, Off, On }
}
