/*
 * Template for writing a component: Save calls the abstract SaveComponentData, and the generic
 * subclass opens a section named by the component's ComponentName and passes it, with the
 * component cast to TComponent, to a typed overload.
 */
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG
{
    internal abstract class CZGComponentSaveAlgorithm
    {
        protected abstract void SaveComponentData( IETALWriter etalSaver, ICzgComponent component );

        protected virtual void BeforSaveComponentData()
        {
        }

        public virtual void Save( IETALWriter etalSaver, ICzgComponent component )
        {
            SaveComponentData( etalSaver, component );
        }
    }

    internal abstract class CzgComponentSaveAlgorithm<TComponent> : CZGComponentSaveAlgorithm
        where TComponent : ICzgComponent
    {
        protected abstract void SaveComponentData( IETALSectionWriter componentWriter, TComponent czgComponent );

        /// <summary>
        /// Sealed, so subclasses implement only the typed overload; a component of another type
        /// makes the cast throw InvalidCastException.
        /// </summary>
        protected sealed override void SaveComponentData( IETALWriter etalSaver, ICzgComponent component )
        {
            SaveComponentData( etalSaver.WriteSection( component.ComponentName ), (TComponent)component );
        }
    }
}
