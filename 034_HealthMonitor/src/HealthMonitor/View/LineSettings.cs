/*
 * Groups one connection's settings: connection data, oscillogram settings and downloaded
 * oscillograms, all created non-null by the constructor.
 */
namespace HealthMonitor.View
{
    public class LineSettings
    {
        public TermConnectionData TermConnectionData { get; set; }
        public TermConnectionOscillSettings OscillSettings { get; set; }
        public DownloadedOscillPathList DownloadedOscillograms { get; set; }

        public LineSettings()
        {
            TermConnectionData = new TermConnectionData();
            OscillSettings = new TermConnectionOscillSettings();
            DownloadedOscillograms = new DownloadedOscillPathList();
        }

        /// <summary>
        /// Copies values into the existing sub-objects instead of replacing them, so anyone holding
        /// those objects sees the new values; the downloaded list is left as is.
        /// </summary>
        public void Update(LineSettings lineSettings)
        {
            TermConnectionData.Update(lineSettings.TermConnectionData);
            OscillSettings.Update(lineSettings.OscillSettings);
        }
    }
}
