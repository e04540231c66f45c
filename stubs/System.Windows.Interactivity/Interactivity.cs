// Stand-in for System.Windows.Interactivity (not served here): Behavior<T> as a base class, Interaction.Triggers, EventTrigger, InvokeCommandAction.
using System;
using System.Reflection;
using System.Windows;
using System.Windows.Input;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.microsoft.com/expression/2010/interactivity", "System.Windows.Interactivity")]

namespace System.Windows.Interactivity
{
    public abstract class Behavior : InteractionFreezable
    {
        public DependencyObject AssociatedObject { get; }

        protected virtual void OnAttached() { }

        protected virtual void OnDetaching() { }
    }

    public abstract class Behavior<T> : Behavior where T : DependencyObject
    {
        protected new T AssociatedObject => (T)base.AssociatedObject;
    }

    public class InteractionFreezable : Freezable
    {
        protected override Freezable CreateInstanceCore() => (Freezable)Activator.CreateInstance(GetType());
    }

    public abstract class TriggerAction : InteractionFreezable
    {
        internal void CallInvoke(object parameter) => Invoke(parameter);

        protected abstract void Invoke(object parameter);
    }

    public class TriggerActionCollection : FreezableCollection<TriggerAction> { }

    [ContentProperty("Actions")]
    public abstract class TriggerBase : InteractionFreezable
    {
        public TriggerActionCollection Actions { get; } = new TriggerActionCollection();

        public DependencyObject AssociatedObject { get; private set; }

        public void Attach(DependencyObject obj)
        {
            AssociatedObject = obj;
            OnAttached();
        }

        protected virtual void OnAttached() { }

        protected void InvokeActions(object parameter)
        {
            foreach (var a in Actions) a.CallInvoke(parameter);
        }
    }

    public class EventTrigger : TriggerBase
    {
        public string EventName { get; set; }

        protected override void OnAttached()
        {
            EventInfo ev = AssociatedObject.GetType().GetEvent(EventName);
            if (ev == null) return;
            MethodInfo m = typeof(EventTrigger).GetMethod(nameof(OnEvent), BindingFlags.NonPublic | BindingFlags.Instance);
            ev.AddEventHandler(AssociatedObject, Delegate.CreateDelegate(ev.EventHandlerType, this, m));
        }

        private void OnEvent(object sender, EventArgs e) => InvokeActions(e);
    }

    public class TriggerCollection : FreezableCollection<TriggerBase> { }

    public static class Interaction
    {
        public static readonly DependencyProperty TriggersProperty =
            DependencyProperty.RegisterAttached("ShadowTriggers", typeof(TriggerCollection), typeof(Interaction));

        public static TriggerCollection GetTriggers(DependencyObject obj)
        {
            if (!(obj.GetValue(TriggersProperty) is TriggerCollection c))
            {
                c = new TriggerCollection();
                obj.SetValue(TriggersProperty, c);
                c.Changed += (s, e) => { foreach (var t in c) if (t.AssociatedObject == null) t.Attach(obj); };
            }
            return c;
        }
    }

    public class InvokeCommandAction : TriggerAction
    {
        public static readonly DependencyProperty CommandProperty =
            DependencyProperty.Register(nameof(Command), typeof(ICommand), typeof(InvokeCommandAction));
        public static readonly DependencyProperty CommandParameterProperty =
            DependencyProperty.Register(nameof(CommandParameter), typeof(object), typeof(InvokeCommandAction));

        public ICommand Command { get => (ICommand)GetValue(CommandProperty); set => SetValue(CommandProperty, value); }
        public object CommandParameter { get => GetValue(CommandParameterProperty); set => SetValue(CommandParameterProperty, value); }

        protected override void Invoke(object parameter)
        {
            if (Command != null && Command.CanExecute(CommandParameter)) Command.Execute(CommandParameter);
        }
    }
}
