using System;
using System.Linq;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.Chains;
using Melrevio.CZGLib.LZG2;
using Melrevio.CZGLib.CZG.Version;
using System.Globalization;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.CZG2.Measurings;

namespace Melrevio.CZGLib.CZG2
{
    [Serializable]
    public class CzgOscillographySettings : CZGObject<CzgSoftSettings2>
    {
        #region xml = false

        #region UI properties

        /// <summary>
        /// The three TimeSpan parameters are summed in GetMaximumOscillogrammsCount as the length
        /// of one recording, and each has GetTimeBeforeCrash subscribed to its change event.
        /// </summary>
        public ICzgParameter<TimeSpan> TimeBeforeCrash_Param { get; private set; }

        public TimeSpan TimeBeforeCrash
        {
            get
            {
                return GetCzgParameterValue(TimeBeforeCrash_Param);
            }
            set
            {
                SetCzgParameterValue(TimeBeforeCrash_Param, value);
            }
        }

        public ICzgParameter<TimeSpan> MaximumCrashTime_Param { get; private set; }

        public TimeSpan MaximumCrashTime
        {
            get
            {
                return GetCzgParameterValue(MaximumCrashTime_Param);
            }
            set
            {
                SetCzgParameterValue(MaximumCrashTime_Param, value);
            }
        }

        public ICzgParameter<TimeSpan> TimeAfterCrash_Param { get; private set; }

        public TimeSpan TimeAfterCrash
        {
            get
            {
                return GetCzgParameterValue(TimeAfterCrash_Param);
            }
            set
            {
                SetCzgParameterValue(TimeAfterCrash_Param, value);
            }
        }

        /// <summary>
        /// Its initial value comes from the Soft_Oscill_3 default; GetMaximumOscillogrammsCount
        /// uses that limit's Max, not this value.
        /// </summary>
        public ICzgParameter<int> OscillogramsCount_Param { get; private set; }

        public int OscillogramsCount
        {
            get
            {
                return GetCzgParameterValue(OscillogramsCount_Param);
            }
            set
            {
                SetCzgParameterValue(OscillogramsCount_Param, value);
            }
        }

        public ICzgParameter<bool> OverwrittngOscillogramsAvailability_Param { get; private set; }

        public bool OverwrittngOscillogramsAvailability
        {
            get
            {
                return GetCzgParameterValue(OverwrittngOscillogramsAvailability_Param);
            }
            set
            {
                SetCzgParameterValue(OverwrittngOscillogramsAvailability_Param, value);
            }
        }

        /// <summary>
        /// Both lists are created in the constructor with this object as owner and registered as
        /// child entities.
        /// </summary>
        public CzgList<int> OscillogramsWrittingDebugAddresses { get; private set; }
        public CzgList<int> OscillogramsReadingDebugAddresses { get; private set; }

        #endregion

        #endregion

        private const double DefaultBeforeCrash = 1;
        private const double DefaultAfterCrash = 1;
        private const double DefaultMaxCrashTime = 5;
        private const int DefaultOscillogrammsCount = 20;

