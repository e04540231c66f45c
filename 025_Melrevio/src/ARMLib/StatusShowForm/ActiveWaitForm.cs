/*
 * A topmost tool window showing a status label and a progress bar, driven by a WinForms timer that
 * the designer enables at creation. Run switches the bar to an endless marquee. RunWithTimeout
 * turns it into a one-second countdown that closes the window and then calls the optional
 * callback.
 */
using System;
using System.Windows.Forms;
using Melrevio.UUtils;

namespace Melrevio.ARMLib.StatusShowForm
{
    public partial class ActiveWaitForm : Form
    {
        /// <summary>
        /// Countdown length in one-second ticks; 0 means the timer never closes the window.
        /// </summary>
        private int _timeDuration;
        private Action _timedOutCallback;

        public ActiveWaitForm(int timeduration, string statusmessage, Action timedOutCallback = null)
        {
            InitializeComponent();

            _timeDuration = timeduration;
            StatusMessage = statusmessage;
            _timedOutCallback = timedOutCallback;
        }

        public string StatusMessage
        {
            get
            {
                return this.label1.Text;
            }
            set
            {
                ControlUtils.InvokeControlAction(this.label1, l => l.Text = value);
            }
        }

        public void Run()
        {
            ControlUtils.InvokeControlAction(this, f =>
            {
                f.progressBar1.Style = ProgressBarStyle.Marquee;
                f.progressBar1.Value = 30;
                f.timer.Enabled = true;

                f.timer.Start();
            });
        }

        public void RunWithTimeout()
        {
            ControlUtils.InvokeControlAction(this, f =>
            {
                f.progressBar1.Style = ProgressBarStyle.Continuous;
                f.progressBar1.Maximum = _timeDuration;
                f.progressBar1.Value = 0;
                f.timer.Interval = 1000;
                f.timer.Enabled = true;
            });
        }


        private void ActiveWaitForm_FormClosing(object sender, FormClosingEventArgs e)
        {
        }

        private void timer_Tick(object sender, EventArgs e)
        {
            if (_timeDuration > 0)
            {
                ControlUtils.InvokeControlAction(this, f =>
                    {
                        // With Maximum 5, the bar reaches 4 on the fourth tick and the fifth tick
                        // closes the window, about five seconds in all.
                        if (f.progressBar1.Value + 1 < f.progressBar1.Maximum)
                            f.progressBar1.Value++;
                        else
                        {
                            this.Close();

                            // Called only after Close has been requested.
                            if (_timedOutCallback != null)
                                _timedOutCallback();
                        }
                    });
            }

            // Pumps pending window messages on every tick, even when there is no countdown.
            Application.DoEvents();
        }
    }
}
