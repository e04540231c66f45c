namespace Melrevio.CZGWpfPresentation.Models.SV
{
    /// <summary>
    /// Kind of channels a new incoming SV stream carries: measured quantities (600/1200 Hz DSP,
    /// three channels) or phasors (500/1000 Hz DSP, eight channels). SvInputsViewModel passes the
    /// value on to the traffic check when it adds a stream.
    /// </summary>
    public enum TypeOfChannelsSV
    {
        Quantities,
        Phasors
    }
}
