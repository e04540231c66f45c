using System.Collections;
using System.Linq;

namespace Melrevio.ARM
{
    /// <summary>
    /// Checks MainForm's menu pruning makes on a terminal's configuration.
    /// </summary>
    public static class CZGHelper
    {
        /// <summary>
        /// The accuracy-class screens (measurements, oscillograms) are kept only for a terminal the licence
        /// admits (Core.TermInLicense) whose configuration has calculated measurings; with no licence for
        /// the terminal the answer is false.
        /// </summary>
        public static bool CheckCZGVersion(bool hasLicense, IEnumerable measurings)
        {
            return hasLicense && measurings != null && measurings.Cast<object>().Any();
        }
    }
}
