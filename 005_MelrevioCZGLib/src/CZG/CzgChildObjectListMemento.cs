/*
 * Holds a snapshot made of one memento per list item plus a separate base memento.
 */
namespace Melrevio.CZGLib.CZG
{
	using System.Collections.Generic;

	internal class CzgChildObjectListMemento: CzgMemento
	{
		#region Свойства
		public List<CzgMemento> ItemMementoList { get; private set; }

		public CzgMemento BaseMemento { get; set; }
		#endregion

		#region Конструкторы
		public CzgChildObjectListMemento()
		{
			// Created empty here, and the private setter stops callers from swapping the list.
			ItemMementoList = new List<CzgMemento>();
		}
		#endregion
	}
}
