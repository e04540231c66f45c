using System;
using static Melrevio.Common.Types;
using Melrevio.Gate.ClientConnection;
using Melrevio.Gate.DeviceProtocols;
using System.Threading;
using Melrevio.Gate.SettingManager;
using NLog;
using Melrevio.UUtils;

namespace Melrevio.Gate.TaskManager
{
    /// <summary>
    /// Disposable, so the owner must dispose it.
    /// </summary>
    interface IGateTaskManager : IDisposable
    {
        TaskMngrState State { get; set; } // состояние автомата
        IDeviceProtocol Protocol { get; set; } // ссылка на объект протоколо работы с прибором
        /// <summary>
        /// ConcurrentList, because tasks are added while DoWork runs.
        /// </summary>
        ConcurrentList<BaseTask> TaskList { get; set; }

        event EventHandler<TaskExecuteEventArgs> TaskExecutedHandler; // событие - обработка задачи завершена

        void ExecuteCommand(BaseTask task, out byte[] output); // выполняет запрос прибору
        void Add(BaseTask task); // добавление задачи в список на выполнение

        /// <summary>
        /// Runs until the token is cancelled.
        /// </summary>
        void DoWork(CancellationToken token); // метод работо объекта 

        void RemoveByCommand(Commands command); // Удаление задач из списка по Command
        /// <summary>
        /// Removes only the tasks that match both the address and the command.
        /// </summary>
        void RemoveByAddressAndCommand(int address, Commands command); // Удаление задач из списка по сложному индексу Address + Command
        void RemoveByClient(ClientConnectionObj clientConnection); // Удаление задач из списка по ClientConnection
        void RemoveTask(BaseTask task); // Удаляет из списка задач одну конкретную задачу
        void ClearTasks(); // Удаляет из списка задач все задачи
    }
}
