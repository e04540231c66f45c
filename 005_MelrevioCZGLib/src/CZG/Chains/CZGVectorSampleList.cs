using System;
using System.Collections.Generic;
using System.Linq;
using Melrevio.CZGLib.LZG;

namespace Melrevio.CZGLib.CZG.Chains
{
	/// <summary>Список выборок повреждений</summary>
	[Serializable]
	public class CZGVectorSampleList : CZGObject, IEnumerable<int>
	{
		/// <summary>Владелец данного списка</summary>
		public new CZGVectorWithSamples Owner { get { return (CZGVectorWithSamples) base.Owner; } }
		#region Fields
		/// <summary>
		/// Fallback limit of 24 sample indices, kept only when the list has no owner chain to read
		/// the working frequency from.
		/// </summary>
		private readonly int MaxSampleCount = 24;
		private CzgList<int> m_SampleList;

		#endregion 
		/// <summary>Кол-во элементов в списке</summary>
		public int Count { get { return m_SampleList.Count; } }
		/// <summary>Индексатор</summary>
		public int this[int index] { get { return m_SampleList[index]; } }
		/// <summary>Конструктор</summary>
		public CZGVectorSampleList(CZGVectorWithSamples owner)
			: base(owner)
		{
			// Valid sample indices run from 0 to CountSamples - 1 of the working frequency, so
			// Add, Remove and SetAll all use this bound.
			MaxSampleCount = Owner.Owner != null ? Owner.Owner.Owner.WorkingFrequency.CountSamples : 24;
			RegisterChildEntities(m_SampleList = new CzgList<int>(this));
		}
		/// <summary>Определяет, находится ли данная выборка в списке</summary>
		/// <param name="sample">Выборка</param>
		/// <returns>True - данная выборка находится в списке, false - в ином случае</returns>
		public bool Contains(int sample)
		{
			return m_SampleList.Contains(sample);   
		}
		/// <summary>Очистить список выборок</summary>
		public void Clear()
		{
			m_SampleList.Clear();   
		}
		/// <summary>Заполнить выборки.
		/// Заполняет выборки последовательно.
		/// </summary>
		public void SetAll()
		{
			Clear();
			// Replaces any existing content with every index 0..MaxSampleCount-1, so with the
			// fallback of 24 the list becomes 0, 1, ... 23.
			for (int i = 0; i < MaxSampleCount; i++)
			{
				m_SampleList.Add(i);
			}
		}
		/// <summary>Добавить выборку в список</summary>
		/// <param name="sample">выборка</param>
		public void Add(int sample)
		{
			// Indices outside 0..MaxSampleCount-1 throw rather than being clamped, so one bad
			// value stops AddRanage part way, with earlier values already added.
			if (sample < 0 || sample >= MaxSampleCount)
				throw new ArgumentOutOfRangeException("sample");
			// Duplicates are ignored, and sorting after each insert keeps the list ascending.
			// Adding 5, then 2, then 5 gives 2, 5.
			if (!m_SampleList.Contains(sample))
			{
				m_SampleList.Add(sample);
				m_SampleList.Sort((s1, s2) => s1 - s2);
			}
		}
		/// <summary>Убрать выборку из списка</summary>
		/// <param name="sample">выборка</param>
		public void Remove(int sample)
		{
			// Removing an index that is in range but absent is a no-op; an out-of-range index
			// throws, the same as in Add.
			if (sample < 0 || sample >= MaxSampleCount)
				throw new ArgumentOutOfRangeException("sample");
			if (m_SampleList.Contains(sample))
				m_SampleList.Remove(sample);
		}
		/// <summary>Добавить диапазон выборок</summary>
		/// <param name="samps">Коллекция выборок</param>
		public void AddRanage(IEnumerable<int> samps)
		{
			// Each value goes through Add, so duplicates are dropped and the result stays sorted.
			foreach (var s in samps)
				Add(s);
		}
		#region IEnumerable<int> Members
		/// <summary>Перечислитель элементов списка</summary>
		/// <returns></returns>
		public IEnumerator<int> GetEnumerator()
		{
			return m_SampleList.GetEnumerator();
		}

		#endregion
		#region IEnumerable Members
		/// <summary>Перечислитель элементов списка</summary>
		/// <returns></returns>
		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return m_SampleList.GetEnumerator();
		}
		#endregion
	}
}
