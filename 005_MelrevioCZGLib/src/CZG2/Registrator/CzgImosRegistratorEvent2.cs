/*
 * Registrator event for a CzgImos2 of a matrix row. The constructor subscribes to the inherited
 * RegistrationState notifications, rejects a null Imos, takes its name, links the Imos back to
 * this event and calls AcceptChanges. Registration is allowed unless the Imos has a discrete
 * signal whose RegistrationEnabled returns false.
 */
using System;
using System.Linq;
using Melrevio.CZGLib.CZG.Registrator;
using Melrevio.CZGLib.CZG2.Matrix;

namespace Melrevio.CZGLib.CZG2.Registrator
{
    [Serializable]
    public class CzgImosRegistratorEvent2 : CzgRegistratorEvent2
    {
        #region PROPERTIES

        /// <summary>
        /// Физическая компонента строки матрицы связанная с данным событием
        /// </summary>
        public CzgImos2 Imos { get; private set; }
                   
        public override bool RegistrationAllowed
        {
            get { return Imos.DiscreteSignal == null || Imos.DiscreteSignal.RegistrationEnabled();}
        }

        #endregion PROPERTIES


        #region CONSTRUCTORS

        public CzgImosRegistratorEvent2(CzgRegistratorGroup2 owner,
            CzgImos2 imos)
            : base(owner)
        {
            RegistrationState.RegistrationStateEventHandler += RegistrationStateEventHandler;
            Imos = imos ??
                   throw new ArgumentNullException("imos");
            Name = imos.Name;
            imos.RegistratorEvent = this;
            AcceptChanges();
        }

        /// <summary>
        /// Runs on every registration-state notification. Nothing happens if the Imos has no owning
        /// CzgConfig2 or the config has no transfer-to-ASU parameter. Otherwise TransferingToAsu
        /// becomes true only when registration is enabled on every interface, which is also true
        /// for an empty interface list. FixingInAsu is ANDed with that result, so this handler can
        /// clear it but never set it.
        /// </summary>
        private void RegistrationStateEventHandler(object sender, EventArgs eventArgs)
        {
            var ownerConfig = OwnerHelper.GetOwner<CzgConfig2>(Imos);

            if (ownerConfig == null) return;

            if (ownerConfig.ExistTransferingToAsuParam())
            {
                var allEnable =
                    ownerConfig.InterfaceList.All(intr => RegistrationState.GetRegistrationEnable(intr));

                Imos.TransferingToAsu = allEnable;
                Imos.FixingInAsu &= allEnable;
            }
        }

        #endregion CONSTRUCTORS

        #region METHODS
        public override string GetPath()
        {
            return Owner.GetPath() + Features.PathSeparationSymbol + Imos.GetPath();
        }
        #endregion METHODS
    }
}
