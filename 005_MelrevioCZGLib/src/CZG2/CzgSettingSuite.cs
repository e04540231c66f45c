/*
 * Holds one setting group, with a localized name, an active-group signal and the electronic key or
 * IMOS signal that selects the group. Assigning a source signal first restores the previous
 * signal's old name, state or descriptions, then gives the new signal this group's name. The
 * source actually in use is chosen by the owning list's switch-source mode. Changes to Name are
 * reported to the owning list.
 */
using System;
using System.Linq;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.ElectronicKeys;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.LZG2;
using Melrevio.CZGLib.Properties;


namespace Melrevio.CZGLib.CZG2
{
    #region CZGSettingSuite
    [Serializable]
    public partial class CZGSettingSuite: CZGElement<CZGSettingSuiteList>
    {
        public LangStringParameter LangName_Param;
        public CZGParameter<ElectronicKey> SourceSignalEck_Param;
        public CZGParameter<CzgImos2> SourceSignalImos_Param;

        public ICzgParameter<CzgImos2> IMOSActivating_Param { get; private set; }
        public CzgImos2 IMOSActivating 
		{
			get
			{
				return GetCzgParameterValue(IMOSActivating_Param);
			}
			set
			{
				SetCzgParameterValue(IMOSActivating_Param, value);
			}
		}

        #region CZGSETTINGSUITE

        /// <summary>
        /// Every parameter is created empty here; the owning list sets Name after construction.
        /// </summary>
        public CZGSettingSuite()
        {
            IMOSActivating_Param = CreateCzgParameter<CzgImos2>();
            LangName_Param = CreateLangStringParameter("", "", "", null);
            SourceSignalEck_Param = CreateCzgParameter<ElectronicKey>();
            SourceSignalImos_Param = CreateCzgParameter<CzgImos2>();
        }
        #endregion

        #region Свойства

        /// <summary>
        /// Reports to the owning list only when attached; a group that is not yet in a list changes
        /// silently.
        /// </summary>
        public String Name
        {
            get
            {
                return GetCzgParameterValue(LangName_Param);
            }
            set
            {
                SetCzgParameterValue(LangName_Param, value);
                if (Owner != null)
                    Owner.OnSettingChanged(this);
            }
        }

        /// <summary>
        /// Reads the default value of the MaxGroupsSettingsName enum limit from the grandparent
        /// configuration, and gives 23 when this group is detached or that limit is missing or of
        /// another type.
        /// </summary>
        public Int32 MaxGroupsSettingsNameLength
        {
            get
            {
                if (Owner != null && Owner.Owner != null)
                {
                    var limit = Owner.Owner.LZGConfig.LimitsList["MaxGroupsSettingsName"] as LzgLimitEnum;

                    if (limit != null)
                        return Int32.Parse(limit.DefaultValue);
                }
                return 23;
            }
        }

        /// <summary>
        /// Gives -1 when the mode is neither ECK nor Imos, or when the signal for the current mode
        /// is unset; a group in ECK mode ignores its IMOS signal.
        /// </summary>
        public Int32 SourceSignalIndex
        {
            get
            {
                if (Owner.SwitchGroupSource == CzgSwitchGroupSourceMode.ECK)
                {
                    return SourceSignalEck != null ? SourceSignalEck.Index : -1;
                }
                else
                    if (Owner.SwitchGroupSource == CzgSwitchGroupSourceMode.Imos)
                    {
                        return SourceSignalImos != null ? SourceSignalImos.Index : -1;
                    }
                    else 
                        return -1;
            }
        }
        public ElectronicKey SourceSignalEck
        {
            get
            {
                return this.GetCzgParameterValue(SourceSignalEck_Param);
            }
            set
            {
                // Reassigning the same key returns early, so the restore and setup below never run
                // against the key itself.
                if (SourceSignalEck_Param.Value == value) return;

                if (SourceSignalEck != null)
                {
                    // Gives the outgoing key back its previous state and blank descriptions before
                    // it is released.
                    SourceSignalEck.State = SourceSignalEck.State_Param.OldValue;
                    SourceSignalEck.DescActive = SourceSignalEck.DescPassive = String.Empty;
                }

                SetCzgParameterValue(SourceSignalEck_Param, value);

                if (value == null) return;
                SourceSignalEck.Name = Name;
                // The key is switched on only when this group is the owner's active group.
                SourceSignalEck.State = Owner.ActiveSettingsIndex == Index;
                SourceSignalEck.DescActive = Resources.CZGSettingSuite_ReservedECUDescPassive;
                SourceSignalEck.DescPassive = Resources.CZGSettingSuite_ReservedECUDescActive;

                // The circuit settings are forced so the key drives the group directly: not
                // inverted, inversion disabled, no value on deactivate, and activated.
                if (SourceSignalEck.Circuit != null)
                {
                    SourceSignalEck.Circuit.Inverse = false;
                    SourceSignalEck.Circuit.EnableInverse = false;
                    SourceSignalEck.Circuit.ValueOnDeactivate = false;
                    SourceSignalEck.Circuit.Activated = true;
                }
            }
        }
        public CzgImos2 SourceSignalImos
        {
            get
            {
                return GetCzgParameterValue(SourceSignalImos_Param);
            }
            set
            {

                if (SourceSignalImos_Param.Value == value) return;

                // Restores the outgoing signal's earlier name: a receptor circuit gets its
                // OldName, or empty when that is null, and a logical signal gets its own OldName.
                if (SourceSignalImos_Param.Value?.DiscreteSignal is CzgReceptCircuitDiscreteSignal)
                {
                    ((CzgReceptCircuitDiscreteSignal)SourceSignalImos_Param.Value.DiscreteSignal).ReceptCircuit.Name =
                            ((CzgReceptCircuitDiscreteSignal)SourceSignalImos_Param.Value.DiscreteSignal).ReceptCircuit.OldName ?? string.Empty;
                }

                if (SourceSignalImos_Param.Value?.DiscreteSignal is CzgLogicalDiscreteSignal)
                    SourceSignalImos_Param.Value.Name = SourceSignalImos_Param.Value.OldName;

                SetCzgParameterValue(SourceSignalImos_Param, value);

                if (value == null) return;

                var config = OwnerHelper.GetOwner<CzgConfig2>(Owner);
                // Any matrix IMOS that already bears this group's name has ClearReceptCircuit
                // called before the new signal takes that name.
                var signal = config.Matrix.ImosList.FirstOrDefault(i => i.Name == Name);
                if (signal != null)
                    signal.ClearReceptCircuit();

                var dIocSignal = SourceSignalImos.DiscreteSignal as CzgReceptCircuitDiscreteSignal;
                // For a receptor circuit signal the circuit is renamed; otherwise the IMOS itself
                // is renamed.
                if (dIocSignal != null)
                    dIocSignal.ReceptCircuit.Name = Name;
                else
                    SourceSignalImos.Name = Name;

            }
        }

        public Int32 ElectronicKeySettingIndex { get; set; }
        #endregion
    }
    #endregion
}
