/*
 * Represents one gate request, a command aimed at an Address with optional parameters, that
 * several client connections can share. CanEmbedWith and Embed merge a matching request into an
 * existing task. A match means the same address, command, period, repeats, type and parameters,
 * plus the same state for periodic requests. The merge adds the newcomer's first subscriber
 * instead of keeping a duplicate task. The UnSubscribe overloads drop subscribers by connection,
 * task id or command. When none remain on a task whose Type is not the enum's zero value, they set
 * State to ErrorStop. CanBeDone and ShouldBeHandledBy read the same subscriber list to decide
 * whether the task may run and which connections it serves.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melrevio.Common;
using Melrevio.Gate.ClientConnection;
using Melrevio.UUtils;

namespace Melrevio.Gate
{
    class BaseTask
    {
        #region Task Subscriber

        /// <summary>
        /// Embed and the UnSubscribe overloads all work on this one list; Embed locks on it while
        /// it checks for duplicates and adds.
        /// </summary>
        private readonly ConcurrentList<TaskSubscriber> _subscribers = new ConcurrentList<TaskSubscriber>();

        #endregion

        #region Fields

        public Types.Commands Command = Types.Commands.GetLineResistance;
        public Types.Messages MiddleReturnMessage = Types.Messages.Unknown;
        public List<byte> MiddleTaskResult = new List<byte>();
        /// <summary>
        /// Tick zero equals DateTime.MinValue, so a new task's next handling time is already in the
        /// past.
        /// </summary>
        public DateTime NextHandleTime = new DateTime(0);
        /// <summary>
        /// Defaults to 10000, so a task is periodic unless Period is set to zero or less;
        /// CanEmbedWith also requires equal periods before merging.
        /// </summary>
        public int Period = 10000;
        public Types.Messages ReturnMessage = Types.Messages.Unknown;
        public TaskState State = TaskState.Idle;
        public List<byte> TaskResult = new List<byte>();
        public TaskType Type = TaskType.User;
        /// <summary>
        /// May be null; CanEmbedWith compares parameters byte by byte only when both tasks have
        /// them.
        /// </summary>
        public byte[] TaskParams;
        //Количество повторений 
        public int Repeats;
        //Кол-во попыток отправить задачу
        public int TimeOuts; 

        #endregion

        #region Properties

        public int Address { get; set; }

        public DateTime BeginHandleTime { get; set; }

        //Проверка, можно ли выполнить задачу
        public bool CanBeDone
        {
            get
            {
                // Periodic and system tasks pass regardless of subscribers. A user task needs at
                // least one subscriber, and every subscriber's chain down to
                // Protocol.Client.Client must be non-null with Client reporting Connected. The
                // checks are ordered so each Any only dereferences members that earlier checks
                // proved non-null.
                if (IsPeriodic || Type == TaskType.System)
                    return true;

                else if (Subscribers.Count == 0)
                    return false;

                else if (Subscribers.Any(x => x.ClientConnection == null))
                    return false;

                else if (Subscribers.Any(x => x.ClientConnection.Protocol == null))
                    return false;

                else if (Subscribers.Any(x => x.ClientConnection.Protocol.Client == null))
                    return false;

                else if (Subscribers.Any(x => x.ClientConnection.Protocol.Client.Client == null))
                    return false;

                else if (Subscribers.Any(x => !x.ClientConnection.Protocol.Client.Connected))
                    return false;

                else
                    return true;
            }
        }

        //Список подписчиков
        public ConcurrentList<TaskSubscriber> Subscribers
        {
            get { return _subscribers; }
        }

        //Проверка, периодическая ли задача
        public bool IsPeriodic
        {
            // Zero or a negative Period marks a one-shot task.
            get { return Period > 0; }
        }

        #endregion

        public string GetClientTaskIDs()
        {
            if (Subscribers.Count == 0)
                return string.Empty;

            // Example: ids 5 and 7 give "5,7"; a single id 5 gives "5"; with no subscribers the
            // earlier return gives an empty string.
            var tasks = Subscribers.Select(x => Convert.ToString(x.ClientTaskId)).ToArray();    
            return tasks.Length > 1 ? string.Join(",", tasks) :
                Subscribers.Any() ? Convert.ToString(Subscribers.First().ClientTaskId) : string.Empty;
        }

        //Проверка, можно ли добавить задачу (или объединить её с тем же запросом)
        public bool CanEmbedWith(BaseTask toEmbed)
        {
            if (toEmbed == null)
                return false;

            // A periodic request must also be in the same state as this task; one-shot requests
            // skip this check.
            if (toEmbed.IsPeriodic)
                if (toEmbed.State != State)
                    return false;
            if (toEmbed.Address != Address) 
                return false;
            if (toEmbed.Command != Command)
                return false;
            // Commands rejected by Types.CommandSupportsEmbedding are never merged, even when
            // every other field matches.
            if (!Types.CommandSupportsEmbedding(Command))
                return false;
            if (toEmbed.Period != Period)
                return false;
            if (toEmbed.Repeats != Repeats)
                return false;
            if (toEmbed.Type != Type)
                return false;

            // If either side has null TaskParams, the parameters are not compared, so a request
            // without parameters can merge with one that has them.
            if (toEmbed.TaskParams != null && TaskParams != null)
                if (!toEmbed.TaskParams.SequenceEqual(TaskParams))
                    return false;

            return true;
            
        }

        //Подписать ли задачу другого клиента на уже имеющуюся задачу
        public void Embed(BaseTask toEmbed)
        {
            //Проверяем на возможность подписки
            if (!CanEmbedWith(toEmbed))
                return;

            //Если проверки пройдены, берём подписчиков добавляемой задачи
            var subsriber = toEmbed.Subscribers.FirstOrDefault();
                       
            //Подписываем добавляемую задачу к существующей, если такого подписчика уже нет
            lock(Subscribers)
                if(subsriber != null
                    && !Subscribers.Contains(subsriber)                  
                    && !Subscribers.Any(t=>t.ClientConnection == subsriber.ClientConnection))
                    Subscribers.Add(subsriber);
        }

        public void UnSubscribe(int taskID, ClientConnectionObj connection)
        {
            // Removes only a subscriber matching both the client's task id and its connection, so
            // the same id from another connection stays subscribed.
            foreach (var sub in Subscribers.Where(sub => sub.ClientTaskId == taskID && sub.ClientConnection == connection))
                Subscribers.Remove(sub);

            MarkTaskToDelIfNoSubscribers();
        }
        
        public void UnSubscribe(ClientConnectionObj connection)
        {
            // Drops every subscription held by the given connection, whatever its task id.
            foreach (var subscriber in Subscribers)
                if (subscriber.ClientConnection == connection)
                    Subscribers.Remove(subscriber);

            MarkTaskToDelIfNoSubscribers();
        }

        public void UnSubscribe(int address, Types.Commands command)
        {            
            // When address and command match this task, subscribers from all connections are
            // removed; otherwise the list is untouched, but the empty-list check still runs.
            if (command == Command && address == Address)
                Subscribers.Clear();

            MarkTaskToDelIfNoSubscribers();
        }

        public void UnSubscribe(int taskId, Types.Commands command, ClientConnectionObj connection)
        {
            // The command is compared with this task's Command rather than per subscriber, so a
            // mismatched command removes nothing.
            foreach (var sub in Subscribers.Where(sub => Command == command && sub.ClientConnection == connection && sub.ClientTaskId == taskId))
                Subscribers.Remove(sub);
            
            MarkTaskToDelIfNoSubscribers();
        }

        public bool ShouldBeHandledBy(ClientConnectionObj connection)
        {
            return Subscribers.Any(ts => ts.ClientConnection == connection);
        }

        private void MarkTaskToDelIfNoSubscribers()
        {
            // Type is compared with the enum's zero value: a task of that type keeps its state
            // with no subscribers, while any other type is set to ErrorStop.
            if (Subscribers.Count == 0 && Type != 0)
            {
                State = TaskState.ErrorStop;
            }
        }

        /// <summary>
        /// Pairs a client connection with the task id that client used, so one shared task can be
        /// matched back to each client under its own id.
        /// </summary>
        public class TaskSubscriber
        {
            public ClientConnectionObj ClientConnection { get; set; }
            public int ClientTaskId { get; set; }
        }

    }
}
