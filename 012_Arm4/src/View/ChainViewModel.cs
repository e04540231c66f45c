/*
 * Decodes one measurement chain's value, angle and frequency from the shared analog-input memory
 * block. It exposes them with a numbered display name and a transformation-scaled value.
 */
using System;
using Melrevio.CZGLib.CZG2.Chains;

namespace Arm4.View
{
    internal class ChainViewModel
    {
        #region [Public Properties] 

        public CzgChain2 Chain { get; }

        public double Transformation { get { return Chain.Transformation; } }

        public string Name { get { return string.Format("{0}. {1} {2}", Chain.Index + 1, Chain.ChainGroup.Name, Chain.Name); } }

        public double Value;

        public double Angle;

        public double Freq;

        public double ValueOfTrans { get { return Value * Transformation; } }
        #endregion

        private readonly Model.MemoryBlock _memoryBlock;

        public ChainViewModel(CzgChain2 chain)
        {
            Chain = chain;
            // The block is taken once from the static terminal. UpdateValues only decodes whatever
            // bytes the block holds at that moment.
            _memoryBlock = MainViewModel.T200Static.MemoryMap.AnalogInputs;
        }

        public void UpdateValues(double baseAngle)
        {
            // Each chain takes 12 bytes, three 4-byte floats. For example, Index 2 reads value,
            // angle and frequency at bytes 24, 28 and 32.
            var addrOffcet = Chain.Index*12;
            Value = BitConverter.ToSingle(_memoryBlock.Data, addrOffcet);
            // Subtracting baseAngle makes the angle relative to a reference chosen by the caller.
            Angle = BitConverter.ToSingle(_memoryBlock.Data, addrOffcet + 4) - baseAngle;
            Freq = BitConverter.ToSingle(_memoryBlock.Data, addrOffcet + 8);
        }
    }
}
