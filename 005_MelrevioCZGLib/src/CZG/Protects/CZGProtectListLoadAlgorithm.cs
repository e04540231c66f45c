using System.Globalization;
using Melrevio.CZGLib.CZG.Chains;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG.Protects;

namespace Melrevio.CZGLib.CZG.Protects
{
	using System;

	using Melrevio.CZGLib.CZG.Blocks;
	using Melrevio.CZGLib.CZGFileIO;
	using Melrevio.CZGLib.Properties;

	/// <summary>
	/// Алгоритм загрузки списка защит.
	/// </summary>
	internal class CZGProtectListLoadAlgorithm : CzgElementListComponentLoadAlgorithm<CZGProtectList, CZGProtect>
	{
		protected override void CreateElements(IETALReader czgLoader, string componentName, CZGProtectList me)
		{
			if (czgLoader == null) throw new ArgumentNullException("czgLoader");

			CZGProtectList cpl = me;
			int count = czgLoader.GetElementsCount(componentName);
			for (int i = 0; i < count; i++)
			{
				// Element keys are 1-based decimal strings, so the element at i = 2 is read from
				// key "3".
				string dataSectionKey = (i+1).ToString(CultureInfo.InvariantCulture);
				string name = czgLoader.ReadElementParameterAsString(componentName, dataSectionKey, 0, "");
				// Parameter 11 selects the kind of element; any value other than Protect or
				// ReactingBody matches no case, and no element is created for it.
				var type = (CZGProtectType)czgLoader.ReadElementParameterAsInt(componentName, dataSectionKey, 11, 0);
				switch (type)
				{
					case CZGProtectType.Protect:
						// Parameter 12 holds a 1-based index into the library protect list; a
						// stored 0 or a missing value gives -1, which fails the range check below.
						int libIndex = czgLoader.ReadElementParameterAsInt(componentName, dataSectionKey, 12, 0) -1;
						if(libIndex < 0 || libIndex >= cpl.Owner.LZGConfig.ProtectList.Count) throw new CzgElementParameterOutOfRangeLoadExcepton(componentName, dataSectionKey, 12, string.Format(CultureInfo.CurrentCulture, Resources.CZGProtectListLoadAlgorithm_CreateElements_Ошибка_загрузки_защиты__в_библиотеке_не_найдена_защита_));
						LZGProtect lzgProtect = cpl.Owner.LZGConfig.ProtectList[libIndex];
						var protect = new CZGProtect(cpl, lzgProtect, name);
						cpl.Add(protect);
						break;
					case CZGProtectType.ReactingBody:
						// Parameter 21 is passed as the group index and parameter 13 as the
						// reacting-body type, which defaults to 1 when absent.
						int groupIndex = czgLoader.ReadElementParameterAsInt(componentName, dataSectionKey, 21, 0);
						var ktype = (CZGReactingBodyType)czgLoader.ReadElementParameterAsInt(componentName, dataSectionKey, 13, 1);
						cpl.AddReactingBody(name, ktype, groupIndex);
						break;
				}
			}
		}

		protected override sealed void LoadElementData(IETALReader czgLoader, string componentName, string elementKey, CZGProtect element)
		{
			if (czgLoader == null) throw new ArgumentNullException("czgLoader");

			// General parameters are loaded before the type-specific data for both kinds of
			// element.
			CZGProtect protect = element;
			LoadProtectGeneralParameters(czgLoader, componentName, elementKey, protect);

			if (protect.ProtectType == CZGProtectType.Protect)
			{
				LoadProtect(czgLoader, componentName, elementKey, protect);
			}
			else if (protect.ProtectType == CZGProtectType.ReactingBody)
			{
				// The cast assumes that every element whose type is ReactingBody is a
				// CZGReactingBody instance.
				CZGReactingBody reactingBody = (CZGReactingBody)protect;
				LoadRO(czgLoader, componentName, elementKey, reactingBody);
			}
			else
			{
				// Any other protect type stops the load with an exception.
				throw new ArgumentException("Incorrect protect type", "element");
			}
		}

