/*
 * Binds a network media port's construction parameters (network, advertised port ID,
 * source-or-sink and port map) to native memory at fixed offsets from Native. Plain numbers are
 * copied in place, while the port ID goes through a native assign call and the map through
 * PortMapConverter. Serialization saves the current native values. Deserialization writes the
 * restored fields back in order and then drops the ID and map references.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Oca.Occ.ConstructionParameters.Workers.Networking
{
	using Oca.Occ.DataTypes;
	using Oca.Occ.DataTypes.BlockMatrix;
	using Oca.Occ.DataTypes.Framework;
	using Oca.Occ.DataTypes.Network.Media;
	using Sys = System;

	[Serializable]
	public class OcaNetworkMediaPortConstructionParameters : OcaWorkerConstructionParameters
	{
		unsafe private global::OcaNative.OcaNetworkMediaPortConstructionParameters* m_native;
		private OcaONo m_network;
		private OcaNetworkMediaPortID m_idAdvertised;
		private OcaNetworkMediaSourceOrSink m_sourceOrSink;
		private IDictionary<OcaUint16, OcaPortID> m_map;

		unsafe public OcaONo Network
		{
			get { var v = (OcaONo)(*(Sys::UInt32*)((byte*)Native+56)); Sys::GC.KeepAlive(this); return v; }
			set { *(Sys::UInt32*)((byte*)Native+56) = (Sys::UInt32)value; Sys::GC.KeepAlive(this); }
		}
		unsafe public OcaNetworkMediaPortID IDAdvertised
		{
			get { var v = (OcaNetworkMediaPortID)(global::OcaNative.OcaNetworkMediaPortID*)((byte*)Native+60); Sys::GC.KeepAlive(this); return v; }
			set
			{
				// The null check comes before any native write, so a rejected value leaves the
				// stored ID untouched. The value is kept alive until the native call has used its
				// converted form.
				if(value == null) { throw new Sys::ArgumentNullException("value"); }
				global::OcaNative.NativeMethods.AssignNetworkMediaPortID((global::OcaNative.OcaNetworkMediaPortID*)((byte*)Native+60), value.op_Implicit()); Sys::GC.KeepAlive(value); Sys::GC.KeepAlive(this);
			}
		}
		unsafe public OcaNetworkMediaSourceOrSink SourceOrSink
		{
			// The value is stored in 4 bytes but narrowed to a byte when read, so a stored 0x101
			// reads back as 1. The setter zero-extends the byte, so the upper three bytes become
			// 0.
			get { var v = (global::OcaNative.OcaNetworkMediaSourceOrSink)(*(Sys::Int32*)((byte*)Native+76)); Sys::GC.KeepAlive(this); return (OcaNetworkMediaSourceOrSink)(byte)(int)v; }
			set { *(Sys::Int32*)((byte*)Native+76) = (byte)value; Sys::GC.KeepAlive(this); }
		}
		unsafe public Sys::Collections.Generic.IDictionary<OcaUint16, OcaPortID> Map
		{
			get { var v = PortMapConverter.ConvertNativeToManaged((global::OcaNative.NativePortMap*)((byte*)Native+80)); Sys::GC.KeepAlive(this); return v; }
			set { PortMapConverter.ConvertManagedToNative(value, (global::OcaNative.NativePortMap*)((byte*)Native+80)); Sys::GC.KeepAlive(this); }
		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue("Network", (object)Network);
			info.AddValue("IDAdvertised", (object)IDAdvertised);
			info.AddValue("SourceOrSink", (object)SourceOrSink);
			info.AddValue("Map", (object)Map);
		}

		public override void OnDeserialization(object sender)
		{
			base.OnDeserialization(sender);
			Network = m_network;
			IDAdvertised = m_idAdvertised;
			SourceOrSink = m_sourceOrSink;
			Map = m_map;
			// These references are cleared once their contents are in native memory. A null
			// m_idAdvertised would already have thrown in the IDAdvertised setter above.
			m_idAdvertised = null;
			m_map = null;
		}

		unsafe protected override global::OcaNative.OcaRootConstructionParameters* Native
		{
			get { return (global::OcaNative.OcaRootConstructionParameters*)m_native; }
		}
	}
}
