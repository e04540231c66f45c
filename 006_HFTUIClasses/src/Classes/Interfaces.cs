using HFTransceiverClasses;

namespace HFTUIClasses.Classes
{
    /// <summary>
    /// Интерфейс контролов отображающих состояние терминала
    /// </summary>
    public interface IActivatable
    {
        /// <summary>
        /// Подключение к событиям терминала
        /// </summary>
        void Activate();

        /// <summary>
        /// Отключение от событий терминала
        /// </summary>
        void Deactivate();
    }

    /// <summary>
    /// Интерфейс для контролов работающих с терминалом
    /// </summary>
    public interface ITerminal
    {
        /// <summary>
        /// Терминал
        /// </summary>
        HFTTerminal Terminal { get; }
    }

    /// <summary>
    /// Интерфейс контролов могущих обновлять свой вид
    /// </summary>
    public interface IUpdatable
    {
        /// <summary>
        /// Обновить вид контрола
        /// </summary>
        void UpdateView();
    }

    /// <summary>
    /// Parameterless callback used by IUpdateSubscriber for update notifications.
    /// </summary>
    public delegate void UpdateDelegate();

    /// <summary>
    /// Интерфейс контролов подписывающихся на событие обновления
    /// </summary>
    public interface IUpdateSubscriber
    {
        /// <summary>
        /// Хендлер подписывающися на событие обновления
        /// </summary>
        UpdateDelegate UpdateSubscriberHandler { get; set; }
    }
}
