/*
 * Controls a native ST 2110 media transport network through the managed OcaMediaTransportNetwork
 * type. The public constructor creates the native object. Each setter passes the Native pointer
 * and one value to the matching native setter and returns the result code cast to OcaStatus.
 * SetMultiple sends all four values and a parameter mask in a single call. Dispose() destroys the
 * native object and suppresses finalization, so no setter may be called after it.
 */
using System;
using System.Runtime.InteropServices;
using Oca;
using Oca.Occ;
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.Framework;
using Oca.Occ.DataTypes.Network;
using Oca.Occ.ControlClasses.Agents;
using Oca.Occ.ControlClasses.Networks;

namespace Ixdalin.Omneo
{
    using OcaStatus = Oca.Occ.DataTypes.Framework.OcaStatus;

    public unsafe partial class OmneoMediaTransportNetworkSt2110 : OcaMediaTransportNetwork, IDisposable
    {
        /// <summary>
        /// Creates the native ST 2110 network object first and hands it to the private constructor,
        /// which holds it as Native for every setter below.
        /// </summary>
        public OmneoMediaTransportNetworkSt2110()
            : this(global::OcaNative.NativeMethods.CreateNetworkSt2110())
        {
        }

        private void DestroyNative()
        {
            // Native is cast to the ST 2110 pointer type because the destroy call expects that
            // type.
            global::OcaNative.NativeMethods.OmneoMediaTransportNetworkSt2110_Destroy((global::OcaNative.OmneoMediaTransportNetworkSt2110*)Native);
        }

        public OcaStatus SetSt2110Enabled(OcaBoolean enabled)
        {
            // The native result code is cast straight to OcaStatus, so any value the native side
            // returns passes through unchanged.
            OcaStatus result = (OcaStatus)global::OcaNative.NativeMethods.OmneoMediaTransportNetworkSt2110_SetSt2110Enabled((global::OcaNative.OmneoMediaTransportNetworkSt2110*)Native, enabled);
            // Keeps this object reachable until the native setter has returned, so the object
            // cannot be collected while Native is in use; the other setters follow the same
            // pattern.
            GC.KeepAlive(this);
            return result;
        }
        public OcaStatus SetAddressPrefix(OcaUint32 prefix)
        {
            OcaStatus result = (OcaStatus)global::OcaNative.NativeMethods.OmneoMediaTransportNetworkSt2110_SetAddressPrefix((global::OcaNative.OmneoMediaTransportNetworkSt2110*)Native, prefix);
            GC.KeepAlive(this);
            return result;
        }
        public OcaStatus SetDestinationPort(OcaUint16 port)
        {
            OcaStatus result = (OcaStatus)global::OcaNative.NativeMethods.OmneoMediaTransportNetworkSt2110_SetDestinationPort((global::OcaNative.OmneoMediaTransportNetworkSt2110*)Native, port);
            GC.KeepAlive(this);
            return result;
        }
        public OcaStatus SetTransmitFlowPacketTime(OcaUint16 framesPerPacket)
        {
            OcaStatus result = (OcaStatus)global::OcaNative.NativeMethods.OmneoMediaTransportNetworkSt2110_SetTransmitFlowPacketTime((global::OcaNative.OmneoMediaTransportNetworkSt2110*)Native, framesPerPacket);
            GC.KeepAlive(this);
            return result;
        }
        public OcaStatus SetReceiveLatency(OcaUint32 latency)
        {
            OcaStatus result = (OcaStatus)global::OcaNative.NativeMethods.OmneoMediaTransportNetworkSt2110_SetReceiveLatency((global::OcaNative.OmneoMediaTransportNetworkSt2110*)Native, latency);
            GC.KeepAlive(this);
            return result;
        }
        /// <summary>
        /// Every value argument is sent whatever bits the mask holds; the mask travels alongside
        /// them to the native call.
        /// </summary>
        public OcaStatus SetMultiple(OcaParameterMask mask, OcaUint32 prefix, OcaUint16 port, OcaUint16 framesPerPacket, OcaUint32 latency)
        {
            OcaStatus result = (OcaStatus)global::OcaNative.NativeMethods.OmneoMediaTransportNetworkSt2110_SetMultiple((global::OcaNative.OmneoMediaTransportNetworkSt2110*)Native, mask, prefix, port, framesPerPacket, latency);
            GC.KeepAlive(this);
            return result;
        }

		/// <summary>
		/// Only the disposing path destroys the native object; with disposing false nothing is
		/// released here.
		/// </summary>
		protected virtual void Dispose([MarshalAs(UnmanagedType.I1)] bool disposing)
		{
			if (disposing)
			{
				DestroyNative();
			}
		}

		public sealed override void Dispose()
		{
			Dispose(true);
			// Finalization is suppressed only after Dispose(true) has returned, so if
			// DestroyNative throws, the object stays registered for finalization.
			GC.SuppressFinalize(this);
			GC.KeepAlive(this);
		}
	};
}
