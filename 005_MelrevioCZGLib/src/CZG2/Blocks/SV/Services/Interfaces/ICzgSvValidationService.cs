 /*
  * Declares checks for sampled-value configuration edits, such as a new ASDU, output counts, slice
  * or DSP frequency and ASDU limits. Every member but GetAsduNetworkTraffic answers bool; that one
  * returns a double traffic figure from a slice frequency and an output count.
  */
 using System.Collections.Generic;
using Melrevio.CZGLib.CZGFileIO;

namespace Melrevio.CZGLib.CZG2.Blocks.SV.Services.Interfaces
{
    public interface ICzgSvValidationService
    {
        bool ValidationAddNewAsdu(int frequency, IEnumerable<CzgSvBlock> svBlocks);
        bool ValidationChangeSensorOutputsCount(IEnumerable<CzgSvBlock> allSvBlocks,
                                             CzgSvBlockASDU asdu,
                                             CzgSvBlock block,
                                             int svSensorOutputsCount = 0);
        bool ValidationChangeSensorOutputType(CzgSvBlock block);
        bool ValidationChangeVirtualBlockCount(IEnumerable<CzgSvBlock> svBlocks);
        /// <summary>
        /// modifiedAsdu defaults to null and the frequency to 0, so a call with only the block
        /// compiles. The reservation variant below has no defaults and needs all three arguments.
        /// </summary>
        bool ValidationTraffiсInBlockWhenSliceFrequencyChange(CzgSvBlock block, CzgSvBlockASDU modifiedAsdu = null, int modifiedSliceFrequency = 0);
        bool ValidationTraffiсInBlockWhenBlockChangedAndReservationSv(CzgSvBlock block, CzgSvBlockASDU modifiedAsdu, int addingSliceFrequency);
        bool ValidationTraffiсInBlockWhenSensorOutputsChanged(CzgSvBlock block, CzgSvBlockASDU modifiedAsdu = null, int modifiedSensorOutputs = 0);
        bool ValidationAllSignalOutputsCount(IEnumerable<CzgSvBlock> svBlocks, int svSensorOutputsCount = 0);
        bool ValidationMaxAsdu(IEnumerable<CzgSvBlock> svBlocks);
        double GetAsduNetworkTraffic(int sliceFrequency, int sensorOutputsCount);
        bool ValidationChangeDspFrequency(int frequency, IEnumerable<CzgSvBlock> svBlocks);
        bool ValidationDspFrequency(int frequency);
    }
}
