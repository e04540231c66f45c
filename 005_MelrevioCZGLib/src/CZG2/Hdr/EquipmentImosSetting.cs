/*
 * Models a list of records, each tying an input, found by ImosNumber, to an equipment entry, with
 * trigger flags, a normal-state flag and a signal type. It also loads and saves that list as a
 * section of numbered elements. Each record keeps its values in parameter objects created in its
 * constructor and reached through GetCzgParameterValue and SetCzgParameterValue. Loading clears
 * the list, adds one record per stored element and fills each from five parameters: input number,
 * equipment number, a trigger code from 1 to 24, normal state and signal type. Saving skips
 * records that are default and have no equipment, numbers the rest in list order and turns the
 * flags back into one trigger code. A comparer treats two records as equal when their input
 * numbers match.
 */
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.Comtrade;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.ETAL;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Resources;
using Melrevio.CZGLib.Properties;

namespace Melrevio.CZGLib.CZG2.Hdr
{
	/// <summary>
	/// Holds twenty-four independent trigger flags in memory, but the file keeps a single trigger
	/// code, so after a save and reload only the first set flag in the save order remains.
	/// </summary>
	[Serializable]
	public class EquipmentImosSetting: CZGElement<EquipmentImosSettingList> 
	{
		/// <summary>
		/// Each flag pairs a parameter object, fixed by the constructor through the private setter,
		/// with a plain bool property that only forwards to it.
		/// </summary>
		public ICzgParameter<bool> IsU1Max_Param { get; private set; }
		public bool IsU1Max
		{
			get { return GetCzgParameterValue(IsU1Max_Param); }
			set { SetCzgParameterValue(IsU1Max_Param, value); }
		}

		public ICzgParameter<bool> IsU1Min_Param { get; private set; }
		public bool IsU1Min
		{
			get { return GetCzgParameterValue(IsU1Min_Param); }
			set { SetCzgParameterValue(IsU1Min_Param, value); }
		}

		public ICzgParameter<bool> IsU2Max_Param { get; private set; }
		public bool IsU2Max
		{
			get { return GetCzgParameterValue(IsU2Max_Param); }
			set { SetCzgParameterValue(IsU2Max_Param, value); }
		}

		public ICzgParameter<bool> IsU2Min_Param { get; private set; }
		public bool IsU2Min
		{
			get { return GetCzgParameterValue(IsU2Min_Param); }
			set { SetCzgParameterValue(IsU2Min_Param, value); }
		}

		public ICzgParameter<bool> Is3U0Max_Param { get; private set; }
		public bool Is3U0Max
		{
			get { return GetCzgParameterValue(Is3U0Max_Param); }
			set { SetCzgParameterValue(Is3U0Max_Param, value); }
		}

		public ICzgParameter<bool> Is3U0Min_Param { get; private set; }
		public bool Is3U0Min
		{
			get { return GetCzgParameterValue(Is3U0Min_Param); }
			set { SetCzgParameterValue(Is3U0Min_Param, value); }
		}

		public ICzgParameter<bool> IsI1Max_Param	{ get; private set; }
		public bool IsI1Max
		{
			get { return GetCzgParameterValue(IsI1Max_Param); }
			set { SetCzgParameterValue(IsI1Max_Param, value); }
		}

		public ICzgParameter<bool> IsI1Min_Param	{ get; private set; }
		public bool IsI1Min
		{
			get { return GetCzgParameterValue(IsI1Min_Param); }
			set { SetCzgParameterValue(IsI1Min_Param, value); }
		}

		public ICzgParameter<bool> IsI2Max_Param	{ get; private set; }
		public bool IsI2Max
		{
			get { return GetCzgParameterValue(IsI2Max_Param); }
			set { SetCzgParameterValue(IsI2Max_Param, value); }
		}

		public ICzgParameter<bool> IsI2Min_Param	{ get; private set; }
		public bool IsI2Min
		{
			get { return GetCzgParameterValue(IsI2Min_Param); }
			set { SetCzgParameterValue(IsI2Min_Param, value); }
		}

		public ICzgParameter<bool> Is3I0Max_Param { get; private set; }
		public bool Is3I0Max
		{
			get { return GetCzgParameterValue(Is3I0Max_Param); }
			set { SetCzgParameterValue(Is3I0Max_Param, value); }
		}

