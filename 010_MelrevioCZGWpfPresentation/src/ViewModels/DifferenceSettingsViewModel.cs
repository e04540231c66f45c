/*
 * Builds a side-by-side comparison of a configuration's setting sets: one column name per set and
 * one row per setting whose values differ between sets.
 * DifferenceSettingsViewModel.UpdateProperties walks protections, logic elements, block output
 * matrices, the outage matrix and calculated measuring settings, and wraps each row in a
 * ParameterViewModelBase subclass. Each row class supplies GetValue(int index), so a view can ask
 * any row for its value at a given index. The finished list is exposed through
 * CollectionParameters, grouped by Group and then SubGroupObject, and is rebuilt from scratch
 * whenever OnlyDifferent changes. BindingProxy is a Freezable that holds any object in its Data
 * dependency property.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Data;
using System.Windows.Media;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Logic;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.CZG2.Measurings;
using Melrevio.CZGLib.CZG2.Protects;
using Melrevio.CZGLib.CZG.Matrix;
using Melrevio.CZGLib.CZGConceptModel.Blocks;

namespace Melrevio.CZGWpfPresentation.ViewModels
{
	class BindingProxy : System.Windows.Freezable
	{
		#region Overrides of Freezable

		/// <summary>
		/// Freezable requires this override so that cloning and freezing produce a new instance of
		/// the same type; returning any other type would break Freezable copies.
		/// </summary>
		protected override System.Windows.Freezable CreateInstanceCore()
		{
			return new BindingProxy();
		}

		#endregion

		/// <summary>
		/// Holds whatever object is assigned or bound; with no metadata registered, it starts as
		/// null.
		/// </summary>
		public Object Data
		{
			get { return (Object)GetValue(DataProperty); }
			set { SetValue(DataProperty, value); }
		}

		// Using a DependencyProperty as the backing store for Data.  This enables animation, styling, binding, etc...
		public static readonly System.Windows.DependencyProperty DataProperty =
			System.Windows.DependencyProperty.Register("Data", typeof(Object), typeof(BindingProxy));
	}


	/// <summary>
	/// Модель представления для процесса сравнения устройств.
	/// </summary>
	class DifferenceSettingsViewModel : ViewModelBase
	{
		#region Поля

		/// <summary>
		/// Параметры
		/// </summary>
		private ObservableCollection<ParameterViewModelBase> Parameters = new ObservableCollection<ParameterViewModelBase>();

		/// <summary>
		/// One entry per setting set, filled in UpdateProperties in index order, so entry i names
		/// the set at index i.
		/// </summary>
		public ObservableCollection<string> ColumnNames = new ObservableCollection<string>();

		#endregion

		#region Свойства

		/// <summary>
		/// Параметры.
		/// </summary>
		private ListCollectionView _collectionParameters;
		/// <summary>
		/// Параметры.
		/// </summary>
		public ListCollectionView CollectionParameters
		{
			get { return _collectionParameters; }
			set{ _collectionParameters = value; }
		}

		/// <summary>
		/// Defaults to true, so rows whose values are equal across all sets are hidden until the
		/// user turns this off.
		/// </summary>
		private bool _onlyDifferent = true;
		/// <summary>
		/// Возвращает значение - Выводить только различающиеся уставки? 
		/// </summary>
		public bool OnlyDifferent
		{
			get { return _onlyDifferent; }
			set
			{
				// Only a real change triggers a rebuild, so assigning the current value again does
				// not re-scan the configuration.
				if (_onlyDifferent != value)
				{
					_onlyDifferent = value;
					UpdateProperties();
				}
			}
		}

		#endregion

		#region Конструкторы

		/// <summary>
		/// Открытый конструктор.
		/// </summary>
		/// <param name="config">Конфигурационный файл.</param>
		public DifferenceSettingsViewModel(Melrevio.CZGLib.CZG2.CzgConfig2 config)
		{
			CzgConfig = config;
		} 
		#endregion

		/// <summary>
		/// Rebuilds ColumnNames, Parameters and CollectionParameters from CzgConfig. Most sections
		/// add a row when its parameter is not equal across all sets, or, when OnlyDifferent is
		/// false, when it is marked individual. The block-output and outage-matrix sections ignore
		/// OnlyDifferent and list only differing bits.
		/// </summary>
		protected override void UpdateProperties()
		{
			base.UpdateProperties();


			if ((CzgConfig == null) ||
													CzgConfig.CzgVersion < (Melrevio.CZGLib.CZG.Version.CZGVersion)"4.5.0.7")
																return;

			ColumnNames.Clear();

			for (int i = 0; i < CzgConfig.SettingsGroupCount; i++)
			{
				// The active set's name gets the localized active marker appended. For example,
				// with sets named A and B and ActiveSettingsIndex 1, the columns read "A" and "B
				// (<marker>)".
				ColumnNames.Add(i == CzgConfig.SettingSuiteList.ActiveSettingsIndex ? 
				                                                                                                                String.Format("{0} ({1})", CzgConfig.SettingSuiteList[i].Name, Properties.Resources.DifferenceSettingsView_active) : 
				                                                                                                                CzgConfig.SettingSuiteList[i].Name);
			}

			Parameters.Clear();

			#region Защиты

			foreach (CzgProtect2 czgProtect2 in CzgConfig.ProtectList)
			{
				// For example, with OnlyDifferent true, an enable flag that is the same in every
				// set is skipped. With OnlyDifferent false, it is still listed if IsIndividual is
				// true.
				if (!czgProtect2.ProtectEnabled_Param.IsAllEquals || (!OnlyDifferent && czgProtect2.ProtectEnabled_Param.IsIndividual))
				{
					// The enable flag is shown as a check box, grouped under protections with the
					// protection object as its subgroup, so its settings appear beside it.
					Parameters.Add(new ParameterViewModel<bool>(czgProtect2.ProtectEnabled_Param,
					                                                                                                        Properties.Resources.
					                                                                                                                DifferenceSettingsViewModel_Protection_entered, Properties.Resources.DifferenceSettingsViewModel_Protects_, czgProtect2,
					                                                                                                        String.Empty,
					                                                                                                        czgProtect2.Description,
					                                                                                                        true));
				}

				foreach (var protectSetting in czgProtect2.Settings)
				{
					if (!protectSetting.Value_Param.IsAllEquals || (!OnlyDifferent && protectSetting.Value_Param.IsIndividual))
					{
						// Protection settings go through ProtectSettingViewModel rather than
						// ParameterViewModel so that their values are rounded to the setting's
						// precision.
						Parameters.Add(new ProtectSettingViewModel(protectSetting,
						                                                                                protectSetting.Name,
						                                                                                Properties.Resources.DifferenceSettingsViewModel_Protects_, czgProtect2,
						                                                                                protectSetting.UnitName,
						                                                                                protectSetting.Description));
					}
				}
			}

			#endregion

			#region Логика

			#region Время задержек

			// Each logic section filters LogicElements by type, so rows come out ordered by
			// element type rather than by position in the list. Delays, program liners, counters
			// and pulse shapers pass a null subgroup and use the element's own name as the row
			// name.
			foreach (var delay in CzgConfig.LogicElements.OfType<Delay>())
			{
				if (!delay.DelayValue_Param.IsAllEquals || (!OnlyDifferent && delay.DelayValue_Param.IsIndividual))
				{
					Parameters.Add(new ParameterViewModel<double>(delay.DelayValue_Param,
					                                                                                                        delay.Name,
					                                                                                                        Properties.Resources.DifferenceSettingsViewModel_Time_delays_, null, Properties.Resources.DifferenceSettingsViewModel_sec,
					                                                                                                        delay.Description));
				}
			}

			#endregion

			#region Программируемый задатчик

			foreach (var programLining in CzgConfig.LogicElements.OfType<ProgramLining>())
			{
				if (!programLining.Value_Param.IsAllEquals || (!OnlyDifferent && programLining.Value_Param.IsIndividual))
				{
					// The program liner value is typed double but is still shown as a check box.
					Parameters.Add(new ParameterViewModel<double>(programLining.Value_Param,
					                                                                                                        programLining.Name,
					                                                                                                        Properties.Resources.DifferenceSettingsViewModel_Program_lining_, null, String.Empty,
					                                                                                                        programLining.Description, true));
				}
			}

			#endregion

			#region Счётчики

			foreach (var counter in CzgConfig.LogicElements.OfType<Counter>())
			{
				if (!counter.InitValue_Param.IsAllEquals || (!OnlyDifferent && counter.InitValue_Param.IsIndividual))
				{
					Parameters.Add(new ParameterViewModel<double>(counter.InitValue_Param,
					                                                                                                        counter.Name,
					                                                                                                        Properties.Resources.DifferenceSettingsViewModel_Counters_, null, String.Empty,
					                                                                                                        counter.Description));
				}
			}

			#endregion

			#region Формирователь импульса

			foreach (var monostableConstant in CzgConfig.LogicElements.OfType<MonostableConstant>())
			{
				if (!monostableConstant.SettingValue_Param.IsAllEquals || (!OnlyDifferent && monostableConstant.SettingValue_Param.IsIndividual))
				{
					Parameters.Add(new ParameterViewModel<double>(monostableConstant.SettingValue_Param,
					                                                                                                        monostableConstant.Name,
					                                                                                                        Properties.Resources.DifferenceSettingsViewModel_Pulse_shaper_, null, Properties.Resources.DifferenceSettingsViewModel_sec,
					                                                                                                        monostableConstant.Description));
				}
			}

			#endregion

			#region Генератор импульсов

			foreach (var pulseGenerator in CzgConfig.LogicElements.OfType<PulseGenerator>())
			{
				if (!pulseGenerator.PeriodInSeconds_Param.IsAllEquals || (!OnlyDifferent && pulseGenerator.PeriodInSeconds_Param.IsIndividual))
				{
					// Pulse generators give up to two rows, period and width, named by fixed
					// resource labels. The generator object itself is the subgroup, which keeps
					// both rows under one heading.
					Parameters.Add(new ParameterViewModel<double>(pulseGenerator.PeriodInSeconds_Param,
					                                                                                                        Properties.Resources.DifferenceSettingsViewModel_Pulse_period,
					                                                                                                        Properties.Resources.DifferenceSettingsViewModel_Pulse_generator_, pulseGenerator, Properties.Resources.DifferenceSettingsViewModel_sec,
					                                                                                                        pulseGenerator.Description));
				}

				if (!pulseGenerator.PulseWidthInSeconds_Param.IsAllEquals || (!OnlyDifferent && pulseGenerator.PulseWidthInSeconds_Param.IsIndividual))
				{
					Parameters.Add(new ParameterViewModel<double>(pulseGenerator.PulseWidthInSeconds_Param,
					                                                                                                        Properties.Resources.DifferenceSettingsViewModel_Pulse_width,
					                                                                                                        Properties.Resources.DifferenceSettingsViewModel_Pulse_generator_, pulseGenerator, Properties.Resources.DifferenceSettingsViewModel_sec,
					                                                                                                        pulseGenerator.Description));
				}
			}

			#endregion

			#region Регулятор

			foreach (var chRom in CzgConfig.LogicElements.OfType<ChRom>())
			{
				if (!chRom.NMax_Param.IsAllEquals || (!OnlyDifferent && chRom.NMax_Param.IsIndividual))
				{
					// Each regulator can give up to four rows (max, min, start and dead levels),
					// again grouped under the regulator object. Dead levels are compared as a
					// string.
					Parameters.Add(new ParameterViewModel<double>(chRom.NMax_Param,
					                                                                                                        Properties.Resources.DifferenceSettingsViewModel_Max_Level,
					                                                                                                         Properties.Resources.DifferenceSettingsViewModel_Steps_counter_, chRom, String.Empty,
					                                                                                                        chRom.Description));
				}

				if (!chRom.NMin_Param.IsAllEquals || (!OnlyDifferent && chRom.NMin_Param.IsIndividual))
				{
					Parameters.Add(new ParameterViewModel<double>(chRom.NMin_Param,
					                                                                                                        Properties.Resources.DifferenceSettingsViewModel_Min_Level,
					                                                                                                        Properties.Resources.DifferenceSettingsViewModel_Steps_counter_, chRom, String.Empty,
					                                                                                                        chRom.Description));
				}

				if (!chRom.NStart_Param.IsAllEquals || (!OnlyDifferent && chRom.NStart_Param.IsIndividual))
				{
					Parameters.Add(new ParameterViewModel<double>(chRom.NStart_Param,
					                                                                                                        Properties.Resources.DifferenceSettingsViewModel_Start_level,
					                                                                                                        Properties.Resources.DifferenceSettingsViewModel_Steps_counter_, chRom, String.Empty,
					                                                                                                        chRom.Description));
				}

				if (!chRom.DeadLevels_Param.IsAllEquals || (!OnlyDifferent && chRom.DeadLevels_Param.IsIndividual))
				{
					Parameters.Add(new ParameterViewModel<string>(chRom.DeadLevels_Param,
					                                                                                                        Properties.Resources.DifferenceSettingsViewModel_Dead_levels_numbers,
					                                                                                                        Properties.Resources.DifferenceSettingsViewModel_Steps_counter_, chRom, String.Empty,
					                                                                                                        chRom.Description));
				}
			}

			#endregion

			#endregion

			#region Блоки

			#region Выходы БСВ/БОВ 2.0

			// Skips the whole block-output section when the configuration has no blocks.
			if (CzgConfig.BlockList.Count > 0)
			{
				var digitalOutputBlocks = CzgConfig.BlockList.GetDigitalOutputsBlocks;

				foreach (var digitalBlock in digitalOutputBlocks)
				{
					foreach (CzgImos2 imos in CzgConfig.Matrix.ImosList)
					{
						// The matrix row is looked up by the IMOS's Index and cast to
						// CzgMatrixRow2; an entry of another type would throw here.
						var row = (CzgMatrixRow2)CzgConfig.Matrix[imos.Index];

						for (int i = 0; i < digitalBlock.OutputBufferCircuits.Count; i++)
						{
							// Only digital output circuits are compared; any other circuit type in
							// the buffer is skipped, but its position i still counts toward the
							// bit index.
							var outputCircuit = digitalBlock.OutputBufferCircuits[i] as Melrevio.CZGLib.CZG2.Blocks.CzgDigitalOutputBlockCircuit;

							if (outputCircuit == null)
							{
								continue;
							}

							// Bit i of this block's matrix values for the row is checked for
							// equality across sets; the loop index, not the circuit's OutputIndex,
							// selects the bit.
							var bitIsAllEquals = row.GetBlockMatrixValues(digitalBlock).BitValueIsAllEquals(i);

							if (!bitIsAllEquals)
							{
								// The caption uses 1-based numbers. For example, an IMOS with
								// Index 0 named A and a circuit with OutputIndex 2 named B gives
								// "1: A - 3: B".
								var pararameterName = String.Format("{0}: {1} - {2}: {3}",
								                                                                                                        imos.Index + 1, imos.Name, ((CzgDigitalBlockCircuit)outputCircuit).OutputIndex + 1,
								                                                                                                        outputCircuit.Name);

								Parameters.Add(new MatrixOutputParameterViewModel(imos,
								                                                                                                                                outputCircuit,
								                                                                                                                                pararameterName, Properties.Resources.DifferenceSettingsViewModel_Matrix_settings_, String.Format(Properties.Resources.DifferenceSettingsViewModel_Block___0_, digitalBlock.Name)));
							}
						}
					}
				}
			}

			#endregion

			#region Индикация

			var indicationBlock = CzgConfig.BlockList.IndicationBlock;

			if (indicationBlock != null)
			{
				// Running offset of the first LED circuit of the current column within
				// indicationBlock.Circuits; the circuits are laid out column after column.
				int circuitIndex = 0;

				for (int columnIndex = 0; columnIndex < indicationBlock.LzgBlock.ColumnsCount; columnIndex++)
				{
					var columnName = indicationBlock.GetLedColumnName(columnIndex);

					foreach (CzgImos2 imos in CzgConfig.Matrix.ImosList)
					{
						var row = (CzgMatrixRow2)CzgConfig.Matrix[imos.Index];

						for (var i = 0; i < indicationBlock.LzgBlock.Columns[columnIndex].LedsCount; i++)
						{
							// For example, with columns of 4 and 3 LEDs, the second LED of the
							// second column (i = 1) maps to circuit 4 + 1 = 5.
							var tempCircuitIndex = circuitIndex + i;

							// The cast uses the flat index, so Circuits must hold at least as many
							// entries as the total LED count of all columns.
							var indicationBlockCircuit = indicationBlock.Circuits[tempCircuitIndex] as Melrevio.CZGLib.CZG2.Blocks.CzgDigitalOutputBlockCircuit;

							if (indicationBlockCircuit == null)
								continue;

							var bitIsAllEquals = row.GetBlockMatrixValues(indicationBlock).BitValueIsAllEquals(tempCircuitIndex);

							if (!bitIsAllEquals)
							{
								// The caption shows i + 1, the LED's position inside its column,
								// not the flat circuit index; the column name goes into the
								// subgroup.
								var pararameterName = String.Format("{0}: {1} - {2}: {3}",
								                                                                                                        imos.Index + 1, imos.Name, i + 1,
								                                                                                                        indicationBlockCircuit.Name);

								Parameters.Add(new MatrixOutputParameterViewModel(imos, indicationBlockCircuit, pararameterName, Properties.Resources.DifferenceSettingsViewModel_Indication_matrix_, columnName));
							}
						}
					}

					// Advanced after every IMOS has been scanned, because each IMOS re-reads the
					// same column's circuits starting at the same offset.
					circuitIndex += indicationBlock.LzgBlock.Columns[columnIndex].LedsCount;
				}
			}

			#endregion

			#endregion

			#region Матрица аварийных отключений

			if ((CzgConfig.OffMatrix != null) && (CzgConfig.OffMatrix.Count > 0))
			{
				List<Melrevio.CZGLib.CZGConceptModel.Matrix.ICzgImos> imosList = new List<Melrevio.CZGLib.CZGConceptModel.Matrix.ICzgImos>();

				// Only IMOS entries that the outage matrix uses are listed; their position in this
				// list gives the first number of each caption.
				imosList.AddRange(CzgConfig.Matrix.GetImosUsedByOffMatrix());

				foreach (CzgImos2 czgIMOS in imosList)
				{
					foreach (Melrevio.CZGLib.CZG.Matrix.CZGOffMatrixOutput offMatrixOutput in CzgConfig.OffMatrix)
					{
						// An output is hidden when every one of its circuits is equal across sets
						// for this IMOS. An output with no circuits passes All trivially and is
						// also hidden.
						if (offMatrixOutput.BlockCircuits.All(circuit => MatrixValueIsAllEquals(czgIMOS, circuit)))
						{
							continue;
						}

						// For example, the second used IMOS, with Index 4 and name A, and output
						// Index 0 with short name S and name N, gives "2: I5: A - 1: S: N".
						string caption = String.Format(
						                                                                                                "{0}: I{1}: {2} - {3}: {4}: {5}",
						                                                                                                 imosList.IndexOf(czgIMOS) + 1, czgIMOS.Index + 1, czgIMOS.Name,
						                                                                                                offMatrixOutput.Index + 1,
						                                                                                                offMatrixOutput.ShortName, offMatrixOutput.Name);

						Parameters.Add(new OffMatrixParameterViewModel(czgIMOS, offMatrixOutput,
						                                                                                                                         caption, Properties.Resources.DifferenceSettingsViewModel_Matrix_of_outages_, null));
					}
				}
			}

			#endregion

			#region Уставки измерений

			if ((CzgConfig.CalculatedMeasuringSettingList != null) &&
			    CzgConfig.CalculatedMeasuringSettingList.Any())
			{
				foreach (CalculatedMeasuringSetting calculatedMeasuringSetting in CzgConfig.CalculatedMeasuringSettingList)
				{
					if (!calculatedMeasuringSetting.Value_Param.IsAllEquals ||
					    (!OnlyDifferent && calculatedMeasuringSetting.Value_Param.IsIndividual))
					{
						// Unlike other rows, the description comes from Description.GetValue(),
						// and the unit from the setting's MeasuringUnit name.
						Parameters.Add(new ParameterViewModel<double>(calculatedMeasuringSetting.Value_Param, calculatedMeasuringSetting.Name,
						                                                                                                Properties.Resources.DifferenceSettingsViewModel_Calculated_measuring_settings_,
						                                                                                                 null,
						                                                                                                calculatedMeasuringSetting.MeasuringUnit.Name,
						                                                                                                calculatedMeasuringSetting.Description.GetValue()));
					}
				}
			}
			#endregion

			// A new view is created over the same Parameters collection on every rebuild,
			// replacing the previous view object.
			CollectionParameters = new ListCollectionView(Parameters);
			CollectionParameters.GroupDescriptions.Clear();
			// Two grouping levels: the section label first, then the subgroup object, which is a
			// protection, logic element, block caption, column name or null.
			CollectionParameters.GroupDescriptions.Add(new PropertyGroupDescription("Group"));
			CollectionParameters.GroupDescriptions.Add(new PropertyGroupDescription("SubGroupObject"));
		}

		/// <summary>
		/// Reports whether the matrix bit for this circuit is equal across all sets for the given
		/// IMOS. Null input, or a block with no matrix values, yields false, which makes the caller
		/// treat the output as differing and list it. The casts to CzgImos2 and CzgDigitalBlock
		/// throw for any other implementations.
		/// </summary>
		public bool MatrixValueIsAllEquals(Melrevio.CZGLib.CZGConceptModel.Matrix.ICzgImos imos,
		                                                                                                         Melrevio.CZGLib.CZGConceptModel.Blocks.ICzgOutputBlockCircuit circuit)
		{
			if ((imos == null) || (circuit == null))
						return false;

			var outputValues = ((Melrevio.CZGLib.CZG2.Matrix.CzgImos2) imos).MatrixRow.GetBlockMatrixValues((CzgDigitalBlock)circuit.Block);
			
			// The bit is selected by the circuit's OutputIndex.
			return  (outputValues != null) && outputValues.BitValueIsAllEquals(circuit.OutputIndex);
		}
	}

	/// <summary>
	/// Модель представления для параметра(простого, без дополнительных параметров).
	/// </summary>
	public class ParameterViewModel<T> : ParameterViewModelBase
	{
		#region Поля

		/// <summary>
		/// Параметр.
		/// </summary>
		private readonly Melrevio.CZGLib.CZG.CZGParameter<T> _parameter;

		#endregion

		#region Конструкторы

		/// <summary>
		/// Открытый конструктор.
		/// </summary>
		/// <param name="param">Параметр.</param>
		/// <param name="name">Наименование.</param>
		/// <param name="group">Группа.</param>
		/// <param name="subGroupObject">Объект подгруппы.</param>
		/// <param name="unit">Единицы измерения.</param>
		/// <param name="description">Описание.</param>
		/// <param name="isCheckBox">Отображать параметр в котором только два варианта значения?</param>
		public ParameterViewModel(Melrevio.CZGLib.CZG.CZGParameter<T> param, 
		                                                                                                        string name, 
		                                                                                                        string group,
		                                                                                                        object subGroupObject = null,  
		                                                                                                        string unit = "", 
		                                                                                                        string description = "", 
		                                                                                                        bool isCheckBox = false)
			: base(name, group, subGroupObject, unit, description, isCheckBox)
		{
			_parameter = param;
		} 

		#endregion

		#region Переопределённые методы классов-родителей

		/// <summary>
		/// Delegates straight to the wrapped parameter, with no rounding or conversion, and boxes
		/// the typed value.
		/// </summary>
		public override object GetValue(int index)
		{
			return _parameter.GetValue(index);
		}

		#endregion
	}

	/// <summary>
	/// Модель представления для параметра уставки защиты.
	/// </summary>
	public class ProtectSettingViewModel : ParameterViewModelBase
	{
		#region Поля

		/// <summary>
		/// Уставка защиты.
		/// </summary>
		protected Melrevio.CZGLib.CZG2.Protects.CzgProtectSetting2 ProtectSetting2{ get; private set;}

		#endregion

		#region Конструкторы

		/// <summary>
		/// Открытый конструктор.
		/// </summary>
		/// <param name="protectSetting2">Уставка защиты.</param>
		/// <param name="name">Наименование.</param>
		/// <param name="group">Группа.</param>
		/// <param name="subGroupObject">Объект подгруппы.</param>
		/// <param name="unit">Единицы измерения.</param>
		/// <param name="description">Описание.</param>
		/// <param name="isCheckBox">Отображать параметр в котором только два варианта значения?</param>
		public ProtectSettingViewModel(Melrevio.CZGLib.CZG2.Protects.CzgProtectSetting2 protectSetting2, 
			                                                    string name, 
																                                                    string group,
																                                                    object subGroupObject = null, 
																                                                    string unit = "", 
																                                                    string description = "", 
																                                                    bool isCheckBox = false)
			: base(name, group, subGroupObject, unit, description, isCheckBox)
		{
			ProtectSetting2 = protectSetting2;
		} 

		#endregion

		#region Переопределённые методы классов-родителей

		/// <summary>
		/// Rounds the setting's value for the given index. Precision is 3 decimal places unless the
		/// setting has a positive ValueStep, in which case the setting's own Precision is used.
		/// </summary>
		public override object GetValue(int index)
		{
			int precision = 3;

			if (ProtectSetting2.ValueStep > 0)
				precision = ProtectSetting2.Precision;

			// For example, a value of 1.23456 with ValueStep 0 gives 1.235; with ValueStep 0.01
			// and Precision 2 it gives 1.23. Math.Round on a double rounds midpoints to even and
			// throws if the digit count is outside 0 to 15.
			return System.Math.Round(ProtectSetting2.Value_Param.GetValue(index), precision);
		}

		#endregion
	}

	/// <summary>
	/// Outage-matrix row for one IMOS and one outage output. Its value at an index comes from the
	/// output's owner matrix.
	/// </summary>
	public class OffMatrixParameterViewModel : ParameterViewModelBase
	{
		private Melrevio.CZGLib.CZG2.Matrix.CzgImos2 Imos;
		private CZGOffMatrixOutput OffMatrixOutput;

		public OffMatrixParameterViewModel(Melrevio.CZGLib.CZG2.Matrix.CzgImos2 imos, CZGOffMatrixOutput output, string name, string group, object subGroupObject = null)
			: base(name, group, subGroupObject, "", "", false)
		{
			Imos = imos;
			OffMatrixOutput = output;
			// The base receives false for the check box flag, and it is set to true here, so these
			// rows always display as check boxes.
			IsCheckBox = true;
		}

		public override object GetValue(int index)
		{

			// The owner matrix is asked for the value of this IMOS and output at the given index.
			switch (OffMatrixOutput.Owner.GetValue(Imos, OffMatrixOutput, index))
			{
				case CZGOffMatrixValue.True:
					// The mapping is reversed: a stored True is shown as false and a stored False
					// as true.
					return false;
				case CZGOffMatrixValue.False:
					return true;
			}

			// Any other matrix value yields null, which leaves the cell without a boolean value.
			return null;
		}
	}
}
