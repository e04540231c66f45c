/*
 * Loads switch phases, each tied to a switch, from the SwitchPhase file section. Creation needs
 * the switches to exist, since CreateElements binds every phase to a switch by the 1-based number
 * in parameter 0. Loading needs the vector list loaded, because analog inputs are resolved by
 * index against the config's input measurements. LoadSwitchPhase reads the name and then moves a
 * running index through variable-length blocks: input vectors, one switching condition, and the
 * Off and On start-switch lists.
 */
namespace Melrevio.CZGLib.CZG.Switch
{
	using System;
	using System.Linq;
	using ETAL;
	using CZGFileIO;
	using Protects;
	using Properties;

	internal class CZGSwitchPhaseLoadAlgorithm : CzgElementListComponentLoadAlgorithmBase<CZGSwitchPhaseList, CZGSwitchPhase, CzgConfigBase>
	{
		protected override void CreateElements(IETALReader czgLoader, string componentName, CZGSwitchPhaseList component)
		{
			if (czgLoader == null) throw new ArgumentNullException("czgLoader");

			var czgSwitchPhaseList = component;
			var czgSwitchList = czgSwitchPhaseList.Owner.GetComponent<CZGSwitchList>();
			// Without a switch list, no phase is created.
			if (czgSwitchList == null) 
				return;

			var elementsCount = czgLoader.GetElementsCount(componentName);

			for (int i = 0; i < elementsCount; i++)
			{
				var elementKey = i + 1;
				// Parameter 0 holds the 1-based switch number, so 3 selects the switch at index 2.
				var switchindex = czgLoader.ReadElementParameterAsInt(componentName, elementKey, 0, 0) - 1;
				var czgSwitch = czgSwitchList[switchindex];
				var czgswitchphase = new CZGSwitchPhase(czgSwitchPhaseList, czgSwitch);
				czgSwitchPhaseList.Add(czgswitchphase);
			}
		}

		protected sealed override void LoadElementData(IETALReader czgLoader, string componentName, string elementKey, CZGSwitchPhase element)
		{
			LoadSwitchPhase(czgLoader, componentName, elementKey, element);
		}

		protected virtual void LoadSwitchPhase(IETALReader czgLoader, string componentName, string elementKey, CZGSwitchPhase czgswitchphase)
        {
			// Собственно фаза выключателя
			czgswitchphase.Name = czgLoader.ReadElementParameterAsString(componentName, elementKey, 1, String.Empty);

			// Parameters 2–5 are left to CZGSwitchPhaseLoadAlgorithm_4_0_4_0. Example layout: with
			// 2 vectors the vector block uses indices 6–8, the condition uses 9–12 (type, count,
			// two values), and the Off list count sits at 13.
			int loadingParameterIndex = 6;
			// Входные аналоговые сигналы фазы выключателя
			LoadSwitchPhaseVectors(czgLoader, componentName, elementKey, loadingParameterIndex, czgswitchphase);
			// The index advances by the stored count rather than by SwitchVectors.Count, because
			// unresolved or repeated indices leave fewer entries in the list.
			loadingParameterIndex += czgLoader.ReadElementParameterAsInt(componentName, elementKey, loadingParameterIndex, 0) + 1;

			LoadSwitchPhaseConditions(czgLoader, componentName, elementKey, ref loadingParameterIndex, czgswitchphase);
			// Количество аварийных коммутаций по условиям отключения
			LoadSwitchPhaseStartSwitches(czgLoader, componentName, elementKey, loadingParameterIndex, czgswitchphase, SwitchTableInfoType.Off);
			// This relies on the Off list holding one entry per value read.
			loadingParameterIndex += czgswitchphase.SwitchStartSwitchesOff.Count + 1;
			// Количество аварийных коммутаций по условиям включения
			LoadSwitchPhaseStartSwitches(czgLoader, componentName, elementKey, loadingParameterIndex, czgswitchphase, SwitchTableInfoType.On);
		}

		protected virtual void LoadSwitchPhaseVectors(IETALReader czgLoader, string componentName, string elementKey, int startIndex, CZGSwitchPhase czgswitchphase)
		{
			var switchVectorsCount = czgLoader.ReadElementParameterAsInt(componentName, elementKey, startIndex, 0);
			var config = OwnerHelper.GetOwner<CzgConfigBase>(czgswitchphase);
			// Stored vector indices are 1-based positions in the config's input analog
			// measurements.
			var iAnalogMeasurements = config.GetInputAnalogMeasurements().ToList();
			czgswitchphase.SwitchVectors.Clear();
			for (int i = 0; i < switchVectorsCount; i++)
			{
				var switchVectorIndex = czgLoader.ReadElementParameterAsInt(componentName, elementKey, startIndex + 1 + i, 0) - 1;
				// An index of 0, or one past the end, yields null and is skipped; the vector list
				// also ignores duplicates.
				var vector = iAnalogMeasurements.ElementAtOrDefault(switchVectorIndex);
				if (vector != null) czgswitchphase.SwitchVectors.Add(vector);
			}
		}

