/*
 * Loads and saves the setting-suite list. Each suite is keyed "S1", "S2" and so on, and carries
 * one parameter that points to a matrix input by one-based position, where 0 means no input.
 * Loading sizes the list from the section's element count and then resolves each parameter against
 * the matrix input list. For that reason the matrix must already have its elements created when
 * this component loads. Saving writes the same one-based number back.
 */
using System.Globalization;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZGFileIO;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.Properties;

namespace Melrevio.CZGLib.CZG2
{
	internal class CZGSettingSuiteListLoadAlgorithm : CzgElementListComponentLoadAlgorithm2<CZGSettingSuiteList, CZGSettingSuite>
	{
		/// <summary>
		/// Keys are one-based, so index 0 becomes "S1" and index 4 becomes "S5". The save algorithm
		/// uses the same format, so saved keys match on reload.
		/// </summary>
		protected override string GetElementKey(CZGSettingSuite element)
		{
			return string.Format(CultureInfo.InvariantCulture, "S{0}", element.Index + 1);
		}

		protected override void CreateElements(IETALSectionReader componentReader, CZGSettingSuiteList component)
		{
			// Elements are created only by setting Count to the number of elements the section
			// reader reports.
			component.Count = componentReader.GetElementsCount();
		}

		protected override void LoadElementData(IETALElementReader elementReader, CZGSettingSuite element)
		{
			// The stored number is one-based, with 0 meaning no input: a stored 3 gives index 2,
			// and a stored 0 gives -1.
			int matrixImosIndex = elementReader.ParameterAsInt(0) - 1;

			var imosList = element.Owner.Owner.Matrix.ImosList;

			// Only the upper bound is checked. Any index below zero, such as -1 from a stored 0,
			// falls through to a null input below.
			if (matrixImosIndex >= imosList.Count)
			{
			    throw new CzgElementParameterOutOfRangeLoadExcepton(elementReader, 0, Resources.CZGSettingSuiteListLoadAlgorithm_LoadElementData_Не_найден_вход_матрицы_);
			}

			element.IMOSActivating = matrixImosIndex >= 0 ? imosList[matrixImosIndex] : null;
		}

		protected override void DefineComponentsRequiredForLoad(CzgConfig2 czgConfig, IRequiredComponentForLoadAccepter required)
		{
			base.DefineComponentsRequiredForLoad(czgConfig, required);

			// The matrix input list must already hold its elements, or the lookup in
			// LoadElementData could not find them.
			required.ComponentWithState(czgConfig.Matrix, CzgComponentLoadState.ElementsCreated);
		}
	}

	internal class CZGSettingSuiteListSaveAlgorithm : CzgElementListComponentSaveAlgorithm<CZGSettingSuiteList, CZGSettingSuite>
	{
		protected override string GetElementKey(CZGSettingSuite element)
		{
			return string.Format(CultureInfo.InvariantCulture, "S{0}", element.Index + 1);
		}

		protected override void SaveElementData(IETALElementWriter elementWriter, CZGSettingSuite element)
		{
			// Mirrors the load step by writing the input's index plus one, or 0 when no input is
			// set.
			elementWriter.WriteParameter(0, element.IMOSActivating != null ? element.IMOSActivating.Index + 1 : 0);
		}
	}
}
