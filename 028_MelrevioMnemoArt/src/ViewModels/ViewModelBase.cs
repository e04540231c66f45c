using System.ComponentModel;
using System.Globalization;
using System.Reflection;
using Melrevio.CzgServices.TransactionService;

namespace Melrevio.MnemoArt.ViewModels
{
    /// <summary>
    /// Представляет базовый класс для View-модели.
    /// </summary>
    public abstract class ViewModelBase : INotifyPropertyChanged
    {
        /// <summary>
        /// Менеджер комманд.
        /// </summary>
        private CzgCommandManager _commandManager;

        #region INotifyPropertyChanged: Реализация в ViewModelBase

        /// <summary>
        /// Происходит, когда значение свойства было изменено.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };

        #endregion

        /// <summary>
        /// Менеджер комманд.
        /// </summary>
        public CzgCommandManager CommandManager
        {
            // This may be null; ExecuteCommand then runs commands directly and they cannot be
            // undone.
            get
            {
                return this._commandManager;                
            }

            set 
            {
                this._commandManager = value;
                // Derived classes are notified after the field is set, so they can read the new
                // manager.
                this.OnCommandManagerChanged();
            }
        }

        /// <summary>
        /// Выполнение комманды.
        /// </summary>
        /// <param name="czgCommand">Команда.</param>
        protected void ExecuteCommand(ICzgCommand czgCommand)
        {
            if (this.CommandManager != null)
            {
                // Going through the manager makes the command part of the undo history.
                this.CommandManager.Execute(czgCommand);
            }
            else
            {
                czgCommand.Execute();
            }
        }

        /// <summary>
        /// Выполнение комманды.
        /// </summary>
        /// <param name="name">Имя команды.</param>
        protected CzgCommandBuilder ExecuteCommand(string name)
        {
            // The builder calls back into ExecuteCommand(ICzgCommand), so whatever it builds
            // follows the same manager-or-direct rule.
            return new CzgCommandBuilder(this.ExecuteCommand)
                .Name(name);
        }

        /// <summary>
        /// Выполнение комманды.
        /// </summary>
        /// <param name="commandNameFormat">Строка форматирования имени команты.</param>
        /// <param name="args">Аргументы для форматирования имени комманды.</param>
        public CzgCommandBuilder ExecuteCommand(string commandNameFormat, params object[] args)
        {
            // Formats the name with the current culture, so numbers in command names follow the
            // user's locale.
            return this.ExecuteCommand(string.Format(CultureInfo.CurrentCulture, commandNameFormat, args));
        }

        #region Реализация в ViewModelBase

        /// <summary>
        /// Вызывает событие PropertyChanged.
        /// </summary>
        protected void NotifyPropertyChanged(string propertyName)
        {
            // No null check is needed because the event starts with an empty delegate.
            this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Вызывает событие PropertyChanged для всех свойств.
        /// </summary>
        protected void NotifyPropertiesChanged()
        {
            // Raises one event for every public property, including inherited ones such as
            // CommandManager.
            foreach (PropertyInfo propertyInfo in GetType().GetProperties())
            {
                this.NotifyPropertyChanged(propertyInfo.Name);
            }
        }

        #endregion

        /// <summary>
        /// Обработчик события установки менеджера комманд.
        /// </summary>
        protected virtual void OnCommandManagerChanged()
        {
        }
    }
}
