using System.Globalization;
using Melrevio.CZGLib.CZG.Blocks;
using Melrevio.CZGLib.CZG.Chains;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG.Protects;

namespace Melrevio.CZGLib.CZG.Protects
{
	using System;

	using Melrevio.CZGLib.CZGFileIO;

	/// <summary>
	/// Алгоритм сохранения списка защит.
	/// </summary>
	internal class CZGProtectListSaveAlgorithm : CzgElementListComponentSaveAlgorithm<CZGProtectList, CZGProtect>
	{
		protected override void AlignParameters(IETALWriter saver, string componentName)
		{
			base.AlignParameters(saver, componentName);
			// Защиты и реагирующие орагны имеют имена.
			saver.SetElementParameterAlignment(componentName, 0, ETALParameterAlignment.Left);
		}
		
		protected override void SaveElementData(IETALElementWriter elementWriter, CZGProtect element)
		{
			if (element == null) throw new ArgumentNullException("element");

			IETALWriter saver = elementWriter.DocumentWriter;
			string componentName = elementWriter.SectionName;
			string dataSection = elementWriter.ElementKey;
			CZGProtect protect = element;

			SaveGeneralParameters(saver, componentName, dataSection, protect);

			// Если защита.
			if (protect.ProtectType == CZGProtectType.Protect)
			{
				SaveProtect(saver, componentName, dataSection, protect);
			}
			// Если РО.
			else if (protect.ProtectType == CZGProtectType.ReactingBody)
			{
				var ro = (CZGReactingBody)protect;
				SaveRO(saver, componentName, dataSection, ro);
			}
			else
			{
				throw new ArgumentException("Incorrent protect type.", "element");
			}
		}

		protected virtual void SaveGeneralParameters(IETALWriter etalSaver, string componentName, string protectKey, CZGProtect protect)
		{
			// Название защиты.
			etalSaver.WriteElementParameter(componentName, protectKey, 0, protect.Name);

			// Поле для выключающих сигналов, не используется, но нужно для загрузки в логику ЛКПП.
			etalSaver.WriteElementParameter(componentName, protectKey, 1, "r");

			// Slots 2 and 3 are written as the placeholder "r", which keeps the slot positions
			// fixed.
			etalSaver.WriteElementParameter(componentName, protectKey, 2, "r");
			etalSaver.WriteElementParameter(componentName, protectKey, 3, "r");

			// Индикация включения защиты
			int blockIndex = -1;
			int circuitIndex = -1;
			if(protect.OnOffIndicationVD != null)
			{
				blockIndex = protect.OnOffIndicationVD.Index;
				circuitIndex = protect.OnOffIndicationVD.Owner.Owner.Index;
			}
			etalSaver.WriteElementParameter(componentName, protectKey, 4, circuitIndex + 1);
			etalSaver.WriteElementParameter(componentName, protectKey, 5, blockIndex + 1);

			etalSaver.WriteElementParameter(componentName, protectKey, 6, (int)protect.WorkState);
			etalSaver.WriteElementParameter(componentName, protectKey, 7, protect.OffEnable);

			// Связи с векторами.
			for (int inputIndex = 0; inputIndex < 3; inputIndex++)
			{
				// All three binding slots are always written. A missing input or a null binding
				// writes 0, which load reads as unbound.
				int vectorIndex = protect.InputList.Count > inputIndex
				                  	? protect.InputList[inputIndex].Binding != null ? protect.InputList[inputIndex].Binding.Index + 1 : 0
				                  	: 0;
				etalSaver.WriteElementParameter(componentName, protectKey, 8 + inputIndex, vectorIndex);
			}

			// Slot 11 is what load uses to decide which kind of element to create.
			etalSaver.WriteElementParameter(componentName, protectKey, 11, (int)protect.ProtectType);
		}

