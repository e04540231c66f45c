using System;
using System.Collections.Generic;
using System.Linq;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2.Logic
{
    [Serializable]
    public class ChRom : CzgLogicElement2
    {
        public CZGParameter<double> Empty_Param;

        public ChRom()
            : base(LogicElementCategory.Element)
        {
            DeadLevelCount_Param = CreateCzgParameter(0.0);
            NMax_Param = CreateCzgParameter(30.0);
            NMin_Param = CreateCzgParameter(1.0);
            NStart_Param = CreateCzgParameter(3.0);
            DeadLevels_Param = CreateCzgParameter(string.Empty);
            Empty_Param = CreateCzgParameter(0.0);
            RegisterGeneralParameters();
        }

        /// <summary>
        /// Registration order decides setting order; these four come before the numeric dead
        /// levels, which GetDeadLevels reads from index 4.
        /// </summary>
        private void RegisterGeneralParameters(bool is4507 = false)
        {
            RegisterSettingParameter(NMax_Param);
            RegisterSettingParameter(NMin_Param);
            RegisterSettingParameter(NStart_Param);
            RegisterSettingParameter(DeadLevelCount_Param);
            if (is4507)
                RegisterSettingParameter(Empty_Param);
        }

        public CZGParameter<double> DeadLevelCount_Param { get; private set; }

        public int DeadLevelCount
        {
            get { return (int)GetCzgParameterValue(DeadLevelCount_Param); }
            private set { SetCzgParameterValue(DeadLevelCount_Param, value); }
        }

        public string DeadLevels
        {
            get { return GetDeadLevels(); }
            set { SetDeadLevels(value); }
        }

        public string GetDeadLevels(int groupIndex = 0)
        {
            CzgConfigBase _owner = this.GetOwner<CzgConfigBase>();
            if (_owner != null && _owner.CzgVersion >= (CZGVersion)"4.5.0.7")
                return DeadLevels_Param.GetValue(groupIndex);
            else
            {
                string outSt = string.Empty;
                if (SettingCount > 3)
                    outSt = string.Join(",", 4.UpTo(SettingCount - 1).Select(x => GetSetting(x)).ToList());
                return (outSt);
            }
        }

        public void SetDeadLevels(string value , int groupIndex = 0)
        {
            // Every setting is unregistered first, so dead-level settings appended earlier are
            // dropped before the new ones are written.
            UnregisterAllSettingParameters();
            CzgConfigBase _owner = this.GetOwner<CzgConfigBase>();
            if (_owner != null && _owner.CzgVersion >= (CZGVersion)"4.5.0.7" && value != null)
            {
                RegisterGeneralParameters(true);
                // Entries are trimmed and repeats removed but not parsed or range-checked, e.g. "
                // 5, 7,5" becomes "5,7" with DeadLevelCount 2; an empty or whitespace result gives
                // a count of 0.
                var outSt = string.Join(",", value.Split(',').Select(x => x.Trim()).Distinct());
                DeadLevels_Param.SetValue(groupIndex, outSt , false);
                DeadLevelCount = !string.IsNullOrWhiteSpace(outSt) ?  outSt.Split(',').ToList().Count : 0;
            }
            else
            {
                RegisterGeneralParameters();
                DeadLevelCount = 0;
                // Null or empty input leaves no dead levels and a count of 0.
                if (!string.IsNullOrEmpty(value))
                {
                    List<string> splitted_values = value.Split(',').ToList();
                    // int.Parse throws on any non-numeric entry; repeats are removed and values
                    // outside InRange(NMin, NMax) are dropped, so with NMin 1 and NMax 30,
                    // "5,40,5" keeps only 5.
                    List<int> splitted_ints = splitted_values.Select(int.Parse).Distinct().Where(i => i.InRange(NMin, NMax)).ToList();
                    DeadLevelCount = splitted_ints.Count;
                    int vari = 4;
                    foreach (int i in splitted_ints)
                    {
                        // Each write past the current count registers a new parameter through the
                        // SetSetting override, so the levels fill indexes 4, 5 and onward.
                        SetSetting(vari, i);
                        vari++;
                    }
                }
                // Only this older-format path notifies the owner of a setting change.
                Owner?.OnLogicElementSettingValueChanged(this);
            }

        }

        public CZGParameter<double> NMin_Param { get; private set; }

        public int NMin
        {
            get { return (int)GetCzgParameterValue(NMin_Param); }
            set
            {
                SetCzgParameterValue(NMin_Param, value);
                Owner?.OnLogicElementSettingValueChanged(this);
            }
        }

        public CZGParameter<double> NMax_Param { get; private set; }

        public int NMax
        {
            get { return (int)GetCzgParameterValue(NMax_Param); }
            set
            {
                SetCzgParameterValue(NMax_Param, value);
                Owner?.OnLogicElementSettingValueChanged(this);
            }
        }


        public CZGParameter<double> NStart_Param { get; private set; }

        public int NStart
        {
            get { return (int)GetCzgParameterValue(NStart_Param); }
            set
            {
                SetCzgParameterValue(NStart_Param, value);
                Owner?.OnLogicElementSettingValueChanged(this);
            }
        }

        public CZGParameter<string> DeadLevels_Param { get; private set; }

        /// <summary>
        /// Adds one zero parameter when the index equals or exceeds the count; that suits
        /// sequential writes, because only one parameter is added per call.
        /// </summary>
        public override void SetSetting(int settingIndex, double value)
        {
            if (SettingCount <= settingIndex)
            {
                RegisterSettingParameter(CreateCzgParameter(0.0));
            }
            base.SetSetting(settingIndex, value);
        }

        public override string ToString()
        {
            return Name ?? string.Empty;
        }
    }
}
