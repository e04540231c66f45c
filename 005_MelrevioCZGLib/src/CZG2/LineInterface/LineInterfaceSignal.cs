/*
 * A single line-interface signal with five settings kept as parameters: two bool flags, a transfer
 * mode, a transfer duration and an input binding flag. The constructor creates the parameters with
 * their defaults. SetDefaultSettings writes the same values back through the properties, so the
 * two lists must be changed together. SetTransferDuration is a plain wrapper around the
 * TransferDuration setter.
 */
using Melrevio.CZGLib.CZG;

namespace Melrevio.CZGLib.CZG2.LineInterface
{
    public class LineInterfaceSignal : CZGElement<LineInterfaceSignalList>
    {
        public LineInterfaceSignal()
            :base()
        {
            // The defaults are true, true, 1, 3 and false; they must match SetDefaultSettings.
            RecInOut_Param = CreateCzgParameter(true);
            TransferInOut_Param = CreateCzgParameter(true);
            TransferMode_Param = CreateCzgParameter(1);
            TransferDuration_Param = CreateCzgParameter(3);
            IsInputBinding_Param = CreateCzgParameter(false);
        }

        public void SetDefaultSettings()
        {
            // The values are assigned through the properties, so the existing parameter objects
            // are kept and only their values change.
            RecInOut = true;
            TransferInOut = true;
            TransferMode = 1;
            TransferDuration = 3;
            IsInputBinding = false;
        }

        public void SetTransferDuration(int delay)
        {
            // No range check is made, so any int is stored.
            TransferDuration = delay;
        }

        /// <summary>
        /// Each flag or number is backed by a parameter object that is created once in the
        /// constructor and read and written through the base helpers.
        /// </summary>
        public ICzgParameter<bool> RecInOut_Param { get; private set; }
        public bool RecInOut
        {
            get { return GetCzgParameterValue(RecInOut_Param); }
            set { SetCzgParameterValue(RecInOut_Param, value); }
        }

        public ICzgParameter<bool> TransferInOut_Param { get; private set; }
        public bool TransferInOut
        {
            get { return GetCzgParameterValue(TransferInOut_Param); }
            set { SetCzgParameterValue(TransferInOut_Param, value); }
        }

        public ICzgParameter<int> TransferMode_Param { get; private set; }
        public int TransferMode
        {
            get { return GetCzgParameterValue(TransferMode_Param); }
            set { SetCzgParameterValue(TransferMode_Param, value); }
        }
        
        public ICzgParameter<int> TransferDuration_Param { get; private set; }
        public int TransferDuration
        {
            get { return GetCzgParameterValue(TransferDuration_Param); }
            set { SetCzgParameterValue(TransferDuration_Param, value); }
        }

        public ICzgParameter<bool> IsInputBinding_Param { get; private set; }
        /// <summary>
        /// сигнал привязан ко входу
        /// </summary>
        public bool IsInputBinding
        {
            get { return GetCzgParameterValue(IsInputBinding_Param); }
            set { SetCzgParameterValue(IsInputBinding_Param, value); }
        }
    }
}