		protected virtual void SaveRO(IETALWriter etalSaver, string componentName, string elementKey, CZGReactingBody ro)
		{
			// Группа для реагирующих органов.
			etalSaver.WriteElementParameter(componentName, elementKey, 12, 0);
			// Вид реагирующего органа.
			etalSaver.WriteElementParameter(componentName, elementKey, 13, (int) ro.ROType);
			// Передача по IP
			etalSaver.WriteElementParameter(componentName, elementKey, 14, "r");
			// Коэффициент возврата.
			etalSaver.WriteElementParameter(componentName, elementKey, 15, ro.KReturnUstavka.Value);
			// Кратность или единица измерения уставки срабатывания.
			etalSaver.WriteElementParameter(componentName, elementKey, 16, (int)ro.USrabUstavka.UnitType);
			// Уставка срабатывания.
			etalSaver.WriteElementParameter(componentName, elementKey, 17, ro.USrabUstavka.Value);
			// Минимум уставки срабатывания.
			etalSaver.WriteElementParameter(componentName, elementKey, 18, ro.USrabUstavka.Min);
			// Максимум уставки срабатывания.
			etalSaver.WriteElementParameter(componentName, elementKey, 19, ro.USrabUstavka.Max);
			// Пользовательский диапазон для уставки.
			etalSaver.WriteElementParameter(componentName, elementKey, 20, ro.USrabUstavka.CustomRange);
			// Привязка срабатывания защиты к сигналу SRAB_za.
			etalSaver.WriteElementParameter(componentName, elementKey, 21, ro.SRAB_ZA_Bit);
			// Отображение выходных фаз для ИО
			etalSaver.WriteElementParameter(componentName, elementKey, 22, (int) ro.ShowOutputPhasesInARMLogicEmulation);
		}

		/// <summary>
		/// Сохраняет параметры защиты.
		/// </summary>
		/// <param name="etalSaver">Сохраняль алтфайла.</param>
		protected virtual void SaveProtect(IETALWriter etalSaver, string componentName, string elementKey, CZGProtect protect)
		{
			// Группа для защит.
			etalSaver.WriteElementParameter(componentName, elementKey, 12, protect.LZGProtect.Index + 1);
		}

		/// <summary>
		/// Возвращает имя секции для дополнительных данных о защите.
		/// </summary>
		/// <param name="protect">Защита.</param>
		/// <returns></returns>
		protected static string GetAdditionalDataSectionName(CZGProtect protect)
		{
			return protect.LZGProtect.Name;
		}

		/// <summary>
		/// Сохраняет дополнительные данные о защитах.
		/// </summary>
		/// <param name="saver">Сохранятель alt файла.</param>
		/// <param name="protectList">Список защит.</param>
		public virtual void SaveAdditionalData(IETALWriter saver, CZGProtectList protectList)
		{
			// Only protects get an extra section named after the library protect. Reacting bodies
			// keep everything in the list section.
			foreach (CZGProtect protect in protectList)
				if(protect.ProtectType == CZGProtectType.Protect)
				{
					SaveProtectAdditionalData(saver, protect);
					saver.SetComponentType(GetAdditionalDataSectionName(protect), "ProtectDescription");
				}
		}

		/// <summary>
		/// Сохраняет дополнительные данные о защите(не ТО).
		/// </summary>
		/// <param name="saver">Сохранятель alt файла.</param>
		/// <param name="protect">Защита.</param>
		protected virtual void SaveProtectAdditionalData(IETALWriter saver, CZGProtect protect)
		{
			// Section order here is outputs, settings, measurings, inputs.
			saver.SetElementKeyAlignment(protect.LZGProtect.Name, ETALParameterAlignment.Left);

			SaveProtectOutputs(saver, protect);
			SaveProtectSettings(saver, protect);
			SaveProtectMeasurings(saver, protect);
			SaveProtectInputs(saver, protect);
		}

		/// <summary>
		/// Сохраняет параметры входных лигео защиты.
		/// </summary>
		/// <param name="saver">Сохранятель alt файла.</param>
		/// <param name="protect">Защита.</param>
		protected virtual void SaveProtectInputs(IETALWriter saver, CZGProtect protect)
		{
			// Секции в навигаторе, используемые для сохранения дополнительных параметров защиты(не РО).
			string sectionName = GetAdditionalDataSectionName(protect);

			// Входные сигналы.
			saver.NewComponentPart(sectionName, "ProtectInputs");
			// Only phase usage goes here. Bindings are written to slots 8..10 of the list section.
			for (int inputIndex = 0; inputIndex < protect.InputList.Count; inputIndex++)
			{
				string inputKey = string.Format(CultureInfo.InvariantCulture, "C{0}", inputIndex + 1);
				CZGProtectInput input = protect.InputList[inputIndex];
				saver.WriteElementParameter(sectionName, inputKey, 0, (int)input.PhaseUsing);
			}
		}

