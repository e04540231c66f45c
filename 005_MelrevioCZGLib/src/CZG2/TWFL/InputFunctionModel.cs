/*
 * Holds the two boolean flags of one input-function row, exposed both as public parameter fields
 * and as properties over their values. New rows start with SetPoint on and EditFromARMAndTerm off;
 * the save algorithm writes the latter as 1 or 0 per line.
 */
namespace Melrevio.CZGLib.CZG2.TWFL
{
    using Melrevio.CZGLib.CZG;

    public class InputFunctionModel : CZGObject<CzgWaveFaultLocationParameters>
    {
        #region fields

        #region параметры

        /// <summary>
        /// Public, so callers can reach the parameter objects themselves and not just their values.
        /// </summary>
        public ICzgParameter<bool> SetPoint_Param;
        public ICzgParameter<bool> EditFromArmAndTerm_Param;

        #endregion параметры

        #endregion fields

        #region properties

        public bool SetPoint
        {
            get { return this.GetCzgParameterValue(SetPoint_Param); }
            set { this.SetCzgParameterValue(SetPoint_Param, value); }
        }

        public bool EditFromARMAndTerm
        {
            get { return this.GetCzgParameterValue(EditFromArmAndTerm_Param); }
            set { this.SetCzgParameterValue(EditFromArmAndTerm_Param, value); }
        }

        #endregion properties

        #region method
        #endregion method

        #region consructor
        public InputFunctionModel()
        {
            this.SetPoint_Param = this.CreateCzgParameter(true);
            this.EditFromArmAndTerm_Param = this.CreateCzgParameter(false);
        }

        #endregion
    }
}
