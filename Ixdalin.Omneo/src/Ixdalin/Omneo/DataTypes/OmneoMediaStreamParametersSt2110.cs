/// <summary>
/// Native counterpart of the managed class below; its 32 bytes must match every new and delete
/// call.
/// </summary>
[System.CLSCompliant(false)]
[System.Runtime.CompilerServices.NativeCppClass]
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 32)]
public struct OmneoMediaStreamParametersSt2110
{
	long data;
}

namespace Ixdalin.Omneo.DataTypes
{
	using System;
	using System.Runtime.CompilerServices;
	using System.Runtime.ExceptionServices;
	using System.Runtime.InteropServices;
	using System.Runtime.Serialization;
	using System.Security;
	using Oca.Occ.DataTypes;
	using Oca.Occ.DataTypes.Network.MediaStream;
	using Oca.Occ.DataTypes.Worker;
	using Oca.Ocp1;

	/// <summary>Represents a collection of related MediaStreamParameters specifically for ST2110 streams.</summary>
	[Serializable]
	public sealed partial class OmneoMediaStreamParametersSt2110 : OcaMediaStreamParameters
	{
		// Methods
		unsafe protected OmneoMediaStreamParametersSt2110(SerializationInfo info, StreamingContext context)
			:
				base(info, context)
		{
			// Cleared first so the pointer stays null if deserialization throws before native
			// construction.
			m_native = null;
			// Keys must match the names written in GetObjectData; a missing or renamed key makes
			// GetValue throw.
			OcaUint16 sdpVersion = (OcaUint16)info.GetValue("SdpVersion", typeof(OcaUint16));
			OcaString userName = (OcaString)info.GetValue("UserName", typeof(OcaString));
			OcaUint64 sessionID = (OcaUint64)info.GetValue("SessionID", typeof(OcaUint64));
			OcaUint64 sessionVersion = (OcaUint64)info.GetValue("SessionVersion", typeof(OcaUint64));
			Ocp1NetworkAddress originAddress = (Ocp1NetworkAddress)info.GetValue("OriginAddress", typeof(Ocp1NetworkAddress));
			OcaString sessionName = (OcaString)info.GetValue("SessionName", typeof(OcaString));
			Ocp1NetworkAddress destinationAddress = (Ocp1NetworkAddress)info.GetValue("DestinationAddress", typeof(Ocp1NetworkAddress));
			OcaUint8 timeToLive = (OcaUint8)info.GetValue("TimeToLive", typeof(OcaUint8));
			OcaString mediaLabel = (OcaString)info.GetValue("MediaLabel", typeof(OcaString));
			OcaTimeInterval packetTime = (OcaTimeInterval)info.GetValue("PacketTime", typeof(OcaTimeInterval));
			OcaUint32 offset = (OcaUint32)info.GetValue("Offset", typeof(OcaUint32));
			OcaTimeInterval linkOffset = (OcaTimeInterval)info.GetValue("LinkOffset", typeof(OcaTimeInterval));
			OcaUint8 payloadType = (OcaUint8)info.GetValue("PayloadType", typeof(OcaUint8));

			// Allocates 32 bytes, the same size as the native struct and the delete calls.
			global::OcaNative.OmneoMediaStreamParametersSt2110* native = (global::OcaNative.OmneoMediaStreamParametersSt2110*)global::OcaNative.NativeMethods.@new((ulong)32);

			// The flag is set only after construction returns; if it throws, finally frees the raw
			// block.
			bool constructed = false;
			global::OcaNative.OmneoMediaStreamParametersSt2110* native2 = null;

			try
			{
				// If allocation returned null, construction is skipped and m_native stays null.
				if (native != null)
				{
					// The native side reads the managed wrappers through their raw pointers, so
					// the wrappers must stay alive until this returns.
					native2 = global::OcaNative.NativeMethods.ConstructSt2110Parameters(native,
					                                                  (ushort)sdpVersion,
					                                                  (global::OcaNative.OcaString*)userName.op_Implicit(),
					                                                  (ulong)sessionID,
					                                                  (ulong)sessionVersion,
					                                                  (global::OcaNative.Ocp1NetworkAddress*)originAddress.op_Implicit(),
					                                                  (global::OcaNative.OcaString*)sessionName.op_Implicit(),
					                                                  (global::OcaNative.Ocp1NetworkAddress*)destinationAddress.op_Implicit(),
					                                                  (byte)timeToLive,
					                                                  (global::OcaNative.OcaString*)mediaLabel.op_Implicit(),
					                                                  (float)packetTime,
					                                                  (uint)offset,
					                                                  (float)linkOffset,
					                                                  (byte)payloadType);
				}
				else
				{
					native2 = null;
				}
				constructed = true;
			}
			finally
			{
				// Runs only when construction threw; the block is never freed after a successful
				// construction.
				if (!constructed)
				{
					global::OcaNative.NativeMethods.delete((void*)native, (ulong)32);
				}
			}

			// Assigned only after the try block, so a failed construction never publishes a
			// pointer.
			m_native = native2;
			// The GC.KeepAlive calls hold the wrappers until here so their native data is not
			// finalized mid-call.
			GC.KeepAlive(userName);
			GC.KeepAlive(originAddress);
			GC.KeepAlive(sessionName);
			GC.KeepAlive(destinationAddress);
			GC.KeepAlive(mediaLabel);
			GC.KeepAlive(this);
		}

