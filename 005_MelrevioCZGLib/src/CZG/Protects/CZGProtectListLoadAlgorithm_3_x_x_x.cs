using System.Globalization;

using Melrevio.CZGLib.CZG.Blocks;
using Melrevio.CZGLib.CZG.Chains;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG.Protects;

namespace Melrevio.CZGLib.CZG.Protects
{
	using System;

	/// <summary>
	/// Обрабатывает особенности загрузки списка защит разных версий 3.
	/// </summary>
	internal class CZGProtectListLoadAlgorithm_3_x_x_x : CZGProtectListLoadAlgorithm
	{
		/// <summary>
		/// Same order as the base, but the major version is taken from CzgVersion.
		/// </summary>
		protected override void LoadProtect(IETALReader czgLoader, string componentName, string protectKey, CZGProtect protect)
		{
			// Загрузка информации для передачи по ИП.
			if (protect.Owner.Owner.CzgVersion.Major == 3)
			{
				bool forIp = czgLoader.ReadElementParameterAsBool(componentName, protectKey, 13, false);
				protect.ForIp = forIp;
			}
			LoadProtectOutputs(czgLoader, protect);
			LoadProtectUstavkas(czgLoader, protect);
			LoadProtectMeasurings(czgLoader, protect);
			LoadProtectInputs(czgLoader, protect);
		}

		/// <summary>
		/// Files of this version store no phase usage, so only the three bindings in slots 8..10
		/// are read.
		/// </summary>
		protected override void LoadProtectInputs(IETALReader czgLoader, CZGProtect protect)
		{
			CZGVectorList vectorList = protect.Owner.Owner.GetComponent<CZGVectorList>();

			foreach (CZGProtectInput input in protect.InputList)
			{
				// Входной сигнал по фазам А, В и С.
				if (input.Index < 3)
				{
					int vectorIndex = czgLoader.ReadElementParameterAsInt(protect.CzgComponent.ComponentName,
					                                                      (protect.Index + 1).ToString(CultureInfo.InvariantCulture),
					                                                      8 + input.Index, 0);
					if (vectorIndex > 0)
						input.Binding = vectorList[vectorIndex - 1];
					else
						input.Binding = null;
				}
			}
		}

		/// <summary>
		/// In 3.x files slot 0 holds the LCD flag and slot 1 the monitoring flag, the reverse of
		/// the base layout.
		/// </summary>
		protected override void LoadProtectMeasurings(IETALReader czgLoader, CZGProtect protect)
		{
			string protectName = protect.LZGProtect.Name;
			CZGVectorList vectorList = protect.Owner.Owner.GetComponent<CZGVectorList>();

			foreach (CZGProtectMeasuring measuring in protect.MeasuringList)
			{
				string measuringKey = string.Format(CultureInfo.InvariantCulture, "I{0}", measuring.Index + 1);

				bool lcdUsing = czgLoader.ReadElementParameterAsBool(protectName, measuringKey, 0, true);
				measuring.LCDUsing = lcdUsing;

				bool monUsing = czgLoader.ReadElementParameterAsBool(protectName, measuringKey, 1, true);
				measuring.MonUsing = monUsing;

				// Выбор входного вектора.
				int vectorIndex = czgLoader.ReadElementParameterAsInt(protectName, measuringKey, 2, 0);
				if (vectorIndex > 0)
				{
					// В 3.х.х.х нумерация векторов ЛЗГ  МВ начинается сразу за защитами.
					// Если вектор указывает на защиту, конвертируем его в соответствии с номерами в новых файлах.
					if (vectorIndex >= 65)
					{
						// Меняем нумерацию на нумерацию с учетом всех защит.
						vectorIndex -= 65;
						// Нумерация относительно списка векторов не только Мв, но и защит.
						vectorIndex += vectorList.GetFirstOfType(CZGVectorType.Protect).Index;
					}
					else
						vectorIndex--;
					measuring.Binding = vectorList[vectorIndex];
				}
			}
		}

		protected override void LoadRO(IETALReader czgLoader, string componentName, string elementKey, CZGReactingBody ro)
		{
			// Связь с входным вектором.
			int vectorIndex = czgLoader.ReadElementParameterAsInt(componentName, elementKey, 8, 0);
			CZGVector binding = (vectorIndex > 0) ? ro.Owner.Owner.VectorList[vectorIndex - 1] : null;
			ro.InputList[0].Binding = binding;

			// Тип реагирующего органа.
			var roKind = (CZGReactingBodyKind)czgLoader.ReadElementParameterAsInt(componentName, elementKey, 14, 0);
			ro.ReactingKind = roKind;

			// Коэффициент возврата.
			double kReturnUstavka = czgLoader.ReadElementParameterAsDouble(componentName, elementKey, 15, 0);
			ro.KReturnUstavka.Value = kReturnUstavka;

			// Кратность или единица измерения уставки.
			var uSrabUstavkaType = (ProtectUstavkaUnitType)czgLoader.ReadElementParameterAsInt(componentName, elementKey, 16, 1);
			ro.USrabUstavka.UnitType = uSrabUstavkaType;

			// Значение уставки.
			double uSrabUstavkaValue = czgLoader.ReadElementParameterAsDouble(componentName, elementKey, 17, 0);
			ro.USrabUstavka.Value = uSrabUstavkaValue;
			// Минимальное и максимальное значения уставки.
			double uSrabUstavkaMin = czgLoader.ReadElementParameterAsDouble(componentName, elementKey, 18, 0);
			double uSrabUstavkaMax = czgLoader.ReadElementParameterAsDouble(componentName, elementKey, 19, 0);
			bool customRange = true;

			// Признак пользовательского диапазона хранится начиная с версии 3.3.0.3.
            if (ro.Owner.Owner.Versions[Melrevio.CZGLib.CZG.Version.CZGVersionType.CZG] >= (Melrevio.CZGLib.CZG.Version.CZGVersion)"3.3.0.3")
            {
                customRange = czgLoader.ReadElementParameterAsBool(componentName, elementKey, 20, true);
                if (!customRange && binding != null)
                {
                    //заменяем диапазон уставки на диапазон входного вектора
                    double mult = ((int)uSrabUstavkaType == 0 ? binding.Nominal : 1.0);
                    uSrabUstavkaMin = binding.GetSensorMinValue()/mult;
                    uSrabUstavkaMax = binding.GetSensorMaxValue()/mult;
                }
            }
			ro.USrabUstavka.SetMin(uSrabUstavkaMin);
			ro.USrabUstavka.SetMax(uSrabUstavkaMax);
			ro.USrabUstavka.CustomRange = true;
			ro.USrabUstavka.CustomRange = customRange;
			
			// Видимость отображения выходных сигналов.
			var outputActivity = (ROOutputVisiblePhasesInARMLogicEmulation)czgLoader.ReadElementParameterAsInt(componentName, elementKey, 22, 0);
			ro.ShowOutputPhasesInARMLogicEmulation = outputActivity;
		}
	}
}