        public CzgOscillographySettings(CzgSoftSettings2 owner) : base(owner)
        {
            // These initial values hold when there is no LZG config or its version is older: 2 s,
            // 2.5 s, 2 s, 30 recordings, overwrite allowed.
            double beforeCrash = 2;
            double maxCrash = 2.5;
            double afterCrash = 2;
            int count = 30;
            bool overwrittingOscillogramsAvailability = true;

            if (owner.Owner.LZGConfig != null && CZGVersionsRegistry.GetCzgVersionForAdv(owner.Owner.LZGConfig.ADVVersion) >= (CZGVersion)"4.3.0.0")
            {
                // The time defaults are parsed with the invariant culture, so "1.5" reads as 1.5
                // seconds under any locale; the count on the next lines uses int.Parse with the
                // current culture.
                beforeCrash = owner.Owner.LZGConfig.LimitsList.Soft_Oscill_0 != null ?double.Parse(owner.Owner.LZGConfig.LimitsList.Soft_Oscill_0.DefaultValue, CultureInfo.InvariantCulture): DefaultBeforeCrash;
                maxCrash = owner.Owner.LZGConfig.LimitsList.Soft_Oscill_1 != null? double.Parse(owner.Owner.LZGConfig.LimitsList.Soft_Oscill_1.DefaultValue, CultureInfo.InvariantCulture):DefaultMaxCrashTime;
                afterCrash = owner.Owner.LZGConfig.LimitsList.Soft_Oscill_2 != null ? double.Parse(owner.Owner.LZGConfig.LimitsList.Soft_Oscill_2.DefaultValue, CultureInfo.InvariantCulture) : DefaultAfterCrash;
                count = owner.Owner.LZGConfig.LimitsList.Soft_Oscill_3 != null ? int.Parse(owner.Owner.LZGConfig.LimitsList.Soft_Oscill_3.DefaultValue):DefaultOscillogrammsCount;
                if (owner.Owner.LZGConfig.LZGVersion <= (CZGVersion)"4.1.0.0" && owner.Owner.LZGConfig.LimitsList.Soft_Oscill_4 != null)
                    overwrittingOscillogramsAvailability = int.Parse(owner.Owner.LZGConfig.LimitsList.Soft_Oscill_4.DefaultValue) > 0;
            }

            TimeBeforeCrash_Param = CreateCzgParameter(TimeSpan.FromSeconds(beforeCrash));
            TimeBeforeCrash_Param.ChangedCZGParameterEvent += GetTimeBeforeCrash;

            MaximumCrashTime_Param = CreateCzgParameter(TimeSpan.FromSeconds(maxCrash));
            MaximumCrashTime_Param.ChangedCZGParameterEvent += GetTimeBeforeCrash;

            TimeAfterCrash_Param = CreateCzgParameter(TimeSpan.FromSeconds(afterCrash));
            TimeAfterCrash_Param.ChangedCZGParameterEvent += GetTimeBeforeCrash;

            OscillogramsCount_Param = CreateCzgParameter(count);

            OverwrittngOscillogramsAvailability_Param = CreateCzgParameter(overwrittingOscillogramsAvailability);

            // The assignments inside the argument list create both lists before they are
            // registered.
            RegisterChildEntities(OscillogramsWrittingDebugAddresses = new CzgList<int>(this), OscillogramsReadingDebugAddresses = new CzgList<int>(this));
        }

        private double GetMaxOscillSliceSizeInBytes()     // Паспортная величина 13824000 - константа
        {
            // This size applies unless OscillogrammParams exists and gives a positive size.
            int maxSize = 13824000;
            CompactFlashList compactFlash = Owner.Owner.LZGConfig.CompactFlashList;
            if (compactFlash.OscillogrammParams?.MaximumOscillSliceSizeInBytes > 0)
                maxSize = compactFlash.OscillogrammParams.MaximumOscillSliceSizeInBytes;

            return maxSize;
        }

        private int GetOscillChainCount()
        {
            int oscillCount = 0;

            // A chain can count twice, once for its own oscillography and once for its calculated
            // value.
            foreach (CzgChain2 chain in Owner.Owner.ChainList)
            {
                if (chain.Oscillography) { oscillCount++; }
                if (chain.CalculatedValueOscillography) { oscillCount++; }
            }

            // Internal circuits with oscillography are added across all protections.
            int result = oscillCount + Owner.Owner.ProtectList.SelectMany(protect => protect.InternalCircuits).Count(internalCircuit => internalCircuit.Oscillography);

            return result;
        }

        private int GetOscillLastImosIndex()
        {
            int lastImos = -1;

            var ddImosCollection = Owner.Owner.Matrix.ImosList;

            // The search runs from the end and returns the index plus one, so earlier gaps still
            // count. For example, if only index 20 is flagged the result is 21, and if nothing is
            // flagged it is 0.
            for (int i = ddImosCollection.Count - 1; i >= 0; i--)
            {
                if (ddImosCollection[i] != null && ddImosCollection[i].Oscillography)
                {
                    lastImos = i;
                    break;
                }
            }

            return lastImos + 1;
        }

