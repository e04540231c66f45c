 /*
  * Runs the automatic union pipeline. One producer per pattern feeds a shared BlockingCollection
  * of union tasks, and one consumer drains it. The outer task waits until any producer or the
  * consumer finishes or the token is cancelled. It then cancels, completes the collection and
  * disposes the producers. Cancel signals the source created by the public StartAsync.
  */
 using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using AutoUnionOscilCore.Model;

namespace AutoUnionOscilCore.Services
{
    public class UniteOscillsService
    {
        private CancellationTokenSource _cts;

        public Task StartAsync(PatternSettings patternSettings)
        {
            // Each call replaces _cts, so Cancel reaches only the most recent run.
            _cts = new CancellationTokenSource();
            return StartAsync(patternSettings, _cts.Token);
        }

        internal Task StartAsync(PatternSettings patternSettings, CancellationToken cancellationToken)
        {
            if (patternSettings == null)
            {
                throw new ArgumentNullException("patternSettings");
            }

            var task = new Task(() => {

                var settings = patternSettings;
                var consumer = new UniteOscilsTaskConsumer();

                var tasks = new List<Task>();
                
                var producers = new List<UniteOscilsTaskProducer>();
                var collection = new BlockingCollection<UniteOscillsTask>();
                try
                {
                    foreach (var pattern in settings.Patterns)
                    {
                        var producer = new UniteOscilsTaskProducer(pattern);
                        producers.Add(producer);

                        tasks.Add(producer.RunAsync(collection, 2000, cancellationToken));
                    }

                    tasks.Add(consumer.RunAsync(collection, cancellationToken));

                    // WaitAny returns as soon as one task ends and throws
                    // OperationCanceledException if the token fires first; the finally block runs
                    // in both cases.
                    Task.WaitAny(tasks.ToArray(), cancellationToken);
                }
                finally
                {
                    // When the token comes from _cts, cancelling stops the remaining tasks that
                    // share it; completing the collection then ends the consumer's enumeration.
                    Cancel();

                    collection.CompleteAdding();
                    foreach (var producer in producers)
                    {
                        producer?.Dispose();
                    }
                }

            }, cancellationToken);

            task.Start();

            return task;
        }

        public void Cancel()
        {
            if (_cts != null)
            {
                _cts.Cancel();
            }
        }

        /// <summary>
        /// The finalizer releases the cancellation source if a run created one.
        /// </summary>
        ~UniteOscillsService()
        {
            if (_cts != null)
            {
                _cts.Dispose();
            }
            _cts = null;
        }
    }
}
