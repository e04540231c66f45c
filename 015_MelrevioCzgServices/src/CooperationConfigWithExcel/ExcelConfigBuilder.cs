/*
 * Writes data parsed from the configuration workbook into an existing CzgConfig2 in place. Each
 * part runs only when its option is enabled. Calculated measurings replace the config's list
 * entirely. Recept circuit names and digital output circuit names are assigned by position, so the
 * row order in the sheet must match the order of circuits in the config. Surplus names, or surplus
 * circuits, are left untouched.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.LZG2.Blocks;
using Melrevio.CzgServices.CZGImport;
using System.Collections.ObjectModel;

namespace Melrevio.CzgServices.CooperationConfigWithExcel
{
    internal class ExcelConfigBuilder
    {
        private readonly WorkerLog _log = new WorkerLog();

        public void BuildCzgConfig(ExcelConfigData excelConfigData, Melrevio.CZGLib.CZG2.CzgConfig2 czgConfig, ImportConfigOptionsForm options)
        {
            if (excelConfigData == null) throw new ArgumentNullException("functionalSchemeData");
            if (czgConfig == null) throw new ArgumentNullException("czgConfig");

            //Вычисляемые величины
            if (options.AllowCalculatedMeasurings)
            {
                while (czgConfig.CalculatedMeasuringList.Any()) czgConfig.CalculatedMeasuringList.Remove(czgConfig.CalculatedMeasuringList[0]);
                foreach (var item in excelConfigData.CalculatedMeasurings) czgConfig.CalculatedMeasuringList.Add(item);
            }

            //Наименование цепей
            if (options.AllowChainsNames)
            {
                ReadOnlyCollection<CzgReceptBlockCircuit2> recept = czgConfig.BlockList.ReceptCircuits;
                // Bounded by both counts. With 10 recept circuits and 7 names, circuits 0 to 6 are
                // renamed and 7 to 9 keep their names.
                for (int i = 0; (i < recept.Count && i < excelConfigData.ChainsReceptNames.Count); i++)
                {
                    // If the circuit does not implement ICzgBlockReceptCircuit, the cast yields
                    // null and the assignment below throws.
                    var circuit = GetReceptCircuit(czgConfig, i);
                    circuit.Name = excelConfigData.ChainsReceptNames[i];
                }

                if (excelConfigData.ChainsOutputNames.Any())
                {
                    // Gathers binary output, binary in/out, virtual output and indication blocks
                    // in that order, with duplicates removed by Union. Output names are consumed
                    // in this order.
                    var digitalBlocks = czgConfig.BlockList.GetBlocksOfType(LzgBlockType2.Module_BinaryOutput)
                        .Union(czgConfig.BlockList.GetBlocksOfType(LzgBlockType2.Module_BinaryInOut))
                        .Union(czgConfig.BlockList.GetBlocksOfType(LzgBlockType2.Module_VOutput))
                        .Union(czgConfig.BlockList.GetBlocksOfType(LzgBlockType2.Module_Indication)).Cast<CzgDigitalBlock>();
                    int index = 0;
                    // Only CzgDigitalOutputBlockCircuit circuits take a name. Other circuit types
                    // are skipped without using up a name.
                    foreach (var cf in digitalBlocks.SelectMany(block => block.Circuits).OfType<CzgDigitalOutputBlockCircuit>())
                    {
                        if (excelConfigData.ChainsOutputNames.Count <= index)
                        {
                            break;
                        }
                        cf.Name = excelConfigData.ChainsOutputNames[index];
                        index++;
                    }
                }
            }
        }

        protected Melrevio.CZGLib.CZG.Blocks.ICzgBlockReceptCircuit GetReceptCircuit(Melrevio.CZGLib.CZG2.CzgConfig2 czgConfig, int index)
        {
            return czgConfig.BlockList.ReceptCircuits[index] as Melrevio.CZGLib.CZG.Blocks.ICzgBlockReceptCircuit;
        }

        public IEnumerable<WorkerMessage> GetMessages()
        {
            return _log.Messages;
        }
    }
}