		/// <summary>Initializes a new instance of the <see cref="OmneoMediaStreamParametersSt2110" /> class.</summary>
		///
		/// <param name="source">The OmneoMediaStreamParametersSt2110 instance that is the source for the copy-constructor. </param>
		///
		public
			unsafe
			OmneoMediaStreamParametersSt2110(OmneoMediaStreamParametersSt2110 source)
		{
			// Nulled before the argument check so a throw leaves no pointer set.
			m_native = null;
			if (null == source)
			{
				throw new ArgumentNullException("source");
			}
			// Allocates 32 bytes, the same size as the native struct.
			global::OcaNative.OmneoMediaStreamParametersSt2110* native = (global::OcaNative.OmneoMediaStreamParametersSt2110*)global::OcaNative.NativeMethods.@new((ulong)32);

			bool constructed = false;
			global::OcaNative.OmneoMediaStreamParametersSt2110* native2 = null;

			try
			{
				if (native != null)
				{
					// Copies from the source's native instance; source is kept alive below so that
					// pointer stays valid.
					native2 = global::OcaNative.NativeMethods.ConstructSt2110Parameters(native, source.m_native);
				}
				else
				{
					native2 = null;
				}
				constructed = true;
			}
			finally
			{
				// Frees the raw block only if the copy threw.
				if (!constructed)
				{
					global::OcaNative.NativeMethods.delete((void*)native, (ulong)32);
				}
			}

			m_native = native2;
			GC.KeepAlive((object)(source));
			GC.KeepAlive(this);
		}

