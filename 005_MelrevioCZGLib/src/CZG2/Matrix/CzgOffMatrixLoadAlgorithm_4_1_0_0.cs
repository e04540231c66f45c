using System;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Matrix;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZGFileIO;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.Properties;

namespace Melrevio.CZGLib.CZG2.Matrix
{
	/// <summary>
	/// Логика загрузки отключающей матрицы 4.1.0.0
	/// </summary>
	internal class CzgOffMatrixLoadAlgorithm_4_1_0_0 : CzgElementListComponentLoadAlgorithm2<CZGOffMatrix, CZGOffMatrixOutput>
	{
		#region Overrides of ComponentLoadAlgorithmBase<CZGOffMatrix,CzgConfig2>

		/// <summary>
		/// Создать созависимые элементы.
		/// </summary>
		protected override void CreateElements(IETALSectionReader componentReader, CZGOffMatrix component)
		{
			// Only blank outputs are created here; their names and circuits are filled in later by
			// LoadElementData.
			for (int i = 0; i < componentReader.GetElementsCount(); i++)
			{
				component.Add(string.Empty, false);
			}
		}

		/// <summary>
		/// Загрузить данные элемента.
		/// </summary>
		/// <param name="elementReader">Считыватель данных элемента.</param><param name="element">Элемент.</param>
		protected override void LoadElementData(IETALElementReader elementReader, CZGOffMatrixOutput element)
		{
			var loader = elementReader.DocumentReader;
			string section = elementReader.SectionName;
			string element_key = elementReader.ElementKey;

			element.ShortName = loader.ReadElementParameterAsString(section, element_key, 0, string.Empty);
			element.Name = loader.ReadElementParameterAsString(section, element_key, 1, string.Empty);

			// Количество цепей
			int cnt = loader.ReadElementParameterAsInt(section, element_key, 4, 0);

			CzgBlocksList2 blocksList = ((CzgConfig2)element.Owner.Owner).BlockList;
			// Parameter 4 holds the pair count, and pairs start at parameter 5, so pair j uses
			// parameters 5+2j (block) and 6+2j (circuit); for example, j=1 reads 7 and 8. The
			// block list is reached through the output's owner's owner.
			for (int j = 0, j_ind = 5; j < cnt; j++)
			{
				CzgDigitalOutputBlockCircuit circuit = null;
				// Номер блока
				int block_no1 = loader.ReadElementParameterAsInt(section, element_key, j_ind, 0) - 1;
				// A stored block number of 0, or a missing one that defaults to 0, becomes -1, and
				// the pair is skipped without error.
				if (block_no1 >= 0)
				{
					if (block_no1 >= blocksList.Count)
					{
						throw new CzgElementParameterOutOfRangeLoadExcepton(
							section, element_key, j_ind, Resources.CzgOffMatrixLoadAlgorithm_4_1_0_0_LoadElementData_Не_найден_блок_);
					}
					var digitalSignal = blocksList[block_no1] as CzgDigitalBlock;
					if (digitalSignal == null)
					{
						throw new CzgElementParameterLoadException(
							section, element_key, j_ind, Resources.CzgOffMatrixLoadAlgorithm_4_1_0_0_LoadElementData_Указанный_блок_не_является_цифровым_);
					}
					// Номер сигнала
					int chan_no = loader.ReadElementParameterAsInt(section, element_key, j_ind + 1, 0) - 1;
					// The same rule applies to the circuit number: 0 skips the pair, while a
					// positive number must name an existing circuit of the block.
					if (chan_no >= 0)
					{
						if (chan_no >= digitalSignal.Circuits.Count)
						{
							throw new CzgElementParameterOutOfRangeLoadExcepton(
								section, element_key, j_ind + 1, Resources.CzgOffMatrixLoadAlgorithm_4_1_0_0_LoadElementData_Не_найден_блок_);
						}
						circuit = digitalSignal.Circuits[chan_no] as CzgDigitalOutputBlockCircuit;
						if (circuit == null)
						{
							throw new CzgElementParameterLoadException(
								section, element_key, j_ind + 1, Resources.CzgOffMatrixLoadAlgorithm_4_1_0_0_LoadElementData_Указанная_цепь_не_является_выходной_цифровой_);
						}
					}
				}
				// Only fully resolved pairs are added, so the list can end up shorter than the
				// stored count.
				if (circuit != null) element.BlockCircuits.Add(circuit);
				j_ind += 2;
			}
		}

		/// <summary>
		/// Определить компоненты, требуемые к загрузке для загрузки текущего.
		/// </summary>
		/// <param name="czgConfig">Конфигурация.</param><param name="required">Объект, определяющий компоненты, требуемые к загрузке.</param>
		protected override void DefineComponentsRequiredForLoad(CzgConfig2 czgConfig, IRequiredComponentForLoadAccepter required)
		{
			base.DefineComponentsRequiredForLoad(czgConfig, required);
			// LoadElementData indexes BlockList and each block's Circuits, so the blocks must
			// exist before this component's data is read.
			required.ComponentWithState(czgConfig.BlockList, CzgComponentLoadState.ElementsCreated);
		}

		#endregion
	}
}
