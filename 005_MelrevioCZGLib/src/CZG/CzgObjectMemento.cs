/*
 * Ties one CZGObject to a list of mementos for its child entities; the list starts empty.
 */
namespace Melrevio.CZGLib.CZG
{
	using System.Collections.Generic;

	using MementoMaster;

	internal class CzgObjectMemento: CzgMemento
	{
		#region Свойства
		public List<CzgMemento> ChildEntityMementoList { get; private set; }

		public CZGObject CzgObject { get; private set; }
		#endregion

		#region Конструкторы
		public CzgObjectMemento(CZGObject czgObj)
		{
			ChildEntityMementoList = new List<CzgMemento>();

			// Stored as given; a null object is not rejected.
			CzgObject = czgObj;
		}
		#endregion
	}
}
