using System.Linq;

namespace Melrevio.Comtrade.DataModels.Hdr
{
    /// <summary>
    /// Конфигурационная структура HDR.
    /// </summary>
    public partial class HdrDataSource
    {
        private System.Text.Encoding _encoding;
        private readonly global::Comtrade.CfgLayout _cfgLayout;
        private readonly Melrevio.CZGLib.CZG2.CzgConfig2 _config2;

        /// <summary>
        /// Initializes a new instance of the <see cref="HdrDataSource"/> class.
        /// </summary>
        /// <param name="cfgLayout">The CFG layout.</param>
        /// <exception cref="System.ArgumentNullException">cfgLayout</exception>
        public HdrDataSource(global::Comtrade.CfgLayout cfgLayout)
        {
            // Every constructor goes through this check, so _cfgLayout is never null after
            // construction.
            if (cfgLayout == null) throw new System.ArgumentNullException("cfgLayout");
            _cfgLayout = cfgLayout;
        }
        /// <summary>
        /// Конструктор.
        /// </summary>
        /// <param name="cfgLayout"></param>
        /// <param name="config2"></param>
        public HdrDataSource(Melrevio.CZGLib.CZG2.CzgConfig2 config2, global::Comtrade.CfgLayout cfgLayout)
            : this(cfgLayout)
        {
            // The one-argument constructor leaves _config2 null and sets no header fields.
            if (config2 == null) throw new System.ArgumentNullException("config2");
            _config2 = config2;

            // Missing client details become empty strings so the header lines still print with
            // their labels.
            TerritorialEnergySystem = _config2.Client?.TerEnSystem ?? string.Empty;
            PowerIndustrySubject = _config2.Client?.SubElEnIndustry ?? string.Empty;
            PowerIndustryObject = _config2.Client?.DeliveryName ?? string.Empty;
            Source = _config2.Client?.ProtectObject ?? string.Empty;
            SoftwareRevision = _config2.VerCore.ToString();
            FileName = _cfgLayout.FileName;
            TriggerPoint = _cfgLayout.TriggerPoint;

            // The time offset text is split on commas and the second field becomes LocalCode; with
            // no comma LocalCode stays null and prints as nothing.
            var token = _cfgLayout.TimeOffset.ToString().Split(',');

            if (token.Length > 1)
            {
                LocalCode   =   token[1];
            }

            // Trigger infos are built last, after the config, layout and trigger point fields are
            // set.
            ImosInfos   =   GetTriggerInfos();
            ChangedImoses = ImosInfos.Where(i => i.ApvChangedImoses != null).SelectMany(i => i.ApvChangedImoses);
        }

        /// <summary>
        /// Gets or sets the territorial energy system.
        /// </summary>
        /// <value>
        /// The territorial energy system.
        /// </value>
        public string TerritorialEnergySystem { get; set; }
        /// <summary>
        /// Gets or sets the power industry subject.
        /// </summary>
        /// <value>
        /// The power industry subject.
        /// </value>
        public string PowerIndustrySubject { get; set; }
        /// <summary>
        /// Gets or sets the power industry object.
        /// </summary>
        /// <value>
        ///  The power industry object.
        /// </value>
        public string PowerIndustryObject { get; set; }
        /// <summary>
        /// Gets or sets the source.
        /// </summary>
        /// <value>
        ///  The source.
        /// </value>
        public string Source { get; set; }
        /// <summary>
        /// Gets or sets the software revision.
        /// </summary>
        /// <value>
        ///  The software revision.
        /// </value>
        public string SoftwareRevision { get; set; }
        /// <summary>
        /// Gets or sets the name of the file.
        /// </summary>
        /// <value>
        /// The name of the file.
        /// </value>
        public string FileName { get; set; }
        /// <summary>
        /// Gets or sets the trigger point.
        /// </summary>
        /// <value>
        /// The trigger point.
        /// </value>
        public global::Comtrade.Timestamp TriggerPoint { get; set; }
        /// <summary>
        /// Gets or sets the local code.
        /// </summary>
        /// <value>
        /// The local code.
        /// </value>
        public string LocalCode { get; set; }
        /// <summary>
        /// Gets or sets all the imos infos.
        /// </summary>
        /// <value>
        /// All the imos infor.
        /// </value>
        public ImosInfo[] ImosInfos { get; set; }
        /// <summary>
        /// Gets or sets the imoses that have changed their value.
        /// </summary>
        /// <value>
        /// The imoses that have changed their value.
        /// </value>
        public System.Collections.Generic.IEnumerable<ChangedImos> ChangedImoses { get; set; }

