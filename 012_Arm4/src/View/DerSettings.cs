namespace Arm4.View
{
    /// <summary>
    /// Level of the terminal's SDI reports: normal operation or simulation.
    /// </summary>
    public enum SdiReportLevels
    {
        Normal,
        Simulation
    }

    /// <summary>
    /// Reporting settings of a terminal as T200.Der holds them. In simulation, settings are
    /// imported only while primary settings are used (MainViewModel.ImportSettingsEnabled).
    /// </summary>
    public class DerSettings
    {
        public SdiReportLevels SdiReportLevel { get; set; }
        public bool UsePrimarySettings { get; set; }
    }
}
