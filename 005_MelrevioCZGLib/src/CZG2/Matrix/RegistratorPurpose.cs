namespace Melrevio.CZGLib.CZG2.Matrix
{
    /// <summary>
    /// What the recorder uses a matrix input for. The switch editor of 031 keeps an input whose
    /// registration is not allowed in its list when the input serves ParamsSwitched (config 5.0.0 on).
    /// </summary>
    public enum RegistratorPurpose
    {
        None = 0,
        ParamsSwitched
    }
}
