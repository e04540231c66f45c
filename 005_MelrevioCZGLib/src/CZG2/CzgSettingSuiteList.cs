/*
 * Keeps the ordered list of setting groups for a configuration, together with the settings shared
 * by all groups: whether a common matrix is used, whether a password is needed to switch groups,
 * the switch-source mode, three decoder signals and the active group index. The Count setter adds
 * or removes groups. While shrinking, it releases the source or decoder signals that point at
 * groups being removed. CopySettings copies individual per-group values from one group to another
 * across protects, the input matrix, calculated measurings and logic elements. Adding, removing
 * and renaming groups, and changing the active group, are reported through events.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.Logic;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.CZG2.Measurings;
using Melrevio.CZGLib.CZG2.Protects;
using Melrevio.CZGLib.LZG2;
using Melrevio.CZGLib.Properties;

namespace Melrevio.CZGLib.CZG2
{
    #region CZGSettingSuiteList
    [Serializable]
    public class CZGSettingSuiteList: CzgElementListComponent2<CZGSettingSuite>
    {
        /// <summary>
        /// Component name used below the version threshold in ComponentName; _ComponentName4507 is
        /// used at or above it.
        /// </summary>
        public const string _ComponentName = "ListUstUser";
        public const string _ComponentName4507 = "GroupsSettings";
        public const string GroupsSettingsParametersSectionName = "GroupsSettingsParameters";
        public const string CommonOffMatrix = "CommonOffMatrix";

        public CZGParameter<Boolean> CommonMatrixForAllSettingGroups_Param;
		public CZGParameter<Boolean> ShouldPasswordRequestSwitchGroup_Param;
		public CZGParameter<CzgSwitchGroupSourceMode> SwitchGroupSource_Param;
		public CZGParameter<CzgImos2> DecoderSignal1_Param;
        public CZGParameter<CzgImos2> DecoderSignal2_Param;
        public CZGParameter<CzgImos2> DecoderSignal3_Param;
        
        public CZGParameter<Int32> ActiveSettingsIndex_Param;

        public override string ComponentName => Owner.CzgVersion >= "4.5.0.7" ? _ComponentName4507 : _ComponentName;

        #region CZGSETTINGSUITELIST
        
        public CZGSettingSuiteList(CzgConfig2 owner)
            : base(owner)
        {
            // All parameters are created before the Count assignment below, because the Count
            // setter reads ActiveSettingsIndex and SwitchGroupSource.
            ActiveSettingsIndex_Param = CreateCzgParameter(0);
            SwitchGroupSource_Param = this.CreateCzgParameter(CzgSwitchGroupSourceMode.Imos);
            DecoderSignal1_Param = this.CreateCzgParameter<CzgImos2>();
            DecoderSignal2_Param = this.CreateCzgParameter<CzgImos2>();
            DecoderSignal3_Param = this.CreateCzgParameter<CzgImos2>();
            CommonMatrixForAllSettingGroups_Param = this.CreateCzgParameter(true);
            ShouldPasswordRequestSwitchGroup_Param = this.CreateCzgParameter(true);
            // Goes through the Count setter, so a new configuration at or above this LZG version
            // starts with one named group added via Add.
            if (Owner.LZGConfig.LZGVersion >= "4.1.0.7") Count = 1;

            // Built after the three decoder parameters exist; the order matches DecoderSignal1 to
            // DecoderSignal3.
            GetDecoderSignal_ParamList = new List<CZGParameter<CzgImos2>>
            {
                DecoderSignal1_Param,
                DecoderSignal2_Param,
                DecoderSignal3_Param
            };
        }
        public void Add(CZGSettingSuite item)
        {
            if (item == null) throw new ArgumentNullException("item");
            base.Add(item);
            // SettingAdded is raised only after the base list already holds the item.
            OnSettingAdded(item);
        }

        public void Remove(CZGSettingSuite item)
        {
            base.Remove(item);
            // SettingRemoved is raised even if the item was not in the list.
            OnSettingRemoved(item);
        }

        public void RemoveRange(IEnumerable<CZGSettingSuite> items)
        {
            // The items are copied into a list first, so the predicate sees a fixed set; a single
            // SettingRemoved follows, carrying the first item, or null when items is empty.
            RemoveAll(items.ToList().Contains);
            OnSettingRemoved(items.FirstOrDefault());
        }

        public void CopySettings(CopyingFlags flags, int _from, int _to)
        {
            // Out-of-range indexes return silently without copying anything; the bounds come from
            // the configuration's setting suite list.
            if (!(_from < Owner.SettingSuiteList.Count && 
                _to < Owner.SettingSuiteList.Count && 
                _from >= 0) ||
                _to < 0)
            {
                return;
            }

            // Each flag is tested independently, so any combination is allowed; the copies run in
            // the order protects, input matrix, calculated measurings, logic.
            if ((flags & CopyingFlags.Protects) != 0)
                CopyProtectsSettings(Owner, _from, _to);

            if ((flags & CopyingFlags.InputMatrix) != 0)
                CopyInputMatrixSettings(Owner, _from, _to);

            if ((flags & CopyingFlags.CalcMeasSettings) != 0)
                CopyCalcMeasSettings(Owner, _from, _to);

            if ((flags & CopyingFlags.LogicSettings) != 0)
                CopyLogicSettings(Owner, _from, _to);

        }

        private static void CopyProtectsSettings(CzgConfig2 config, int _from, int _to)
        {
            foreach (CzgProtect2 protect in config.ProtectList)
            {
                foreach (var protectSetting in protect.Settings)
                {
                    // Only parameters kept per group are copied; shared values are the same in
                    // every group and are skipped.
                    if (!protectSetting.Value_Param.IsIndividual)
                    {
                        continue;
                    }

                    double value = protectSetting.Value_Param.GetValue(_from);
                    protectSetting.SetNewValueParam(_to, value);
                }

                // The enable flag is copied separately from the settings, and again only when it
                // is per group.
                if (protect.ProtectEnabled_Param.IsIndividual)
                {
                    protect.ProtectEnabled_Param.SetValue(_to,
                    protect.ProtectEnabled_Param.GetValue(_from), true);
                }
            }
        }

        private static void CopyInputMatrixSettings(CzgConfig2 config, int _from, int _to)
        {
            config.Matrix.CopyMatrixSettings(_from, _to);
        }

        private static void CopyCalcMeasSettings(CzgConfig2 config, int _from, int _to)
        {
            foreach (CalculatedMeasuringSetting calcMeasSetting in config.CalculatedMeasuringSettingList)
            {
                if (!calcMeasSetting.Value_Param.IsIndividual)
                {
                    continue;
                }

                double value = calcMeasSetting.Value_Param.GetValue(_from);

                calcMeasSetting.Value_Param.SetValue(_to, value, true);
            }
        }

        private static void CopyLogicSettings(CzgConfig2 config, int _from, int _to)
        {
            if (config == null) return;
            // Iterates a snapshot of the element list.
            foreach (CzgLogicElement2 logicElement in config.LogicElements.ToList())
            {
                foreach (CZGParameter<double> settingValue_Param in logicElement.SettingValue_Params)
                {
                    if (!settingValue_Param.IsIndividual)
                    {
                        continue;
                    }

                    double value = settingValue_Param.GetValue(_from);
                    settingValue_Param.SetValue(_to, value, true);
                }

                ChRom chRom = logicElement as ChRom;

                // For ChRom elements, the dead levels parameter is also copied when it is per
                // group.
                if (chRom != null && chRom.DeadLevels_Param.IsIndividual)
                    chRom.DeadLevels_Param.SetValue(_to, chRom.DeadLevels_Param.GetValue(_from), true);
            }
        }

        /// <summary>
        /// true, если есть совпадения
        /// </summary>
        public bool CheckReservedImosName(CzgImos2 imos)
        {
            // True in two cases. In Imos mode, some group's SourceSignalIndex equals imos.Index.
            // In DecoderSignal mode, imos is one of the three decoder signals. A null imos, or any
            // other mode, gives false.
            return !(imos == null || SwitchGroupSource != CzgSwitchGroupSourceMode.Imos ||
                   ! this.Any(s => s.SourceSignalIndex == imos.Index)) || 
                   imos != null && SwitchGroupSource == CzgSwitchGroupSourceMode.DecoderSignal &&
                   (DecoderSignal1 == imos || DecoderSignal2 == imos || DecoderSignal3 == imos);
        }
        
        #endregion

        #region PROPERTIES

        public new int Count
        {
            get
            {
                return base.Count;
            }

            set
            {
                // Values outside 1 to Features.MaxGroupsCount are ignored without error.
                if (Count == value) return;
                if (!(value >= 1 && value <= Features.MaxGroupsCount)) return;
                // The active index is reset first, so ActiveSettings never points past the
                // shortened list.
                if (ActiveSettingsIndex >= value) ActiveSettingsIndex = 0;

                // Removes from the end. In Imos mode, going from 3 to 1 clears the IMOS of group 3
                // and removes it, then clears the IMOS of groups 2 and 1 and removes group 2. In
                // decoder mode, last indexes 1, 2 and 4 clear DecoderSignal1, 2 and 3 in turn.
                while (Count > value)
                {
                    switch (SwitchGroupSource)
                    {
                        case CzgSwitchGroupSourceMode.DecoderSignal:
                            switch(Count - 1)
                            {
                                case 1: DecoderSignal1 = null; break;
                                case 2: DecoderSignal2 = null; break;
                                case 4: DecoderSignal3 = null; break;
                            }
                            break;
                        case CzgSwitchGroupSourceMode.Imos:
                            this[Count - 1].SourceSignalImos = null;
                            if (Count == 2) this[0].SourceSignalImos = null;
                            break;
                    }
                    Remove(this[Count - 1]);
                }
                while (Count < value)
                {
					// When growing past eight groups in decoder mode, all three decoder signals
					// are cleared before the ninth group is added.
					if (Count == 8 && SwitchGroupSource == CzgSwitchGroupSourceMode.DecoderSignal)
					{
						CzgImos2 imos = null;
						DecoderSignal3 = null;
						DecoderSignal1 = DecoderSignal2 = imos;
					}

					// Each new group is named with its 1-based position; the group added at index
					// 2 is numbered 3.
					var item = new CZGSettingSuite
					{
						Name = String.Format(CultureInfo.CurrentCulture, Resources.CZGSettingSuiteList_SettingGroup, Count + 1)
					};
					Add(item);
                }
            }
        }

        public bool CommonMatrixForAllSettingGroups
        {
            get
            {
                return GetCzgParameterValue(CommonMatrixForAllSettingGroups_Param);
            }
            set
            {
                // The early return on an unchanged value keeps the matrix from subscribing or
                // unsubscribing twice.
                if (CommonMatrixForAllSettingGroups_Param.Value == value) return;

                SetCzgParameterValue(CommonMatrixForAllSettingGroups_Param, value);
                // Matrix subscriptions change only at or above the version threshold and when a
                // matrix exists: a common matrix unsubscribes values, and per-group matrices
                // subscribe them.
                if ((Owner.CzgVersion >= "4.5.0.7") && (Owner.Matrix != null))
                {
                    if (CommonMatrixForAllSettingGroups_Param.Value)
                        Owner.Matrix.UnsubscribeValues();
                    else
                        Owner.Matrix.SubscribeValues();
                }
            }
        }

	    public bool ShouldPasswordRequestSwitchGroup
	    {
		    get
		    {
			    return GetCzgParameterValue(ShouldPasswordRequestSwitchGroup_Param);
		    }
		    set
		    {
			    SetCzgParameterValue(ShouldPasswordRequestSwitchGroup_Param, value);
		    }
	    }

	    /// <summary>
	    /// A plain store: no signals are released when the mode changes; SourceSignalIndex,
	    /// CheckReservedImosName and the Count setter read it.
	    /// </summary>
	    public CzgSwitchGroupSourceMode SwitchGroupSource 
		{ 
			get
			{
                return GetCzgParameterValue(SwitchGroupSource_Param);
			}
			set
			{
                SetCzgParameterValue(SwitchGroupSource_Param, value);
			}
		}
        public CzgImos2 DecoderSignal1 
		{ 
			get
			{
                return GetCzgParameterValue(DecoderSignal1_Param);
			}
			set
			{
				// The outgoing signal gets its earlier name back, the same way as in the group's
				// IMOS setter, and the new one is then renamed with decoder number 1.
				if (DecoderSignal1_Param.Value == value) return;

                if (DecoderSignal1_Param.Value?.DiscreteSignal is CzgReceptCircuitDiscreteSignal)
                {
                    ((CzgReceptCircuitDiscreteSignal)DecoderSignal1_Param.Value.DiscreteSignal).ReceptCircuit.Name =
                            ((CzgReceptCircuitDiscreteSignal)DecoderSignal1_Param.Value.DiscreteSignal).ReceptCircuit.OldName ?? string.Empty;
                }

                if (DecoderSignal1_Param.Value?.DiscreteSignal is CzgLogicalDiscreteSignal)
                    DecoderSignal1_Param.Value.Name = DecoderSignal1_Param.Value.OldName;

                SetCzgParameterValue(DecoderSignal1_Param, value);
                ChangeImosName(value, 1);

			}
		}
		public CzgImos2 DecoderSignal2 
		{ 
			get
			{
                return GetCzgParameterValue(DecoderSignal2_Param);
			}
			set
			{
				// Same sequence as DecoderSignal1, with decoder number 2.
				if (DecoderSignal2_Param.Value == value) return;

                if (DecoderSignal2_Param.Value?.DiscreteSignal is CzgReceptCircuitDiscreteSignal)
                {
                    ((CzgReceptCircuitDiscreteSignal)DecoderSignal2_Param.Value.DiscreteSignal).ReceptCircuit.Name =
                            ((CzgReceptCircuitDiscreteSignal)DecoderSignal2_Param.Value.DiscreteSignal).ReceptCircuit.OldName ?? string.Empty;
                }
                if (DecoderSignal2_Param.Value?.DiscreteSignal is CzgLogicalDiscreteSignal)
                    DecoderSignal2_Param.Value.Name = DecoderSignal2_Param.Value.OldName;
                SetCzgParameterValue(DecoderSignal2_Param, value);
                ChangeImosName(value, 2);
			}
		}
		public CzgImos2 DecoderSignal3 
		{ 
			get
			{
                return GetCzgParameterValue(DecoderSignal3_Param);
			}
			set
			{
				// Same sequence as DecoderSignal1, with decoder number 3.
				if (DecoderSignal3_Param.Value == value) return;

                if (DecoderSignal3_Param.Value?.DiscreteSignal is CzgReceptCircuitDiscreteSignal)
                {
                    ((CzgReceptCircuitDiscreteSignal)DecoderSignal3_Param.Value.DiscreteSignal).ReceptCircuit.Name =
                            ((CzgReceptCircuitDiscreteSignal)DecoderSignal3_Param.Value.DiscreteSignal).ReceptCircuit.OldName?? string.Empty;
                }
                if (DecoderSignal3_Param.Value?.DiscreteSignal is CzgLogicalDiscreteSignal)
                    DecoderSignal3_Param.Value.Name = DecoderSignal3_Param.Value.OldName;
                SetCzgParameterValue(DecoderSignal3_Param, value);
                ChangeImosName(value, 3);
			}
		}

        /// <summary>
        /// A new list is built on each call and may contain nulls for unset decoder signals.
        /// </summary>
        public List<CzgImos2> GetDecoderSignalList
        {
            get
            {
                return new List<CzgImos2>
                {
                    DecoderSignal1,
                    DecoderSignal2,
                    DecoderSignal3,
                };
            }
        }
	
        public List<CZGParameter<CzgImos2>> GetDecoderSignal_ParamList { get; private set; }
	
	    private static void ChangeImosName(CzgImos2 imos, int decoderIndex)
		{
			// A null signal keeps nothing to rename; the name is the resource text followed by the
			// decoder number, applied to the receptor circuit when there is one.
			if (imos == null) return;
			string imosName = Resources.SettingSuiteList_DecoderSignal + decoderIndex;

			if (imos.DiscreteSignal is CzgReceptCircuitDiscreteSignal)
				((CzgReceptCircuitDiscreteSignal)imos.DiscreteSignal).ReceptCircuit.Name = imosName;
			else 
				imos.Name = imosName;
		}

        public Int32 ActiveSettingsIndex
        {
            get
            {
                return GetCzgParameterValue(ActiveSettingsIndex_Param);
            }
            set
            {
                // The event fires only on a real change; the value itself is not checked against
                // Count.
                if (ActiveSettingsIndex_Param.Value == value) return;

                SetCzgParameterValue(ActiveSettingsIndex_Param, value);
                OnActiveSettingGroupChanged();
            }
        }

        #endregion

		/// <summary>
		/// The event's backing field is not serialized, so subscribers are not stored with the
		/// list.
		/// </summary>
		[field: NonSerialized]
        public event EventHandler ActiveSettingGroupChanged;
        public void OnActiveSettingGroupChanged()
        {
            if (ActiveSettingGroupChanged != null) ActiveSettingGroupChanged(this, EventArgs.Empty);
        }

        public CZGSettingSuite ActiveSettings
        {
            get
            {
                // Depends on ActiveSettingsIndex being within the list, which the Count setter
                // keeps when shrinking.
                return this[ActiveSettingsIndex];
            }
        }

        [field: NonSerialized]
        public event EventHandler<CzgElementEventArgs<CZGSettingSuite>> SettingAdded;
        private void OnSettingAdded(CZGSettingSuite settings)
        {
            if (SettingAdded != null) SettingAdded(this, new CzgElementEventArgs<CZGSettingSuite>(settings));
        }

        [field: NonSerialized]
        public event EventHandler<CzgElementEventArgs<CZGSettingSuite>> SettingRemoved;
        private void OnSettingRemoved(CZGSettingSuite settings)
        {
            if (SettingRemoved != null) SettingRemoved(this, new CzgElementEventArgs<CZGSettingSuite>(settings));
        }

        [field: NonSerialized]
        public event EventHandler<CzgElementEventArgs<CZGSettingSuite>> SettingChanged;
        /// <summary>
        /// Public because CZGSettingSuite.Name calls it on its owner after a rename.
        /// </summary>
        public void OnSettingChanged(CZGSettingSuite settings)
        {
            if (SettingChanged != null) SettingChanged(this, new CzgElementEventArgs<CZGSettingSuite>(settings));
        }
    }
    #endregion
}