		/// <summary>Initializes a new instance of the <see cref="OmneoMediaStreamParametersSt2110" /> class.</summary>
		///
		/// <param name="sdpVersion">Protocol version.</param>
		/// <param name="userName">Username.</param>
		/// <param name="sessionID">Session ID.</param>
		/// <param name="sessionVersion">Session version.</param>
		/// <param name="originAddress">Network address of the machine from which the session was created.</param>
		/// <param name="sessionName">Name of the session.</param>
		/// <param name="destinationAddress">Media destination (multicast address, or unicast address in the case of simplex unicast sessions).</param>
		/// <param name="timeToLive">Time to live (applicable only if multicast).</param>
		/// <param name="mediaLabel">Media diagnostic.</param>
		/// <param name="packetTime">Packet duration.</param>
		/// <param name="offset">Offset in samples from the start of a clock period.</param>
		/// <param name="linkOffset">Link offset in seconds.</param>
		/// <param name="payloadType">Audio payload type.</param>
		///
		public
			unsafe
			OmneoMediaStreamParametersSt2110(OcaUint16 sdpVersion,
			                                 OcaString userName,
			                                 OcaUint64 sessionID,
			                                 OcaUint64 sessionVersion,
			                                 Ocp1NetworkAddress originAddress,
			                                 OcaString sessionName,
			                                 Ocp1NetworkAddress destinationAddress,
			                                 OcaUint8 timeToLive,
			                                 OcaString mediaLabel,
			                                 OcaTimeInterval packetTime,
			                                 OcaUint32 offset,
			                                 OcaTimeInterval linkOffset,
			                                 OcaUint8 payloadType)
		{
			// Nulled before the argument checks, so any ArgumentNullException leaves no native
			// state.
			m_native = null;
			// Reference arguments are checked in parameter order, because the native call needs a
			// non-null pointer from each.
			if (null == userName)
			{
				throw new ArgumentNullException("userName");
			}
			if (null == originAddress)
			{
				throw new ArgumentNullException("originAddress");
			}
			if (null == sessionName)
			{
				throw new ArgumentNullException("sessionName");
			}
			if (null == destinationAddress)
			{
				throw new ArgumentNullException("destinationAddress");
			}
			if (null == mediaLabel)
			{
				throw new ArgumentNullException("mediaLabel");
			}
			// Allocates 32 bytes, matching the delete call and the native struct size.
			global::OcaNative.OmneoMediaStreamParametersSt2110* native = (global::OcaNative.OmneoMediaStreamParametersSt2110*)global::OcaNative.NativeMethods.@new((ulong)32);

			bool constructed = false;
			global::OcaNative.OmneoMediaStreamParametersSt2110* native2 = null;

			try
			{
				if (native != null)
				{
					// Value types are passed as casts; OcaTimeInterval values become float seconds
					// for the native call.
					native2 = global::OcaNative.NativeMethods.ConstructSt2110Parameters(native,
					                                                  (ushort)sdpVersion,
					                                                  (global::OcaNative.OcaString*)userName.op_Implicit(),
					                                                  (ulong)sessionID,
					                                                  (ulong)sessionVersion,
					                                                  (global::OcaNative.Ocp1NetworkAddress*)originAddress.op_Implicit(),
					                                                  (global::OcaNative.OcaString*)sessionName.op_Implicit(),
					                                                  (global::OcaNative.Ocp1NetworkAddress*)destinationAddress.op_Implicit(),
					                                                  (byte)timeToLive,
					                                                  (global::OcaNative.OcaString*)mediaLabel.op_Implicit(),
					                                                  (float)packetTime,
					                                                  (uint)offset,
					                                                  (float)linkOffset,
					                                                  (byte)payloadType);
				}
				else
				{
					native2 = null;
				}
				constructed = true;
			}
			finally
			{
				// Frees the raw block only if the native constructor threw.
				if (!constructed)
				{
					global::OcaNative.NativeMethods.delete((void*)native, (ulong)32);
				}
			}

			m_native = native2;
			GC.KeepAlive(userName);
			GC.KeepAlive(originAddress);
			GC.KeepAlive(sessionName);
			GC.KeepAlive(destinationAddress);
			GC.KeepAlive(mediaLabel);
			GC.KeepAlive(this);
		}

		/// <summary>Gets the sdp version.</summary>
		///
		/// <value>The sdp version.</value>
		///
		public
			unsafe
			OcaUint16 SdpVersion
		{
			get
			{
				// Each getter reads the native instance, then uses KeepAlive so a finalizer cannot
				// free it during the call.
				OcaUint16 result = (OcaUint16)global::OcaNative.NativeMethods.GetSdpVersion(m_native);
				GC.KeepAlive(this);
				return result;
			}
		}

