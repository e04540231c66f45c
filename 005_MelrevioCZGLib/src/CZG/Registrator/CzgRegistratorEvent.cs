/*
 * Provides the shared base for registrator events: each event owns a registration state created in
 * the constructor and registered as a child entity with enabling on and registration off. The
 * interface list is fetched lazily from the owning configuration and cached. Virtual flags default
 * to true so subclasses only override those they read from LZG data; BitIndex and Enabled are left
 * to subclasses.
 */
using System;
using Melrevio.CZGLib.LZG.Registrator;

namespace Melrevio.CZGLib.CZG.Registrator
{
    /// <summary>
    /// Базовый класс события регистратора.
    /// </summary>
    /// <typeparam name="TOwner"> </typeparam>
    [Serializable]
    public abstract class CzgRegistratorEvent<TOwner> : CZGObject<TOwner>, ICZGRegistratorEvent
        where TOwner : CZGRegistratorGroup
    {
        /// <summary>
        /// Cache filled on first read of InterfacesList.
        /// </summary>
        CZGInterfaceList _interfacesList;

        /// <inheritdoc />
        public CZGRegistratorEventRegistrationState RegistrationState
        {
            get { return _registrationState; }
        }

        /// <inheritdoc />
        public CZGInterfaceList InterfacesList
        {
            get
            {
                // Resolved once; later reads return the cached list even if the configuration
                // changes.
                if (_interfacesList == null)
                {
                    var currentConfig = Owner.Owner.CzgConfig as CZGConfig;
                    // A CZGConfig supplies its InterfaceList directly; any other configuration is
                    // asked for the component by type.
                    _interfacesList = currentConfig == null ? Owner.Owner.CzgConfig.GetComponent<CZGInterfaceList>() : currentConfig.InterfaceList;
                }
                return _interfacesList;
            }
        }

        /// <inheritdoc />
        public virtual bool RegistrationAllowed
        {
            // Defaults: every base event allows registration, shows in ARM, is registerable and
            // editable until a subclass overrides these.
            get { return true; }
        }

        /// <inheritdoc />
        public virtual bool ShowInARM
        {
            get { return true; }
        }

        /// <inheritdoc />
        public virtual bool Registerable
        {
            get { return true; }
        }

        /// <inheritdoc />
        public virtual bool EditingAllowed
        {
            get { return true; }
        }

        /// <inheritdoc />
        public abstract int BitIndex { get; }

        /// <inheritdoc />
        public abstract bool Enabled { get; }

        /// <summary>
        /// Created once in the constructor and never replaced.
        /// </summary>
        readonly CZGRegistratorEventRegistrationState _registrationState;

        protected CzgRegistratorEvent(TOwner owner)
            : base(owner)
        {
            // Registered as a child so the state takes part in the owner's entity handling; the
            // assignment inside the call stores the same instance in the field.
            RegisterChildEntities(
                _registrationState =
                    new CZGRegistratorEventRegistrationState(this, enable: true, registration: false,
                                                             owner: Owner));
        }
    }
}
