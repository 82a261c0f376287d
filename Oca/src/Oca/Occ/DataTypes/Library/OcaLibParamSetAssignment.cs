/*
 * Pairs a library volume identifier with a target block object number inside a 20-byte native
 * block that this wrapper allocates and owns. Construction from the two values, or from serialized
 * data, allocates the block, runs the native constructor, and frees the block if that constructor
 * throws. The getters read fields at fixed offsets. Equals and == use the native comparison, and
 * GetObjectData writes the same keys that the serialization constructor reads.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.Serialization;

namespace Oca.Occ.DataTypes.Library
{
    [SerializableAttribute]
    /////////////////////////////////////////////////////////////////////////////
    /// class: OcaLibParamSetAssignment
    /////////////////////////////////////////////////////////////////////////////
	unsafe public sealed partial class OcaLibParamSetAssignment : ISerializable
	{
        /// <summary>
        /// The owned native block holds the identifier at offset 4 and the object number at offset
        /// 16, 20 bytes in all.
        /// </summary>
        private global::OcaNative.OcaLibParamSetAssignment* m_native;

        /// <summary>
        /// Reads "ParamSetIdentifier" and "TargetBlockONo", the exact keys GetObjectData writes;
        /// renaming either side breaks the round trip.
        /// </summary>
        protected OcaLibParamSetAssignment(SerializationInfo info, StreamingContext context)
        {
			OcaLibVolIdentifier vtParamSetIdentifier = (OcaLibVolIdentifier) info.GetValue("ParamSetIdentifier", typeof(OcaLibVolIdentifier));
			Oca.Occ.DataTypes.Framework.OcaONo vtTargetBlockONo = (Oca.Occ.DataTypes.Framework.OcaONo) info.GetValue("TargetBlockONo", typeof(Oca.Occ.DataTypes.Framework.OcaONo));
			global::OcaNative.OcaLibParamSetAssignment* pPtr = (global::OcaNative.OcaLibParamSetAssignment*)global::OcaNative.NativeMethods.New(20);
			global::OcaNative.OcaLibParamSetAssignment* pNative = null;

			bool ok = false;
			try
			{
				if (pPtr != null)
				{
					pNative = global::OcaNative.NativeMethods.ConstructOcaLibParamSetAssignment(pPtr, vtParamSetIdentifier.op_Implicit(), (uint)vtTargetBlockONo);
				}
				ok = true;
			}
			finally
			{
				if (!ok)
				{
					// Runs only when something in the try block threw, so the partly constructed
					// allocation is freed rather than leaked.
					global::OcaNative.NativeMethods.Delete(pPtr);
				}
			}

			m_native = pNative;
			// Holds the identifier wrapper alive until the native constructor has finished reading
			// its block.
			GC.KeepAlive(vtParamSetIdentifier);
        }

		public OcaLibParamSetAssignment(OcaLibVolIdentifier paramSetIdentifier, Oca.Occ.DataTypes.Framework.OcaONo targetBlockONo)
		{
			// This is a reference null check through object, so it does not use the overloaded ==
			// operator.
			if (null == (object)paramSetIdentifier)
			{
				throw new ArgumentNullException("paramSetIdentifier");
			}

			global::OcaNative.OcaLibParamSetAssignment* pPtr = (global::OcaNative.OcaLibParamSetAssignment*)global::OcaNative.NativeMethods.New(20);
			global::OcaNative.OcaLibParamSetAssignment* pNative = null;

			bool ok = false;
			try
			{
				if (pPtr != null)
				{
					pNative = global::OcaNative.NativeMethods.ConstructOcaLibParamSetAssignment(pPtr, paramSetIdentifier.op_Implicit(), (uint)targetBlockONo);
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
			GC.KeepAlive(paramSetIdentifier);
		}
        
        public OcaLibVolIdentifier ParamSetIdentifier
		{
			get
			{
                OcaLibVolIdentifier csResult = (OcaLibVolIdentifier)(global::OcaNative.OcaLibVolIdentifier*)((byte*)m_native + 4);

				GC.KeepAlive(this);

                return csResult;
			}
		}
        
        public Oca.Occ.DataTypes.Framework.OcaONo TargetBlockONo
		{
			get
			{
                // The object number is a raw uint at offset 16. Its 4 bytes end at 20, matching
                // New(20), which leaves offsets 4 to 15 for the identifier.
                Oca.Occ.DataTypes.Framework.OcaONo csResult = (Oca.Occ.DataTypes.Framework.OcaONo)(*(uint*)((byte*)m_native + 16));

				GC.KeepAlive(this);

                return csResult;
			}
		}
        
        unsafe public override bool Equals(Object obj)
		{
			bool equal = false;

			OcaLibParamSetAssignment typedObj = obj as OcaLibParamSetAssignment;

			if (null != typedObj)
			{
				equal = this == typedObj;
			}

			return equal;
		}

		unsafe public override int GetHashCode()
		{
			// Combines the hashes of both fields with XOR.
			return ParamSetIdentifier.GetHashCode() ^ TargetBlockONo.GetHashCode();
		}

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
			OcaLibVolIdentifier paramSetIdentifier = ParamSetIdentifier;
            info.AddValue("ParamSetIdentifier", paramSetIdentifier);

			Oca.Occ.DataTypes.Framework.OcaONo targetBlockONo = TargetBlockONo;
            info.AddValue("TargetBlockONo", targetBlockONo);
        }

        /// <summary>
        /// Exposes the raw pointer for native calls, while ownership stays with this wrapper.
        /// </summary>
        public global::OcaNative.OcaLibParamSetAssignment* op_Implicit()
        {
            return m_native;
        }

        unsafe static public explicit operator OcaLibParamSetAssignment(global::OcaNative.OcaLibParamSetAssignment* value)
		{
			return new OcaLibParamSetAssignment(value);
		}

		unsafe static public bool operator ==(OcaLibParamSetAssignment lhs, OcaLibParamSetAssignment rhs)
		{
			bool equal = false;

			if (null != (object)lhs && null != (object)rhs)
			{
				// Reached only when both sides are non-null; the native function decides equality.
				equal = global::OcaNative.NativeMethods.OcaLibParamSetAssignmentEquals(lhs.m_native, rhs.m_native);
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

		static public bool operator !=(OcaLibParamSetAssignment lhs, OcaLibParamSetAssignment rhs)
		{
			return false == (lhs == rhs);
		}

        [HandleProcessCorruptedStateExceptions]
		protected void Dispose(Boolean bDisposing)
		{
			if (!bDisposing)
			{
				// Runs only on the finalizer path, when bDisposing is false.
				ReleaseNative();
			}
		}
	};
}
