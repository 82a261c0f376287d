/*
 * Tracks per-device connection state carried with a device-info event: session ID, PSK identity,
 * media clock state and type, model GUID, device type, and several object numbers that default to
 * OcaONo.Invalid until assigned. A failure counter gates retries: ReportFailedConnectionAttempt
 * closes ConnectAllowed after the third failure, StopConnecting closes it at once, and assigning a
 * different PskIdentity reopens it. Dispose releases the held AutoResetEvent.
 */
using System;
using Ixdalin.Omneo.DataTypes;
using Oca.HostInterface.Interfaces;
using Oca.Occ.DataTypes.Framework;
using Oca.Occ.DataTypes.Management;
using Oca.Occ.DataTypes.Sampling;
using System.Threading;

namespace Ixdalin.Omneo.MelriRia.Domain.EventArgs
{
    public class OmneoDeviceInfoEventArgs : DeviceInfoEventArgs, IDisposable
    {
        bool m_bShouldConnect;
        string m_identity;
        OcaMediaClockLockState m_lockState;
        OcaMediaClockType m_clockType;
        OcaModelGUID m_modelGUID;
        /// <summary>
        /// Failures counted since construction or since the last change of PskIdentity.
        /// </summary>
        UInt32 m_connectionAttempts;
        OcaSessionID m_sessionId;
        /// <summary>
        /// Only set by ReportServiceLost; no member of this class clears it.
        /// </summary>
        bool m_bServiceLost;

        public OcaSessionID SessionID
        {
            get { return m_sessionId; }
            set { m_sessionId = value; }
        }

        AutoResetEvent m_initializedAutoResetEvent = new AutoResetEvent(false);

        OcaONo m_remoteNetworkONo = OcaONo.Invalid;
        OcaONo m_omneoNetworkDanteONo = OcaONo.Invalid;
        public OcaONo OcaMediaClockONo = OcaONo.Invalid;
        public OcaONo OcaNetworkDanteONo = OcaONo.Invalid;
        public OcaONo OmneoOcp1NetworkONo = OcaONo.Invalid;
        public OcaONo OcaNetworkONo = OcaONo.Invalid;
        OmneoDeviceType m_deviceType = OmneoDeviceType.Unknown;

        /// <summary>
        /// The base receives true only when sessionId is not OcaSessionID.Invalid; connecting
        /// starts allowed with zero failed attempts.
        /// </summary>
        public OmneoDeviceInfoEventArgs(Ocp1Service service, OcaSessionID sessionId, string identity, Guid deviceReferenceId)
            : base(service, sessionId != OcaSessionID.Invalid, deviceReferenceId)
        {
            m_sessionId = sessionId;
            m_bShouldConnect = true;
            m_identity = identity;
            m_connectionAttempts = 0;
        }

        public void ReportFailedConnectionAttempt()
        {
            m_connectionAttempts++;
            // The counter reaches 1, then 2, then 3, so the third failure closes the gate; later
            // calls keep counting, but the gate stays closed.
            if(3 <= m_connectionAttempts)
            {
                m_bShouldConnect = false;
            }
        }

        public void StopConnecting()
        {
            m_bShouldConnect = false;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        public void ReportServiceLost()
        {
            m_bServiceLost = true;
        }

        public bool ServiceLost
        {
            get
            {
                return m_bServiceLost;
            }
        }

        public string PskIdentity
        {
            get { return m_identity; }
            set
            {
                // Only a different identity resets the counter and reopens connecting; assigning
                // the same value leaves a closed gate closed.
                if (m_identity != value)
                {
                    m_identity = value;
                    m_connectionAttempts = 0;
                    m_bShouldConnect = true;
                }
            }
        }

        public bool ConnectAllowed
        {
            get { return m_bShouldConnect; }
        }

        public OcaONo RemoteNetworkONo
        {
            get { return m_remoteNetworkONo; }
            set { m_remoteNetworkONo = value; }
        }

        public OcaONo RemoteNetworkDanteONo
        {
            get { return m_omneoNetworkDanteONo; }
            set { m_omneoNetworkDanteONo = value; }
        }

        public OmneoDeviceType DeviceType
        {
            get { return m_deviceType; }
            set { m_deviceType = value; }
        }

        public OcaModelGUID ModelGUID
        {
            get { return m_modelGUID; }
            set { m_modelGUID = value; }
        }

        public OcaMediaClockLockState ClockLocked
        {
            get { return m_lockState; }
            set { m_lockState = value; }
        }

        public OcaMediaClockType ClockType
        {
            get { return m_clockType; }
            set { m_clockType = value; }
        }

        /// <summary>
        /// Releases the event only when called from Dispose(); with disposing false nothing is
        /// touched.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                m_initializedAutoResetEvent.Dispose();
            }
        }
    }
}