		/// <summary>
		/// Returns how many parameter slots a condition type carries: two for ImosAnalyzing (read
		/// back as the phase's OffImos and OnImos) and none for any other type.
		/// </summary>
		protected virtual int GetSwitchConditionParameterCount(SwitchConditionType switchConditionType)
		{
			return switchConditionType == SwitchConditionType.ImosAnalyzing
					 ? 2
					 : 0;
		}

		protected virtual void LoadSwitchPhaseConditions(IETALReader czgLoader, string componentName, string elementKey, ref int paramIndex, CZGSwitchPhase switchPhase)
		{
			switchPhase.SwitchConditions.Clear();
			// A missing type reads as ImosAnalyzing, and any other stored type throws, so only
			// that type gets past this check.
			var switchConditionType = (SwitchConditionType)czgLoader.ReadElementParameterAsInt(componentName, elementKey, paramIndex, (int)SwitchConditionType.ImosAnalyzing);
			if (switchConditionType != SwitchConditionType.ImosAnalyzing)
				throw new CzgElementParameterOutOfRangeLoadExcepton(componentName, elementKey, paramIndex,
					Resources.CZGSwitchPhaseLoadAlgorithm_LoadSwitchPhaseConditions_Неизвестный_тип_условия_переключения_переключателя_);

			paramIndex++;
			var switchConditionParamsCount = czgLoader.ReadElementParameterAsInt(componentName, elementKey, paramIndex++, 0);
			var parameterCountPerSwitchConditionType = GetSwitchConditionParameterCount(switchConditionType);
			
			// Slots that are absent from the file keep "0": with a stored count of 1, the second
			// slot stays "0". paramIndex ends just after the last value read, and the caller
			// continues from there.
			var switchConditionParams = Enumerable.Repeat("0", parameterCountPerSwitchConditionType).ToArray();
			foreach (var i in Enumerable.Range(0, Math.Min(parameterCountPerSwitchConditionType, switchConditionParamsCount)))
				switchConditionParams[i] = czgLoader.ReadElementParameterAsString(componentName, elementKey, paramIndex++, String.Empty);

			// The condition constructor turns these strings into matrix inputs by their 1-based
			// index.
			switchPhase.SwitchConditions.Add(new CZGSwitchCondition(switchPhase.SwitchConditions, switchConditionType, switchConditionParams));
		}

		protected virtual void LoadSwitchPhaseStartSwitches(IETALReader czgLoader, string componentName, string elementKey, int startIndex, CZGSwitchPhase switchPhase, SwitchTableInfoType type)
		{
			// Block layout: the count sits at startIndex, followed by one integer per entry.
			var elementsCount = czgLoader.ReadElementParameterAsInt(componentName, elementKey, startIndex, 0);
			CZGSwitchStartSwitchesList switchList;
			switch (type)
			{
				case SwitchTableInfoType.Off:
					switchList = switchPhase.SwitchStartSwitchesOff;
					break;
				case SwitchTableInfoType.On:
					switchList = switchPhase.SwitchStartSwitchesOn;
					break;
				default:
					throw new InvalidOperationException();
			}
			switchList.Clear();
			for (int i = 0; i < elementsCount; i++)
			{
				switchList.Add(czgLoader.ReadElementParameterAsInt(componentName, elementKey, startIndex + 1 + i, 0));
			}
		}

		protected override void DefineComponentsRequiredForCreate(CzgConfigBase czgConfig, IRequiredComponentForLoadAccepter required)
		{
			base.DefineComponentsRequiredForCreate(czgConfig, required);
			required.ComponentWithState(czgConfig.SwitchList, CzgComponentLoadState.ElementsCreated);
		}

		protected override void DefineComponentsRequiredForLoad(CzgConfigBase czgConfig, IRequiredComponentForLoadAccepter required)
		{
			base.DefineComponentsRequiredForLoad(czgConfig, required);
			// The config must be a CZGConfig here; otherwise the cast throws.
			required.ComponentWithState(((CZGConfig)czgConfig).VectorList, CzgComponentLoadState.Loaded);
		}
	}
}
