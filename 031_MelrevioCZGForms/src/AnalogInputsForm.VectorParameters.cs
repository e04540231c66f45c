/*
 * Handles edits to the current vector's parameters in the analog inputs window. Each edit becomes
 * a CzgCommand passed to ExecuteCommand, and a value equal to the stored one is skipped. The grid
 * path runs in three steps: CellValidating rejects bad text, CellParsing turns the text into a
 * double, and CellEndEdit picks a Change method by row index. All three handlers share the same
 * row numbers, so they must match the grid layout. For calculated vectors built from subtraction,
 * addition or dimensionless division, the nominal and transformation are derived from the source
 * vectors, and dependent vectors can be found and recomputed in list order.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Forms;
using Melrevio.CZGForms.Utils;
using Melrevio.CZGLib.CZG.Chains;
using Melrevio.CZGLib.LZG;
using Melrevio.Common;
using Melrevio.CzgServices.TransactionService;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib;
using Melrevio.UUtils;
using Melrevio.CZGForms.Properties;

namespace Melrevio.CZGForms
{
	/// <summary>
	/// Этот класс представляет окно редактирования аналоговых входов для формата ЦЗГ.
	/// </summary>
	public partial class AnalogInputsForm : CZGDocumentView
	{
        #region Методы

        /// <summary>
        /// Replaces the function of the current calculated vector. It does nothing when no vector
        /// is current or when the new function equals the existing one.
        /// </summary>
        private void ChangeCurrentCalcVectorFunction(LZGVectorFunction lzgFunc, object[] funcParams)
		{
			// The cast throws if the current vector is not a calculated vector; only a null
			// current vector leads to the early return.
			var currentVector = (CZGCalculatedVector)CurrentVector;
			if (currentVector == null)
				return;

			// The function and its operands are wrapped first so that Equals can compare them
			// against the existing function as a whole, operands included.
			var vectorFunc = new CZGVectorFunction(lzgFunc, funcParams);
			if (vectorFunc.Equals(currentVector.Function))
				return;

			var description = string.Format(System.Globalization.CultureInfo.CurrentCulture, Melrevio.CZGForms.Properties.Resources.AnalogInputsForm_ChangeCurrentCalcVectorFunction_Изменение_функции_вычисляемого_вектора__0_, currentVector.Name);

			// Создание команды с заданным действием:
			var command = new CzgCommand(description) { Action = ()
				=>
			{
				// The lambda captures currentVector and vectorFunc, so the command changes the
				// vector that was current when it was built, not whichever vector is current when
				// it runs.
				currentVector.Function = vectorFunc;

				// Because the new function supplies new source operands, an auto-computed nominal
				// and transformation must be derived again right after the function is set.
				if (IsNominalAndTransformationOfVectorAutoComputed(currentVector))
					RecomputeNominalAndTransformationOfCalcVector(currentVector);

				if (CZGConfig.Versions[CZGVersionType.CZG] >= "4.0.2.0")
				{
					CZGConfig.VectorList.UpdateVectorsSamples();
				}
			}};
			// Выполнение команды:
			ExecuteCommand(command);
        }

        /// <summary>
        /// Sets the sensor input value of the current protect vector. The grid's "minimum value"
        /// row leads here.
        /// </summary>
        private void ChangeCurrentProtectVectorSensorInputValue(double newValue)
		{
			var currentVector = (CZGProtectVector)CurrentVector;
			if (currentVector == null)
				return;

			// Since double.Epsilon is the smallest positive double, this test holds only for equal
			// values. For example, 1.0 against 1.0 returns early, while 1.0 against 1.0000001 goes
			// on to build a command.
			if (Math.Abs(newValue - currentVector.SensorInputValue) < double.Epsilon)
				return;

			// The description receives the vector name, the old value and the new value, in that
			// order. The other protect-vector setters follow the same pattern.
			var description = string.Format(System.Globalization.CultureInfo.CurrentCulture, Melrevio.CZGForms.Properties.Resources.AnalogInputsForm_ChangeCurrentProtectVectorSensorInputValue_Изменение_значения_входа_датчика_защитного_вектора, currentVector.Name, currentVector.SensorInputValue, newValue);
			// Выполнение команды с заданным действием:
			ExecuteCommand(description).Action(() => CZGConfig.VectorList.SetProtectVectorSensorInputValue(currentVector, newValue));
        }

        /// <summary>
        /// Sets the sensor output value of the current protect vector. The grid's "maximum value"
        /// row leads here.
        /// </summary>
        private void ChangeCurrentProtectVectorSensorOutputValue(double newValue)
		{
			var currentVector = (CZGProtectVector)CurrentVector;
			if (currentVector == null)
				return;

			if (Math.Abs(newValue - currentVector.SensorOutputValue) < double.Epsilon)
				return;

			var description = string.Format(System.Globalization.CultureInfo.CurrentCulture, Melrevio.CZGForms.Properties.Resources.AnalogInputsForm_ChangeCurrentProtectVectorSensorOutputValue_Изменение_значения_выхода_датчика_защитного_вектора, currentVector.Name, currentVector.SensorOutputValue, newValue);

			// Создание команды с заданным действием:
			var command = new CzgCommand(description)
			{
				Action = () =>
				{
					CZGConfig.VectorList.SetProtectVectorSensorOutputValue(currentVector, newValue);
				}
			};
			// Выполнение команды:
			ExecuteCommand(command);
        }

        /// <summary>
        /// Sets the sensor type of the current protect vector, skipping the command when the type
        /// is unchanged.
        /// </summary>
        private void ChangeCurrentProtectVectorSensorType(SensorInputType newValue)
		{
			var currentVector = (CZGProtectVector)CurrentVector;
			if (currentVector == null)
				return;

			if (newValue == currentVector.SensorType) // Check sensor type only
				return;

			var description = string.Format(System.Globalization.CultureInfo.CurrentCulture, Melrevio.CZGForms.Properties.Resources.AnalogInputsForm_ChangeCurrentProtectVectorSensorType_Изменение_типа_датчика_защитного_вектора, currentVector.Name, currentVector.SensorType, newValue);
			// Создание команды с заданным действием:
			var command = new CzgCommand(description) { Action = () =>CZGConfig.VectorList.SetProtectVectorSensorType(currentVector, newValue) };
			// Выполнение команды:
			ExecuteCommand(command);
        }

        /// <summary>
        /// Sets the lower bound of the current protect vector's sensor through the vector list.
        /// </summary>
        private void ChangeCurrentProtectVectorSensorMinValue(double newValue)
		{
			var currentVector = (CZGProtectVector)CurrentVector;
			if (currentVector == null)
				return;

			if (Math.Abs(newValue - currentVector.SensorMinValue) < double.Epsilon) // Check sensor min value only
				return;

			var description = string.Format(System.Globalization.CultureInfo.CurrentCulture, Melrevio.CZGForms.Properties.Resources.AnalogInputsForm_ChangeCurrentProtectVectorSensorMinValue_Изменение_минимального_значения_датчика_защитного_вектора, currentVector.Name, currentVector.SensorMinValue, newValue);

			// Создание команды с заданным действием:
			var command = new CzgCommand(description)
			{
				Action = () =>
				{
					CZGConfig.VectorList.SetProtectVectorSensorMinValue(currentVector, newValue);
				}
			};

			// Выполнение команды:
            ExecuteCommand(command);
        }

        /// <summary>
        /// Sets the upper bound of the current protect vector's sensor through the vector list.
        /// </summary>
        private void ChangeCurrentProtectVectorSensorMaxValue(double newValue)
		{
			var currentVector = (CZGProtectVector)CurrentVector;
			if (currentVector == null)
				return;

			if (Math.Abs(newValue - currentVector.SensorMaxValue) < double.Epsilon) // Check sensor max value only
				return;

			var description = string.Format(System.Globalization.CultureInfo.CurrentCulture, Melrevio.CZGForms.Properties.Resources.AnalogInputsForm_ChangeCurrentProtectVectorSensorMaxValue_Изменение_максимального_значения_датчика_защитного_вектора, currentVector.Name, currentVector.SensorMaxValue, newValue);

			// Создание команды с заданным действием:
			var command = new CzgCommand(description)
			{
				Action = () =>
				{
					CZGConfig.VectorList.SetProtectVectorSensorMaxValue(currentVector, newValue);
				}
			};

			// Выполнение команды:
            ExecuteCommand(command);
        }

        /// <summary>
        /// Sets the indication coefficient of the current protect vector.
        /// </summary>
        private void ChangeCurrentProtectVectorIndicationCoeff(double newValue)
		{
			var currentVector = (CZGProtectVector)CurrentVector;
			if (currentVector == null)
				return;

			if (Math.Abs(newValue - currentVector.IndicationCoeff) < double.Epsilon)
				return;

			var description = string.Format(System.Globalization.CultureInfo.CurrentCulture, Melrevio.CZGForms.Properties.Resources.AnalogInputsForm_ChangeCurrentProtectVectorIndicationCoeff_Изменение_коэффициента_индикации_защитного_вектора, currentVector.Name, currentVector.IndicationCoeff, newValue);

			// Создание команды с заданным действием:
			var command = new CzgCommand(description)
			{
				Action = () =>
				{
					CZGConfig.VectorList.SetProtectVectorIndicationCoeff(currentVector, newValue);
				}
			};

			// Выполнение команды:
            ExecuteCommand(command);
        }

        /// <summary>
        /// Sets the decimation count of the current protect vector. Integers are compared directly,
        /// so no tolerance is involved.
        /// </summary>
        private void ChangeCurrentProtectVectorDecimationCount(int newValue)
		{
			var currentVector = (CZGProtectVector)CurrentVector;
			if (currentVector == null)
				return;

			if (newValue == currentVector.DecimationCount)
				return;

			var description = string.Format(System.Globalization.CultureInfo.CurrentCulture, Melrevio.CZGForms.Properties.Resources.AnalogInputsForm_ChangeCurrentProtectVectorDecimationCount_Изменение_количества_прореживаний_защитного_вектора, currentVector.Name, currentVector.DecimationCount, newValue);

			// Создание команды с заданным действием:
			var command = new CzgCommand(description) { Action = ()
				=> CZGConfig.VectorList.SetProtectVectorDecimationCount(currentVector, newValue) };
			// Выполнение команды:
			ExecuteCommand(command);
        }

        /// <summary>
        /// Sets the harmonic number of the current protect vector.
        /// </summary>
        private void ChangeCurrentProtectVectorHarmonicNumber(int newValue)
		{
			var currentVector = (CZGProtectVector)CurrentVector;
			if (currentVector == null)
				return;

			if (newValue == currentVector.HarmonicNumber)
				return;

			var description = string.Format(System.Globalization.CultureInfo.CurrentCulture, Melrevio.CZGForms.Properties.Resources.AnalogInputsForm_ChangeCurrentProtectVectorHarmonicNumber_Изменение_гармоники_защитного_вектора, currentVector.Name, currentVector.HarmonicNumber, newValue);

			// Создание команды с заданным действием:
			var command = new CzgCommand(description) { Action = ()
				=> CZGConfig.VectorList.SetProtectVectorHarmonicNumber(currentVector, newValue) };
			// Выполнение команды:
			ExecuteCommand(command);
        }

        /// <summary>
        /// Decides whether a vector's nominal and transformation are derived rather than entered.
        /// The answer is true for calculated vectors using subtraction or addition, and for
        /// division only when the result is dimensionless; any other vector yields false.
        /// </summary>
        private static bool IsNominalAndTransformationOfVectorAutoComputed(CZGVector vector)
		{
			if (vector.VectorType == CZGVectorType.Calculated)
			{
				var calcVector = (CZGCalculatedVector)vector;
				int indexOfFunction = calcVector.Function.LZGFunction.Index;
				return ((indexOfFunction == LZGVectorFunction.DivFunctionIndex && calcVector.MeasurandType == VectorMeasurandType.DimensionlessQuantity)
					     || indexOfFunction == LZGVectorFunction.SubFunctionIndex
					     || indexOfFunction == LZGVectorFunction.AddFunctionIndex);
			}
			return false;
		}

        /// <summary>
        /// Derives the nominal from the function's operands. It starts from the stored nominal, so
        /// a division that is not dimensionless keeps its current value.
        /// </summary>
        private static double ComputeNominalOfCalcVector(CZGCalculatedVector calcVector)
		{
			double nominal = calcVector.Nominal;
			int indexOfFunction = calcVector.Function.LZGFunction.Index;
			if (indexOfFunction == LZGVectorFunction.SubFunctionIndex
				|| indexOfFunction == LZGVectorFunction.AddFunctionIndex)
			{
				var sourceVector = (CZGVector)calcVector.Function.Operands[0].Value;
				// Subtraction and addition take the first operand's nominal divided by √3. For
				// example, 100 gives about 57.735 before rounding. A missing first operand gives
				// 1.
				nominal = sourceVector != null ? sourceVector.Nominal / Math.Pow(3, 0.5) : 1;
			}
			else if (indexOfFunction == LZGVectorFunction.DivFunctionIndex)
			{
				if (calcVector.MeasurandType == VectorMeasurandType.DimensionlessQuantity)
				{
					var sourceVector1 = (CZGVector)calcVector.Function.Operands[0].Value;
					var sourceVector2 = (CZGVector)calcVector.Function.Operands[1].Value;
					// Dimensionless division takes the ratio of the first and second operand
					// nominals. For example, 220 / 110 gives 2.
					nominal = sourceVector1.Nominal / sourceVector2.Nominal;
				}
			}

			// Rounding to the configured precision keeps derived values comparable with stored
			// ones in the "must be recomputed" checks below.
			return Math.Round(nominal, Features.DoubleParameterPrecision, MidpointRounding.AwayFromZero);
		}

        /// <summary>
        /// Derives the transformation coefficient the same way as the nominal, but without the √3
        /// factor for subtraction and addition.
        /// </summary>
        private static double ComputeTransformationOfCalcVector(CZGCalculatedVector calcVector)
		{
			var transformation = calcVector.Transformation;
			int indexOfFunction = calcVector.Function.LZGFunction.Index;
			if (indexOfFunction == LZGVectorFunction.SubFunctionIndex
				|| indexOfFunction == LZGVectorFunction.AddFunctionIndex)
			{
				var sourceVector = (CZGVector)calcVector.Function.Operands[0].Value;
				// Subtraction and addition copy the first operand's transformation, or use 1 when
				// that operand is missing.
				transformation = sourceVector != null ? sourceVector.Transformation : 1;
			}
			else if (indexOfFunction == LZGVectorFunction.DivFunctionIndex)
			{
				if (calcVector.MeasurandType == VectorMeasurandType.DimensionlessQuantity)
				{
					var sourceVector1 = (CZGVector)calcVector.Function.Operands[0].Value;
					var sourceVector2 = (CZGVector)calcVector.Function.Operands[1].Value;
					// Dimensionless division divides the first operand's transformation by the
					// second's. For example, 100 / 10 gives 10.
					transformation = sourceVector1.Transformation / sourceVector2.Transformation;
				}
			}

			return Math.Round(transformation, Features.DoubleParameterPrecision, MidpointRounding.AwayFromZero);
		}

        /// <summary>
        /// Writes both derived values into the vector. The caller decides whether the vector is
        /// auto-computed.
        /// </summary>
        private void RecomputeNominalAndTransformationOfCalcVector(CZGCalculatedVector calcVector)
		{
			calcVector.Nominal = ComputeNominalOfCalcVector(calcVector);
			calcVector.Transformation = ComputeTransformationOfCalcVector(calcVector);
		}

        /// <summary>
        /// Collects every calculated vector that depends on the given vector, directly or through
        /// other calculated vectors, returned in ascending index order.
        /// </summary>
        private IEnumerable<CZGCalculatedVector> GetAllCalcVectorsDependedOn(CZGVector vector)
		{
			// добавить все вычисляемые векторы, зависимые от текущего вектора,
			// а также вычисляемые векторы, зависимые от учитывающих текущего вектора:
			var result = new List<CZGCalculatedVector>();
			// Only vectors with a larger index are searched, so a dependant must follow its source
			// in the vector list. For example, if vector 5 uses vector 2 and vector 7 uses vector
			// 5, starting from 2 yields 5 and then 7.
			foreach (var calculatedVector in
				from vect in CZGConfig.VectorList.OfType<CZGCalculatedVector>()
				where vect.Index > vector.Index
				select vect)
			{
				if (calculatedVector.DependsOnVector(vector))
				{
					if (!result.Contains(calculatedVector))
					{
						result.Add(calculatedVector);
						// The recursion picks up vectors that depend on this dependant, giving the
						// transitive chain.
						var calcVectorList = GetAllCalcVectorsDependedOn(calculatedVector);
						result.AddRange(calcVectorList);
					}
				}
			}

			// Вычисляемые векторы после таких преобразований могут стоять не по порядку их следования в массиве векторов,
			// поэтому делется сортировка по индексам (соответствующих порядку следования в массиве векторов) вычисляемых векторов
			var orderedListOfCalcVectors =
				from vect in result
				orderby vect.Index
				select vect;

			// Sorting by index lets callers recompute sources before the vectors that read them.
			// The query is deferred and runs when it is enumerated.
			return orderedListOfCalcVectors;
		}

        /// <summary>
        /// Recomputes every dependant of one vector in index order, so each one reads
        /// already-updated source values.
        /// </summary>
        private void RecomputeNominalAndTransformationOfCalcVectorsDependedOn(CZGVector vector)
		{
			foreach (var calculatedVector in GetAllCalcVectorsDependedOn(vector))
				RecomputeNominalAndTransformationOfCalcVector(calculatedVector);
		}

        private void RecomputeNominalAndTransformationOfCalcVectorsDependedOn(IEnumerable<CZGVector> vectors)
		{
			foreach (var vector in vectors)
				RecomputeNominalAndTransformationOfCalcVectorsDependedOn(vector);
		}

        /// <summary>
        /// True only when the vector is auto-computed and its stored nominal differs exactly from
        /// the freshly rounded derived value.
        /// </summary>
        private bool NominalOfCalcVectorMustBeRecomputed(CZGCalculatedVector calcVector)
		{
			return IsNominalAndTransformationOfVectorAutoComputed(calcVector)
					 && ComputeNominalOfCalcVector(calcVector) != calcVector.Nominal;
		}

        private bool TransformationOfCalcVectorMustBeRecomputed(CZGCalculatedVector calcVector)
		{
			return IsNominalAndTransformationOfVectorAutoComputed(calcVector)
					 && ComputeTransformationOfCalcVector(calcVector) != calcVector.Transformation;
		}

        /// <summary>
        /// Reports whether either derived value is out of date. Short-circuiting skips the
        /// transformation check once the nominal already differs.
        /// </summary>
        private bool NominalOrTransformationMustBeRecomputed(CZGCalculatedVector calcVector)
		{
			return NominalOfCalcVectorMustBeRecomputed(calcVector)
					 || TransformationOfCalcVectorMustBeRecomputed(calcVector);
		}

		/// <summary>
		/// Returns a read-only snapshot of the calculated vectors whose stored nominal or
		/// transformation no longer match their derived values.
		/// </summary>
		public ReadOnlyCollection<CZGCalculatedVector> GetCalcVectorsNeedForRecomputingNominalOrTaransformation()
		{
			return new ReadOnlyCollection<CZGCalculatedVector>(
				(from calcVect in CZGConfig.VectorList.OfType<CZGCalculatedVector>()
				where NominalOrTransformationMustBeRecomputed(calcVect)
				select calcVect).ToList());
		}

        /// <summary>
        /// Recomputes every auto-computed calculated vector in list order. A source placed earlier
        /// is updated before the dependants that read it.
        /// </summary>
        public void RecomputeNominalAndTransformationOfAllVectors()
		{
			foreach (var calcVector in CZGConfig.VectorList.OfType<CZGCalculatedVector>())
				if (IsNominalAndTransformationOfVectorAutoComputed(calcVector))
					RecomputeNominalAndTransformationOfCalcVector(calcVector);
		}

		#endregion Методы

		#region Обработчики событий

		/// <summary>
		/// Rejects invalid text in the value column before it is committed. Setting e.Cancel keeps
		/// the user in the cell.
		/// </summary>
		private void dataGrdVwVectorParameters_CellValidating(object sender, System.Windows.Forms.DataGridViewCellValidatingEventArgs e)
		{
			if (e.ColumnIndex == 1) // Только для столбца со значениями параметров
			{
				switch (e.RowIndex)
				{
					// These rows hold doubles. Text must parse and must not be negative, so
					// CellParsing can convert it without failing.
					case 2: // Номинал
					case 3: // Калибровочный коэффициент
					case 6: // Минимальное значение
					case 7: // Максимальное значение
					case 9: // Мин. значение датчика
					case 10: // Макс. значение датчика
					case 11: // Коэф. индикации
						string message = string.Empty;
						double currentDouble;
						// Unparsable text and negative numbers both produce the same error
						// message.
						if (DataParser.TryParseDouble(e.FormattedValue.ToString(), out currentDouble))
						{
							if (currentDouble < 0)
								message = Melrevio.CZGForms.Properties.Resources.CZGOscillographyForm_dtGrdVwOscillASUParameters_CellValidating_Введено_неверное_значение__Введите_неотрицательное_число_;
						}
						else
						{
							message = Melrevio.CZGForms.Properties.Resources.CZGOscillographyForm_dtGrdVwOscillASUParameters_CellValidating_Введено_неверное_значение__Введите_неотрицательное_число_;
						}
						
						if (!string.IsNullOrEmpty(message))
						{
							MessageBox.Show(message, Melrevio.CZGForms.Properties.Resources.AnalogInputsForm_dataGrdVwVectorParameters_CellValidating_CZG_генератор__Редактирование_вектора_, MessageBoxButtons.OK, MessageBoxIcon.Error);
							e.Cancel = true;
						}
						break;
					// Any text that int.TryParse accepts passes here. Only unparsable text shows
					// the error.
					case 12: // Количество прореживаний
						int currentInt;
						if (int.TryParse(e.FormattedValue.ToString(), out currentInt))
						{
						}
						else
						{
							MessageBox.Show(Melrevio.CZGForms.Properties.Resources.AnalogInputsForm_dataGrdVwVectorParameters_CellValidating_Значение_введено_неверно__Требуется_ввести_целое_положительное_число_, Melrevio.CZGForms.Properties.Resources.AnalogInputsForm_dataGrdVwVectorParameters_CellValidating_CZG_генератор__Редактирование_вектора_, MessageBoxButtons.OK, MessageBoxIcon.Error);
							e.Cancel = true;
						}
						break;
				}
			}
		}

		/// <summary>
		/// Turns the committed text into the stored type, so CellEndEdit can cast cell values
		/// directly to string or double.
		/// </summary>
		private void dataGrdVwVectorParameters_CellParsing(object sender, System.Windows.Forms.DataGridViewCellParsingEventArgs e)
		{
			if (e.ColumnIndex == 1)// Только для столбца со значениями параметров
			{
				switch (e.RowIndex)
				{
					case 0: // Название вектора
						// A null name becomes an empty string, and surrounding spaces are removed.
						e.Value = (e.Value ?? string.Empty).ToString().Trim();
						e.ParsingApplied = true;
						break;
					case 2: // Номинал
					case 3: // Калибровочный коэффициент
					case 6: // Минимальное значение
					case 7: // Максимальное значение
					case 9: // Мин. значение датчика
					case 10: // Макс. значение датчика
					case 11: // Коэф. индикации
						// CellValidating has already checked this text with TryParseDouble, so
						// this parse works on a value known to be valid.
						e.Value = DataParser.ParseDouble(e.Value.ToString());
						e.ParsingApplied = true;
						break;
					default:// Для остальных параметров
						break;
				}
			}
		}

		/// <summary>
		/// Sends the edited value column cell to a Change method chosen by row index. Rows 0, 2, 3
		/// and 5 apply to any vector, while rows 6 to 13 apply only to protect vectors.
		/// </summary>
		private void dataGrdVwVectorParameters_CellEndEdit(object sender, System.Windows.Forms.DataGridViewCellEventArgs e)
		{
			if (CurrentVector == null)
				return;

			if (e.ColumnIndex == 1)// Только для столбца со значениями параметров
			{
				// The current vector is read once so that the protect-vector check below uses the
				// same vector the first switch worked on.
				var currentVector = CurrentVector;
				var dataGrdVwVectorParameters = (DataGridView)sender;

				var cell = dataGrdVwVectorParameters[e.ColumnIndex, e.RowIndex];

				switch (e.RowIndex)
				{
					case 0: // Название вектора
						ChangeCurrentVectorName((string)cell.Value);
						break;
					case 2: // Номинал
						ChangeCurrentVectorNominal((double)cell.Value);
						break;
					case 3: // Калибровочный коэффициент
						ChangeCurrentVectorTransformationCoeff((double)cell.Value);
						break;
					case 5: // Индикация (видимость) вектора в mArm
						ChangeCurrentVectorArmVisible((bool)cell.Value);
						break;
					default:// Для остальных параметров
						break;
				}
				if (currentVector.VectorType == CZGVectorType.Protect)
				{
					switch (e.RowIndex)
					{
						case 6:// Минимальное значение
							ChangeCurrentProtectVectorSensorInputValue((double)cell.Value);
							break;
						case 7:// Максимальное
							ChangeCurrentProtectVectorSensorOutputValue((double)cell.Value);
							break;
						case 8:// Тип сигнала
							var cmbBxSensorType = (DataGridViewComboBoxCell)cell;
							// The enum value is the item's position in the combo box items, so the
							// item order must match the order of SensorInputType. For example, the
							// second item maps to value 1.
							ChangeCurrentProtectVectorSensorType((SensorInputType)cmbBxSensorType.Items.IndexOf(cmbBxSensorType.Value));
							break;
						case 9:// Мин.значение датчика
							ChangeCurrentProtectVectorSensorMinValue((double)cell.Value);
							break;
						case 10: // Макс.значение датчика
							ChangeCurrentProtectVectorSensorMaxValue((double)cell.Value);
							break;
						case 11:// Коэф. индикации
							ChangeCurrentProtectVectorIndicationCoeff((double)cell.Value);
							break;
						case 12:// Количество прореживаний
							ChangeCurrentProtectVectorDecimationCount((int)cell.Value);
							break;
						case 13:// Номер гармоники
							ChangeCurrentProtectVectorHarmonicNumber((int)cell.Value);
							break;
					}
				}
			}
		}

		/// <summary>
		/// Keeps the sensor input label shown or hidden together with its combo box.
		/// </summary>
		private void cmbBxSensorInput_VisibleChanged(object sender, EventArgs e)
		{
			lblSensorInput.Visible = ((ComboBox)sender).Visible;
		}

		/// <summary>
		/// Switches the current calculated chain to the function the user picked. It reuses old
		/// operands where the types match and fills the remaining operands with defaults.
		/// </summary>
		private void cmbBxChainFunction_SelectionChangeCommitted(object sender, EventArgs e)
		{
			var comboBox = (ComboBox)sender;

			var calcChainFunction = (CZGCalculatedChain)CurrentChain;

			var newChainFunction = (LZGChainFunction)comboBox.SelectedValue;
			if (newChainFunction == calcChainFunction.Function.LZGFunction)
				return;

			// An old operand at the same position is kept only when its type equals the new
			// function's operand type there. For example, going from two operands to three keeps
			// the first two if they match and fills the third with a default.
			var oldEffectiveChainFunction = calcChainFunction.Function;
			var operatingParams = new object[newChainFunction.OperandsCount];
			for (int i = 0; i < newChainFunction.OperandsCount; i++)
			{
				if (oldEffectiveChainFunction.OperandsCount > i && oldEffectiveChainFunction.GetOperand(i).OperandType == newChainFunction.GetOperandType(i))
				{
					operatingParams[i] = oldEffectiveChainFunction.GetOperand(i).Value;
				}
				else
				{
					if (newChainFunction.GetOperandType(i) == ChainFunctionOperandType.Chain)
					{
						// A new chain operand defaults to the first chain in the list, or to null
						// when the list is empty.
						operatingParams[i] = CZGConfig.ChainList.FirstOrDefault();
					}
					else if (newChainFunction.GetOperandType(i) == ChainFunctionOperandType.Number)
					{
						// A new number operand defaults to 1.0.
						operatingParams[i] = 1.0;
					}
				}
			}

			ChangeCalcChainFunction(calcChainFunction, newChainFunction, operatingParams);
		}

		private void cmbBxDecimationChain_SelectionChangeCommitted(object sender, EventArgs e)
		{
			var comboBox = (ComboBox) sender;
			// The chosen chain is written to the decimation view model rather than through a
			// command.
			currentDecimationChainViewModel.DecimationChain = (CZGChain) comboBox.SelectedValue;
		}

		private void cmbBxDecimationStep_SelectionChangeCommitted(object sender, EventArgs e)
		{
			var comboBox = (ComboBox) sender;
			currentDecimationChainViewModel.DecimationCount = (int) comboBox.SelectedValue;
		}

		/// <summary>
		/// ItemCheck fires before CheckedIndices changes, so the item being toggled is added or
		/// removed by hand. For example, with {0, 2} checked, checking item 3 gives [0, 2, 3].
		/// </summary>
		private void chkLstBxSamples_ItemCheck(object sender, ItemCheckEventArgs e)
		{
			// The current vector is read before the change so the label below can show its updated
			// sample count.
			var vector = (CZGVectorWithSamples) CurrentVector;
			var samples = chkLstBxSamples.CheckedIndices.Cast<int>().ToList();

			if (e.NewValue == CheckState.Checked)
				samples.Add(e.Index);
			else
				samples.Remove(e.Index);

			ChangeCurrentVectorSamples(samples.ToArray());

			lblVectorSamplesCount.Text = vector.Samples.Count.ToString(System.Globalization.CultureInfo.CurrentCulture);
		}

        /// <summary>
        /// Builds the operand list for a newly chosen vector function, then hands it to
        /// ChangeCurrentCalcVectorFunction, which turns it into a command.
        /// </summary>
        private void cmbBxVectorFunction_SelectionChangeCommitted(object sender, EventArgs e)
		{
			var comboBox = (ComboBox)sender;

			var newVectorFunction = (LZGVectorFunction)comboBox.SelectedValue;
			var calcVector = (CZGCalculatedVector)CurrentVector;
			// Picking the function that is already in use changes nothing.
			if (calcVector.Function.LZGFunction == newVectorFunction)
				return;

			var operatingParams = new object[newVectorFunction.OperandsCount];
			var oldEffectiveVectorFunction = calcVector.Function;
			for (int i = 0; i < newVectorFunction.OperandsCount; i++)
			{
				if (oldEffectiveVectorFunction.OperandsCount > i && oldEffectiveVectorFunction.GetOperand(i).OperandType == newVectorFunction.GetOperandType(i))
				{
					operatingParams[i] = oldEffectiveVectorFunction.GetOperand(i).Value;
				}
				else
				{
					// A vector operand that cannot be reused defaults to the first vector in the
					// list, and any other operand defaults to 1.0.
					operatingParams[i] = newVectorFunction.GetOperandType(i) == VectorFunctionOperandType.Vector
						                     ? (object)CZGConfig.VectorList.FirstOrDefault()
						                     : 1.0;
				}
			}

			ChangeCurrentCalcVectorFunction(newVectorFunction, operatingParams);
		}




	    #region Реализация для toolStrip

        private void tlStrpMnuItmAddRealChain_Click(object sender, EventArgs e)
        {
            AddRealChains();
        }

        /// <summary>
        /// Nothing happens when no chains are selected.
        /// </summary>
        private void tlStrpMnuItmAddDecimationChain_Click(object sender, EventArgs e)
        {
            var selectedChains = SelectedChains;
            if (selectedChains.Length == 0) return;

            AddDecimationChainFromSelectedChains();
        }

        /// <summary>
        /// Removal runs only when at least one chain is selected.
        /// </summary>
        private void tlStrpBtnDeleteChain_Click(object sender, EventArgs e)
        {
            var selectedChains = SelectedChains;
            if (selectedChains.Length == 0) return;

            RemoveSelectedChains();
        }

        /// <summary>
        /// Opens the editing of chain frequency groups.
        /// </summary>
        private void toolStripButton1_Click(object sender, EventArgs e)
        {
            EditChainsFrequencyGroups();
        }

        #endregion Реализация для toolStrip

        private void cmbBxRealVectorHarmonicNumber_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The harmonic is parsed from the combo box text with the current culture. Int32.Parse
            // throws if the text is not an integer.
            ChangeCurrentRealVectorHarmonic(Int32.Parse(cmbBxRealVectorHarmonicNumber.Text, System.Globalization.CultureInfo.CurrentCulture));
        }





        #endregion Обработчики событий


    }
}
