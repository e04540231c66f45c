/*
 * Wraps one TermDescription for display in the IP terminal list owned by
 * ConnectIpTerminalsViewModel. The constructor marks the row as selected when saved user settings
 * already hold a connection to the same address. Connect runs a one-off connection test on a task
 * started through Utility.StartNewTaskWithSaveCulture and reports each stage through Status. The
 * Status setter also raises change notifications for IsLoader and IsSuccess, which are derived
 * from it.
 */
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Arm4.Model;
using Arm4.View;
using Cfg.Properties;
using Melrevio.Base;
using Melrevio.Common;
using HealthMonitor.View;

namespace HealthMonitor.ViewModel
{
    /// <summary>
    /// Модель представления IP-терминала
    /// </summary>
    [SuppressMessage("StyleCop.CSharp.OrderingRules", "SA1201:ElementsMustAppearInTheCorrectOrder", Justification = "Reviewed. Suppression is OK here.")]
    public class IpTerminalViewModel : ViewModelBase<ConnectIpTerminalsViewModel>
    {
        /// <summary>
        /// Backing field of Status; writing it directly skips the change notifications raised by
        /// the Status setter.
        /// </summary>
        public ConnectedTerminalStatus _status;

        private bool _isSelected;

        /// <summary>
        /// Модель представления IP-терминала
        /// </summary>
        /// <param name="connectIpTerminals">Менеджер подключения</param>
        /// <param name="termDesc">Адрес терминала</param>
        public IpTerminalViewModel(ConnectIpTerminalsViewModel connectIpTerminals, TermDescription termDesc)
            : base(connectIpTerminals)
        {
            TermDesc = termDesc;
            // Equals on Address decides the match, so any saved connection with an equal address
            // pre-selects this row.
            IsSelected = HealthMonitorUserSettings.Inst.Connections.Items.Any(x => x.TermConnectionData.Address.Equals(termDesc.Address));
            // Goes through the property rather than the field so bindings receive the initial None
            // state.
            Status = ConnectedTerminalStatus.None;
            TermDesc.ProtectLevel = termDesc.ProtectLevel;
        }

        /// <summary>Адрес терминала</summary>
        public TermDescription TermDesc { get; }

        /// <summary>Состояние подключения к терминалу</summary>
        public ConnectedTerminalStatus Status
        {
            get => _status;
            // IsLoader and IsSuccess have no fields of their own, so without their notifications
            // bound views would keep showing stale values after Status changes.
            private set
            {
                _status = value;
                OnPropertyChanged("Status");
                OnPropertyChanged("IsLoader");
                OnPropertyChanged("IsSuccess");
            }
        }

        public bool IsSelected
        {
            get => _isSelected;
            set
            {
                _isSelected = value;
                OnPropertyChanged("IsSelected");
            }
        }

        /// <summary>Подключен, ожидание ответа от терминала</summary>
        public bool IsLoader => Status == ConnectedTerminalStatus.Connected;

        /// <summary>Терминал успешно подключен</summary>
        public bool IsSuccess => Status == ConnectedTerminalStatus.Success;

        /// <summary>
        /// True for every protect level except None.
        /// </summary>
        public bool IsProtected => TermDesc.ProtectLevel != ModbusProtectLevel.None;

        /// <summary>Адрес подключения. В случае, если установлено подключение по шлюзу, то выводится IP-шлюза и его порт</summary>
        public string GateAddressFull => TermDesc.HasGate ? string.Format("{0}:{1}", TermDesc.GateIpAddress, TermDesc.GatePort) : string.Empty;

        /// <summary>Подключиться к терминалу</summary>
        public void Connect()
        {
            Utility.StartNewTaskWithSaveCulture(() =>
            {
                // Connected is set before the attempt so IsLoader stays true while the connection
                // is being tried.
                Status = ConnectedTerminalStatus.Connected;

                // With a gateway the terminal address and port are passed together with the
                // gateway IP and port; without one an AE connection is built with the terminal
                // port as the last argument.
                TermConnection termConnection = TermDesc.HasGate
                    ? new TermConnection(TermDesc.Address, TermDesc.Port, 0, TermDesc.GateIpAddress, TermDesc.GatePort)
                    : new TermConnection(ConnectionType.AE, TermDesc.Address, 0, 0, TermDesc.Port);

                // The boolean from Connect maps to Success or Error, and the connection is
                // disposed right after, so only the outcome is kept.
                Status = termConnection.Client.Connect(false) ? ConnectedTerminalStatus.Success : ConnectedTerminalStatus.Error;
                termConnection.Dispose();
            });
        }
    }
}
