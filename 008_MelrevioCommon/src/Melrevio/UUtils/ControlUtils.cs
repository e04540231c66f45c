using System;
using System.Windows;
using System.Windows.Forms;
using System.Drawing;

namespace Melrevio.UUtils
{
  /// <summary>
  /// Механизмы для работы с формами.
  /// Синхронный доступ к свойствам Control по-другому не сделать. :(
  /// </summary>
  public static class ControlUtils
  {
    /// <summary>
    /// Метод для выполнения действия в потоке создания формы
    /// </summary>
    /// <param name="control"></param>
    /// <param name="action"></param>
    public static void InvokeControlAction<T>(T control, Action<T> action) where T : Control
    {
      // A null control is ignored, so callers may pass a form that was never created.
      if (control == null) return;
      // InvokeRequired is true when the caller is on a thread other than the one that created the
      // control's handle.
      if (control.InvokeRequired)
      {
        // This re-enters the same method on the UI thread, where InvokeRequired is false and the
        // action runs directly. Invoke blocks the caller until the action finishes, and exceptions
        // from the action come back to the caller.
        control.Invoke(new Action<T, Action<T>>(InvokeControlAction),
                       new object[] { control, action });
      }
      else
      {
        action(control);
      }
    }

    public static void InvokeControlAction<T>(T control, Action action) where T : Control
    {
      // Adapts a parameterless action to the generic overload, so the null check and marshalling
      // rules are the same.
      InvokeControlAction<T>(control, _ => action());
    }

    /// <summary>
    /// Асинхронный метод для выполнения действия в потоке создания формы. Работает со всеми контролами.
    /// </summary>
    /// <param name="control"></param>
    /// <param name="action"></param>
    public static void BeginInvokeControlAction<T>(T control, Action<T> action) where T : Control
    {
      if (control == null) return;
      if (control.InvokeRequired)
      {
        // BeginInvoke queues the call and returns at once. The queued call goes through the
        // synchronous overload, which on the UI thread just runs the action.
        control.BeginInvoke(new Action<T, Action<T>>(InvokeControlAction),
                       new object[] { control, action });
      }
      else
      {
        // On the UI thread the action runs at once, synchronously, not queued.
        action(control);
      }
    }
    /// <summary>
    /// изображение конрола
    /// </summary>
    /// <param name="control"></param>
    /// <param name="usePrefferedSize"></param>
    /// <returns></returns>
    public static Bitmap GetControlImage(Control control, bool usePrefferedSize = true)
    {
      var oldSize = control.Size;
      var oldDock = control.Dock;
      // Docking is switched off so the size set below is not overridden by the parent layout while
      // drawing.
      control.Dock = DockStyle.None;
      if (usePrefferedSize)
        control.Size = control.PreferredSize;
      try
      {
        // With the preferred size, a scrolled or clipped control is drawn at its full natural
        // extent, not its visible one.
        var bitmap = new Bitmap(control.Width, control.Height);
        control.DrawToBitmap(bitmap, new Rectangle(0, 0, bitmap.Width, bitmap.Height));
        return bitmap;
      }
      catch (Exception e)
      {
        // On failure the error is shown to the user and null is returned, so callers must handle a
        // null bitmap.
        Melrevio.Common.Common.ShowError(Melrevio.Common.Properties.Resources.Melrevio_ARM_SwitchRepControlImageError, e);
      }
      finally
      {
        // The finally block restores size and dock on both paths, so the control's layout is left
        // as it was.
        control.Size = oldSize;
        control.Dock = oldDock;
      }
      return null;
    }
  }
}
