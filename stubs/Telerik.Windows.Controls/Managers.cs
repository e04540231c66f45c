// Stand-in for Telerik UI for WPF (not served here): global managers (localization, animation, automation, touch).
using System.Globalization;
using System.Resources;

namespace Telerik.Windows.Controls
{
    public class LocalizationManager
    {
        public static CultureInfo DefaultCulture { get; set; }

        public static LocalizationManager Manager { get; set; } = new LocalizationManager();

        public ResourceManager ResourceManager { get; set; }

        public CultureInfo Culture { get; set; }

        public virtual string GetStringOverride(string key) => ResourceManager?.GetString(key, Culture ?? DefaultCulture);

        public static string GetString(string key) => Manager?.GetStringOverride(key);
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
    public enum AutomationMode { Advanced, Basic, Disabled }

    public static class AutomationManager
    {
        public static AutomationMode AutomationMode { get; set; } = AutomationMode.Advanced;
    }
}

namespace Telerik.Windows.Input.Touch
{
    public static class TouchManager
    {
        public static bool IsTouchEnabled { get; set; } = true;
    }
}
