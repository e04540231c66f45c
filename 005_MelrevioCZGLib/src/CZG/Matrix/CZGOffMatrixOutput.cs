/*
 * Models one output of the off matrix: a short name, a name and the list of output block circuits
 * grouped under it. Name changes reach the owning CZGOffMatrix through the parameter callback,
 * short-name changes through the setter. Circuit-list changes flow from
 * CZGOffMatrixOutputBlockCircuitsList through OnBlockCircuitsChanged. All of them are re-raised
 * there as list events.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melrevio.CZGLib.CZG.Blocks;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.CZGConceptModel.Blocks;

namespace Melrevio.CZGLib.CZG.Matrix
{
	/// <summary>
	/// Выходная цепь защиты в ВК1608 – цепь защиты или алгоритма защиты, которая транслируется на выход светодиода/реле в ВК1608.
	/// </summary>
	[Serializable]
	public partial class CZGOffMatrixOutput : CZGElement<CZGOffMatrix>
	{
		private bool Is4508
		{
			get { return Owner?.Owner?.CzgVersion >= (CZGVersion) @"4.5.0.8"; }
		}

		#region Свойства

		public LangStringParameter ShortName_Param { get; set; }
		public string ShortName
		{
			get { return GetCzgParameterValue(ShortName_Param); }
			set
			{
				if (Is4508)
				{
					// From that version on, one value is written directly into all three language
					// slots instead of going through SetCzgParameterValue.
					ShortName_Param.Ru = ShortName_Param.En = ShortName_Param.Es = value;
				}
				else
				{
					SetCzgParameterValue(ShortName_Param, value);
				}
				// Raised on every assignment, even when the value is unchanged, because the
				// short-name parameter is created without a change callback.
				OnShortNameChanged();
			}
		}

		/// <summary>
		/// Поле "Описание" в описании выходной цепи защиты.
		/// </summary>
		public LangStringParameter Name_Param { get; set; }
		public string Name
		{
			get { return GetCzgParameterValue(Name_Param); }
			set { SetCzgParameterValue(Name_Param, value); }
		}

		/// <summary>
		/// Список цепей защиты, которые входят в выходную цепь защиты.
		/// </summary>
		public CZGOffMatrixOutputBlockCircuitsList BlockCircuits { get; private set; }

		public bool IsUseInFlexLogic { get; set; }

		public bool IsFlex { get; set; }

		#endregion

		#region Инициализация объекта

		public CZGOffMatrixOutput(CZGOffMatrix owner) : base(owner)
		{
			// The name parameter takes OnNameChanged as its callback, so the Name setter needs no
			// explicit notification.
			Name_Param = CreateLangStringParameter("", "", "", OnNameChanged);
			ShortName_Param = CreateLangStringParameter("", "", "", null);

			RegisterChildEntities(BlockCircuits = new CZGOffMatrixOutputBlockCircuitsList(this));

			// Marks the freshly built object as unchanged, so setting up the parameters and list
			// does not count as an edit.
			AcceptChanges();
		}

		#endregion

		#region Закрытые методы

		private void OnShortNameChanged()
		{
			// The owner can be null, as for items built by CZGOffMatrix.Add(string).
			if (Owner != null)
				Owner.OnOffCircuitShortNameChanged(this);
		}

		protected override void OnNameChanged()
		{
			if (Owner != null)
				Owner.OnOffCircuitNameChanged(this);
		}

		internal void OnBlockCircuitsChanged()
		{
			// Called from the circuit list only after it has checked that this output is set as
			// its owner.
			Owner.OnOffCircuitBlockCircuitsChanged(this);
		}


		#endregion
	}

	/// <summary>
	/// Wraps the circuit list so that Add, Insert, Remove, RemoveAt and Clear each notify the
	/// owning output, which forwards to CZGOffMatrix.
	/// </summary>
	[Serializable]
	public class CZGOffMatrixOutputBlockCircuitsList : CZGObject, IEnumerable<ICzgOutputBlockCircuit>
	{
		private readonly CzgList<ICzgOutputBlockCircuit> m_BlockCircuitList;

		#region Свойства

		public new CZGOffMatrixOutput Owner
		{
			get { return (CZGOffMatrixOutput)base.Owner; }
			set { base.Owner = value; }
		}

		public int Count { get { return m_BlockCircuitList.Count; } }

		public ICzgOutputBlockCircuit this[int index] { get { return m_BlockCircuitList[index]; } }

		#endregion

		#region Инициализация объекта

		public CZGOffMatrixOutputBlockCircuitsList(CZGOffMatrixOutput owner) : base(owner)
		{
			RegisterChildEntities(m_BlockCircuitList = new CzgList<ICzgOutputBlockCircuit>(this));
		}

		#endregion

		#region Методы

		public bool Contains(ICzgOutputBlockCircuit circuit)
		{
			return m_BlockCircuitList.Contains(circuit);
		}

		public void Add(ICzgOutputBlockCircuit circuit)
		{
			m_BlockCircuitList.Add(circuit);
			OnListChanged();
		}

		public void Insert(int index, ICzgOutputBlockCircuit circuit)
		{
			m_BlockCircuitList.Insert(index, circuit);
			OnListChanged();
		}

		public void Remove(ICzgOutputBlockCircuit circuit)
		{
			m_BlockCircuitList.Remove(circuit);
			OnListChanged();
		}

		public void RemoveAt(int index)
		{
			m_BlockCircuitList.RemoveAt(index);
			OnListChanged();
		}

		public void RemoveAll(Predicate<ICzgOutputBlockCircuit> match)
		{
			// Matches are copied to an array first, so the underlying list is not changed while it
			// is being enumerated.
			foreach (var item in m_BlockCircuitList.Where(circuit => match(circuit)).ToArray())
				m_BlockCircuitList.Remove(item);
		}

		public void Clear()
		{
			m_BlockCircuitList.Clear();
			OnListChanged();
		}

		#endregion

		private void OnListChanged()
		{
			if (Owner != null)
				Owner.OnBlockCircuitsChanged();
		}

		#region Implementation of IEnumerable
		public IEnumerator<ICzgOutputBlockCircuit> GetEnumerator()
		{
			return m_BlockCircuitList.GetEnumerator();
		}

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return m_BlockCircuitList.GetEnumerator();
		}

		#endregion
	}
}