		public ICzgParameter<bool> Is3I0Min_Param { get; private set; }
		public bool Is3I0Min
		{
			get { return GetCzgParameterValue(Is3I0Min_Param); }
			set { SetCzgParameterValue(Is3I0Min_Param, value); }
		}

		public ICzgParameter<bool> IsF1Max_Param { get; private set; }
		public bool IsF1Max
		{
			get { return GetCzgParameterValue(IsF1Max_Param); }
			set { SetCzgParameterValue(IsF1Max_Param, value); }
		}

		public ICzgParameter<bool> IsF1Min_Param { get; private set; }
		public bool IsF1Min
		{
			get { return GetCzgParameterValue(IsF1Min_Param); }
			set { SetCzgParameterValue(IsF1Min_Param, value); }
		}

		public ICzgParameter<bool> ActuationReturn_Param { get; private set; }
		public bool ActuationReturn
		{
			get { return GetCzgParameterValue(ActuationReturn_Param); }
			set { SetCzgParameterValue(ActuationReturn_Param, value); }
		}

		public ICzgParameter<bool> SwitchOn_Param { get; private set; }
		public bool SwitchOn
		{
			get { return GetCzgParameterValue(SwitchOn_Param); }
			set { SetCzgParameterValue(SwitchOn_Param, value); }
		}

		public ICzgParameter<bool> SwitchPhaseAOn_Param { get; private set; }
		public bool SwitchPhaseAOn
		{
			get { return GetCzgParameterValue(SwitchPhaseAOn_Param); }
			set { SetCzgParameterValue(SwitchPhaseAOn_Param, value); }
		}

		public ICzgParameter<bool> SwitchPhaseBOn_Param { get; private set; }
		public bool SwitchPhaseBOn
		{
			get { return GetCzgParameterValue(SwitchPhaseBOn_Param); }
			set { SetCzgParameterValue(SwitchPhaseBOn_Param, value); }
		}

		public ICzgParameter<bool> SwitchPhaseCOn_Param { get; private set; }
		public bool SwitchPhaseCOn
		{
			get { return GetCzgParameterValue(SwitchPhaseCOn_Param); }
			set { SetCzgParameterValue(SwitchPhaseCOn_Param, value); }
		}

		public ICzgParameter<bool> SwitchOff_Param { get; private set; }
		public bool SwitchOff
		{
			get { return GetCzgParameterValue(SwitchOff_Param); }
			set { SetCzgParameterValue(SwitchOff_Param, value); }
		}

		public ICzgParameter<bool> SwitchPhaseAOff_Param { get; private set; }
		public bool SwitchPhaseAOff
		{
			get { return GetCzgParameterValue(SwitchPhaseAOff_Param); }
			set { SetCzgParameterValue(SwitchPhaseAOff_Param, value); }
		}

		public ICzgParameter<bool> SwitchPhaseBOff_Param { get; private set; }
		public bool SwitchPhaseBOff
		{
			get { return GetCzgParameterValue(SwitchPhaseBOff_Param); }
			set { SetCzgParameterValue(SwitchPhaseBOff_Param, value); }
		}

		public ICzgParameter<bool> SwitchPhaseCOff_Param { get; private set; }
		public bool SwitchPhaseCOff
		{
			get { return GetCzgParameterValue(SwitchPhaseCOff_Param); }
			set { SetCzgParameterValue(SwitchPhaseCOff_Param, value); }
		}

		public ICzgParameter<bool> ManualStart_Param { get; private set; }
		public bool ManualStart
		{
			get { return GetCzgParameterValue(ManualStart_Param); }
			set { SetCzgParameterValue(ManualStart_Param, value); }
		}

		public ICzgParameter<bool> NormalState_Param { get; private set; }
		public bool NormalState
		{
			get { return GetCzgParameterValue(NormalState_Param); }
			set { SetCzgParameterValue(NormalState_Param, value); }
		}

		// Тип сигнала
		public SignalType SignalType
		{
			get { return GetCzgParameterValue(SignalType_Param); }
			set { SetCzgParameterValue(SignalType_Param, value); }
		}
		public ICzgParameter<SignalType>  SignalType_Param { get; private set; }

