/*
 * Wraps one terminal description for a combined list and tests whether the terminal can be
 * reached. Connect runs on a background task, opens a connection either directly over TCP/IP or
 * through a gate, and moves Status to Connected and then to Success or Error. Every Status change
 * also notifies IsLoader and IsSuccess, which are derived from it.
 */
using System.Windows;
using System.Windows.Controls;
using Melrevio.Base;
using Arm4.Model;

namespace Arm4.View
{
    // Класс для оформления терминала в объединенном списке
    public class IpTerminalViewModel : ViewModelBase<ConnectIpTerminalsViewModel>
    {
        public TermDescription TermDesc { get; }
        public ConnectedTerminalStatus _status;
        public ConnectedTerminalStatus Status  // Состояние терминала в объединенном списке
        {
            get { return _status; }
            private set
            {
                _status = value;
                OnPropertyChanged("Status");
                OnPropertyChanged("IsLoader");
                OnPropertyChanged("IsSuccess");
            }
        }
        /// <summary>
        /// True only while a connection attempt is in progress.
        /// </summary>
        public bool IsLoader => Status == ConnectedTerminalStatus.Connected;
        public bool IsSuccess => Status == ConnectedTerminalStatus.Success;
        public bool IsProtected => TermDesc.ProtectLevel != Melrevio.Common.ModbusProtectLevel.None;
        /// <summary>
        /// Empty when there is no gate; otherwise the gate address and port joined by a colon.
        /// </summary>
        public string GateAddressFull => TermDesc.HasGate ? $"{TermDesc.GateIpAddress}:{TermDesc.GatePort}" : string.Empty;

        public IpTerminalViewModel(ConnectIpTerminalsViewModel connectIpTerminals, TermDescription termDesc)
            : base(connectIpTerminals)
        {
            TermDesc = termDesc;
            Status = ConnectedTerminalStatus.None;
            TermDesc.ProtectLevel = termDesc.ProtectLevel;
        }

        public void Connect()
        {
            Utility.StartNewTaskWithSaveCulture(() =>
            {
                Status = ConnectedTerminalStatus.Connected;
                // With a gate, the connection goes through the gate address and port; otherwise it
                // is a plain TCP/IP connection to the terminal's own address and port.
                TermConnection newCNN = TermDesc.HasGate
                    ? new TermConnection(TermDesc.Address, TermDesc.Port, 0, TermDesc.GateIpAddress, TermDesc.GatePort)
                    : new TermConnection(ConnectionType.TCPIP, TermDesc.Address, 0, 0, TermDesc.Port);
                Status = newCNN.Client.Connect(false) ? ConnectedTerminalStatus.Success : ConnectedTerminalStatus.Error;
                // The connection only serves as a probe, so it is disposed once the outcome is
                // stored in Status.
                newCNN.Dispose();
            });
        }
    }
}
