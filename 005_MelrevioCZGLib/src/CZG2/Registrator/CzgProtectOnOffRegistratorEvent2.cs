/*
 * Registrator event for switching a protection stage on or off. The constructor rejects a null
 * protection, takes its name and turns registration on through the inherited RegistrationState
 * before calling AcceptChanges. Unlike the other event kinds here, it sets no back-reference on
 * the protection. GetPath appends the protection's path to the owner's path.
 */
using System;
using Melrevio.CZGLib.CZG2.Protects;

namespace Melrevio.CZGLib.CZG2.Registrator
{
    [Serializable]
    internal class CzgProtectOnOffRegistratorEvent2 : CzgRegistratorEvent2
    {
        #region PROPERTIES
        /// <summary> Защита ступени которая пущена на регистратор </summary>
        public CzgProtect2 Protect { get; private set; }

        #endregion PROPERTIES

        #region CONSTRUCTORS

        public CzgProtectOnOffRegistratorEvent2(CzgProtectsOnOffRegistratorGroup2 owner, CzgProtect2 protect)
            : base(owner)
        {
            Protect = protect ??
                      throw new ArgumentNullException("protect");
            Name = protect.Name;
            RegistrationState.SetRegistration(true);
            AcceptChanges();
        }

        #endregion CONSTRUCTORS

        #region METHODS
        public override string GetPath()
        {
            return Owner.GetPath() + Features.PathSeparationSymbol + Protect.GetPath();
        }
        #endregion METHODS
    }
}
