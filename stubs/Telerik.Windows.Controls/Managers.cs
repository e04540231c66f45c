// Stand-in for Telerik UI for WPF (not served here): global managers (localization, animation, automation, touch).
using System.Globalization;

namespace Telerik.Windows.Controls
{
    public class LocalizationManager
    {
        public static CultureInfo DefaultCulture { get; set; }

        public static LocalizationManager Manager { get; set; } = new LocalizationManager();

        /// <summary>The text of a control's caption key; the stand-in's controls have no captions of their own.</summary>
        public virtual string GetStringOverride(string key) => null;
    }

    public class RadRangeBase : System.Windows.Controls.Primitives.RangeBase { }
}

namespace Telerik.Windows.Controls.Animation
{
    public static class AnimationManager
    {
        public static bool IsGlobalAnimationEnabled { get; set; } = true;
    }
}

namespace Telerik.Windows.Automation.Peers
{
    public enum AutomationMode { Disabled }

    public static class AutomationManager
    {
        public static AutomationMode AutomationMode { get; set; }
    }
}

namespace Telerik.Windows.Input.Touch
{
    public static class TouchManager
    {
        public static bool IsTouchEnabled { get; set; } = true;
    }
}
