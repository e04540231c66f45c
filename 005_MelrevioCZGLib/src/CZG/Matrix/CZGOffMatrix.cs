/*
 * Keeps the ordered list of CZGOffMatrixOutput items and raises events whenever items are added,
 * removed, renamed or have their block circuits changed. Each output groups several output block
 * circuits, and the matrix cells for that output are read and written through the configuration's
 * ICzgMatrix component, fetched once from Owner and cached. Reading combines the cells of all
 * grouped circuits into True, False or ThirdState, while writing pushes one value into every
 * grouped circuit's cell. CZGOffMatrixOutput and its circuit list call the internal On... methods
 * so that subscribers here hear about changes made on a single item.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melrevio.CZGLib.CZG.Blocks;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.CZGConceptModel.Blocks;
using Melrevio.CZGLib.CZGConceptModel.Matrix;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.Properties;

namespace Melrevio.CZGLib.CZG.Matrix
{
	/// <summary>
	/// Матрица ввода светодиодов.
	/// </summary>
	[Serializable]
	public class CZGOffMatrix : CZGElementListComponent<CZGOffMatrixOutput>
	{
		#region Protected и private поля

		/// <summary>
		/// Section name under which the list is stored in the configuration file.
		/// </summary>
		public const string _ComponentName = @"OutMatrOff";
		private ICzgMatrix m_Matrix;

		#endregion

		#region Свойства

		/// <summary>
		/// Looked up lazily because the owner may not hold the matrix component yet when this list
		/// is built; after the first non-null result, the cached reference is reused.
		/// </summary>
		protected ICzgMatrix Matrix
		{
			get
			{
				if (m_Matrix == null)
					m_Matrix = Owner.GetComponent<ICzgMatrix>();
				return m_Matrix;
			}
		}
		#endregion

		#region Initialize object

		public CZGOffMatrix(CzgConfigBase czgConfig) : base(czgConfig) { }

		#endregion

		#region CZGComponentList<CZGOffCircuit> Members

		public override string ComponentName
		{
			get { return _ComponentName; }
		}

		/// <summary>
		/// Every add path ends here or in Insert, so OffCircuitAdded is raised after the item is in
		/// the list.
		/// </summary>
		public void Add(CZGOffMatrixOutput output)
		{
			base.Add(output);
			OnOffCircuitAdded(output);
		}

		public CZGOffMatrixOutput Add(string name, bool isFlex = false)
		{
			// Created with a null owner.
			CZGOffMatrixOutput item = new CZGOffMatrixOutput(null) {IsFlex = isFlex, Name = name};
			Add(item);
			return item;
		}

		public void Insert(int index, CZGOffMatrixOutput output)
		{
			base.Insert(index, output);
			OnOffCircuitAdded(output);
		}

		public void Remove(CZGOffMatrixOutput output)
		{
			base.Remove(output);
			OnOffCircuitRemoved(output);
		}

		public void RemoveAt(int index)
		{
			// The item is read before removal because afterwards the index no longer points to it,
			// and the event needs the removed object.
			CZGOffMatrixOutput offCircuit = this[index];
			base.RemoveAt(index);
			OnOffCircuitRemoved(offCircuit);
		}

		/// <summary>
		/// Removes items one at a time from the end, not with a bulk clear, so OffCircuitRemoved is
		/// raised once for each item.
		/// </summary>
		public void Clear()
		{
			while (Count > 0)
				RemoveAt(Count - 1);
		}

		#endregion

		#region Доп. методы

		/// <summary>
		/// Combines the matrix cells of all grouped circuits: OR and AND both true gives True, both
		/// false gives False, otherwise ThirdState. For cells true, false, OR is true and AND is
		/// false, so the result is ThirdState. With no circuits AND starts false, so the result is
		/// False.
		/// </summary>
		public CZGOffMatrixValue GetValue(ICzgImos imos, CZGOffMatrixOutput offOutput)
		{
			bool ored = false;
			bool anded = offOutput.BlockCircuits.Any();
			foreach (ICzgOutputBlockCircuit circuit in offOutput.BlockCircuits)
			{
				bool matrixVal = Matrix.GetMatrixValue(imos, circuit);
				ored |= matrixVal;
				anded &= matrixVal;
			}
			if (ored == anded)
				return ored ? CZGOffMatrixValue.True : CZGOffMatrixValue.False;
			else
				return CZGOffMatrixValue.ThirdState;
		}

		/// <summary>
		/// Same three-state combination as the overload above, but each cell is read for the given
		/// group.
		/// </summary>
		public CZGOffMatrixValue GetValue(ICzgImos imos, CZGOffMatrixOutput offOutput, int group)
		{
			bool ored = false;
			bool anded = offOutput.BlockCircuits.Any();
			foreach (ICzgOutputBlockCircuit circuit in offOutput.BlockCircuits)
			{
				bool matrixVal = Matrix.GetMatrixValue(imos, circuit, group);
				ored |= matrixVal;
				anded &= matrixVal;
			}
			if (ored == anded)
				return ored ? CZGOffMatrixValue.True : CZGOffMatrixValue.False;
			else
				return CZGOffMatrixValue.ThirdState;
		}

		/// <summary>
		/// Writes the same value into the cell of every grouped circuit for the given group; with
		/// no circuits nothing changes.
		/// </summary>
		public void SetValue(ICzgImos imos, CZGOffMatrixOutput offOutput, bool val, int group)
		{
			foreach (ICzgOutputBlockCircuit circuit in offOutput.BlockCircuits)
				Matrix.SetMatrixValue(imos, circuit, val, group);
		}

		public void SetValue(ICzgImos imos, CZGOffMatrixOutput offOutput, bool val)
		{
			foreach (ICzgOutputBlockCircuit circuit in offOutput.BlockCircuits)
				Matrix.SetMatrixValue(imos, circuit, val);
		}

		/// <summary>
		/// Ordinal, case-sensitive comparison; returns null when no item matches.
		/// </summary>
		public CZGOffMatrixOutput GetOffCircuitByShortName(string offCircuitShortName)
		{
			return this.FirstOrDefault(offCircuit =>
				string.CompareOrdinal(offCircuit.ShortName, offCircuitShortName) == 0);
		}

		/// <summary>
		/// Returns the first output whose list holds the circuit, or null.
		/// </summary>
		public CZGOffMatrixOutput GetOffCircuitByBlockCircuit(ICzgOutputBlockCircuit circuit)
		{
			return this.FirstOrDefault(offCircuit => offCircuit.BlockCircuits.Contains(circuit));
		}

		#endregion

		#region Управление событиями

		/// <summary>
		/// Events are excluded from serialization so that subscribers are not serialized together
		/// with the list.
		/// </summary>
		[field: NonSerialized]
		public event EventHandler<CzgOffCircuitEventArgs> OffCircuitShortNameChanged;
		internal void OnOffCircuitShortNameChanged(CZGOffMatrixOutput offCircuit)
		{
			OffCircuitShortNameChanged?.Invoke(this, new CzgOffCircuitEventArgs(offCircuit));
		}

		[field: NonSerialized]
		public event EventHandler<CzgOffCircuitEventArgs> OffCircuitNameChanged;
		internal void OnOffCircuitNameChanged(CZGOffMatrixOutput offCircuit)
		{
			OffCircuitNameChanged?.Invoke(this, new CzgOffCircuitEventArgs(offCircuit));
		}

		[field: NonSerialized]
		public event EventHandler<CzgOffCircuitEventArgs> OffCircuitAdded;
		private void OnOffCircuitAdded(CZGOffMatrixOutput offCircuit)
		{
			OffCircuitAdded?.Invoke(this, new CzgOffCircuitEventArgs(offCircuit));
		}

		[field: NonSerialized]
		public event EventHandler<CzgOffCircuitEventArgs> OffCircuitRemoved;
		private void OnOffCircuitRemoved(CZGOffMatrixOutput offCircuit)
		{
			OffCircuitRemoved?.Invoke(this, new CzgOffCircuitEventArgs(offCircuit));
		}

		[field: NonSerialized]
		public event EventHandler<CzgOffCircuitEventArgs> OffCircuitBlockCircuitsChanged;
		internal void OnOffCircuitBlockCircuitsChanged(CZGOffMatrixOutput offCircuit)
		{
			OffCircuitBlockCircuitsChanged?.Invoke(this, new CzgOffCircuitEventArgs(offCircuit));
		}

		#endregion

		#region Закрытые методы

		/// <summary>
		/// Strips every circuit that belongs to the given block from all outputs.
		/// </summary>
		internal void RemoveBlockCircuitsReferences(ICzgBlock block)
		{
			foreach (CZGOffMatrixOutput item in this)
				item.BlockCircuits.RemoveAll(circuit => circuit.Block == block);
		}

		#endregion

		/// <summary>
		/// Задать флаг использования ИМО выходной цепью защиты для всех ИМО, использованных в ВК1608.
		/// </summary>
		/// <param name="imos">ИМО.</param>
		internal void ResolveMatrix(ICzgImos imos)
		{
			// Only sets the flag to true; it never clears it.
			imos.UsedByOffMatrix = true;
		}
	}
}
