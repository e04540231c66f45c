/*
 * Defines CPU SV state entries and the list that reads them from the CpuSvStates section, one
 * element per 1-based index. Which fields are read depends on the owner's LZGVersion, which must
 * be set before Load runs.
 */
using System;
using System.Linq;

namespace Melrevio.CZGLib.LZG2
{
    using ETAL;
    using LZG;
    using CZG.Version;

	[Serializable]
	public class LzgCpuSvStatesList : LzgElementListComponent2<LzgCpuSvStates>
	{
	    private const string _componentName = @"CpuSvStates";
		public override string ComponentName => _componentName;

        public LzgCpuSvStatesList(LzgConfig2 owner)
          : base(owner) { }

        internal void Load(IETALReader lzgLoader)
        {
            int count = lzgLoader.GetElementsCount(this.ComponentName);

            var flag = this.Owner.LZGVersion >= (CZGVersion)"4.1.0.9"
                       && this.Owner.LZGVersion != (CZGVersion)"5.0.0.0"
                       && this.Owner.LZGVersion != (CZGVersion)"5.0.0.1";
            
            foreach (int i in Enumerable.Range(1, count))
            {
                var cpuSvState = new LzgCpuSvStates();
                this.Add(cpuSvState);
                cpuSvState.Name_Param.Ru = lzgLoader.ReadElementParameterAsString(this.ComponentName, i, 1, string.Empty);
                cpuSvState.Name_Param.En = lzgLoader.ReadElementParameterAsString(this.ComponentName, i, 2, string.Empty);

                cpuSvState.DataName = lzgLoader.ReadElementParameterAsString(this.ComponentName, i, 0, string.Empty);
                cpuSvState.Group = lzgLoader.ReadElementParameterAsInt(this.ComponentName, i, 3, 0);

                if (this.Owner.LZGVersion >= (CZGVersion)"4.1.0.5")
                {
                    cpuSvState.Type = lzgLoader.ReadElementParameterAsInt(this.ComponentName, i, 4, 0);
                    cpuSvState.ShowInArm = lzgLoader.ReadElementParameterAsBool(this.ComponentName, i, 5, false);

                    // When flag is set, parameter 1 is read again through the resource lookup into
                    // Name_Param, after the plain Ru and En values were assigned.
                    if (flag)
                        lzgLoader.ReadElementNamedParameterFromResource(this.ComponentName, i, 1, string.Empty, cpuSvState.Name_Param);
                }
            }
        }
    }

	[Serializable]
	public class LzgCpuSvStates :
	LzgElement<LzgCpuSvStatesList>, ISmvBlockStates
    {
		public string DataName { get; set; }
		public int Group { get; set; }
		public int Type { get; set; }
		public bool ShowInArm { get; set; }
	}
}
