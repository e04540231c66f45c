using System;
using System.Collections.Generic;
using System.Linq;
using Melrevio.ARMLib.Debug;
using Melrevio.ARMLib.Properties;

namespace Melrevio.ARMLib.MemoryMap
{

	
	/// <summary>
	/// Класс предназначенный для обработки считывания карты памяти терминала.
	/// </summary>
	public class TermMemReader
	{
		#region Поля класса

		/// <summary>
		/// Список считываний.
		/// </summary>
		private readonly List<MemReaderInfo> MemReaders = new List<MemReaderInfo>();

		/// <summary>
		/// Последний номер посылки.
		/// </summary>
		private int lastid = 1;

		/// <summary>
		/// Максимальное кол-в запросов.
		/// </summary>
		public static int MaxMemReaderCount = 10000;
		
		/// <summary>
		/// Ссылка на терминал со считывающим устройством.
		/// </summary>
		public Terminals.TerminalE3.Terminal Terminal;
		#endregion

		#region События
		/// <summary>
		/// Добавилось считывание.
		/// </summary>
		public event NewReaderEventHandler NewReaderHandler = null;

		/// <summary>
		/// Удалилось считывание.
		/// </summary>
		public event RemoveReaderEventHandler RemoveReaderHandler = null;

		#endregion
			
		#region Методы

		/// <summary>
		/// Конструктор класса получает идентификаторы для терминала.
		/// </summary>
		/// <param name="terminal">Терминал на котором работает объект.</param>
		public TermMemReader(Terminals.TerminalE3.Terminal terminal)
		{
			Terminal = terminal;
		}

		/// <summary>
		/// Получает новый номер запроса.
		/// </summary>
		/// <returns>Номер запроса.</returns>
		private int GetID()
		{
			// IDs stay in the range 1..MaxMemReaderCount; a candidate already in use is skipped by
			// stepping to the next one with wraparound.
			int result = lastid;
			// Подходящего номера нет сначала.
			bool flag = true;
			while (flag)
			{
				flag = false;
				// Проверяем подходящего номера сначала.
				lock (MemReaders)
				{
					if (!MemReaders.Any(memReaderInfo => memReaderInfo.ID == result))
					{
						// Here continue re-tests the while condition, which is now false, so the
						// loop ends with a free ID.
						continue;
					}
				}

				flag = true;
				result += 1;
				// Wraparound step: with MaxMemReaderCount 10000, candidate 10000 becomes 10001 %
				// 10000 + 1 = 2.
				result %= MaxMemReaderCount;
				result += 1;
			}
			lastid = result;
			// The next search starts after the ID just issued, so recently freed IDs are not
			// reused right away.
			lastid %= MaxMemReaderCount;
			lastid += 1;
			return result;
		}
		
		/// <summary>
		/// Генератор события NewReaderEvent.
		/// </summary>
		/// <param name="e">Передаваемые аргументы вместе с событием.</param>
		private void OnNewReaderEventHandler(NewReaderEventArgs e)
		{		  
			if (NewReaderHandler != null)
				NewReaderHandler(this, e);
		}

		/// <summary>
		/// Генератор события OnRemoveReaderEventHandler.
		/// </summary>
		/// <param name="e">Передаваемые аргументы вместе с событием.</param>
		private void OnRemoveReaderEventHandler(RemoveReaderEventArgs e)
		{
			if (RemoveReaderHandler != null)
				RemoveReaderHandler(this, e);
		}

		/// <summary>
		/// Ищет считывание по номеру.
		/// </summary>
		/// <param name="id">Номер считывания.</param>
		/// <returns>Информаия о считывании.</returns>
		private MemReaderInfo Find(int id)
		{
			lock (MemReaders)
			{
				return MemReaders.FirstOrDefault(memReaderInfo => memReaderInfo.ID == id);
			}
		}

