/*
 * Collection contract with indexed read and replace, search, copying and enumeration, but no
 * members to add or remove items.
 */
using System.Collections.Generic;

namespace Melrevio.IEC103.IO.AuxClasses
{
	public interface IAuxFixedCollection<T>
	{
		int Count { get; }
		T this[int index] { get; set; }
		bool Contains(T item);
		void CopyTo(T[] array, int index);
		IEnumerator<T> GetEnumerator();
		int IndexOf(T item);
	}
}
