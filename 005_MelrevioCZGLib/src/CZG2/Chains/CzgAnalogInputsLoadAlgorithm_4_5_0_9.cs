using Melrevio.CZGLib.CZG.Chains;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZGFileIO;
using Melrevio.CZGLib.ETAL;
using System;

namespace Melrevio.CZGLib.CZG2.Chains
{
	/// <summary>
	/// Класс алгоритма чтения списка аналоговых входов
	/// </summary>
	[Revision("4.5.0.9")]
	internal class CzgAnalogInputsLoadAlgorithm_4_5_0_9 : CzgAnalogInputsLoadAlgorithm_4_1_0_0
	{
		#region Методы / Protected methods

		/// <summary>
		/// Чтение данных аналогового входа.
		/// </summary>
		/// <param name="czgLoader">Загрузчик СЗГ.</param>
		/// <param name="componentName">Имя компонента.</param>
		/// <param name="elementKey">Ключ элемента.</param>
		/// <param name="element">Аналоговый вход.</param>
		protected override void LoadElementData(
			IETALReader czgLoader,
			String componentName,
			String elementKey,
			CzgAnalogInput element
		) {
			// The base reader runs first so that the resource-based names read here overwrite
			// whatever the older revision loaded.
			base.LoadElementData(czgLoader, componentName, elementKey, element);
			// Both names are read from resource slot 0 and default to an empty string when the
			// resource is absent.
			czgLoader.ReadElementNamedParameterFromResource(componentName, elementKey, 0, String.Empty, element.Name_Param);
			czgLoader.ReadElementNamedParameterFromResource(componentName, elementKey, 0, String.Empty, element.PhaseName_Param);
		}

		#endregion
	}
}
