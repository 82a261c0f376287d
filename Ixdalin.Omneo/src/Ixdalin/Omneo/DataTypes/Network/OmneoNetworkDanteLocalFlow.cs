/*
 * Wraps a natively allocated local flow record in a managed, serializable flow type, following the
 * same pattern as OmneoNetworkDanteFlow. The copy constructor allocates a 192-byte native block
 * and copies the source into it with CopyDanteLocalFlow. Equality, hashing and serialization read
 * a smaller set of properties, with no latency, frames per packet, destinations or direction.
 * SinkMediaPorts exposes the base media ports under a second name.
 */
using System;
using System.Collections.ObjectModel;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.Serialization;
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.Framework;
using Oca.Occ.DataTypes.Network;
using Oca.Occ.DataTypes.Worker;

namespace Ixdalin.Omneo.DataTypes.Network
{
	[Serializable]
	public sealed partial class OmneoNetworkDanteLocalFlow : OcaNetworkDanteFlow
	{
		/// <summary>
		/// Deep-copies source into a new native block. A null source throws ArgumentNullException
		/// after base(source) has run.
		/// </summary>
		public unsafe OmneoNetworkDanteLocalFlow(OmneoNetworkDanteLocalFlow source) : base(source)
		{
			// Starts null, so an early throw leaves no pointer set.
			m_native = null;
			if (null == (object)source)
			{
				throw new ArgumentNullException("source");
			}
			// The size, 192, must match the size passed to delete in the finally block.
			global::OcaNative.OmneoNetworkDanteLocalFlow* memory = (global::OcaNative.OmneoNetworkDanteLocalFlow*)global::OcaNative.NativeMethods.@new(192UL);
			bool constructed = false;
			global::OcaNative.OmneoNetworkDanteLocalFlow* ptr;
			try
			{
				// A null allocation skips the copy and leaves m_native null without throwing.
				if (memory != null)
				{
					ptr = global::OcaNative.NativeMethods.CopyDanteLocalFlow(memory, source.m_native);
					// Set only after CopyDanteLocalFlow returns. If it throws, the finally block
					// frees the block and the exception propagates.
					constructed = true;
				}
				else
				{
					ptr = null;
					constructed = true;
				}
			}
			finally
			{
				if (!constructed)
				{
					global::OcaNative.NativeMethods.delete((void*)memory, 192UL);
				}
			}
			m_native = ptr;
			// Keeps both wrappers reachable until the native copy has finished.
			GC.KeepAlive(source);
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Returns base.MediaPorts as it is, under a second name.
		/// </summary>
		public ReadOnlyCollection<OcaONo> SinkMediaPorts
		{
			get
			{
				return base.MediaPorts;
			}
		}

		/// <summary>
		/// Null and other types give false; otherwise the result is whatever == reports.
		/// </summary>
		public sealed override bool Equals(object obj)
		{
			OmneoNetworkDanteLocalFlow omneoNetworkDanteLocalFlow = obj as OmneoNetworkDanteLocalFlow;
			return null != omneoNetworkDanteLocalFlow && this == omneoNetworkDanteLocalFlow;
		}

		/// <summary>
		/// XORs the base hash with per-property hashes. SourceMediaPorts adds only its count, so
		/// flows with three different ports each contribute the same 3.
		/// </summary>
		public sealed override int GetHashCode()
		{
			OcaFrequency sampleRate = SampleRate;
			OcaBoolean secure = Secure;
			OcaUint16 nrSlots = NrSlots;
			int hash1 = ((Enum)Encoding).GetHashCode() ^ SourceMediaPorts.Count;
			int hash2 = NrMediaPortsPerSlot.GetHashCode() ^ hash1;
			int hash3 = SecurityParameters.GetHashCode() ^ hash2;
			int hash4 = base.GetHashCode() ^ hash3;
			int hash5 = nrSlots.GetHashCode() ^ hash4;
			int hash6 = secure.GetHashCode() ^ hash5;
			int cnt = sampleRate.GetHashCode() ^ hash6;
			GC.KeepAlive(this);
			return cnt;
		}

		/// <summary>
		/// Appends this type's properties after the base entries; a null info skips them. Ports are
		/// stored under SourceMediaPorts, not SinkMediaPorts.
		/// </summary>
		public sealed override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			if (null != info)
			{
				info.AddValue("Encoding", (object)Encoding);
				info.AddValue("SourceMediaPorts", (object)SourceMediaPorts);
				OcaFrequency sampleRate = SampleRate;
				info.AddValue("SampleRate", (object)sampleRate);
				info.AddValue("NrOfMediaPortsPerSlot", (object)NrMediaPortsPerSlot);
				OcaBoolean secure = Secure;
				info.AddValue("Secure", (object)secure);
				info.AddValue("SecurityParameters", (object)SecurityParameters);
				OcaUint16 nrSlots = NrSlots;
				info.AddValue("NrSlots", (object)nrSlots);
			}
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Returns the wrapper's own native pointer, not a copy.
		/// </summary>
		[SpecialName]
		public unsafe global::OcaNative.OmneoNetworkDanteLocalFlow* op_Implicit()
		{
			return m_native;
		}

		/// <summary>
		/// Builds a new managed local flow around a caller-supplied native pointer.
		/// </summary>
		public static unsafe explicit operator OmneoNetworkDanteLocalFlow(global::OcaNative.OmneoNetworkDanteLocalFlow* value)
		{
			return new OmneoNetworkDanteLocalFlow(value);
		}

		public static bool operator !=(OmneoNetworkDanteLocalFlow lhs, OmneoNetworkDanteLocalFlow rhs)
		{
			return !(lhs == rhs);
		}

		/// <summary>
		/// With disposing false, releases the native record; base.Dispose(false) still runs if that
		/// throws.
		/// </summary>
		[HandleProcessCorruptedStateExceptions]
		protected sealed override void Dispose(bool disposing)
		{
			if (!disposing)
			{
				try
				{
					ReleaseNative();
				}
				finally
				{
					base.Dispose(false);
				}
			}
		}
	}
}
