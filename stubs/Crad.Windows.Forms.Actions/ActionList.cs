// Stand-in for Crad.Windows.Forms.Actions.ActionList: holds the actions of a form, binds them to
// its menu items, toolbar items and buttons (SetAction), and updates every action (DoUpdate) when
// the application is idle, so that Enabled/Checked follow the handlers of Update.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace Crad.Windows.Forms.Actions
{
    public class ActionList : Component, ISupportInitialize
    {
        private readonly Dictionary<Component, Action> bindings = new Dictionary<Component, Action>();
        private ContainerControl containerControl;
        private bool idleHooked;

        public ActionList(IContainer container)
        {
            container?.Add(this);
        }

        public List<Action> Actions { get; } = new List<Action>();

        /// <summary>The form the actions belong to; once set, actions are updated when the application is idle.</summary>
        public ContainerControl ContainerControl
        {
            get { return containerControl; }
            set
            {
                containerControl = value;
                if (value != null && !idleHooked && !DesignMode)
                {
                    Application.Idle += OnIdle;
                    idleHooked = true;
                }
            }
        }

        /// <summary>Binds a menu item, toolbar item or button to an action (null unbinds it).</summary>
        public void SetAction(Component component, Action action)
        {
            if (component == null) throw new ArgumentNullException(nameof(component));
            Action old;
            if (bindings.TryGetValue(component, out old))
            {
                old.RemoveTarget(component);
                bindings.Remove(component);
            }
            if (action == null) return;
            if (!Actions.Contains(action)) Actions.Add(action);
            bindings[component] = action;
            action.AddTarget(component);
        }

        /// <summary>Raises Update on every action.</summary>
        public void DoUpdate()
        {
            foreach (var action in Actions)
                action.DoUpdate();
        }

        private void OnIdle(object sender, EventArgs e)
        {
            var control = containerControl as Control;
            if (control != null && (control.IsDisposed || !control.Visible)) return;
            DoUpdate();
        }

        public void BeginInit() { }

        public void EndInit() { }

        protected override void Dispose(bool disposing)
        {
            if (disposing && idleHooked)
            {
                Application.Idle -= OnIdle;
                idleHooked = false;
            }
            base.Dispose(disposing);
        }
    }
}
