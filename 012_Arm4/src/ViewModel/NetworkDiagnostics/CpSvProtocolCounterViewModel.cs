/*
 * Turns raw counter bytes from a sampled-values protocol into display strings for a network
 * diagnostics counter view. ConvertValue first uses the base conversion, unless the counter is an
 * LzgSvProtocolCounter whose AdditionalParseDataInfo is Skip. It falls back to decoding by counter
 * type only when that gives an empty string. A six-byte destination MAC is printed with each pair
 * of bytes swapped. A four-byte channel word is bit-reversed, and then its validity or test field
 * is read out. Validity text is looked up in the signal state list given to the constructor, and
 * channel decoding returns empty when that list is absent.
 */
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG2.Blocks.SV;
using Melrevio.CZGLib.LZG;
using Melrevio.CZGLib.LZG2;
using System;
using System.Linq;

namespace Arm4.ViewModel.NetworkDiagnostics
{
    class CpSvProtocolCounterViewModel : ProtocolCounterViewModel
    {
        private const string TrueValue = "TRUE";
        private const string FalseValue = "FALSE";
        private const string Validity = "validity";
        private const string Test = "test";

        /// <summary>
        /// Optional lookup table for validity texts; when it is null, channel values always decode
        /// to an empty string.
        /// </summary>
        private readonly LzgSmvBlocksSignalStateList LzgSmvBlocksSignalStateList;

        public CpSvProtocolCounterViewModel(LzgProgramProtocolCounter counter, string group, int offset, Cfg.ArmSybenor.MemBlockNumber region, int clientNum = 0,
           bool isVisible = true, LzgSmvBlocksSignalStateList lzgSmvBlocksSignalStateList = null)
           : base(counter, group, offset, region, clientNum)
        {
            IsVisible = isVisible;
            LzgSmvBlocksSignalStateList = lzgSmvBlocksSignalStateList;
        }

        protected override string ConvertValue(byte[] valueBytes)
        {
            string valueStr = string.Empty;

            // A null cast (a counter that is not an LzgSvProtocolCounter) differs from Skip, so
            // the base conversion still runs.
            if ((Counter as LzgSvProtocolCounter)?.AdditionalParseDataInfo != AddiotionalParseCounterData.Skip) 
                valueStr = base.ConvertValue(valueBytes);

            // Type-specific decoding is only a fallback, used when the base conversion gives
            // nothing or is skipped.
            if (valueStr.IsEmpty())
            {
                if (Counter.Type.Key == CzgProtocolCounterTypes.CmpSvMacAddressDest)
                    valueStr = GetCpSvMacAddressValue(valueBytes);

                if (Counter.Type.Key == CzgFeaturesSv.IndexOfFlowMeasurementsChanelType)
                    valueStr = GetCpSvChanelValue(valueBytes);
            }

            return valueStr;
        }

        public string GetCpSvMacAddressValue(byte[] buffer)
        {
            // Any other length, or null, gives an empty string rather than a partial address.
            if (buffer != null && buffer.Length == 6)
            {
                /* Из-за особенностей отображения адресса в Wireshark
                 * нужно модернизировать полученные данные
                 * (инвертировать четность байт)*/
                int[] order = { 1, 0, 3, 2, 5, 4 };
                // For example, bytes 01 02 03 04 05 06 are formatted as 02:01:04:03:06:05.
                byte[] data = order.Select(i => buffer[i]).ToArray();

                return string.Join(":", data.Select(b => b.ToString("X2")));
            }
            else
                return string.Empty;
        }

        public string GetCpSvChanelValue(byte[] buffer)
        {
            if (LzgSmvBlocksSignalStateList == null || buffer == null || buffer.Length != 4 || !(Counter is LzgChanelSvProtocolCounter smvCounter) ||
                smvCounter.LzgSmvBlocksSignalState == null)
                return string.Empty;

            var bitConvertUInt = BitConverter.ToUInt32(buffer, 0);
            var reversedData = ToolsAndServices.FuncHelper.ReverseBits32(bitConvertUInt);
            string result;
            // The name is lowercased, so "Validity" or "TEST" in any case selects a branch.
            switch (smvCounter.LzgSmvBlocksSignalState.Name.ToLower())
            {
                case Validity:
                    // The top two bits of the reversed word give an index from 0 to 3 into the
                    // group's Values list.
                    var i = (int)((reversedData >> 30) & 0x3);
                    return LzgSmvBlocksSignalStateList.SmvSignalGroupValueList[smvCounter.LzgSmvBlocksSignalState.LzgSmvSignalGroupValueId].Values[i];
                case Test:
                    // Only bit 20 of the reversed word is tested, and any other value there reads
                    // as FALSE.
                    result = (reversedData >> 20 & 1) != 1 ? FalseValue : TrueValue;
                    return result;
                default:
                    return string.Empty;
            }
        }
    }
}
