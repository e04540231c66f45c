using System;
using System.Windows.Forms;

namespace Melrevio.UUtils
{
  /// <summary>
  /// ControlUtils' invoke helpers called on the control itself (form.InvokeControlAction(...)),
  /// as the forms of the workstation call them.
  /// </summary>
  public static class ControlUtilsExtensions
  {
    public static void InvokeControlAction<T>(this T control, Action<T> action) where T : Control
    {
      ControlUtils.InvokeControlAction(control, action);
    }

    public static void InvokeControlAction<T>(this T control, Action action) where T : Control
    {
      ControlUtils.InvokeControlAction(control, action);
    }
  }
}
