/*
 * Wraps a native object path, a network host ID plus an object number, held in a 24-byte native
 * block that this wrapper allocates. Both constructors allocate the block, run the native
 * constructor under a try/finally that frees the block if construction throws, then keep the
 * pointer. The field getters read the block at fixed offsets, equality defers to a native
 * comparison, and serialization round-trips through the "HostID" and "ONo" keys.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.Serialization;

namespace Oca.Occ.DataTypes.Framework
{
    [SerializableAttribute]
    /////////////////////////////////////////////////////////////////////////////
    /// class: OcaOPath
    /////////////////////////////////////////////////////////////////////////////
	unsafe public sealed partial class OcaOPath : ISerializable
	{
        private global::OcaNative.OcaOPath* m_native;

        protected OcaOPath(SerializationInfo info, StreamingContext context)
        {
			Oca.Occ.DataTypes.Network.OcaNetworkHostID vtHostID = (Oca.Occ.DataTypes.Network.OcaNetworkHostID) info.GetValue("HostID", typeof(Oca.Occ.DataTypes.Network.OcaNetworkHostID));
			OcaONo vtONo = (OcaONo) info.GetValue("ONo", typeof(OcaONo));
			global::OcaNative.OcaOPath* pPtr = (global::OcaNative.OcaOPath*)global::OcaNative.NativeMethods.New(24);
			global::OcaNative.OcaOPath* pNative = null;

			// Remains false if the native constructor throws, so the finally block frees the raw
			// allocation instead of leaking it.
			bool ok = false;
			try
			{
				if (pPtr != null)
				{
					pNative = global::OcaNative.NativeMethods.ConstructOcaOPath(pPtr, vtHostID.op_Implicit(), (uint)vtONo);
				}
				ok = true;
			}
			finally
			{
				if (!ok)
				{
					global::OcaNative.NativeMethods.Delete(pPtr);
				}
			}

			m_native = pNative;
			// Keeps the host ID wrapper and its native block alive until the native constructor
			// has finished reading from it.
			GC.KeepAlive(vtHostID);
        }

		public OcaOPath(Oca.Occ.DataTypes.Network.OcaNetworkHostID hostID, OcaONo oNo)
		{
			// The cast to object makes this a plain reference test that does not invoke the
			// overloaded == operator.
			if (null == (object)hostID)
			{
				throw new ArgumentNullException("hostID");
			}

			global::OcaNative.OcaOPath* pPtr = (global::OcaNative.OcaOPath*)global::OcaNative.NativeMethods.New(24);
			global::OcaNative.OcaOPath* pNative = null;

			bool ok = false;
			try
			{
				if (pPtr != null)
				{
					pNative = global::OcaNative.NativeMethods.ConstructOcaOPath(pPtr, hostID.op_Implicit(), (uint)oNo);
				}
				ok = true;
			}
			finally
			{
				if (!ok)
				{
					global::OcaNative.NativeMethods.Delete(pPtr);
				}
			}

			m_native = pNative;
			GC.KeepAlive(hostID);
		}
        
        public Oca.Occ.DataTypes.Network.OcaNetworkHostID HostID
		{
			get
			{
                // The host ID starts at offset 4 and takes 16 bytes, the size OcaNetworkHostID
                // allocates for its own block, so it ends where the object number begins.
                Oca.Occ.DataTypes.Network.OcaNetworkHostID csResult = (Oca.Occ.DataTypes.Network.OcaNetworkHostID)(global::OcaNative.OcaNetworkHostID*)((byte*)m_native + 4);

				GC.KeepAlive(this);

                return csResult;
			}
		}
        
        public OcaONo ONo
		{
			get
			{
                // Reads the 4-byte object number at offset 20; 20 + 4 = 24, which is the
                // allocation size passed to New.
                OcaONo csResult = (OcaONo)(*(uint*)((byte*)m_native + 20));

				GC.KeepAlive(this);

                return csResult;
			}
		}
        
        unsafe public override bool Equals(Object obj)
		{
			bool equal = false;

			OcaOPath typedObj = obj as OcaOPath;

			if (null != typedObj)
			{
				equal = this == typedObj;
			}

			return equal;
		}

		unsafe public override int GetHashCode()
		{
			return HostID.GetHashCode() ^ ONo.GetHashCode();
		}

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
			Oca.Occ.DataTypes.Network.OcaNetworkHostID hostID = HostID;
            info.AddValue("HostID", hostID);

			OcaONo oNo = ONo;
            info.AddValue("ONo", oNo);
        }

        public global::OcaNative.OcaOPath* op_Implicit()
        {
            return m_native;
        }

        unsafe static public explicit operator OcaOPath(global::OcaNative.OcaOPath* value)
		{
			return new OcaOPath(value);
		}

		unsafe static public bool operator ==(OcaOPath lhs, OcaOPath rhs)
		{
			bool equal = false;

			// If both are present, the native comparison decides; if both are null, they are
			// equal; if exactly one is null, equal stays false.
			if (null != (object)lhs && null != (object)rhs)
			{
				equal = global::OcaNative.NativeMethods.OcaOPathEquals(lhs.m_native, rhs.m_native);
			}
			else
			{
				if (null == (object)lhs && null == (object)rhs)
				{
					equal = true;
				}
			}

			// Keeps both wrappers from being finalized while the native comparison may still be
			// reading their blocks.
			GC.KeepAlive(lhs);
			GC.KeepAlive(rhs);

			return equal;
		}

		static public bool operator !=(OcaOPath lhs, OcaOPath rhs)
		{
			return false == (lhs == rhs);
		}

        [HandleProcessCorruptedStateExceptions]
		protected void Dispose(Boolean bDisposing)
		{
			// Only the finalizer path, where bDisposing is false, releases the native block here.
			if (!bDisposing)
			{
				ReleaseNative();
			}
		}
	};
}
