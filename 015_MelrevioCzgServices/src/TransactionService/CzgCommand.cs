/*
 * Command types whose work runs through CzgCommandBase.Execute. It raises BeforeExecute, runs the
 * subclass's ExecuteAction, and raises AfterExecute even if the action throws. The variants hold a
 * settable parameterless action, one argument, a three-argument action packed into an
 * ArgumentTriplet and run through the one-argument form, or a function whose return value is kept
 * in Result. The undo events fire only when a caller invokes OnBeforeUndo and OnAfterUndo, because
 * nothing in the base class calls them.
 */
using System;

namespace Melrevio.CzgServices.TransactionService
{
    public class CzgCommand : CzgCommandBase
    {
        public Action Action { get; set; }

        public CzgCommand(string commandName, Action executeAction)
        {
            Name = commandName;
            this.Action = executeAction;
        }

        public CzgCommand(string commandName) : this(commandName, null)
        {
            
        }

        public CzgCommand() : this(string.Empty, null)
        {
            
        }

        /// <summary>
        /// A null Action is allowed, since the name-only and parameterless constructors leave it
        /// null. The command then does nothing when executed.
        /// </summary>
        protected override void ExecuteAction()
        {
            if (Action != null)
                Action();
        }
    }

    public class CzgCommand<TArg> : CzgCommandBase
    {
        private readonly Action<TArg> action;
        private readonly TArg arg;

        /// <summary>
        /// Unlike the parameterless CzgCommand, this class rejects a null delegate at construction,
        /// so ExecuteAction never has to check it.
        /// </summary>
        public CzgCommand(string name, Action<TArg> action, TArg arg) : base(name)
        {
            if (action == null) throw new ArgumentNullException("action");

            this.action = action;
            this.arg = arg;
        }

        protected override void ExecuteAction()
        {
            action(arg);
        }
    }

    public class CzgCommand<TArg1, TArg2, TArg3> : CzgCommand<ArgumentTriplet<TArg1, TArg2, TArg3>>
    {
        /// <summary>
        /// The three arguments are captured once in a triplet, and the lambda unpacks them. This
        /// reuses the single-argument command's storage and execution.
        /// </summary>
        public CzgCommand(string name, Action<TArg1, TArg2, TArg3> action, TArg1 arg1, TArg2 arg2, TArg3 arg3)
            : base(name,
                   x => action(x.Arg1, x.Arg2, x.Arg3),
                   new ArgumentTriplet<TArg1, TArg2, TArg3>(arg1, arg2, arg3))
        {

        }
    }

    public class CzgCommand<TArg, TResult> : CzgCommandBase
    {
        private readonly Func<TArg, TResult> action;
        private readonly TArg arg;

        public TResult Result { get; private set; }

        public CzgCommand(string name, Func<TArg, TResult> action, TArg arg) : base(name)
        {
            if (action == null) throw new ArgumentNullException("action");

            this.action = action;
            this.arg = arg;
        }

        protected override void ExecuteAction()
        {
            // Result keeps its default value until Execute runs, and it is overwritten on each
            // later execution. If the function throws, the previous value stays.
            Result = action(arg);
        }
    }

    public class ArgumentTriplet<TArg1, TArg2, TArg3>
    {
        public TArg1 Arg1 { get; private set; }
        public TArg2 Arg2 { get; private set; }
        public TArg3 Arg3 { get; private set; }

        public ArgumentTriplet(TArg1 arg1, TArg2 arg2, TArg3 arg3)
        {
            Arg1 = arg1;
            Arg2 = arg2;
            Arg3 = arg3;
        }
    }

    public abstract class CzgCommandBase : ICzgCommand
    {
        public event EventHandler BeforeExecute;
        protected virtual void OnBeforeExecute()
        {
            if (BeforeExecute != null) BeforeExecute(this, new EventArgs());
        }
        public event EventHandler BeforeUndo;
        /// <summary>
        /// This is public, unlike OnBeforeExecute, so code outside the hierarchy, such as the
        /// command manager's Undo, can raise it around its own restore step.
        /// </summary>
        public virtual void OnBeforeUndo()
        {
            if (BeforeUndo != null) BeforeUndo(this, new EventArgs());
        }
        public event EventHandler AfterExecute;
        protected virtual void OnAfterExecute()
        {
            if (AfterExecute != null) AfterExecute(this, new EventArgs());
        }
        public event EventHandler AfterUndo;
        public virtual void OnAfterUndo()
        {
            if (AfterUndo != null) AfterUndo(this, new EventArgs());
        }

        public string Name { get; set; }

        public void Execute()
        {
            // AfterExecute is raised in the finally block, so listeners see it even when
            // ExecuteAction throws. The exception still propagates afterwards.
            OnBeforeExecute();
            try
            {
                ExecuteAction();
            }
            finally
            {
                OnAfterExecute();
            }
        }

        protected abstract void ExecuteAction();

        /// <summary>
        /// Name defaults to an empty string, not null.
        /// </summary>
        protected CzgCommandBase() : this(string.Empty)
        {

        }

        protected CzgCommandBase(string name)
        {
            Name = name;
        }
    }
}
