/*
 * Presents the matrix component of the owning configuration as a registrator group, treating each
 * matrix element as a registrator event. The matrix is fetched anew from Owner.CzgConfig on every
 * access.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melrevio.CZGLib.CZG.Matrix;
using Melrevio.CZGLib.LZG.Registrator;
using Melrevio.CZGLib.Properties;

namespace Melrevio.CZGLib.CZG.Registrator
{
	[Serializable]
	class CZGIMOSRegistratorGroup : CZGRegistratorGroup
	{
		protected CZGMatrix Matrix
		{
			get { return Owner.CzgConfig.GetComponent<CZGMatrix>(); }
		}

		public override string Title
		{
			get { return Resources.CZGIMOSRegistratorGroup_Title_Входы_матрицы; }
		}

		public override int EventCount
		{
			get { return Matrix.Count; }
		}

		public override IEnumerable<ICZGRegistratorEvent> RegistratorEvents
		{
			get { return Matrix.Cast<ICZGRegistratorEvent>(); }
		}

		public override int EnabledRegistratorEventsCount
		{
			// Reports the full matrix count without checking any event's Enabled flag, so the
			// enabled count and the full count always match.
			get { return Matrix.Count; }
		}

		public override IEnumerable<ICZGRegistratorEvent> EnabledRegistratorEvents
		{
			get { return Matrix.Cast<ICZGRegistratorEvent>(); }
		}

		public CZGIMOSRegistratorGroup(CZGRegistrator owner, LZGRegistratorGroup lzgRegGroup) : base(owner, lzgRegGroup)
		{
		}

		public override ICZGRegistratorEvent GetRegistratorEvent(int index)
		{
			return Matrix[index];
		}

		public override ICZGRegistratorEvent GetEnabledRegistratorEvent(int index)
		{
			// The enabled index equals the plain index here, because the enabled sequence filters
			// out no matrix element.
			return GetRegistratorEvent(index);
		}
	}
}
