/*
 * Carries the device proxy that an audio-device event refers to; the constructor sets it and it is
 * only read afterwards.
 */
using System;

namespace Ixdalin.Omneo.MelriRia.Business.EventArgs
{
    public class AudioDeviceEventArgs : System.EventArgs
    {
        private Data.DeviceProxy m_device;
        public Data.DeviceProxy Device { get { return m_device; } }

        public AudioDeviceEventArgs(Data.DeviceProxy device)
        {
            m_device = device;
        }
    }
}
