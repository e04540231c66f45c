/*
 * Mirrors matrix changes into registrator events for GOOSE input validity signals. Each imos that
 * is a CP signal of type InGooseValiditySignal gets one CzgImosRegistratorEvent2. The event is
 * kept at the same rank the imos has among such imos in its owner's ImosList. The constructor
 * subscribes five matrix handlers, which add, remove, rename and reorder events as rows and signal
 * parameters change.
 */
using System;
using System.Linq;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.LZG.Registrator;
using Melrevio.CZGLib.Properties;

namespace Melrevio.CZGLib.CZG2.Registrator
{
    internal class CzgGooseInDiagRegistratorGroup : CzgRegistratorGroup2
    {
        private CzgMatrix2 m_Matrix;

        public override string Title
        {
            get { return Resources.CzgGooseInDiagRegistratorGroup_Title; }
        }

        /// <summary>
        /// The type is fixed, so unlike a Name-based lookup this property never throws.
        /// </summary>
        private CzgDiscreteSignalType SignalTypes
        {
            get { return CzgDiscreteSignalType.InGooseValiditySignal; }
        }

        public CzgGooseInDiagRegistratorGroup(
            CzgRegistrator2 owner,
            LZGRegistratorGroup lzgRegistratorGroup,
            CzgMatrix2 matrix
            )
            : base(owner, lzgRegistratorGroup)
        {
            if (matrix == null)
                throw new ArgumentNullException(@"matrix");
            m_Matrix = matrix;

            m_Matrix.RowAdded += m_Matrix_RowAdded;
            m_Matrix.RowRemoved += m_Matrix_RowRemoved;
            m_Matrix.ImosNameChanged += m_Matrix_ImosNameChanged;
            m_Matrix.RowMoved += m_Matrix_RowMoved;
            m_Matrix.DiscreteSignalParamOnChanged += M_MatrixOnDiscreteSignalParamOnChanged;
        }

        void M_MatrixOnDiscreteSignalParamOnChanged(object sender, CzgObjectEventArgs<CzgImos2> e)
        {
            // A null result means the imos has no event in this group. Matching is by reference on
            // the imos.
            var imosEvent = RegistratorEvents.Cast<CzgImosRegistratorEvent2>().FirstOrDefault(x => x.Imos == e.Element);

            // A parameter change either adds a missing event for a qualifying imos, or drops an
            // existing one once the imos is no longer a CP signal or its type differs from
            // InGooseValiditySignal. Unlike the CP logic group, this handler does not clear the
            // imos's RegistratorEvent.
            if (e.Element.IsCPSignal && imosEvent == null &&
                e.Element.DiscreteSignal.SignalType.In(SignalTypes))
            {
                // Example: if the qualifying imos are X, Y and Z and Z changed, the event is
                // inserted at index 2.
                var imosList = e.Element.Owner.ImosList.Where(x => x.IsCPSignal && x.DiscreteSignal.SignalType.In(SignalTypes)).ToList();
                InsertRegistratorEvent(imosList.IndexOf(e.Element), new CzgImosRegistratorEvent2(this, e.Element));
            }
            else if (imosEvent != null &&
                (!e.Element.IsCPSignal || !e.Element.DiscreteSignal.SignalType.In(SignalTypes)))
                RemoveRegistratorEvent(imosEvent);
        }

        private void m_Matrix_RowAdded(object sender, CzgElementEventArgs<CzgMatrixRow2> e)
        {
            if (e.Element.Imos.IsCPSignal &&
                e.Element.Imos.DiscreteSignal.SignalType.In(SignalTypes))
            {
                // The list comes from the row's owner and is already filtered to qualifying imos,
                // so the new event's index matches the row's rank among them.
                var imosList = e.Element.Owner.ImosList.Where(x => x.IsCPSignal && x.DiscreteSignal.SignalType.In(SignalTypes)).ToList();
                InsertRegistratorEvent(imosList.IndexOf(e.Element.Imos), new CzgImosRegistratorEvent2(this, e.Element.Imos));
            }
        }

        private void m_Matrix_RowRemoved(object sender, CzgElementEventArgs<CzgMatrixRow2> e)
        {
            // Any event for the removed row's imos is dropped, whatever the imos's current signal
            // type.
            var imosEvent = RegistratorEvents.Cast<CzgImosRegistratorEvent2>().FirstOrDefault(regEvent => regEvent.Imos == e.Element.Imos);
            if (imosEvent != null)
                RemoveRegistratorEvent(imosEvent);
        }

        private void m_Matrix_ImosNameChanged(object sender, CzgObjectEventArgs<CzgImos2> e)
        {
            // Non-qualifying imos are skipped before the search.
            if (!e.Element.IsCPSignal || !e.Element.DiscreteSignal.SignalType.In(SignalTypes)) return;
            var evnt = RegistratorEvents.Cast<CzgImosRegistratorEvent2>().FirstOrDefault(x => x.Imos == e.Element);
            if (evnt != null)
                evnt.Name = e.Element.Name;
        }

        private void m_Matrix_RowMoved(object sender, CzgElementEventArgs<CzgMatrixRow2> e)
        {
            var evnt = RegistratorEvents.Cast<CzgImosRegistratorEvent2>().FirstOrDefault(item => item.Imos == e.Element.Imos);
            // Moved rows that have no event in this group need no action.
            if (evnt == null) return;

            // The rank is recomputed after the move, so the event follows its row.
            var imosList = e.Element.Owner.ImosList.Where(x => x.IsCPSignal && x.DiscreteSignal.SignalType.In(SignalTypes)).ToList();
            MoveRegistratorEventTo(imosList.IndexOf(e.Element.Imos), evnt);
        }
    }
}
