/*
 * A fluent front end that builds a command and passes it at once to the executor delegate given at
 * construction. That delegate decides how and whether the command runs. A chain starts with Name
 * and, optionally, AfterExecutingPerforms. It then ends either in Action, which creates and
 * submits a parameterless command, or in WithArguments, which moves the name and one to three
 * arguments into a typed builder whose Action submits the command. The after-execute callback is
 * attached only on the parameterless Action path. The function form returns a builder holding the
 * command's Result, so a follow-up action can use it.
 */
using System;

namespace Melrevio.CzgServices.TransactionService
{
    public class CzgCommandBuilder
    {
        /// <summary>
        /// This class does not check the executor for null, unlike the constructors of the typed
        /// builders.
        /// </summary>
        private readonly Action<ICzgCommand> commandExecutor;
        /// <summary>
        /// Stays null until Name is called, in which case the command is created with a null name.
        /// </summary>
        private string commandName;
        private Action afterExecute;

        public CzgCommandBuilder(Action<ICzgCommand> commandExecutor)
        {
            this.commandExecutor = commandExecutor;
        }

        public CzgCommandBuilder Name(string name)
        {
            commandName = name;
            return this;
        }

        public CzgCommandBuilder AfterExecutingPerforms(Action action)
        {
            afterExecute = action;
            return this;
        }

        public void Action(Action action)
        {
            var command = new CzgCommand(commandName, action);
            // The callback runs through the command's AfterExecute event, which CzgCommandBase
            // raises in a finally block. It therefore runs after execution even when the action
            // throws.
            if (afterExecute != null)
                command.AfterExecute += (sender, e) => afterExecute();

            command.Action = action;

            // The builder never runs the command itself. Whatever the executor does with it
            // decides when, and whether, the action runs.
            commandExecutor(command);
        }

        public CzgCommandWithArgumentsBuilder<TArg> WithArguments<TArg>(TArg arg)
        {
            return new CzgCommandWithArgumentsBuilder<TArg>(commandExecutor, commandName, arg);
        }

        public CzgCommandWithArgumentsBuilder<TArg1, TArg2> WithArguments<TArg1, TArg2>(TArg1 arg1, TArg2 arg2)
        {
            return new CzgCommandWithArgumentsBuilder<TArg1, TArg2>(commandExecutor, commandName, arg1, arg2);
        }

        public CzgCommandWithArgumentsBuilder<TArg1, TArg2, TArg3> WithArguments<TArg1, TArg2, TArg3>(TArg1 arg1, TArg2 arg2, TArg3 arg3)
        {
            return new CzgCommandWithArgumentsBuilder<TArg1, TArg2, TArg3>(commandExecutor, commandName, arg1, arg2, arg3);
        }
    }

    public class CzgCommandWithArgumentsBuilder<TArg>
    {
        private readonly Action<ICzgCommand> commandExecutor;
        private readonly string commandName;
        private readonly TArg arg;

        public CzgCommandWithArgumentsBuilder(Action<ICzgCommand> commandExecutor, string commandName, TArg arg)
        {
            if (commandExecutor == null) throw new ArgumentNullException("commandExecutor");

            this.commandExecutor = commandExecutor;
            this.commandName = commandName;
            this.arg = arg;
        }

        public void Action(Action<TArg> action)
        {
            if (action == null) throw new ArgumentNullException("action");

            // The one-argument action is adapted to the three-argument command. The two unused
            // slots are filled with null and ignored by the lambda.
            commandExecutor(new CzgCommand<TArg, object, object>(commandName, (param1, param2, dummy) => action(param1), arg, null, null));
        }

        public CzgCommandWithArgumentsAfterExecuteBuilder<TResult> Action<TResult>(Func<TArg, TResult> action)
        {
            if (action == null) throw new ArgumentNullException("action");

            // Result is read as soon as commandExecutor returns, so the executor must run the
            // command synchronously. If it only queues the command, the returned builder holds
            // default(TResult).
            var command = new CzgCommand<TArg, TResult>(commandName, action, arg);
            commandExecutor(command);

            return new CzgCommandWithArgumentsAfterExecuteBuilder<TResult>(command.Result);
        }
    }

    public class CzgCommandWithArgumentsAfterExecuteBuilder<TResult>
    {
        private readonly TResult result;

        public CzgCommandWithArgumentsAfterExecuteBuilder(TResult result)
        {
            this.result = result;
        }

        public void AfterExecute(Action<TResult> action)
        {
            // Runs the action immediately with the stored result. Nothing is deferred or tied to
            // the command's events.
            action(result);
        }
        public void AfterExecute<TArgs>(TArgs args, Action<TResult, TArgs> action)
        {
            // Extra state is passed in alongside the result instead of being captured by a
            // closure.
            action(result, args);
        }
    }

    public class CzgCommandWithArgumentsBuilder<TArg1, TArg2>
    {
        private readonly Action<ICzgCommand> commandExecutor;
        private readonly string commandName;
        private readonly TArg1 arg1;
        private readonly TArg2 arg2;

        public void Action(Action<TArg1, TArg2> action)
        {
            if (action == null) throw new ArgumentNullException("action");

            // Uses the same padding as the one-argument builder: the third slot is null and
            // ignored.
            commandExecutor(new CzgCommand<TArg1, TArg2, object>(commandName, (param1, param2, dummy) => action(param1, param2), arg1, arg2, null));
        }

        public CzgCommandWithArgumentsBuilder(Action<ICzgCommand> commandExecutor, string commandName, TArg1 arg1, TArg2 arg2)
        {
            if (commandExecutor == null) throw new ArgumentNullException("commandExecutor");

            this.commandExecutor = commandExecutor;
            this.commandName = commandName;
            this.arg1 = arg1;
            this.arg2 = arg2;
        }

    }

    public class CzgCommandWithArgumentsBuilder<TArg1, TArg2, TArg3>
    {
        private readonly Action<ICzgCommand> commandExecutor;
        private readonly string commandName;
        private readonly TArg1 arg1;
        private readonly TArg2 arg2;
        private readonly TArg3 arg3;

        public void Action(Action<TArg1, TArg2, TArg3> action)
        {
            if (action == null) throw new ArgumentNullException("action");

            // The three-argument command takes the action and arguments as given, so no adapter
            // lambda is needed.
            commandExecutor(new CzgCommand<TArg1, TArg2, TArg3>(commandName, action, arg1, arg2, arg3));
        }

        public CzgCommandWithArgumentsBuilder(Action<ICzgCommand> commandExecutor, string commandName, TArg1 arg1, TArg2 arg2, TArg3 arg3)
        {
            if (commandExecutor == null) throw new ArgumentNullException("commandExecutor");

            this.commandExecutor = commandExecutor;
            this.commandName = commandName;
            this.arg1 = arg1;
            this.arg2 = arg2;
            this.arg3 = arg3;
        }
    }
}
