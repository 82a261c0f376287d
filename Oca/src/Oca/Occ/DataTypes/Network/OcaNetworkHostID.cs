/*
 * Wraps a native network host ID whose content is a single blob, held in a 16-byte native block.
 * The blob constructor and the serialization constructor both allocate the block, run the native
 * constructor, and free the block if that constructor throws. Unlike the sealed wrappers, this
 * class can be subclassed. Reads and comparisons go through the virtual Native property, so a
 * derived class can supply its own pointer, and the protected parameterless constructor leaves
 * m_native null for that case.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.Serialization;

namespace Oca.Occ.DataTypes.Network
{
    [SerializableAttribute]
    /////////////////////////////////////////////////////////////////////////////
    /// class: OcaNetworkHostID
    /////////////////////////////////////////////////////////////////////////////
	unsafe public partial class OcaNetworkHostID : ISerializable
	{
        private global::OcaNative.OcaNetworkHostID* m_native;

        protected OcaNetworkHostID()
		{
		}

        public OcaNetworkHostID(Oca.Occ.DataTypes.OcaBlob value)
		{
			if (null == (object)value)
			{
				throw new ArgumentNullException("value");
			}

			global::OcaNative.OcaNetworkHostID* pPtr = (global::OcaNative.OcaNetworkHostID*)global::OcaNative.NativeMethods.New(16);
			global::OcaNative.OcaNetworkHostID* pNative = null;

			bool ok = false;
			try
			{
				if (pPtr != null)
				{
					// The blob wrapper's native pointer is passed in; the GC.KeepAlive below keeps
					// that wrapper alive through this call.
					pNative = global::OcaNative.NativeMethods.ConstructOcaNetworkHostID(pPtr, value.op_Implicit());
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
			GC.KeepAlive(value);
		}

        protected OcaNetworkHostID(SerializationInfo info, StreamingContext context)
        {
			// The key "Value" must match the one GetObjectData writes.
			Oca.Occ.DataTypes.OcaBlob vtValue = (Oca.Occ.DataTypes.OcaBlob) info.GetValue("Value", typeof(Oca.Occ.DataTypes.OcaBlob));
			global::OcaNative.OcaNetworkHostID* pPtr = (global::OcaNative.OcaNetworkHostID*)global::OcaNative.NativeMethods.New(16);
			global::OcaNative.OcaNetworkHostID* pNative = null;

			bool ok = false;
			try
			{
				if (pPtr != null)
				{
					pNative = global::OcaNative.NativeMethods.ConstructOcaNetworkHostID(pPtr, vtValue.op_Implicit());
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
			GC.KeepAlive(vtValue);
        }

        public Oca.Occ.DataTypes.OcaBlob Value
		{
			get
			{
                // The blob starts at offset 4 of the block. Going through Native rather than
                // m_native respects a subclass override.
                Oca.Occ.DataTypes.OcaBlob csResult = (Oca.Occ.DataTypes.OcaBlob)(global::OcaNative.OcaBlob*)((byte*)Native + 4);

				GC.KeepAlive(this);

                return csResult;
			}
        }

		unsafe public override bool Equals(Object obj)
		{
			bool equal = false;

			OcaNetworkHostID typedObj = obj as OcaNetworkHostID;

			if (null != typedObj)
			{
				equal = this == typedObj;
			}

			return equal;
		}

		unsafe public override int GetHashCode()
		{
			// Hashes only the blob, the one field this wrapper exposes.
			return Value.GetHashCode();
		}

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("Value", Value);
        }

        public global::OcaNative.OcaNetworkHostID* op_Implicit()
        {
            return Native;
        }

        unsafe static public explicit operator OcaNetworkHostID(global::OcaNative.OcaNetworkHostID* value)
		{
			return new OcaNetworkHostID(value);
		}

		unsafe static public bool operator ==(OcaNetworkHostID lhs, OcaNetworkHostID rhs)
		{
			bool equal = false;

			if (null != (object)lhs && null != (object)rhs)
			{
				// Uses Native on both sides, so any overridden pointers are what get compared.
				equal = global::OcaNative.NativeMethods.OcaNetworkHostIDEquals(lhs.Native, rhs.Native);
			}
			else
			{
				if (null == (object)lhs && null == (object)rhs)
				{
					equal = true;
				}
			}

			GC.KeepAlive(lhs);
			GC.KeepAlive(rhs);

			return equal;
		}

		static public bool operator !=(OcaNetworkHostID lhs, OcaNetworkHostID rhs)
		{
			return false == (lhs == rhs);
		}

        /// <summary>
        /// Value, op_Implicit and == all read the block through this getter, so overriding it
        /// changes which native block they use.
        /// </summary>
        protected virtual global::OcaNative.OcaNetworkHostID* Native
        {
            get { return m_native; }
        }
        
        [HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose(Boolean bDisposing)
		{
			// Releases the native block only on the finalizer path, when bDisposing is false.
			if (!bDisposing)
			{
				ReleaseNative();
			}
		}
	};
}
