/*
 * Produces a text report of changed protection settings. The group list starts with an entry for
 * protections and logic elements without a group, followed by every configured group. For each
 * entry, four page models (parameters, imoses, matrix and off matrix) are built, updated with the
 * config and asked for change reports. Non-empty text is appended under a group heading. The
 * finished report gets a title and underscore rules, or stays empty when nothing changed. Any
 * exception replaces the whole report with the exception message and stack trace.
 */
namespace Arm4.View
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Cfg.Properties;

    using Melrevio.CzgServices.Reports;

    /// <summary>
    /// Отчет для разницы настроек защит
    /// </summary>
    internal class ProtectsSettingEditDiff
    {

        public static string GenerateDiffText(Melrevio.CZGLib.CZG2.CzgConfig2 config)
        {
            string diffSettings = string.Empty;
            try
            {
                var unusedProtects = config.ProtectList.Where(p => p.ProtectGroup == null).ToList();
                // Ungrouped logic elements exclude flex elements, unless those are used in flex
                // logic.
                var unusedLogicElements =
                    config.LogicElements.Where(le => le.LinkedProtectGroup == null && (!le.IsFlex || le.IsUseInFlexLogic))
                        .ToList();
                // Entry 0 is NoGroup with a null group. The loop tests i == 0 so that it uses the
                // ungrouped lists instead of this null value.
                var protectGroups = new List<KeyValuePair<string, Melrevio.CZGLib.CZG2.Protects.CzgProtectGroup>>() {new KeyValuePair<string, Melrevio.CZGLib.CZG2.Protects.CzgProtectGroup>(Resources.NoGroup, null)  };
                protectGroups.AddRange(config.ProtectGroupList.Select(g=> new KeyValuePair<string, Melrevio.CZGLib.CZG2.Protects.CzgProtectGroup>(g.Name, g)));

                for (var i = 0; i < protectGroups.Count; i++)
                {
                    // Within one section the reports follow a fixed order: parameters, imoses,
                    // matrix, off matrix.
                    var text = string.Empty;
                    var pModel = i == 0
                                     ? new ProtectParametersViewModel(unusedProtects, unusedLogicElements, false)
                                     : new ProtectParametersViewModel(protectGroups[i].Value);
                    pModel.Update(config);
                    text += pModel.GenerateChangeReport();

                    var iModel = i == 0
                                     ? new ProtectImosesPageViewModel(unusedProtects)
                                     : new ProtectImosesPageViewModel(protectGroups[i].Value);
                    iModel.Update(config);
                    text += iModel.GenerateChangeReport();

                    var mModel = i == 0
                                     ? new MatrixPageViewModel(unusedProtects)
                                     : new MatrixPageViewModel(protectGroups[i].Value);
                    mModel.Update(config);
                    text += mModel.GenerateChangeReport();

                    var offModel = i == 0
                                       ? new OffMatrixPageViewModel(unusedProtects)
                                       : new OffMatrixPageViewModel(protectGroups[i].Value);
                    offModel.Update(config);
                    text += offModel.GenerateChangeReport();

                    // A group whose four reports are all empty adds no heading. If only one
                    // group's matrix changed, the result holds just that group's heading followed
                    // by its matrix report.
                    if (!string.IsNullOrEmpty(text)) diffSettings += Environment.NewLine + string.Format(Resources.SettingsProtects0, protectGroups[i].Key) + Environment.NewLine +
                                     text;

                }

                // The title and two 100-character underscore lines are added only when at least
                // one group produced text.
                if (!string.IsNullOrEmpty(diffSettings))
                    diffSettings = "Измененные уставки защит:" + Environment.NewLine + new string('_', 100)
                    + diffSettings + new string('_', 100);
            }
            catch (Exception ex)
            {
                // The error text is returned as the report, so the caller never sees the
                // exception.
                diffSettings = ex.Message + ex.StackTrace;
            }

            return diffSettings;
        }
    }
}
