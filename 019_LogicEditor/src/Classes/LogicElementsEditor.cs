namespace LogicEditor.Classes
{
    using System;
    using System.Linq;
    using Melrevio.CZGLib.CZG;
    using Melrevio.CZGLib.CZG2;
    using LogicEditor.Graph.LogicElements;
    using Melrevio.CZGLib.LZG2;
    using Melrevio.Common;

    public class LogicElementsEditor
    {
        public static void Edit(LogicSchemeEditor logicSchemeEditor, CzgConfigBase dstConfig, ICzgConfig srcCzgConfig)
        {
            var srcCzgVersion = srcCzgConfig.CzgVersion;
            var dstCzgVersion = dstConfig.CzgVersion;
            if (srcCzgVersion >= "4.1.0.0")
            {
                var scrConfig = (CzgConfig2)srcCzgConfig;
                var dstConfig2 = (CzgConfig2)dstConfig;
                //// выполняем преобразования при загрузке старой конфигурации
                if (dstCzgVersion >= "5.0.0.2" && srcCzgVersion < "5.0.0.2")
                {
                    CorrectFor8_0_0_2(logicSchemeEditor, scrConfig, dstConfig2);
                }
            }
        }

        private static void CorrectFor8_0_0_2(LogicSchemeEditor logicSchemeEditor, CzgConfig2 scrConfig, CzgConfig2 dstConfig)
        {
            var noSmpSyncDataName = "noSmpSync";
            var srcCpuSvStatesList = scrConfig.LZGConfig.CpuSvStatesList;
            var dstCpuSvStatesList = dstConfig.LZGConfig.CpuSvStatesList;
            var cpuSvBlock = dstConfig.BlockList?.CpuSvBlock;
            var cpuSvInputs = logicSchemeEditor.Elements.OfType<CpuSvInputsElement>().FirstOrDefault();
            // Nothing to correct when the diagram has no CPU SV inputs element or the target has
            // no CPU SV block.
            if ((cpuSvInputs == null) || (cpuSvBlock == null))
                return;

            if (srcCpuSvStatesList.Count < dstCpuSvStatesList.Count)
            {
                var newDataNames = srcCpuSvStatesList.Select(a => a.DataName);
                // Indexes, among target states of type CURRENT, of those whose data name the source
                // lacks, apart from "noSmpSync". The query is lazy and is rerun on each Contains call
                // in the loop below.
                var insertedIndexes = dstCpuSvStatesList
                    .Where(s => s.Type == Common.SV_VALUE_NUMBER.CURRENT)
                    .Select((item, index) => new { item, index })
                    .Where(n => (!newDataNames.Contains(n.item.DataName)) && (n.item.DataName != noSmpSyncDataName))
                    .Select(a => a.index);
                var inputSVs = dstConfig.LZGConfig.CpuSvStatesList.Where(s => s.Type == Common.SV_VALUE_NUMBER.CURRENT).ToArray();
                for (var asdu = 0; asdu < cpuSvBlock.ASDUs.Count; asdu++)
                {
                    for (var state = 0; state < inputSVs.Length; state++)
                    {
                        if (!insertedIndexes.Contains(state))
                            continue;

                        // внутри блока - сигналы поступают в порядке следования ASDU, затем - в порядке следования выделенных под эти ASDU сигналов в КСЗ
                        var index = state + asdu * inputSVs.Length;
                        cpuSvInputs.InsertOutput(index, true);
                    }
                }
            }
        }
    }
}
