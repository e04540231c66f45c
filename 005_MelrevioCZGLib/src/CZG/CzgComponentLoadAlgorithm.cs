/*
 * Template for reading one component: Load runs the subclass's LoadComponentData and then the
 * OnLoaded hook. The non-generic ICzgComponentLoadAlgorithm members cast their arguments to
 * TComponent and TConfig and delegate to the typed members. Dependencies are collected by passing
 * a fresh RequiredComponentForLoadList to DefineComponentsRequiredForCreate or
 * DefineComponentsRequiredForLoad, which report components through ComponentWithState. Both hooks
 * report nothing by default, which gives an empty list.
 */
using System.Collections.Generic;
using System.Linq;

using Melrevio.CZGLib.ETAL;

using NLog;

namespace Melrevio.CZGLib.CZG
{
    internal abstract class CzgComponentLoadAlgorithmBase<TComponent, TConfig> : ICzgComponentLoadAlgorithm
        where TComponent : ICzgComponent
        where TConfig : ICzgConfig
    {
        protected abstract void LoadComponentData( IETALReader czgLoader, string componentName, TComponent component );

        #region Logging

        /// <summary>
        /// Settable from outside but readable only here; while it is unset, LogInfo and LogError do
        /// nothing.
        /// </summary>
        public Logger Logger { private get; set; }

        protected void LogInfo( string message )
        {
            if ( Logger != null )
                Logger.Info( message );
        }

        protected void LogError( string message )
        {
            if ( Logger != null )
                Logger.Error( message );
        }

        #endregion

        /// <summary>
        /// OnLoaded sees the component only after LoadComponentData returns; if loading throws,
        /// OnLoaded is skipped.
        /// </summary>
        public void Load( IETALReader czgLoader, string componentName, TComponent component )
        {
            LoadComponentData( czgLoader, componentName, component );

            OnLoaded( component );
        }

        protected virtual void DefineComponentsRequiredForCreate( TConfig czgConfig, IRequiredComponentForLoadAccepter required )
        {
        }

        protected virtual void DefineComponentsRequiredForLoad( TConfig czgConfig, IRequiredComponentForLoadAccepter required )
        {
        }

        protected virtual void OnLoaded( TComponent czgComponent )
        {
        }

        #region ICzgComponentLoadingAlgorythm

        /// <summary>
        /// Casts the component, so passing one of another type throws InvalidCastException.
        /// </summary>
        void ICzgComponentLoadAlgorithm.Load( IETALReader czgLoader, string componentName, ICzgComponent component )
        {
            Load( czgLoader, componentName, (TComponent)component );
        }

        IEnumerable<CzgComponentRequiredForLoad> ICzgComponentLoadAlgorithm.GetRequiedComponentsForCreate( ICzgConfig czgConfig )
        {
            // Builds a new list on each call, so results from earlier calls are never shared.
            var requiredList = new RequiredComponentForLoadList();

            DefineComponentsRequiredForCreate( (TConfig)czgConfig, requiredList );

            return requiredList;
        }

        IEnumerable<CzgComponentRequiredForLoad> ICzgComponentLoadAlgorithm.GetRequiedComponentsForLoad( ICzgConfig czgConfig )
        {
            var requiredList = new RequiredComponentForLoadList();

            DefineComponentsRequiredForLoad( (TConfig)czgConfig, requiredList );

            return requiredList;
        }

        #endregion

        protected class RequiredComponentForLoadList : IRequiredComponentForLoadAccepter, IEnumerable<CzgComponentRequiredForLoad>
        {
            #region Members

            private readonly List<CzgComponentRequiredForLoad> _requiredComponents = new List<CzgComponentRequiredForLoad>();

            #endregion

            public void Clrear()
            {
                _requiredComponents.Clear();
            }

            #region IRequiredComponentAccepter

            /// <summary>
            /// Keeps one entry per component instance: == on the interface compares references, so
            /// reporting the same component again overwrites its state instead of adding a second
            /// entry, and the first report fixes its position.
            /// </summary>
            public void ComponentWithState( ICzgComponent component, CzgComponentLoadState state )
            {
                var requiredComponent = _requiredComponents.FirstOrDefault( x => x.Component == component );

                if ( requiredComponent != null )
                    requiredComponent.State = state;
                else
                    _requiredComponents.Add( new CzgComponentRequiredForLoad( component, state ) );
            }

            #endregion

            #region IEnumerable

            public IEnumerator<CzgComponentRequiredForLoad> GetEnumerator()
            {
                return _requiredComponents.GetEnumerator();
            }

            System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
            {
                return _requiredComponents.GetEnumerator();
            }

            #endregion

        }

        protected interface IRequiredComponentForLoadAccepter
        {
            void ComponentWithState( ICzgComponent component, CzgComponentLoadState state );
        }
    }

    /// <summary>
    /// Fixes the configuration type to CZGConfig for algorithms that need nothing more specific.
    /// </summary>
    internal abstract class CzgComponentLoadAlgorithm<TComponent> : CzgComponentLoadAlgorithmBase<TComponent, CZGConfig>
        where TComponent : ICzgComponent
    {
    }
}
