/*
 * Top of the description tree: it creates one power object numbered 1, which in turn creates its
 * recording device and equipment sections. It also fixes the edition version at 2017 and the
 * revision at "1.0". ToString writes only this section's header and fields; child sections are
 * written by their own ToString.
 */
using Comtrade;
using Melrevio.CZGLib.CZG2;
using System.Collections.Generic;
using System.Text;

namespace Melrevio.Comtrade.DataModels.Inf
{
    public class RussianComtradeEditionDescription
    {
        public RussianComtradeEditionDescription(CzgConfig2 config2, CfgLayout cfgLayout)
        {
            PowerObjects = new List<RussianComtradeEditionPowerObject>{new RussianComtradeEditionPowerObject(config2, cfgLayout, 1)};
            // The count is read from the list as built here, so it is 1 and does not follow later
            // changes to PowerObjects.
            PowerObjectCount = PowerObjects.Count;
            RussianComtradeEditionVersion = 2017;
            RussianComtradeEditionRevision = "1.0";
        }

        public int PowerObjectCount { get; private set; }
        public ICollection<RussianComtradeEditionPowerObject> PowerObjects { get; private set; }
        public int RussianComtradeEditionVersion { get; private set; }
        public string RussianComtradeEditionRevision { get; private set; }
        
        public override string ToString()
        {
            var result = new StringBuilder();
            result.AppendLine(InfConstants.RussianComtradeEditionDescriptionHeader);
            result.AppendLine(string.Format("{0}={1}", "PowerObjectCount", PowerObjectCount));
            result.AppendLine(string.Format("{0}={1}", "Russian_Comtrade_Edition_Version", RussianComtradeEditionVersion));
            result.AppendLine(string.Format("{0}={1}", "Russian_Comtrade_Edition_Revision", RussianComtradeEditionRevision));
            return result.ToString();
        }
    }
}