		// Дискретный вход
		public ICzgParameter<int>  ImosNumber_Param { get; private set; }
		/// <summary>
		/// Starts at -1 from the constructor, and loading sets it from parameter 0; it is the only
		/// field the comparer looks at.
		/// </summary>
		public int ImosNumber
		{
			get { return GetCzgParameterValue(ImosNumber_Param); }
			set { SetCzgParameterValue(ImosNumber_Param, value); }
		}
		
		// Оборудование
		public ICzgParameter<int>  EquipmentNumber_Param { get; private set; }
		/// <summary>
		/// Starts at -1, which IsSettingsToBeCleared reads as no equipment; stored numbers are
		/// one-based, so 3 is matched on load to the equipment entry with Index 2.
		/// </summary>
		public int EquipmentNumber
		{
			get { return GetCzgParameterValue(EquipmentNumber_Param); }
			set { SetCzgParameterValue(EquipmentNumber_Param, value); }
		}

		/// <summary>
		/// Resolved from ImosNumber at load time and not kept in a parameter; saving reads
		/// Imos.Index, and falls back to ImosNumber when the input was not found on load.
		/// </summary>
		public CzgImos2 Imos { get; set; }

		/// <summary>
		/// Resolved on load from EquipmentNumber and null when nothing matches; saving writes
		/// EquipmentNumber rather than this object, so setting Equipment alone does not change what
		/// is saved.
		/// </summary>
		public ICzgParameter<Equipment> Equipment_Param { get; private set; }
		public Equipment Equipment
		{
			get { return GetCzgParameterValue(Equipment_Param); }
			set { SetCzgParameterValue(Equipment_Param, value); }
		}
		
		/// <summary>
		/// Every parameter must exist before any property is read, since each property dereferences
		/// its parameter; the loader passes the list as owner, which LoadElementData relies on to
		/// reach the configuration.
		/// </summary>
		public EquipmentImosSetting(EquipmentImosSettingList owner = null)
		{
			// The -1 start values stand for no input number and no equipment number.
			ImosNumber_Param = CreateCzgParameter(-1);
			EquipmentNumber_Param = CreateCzgParameter(-1);
			Equipment_Param = CreateCzgParameter<Equipment>(null);
			IsU1Max_Param = CreateCzgParameter(false);
			IsU1Min_Param = CreateCzgParameter(false);
			IsU2Max_Param = CreateCzgParameter(false);
			IsU2Min_Param = CreateCzgParameter(false);
			Is3U0Max_Param = CreateCzgParameter(false);
			Is3U0Min_Param = CreateCzgParameter(false);
			IsI1Max_Param = CreateCzgParameter(false);
			IsI1Min_Param = CreateCzgParameter(false);
			IsI2Max_Param = CreateCzgParameter(false);
			IsI2Min_Param = CreateCzgParameter(false);
			Is3I0Max_Param = CreateCzgParameter(false);
			Is3I0Min_Param = CreateCzgParameter(false);
			IsF1Max_Param = CreateCzgParameter(false);
			IsF1Min_Param = CreateCzgParameter(false);
			ActuationReturn_Param = CreateCzgParameter(false);
			SwitchOn_Param = CreateCzgParameter(false);
			SwitchPhaseAOn_Param = CreateCzgParameter(false);
			SwitchPhaseBOn_Param = CreateCzgParameter(false);
			SwitchPhaseCOn_Param = CreateCzgParameter(false);
			SwitchOff_Param = CreateCzgParameter(false);
			SwitchPhaseAOff_Param = CreateCzgParameter(false);
			SwitchPhaseBOff_Param = CreateCzgParameter(false);
			SwitchPhaseCOff_Param = CreateCzgParameter(false);
			ManualStart_Param = CreateCzgParameter(false);
			NormalState_Param = CreateCzgParameter(false);
			SignalType_Param = CreateCzgParameter((SignalType)0);
			Owner = owner;
		}

		/// <summary>
		/// For callers that already hold the input object; ImosNumber stays -1 here unless set
		/// separately, while saving prefers Imos.Index whenever Imos is set.
		/// </summary>
		public EquipmentImosSetting(EquipmentImosSettingList owner, CzgImos2 imos) : this(owner)
		{
			Imos = imos;
		}

		/// <summary>
		/// A record counts as default only when no trigger is set, NormalState is off and no signal
		/// type is chosen; such records with no equipment get no key and are not written.
		/// </summary>
		public bool IsSettingsDefault
		{
			get
			{
				return IsHdrSettingsDefault && !NormalState && SignalType == SignalType.NotSelected;
			}
		}

