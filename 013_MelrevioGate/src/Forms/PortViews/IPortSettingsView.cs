/*
 * Lets a port settings view expose its PortSettings for reading and replacing.
 */
using Melrevio.Gate.DeviceConnection.PhysicalPort;

namespace Melrevio.Gate.Forms.PortViews
{
    interface IPortSettingsView
    {
        PortSettings Settings { get; set; }
    }
}
