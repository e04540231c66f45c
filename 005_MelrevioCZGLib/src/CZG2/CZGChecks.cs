/*
 * Configuration component named "Checks" that holds a single boolean flag in a CZG parameter,
 * which the ChecksEnabled property reads and writes through the base class.
 */
namespace Melrevio.CZGLib.CZG2
{
    using System;

    using Melrevio.CZGLib.CZG;

    [Serializable]
    public class CZGChecks : CzgComponent2
    {
        #region Constants

        public const string _ComponentName = "Checks";

        #endregion

        #region Constructors and Finalizers

        public CZGChecks(CzgConfig2 owner)
            : base(owner)
        {
            // The parameter starts as true, so checks are enabled until a loaded or user-set value
            // replaces it.
            ChecksEnabled_Param = this.CreateCzgParameter(true);
        }

        #endregion

        #region Properties

        public override string ComponentName
        {
            get
            {
                return _ComponentName;
            }
        }

        public ICzgParameter<bool> ChecksEnabled_Param { get; private set; }
        public bool ChecksEnabled
        {
            get { return this.GetCzgParameterValue(ChecksEnabled_Param); }
            set { this.SetCzgParameterValue(ChecksEnabled_Param, value); }
        }
        #endregion
    }
}
