 /*
  * Declares the contract for managing sampled-value blocks and their ASDUs: choosing a block for a
  * new ASDU, adding and removing ASDUs across a set of blocks, building the frequency and data-set
  * lists, and reading or editing the ushort and uint channel masks.
  */
 using System.Collections.Generic;
using Melrevio.CZGLib.CZGFileIO;
using Melrevio.CZGLib.Helpers;
using Melrevio.CZGLib.LZG2;
using Melrevio.CZGLib.LZG2.Blocks.SV;

namespace Melrevio.CZGLib.CZG2.Blocks.SV.Services.Interfaces
{
    /// <summary>
    /// Methods that work across blocks take the block collection as an argument.
    /// </summary>
    public interface ICzgSvService
    {
        CzgFeaturesSv.SignalTypes[] Amperage { get; }
        DictionaryReversible<string, int> LsbIDictionary { get; }
        DictionaryReversible<string, int> LsbUDictionary { get; }
        CzgSvBlock DefineBlockForNewAsdu(IEnumerable<CzgSvBlock> svBlocks);
        CzgSvBlockASDU AddAsduIncomingSv(CzgSvBlock svBlock, IEnumerable<CzgSvBlock> svBlocks);
        CzgSvBlockASDU RemoweAsduIncomingSv(IEnumerable<CzgSvBlock> allBlocks, CzgSvBlockASDU asdu);
        bool ReservationAddSv(bool isReservationSV, CzgSvBlockASDU svBlockASDU, IEnumerable<CzgSvBlock> allSvBlocks);
        int GetSensorOutputsCountByDataSetType(SVDataSetType dataSetType);
        List<LzgSVFrequency> GetSliceFrequency();
        List<LzgSVDataSetValue> GetDataSet();
        void UpdateSvWhenChangeDSPFrequency();
        /// <summary>
        /// Both masks are ref parameters, so the method writes its result into the caller's two
        /// variables instead of returning it.
        /// </summary>
        void GetChannelsMaskAtDataSet(SVDataSetType dataset, ref ushort valueIU, ref ushort enableIU);
        void SetTypeChannelEnabledMask(ref ushort typeMaskEnable, int svSensorOutputIndex, CzgFeaturesSv.SignalTypes types);
        void SetFilterChannelTypeMask(ref uint filterMask, int indexSvElement, uint value);
        void SetCurrenAndVoltageMask(ref ushort currentMask, ref ushort voltageMask, SVDataSetType dataSetType, int svSensorOutputIndex, bool value);
        /// <summary>
        /// CopyTwoBits works on uint masks and CopyBits on ushort masks. CopyBits also takes
        /// sizeBitData, which defaults to 1, and both default leadingZeros to false.
        /// </summary>
        uint CopyTwoBits(uint oldMask, uint newMask, bool leadingZeros = false);
        ushort CopyBits(ushort oldMask, ushort newMask, bool leadingZeros = false, int sizeBitData = 1);
        void SetDataSetAndMaskAsdu(CzgSvBlockASDU asdu, SVDataSetType dataset);
    }
}
