/*
 * Narrows a component's owner to LzgConfig2, storing it in the base Owner and casting it on each
 * read.
 */
using System;
using Melrevio.CZGLib.LZG;

namespace Melrevio.CZGLib.LZG2 {
	[Serializable]
	public abstract class LzgComponent2 : LzgComponent {
		public new LzgConfig2 Owner { get => (LzgConfig2)base.Owner; set => base.Owner = value; }

		protected LzgComponent2(LzgConfig2 owner) : base(owner) { }
	}
}
