/*
 * Builds a registrator event from an LZG event description, copying its flags and initial
 * registration state in the constructor. The bit index is asked of the owning simple group. Which
 * LZG flag becomes Enabled depends on the LZG version, and registration is set for the first
 * journal only, with every further journal cleared.
 */
using System;
using System.Linq;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.LZG.Registrator;

namespace Melrevio.CZGLib.CZG.Registrator
{
    /// <summary>
    /// Событие регистратора.
    /// </summary>
    [System.Serializable]
    public class CZGSimpleRegistratorEvent : CzgRegistratorEvent<CZGSimpleRegistratorGroup>
    {
        /// <inheritdoc />
        public override int BitIndex
        {
            // Position comes from the owning group, so it shifts if the group's events change.
            get { return Owner.BitIndexOf(this); }
        }

        /// <inheritdoc />
        public override bool Enabled
        {
            get { return _enabled; }
        }

        /// <inheritdoc />
        public override bool ShowInARM
        {
            get { return _showInARM; }
        }

        /// <inheritdoc />
        public override bool Registerable
        {
            get { return _registerable; }
        }

        /// <inheritdoc />
        public override bool EditingAllowed
        {
            get { return _editingAllowed; }
        }

        readonly bool _enabled;
        readonly bool _showInARM;
        readonly bool _registerable;
        readonly bool _editingAllowed;

        public CZGSimpleRegistratorEvent(CZGSimpleRegistratorGroup owner, LZGRegistratorEvent lzgEvent)
            : base(owner)
        {
            // Finds the enclosing CzgConfig2, which supplies the LZG version and the journal
            // count.
            var owner2 = OwnerHelper.GetOwner<CZG2.CzgConfig2>(owner);

            _enabled = owner2?.LZGConfig?.LZGVersion >= (CZGVersion)"4.1.0.7" ? lzgEvent.EditingAllowed : lzgEvent.RegistrationEnable;

            _showInARM = lzgEvent.ShowInARM;
            _registerable = lzgEvent.Registerable;
            _editingAllowed = lzgEvent.EditingAllowed;
            Name = lzgEvent.Name;
            RegistrationState.SetRegistrationEnable(lzgEvent.RegistrationEnable);
            RegistrationState.SetRegistration(lzgEvent.Registration);
            // Journal 0 registers only when the event is both registered and registerable.
            RegistrationState.SetJournalRegistration(lzgEvent.Registration && lzgEvent.Registerable, 0);
            // Journals from 1 upward start off; with no CzgConfig2 the loop does not run.
            for (var i = 1; i < (owner2?.RegistratorParameters.CountJournal ?? 0); i++)
                RegistrationState.SetJournalRegistration(false, i);
            
            RegistrationState.SetDisplay(lzgEvent.Display);
            // Makes the constructed values the unchanged baseline.
            AcceptChanges();
        }

        public override string GetPath()
        {
            // Position among the owner's enabled events, 1-based: third enabled event named X
            // gives "3 X"; an event not found there gets "0".
            return (Owner.EnabledRegistratorEvents.ToList().IndexOf(this) + 1) + " " + Name;
        }
    }
}
