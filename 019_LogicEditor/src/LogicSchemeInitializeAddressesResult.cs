using System.Collections.Generic;
using System.Linq;
using LogicEditor.Graph.LogicElements;

namespace LogicEditor
{
	/// <summary>
	/// Результат инициализации адресов для глобальной схемы
	/// </summary>
	internal class LogicSchemeInitializeAddressesResult
	{
		/// <summary>
		/// Адреса для ТНАЛЬ
		/// </summary>
		public IList<BlockConnector> TempAddresses { get; private set; }

		/// <summary>
		/// Адреса для ТН
		/// </summary>
		public IList<BlockConnector> TempAddressesFlexLogic { get; private set; }

		public LogicSchemeInitializeAddressesResult(IEnumerable<BlockConnector> tempAddresses, 
			IEnumerable<BlockConnector> tempAddressesFlexLogic)
		{
			// Both sequences are copied into lists at once, so later changes to the sources do not
			// show here.
			TempAddresses = tempAddresses.ToList();
			TempAddressesFlexLogic = tempAddressesFlexLogic.ToList();
		}
	}
}