        public int GetMaxOscillographyTime()
        {
            double time;
            double sizeOfMaxOscillogr;
            // The divisor is bytes per second of recording, and the quotient is seconds truncated
            // to int. For example, 13824000 / (30 × 50) gives 9216.
            sizeOfMaxOscillogr = GetMaxOscillSliceSizeInBytes() / ((GetOscillSliceSizeInBytes()) * Owner.WorkingFrequency.Frequency);
            time = sizeOfMaxOscillogr;

            return (int)time;
        }

        private int GetOscillProtectFuncsCount()
        {
            // Each oscillographed called function adds its FunctionResultSize, not 1.
            var protectFuncsCount = Owner.Owner.ProtectList.SelectMany(protect => protect.CalledFunctions)
                 .Where(calledFunction => calledFunction.Oscillography)
                 .Sum(calledFunction => calledFunction.FunctionResultSize);

            return protectFuncsCount;
        }

        private int GetOscillCalculatedAnalogsCount()
        {
            int result = Owner.Owner.CalculatedMeasuringList.Count(calc => calc.Oscillography && !calc.IsLogic);

            return result;
        }

        private int GetOscillCalculatedLogicsCount()
        {
            int result = Owner.Owner.CalculatedMeasuringList.Count(calc => calc.Oscillography && calc.IsLogic);

            return result;
        }

        private int GetOscillSliceSizeInBytes()
        {
            // Chains take two units each when OscillFrequency is positive, otherwise one.
            int chainPartSize = Owner.Owner.Soft.OscillFrequency > 0 ? 2 : 1;
            int chainsCount = GetOscillChainCount();
            int lastImos = GetOscillLastImosIndex();
            int protectFuncs = GetOscillProtectFuncsCount();
            int calculatedAnalogs = GetOscillCalculatedAnalogsCount();
            int calculatedLogics = GetOscillCalculatedLogicsCount();

            // IMOS positions and logic measurings are packed 16 per unit and rounded up, while
            // analog measurings and function result sizes take whole units. Example: 3 chains × 2
            // = 6, lastImos 21 gives 2, functions 4, analogs 1, logics 17 gives 2, for a total of
            // 15.
            int result = chainsCount * chainPartSize + (int)Math.Ceiling(lastImos / 16.0) + protectFuncs + calculatedAnalogs + (int)Math.Ceiling(calculatedLogics / 16.0);

            // Doubling turns the two-byte units into bytes, so the 15-unit example gives 30 bytes.
            return result << 1;
        }

        private int GetCZGFileSize()
        {
            // The size falls back to 102400 without OscillogrammParams; a positive
            // CzgFileSizeForMaxOscillCount overrides it after truncation to int.
            int result = Owner.Owner.LZGConfig.CompactFlashList.OscillogrammParams?.DefaultCzgSizeInBytes ?? 102400;
            if (Owner.Owner.CzgFileSizeForMaxOscillCount > 0)
            {
                result = (int)Owner.Owner.CzgFileSizeForMaxOscillCount;
            }

            return result;
        }

        private long GetFlashSizeForOscills()
        {
            // Without a Flash description the code assumes 256000000 bytes and 17 MiB of work
            // space, with no doc or received-oscillogram directories. The reserve in MiB is work
            // space plus twice the doc directory, plus the received directory only when an IEC 103
            // master is present. Example: 256000000 − 17 × 1048576 = 238174208.
            long byteSize = Owner.Flash != null ? Owner.Flash.SizeInBytes : 256000000;
            int docDir = Owner.Flash != null ? Owner.Flash.DocDirSize : 0;
            int iec103Osc = Owner.Flash != null && Owner.Owner.InterfaceList.Iec103MasterPresent ? Owner.Flash.ReceivedOscDirSize : 0;
            int distribWork = Owner.Flash != null ? Owner.Owner.LZGConfig.CompactFlashList.IsWorkSizeInFlash ? Owner.Flash.WorkSize : Owner.Owner.LZGConfig.CompactFlashList.WorkSize : 17;
            long result = byteSize - (distribWork + docDir * 2 + iec103Osc) * 1024 * 1024;

            return result;
        }