		/// <summary>
		/// Сохраняет выходные сигналы защиты.
		/// </summary>
		/// <param name="saver">Сохранятель alt файла.</param>
		/// <param name="protect">Защита.</param>
		protected virtual void SaveProtectOutputs(IETALWriter saver, CZGProtect protect)
		{
			string sectionName = GetAdditionalDataSectionName(protect);

			// Выходные сигналы.
			saver.NewComponentPart(sectionName, "ProtectOutputs");
			for (int outputIndex = 0; outputIndex < protect.OutputList.Count; outputIndex++)
			{
				string outputKey = string.Format(CultureInfo.InvariantCulture, "O{0}", outputIndex + 1);
				CZGProtectOutput output = protect.OutputList[outputIndex];
				saver.WriteElementParameter(sectionName, outputKey, 0, output.Explotable);
			}
		}

		/// <summary>
		/// Сохраняет параметры уставок защиты.
		/// </summary>
		/// <param name="saver">Сохранятель alt файла.</param>
		/// <param name="protect">Защита.</param>
		protected virtual void SaveProtectSettings(IETALWriter saver, CZGProtect protect)
		{
			string sectionName = GetAdditionalDataSectionName(protect);

			//Уставки.
			saver.NewComponentPart(sectionName, "ProtectSettings");
			for (int ustavkaIndex = 0; ustavkaIndex < protect.UstavkaList.Count; ustavkaIndex++)
			{
				string ustavkaKey = string.Format(CultureInfo.InvariantCulture, "U{0}", ustavkaIndex + 1);
				CZGProtectUstavka ustavka = protect.UstavkaList[ustavkaIndex];
				// The unit type written is the library setting's own UnitType, not the element's.
				saver.WriteElementParameter(sectionName, ustavkaKey, 0, (int) ustavka.LZGUstavka.UnitType);
				
				//для случая смены апи ЭТАЛ плюс мы получим уставку, в которой шаг 0.1 кратности.
				//это значит, что при сохранении файла в 3 версии контрол зоны, ввиду особенностей интеграции двух плюсовых алгоритмов 
				//уставка сохранется со старым значением и будет новая уже в другой кратности.
				//округлим по шагу уставки, но не менее чем до 4 знаков после запятой.
				int roundDigits = -(int)Math.Floor(Math.Log10(ustavka.Step));
				if (roundDigits < 4) roundDigits = 4;
				saver.WriteElementParameter(sectionName, ustavkaKey, 1, ustavka.Value, roundDigits);
			}
		}

		/// <summary>
		/// Сохраняет параметры измерений.
		/// </summary>
		/// <param name="saver">Сохарятель alt файла.</param>
		/// <param name="protect">Защита.</param>
		protected virtual void SaveProtectMeasurings(IETALWriter saver, CZGProtect protect)
		{
			string sectionName = GetAdditionalDataSectionName(protect);
			
			// Входные измерения.
			saver.NewComponentPart(sectionName, "ProtectMeasurings");
			for (int measuringIndex = 0; measuringIndex < protect.MeasuringList.Count; measuringIndex++)
			{
				string measuringKey = string.Format(CultureInfo.InvariantCulture, "I{0}", measuringIndex + 1);
				CZGProtectMeasuring measuring = protect.MeasuringList[measuringIndex];
				// Slot 0 is monitoring and slot 1 is LCD, matching the base loader.
				saver.WriteElementParameter(sectionName, measuringKey, 0, measuring.MonUsing);
				saver.WriteElementParameter(sectionName, measuringKey, 1, measuring.LCDUsing);

				// An unbound measuring writes 0, which load leaves unbound.
				if(measuring.Binding != null)
					saver.WriteElementParameter(sectionName, measuringKey, 2, measuring.Binding.Index + 1);
				else
					saver.WriteElementParameter(sectionName, measuringKey, 2, 0);
			}
		}
	}
}
