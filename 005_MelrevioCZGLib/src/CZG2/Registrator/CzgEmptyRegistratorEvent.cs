/*
 * A registrator event that holds only its owning group. It overrides Enabled, Registerable,
 * RegistrationAllowed, ShowInARM and EditingAllowed to return false in every case, so none of
 * these can be switched on for it.
 */
using Melrevio.CZGLib.CZG.Registrator;

namespace Melrevio.CZGLib.CZG2.Registrator
{
    public class CzgEmptyRegistratorEvent : CzgRegistratorEvent2
    {
        #region PROPERTIES

        public override bool Enabled
        { get { return false; } }

        public override bool Registerable
        { get { return false; } }

        public override bool RegistrationAllowed
        { get { return false; } }

        public override bool ShowInARM
        { get { return false; } }
        public override bool EditingAllowed
        { get { return false; } }

        #endregion PROPERTIES

        #region CONSTRUCTORS

        public CzgEmptyRegistratorEvent(CzgRegistratorGroup2 owner)
            : base(owner)
        {
           
        }

        #endregion CONSTRUCTORS
    }
}
