namespace Melrevio.ARMForms.Switch
{
    /// <summary>
    /// What SwitchParamsForm is opened for (SwitchRegForm chooses it by the button pressed).
    /// </summary>
    public enum SwitchParamsFormMode
    {
        None,
        /// <summary>Reset of the switch resource counters.</summary>
        SwithcReset,
        /// <summary>Resource settings of the test mode, stored back on OK.</summary>
        ResourceInTestMode
    }
}