		/// <summary>
		/// Ищет считывание по параметрам.
		/// </summary>
		/// <param name="mrinfo">Параметры запроса.</param>
		/// <returns>Информаия о считывании.</returns>
		private MemReaderInfo FindByParams(MemReaderInfo mrinfo)
		{
			// Every search by parameters first discards one-off reads that have been waiting
			// longer than 120000 ms.
			DeleteTimeoutReaders(120000);
			lock (MemReaders)
			{
				return MemReaders.FirstOrDefault(memReaderInfo => memReaderInfo.Adress == mrinfo.Adress 
																&& memReaderInfo.Count == mrinfo.Count 
																&& memReaderInfo.Period == mrinfo.Period);
			}
		}

		/// <summary>
		/// Удаляет считвание по параметрам.
		/// </summary>
		/// <param name="timeout">Таймаут.</param>
		private void DeleteTimeoutReaders(int timeout)
		{
			lock (MemReaders)
			{
				MemReaders.RemoveAll((MemReaderInfo reader) => 
					!reader.IsPeriodic && ((DateTime.UtcNow - reader.BeginDateTime).TotalMilliseconds) > timeout);
			}
		}

		/// <summary>
		/// Добавляет считывание. Если считывание есть увеличиваем кол-во подписчиков.
		/// </summary>
		/// <param name="mrinfo">Объект параметров запроса карты памяти.</param>
		/// <param name="subscriber">Подписчик запроса.</param>
		/// <param name="clientid">Номер обработчика считывания.</param>
		public void Add(MemReaderInfo mrinfo, ISubscriber subscriber)
		{
			Add(mrinfo, subscriber, 0);
		}

		public void Add(MemReaderInfo mrinfo, ISubscriber subscriber, int clientid)
		{
			MemReaderInfo findreader = FindByParams(mrinfo);
			// One-off reads are never shared: each gets its own entry and ID even when an
			// identical request is already queued.
			if (findreader == null || mrinfo.Period == 0)
			{
				mrinfo.ID = GetID();
				mrinfo.Subscribers.AddOrUpdate(subscriber, clientid, (key, oldValue) => clientid);
				var form = subscriber as System.Windows.Forms.Form;
				// Form subscribers are unsubscribed automatically when their form closes, so their
				// periodic reads do not stay queued.
				if (form != null) form.FormClosing += TermMemReader_FormClosing;
				mrinfo.Owner = this;
				mrinfo.BeginDateTime = DateTime.UtcNow;
				lock (MemReaders)
				{
					MemReaders.Add(mrinfo);
				}
				// Listeners of this event send the request to the device; a periodic read that is
				// joined rather than added raises no event.
				OnNewReaderEventHandler(new NewReaderEventArgs(mrinfo, subscriber, clientid, Terminal));
			}
			else
			{
				// A subscriber already on the shared read keeps its first client ID; another ID
				// from the same subscriber is not added.
				if (!findreader.Subscribers.ContainsKey(subscriber))
				{
					var form = subscriber as System.Windows.Forms.Form;
					if (form != null) form.FormClosing += TermMemReader_FormClosing;
					findreader.Subscribers.AddOrUpdate(subscriber, clientid, (key, oldValue) => clientid);
				}
			}
		}

		/// <summary>
		/// Обработчик события закрытия формы, чтобы избавиться от мертвых считываний с форм.
		/// </summary>
		/// <param name="sender">Отправитель события.</param>
		/// <param name="e">Аргумент события.</param>
		private void TermMemReader_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
			var subscriber = sender as ISubscriber;
			// If closing was cancelled the form stays open, so its reads are kept.
			if (subscriber != null && !e.Cancel)
			{
				for (var i = 0; i < MemReaders.Count; i++)
				{
				  var info = MemReaders[i];
					var key = 0;
				  if (info.Subscribers.ContainsKey(subscriber))
					info.Subscribers.TryRemove(subscriber, out key);					
					if (info.Subscribers.Count == 0)
					{
						OnRemoveReaderEventHandler(new RemoveReaderEventArgs(info, Terminal, 0));
						lock (MemReaders)
						{
							MemReaders.Remove(info);
						}
						// The index is stepped back because Remove shifts the following items down
						// one place.
						i--;
					}
				}
			}
		}

