/*
 * Supplies shared plumbing for configuration view models. The configuration and command manager
 * set on a parent are pushed down to its registered child view models, and the configuration is
 * also passed to registered command suites. Changes are applied as commands, routed through the
 * command manager when one exists. Property change notification can be raised for one property or,
 * through reflection, for every public property at once.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Reflection;
using System.Runtime.CompilerServices;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGForms.Commands;
using Melrevio.CzgServices.TransactionService;
using Melrevio.CZGWpfPresentation.ViewModels;

namespace Melrevio.CZGForms.ViewModels
{
    /// <summary>
    /// базовая модель представления
    /// </summary>
    public class ViewModelBase : IViewModel, INotifyPropertyChanged
    {
        /// <summary>
        /// список моделей представления для редактирования плочек конфигурации
        /// </summary>
        private readonly List<IViewModel> _children = new List<IViewModel>();

        /// <summary>
        /// Command suites receive only the configuration, not the command manager.
        /// </summary>
        private readonly List<CzgCommandSuiteBase> _commandSuites = new List<CzgCommandSuiteBase>();

        /// <summary>
        /// свойство, отвечающее за конфигурацию
        /// </summary>
        private CzgConfig2 _czgConfig;

        /// <summary>
        /// свойство доступа к конфигурации
        /// </summary>
        public CzgConfig2 CzgConfig
        {
            get { return _czgConfig; }
            set
            {
                // Overrides detach from the outgoing configuration before the field changes and
                // then wire the new one; a null configuration is neither unwired nor wired.
                if (_czgConfig != null) UnwireCzgEvents(_czgConfig);

                _czgConfig = value;

                if (_czgConfig != null) WireCzgEvents(_czgConfig);

                // Children and suites are updated before OnCzgConfigChanged runs, so an override
                // already sees them working with the new configuration.
                foreach (var child in _children)
                    child.CzgConfig = value;

                foreach (var commandSuite in _commandSuites)
                    commandSuite.CzgConfig = value;

                OnCzgConfigChanged();
            }
        }

        private CzgCommandManager _commandManager;
        /// <summary>
        /// менеджер команд изменения конфигурации
        /// </summary>
        public CzgCommandManager CommandManager
        {
            get { return _commandManager; }
            set
            {
                // Unlike CzgConfig, this setter does not pass the manager to command suites.
                _commandManager = value;

                foreach (var child in _children)
                    child.CommandManager = value;

                OnCommandManagerChanged();
            }
        }

        /// <summary>
        /// идёт обновление (выставляется представлением)
        /// </summary>
        public bool IsUpdating { get; set; }

        /// <summary>
        /// метод обновления модели представления
        /// </summary>
        public virtual void Update()
        {
            // Notifies this model's own properties before updating its children, and so on
            // recursively down the tree.
            NotifyPropertiesChanged();

            foreach (var child in _children)
                child.Update();
        }

        protected void AddChild(IViewModel viewModel)
        {
            _children.Add(viewModel);
        }

        protected void AddChildren(params IViewModel[] viewModels)
        {
            foreach (var vm in viewModels)
                AddChild(vm);
        }

        protected void ExecuteCommand(ICzgCommand czgCommand)
        {
            // Without a command manager, the command runs directly.
            if (CommandManager != null)
                CommandManager.Execute(czgCommand);
            else
                czgCommand.Execute();
        }

        protected void RegisterCommandSuite(CzgCommandSuiteBase commandSuite)
        {
            _commandSuites.Add(commandSuite);
        }

        protected virtual void OnCzgConfigChanged()
        {

        }

        protected virtual void OnCommandManagerChanged()
        {

        }

        protected virtual void WireCzgEvents(CzgConfig2 czgConfig)
        {
        }

        protected virtual void UnwireCzgEvents(CzgConfig2 czgConfig)
        {
        }

        /// <summary>
        /// событие, отвечающее за обновление свойства у модели представления
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = (a, b) => { };

        protected void NotifyPropertyChanged([CallerMemberName] string propName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propName));
        }

        protected void NotifyPropertiesChanged()
        {
            // GetProperties on the runtime type also includes the public properties of derived
            // classes, so each call raises one event per property, and bound views may re-read
            // getters that build new lists.
            var viewModelProperties = GetType().GetProperties();
            foreach (var propInfo in viewModelProperties)
                NotifyPropertyChanged(propInfo.Name);
        }

        protected void NotifyPropertyChanged<TViewModel>(TViewModel viewModel, Expression<Func<TViewModel, object>> propExpression)
        {
            // Calls the event without a null check; this relies on the empty handler attached at
            // its declaration, which outside code cannot remove.
            PropertyChanged(this, new PropertyChangedEventArgs(StaticReflection.GetMemberName(propExpression)));
        }
    }
}
