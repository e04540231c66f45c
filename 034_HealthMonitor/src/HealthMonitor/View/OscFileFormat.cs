/*
 * Two file formats: CfgDarHdrInf is 0 and the default, then Cff.
 */
namespace HealthMonitor.View
{
    public enum OscFileFormat
    {
        CfgDarHdrInf,
        Cff
    }
}