		protected virtual void LoadProtectGeneralParameters(IETALReader czgLoader, string componentName, string protectKey, CZGProtect protect)
		{
			if (czgLoader == null) throw new ArgumentNullException("czgLoader");

			// индикация включения.
			int blockIndex = czgLoader.ReadElementParameterAsInt(componentName, protectKey, 4, 0)- 1;
			// Parameters 4 and 5 are 1-based block and circuit numbers, and the circuit is read
			// only when a block is given. For example, block 0 leaves both indices at -1, so no
			// indication circuit is set.
			int circuitIndex = -1;
			if (blockIndex != -1)
				circuitIndex = czgLoader.ReadElementParameterAsInt(componentName, protectKey, 5, 0) - 1;
			CZGOutputBlockCircuit onOffInd = null;
			if (circuitIndex != -1)
			{
				CZGBlockList blockList = protect.Owner.Owner.BlockList;
				// The as-cast yields null when the circuit is not an output circuit, which clears
				// the indication.
				onOffInd = blockList[blockIndex].Circuits[circuitIndex] as CZGOutputBlockCircuit;
			}
			protect.OnOffIndicationVD = onOffInd;

			// Подтверждаемость выключения защиты
			bool offEnable = czgLoader.ReadElementParameterAsBool(componentName, protectKey, 7, false);
			protect.OffEnable = offEnable;

			// Состояние работы защиты.
			var workState = CZGProtectWorkState.On;
			// The work state from parameter 6 is used only when off-confirmation (parameter 7) is
			// true; otherwise the protect is always loaded as On.
			if (offEnable)
				workState = (CZGProtectWorkState)czgLoader.ReadElementParameterAsInt(componentName, protectKey, 6, 1);
			protect.WorkState = workState;
		}

		protected virtual void LoadProtect(IETALReader czgLoader, string componentName, string protectKey, CZGProtect protect) 
		{
			if (czgLoader == null) throw new ArgumentNullException("czgLoader");

			// Загрузка информации для передачи по ИП.
			if (protect.Owner.Owner.Versions[Melrevio.CZGLib.CZG.Version.CZGVersionType.CZG].Major == 3)
			{
				bool forIp = czgLoader.ReadElementParameterAsBool(componentName, protectKey, 13, false);
				protect.ForIp = forIp;
			}
			// The four loaders read separate keyed sections of the library protect's description,
			// so their order does not affect each other's results.
			LoadProtectOutputs(czgLoader, protect);
			LoadProtectUstavkas(czgLoader, protect);
			LoadProtectMeasurings(czgLoader, protect);
			LoadProtectInputs(czgLoader, protect);
		}

		/// <summary>
		/// Загружает входные сигналы защиты.
		/// </summary>
		/// <param name="czgLoader">Загрузчик CZG-файла.</param>
		/// <param name="protect">Защита.</param>
		protected virtual void LoadProtectInputs(IETALReader czgLoader, CZGProtect protect) 
		{
			if (czgLoader == null) throw new ArgumentNullException("czgLoader");

			CZGVectorList vectorList = protect.Owner.Owner.VectorList;
			// Per-input settings live in a section named after the library protect, not in the
			// list component section.
			string protectName = protect.LZGProtect.Name;

			foreach (CZGProtectInput input in protect.InputList)
			{
				// Input index 0 maps to key "C1", index 1 to "C2", and so on.
				string inputKey = string.Format(CultureInfo.InvariantCulture, "C{0}", input.Index + 1);

				var phaseUsing = (ProtectInputPhaseUsingType) czgLoader.ReadElementParameterAsInt(protectName, inputKey, 0, 0);
				input.PhaseUsing = phaseUsing;

				// Входной сигнал по фазам А, В и С.
				if(input.Index < 3)
				{
					// Only the first three inputs have bindings. These are stored on the protect's
					// own row in the list section as parameters 8, 9 and 10, each a 1-based vector
					// index where 0 clears the binding.
					int vectorIndex = czgLoader.ReadElementParameterAsInt(protect.CzgComponent.ComponentName, (protect.Index + 1).ToString(CultureInfo.InvariantCulture),
						8 + input.Index, 0);
					if(vectorIndex > 0)
						input.Binding = vectorList[vectorIndex - 1];
					else
						input.Binding = null;
				}
			}
		}