        /// <summary>
        /// String representation of HDr.
        /// </summary>
        /// <returns>
        /// The string representation of Hdr.
        /// </returns>
        public override string ToString()
        {
            var result = new System.Text.StringBuilder();

            result.AppendLine(Melrevio.Comtrade.Properties.Resources.Name_TerritorialEnergySystem + TerritorialEnergySystem);
            result.AppendLine(Melrevio.Comtrade.Properties.Resources.Name_PowerIndustrySubject + PowerIndustrySubject);
            result.AppendLine(Melrevio.Comtrade.Properties.Resources.Name_PowerIndustryObject + PowerIndustryObject);
            result.AppendLine(Melrevio.Comtrade.Properties.Resources.Name_Source + Source);
            result.AppendLine(Melrevio.Comtrade.Properties.Resources.Name_SoftwareRevision + SoftwareRevision);
            result.AppendLine(Melrevio.Comtrade.Properties.Resources.Name_FileName + FileName);
            result.AppendLine(Melrevio.Comtrade.Properties.Resources.Name_DateTime + TriggerPoint.ToShortString());
            result.AppendLine(Melrevio.Comtrade.Properties.Resources.Name_LocalCode + LocalCode);

            // ImosInfos is set only by the two-argument constructor, so after the one-argument
            // constructor it is null unless set from outside.
            foreach (var imosInfo in ImosInfos)
            {
                result.Append(imosInfo);
            }
            return result.ToString();
        }
        /// <summary>
        /// Gets the single phasors.
        /// </summary>
        /// <param name="chainIndex">Index of the chain.</param>
        /// <param name="preFaultSample">The pre fault sample.</param>
        /// <param name="faultSample">The fault sample.</param>
        /// <param name="sampleRatePrefault">The sample rate prefault.</param>
        /// <param name="sampleRateFault">The sample rate fault.</param>
        /// <param name="preFailurePhasors">The pre failure phasors.</param>
        /// <param name="failurePhasors">The failure phasors.</param>
        /// <param name="phasorType">Type of the phasor.</param>
        /// <exception cref="System.ArgumentNullException">
        /// preFailurePhasors
        /// or
        /// failurePhasors
        /// </exception>
        private void GetSinglePhasors(int chainIndex, Sample preFaultSample, Sample faultSample, global::Comtrade.SampleRate sampleRatePrefault, global::Comtrade.SampleRate sampleRateFault,
            System.Collections.Generic.ICollection<global::Comtrade.Phasor> preFailurePhasors, System.Collections.Generic.ICollection<global::Comtrade.Phasor> failurePhasors, global::Comtrade.PhasorType phasorType)
        {
            // Both output lists are checked before any work, so a null list fails even when
            // chainIndex matches no chain.
            if (preFailurePhasors == null)
            {
                throw new System.ArgumentNullException("preFailurePhasors");
            }

            if (failurePhasors == null)
            {
                throw new System.ArgumentNullException("failurePhasors");
            }

            var selectedZeroVoltageChain = _config2.ChainList.FirstOrDefault(i => i.Index == chainIndex);

            if (selectedZeroVoltageChain != null)
            {
                // Only the chain whose Index equals chainIndex is taken, so at most one phasor is
                // added per list even if several analog channels could match.
                var channels = _config2.ChainList
                    .Where(c => c == selectedZeroVoltageChain)
                    .Select(c => new
                    {
                        Chain = c,
                        AnalogChannel = _cfgLayout.AnalogChannels.FirstOrDefault(a => global::Comtrade.Extensions.ToAnalogChannelName(a.ChId) == global::Comtrade.Extensions.ToAnalogChannelName(c.FullName) || !string.IsNullOrEmpty(c.ControlSignalName) && global::Comtrade.Extensions.ToAnalogChannelName(a.ChId) == global::Comtrade.Extensions.ToAnalogChannelName(c.ControlSignalName))
                    }).Where(c => c.AnalogChannel != null).OrderBy(c => c.AnalogChannel.Ph ?? string.Empty);

                foreach (var item in channels)
                {
                    // A null prefault or fault rate skips that side only, so the two output lists
                    // can end up with different counts.
                    if (sampleRatePrefault != null)
                    {
                        // Index 1 of the Fourier result is used as the fundamental; a result with
                        // one element or none adds no phasor for this channel.
                        var fastFourierComponentsPrefault = item.AnalogChannel.CalculateFastFourierComponents(preFaultSample.Index,
                            _cfgLayout.LineFrequency.Lf, sampleRatePrefault);

                        if (fastFourierComponentsPrefault.Length > 1)
                        {
                            preFailurePhasors.Add(new global::Comtrade.Phasor(phasorType,
                                item.AnalogChannel.ChId, item.AnalogChannel.Uu, global::Comtrade.AngleUnit.Radians, fastFourierComponentsPrefault[1]));
                        }
                    }

                    if (sampleRateFault != null)
                    {
                        var fastFourierComponentsFault = item.AnalogChannel.CalculateFastFourierComponents(faultSample.Index,
                            _cfgLayout.LineFrequency.Lf, sampleRateFault);

                        if (fastFourierComponentsFault.Length > 1)
                        {
                            failurePhasors.Add(new global::Comtrade.Phasor(phasorType,
                                item.AnalogChannel.ChId, item.AnalogChannel.Uu, global::Comtrade.AngleUnit.Radians, fastFourierComponentsFault[1]));
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Gets the phasors.
        /// </summary>
        /// <param name="chainIndex">Index of the chain.</param>
        /// <param name="preFaultSample">The pre fault sample.</param>
        /// <param name="faultSample">The failure sample.</param>
        /// <param name="sampleRatePrefault">The sample rate prefault.</param>
        /// <param name="sampleRateFault">The sample rate fault.</param>
        /// <param name="preFailurePhasors">The pre failure phasors.</param>
        /// <param name="failurePhasors">The failure phasors.</param>
        /// <param name="preFailureComponents">The pre failure components.</param>
        /// <param name="failureComponents">The failure components.</param>
        /// <param name="phasorType">Type of the phasor.</param>
        /// <param name="units">The units.</param>
        /// <param name="extremeVoltages">The extreme voltages.</param>
        private void Get3Phasors(int chainIndex, Sample preFaultSample, Sample faultSample, global::Comtrade.SampleRate sampleRatePrefault, global::Comtrade.SampleRate sampleRateFault,
            System.Collections.Generic.List<global::Comtrade.Phasor> preFailurePhasors, System.Collections.Generic.List<global::Comtrade.Phasor> failurePhasors,
            System.Collections.Generic.List<global::Comtrade.Phasor> preFailureComponents, System.Collections.Generic.List<global::Comtrade.Phasor> failureComponents,
            global::Comtrade.PhasorType phasorType, ref string units, System.Collections.Generic.ICollection<double> extremeVoltages)
        {
            var selectedThreePhaseVoltageChain = _config2.ChainList.FirstOrDefault(i => i.Index == chainIndex);

            if (selectedThreePhaseVoltageChain != null)
            {
                // All chains sharing the selected chain's ChainGroup are treated as one
                // three-phase set, ordered by the channel phase label with a missing label sorted
                // as empty.
                var channels = _config2.ChainList
                .Where(c => c.ChainGroup == selectedThreePhaseVoltageChain.ChainGroup)
                .Select(c => new
                {
                    Chain = c,
                    AnalogChannel = _cfgLayout.AnalogChannels.FirstOrDefault(a => global::Comtrade.Extensions.ToAnalogChannelName(a.ChId) == global::Comtrade.Extensions.ToAnalogChannelName(c.FullName) || !string.IsNullOrEmpty(c.ControlSignalName) && global::Comtrade.Extensions.ToAnalogChannelName(a.ChId) == global::Comtrade.Extensions.ToAnalogChannelName(c.ControlSignalName))
                }).Where(c => c.AnalogChannel != null).OrderBy(c => c.AnalogChannel.Ph ?? string.Empty);

                // Phasors are first gathered in local lists so that the first three can feed the
                // symmetrical-component calculation independently of what the caller's lists
                // already hold.
                var debugPhasorsFailure = new System.Collections.Generic.List<global::Comtrade.Phasor>();
                var debugPhasorsPreFailure = new System.Collections.Generic.List<global::Comtrade.Phasor>();

                foreach (var item in channels)
                {
                    // Unlike GetSinglePhasors, the sample rates are not checked for null here and
                    // are passed straight to the Fourier calculation.
                    var fastFourierComponentsPrefault = item.AnalogChannel.CalculateFastFourierComponents(preFaultSample.Index,
                        _cfgLayout.LineFrequency.Lf, sampleRatePrefault);

                    if (fastFourierComponentsPrefault.Length > 1)
                        debugPhasorsPreFailure.Add(new global::Comtrade.Phasor(phasorType,
                                    item.AnalogChannel.ChId, item.AnalogChannel.Uu, global::Comtrade.AngleUnit.Radians, fastFourierComponentsPrefault[1]));

                    var fastFourierComponentsFault = item.AnalogChannel.CalculateFastFourierComponents(faultSample.Index,
                        _cfgLayout.LineFrequency.Lf, sampleRateFault);

                    if (fastFourierComponentsFault.Length > 1)
                        debugPhasorsFailure.Add(new global::Comtrade.Phasor(phasorType,
                            item.AnalogChannel.ChId, item.AnalogChannel.Uu, global::Comtrade.AngleUnit.Radians, fastFourierComponentsFault[1]));

                    var extremeRms = item.AnalogChannel.CalculateMinAndMaxRmsValues(_cfgLayout.LineFrequency.Lf, _cfgLayout.SamplingFrequency);
                    // Units end up as those of the last channel in phase order; with no matching
                    // channel the caller's value is left as it was.
                    units = item.AnalogChannel.Uu;
                    // Two values per channel are added, minimum then maximum RMS, so a three-phase
                    // group adds six values.
                    extremeVoltages.Add(extremeRms.Item1);
                    extremeVoltages.Add(extremeRms.Item2);
                }

                // The new phasors are put at the front so that index 0 of the caller's list is the
                // first phase of this group when angles are rebuilt from it.
                preFailurePhasors.InsertRange(0, debugPhasorsPreFailure);
                failurePhasors.InsertRange(0, debugPhasorsFailure);

                // Symmetrical components need three phases; with two or fewer phasors no angle
                // rebuild and no components are made.
                if (debugPhasorsPreFailure.Count > 2)
                {
                    // Angles in the whole caller's list are made relative to the phasor at index
                    // 0, including phasors already in the list before this call.
                    global::Comtrade.PhasorMath.RebuildAnglesFromBase(0, ref preFailurePhasors);

                    var componentsPrefault = global::Comtrade.PhasorMath.CalculateSymmetricalComponents(debugPhasorsPreFailure[0],
                        debugPhasorsPreFailure[1], debugPhasorsPreFailure[2]);

                    // Only an empty result is guarded; a result with one or two elements would
                    // throw on the index 1 or 2 read.
                    if (componentsPrefault.Length > 0)
                    {
                        // Components are stored as result indexes 1, 2, then 0, so the stored
                        // order differs from the order returned by CalculateSymmetricalComponents.
                        preFailureComponents.Add(componentsPrefault[1]);
                        preFailureComponents.Add(componentsPrefault[2]);
                        preFailureComponents.Add(componentsPrefault[0]);
                    }
                }

                if (debugPhasorsFailure.Count > 2)
                {
                    global::Comtrade.PhasorMath.RebuildAnglesFromBase(0, ref failurePhasors);

                    var componentsFailure = global::Comtrade.PhasorMath.CalculateSymmetricalComponents(debugPhasorsFailure[0],
                        debugPhasorsFailure[1], debugPhasorsFailure[2]);

                    if (componentsFailure.Length > 0)
                    {
                        failureComponents.Add(componentsFailure[1]);
                        failureComponents.Add(componentsFailure[2]);
                        failureComponents.Add(componentsFailure[0]);
                    }
                }
            }
        }
        /// <summary>
        /// Gets the native string.
        /// </summary>
        /// <returns>
        /// The native string.
        /// </returns>
        public string GetTxtString()
        {
            var builder = new System.Text.StringBuilder();

            builder.AppendLine("Дата, время, условия пуска");

            foreach (var info in this.ImosInfos)
            {
                builder.AppendLine(string.Format("{0},{1}", info.ImosTriggerDt.ToString(), info.TriggerCondition));
            }

            // The info with the most fault phasors is chosen, and only its fault phasors and
            // components are printed; ties go to the first in array order.
            var maxImos = this.ImosInfos.OrderByDescending(i => i.FailurePhasors.Count).FirstOrDefault();

            if (maxImos != null)
            {
                builder.AppendLine("Фазные напряжения и токи (аварийный режим)");

                // Count is read without a null check when choosing, so this null check never
                // applies to a non-empty array.
                if (maxImos.FailurePhasors != null)
                {
                    foreach (var phasor in maxImos.FailurePhasors)
                        builder.AppendLine(phasor.ToString());
                }

                builder.AppendLine("Симметричные составляющие токов и напряжений (аварийный режим)");

                if (maxImos.FailureSymmetricalComponents != null)
                {
                    foreach (var component in maxImos.FailureSymmetricalComponents)
                        builder.AppendLine(component.ToString());
                }
            }

            builder.AppendLine("Перечень дискретных сигналов, изменивших свое состояние:");

            // ChangedImoses holds the trigger infos' changed signals after the two-argument
            // constructor; after the one-argument one it must be assigned before this call.
            foreach (var changedImosDigitalChannel in ChangedImoses)
            {
                builder.AppendLine(changedImosDigitalChannel.ToShortString());
            }

            var result = builder.ToString();
            return result;
        }

        /// <summary>
        /// 10 ms after the trigger, given in seconds.
        /// </summary>
        private const decimal TriggerAnalyzedTime = 0.010M;

        /// <summary>
        /// 80 ms before the fault, given in seconds; at 50 Hz that covers four cycles.
        /// </summary>
        private const decimal PreFaultTime = 0.080M;

        /// <summary>
        /// A sample position within the recording, with an optional value at that point.
        /// </summary>
        private class Sample
        {
            public decimal? Value { get; set; }
            public int Index { get; set; }
        }
    }
}
