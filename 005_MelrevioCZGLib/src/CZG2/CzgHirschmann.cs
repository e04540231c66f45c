/*
 * Models a Hirschmann component of a CzgConfig2 as a list of parameters, one for each limit item
 * in each alarm group of the owner's LZG Hirschmann settings. The constructor builds that list and
 * then adjusts the two interface defaults when redundancy is "none". Only after that does it
 * register the list as child entities. The port index affects nothing but the component name, so
 * instances built with different port values get distinct names.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melrevio.CZGLib.LZG2;
using System.Globalization;

namespace Melrevio.CZGLib.CZG2
{
    [Serializable]
    public class CzgHirschmann : CzgComponent2
    {
        public const string _ComponentName = "Hirschmann";

        private int _portIndex = 0;
        public override string ComponentName
        {
            get
            {
                // Port 0 gives "Hirschmann", port 1 gives "Hirschmann2", and port 2 gives
                // "Hirschmann3".
                return _ComponentName + (_portIndex==0?string.Empty:(_portIndex + 1).ToString(CultureInfo.InvariantCulture));
            }
        }

        public List<CzgHirshmanParameter> Parameters { get; private set; }

        public CzgHirschmann(CzgConfig2 owner, int port=0)
            : base(owner)
        {
            Parameters = new List<CzgHirshmanParameter>();
            this._portIndex = port;

            // Parameters follow the order of the groups, then the order of the items within each
            // group.
            foreach (var alarmGroup in Owner.LZGConfig.HirschmannParams.Groups)
            {
                foreach (var limitItem in alarmGroup.Params)
                {
                    Parameters.Add(new CzgHirshmanParameter(this, limitItem, alarmGroup));
                }
            }

            // если резервирование выключено, то отображать изначально нижний порт
            var param = Parameters.FirstOrDefault(x => x.Limit.Name == "Hirschmann_redundancy");
            // The check compares the parameter value's string form with "none", and a missing
            // redundancy or interface parameter simply skips its step.
            if (param!=null && param.Value.ToString() == "none")
            {
                var param0 = Parameters.FirstOrDefault(x => x.Limit.Name == "Hirschmann_interfaces_0");
                var param1 = Parameters.FirstOrDefault(x => x.Limit.Name == "Hirschmann_interfaces_1");
                if (param0 != null)
                {
                    param0.Value = "1"; // 1 for interface 0
                }
                if (param1 != null)
                {
                    param1.Value = "0"; // 0 for interface 1
                }
            }

            // Registered only after the interface defaults above have been set.
            this.RegisterChildEntitiesCollection(Parameters);
        }
    }
}
