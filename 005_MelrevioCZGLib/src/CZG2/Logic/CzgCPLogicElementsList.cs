/*
 * Logic element list stored under the component name "CpLogicLE", which hides the base constant
 * with new. GetTotalSettingsNumber adds up SettingCount over all contained elements and gives 0
 * for an empty list.
 */
using System.Linq;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZGFileIO;
using Melrevio.CZGLib.ETAL;
using NLog;

namespace Melrevio.CZGLib.CZG2.Logic
{
    public class CzgCPLogicElementsList : CzgLogicElementsList2
    {
        public new const string _ComponentName = "CpLogicLE";
        public override string ComponentName => _ComponentName;

        public CzgCPLogicElementsList(CzgConfig2 owner)
            : base(owner)
        {
        }
        public int GetTotalSettingsNumber()
        {
            return this.Sum(x => x.SettingCount);
        }
    }
}
