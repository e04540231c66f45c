/*
 * Runs ADC coefficient calibration for the real chains of a terminal's Config81, one
 * ADCChannelProps81 at a time and with no settings writes. Run(phases) rebuilds the list and
 * resets the index. Run() starts the channel at curChannelIndex after a 1 s pause. The completion
 * handler then either calls Run() for the next channel or raises the final result. A channel error
 * stops the sequence with Error.
 */
using System.Collections.Generic;
using Melrevio.Common;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Chains;
using Melrevio.ARMLib.Data;
using Melrevio.ARMLib.Properties;
using Melrevio.ARMLib.Terminals;
using Melrevio.ARMLib.Terminals.TerminalE3;
using System;

namespace Melrevio.ARMLib.ADCParamCalc
{
    public class ADCCoeffCalculater81
    {
        private Terminal _terminal;

        #region Поля и свойства

        public Terminal Terminal
        {
            get
            {
                return _terminal;
            }
            set
            {
                // Reassigning the same terminal does nothing. A new non-null terminal replaces the
                // list with one channel per real chain of Config81, and old channels are not
                // disposed.
                if (_terminal != value)
                {
                    _terminal = value;
                    if (_terminal != null)
                    {
                        channells.Clear();
                        
                        foreach (var phase in _terminal.Config81.ChainList)
                        {
                            var realChain = phase as CZGRealChain;
                            if (realChain != null)
                                channells.Add(new ADCChannelProps81(Terminal, realChain));
                        }
                    }
                }
            }
        }

        public List<ADCChannelProps81> channells = new List<ADCChannelProps81>();
        #endregion
        #region окончание расчетов

        public event CompleteEventHandler CompleteProcessHandler = null;
        public event ProgressEventHandler ProgressHandler = null;

        public ADCChannelProps81 LastChannel;
        private ADCChannelProps81 curChannel;
        private int curChannelIndex;
        #endregion

        #region Конструкторы

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="terminal">Терминал</param>
        public ADCCoeffCalculater81(Terminal terminal)
        {
            Terminal = terminal;
        }
        #endregion

        #region Методы

        /// <summary>
        /// Запускать один раз для одного терминала, в случае регулировки нескольких фаз на одном терминале, регулировка производится по всем фазам сразу
        /// </summary>
        public void Run(List<CZGChain> phases)
        {
            
            // With null or empty phases, the existing list and index are reused. Non-real chains
            // in phases are skipped.
            if (phases != null && phases.Count > 0)
            {
                channells.Clear();
                
                // запустить для всех фаз в списке данные
                foreach (var phase in phases)
                {
                    var realChain = phase as CZGRealChain;
                    if (realChain != null)
                        channells.Add(new ADCChannelProps81(Terminal, realChain));
                }
                // начать с первой фазы из списка
                curChannelIndex = 0;
            }

            Run();
        }

        /// <summary>
        /// Expects curChannelIndex to be within channells; the end of the list is detected in the
        /// completion handler instead. Progress is index/count, for example the third of five
        /// channels reports 0.4.
        /// </summary>
        public void Run()
        {

            // взять регулируемую фазу из параметров
            curChannel = channells[curChannelIndex];
            //показать сообщение о текущей фазе и об ожидании
            OnProgress(new ProgressEventArgs(curChannelIndex * 1.0 / channells.Count, string.Format(Resources.ADCCoeffCalculater81_Run_Processing, curChannel.Chain.Name)));
            
            //подписаться на завершение регулирования
            curChannel.CompleteHandler += curChannel_CompleteHandler;
            
            // The 1 s pause blocks the calling thread before the channel starts. The completion
            // subscription is made just before it, so an early completion is still caught.
            System.Threading.Thread.Sleep(1000);
            curChannel.Run();
        }

        /// <summary>
        /// Runs when the current channel completes. It unsubscribes from that channel, records it
        /// as LastChannel, then advances or finishes.
        /// </summary>
        void curChannel_CompleteHandler(object sender, CompleteEventArgs e)
        {
            LastChannel = curChannel;
            //отписаться от завершения регулирования фильтра
            (sender as ADCChannelProps81).CompleteHandler -= curChannel_CompleteHandler;
            if (e.State == CompleteState.Error)
            {
                // On error, full progress is reported before Error, so a progress display ends
                // even though the remaining channels are skipped.
                OnProgress(new ProgressEventArgs(1, Resources.ADCCoeffCalculater_SettingsWriterObject_WaitCompleteHandler_ProceccingComplete));
                OnCompleteProcess(new CompleteEventArgs(CompleteState.Error));
            }
            else
            {
                // если это была последняя фаза, то закончить процесс
                curChannelIndex++;
                // After the last channel the run reports full progress and Ok; otherwise Run()
                // starts the next channel within this same event call.
                if (curChannelIndex >= channells.Count)
                {

                    OnProgress(new ProgressEventArgs(1, Resources.ADCCoeffCalculater_SettingsWriterObject_WaitCompleteHandler_ProceccingComplete));
                    OnCompleteProcess(new CompleteEventArgs(CompleteState.Ok));
                }
                else
                {
                    // если нет, то взять из списка следующую фазу для проведения регулировки
                    Run();
                }
            }
        }

        #endregion

        private void OnCompleteProcess(CompleteEventArgs e)
        {
            if (CompleteProcessHandler != null)
            {
                CompleteProcessHandler(this, e);
            }
        }
        private void OnProgress(ProgressEventArgs e)
        {
            if (ProgressHandler != null)
            {
                ProgressHandler(this, e);
            }
        }
    }
}
