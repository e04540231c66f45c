/*
 * Supplies application resource strings for a fixed set of Telerik localization keys: pager words
 * and window and dialog button captions. Every other key is left to the base Telerik lookup.
 */
using Telerik.Windows.Controls;
using Cfg.Properties;

namespace Arm4.View
{
    internal class CustomLocalizationManager : LocalizationManager
    {
        public override string GetStringOverride(string key)
        {
            // Keys must match exactly and case-sensitively; for example, "Ok" returns
            // Resources.Ok, while "ok" falls through to the default branch.
            switch (key)
            {
                case "RadDataPagerOf":
                    return Cfg.Properties.Resources.of;
                case "RadDataPagerPage":
                    return Cfg.Properties.Resources.Page;
                case "Close":
                    return Cfg.Properties.Resources.Close;
                case "Minimize":
                    return Cfg.Properties.Resources.Minimize;
                case "Restore":
                    return Cfg.Properties.Resources.Restore;
                case "Maximize":
                    return Cfg.Properties.Resources.Maximize;
                case "Cancel":
                    return Cfg.Properties.Resources.Cancel;
                case "Ok":
                    return Cfg.Properties.Resources.Ok;
                default:
                    // Any key not listed gets the base manager's built-in text.
                    return base.GetStringOverride(key);
            }
        }
    }
}