        private int GetOscillHeaderSize()
        {
            // The header size falls back to 128 bytes when OscillogrammParams is null.
            int headerSize = Owner.Owner.LZGConfig.CompactFlashList.OscillogrammParams?.OscillHeaderSizeInBytes ?? 128;

            return headerSize;
        }

        public int GetMaximumOscillogrammsCount(int hdrAndCfgSize = 1048576)
        {
            TimeSpan czgTime = TimeAfterCrash + TimeBeforeCrash + MaximumCrashTime;
            // The bytes of one recording are slice size × Frequency × total seconds; for example,
            // 30 × 50 × 5 s = 7500.
            int oscillSliceSize = (int)(GetOscillSliceSizeInBytes() * Owner.WorkingFrequency.Frequency * czgTime.TotalSeconds);
            int lzgSize = (int)Owner.Owner.LZGConfig.LzgFileSize;

            // LZG files larger than 1 MiB are counted at one third of their size.
            if (lzgSize > 1048576)
                lzgSize /= 3;

            int czgSize = oscillSliceSize + lzgSize + GetCZGFileSize() + GetOscillHeaderSize();
            // The history size is 30% of the recording file, and the configuration size is the
            // slice bytes plus 204800.
            int hstSize = (int)(czgSize * 0.3);
            int cfgSize = oscillSliceSize + 204800;

            int subFileSize = czgSize;
            long flashSize = GetFlashSizeForOscills();

            if (Owner.Owner.CzgVersion >= (CZGVersion)"4.3.0.0")
                subFileSize = czgSize + hstSize + cfgSize;

            if (Owner.Owner.CzgVersion >= (CZGVersion)"4.5.0.1")
            {
                if (Owner.Owner.CzgVersion >= (CZGVersion)"4.5.0.5" && hdrAndCfgSize == 1048576)
                    hdrAndCfgSize /= 3;

                cfgSize = oscillSliceSize + hdrAndCfgSize;
                subFileSize = hstSize + cfgSize;
                flashSize -= czgSize * 3;
            }

            // Clamping makes a small flash give a count of 0 rather than a negative one.
            if (flashSize < 0)
                flashSize = 0;

            int result = (int)(flashSize / subFileSize);

            var maxOscillographsCount = Owner.Owner.LZGConfig.LimitsList.Soft_Oscill_3;
            // The result is capped by the Max of the Soft_Oscill_3 limit, or by 100 when that
            // limit is absent.
            int maxOscillsCount = maxOscillographsCount != null ? (int)maxOscillographsCount.Max : 100;
            result = Math.Min(result, maxOscillsCount);

            return result;
        }

        private void GetTimeBeforeCrash(object sender, EventArgs e)
        {
            // Only TimeSpan CZGParameter senders are handled; any other sender is ignored.
            CZGParameter<TimeSpan> czgParameter = sender as CZGParameter<TimeSpan>;
            if (czgParameter == null)
                return;

            // Both values go through ToString and an invariant TimeSpan.Parse, and then their
            // string forms become total seconds; for example, 00:00:02.5000000 becomes "2.5".
            TimeSpan time = TimeSpan.Parse(czgParameter.OldValue.ToString(), CultureInfo.InvariantCulture);
            czgParameter.OldValueString = time.TotalSeconds.ToString(CultureInfo.InvariantCulture);
           
                TimeSpan time2 = TimeSpan.Parse(czgParameter.Value.ToString(), CultureInfo.InvariantCulture);
                czgParameter.ValueString = time2.TotalSeconds.ToString(CultureInfo.InvariantCulture);
           
        }


        public override string GetPath()
        {
            // The path text comes from the resource OscillographSettings.
            return Properties.Resources.OscillographSettings;
        }
    }
}
