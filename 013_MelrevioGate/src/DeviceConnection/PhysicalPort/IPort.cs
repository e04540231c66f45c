/*
 * Defines the contract for physical device ports of the COM, USB, TCP and BE2704 types. A port
 * opens and closes, reports the outcome of each operation through LastHandleState and
 * PortHandleEvent, and counts the bytes it has read and written. Received data is handed out
 * through Pop.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using Melrevio.UUtils;

namespace Melrevio.Gate.DeviceConnection.PhysicalPort
{
    public enum PortType
    {
        COM,
        USB,
        TCP,
        BE2704
    }

    enum PortHandleState
    {
        None,
        ReadSuccess,
        WriteSuccess,
        Error,
        TimeOut,
        NoAccess,
        ReadOverflow,
        OpenSuccess,
        OpenError,
        CloseSuccess
    }

    interface IPort : IBasePort
    {
        PortHandleState LastHandleState { get; set; }
        PortSettings PortSettings { get; set; }

        DeviceConnectionObj Owner { get; set; }

        ulong AllBytesReadCount { get; }

        ulong AllBytesWrittenCount { get; }

        event EventHandler<PortHandleEventArgs> PortHandleEvent;

        void Open();
        void Close();

        List<byte> Pop(int count);

        void DiscardInBuffer();

        void DiscardOutBuffer();

        bool IsBlocked { get; set; }

        void ResetStatistic();       
    }

    /// <summary>
    /// Port settings are named string parameters reachable by position or by name, loaded from an
    /// XmlElement and shown through a WinForms UserControl.
    /// </summary>
    interface IPortSettings
    {
        UserControl SettingsView { get; }

        Dictionary<string, ChangableParameter<string>> Parameters { get; set; }

        string ID { get; }

        string this[int index] { get; set; }

        string this[string name] { get; set; }

        void Clear();

        void Load(XmlElement element);

        void InitParameters();
    }
}
