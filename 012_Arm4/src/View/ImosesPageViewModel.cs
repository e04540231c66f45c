/*
 * Builds the output rows shown on the registration and oscillography page. In the protection
 * subclass, it builds the same rows grouped by protection, plus a text report of edited flags.
 * OnUpdate rebuilds Imoses from the configuration and raises a change notification so the bound
 * grid reloads, and Dispose releases every row. The protection subclass takes its protections at
 * construction and tags each row with a protection or group name. GenerateChangeReport reads the
 * rows, so it needs OnUpdate to have run first. Column visibility comes from the configured device
 * version and the IsOnlyOscillAndReg switch.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Arm4.Model;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.CZG2.Protects;
using Cfg.Properties;

namespace Arm4.View
{
    class ImosesPageViewModel : PageViewModel
    {
        public List<ImosViewModel> Imoses { get; protected set; }

        public bool StartOscOnFallVisible => MainViewModel.T200Static.Config.CzgVersion >= "4.5.0.6";
        public bool ClmnControlSignalNameVisible =>
            MainViewModel.T200Static.Config.CzgVersion >= "4.5.0.6" &&
            MainViewModel.T200Static.Config.Client.IsControlSignalNameSupported && IsNotOnlyOscillAndReg;
        public bool ClmnIec61850NameVisible => MainViewModel.T200Static.Config.EthernetProtocols.Iec61850IsPresent && IsNotOnlyOscillAndReg;
        public bool ClmnSignalSeriousnessVisible => MainViewModel.T200Static.Config.CzgVersion < "4.5.0.0" && IsNotOnlyOscillAndReg;
        public bool ClmnFixingInAsuVisible => MainViewModel.T200Static.Config.CzgVersion >= "4.5.0.0" && IsNotOnlyOscillAndReg;
        public bool OscEnabled => MainViewModel.AllowUserPermission(Terminal200Permissions.S_Osc);

        /// <summary>
        /// When set, this hides the control signal name, IEC 61850 name, seriousness and fixing
        /// columns through IsNotOnlyOscillAndReg.
        /// </summary>
        public bool IsOnlyOscillAndReg { get; set; }
        public bool IsNotOnlyOscillAndReg => !IsOnlyOscillAndReg;

        protected override void OnUpdate(CzgConfig2 config)
        {
            // Null entries and CP signals are skipped, and each row gets an empty group name
            // because this page has no protection grouping.
            Imoses = config.Matrix.ImosList
                .Where(i => i != null && !i.IsCPSignal)
                .Select(i => new ImosViewModel(this, config, string.Empty, i))
                .ToList();
            OnPropertyChanged(() => Imoses);
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            // Imoses stays null until OnUpdate runs and is set to null below, so a Dispose before
            // any update, or a second Dispose, returns here.
            if (Imoses == null) return;
            foreach (var imos in Imoses)
            {
                imos.Dispose();
            }
            Imoses = null;
        }
    }

    class ProtectImosesPageViewModel : ImosesPageViewModel
    {
        private IList<CzgProtect2> _protectList;
        private readonly string _protectGroupName;

        /// <summary>
        /// Keeping the group name makes OnUpdate append that group's logic-protection outputs.
        /// </summary>
        public ProtectImosesPageViewModel(CzgProtectGroup protectGroup)
        {
            _protectList = protectGroup.Protects;
            _protectGroupName = protectGroup.Name;
        }

        /// <summary>
        /// No group name is kept, so OnUpdate appends the outputs that belong to no protection
        /// group instead.
        /// </summary>
        public ProtectImosesPageViewModel(IList<CzgProtect2> protectList)
        {
            _protectList = protectList;
        }

        protected override void OnUpdate(CzgConfig2 config)
        {
            Imoses = new List<ImosViewModel>();

            // Each protection contributes its outputs labelled with the protection's name. Rows
            // are not de-duplicated here; GenerateChangeReport groups them by Index.
            foreach (CzgProtect2 protect in _protectList)
            {
                Imoses.AddRange(
                    MatrixPageViewModel.GetProtectImosList(config, protect)
                        .Select(imos => new ImosViewModel(this, config, protect.Name, imos)));
            }

            // With a group name, the group's logic-protection outputs are appended under
            // ProtectLogicImosGroup. Otherwise, outputs with no protection group whose Imos is not
            // already wrapped by a row are appended under the no-group label.
            if (!string.IsNullOrEmpty(_protectGroupName))
            {
                var logicProtectImoses = MatrixPageViewModel.GetLogicProtectImoses(config, _protectGroupName);

                foreach (CzgImos2 imos in logicProtectImoses)
                    Imoses.Add(new ImosViewModel(this, config, MatrixPageViewModel.ProtectLogicImosGroup, imos));
            }
            else
            {
                // Добавляем выходы, которые не входят in в одну группу защит
                foreach (CzgImos2 imos in config.Matrix.ImosList.Where(i => !i.IsCPSignal
                    && i.ProtectionGroup == null
                    && Imoses.All(r => r.Imos != i)))
                    Imoses.Add(new ImosViewModel(this, config, Resources.NoGroup, imos));
            }

            OnPropertyChanged(() => Imoses);
        }

        public string GenerateChangeReport()
        {
            const string fourTabs = "\t\t\t";
            string res = string.Empty;
            // Grouping by Index keeps only the first row for each output number, so an output
            // listed several times is reported once, judged by that first row's AnyChanged.
            var isChangedOutsList = Imoses.GroupBy(imos => imos.Index)
                .Select(@group => @group.ToList()[0])
                .Where(i => i.AnyChanged)
                .ToList();

            // The section header is written only when at least one output changed, so an unchanged
            // configuration returns an empty string.
            if (isChangedOutsList.Any())
                res += $"\t{Resources.RegistrationAndOscillography}{Environment.NewLine}";

            foreach (var imos in isChangedOutsList)
            {
                res += $@"{"\t\t"}{imos.Index}: {imos.Name}{Environment.NewLine}";

                // Each flag is a bool, so a change means the old value was the opposite of the
                // current one, and it is printed as the negation. For example, Reg now true and
                // changed gives the registration label followed by False -> True, indented by
                // three tabs.
                if (imos.RegChanged)
                    res += $@"{fourTabs}{Resources.Registration} {!imos.Reg} -> {imos.Reg}{Environment.NewLine}";
                if (imos.DisplayChanged)
                    res += $@"{fourTabs}{Resources.DisplayPoint} {!imos.Display} -> {imos.Display}{Environment.NewLine}";
                if (imos.OscChanged)
                    res += $@"{fourTabs}{Resources.Oscillography} {!imos.Osc} -> {imos.Osc}{Environment.NewLine}";
                if (imos.OscStartRiseChanged)
                    res += $@"{fourTabs}{Resources.OscStartRise} {!imos.OscStartRise} -> {imos.OscStartRise}{Environment.NewLine}";
                if (imos.OscStartFallChanged)
                    res += $@"{fourTabs}{Resources.OscStartFall} {!imos.OscStartFall} -> {imos.OscStartFall}{Environment.NewLine}";
                if (imos.FixingInAsuChanged)
                    res += $@"{fourTabs}{Resources.FixingPointInAsu} {!imos.FixingInAsu} -> {imos.FixingInAsu}{Environment.NewLine}";
                if (imos.WarningAlarmChanged)
                    res += $@"{fourTabs}{Resources.WarningSignalization} {!imos.WarningAlarm} -> {imos.WarningAlarm}{Environment.NewLine}";
                if (imos.ErrorAlarmChanged)
                    res += $@"{fourTabs}{Resources.ExternalSignalization} {!imos.ErrorAlarm} -> {imos.ErrorAlarm}{Environment.NewLine}";
            }
            return res;
        }

        /// <summary>
        /// The base cleanup disposes the rows first, then the reference to the supplied protection
        /// list is dropped.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            _protectList = null;
        }
    }
}
