/*
 * Wraps an LzgProtect2 template as a configurable protect inside a CZG configuration. The
 * constructor builds every child list from the template and seeds the names and descriptions from
 * the template's client and full names. It also orders the settings by the template's DisplayOrder
 * so they can be looked up by display index. Version-dependent members read the owning config
 * through Owner.Owner each time they are called. SetPropertiesProtect copies user state from
 * another protect by position, so both protects need matching child-list layouts.
 * InitializeSampleGenerationRule only takes effect once the protect has an owning list and config.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG.Protects;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.LZG2.Protects;

namespace Melrevio.CZGLib.CZG2.Protects
{
    [Serializable]
    public class CzgProtect2 : CZGElement<CzgProtectsList2>, ICzgProtect
    {
        #region Fields
        /// <summary>
        /// Built once in the constructor, after Settings is filled; it backs
        /// GetSettingByDisplayIndex and GetDisplayIndexOf and is not rebuilt if Settings changes
        /// later.
        /// </summary>
        private readonly List<CzgProtectSetting2> _protectSettingsByDisplayOrder;
        private LzgSampleGenerationRule _sampleGenerationRule;
        public CZGVersion Version;
        #endregion

        #region Protected Methods
        /// <summary>
        /// Runs the base handling first, then lets the owning list react to the rename; nothing is
        /// forwarded while the protect has no owner.
        /// </summary>
        protected override void OnNameChanged()
        {
            base.OnNameChanged();
            
            if (Owner != null)
                Owner.OnProtectNameChanged(this);
        }
        #endregion

        private bool Version4508
        {
            get
            {
                var czgConfig = OwnerHelper.GetOwner<CzgConfig2>(this);
                if (czgConfig?.CzgVersion != null)
                    return czgConfig.CzgVersion >= (CZGVersion)"4.5.0.8";

                return LzgProtect?.Owner?.Owner?.LZGVersion >= (CZGVersion)"4.1.0.8";
            }
        }

        public LangStringParameter Name_Param { get; set; }

        /// <summary>
        /// In the newer versions the name is the English text, and assigning it writes the same
        /// text into all three languages; otherwise the generic parameter accessors are used.
        /// </summary>
        public string Name
        {
            get => Version4508 ? Name_Param.En : GetCzgParameterValue(Name_Param);
            set
            {
                if (Version4508)
                    Name_Param.Ru = Name_Param.En = Name_Param.Es = value;
                else
                    SetCzgParameterValue(Name_Param, value);
            }
        }

        #region CZG parameters
        public ICzgParameter<CzgIndicationBlockCircuit> WorkStateIndicationLed_Param { get; private set; }

        public CzgIndicationBlockCircuit WorkStateIndicationLED
        {
            get => GetCzgParameterValue(WorkStateIndicationLed_Param);
            set => SetCzgParameterValue(WorkStateIndicationLed_Param, value);
        }

        public string FSLabel
        {
            get
            {
                if (Owner?.Owner != null && Owner.Owner.CzgVersion >= "4.1.1.0")
                {
                    return Regex.Replace(Name, @"(\s|\.)+", " ").Trim().Replace(' ', '_');
                }
                else 
                {
                    return LzgProtect.ProtectObject != null 
                        ? LzgProtect.ProtectObject.Code + LzgProtect.Code 
                        : string.Empty;
                }
            }
        }

        /// <summary>
        /// Same rule as FSLabel, applied to the Russian name text instead of Name.
        /// </summary>
        public string FSLabelRu
        {
            get
            {
                if (Owner?.Owner != null && Owner.Owner.CzgVersion >= "4.1.1.0")
                {
                    return Regex.Replace(Name_Param.Ru, @"(\s|\.)+", " ").Trim().Replace(' ', '_');
                }
                else 
                {
                    return LzgProtect.ProtectObject != null 
                        ? LzgProtect.ProtectObject.Code + LzgProtect.Code 
                        : string.Empty;
                }
            }
        }

        /// <summary>
        /// Same rule as FSLabel, applied to the English name text.
        /// </summary>
        public string FSLabelEn
        {
            get
            {
                if (Owner?.Owner != null && Owner.Owner.CzgVersion >= "4.1.1.0")
                {
                    return Regex.Replace(Name_Param.En, @"(\s|\.)+", " ").Trim().Replace(' ', '_');
                }
                else 
                {
                    return LzgProtect.ProtectObject != null 
                        ? LzgProtect.ProtectObject.Code + LzgProtect.Code 
                        : string.Empty;
                }
            }
        }

        /// <summary>
        /// Same rule as FSLabel, applied to the Spanish name text.
        /// </summary>
        public string FSLabelEs
        {
            get
            {
                if (Owner?.Owner != null && Owner.Owner.CzgVersion >= "4.1.1.0")
                {
                    return Regex.Replace(Name_Param.Es, @"(\s|\.)+", " ").Trim().Replace(' ', '_');
                }
                else 
                {
                    return LzgProtect.ProtectObject != null 
                        ? LzgProtect.ProtectObject.Code + LzgProtect.Code 
                        : string.Empty;
                }
            }
        }

        public ICzgParameter<CzgImos2> ProtectEnableLogicalSignal_Param { get; private set; }

        public CzgImos2 ProtectEnableLogicalSignal
        {
            get => GetCzgParameterValue(ProtectEnableLogicalSignal_Param);
            set => SetCzgParameterValue(ProtectEnableLogicalSignal_Param, value);
        }

        /// <summary>
        /// Declared with the concrete type so SetPropertiesProtect can copy its value slots; the
        /// accessors below cast it to the interface used by the other parameters.
        /// </summary>
        public CZGParameter<bool> ProtectEnabled_Param { get; private set; }

        public bool ProtectEnabled
        {
            get => GetCzgParameterValue((ICzgParameter<bool>)ProtectEnabled_Param);
            set => SetCzgParameterValue((ICzgParameter<bool>)ProtectEnabled_Param, value);
        }

        public ICzgParameter<bool> ProtectEnableChangeAllowed_Param { get; private set; }

        public bool ProtectEnableChangeAllowed
        {
            get => GetCzgParameterValue(ProtectEnableChangeAllowed_Param);
            set => SetCzgParameterValue(ProtectEnableChangeAllowed_Param, value);
        }
        #endregion

        public LzgProtect2 LzgProtect { get; private set; }

        /// <summary>
        /// Read straight from the template; this protect stores no value of its own.
        /// </summary>
        public int DspProcessingTimeInTacts => LzgProtect.DspProcessingTimeInTacts;

        /// <summary>
        /// Walks owning list, config and its group list, then picks the first group whose Protects
        /// contains this instance.
        /// </summary>
        public CzgProtectGroup ProtectGroup => Owner
            .Maybe(protectList => protectList.Owner)
            .Maybe(czgConfig => czgConfig.ProtectGroupList)
            .Maybe(protectGroupList => protectGroupList.FirstOrDefault(group => group.Protects.Contains(this)));

        public CzgProtectSettingsList2 Settings    { get; private set;}
        public CzgProtectOutputsList2 Outputs      { get; private set; }
        public CzgProtectInputsList2 Inputs        { get; private set; }
        
        public CzgProtectPhysInputList PhysInputs   { get; private set;}
        public CzgProtectPhysOutputList PhysOutputs { get; private set; }

        public CzgProtectSamplesList2 Samples
        {
            get;
            private set;
        }

        public CzgProtectVectorList Vectors
        {
            get; 
            private set;
        }

        public CzgProtectInternalCircuitList InternalCircuits
        {
            get; 
            private set;
        } 

        public CzgProtectLogicalInputList LogicalInputs
        {
            get;
            private set;
        }

        public CzgProtectCalledFunctionList CalledFunctions { get; private set; }

        public CzgProtectCalculatedMeasurandList CalculatedMeasurands { get; private set; }

        public LzgSampleGenerationRule SampleGenerationRule => _sampleGenerationRule;

        public ICzgParameter<int> Id_Param { get; private set; }

        public int Id
        {
            get => this.GetCzgParameterValue(Id_Param);
            set => this.SetCzgParameterValue(Id_Param, value);
        }

        public LangStringParameter Description_Param { get; private set; }

        public string Description
        {
            get => GetCzgParameterValue(Description_Param);
            set => SetCzgParameterValue(Description_Param, value);
        }

        /// <summary>
        /// Throws when no template is given. All child lists are registered before the name
        /// parameters are created. Each list receives both this protect and the template, except
        /// Samples, which receives only the protect.
        /// </summary>
        public CzgProtect2(LzgProtect2 lzgProtect)
        {
            LzgProtect = lzgProtect ?? throw new ArgumentNullException("lzgProtect");
            _sampleGenerationRule = LzgProtect.SampleGenerationRule;
            
            WorkStateIndicationLed_Param = this.CreateCzgParameter<CzgIndicationBlockCircuit>();
            ProtectEnableLogicalSignal_Param = this.CreateCzgParameter<CzgImos2>();
            ProtectEnabled_Param = this.CreateCzgParameter(true);
            ProtectEnableChangeAllowed_Param = this.CreateCzgParameter(true);

            RegisterChildEntities(
                Inputs = new CzgProtectInputsList2(this, lzgProtect),
                Vectors = new CzgProtectVectorList(this, lzgProtect), 
                InternalCircuits = new CzgProtectInternalCircuitList(this, lzgProtect), 
                LogicalInputs = new CzgProtectLogicalInputList(this, lzgProtect), 
                Outputs = new CzgProtectOutputsList2(this, lzgProtect), 
                Samples = new CzgProtectSamplesList2(this), 
                Settings = new CzgProtectSettingsList2(this, lzgProtect), 
                CalledFunctions = new CzgProtectCalledFunctionList(this, lzgProtect), 
                CalculatedMeasurands = new CzgProtectCalculatedMeasurandList(this, lzgProtect),
                PhysInputs = new CzgProtectPhysInputList(this, lzgProtect),
                PhysOutputs = new CzgProtectPhysOutputList(this, lzgProtect)
                );

            // The OnNameChanged callback is attached here, so later renames reach the owning list;
            // the three languages are then copied from the template's client name.
            Name_Param = CreateLangStringParameter("", "", "", OnNameChanged);

            Name_Param.Ru = lzgProtect.ClientName_Param.Ru_Param;
            Name_Param.En = lzgProtect.ClientName_Param.En_Param;
            Name_Param.Es = lzgProtect.ClientName_Param.Es_Param;

            // Makes the seeded names and child lists the unchanged baseline. Id and Description
            // are created after this point, so Description accepts its own changes below.
            AcceptChanges();

            // For example, settings with DisplayOrder 3, 1, 2 end up at display indices 2, 0, 1.
            _protectSettingsByDisplayOrder = Settings.OrderBy(item => item.LzgSetting.DisplayOrder).ToList();
            Id_Param = this.CreateCzgParameter<int>();
            Description_Param = CreateLangStringParameter("", "", "", null);
            
            Description_Param.Ru = lzgProtect.FullName_Param.Ru_Param;
            Description_Param.En = lzgProtect.FullName_Param.En_Param;
            Description_Param.Es = lzgProtect.FullName_Param.Es_Param;
            Description_Param.AcceptChanges();

            // A snapshot of the template's version; call UpdateVersion to refresh it.
            Version = LzgProtect.Version;
        }

        /// <summary>
        /// Throws for indices outside 0 to Count - 1 instead of returning null.
        /// </summary>
        public CzgProtectSetting2 GetSettingByDisplayIndex(int displayIndex)
        {
            if (displayIndex < 0 || displayIndex >= _protectSettingsByDisplayOrder.Count)
            {
                throw new ArgumentOutOfRangeException(nameof(displayIndex));
            }

            return _protectSettingsByDisplayOrder[displayIndex];
        }

        public override string ToString()
        {
            return Name ?? string.Empty;
        }

        public override string GetPath()
        {
            // Empty when the protect belongs to no group, because ProtectGroup is then null.
            return ProtectGroup?.Name ?? string.Empty;
        }

        public void UpdateVersion()
        {
            Version = LzgProtect.Version;
        }

        /// <summary>
        /// Returns -1 for a setting that is not in the display-ordered list.
        /// </summary>
        internal int GetDisplayIndexOf(CzgProtectSetting2 setting)
        {
            return _protectSettingsByDisplayOrder.IndexOf(setting);
        }

        public int OutputCount { get { return Outputs.Count; } }
        /// <summary>
        /// Index bounds are checked here, so out-of-range access throws ArgumentOutOfRangeException
        /// with this parameter name.
        /// </summary>
        public ICzgProtectOutput GetOutput(int index)
        {
            if (index < 0 || index >= Outputs.Count)
                throw new ArgumentOutOfRangeException("index");

            return Outputs[index];
        }

        public IEnumerable<ICzgProtectOutput> OutputEnumeration { get { return Outputs; } }

        public int InputCount { get {  return Inputs.Count; } }
        public ICzgProtectInput GetInput(int index)
        {
            if (index < 0 || index >= Inputs.Count)
                throw new ArgumentOutOfRangeException("index");

            return Inputs[index];
        }

        public IEnumerable<ICzgProtectInput> InputEnumeration { get { return Inputs; } }

        /// <summary>
        /// Decided only by the template Index; IsReProtect below follows the same pattern with a
        /// different value.
        /// </summary>
        public static bool IsIntegralProtect(CzgProtect2 czgProtect)
        {
            if (czgProtect.LzgProtect.Index == 10)
                return true;
            else
                return false;
        }

        public static bool IsReProtect(CzgProtect2 czgProtect)
        {
            if (czgProtect.LzgProtect.Index == 26)
                return true;
            else
                return false;
        }

        public void InitializeSampleGenerationRule()
        {
            if (Owner == null || Owner.Owner == null)
                return;

            var workingFrequency = Owner.Owner.WorkingFrequency.Index;

            if (Owner.Owner.CzgVersion >= "4.4.0.1" && workingFrequency < LzgProtect.Samples.Count)
            {
                _sampleGenerationRule = new LzgSampleGenerationRule()
                {
                    RuleEnabled = true,
                    UserChangeEnabled = LzgProtect.Samples[workingFrequency].IsEditable,
                    MinimumSamplesCount = LzgProtect.Samples[workingFrequency].MinValue,
                    MaximumSamplesCount = LzgProtect.Samples[workingFrequency].MaxValue,
                };
            }
        }

        /// <summary>
        /// Copies state from currProtect into this protect. currProtect must belong to a group,
        /// because its ProtectGroup is dereferenced at once. This protect joins that group and
        /// later takes currProtect's owner. Child items are matched by position, so this protect
        /// needs at least as many items in each list as currProtect.
        /// </summary>
        public void SetPropertiesProtect(CzgProtect2 currProtect)
        {
            currProtect.ProtectGroup.Protects.Add(this);

            Description = currProtect.Description;


            // Copies every value slot of ProtectEnabled, not just the value the property exposes.
            for (int i = 0; i < currProtect.ProtectEnabled_Param.ValuesCount; i++)
            {
                ProtectEnabled_Param.SetValue(i, currProtect.ProtectEnabled_Param.GetValue(i));
            }

            ProtectEnableChangeAllowed = currProtect.ProtectEnableChangeAllowed;

            if (currProtect.ProtectEnableLogicalSignal != null)
                ProtectEnableLogicalSignal = currProtect.ProtectEnableLogicalSignal;

            Owner = currProtect.Owner;

            // Copied only when the source has a value; CopyTo needs this protect's value array to
            // be at least as long as the source array.
            if (currProtect.WorkStateIndicationLED != null)
                currProtect.WorkStateIndicationLed_Param.Values.CopyTo(this.WorkStateIndicationLed_Param.Values, 0);

            int iter = 0;
            // iter tracks the position in this.Inputs; a null source binding leaves this protect's
            // binding as it was.
            foreach (CzgProtectInput2 currInput in currProtect.Inputs)
            {
                if (currInput.Binding != null)
                    this.Inputs[iter].Binding = currInput.Binding;
                iter++;
            }
            
            //1 часть. Настройки
            iter = 0; // Номер настройки защиты
            // For each setting, the description, unit and range are copied first, then the values.
            foreach (CzgProtectSetting2 currSetting in currProtect.Settings)
            {
                this.Settings[iter].Description = currSetting.Description;
                this.Settings[iter].UnitMode = currSetting.UnitMode;
                this.Settings[iter].Unit.Name = currSetting.Unit.Name;

                this.Settings[iter].Maximum =  currSetting.Maximum;
                this.Settings[iter].Minimum =  currSetting.Minimum;

                // Stores the newly copied max and min as the old values, so the copied range
                // counts as the original rather than as a change.
                this.Settings[iter].Maximum_Param.Values.ToList().CopyTo(this.Settings[iter].Maximum_Param.OldValues, 0);
                this.Settings[iter].Minimum_Param.Values.ToList().CopyTo(this.Settings[iter].Minimum_Param.OldValues, 0);

                Settings[iter].SetValidValue(currSetting.Value);
                // The Value and NominalValue slot counts are sized to the source's count before
                // the per-slot loop, so every index j exists.
                this.Settings[iter].Value_Param.ValuesCount = this.Settings[iter].NominalValue_Param.ValuesCount = currProtect.Settings[iter].Value_Param.ValuesCount;
                
                for (int j = 0; j < currSetting.Value_Param.ValuesCount; j++)
                    this.Settings[iter].SetNewValueParam(j, currSetting.Value_Param.GetValue(j));


                Settings[iter].DiapasonIsUnique = currSetting.DiapasonIsUnique;

                iter++;
            }


            //2 часть. Выходы
            for (int i = 0; i < currProtect.Outputs.Count; i++)
            {
                this.Outputs[i].Used = currProtect.Outputs[i].Used;
            }
            // Builds the indices 0 to Count - 1, so three source samples give [0, 1, 2];
            // FillSamples then rebuilds the list before the values are copied by index.
            List<int> rates = new List<int>();
            for (iter = 0; iter < currProtect.Samples.Count; iter++)
            {
                rates.Add(iter);
            }
            
            Samples.FillSamples(rates);
            for (int i = 0; i < currProtect.Samples.Count; i++)
            {
                this.Samples[i].Value = currProtect.Samples[i].Value;
            }

            for (int i = 0; i < currProtect.CalledFunctions.Count; i++)
            {
                CalledFunctions[i].Oscillography = currProtect.CalledFunctions[i].Oscillography;
            }

            for (int i = 0; i < currProtect.InternalCircuits.Count; i++)
            {
                InternalCircuits[i].Oscillography = currProtect.InternalCircuits[i].Oscillography;
            }

            for (int i = 0; i < currProtect.LogicalInputs.Count; i++)
            {
                LogicalInputs[i].IMOS = currProtect.LogicalInputs[i].IMOS;
            }

            // Makes the copied state the new baseline, so nothing copied above is reported as
            // changed.
            AcceptChanges();
        }
    }
}
