/*
 * Copies the identifying fields and normal state of one digital channel and writes them as a
 * key=value section. The section header carries the channel's number, which PublicFileDescription
 * assigns from 1 in layout order.
 */
using System;
using System.Globalization;
using System.Text;
using Comtrade;

namespace Melrevio.Comtrade.DataModels.Inf
{
    public class PublicStatusChannel
    {
        private readonly int _number;

        public PublicStatusChannel(DigitalChannel channel,int number)
        {
            if (channel == null)
                throw new ArgumentNullException("channel");

            // Used only in the section header. It is not checked, so any number passed in is
            // printed as given.
            _number = number;

            ChannelId = channel.ChId;

            PhaseId = channel.Ph;

            MonitoredComponent = channel.Ccbm;

            NormalState = channel.Y;
        }
        /// <summary>
        /// Ид.текстового реквизита статусного сигнала
        /// </summary>
        public string ChannelId { get; private set; }

        /// <summary>
        /// Ид.фазы, соответствующей этому статусному сигналу
        /// </summary>
        public string PhaseId { get; private set; }

        /// <summary>
        /// Ид.контролируемого компонента этого статусного сигнала
        /// </summary>
        public string MonitoredComponent { get; private set; }

        /// <summary>
        /// Устойчивое состояние
        /// </summary>
        public bool NormalState { get; private set; }

        public override string ToString()
        {
            StringBuilder result = new StringBuilder();

            result.AppendLine(
                    string.Format(InfConstants.PublicStatusChannelHeader, _number, CultureInfo.InvariantCulture));
            
            result.AppendLine(string.Format("Channel_ID={0}", ChannelId));
            
            result.AppendLine(string.Format("Phase_ID={0}", PhaseId));

            result.AppendLine(string.Format("Monitored_Component={0}", MonitoredComponent));

            // The boolean is written as a digit, 1 for true and 0 for false, rather than as True
            // or False.
            result.AppendLine(string.Format("Normal_State={0}", NormalState ? "1" : "0"));

            return result.ToString();
        }
    }
}
