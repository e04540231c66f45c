// Stand-in for Crad.Windows.Forms.Actions.Action: a command that menu items, toolbar items and
// buttons are bound to (through ActionList.SetAction). Its Text, Image, Enabled, Checked, Visible
// and ShortcutKeys flow to every bound item; a click on a bound item runs DoExecute.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Crad.Windows.Forms.Actions
{
    [ToolboxItem(false)]
    public class Action : Component
    {
        private readonly List<Component> targets = new List<Component>();
        private string text = string.Empty;
        private Image image;
        private bool enabled = true;
        private bool isChecked;
        private bool visible = true;
        private Keys shortcutKeys = Keys.None;

        /// <summary>Raised by DoExecute, before Execute; setting Cancel stops the execution.</summary>
        public event CancelEventHandler BeforeExecute;
        /// <summary>Raised when the action runs (a bound item clicked, or DoExecute).</summary>
        public event EventHandler Execute;
        /// <summary>Raised by DoUpdate (the list calls it when the application is idle) to refresh Enabled/Checked.</summary>
        public event EventHandler Update;

        [DefaultValue("")]
        public string Text { get { return text; } set { text = value ?? string.Empty; Apply(); } }

        public Image Image { get { return image; } set { image = value; Apply(); } }

        [DefaultValue(true)]
        public bool Enabled { get { return enabled; } set { if (enabled == value) return; enabled = value; Apply(); } }

        [DefaultValue(false)]
        public bool Checked { get { return isChecked; } set { if (isChecked == value) return; isChecked = value; Apply(); } }

        /// <summary>When true, each execution flips Checked.</summary>
        [DefaultValue(false)]
        public bool CheckOnClick { get; set; }

        [DefaultValue(true)]
        public bool Visible { get { return visible; } set { if (visible == value) return; visible = value; Apply(); } }

        public Keys ShortcutKeys { get { return shortcutKeys; } set { shortcutKeys = value; Apply(); } }

        /// <summary>Runs the action if it is enabled: BeforeExecute (may cancel), then Execute.</summary>
        public void DoExecute()
        {
            if (!Enabled) return;
            var cancel = new CancelEventArgs();
            BeforeExecute?.Invoke(this, cancel);
            if (cancel.Cancel) return;
            if (CheckOnClick) Checked = !Checked;
            Execute?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>Raises Update so that its handlers set Enabled/Checked/Visible/Text.</summary>
        public void DoUpdate()
        {
            Update?.Invoke(this, EventArgs.Empty);
        }

        internal void AddTarget(Component target)
        {
            if (targets.Contains(target)) return;
            targets.Add(target);
            if (target is ToolStripItem item) item.Click += OnTargetClick;
            else if (target is Control control) control.Click += OnTargetClick;
            ApplyTo(target);
        }

        internal void RemoveTarget(Component target)
        {
            if (!targets.Remove(target)) return;
            if (target is ToolStripItem item) item.Click -= OnTargetClick;
            else if (target is Control control) control.Click -= OnTargetClick;
        }

        private void OnTargetClick(object sender, EventArgs e)
        {
            DoExecute();
        }

        private void Apply()
        {
            foreach (var target in targets)
                ApplyTo(target);
        }

        private void ApplyTo(Component target)
        {
            if (target is ToolStripItem item)
            {
                if (text.Length > 0) item.Text = text;
                if (image != null) item.Image = image;
                item.Enabled = enabled;
                item.Visible = visible;
                if (item is ToolStripMenuItem menuItem)
                {
                    menuItem.Checked = isChecked;
                    if (shortcutKeys != Keys.None) menuItem.ShortcutKeys = shortcutKeys;
                }
                else if (item is ToolStripButton button)
                    button.Checked = isChecked;
            }
            else if (target is Control control)
            {
                if (text.Length > 0) control.Text = text;
                control.Enabled = enabled;
                control.Visible = visible;
                if (control is ButtonBase buttonBase && image != null) buttonBase.Image = image;
                if (control is CheckBox checkBox) checkBox.Checked = isChecked;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                foreach (var target in targets.ToArray())
                    RemoveTarget(target);
            base.Dispose(disposing);
        }
    }
}
