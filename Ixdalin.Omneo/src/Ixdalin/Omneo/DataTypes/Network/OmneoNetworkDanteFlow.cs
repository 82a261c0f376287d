/*
 * Wraps a natively allocated flow record in a managed, serializable flow type. Each instance holds
 * a raw pointer, m_native. The copy constructor allocates a fresh native block and copies the
 * source's record into it, and the conversion members hand that pointer out or wrap one the caller
 * supplies. Equality, hashing and serialization all read the flow's properties, and GC.KeepAlive
 * keeps the wrapper reachable until those reads finish. The Dispose override releases the native
 * record when called with disposing false.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.Serialization;
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.Network;
using Oca.Occ.DataTypes.Worker;

namespace Ixdalin.Omneo.DataTypes.Network
{
	[Serializable]
	public sealed partial class OmneoNetworkDanteFlow : OcaNetworkDanteFlow
	{
		/// <summary>
		/// Deep-copies source into a new native block. A null source throws ArgumentNullException,
		/// but only after base(source) has already run.
		/// </summary>
		public unsafe OmneoNetworkDanteFlow(OmneoNetworkDanteFlow source) : base(source)
		{
			// Starts with no native record, so a throw on a null source leaves the pointer null.
			m_native = null;
			if (null == (object)source)
			{
				throw new ArgumentNullException("source");
			}
			// The same byte count, 208, is passed to delete below, so the block is freed with the
			// size it was allocated with.
			global::OcaNative.OmneoNetworkDanteFlow* memory = (global::OcaNative.OmneoNetworkDanteFlow*)global::OcaNative.NativeMethods.@new(208UL);
			bool constructed = false;
			global::OcaNative.OmneoNetworkDanteFlow* ptr;
			try
			{
				// If allocation returns null, no copy is made and the wrapper ends with a null
				// m_native instead of throwing.
				if (memory != null)
				{
					ptr = global::OcaNative.NativeMethods.CopyDanteFlow(memory, source.m_native);
					// Set only after CopyDanteFlow returns. If the copy throws, the flag stays
					// false and the finally block frees the block before the exception propagates.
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
					global::OcaNative.NativeMethods.delete((void*)memory, 208UL);
				}
			}
			m_native = ptr;
			// Keeps both wrappers alive until the native copy is done, so neither can be finalized
			// while its record is being read.
			GC.KeepAlive(source);
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Null and objects of any other type give false; otherwise the result is whatever ==
		/// reports for the two flows.
		/// </summary>
		public sealed override bool Equals(object obj)
		{
			OmneoNetworkDanteFlow omneoNetworkDanteFlow = obj as OmneoNetworkDanteFlow;
			return null != omneoNetworkDanteFlow && this == omneoNetworkDanteFlow;
		}

		/// <summary>
		/// XORs the base object's hash with per-property hashes. DestinationAddresses adds only its
		/// count, so two flows with two different destinations each contribute the same 2. Equal
		/// hashes also cancel out, since 5 ^ 5 is 0.
		/// </summary>
		public sealed override int GetHashCode()
		{
			OcaUint16 framesPerPacket = FramesPerPacket;
			OcaFrequency sampleRate = SampleRate;
			OcaTimeInterval latency = Latency;
			OcaBoolean secure = Secure;
			OcaUint16 nrSlots = NrSlots;
			int hash1 = ((Enum)SourceOrSink).GetHashCode() ^ ((Enum)Encoding).GetHashCode();
			int hash2 = DestinationAddresses.Count ^ hash1;
			int hash3 = NrMediaPortsPerSlot.GetHashCode() ^ hash2;
			int hash4 = SecurityParameters.GetHashCode() ^ hash3;
			int hash5 = base.GetHashCode() ^ hash4;
			int hash6 = nrSlots.GetHashCode() ^ hash5;
			int hash7 = secure.GetHashCode() ^ hash6;
			int hash8 = latency.GetHashCode() ^ hash7;
			int hash9 = sampleRate.GetHashCode() ^ hash8;
			int cnt = framesPerPacket.GetHashCode() ^ hash9;
			// Holds the wrapper until every property read above has completed.
			GC.KeepAlive(this);
			return cnt;
		}

		/// <summary>
		/// Adds this type's properties after the base class's entries. A null info is still passed
		/// to the base, but it is skipped here.
		/// </summary>
		public sealed override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			if (null != info)
			{
				OcaUint16 framesPerPacket = FramesPerPacket;
				info.AddValue("FramesPerPacket", (object)framesPerPacket);
				info.AddValue("Encoding", (object)Encoding);
				OcaFrequency sampleRate = SampleRate;
				info.AddValue("SampleRate", (object)sampleRate);
				// Some keys differ from their property names, such as Destinations and
				// NrOfMediaPortsPerSlot; the stored form depends on these exact strings.
				info.AddValue("Destinations", (object)DestinationAddresses);
				OcaTimeInterval latency = Latency;
				info.AddValue("Latency", (object)latency);
				info.AddValue("NrOfMediaPortsPerSlot", (object)NrMediaPortsPerSlot);
				OcaBoolean secure = Secure;
				info.AddValue("Secure", (object)secure);
				info.AddValue("SecurityParameters", (object)SecurityParameters);
				OcaUint16 nrSlots = NrSlots;
				info.AddValue("NrSlots", (object)nrSlots);
				info.AddValue("SourceOrSink", (object)SourceOrSink);
			}
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Returns the wrapper's own native pointer, not a copy of the record.
		/// </summary>
		[SpecialName]
		public unsafe global::OcaNative.OmneoNetworkDanteFlow* op_Implicit()
		{
			return m_native;
		}

		/// <summary>
		/// Builds a new managed flow around a caller-supplied native pointer.
		/// </summary>
		public static unsafe explicit operator OmneoNetworkDanteFlow(global::OcaNative.OmneoNetworkDanteFlow* value)
		{
			return new OmneoNetworkDanteFlow(value);
		}

		public static bool operator !=(OmneoNetworkDanteFlow lhs, OmneoNetworkDanteFlow rhs)
		{
			return !(lhs == rhs);
		}

		/// <summary>
		/// With disposing false, releases the native record; the finally block makes
		/// base.Dispose(false) run even if ReleaseNative throws.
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
