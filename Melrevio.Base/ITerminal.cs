// Part of Melrevio.Base, the maker's own library, written from its callers.
using System;

namespace Melrevio.Base
{
    /// <summary>
    /// A terminal the workstation works with (Arm4's T200 and Mini terminals, the HF transceiver).
    /// </summary>
    public interface ITerminal : IDisposable
    {
        /// <summary>The open link, null when offline.</summary>
        IConnection IConnection { get; }

        string FullName { get; }

        string Caption { get; }

        string Address { get; }

        string ConfigFileName { get; }

        string UserName { get; }

        bool HasUser { get; }

        bool IsUserEnabled { get; }

        void SaveConfigFile();

        void Logout();

        void Disconnect();

        void OnUninitializing(bool isConnectionDispose = true);
    }
}