		/// <summary>
		/// True when none of the 24 trigger flags is set; NormalState and SignalType are not
		/// checked, so a record with only a signal type still counts as default here.
		/// </summary>
		public bool IsHdrSettingsDefault
		{
			get
			{
				return (!IsU1Max && !IsU1Min && !IsU2Max && !IsU2Min && !Is3U0Max &&
						!Is3U0Min && !IsI1Max && !IsI1Min && !IsI2Max && !IsI2Min &&
						!Is3I0Max && !Is3I0Min && !IsF1Max && !IsF1Min && !ActuationReturn &&
						!SwitchOn && !SwitchPhaseAOn && !SwitchPhaseBOn && !SwitchPhaseCOn && !SwitchOff &&
						!SwitchPhaseAOff && !SwitchPhaseBOff && !SwitchPhaseCOff && !ManualStart);
			}
		}

		/// <summary>
		/// Covers the two fields IsHdrSettingsDefault leaves out, reading Value on the parameters
		/// directly instead of going through GetCzgParameterValue as the other checks do.
		/// </summary>
		public bool IsOtherSettingsDefault
		{
			get
			{
				return (!NormalState_Param.Value && SignalType_Param.Value == SignalType.NotSelected);
			}
		}

		/// <summary>
		/// Only the number is tested, so Equipment may still hold an object while EquipmentNumber
		/// is -1; a record that is also default is then dropped on save.
		/// </summary>
		public bool IsSettingsToBeCleared
		{
			get { return (EquipmentNumber == -1); }
		}

		/// <summary>
		/// Clears all 24 flags, NormalState and SignalType and detaches the equipment, which makes
		/// IsSettingsDefault and IsSettingsToBeCleared both true, so the next save skips the
		/// record; ImosNumber and Imos are kept.
		/// </summary>
		public void SetDefault()
		{
			IsU1Max = IsU1Min = IsU2Max = IsU2Min = ManualStart = Is3U0Max = Is3U0Min = IsI2Max = NormalState = false;
			IsI1Max = IsI1Min = IsI2Min = Is3I0Max = Is3I0Min = IsF1Max = IsF1Min = ActuationReturn = SwitchOn = false;
			SwitchPhaseAOn = SwitchPhaseBOn = SwitchPhaseCOn = SwitchOn = SwitchOff = false;
			SwitchPhaseAOff = SwitchPhaseBOff = SwitchPhaseCOff = false;
			SignalType = SignalType.NotSelected;
			Equipment = null;
			EquipmentNumber = -1;
		}

		/// <summary>
		/// Returns a label for the first set flag, checked in the same order as save codes 1 to 24,
		/// so with both IsI1Min and SwitchOn set it gives "I1&lt;"; ActuationReturn and no flag at
		/// all both give an empty string.
		/// </summary>
		public string GetEnabledHdrSettingName()
		{
			if (IsU1Max) return "U1>";
			if (IsU1Min) return "U1<";
			if (IsU2Max) return "U2>";
			if (IsU2Min) return "U2<";
			if (Is3U0Max) return @"3U0>";
			if (Is3U0Min) return @"3U0<";
			if (IsI1Max) return "I1>";
			if (IsI1Min) return "I1<";
			if (IsI2Max) return "I2>";
			if (IsI2Min) return "I2<";
			if (Is3I0Max) return @"3I0>";
			if (Is3I0Min) return @"3I0<";
			if (IsF1Max) return "F1>";
			if (IsF1Min) return "F1<";
			if (ActuationReturn) return string.Empty;
			// Switch and manual-start labels come from resource strings rather than fixed text
			// like the measurement labels above.
			if (SwitchOn) return Resources.EquipmentImosSetting_SwitchOn;
			// The phase variants share one resource string per direction and pass the phase letter
			// as its format argument.
			if (SwitchPhaseAOn) return string.Format(Resources.EquipmentImosSetting_SwitchPhaseOn, 'A');
			if (SwitchPhaseBOn) return string.Format(Resources.EquipmentImosSetting_SwitchPhaseOn, 'B');
			if (SwitchPhaseCOn) return string.Format(Resources.EquipmentImosSetting_SwitchPhaseOn, 'C');
			if (SwitchOff) return Resources.EquipmentImosSetting_SwitchOff;
			if (SwitchPhaseAOff) return string.Format(Resources.EquipmentImosSetting_SwitchPhaseOff, 'A');
			if (SwitchPhaseBOff) return string.Format(Resources.EquipmentImosSetting_SwitchPhaseOff, 'B');
			if (SwitchPhaseCOff) return string.Format(Resources.EquipmentImosSetting_SwitchPhaseOff, 'C');
			if (ManualStart) return Resources.EquipmentImosSetting_ManualStart;
			else
				return string.Empty;
		}
	}

