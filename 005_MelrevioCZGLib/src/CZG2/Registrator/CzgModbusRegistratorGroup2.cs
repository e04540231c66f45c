/*
 * Keeps a registrator group of CzgImosRegistratorEvent2 items in step with the matrix signals
 * whose discrete signal type is ModbusClientDataBool. The constructor hooks row removal, row
 * moves, signal renames and discrete-parameter changes on the matrix. Each handler finds the event
 * for the signal and then inserts, removes, renames or moves it. Positions are the signal's index
 * among the Modbus boolean signals in the owner's ImosList.
 */
using System;
using System.Linq;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.LZG.Registrator;

namespace Melrevio.CZGLib.CZG2.Registrator
{
	/// <summary>
	/// группа регистратора получения данных от модбас клиента
	/// </summary>
	[Serializable]
	internal class CzgModbusRegistratorGroup2 : CzgRegistratorGroup2
	{
		CzgMatrix2 _matrix;

		public override string Title => "Modbus";

		public CzgModbusRegistratorGroup2(CzgRegistrator2 owner, LZGRegistratorGroup lzgRegistratorGroup, CzgMatrix2 matrix) : base(owner, lzgRegistratorGroup)
		{
			if (matrix == null) throw new ArgumentNullException(nameof(matrix));
			_matrix = matrix;
			// от всех ивентов рапсискаемя на всякий случай
			_matrix.RowRemoved -= MatrixRowRemoved;
			_matrix.RowRemoved += MatrixRowRemoved;
			_matrix.RowMoved -= MatrixRowMoved;
			_matrix.RowMoved += MatrixRowMoved;
			_matrix.ImosNameChanged -= MatrixImosNameChanged;
			_matrix.ImosNameChanged += MatrixImosNameChanged;
			_matrix.DiscreteSignalParamOnChanged -= MatrixOnDiscreteSignalParamOnChanged;
			_matrix.DiscreteSignalParamOnChanged += MatrixOnDiscreteSignalParamOnChanged;
		}
		/// <summary>
		/// найти событие, созданное по данному сигналу
		/// </summary>
		/// <param name="imos"></param>
		/// <returns></returns>
		CzgImosRegistratorEvent2 FindEvent(CzgImos2 imos)
		{
			// Returns null when no event belongs to the given signal.
			return RegistratorEvents.Cast<CzgImosRegistratorEvent2>().FirstOrDefault(e => e.Imos == imos);
		}

		#region обработка настроек сигнала

		private void MatrixOnDiscreteSignalParamOnChanged(object sender, CZGLib.CZG.CzgObjectEventArgs<CzgImos2> e)
		{
			// разбираем 4 варианта
			var ev = FindEvent(e.Element);

			// Inserts only when no event exists and the signal is now a Modbus boolean. Removes
			// only when an event exists and the signal no longer is one. The other two cases
			// change nothing.
			if (ev==null && e.Element.DiscreteSignal?.SignalType == CzgDiscreteSignalType.ModbusClientDataBool)
			{
				// было не модбас_дискрет, стало модбас_дискрет
				var matrixList = e.Element.Owner.ImosList.Where(i => i.DiscreteSignal?.SignalType == CzgDiscreteSignalType.ModbusClientDataBool).ToList();
				// The index counts only Modbus boolean signals. For signals [X modbus, Y other, Z
				// modbus], Z is inserted at 1.
				InsertRegistratorEvent(matrixList.IndexOf(e.Element), new CzgImosRegistratorEvent2(this, e.Element));
			}
			else if (ev!=null && e.Element.DiscreteSignal?.SignalType != CzgDiscreteSignalType.ModbusClientDataBool)
			{
				// было модбас_дискрет, стало не модбас_дискрет
				RemoveRegistratorEvent(ev);
			}
		}

		private void MatrixRowRemoved(object sender, CZGLib.CZG.CzgElementEventArgs<CzgMatrixRow2> e)
		{
			var ev = FindEvent(e.Element.Imos);
			if (ev != null) RemoveRegistratorEvent(ev);
		}
		
		private void MatrixImosNameChanged(object sender, CZGLib.CZG.CzgObjectEventArgs<CzgImos2> e)
		{
			// Renames are ignored for signals that are not Modbus boolean.
			if (e.Element.DiscreteSignal?.SignalType != CzgDiscreteSignalType.ModbusClientDataBool) return;

			var ev = FindEvent(e.Element);
			if (ev != null) ev.Name = e.Element.Name;
		}

		private void MatrixRowMoved(object sender, CZGLib.CZG.CzgElementEventArgs<CzgMatrixRow2> e)
		{
			var ev = FindEvent(e.Element.Imos);
			if (ev == null) return;
			var matrixList = e.Element.Owner.ImosList.Where(i => i.DiscreteSignal?.SignalType == CzgDiscreteSignalType.ModbusClientDataBool).ToList();
			// Moves the existing event to the signal's new position among Modbus boolean signals;
			// rows without an event return early above.
			MoveRegistratorEventTo(matrixList.IndexOf(e.Element.Imos), ev);
		}
		#endregion

	}
}
