using System;
using System.Threading;
using System.Windows.Forms;

namespace Melrevio.Common.Dialogs
{
  /// <summary>
  /// Modal window that runs a long action on a worker thread and closes when it ends. While it
  /// runs, the text shown is refreshed from the message getter (called on the UI thread's timer).
  /// </summary>
  public class LongTimeProgressDialog : Form
  {
    private readonly Label label = new Label { Dock = DockStyle.Fill, TextAlign = System.Drawing.ContentAlignment.MiddleCenter };
    private readonly System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 300 };

    private LongTimeProgressDialog(string caption, string text, Action action, GetMessageDelegate messageGetter)
    {
      Text = caption;
      label.Text = text;
      FormBorderStyle = FormBorderStyle.FixedDialog;
      ControlBox = false;
      StartPosition = FormStartPosition.CenterParent;
      ShowInTaskbar = false;
      Width = 400;
      Height = 140;
      Controls.Add(label);
      Controls.Add(new System.Windows.Forms.ProgressBar { Dock = DockStyle.Bottom, Style = ProgressBarStyle.Marquee });
      var worker = new Thread(() =>
      {
        try { action(); }
        finally { BeginInvoke(new Action(Close)); }
      }) { IsBackground = true };
      timer.Tick += (s, e) => { if (messageGetter != null) label.Text = messageGetter(); };
      Shown += (s, e) => { timer.Start(); worker.Start(); };
      FormClosed += (s, e) => timer.Dispose();
    }

    /// <summary>Shows the dialog until the action has run.</summary>
    public static void ShowDialog(string caption, string text, Action action, GetMessageDelegate messageGetter = null)
    {
      using (var dialog = new LongTimeProgressDialog(caption, text, action, messageGetter))
        dialog.ShowDialog();
    }
  }
}
