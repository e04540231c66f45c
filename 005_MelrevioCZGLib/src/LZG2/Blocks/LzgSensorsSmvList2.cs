/*
 * Loads SMV input sensor blocks. After the base sensor fields are read, the loader sets names,
 * picks the voltage and current parameter sets by position, and reads limits. It reads fields that
 * depend on the format version, and then the compatibility group and replaced blocks. Finally it
 * rebuilds Outputs from the two chosen parameter sets.
 */
using System;
using System.Linq;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.CZG2.Blocks.SV;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG;
using Melrevio.CZGLib.LZG2.Blocks.SV;

namespace Melrevio.CZGLib.LZG2.Blocks
{
    [Serializable]
    public class LzgSensorsSmvList2 : LzgSensorsList2<LzgSensorSmv2>
    {
        public LzgSensorsSmvList2(LzgConfig2 owner)
            : base(owner, LzgBlockType2.Module_SmvInput)
        {
        }

        protected override void LoadBlock(IETALElementReader elementReader, LzgSensorSmv2 block)
        {
            base.LoadBlock(elementReader, block);

            // Set after the base load, so any value read there is replaced with 0.
            block.InputBlockNumber = 0;

            LoadBlockName(elementReader, block, 0, 4);

            // Parameters 5 and 6 hold 1-based positions in SVInputsParametersList, so a value of 1
            // selects entry 0.
            block.VoltageParameters = Owner.SVInputsParametersList[elementReader.ParameterAsInt(5) - 1];
            block.CurrentParameters = Owner.SVInputsParametersList[elementReader.ParameterAsInt(6) - 1];

            block.MaxASDUs = elementReader.ParameterAsInt(7);
            block.VirtualAddress = elementReader.ParameterAsInt(8);

            if (Owner.LZGVersion >= (CZGVersion)"4.1.1.1")
            {
                block.HirshmannExists = elementReader.Parameter(11).AsInt(0) > 0;
                block.SynchronizationCPAvailable = elementReader.Parameter(13).AsBool(false);
            }
            if (Owner.LZGVersion >= (CZGVersion) CzgFeaturesSv.LzgVersionCpSv)
            {
                var isSoftwareCom = elementReader.Parameter(2).AsBool(false);

                block.IsSoftwareCompatibility = isSoftwareCom;
                // The replaced-block count from parameter 16 is raised to at least 1 to place the
                // fields after the list: a count of 3 puts the sync mask at 20 and the generations
                // value at 21, and a count of 0 still puts them at 18 and 19.
                var compatibleGroupsStart = Math.Max(elementReader.Parameter(16).AsInt(0), 1);
                block.SyncSourceMask = elementReader.Parameter(17 + compatibleGroupsStart).AsInt(0);
                block.GenerationsBlocks = elementReader.Parameter(17 + compatibleGroupsStart + 1).AsInt(0);
            }

            block.CompatibleGroup = elementReader.ParameterAsInt(15);
            // Parameter 16 is the replaced-block count; for each num from 1 up to that count, the
            // block number comes from parameter 16+num.
            1.UpTo(elementReader.ParameterAsInt(16))
                .Each(num => block.ReplacedBlocks.Add(elementReader.ParameterAsInt(16 + num)));

            // Outputs is cleared before it is rebuilt, so any outputs from the base load are
            // discarded; the current output comes first and the voltage output second.
            block.Outputs.Clear();

            var output = new LzgSensorOutput2
                             {
                                 Parameters = block.CurrentParameters.SensorOutput
                             };

            block.Outputs.Add(output);

            output = new LzgSensorOutput2
                         {
                             Parameters = block.VoltageParameters.SensorOutput
                         };

            block.Outputs.Add(output);
        }
    }
}
