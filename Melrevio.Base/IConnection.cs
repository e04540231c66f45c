// Part of Melrevio.Base, the maker's own library, written from its callers.
using System;

namespace Melrevio.Base
{
    /// <summary>
    /// A link to a terminal (Arm4's Modbus TermConnection, the HF transceiver's HFTConnection).
    /// </summary>
    public interface IConnection : IDisposable
    {
    }
}
