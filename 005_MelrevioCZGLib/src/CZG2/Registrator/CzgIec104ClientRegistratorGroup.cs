/*
 * Maintains an IEC 104 client event group from the matrix of a CzgConfig2. A signal parameter
 * change adds a CzgImosRegistratorEvent2 for an imos whose DiscreteSignal is a
 * CzgIec104DiscreteSignal of SignalType bool. The event is placed at that imos's rank among such
 * imos in its owner's ImosList. The other handlers drop events with their rows, copy renamed names
 * and move events when rows move. No RowAdded handler is subscribed.
 */
using System;
using System.Globalization;
using System.Linq;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.CZG2.Protocols.Iec104Client;
using Melrevio.CZGLib.LZG.Registrator;
using Melrevio.CZGLib.Properties;

namespace Melrevio.CZGLib.CZG2.Registrator
{
    public class CzgIec104ClientRegistratorGroup : CzgRegistratorGroup2
    {
        public override string Title
        {
            get { return Resources.IEC104Client; }
        }

        public CzgIec104ClientRegistratorGroup(
            CzgRegistrator2 owner, 
            LZGRegistratorGroup lzgRegistratorGroup,
            CzgConfig2 config) : base(owner, lzgRegistratorGroup)
        {
            // The config is used only to subscribe to its matrix and is not stored.
            if (config == null)
                throw new ArgumentNullException(@"config");
            config.Matrix.RowRemoved += _matrix_RowRemoved;
            config.Matrix.DiscreteSignalParamOnChanged += MatrixOnDiscreteSignalParamOnChanged;
            config.Matrix.ImosNameChanged += MatrixOnImosNameChanged;
            config.Matrix.RowMoved += MatrixOnRowMoved;
        }

        private void _matrix_RowRemoved(object sender, CzgElementEventArgs<CzgMatrixRow2> e)
        {
            // Events are matched to the removed row's imos by reference.
            var arEvent = RegistratorEvents.Cast<CzgImosRegistratorEvent2>().FirstOrDefault(re => re.Imos == e.Element.Imos);
            if (arEvent != null)
                RemoveRegistratorEvent(arEvent);
        }

        private void MatrixOnRowMoved(object sender, CzgElementEventArgs<CzgMatrixRow2> e)
        {
            var arEvent =
                RegistratorEvents.Cast<CzgImosRegistratorEvent2>().
                FirstOrDefault(re => re.Imos == e.Element.Imos);
            if (arEvent == null) return;

            // For an imos whose signal is not a CzgIec104DiscreteSignal, the null-conditional
            // gives null, which never equals bool, so that imos is excluded from the ranking.
            var imosList = e.Element.Owner.ImosList.Where(x => (x.DiscreteSignal as CzgIec104DiscreteSignal)?
                .Signal.SignalType == SignalType.@bool).ToList();
            MoveRegistratorEventTo(imosList.IndexOf(e.Element.Imos), arEvent);
        }

        private void MatrixOnImosNameChanged(object sender, CzgObjectEventArgs<CzgImos2> e)
        {
            // No signal-type check is made, so any matching event takes the new name.
            var imosEvent = RegistratorEvents.Cast<CzgImosRegistratorEvent2>().FirstOrDefault(re => re.Imos == e.Element);
            if (imosEvent != null)
                imosEvent.Name = e.Element.Name;
        }

        private void MatrixOnDiscreteSignalParamOnChanged(object sender, CzgObjectEventArgs<CzgImos2> e)
        {
            var imosEvent = RegistratorEvents.Cast<CzgImosRegistratorEvent2>().FirstOrDefault(re => re.Imos == e.Element);
            // The type test comes before the cast, so the cast cannot yield null here.
            if (imosEvent == null && e.Element.DiscreteSignal is CzgIec104DiscreteSignal &&
                (e.Element.DiscreteSignal as CzgIec104DiscreteSignal).Signal.SignalType == SignalType.@bool)
            {
                // This is the same filter as in MatrixOnRowMoved, so insert and move indexes
                // agree.
                var imosList = e.Element.Owner.ImosList.Where(x => (x.DiscreteSignal as CzgIec104DiscreteSignal)?
                    .Signal.SignalType == SignalType.@bool).ToList();
                InsertRegistratorEvent(imosList.IndexOf(e.Element), new CzgImosRegistratorEvent2(this, e.Element));
            }
            else if (imosEvent != null)
            {
                imosEvent.RegistrationState.SetRegistrationAllJournal(false);
                RemoveRegistratorEvent(imosEvent);
            }
        }

        public override string GetPath()
        {
            return string.Format(CultureInfo.CurrentCulture, Resources.EventRecorderGroup, Title);
        }
    }
}