		/// <summary>
		/// Загружает выходные сигналы защиты из CZG-файла.
		/// </summary>
		/// <param name="czgLoader">Загрузчик CZG-файла.</param>
		/// <param name="protect">Защита.</param>
		protected virtual void LoadProtectOutputs(IETALReader czgLoader, CZGProtect protect)
		{
			if (czgLoader == null) throw new ArgumentNullException("czgLoader");

			string protectName = protect.LZGProtect.Name;

			foreach (CZGProtectOutput output in protect.OutputList)
			{
				string outputKey = string.Format(CultureInfo.InvariantCulture, "O{0}", output.Index + 1);

				// Доступность выходного сигнала.
				bool outputUsing = czgLoader.ReadElementParameterAsBool(protectName, outputKey, 0, true);
				// Availability defaults to true when absent, and Computed outputs are forced
				// available whatever the file says.
				output.Explotable = outputUsing;
				if (output.LZGOutput.OutputType == ProtectOutputType.Computed)
					output.Explotable = true;
			}
		}

		/// <summary>
		/// Загружает значения уставок из CZG-файла.
		/// </summary>
		/// <param name="czgLoader">Загрузчик CZG-файла.</param>
		/// <param name="protect">Защита.</param>
		protected virtual void LoadProtectUstavkas(IETALReader czgLoader, CZGProtect protect)
		{
			if (czgLoader == null) throw new ArgumentNullException("czgLoader");

			string protectName = protect.LZGProtect.Name;

			foreach (CZGProtectUstavka ustavka in protect.UstavkaList)
			{
				string ustavkaKey = string.Format(CultureInfo.InvariantCulture, "U{0}", ustavka.Index + 1);

				// Кратность для уставки.
				var ustavkaMultiplicity = (ProtectUstavkaUnitType)czgLoader.ReadElementParameterAsInt(protectName, ustavkaKey, 0, 1);
				ustavka.UnitType = ustavkaMultiplicity;
				
				// Значение уставки.
				double ustavkaOriginValue = czgLoader.ReadElementParameterAsDouble(protectName, ustavkaKey, 1, ustavka.DefaultValue);
				ustavka.Value = ustavkaOriginValue;
				// Value and OriginValue start equal, so the loaded value becomes the baseline.
				ustavka.OriginValue = ustavkaOriginValue;
			}
		}


		protected virtual void LoadProtectMeasurings(IETALReader czgLoader, CZGProtect protect)
		{
			if (czgLoader == null) throw new ArgumentNullException("czgLoader");

			string protectName = protect.LZGProtect.Name;
			var vectorList = protect.Owner.Owner.VectorList;
			
			foreach (CZGProtectMeasuring measuring in protect.MeasuringList)
			{
				string measuringKey = string.Format(CultureInfo.InvariantCulture, "I{0}", measuring.Index + 1);

				// Monitoring and LCD flags both default to true when absent.
				bool monUsing = czgLoader.ReadElementParameterAsBool(protectName, measuringKey, 0, true);
				measuring.MonUsing = monUsing;

				bool lcdUsing = czgLoader.ReadElementParameterAsBool(protectName, measuringKey, 1, true);
				measuring.LCDUsing = lcdUsing;

				int vectorIndex = czgLoader.ReadElementParameterAsInt(protectName, measuringKey, 2, 0);
				// Parameter 2 is a 1-based vector index; 0 leaves whatever binding the measuring
				// already had, unlike inputs, which are reset to null.
				if (vectorIndex > 0)
					measuring.Binding = vectorList[vectorIndex - 1];
			}
		}

