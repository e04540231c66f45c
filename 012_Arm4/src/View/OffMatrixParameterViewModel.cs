using Melrevio.CZGLib.CZG.Matrix;
using Melrevio.CZGLib.CZG2.Matrix;
#pragma warning disable 618

namespace Arm4.View
{
    internal class OffMatrixParameterViewModel : ParameterViewModel, ICheckboxSetting
    {
        private readonly CzgImos2 Imos;
        private readonly CZGOffMatrixOutput OffMatrixOutput;

        public OffMatrixParameterViewModel(CzgImos2 imos, CZGOffMatrixOutput output, string name, string group,
            object subGroupObject = null)
            : base(group, name, subGroupObject)
        {
            Imos = imos;
            OffMatrixOutput = output;
            IsDifferent = true;
        }

        /// <summary>
        /// Maps the stored value for index: Off becomes false, On becomes true, Unknown is passed
        /// through as the enum value, and any other value gives null.
        /// </summary>
        public override object GetValue(int index)
        {
            var vlue = OffMatrixOutput.Owner.GetValue(Imos, OffMatrixOutput, index);
            switch (vlue)
            {
                case CZGOffMatrixValue.Off:
                    return false;
                case CZGOffMatrixValue.On:
                    return true;
                case CZGOffMatrixValue.Unknown:
                    return CZGOffMatrixValue.Unknown;
            }
            return null;
        }
    }
}