		/// <summary>Gets the SessionID property.</summary>
		///
		/// <value>The SessionID value.</value>
		///
		public
			unsafe
			OcaUint64 SessionID
		{
			get
			{
				OcaUint64 result = (OcaUint64)global::OcaNative.NativeMethods.GetSessionId(m_native);
				GC.KeepAlive(this);
				return result;
			}
		}

		/// <summary>Gets the SessionVersion property.</summary>
		///
		/// <value>The SessionVersion value.</value>
		///
		public
			unsafe
			OcaUint64 SessionVersion
		{
			get
			{
				OcaUint64 result = (OcaUint64)global::OcaNative.NativeMethods.GetSessionVersion(m_native);
				GC.KeepAlive(this);
				return result;
			}
		}

		/// <summary>Gets the TimeToLive property.</summary>
		///
		/// <value>The TimeToLive value.</value>
		///
		public
			unsafe
			OcaUint8 TimeToLive
		{
			get
			{
				OcaUint8 result = (OcaUint8)global::OcaNative.NativeMethods.GetTimeToLive(m_native);
				GC.KeepAlive(this);
				return result;
			}
		}

		/// <summary>Gets the PacketTime property.</summary>
		///
		/// <value>The PacketTime value.</value>
		///
		public
			unsafe
			OcaTimeInterval PacketTime
		{
			get
			{
				OcaTimeInterval result = (OcaTimeInterval)global::OcaNative.NativeMethods.GetPacketTime(m_native);
				GC.KeepAlive(this);
				return result;
			}
		}

		/// <summary>Gets the Offset property.</summary>
		///
		/// <value>The Offset value.</value>
		///
		public
			unsafe
			OcaUint32 Offset
		{
			get
			{
				OcaUint32 result = (OcaUint32)global::OcaNative.NativeMethods.GetOffset(m_native);
				GC.KeepAlive(this);
				return result;
			}
		}

		/// <summary>Gets or sets the LinkOffset property.</summary>
		///
		/// <value>The LinkOffset value.</value>
		///
		public
			unsafe
			OcaTimeInterval LinkOffset
		{
			get
			{
				OcaTimeInterval result = (OcaTimeInterval)global::OcaNative.NativeMethods.GetLinkOffset(m_native);
				GC.KeepAlive(this);
				return result;
			}

			set
			{
				// The interval is narrowed to float, the form the native side stores.
				global::OcaNative.NativeMethods.SetLinkOffset(m_native, (float)value);
				GC.KeepAlive(this);
			}
		}

		/// <summary>Gets or sets the PayloadType property.</summary>
		///
		/// <value>The PayloadType value.</value>
		///
		public
			unsafe
			OcaUint8 PayloadType
		{
			get
			{
				OcaUint8 result = (OcaUint8)global::OcaNative.NativeMethods.GetPayloadType(m_native);
				GC.KeepAlive(this);
				return result;
			}

			set
			{
				// Value is passed as a raw byte, so the full range 0 to 255 is accepted here.
				global::OcaNative.NativeMethods.SetPayloadType(m_native, (byte)value);
				GC.KeepAlive(this);
			}
		}
			
			/// <summary>Determines whether this object is equal to the specified object. </summary>
			///
			/// <remarks>Two objects are equal if they have the same property values.If they are both <see langword="null"/> then they are taken to be equal.If only one of the objects is <see langword="null"/> , they are taken to be not equal.</remarks>
			///
			/// <param name="obj">The object to be compared with this object.</param>
			///
			/// <returns><see langword="true"/> if the objects are equal, otherwise <see langword="false"/> .</returns>
			///
			[return: MarshalAs(UnmanagedType.U1)]
		public
			sealed
			override
			bool
			Equals(object obj)
		{
			var isEqual = false;
			// Any other type, including other parameter subclasses, compares as unequal.
			var other = obj as OmneoMediaStreamParametersSt2110;
			isEqual = null != other;
			if (isEqual)
			{
				// Delegates to the == operator, which compares the native instances and not the
				// references.
				isEqual = this == other;
			}
			return isEqual;
		}

