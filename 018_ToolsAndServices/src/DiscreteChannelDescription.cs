/*
 * Describes one discrete channel and renders it as a five-field comma-separated line with
 * NormalState written as 1 or 0. The defaults give "1,,,,0".
 */
namespace ToolsAndServices
{
    public class DiscreteChannelDescription
    {
        private const string template = "{0},{1},{2},{3},{4}";

        public int ChannelNum { get; set; }
        public string ChannelID { get; set; }
        public string Phase { get; set; }
        public string CircuitComponent { get; set; }
        public bool NormalState { get; set; }

        public DiscreteChannelDescription()
        {
            ChannelNum = 1;
            Phase = CircuitComponent = ChannelID = string.Empty;
            NormalState = false;
        }

        public string GetInfo()
        {
           // Only integers and strings are formatted, so the current culture does not change the
           // output.
           return string.Format(template, ChannelNum, ChannelID, Phase, CircuitComponent, NormalState ? 1 : 0);              
        }
    }
}
