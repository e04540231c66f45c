/*
 * Turns new oscillogram files into union jobs. RunAsync starts a task that builds one
 * OscilFilesWatcher per device, all feeding _oscilFilesBuffer. Every periodMs the loop drains that
 * buffer, reads each cfg's trigger time, drops files past the waiting limit, groups the rest by
 * trigger time within SignalDifferenceTime and adds a UniteOscillsTask to the caller's collection
 * for each group that is complete or has waited long enough. Files sent in a task are removed from
 * the pending list. Dispose releases the watchers.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using AutoUnionOscilCore.Model;
using Comtrade;
using Shared;
using DeviceInfo = AutoUnionOscilCore.Model.DeviceInfo;
using Timestamp = Comtrade.Timestamp;

namespace AutoUnionOscilCore.Services
{
    /// <summary>
    /// Задача для осциллограмм, "поставляет" группированные осциллограммы, 
    /// которые попадают в диапазон триггера разности во времени для склейки осциллограмм
    /// </summary>
    internal class UniteOscilsTaskProducer : IDisposable
    {
        /// <summary>
        /// Extends the expiry limit by part of one polling period. For example, WaitingPeriod 10
        /// and periodMs 5000 give 10 + 1.2 * 5000 / 1000 = 16 seconds.
        /// </summary>
        public const double SafeFactor = 1.2;

        /// <summary>
        /// Filled by the watchers, which get it in InitializeWatchers, and emptied only by
        /// GetOscilInfos(Logger).
        /// </summary>
        private readonly ConcurrentQueue<Tuple<FileInfo, DeviceInfo>> _oscilFilesBuffer;
        private readonly Pattern _pattern;
        private bool _disposed = false;
        private IList<OscilFilesWatcher> _watchers;


        internal UniteOscilsTaskProducer(Pattern pattern)
        {
            _oscilFilesBuffer = new ConcurrentQueue<Tuple<FileInfo, DeviceInfo>>();
            _pattern = pattern ?? throw new ArgumentNullException(nameof(pattern));
        }

        /// <summary>
        /// Запускает асинхронно задачу
        /// Работает с файловой системой
        /// </summary>
        /// <param name="blockingCollection">Коллекция задач для склейки осциллограмм</param>
        /// <param name="periodMs">Период сбора информации об осциллограммах из указанных шаблонов во вне передаваемый пакет</param>
        /// <param name="cancellationToken">Метод для отмены задачи</param>
        internal Task RunAsync(BlockingCollection<UniteOscillsTask> blockingCollection, int periodMs, CancellationToken cancellationToken)
        {
            if (blockingCollection == null)
            {
                throw new ArgumentNullException(nameof(blockingCollection));
            }

            if (_pattern == null)
            {
                throw new ArgumentNullException(nameof(_pattern));
            }

            // Zero is accepted and makes the loop poll with no pause.
            if (periodMs < 0)
            {
                throw new ArgumentOutOfRangeException(nameof(periodMs));
            }

            // Built cold and started explicitly below; AttachedToParent makes it a child of the
            // task that calls RunAsync, if there is one.
            var task = new Task(() =>
            {
                // The logger shares the cancellation token, so its writer stops together with this
                // loop.
                var logger = new Logger(Path.Combine(_pattern.ResultOscillogramFolder, _pattern.Name + FileConstants.LogFileExtension), cancellationToken);
                var oscilsToTask = new List<OscilInfo>();

                // Watchers are created inside the task, so only files seen after the run starts
                // are queued; each run replaces the list that Dispose walks.
                InitializeWatchers();

                try
                {
                    while (!cancellationToken.IsCancellationRequested)
                    {
                        // пауза промежутка времени
                        Helper.Delay(periodMs).Wait(cancellationToken);

                        // находим все осциллограммы из указанных устройств и помещаем в список
                        oscilsToTask.AddRange(GetOscilInfos(logger));

                        // удаляем те осциллограммы, что давно находятся (превышено время ожидания)
                        for (var i = 0; i < oscilsToTask.Count; i++)
                        {
                            // Age is measured from the file's creation time, not from its trigger
                            // time.
                            if (oscilsToTask[i] != null &&
                                DateTime.Now - oscilsToTask[i].FileInfo.CreationTime >= TimeSpan.FromSeconds(_pattern.WaitingPeriod + SafeFactor * periodMs / 1000))
                            {
                                oscilsToTask.Remove(oscilsToTask[i]);
                            }
                        }

                        // группируем осциллограммы по времени триггера и обрабатываем значения для передачи проыводителю
                        var oscilsGroupByTriggerTime = GroupByTriggerTime(oscilsToTask, _pattern);

                        foreach (var group in oscilsGroupByTriggerTime)
                        {
                            // Counts files rather than devices, so two files from one device
                            // already make a count of 2.
                            var oscilCount = group.Count();

                            var deviceInfosByTriggeredTime = group
                                .Select(@file => @file.DeviceInfo)
                                .Distinct();

                            // Except compares DeviceInfo by reference, because neither DeviceInfo
                            // nor ObservableObject overrides Equals; a device counts as present
                            // only if the OscilInfo holds the same instance as Pattern.Devices.
                            var emptyDevices = _pattern.Devices.Except(deviceInfosByTriggeredTime);
                            
                            // если у сгруппированных осциллограмм хотя бы одна из групп не нашла триггера
                            // дожидаемся пока остальные устройства не сработают
                            if (!emptyDevices.Any() || 
                                oscilCount > 1 && group.Any(g => DateTime.Now - g.FileInfo.CreationTime >= TimeSpan.FromSeconds(_pattern.WaitingPeriod)))
                            {
                                // отправляем задачу на формирование объединенной осциллограммы
                                var triggerTime = group.FirstOrDefault()?.TimeOffset?.ToString().RemoveCRLF();

                                // With SortingWaveTriggering, files keep the group's ascending
                                // trigger-time order. Otherwise they follow the order of
                                // Pattern.Devices, matched by FolderPath, with one device's files
                                // kept in trigger order.
                                var firstOscillographSortedByFirstTrigerig = _pattern.SortingWaveTriggering
                                    ? group.Select(o => o.FileInfo.FullName)
                                    : _pattern.Devices.SelectMany(x => group.Where(file => file.DeviceInfo.FolderPath == x.FolderPath)).Select(x => x.FileInfo.FullName);


                                // Built with the same ordering rule as the paths, so
                                // ChannelPrefixes lines up index for index with ComtradePaths.
                                var prefixesSorted = _pattern.SortingWaveTriggering
                                    ? group.Select(o => o.DeviceInfo.Prefix)
                                    : _pattern.Devices.SelectMany(x => group.Where(file => file.DeviceInfo.FolderPath == x.FolderPath)).Select(x => x.DeviceInfo.Prefix);

                                // Both sequences are deferred LINQ queries; they run only when the
                                // consumer enumerates them, reading the group and Pattern.Devices
                                // at that time.
                                var uniteTask = new UniteOscillsTask
                                {
                                    ComtradePaths = firstOscillographSortedByFirstTrigerig,
                                    ChannelPrefixes = prefixesSorted,
                                    TriggerTime = group.Key.ToString(),
                                    TimeOffset = triggerTime ?? string.Empty,
                                    Pattern = _pattern,
                                    Logger = logger
                                };

                                // после обработки группировки удаляем осциллограммы
                                foreach (var file in group)
                                {
                                    // Removed so the same files cannot be grouped and sent again
                                    // on the next cycle.
                                    oscilsToTask.Remove(file);
                                }

                                // отправяем для производителя типа UniteOscillsTask
                                blockingCollection.Add(uniteTask);
                            }
                        }
                    }

                    // очищаем коллекцию, которая накапливает осциллограммы
                    oscilsToTask.Clear();
                }
                catch (Exception ex)
                {
                    // Cancellation reaches this point too, so a normal stop is also logged before
                    // the exception is rethrown.
                    logger.WriteError("UniteOscilsTaskProducer", "Создание задач для склейки", ex.Message);
                    logger.WriteError("UniteOscilsTaskProducer", "Создание задач для склейки", ex.StackTrace);
                    logger.WriteLine("Поиск новых осциллограмм остановлен.");

                    throw;
                }

            }, cancellationToken, TaskCreationOptions.AttachedToParent);
            task.Start();
            return task;
        }

        /// <summary>
        /// One watcher per device, all writing to the same shared buffer.
        /// </summary>
        private void InitializeWatchers()
        {
            _watchers = new List<OscilFilesWatcher>();
            foreach (var device in _pattern.Devices)
            {
                _watchers.Add(new OscilFilesWatcher(device, _oscilFilesBuffer));
            }
        }

        /// <summary> 
        /// Группировка входных осциллограмм в пределах устанваиваемой разницы времени триггера
        /// </summary>
        private IEnumerable<IGrouping<Timestamp, OscilInfo>> GroupByTriggerTime(IEnumerable<OscilInfo> oscilInfos, Pattern pattern)
        {
            if (oscilInfos == null)
            {
                throw new ArgumentNullException(nameof(oscilInfos));
            }

            if (pattern == null)
            {
                throw new ArgumentNullException(nameof(pattern));
            }

            var oscilFiles = oscilInfos.OrderBy(o => o.TriggerTime.ToDateTime()).ToList();

            var resultList = new List<Grouping<Timestamp, OscilInfo>>();

            var firstFile = oscilFiles.FirstOrDefault();

            var shortList = new List<OscilInfo>();

            for (var i = 0; i < oscilFiles.Count; i++)
            {
                var currentDate = oscilFiles[i].TriggerTime.ToDateTime();
                var firstDate = firstFile.TriggerTime.ToDateTime();

                // Because the list is sorted, the lower bound holds for every file; only the upper
                // bound can fail.
                if (currentDate >= firstDate.AddMilliseconds(0 - pattern.SignalDifferenceTime) && currentDate <= firstDate.AddMilliseconds(pattern.SignalDifferenceTime))
                {
                    // заполняем новую группу
                    shortList.Add(oscilFiles[i]);
                }
                else if (currentDate >= firstDate)
                {
                    // после окончания заполнения группы добавляем в результирующий список и перезаписываем первый файл
                    // в список близких по двремени триггера будущей группы
                    resultList.Add(new Grouping<Timestamp, OscilInfo>(firstFile.TriggerTime, shortList.ToArray()));
                    firstFile = oscilFiles[i];
                    shortList.Clear();

                    // обрабатываем текущий файл повторно, т.к. сдвинули время, и он должен попасть в новую группу
                    i--;
                }
            }

            // добавляем последнюю группу
            if (shortList.Any())
            {
                resultList.Add(new Grouping<Timestamp, OscilInfo>(firstFile.TriggerTime, shortList.ToArray()));
                shortList.Clear();
            }

            return resultList;
        }


        /// <summary>
        /// Walks each existing device folder recursively and collects .cfg and .cff files created
        /// after startUniteOscilTime, skipping folders that do not exist.
        /// </summary>
        [Obsolete("Устаревший метод, использовался для старого алгоритма")]
        private void CheckDevicesForOscills(Pattern pattern, List<Tuple<FileInfo, DeviceInfo>> oscilFiles, DateTime startUniteOscilTime)
        {
            foreach (var device in pattern.Devices)
            {
                if (!Directory.Exists(device.FolderPath))
                {
                    continue;
                }

                var info = new DirectoryInfo(device.FolderPath);

                // проверка существующих осциллограмм
                var files = info
                    .EnumerateFiles("*.cfg", SearchOption.AllDirectories);
                oscilFiles.AddRange(files
                    .Where(f => f.CreationTime.Ticks > startUniteOscilTime.Ticks)
                    .Select(fi => Tuple.Create(fi, device)));

                // для COMTRIDE формата
                var filesff = info
                    .EnumerateFiles("*.cff", SearchOption.AllDirectories);
                oscilFiles.AddRange(filesff
                    .Where(f => f.CreationTime.Ticks > startUniteOscilTime.Ticks)
                    .Select(fi => Tuple.Create(fi, device)));
            }
        }

        /// <summary>
        /// Unlike the current overload, this one opens each cfg with the encoding detected by
        /// Common.GetFileEncoding.
        /// </summary>
        [Obsolete("Устаревший метод, использовался для старого алгоритма")]
        private IEnumerable<OscilInfo> GetOscilInfos(IEnumerable<Tuple<FileInfo, DeviceInfo>> oscilFiles, Logger logger)
        {
            var oscilInfos = new List<OscilInfo>();
            foreach (var file in oscilFiles)
            {
                try
                {
                    var oscilLayout = new CfgLayout(file.Item1?.FullName, Common.GetFileEncoding(file.Item1?.FullName));
                    oscilInfos.Add(new OscilInfo
                    {
                        FileInfo = file.Item1,
                        TriggerTime = oscilLayout.TriggerPoint,
                        TimeOffset = oscilLayout.TimeOffset,
                        DeviceInfo = file.Item2
                    });
                }
                catch (Exception ex)
                {
                    logger.WriteLine("Файл " + file.Item1?.FullName);
                    logger.WriteError(ex.Message);
                }
            }
            return oscilInfos;
        }

        /// <summary>
        /// Drains the buffer until it is empty. A file that fails to parse is logged and dropped,
        /// not queued again, so it will not be retried.
        /// </summary>
        private IEnumerable<OscilInfo> GetOscilInfos(Logger logger)
        {
            var oscilInfos = new List<OscilInfo>();
            while (_oscilFilesBuffer.TryDequeue(out var file))
            {
                try
                {
                    // if we use original encoding, we will lost Russian or other charset letters
                    // when we copy config to final oscill
                    var oscilLayout = new CfgLayout(file.Item1?.FullName);
                    oscilInfos.Add(new OscilInfo
                    {
                        FileInfo = file.Item1,
                        TriggerTime = oscilLayout.TriggerPoint,
                        TimeOffset = oscilLayout.TimeOffset,
                        DeviceInfo = file.Item2
                    });
                }
                catch (Exception ex)
                {
                    logger.WriteLine("Файл " + file.Item1?.FullName);
                    logger.WriteError(ex.Message);
                }
            }

            return oscilInfos;
        }

        #region IDisposable

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        protected virtual void Dispose(bool disposing)
        {
            // Repeat calls do nothing.
            if (_disposed)
                return;

            try
            {
                if (disposing)
                {
                    if (_watchers != null)
                        foreach (var item in _watchers)
                        {
                            item?.Dispose();
                        }
                }
            }
            finally
            {
                // Set in finally, so the object counts as disposed even if a watcher's Dispose
                // throws, and later calls skip the watcher loop.
                _disposed = true;
            }
        }

        #endregion IDisposable
    }
}
