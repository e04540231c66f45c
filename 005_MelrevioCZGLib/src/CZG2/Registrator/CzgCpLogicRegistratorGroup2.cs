/*
 * Keeps this group's event list in step with a matrix, giving one CzgImosRegistratorEvent2 to each
 * imos that is a CP signal of the group's signal type. The constructor subscribes five matrix
 * handlers. Row adds and signal parameter changes insert events, row removals drop them, renames
 * copy the name, and moves reposition the event. An event's index always equals its imos's
 * position among the qualifying imos in its owner's ImosList, so event order follows matrix order.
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
    internal class CzgCpLogicRegistratorGroup2 : CzgRegistratorGroup2
    {
        private CzgMatrix2 m_Matrix;

        public override string Title
        {
            get { return Resources.CzgCpLogicRegistratorGroup2_Title_Slow_logic; }
        }

        /// <summary>
        /// The signal type comes from the group Name: "CpLogicBinaryOut" gives SL_Out_Bool and
        /// "CpLogicDbitOut" gives SL_Out_DP. Reading this property under any other Name throws
        /// ArgumentException, which would then surface from the handlers.
        /// </summary>
        private CzgDiscreteSignalType SignalTypes
        {
            get
            {
                switch (Name)
                {
                    case "CpLogicBinaryOut":
                        return CzgDiscreteSignalType.SL_Out_Bool;
                    case "CpLogicDbitOut":
                        return CzgDiscreteSignalType.SL_Out_DP;
                    default:
                        throw new ArgumentException(@"SignalTypes");
                }
            }
        }

        public CzgCpLogicRegistratorGroup2(
            CzgRegistrator2 owner,
            LZGRegistratorGroup lzgRegistratorGroup,
            CzgMatrix2 matrix
            )
            : base(owner, lzgRegistratorGroup)
        {
            if (matrix == null)
                throw new ArgumentNullException(@"matrix");
            m_Matrix = matrix;

            // The matrix keeps references to these handlers, so this group stays reachable for as
            // long as the matrix is.
            m_Matrix.RowAdded += m_Matrix_RowAdded;
            m_Matrix.RowRemoved += m_Matrix_RowRemoved;
            m_Matrix.ImosNameChanged += m_Matrix_ImosNameChanged;
            m_Matrix.RowMoved += m_Matrix_RowMoved;
            m_Matrix.DiscreteSignalParamOnChanged += M_MatrixOnDiscreteSignalParamOnChanged;
        }

        void M_MatrixOnDiscreteSignalParamOnChanged(object sender, CzgObjectEventArgs<CzgImos2> e)
        {
            // Events are matched to the imos by reference, and null means this group has no event
            // for it yet. The Cast expects every event in the group to be a
            // CzgImosRegistratorEvent2.
            var imosEvent = RegistratorEvents.Cast<CzgImosRegistratorEvent2>().FirstOrDefault(x => x.Imos == e.Element);

            // Because of the null check, an imos that already has an event is not added a second
            // time.
            if (e.Element.IsCPSignal && imosEvent == null &&
                e.Element.DiscreteSignal.SignalType.In(SignalTypes))
            {
                // Example: if the qualifying imos are A, C and D and C just changed, IndexOf gives
                // 1, so C's event lands between A's and D's.
                var imosList = e.Element.Owner.ImosList.Where(x => x.IsCPSignal && x.DiscreteSignal.SignalType.In(SignalTypes)).ToList();
                InsertRegistratorEvent(imosList.IndexOf(e.Element), new CzgImosRegistratorEvent2(this, e.Element));
            }
            else if (!e.Element.IsCPSignal && imosEvent != null)
            {
                // An event is removed here only when the imos stops being a CP signal. The imos's
                // back reference is also cleared so it no longer points at the discarded event.
                RemoveRegistratorEvent(imosEvent);
                e.Element.RegistratorEvent = null;
            }
        }

        private void m_Matrix_RowAdded(object sender, CzgElementEventArgs<CzgMatrixRow2> e)
        {
            // The insert position is computed the same way as for a parameter change, from the row
            // owner's filtered ImosList.
            if (e.Element.Imos.IsCPSignal &&
                e.Element.Imos.DiscreteSignal.SignalType.In(SignalTypes))
                InsertRegistratorEvent(e.Element.Owner.ImosList.Where(x => x.IsCPSignal && x.DiscreteSignal.SignalType.In(SignalTypes)).ToList().IndexOf(e.Element.Imos), new CzgImosRegistratorEvent2(this, e.Element.Imos));
        }

        private void m_Matrix_RowRemoved(object sender, CzgElementEventArgs<CzgMatrixRow2> e)
        {
            // The lookup matches on the imos alone, with no signal-type filter, so any event this
            // group holds for the removed row is dropped.
            var imosEvent = RegistratorEvents.Cast<CzgImosRegistratorEvent2>().FirstOrDefault(
                re => re.Imos == e.Element.Imos);
            if (imosEvent != null)
            {
                RemoveRegistratorEvent(imosEvent);
                e.Element.Imos.RegistratorEvent = null;
            }
        }

        private void m_Matrix_ImosNameChanged(object sender, CzgObjectEventArgs<CzgImos2> e)
        {
            // The check short-circuits, so SignalTypes is only read for CP signals.
            if (!e.Element.IsCPSignal || !e.Element.DiscreteSignal.SignalType.In(SignalTypes)) return;
            var evnt = RegistratorEvents.Cast<CzgImosRegistratorEvent2>().FirstOrDefault(x => x.Imos == e.Element);
            if (evnt != null)
                evnt.Name = e.Element.Name;
        }

        private void m_Matrix_RowMoved(object sender, CzgElementEventArgs<CzgMatrixRow2> e)
        {

            var evnt = RegistratorEvents.Cast<CzgImosRegistratorEvent2>().FirstOrDefault(item => item.Imos == e.Element.Imos);
            if (evnt == null) return;

            // The list is read after the move, so IndexOf gives the imos's new rank among the
            // qualifying imos.
            var imosList = e.Element.Owner.ImosList.Where(x => x.IsCPSignal && x.DiscreteSignal.SignalType.In(SignalTypes)).ToList();
            MoveRegistratorEventTo(imosList.IndexOf(e.Element.Imos), evnt);
        }
    }
}