	/// <summary>
	/// Keeps records in list order, which is the order in which save keys are handed out.
	/// </summary>
	[Serializable]
	public class EquipmentImosSettingList : CzgElementListComponent2<EquipmentImosSetting>
	{
		private const string _componentName = "HdrEquipmentImosSettingList";
		public override string ComponentName { get { return _componentName; } }

		public EquipmentImosSettingList(CzgConfig2 owner) : base(owner)
		{
		}

		/// <summary>
		/// Adds to the base list first and then calls RegisterChildEntity, so the record is already
		/// in the list when it is registered.
		/// </summary>
		public void Add(EquipmentImosSetting equipmentImosSetting)
		{
			base.Add(equipmentImosSetting);
			RegisterChildEntity(equipmentImosSetting);
		}

		/// <summary>
		/// Called by the loader so that a load replaces the existing records instead of appending
		/// to them.
		/// </summary>
		public void RemoveAll()
		{
			Clear();
		}
	}

	/// <summary>
	/// Rebuilds the list from a section: CreateElements makes one empty record per stored element,
	/// and LoadElementData fills a record from its numbered parameters.
	/// </summary>
	class EquipmentImosSettingListLoadAlgorithm : CzgElementListComponentLoadAlgorithm2<EquipmentImosSettingList, EquipmentImosSetting>
	{
		protected override void CreateElements(IETALSectionReader componentReader, EquipmentImosSettingList component)
		{
			component.RemoveAll();
			// Each record is created with the list as owner, which the configuration lookup in
			// LoadElementData depends on.
			componentReader.GetElementsCount().Times(() => component.Add(new EquipmentImosSetting(component)));
		}

		protected override void LoadElementData(IETALElementReader elementReader, EquipmentImosSetting element)
		{
			// The owner chain must reach a CzgConfig2, as both the input list and the equipment
			// list are looked up through it.
			CzgConfig2 config = element.GetOwner<CzgConfig2>();
			element.ImosNumber = elementReader.ParameterAsInt(0);
			// Input numbers are matched to Index directly, unlike equipment numbers below, which
			// are offset by one.
			element.Imos = config.Matrix.ImosList.FirstOrDefault(imos => imos.Index == element.ImosNumber);
			element.EquipmentNumber = elementReader.ParameterAsInt(1);
			// A stored 3 matches the entry with Index 2, and a number with no match, such as -1
			// here, leaves Equipment null.
			element.Equipment = config.EquipmentList.FirstOrDefault(e => e.Index + 1 == element.EquipmentNumber);
			// Parameter 2 holds one trigger code: each of 1 to 24 sets one flag, and any other
			// value, 0 included, sets none; as the record starts with every flag false, at most
			// one flag is true after loading.
			switch (elementReader.ParameterAsInt(2))
			{
				case 1:
					element.IsU1Max = true;
					break;
				case 2:
					element.IsU1Min = true;
					break;
				case 3:
					element.IsU2Max = true;
					break;
				case 4:
					element.IsU2Min = true;
					break;
				case 5:
					element.Is3U0Max = true;
					break;
				case 6:
					element.Is3U0Min = true;
					break;
				case 7:
					element.IsI1Max = true;
					break;
				case 8:
					element.IsI1Min = true;
					break;
				case 9:
					element.IsI2Max = true;
					break;
				case 10:
					element.IsI2Min = true;
					break;
				case 11:
					element.Is3I0Max = true;
					break;
				case 12:
					element.Is3I0Min = true;
					break;
				case 13:
					element.IsF1Max = true;
					break;
				case 14:
					element.IsF1Min = true;
					break;
				case 15:
					element.ActuationReturn = true;
					break;
				case 16:
					element.SwitchOn = true;
					break;
				case 17:
					element.SwitchPhaseAOn = true;
					break;
				case 18:
					element.SwitchPhaseBOn = true;
					break;
				case 19:
					element.SwitchPhaseCOn = true;
					break;
				case 20:
					element.SwitchOff = true;
					break;
				case 21:
					element.SwitchPhaseAOff = true;
					break;
				case 22:
					element.SwitchPhaseBOff = true;
					break;
				case 23:
					element.SwitchPhaseCOff = true;
					break;
				case 24:
					element.ManualStart = true;
					break;
			}
			// Parameter 3 is read with false as its default, and parameter 4 is cast to SignalType
			// without a range check, so an unknown number loads as an enum value with no named
			// member.
			element.NormalState = elementReader.ParameterAsBool(3, false);
			element.SignalType = (SignalType)elementReader.ParameterAsInt(4);
		}
	}