		/// <summary>Gets the hash code for this object.</summary>
		///
		/// <returns>A hash code for this object.</returns>
		///
		public
			sealed
			override
			int
			GetHashCode()
		{
			// Uses the same fields the == operator compares, so equal objects get equal hashes.
			OcaUint16 sdpVersion = SdpVersion;
			OcaUint64 sessionID = SessionID;
			OcaUint64 sessionVersion = SessionVersion;
			OcaUint8 timeToLive = TimeToLive;
			OcaTimeInterval packetTime = PacketTime;
			OcaUint32 offset = Offset;
			OcaTimeInterval linkOffset = LinkOffset;
			OcaUint8 payloadType = PayloadType;
			// Plain XOR is order-insensitive, so two fields with swapped equal values hash the
			// same.
			int userNameAndOriginAddressHash = UserName.GetHashCode() ^ OriginAddress.GetHashCode();
			int hashWithSessionName = SessionName.GetHashCode() ^ userNameAndOriginAddressHash;
			int hashWithDestinationAddress = DestinationAddress.GetHashCode() ^ hashWithSessionName;
			int hashWithMediaLabel = MediaLabel.GetHashCode() ^ hashWithDestinationAddress;
			int hashWithPayloadType = payloadType.GetHashCode() ^ hashWithMediaLabel;
			int hashWithLinkOffset = linkOffset.GetHashCode() ^ hashWithPayloadType;
			int hashWithOffset = offset.GetHashCode() ^ hashWithLinkOffset;
			int hashWithPacketTime = packetTime.GetHashCode() ^ hashWithOffset;
			int hashWithTimeToLive = timeToLive.GetHashCode() ^ hashWithPacketTime;
			int hashWithSessionVersion = sessionVersion.GetHashCode() ^ hashWithTimeToLive;
			int hashWithSessionID = sessionID.GetHashCode() ^ hashWithSessionVersion;
			int result = sdpVersion.GetHashCode() ^ hashWithSessionID;
			GC.KeepAlive(this);
			return result;
		}

		/// <summary>Populates a SerializationInfo instance with the data needed to serialize the OmneoMediaStreamParametersSt2110.</summary>
		///
		/// <param name="info">An SerializationInfo instance.</param>
		///
		/// <param name="context">Describes the source and destination of a serialized stream.</param>
		///
		public
			sealed
			override
			void
			GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Base fields are written first, matching the deserializing constructor, which calls
			// base first.
			base.GetObjectData(info, context);
			// A null info skips the subclass fields but still runs the base call above.
			if (null != info)
			{
				OcaUint16 sdpVersion = SdpVersion;
				// Key names must match the ones the deserializing constructor reads.
				info.AddValue("SdpVersion", sdpVersion);
				info.AddValue("UserName", UserName);
				OcaUint64 sessionID = SessionID;
				info.AddValue("SessionID", sessionID);
				OcaUint64 sessionVersion = SessionVersion;
				info.AddValue("SessionVersion", sessionVersion);
				info.AddValue("OriginAddress", OriginAddress);
				info.AddValue("SessionName", SessionName);
				info.AddValue("DestinationAddress", DestinationAddress);
				OcaUint8 timeToLive = TimeToLive;
				info.AddValue("TimeToLive", timeToLive);
				info.AddValue("MediaLabel", MediaLabel);
				OcaTimeInterval packetTime = PacketTime;
				info.AddValue("PacketTime", packetTime);
				OcaUint32 offset = Offset;
				info.AddValue("Offset", offset);
				OcaTimeInterval linkOffset = LinkOffset;
				info.AddValue("LinkOffset", linkOffset);
				OcaUint8 payloadType = PayloadType;
				info.AddValue("PayloadType", payloadType);
			}
			GC.KeepAlive(this);
		}

