/*
 * Event payload that pairs a device's connection details with the list of network interfaces it
 * reported.
 */
using System;
using System.Collections.Generic;

namespace Ixdalin.Praesensa.NetworkConfigurator.Library
{
    public class DeviceInfoReceivedEventArgs : EventArgs
    {
        public ConnectInfo ConnectionInfo { get; set; }
        public List<NetworkInterface> NetworkInterfaces { get; set; }
    }
}
