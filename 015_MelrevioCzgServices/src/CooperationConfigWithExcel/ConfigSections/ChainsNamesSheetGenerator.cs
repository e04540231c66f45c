/*
 * Fills the chain-names worksheet with two columns, each starting under its own header. The first
 * holds the names of the block list's ReceptCircuits. The second holds the names of the digital
 * output circuits gathered from the binary output, binary in/out, VOutput and indication module
 * blocks.
 */
using System.Linq;
using Melrevio.CzgServices.Reports;
using Melrevio.CzgServices.Reports_v6;
using Melrevio.CZGLib;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.LZG2.Blocks;
using Microsoft.Office.Interop.Excel;

namespace Melrevio.CzgServices.CooperationConfigWithExcel.ConfigSections
{
    internal class ChainsNamesSheetGenerator : ExcelReportSheetGenerator<ChainsNamesSheetModel>
    {
        public override void Perform(Worksheet worksheet, ChainsNamesSheetModel sheetModel)
        {
            var columns = new ChainsNamesColumnNames(worksheet);
            var czgConfig = sheetModel.CzgConfig;

            var rowIndex = columns.ChainsReceptNames.RowIndex + 1;
            foreach(var chain in czgConfig.BlockList.ReceptCircuits)
            {
                ExcelHelper.GetCell(worksheet, columns.ChainsReceptNames.ColumnIndex, rowIndex).Value2 = chain.Name;
                rowIndex++;
            }

            rowIndex = columns.ChainsOutputNames.RowIndex + 1;
            // Union drops blocks repeated across the four type queries; Cast throws if any block
            // is not a CzgDigitalBlock.
            var digitalBlocks = czgConfig.BlockList.GetBlocksOfType(LzgBlockType2.Module_BinaryOutput).Union(czgConfig.BlockList.GetBlocksOfType(LzgBlockType2.Module_BinaryInOut)).Union(czgConfig.BlockList.GetBlocksOfType(LzgBlockType2.Module_VOutput)).Union(czgConfig.BlockList.GetBlocksOfType(LzgBlockType2.Module_Indication)).Cast<CzgDigitalBlock>();
            // Only circuits that are CzgDigitalOutputBlockCircuit are written; other circuit kinds
            // are skipped.
            foreach(var chain in digitalBlocks.SelectMany(block => block.Circuits).OfType<CzgDigitalOutputBlockCircuit>())
            {
                ExcelHelper.GetCell(worksheet, columns.ChainsOutputNames.ColumnIndex, rowIndex).Value2 = chain.Name;
                rowIndex++;
            }
        }
    }
}