		/// <summary>Gets the native instance.</summary>
		///
		/// <returns>The native instance.</returns>
		///
		[SpecialName]
		unsafe public global::OcaNative.OmneoMediaStreamParametersSt2110* op_Implicit()
		{
			// Returns the raw pointer with no keep-alive; callers must keep this object alive
			// while they use it.
			return m_native;
		}

		/// <summary>Converts between native instances.</summary>
		///
		/// <param name="value">Native instance to convert from.</param>
		///
		unsafe
			public
			static
			explicit
			operator OmneoMediaStreamParametersSt2110(global::OcaNative.OmneoMediaStreamParametersSt2110* value)
		{
			// Wraps an existing native pointer through a constructor taking that pointer.
			return new OmneoMediaStreamParametersSt2110(value);
		}

		/// <summary>Determines whether first instance is equal to the second instance.</summary>
		///
		/// <remarks>This function checks if the following properties of the OmneoMediaStreamParametersSt2110 instances are equal:SdpVersionUserNameSessionIDSessionVersionOriginAddressSessionNameDestinationAddressTimeToLiveMediaLabelPacketTimeOffsetLinkOffsetPayloadType</remarks>
		///
		/// <param name="lhs">The first instance.</param>
		/// <param name="rhs">The second instance.</param>
		///
		/// <returns><see langword="true" /> if the instances are <b>exactly</b> equal, otherwise <see langword="false" />.</returns>
		///
		[return: MarshalAs(UnmanagedType.U1)]
		unsafe public static bool operator ==(OmneoMediaStreamParametersSt2110 lhs, OmneoMediaStreamParametersSt2110 rhs)
		{
			bool result = false;
			// Casting to object avoids recursion into this operator during the null checks.
			if (null != (object)lhs)
			{
				if (null != (object)rhs)
				{
					// Equality is decided on the native side using the base-type pointers of both
					// instances.
					result = global::OcaNative.NativeMethods.AreMediaStreamParametersEqual((global::OcaNative.OcaMediaStreamParameters*)lhs.m_native, (global::OcaNative.OcaMediaStreamParameters*)rhs.m_native);
				}
			}
			else
			{
				// Two null references are equal; null and non-null are not.
				result = null == (object)rhs;
			}
			GC.KeepAlive(lhs);
			GC.KeepAlive(rhs);
			return result;
		}

		/// <summary>Determines whether first instance is not equal to the second instance.</summary>
		///
		/// <remarks>This function checks if the following properties of the OmneoMediaStreamParametersSt2110 instances are equal:SdpVersionUserNameSessionIDSessionVersionOriginAddressSessionNameDestinationAddressTimeToLiveMediaLabelPacketTimeOffsetLinkOffsetPayloadType</remarks>
		///
		/// <param name="lhs">The first instance.</param>
		/// <param name="rhs">The second instance.</param>
		///
		/// <returns><see langword="true" /> if the instances are not <b>exactly</b> equal, otherwise <see langword="false" />.</returns>
		///
		[return: MarshalAs(UnmanagedType.U1)]
		public
			static
			bool
			operator !=(OmneoMediaStreamParametersSt2110 lhs, OmneoMediaStreamParametersSt2110 rhs)
		{
			// Defined as the negation of ==, so the two operators can never disagree.
			return (lhs == rhs) ? false : true;
		}

		/// <summary>
		/// Lets the native release run even after a corrupted-state exception.
		/// </summary>
		[HandleProcessCorruptedStateExceptions]
		unsafe protected sealed override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			// Native release happens on both the explicit dispose path and the finalizer path.
			try
			{
				ReleaseNative();
			}
			finally
			{
				// Finally ensures the base cleanup runs even if ReleaseNative throws.
				base.Dispose(disposing);
			}
		}
		
	}
}
