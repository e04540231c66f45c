/*
 * Base for events in a CzgRegistratorGroup2. Enabled is true unless a subclass overrides it.
 * BitIndex is asked from the owner on every read, so it follows the event's current position. A
 * name change runs the base handling first and then notifies the owner.
 */
using System;
using Melrevio.CZGLib.CZG.Registrator;

namespace Melrevio.CZGLib.CZG2.Registrator
{
    [Serializable]
    public class CzgRegistratorEvent2 : CzgRegistratorEvent<CzgRegistratorGroup2>
    {

        #region PROPERTIES
        public override bool Enabled
        {
            get { return true; }
        }

        public override Int32 BitIndex
        {
            get { return Owner.BitIndexOf(this); }
        }
        #endregion PROPERTIES


        #region CONSTRUCTORS
        public CzgRegistratorEvent2(CzgRegistratorGroup2 owner)
            : base(owner)
        {
        }
        #endregion CONSTRUCTORS

        #region METHODS

        protected override void OnNameChanged()
        {
            base.OnNameChanged();
            Owner.OnRegistratorEventNameChanged(this);
        }
        #endregion METHODS

    }
}
