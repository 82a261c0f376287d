/*
 * Wraps native getters for one network media port: each method passes SessionID and TargetONo,
 * narrowed to 16 and 32 bits, to a ManagedAdditionsNative function. It then converts the native
 * out value to a managed type and returns the native status cast to the managed OcaStatus. List
 * results fall back to an empty read-only collection when the native side gives null.
 * BeginDeleteConnection instead starts a call through AsyncDelegate and reports only whether that
 * start succeeded.
 */
using System;
using System.Collections.ObjectModel;
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.Framework;
using Oca.Occ.DataTypes.Worker;
using Oca.Occ.DataTypes.Network.Media;

namespace Oca.Occ.Proxies.Workers.Networking
{
	public partial class OcaNetworkMediaPortDanteProxy
	{
		/// <summary>
		/// The native array is converted with NetworkMediaConnectionConverter, and a null array
		/// yields an empty collection instead of null; the status is returned either way.
		/// </summary>
		public unsafe Oca.Occ.DataTypes.Framework.OcaStatus GetConnections(out ReadOnlyCollection<OcaNetworkMediaConnection> connections) {
			global::OcaNative.NativeConnectionArray* nativeConnections;
			global::OcaNative.OcaStatus _retVal = global::OcaNative.ManagedAdditionsNative.OcaNetworkMediaPortDanteProxy_GetConnections((UInt16)SessionID, (UInt32)TargetONo, out nativeConnections);
			connections = (null != nativeConnections) ? NetworkMediaConnectionConverter.ConvertNativeToManaged(nativeConnections) : new ReadOnlyCollection<OcaNetworkMediaConnection>(new OcaNetworkMediaConnection[0]);
			// The status goes through Int32 and then byte, so in an unchecked context only the low
			// 8 bits survive: a native value of 261 would come back as 5.
			return (Oca.Occ.DataTypes.Framework.OcaStatus)(byte)(Int32)_retVal;
		}

		/// <summary>
		/// Starts deleting connection index without waiting; the response arrives through
		/// ResponseReceived with handle and context, and EndDeleteConnection collects it.
		/// </summary>
		public unsafe OcaBoolean BeginDeleteConnection(OcaUint16 index, out OcaUint32 handle, IntPtr context) {
			uint nativeHandle;
			global::OcaNative.OcaStatus _retVal = global::OcaNative.ManagedAdditionsNative.OcaNetworkMediaPortDanteProxy_BeginDeleteConnection((UInt16)SessionID, (UInt32)TargetONo, (UInt16)index, AsyncDelegate, (void*)context, out nativeHandle);
			// The handle is copied out before the status is checked, so it holds whatever the
			// native call wrote even when false is returned.
			handle = nativeHandle;
			// Only OK counts as a started request; every other status returns false.
			return Oca.Occ.DataTypes.Framework.OcaStatus.OK == (Oca.Occ.DataTypes.Framework.OcaStatus)(byte)(Int32)_retVal;
		}

		public unsafe Oca.Occ.DataTypes.Framework.OcaStatus GetLabels(out ReadOnlyCollection<OcaString> labels) {
			global::OcaNative.NativeStringList* nativeLabels;
			global::OcaNative.OcaStatus _retVal = global::OcaNative.ManagedAdditionsNative.OcaNetworkMediaPortDanteProxy_GetLabels((UInt16)SessionID, (UInt32)TargetONo, out nativeLabels);
			// Labels are converted with NativeStringListConverter, and a null native list gives an
			// empty collection.
			labels = (null != nativeLabels) ? NativeStringListConverter.ConvertNativeToManaged(nativeLabels) : new ReadOnlyCollection<OcaString>(new OcaString[0]);
			return (Oca.Occ.DataTypes.Framework.OcaStatus)(byte)(Int32)_retVal;
		}

		public Oca.Occ.DataTypes.Framework.OcaStatus GetEncodings(out ReadOnlyCollection<OcaEncoding> encodings) {
			byte[] nativeEncodings;
			global::OcaNative.OcaStatus _retVal = global::OcaNative.ManagedAdditionsNative.OcaNetworkMediaPortDanteProxy_GetEncodings((UInt16)SessionID, (UInt32)TargetONo, out nativeEncodings);
			// A null byte array becomes an empty one; each byte is then cast to OcaEncoding in
			// order.
			encodings = Array.AsReadOnly(Array.ConvertAll(nativeEncodings ?? new byte[0], value => (OcaEncoding)value));
			return (Oca.Occ.DataTypes.Framework.OcaStatus)(byte)(Int32)_retVal;
		}

		public Oca.Occ.DataTypes.Framework.OcaStatus GetSampleRate(out OcaFrequency sampleRate) {
			float nativeSampleRate;
			global::OcaNative.OcaStatus _retVal = global::OcaNative.ManagedAdditionsNative.OcaNetworkMediaPortDanteProxy_GetSampleRate((UInt16)SessionID, (UInt32)TargetONo, out nativeSampleRate);
			// The 32-bit float is converted with OcaFrequency's cast whatever status the call
			// returned.
			sampleRate = (OcaFrequency)nativeSampleRate;
			return (Oca.Occ.DataTypes.Framework.OcaStatus)(byte)(Int32)_retVal;
		}

		public Oca.Occ.DataTypes.Framework.OcaStatus GetSourceOrSink(out OcaNetworkMediaSourceOrSink sourceOrSink) {
			byte nativeSourceOrSink;
			global::OcaNative.OcaStatus _retVal = global::OcaNative.ManagedAdditionsNative.OcaNetworkMediaPortDanteProxy_GetSourceOrSink((UInt16)SessionID, (UInt32)TargetONo, out nativeSourceOrSink);
			// The native byte is cast straight to OcaNetworkMediaSourceOrSink with no check in
			// this method.
			sourceOrSink = (OcaNetworkMediaSourceOrSink)nativeSourceOrSink;
			return (Oca.Occ.DataTypes.Framework.OcaStatus)(byte)(Int32)_retVal;
		}

		public unsafe Oca.Occ.DataTypes.Framework.OcaStatus GetIDAdvertised(out OcaNetworkMediaPortID idAdvertised) {
			global::OcaNative.OcaNetworkMediaPortID* nativeID;
			global::OcaNative.OcaStatus _retVal = global::OcaNative.ManagedAdditionsNative.OcaNetworkMediaPortDanteProxy_GetIDAdvertised((UInt16)SessionID, (UInt32)TargetONo, out nativeID);
			// The native ID pointer goes straight to OcaNetworkMediaPortID's explicit conversion.
			idAdvertised = (OcaNetworkMediaPortID)nativeID;
			return (Oca.Occ.DataTypes.Framework.OcaStatus)(byte)(Int32)_retVal;
		}
	}
}
