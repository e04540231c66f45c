/*
 * Base for a tree of view models: each node holds a configuration, a command manager and a list of
 * children, and the setters for both push the new value to every child. Assigning CzgConfig
 * rewires config events, derives the host application type, calls Initialize and then Update.
 * Update does nothing without a configuration; otherwise it runs Updating with FromUser false,
 * which recomputes properties, announces every public property and updates each child. Edits go
 * through ExecuteCommand, which builds a named command and runs it through CommandManager when one
 * is set, or directly otherwise.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Reflection;

using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2;
using Melrevio.CzgServices.TransactionService;
using System.Globalization;
using Melrevio.Common;
using Syrotec.AltFXtension;

namespace Melrevio.CZGWpfPresentation.ViewModels
{
    public class ViewModelBase : IViewModel, INotifyPropertyChanged
    {
        /// <summary>
        /// Children are only ever added in this class; AddChild passes them the current
        /// CommandManager.
        /// </summary>
        private readonly List<IViewModel> _children = new List<IViewModel>();
        /// <summary>
        /// True except while PerformUpdating runs a refresh.
        /// </summary>
        private bool _fromUser = true;
        private HostApplicationType _hostApplicationType = HostApplicationType.Undefined;

        /// <summary>
        /// Событие, уведомляющее об изменениях свойства вьюмодели
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = (a, b) => { };

        /// <summary>
        /// Признак, указывающий, что все доступно для обновления
        /// </summary>
        private bool _isUpdating;
        public virtual bool IsUpdating
        {
            get { return _isUpdating;  }
            set
            {
                _isUpdating = value;
                // Each child receives the same flag, so setting it on a root reaches the whole
                // tree.
                foreach (var child in _children)
                    child.IsUpdating = _isUpdating;
            } 
        }

        /// <summary>
        /// Признак, указывающий, выполняется ли обновление правильно
        /// </summary>
        public bool IsSuccess { get; protected set; }

        /// <summary> 
        /// тип программы, в которую входит вьюмодель
        /// </summary>
        public HostApplicationType HostApplicationType { get => _hostApplicationType; }

        /// <summary>
        /// Контейнер конфигурации базового класса
        /// </summary>
        private CzgConfig2 _czgConfig;
        public CzgConfig2 CzgConfig
        {
            get => _czgConfig;

            set
            {
                // Handlers are detached from the old configuration before the new one is wired, so
                // the old config no longer calls into this view model.
                if (_czgConfig != null)
                    UnwireCzgEvents(_czgConfig);

                _czgConfig = value;

                if (_czgConfig != null)
                    WireCzgEvents(_czgConfig);

                foreach (var viewModel in _children)
                    viewModel.CzgConfig = value;
                // The host type is recomputed on every assignment, including null.
                _hostApplicationType = (HostApplicationType)(Melrevio.CZGLib.CZG.CzgConfigBase.GetHostAppType(_czgConfig));

                // Initialize runs before Update, so derived setup is in place before the first
                // refresh; with a null config Update returns at once.
                Initialize();

                Update();
            }
        }
        private CzgCommandManager _commandManager;

        /// <summary>
        ///  Конструктор
        /// </summary>
        public ViewModelBase()
        {
            IsSuccess = true;
        }

        /// <summary>
        /// Менеджер команд
        /// </summary>
        public CzgCommandManager CommandManager
        {
            get { return _commandManager; }
            set
            {
                _commandManager = value;

                foreach (var viewModel in _children)
                    viewModel.CommandManager = value;

                // OnCommandManagerChanged runs after the children have received the new manager.
                OnCommandManagerChanged();
            }
        }

        /// <summary>
        /// Признак. указывающий, что изменения свойств в ViewModel происходят из-за
        /// изменений в файле конфигурации, а не пользователем в GUI. 
        /// </summary>
        protected bool FromUser { get { return _fromUser; } }

        /// <summary>
        /// Имя ViewModel
        /// </summary>
        public string ViewName { get; set; }

        /// <summary>
        /// Описание назначения ViewModel
        /// </summary>
        public string ViewDescription { get; set; }

        /// <summary>
        /// Переменная для хранения пути к картинке для ViewModel в визуализации 
        /// </summary>
        public string ViewImagePath => $"/Melrevio.CZGWpfPresentation;component/Images/{ViewImageFileName}";

        /// <summary>
        /// Изображение окна с поисание протокола конфигурирования
        /// </summary>
        public string ViewImageFileName { get; set; }

        /// <summary>
        /// Обновляет вьюмодель
        /// </summary>
        public void Update()
        {
            if (CzgConfig == null)
                return;

            // Example: for a parent with one child, the parent's properties are recomputed and
            // announced, then the child's Update repeats these steps for its own subtree.
            PerformUpdating(Updating);
        }

        /// <summary>
        /// Recomputes properties only: it raises no notifications, skips children and leaves
        /// FromUser unchanged.
        /// </summary>
        public void UpdateProperty()
        {
            UpdateProperties();
        }

        /// <summary>
        /// Методы для обновления инф-ии с формы
        /// </summary>
        //------------------------------------------------------------------
        protected virtual void Updating()
        {
            UpdateProperties();
            // Every public property is announced by name after recomputation, so bindings reread
            // all values.
            NotifyPropertiesChanged();

            foreach (var child in _children)
                child.Update();
        }

        /// <summary>
        /// Методы для обновления инф-ии с формы
        /// </summary>
        //------------------------------------------------------------------
        protected virtual void UpdateProperties()
        {
        }

        protected void PerformUpdating(Action updating)
        {
            if (updating == null) throw new ArgumentNullException("updating");

            // While the action runs, FromUser reads false, so setters can tell refresh-driven
            // changes from user edits; finally restores true even if the action throws. A nested
            // call sets it back to true when the inner call ends.
            _fromUser = false;
            try
            {
                updating();
            }
            finally
            {
                _fromUser = true;
            }
        }

        protected void LoadSampleData(Action sampleDataLoading)
        {
            PerformUpdating(sampleDataLoading);
        }

        protected void AddChild(IViewModel viewModel)
        {
            _children.Add(viewModel);
            // The child gets the manager current at this moment and later ones through the
            // CommandManager setter; the config is not passed here.
            viewModel.CommandManager = CommandManager;
        }

        protected void AddChildren(params IViewModel[] viewModels)
        {
            foreach (var viewModel in viewModels)
                AddChild(viewModel);
        }

        /// <summary>
        /// Вызывает команды исполнения 
        /// </summary>
        protected void ExecuteCommand(ICzgCommand czgCommand)
        {
            if (CommandManager != null)
                CommandManager.Execute(czgCommand);
            else
                czgCommand.Execute();
        }

        //-------------------------------------------------------------------
        protected CzgCommandBuilder ExecuteCommand(string name)
        {
            // The builder is given ExecuteCommand(ICzgCommand) as its callback, so the built
            // command takes the same dispatch path.
            return
                new CzgCommandBuilder(ExecuteCommand).
                    Name(name);
        }

        protected CzgCommandBuilder ExecuteCommand(string commandNameFormat, params object[] args)
        {
            // The name is formatted with the current culture; for example, format "Remove {0}"
            // with argument 5 gives "Remove 5".
            return ExecuteCommand(string.Format(CultureInfo.CurrentCulture, commandNameFormat, args));
        }

        protected virtual void Initialize() { }
        protected virtual void OnCommandManagerChanged() { }
        protected virtual void WireCzgEvents(CzgConfig2 czgConfig) { }
        protected virtual void UnwireCzgEvents(CzgConfig2 czgConfig) { }

        /// <summary>
        /// Метод для уведомления подписчиков об изменении свойств
        /// </summary>
        /// <param name="propName">Имя свойства</param>
        public void NotifyPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propName = null)
        {
            // The event starts with an empty handler, so it can be raised without a null check.
            PropertyChanged(this, new PropertyChangedEventArgs(propName));
        }

        /// <summary>
        /// Метод для уведомления подписчиков об изменении всех свойств
        /// </summary>
        protected void NotifyPropertiesChanged()
        {
            // Reflection lists the public properties of the runtime type, so properties declared
            // in derived classes are included.
            foreach (PropertyInfo propertyInfo in GetType().GetProperties())
                NotifyPropertyChanged(propertyInfo.Name);
        }

        protected void NotifyPropertyChanged<TViewModel>(TViewModel viewModel, Expression<Func<TViewModel, object>> propExpression)
        {
            // The property name is read from the expression through StaticReflection.
            PropertyChanged(this, new PropertyChangedEventArgs(StaticReflection.GetMemberName<TViewModel>(propExpression)));
        }

        /// <summary>
        /// Метод для уведомления подписчиков об изменении свойств
        /// </summary>
        protected void RaisePropertyChanged<T>(Expression<Func<T>> selectorExpression)
        {
            if (selectorExpression == null) throw new ArgumentNullException("selectorExpression");

            var body = selectorExpression.Body as MemberExpression;

            if (body == null)
            {
                // When T differs from the property's type, for example object for an int property,
                // the member access is wrapped in a conversion, so its operand is checked too.
                // Example: () => Count yields the name Count.
                var unaryExpr = selectorExpression.Body as UnaryExpression;
                if (unaryExpr != null)
                    body = unaryExpr.Operand as MemberExpression;
            }

            if (body == null) throw new ArgumentException("The body must be a member expression");

            NotifyPropertyChanged(body.Member.Name);
        }
    }
}
