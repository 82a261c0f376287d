/*
 * Wraps a native OcaBlob structure, reached through m_native, as a sealed serializable managed
 * class. DataSize and GetData read straight from native memory at fixed offsets, and GetData
 * returns a managed array built from those bytes. Equality goes through a native comparison.
 * Hashing, serialization and the deserialization constructor all work on the array from GetData,
 * and the constructor reads back the "Data" entry that GetObjectData writes.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.Serialization;

namespace Oca.Occ.DataTypes
{
	[Serializable]
    public sealed partial class OcaBlob: ISerializable
	{
		/// <summary>
		/// Native structure behind this wrapper; every accessor dereferences it directly, so it
		/// must point at live memory while the wrapper is used.
		/// </summary>
		private unsafe global::OcaNative.OcaBlob* m_native;

		unsafe protected OcaBlob(SerializationInfo info, StreamingContext context)
		{
			m_native = null;
			// Reads the entry stored under "Data" by GetObjectData; renaming the key on one side
			// alone breaks round-tripping.
			OcaUint8[] data = (OcaUint8[])info.GetValue("Data", typeof(OcaUint8[]));

			CreateNative(data);
		}

		public unsafe OcaBlob(OcaUint8[] data)
		{
			m_native = null;
			if (null == data)
			{
				throw new ArgumentNullException("data");
			}

			CreateNative(data);
		}

		public unsafe OcaBlob(Byte[] data)
		{
			m_native = null;
			if (null == data)
			{
				throw new ArgumentNullException("data");
			}

			CreateNative(data);
		}

		public unsafe OcaUint16 DataSize
		{
			get
			{
				OcaUint16 rvalue;

				global::OcaNative.OcaBlob* native_ = this.m_native;
				// The 16-bit byte count sits at offset 4 of the native structure; GetData reads
				// the same field.
				OcaUint16 local = (*(ushort*)((ulong)(native_) + 4));
				rvalue = local;

				// Keeps the wrapper reachable until the raw read is finished, so it cannot be
				// collected while native_ is still in use.
				GC.KeepAlive(this);

				return rvalue;
			}
		}

		public unsafe OcaUint8[] GetData()
		{
			OcaUint8[] rvalue;

			global::OcaNative.OcaBlob* native_ = this.m_native;
			// Offset 8 holds the pointer to the byte buffer; with the count from offset 4 it is
			// handed to NativeByteArrayCopier to build the returned array.
			void** local = (void**)((ulong)(native_) + 8);
			void* val = *local;
			byte* nativeValue = (byte*)val;
			ushort dataSize = (*(ushort*)((ulong)(native_) + 4));
			rvalue = NativeByteArrayCopier.Copy(nativeValue, (OcaUint32)dataSize);

			GC.KeepAlive(this);

			return rvalue;
		}

		public override sealed bool Equals(object obj)
		{
			bool rvalue;

			OcaBlob other = obj as OcaBlob;
			if (null != other)
			{
				rvalue = this == other;
			}
			else
			{
				rvalue = false;
			}

			return rvalue;
		}

		public override sealed int GetHashCode()
		{
			int rvalue;

			OcaUint16 dataSize = this.DataSize;
			// Mixes the size with at most the first 10 bytes: a 3-byte blob XORs all three, while
			// a 25-byte blob uses only bytes 0 to 9.
			int hashCode = dataSize.GetHashCode();
			OcaUint8[] data = this.GetData();
			ushort i = 0;
			while (i < Math.Min(10, (int)(ushort)this.DataSize))
			{
				hashCode = hashCode ^ data[i].GetHashCode();
				i = (ushort)(i + 1);
			}

			rvalue = hashCode;
			return rvalue;
		}

		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			OcaUint8[] data = this.GetData();
			info.AddValue("Data", data);
		}

		public unsafe global::OcaNative.OcaBlob* op_Implicit()
		{
			return m_native;
		}

		public static unsafe explicit operator OcaBlob(global::OcaNative.OcaBlob* value)
		{
			return new OcaBlob(value);
		}

		public static unsafe bool operator ==(OcaBlob lhs, OcaBlob rhs)
		{
			bool rvalue = false;

			if (null != (object)lhs)
			{
				if (null != (object)rhs)
				{
					global::OcaNative.OcaBlob* lhs0 = lhs.m_native;
					global::OcaNative.OcaBlob* rhs0 = rhs.m_native;
					bool local = global::OcaNative.NativeMethods.BlobEquals(lhs0, rhs0);
					rvalue = local;
				}
			}
			else
			{
				// With a null lhs, the result is true only when rhs is null too; a non-null lhs
				// with a null rhs keeps the initial false.
				rvalue = null == (object)rhs;
			}

			GC.KeepAlive(lhs);
			GC.KeepAlive(rhs);

			return rvalue;
		}

		public static bool operator !=(OcaBlob lhs, OcaBlob rhs)
		{
			return !(lhs == rhs);
		}

		[HandleProcessCorruptedStateExceptions]
		protected void Dispose(bool disposing)
		{
			if (!disposing)
			{
				ReleaseNative();
			}
		}
	}
}
