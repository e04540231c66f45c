using System.Globalization;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2
{
	/// <summary>
	/// Загружает интерфейсы в формате czg версии 4.5.1.2
	/// </summary>
	internal class CzgInterfacesLoadAlgorithm_4_5_1_2 : CzgInterfacesLoadAlgorithm_4_4_0_0
	{
		#region Implementation

		/// <inheritdoc/>
		protected override void LoadInterface(IETALReader czgLoader, string	componentName, string	elementKey, CZG.CZGInterface interf)
		{
			CzgConfig2? owner = interf.GetOwner<CzgConfig2>();
			if (owner?.BlockList.WaveFaultBlock == null 
					&& interf.IsOnlyWaveFaultBlock)
				return;

			// For example, LzgInterface.Index 0 gives the key "1".
			elementKey = 
				interf.IsOnlyWaveFaultBlock 
						? (interf.LzgInterface!.Index + 1).ToString(CultureInfo.CurrentCulture)
						: elementKey;

			interf.TurnEnable = interf.Enable = czgLoader.ReadElementParameterAsBool(componentName,	elementKey,	0,	true);
			interf.SyncEnable = czgLoader.ReadElementParameterAsBool(componentName,	elementKey,	1,	false);
			interf.ServiceEnable = czgLoader.ReadElementParameterAsBool(componentName,	elementKey,	2,	false);

			var lzgsProg = ((LZG2.LzgConfig2)interf.Owner!.Owner!.LZGConfig!).ProgramProtocols;
			// Parameter 3 is 1-based, so 0 or a missing value gives -1 and leaves the interface
			// without a program protocol.
			int lzgProgIndex = czgLoader.ReadElementParameterAsInt(componentName,	elementKey,	3,	0) - 1;
			interf.ProgramProtocol = lzgProgIndex >= 0 ? lzgsProg[lzgProgIndex] : null;

			// The raw value of the same parameter 3 is also stored as SerialProtocolIndex.
			interf.SerialProtocolIndex = czgLoader.ReadElementParameterAsInt(componentName,	elementKey,	3,	0);
		}
		#endregion
	}
}
