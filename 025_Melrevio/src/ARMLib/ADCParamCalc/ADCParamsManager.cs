/*
 * Picks the calibration helpers for a terminal and starts them. IsADSP2191 terminals get an offset
 * calculator and a coefficient calculator, and other terminals get only the 81 calculator. Each
 * Run method therefore checks its field for null and does nothing on the other kind of terminal.
 * The offset work runs on a timer until the calculator's CompleteProcessHandler disposes that
 * timer.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using Melrevio.CZGLib.CZG2.Chains;
using Melrevio.Common;
using Melrevio.ARMLib.Terminals.TerminalE3;

namespace Melrevio.ARMLib.ADCParamCalc
{
    public class ADCParamsManager
    {
        public ADCCoeffCalculater adcCoeffCalculater;
        public ADCCoeffCalculater81 adcCoeffCalculater81;
        public ADCOffsetCalc adcOffsetCalc;
        
        private Timer workTimer;

        public ADCParamsManager(Terminal terminal, string user = "")
        {
            if(terminal.IsADSP2191)
            {
                this.adcOffsetCalc = new ADCOffsetCalc(terminal, user);
                this.adcOffsetCalc.CompleteProcessHandler += TimerDispose;
                this.adcCoeffCalculater = new ADCCoeffCalculater(terminal, user);
            }
            else
            {
                this.adcCoeffCalculater81 = new ADCCoeffCalculater81(terminal);
            }
        }

        private void TimerDispose(object sender, System.EventArgs e)
        {
            workTimer.Dispose();
        }

        private void Run(object stateInfo)
        {
            // Timer callbacks run on pool threads, so each tick sets that thread's UI culture from
            // the Language parameter before DoWork runs.
            Thread.CurrentThread.CurrentUICulture = CultureInfo.GetCultureInfo(ResourceHelper.GetParameter(CommonParamType.Language).ToString());
            if (this.adcOffsetCalc != null) this.adcOffsetCalc.DoWork();
        }

        public void RunOffsetCalc(List<CzgChain2> phases)
        {

                // The first tick comes after 1000 ms, then every 3000 ms until TimerDispose runs.
                this.workTimer = new Timer(Run,
                    phases, 1000, 3000);

        }

        public void RunCoeffCalc(List<CzgChain2> phases)
        {
            if (this.adcCoeffCalculater != null)
            {
                this.adcCoeffCalculater.Run(phases);
            }
        }
        
        public void RunCoeffCalc81(List<Melrevio.CZGLib.CZG.Chains.CZGChain> chains)
        {
            if (this.adcCoeffCalculater81 != null) this.adcCoeffCalculater81.Run(chains);
        }
    }
}
