/*
 * Serves one device address on a shared SerialIO through its own ApplicationLayer and a background
 * task that the constructor starts. pushAsdu hands an ASDU to that task, and the push event lets
 * only one wait at a time; on each turn the task sends any waiting ASDU and then polls for
 * incoming data. Received ASDUs and refused sends go to every AsduRecieved subscriber through
 * OnAsduRecieved. Dispose cancels the task's token, which the loop checks on each pass.
 */
using System;
using System.Collections.Concurrent;
using System.Threading;
using System.Threading.Tasks;
using Melrevio.IEC103.IO.Iec60870Part5.IO;
using NLog;


namespace Melrevio.IEC103.IO.Iec60870Part5.Protocol103.Sybenor
{
    public class IEC103Slave : IDisposable
    {
        private readonly ApplicationLayer al = new ApplicationLayer();
        
        private readonly ConcurrentQueue<AlterableAsdu> inputQueue = new ConcurrentQueue<AlterableAsdu>();

        private readonly Task workTask;

        private readonly CancellationTokenSource workCts = new CancellationTokenSource();

        private readonly NLog.Logger _log = NLog.LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Starts signalled; pushAsdu resets it before queuing, and the worker sets it on dequeue,
        /// so at most one ASDU waits at a time.
        /// </summary>
        private ManualResetEventSlim push = new ManualResetEventSlim(true);

        public IEC103Slave(SerialIO io, byte adress)
        {
            al.SerialIO = io;
            // TimeoutRate is set on the SerialIO object that IEC103Network shares among all its
            // slaves, so each new slave sets it again for every slave.
            al.SerialIO.TimeoutRate = 3F;
            al.Address = adress;
            al.AsduReceived += al_AsduReceived;
            al.UseDataOfClass2 = true;
            workTask = new Task(() => DoWork(workCts.Token), workCts.Token);
            workTask.Start();            
        }
        
        private void al_AsduReceived(object sender, AsduEventArgs e)
        {            
            OnAsduRecieved(e);
        }

        public byte Adress
        {
            get { return al.Address; }
        }

        public void Reset()
        {
            if (al != null)
                al.Reset(false);
        }

        public void Dispose()
        {
            workCts.Cancel();
        }

        private void DoWork(CancellationToken token)
        {
            while (!token.IsCancellationRequested)
            {
                AlterableAsdu pkt = null;
                if (inputQueue.TryDequeue(out pkt))
                {
                    // Releases a blocked pushAsdu as soon as the slot is freed, before the send
                    // itself completes.
                    push.Set();
                }

                try
                {
                    if (pkt != null)
                    {
                        if (al.SerialIO.isOpen)
                        {
                            // A refused send is reported as an event with NotAccepted set and the
                            // ASDU in RefusedAsdu.
                            if (!al.SendAsdu(pkt))
                                OnAsduRecieved(new AsduEventArgs(null){NotAccepted = true, RefusedAsdu = pkt});
                        }
                        else
                            Thread.Sleep(100);
                    }

                    // Polling runs on every pass, even with nothing to send; with the port closed,
                    // each pass sleeps 100 ms instead of spinning.
                    if (al.SerialIO.isOpen)
                        al.DoReceivingAsdu(-1);
                    else
                        Thread.Sleep(100);
                }
                catch (InvalidOperationException ex)
                {
                    // These two exception types are logged and the loop goes on; any other
                    // exception ends the task.
                    _log.Info(ex.Message);
                }
                catch (StopAsduReceivingException ex)
                {
                    _log.Info(ex.Message);
                }
            }
            
        }

        public event EventHandler<AsduEventArgs> AsduRecieved;

        public void pushAsdu(AlterableAsdu asdu)
        {
            // The address is always forced to this slave's own, whatever the caller set.
            asdu.Address = al.Address;
            push.Wait();
            push.Reset();
            lock (inputQueue)
            {
                inputQueue.Enqueue(asdu);                
            }
        }

        /// <summary>
        /// Calls every subscriber even when one throws: the index moves forward before each call,
        /// so the outer loop resumes after the failing handler. Only the first failure is rethrown,
        /// after all handlers have run, and a failure of any other type is first wrapped in
        /// StopAsduReceivingException.
        /// </summary>
        private void OnAsduRecieved(AsduEventArgs e)
        {

            if (AsduRecieved == null)
                return;
            Delegate[] subscribers = AsduRecieved.GetInvocationList();

            StopAsduReceivingException sarException = null;
            int lastProcessed = 0;
            while (lastProcessed < subscribers.Length)
            {
                try
                {
                    while (lastProcessed < subscribers.Length)
                    {
                        ((EventHandler<AsduEventArgs>)subscribers[lastProcessed++])(this, e);
                    }
                }
                catch (StopAsduReceivingException sar)
                {
                    if (sarException == null)
                        sarException = sar;
                }
                catch (Exception ex)
                {
                    if (sarException == null)
                        sarException = new StopAsduReceivingException(ex);
                }
            }

            if (sarException != null)
                throw sarException;
        }

    }
}
