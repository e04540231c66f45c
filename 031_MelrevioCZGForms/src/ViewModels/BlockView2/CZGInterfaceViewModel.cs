/*
 * Wraps a CZGInterface given at construction and exposes it, with its Name read through on every
 * access.
 */
using Melrevio.CZGLib.CZG;

namespace Melrevio.CZGForms.ViewModels.BlockView2
{
	public class CZGInterfaceViewModel
	{
		public string Name => EthernetInterfaceSv.Name;

		public CZGInterface EthernetInterfaceSv { get; private set; }

		public CZGInterfaceViewModel(CZGInterface сzgInterface)
		{
			EthernetInterfaceSv = сzgInterface;
		}
	}
}