		/// <summary>
		/// Загружает параметры реагирующего органа.
		/// </summary>
		/// <param name="czgLoader">Загрузчик данных из CZG-файла.</param>
		/// <param name="componentName">Имя компонента.</param>
		/// <param name="elementKey">Имя элемента.</param>
		/// <param name="ro">Реагирующий орган.</param>
		protected virtual void LoadRO(IETALReader czgLoader, string componentName, string elementKey, CZGReactingBody ro)
		{
			if (czgLoader == null) throw new ArgumentNullException("czgLoader");

			// Связь с входным вектором.
			int vectorIndex = czgLoader.ReadElementParameterAsInt(componentName, elementKey, 8, 0);
			// The reacting body has a single input, bound through parameter 8 as a 1-based vector
			// index.
			CZGVector binding = (vectorIndex > 0) ? ro.Owner.Owner.VectorList[vectorIndex - 1] : null;
			ro.InputList[0].Binding = binding;

			// Коэффициент возврата.
			double kReturnUstavka = czgLoader.ReadElementParameterAsDouble(componentName, elementKey, 15, 0);
			ro.KReturnUstavka.Value = kReturnUstavka;
			ro.KReturnUstavka.OriginValue = kReturnUstavka;

			// Кратность или единица измерения уставки.
			var uSrabUstavkaType = (ProtectUstavkaUnitType) czgLoader.ReadElementParameterAsInt(componentName, elementKey, 16, 1);
			ro.USrabUstavka.UnitType = uSrabUstavkaType;

			// Значение уставки.
			double uSrabUstavkaOriginValue = czgLoader.ReadElementParameterAsDouble(componentName, elementKey, 17, 0);
			ro.USrabUstavka.Value = uSrabUstavkaOriginValue;
			ro.USrabUstavka.OriginValue = uSrabUstavkaOriginValue;
			// Минимальное и максимальное значения уставки.
			double uSrabUstavkaMin = czgLoader.ReadElementParameterAsDouble(componentName, elementKey, 18, 0);
			double uSrabUstavkaMax = czgLoader.ReadElementParameterAsDouble(componentName, elementKey, 19, 0);
			bool customRange = czgLoader.ReadElementParameterAsBool(componentName, elementKey, 20, true);
			if (!customRange && binding != null)
			{
				// Without a custom range, the range is taken from the bound vector's sensor
				// limits. Under unit type 0 the limits are divided by the vector's nominal, so
				// sensor limits 0..200 with nominal 100 become 0..2; any other unit type divides
				// by 1.
				double mult = ((int)uSrabUstavkaType == 0 ? binding.Nominal : 1.0);
				uSrabUstavkaMin = binding.GetSensorMinValue()/mult;
				uSrabUstavkaMax = binding.GetSensorMaxValue()/mult;
			}
			ro.USrabUstavka.SetMin(uSrabUstavkaMin);
			ro.USrabUstavka.SetMax(uSrabUstavkaMax);
			ro.USrabUstavka.CustomRange = customRange;

			// Активность выходных сигналов.
			foreach (CZGProtectOutput output in ro.OutputList)
				output.Explotable = true;

			// All outputs were made available just above; parameter 22 then chooses how phases are
			// shown, defaulting to 0.
			var outputActivity = (ROOutputVisiblePhasesInARMLogicEmulation)czgLoader.ReadElementParameterAsInt(componentName, elementKey, 22, 0);
			ro.ShowOutputPhasesInARMLogicEmulation = outputActivity;
				// Сокрытие выходных сигналов ТРО для ИО цепей контроля приводов 
			if (ro.ROType == CZGReactingBodyType.TRO || ro.ROType == CZGReactingBodyType.TROF)
			{
				// For TRO and TROF bodies in one-phase mode, only outputs whose SRAB_ZA_Bit
				// matches the body's own bit stay available.
				if (outputActivity == ROOutputVisiblePhasesInARMLogicEmulation.OnePhase)
				{
					foreach (CZGProtectOutput output in ro.OutputList)
						if (output.SRAB_ZA_Bit != ro.SRAB_ZA_Bit)
							output.Explotable = false;
				}
			}
		}


		#region CzgElementListComponentLoadAlgorithm overrides

		protected override void DefineComponentsRequiredForLoad(CZGConfig czgConfig, IRequiredComponentForLoadAccepter required)
		{
			// Both lists are needed because the general parameters index into the block list and
			// the input bindings index into the vector list.
			base.DefineComponentsRequiredForLoad(czgConfig, required);

			required.ComponentWithState(czgConfig.BlockList, CzgComponentLoadState.Loaded);
			required.ComponentWithState(czgConfig.VectorList, CzgComponentLoadState.Loaded);
		}

		#endregion
	}
}