        public void ExplicitRemove(ISubscriber subscriber)
        {
            for (var i = 0; i < MemReaders.Count; i++)
            {
                var info = MemReaders[i];
                var key = 0;
                if (info.Subscribers.ContainsKey(subscriber))
                    info.Subscribers.TryRemove(subscriber, out key);
                if (info.Subscribers.Count == 0)
                {
                    OnRemoveReaderEventHandler(new RemoveReaderEventArgs(info, Terminal, 0));
                    lock (MemReaders)
                    {
                        MemReaders.Remove(info);
                    }
                    i--;
                }
            }
        }

		/// <summary>
		/// Удаляет считывание в случае если последний подписчик удалился и считывание не периодическое.
		/// </summary>
		/// <param name="mrinfo">Объект параметров запроса карты памяти.</param>
		/// <param name="subscriber">Подписчик запроса.</param>
		/// <param name="clientid">Номер обработчика считывания.</param>
		/// <summary>Removes a subscriber that was added without a client ID (Add(mrinfo, subscriber) gives it 0).</summary>
		public void Remove(MemReaderInfo mrinfo, ISubscriber subscriber)
		{
			Remove(mrinfo, subscriber, 0);
		}

		public void Remove(MemReaderInfo mrinfo, ISubscriber subscriber, int clientid)
		{
			MemReaderInfo findreader = FindByParams(mrinfo);
			if (findreader != null)
			{
				int key;
				// The subscriber is removed only if it was registered with this client ID.
				if (findreader.Subscribers.ContainsKey(subscriber) && findreader.Subscribers[subscriber] == clientid)
					findreader.Subscribers.TryRemove(subscriber, out key);
				// Once the last subscriber is gone the read is dropped from the queue, periodic or
				// not.
				if (findreader.Subscribers.Count == 0)
				{
					lock (MemReaders)
					{
						MemReaders.Remove(findreader);
					}
					OnRemoveReaderEventHandler(new RemoveReaderEventArgs(findreader, Terminal, 0));
				}
			}
		}

		/// <summary>
		/// Обработчик ответов от терминала с информацией из карты памяти.
		/// </summary>
		/// <param name="data"> Информация из карты памяти.</param>
		/// <param name="readerid"> Идентификатор запроса.</param>
		public void Handle(List<byte> data, int readerid)
		{
			MemReaderInfo reader = Find(readerid);
			if (reader != null)
			{
				try
				{
					foreach (var subscriber in reader.Subscribers.Keys)
					{
						if (!reader.Subscribers.ContainsKey(subscriber)) continue;
						// A valid reply must hold at least Count * 2 + 4 bytes, e.g. Count 8 needs
						// 20 bytes; shorter replies are logged instead of delivered.
						if (data.Count >= (reader.Count << 1) + 4)
							subscriber.Handle(data, reader, reader.Subscribers[subscriber]);
						else
						{
							DebugManager.AppendDebugMessageWithLevel(string.Format(Resources.TermMemReader_Handle_MissingData, reader.Adress, reader.Count, data.Count), DebugLevel.MeasuresMessage);
							// A short periodic reply is only logged, because the next cycle
							// delivers fresh data.
							if (!reader.IsPeriodic)
								subscriber.HandleError(data, reader, reader.Subscribers[subscriber]);
						}
					}
				}
				catch (Exception ex)
				{
					DebugManager.AppendDebugMessageWithLevel(String.Format(Resources.TermMemReader_Handle_MissingData, reader.Adress, reader.Count, data.Count) +
						Environment.NewLine + ex.Message, DebugLevel.MeasuresMessage);
				}
				if (!reader.IsPeriodic)
				{
					// A one-off read is finished after its first reply, so it is removed whether
					// delivery succeeded or not.
					OnRemoveReaderEventHandler(new RemoveReaderEventArgs(reader, Terminal, 0));
					reader.Subscribers.Clear();
					lock (MemReaders)
					{
						MemReaders.Remove(reader);
					}
				}
			}
		}

