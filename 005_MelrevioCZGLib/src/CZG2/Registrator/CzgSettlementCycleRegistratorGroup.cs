/*
 * Keeps a registrator group of CzgImosRegistratorEvent2 items in step with matrix signals flagged
 * IsSettlementCycleSignal. The constructor subscribes to row added, removed and moved events,
 * signal renames and discrete-parameter changes. The handlers insert, remove, rename or reposition
 * the event that matches a signal. Positions are the signal's index among the settlement-cycle
 * signals in the owner's ImosList, and the path is built from the title resource.
 */
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.LZG.Registrator;
using System;
using System.Globalization;
using System.Linq;
using Melrevio.CZGLib.Properties;

namespace Melrevio.CZGLib.CZG2.Registrator
{
	/// <summary>
	/// Events are kept in the order in which settlement-cycle signals appear in the owning matrix's
	/// ImosList.
	/// </summary>
	[Serializable]
	public class CzgSettlementCycleRegistratorGroup : CzgRegistratorGroup2
	{
		CzgMatrix2 m_Matrix;

		public override string Title => Resources.CzgRegistrator2_RegistratorGroupRules_Settlement_cycle;

		/// <summary>
		/// Конструктор
		/// </summary>
		/// <param name="owner"> регистратор, которому принадлежит группа событий </param>
		/// <param name="lzgRegGroup"> группа событий регистратора в представлении применения </param>
		/// <exception cref="ArgumentNullException"><paramref name="owner"/> is null -or- <paramref name="lzgRegGroup"/> is null.</exception>
		public CzgSettlementCycleRegistratorGroup(CzgRegistrator2 owner, LZGRegistratorGroup lzgRegGroup, CzgMatrix2 matrix) : base(owner, lzgRegGroup)
		{
			m_Matrix = matrix ?? throw new ArgumentNullException(nameof(matrix));

			// Handlers are attached once per constructed group, and this class never detaches
			// them.
			m_Matrix.RowAdded += m_Matrix_RowAdded;
			m_Matrix.RowRemoved += m_Matrix_RowRemoved;
			m_Matrix.ImosNameChanged += m_Matrix_ImosNameChanged;
			m_Matrix.RowMoved += m_Matrix_RowMoved;
			m_Matrix.DiscreteSignalParamOnChanged += M_MatrixOnDiscreteSignalParamOnChanged;
		}

		private void M_MatrixOnDiscreteSignalParamOnChanged(object sender, CZGLib.CZG.CzgObjectEventArgs<CzgImos2> e)
		{
			// есть 4 варианта
			var regEvent =
				RegistratorEvents.Cast<CzgImosRegistratorEvent2>().FirstOrDefault(item => item.Imos == e.Element);
			// Adds an event when the signal has none and has joined the cycle. Removes it when one
			// exists and the signal has left the cycle. Other cases change nothing.
			if (regEvent == null && e.Element.IsSettlementCycleSignal)
			{
				// сигнала не было в цикле, а стал
				var matrixList = e.Element.Owner.ImosList.Where(x => x.IsSettlementCycleSignal).ToList();
				InsertRegistratorEvent(matrixList.IndexOf(e.Element), new CzgImosRegistratorEvent2(this, e.Element));
			}
			else if (regEvent != null && !regEvent.Imos.IsSettlementCycleSignal)
			{
				// сигнал был в цикле, а стал не в цикле
				RemoveRegistratorEvent(regEvent);
			}
		}

		private void m_Matrix_RowAdded(object sender, CZGLib.CZG.CzgElementEventArgs<CzgMatrixRow2> e)
		{
			// Only new rows whose signal belongs to the cycle get an event. It is inserted at the
			// signal's index among cycle signals, so for cycle signals [P, Q, R], R goes to index
			// 2.
			if (e.Element.Imos.IsSettlementCycleSignal)
			{
				var matrixList = e.Element.Owner.ImosList.Where(x => x.IsSettlementCycleSignal).ToList();
				InsertRegistratorEvent(matrixList.IndexOf(e.Element.Imos), new CzgImosRegistratorEvent2(this, e.Element.Imos));
			}
		}
		private void m_Matrix_RowRemoved(object sender, CZGLib.CZG.CzgElementEventArgs<CzgMatrixRow2> e)
		{
			var regEvent = RegistratorEvents.Cast<CzgImosRegistratorEvent2>().FirstOrDefault(item => item.Imos == e.Element.Imos);
			if (regEvent != null) RemoveRegistratorEvent(regEvent);
		}
		private void m_Matrix_ImosNameChanged(object sender, CZGLib.CZG.CzgObjectEventArgs<CzgImos2> e)
		{
			var regEvent = RegistratorEvents.Cast<CzgImosRegistratorEvent2>().FirstOrDefault(item => item.Imos == e.Element);
			// The name is copied whenever an event exists, without checking the cycle flag.
			if (regEvent != null) regEvent.Name = e.Element.Name;
		}

		private void m_Matrix_RowMoved(object sender, CZGLib.CZG.CzgElementEventArgs<CzgMatrixRow2> e)
		{
			var ev = RegistratorEvents.Cast<CzgImosRegistratorEvent2>().FirstOrDefault(item => item.Imos == e.Element.Imos);
			if (ev == null) return;
			var matrixList = e.Element.Owner.ImosList.Where(x => x.IsSettlementCycleSignal).ToList();
			// Repositions the event to the signal's current index among cycle signals; rows
			// without an event return early above.
			MoveRegistratorEventTo(matrixList.IndexOf(e.Element.Imos), ev);
		}

		public override string GetPath()
		{
			// The title fills the Resources.EventRecorderGroup format string, formatted with the
			// invariant culture.
			return string.Format(CultureInfo.InvariantCulture, Resources.EventRecorderGroup, Title);
		}
	} // CzgSettlementCycleRegistratorGroup
}