	/// <summary>
	/// Writes each kept record as five numbered parameters under a key from GetElementKey, in the
	/// same order and meaning that the loader reads them.
	/// </summary>
	class EquipmentImosSettingListSaveAlgorithm : CzgElementListComponentSaveAlgorithm<
		EquipmentImosSettingList, EquipmentImosSetting>
	{
		/// <summary>
		/// The key is the one-based position among written records only, so with records
		/// [skipped, set, set] the keys are 0, 1 and 2; a skipped record gets key 0.
		/// </summary>
		protected override string GetElementKey(EquipmentImosSetting element)
		{
			// The filter must match the skip test in SaveElementData exactly, or keys among
			// written records would skip or repeat numbers.
			return (element.Owner.Where(x => !(x.IsSettingsDefault && x.IsSettingsToBeCleared)).ToList().IndexOf(element) + 1).ToString(CultureInfo.InvariantCulture);
		}

		protected override void SaveElementData(IETALElementWriter elementWriter, EquipmentImosSetting element)
		{
			// A default record is still written if it has an equipment number other than -1, and
			// so is any record with a flag, NormalState or a signal type set.
			if (element.IsSettingsDefault && element.IsSettingsToBeCleared) return;
			// Parameter 0 uses the same numbering that the loader matches against Index, so a
			// resolved input reloads to the same input.
			elementWriter.DocumentWriter.WriteElementParameter(elementWriter.SectionName,
				elementWriter.ElementKey, 0, element.Imos != null ? element.Imos.Index : element.ImosNumber);
			// EquipmentNumber is written as it stands, not derived from Equipment, keeping the
			// one-based value the loader matches on.
			elementWriter.DocumentWriter.WriteElementParameter(elementWriter.SectionName,
				elementWriter.ElementKey, 1, element.EquipmentNumber);
			// Mirrors the loader's switch: only the first set flag in this order is written, as a
			// code from 1 to 24, so with IsU2Max and ManualStart both set the file holds 3 and
			// ManualStart is gone after reload; no flag writes 0.
			if (element.IsU1Max) elementWriter.DocumentWriter.WriteElementParameter(elementWriter.SectionName,
				elementWriter.ElementKey, 2, 1);
			else if (element.IsU1Min) elementWriter.DocumentWriter.WriteElementParameter(elementWriter.SectionName,
				elementWriter.ElementKey, 2, 2);
			else if (element.IsU2Max) elementWriter.DocumentWriter.WriteElementParameter(elementWriter.SectionName,
				elementWriter.ElementKey, 2, 3);
			else if (element.IsU2Min) elementWriter.DocumentWriter.WriteElementParameter(elementWriter.SectionName,
				elementWriter.ElementKey, 2, 4);
			else if (element.Is3U0Max) elementWriter.DocumentWriter.WriteElementParameter(elementWriter.SectionName,
				elementWriter.ElementKey, 2, 5);
			else if (element.Is3U0Min) elementWriter.DocumentWriter.WriteElementParameter(elementWriter.SectionName,
				elementWriter.ElementKey, 2, 6);
			else if (element.IsI1Max) elementWriter.DocumentWriter.WriteElementParameter(elementWriter.SectionName,
				elementWriter.ElementKey, 2, 7);
			else if (element.IsI1Min) elementWriter.DocumentWriter.WriteElementParameter(elementWriter.SectionName,
				elementWriter.ElementKey, 2, 8);
			else if (element.IsI2Max) elementWriter.DocumentWriter.WriteElementParameter(elementWriter.SectionName,
				elementWriter.ElementKey, 2, 9);
			else if (element.IsI2Min) elementWriter.DocumentWriter.WriteElementParameter(elementWriter.SectionName,
				elementWriter.ElementKey, 2, 10);
			else if (element.Is3I0Max) elementWriter.DocumentWriter.WriteElementParameter(elementWriter.SectionName,
				elementWriter.ElementKey, 2, 11);
			else if (element.Is3I0Min) elementWriter.DocumentWriter.WriteElementParameter(elementWriter.SectionName,
				elementWriter.ElementKey, 2, 12);
			else if (element.IsF1Max) elementWriter.DocumentWriter.WriteElementParameter(elementWriter.SectionName,
				elementWriter.ElementKey, 2, 13);
			else if (element.IsF1Min) elementWriter.DocumentWriter.WriteElementParameter(elementWriter.SectionName,
				elementWriter.ElementKey, 2, 14);
			else if (element.ActuationReturn) elementWriter.DocumentWriter.WriteElementParameter(elementWriter.SectionName,
				elementWriter.ElementKey, 2, 15);
			else if (element.SwitchOn) elementWriter.DocumentWriter.WriteElementParameter(elementWriter.SectionName,
				elementWriter.ElementKey, 2, 16);
			else if (element.SwitchPhaseAOn) elementWriter.DocumentWriter.WriteElementParameter(elementWriter.SectionName,
				elementWriter.ElementKey, 2, 17);
			else if (element.SwitchPhaseBOn) elementWriter.DocumentWriter.WriteElementParameter(elementWriter.SectionName,
				elementWriter.ElementKey, 2, 18);
			else if (element.SwitchPhaseCOn) elementWriter.DocumentWriter.WriteElementParameter(elementWriter.SectionName,
				elementWriter.ElementKey, 2, 19);
			else if (element.SwitchOff) elementWriter.DocumentWriter.WriteElementParameter(elementWriter.SectionName,
				elementWriter.ElementKey, 2, 20);
			else if (element.SwitchPhaseAOff) elementWriter.DocumentWriter.WriteElementParameter(elementWriter.SectionName,
				elementWriter.ElementKey, 2, 21);
			else if (element.SwitchPhaseBOff) elementWriter.DocumentWriter.WriteElementParameter(elementWriter.SectionName,
				elementWriter.ElementKey, 2, 22);
			else if (element.SwitchPhaseCOff) elementWriter.DocumentWriter.WriteElementParameter(elementWriter.SectionName,
				elementWriter.ElementKey, 2, 23);
			else if (element.ManualStart) elementWriter.DocumentWriter.WriteElementParameter(elementWriter.SectionName,
				elementWriter.ElementKey, 2, 24);
			else elementWriter.DocumentWriter.WriteElementParameter(elementWriter.SectionName,
				elementWriter.ElementKey, 2, 0);
			// NormalState is written as 1 or 0 and SignalType as its underlying int, matching
			// parameters 3 and 4 in the loader.
			elementWriter.DocumentWriter.WriteElementParameter(elementWriter.SectionName,
				elementWriter.ElementKey, 3, element.NormalState ? 1 : 0);
			elementWriter.DocumentWriter.WriteElementParameter(elementWriter.SectionName,
				elementWriter.ElementKey, 4, (int)element.SignalType);
		}
	}
	/// <summary>
	/// Two records are equal when both are null or their ImosNumber values match, whatever their
	/// flags, equipment or Imos, so records for the same input number merge into one in sets or
	/// Distinct.
	/// </summary>
	public class EquipmentImosSettingsComparer : IEqualityComparer<EquipmentImosSetting>
	{
		public bool Equals(EquipmentImosSetting equipmentImosSetting1, EquipmentImosSetting equipmentImosSetting2)
		{
			if (equipmentImosSetting2 == null && equipmentImosSetting1 == null)
				return true;
			if (equipmentImosSetting1 == null || equipmentImosSetting2 == null)
				return false;
			if (equipmentImosSetting1.ImosNumber == equipmentImosSetting2.ImosNumber)
				return true;
			return false;
		}

		public int GetHashCode(EquipmentImosSetting equipmentImosSetting)
		{
			// The hash uses the same single field as Equals, so equal records land in the same
			// bucket; all records still at -1 compare equal.
			return equipmentImosSetting.ImosNumber.GetHashCode();
		}
	}
}