		/// <summary>
		/// Обработчик ошибки от терминала не корректен запрос и получена ошибка от устройства.
		/// </summary>
		/// <param name="data">информация об ошибке.</param>
		/// <param name="readerid">Идентификатор запроса.</param>
		public void HandleError(List<byte> data, int readerid)
		{
			MemReaderInfo reader = Find(readerid);
			if (reader != null)
			{
				foreach (var subscriber in reader.Subscribers.Keys)
				{
					if (!reader.Subscribers.ContainsKey(subscriber)) continue;
					subscriber.HandleError(data, reader, reader.Subscribers[subscriber]);
				}
				// Periodic reads stay queued after an error and are retried on the next cycle.
				if (!reader.IsPeriodic)
				{
					OnRemoveReaderEventHandler(new RemoveReaderEventArgs(reader, Terminal, 0));
					reader.Subscribers.Clear();
					lock (MemReaders)
					{
						MemReaders.Remove(reader);
					}
				}
			}
		}

		#endregion

		/// <summary>
		/// Делегат события NewReaderEvent.
		/// </summary>
		/// <param name="sender">Отправитель события.</param>
		/// <param name="e">Аргументы события.</param>
		public delegate void NewReaderEventHandler(object sender, NewReaderEventArgs e);
		/// <summary>
		/// Делегат события RemoveReaderEvent.
		/// </summary>
		/// <param name="sender">Отправитель события.</param>
		/// <param name="e">Аргументы события.</param>
		public delegate void RemoveReaderEventHandler(object sender, RemoveReaderEventArgs e);

		/// <summary>
		/// Класс аргументов события NewReaderEvent.
		/// </summary>
		public class NewReaderEventArgs : EventArgs
		{
			/// <summary>
			/// Информация о считывании.
			/// </summary>
			public MemReaderInfo ReaderInfo;

			/// <summary>
			/// Новый подписчик на иформацию.
			/// </summary>
			public ISubscriber NewSubscriber;

			/// <summary>
			/// Идентификатор считывания.
			/// </summary>
			public int ClientTaskId;

			/// <summary>
			/// Ссылка на объект терминала.
			/// </summary>
			public Terminals.TerminalE3.Terminal Terminal;

			/// <summary>
			/// Конструктор класса.
			/// </summary>
			/// <param name="memReaderInfo">Информация о считывании.</param>
			/// <param name="subscriber">Новый подписчик на иформацию.</param>
			/// <param name="clienttaskid">Идентификатор считывания.</param>
			/// <param name="terminal">Ссылка на объект терминала.</param>
			public NewReaderEventArgs(MemReaderInfo memReaderInfo, ISubscriber subscriber, int clienttaskid, Terminals.TerminalE3.Terminal terminal)
			{
				ReaderInfo = memReaderInfo;
				NewSubscriber = subscriber;
				ClientTaskId = clienttaskid;
				Terminal = terminal;
			}
		}

		/// <summary>
		/// Класс аргументов события RemoveReaderEvent.
		/// </summary>
		public class RemoveReaderEventArgs : EventArgs
		{
			/// <summary>
			/// Информация о считывании.
			/// </summary>
			public MemReaderInfo ReaderInfo;

			/// <summary>
			/// Ссылка на объект терминала.
			/// </summary>
			public Terminals.TerminalE3.Terminal Terminal;

			/// <summary>
			/// Идентификатор формы.
			/// </summary>
			public int FormID;

			/// <summary>
			/// Конструктор класса.
			/// </summary>
			/// <param name="memReaderInfo">Информация о считывании.</param>
			/// <param name="terminal">Ссылка на объект терминала.</param>
			/// <param name="formid">Идентификатор формы.</param>
			public RemoveReaderEventArgs(MemReaderInfo memReaderInfo, Terminals.TerminalE3.Terminal terminal, int formid)
			{
				ReaderInfo = memReaderInfo;
				Terminal = terminal;
				FormID = formid;
			}
		}
	}
}
